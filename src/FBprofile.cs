/// <summary>
/// A Facebook player; scores holds the city reached (UIWorld.scoreIndex) and the points
/// (TapRanking.scoreIndex).
/// </summary>
public class FBprofile {
	public string id;
	public string name;
	public string picture;
	public int[] scores = new int[2];
	public int rank;
}
