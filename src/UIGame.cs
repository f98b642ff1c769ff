/*
 * Game-scene UI controller. Every override only forwards to UIControllerBase, so Awake still
 * registers it as God.ui.
 */
using UnityEngine;

public class UIGame : UIControllerBase {

	protected override void Awake(){
		base.Awake();
	}

	protected override void Start () {
		base.Start();
	}
	
	protected override void Update () {
		base.Update();
	}


}
