/*
 * Moves a thief at fixed speed from its definition's start toward its end once Init has set it up.
 * When it arrives, it turns active, registers with the thief manager, faces the look point and
 * shows its coin child.
 */
using UnityEngine;


public class Thief : MonoBehaviour
{
	public ThiefDefinition definition;
	public bool initialized=false;
	public bool active=false;
	Vector3 direction;
	float speed = 10;
	Transform myTransform;
	float lastDistance;


	void Start()
	{
		myTransform = transform;
	}

	void Update()
	{
		if(gameObject.activeSelf && initialized && active == false)
		{
			transform.position += direction*speed*Time.deltaTime;
			float d = (definition.end-myTransform.position).magnitude;
			// A growing distance means the thief has passed the end point, so overshooting also
			// counts as arrival.
			if(d < 0.1f || lastDistance < d)
			{
				active = true;
				Game.instance.thiefs.AddOneActive();
				transform.LookAt(definition.look);
				Transform coin = myTransform.FindChild("model/coin");
				if(coin != null)
				{
					coin.gameObject.SetActive(true);
				}
			}
			lastDistance = d;
		}
		else if(gameObject.activeSelf && active)
		{

		}
	}



	public void Init(ThiefDefinition def)
	{
		definition = def;
		transform.position = definition.start;
		transform.LookAt(definition.end);
		direction = (definition.end - definition.start).normalized;
		lastDistance = (definition.end - definition.start).magnitude;
		initialized = true;
	}

	public void Remove()
	{
		Game.instance.thiefs.RemoveThief(this);
	}
}
