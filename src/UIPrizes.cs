using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup announcing the active prize; Init fills it from Game.prizes.prizeActive and then opens it.
/// </summary>
public class UIPrizes : UIBase
{
	public int garbageCollected;
	public Text prizeDescText;
	public Text prizeText;
	public GameObject prizeImageCredits;
	public GameObject prizeImageCredits2;
	public GameObject prizeImageDiamonds;
	public GameObject prizeImageDiamonds2;

	public void Init()
	{
		// Coin prizes are doubled while x2 coins is active, so a reward of 500 shows as 1000;
		// other types show unchanged.
		int value = Game.prizes.prizeActive.reward;
        if (Game.instance.x2coinsEndTime != 0 && Game.prizes.prizeActive.type == Prize.TYPE_COIN && Game.instance.IsX2coinsActive())
		{
			value *= 2;
		}
		prizeText.text = Utils.formatNumber(value);
		prizeDescText.text = LocaleManager.getLiteral(Game.prizes.prizeActive.desc);
		// All four images are hidden first so a type other than coin or diamond shows none of them.
		prizeImageCredits.SetActive(false);
		prizeImageCredits2.SetActive(false);
		prizeImageDiamonds.SetActive(false);
		prizeImageDiamonds2.SetActive(false);
		if (Game.prizes.prizeActive.type == Prize.TYPE_COIN)
		{
			prizeImageCredits.SetActive(true);
			prizeImageCredits2.SetActive(true);
		}
		else if (Game.prizes.prizeActive.type == Prize.TYPE_DIAMOND)
		{
			prizeImageDiamonds.SetActive(true);
			prizeImageDiamonds2.SetActive(true);
		}
		
		God.ui.OpenUI(God.ui.uiPrizes);
	}

	public void ButtonPrize()
	{
		Game.prizes.StartPrize();
		base.ButtonCloseUI();
		Tracker.trackButton("prizes_get");
	}

	/// <summary>
	/// The deny event is tracked before prizeActive is cleared, since it reads the prize's type and
	/// base reward.
	/// </summary>
	public override void ButtonCloseUI()
	{
		Tracker.trackButton("prizes_deny_" + Game.prizes.prizeActive.type + "_" + Game.prizes.prizeActive.rewardBase);
		Prizes.rejectedPrizes++;
		base.ButtonCloseUI();
		Game.prizes.prizeActive = null;
	}
}
