/*
 * On open, shows the tech max-level count prefixed with "x"; the help button opens the tech help
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITechMenu : UIBase
{
	public Text numberText;
	
	public override void OnUIOpen()
	{
		numberText.text = "x" + Utils.formatNumber(Game.instance.techs.techMaxLevelCount);
	}

	public void ButtonOpenHelp()
	{
		God.ui.OpenUI(God.ui.uiTechHelp);
	}
}
