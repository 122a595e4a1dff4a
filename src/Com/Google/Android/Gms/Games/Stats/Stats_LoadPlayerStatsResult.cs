namespace Com.Google.Android.Gms.Games.Stats {
	
	
	///<java-name>
	/// com/google/android/gms/games/stats/Stats$LoadPlayerStatsResult
	///</java-name>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
		/// <summary>
		/// <para>Returns the <a href="/reference/com/google/android/gms/games/stats/PlayerStats.html">PlayerStats</a> for the calling application and player.</para>
		/// </summary>
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
