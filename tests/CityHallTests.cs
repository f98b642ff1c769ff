/*
 * Drives the game through Session commands such as tap, click and wait, and checks both the screen
 * text they return and the static God and Game state. The areas covered are the city hall shop,
 * the rubbish collection levels, double-coin events, offline earnings, thieves and the jailbot,
 * traffic and the parade, and the day and night light. Every test starts with Session.NewGame.
 * Several tests set fields such as God.activations or Game.instance.x2coinsEndTime directly to
 * reach a state quickly, then use Session.Restart or saved data to check what comes back.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>City hall, offline earnings, thieves and the jailbot, traffic and parade, day and night.</summary>
public class CityHallTests {
	/// <summary>
	/// Reads the bool field of God.activations named by item through reflection, so one theory can
	/// cover every shop item; a name with no such public field makes GetField return null and
	/// GetValue throw.
	/// </summary>
	static bool Owned(string item){
		return (bool)typeof(Activations).GetField(item).GetValue(God.activations);
	}

	[Theory]
	[InlineData("ButtonBuyCars", 1, "cars1", "cars1", false, 10000)]
	[InlineData("ButtonBuyCars", 2, "cars2", "cars2", false, 2500000)]
	[InlineData("ButtonBuyCars", 3, "cars3", "cars3", true, 25)]
	[InlineData("ButtonBuyCars", 4, "cars4", "cars4", true, 150)]
	[InlineData("ButtonBuyTrees", 1, "tree1", "treeButton1", false, 150000)]
	[InlineData("ButtonBuyTrees", 2, "tree2", "treeButton2", true, 50)]
	[InlineData("ButtonBuyTrees", 3, "tree3", "treeButton3", true, 200)]
	[InlineData("ButtonBuyForniture", 1, "forniture1", "fornitureButton1", false, 5000)]
	[InlineData("ButtonBuyForniture", 2, "forniture2", "fornitureButton2", false, 1500000)]
	[InlineData("ButtonBuyForniture", 3, "forniture3", "fornitureButton3", true, 10)]
	[InlineData("ButtonBuyForniture", 4, "forniture4", "fornitureButton4", true, 35)]
	[InlineData("ButtonBuyForniture", 5, "forniture5", "fornitureButton5", true, 100)]
	public void AnItemIsBoughtForItsPriceOnceAndKept(string handler, int num, string item, string button, bool diamonds, int price){
		Session.NewGame();
		Cash cash = diamonds ? God.cashDiamonds : God.cashGold;
		Session.Run("tap cityhall");
		// Sets the balance to one below the price whatever it held: with 5 diamonds and a price of
		// 25, awardCash adds 19, leaving 24.
		cash.awardCash(price - 1 - cash.Get());
		Session.Run("click UICityHall." + handler + " " + num);
		// One short, the click must neither buy the item nor spend anything.
		Assert.False(Owned(item));
		Assert.Equal(price - 1, cash.Get());

		cash.awardCash(1);
		// With the exact price the purchase closes the panel and spends the balance down to zero.
		Assert.Contains("panel: none", Session.Run("click UICityHall." + handler + " " + num));
		Assert.True(Owned(item));
		Assert.Equal(0f, cash.Get());
		// Trees and furniture also place a scene object; the lookup turns tree1 into trees1, and
		// furniture names are used unchanged.
		if(item.StartsWith("tree") || item.StartsWith("forniture")){
			Assert.NotNull(Host.Find(item.Replace("tree", "trees")));
		}
		// After a restart the bought item's button is still disabled, which shows ownership was
		// saved and loaded back.
		Session.Restart();
		Assert.Contains("uiCityhall/" + button + " (not interactable)", Session.Run("tap cityhall"));
	}

	[Fact]
	public void TheLastItemOfASetUnlocksItsAchievementOnlyWhenSignedIn(){
		// All but the last item of the car and tree sets are marked owned, so one purchase
		// completes each set.
		Session.NewGame();
		God.activations.tree1 = true;
		God.activations.tree2 = true;
		God.activations.cars1 = true;
		God.activations.cars2 = true;
		God.activations.cars3 = true;
		// 350 diamonds cover both buys: 150 for cars4 and 200 for tree3, the prices given in the
		// theory above.
		Session.Diamonds(350);
		Session.Run("tap cityhall");
		Assert.DoesNotContain("log: achievement", Session.Run("click UICityHall.ButtonBuyCars 4"));
		Session.SignIn();
		Session.Run("tap cityhall");
		Assert.Contains("log: achievement achievement_all_trees", Session.Run("click UICityHall.ButtonBuyTrees 3"));
	}

	[Fact]
	public void RubbishLevelsClimbAndStopAtTheTop(){
		Session.NewGame();
		Session.Run("tap cityhall");
		// Four diamonds buy nothing and five buy level 1, so its price is above four and at most
		// five.
		Session.Diamonds(4);
		Session.Run("click UICityHall.ButtonBuyRubish");
		Assert.Equal(0, God.activations.rubish);
		Session.Diamonds(5);
		Session.Run("click UICityHall.ButtonBuyRubish");
		Assert.Equal(1, God.activations.rubish);
		Assert.Contains("uiCityhall/rubishBought: Collecting 1 hours", Session.Run("tap cityhall"));
		// Setting the level to the length of Configuration.rubishLevels jumps to the top level,
		// where the buy button is disabled and collection lasts 24 hours.
		God.activations.rubish = Configuration.rubishLevels.Length;
		Session.Run("click UICityHall.ButtonCloseUI");
		string top = Session.Run("tap cityhall");
		Assert.Contains("uiCityhall/buyRubishButton (not interactable)", top);
		Assert.Contains("uiCityhall/rubishBought: Collecting 24 hours", top);
	}

	[Fact]
	public void DoubleCoinsDoublesPaymentsUntilItEnds(){
		Session.NewGame();
		// Plot 0 gets a building so that income is 5 a second, which the event doubles to the 10
		// c/s checked below.
		Session.Build(0, 1);
		Session.Run("wait 1");
		Session.Run("tap cityhall");
		Session.Diamonds(5);
		string hall = Session.Run("click UICityHall.ButtonBuyEvent");
		Assert.Contains("uiCityhall/eventButton (not interactable)", hall);
		Assert.Contains("hud/expectedMoney: 10 c/s", hall);
		Assert.Equal(0f, God.cashDiamonds.Get());
		Session.Run("click UICityHall.ButtonCloseUI");
		float before = God.cashGold.Get();
		Session.Run("wait 2");
		// Two seconds at 10 c/s add exactly 20.
		Assert.Equal(before + 2 * 10, God.cashGold.Get());
		// The event's end time is stored in the saved UserSaveData, not only in memory.
		Assert.NotEqual(0, God.gameStates.LoadState<UserSaveData>("UserSaveData").x2xoinsEndTime);

		// An end time of 1 lies in the past, so the next second pays the normal 5 and the saved
		// end time is cleared to 0.
		Game.instance.x2coinsEndTime = God.userSaveData.x2xoinsEndTime = 1;
		before = God.cashGold.Get();
		Session.Run("wait 1");
		Assert.Equal(before + 5, God.cashGold.Get());
		Assert.Equal(0, God.gameStates.LoadState<UserSaveData>("UserSaveData").x2xoinsEndTime);
	}

	/// <summary>
	/// Simulates an absence: after a one-second wait it rewrites lastSaveTime to the given number
	/// of seconds before now, so the next wait sees the gap.
	/// </summary>
	static void AwayFor(int seconds){
		Session.Run("wait 1");
		God.gameStates.SaveState("lastSaveTime", (int)Utils.toTime(Utils.getNow()) - seconds);
	}

	[Fact]
	public void OfflineEarningsArePaidSilentlyUnderAMinuteAndThroughTheGarbagePanelAfter(){
		Session.NewGame();
		float gold = God.cashGold.Get();
		AwayFor(600);
		Session.Run("wait 1");
		// With no rubbish level, 600 s away pays nothing extra, only up to 3 of ordinary income.
		Assert.InRange(God.cashGold.Get(), gold, gold + 3);

		God.activations.rubish = 1;
		AwayFor(30);
		gold = God.cashGold.Get();
		Session.Run("wait 1");
		// With level 1, an absence under a minute is paid directly at 1 c/s with no panel: 30 plus
		// up to 3 of ordinary income.
		Assert.InRange(God.cashGold.Get(), gold + 30, gold + 33);

		// Level 1 collects for one hour, so five hours away is capped at 3600 s × 1 c/s, and the
		// sum is offered on the UIGarbage panel.
		AwayFor(5 * 3600);
		string panel = Session.Run("wait 1");
		Assert.Contains("panel: UIGarbage", panel);
		Assert.Contains("uiGarbage/coinsText: 3,600", panel);
		gold = God.cashGold.Get();
		// Collecting pays exactly the panel's sum, and the next wait closes the panel.
		Session.Run("click UIGarbage.ButtonCollect");
		Assert.Equal(gold + 3600, God.cashGold.Get());
		Assert.Contains("panel: none", Session.Run("wait 1"));
		Assert.InRange(God.cashGold.Get(), gold + 3600, gold + 3602);

		// A doubling event that ended 300 s into the absence pays those seconds twice.
		AwayFor(2 * 3600);
		// Two hours away is capped at 3600, and the 300 doubled seconds add 300 more, giving
		// 3,900.
		Game.instance.x2coinsEndTime = God.gameStates.LoadState<int>("lastSaveTime") + 300;
		Assert.Contains("uiGarbage/coinsText: 3,900", Session.Run("wait 1"));
		Session.Run("click UIGarbage.ButtonCollect");

		// One still on doubles the whole absence, on the panel and silently alike.
		AwayFor(2 * 3600);
		// An event still running doubles the whole capped hour: 2 × 3600 = 7200.
		Game.instance.x2coinsEndTime = (int)Utils.toTime(Utils.getNow()) + 600;
		Assert.Contains("uiGarbage/coinsText: 7,200", Session.Run("wait 1"));
		gold = God.cashGold.Get();
		Session.Run("click UIGarbage.ButtonCollect");
		Assert.Equal(gold + 7200, God.cashGold.Get());
		// The silent payout is doubled too: 30 s away pays 60, plus up to 6 of doubled ordinary
		// income.
		AwayFor(30);
		gold = God.cashGold.Get();
		Session.Run("wait 1");
		Assert.InRange(God.cashGold.Get(), gold + 60, gold + 66);
	}

	[Fact]
	public void TheRecollectionNotificationComesWhenTheLevelsHoursAreOver(){
		Session.NewGame();
		God.activations.rubish = 2;
		// Level 2 collects for two hours, so the full-trucks notification is scheduled 7200 s
		// ahead.
		Assert.Contains("log: notification 1 in 7200 s: Your rubbish trucks are full", Session.Run("wait 6"));
	}

	[Fact]
	public void ThievesArriveTakeIncomeFlashTheHudAndGoWhenTapped(){
		Session.NewGame();
		// Within 50 s a single thief is active, and it carries a visible coin.
		Session.Run("wait 50");
		Assert.Equal(1, Game.instance.thiefs.NumActive);
		Assert.True(Host.Find("thief").transform.FindChild("model/coin").gameObject.activeSelf);
		// While the thief is there income falls from 1 to 0.9 c/s, a 10% cut, and the
		// expected-money text is tinted, so its green channel is not 1.
		Assert.Contains("hud/expectedMoney: 0.9 c/s", Session.Run("wait 0.4"));
		Assert.NotEqual(1f, God.ui.hud.expectedMoney.color.g);

		// Tapping the thief removes it from the pool and the scene, and the full 1 c/s comes back.
		Session.Run("tap thief");
		Assert.Equal(0, Game.instance.thiefs.NumActive);
		Assert.Null(Host.Find("thief"));
		Assert.Contains("hud/expectedMoney: 1 c/s", Session.Run("wait 1"));
	}

	[Fact]
	public void NoThiefComesWhileTheJailbotRunsAndItsEndComesBackOnStart(){
		Session.NewGame();
		Session.Run("tap cityhall");
		Session.Diamonds(5);
		// Buying the jailbot for 5 diamonds disables its button. It is still active after a
		// restart, and 100 s pass, twice the wait that brought a thief above, without one
		// appearing.
		Assert.Contains("uiCityhall/thiefButton (not interactable)", Session.Run("click UICityHall.ButtonBuyJailbot"));
		Session.Restart();
		Assert.True(Game.instance.thiefs.IsJailbotActive());
		Session.Run("wait 100");
		Assert.Null(Host.Find("thief"));
	}

	[Fact]
	public void CarsDriveWithThePacksBoughtAndTheParadeDrivesDuringDoubleCoins(){
		Session.NewGame();
		// Saving cars3 before the restart loads the pack at start, and a truck is on the road
		// within 30 s.
		God.activations.cars3 = true;
		God.SaveActivations();
		Session.Restart();
		Session.Run("wait 30");
		Assert.NotNull(Host.Find("truck"));
		// a pack bought during the session keeps pooled trucks apart from its taxis
		Session.Gold(10000);
		Session.Run("tap cityhall");
		Session.Run("click UICityHall.ButtonBuyCars 1");
		Session.Run("wait 30");
		Assert.NotNull(Host.Find("taxi"));
		Assert.Null(Host.Find("parade"));
		CarMover car = Host.Find("taxi").GetComponent<CarMover>();
		Vector3 at = car.transform.position;
		Session.Run("wait 0.5");
		// A taxi must cover more than 10 units in half a second unless it has been deactivated in
		// that time.
		Assert.True((car.transform.position - at).magnitude > 10f || !car.gameObject.activeSelf);

		// With an event running for another 600 s, the parade appears within 31 s.
		Game.instance.x2coinsEndTime = (int)Utils.toTime(Utils.getNow()) + 600;
		Session.Run("wait 31");
		Assert.NotNull(Host.Find("parade"));
	}

	[Fact]
	public void TheLightGoesThroughDayDuskNightAndDawn(){
		Session.NewGame();
		Light light = Host.Find("light").GetComponent<Light>();
		// Timeline from a new game: by 11 s the light is dimming toward night, by 13 s it is night
		// at intensity 0, by 17 s it is brightening toward day, and by 19 s it is day again at
		// 1.2.
		Session.Run("wait 11");
		Assert.Equal(LightControl.stateDayToNight, LightControl.state);
		Assert.True(light.intensity < 1f);
		Session.Run("wait 2");
		Assert.Equal(LightControl.stateNight, LightControl.state);
		Assert.Equal(0f, light.intensity);
		Session.Run("wait 4");
		Assert.Equal(LightControl.stateNightToDay, LightControl.state);
		Session.Run("wait 2");
		Assert.Equal(LightControl.stateDay, LightControl.state);
		Assert.Equal(1.2f, light.intensity, 2);
	}
}
