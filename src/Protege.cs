using UnityEngine;

/// <summary>
/// 保护章节中被保护的幸存者。
/// </summary>
public class Protege : MonoBehaviour {
	/// <summary>
	/// 单例。
	/// </summary>
	public static Protege Self;
	/// <summary>
	/// 当前HP。
	/// </summary>
	public int CurHP;
	/// <summary>
	/// 最大HP。
	/// </summary>
	public int MaxHP;

	/// <summary>
	/// 设置单例。
	/// </summary>
	void Awake () {
		Self = this;
	}
	/// <summary>
	/// 复活：HP补满。
	/// </summary>
	public void SetRevive () {
		CurHP = MaxHP;
	}
}
