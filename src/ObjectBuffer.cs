using UnityEngine;

/// <summary>
/// 关卡的对象池。
/// </summary>
public class ObjectBuffer : MonoBehaviour {
	/// <summary>
	/// 单例。
	/// </summary>
	public static ObjectBuffer Self;

	/// <summary>
	/// 设置单例。
	/// </summary>
	void Awake () {
		Self = this;
	}
	/// <summary>
	/// 初始化：隐藏池中所有对象（子物体）。
	/// </summary>
	public void SetInitialise () {
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}
}
