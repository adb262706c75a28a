/*
 * Turns a chosen chapter into the current round. SetSelectChapter copies the chapter's type, index
 * and data into DataManager's statics. GetMissionString, CheckIsMissionPass and SetStartChapter
 * then read those statics, so a chapter must be selected before any of them runs.
 */
using UnityEngine;

/// <summary>
/// 全部章节管理：选择章节和开始章节。
/// </summary>
public class AllChapterManager : MonoBehaviour {
	/// <summary>
	/// 单例。
	/// </summary>
	public static AllChapterManager Self;
	/// <summary>
	/// 各类型的章节管理，按ChapterTypeEnum排列。
	/// </summary>
	public ChapterManager[] ChapterManagerScripts;

	/// <summary>
	/// 设置单例。
	/// </summary>
	void Awake () {
		Self = this;
	}
	/// <summary>
	/// 选择章节，填写DataManager的当前章节。
	/// </summary>
	public void SetSelectChapter (ChapterTypeEnum chapterType, int chapterLevel) {
		DataManager.CurChapterType = chapterType;
		DataManager.CurChapterLevel = chapterLevel;
		// Indexed by the enum value, so the managers list must be ordered like ChapterTypeEnum; an
		// index past its end throws.
		DataManager.CurChapterManagerScript = ChapterManagerScripts [(int)chapterType];
		DataManager.CurChapterScript = DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel];
		DataManager.CurChapterTargetType = DataManager.CurChapterScript.TargetType;
		DataManager.CurZombieLevel = DataManager.CurChapterScript.ZombieLevel;
		DataManager.CurIsNight = DataManager.CurChapterScript.IsNight;
	}
	/// <summary>
	/// 当前章节第missionI个任务的文字。
	/// </summary>
	public string GetMissionString (int missionI) {
		Chapter.MissionClass mission = DataManager.CurChapterScript.Missions [missionI];
		switch (mission.MissionType) {
		case Chapter.MissionTypeEnum.KillZombie:
			return "消灭" + mission.Number + "个僵尸";
		case Chapter.MissionTypeEnum.ComboKill:
			return "达成" + mission.Number + "连击";
		default:
			// Every mission type other than the first two, KeepHP included, gets the HP text.
			return "剩余生命不少于" + mission.Number + "%";
		}
	}
	/// <summary>
	/// 当前章节第missionI个任务是否已通过（存档）。
	/// </summary>
	public bool CheckIsMissionPass (int missionI) {
		bool[] missionPasses = DataManager.CurChapterType == ChapterTypeEnum.Main ? DataManager.Self.SaveMainMissionPasses : DataManager.Self.SaveBranchMissionPasses;
		// Three flags per chapter in one flat array: level 2, mission 1 reads index 7.
		return missionPasses [DataManager.CurChapterLevel * 3 + missionI];
	}
	/// <summary>
	/// 开始当前章节：重置本局数据，复活玩家并拿装备的枪，显示关卡、游戏界面和摇杆。
	/// </summary>
	public void SetStartChapter () {
		DataManager.Self.IsGameOver = false;
		DataManager.CurKillNumber = 0;
		// Cleared in place, so the array keeps its three entries.
		System.Array.Clear (DataManager.Self.IsNewPassMissions, 0, DataManager.Self.IsNewPassMissions.Length);
		ChapterManager chapterManager = DataManager.CurChapterManagerScript;
		Chapter.PropWeightClass propWeight = DataManager.CurChapterScript.PropWeight;
		chapterManager.CurTime = 0f;
		chapterManager.ZombieWaveI = 0;
		// With Scene's weights of 10, 20, 20, 10, 20 and 20, this is 100.
		chapterManager.AllPropWeight = propWeight.Bomb + propWeight.Bullet + propWeight.Gear + propWeight.GunBox + propWeight.HP + propWeight.Shield;
		// Activating the manager lets its Update count CurTime again from the 0 set above.
		chapterManager.gameObject.SetActive (true);
		Player.Self.SetRevive ();
		Player.Self.ChangeGunInGame (DataManager.Self.SaveEquipGunI, false);
		// 重新打开游戏界面，让它按本章节重置。
		UIManager.Self.GamePanelObj.SetActive (false);
		UIManager.Self.GamePanelObj.SetActive (true);
		UIManager.Self.JoystickObj.SetActive (true);
	}
}
