/// <summary>
/// One app request from the inbox, filled by FacebookCore.LoadRequests.
/// </summary>
public class FBrequest {
	public string id;
	public string from_id;
	public string type;
}
