// Stand-in for the cloud save server: one saved text per player id, kept as files in the folder
// cloud/ under the game's state folder.
using System.IO;
using UnityEngine;

public static class CloudStore
{
	static string PathOf(string playerId) { return Path.Combine(Host.StateDir, "cloud", playerId + ".json"); }

	public static string Get(string playerId)
	{
		string p = PathOf(playerId);
		return File.Exists(p) ? File.ReadAllText(p) : null;
	}

	public static void Put(string playerId, string json)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(PathOf(playerId)));
		File.WriteAllText(PathOf(playerId), json);
		Debug.Log("cloud saved " + playerId);
	}
}
