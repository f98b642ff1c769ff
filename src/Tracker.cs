/*
 * Send joins category, action and an optional label with spaces behind "track", and each public
 * method fixes the category. Counts become the label as text, so
 * trackCoinsRewardEvent("buy_diamonds_20", 20) logs "track reward buy_diamonds_20 20". A null
 * label is left off with its space.
 */
using UnityEngine;

/// <summary>
/// Analytics events: each is written as one line to the log, where the analytics service would
/// receive it.
/// </summary>
public static class Tracker {
	static void Send(string category, string action, string label){
		Debug.Log("track " + category + " " + action + (label == null ? string.Empty : " " + label));
	}

	public static void trackButton(string button){
		Send("button", button, null);
	}

	public static void trackCoinsSpendEvent(string item, int amount){
		Send("spend", item, amount.ToString());
	}

	public static void trackCoinsRewardEvent(string source, int amount){
		Send("reward", source, amount.ToString());
	}

	public static void trackItems(string action){
		Send("items", action, null);
	}

	public static void trackBuildings(string level){
		Send("buildings", level, null);
	}

	public static void trackPrestige(string level){
		Send("prestige", level, null);
	}

	public static void trackPageView(string page){
		Send("page", page, null);
	}

	public static void trackUIEvent(string action, string panel){
		Send("ui", action, panel);
	}

	public static void trackSocial(string network, string action){
		Send("social", network, action);
	}
}
