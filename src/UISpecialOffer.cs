/*
 * Shows the current special offer: Init copies its texts and then opens the panel, and the buy
 * button requests the purchase of the offer's in-app product.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpecialOffer : UIBase
{
	public Text title;
	public Text stars;
	public Text desc;

	private SpecialOffer offer;

	public void Init()
	{
		offer = Game.instance.specialOffers.actualOffer;
		title.text = LocaleManager.getLiteral(offer.name);
		desc.text = LocaleManager.getLiteral(offer.description);
		stars.text = LocaleManager.getLiteral(Game.instance.specialOffers.iap.name_literal);
		
		God.ui.OpenUI(God.ui.uiSpecialOffer);
	}

	/// <summary>
	/// Left empty, so the texts come only from Init; opening the panel directly shows whatever Init
	/// last set.
	/// </summary>
	public override void OnUIOpen()
	{

	}

	public void ButtonBuy()
	{
		God.inAppsCity.RequestPurchase(Game.instance.specialOffers.iap.name_id);
	}
}
