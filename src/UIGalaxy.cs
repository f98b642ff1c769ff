/*
 * Galaxy panel that reveals one world object for each completed cycle of city names.
 */
using UnityEngine;

public class UIGalaxy : UIBase {

	public GameObject[] worlds;


	public override void OnUIOpen(){
		// Integer division counts full cycles: with 5 city names and 12 prestiges, worlds 0 to 2
		// are shown. The count is capped at the number of round prefixes, and indexes past
		// worlds.Length are skipped.
		int  maxWorld = Game.prestige.prestigeCount / Game.prestige.cityNames.Length;
		if (maxWorld > Game.prestige.roundPrefixes.Length) {
			maxWorld = Game.prestige.roundPrefixes.Length;
		}
		for (int i = 0; i <= maxWorld; i++) {
			if(i < worlds.Length){
				worlds[i].SetActive(true);
			}
		}
	}
}
