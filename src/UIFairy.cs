/*
 * Fairy character that plays an entrance clip, switches to the arm clip 1.25 seconds later through
 * Invoke, and, when tapped, hides itself and calls UIPrizes.Init.
 */
using UnityEngine;

public class UIFairy : MonoBehaviour {

	public GameObject fairyObject;

	private Animator fairyAnimator;

	public void FairyAppear () {
		fairyObject.SetActive(true);
		if(fairyAnimator == null){
			fairyAnimator = fairyObject.GetComponent<Animator>();
		}
		fairyAnimator.Play("Idle");
		fairyAnimator.Play("fairy");
		Invoke ("StartSayHello",1.25f);
	}

	void StartSayHello () {
		fairyAnimator.Play("Idle");
		fairyAnimator.Play("fairyarm");
	}

	/// <summary>
	/// Fetches the Animator here as well, because a tap may come before FairyAppear has cached it.
	/// </summary>
	public void ButtonFairy () {
		if(fairyAnimator == null){
			fairyAnimator = fairyObject.GetComponent<Animator>();
		}
		fairyAnimator.Play("Idle");
		fairyObject.SetActive(false);
		((UIPrizes)God.ui.uiPrizes).Init();
	}
}
