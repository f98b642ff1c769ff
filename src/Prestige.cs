/*
 * Tracks the prestige count from the profile, which sets the income multiplier and the displayed
 * city name. DoPrestige raises the count, clears the buildings, leaves 150 gold, adds 10 diamonds
 * and reloads the level.
 */
using UnityEngine;

public class Prestige : MonoBehaviour {
	public string[] cityNames = {"Tokio", "Barcelona", "Boston", "New York", "Paris", "Shangai", "London", "sidney", 
		"Sao Paulo", "Johanesburg", "Moscow", "Taipei", "San Francisco", "Seoul", "Dubai", "Berlin", "Madrid",
		"Los Angeles","Beijing","Brussels","Rome","Chicago","Warsaw","Kuala lumpur","Atlanta","Oslo","Jakarta",
		"Miami","Doha","Munich","Bangkok","Helsinki","Caracas","Kiev","Geneva","Accra","Lleida",
		"Manchester", "Bogota", "Bristol", "Lima", "Dublin", "Alpicat City", "Phenix" };
	public string[] roundPrefixes = {string.Empty, "α-","β-","γ-","δ-","ε-","ζ-","η-","θ-","ι-","κ-","λ-","μ-","ν-","ξ-","ο-",
		"π-","ρ-","σ-","τ-","υ-","φ-","χ-","ψ-","ω-"};
	public int prestigeCount;

	void Awake() {
	
	}

	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init () {
		prestigeCount = God.Perfil.Prestige;

		God.ui.hud.UpdateCity();
	}

	public float getExtra(){
		// With prestigeMultiplier 0.1 and count 3, income is multiplied by 1.3.
		return 1+(Configuration.prestigeMultiplier * prestigeCount);
	}

	public string getActualCityName(){
		// The 44 names repeat with the 25 prefixes: count 45 gives the second name with the "α-"
		// prefix; after 1100 counts the prefixes wrap.
		int cityWord = (prestigeCount % cityNames.Length);
		int wordPrefix = prestigeCount / cityNames.Length % roundPrefixes.Length;
		return roundPrefixes[wordPrefix] + LocaleManager.getLiteral( cityNames[cityWord] );
	}

	/// <summary>
	/// Prestige requires every slot to hold a building with no higher order; an empty buildings
	/// array counts as available.
	/// </summary>
	public bool IsPrestigeAvailable () {
		bool available = true;
		foreach(BuildingBase bb in Game.instance.buildings) {
			if( bb.ediActivo == null ){
				available = false;
				break;
			}else if( God.GetBuilding (bb.ediActivo.order + 1) != null ){
				available = false;
				break;
			}
		}
		return available;
	}

	public void checkEnablePrestige () {
		if( IsPrestigeAvailable() ){
			God.ui.hud.ShowButtonPrestige();
		}
	}

	public void DoPrestige(){
		God.Perfil.Prestige++;
		God.SaveLocalPerfil();
		Game.instance.ResetBuildings();
		Game.instance.accumulatedMoney = 0;
		// Spending everything above 150 leaves the balance at 150, e.g. 10000 spends 9850.
		God.cashGold.spendCash(God.cashGold.Get()-150f, delegate(bool ok) {
			// just close it
		});
		God.cashDiamonds.awardCash(10f);
		if( God.Perfil.Prestige == 1 ){
			Logros.Set( Logros.Do1Prestige );
		}else if( God.Perfil.Prestige == 5 ){
			Logros.Set( Logros.Do5Prestiges );
		}else if( God.Perfil.Prestige == 10 ){
			Logros.Set( Logros.Do10Prestiges );
		}else if( God.Perfil.Prestige == 50 ){
			Logros.Set( Logros.Do50Prestiges );
		}
		if( cityNames[God.Perfil.Prestige % cityNames.Length] == "Alpicat City" ){
			Logros.Set( Logros.Hometown );
		}
		// Set when the count reaches 43, one less than the number of city names.
		if( God.Perfil.Prestige == cityNames.Length-1 ){
			Logros.Set( Logros.ArroundTheWorld );
		}
		God.uiGlobal.ShowLoading();
		// Reloading the scene rebuilds the slots from the cleared save string and the raised
		// prestige.
		Application.LoadLevel (Application.loadedLevelName);
		Tracker.trackPrestige("level_"+God.Perfil.Prestige);
	}
}
