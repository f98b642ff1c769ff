using UnityEngine;

/// <summary>
/// The game services platform (sign-in, leaderboard, achievements) through UnityEngine.Social.
/// </summary>
public class GameServicesBase {

	public static bool isLoggedGames(){
		return Social.localUser.authenticated;
	}

	/// <summary>
	/// When the sign-in was asked for from the settings, the cloud copy of the save is checked
	/// once it completes.
	/// </summary>
	public static void signInGames(){
		Social.localUser.Authenticate(delegate(bool ok) {
			if( ok && God.HasToCheckGameServicesStart ){
				God.HasToCheckGameServicesStart = false;
				RenmetraCloudSaveAbstract.instance.Download(getPlayerID());
			}
		});
	}

	public static string getPlayerID(){
		return Social.localUser.id;
	}

	public static void showLeaderBoard(string leaderboardId){
		Social.ShowLeaderboardUI();
	}

	public static void showAchievements(){
		Social.ShowAchievementsUI();
	}

	public static void unlockAchievement(string id){
		Social.ReportProgress(id, 100.0, delegate(bool ok) { });
	}
}
