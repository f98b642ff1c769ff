/*
 * Prestige confirmation: after DoPrestige it hides both this panel and the HUD's prestige button.
 */
using UnityEngine;

public class UIPrestige : UIBase {

	public void ButtonPrestige(){
		Game.prestige.DoPrestige();
		Tracker.trackButton("prestige_get");
		gameObject.SetActive(false);
		God.ui.hud.buttonPrestige.gameObject.SetActive(false);
	}
}
