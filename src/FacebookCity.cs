using System;
using Facebook;

/// <summary>
/// The city's app requests: asking friends for a star and giving one back.
/// </summary>
public class FacebookCity : FacebookCore {
	public const string RequestTypeAskStar = "ask_star";
	public const string RequestTypeGiveStar = "give_star";

	/// <summary>
	/// A null friend asks all the friends.
	/// </summary>
	public void sendFriendAskStar(string friendId, Action<string, bool> callback){
		FB.AppRequest("Send me a star for my city!", friendId == null ? null : new string[] {friendId}, RequestTypeAskStar, delegate(FBResult result) {
			callback(result.text == null ? string.Empty : result.text, result.error == null);
		});
	}

	public void sendFriendGiveStar(string friendId){
		FB.AppRequest("Here is a star for your city!", new string[] {friendId}, RequestTypeGiveStar, delegate(FBResult result) { });
	}
}
