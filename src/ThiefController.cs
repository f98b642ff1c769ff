using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends a thief down a path that no thief walks every secondsToNewThief while no jailbot is on guard; each thief
/// that arrives is active until it is tapped.
/// </summary>
public class ThiefController : MonoBehaviour {
	public GameObject thiefPrefab;
	public ThiefDefinition[] definitions;
	public float secondsToNewThief = 45f;
	public int NumActive;
	public int jailbotEndTime;

	private List<Thief> thiefs = new List<Thief>();
	private float timeCount;

	void Start () {
		jailbotEndTime = God.userSaveData.jailbotEndTime;
	}

	void Update () {
		if( timeCount + secondsToNewThief < Time.timeSinceLevelLoad ){
			if( !IsJailbotActive() ){
				foreach(ThiefDefinition def in definitions){
					if( !thiefs.Exists(delegate(Thief t) { return t.definition == def; }) ){
						GameObject thiefGO = Instantiate(thiefPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						thiefGO.transform.SetParent(transform, false);
						Thief thief = thiefGO.GetComponent<Thief>();
						thief.Init(def);
						thiefs.Add(thief);
						break;
					}
				}
			}
			timeCount = Time.timeSinceLevelLoad;
		}
	}

	public bool IsJailbotActive(){
		return jailbotEndTime > (int)Utils.toTime(Utils.getNow());
	}

	public void AddOneActive(){
		NumActive++;
		God.ui.hud.UpdateExpected();
	}

	public void RemoveThief(Thief thief){
		if( thief.active ){
			NumActive--;
		}
		thiefs.Remove(thief);
		Destroy(thief.gameObject);
		God.sound.playSound("thief_caught");
		God.ui.hud.UpdateExpected();
	}
}
