using UnityEngine;

/// <summary>
/// Picks the rival of the ranking bar: the friend with the fewest points above the player's XP.
/// </summary>
public class TapRanking : MonoBehaviour {
	/// <summary>
	/// Which entry of each profile's scores array holds the points.
	/// </summary>
	public static int scoreIndex = 1;

	private float timeCount;

	void Update () {
		if( timeCount + 5f < Time.timeSinceLevelLoad ){
			if( FB.IsLoggedIn && God.ui.socialRanks.rival == null ){
				FBprofile first = FindNextRival();
				if( first != null ){
					God.ui.socialRanks.SetRival(first);
				}
			}
			timeCount = Time.timeSinceLevelLoad;
		}
	}

	public FBprofile FindNextRival(){
		FBprofile next = null;
		foreach(FBprofile friend in CloudScore.m_FriendScores){
			if( friend.scores[scoreIndex] > God.Perfil.XP && (next == null || friend.scores[scoreIndex] < next.scores[scoreIndex]) ){
				next = friend;
			}
		}
		return next;
	}
}
