/*
 * Handles the Facebook side of the game. On login the reply is read into me, and then two
 * background loads start: one fills CloudScore.m_FriendScores and sorts it by city reached, the
 * other fills requests. Each load clears its list before reading the reply. The shared instance is
 * built when the class is first used, and its constructor calls FB.Init.
 */
using System;
using System.Collections.Generic;
using Facebook;
using Facebook.Unity;
using Facebook.MiniJSON;

/// <summary>
/// Login to Facebook, the player's friends and the inbox of app requests.
/// </summary>
public class FacebookCore {
	/// <summary>
	/// Typed as the base class but built as a FacebookCity, so the star request methods are reached
	/// by casting the instance.
	/// </summary>
	public static FacebookCore instance = new FacebookCity();

	public FBprofile me;
	public List<FBrequest> requests = new List<FBrequest>();

	public FacebookCore(){
		FB.Init(delegate() { });
	}

	public void Login(string scope, Action<bool> callback){
		FB.Login(scope, delegate(FBResult result) {
			if( result.error != null ){
				callback(false);
				return;
			}
			// The profile is read before the two loads start, and the callback reports success
			// without waiting for them.
			me = ReadProfile(Json.Deserialize(result.text));
			LoadFriends();
			LoadRequests();
			Tracker.trackSocial("Facebook", "login");
			callback(true);
		});
	}

	private FBprofile ReadProfile(object data){
		Dictionary<string, object> d = (Dictionary<string, object>)data;
		FBprofile profile = new FBprofile();
		profile.id = Convert.ToString(d["id"]);
		profile.name = Convert.ToString(d["name"]);
		profile.picture = d.ContainsKey("picture") ? Convert.ToString(d["picture"]) : null;
		// A missing city or points value reads as 0.
		profile.scores[UIWorld.scoreIndex] = d.ContainsKey("city") ? Convert.ToInt32(d["city"]) : 0;
		profile.scores[TapRanking.scoreIndex] = d.ContainsKey("points") ? Convert.ToInt32(d["points"]) : 0;
		return profile;
	}

	public void LoadFriends(){
		FB.API("/me/friends", HttpMethod.GET, delegate(FBResult result) {
			// The list is cleared even when the request fails, so a failed load leaves it empty.
			CloudScore.m_FriendScores.Clear();
			if( result.error == null ){
				foreach(object friend in (List<object>)Json.Deserialize(result.text)){
					CloudScore.m_FriendScores.Add(ReadProfile(friend));
				}
			}
			// Compares b to a, so the highest city comes first; for cities 3, 7 and 5 the order
			// becomes 7, 5, 3.
			CloudScore.m_FriendScores.Sort(delegate(FBprofile a, FBprofile b) {
				return b.scores[UIWorld.scoreIndex].CompareTo(a.scores[UIWorld.scoreIndex]);
			});
		});
	}

	public void LoadRequests(){
		FB.API("/me/apprequests", HttpMethod.GET, delegate(FBResult result) {
			requests.Clear();
			if( result.error == null ){
				foreach(object data in (List<object>)Json.Deserialize(result.text)){
					Dictionary<string, object> d = (Dictionary<string, object>)data;
					FBrequest request = new FBrequest();
					request.id = Convert.ToString(d["id"]);
					request.from_id = Convert.ToString(d["from_id"]);
					request.type = Convert.ToString(d["type"]);
					requests.Add(request);
				}
			}
		});
	}

	public void DeleteRequest(FBrequest request, Action<FBResult> callback){
		FB.API("/" + request.id, HttpMethod.DELETE, delegate(FBResult result) {
			// The request leaves the local list whatever the result, and the callback still
			// receives the result.
			requests.Remove(request);
			callback(result);
		});
	}
}
