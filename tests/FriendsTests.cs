/*
 * Writes a friends-and-requests JSON file into the state folder, restarts so the game reads it,
 * and checks the world ranking, the star trades, the rival bar and its copters. Serve starts a
 * local HttpListener on a free port whose paths answer 404, plain text, or an echo of the cookie
 * the client sent. The avatar and HTTPRequest tests call that server over loopback. The cloud-save
 * test seeds CloudStore under the local player's key, then checks the upload, the cancel and the
 * accept paths.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Facebook login, the world panel and stars, the rival bar and copters, avatars, the cloud save, HTTPRequest.</summary>
public class FriendsTests {
	/// <summary>
	/// The player, two friends with a city index and points each, and one pending request of each
	/// star type; LoggedIn and the world test depend on these exact values.
	/// </summary>
	const string Friends = "{\"me\":{\"id\":\"1\",\"name\":\"Ann\"},"
		+ "\"friends\":[{\"id\":\"2\",\"name\":\"Bob\",\"city\":3,\"points\":1500},{\"id\":\"3\",\"name\":\"Cleo\",\"city\":0,\"points\":40}],"
		+ "\"requests\":[{\"id\":\"r1\",\"from_id\":\"2\",\"type\":\"ask_star\"},{\"id\":\"r2\",\"from_id\":\"3\",\"type\":\"give_star\"}]}";

	/// <summary>
	/// The file is written after NewGame so the state folder exists, then a restart makes the game
	/// load it; the building count lets callers cross the thresholds that reveal HUD parts, and the
	/// last click closes the tutorial step so later clicks are not blocked.
	/// </summary>
	static void LoggedIn(int buildings){
		Session.NewGame();
		File.WriteAllText(Path.Combine(Session.Dir, "facebook.json"), Friends);
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.buildings = buildings; });
		Session.Run("click TutorialManager.ButtonCloseStep");
	}

	[Fact]
	public void WithoutTheDataFileTheLoginFailsAndTheWorldStaysClosed(){
		Session.NewGame();
		// With no facebook.json the world button opens no panel and the login flag stays false.
		Assert.Contains("panel: none", Session.Run("click UIGameHUD.BuutonOpenWorld"));
		Assert.False(FB.IsLoggedIn);
		Assert.NotNull(Host.Find("facebookButton"));
	}

	[Fact]
	public void TheWorldRanksFriendsByCityAndTradesStars(){
		LoggedIn(0);
		string world = Session.Run("click UIGameHUD.BuutonOpenWorld");
		// Rows follow points: the friend with 1500 points is first, the player second and the
		// friend with 40 points third.
		Assert.Contains("friendRow/nombre: Bob\n  friendRow/pos: 1.\n  friendRow/nombre: Ann\n  friendRow/pos: 2.\n  friendRow/city: Tokyo\n  friendRow/nombre: Cleo\n  friendRow/pos: 3.", world);
		Assert.NotNull(Host.Find("worldButton"));
		Assert.Null(Host.Find("facebookButton"));
		Assert.NotNull(Host.Find("tower0"));
		Assert.NotNull(Host.Find("tower3"));

		// Claiming the pending give_star request takes diamonds from the new-game 5 to 6;
		// answering the ask_star request empties the request list, and the box then has no
		// get-star button.
		Session.Run("click WorldCityBox.ButtonGetStar");
		Assert.Equal(6f, God.cashDiamonds.Get());
		Assert.Contains("log: facebook request give_star to 2", Session.Run("click WorldCityBox.ButtonGiveStar"));
		Assert.Empty(FacebookCore.instance.requests);
		Assert.Equal("no active button for WorldCityBox.ButtonGetStar", Commands.Run("click WorldCityBox.ButtonGetStar")[0]);

		// Asking for stars disables the button, also after reopening; moving the stored start time
		// seven hours back enables it again.
		Assert.Contains("uiWorld/askStarsButton (not interactable)", Session.Run("click UIWorld.ButtonRequestStars"));
		Session.Run("click UIWorld.ButtonCloseUI");
		Assert.Contains("uiWorld/askStarsButton (not interactable)", Session.Run("click UIGameHUD.BuutonOpenWorld"));
		Session.Run("click UIWorld.ButtonCloseUI");
		PlayerPrefs.SetString("Start-FacebookCanAskStars", DateTime.Now.AddHours(-7).ToString());
		Assert.DoesNotContain("askStarsButton (not interactable)", Session.Run("click UIGameHUD.BuutonOpenWorld"));

		// a city past the last name wraps over the names
		File.WriteAllText(Path.Combine(Session.Dir, "facebook.json"), "{\"me\":{\"id\":\"1\",\"name\":\"Ann\"},\"friends\":[{\"id\":\"4\",\"name\":\"Dan\",\"city\":50,\"points\":0}]}");
		// The restart reloads the rewritten file, which holds one friend and no requests.
		Session.Restart();
		Assert.Contains("friendRow/city: London", Session.Run("click UIGameHUD.BuutonOpenWorld"));
	}

	[Fact]
	public void PassingTheRivalSendsACopterAndTakesTheNextRival(){
		LoggedIn(53);
		Session.Run("click UIGameHUD.BuutonOpenWorld");
		Session.Run("click UIWorld.ButtonCloseUI");
		// Opening and closing the world once, then waiting, puts the lowest-ranked friend on the
		// rival bar.
		Assert.Contains("socialRanks/name2: Cleo", Session.Run("wait 5"));
		God.Perfil.XP = 25;
		Session.Build(0, 0);
		// the gap was 40 points at 0 XP; 5 points are left
		Assert.Equal(0.875f, God.ui.socialRanks.progress.fillAmount, 3);
		// Passing the rival moves the bar to the next friend up and sends a copter whose dialog
		// names the friend just passed; the dialog is gone a few seconds later.
		Session.Build(0, 1);
		Assert.Equal("Bob", God.ui.socialRanks.rival.name);
		Assert.NotNull(Host.Find("copter"));
		Assert.Contains("copterDialog/userName: Cleo", Session.Run("wait 2"));
		Session.Run("wait 3");
		Assert.Null(Host.Find("copterDialog"));

		// past the last friend the bar hides and no later gain sends his copter again
		God.Perfil.XP = 1495;
		Session.Run("click TutorialManager.ButtonCloseStep");
		Session.Build(0, 2);
		Assert.Contains("copterDialog/userName: Bob", Session.Run("wait 2"));
		Session.Run("wait 4");
		// Once past the last friend, a further building sends no copter.
		Session.Build(0, 3);
		Assert.DoesNotContain("copterDialog", Session.Run("wait 2"));
	}

	/// <summary>
	/// Binding a TcpListener to port 0 makes the OS assign a free port; it is read, released, and
	/// then claimed by the HttpListener.
	/// </summary>
	static HttpListener Serve(out string url){
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// Requests are served one at a time; GetContext throws once Stop is called, and the empty
		// catch then ends the loop.
		new Thread(delegate() {
			try{
				while(true){
					HttpListenerContext c = server.GetContext();
					if(c.Request.Url.AbsolutePath == "/missing"){
						c.Response.StatusCode = 404;
					}else if(c.Request.Url.AbsolutePath == "/plain"){
						c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("plain"), 0, 5);
					}else{
						// Any other path sets a cookie named after the path and echoes back the
						// Cookie header it received, so a test can see which cookie the client
						// sent.
						c.Response.AppendHeader("Set-Cookie", "session=" + c.Request.Url.AbsolutePath.Trim('/'));
						byte[] body = Encoding.UTF8.GetBytes("cookie=" + c.Request.Headers["Cookie"]);
						c.Response.OutputStream.Write(body, 0, body.Length);
					}
					// Close sends the response; for /missing it finishes the 404 with an empty
					// body.
					c.Response.Close();
				}
			}catch(Exception){
			}
		}).Start();
		return server;
	}

	[Fact]
	public void AvatarsAreFetchedAndAFailedFetchKeepsTheImage(){
		string url;
		HttpListener server = Serve(out url);
		Session.NewGame();
		Image image = God.ui.copter.userAvatar;
		// The sprite name is read right after the call and holds the fetched URL; a 404 leaves the
		// previous sprite in place.
		God.connection.loadImage(url + "ann.png", image);
		Assert.Equal(url + "ann.png", image.sprite.name);
		God.connection.loadImage(url + "missing", image);
		Assert.Equal(url + "ann.png", image.sprite.name);
		God.connection.loadImage(url + "bob.png", image);
		Assert.Equal(url + "bob.png", image.sprite.name);
		server.Stop();
	}

	[Fact]
	public void HttpRequestReturnsThePageAndSendsTheFirstCookieBack(){
		string url;
		HttpListener server = Serve(out url);
		Assert.Equal("plain", HTTPRequest.getResponse(url + "plain"));
		// /first arrives with no cookie and sets session=first, which /second then carries; after
		// Stop the call returns null, as it does for a 404.
		Assert.Equal("cookie=", HTTPRequest.getResponse(url + "first"));
		Assert.Equal("cookie=session=first", HTTPRequest.getResponse(url + "second"));
		Assert.Null(HTTPRequest.getResponse(url + "missing"));
		server.Stop();
		Assert.Null(HTTPRequest.getResponse(url + "third"));
	}

	[Fact]
	public void ASignInUploadsTheSaveOrAsksWhichCopyToKeep(){
		Session.NewGame();
		Session.SignIn();
		// Signing in with an empty cloud slot uploads the local save JSON.
		Assert.Equal(Utils.GetJsonFromClass(God.userSaveData), CloudStore.Get("local-player"));

		UserSaveData other = new UserSaveData();
		other.coins = 5000;
		other.stars = 77;
		other.BuildingUpgrades = "2,";
		CloudStore.Put("local-player", JsonConvert.SerializeObject(other));
		Session.Restart();
		Session.SignIn();
		// A differing cloud copy opens the choice dialog, showing the cloud coins with a thousands
		// separator.
		Assert.Contains("uiCloudSave/coins: 5,000", Session.Run("show"));
		Session.Run("click UICloudSave.ButtonCancel");
		// Cancel keeps the local game and overwrites the cloud copy with it.
		Assert.Equal(Utils.GetJsonFromClass(God.userSaveData), CloudStore.Get("local-player"));

		CloudStore.Put("local-player", JsonConvert.SerializeObject(other));
		Session.Restart();
		Session.SignIn();
		// Accept loads the cloud copy; after a short wait, gold, diamonds and the order of the
		// building on plot 0 ("2,") match it.
		Session.Run("click UICloudSave.ButtonAccept");
		Session.Run("wait 0.1");
		Assert.Equal(5000f, God.cashGold.Get());
		Assert.Equal(77f, God.cashDiamonds.Get());
		Assert.Equal(2, Game.instance.buildings[0].ediActivo.order);
	}
}
