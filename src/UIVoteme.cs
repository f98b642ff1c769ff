/*
 * Both buttons close the panel and save the has-voted state; only the store button first opens the
 * market URL.
 */
using UnityEngine;

public class UIVoteme : UIBase
{
	public override void OnUIOpen()
	{
		
	}

	public void ButtonOpenStore()
	{
		Application.OpenURL(Configuration.GameMarketUrl);
		ButtonCloseUI();
		God.gameStates.SaveState("secondsToVoteTheGame-hasvoted", true);
	}
	
	public void ButtonNeverAskAgain()
	{
		ButtonCloseUI();
		God.gameStates.SaveState("secondsToVoteTheGame-hasvoted", true);
	}
}
