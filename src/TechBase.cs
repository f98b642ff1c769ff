/*
 * Init replaces the shown tech model. It destroys the previous instance and, for a non-null
 * definition, loads "Prefabs/Techs/" plus its route from Resources and parents it under
 * objectContainer, keeping local coordinates; null just clears it.
 */
using UnityEngine;

public class TechBase : MonoBehaviour {
	public TechDefinition techdef;
	public Transform objectContainer;
	private GameObject model;
	public GameObject obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Init (TechDefinition td = null, bool withAnimation = false){
		techdef = td;
		if( obj != null ){
			Destroy( obj );
		}
		if( techdef != null ){
			model = Resources.Load<GameObject>("Prefabs/Techs/"+techdef.route);
			obj = (GameObject) Instantiate(model, Vector3.zero, Quaternion.identity);
			obj.transform.SetParent( objectContainer, false );
			if( withAnimation ){
				
			}
		}
	}
}
