using UnityEngine;

/// <summary>
/// A thief's path: it walks from start to end, then turns to look at its target.
/// </summary>
public class ThiefDefinition {
	public Vector3 start;
	public Vector3 end;
	public Vector3 look;

	public ThiefDefinition(Vector3 _start, Vector3 _end, Vector3 _look){
		start = _start;
		end = _end;
		look = _look;
	}
}
