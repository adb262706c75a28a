using UnityEngine;

/// <summary>
/// 一个章节的数据。
/// </summary>
public class Chapter : MonoBehaviour {
	/// <summary>
	/// 任务类型枚举。
	/// </summary>
	public enum MissionTypeEnum {
		KillZombie,
		ComboKill,
		KeepHP
	}
	/// <summary>
	/// class:任务。
	/// </summary>
	[System.Serializable]
	public class MissionClass {
		/// <summary>
		/// 任务类型。
		/// </summary>
		public MissionTypeEnum MissionType;
		/// <summary>
		/// 任务数量。
		/// </summary>
		public int Number;
	}
	/// <summary>
	/// class:随机道具权重。
	/// </summary>
	[System.Serializable]
	public class PropWeightClass {
		/// <summary>
		/// 各道具的权重。
		/// </summary>
		public int Bomb, Bullet, Gear, GunBox, HP, Shield;
	}
	/// <summary>
	/// 胜利条件类型。
	/// </summary>
	public ChapterTargetTypeEnum TargetType;
	/// <summary>
	/// 僵尸等级（难度）。
	/// </summary>
	public int ZombieLevel;
	/// <summary>
	/// 是否夜晚。
	/// </summary>
	public bool IsNight;
	/// <summary>
	/// 要生存的秒数或要消灭的僵尸数。
	/// </summary>
	public int Nmber;
	/// <summary>
	/// 任务。
	/// </summary>
	public MissionClass[] Missions;
	/// <summary>
	/// 场景I。
	/// </summary>
	public int SceneI;
	/// <summary>
	/// 保护章节到达胜利点的秒数。
	/// </summary>
	public float WinPointTime;
	/// <summary>
	/// Boss出现前的波数。
	/// </summary>
	public int LoopPoint;
	/// <summary>
	/// 随机道具权重。
	/// </summary>
	public PropWeightClass PropWeight;
}
