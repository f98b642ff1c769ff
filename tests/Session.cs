using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in a state folder of its own, and types commands.
/// </summary>
public static class Session {
	public static string Dir;

	/// <summary>A first start on a new device, with the tutorial's first step closed.</summary>
	public static void NewGame(){
		Dir = Path.Combine(Path.GetTempPath(), "city-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("CITY_STATE_DIR", Dir);
		Restart();
		Run("click TutorialManager.ButtonCloseStep");
	}

	/// <summary>Quits and starts the program again on the same state folder.</summary>
	public static void Restart(){
		Host.Reset();
		UnityEngine.Random.generator = new System.Random(7);
		Game.accumulatedClicks = 0;
		Prizes.rejectedPrizes = 0;
		LightControl.state = 0;
		FB.IsLoggedIn = false;
		Store.answerPaid = false;
		God.HasToCheckGameServicesStart = false;
		God.Load();
		Commands.Start();
	}

	/// <summary>Quits, changes the save as an earlier session would have left it, and starts again.</summary>
	public static void RestartWith(Action<UserSaveData> change){
		change(God.userSaveData);
		God.SaveData();
		Restart();
	}

	public static string Run(string command){
		return string.Join("\n", Commands.Run(command));
	}

	/// <summary>Signs in to the game services from the settings panel.</summary>
	public static void SignIn(){
		Run("click UIGameHUD.ButtonOpenSettings");
		Run("click UISettings.ButtonGameServicesLogin");
	}

	public static void Gold(float gold){
		God.cashGold.awardCash(gold - God.cashGold.Get());
	}

	public static void Diamonds(float diamonds){
		God.cashDiamonds.awardCash(diamonds - God.cashDiamonds.Get());
	}

	/// <summary>Builds plot i up to the given order through the city office, paying for each.</summary>
	public static void Build(int plot, int order){
		Run("tap cityOffice");
		while(Game.instance.buildings[plot].ediActivo == null || Game.instance.buildings[plot].ediActivo.order < order){
			Gold(Game.instance.buildings[plot].getNextBuildingCost());
			Run("click BuyBuildingButton.ButtonBuy " + plot);
			Run("wait 2.5");
		}
		Run("click UIcityOffice.ButtonCloseUI");
	}
}
