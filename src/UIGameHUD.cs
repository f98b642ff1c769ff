/*
 * Main game HUD. It shows gold, diamonds and expected income, switches between the city and tech
 * views, and opens other panels through God.ui.OpenUI. Update pulses the income text red once a
 * second while any thief is active, using an iTween value tween that calls RedLightUpdate, and
 * decays the paymentIncreases multiplier toward 1. UpdateData throttles only the gold text;
 * diamonds and expected income are rewritten on every call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIGameHUD : MonoBehaviour {
	public Text numMoney;
	public Text expectedMoney;
	public Text numDiamonds;
	public Text cityName;
	public GameObject cityPanel;
	public Button techButton;
	public Image techGiveProgress;
	public Button buttonPrestige;
	public GameObject techPanel;
	public Button techBuyButton;
	public Button facebookButton;
	public Button worldButton;
	public Button galaxyButton;
	public Button rouleteButton;

	public Animator diamondApear;
	public Animator coinBounce;
	public Animator techApear;

	/// <summary>
	/// Starting at -0.7 makes the first once-a-second check pass about 0.3 seconds after the level
	/// loads.
	/// </summary>
	private float LastSecond = -0.7f;
	/// <summary>
	/// Starting at -10 lets the first UpdateData write the gold text at once.
	/// </summary>
	private float lastTimeUpdateMoney = -10;

	Color tempColor = Color.white;

	/// <summary>
	/// iTween arguments built once in Start: tween a value from 0 to 2 over 0.8 seconds, sending
	/// each step to RedLightUpdate.
	/// </summary>
	private Hashtable parsRedLight;

	public float paymentIncreases = 1f;

	void Start() {
		parsRedLight = new Hashtable();
		parsRedLight.Add("from",0f);
		parsRedLight.Add("to",2f);
		parsRedLight.Add("onupdate","RedLightUpdate");
		parsRedLight.Add("time",0.8f);

		// Reached through God.ui.hud, which needs UIControllerBase.Awake to have set God.ui first.
		God.ui.hud.UpdateTechBar();

		// The Facebook and world buttons are swapped by login state only if the SDK is already
		// initialized; otherwise they keep their scene state.
		if (FB.IsInitialized) {
			if(FB.IsLoggedIn){
				if(facebookButton != null)
					facebookButton.gameObject.SetActive(false);
				if(worldButton != null)
					worldButton.gameObject.SetActive(true);
			}else{
				if(facebookButton != null)
					facebookButton.gameObject.SetActive(true);
				if(worldButton != null)
					worldButton.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Red stays at 1 while green and blue follow |1 - num|. At num 0 and 2 the text is white, and
	/// at num 1 it is pure red, so each tween gives one red pulse.
	/// </summary>
	public void RedLightUpdate(float num){
		tempColor.g = Mathf.Abs(1f - num);
		tempColor.b = Mathf.Abs(1f - num);
		expectedMoney.color = tempColor;
	}

	void Update() {
		if (LastSecond + 1f < Time.timeSinceLevelLoad) {
			if(Game.instance.thiefs.NumActive > 0){
				iTween.ValueTo(gameObject,parsRedLight);
			}
			LastSecond = Time.timeSinceLevelLoad;
		}

		// Decays by 95% of its own value per second of frame time: 2.0 at 60 fps loses about 0.032
		// in one frame. Once it reaches 1 or less, it is snapped to exactly 1.
		if (paymentIncreases > 1f){
			paymentIncreases -= paymentIncreases*0.95f*Time.deltaTime;
		}else if (paymentIncreases != 1f){
			paymentIncreases = 1f;
		}
	}

	public void UpdateCity(){
		cityName.text = Game.prestige.getActualCityName();
		if(Game.prestige.prestigeCount >= Game.prestige.cityNames.Length){
			galaxyButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The gold text shows the wallet plus Game.instance.accumulatedMoney and is refreshed at most
	/// every 0.15 seconds.
	/// </summary>
	public void UpdateData(){
		if (lastTimeUpdateMoney + 0.15f < Time.timeSinceLevelLoad) {
			numMoney.text = Utils.formatNumber(God.cashGold.Get() + Game.instance.accumulatedMoney);
			lastTimeUpdateMoney = Time.timeSinceLevelLoad;
		}

		numDiamonds.text = Utils.formatNumber(God.cashDiamonds.Get());
		UpdateExpected();
	}

	/// <summary>
	/// Doubled while double coins are active, then scaled by paymentIncreases, and followed by the
	/// localized c/s suffix.
	/// </summary>
	public void UpdateExpected(){
		float expected = Game.instance.getExpectedMoney();
		if (Game.instance.IsX2coinsActive()) {
			expected *= 2;
		}
		expectedMoney.text = Utils.formatNumberShort(expected*paymentIncreases) + " "+ LocaleManager.getLiteral("c/s");
	}

	public void ShowDiamondAppear () {
		diamondApear.Play("hud_diamond");
		God.sound.playSound("new_diamond");
	}

	public void DoCoinBounce() {
		coinBounce.Play("coin_bounce");
	}
	public void ShowTechAppear () {
		techApear.Play("tech_reward");
		God.sound.playSound("new_tech");
	}

	public void ShowButtonPrestige () {
		buttonPrestige.gameObject.SetActive(true);
	}

	public void ButtonOpenPrestige () {
		God.ui.OpenUI(God.ui.uiPrestige);
	}

	public void ButtonOpenShop() {
		God.ui.OpenUI(God.ui.uiShop);
	}

	public void ButtonOpenSettings() {
		God.ui.OpenUI(God.ui.uiSettings);
	}

	public void ButtonOpenTechMenu() {
		God.ui.OpenUI(God.ui.uiTechMenu);
	}

	/// <summary>
	/// Chooses the direction by checking which camera is current. From the main camera it enters
	/// the tech view and shows the help panel until hasShownHelp is set. Otherwise it returns to
	/// the city, rechecks whether prestige is available and shows the social ranks again.
	/// </summary>
	public void ButtonOpenTech(){
		if(Camera.main == Game.instance.mainCamera){
			Game.instance.ActivateTechCamera();
			techPanel.SetActive(true);
			cityPanel.SetActive(false);
			if(!Game.instance.techs.hasShownHelp){
				God.ui.OpenUI(God.ui.uiTechHelp);
			}
			God.ui.socialRanks.Hide();
		}else{
			Game.instance.ActivateMainCamera();
			techPanel.SetActive(false);
			cityPanel.SetActive(true);
			Game.prestige.checkEnablePrestige();
			God.ui.socialRanks.Show();
		}
		God.sound.playSound("open_panel");

	}

	/// <summary>
	/// Costs 10 diamonds, and GiveNewtech(0) runs only after a successful spend.
	/// </summary>
	public void ButtonBuyTech(){
		God.cashDiamonds.spendCash(10, delegate(bool ok) {
			if( ok) {
				Game.instance.techs.GiveNewtech(0);

				Tracker.trackCoinsSpendEvent("tech",1);

				God.sound.playSound("new_tech");
			}
		});
	}

	/// <summary>
	/// Without a Facebook login it asks for one first and opens the world panel only on success,
	/// swapping the HUD buttons the same way Start does for a logged-in user.
	/// </summary>
	public void BuutonOpenWorld () {
		if(FB.IsLoggedIn){

			God.ui.OpenUI(God.ui.uiWorld);

		}else{
			FacebookCore.instance.Login("public_profile, user_friends", delegate(bool ok) {
				if(ok) {
					God.ui.OpenUI(God.ui.uiWorld);
					God.ui.hud.facebookButton.gameObject.SetActive(false);
					God.ui.hud.worldButton.gameObject.SetActive(true);
				}
			});
		}
	}

	public void ButtonOpenGalaxy () {
		God.ui.OpenUI(God.ui.uiGalaxy);
	}

	public void ButtonOpenRoulette(){
		God.ui.OpenUI(God.ui.uiRoulette);
	}

	/// <summary>
	/// The tech button appears once total buildings reach 45.
	/// </summary>
	public void CheckCanShowTechs(){
		if(Game.statistics.getTotalBuildings() < 45){
			techButton.gameObject.SetActive(false);
		}else{
			techButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Buying is disabled once every entry in techBases has been obtained.
	/// </summary>
	public void SetCanBuyTechs(){
		if(Game.instance.techs.GetNumItems() >= Game.instance.techs.techBases.Length){
			techBuyButton.interactable = false;
		}else{
			techBuyButton.interactable = true;
		}
	}

	public void UpdateTechBar(){
		// Progress toward the next tech, which comes every 200 clicks: 450 total clicks gives
		// 50/200, a quarter-full bar.
		techGiveProgress.fillAmount = (Game.statistics.getTotalClicks() % 200)/200f;
	}

	public void UpdateRoulette(){
		if(Game.statistics.getTotalBuildings() >= Configuration.buildingsToRoulette){
			rouleteButton.gameObject.SetActive(true);
		}else{
			rouleteButton.gameObject.SetActive(false);
		}
	}
}
