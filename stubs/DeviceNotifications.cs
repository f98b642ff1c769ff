// Stand-in for the device's local notifications: each scheduled one (id, seconds from now, text)
// is logged as the device would show it; nothing is kept, so a cancel has nothing to remove.
using UnityEngine;

public static class DeviceNotifications
{
	public static void Schedule(int id, int secondsFromNow, string text)
	{
		Debug.Log("notification " + id + " in " + secondsFromNow + " s: " + text);
	}

	public static void Cancel(int id) { }
}
