/*
 * Declares Stats, whose loadPlayerStats takes a GoogleApiClient and a flag and returns a pending
 * LoadPlayerStatsResult.
 */
namespace Com.Google.Android.Gms.Games.Stats {
	
	
	///<java-name>
	/// com/google/android/gms/games/stats/Stats
	///</java-name>
	public interface Stats {
		Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResult> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
