using UnityEngine;

/// <summary>
/// 对象的相应缓存。
/// </summary>
public class ObjectBufferPanel : MonoBehaviour {
	/// <summary>
	/// 单例。
	/// </summary>
	public static ObjectBufferPanel Self;
	/// <summary>
	/// 僵尸的Hpobj。
	/// </summary>
	public GameObject ZombieHpObj;
	/// <summary>
	/// 道具位置obj。
	/// </summary>
	public GameObject PropPositionObj;

	void Awake (){
		// The last instance to wake becomes Self.
		Self = this;
	}
}
