using System.Collections.Generic;

/// <summary>
/// The diamond packs sold through the store: ids 0 to 4 are the shop's, 5 the special offer's.
/// Diamonds come only when the store answers that the pack was paid.
/// </summary>
public class InAppBase {
	public class InAppProduct {
		public string name_id;
		public string name_literal;
		public int diamonds;

		public InAppProduct(string _name_id, string _name_literal, int _diamonds){
			name_id = _name_id;
			name_literal = _name_literal;
			diamonds = _diamonds;
		}
	}

	public List<InAppProduct> products = new List<InAppProduct>() {
		new InAppProduct("diamonds_20", "pack_1", 20),
		new InAppProduct("diamonds_60", "pack_2", 60),
		new InAppProduct("diamonds_150", "pack_3", 150),
		new InAppProduct("diamonds_400", "pack_4", 400),
		new InAppProduct("diamonds_1000", "pack_5", 1000),
		new InAppProduct("diamonds_offer", "pack_offer", 250)
	};

	public InAppProduct getProductByID(int id){
		return products[id];
	}

	public void RequestPurchase(string name_id){
		InAppProduct product = products.Find(delegate(InAppProduct p) { return p.name_id == name_id; });
		Store.Purchase(name_id, delegate(bool paid) {
			if( paid ){
				God.cashDiamonds.awardCash(product.diamonds);
				God.ui.hud.UpdateData();
				God.ui.hud.ShowDiamondAppear();
				Tracker.trackCoinsRewardEvent("buy_" + name_id, product.diamonds);
			}
		});
	}
}
