/*
 * Dialog for a downloaded cloud save. Init fills in the remote save's coins, stars, items and
 * buildings and shows the panel. Accept stores that save under the UserSaveData key and loads it.
 * Cancel sends the current local save to the cloud resolver as JSON, keyed by the player ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICloudSave : MonoBehaviour {

	public Text coins;
	public Text stars;
	public Text items;
	public Text buildings;

	private UserSaveData saveData;

	public void Init(UserSaveData _sd){
		saveData = _sd;

		coins.text = Utils.formatNumber(saveData.coins);
		stars.text = Utils.formatNumber(saveData.stars);
		items.text = Utils.formatNumber(saveData.statisticsValue.items);
		buildings.text = Utils.formatNumber(saveData.statisticsValue.buildings);

		gameObject.SetActive(true);
	}
	
	public void ButtonAccept() {
		God.gameStates.SaveState("UserSaveData",saveData);
		God.LoadDownloadedUser(saveData);
		gameObject.SetActive(false);
	}

	public void ButtonCancel() {
		RenmetraCloudSaveAbstract.instance.Resolve(GameServicesBase.getPlayerID(), Utils.GetJsonFromClass(God.userSaveData));
		gameObject.SetActive(false);
	}
}
