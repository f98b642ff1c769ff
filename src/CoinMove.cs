/*
 * Shows a pooled coin through StartMovement and, on Hide, parks it offscreen and returns it to its
 * building's coinbucket.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour 
{
	public BuildingBase building;
	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void Update () 
	{
	
	}

	public void Init(BuildingBase bb)
	{
		building = bb;
	}

	public void StartMovement()
	{
		transform.position = Vector3.zero;
		gameObject.SetActive(true);
		anim.Play("coin");
	}

	public void Hide()
	{
		transform.position = new Vector3(0f,-200f,0f);
		// Without a building from Init, the coin only moves offscreen and stays active.
		if (building != null)
		{
			anim.Play("Idle");
			gameObject.SetActive(false);
			building.coinbucket.Add(gameObject);		
		}
	}
}
