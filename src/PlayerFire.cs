using UnityEngine;

/// <summary>
/// 玩家的一把枪。
/// </summary>
public class PlayerFire : MonoBehaviour {
	/// <summary>
	/// 当前子弹数。
	/// </summary>
	public int CurBulletNumber;
	/// <summary>
	/// 弹匣子弹数。
	/// </summary>
	public int MaxBulletNumber;
}
