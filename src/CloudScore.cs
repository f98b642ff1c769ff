using System.Collections.Generic;

public static class CloudScore {
	/// <summary>
	/// The friends, sorted by city reached, highest first.
	/// </summary>
	public static List<FBprofile> m_FriendScores = new List<FBprofile>();
}
