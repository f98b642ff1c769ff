/*
 * Checks the tech view and how techs are earned, bought, dragged and merged, and that the slots
 * survive a restart. Slots reads the tech id in each slot, with null for an empty one, so whole
 * layouts can be compared in one assert. GiveTechs places techs by id into the first slots and
 * saves them. StartWithBuildings sets the building count, which decides whether the tech button
 * shows.
 */
using UnityEngine;
using Xunit;

/// <summary>The tech view, getting, dragging, merging and buying techs.</summary>
public class TechTests {
	/// <summary>
	/// The restart makes the changed count load, and the wait advances the game a tenth of a
	/// second.
	/// </summary>
	static void StartWithBuildings(int buildings){
		Session.NewGame();
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.buildings = buildings; });
		Session.Run("wait 0.1");
	}

	static int?[] Slots(){
		int?[] ids = new int?[CityScene.TechSlots];
		for(int i = 0; i < ids.Length; i++){
			TechDefinition td = Game.instance.techs.techBases[i].techdef;
			ids[i] = td == null ? (int?)null : td.id;
		}
		return ids;
	}

	static void GiveTechs(params int[] ids){
		for(int i = 0; i < ids.Length; i++){
			Game.instance.techs.techBases[i].Init(Game.instance.techs.techs[ids[i]], false);
		}
		// Saves the layout so a later restart loads it.
		Game.instance.techs.SaveState();
	}

	[Fact]
	public void TheTechViewShowsFromFortyFiveBuildingsWithHelpOnlyTheFirstTime(){
		// With 44 buildings the tech button is hidden and with 45 it shows. The first opening
		// shows help and switches to the tech camera, and Escape returns to the main camera. Later
		// openings skip the help, and a second click returns to the main camera.
		StartWithBuildings(44);
		Assert.Null(Host.Find("techButton"));
		StartWithBuildings(45);
		Assert.NotNull(Host.Find("techButton"));
		Assert.Contains("panel: UITechHelp", Session.Run("click UIGameHUD.ButtonOpenTech"));
		Assert.Equal(Game.instance.techCamera, Camera.main);
		Session.Run("click UITechHelp.ButtonCloseUI");
		Session.Run("key escape");
		Assert.Equal(Game.instance.mainCamera, Camera.main);
		Assert.Contains("panel: none", Session.Run("click UIGameHUD.ButtonOpenTech"));
		Session.Run("click UIGameHUD.ButtonOpenTech");
		Assert.Equal(Game.instance.mainCamera, Camera.main);

		// The menu shows the count of max-level techs as "x2".
		Game.instance.techs.techMaxLevelCount = 2;
		Assert.Contains("uiTechMenu/numberText: x2", Session.Run("click UIGameHUD.ButtonOpenTechMenu"));
	}

	[Fact]
	public void EveryTwoHundredthTapAndEveryFifthBuildingGiveAHammer(){
		StartWithBuildings(44);
		// The 45th building puts tech 0 into the first slot and shows tutorial step 6.
		Session.Build(0, 0);
		Assert.Equal(new int?[] {0, null, null, null, null, null, null, null}, Slots());
		Assert.Contains("ui/tutorialStep6: ", Session.Run("show"));
		Session.Run("click TutorialManager.ButtonCloseStep");

		// The accumulator is set so the next tap makes 200 clicks, which adds another tech 0; the
		// tap after it adds nothing.
		Game.statistics.clicksAcum = 199 - Game.statistics.stats.clicks;
		Session.Run("tap plot0");
		Assert.Equal(new int?[] {0, 0, null, null, null, null, null, null}, Slots());
		Session.Run("tap plot0");
		Assert.Equal(2, Game.instance.techs.GetNumItems());
	}

	[Fact]
	public void BuyingATechCostsTenDiamondsAndStopsWhenTheSlotsAreFull(){
		StartWithBuildings(45);
		Session.Run("click UIGameHUD.ButtonOpenTech");
		Session.Run("click UITechHelp.ButtonCloseUI");
		// Nine diamonds buy nothing; ten buy tech 0 into slot 0 and leave 0.
		Session.Diamonds(9);
		Session.Run("click UIGameHUD.ButtonBuyTech");
		Assert.Equal(0, Game.instance.techs.GetNumItems());
		Session.Diamonds(10);
		Session.Run("click UIGameHUD.ButtonBuyTech");
		Assert.Equal(0, Game.instance.techs.techBases[0].techdef.id);
		Assert.Equal(0f, God.cashDiamonds.Get());
		Assert.False(God.activations.cars3);

		Session.Run("click TutorialManager.ButtonCloseStep");
		// 70 diamonds pay for the remaining seven slots, after which the buy button is disabled.
		Session.Diamonds(70);
		for(int i = 1; i < CityScene.TechSlots; i++){
			Session.Run("click UIGameHUD.ButtonBuyTech");
		}
		Assert.Contains("techPanel/techBuyButton (not interactable)", Session.Run("show"));
		Assert.Equal("not interactable", Commands.Run("click UIGameHUD.ButtonBuyTech")[0]);
	}

	[Fact]
	public void DraggingMovesMergesAndReturnsTechsAndTheSlotsAreKept(){
		StartWithBuildings(45);
		GiveTechs(0, 0, 1, 5, 5);
		Session.Run("click UIGameHUD.ButtonOpenTech");
		Session.Run("click UITechHelp.ButtonCloseUI");

		// Dropping a tech on an empty slot moves it there.
		Session.Run("drag techSlot2 techSlot7");
		Assert.Equal(new int?[] {0, 0, null, 5, 5, null, null, 1}, Slots());

		// Two equal techs merge into the target as the next id and empty the source; the first
		// result of a kind opens UITechNew, a repeat does not.
		string screen = Session.Run("drag techSlot0 techSlot1");
		Assert.Equal(new int?[] {null, 1, null, 5, 5, null, null, 1}, Slots());
		Assert.Contains("panel: UITechNew", screen);
		Assert.Contains("uiTechNew/desc: Wrench", screen);
		Session.Run("click UITechNew.ButtonCloseUI");

		Assert.Contains("panel: none", Session.Run("drag techSlot1 techSlot7"));
		Assert.Equal(new int?[] {null, null, null, 5, 5, null, null, 2}, Slots());

		// Different techs do not merge, and the dragged one returns to its slot's origin.
		Session.Run("drag techSlot3 techSlot7");
		Assert.Equal(new int?[] {null, null, null, 5, 5, null, null, 2}, Slots());
		Assert.Equal(Vector3.zero.x, Game.instance.techs.techBases[3].obj.transform.localPosition.x);

		// Zeroing diamonds isolates the merge reward: merging the two id-5 techs empties both
		// slots, counts one max-level tech and pays 25 diamonds.
		Session.Diamonds(0);
		Session.Run("drag techSlot3 techSlot4");
		Assert.Equal(new int?[] {null, null, null, null, null, null, null, 2}, Slots());
		Assert.Equal(1, Game.instance.techs.techMaxLevelCount);
		Assert.Equal(7, Game.instance.techs.GetMaxTech());
		Assert.Equal(25f, God.cashDiamonds.Get());

		// After a restart, the slots and the max tech are as they were saved.
		Session.Restart();
		Session.Run("wait 0.1");
		Assert.Equal(new int?[] {null, null, null, null, null, null, null, 2}, Slots());
		Assert.Equal(7, Game.instance.techs.GetMaxTech());
	}
}
