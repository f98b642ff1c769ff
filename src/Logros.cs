/// <summary>
/// The achievements, unlocked on the game services platform.
/// </summary>
public static class Logros {
	/// <summary>
	/// Each constant is an id string passed to Set, and some constant names are spelled differently
	/// from their ids (ArroundTheWorld holds "achievement_around_the_world"), so callers pass the
	/// constant rather than retyping the id.
	/// </summary>
	public const string ActivateAllCars = "achievement_all_cars";
	public const string ActivateAllDecorations = "achievement_all_decorations";
	public const string ActivateAllTrees = "achievement_all_trees";
	public const string ActivateOneEvent = "achievement_one_event";
	public const string ActivateRubishRecollection = "achievement_rubish_recollection";
	public const string ArroundTheWorld = "achievement_around_the_world";
	public const string BuildFirstAppartmentBlock = "achievement_first_apartment_block";
	public const string BuildFirstOfficeBlock = "achievement_first_office_block";
	public const string BuildWorldTradeCenter = "achievement_world_trade_center";
	public const string DiscoverBinoculars = "achievement_binoculars";
	public const string DiscoverTablet = "achievement_tablet";
	/// <summary>
	/// Prestige, item and tap achievements have a separate id for each tier (1, 5, 10, 50
	/// prestiges; 25, 100, 500 items; 1K, 10K, 100K taps), and a caller passes each tier's id
	/// itself.
	/// </summary>
	public const string Do1Prestige = "achievement_1_prestige";
	public const string Do5Prestiges = "achievement_5_prestiges";
	public const string Do10Prestiges = "achievement_10_prestiges";
	public const string Do50Prestiges = "achievement_50_prestiges";
	public const string Get25Items = "achievement_25_items";
	public const string Get100Items = "achievement_100_items";
	public const string Get500Items = "achievement_500_items";
	public const string GetGoldenKey = "achievement_golden_key";
	public const string Hometown = "achievement_hometown";
	public const string Tap1KTimes = "achievement_1k_taps";
	public const string Tap10KTimes = "achievement_10k_taps";
	public const string Tap100KTimes = "achievement_100k_taps";

	/// <summary>
	/// Forwards the id as given to GameServicesBase.unlockAchievement, with no check that it is one
	/// of these constants.
	/// </summary>
	public static void Set(string id){
		GameServicesBase.unlockAchievement(id);
	}
}
