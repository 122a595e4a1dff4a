/*
 * Compile-time string constants, one per achievement, with ids numbered 01 to 17 in declaration
 * order. Callers refer to an id by field name instead of writing the string. Because these are
 * const, the values are fixed when the code compiles.
 */
namespace Cars
{
	/// <summary>
	/// Same achievement ids as CarsGPGSIds outside the Cars namespace, without the leaderboard entry;
	/// both copies need to stay in step.
	/// </summary>
	public static class GPGSIds
	{
		public const string achievement_wszystkie_drogi_prowadz_do_ = "ACHIEVEMENT_ID_01";
		public const string achievement_gaz_do_dechy = "ACHIEVEMENT_ID_02";
		public const string achievement_samochodowe_szalestwo = "ACHIEVEMENT_ID_03";
		public const string achievement_zwinny_drifter = "ACHIEVEMENT_ID_04";
		public const string achievement_dziewicza_droga = "ACHIEVEMENT_ID_05";
		public const string achievement_peen_zryw = "ACHIEVEMENT_ID_06";
		public const string achievement_nieokieznany_weteran = "ACHIEVEMENT_ID_07";
		public const string achievement_zwrotny_profesjonalista = "ACHIEVEMENT_ID_08";
		public const string achievement_utalentowany_amator = "ACHIEVEMENT_ID_09";
		public const string achievement_intensywna_akceleracja = "ACHIEVEMENT_ID_10";
		public const string achievement_nieuchwytny_mistrz_kierownicy = "ACHIEVEMENT_ID_11";
		public const string achievement_dowiadczony_rajdowiec = "ACHIEVEMENT_ID_12";
		public const string achievement_autostarter = "ACHIEVEMENT_ID_13";
		public const string achievement_kierowca_z_potencjaem = "ACHIEVEMENT_ID_14";
		public const string achievement_znawca_zakrtw = "ACHIEVEMENT_ID_15";
		public const string achievement_zauwaalne_przyspieszenie = "ACHIEVEMENT_ID_16";
		/// <summary>
		/// Ids 15 to 17 follow 14 directly here. In CarsGPGSIds the leaderboard id sits between 14
		/// and 15.
		/// </summary>
		public const string achievement_pena_moc = "ACHIEVEMENT_ID_17";
	}
}
