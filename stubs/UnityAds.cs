// Stand-in for Unity Ads: no ads are fetched. The host says whether the network is up and how the
// ad that is showing ends.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static bool isSupported = true;
        public static bool online = true;
        static bool initialized;
        static ShowOptions showing;

        public static void Initialize(string gameId, bool testMode) {
            initialized = true;
        }

        public static bool IsReady() {
            return initialized && online;
        }

        public static void Show(ShowOptions options) {
            showing = options;
        }

        // The viewer watched, skipped or lost the ad that is showing.
        public static void End(ShowResult result) {
            var options = showing;
            showing = null;
            options?.resultCallback?.Invoke(result);
        }
    }
}
