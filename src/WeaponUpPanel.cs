using UnityEngine;

/// <summary>
/// 武器升级界面。
/// </summary>
public class WeaponUpPanel : MonoBehaviour {
	/// <summary>
	/// 显示的武器I。
	/// </summary>
	public int ShowI;
}
