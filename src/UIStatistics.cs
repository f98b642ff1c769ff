/*
 * Fills the statistics panel from the running totals each time it opens, formatting the seconds as
 * a time counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStatistics : UIBase
{
	public Text clicks;
	public Text money;
	public Text buildings;
	public Text seconds;
	public Text cities;
	public Text items;
	public Text points;
	
	public override void OnUIOpen()
	{
		clicks.text = Utils.formatNumber(Game.statistics.getTotalClicks());
		money.text = Utils.formatNumber(Game.statistics.getTotalMoney());
		buildings.text = Utils.formatNumber(Game.statistics.getTotalBuildings());
		seconds.text = Utils.formatTimeCounter(Game.statistics.getTotalSeconds());
		// Shown as the prestige count plus one, so a player with no prestiges sees 1.
		cities.text = Utils.formatNumber(Game.prestige.prestigeCount + 1);
		items.text = Utils.formatNumber(Game.statistics.getTotalItems());
		points.text = Utils.formatNumber(God.Perfil.XP);
	}
}
