// Stand-in for the device's local notifications: keeps the scheduled ones (id, seconds from the
// time they were scheduled); nothing is shown.
using System.Collections.Generic;

public static class DeviceNotifications
{
	public static Dictionary<int, int> scheduled = new Dictionary<int, int>();

	public static void Schedule(int id, int secondsFromNow, string text)
	{
		scheduled[id] = secondsFromNow;
	}

	public static void Cancel(int id) { scheduled.Remove(id); }
}
