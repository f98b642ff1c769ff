/*
 * Shows one tutorial step at a time, starting with step 0 from Start. OpenTutorialPanel does
 * nothing while a step is open, past the last step, or once the "tutorial-N" flag is set.
 * Otherwise it shows the step with text "tutorial_N" and sets the flag. RestartTutorial clears all
 * flags and reopens step 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows each tutorial step once; taps on the city wait while a step shows.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public GameObject[] steps;
	public GameObject activeStep;

	void Start () {
		OpenTutorialPanel(0);
	}

	public void OpenTutorialPanel(int step){
		if( activeStep != null || step >= steps.Length || God.gameStates.LoadState<bool>("tutorial-" + step) ){
			return;
		}
		activeStep = steps[step];
		activeStep.GetComponent<Text>().text = LocaleManager.getLiteral("tutorial_" + step);
		activeStep.SetActive(true);
		God.gameStates.SaveState("tutorial-" + step, true);
	}

	public void ButtonCloseStep(){
		activeStep.SetActive(false);
		activeStep = null;
	}

	public void RestartTutorial(){
		for(int i = 0; i < steps.Length; i++){
			God.gameStates.SaveState("tutorial-" + i, false);
		}
		OpenTutorialPanel(0);
	}
}
