/*
 * Cycles a Light through day, fade to night, night and fade to day, each phase timed by counting
 * timeCount down in seconds. The phase is static, so all instances share it.
 */
using UnityEngine;

public class LightControl : MonoBehaviour
{
	public static int state;
	public static int stateDay = 0;
	public static int stateDayToNight = 1;
	public static int stateNight = 2;
	public static int stateNightToDay = 3;

	public float dayLength = 10f;
	public float nightLength = 4f;
	public float transitionTime = 2f;
	public float dayIntensity = 1.2f;
	public float nightIntensity;

	private Light myLight;
	private float timeCount;

	void Start()
	{
		myLight = GetComponent<Light>();
		timeCount = dayLength;
	}

	void Update()
	{
		// When a phase's time runs out, the light moves to the next phase and the timer is
		// reloaded with that phase's length.
		if (timeCount <= 0)
		{
			if (state == stateDay)
			{
				state = stateDayToNight;
				timeCount = transitionTime;
			}
			else if (state == stateDayToNight)
			{
				state = stateNight;
				timeCount = nightLength;
			}
			else if (state == stateNight)
			{
				state = stateNightToDay;
				timeCount = transitionTime;
			}
			else if (state == stateNightToDay)
			{
				state = stateDay;
				timeCount = dayLength;
			}
		}

		if (state == stateDayToNight)
		{
			// The fade is linear over transitionTime: with day 1.2, night 0 and 2 s, the light
			// drops 0.6 per second, clamped between the two intensities.
			float diff = nightIntensity - dayIntensity;
			float mult = Time.deltaTime / transitionTime;
			myLight.intensity += diff * mult;
			myLight.intensity = Mathf.Clamp(myLight.intensity, nightIntensity, dayIntensity);
		}
		else if (state == stateNightToDay)
		{
			float diff = dayIntensity - nightIntensity;
			float mult = Time.deltaTime / transitionTime;
			myLight.intensity += diff * mult;
			myLight.intensity = Mathf.Clamp(myLight.intensity, nightIntensity, dayIntensity);
		}

		timeCount -= Time.deltaTime;
	}
}
