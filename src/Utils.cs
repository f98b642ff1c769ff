using System;
using System.Globalization;
using Newtonsoft.Json;

public static class Utils {
	public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1);

	public static DateTime getNow(){
		return DateTime.Now;
	}

	/// <summary>
	/// Seconds since UnixEpoch.
	/// </summary>
	public static double toTime(DateTime date){
		return date.Subtract(UnixEpoch).TotalSeconds;
	}

	/// <summary>
	/// Whole units with thousands separators: 1234567.8 gives "1,234,567".
	/// </summary>
	public static string formatNumber(double num){
		return Math.Floor(num).ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One decimal and a suffix from a thousand up: 1500 gives "1.5K", 2300000 gives "2.3M".
	/// </summary>
	public static string formatNumberShort(double num){
		string[] suffixes = {"", "K", "M", "B", "T"};
		int i = 0;
		while(Math.Abs(num) >= 1000 && i < suffixes.Length - 1){
			num /= 1000;
			i++;
		}
		return num.ToString(i == 0 ? "0.#" : "0.0", CultureInfo.InvariantCulture) + suffixes[i];
	}

	/// <summary>
	/// Hours, minutes and seconds: 3725 gives "01:02:05"; below zero shows "00:00:00".
	/// </summary>
	public static string formatTimeCounter(int seconds){
		seconds = Math.Max(0, seconds);
		return (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	public static string GetJsonFromClass(object obj){
		return JsonConvert.SerializeObject(obj);
	}
}
