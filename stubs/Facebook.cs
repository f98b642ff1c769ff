// Stand-in for the Facebook SDK (sign-in service): the player, the friends and the inbox of app
// requests come from facebook.json in the game's state folder, written by the user; requests that
// are sent or deleted are kept there. No friends and no login when the file is absent.
//   {"me":{"id":"1","name":"Ann","picture":"http://..."},
//    "friends":[{"id":"2","name":"Bob","picture":"...","city":3,"points":1500}],
//    "requests":[{"id":"r1","from_id":"2","type":"ask_star"}], "sent":[]}
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook
{
	public class FBResult
	{
		public string text;
		public string error;
	}
}

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST, DELETE }
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>JSON text as dictionaries, lists, strings and numbers.</summary>
		public static object Deserialize(string json) { return Plain(JToken.Parse(json)); }

		static object Plain(JToken t)
		{
			if (t is JObject)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (JProperty p in ((JObject)t).Properties()) d[p.Name] = Plain(p.Value);
				return d;
			}
			if (t is JArray)
			{
				List<object> l = new List<object>();
				foreach (JToken e in (JArray)t) l.Add(Plain(e));
				return l;
			}
			return ((JValue)t).Value;
		}
	}
}

public static class FB
{
	public static bool IsInitialized;
	public static bool IsLoggedIn;

	static string FilePath { get { return Path.Combine(Host.StateDir, "facebook.json"); } }

	static JObject Data() { return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : null; }

	static Facebook.FBResult Result(JToken t, string error) { Facebook.FBResult r = new Facebook.FBResult(); r.text = t == null ? null : t.ToString(); r.error = error; return r; }

	public static void Init(Action onInit) { IsInitialized = true; onInit(); }

	public static void Login(string scope, Action<Facebook.FBResult> callback)
	{
		JObject d = Data();
		IsLoggedIn = d != null && d["me"] != null;
		callback(IsLoggedIn ? Result(d["me"], null) : Result(null, "login failed"));
	}

	/// <summary>"/me", "/me/friends", "/me/apprequests" (GET) and "/REQUESTID" (DELETE).</summary>
	public static void API(string query, Facebook.Unity.HttpMethod method, Action<Facebook.FBResult> callback)
	{
		JObject d = Data();
		if (!IsLoggedIn || d == null) { callback(Result(null, "not logged in")); return; }
		if (method == Facebook.Unity.HttpMethod.DELETE)
		{
			JArray reqs = (JArray)(d["requests"] ?? new JArray());
			foreach (JToken r in reqs) if ((string)r["id"] == query.TrimStart('/')) { r.Remove(); break; }
			File.WriteAllText(FilePath, d.ToString());
			callback(Result(new JValue(true), null));
			return;
		}
		string key = query == "/me" ? "me" : query == "/me/friends" ? "friends" : "requests";
		callback(Result(d[key] ?? new JArray(), null));
	}

	public static void AppRequest(string message, string[] to, string data, Action<Facebook.FBResult> callback)
	{
		JObject d = Data();
		if (!IsLoggedIn || d == null) { callback(Result(null, "not logged in")); return; }
		JArray sent = (JArray)(d["sent"] ?? (d["sent"] = new JArray()));
		JObject req = new JObject();
		req["message"] = message;
		req["to"] = to == null ? null : new JArray(to);
		req["type"] = data;
		sent.Add(req);
		File.WriteAllText(FilePath, d.ToString());
		Debug.Log("facebook request " + data + " to " + (to == null ? "friends" : string.Join(",", to)));
		callback(Result(req, null));
	}
}
