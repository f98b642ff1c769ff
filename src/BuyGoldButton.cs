/*
 * Init stores the offer and shows its gold and diamond price; ButtonBuy pays through
 * God.cashDiamonds and, only when the payment succeeds, awards the gold, refreshes the HUD, plays
 * a sound and tracks the spend.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sells for diamonds the gold that the given seconds of the current income give.
/// </summary>
public class BuyGoldButton : MonoBehaviour {
	public Text goldText;
	public Text priceText;
	public float seconds;
	public int diamondPrice;

	public void Init(float _seconds, int _diamondPrice){
		seconds = _seconds;
		diamondPrice = _diamondPrice;
		goldText.text = Utils.formatNumber(GetGold());
		priceText.text = Utils.formatNumber(diamondPrice);
	}

	public float GetGold(){
		// The amount follows the income at call time, so the gold paid can differ from the text
		// Init showed; 60 seconds at an income of 2.5 gives 150.
		return seconds * Game.instance.getExpectedMoney();
	}

	public void ButtonBuy(){
		// When the diamonds fall short, spendCash passes false and nothing is awarded.
		God.cashDiamonds.spendCash(diamondPrice, delegate(bool ok) {
			if( ok ){
				God.cashGold.awardCash(Mathf.Round(GetGold()));
				God.ui.hud.UpdateData();
				God.sound.playSound("gold_spend");
				Tracker.trackCoinsSpendEvent("gold_" + seconds, diamondPrice);
			}
		});
	}
}
