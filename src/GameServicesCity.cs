/// <summary>
/// The city's game services, which add only the leaderboard id.
/// </summary>
public class GameServicesCity : GameServicesBase {
	public const string LEADERBOARD_ID = "leaderboard_city_points";
}
