// Stand-in for the UI tween library's TweenScale and TweenPosition: while enabled, a tween moves
// its value from "from" to "to" over "duration" real seconds, then disables itself. Not the
// library's code.
using UnityEngine;

/// <summary>
/// Base of the tweens.
/// </summary>
public abstract class Tweener : MonoBehaviour {
	/// <summary>
	/// Start value.
	/// </summary>
	public Vector3 from;
	/// <summary>
	/// End value.
	/// </summary>
	public Vector3 to = new Vector3 (1f, 1f, 1f);
	/// <summary>
	/// Real seconds from start to end.
	/// </summary>
	public float duration = 0.3f;
	/// <summary>
	/// Share of the way done.
	/// </summary>
	float Factor;

	/// <summary>
	/// Back to the start value.
	/// </summary>
	public void ResetToBeginning () {
		Factor = 0f;
		SetValue (from);
	}
	/// <summary>
	/// Runs towards the end value.
	/// </summary>
	public void PlayForward () {
		enabled = true;
	}
	/// <summary>
	/// Moves on by the frame's real time; stops at the end.
	/// </summary>
	void Update () {
		Factor = System.Math.Min (Factor + Time.unscaledDeltaTime / duration, 1f);
		SetValue (from + (to - from) * Factor);
		if (Factor >= 1f) {
			enabled = false;
		}
	}
	/// <summary>
	/// Applies a value.
	/// </summary>
	protected abstract void SetValue (Vector3 value);
}

/// <summary>
/// Tweens localScale.
/// </summary>
public class TweenScale : Tweener {
	/// <summary>
	/// Sets localScale.
	/// </summary>
	protected override void SetValue (Vector3 value) {
		transform.localScale = value;
	}
}

/// <summary>
/// Tweens localPosition.
/// </summary>
public class TweenPosition : Tweener {
	/// <summary>
	/// Sets localPosition.
	/// </summary>
	protected override void SetValue (Vector3 value) {
		transform.localPosition = value;
	}
}
