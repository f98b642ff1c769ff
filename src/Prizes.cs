/*
 * Offers a timed prize roughly every 90 seconds when a rewarded video is available. Otherwise it
 * rechecks 10 seconds later by advancing timeCount. StartPrize plays the video and, in its
 * callback, pays the active prize and clears it. rejectedPrizes is static and raises reward sizes
 * in Prize.
 */
using UnityEngine;
using System.Collections.Generic;

public class Prizes : MonoBehaviour {

	public const int secondsPerPrize = 90;

	public List<Prize> prizes;
	public Prize prizeActive;

	private float timeCount;

	public const int RejectsToUpgradePrize = 3;
	public static int rejectedPrizes = 0;

	void Start () {
		prizes = new List<Prize>();
		prizes.Add( new Prize(1, "time_prizes_title_coins", "time_prizes_text_1", Prize.TYPE_COIN, 1) );
		prizes.Add( new Prize(2, "time_prizes_title_stars", "time_prizes_text_2", Prize.TYPE_DIAMOND, 1) );
		prizes.Add( new Prize(3, "time_prizes_title_coins", "time_prizes_text_3", Prize.TYPE_COIN, 2) );
		prizes.Add( new Prize(4, "time_prizes_title_stars", "time_prizes_text_4", Prize.TYPE_DIAMOND, 3) );
	}
	
	void Update () {
		if( timeCount + secondsPerPrize < Time.timeSinceLevelLoad ){
			if( AdVideoManager.isAwardedVideoAvailable("time_prizes") ){
				// An unclaimed prize stays as it is; the timer still restarts.
				if( prizeActive == null ){
					int rndIndex = Random.Range(0, prizes.Count);
					prizeActive = prizes[rndIndex];
					prizeActive.CalculateReward();
					God.ui.uiFairy.FairyAppear();
				}
				timeCount = Time.timeSinceLevelLoad;
			}else{
				timeCount += 10;
			}
		}
	}

	public void StartPrize () {
		if( AdVideoManager.isAwardedVideoAvailable("time_prizes") ){
			AdVideoManager.ShowAwardedVideo("time_prizes", 
			                            delegate(string zoneId, int rewardAmount) {
				if( prizeActive.type == Prize.TYPE_COIN ){
					// Coin prizes go through AddMoney, so the doubling window applies to them.
					Game.instance.AddMoney( prizeActive.reward );
				}else if( prizeActive.type == Prize.TYPE_DIAMOND ){
					God.cashDiamonds.awardCash( prizeActive.reward );
					Tracker.trackCoinsRewardEvent("video_prize_"+prizeActive.type, prizeActive.rewardBase);
					God.ui.hud.ShowDiamondAppear();
				}
				prizeActive = null;
			});
		}
	}
}
