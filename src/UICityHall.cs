/*
 * City hall panel that sells permanent upgrades and timed boosts. OnUIOpen sets every button from
 * the shared God.activations flags, the rubish level counter and the boost end times kept on
 * Game.instance, and disables anything already owned or running. Each Buy handler asks a currency
 * wallet to spend a price. Only inside the success callback does it set the flag, persist it with
 * God.SaveActivations or God.SaveData, check the set-completion achievements and call
 * ButtonCloseUI. The event and jailbot handlers do not close the panel; they update their own
 * button text and state in place instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICityHall : UIBase {

	/// <summary>
	/// God.activations.rubish counts the levels already bought, and it is the index into
	/// Configuration.rubishLevels and Configuration.rubishPrices.
	/// </summary>
	public Button buyRubishButton;
	public Text rubishBought;
	public Text rubishButtonText;
	public Text rubishButtonPrice;

	/// <summary>
	/// Indexed 0 to 3 to match the cars1 to cars4 flags, so OnUIOpen needs at least four entries
	/// here.
	/// </summary>
	public Button[] carButtons;

	public Button eventButton;
	public Text eventButtonText;

	public Button thiefButton;
	public Text thiefButtonText;

	public Button treeButton1;
	public Button treeButton2;
	public Button treeButton3;

	public Button fornitureButton1;
	public Button fornitureButton2;
	public Button fornitureButton3;
	public Button fornitureButton4;
	public Button fornitureButton5;

	public override void OnUIOpen(){
		// All levels are bought, so the buy controls are blanked and only the last level is shown.
		// Example: with three levels configured and rubish at 3, rubishLevels[2] is displayed.
		if(God.activations.rubish >= Configuration.rubishLevels.Length){
			buyRubishButton.interactable = false;
			rubishButtonText.text = string.Empty;
			rubishButtonPrice.text = string.Empty;
			rubishBought.text = LocaleManager.getLiteral("current_recollection_time","num",""+Configuration.rubishLevels[God.activations.rubish-1]);
		}else{
			buyRubishButton.interactable = true;
			// The next level to buy has index rubish. With rubish at 1, the button offers
			// rubishLevels[1] for rubishPrices[1], and the current time text uses rubishLevels[0].
			rubishButtonText.text = LocaleManager.getLiteral("buy_for_hours","num",""+Configuration.rubishLevels[God.activations.rubish]);
			rubishButtonPrice.text = Configuration.rubishPrices[God.activations.rubish]+"";
			// Level 0 means nothing has been bought, so a default text replaces the lookup that
			// would need index -1.
			if(God.activations.rubish == 0){
				rubishBought.text = LocaleManager.getLiteral("recollection_def");
			}else{
				rubishBought.text = LocaleManager.getLiteral("current_recollection_time","num",""+Configuration.rubishLevels[God.activations.rubish-1]);
			}
		}

		// While double coins are active, the button shows the time left: the stored end time minus
		// the current time, in the same units as the hours*3600 used when buying.
		if(!Game.instance.IsX2coinsActive()){
			eventButtonText.text = LocaleManager.getLiteral("hire_event_def");
			eventButton.interactable = true;
		}else{
			int now = (int)Utils.toTime(Utils.getNow());
			eventButtonText.text = LocaleManager.getLiteral("event_active_for_time",
			                                                "num",Utils.formatTimeCounter(Game.instance.x2coinsEndTime - now));
			eventButton.interactable = false;
		}

		// Same pattern for the jailbot boost, using the end time held by Game.instance.thiefs.
		if(!Game.instance.thiefs.IsJailbotActive()){
			thiefButtonText.text = LocaleManager.getLiteral("jailbot_def");
			thiefButton.interactable = true;
		}else{
			int now = (int)Utils.toTime(Utils.getNow());
			thiefButtonText.text = LocaleManager.getLiteral(
				"jailbot_active_for_time",
				"num",Utils.formatTimeCounter(
				Game.instance.thiefs.jailbotEndTime - now));
			thiefButton.interactable = false;
		}

		// Each owned car, tree and furniture flag disables its button. Unowned ones are set back
		// to interactable explicitly, so no state from an earlier opening carries over.
		if(God.activations.cars1)
			carButtons[0].interactable = false;
		else
			carButtons[0].interactable = true;

		if(God.activations.cars2)
			carButtons[1].interactable = false;
		else
			carButtons[1].interactable = true;

		if(God.activations.cars3)
			carButtons[2].interactable = false;
		else
			carButtons[2].interactable = true;

		if(God.activations.cars4)
			carButtons[3].interactable = false;
		else
			carButtons[3].interactable = true;


		if(God.activations.tree1)
			treeButton1.interactable = false;
		else
			treeButton1.interactable = true;

		if(God.activations.tree2)
			treeButton2.interactable = false;
		else
			treeButton2.interactable = true;

		if(God.activations.tree3)
			treeButton3.interactable = false;
		else
			treeButton3.interactable = true;


		if(God.activations.forniture1)
			fornitureButton1.interactable = false;
		else
			fornitureButton1.interactable = true;

		if(God.activations.forniture2)
			fornitureButton2.interactable = false;
		else
			fornitureButton2.interactable = true;

		if(God.activations.forniture3)
			fornitureButton3.interactable = false;
		else
			fornitureButton3.interactable = true;

		if(God.activations.forniture4)
			fornitureButton4.interactable = false;
		else
			fornitureButton4.interactable = true;

		if(God.activations.forniture5)
			fornitureButton5.interactable = false;
		else
			fornitureButton5.interactable = true;
	}

	/// <summary>
	/// The price index is read when the button is pressed, and the level counter advances only in
	/// the success callback. The tracking label uses the counter after the increment, so buying the
	/// first level logs rubish_recollection1.
	/// </summary>
	public void ButtonBuyRubish(){

		God.cashDiamonds.spendCash(Configuration.rubishPrices[God.activations.rubish], delegate(bool ok) {
			if(ok){
				God.activations.rubish++;
				God.SaveActivations();
				Logros.Set(Logros.ActivateRubishRecollection);
				ButtonCloseUI();

				Tracker.trackCoinsSpendEvent("rubish_recollection"+God.activations.rubish,1);
			}
		});

		// Logged on every press, whatever the outcome of the spend.
		Tracker.trackButton("cityhall_rubish");
	}

	/// <summary>
	/// The guard stops a second purchase from stacking while the boost runs. The price is a fixed 5
	/// diamonds.
	/// </summary>
	public void ButtonBuyEvent(){
		if(!Game.instance.IsX2coinsActive()){
			God.cashDiamonds.spendCash(5, delegate(bool ok) {
				if(ok){
					int now = (int)Utils.toTime(Utils.getNow());
					// End time is now + hours*3600, so 2 configured hours adds 7200. It is copied
					// into God.userSaveData before God.SaveData so that it is persisted.
					Game.instance.x2coinsEndTime = now + (Configuration.eventHoursDurations*3600);
					God.userSaveData.x2xoinsEndTime = Game.instance.x2coinsEndTime;
					God.SaveData();
					eventButtonText.text = LocaleManager.getLiteral(
						"event_active_for_time",
						"num",Utils.formatTimeCounter(
						Game.instance.x2coinsEndTime - now));
					eventButton.interactable = false;
					// The HUD income figure doubles while the boost is active, so it is refreshed
					// at once.
					God.ui.hud.UpdateExpected();
					Logros.Set(Logros.ActivateOneEvent);

					Tracker.trackCoinsSpendEvent("event",1);
				}
			});
		}

		Tracker.trackButton("cityhall_event");
	}

	/// <summary>
	/// Mirrors ButtonBuyEvent for the jailbot. It stores the end time on Game.instance.thiefs and
	/// in the save data, and it costs 5 diamonds.
	/// </summary>
	public void ButtonBuyJailbot(){
		if(!Game.instance.thiefs.IsJailbotActive()){
			God.cashDiamonds.spendCash(5, delegate(bool ok) {
				if(ok){
					int now = (int)Utils.toTime(Utils.getNow());
					Game.instance.thiefs.jailbotEndTime = now + (Configuration.jailbotHoursDurations*3600);
					God.userSaveData.jailbotEndTime = Game.instance.thiefs.jailbotEndTime;
					God.SaveData();
					thiefButtonText.text = LocaleManager.getLiteral(
						"jailbot_active_for_time",
						"num",Utils.formatTimeCounter(
							Game.instance.thiefs.jailbotEndTime - now));
					thiefButton.interactable = false;

					Tracker.trackCoinsSpendEvent("jailbot",1);
				}
			});
		}

		Tracker.trackButton("cityhall_jailbot");
	}

	/// <summary>
	/// Tiers 1 and 2 cost 10000 and 2500000 gold; tiers 3 and 4 cost 25 and 150 diamonds. Any other
	/// num spends nothing, but the press is still logged.
	/// </summary>
	public void ButtonBuyCars(int num){
		if(num == 1){
			God.cashGold.spendCash(10000f, delegate(bool ok) {
				if(ok){
					God.activations.cars1 = true;
					God.SaveActivations();
					checkCarsAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("cars"+num,1);
				}
			});
		}else if(num == 2){
			God.cashGold.spendCash(2500000f, delegate(bool ok) {
				if(ok){
					God.activations.cars2 = true;
					God.SaveActivations();
					checkCarsAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("cars"+num,1);
				}
			});
		}else if(num == 3){
			God.cashDiamonds.spendCash(25f, delegate(bool ok) {
				if(ok){
					God.activations.cars3 = true;
					God.SaveActivations();
					checkCarsAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("cars"+num,1);
				}
			});
		}else if(num == 4){
			God.cashDiamonds.spendCash(150f, delegate(bool ok) {
				if(ok){
					God.activations.cars4 = true;
					God.SaveActivations();
					checkCarsAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("cars"+num,1);
				}
			});
		}

		Tracker.trackButton("cityhall_cars"+num);
	}

	/// <summary>
	/// Tier 1 costs 150000 gold; tiers 2 and 3 cost 50 and 200 diamonds.
	/// </summary>
	public void ButtonBuyTrees(int num){
		if(num == 1){
			God.cashGold.spendCash(150000f, delegate(bool ok) {
				if(ok){
					God.activations.tree1 = true;
					God.SaveActivations();
					checkTreeAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("trees"+num,1);
				}
			});
		}else if(num == 2){
			God.cashDiamonds.spendCash(50f, delegate(bool ok) {
				if(ok){
					God.activations.tree2 = true;
					God.SaveActivations();
					checkTreeAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("trees"+num,1);
				}
			});
		}else if(num == 3){
			God.cashDiamonds.spendCash(200f, delegate(bool ok) {
				if(ok){
					God.activations.tree3 = true;
					God.SaveActivations();
					checkTreeAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("trees"+num,1);
				}
			});
		}
		// Runs outside the spend callback, so it is called on every press, whatever num is and
		// however the purchase turns out.
		Game.instance.ActivateExtraDecals();

		Tracker.trackButton("cityhall_trees"+num);
	}

	/// <summary>
	/// Tiers 1 and 2 cost 5000 and 1500000 gold; tiers 3 to 5 cost 10, 35 and 100 diamonds.
	/// </summary>
	public void ButtonBuyForniture(int num){
		if(num == 1){
			God.cashGold.spendCash(5000f, delegate(bool ok) {
				if(ok){
					God.activations.forniture1 = true;
					God.SaveActivations();
					checkFornitureAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("forniture"+num,1);
				}
			});
		}else if(num == 2){
			God.cashGold.spendCash(1500000f, delegate(bool ok) {
				if(ok){
					God.activations.forniture2 = true;
					God.SaveActivations();
					checkFornitureAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("forniture"+num,1);
				}
			});
		}else if(num == 3){
			God.cashDiamonds.spendCash(10f, delegate(bool ok) {
				if(ok){
					God.activations.forniture3 = true;
					God.SaveActivations();
					checkFornitureAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("forniture"+num,1);
				}
			});
		}else if(num == 4){
			God.cashDiamonds.spendCash(35f, delegate(bool ok) {
				if(ok){
					God.activations.forniture4 = true;
					God.SaveActivations();
					checkFornitureAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("forniture"+num,1);
				}
			});
		}else if(num == 5){
			God.cashDiamonds.spendCash(100f, delegate(bool ok) {
				if(ok){
					God.activations.forniture5 = true;
					God.SaveActivations();
					checkFornitureAfterBuyStuff();
					ButtonCloseUI();

					Tracker.trackCoinsSpendEvent("forniture"+num,1);
				}
			});
		}

		// As with trees, this runs on every press, outside the spend callback.
		Game.instance.ActivateExtraDecals();

		Tracker.trackButton("cityhall_forniture"+num);
	}

	/// <summary>
	/// Sets the all-cars achievement only when all four flags are true, so whichever car is bought
	/// last triggers it.
	/// </summary>
	public void checkCarsAfterBuyStuff(){
		if(God.activations.cars1 && God.activations.cars2 && God.activations.cars3 && God.activations.cars4){
			Logros.Set(Logros.ActivateAllCars);
		}
	}

	/// <summary>
	/// Same completion check over the three tree flags.
	/// </summary>
	public void checkTreeAfterBuyStuff(){
		if(God.activations.tree1 && God.activations.tree2 && God.activations.tree3){
			Logros.Set(Logros.ActivateAllTrees);
		}
	}

	/// <summary>
	/// Same completion check over the five furniture flags.
	/// </summary>
	public void checkFornitureAfterBuyStuff(){
		if(God.activations.forniture1 && God.activations.forniture2 && God.activations.forniture3 && God.activations.forniture4 && God.activations.forniture5){
			Logros.Set(Logros.ActivateAllDecorations);
		}
	}
}
