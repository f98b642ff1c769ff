/*
 * Checks a new game's starting HUD and the city restored by a restart, the per-second income
 * formula with the prestige multiplier, taps on buildings, empty plots and the city office, office
 * purchases with their XP and rising prices, spending limits and the loading of saved plot
 * upgrades. Each test starts from Session.NewGame and reads results both from the text Session.Run
 * returns and from God and Game state.
 */
using UnityEngine;
using Xunit;

/// <summary>Start, income, taps and the city office.</summary>
public class FoundationTests {
	[Fact]
	public void StartShowsTheHudAndASecondStartRestoresTheCity(){
		Session.NewGame();
		string screen = Session.Run("show");
		Assert.Contains("hud/numMoney: 150", screen);
		Assert.Contains("hud/expectedMoney: 1 c/s", screen);
		Assert.Contains("hud/numDiamonds: 5", screen);
		Assert.Contains("hud/cityName: Tokyo", screen);

		// Build(0, 1) puts house2 on plot 0, the building the restart must bring back.
		Session.Build(0, 1);
		Session.Diamonds(12);
		float gold = God.cashGold.Get();
		Session.Restart();
		Session.Run("wait 0.2");
		Assert.Equal("house2", Game.instance.buildings[0].ediActivo.id);
		Assert.Null(Game.instance.buildings[1].ediActivo);
		// Gold may only grow during the restart and the 0.2 s wait, by at most 10.
		Assert.InRange(God.cashGold.Get(), gold, gold + 10);
		Assert.Contains("hud/numDiamonds: 12", Session.Run("show"));
	}

	[Fact]
	public void EachSecondPaysBaseAndBuildingRevenueTimesThePrestigeMultiplier(){
		Session.NewGame();
		Session.Build(0, 2);
		God.Perfil.Prestige = 2;
		// Init runs after Prestige is set so the new multiplier takes effect.
		Game.prestige.Init();
		// The first wait lets the change settle, so the five measured seconds all pay the new
		// rate.
		Session.Run("wait 1");
		float before = God.cashGold.Get();
		Session.Run("wait 5");
		// (1 base + 15 apartment) * (1 + 0.5 * 2) = 32 a second
		Assert.Equal(before + 5 * 32, God.cashGold.Get());
		Assert.Contains("hud/expectedMoney: 32 c/s", Session.Run("show"));
	}

	[Fact]
	public void TapOnABuildingPaysCountsAndShowsACoin(){
		Session.NewGame();
		Session.Build(0, 0);
		Session.Run("wait 1");
		int clicks = Game.statistics.getTotalClicks();
		Session.Run("tap plot0");
		Assert.Equal(clicks + 1, Game.statistics.getTotalClicks());
		// With a small house on plot 0, one tap adds one click and 2 to accumulatedMoney, and
		// spawns a coin tied to that building playing its coin animation.
		Assert.Equal(2f, Game.instance.accumulatedMoney);
		CoinMove coin = Host.Components<CoinMove>()[0];
		Assert.Equal("coin", coin.GetComponent<Animator>().state);
		Assert.Equal(Game.instance.buildings[0], coin.building);
	}

	[Fact]
	public void TapOnAnEmptyPlotOrTheOfficeOpensTheOffice(){
		Session.NewGame();
		Assert.Contains("panel: UIcityOffice", Session.Run("tap plot3"));
		Session.Run("click UIcityOffice.ButtonCloseUI");
		Assert.Contains("panel: UIcityOffice", Session.Run("tap cityOffice"));
	}

	[Fact]
	public void OfficeBuysBuildsUnlocksTheNextRowAndRaisesPrices(){
		Session.NewGame();
		string office = Session.Run("tap cityOffice");
		Assert.Contains("row0/buildingName: Small house", office);
		Assert.Contains("row0/price: 100", office);
		Assert.Contains("row1 (not interactable)", office);
		// Row 1 stays locked until something is built, so clicking it reports not interactable
		// straight from Commands.Run.
		Assert.Equal("not interactable", Commands.Run("click BuyBuildingButton.ButtonBuy 1")[0]);

		// 99 gold is one short of the 100 price, so nothing is built or spent.
		Session.Gold(99);
		Session.Run("click BuyBuildingButton.ButtonBuy 0");
		Assert.Null(Game.instance.buildings[0].ediActivo);
		Assert.Equal(99f, God.cashGold.Get());

		Session.Gold(100);
		office = Session.Run("click BuyBuildingButton.ButtonBuy 0");
		Assert.Equal(0f, God.cashGold.Get());
		Assert.Equal("house1", Game.instance.buildings[0].ediActivo.id);
		Assert.DoesNotContain("row1 (not interactable)", office);
		Assert.Contains("row0/buildingName: Family house", office);
		// one house1 or above on the map: 100 * 125 / 100
		Assert.Contains("row1/price: 125", office);
		// The first purchase gives 10 XP and saves plot 0 as upgrade 0 in a comma list with one
		// entry per plot, blank for empty plots.
		Assert.Equal(10, God.Perfil.XP);
		Assert.Equal("0,,,,,,", God.gameStates.LoadState<UserSaveData>("UserSaveData").BuildingUpgrades);

		// Bought again during the 2 second hide animation: each building counts once.
		Session.Run("wait 1");
		Session.Gold(10000);
		Session.Run("click BuyBuildingButton.ButtonBuy 0");
		Session.Run("click BuyBuildingButton.ButtonBuy 0");
		Session.Run("wait 2.5");
		Assert.Equal(2, Game.instance.buildings[0].ediActivo.order);
		// The two quick buys take plot 0 to order 2 and add 20 then 30 XP, 60 in total.
		Assert.Equal(10 + 20 + 30, God.Perfil.XP);
	}

	[Fact]
	public void SpendingPaysOnlyWhatTheBalanceCovers(){
		Session.NewGame();
		bool answer = true;
		// 151 is more than the 150 balance: spendCash returns false, passes false to the callback
		// and leaves the balance unchanged.
		Assert.False(God.cashGold.spendCash(151f, delegate(bool ok) { answer = ok; }));
		Assert.False(answer);
		Assert.Equal(150f, God.cashGold.Get());
		// Spending exactly the balance succeeds with a null callback, and God.Load shows that the
		// zero was saved.
		Assert.True(God.cashGold.spendCash(150f, null));
		Assert.Equal(0f, God.cashGold.Get());
		God.Load();
		Assert.Equal(0f, God.cashGold.Get());
	}

	[Fact]
	public void SavedPlotsComeBackInTheirSlotsSkippingEmptyAndUnknownEntries(){
		Session.NewGame();
		// Plot 6's entry 9 is not restored, so saving again leaves that slot blank, and the
		// trailing empty entry is dropped, giving seven entries.
		God.userSaveData.BuildingUpgrades = "3,,5,,,,9,";
		God.SaveData();
		Session.Restart();
		Session.Run("wait 0.2");
		Assert.Equal(3, Game.instance.buildings[0].ediActivo.order);
		Assert.Null(Game.instance.buildings[1].ediActivo);
		Assert.Equal(5, Game.instance.buildings[2].ediActivo.order);
		Game.instance.SaveState();
		Assert.Equal("3,,5,,,,", God.userSaveData.BuildingUpgrades);
	}
}
