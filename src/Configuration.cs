/// <summary>
/// The game's tuning values.
/// </summary>
public static class Configuration {
	/// <summary>
	/// Hours of offline earnings that each rubbish level collects, and its price in diamonds.
	/// </summary>
	public static int[] rubishLevels = {1, 2, 4, 8, 24};
	public static int[] rubishPrices = {5, 10, 20, 40, 80};

	public static int baseMoneyRevenue = 1;
	public static int buildingsToRoulette = 10;
	public static int eventHoursDurations = 2;
	public static int jailbotHoursDurations = 4;
	public static int extraPricePerBuilding = 25;
	public static int improveRouletteBase = 5;
	public static float prestigeMultiplier = 0.5f;
	public static int secondsToNewRoulette = 4 * 3600;
	public static int secondsToShowSocialGames = 300;
	public static int secondsToVoteTheGame = 600;
	public static string GameMarketUrl = "market://details?id=com.example.idlecity";
}
