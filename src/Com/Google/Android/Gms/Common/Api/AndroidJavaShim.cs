/*
 * Declares C# interfaces that mirror Google Play services Java types: a Result that exposes its
 * status, a callback that receives a Result, and a Stats API whose loadPlayerStats returns a
 * pending result of player statistics.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api {
    public interface Result  {

        Status getStatus() ;
    }
}



namespace Com.Google.Android.Gms.Common.Api {
    public interface ResultCallback<R> where R : Result  {

        void onResult(R arg_Result_1)  ;
    }
}



namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats  {

        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2)  ;
    }
}



namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats_LoadPlayerStatsResult : Result {

        PlayerStats getPlayerStats() ;
    }
}
