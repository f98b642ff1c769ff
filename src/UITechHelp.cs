/*
 * Records that the tech help was shown each time this panel opens.
 */
using UnityEngine;

public class UITechHelp : UIBase
{
	public override void OnUIOpen()
	{
		Game.instance.techs.SaveHasShownHelp();
	}
}
