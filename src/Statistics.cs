/*
 * Buffers clicks, money, buildings and items in the *Acum fields and, every 5 seconds, adds them
 * into stats and saves them. The getTotal methods add the pending buffers, except seconds. Tap
 * achievements are checked after each flush.
 */
using UnityEngine;

public class Statistics : MonoBehaviour {

	public StateValues stats;

	public int clicksAcum;
	public float moneyAcum;
	public int buildingsAcum;
	public int itemsAcum;

	/// <summary>
	/// The 2.4 offset makes the first flush happen at about 7.4 seconds.
	/// </summary>
	private float timeCount = 2.4f;
	void Awake() {
		stats = new StateValues();
	}

	// Use this for initialization
	void Start (){
		// A missing saved value falls back to empty counts.
		stats = God.userSaveData.statisticsValue;
		if( stats == null ){
			stats = new StateValues();
		}
		God.ui.hud.UpdateTechBar();
		God.ui.hud.UpdateRoulette();
	}
	
	// Update is called once per frame
	void Update () {
		if( timeCount + 5f < Time.timeSinceLevelLoad ){
			if( clicksAcum > 0 || moneyAcum > 0 || buildingsAcum > 0 ){
				stats.clicks += clicksAcum;
				stats.money += moneyAcum;
				stats.buildings += buildingsAcum;
				// Seconds grow by 5 per flush with activity, not by the real elapsed time.
				stats.seconds += 5;
				stats.items += itemsAcum;

				clicksAcum = 0;
				moneyAcum = 0;
				buildingsAcum = 0;
				itemsAcum = 0;
				God.userSaveData.statisticsValue = stats;
				God.SaveData();

				if( stats.clicks >= 1000 ){
					Logros.Set( Logros.Tap1KTimes );
				}

				if( stats.clicks >= 10000 ){
					Logros.Set( Logros.Tap10KTimes );
				}

				if( stats.clicks >= 100000 ){
					Logros.Set( Logros.Tap100KTimes );
				}

			}
			timeCount = Time.timeSinceLevelLoad;
		}
	}

	public int getTotalClicks(){
		return stats.clicks+clicksAcum;
	}

	public float getTotalMoney(){
		return Mathf.Floor( stats.money+moneyAcum );
	}

	public int getTotalBuildings(){
		return stats.buildings+buildingsAcum;
	}

	public int getTotalSeconds(){
		return stats.seconds;
	}

	public int getTotalItems(){
		return stats.items+itemsAcum;
	}

}

public class StateValues {
	public int clicks;
	public float money;
	public int buildings;
	public int seconds;
	public int items;
}
