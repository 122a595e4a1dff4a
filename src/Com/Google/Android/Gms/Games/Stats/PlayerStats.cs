namespace Com.Google.Android.Gms.Games.Stats {
	
	
	///<java-name>
	/// com/google/android/gms/games/stats/PlayerStats
	///</java-name>
	public interface PlayerStats {
		/// <summary>
		/// <para>Gets the player&apos;s average session length (in seconds), a prediction from our model.</para>
		/// </summary>
		float getAverageSessionLength();
		
		/// <summary>
		/// <para>Gets the player&apos;s churn probability. Ranges from 0-1, where 1 indicates that the model is certain the player will not return.</para>
		/// </summary>
		float getChurnProbability();
		
		/// <summary>
		/// <para>Gets the number of days since the player last played the game.</para>
		/// </summary>
		int getDaysSinceLastPlayed();
		
		/// <summary>
		/// <para>Gets the number of Real Money purchases in last session.
		/// This is the only actual stat returned -- all others are predictions from our model.</para>
		/// </summary>
		int getNumberOfPurchases();
		
		/// <summary>
		/// <para>Gets the prediction from our model of the number of sessions this user will have in the next 28 days.</para>
		/// </summary>
		int getNumberOfSessions();
		
		/// <summary>
		/// <para>Gets the player&apos;s session percentile -- a measure of how relatively long this player&apos;s sessions are. Ranges from 0-1, where 1 indicates a large proportion of sessions are shorter than that of the player.</para>
		/// </summary>
		float getSessionPercentile();
		
		/// <summary>
		/// <para>Gets the player&apos;s spend percentile -- a measure of how relatively high spending this player is. Ranges from 0-1, where 1 indicates a large proportion of players spending is lower than that of the player. To be considered high-spending, a player must also be in the top 25% of all players.</para>
		/// </summary>
		float getSpendPercentile();
		
		/// <summary>
		/// <para>Gets the player&apos;s spend probability -- a prediction from our model. This is the probability that the player will spend some amount of Real Money on the game in the next 28 days. This is a number between 0.0 (Unlikely to spend) and 1.0 (Extremely likely to spend).</para>
		/// </summary>
		float getSpendProbability();
		
		/// <summary>
		/// <para>Gets the probability that the player could be considered a high spender compared to other players by Google Play Games, where 1.0 (likely) means they are a high spender, and 0 (unlikely) is not a high spender.</para>
		/// </summary>
		float getHighSpenderProbability();
		
		/// <summary>
		/// <para>Gets the prediction from our model of the total amount this player will spend in the next 28 days, in micro-units (1,000,000 = 1[currency]).</para>
		/// </summary>
		float getTotalSpendNext28Days();
	}
}
