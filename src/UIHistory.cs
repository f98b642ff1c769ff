/*
 * Prestige history list, rebuilt each time the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHistory : UIBase {

	public Transform container;
	public GameObject boxPrefab;


	GameObject[] previousRows;

	public override void OnUIOpen() {
		// Rows from the previous opening are detached and destroyed first, so entries are never
		// duplicated.
		if(previousRows != null){
			foreach (GameObject go in previousRows) {
				go.transform.SetParent(null);
				Destroy(go);
			}
		}

		GameObject row;
		Text rowText;

		// Makes prestigeCount + 1 rows. Names cycle by modulo, so with 4 names the fifth row
		// reuses the first.
		int num = Game.prestige.prestigeCount;
		previousRows = new  GameObject[num+1];
		for (int i = 0; i <= num; i++)
		{
			row = (GameObject)Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
			row.transform.SetParent(container, false);
			rowText = row.transform.GetChild(0).GetComponent<Text>();
			rowText.text = ""+(i+1)+".  "+LocaleManager.getLiteral(Game.prestige.cityNames[i%Game.prestige.cityNames.Length]);
			previousRows[i] = row;
		}
	}
}
