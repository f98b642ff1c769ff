/*
 * Shows a product's localized name. A tap asks God.inAppsCity to buy that product by id and
 * records the tap; Init must set product first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyDiamondsButton : MonoBehaviour {
	public Text diamondsText;
	public InAppBase.InAppProduct product;

	public void Init(InAppBase.InAppProduct _product){
		product = _product;
		diamondsText.text = LocaleManager.getLiteral(product.name_literal);
	}

	public void ButtonBuy(){
		God.inAppsCity.RequestPurchase(product.name_id);
		Tracker.trackButton("shop_" + product.name_id);
	}
}
