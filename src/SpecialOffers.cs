/*
 * Builds a fixed list of offers and, every 15 seconds, drops the current offer once it has ended
 * or picks the first offer in list order whose window contains now. The pilot object is shown only
 * while an offer is active. Tapping it, through the "pilot" tag in Game, calls OpenUI.
 */
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;

public class SpecialOffers : MonoBehaviour {

	public GameObject myPilot;
	public InAppBase.InAppProduct iap;
	public SpecialOffer[] offers;

	public SpecialOffer actualOffer;

	/// <summary>
	/// Starting at -100 makes the first check run on the first frame.
	/// </summary>
	private float timeCount = -100;

	public void Start(){
		myPilot.SetActive(false);
		// The array size must match the number of entries filled below.
		offers = new SpecialOffer[14];
		offers[0] = new SpecialOffer("boda", new System.DateTime(2016, 7, 9), new System.DateTime(2016, 7, 10), false);
		offers[1] = new SpecialOffer("cumple_sam", new System.DateTime(2016, 9, 27), new System.DateTime(2016, 9, 28), true);
		offers[2] = new SpecialOffer("cumple_kim", new System.DateTime(2016, 7, 26), new System.DateTime(2016, 7, 27), true);
		offers[3] = new SpecialOffer("xmas", new System.DateTime(2015, 12, 25), new System.DateTime(2015, 12, 26), true);
		offers[4] = new SpecialOffer("new_year", new System.DateTime(2016, 1, 1), new System.DateTime(2016, 1, 2), true);
		offers[5] = new SpecialOffer("saint_valentine", new System.DateTime(2016, 2, 14), new System.DateTime(2016, 2, 15), true);
		offers[6] = new SpecialOffer("happyness", new System.DateTime(2016, 3, 20), new System.DateTime(2016, 3, 21), true);
		offers[7] = new SpecialOffer("sanjordi", new System.DateTime(2016, 4, 23), new System.DateTime(2016, 4, 24), true);
		offers[8] = new SpecialOffer("starwars", new System.DateTime(2016, 5, 4), new System.DateTime(2016, 5, 5), true);
		offers[9] = new SpecialOffer("dia_d", new System.DateTime(2016, 6, 6), new System.DateTime(2016, 6, 7), true);
		offers[10] = new SpecialOffer("alpicat", new System.DateTime(2016, 8, 23), new System.DateTime(2016, 8, 28), true);
		offers[11] = new SpecialOffer("catalunya", new System.DateTime(2016, 9, 11), new System.DateTime(2016, 9, 12), true);
		offers[12] = new SpecialOffer("tots_sants", new System.DateTime(2016, 11, 1), new System.DateTime(2016, 11, 2), true);
		offers[13] = new SpecialOffer("resaca_san_valentin", new System.DateTime(2016, 2, 16), new System.DateTime(2016, 2, 17), true);
	}

	public void Update(){
		if( timeCount + 15 < Time.timeSinceLevelLoad ){
			if( actualOffer != null ){
				if( actualOffer.end.Subtract(System.DateTime.Now).TotalSeconds < 0 ){
					actualOffer = null;
				}
			}else{
				foreach(SpecialOffer off in offers){
					// Both start and end are exclusive; annual offers were moved to the year in
					// which Start ran.
					if( off.start.Subtract(System.DateTime.Now).TotalSeconds < 0 ){
						if( off.end.Subtract(System.DateTime.Now).TotalSeconds > 0 ){
							actualOffer = off;
							break;
						}
					}
				}
			}

			if( actualOffer != null ){
				if( !myPilot.activeSelf){
					myPilot.SetActive(true);
				}
			}else if( myPilot.activeSelf ){
				myPilot.SetActive(false);
			}
			timeCount = Time.timeSinceLevelLoad;
		}
	}

	public void OpenUI(){
		// iap is set before the panel is initialised.
		iap = God.inAppsCity.getProductByID(5);
		God.ui.uiSpecialOffer.Init();
	}

}
