/*
 * Credits panel with nothing to refresh on open. Its two buttons open external profile pages
 * through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICredits : UIBase {

	public override void OnUIOpen() {
		
	}


	public void ButtonOpenTwitterAlex() {
		Application.OpenURL("https://twitter.com/sample_dev");
	}

	public void ButtonOpenTwitterRenmetra() {
		Application.OpenURL("https://twitter.com/uplayonline");
	}
}
