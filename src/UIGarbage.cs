/*
 * Rubbish popup. Collect adds garbageCollected as money, then resets it to 0 and closes the panel
 * through God.uiGlobal.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGarbage : UIBase {

	public int garbageCollected;

	public Text coinsText;

	public override void OnUIOpen() {
		coinsText.text = Utils.formatNumber(garbageCollected);
	}

	public void ButtonCollect(){
		// While double coins are active, the amount is halved before AddMoney.
		if(Game.instance.IsX2coinsActive()){
			garbageCollected /= 2;
		}
		Game.instance.AddMoney(garbageCollected);
		God.sound.playSound("gold_spend");
		garbageCollected = 0;
		God.uiGlobal.closeActual();
	}
}
