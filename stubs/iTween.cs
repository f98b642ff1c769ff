// Stand-in for the iTween tweening library: a small working replacement for ValueTo and RotateTo
// that moves a value over frames with the ease given and calls onupdate / oncomplete by name.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Adds an iTween component that eases a float or euler rotation, calling onupdate each frame and
/// oncomplete at the end; with no easetype it runs linear, unlike iTween, which defaults to
/// easeOutExpo.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad }

	Hashtable args;
	float elapsed, duration, from, to;
	Vector3 startRotation, endRotation;
	bool rotate;

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args);
		t.from = Convert.ToSingle(args["from"]);
		t.to = Convert.ToSingle(args["to"]);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween t = Begin(target, args);
		t.rotate = true;
		t.startRotation = target.transform.eulerAngles;
		t.endRotation = (Vector3)args["rotation"];
	}

	static iTween Begin(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		return t;
	}

	void Update()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, duration);
		float k = duration > 0f ? elapsed / duration : 1f;
		if (args.ContainsKey("easetype") && (EaseType)args["easetype"] == EaseType.easeInOutQuad)
			k = k < 0.5f ? 2f * k * k : 1f - 2f * (1f - k) * (1f - k);
		if (rotate) transform.eulerAngles = startRotation + (endRotation - startRotation) * k;
		else Send(gameObject, "onupdate", from + (to - from) * k);
		if (elapsed < duration) return;
		Destroy(this);
		Send(args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject, "oncomplete", null);
	}

	void Send(GameObject target, string key, object value)
	{
		if (!args.ContainsKey(key)) return;
		foreach (Component c in target.components.ToArray())
		{
			MethodInfo m = c.GetType().GetMethod((string)args[key]);
			if (m != null) m.Invoke(c, value == null ? null : new object[] { value });
		}
	}
}
