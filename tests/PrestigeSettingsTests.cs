/*
 * Checks prestige, the city history, statistics, settings, the tutorial and the timed prompts by
 * restarting the game on prepared saves and typing commands through Session. StartWith writes a
 * building-upgrade string and a prestige level into the save and the local profile, then restarts
 * so both are read at load. Played does the same for seconds played, the value the vote and
 * game-services prompts depend on. The checks read the screen text and log lines Session.Run
 * returns, or objects loaded on God and Game.
 */
using UnityEngine;
using Xunit;

/// <summary>Prestige and its panels, statistics and achievements, settings, tutorial, sound and prompts.</summary>
public class PrestigeSettingsTests {
	/// <summary>
	/// Both saves happen before Restart, because the restart loads from disk; the wait advances the
	/// game a tenth of a second before the caller checks it.
	/// </summary>
	static void StartWith(string buildings, int prestige){
		Session.NewGame();
		God.userSaveData.BuildingUpgrades = buildings;
		God.SaveData();
		God.Perfil.Prestige = prestige;
		God.SaveLocalPerfil();
		Session.Restart();
		Session.Run("wait 0.1");
	}

	[Fact]
	public void APrestigeMovesToTheNextCityWithAHigherMultiplier(){
		// The upgrade string holds one order per plot; with one plot at 8 there is no prestige
		// button, and with all six at 9 there is one.
		StartWith("9,9,9,9,9,8,", 0);
		Assert.Null(Host.Find("buttonPrestige"));
		StartWith("9,9,9,9,9,9,", 0);
		// Diamonds are set to 3 so the award can be measured: the prestige moves to the next city,
		// resets gold to 150, takes diamonds from 3 to 13, empties every plot and sets the extra
		// multiplier to 1.5.
		Session.Diamonds(3);
		Session.SignIn();
		Assert.Contains("panel: UIPrestige", Session.Run("click UIGameHUD.ButtonOpenPrestige"));
		Assert.Contains("log: achievement achievement_1_prestige", Session.Run("click UIPrestige.ButtonPrestige"));
		Assert.Contains("hud/cityName: Barcelona", Session.Run("wait 0.1"));
		Assert.False(Host.Find("loading") != null);
		Assert.Equal(1, God.Perfil.Prestige);
		Assert.Equal(150f, God.cashGold.Get());
		Assert.Equal(13f, God.cashDiamonds.Get());
		Assert.All(Game.instance.buildings, delegate(BuildingBase b) { Assert.Null(b.ediActivo); });
		Assert.Equal(1.5f, Game.prestige.getExtra());
		Assert.Contains("hud/expectedMoney: 1.5 c/s", Session.Run("wait 1"));

		// A prestige made from level 4 logs the five-prestiges achievement instead.
		StartWith("9,9,9,9,9,9,", 4);
		Session.SignIn();
		Session.Run("click UIGameHUD.ButtonOpenPrestige");
		Assert.Contains("log: achievement achievement_5_prestiges", Session.Run("click UIPrestige.ButtonPrestige"));
	}

	[Fact]
	public void HistoryListsTheCitiesAndTheGalaxyShowsPastTheLastName(){
		// At prestige 2 the history lists the cities reached, the first and the third among them,
		// and there is no galaxy button.
		StartWith(string.Empty, 2);
		Session.Run("click UIGameHUD.ButtonOpenSettings");
		string history = Session.Run("click UISettings.ButtonOpenHistory");
		Assert.Contains("cityRow/text: 1.  Tokyo", history);
		Assert.Contains("cityRow/text: 3.  Boston", history);
		Assert.Null(Host.Find("galaxyButton"));

		// At prestige 45 the city name carries a prefix, and the galaxy opens with exactly one
		// world shown.
		StartWith(string.Empty, 45);
		Assert.Contains("hud/cityName: α-Barcelona", Session.Run("show"));
		Session.Run("click UIGameHUD.ButtonOpenGalaxy");
		Assert.NotNull(Host.Find("world1"));
		Assert.Null(Host.Find("world2"));
	}

	[Fact]
	public void StatisticsAreSavedEveryFiveSecondsAndShown(){
		Session.NewGame();
		// One building and one tap, then a five-second wait for the periodic save, after which the
		// saved statistics count both.
		Session.Build(0, 0);
		Session.Run("tap plot0");
		Session.Run("wait 5");
		Session.Run("click UIGameHUD.ButtonOpenSettings");
		StateValues saved = God.gameStates.LoadState<UserSaveData>("UserSaveData").statisticsValue;
		Assert.Equal(1, saved.clicks);
		Assert.Equal(1, saved.buildings);
		Assert.True(saved.seconds >= 5 && saved.money > 0);
		string screen = Session.Run("click UISettings.ButtonOpenStatistics");
		Assert.Contains("uiStatistics/clicks: 1", screen);
		Assert.Contains("uiStatistics/buildings: 1", screen);
		Assert.Contains("uiStatistics/points: 10", screen);
	}

	[Fact]
	public void SettingsTurnSoundOffAndOnAndKeepTheChoice(){
		Session.NewGame();
		// The music started by this restart shows up in the log of the next command's output.
		Session.Restart();
		string start = Session.Run("click UIGameHUD.ButtonOpenSettings");
		Assert.Contains("log: music music", start);
		Assert.Contains("uiSettings/textSound: Sound on", start);
		string off = Session.Run("click UISettings.ButtonChangeSound");
		Assert.Contains("uiSettings/textSound: Sound off", off);
		Assert.Contains("log: music stop", off);
		// The off setting survives a restart: no music starts, and tapping the city hall logs no
		// sound.
		Session.Restart();
		Assert.False(God.sound.soundEnabled);
		Assert.DoesNotContain("log: music", Session.Run("show"));
		Assert.DoesNotContain("log: sound", Session.Run("tap cityhall"));
		Session.Run("click UIGameHUD.ButtonOpenSettings");
		// Turning sound back on starts the music again.
		Assert.Contains("log: music music", Session.Run("click UISettings.ButtonChangeSound"));
		Assert.True(God.sound.soundEnabled);
	}

	[Fact]
	public void SettingsOpenCreditsSignInAndShowTheGameServices(){
		Session.NewGame();
		Session.Run("click UIGameHUD.ButtonOpenSettings");
		Session.Run("click UISettings.ButtonOpenCredits");
		Assert.Contains("log: url https://twitter.com/sample_dev", Session.Run("click UICredits.ButtonOpenTwitterAlex"));
		Session.Run("click UIGameHUD.ButtonOpenSettings");
		// Before sign-in the achievements button is inactive; after it the login button is gone,
		// and the leaderboard and achievements both open.
		Assert.Equal("no active button for UISettings.ButtonOpenAchievements", Commands.Run("click UISettings.ButtonOpenAchievements")[0]);
		Assert.Contains("log: signed in local-player", Session.Run("click UISettings.ButtonGameServicesLogin"));
		Session.Run("click UIGameHUD.ButtonOpenSettings");
		Assert.Equal("no active button for UISettings.ButtonGameServicesLogin", Commands.Run("click UISettings.ButtonGameServicesLogin")[0]);
		Assert.Contains("log: leaderboard shown", Session.Run("click UISettings.ButtonOpenLeaderboard"));
		Assert.Contains("log: achievements shown", Session.Run("click UISettings.ButtonOpenAchievements"));
	}

	[Fact]
	public void TutorialStepsShowOnceBlockTapsAndComeBackOnRestart(){
		Session.NewGame();
		Session.Restart();
		// The step shown on the first start was closed in NewGame, so this start shows none.
		Assert.Null(Game.instance.tutorial.activeStep);
		// The first tech shows step 6, which blocks a tap on the city hall; once it is closed,
		// another tech shows nothing.
		Game.instance.techs.GiveNewtech(0);
		Assert.Contains("ui/tutorialStep6: You found a tech!", Session.Run("show"));
		Assert.Contains("panel: none", Session.Run("tap cityhall"));
		Session.Run("click TutorialManager.ButtonCloseStep");
		Game.instance.techs.GiveNewtech(0);
		Assert.Null(Game.instance.tutorial.activeStep);

		Session.Run("click UIGameHUD.ButtonOpenSettings");
		// Reactivating the tutorial starts again at step 0, and step 6 then shows again on the
		// next tech.
		Assert.Contains("ui/tutorialStep0: Welcome, mayor!", Session.Run("click UISettings.ButtonReactivateTutorial"));
		Session.Run("click TutorialManager.ButtonCloseStep");
		Game.instance.techs.GiveNewtech(0);
		Assert.Equal(Host.Find("tutorialStep6"), Game.instance.tutorial.activeStep);
	}

	/// <summary>
	/// Sets seconds played in the save, restarts, and closes the tutorial step shown on restart.
	/// </summary>
	static void Played(int seconds){
		Session.NewGame();
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.seconds = seconds; });
		Session.Run("click TutorialManager.ButtonCloseStep");
	}

	[Fact]
	public void TheVotePromptComesAtThreeTimesTheLastThresholdUntilAnswered(){
		// Just past the vote threshold the prompt opens within six seconds; closing it stores 3 as
		// the counter, and no prompt follows at the same playtime.
		Played(Configuration.secondsToVoteTheGame + 1);
		Assert.Contains("panel: UIVoteme", Session.Run("wait 6"));
		Session.Run("click UIVoteme.ButtonCloseUI");
		Assert.Equal(3, God.gameStates.LoadState<int>("secondsToVoteTheGame-Counter"));
		Assert.Contains("panel: none", Session.Run("wait 6"));

		// Past three times the threshold the prompt returns; opening the store answers it, and
		// even 100 times the threshold brings no further prompt.
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.seconds = 3 * Configuration.secondsToVoteTheGame + 1; });
		Assert.Contains("panel: UIVoteme", Session.Run("wait 6"));
		Assert.Contains("log: url " + Configuration.GameMarketUrl, Session.Run("click UIVoteme.ButtonOpenStore"));
		God.userSaveData.statisticsValue.seconds = 100 * Configuration.secondsToVoteTheGame;
		Assert.Contains("panel: none", Session.Run("wait 6"));
	}

	[Fact]
	public void TheGameServicesSignInIsAskedForOnce(){
		// Past the social threshold the game signs in by itself; after a restart it does not ask
		// again.
		Played(Configuration.secondsToShowSocialGames + 1);
		Assert.Contains("log: signed in local-player", Session.Run("wait 6"));
		Session.Restart();
		Assert.DoesNotContain("signed in", Session.Run("wait 6"));
	}
}
