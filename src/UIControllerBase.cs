/*
 * Panel switcher that keeps at most one UIBase panel open, held in uiActual. Awake publishes this
 * instance as God.ui, and other scripts open panels through it.
 */
using UnityEngine;

public class UIControllerBase : MonoBehaviour {

	public UIBase uiCityhall;
	public UIBase uiCityOffice;
	public UIBase uiPrizes;
	public UIBase uiPrestige;
	public UIBase uiSettings;
	public UIBase uiShop;
	public UIBase uiHistory;
	public UIBase uiBuildingHint;
	public UIBase uiCredits;
	public UIBase uiTechMenu;
	public UIBase uiTechHelp;
	public UIBase uiTechNew;
	public UIBase uiStatistics;
	public UIBase uiVoteme;
	public UIBase uiWorld;
	public UIBase uiGalaxy;

	public UIGameHUD hud;

	public UIDialogCopter copter;
	public UISocialRanks socialRanks;
	public UIFairy uiFairy;
	public UIRoulette uiRoulette;
	public UIChangeDiamonds uiChangeDiamonds;
	public UISpecialOffer uiSpecialOffer;

	/// <summary>
	/// Changed only by OpenUI and closeActual, and hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public UIBase uiActual = null;

	protected virtual void Awake(){
		God.ui = this;
	}

	protected virtual void Start () {
		Tracker.trackPageView("UICityMap");
	}
	
	protected virtual void Update () {
	}

	public virtual void UpdateData(){

	}

	/// <summary>
	/// Asking for the panel that is already open does nothing. Otherwise the old panel gets
	/// OnUIClose before it is hidden, and the new panel gets OnUIOpen before it is shown, so its
	/// content is filled in before it becomes visible.
	/// </summary>
	public virtual void OpenUI(UIBase newUI){
		if (newUI != uiActual) {
			if (uiActual != null){
				uiActual.OnUIClose();
				uiActual.gameObject.SetActive(false);
			}
			newUI.OnUIOpen();
			newUI.gameObject.SetActive(true);
			uiActual = newUI;

			God.sound.playSound("open_panel");
			Tracker.trackUIEvent("open_panel",newUI.GetType().ToString());
		}
	}

	/// <summary>
	/// Does nothing when no panel is open. Clearing uiActual lets a later OpenUI of the same panel
	/// run again.
	/// </summary>
	public virtual void closeActual(){
		if (uiActual != null){
			uiActual.OnUIClose();
			uiActual.gameObject.SetActive(false);
			uiActual = null;
		}
	}
}
