using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Holds an EventSystem field but does nothing yet.
/// </summary>
public class InputController : MonoBehaviour{

	private EventSystem eventsystem;
	
	// Use this for initialization
	void Start(){

	}

}
