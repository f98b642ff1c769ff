using UnityEngine;

public class Prize {

	public const int TYPE_COIN = 1;
	public const int TYPE_DIAMOND = 2;

	public int id;
	public string name;
	public string desc;
	public int type;
	public int rewardBase;
	public int reward;

	public Prize (int _id, string _name, string _desc, int _type, int _rewardBase){
		id = _id;
		name = _name;
		desc = _desc;
		type = _type;
		rewardBase = _rewardBase;
	}

	public void CalculateReward () {
		if( type == TYPE_COIN ){
			// A coin prize is rewardBase × ten minutes of current income, which already includes the
			// prestige multiplier.
			reward = (int)Mathf.Round(rewardBase * Game.instance.getExpectedMoney() * 10 * 60 );
		}else{
			reward = rewardBase;
		}
		if( Prizes.rejectedPrizes > Prizes.RejectsToUpgradePrize ){
			// 4-5 rejections double the reward, 6-8 triple it.
			reward *= 1+Prizes.rejectedPrizes/Prizes.RejectsToUpgradePrize;
			if( reward <= 0 ){
				reward = 1;
			}
		}
	}

}
