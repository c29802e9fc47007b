// Stand-in for the iTween tweening script: a working MoveTo for the arguments the game passes ("x",
// "time", "easetype" easeOutExpo, "islocal"): the object's x eases to the target over that time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeOutExpo }

	float From, To, Duration, Elapsed;
	bool IsLocal;

	public static Hashtable Hash (params object[] Args)
	{
		var Table = new Hashtable ();
		for (int i = 0; i < Args.Length; i += 2) {
			Table [Args [i]] = Args [i + 1];
		}
		return Table;
	}

	/// <summary>A new move on an object replaces the one it had.</summary>
	public static void MoveTo (GameObject Target, Hashtable Args)
	{
		iTween Tween = Target.GetComponent<iTween> () ?? Target.AddComponent<iTween> ();
		Tween.IsLocal = Args ["islocal"] is true;
		Tween.From = Tween.Position.x;
		Tween.To = (float)Args ["x"];
		Tween.Duration = (float)Args ["time"];
		Tween.Elapsed = 0;
	}

	Vector3 Position {
		get { return IsLocal ? transform.localPosition : transform.position; }
		set {
			if (IsLocal) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	void Update ()
	{
		if (Elapsed >= Duration) {
			return;
		}
		Elapsed = Math.Min (Elapsed + Time.deltaTime, Duration);
		float Eased = Elapsed == Duration ? 1 : 1 - (float)Math.Pow (2, -10 * Elapsed / Duration);
		Position = Position with { x = From + (To - From) * Eased };
	}
}
