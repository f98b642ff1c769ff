/*
 * Runs one building plot: every six seconds it shows a coin, a tap adds an extra payment, and
 * upgradeBuilding charges the next tier's price and swaps the model. An upgrade over an existing
 * building first plays its hide animation. Two seconds later changeNewBuilding shows the new model
 * and grants rewards, and half a second after that stopDust clears isChangingBuilding, which
 * blocks coins and taps in the meantime. Coin objects are reused through coinbucket.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingBase : MonoBehaviour {
	public int numBase;
	public BuildingDefinition ediActivo;
	private float LastSecond = -0.3f;
	private float Last6Second = 0f;

	public GameObject model;

	public GameObject coinPrefab;
	public List<GameObject> coinbucket;

	public ParticleSystem dust;
	bool isChangingBuilding = false;

	void Awake(){
		coinbucket = new List<GameObject> ();
		dust = GetComponent<ParticleSystem>();
	}

	void Update () {
		//pay coins each 6 secons...


		if(Last6Second + 6f < Time.timeSinceLevelLoad){
			// Last6Second starts at 0, so the first coin comes 6 s after the level loads. Only
			// plot 0 plays the coin sound.
			if(ediActivo !=null && !isChangingBuilding){		
				showCoin();

				if(numBase==0)
					God.sound.playSound("coin");
			}
			Last6Second = Time.timeSinceLevelLoad;
		}
	}





	public void Init(BuildingDefinition edi, int _numBase){		
		ediActivo = edi;
		numBase = _numBase;

		// GetChild(0) needs the model to already have a child, and Unity throws if it has none.
		GameObject oldChild = model.transform.GetChild (0).gameObject;
		if (oldChild != null)
			DestroyObject (oldChild);
		
		GameObject newBuilding = (GameObject) Resources.Load (ediActivo.route);
		newBuilding = Instantiate (newBuilding, Vector3.zero, Quaternion.identity) as GameObject;		
		newBuilding.transform.SetParent(model.transform, false);
	}

	//user tap over building
	public void payExtraBuilding(){
		if(ediActivo != null){
			if(! isChangingBuilding){
				Game.instance.AddClick();
				Game.instance.AddBuildingPayment();

				showCoin();
				God.sound.playSound("coin");
				
				//aplicaremos eso de si estas haciendo mucho click,tienes un aumento de el siguiente building aunque luego dejes de clickar
				God.ui.hud.paymentIncreases++;
			}
		}
		else{
			God.ui.OpenUI(God.ui.uiCityOffice);
		}
	}

	public void upgradeBuilding(){
		// An empty plot counts as order -1, so its first upgrade builds the order 0 tier.
		int currOrder = ediActivo != null ? ediActivo.order : -1;
		BuildingDefinition cndNextBuilding = God.GetBuilding (currOrder + 1);
		if (cndNextBuilding == null) 
			return;

		int cost = getNextBuildingCost ();
		// If there is no next tier or too little cash, the method returns with nothing spent or
		// changed.
		if (cost > God.cashGold.Get())			
			return;
		God.cashGold.spendCash(cost, null);

		God.sound.playSound("new_building");

		GameObject oldChild = model.transform.GetChild(0).gameObject;

		//hay que esconder el anterior y mostrar el nuevo
		if(ediActivo != null && !isChangingBuilding){
			isChangingBuilding = true;
			oldChild.GetComponent<Animator>().Play(ediActivo.animation + "_hide");
			// ediActivo moves on before the delayed swap, so UpdateExpected and SaveState below
			// already see the new tier.
			ediActivo = cndNextBuilding;
			Invoke("changeNewBuilding", 2f);
		}
		else{
			// A change still waiting for its hide animation is done first, so each building counts once.
			if(IsInvoking("changeNewBuilding")){
				CancelInvoke("changeNewBuilding");
				changeNewBuilding();
			}
			isChangingBuilding = true;
			ediActivo = cndNextBuilding;
			changeNewBuilding();
		}
		// The dust runs until stopDust, which changeNewBuilding schedules 0.5 s after its swap. On
		// the delayed path that is about 2.5 s in all.
		dust.Play ();

		God.ui.hud.UpdateExpected();
		Game.instance.SaveState();
	}

	public void changeNewBuilding(){
		//destruimos el anterior model
		GameObject oldChild = model.transform.GetChild(0).gameObject;
		DestroyObject(oldChild);
		
		//instanciamos el nuevo
		GameObject newBuilding = (GameObject) Resources.Load (ediActivo.route);
		newBuilding = Instantiate (newBuilding, Vector3.zero, Quaternion.identity) as GameObject;		
		newBuilding.transform.SetParent(model.transform, false);
		newBuilding.GetComponent<Animator>().Play(ediActivo.animation + "_show");

		Invoke ("stopDust", .5f);


		Game.statistics.buildingsAcum ++;

		if (ediActivo.id == "apartment1")
			Logros.Set (Logros.BuildFirstAppartmentBlock);
		if (ediActivo.id == "office1")
			Logros.Set (Logros.BuildFirstOfficeBlock);
		if (ediActivo.id == "office5")
			Logros.Set (Logros.BuildWorldTradeCenter);

		// XP is (order + 1) * 10 * (prestigeCount + 1). For example, order 2 with one prestige
		// gives 3 * 10 * 2 = 60.
		God.Perfil.darXP ((ediActivo.order + 1) * 10 * (Game.prestige.prestigeCount+1));
		// A new tech is given at a total of 45 buildings, then at 50, 55 and every fifth building
		// after that.
		if (Game.statistics.getTotalBuildings() >= 45 && Game.statistics.getTotalBuildings()%5 == 0) {
			Game.instance.techs.GiveNewtech (0);
			God.ui.hud.ShowTechAppear ();

			Tracker.trackItems ("get_item_build");
		}

		Game.prestige.checkEnablePrestige ();
		Tracker.trackBuildings ("level_" + ediActivo.order);


		//mira a ver si enseñar la ruleta
		if (Game.statistics.getTotalBuildings () >= Configuration.buildingsToRoulette) 
			God.ui.hud.rouleteButton.gameObject.SetActive(true);
	}


	public void stopDust(){
		dust.Stop ();
		isChangingBuilding = false;
	}



	public void showCoin(){
		GameObject coinGO;

		if(coinbucket.Count > 0){
			coinGO = coinbucket[0];
			coinbucket.RemoveAt(0);
		}
		else{
			coinGO = Instantiate(coinPrefab, Vector3.zero,Quaternion.identity) as GameObject;
			coinGO.transform.SetParent(transform, false);

			coinGO.GetComponent<CoinMove>().Init(this);
		}
		coinGO.GetComponent<CoinMove>().StartMovement();
		
	}

	public int getNextBuildingCost(){
		int inc = 100;
		int currOrder = ediActivo != null ? ediActivo.order : -1;
		BuildingDefinition def = God.GetBuilding (currOrder+1);
		if (def == null)
			return 1999999999;

		foreach (BuildingBase b in Game.instance.buildings) {
			if(b.ediActivo != null)
				inc += b.ediActivo.order >= def.order ? Configuration.extraPricePerBuilding : 0 ;
		}

		return (int)((float)def.cost * inc/100f);
	}
}
