/*
 * Spawns traffic on eight fixed one-way lanes, and while doubled coins are active it also spawns a
 * parade on its own lane every 30 seconds. Cars and parades are reused through carBucket by key.
 * CarMover hands each object back through ReturnToBucket when it reaches the end of its lane, and
 * CarMover.Init restarts a pooled object. More bought car packs shorten the spawn interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarController : MonoBehaviour {

	public CarLine lineDesfile;
	public CarLine[] lines;

	public GameObject[] desfiles;

	public GameObject[] cars0;
	public GameObject[] cars1;
	public GameObject[] cars2;
	public GameObject[] cars3;
	public GameObject[] cars4;

	float timeCount;
	float secondToNextCar = 2f;
	int numExtraCarPack = 0;
	Transform carContainer;

	Dictionary<string, List<GameObject>> carBucket;


	public void Start () {
		carBucket = new Dictionary<string, List<GameObject>> ();

		carContainer = transform;

		// Each pair of lanes runs along the same road in opposite directions, a few units apart in
		// z.
		lines = new CarLine[8];
		lines[0] = new CarLine (new Vector3(10.63f, 0f, 365.1f ),
		                        new Vector3(-177f, 0f, 365.1f ));
		lines[1] = new CarLine (new Vector3(-177f, 0f, 356.75f ),
		                        new Vector3(10.63f, 0f, 356.75f ));
		lines[2] = new CarLine (new Vector3(55.61f, 0f, 314.54f ),
		                        new Vector3(-188.5f, 0f, 314.54f ));
		lines[3] = new CarLine (new Vector3(-188.5f, 0f, 307.5f ),
		                        new Vector3(55.61f, 0f, 307.5f ));
		lines[4] = new CarLine (new Vector3(165.3f, 0f, 265.3f ),
		                        new Vector3(-183.49f, 0f, 265.3f ));
		lines[5] = new CarLine (new Vector3(-183.49f, 0f, 257.7f ),
		                        new Vector3(169.7f, 0f, 257.7f ));
		lines[6] = new CarLine (new Vector3(156.26f, 0f, 214.9f ),
		                        new Vector3(-140.06f, 0f, 214.9f ));
		lines[7] = new CarLine (new Vector3(-136.9f, 0f, 207.2f ),
		                        new Vector3(161.41f, 0f, 207.2f ));

	
		// The parade lane at z 361.4 lies between lanes 0 and 1.
		lineDesfile = new CarLine (new Vector3(-186.7f, 0f, 361.4f ),
		                        new Vector3(51.4f, 0f, 361.4f ));

		if (God.activations.cars1)
			numExtraCarPack ++;
		if (God.activations.cars2)
			numExtraCarPack ++;
		if (God.activations.cars3)
			numExtraCarPack ++;
		if (God.activations.cars4)
			numExtraCarPack ++;

		// Integer division halves the pack count: 0 or 1 packs keep 2 s, 2 or 3 packs give 1 s,
		// and all 4 give 2/3 s.
		secondToNextCar /= numExtraCarPack/2 + 1;
	}
	
	// Update is called once per frame
	public void Update () {
		
		if(timeCount + secondToNextCar < Time.timeSinceLevelLoad){
			generateCar();
			// The next car waits secondToNextCar plus a random 0 to 0.99 s.
			timeCount = Time.timeSinceLevelLoad + Random.Range(0, 100)/100f;
		}

		if(time30Count + 30f < Time.timeSinceLevelLoad){
			if(Game.instance.IsX2coinsActive())
				generateDesfile();

			time30Count = Time.timeSinceLevelLoad;
		}
	}

	/// <summary>
	/// Starting at -25 puts the first parade check 5 s after the level loads.
	/// </summary>
	float time30Count = -25f;
	void generateCar(){		
		CarLine line;
		if(Game.instance.IsX2coinsActive())
			line = lines[Random.Range(2,lines.Length)];
		else
			line = lines[Random.Range(0,lines.Length)];

		List<GameObject[]> packs = new List<GameObject[]> ();
		packs.Add (cars0);
		if(God.activations.cars1)
			packs.Add (cars1);
		if(God.activations.cars2)
			packs.Add (cars2);
		if(God.activations.cars3)
			packs.Add (cars3);
		if(God.activations.cars4)
			packs.Add (cars4);
		// Every pack is equally likely whatever its size, so a car from a small pack is picked
		// more often than a car from a large pack.
		int selectedPack = Random.Range (0, packs.Count);
		GameObject[] pak = packs [selectedPack];
		int carPackIndex = Random.Range (0, pak.Length);		

		// The pool key pairs the pack (0 for cars0 to 4 for cars4) with the car index, so it stays
		// the same when another pack is bought.
		string carKey = System.Array.IndexOf(new GameObject[][] {cars0, cars1, cars2, cars3, cars4}, pak)+"_"+carPackIndex;
		GameObject carGO;
		CarMover carMover;

		//is bucket?
		bool hasBucket = carBucket.ContainsKey (carKey);
		// A key can remain with an empty list after all its objects were taken, so an empty list
		// also counts as having no pool.
		if (hasBucket) {
			List<GameObject> bucket = carBucket [carKey];
			if(bucket.Count <= 0)
				hasBucket = false;
		}

		if(hasBucket){
			carGO = carBucket[carKey][0];
			carMover = carGO.GetComponent<CarMover>();
			carBucket[carKey].RemoveAt(0);
		}
		else{
			carGO = pak [carPackIndex];
			carGO = Instantiate(carGO, Vector3.zero,Quaternion.identity) as GameObject;

			// Only new objects get a CarMover added; pooled objects reuse the one they already
			// have.
			carMover = carGO.AddComponent<CarMover>();			
		}

		carGO.transform.SetParent( carContainer, false);
		carMover.Init (line, carKey);

	}

	//x2 coins ==> desfile


	public void ReturnToBucket(string key, GameObject go){

		// A pool list is created the first time an object is returned under its key.
		if (!carBucket.ContainsKey (key)) {		
			List<GameObject> bucket = new List<GameObject>();
			carBucket.Add (key, bucket);
		}
		carBucket [key].Add (go);
	}



	public void generateDesfile(){
		GameObject carGO;
		CarMover carMover;


		// The parade choice depends only on x2coinsEndTime, so one doubled-coin period keeps
		// showing the same parade.
		int selectedDesfile = Game.instance.x2coinsEndTime % desfiles.Length;

		// The "_desfile" suffix keeps parade pools apart from car pools and makes CarMover drive
		// more slowly.
		string carKey = selectedDesfile + "_desfile";		



		//is bucket?
		bool hasBucket = carBucket.ContainsKey (carKey);
		if (hasBucket) {
			List<GameObject> bucket = carBucket [carKey];
			if(bucket.Count <= 0)
				hasBucket = false;
		}
		
		if(hasBucket){
			carGO = carBucket[carKey][0];
			carMover = carGO.GetComponent<CarMover>();
			carBucket[carKey].RemoveAt(0);
		}
		else{
			carGO = desfiles [selectedDesfile];
			carGO = Instantiate(carGO, Vector3.zero,Quaternion.identity) as GameObject;
			
			carMover = carGO.AddComponent<CarMover>();			
		}
		
		carGO.transform.SetParent( carContainer, false);
		carMover.Init (lineDesfile, carKey);


		God.sound.playSound ("desfile");
	}
}


public class CarLine{
	public Vector3 start;
	public Vector3 end;
	
	public CarLine(Vector3 s, Vector3 e){
		start = s;
		end = e;
	}
}
