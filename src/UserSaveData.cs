/// <summary>
/// The player's save: kept under the "UserSaveData" state and sent to the cloud as JSON.
/// </summary>
public class UserSaveData {
	public int coins;
	public int stars;
	public int x2xoinsEndTime;
	public int jailbotEndTime;
	public string BuildingUpgrades;
	public string TechStates;
	public int techMaxLevelCount;
	public StateValues statisticsValue = new StateValues();
}
