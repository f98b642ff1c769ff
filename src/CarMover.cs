/*
 * Drives one pooled car along a CarLine at constant speed, and hands it back to the pool once it
 * is within 2 units of the lane's end.
 */
using UnityEngine;

public class CarMover : MonoBehaviour {
	public float speed = 25f;
	public float yPos = 0.1f;
	CarLine line;
	Vector3 direction;
	Transform mytransform;

	public string carKey;

	public  void Init(CarLine _line, string _carKey){
		mytransform = transform;
		line = _line;
		carKey = _carKey;

		// CarLine is a class, so this writes yPos into the start point of the shared lane.
		line.start.y = yPos;
		transform.position = line.start;
		transform.LookAt (line.end);

		Vector3 temp = transform.eulerAngles;
		temp.y += 180f;
		transform.eulerAngles = temp;

		// Speed is never reset, but a parade object is only pooled under its parade key, so
		// regular cars keep 25.
		if(carKey.Contains("desfile")) 
			speed = 8f;


		direction = (line.end - line.start).normalized;
		gameObject.SetActive (true);
	}

	public void Update(){		
		if(gameObject.activeSelf){
			//move forward
			transform.position += direction * speed * Time.deltaTime;
			
			//reached the end?
			float dist =(line.end - mytransform.position).magnitude;
			if(dist < 2f){
				Game.instance.cars.ReturnToBucket(carKey, gameObject);
				gameObject.SetActive(false);
			}	
		}
	}
}
