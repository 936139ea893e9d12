// Stand-in for Google Play Games, the Social API that it backs in Unity, and the Play services
// types that the shim in src/ names: no server, no account. Signing in always works, and the
// leaderboard lives in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames;

namespace GooglePlayGames {
    public class PlayGamesPlatform {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        bool signedIn;
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static void Activate() {
        }

        public bool IsAuthenticated() {
            return signedIn;
        }

        public void Authenticate(Action<bool> callback) {
            signedIn = true;
            Console.WriteLine("Signed in to Google Play Games.");
            callback(true);
        }

        public void SignOut() {
            signedIn = false;
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (signedIn && (!best.TryGetValue(board, out long old) || score > old)) {
                best[board] = score;
            }
            callback(signedIn);
        }

        public void ShowLeaderboardUI(string board) {
            best.TryGetValue(board, out long score);
            Console.WriteLine("Leaderboard " + board + ": " + score);
        }
    }
}

namespace UnityEngine {
    public static class Social {
        public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback) {
            PlayGamesPlatform.Instance.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms {
    public class LocalUser {
        public void Authenticate(Action<bool> callback) {
            PlayGamesPlatform.Instance.Authenticate(callback);
        }
    }
}

// Empty: only so that src/Com/Google/Android/Gms/Common/Api/AndroidJavaShim.cs compiles.
namespace Com.Google.Android.Gms.Common.Api {
    public class Status {
    }

    public class PendingResult<R> {
    }

    public class GoogleApiClient {
    }
}

namespace Com.Google.Android.Gms.Games.Stats {
    public class PlayerStats {
    }

    public class Stats_LoadPlayerStatsResultObject {
    }
}
