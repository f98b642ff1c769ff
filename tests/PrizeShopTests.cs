/*
 * Exercises the timed fairy prize, the roulette, the shop and special offers through Session
 * commands, then reads currency totals from God and state from Game. FairyWith waits for the
 * fairy, forces a chosen prize and computes its reward before the click, so each test knows the
 * payout. Store purchases stay unpaid unless Store.answerPaid is set, and Session.Restart clears
 * it. The roulette test reads the landed slice from the wheel's final angle and its label, then
 * moves the stored spin time back to unlock the button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Timed prizes and rewarded videos, the roulette, the shop, special offers.</summary>
public class PrizeShopTests {
	/// <summary>
	/// 91 seconds of game time bring the fairy; setting prizeActive after it appears replaces
	/// whichever prize was chosen.
	/// </summary>
	static void FairyWith(int prize){
		Session.Run("wait 91");
		Assert.True(God.ui.uiFairy.fairyObject.activeSelf);
		Game.prizes.prizeActive = Game.prizes.prizes[prize];
		Game.prizes.prizeActive.CalculateReward();
		Session.Run("click UIFairy.ButtonFairy");
	}

	[Fact]
	public void TheFairyOffersAPrizeThatAWatchedVideoPays(){
		Session.NewGame();
		// Before the wait the fairy button is inactive.
		Assert.Equal("no active button for UIFairy.ButtonFairy", Commands.Run("click UIFairy.ButtonFairy")[0]);
		FairyWith(3);
		float diamonds = God.cashDiamonds.Get();
		// Prize 3 pays 3 diamonds once the rewarded video is shown, then clears the active prize.
		string screen = Session.Run("click UIPrizes.ButtonPrize");
		Assert.Contains("log: ad shown rewardedVideoZone", screen);
		Assert.Equal(diamonds + 3, God.cashDiamonds.Get());
		Assert.Null(Game.prizes.prizeActive);

		// A double-coins window running ten minutes ahead makes the coin prize show and pay twice
		// its reward.
		Game.instance.x2coinsEndTime = (int)Utils.toTime(Utils.getNow()) + 600;
		FairyWith(0);
		int reward = Game.prizes.prizeActive.reward;
		Assert.Contains("uiPrizes/prizeText: " + Utils.formatNumber(2 * reward), Session.Run("show"));
		float gold = God.cashGold.Get();
		Session.Run("click UIPrizes.ButtonPrize");
		Assert.Equal(gold + 2 * reward, God.cashGold.Get());
	}

	[Fact]
	public void CoinPrizesPayTenMinutesOfIncomeAndDeniedPrizesRaiseLaterRewards(){
		Session.NewGame();
		God.Perfil.Prestige = 1;
		God.SaveLocalPerfil();
		Session.Restart();
		Session.Run("wait 1.1");
		// Ten minutes at 1.5 coins per second is 600 × 1.5 = 900.
		Game.prizes.prizes[0].CalculateReward();
		// 1.5 c/s at prestige 1
		Assert.Equal(900, Game.prizes.prizes[0].reward);

		FairyWith(1);
		float diamonds = God.cashDiamonds.Get();
		// Closing the prize panel without watching pays nothing and counts one rejection.
		Assert.Contains("panel: none", Session.Run("click UIPrizes.ButtonCloseUI"));
		Assert.Equal(diamonds, God.cashDiamonds.Get());
		Assert.Null(Game.prizes.prizeActive);
		Assert.Equal(1, Prizes.rejectedPrizes);

		Prize prize = Game.prizes.prizes[3];
		// Prize 3 paid 3 with no rejections; four rejections raise it to 6 and six raise it to 9.
		Prizes.rejectedPrizes = 4;
		prize.CalculateReward();
		Assert.Equal(6, prize.reward);
		Prizes.rejectedPrizes = 6;
		prize.CalculateReward();
		Assert.Equal(9, prize.reward);
	}

	[Fact]
	public void TheRouletteSpinsPaysOrTakesItsSliceAndWaitsForTheNextSpin(){
		Session.NewGame();
		// Nine buildings hide the roulette button and ten show it.
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.buildings = 9; });
		Assert.Null(Host.Find("rouleteButton"));
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.buildings = 10; });
		// Gold is set to 1000, so each percent won or lost moves 10 gold.
		Session.Gold(1000);
		Session.Run("click UIGameHUD.ButtonOpenRoulette");
		UIRoulette roulette = (UIRoulette)God.ui.uiRoulette;

		Session.Run("click UIRoulette.ButtonTirar");
		Session.Run("wait 4.1");
		// The wheel's final z angle, minus 1800 and divided by 45, gives the index of the slice it
		// stopped on; that slice's label holds the percentage.
		int slice = ((int)Math.Round(roulette.ruleta.eulerAngles.z) - 1800) / 45;
		int percent = int.Parse(roulette.premios[slice].text.TrimEnd('%'));
		Assert.Equal(percent > 0 ? "rouletteprize" : "roulettelose", roulette.animatorPrize.state);
		// The range allows a few coins of margin around 1000 + 10 × percent.
		Assert.InRange(God.cashGold.Get(), 1000 + 10 * percent - 5, 1000 + 10 * percent + 10);

		// A second later the button is disabled with a countdown of about four hours, and it stays
		// disabled after reopening.
		string screen = Session.Run("wait 1");
		Assert.Contains("uiRoulette/botonTirar (not interactable)", screen);
		Assert.Matches("uiRoulette/textoTirar: Next spin in (04:00:00|03:59:5)", screen);
		Session.Run("click UIRoulette.ButtonCloseUI");
		Assert.Contains("uiRoulette/botonTirar (not interactable)", Session.Run("click UIGameHUD.ButtonOpenRoulette"));
		Session.Run("click UIRoulette.ButtonCloseUI");
		// Moving the stored last spin back past the wait enables the button again.
		PlayerPrefsEncrypted.SetString("cityfools-last-ruleta", DateTime.Now.AddSeconds(-Configuration.secondsToNewRoulette - 1).ToString());
		Assert.DoesNotContain("botonTirar (not interactable)", Session.Run("click UIGameHUD.ButtonOpenRoulette"));
	}

	[Fact]
	public void ARouletteUpgradeScalesTheWinningSlicesAndDoublesItsPrice(){
		Session.NewGame();
		Session.RestartWith(delegate(UserSaveData save) { save.statisticsValue.buildings = 10; });
		Session.Run("click UIGameHUD.ButtonOpenRoulette");
		// Four diamonds are not enough; five raise the upgrade to level 1, scale the slices to 22%
		// and −20%, and show 10 as the next price.
		Session.Diamonds(4);
		Session.Run("click UIRoulette.ButtonBuyRoulette");
		Assert.Equal(0, God.activations.roulete);
		Session.Diamonds(5);
		string screen = Session.Run("click UIRoulette.ButtonBuyRoulette");
		Assert.Equal(1, God.activations.roulete);
		Assert.Contains("uiRoulette/slice0: 22%", screen);
		Assert.Contains("uiRoulette/slice1: -20%", screen);
		Assert.Contains("uiRoulette/textoNextPrecio: 10", screen);
	}

	[Fact]
	public void ShopPacksAskTheStoreAndGoldPacksCostDiamonds(){
		Session.NewGame();
		string shop = Session.Run("click UIGameHUD.ButtonOpenShop");
		Assert.Contains("diamonds1/diamondsText: 60 diamonds", shop);
		Assert.Contains("gold0/goldText: 1,800", shop);
		Assert.Contains("gold0/priceText: 5", shop);

		// An unpaid purchase leaves the starting 5 diamonds; with answerPaid set, the 60-diamond
		// pack brings the total to 65.
		Assert.Contains("log: store purchase diamonds_60 unpaid", Session.Run("click BuyDiamondsButton.ButtonBuy 1"));
		Assert.Equal(5f, God.cashDiamonds.Get());
		Store.answerPaid = true;
		Session.Run("click BuyDiamondsButton.ButtonBuy 1");
		Assert.Equal(65f, God.cashDiamonds.Get());

		// 24 diamonds buy nothing; 25 buy the gold pack for 14,400 coins and leave none.
		Session.Diamonds(24);
		float gold = God.cashGold.Get();
		Session.Run("click BuyGoldButton.ButtonBuy 1");
		Assert.Equal(gold, God.cashGold.Get());
		Session.Diamonds(25);
		Session.Run("click BuyGoldButton.ButtonBuy 1");
		Assert.Equal(gold + 14400, God.cashGold.Get());
		Assert.Equal(0f, God.cashDiamonds.Get());
	}

	[Fact]
	public void ThePilotShowsDuringAnOfferOpensItAndGoesWhenItEnds(){
		Session.NewGame();
		foreach(SpecialOffer each in Game.instance.specialOffers.offers){
			// Every offer's end must come after its start.
			Assert.True(each.end > each.start, each.id + " has an empty window");
		}
		SpecialOffer offer = Game.instance.specialOffers.offers[0];
		// Opening offer 0's window around now brings the pilot within 16 seconds, and tapping it
		// opens the offer panel.
		offer.start = DateTime.Now.AddDays(-1);
		offer.end = DateTime.Now.AddDays(1);
		Session.Run("wait 16");
		string screen = Session.Run("tap pilot");
		Assert.Contains("panel: UISpecialOffer", screen);
		Assert.Contains("uiSpecialOffer/title: Wedding day", screen);
		Assert.Contains("uiSpecialOffer/stars: 250 diamonds", screen);
		Assert.Contains("log: store purchase diamonds_offer unpaid", Session.Run("click UISpecialOffer.ButtonBuy"));
		Assert.Equal(5f, God.cashDiamonds.Get());
		Session.Run("click UISpecialOffer.ButtonCloseUI");

		// Records where the pilot was; once the window has closed the pilot is gone, and a tap at
		// that spot opens nothing.
		Vector3 where = Host.ScreenPoint(Host.Find("pilot"));
		offer.end = DateTime.Now.AddSeconds(-1);
		Session.Run("wait 16");
		Assert.Null(Host.Find("pilot"));
		Assert.Contains("panel: none", Session.Run("tap " + where.x + " " + where.y));
	}
}
