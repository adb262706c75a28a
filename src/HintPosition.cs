using UnityEngine;

/// <summary>
/// 提示位置。
/// </summary>
public class HintPosition : MonoBehaviour {
	/// <summary>
	/// 提示方向。
	/// </summary>
	public RectTransform HintRotation;
	/// <summary>
	/// 自身RTF。
	/// </summary>
	RectTransform ThisRTF;
	/// <summary>
	/// 是否唤醒。
	/// </summary>
	bool IsAwake;

	void Awake () {
		ThisRTF = GetComponent<RectTransform> ();
	}
	/// <summary>
	/// 设置提示位置。
	/// </summary>
	/// <param name="targetV3">Target v3.</param>
	public void SetHintPosition (Vector3 targetV3) {
		// Awake may not have run if the object started inactive, so the RectTransform is fetched
		// on the first call.
		if (!IsAwake) {
			Awake ();
			IsAwake = true;
		}

		Vector3 tempV3 = Camera.main.WorldToScreenPoint(targetV3);
		
		// A point behind the camera projects mirrored about the screen's centre; mirroring it back
		// puts the arrow on the target's side.
		if (tempV3.z < 0) {
			tempV3.x = Screen.width - tempV3.x;
			tempV3.y = Screen.height - tempV3.y;
		}

		// Only off-screen targets get an arrow; on-screen ones hide it.
		if (tempV3.x < 0 || tempV3.x > Screen.width || tempV3.y < 0 || tempV3.y > Screen.height) {
			tempV3 = UIManager.Self.UICamera.ScreenToWorldPoint (tempV3);
			tempV3.z = 0;
			tempV3 = ThisRTF.parent.InverseTransformPoint (tempV3);
			
			// Clamped to a ±200 by ±130 box in parent space, so (350, 40) becomes (200, 40).
			Vector3 outsideV3 = tempV3;
			if (outsideV3.x > 200)
				outsideV3.x = 200;
			else if (outsideV3.x < -200)
				outsideV3.x = -200;

			if (outsideV3.y > 130)
				outsideV3.y = 130;
			else if (outsideV3.y < -130)
				outsideV3.y = -130;

			ThisRTF.localPosition = outsideV3;
			// Vector3.Angle is unsigned, so the sign is chosen from the side the target lies on.
			if (tempV3.x > 0) {
				HintRotation.rotation = Quaternion.Euler (0, 0, -Vector3.Angle (tempV3 - outsideV3, ThisRTF.up));
			} else {
				HintRotation.rotation = Quaternion.Euler (0, 0, Vector3.Angle (tempV3 - outsideV3, ThisRTF.up));
			}

			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}
}
