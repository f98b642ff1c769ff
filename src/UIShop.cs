/*
 * Sets up the shop on each open: five diamond buttons are bound to products 0 to 4, and three gold
 * buttons get fixed value pairs.
 */
using UnityEngine;

public class UIShop : UIBase
{
	public BuyDiamondsButton[] buyDiamondsButton;
	public BuyGoldButton[] buyGoldButton;

	public override void OnUIOpen()
	{
        buyDiamondsButton[0].Init(God.inAppsCity.getProductByID(0));
		buyDiamondsButton[1].Init(God.inAppsCity.getProductByID(1));
		buyDiamondsButton[2].Init(God.inAppsCity.getProductByID(2));
		buyDiamondsButton[3].Init(God.inAppsCity.getProductByID(3));
		buyDiamondsButton[4].Init(God.inAppsCity.getProductByID(4));
		buyGoldButton[0].Init(1800f, 5);
		buyGoldButton[1].Init(14400f, 25);
		buyGoldButton[2].Init(86400f, 100);
	}
}
