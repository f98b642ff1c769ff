/// <summary>
/// The player's save in the cloud, keyed by the game services player id.
/// </summary>
public abstract class RenmetraCloudSaveAbstract {
	public static RenmetraCloudSaveAbstract instance = new RenmetraCloudSave();

	/// <summary>
	/// Fetches the cloud copy: none or the same as the local save uploads the local save; a
	/// different one asks the player which to keep.
	/// </summary>
	public abstract void Download(string playerId);

	/// <summary>
	/// Stores the given save as the cloud copy.
	/// </summary>
	public abstract void Resolve(string playerId, string json);
}
