/*
 * On open, shows the active best tech's name and its sprite, loaded from Resources under
 * Textures/Techs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITechNew : UIBase
{
	public Text desc;
	public Image image;

	public override void OnUIOpen()
	{
		TechDefinition td = Game.instance.techs.bestObjectActive;
		desc.text = td.name;
		image.sprite = Resources.Load<Sprite>("Textures/Techs/" + td.img);

	}
}
