/*
 * Pools copter objects. GenerateCopter takes the oldest pooled object, or instantiates the prefab
 * with a new Copter component, then parents it under this object and initializes it with a
 * profile. ReturnToBucket puts an object back for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirController : MonoBehaviour {
	
	public GameObject copterPrefab;

	List<GameObject> copterBucket;
	Transform airContainer;

	// Use this for initialization
	void Start () {
		copterBucket = new List<GameObject> ();
		airContainer = transform;
	}

	public void GenerateCopter (FBprofile profile) {
		
		GameObject copterGO;
		Copter copter;

		if(copterBucket.Count > 0){
			copterGO = copterBucket[0];
			copterBucket.RemoveAt(0);
			copter = copterGO.GetComponent<Copter>();
		}
		else{
			copterGO = Instantiate(copterPrefab, Vector3.zero,Quaternion.identity) as GameObject;
			copter = copterGO.AddComponent<Copter>();			
		}
		
		copterGO.transform.SetParent( airContainer, false);
		copter.Init (profile);
		
	}
	
	public void ReturnToBucket(GameObject go){
		copterBucket.Add(go);
	}
}
