/*
 * Plays a timed copter visit for one profile: the entry animation, the dialog opened 2s later,
 * then closed 3s after that with the exit animation, and ReturnToBucket called 3s later still.
 */
using UnityEngine;

public class Copter : MonoBehaviour 
{
	private FBprofile profile;
	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void Update () 
	{
	}

	public void Init(FBprofile pr)
	{
		profile = pr;
		anim.Play("copter_in");
		Invoke("CopterShowBillboard", 2f);
	}

	private void CopterShowBillboard()
	{
		God.ui.copter.OpenDialog(profile);
		Invoke("CopterHideBillboard", 3f);
	}

	private void CopterHideBillboard()
	{
		God.ui.copter.CloseDialog();
		anim.Play("copter_out");
		Invoke("CopterAway", 3f);
	}

	private void CopterAway()
	{
		// Resetting to Idle lets the next Init start cleanly.
		anim.Play("Idle");
		Game.instance.airControl.ReturnToBucket(gameObject);
	}
}
