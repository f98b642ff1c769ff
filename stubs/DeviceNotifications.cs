// Stand-in for the device's local notifications: keeps the scheduled ones in a list and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class DeviceNotifications
{
	public static Dictionary<int, int> scheduled = new Dictionary<int, int>();

	public static void Schedule(int id, int secondsFromNow, string text)
	{
		scheduled[id] = secondsFromNow;
		Debug.Log("notification " + id + " in " + secondsFromNow + "s: " + text);
	}

	public static void Cancel(int id) { scheduled.Remove(id); }
}
