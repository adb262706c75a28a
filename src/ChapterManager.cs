using UnityEngine;

/// <summary>
/// 一种类型的章节，和正在进行的关卡。
/// </summary>
public class ChapterManager : MonoBehaviour {
	/// <summary>
	/// 各章节。
	/// </summary>
	public Chapter[] ChapterScripts;
	/// <summary>
	/// 章节开始后的秒数。
	/// </summary>
	[System.NonSerialized]
	public float CurTime;
	/// <summary>
	/// 已出的僵尸波数。
	/// </summary>
	[System.NonSerialized]
	public int ZombieWaveI;
	/// <summary>
	/// 当前章节随机道具的总权重。
	/// </summary>
	[System.NonSerialized]
	public int AllPropWeight;

	/// <summary>
	/// 计时。
	/// </summary>
	void Update () {
		CurTime += DataManager.DeltaTime;
	}
	/// <summary>
	/// 玩家获得随机的另一把枪试用。
	/// </summary>
	public void PlayerGetRandomGun () {
		int gunI = Random.Range (0, Player.Self.PlayerFireScripts.Length - 1);
		if (gunI >= Player.Self.CurGunI) {
			gunI++;
		}
		Player.Self.ChangeGunInGame (gunI, true);
	}
}
