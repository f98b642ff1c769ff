/*
 * On each open, each building's buy button is enabled only for the first building or when the
 * previous building has an active edifice. Every button is then bound to its building and index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIcityOffice : UIBase
{
	public Button[] buyBuildingBut;

	public override void OnUIOpen()
	{
		// buyBuildingBut needs at least as many entries as there are buildings.
		for (int i = 0; i < Game.instance.buildings.Length; i++)
		{
            if (i == 0 || Game.instance.buildings[i - 1].ediActivo != null)		{
                buyBuildingBut[i].interactable = true;
            }
            else {
                buyBuildingBut[i].interactable = false;
            }
			BuyBuildingButton t = buyBuildingBut[i].GetComponent<BuyBuildingButton>();
			t.Init(Game.instance.buildings[i], i);
		}
	}
}
