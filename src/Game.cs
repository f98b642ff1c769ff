/*
 * Runs the city economy as a scene-wide singleton reached through Game.instance. Awake adds the
 * prize, prestige and statistics components; Start copies inherited coins, restores building slots
 * and decorations from the save data, and refreshes the HUD. Each frame, Update runs three things:
 * a 5-second block for notification and prompt checks, a 1-second payout, and a tap raycast that
 * dispatches on collider tags. Income is computed by getExpectedMoney, cached for one second in
 * thisSecondexpectedMoney. It reaches the gold balance through AddMoney, which applies the
 * coin-doubling window and refreshes the office hint.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MonoBehaviour {

	#region Static
	/// <summary>
	/// Set in Awake; Prestige, Prize and Prizes reach the buildings, income and AddMoney through
	/// it.
	/// </summary>
	public static Game instance = null;
	#endregion

	#region Initialization
	public BuildingBase[] buildings;
	public CarController cars;
	public AirController airControl;
	public ThiefController thiefs; 
	/// <summary>
	/// These three are static and are added in Awake, so they exist before any component's Start
	/// reads them.
	/// </summary>
	public static Prizes prizes;
	public static Prestige prestige;
	public static Statistics statistics;
	public TutorialManager tutorial;
	public TechController techs;
	public TapRanking tapRanking;
	public SpecialOffers specialOffers;


	public Camera mainCamera;
	public Camera techCamera;
	public GameObject techLight;

	public GameObject officeAdvise;

	public GameObject trees1;
	public GameObject trees2;
	public GameObject trees3;
	public GameObject forniture1;
	public GameObject forniture2;
	public GameObject forniture3;
	public GameObject forniture4;
	public GameObject forniture5;
	#endregion

	/// <summary>
	/// Starting at -0.5 makes the first payout run as soon as the level has been loaded for more
	/// than half a second.
	/// </summary>
	private float LastSecond = -.5f;
	private float Last5Second; 
	private Touch beganTouch = new Touch();
	/// <summary>
	/// Zeroed at each 1-second tick so getExpectedMoney recomputes once per second; a computed zero
	/// is never cached and is recomputed on every call.
	/// </summary>
	private float thisSecondexpectedMoney;
	/// <summary>
	/// End of the coin-doubling window, on the same seconds-since-epoch scale as lastSaveTime; 0
	/// means no window.
	/// </summary>
	public int x2coinsEndTime;
	/// <summary>
	/// Income banked by AddBuildingPayment; the next AddGlobalPayment pays it out and zeroes it.
	/// </summary>
	public float accumulatedMoney;
	public static int accumulatedClicks;

	/// <summary>
	/// Sets the singleton before adding components, and forces the main camera so the tap checks in
	/// Update start on the city view.
	/// </summary>
	void Awake() {
		Application.targetFrameRate = 60;
		instance = this;
		prizes = gameObject.AddComponent<Prizes>();
		prestige = gameObject.AddComponent<Prestige>();
		statistics = gameObject.AddComponent<Statistics>();
		ActivateMainCamera();
	}
	// Use this for initialization
	void Start () {
		// Runs once, for inherited data: it awards the difference so the gold balance equals the
		// saved coins, e.g. saved 500 with 100 held awards 400.
		if(God.cashGold.isOurFirstExecutionAndWeNeedToHeritateData){
			if(God.userSaveData.coins > 0){
				God.cashGold.awardCash( God.userSaveData.coins - God.cashGold.Get() );
			}
			God.cashGold.isOurFirstExecutionAndWeNeedToHeritateData = false;
		}

		x2coinsEndTime = God.userSaveData.x2xoinsEndTime;
		God.uiGlobal.HideLoading();
		// Buildings are restored before the HUD refresh below, so the expected-income display
		// includes them.
		RestoreState();
		ActivateExtraDecals();
		God.ui.hud.UpdateData();
		God.ui.hud.UpdateExpected();
		prestige.checkEnablePrestige();
	}

	void Update () {
		if ( 
			Last5Second + 5f < Time.timeSinceLevelLoad 
		){
			if( God.activations.rubish > 0 ){
				// rubishLevels is indexed from level 1 and holds hours; a stored value of 2 gives
				// 7200 seconds.
				int gainSeconds = Configuration.rubishLevels[God.activations.rubish - 1] * 3600;
				Notifications.createNotificationRecollectionEnding(gainSeconds);
			}

			// Sign-in is offered only within 30 seconds past the threshold, and only once, because
			// the flag is saved.
			if( statistics.getTotalSeconds() > Configuration.secondsToShowSocialGames && statistics.getTotalSeconds() < Configuration.secondsToShowSocialGames+30 && !GameServicesBase.isLoggedGames() ){
				bool hasShowedSocialGames = God.gameStates.LoadState<bool>("hasShowedSocialGames");
				if( !hasShowedSocialGames ){
					GameServicesBase.signInGames();
					God.gameStates.SaveState("hasShowedSocialGames", true);
				}
			}

			// The counter starts at 1 and triples at each prompt, so with threshold S the vote
			// panel opens at S, 3S, 9S… until the has-voted flag is set.
			int votedAt = Mathf.Max(1,God.gameStates.LoadState<int>("secondsToVoteTheGame-Counter"));
			if( statistics.getTotalSeconds() > Configuration.secondsToVoteTheGame*votedAt ){
				bool hasVoted = God.gameStates.LoadState<bool>("secondsToVoteTheGame-hasvoted");
				if(!hasVoted){
					God.ui.OpenUI(God.ui.uiVoteme);
					God.gameStates.SaveState("secondsToVoteTheGame-Counter", votedAt*3);
				}
			}

			Last5Second = Time.timeSinceLevelLoad;
		}

		if ( 
			LastSecond + 1f < Time.timeSinceLevelLoad 
		) {
			// Clearing the cache first makes this tick's payout use fresh income.
			thisSecondexpectedMoney = 0;
			UpdateMoneyGeneral();
			LastSecond = Time.timeSinceLevelLoad;
		}

		bool isTouch = false;
		// Only the first touch that began this frame is used; a mouse press counts as well.
		if (Input.touches.Length > 0) {
			foreach(Touch tch in Input.touches) { 
				if( tch.phase == TouchPhase.Began ){
					beganTouch = tch;
					isTouch = true;
					break;
				}
			}
		}
		if (Input.GetMouseButtonDown(0) || isTouch  ) {
			// Taps are ignored while a panel is open, during a tutorial step, or while the tech
			// view is showing.
			if( 
			   God.ui.uiActual == null 
			   && tutorial.activeStep == null 
			   && Camera.main == instance.mainCamera
			   ){
				int numberOfRaycasts = 1; 
				for(int i=0; i<numberOfRaycasts; i++){
					RaycastHit hit; hit = new RaycastHit();
					Ray ray;
					if (isTouch) {
						ray =  mainCamera.ScreenPointToRay(beganTouch.position);
					}else{
						ray = mainCamera.ScreenPointToRay(Input.mousePosition);
					}
					if (Physics.Raycast (ray, out hit)) {
						// The collider tag picks the action: building bonus payment, city hall or
						// office panel, removing a thief, or opening the special offer.
						if( hit.collider.tag == "building" ){
							GameObject hitEdi = hit.collider.gameObject;
							BuildingBase hitEdiComp = hitEdi.GetComponent<BuildingBase>();
							if( hitEdiComp != null ){
								hitEdiComp.payExtraBuilding();
							}
						}else if( hit.collider.tag == "cityhall" ){
							God.ui.OpenUI(God.ui.uiCityhall);
						}else if( hit.collider.tag == "cityOffice" ){
							God.ui.OpenUI(God.ui.uiCityOffice);
						}else if( hit.collider.tag == "thief" ){
							GameObject hitThief = hit.collider.gameObject;
							Thief hitThiefComp = hitThief.GetComponent<Thief>();
							if( hitThiefComp != null ){
								hitThiefComp.Remove();
							}
						}else if( hit.collider.tag == "pilot" ){
							instance.specialOffers.OpenUI();
						}
					}

				}
			}
		}
		// In the tech view, Escape goes to the HUD's tech button handler.
		if( Input.GetKeyDown(KeyCode.Escape) && Camera.main == techCamera ){
			God.ui.hud.ButtonOpenTech();
		}

	}

	void UpdateMoneyGeneral () {
		// Offline earnings first, while an event that ended during the absence is still known.
		CheckRubishRecollection();
		AddGlobalPayment();
		// Saved every second, so on the next run CheckRubishRecollection measures the absence from
		// the last second played; during play the gap is about 1 second, below its 10-second
		// floor.
		God.gameStates.SaveState("lastSaveTime", (int) System.DateTime.Now.Subtract(Utils.UnixEpoch).TotalSeconds );
	}
		
	/// <summary>
	/// Once the window has passed, the first credit clears it through endEventExtrareward instead
	/// of doubling. Gold gets the rounded amount (2.4 becomes 2), statistics the unrounded one.
	/// </summary>
	public void AddMoney ( float quant ) {
		if( x2coinsEndTime != 0 ){
			if( IsX2coinsActive() ){
				quant *= 2;
			}else{
				endEventExtrareward();
			}
		}
		God.cashGold.awardCash ((int)Mathf.Round(quant));
		checkCanBuyBuilding();
		statistics.moneyAcum += quant;
	}

	/// <summary>
	/// Pays the banked income plus one second of current income.
	/// </summary>
	public void AddGlobalPayment(){
		float quant = accumulatedMoney + getExpectedMoney();
		accumulatedMoney = 0f;
		AddMoney(quant);
		God.ui.hud.UpdateData();
		God.ui.hud.DoCoinBounce();
	}

	/// <summary>
	/// Banks one second of income without crediting it; the gold arrives at the next 1-second
	/// payout.
	/// </summary>
	public void AddBuildingPayment(){
		accumulatedMoney += getExpectedMoney();
		God.ui.hud.UpdateData();
		God.ui.hud.DoCoinBounce();
	}

	public void AddClick () {
		accumulatedClicks ++;
		statistics.clicksAcum ++;
		if( accumulatedClicks % 100 == 0 ){
			// Random.Range with ints excludes the upper bound, so rnd is 1–99 and 94–99 win: a
			// 6-in-99 chance of a diamond on every 100th click.
			int rnd = Random.Range(1,100);
			if( rnd > 93 ){
				God.cashDiamonds.awardCash(1);
				Tracker.trackCoinsRewardEvent("click", 1);
				God.ui.hud.ShowDiamondAppear();
			}
		}

		// getTotalClicks already includes this click, so with at least 45 buildings every 200th
		// click grants a tech.
		if( statistics.getTotalBuildings() >= 45 && statistics.getTotalClicks() % 200 == 0 ){
			techs.GiveNewtech(0);
			God.ui.hud.ShowTechAppear();

			Tracker.trackItems("get_item_progress");
		}

		God.ui.hud.UpdateTechBar();
	}

	public void SaveState () {
		string states = string.Empty;
		foreach(BuildingBase bb in buildings) {
			// One entry per slot, holding its building order or empty, each followed by a comma;
			// orders 2, none and 5 give "2,,5,".
			states += (bb.ediActivo==null)?",":bb.ediActivo.order+",";
		}
		God.userSaveData.BuildingUpgrades = states;
		God.SaveData();
	}

	public void ActivateExtraDecals () {
		if(God.activations.tree1){
			trees1.SetActive(true);
		}else{
			trees1.SetActive(false);
		}
		if(God.activations.tree2){
			trees2.SetActive(true);
		}else{
			trees2.SetActive(false);
		}
		if(God.activations.tree3){
			trees3.SetActive(true);
		}else{
			trees3.SetActive(false);
		}
		if(God.activations.forniture1){
			forniture1.SetActive(true);
		}else{
			forniture1.SetActive(false);
		}
		if(God.activations.forniture2){
			forniture2.SetActive(true);
		}else{
			forniture2.SetActive(false);
		}
		if(God.activations.forniture3){
			forniture3.SetActive(true);
		}else{
			forniture3.SetActive(false);
		}
		if(God.activations.forniture4){
			forniture4.SetActive(true);
		}else{
			forniture4.SetActive(false);
		}
		if(God.activations.forniture5){
			forniture5.SetActive(true);
		}else{
			forniture5.SetActive(false);
		}

	}

	public void RestoreState () {
		string states = God.userSaveData.BuildingUpgrades;
		if( !string.IsNullOrEmpty(states) ){
			// ","[0] is the char ','; the trailing comma yields a final empty entry, which is
			// skipped below.
			string[] buildStates = states.Split(","[0]);
			for(int i=0; i<buildStates.Length; i++){
				if( buildStates.Length > i && !string.IsNullOrEmpty(buildStates[i]) 
						&& buildings.Length > i ){
					try{
						int ediOrder = int.Parse( buildStates[i] );
						// Entries beyond the number of slots, and empty entries, leave those slots
						// as they are.
						buildings[i].Init( God.GetBuilding(ediOrder), i );
					}catch ( UnityException ) {
						// Nada, se quedara por defecto
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the saved string is cleared; the slots in the scene keep their buildings until the
	/// level is reloaded, as DoPrestige does.
	/// </summary>
	public void ResetBuildings() {
		God.userSaveData.BuildingUpgrades = string.Empty;
		God.SaveData();
	}

	public void CheckRubishRecollection(){
		if( God.activations.rubish == 0 ){
			return;
		}
		int recollectedMoney = 0;
		int lastSaveTime = God.gameStates.LoadState<int>("lastSaveTime");
		int timeDif = (int) System.DateTime.Now.Subtract(Utils.UnixEpoch).TotalSeconds - lastSaveTime;
		// The absence is capped at the level's hours, e.g. a level value of 2 caps 10000 seconds
		// at 7200; absences under 10 seconds pay nothing.
		timeDif = Mathf.Clamp(timeDif, 0, Configuration.rubishLevels[God.activations.rubish-1]*3600);
		if( timeDif < 10 ){
			return;
		}

		// Seconds of the absence inside a doubling window are paid here and again below, so they
		// count twice.
		int x2difference = Mathf.Min(instance.x2coinsEndTime - lastSaveTime, timeDif);
		if( x2difference > 0 ){
			recollectedMoney += x2difference * Configuration.baseMoneyRevenue;
			foreach(BuildingBase bb in buildings) {
				if( bb.ediActivo != null ){
					recollectedMoney += bb.ediActivo.revenue * x2difference;
				}
			}
		}

		// Offline income is base revenue plus each building's revenue per second, with no prestige
		// multiplier or thief factor, unlike getExpectedMoney.
		recollectedMoney += timeDif * Configuration.baseMoneyRevenue;

		foreach(BuildingBase bb in buildings) {
			if( bb.ediActivo != null ){
				recollectedMoney += bb.ediActivo.revenue * timeDif;
			}
		}

		// Absences shorter than about a minute are credited silently; longer ones show the garbage
		// panel with the total. The total already holds the doubling, so, as the panel does, it is
		// halved while AddMoney doubles it again.
		if( timeDif < 61 ){
			AddMoney(IsX2coinsActive() ? recollectedMoney / 2 : recollectedMoney);
		}else{
			((UIGarbage)God.uiGlobal.uiGarbage).garbageCollected = recollectedMoney;
			// Longer absences hand the total to the garbage panel instead of crediting it here.
			God.uiGlobal.OpenUI( God.uiGlobal.uiGarbage );
		}
	}

	/// <summary>
	/// Income per second is (base + each active building's revenue) × prestige extra × thief
	/// factor. Example: base 5, revenues 10 and 20, extra 1.2 give 42; 3 thieves give ×0.7, so
	/// 29.4. With 10 or more thieves the factor is 0.
	/// </summary>
	public float getExpectedMoney () {
		if( thisSecondexpectedMoney > 0 ){
			return thisSecondexpectedMoney;
		}
		float quant = Configuration.baseMoneyRevenue * prestige.getExtra();
		foreach(BuildingBase bb in buildings) {
			if( bb.ediActivo != null ){
				quant += (bb.ediActivo.revenue * prestige.getExtra());
			}
		}
		float extraByThiefers = Mathf.Max(0,1-(thiefs.NumActive/10f));
		thisSecondexpectedMoney = quant * extraByThiefers;
		return thisSecondexpectedMoney;
	}

	public bool IsX2coinsActive(){
		int now = (int) Utils.toTime( Utils.getNow() );
		// Compared on the Utils time scale; a value of 0 is always inactive.
		return x2coinsEndTime > now;
	}

	public void endEventExtrareward(){
		// The window is cleared both in memory and in the save, so it doesn't come back on the
		// next Start.
		x2coinsEndTime = 0;
		God.userSaveData.x2xoinsEndTime = 0;
		God.SaveData();
		God.ui.hud.UpdateExpected();
	}

	public void checkCanBuyBuilding(){
		bool available = false;
		float cashAvailable = God.cashGold.Get();
		foreach(BuildingBase bb in buildings) {
			// The office hint shows when the gold covers any slot's next building cost.
			if( cashAvailable >= bb.getNextBuildingCost() ){
				available = true;
				break;
			}
		}
		if( available ){
			officeAdvise.SetActive(true);
		}else{
			officeAdvise.SetActive(false);
		}
	}
	
	/// <summary>
	/// The tap and Escape checks in Update compare Camera.main against these cameras.
	/// </summary>
	public void ActivateMainCamera(){
		mainCamera.enabled = true;
		techCamera.enabled = false;
		techLight.SetActive( false );
	}

	public void ActivateTechCamera(){
		mainCamera.enabled = false;
		techCamera.enabled = true;
		techLight.SetActive( true );
	}
}
