using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the city office: the next building of its plot and that building's price.
/// </summary>
public class BuyBuildingButton : MonoBehaviour {
	public Text buildingName;
	public Text price;
	public BuildingBase building;
	public int index;

	public void Init(BuildingBase _building, int _index){
		building = _building;
		index = _index;
		int currOrder = building.ediActivo != null ? building.ediActivo.order : -1;
		BuildingDefinition next = God.GetBuilding(currOrder + 1);
		if(next == null){
			buildingName.text = LocaleManager.getLiteral("max_level");
			price.text = string.Empty;
			GetComponent<Button>().interactable = false;
		}else{
			buildingName.text = next.name;
			price.text = Utils.formatNumber(building.getNextBuildingCost());
		}
	}

	public void ButtonBuy(){
		building.upgradeBuilding();
		God.ui.uiCityOffice.OnUIOpen();
	}
}
