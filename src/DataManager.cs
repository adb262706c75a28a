using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 数据管理：存档、金币、声音和当前章节。
/// </summary>
public class DataManager : MonoBehaviour {
	/// <summary>
	/// 单例。
	/// </summary>
	public static DataManager Self;
	/// <summary>
	/// 游戏是否暂停。
	/// </summary>
	public static bool IsGamePause;
	/// <summary>
	/// 当前章节类型。
	/// </summary>
	public static ChapterTypeEnum CurChapterType;
	/// <summary>
	/// 当前章节索引。
	/// </summary>
	public static int CurChapterLevel;
	/// <summary>
	/// 当前章节管理。
	/// </summary>
	public static ChapterManager CurChapterManagerScript;
	/// <summary>
	/// 当前章节。
	/// </summary>
	public static Chapter CurChapterScript;
	/// <summary>
	/// 当前章节胜利条件类型。
	/// </summary>
	public static ChapterTargetTypeEnum CurChapterTargetType;
	/// <summary>
	/// 当前僵尸等级（难度）。
	/// </summary>
	public static int CurZombieLevel;
	/// <summary>
	/// 当前是否夜晚。
	/// </summary>
	public static bool CurIsNight;
	/// <summary>
	/// 当前杀死僵尸数。
	/// </summary>
	public static int CurKillNumber;
	/// <summary>
	/// 存档：金币。
	/// </summary>
	public ObscuredInt SaveCoin;
	/// <summary>
	/// 存档：护盾数。
	/// </summary>
	public ObscuredInt SaveShieldNum;
	/// <summary>
	/// 存档：装备的枪I。
	/// </summary>
	public ObscuredInt SaveEquipGunI;
	/// <summary>
	/// 存档：装备的打人棒I。
	/// </summary>
	public ObscuredInt SaveEquipBeatArmI;
	/// <summary>
	/// 存档：玩家等级。
	/// </summary>
	public ObscuredInt SavePlayerLevel;
	/// <summary>
	/// 存档：玩家经验。
	/// </summary>
	public ObscuredInt SavePlayerExp;
	/// <summary>
	/// 存档：已开启的主线章节I。
	/// </summary>
	public ObscuredInt SaveMainCapterI;
	/// <summary>
	/// 存档：是否拥有各枪，8号是礼包的。
	/// </summary>
	public bool[] SaveIsGainGuns = new bool[9];
	/// <summary>
	/// 存档：各枪等级。
	/// </summary>
	public int[] SaveGunLevels = new int[9];
	/// <summary>
	/// 存档：是否拥有各打人棒。
	/// </summary>
	public bool[] SaveIsGainBeatArms;
	/// <summary>
	/// 存档：各打人棒等级。
	/// </summary>
	public int[] SaveBeatArmLevels;
	/// <summary>
	/// 存档：主线章节的任务是否通过，每章3个。
	/// </summary>
	public bool[] SaveMainMissionPasses;
	/// <summary>
	/// 存档：支线章节的任务是否通过，每章3个。
	/// </summary>
	public bool[] SaveBranchMissionPasses;
	/// <summary>
	/// 存档：是否看过背包教学。
	/// </summary>
	public bool SaveIsTeachBag;
	/// <summary>
	/// 存档：是否看过背包滑动教学。
	/// </summary>
	public bool SaveIsTeachBag1;
	/// <summary>
	/// 存档：是否看过选择章节教学。
	/// </summary>
	public bool SaveIsTeachSelectCapter;
	/// <summary>
	/// 存档：是否看过狂暴教学。
	/// </summary>
	public bool SaveIsTeachViolent;
	/// <summary>
	/// 是否游戏结束。
	/// </summary>
	[System.NonSerialized]
	public bool IsGameOver;
	/// <summary>
	/// 本章节是否已有游戏教学（教学关为false）。
	/// </summary>
	[System.NonSerialized]
	public bool IsTeachGame;
	/// <summary>
	/// 本次新通过的任务。
	/// </summary>
	[System.NonSerialized]
	public bool[] IsNewPassMissions = new bool[3];
	/// <summary>
	/// 是否开启背景音乐。
	/// </summary>
	[System.NonSerialized]
	public bool IsBgAS = true;
	/// <summary>
	/// 是否开启特效音乐。
	/// </summary>
	[System.NonSerialized]
	public bool IsEffectAS = true;
	/// <summary>
	/// 背景音乐AS。
	/// </summary>
	public AudioSource BgAudioSource;
	/// <summary>
	/// 特效音乐AS。
	/// </summary>
	public AudioSource EffectAudioSource;
	/// <summary>
	/// 解锁各打人棒的主线章节。
	/// </summary>
	public int[] BeatArmGainWithSaveMainCapter;

	/// <summary>
	/// 本帧的游戏时间。
	/// </summary>
	public static float DeltaTime {
		get { return Time.deltaTime; }
	}
	/// <summary>
	/// 本帧的真实时间。
	/// </summary>
	public static float UnscaledDeltaTime {
		get { return Time.unscaledDeltaTime; }
	}

	/// <summary>
	/// 读取存档；新游戏拥有并装备1级的0号枪和0号打人棒。
	/// </summary>
	void Awake () {
		Self = this;
		SaveIsGainBeatArms = new bool[BeatArmGainWithSaveMainCapter.Length];
		SaveBeatArmLevels = new int[BeatArmGainWithSaveMainCapter.Length];
		SaveIsGainGuns [0] = true;
		SaveGunLevels [0] = 1;
		SaveIsGainBeatArms [0] = true;
		SaveBeatArmLevels [0] = 1;

		SaveCoin = PlayerPrefs.GetInt ("SaveCoin");
		SaveShieldNum = PlayerPrefs.GetInt ("SaveShieldNum");
		SaveEquipGunI = PlayerPrefs.GetInt ("SaveEquipGunI");
		SaveEquipBeatArmI = PlayerPrefs.GetInt ("SaveEquipBeatArmI");
		SavePlayerLevel = PlayerPrefs.GetInt ("SavePlayerLevel", 1);
		SavePlayerExp = PlayerPrefs.GetInt ("SavePlayerExp");
		SaveMainCapterI = PlayerPrefs.GetInt ("SaveMainCapterI");
		LoadArray ("SaveIsGainGuns", SaveIsGainGuns);
		LoadArray ("SaveGunLevels", SaveGunLevels);
		LoadArray ("SaveIsGainBeatArms", SaveIsGainBeatArms);
		LoadArray ("SaveBeatArmLevels", SaveBeatArmLevels);
		LoadArray ("SaveMainMissionPasses", SaveMainMissionPasses);
		LoadArray ("SaveBranchMissionPasses", SaveBranchMissionPasses);
		SaveIsTeachBag = PlayerPrefs.GetInt ("SaveIsTeachBag") == 1;
		SaveIsTeachBag1 = PlayerPrefs.GetInt ("SaveIsTeachBag1") == 1;
		SaveIsTeachSelectCapter = PlayerPrefs.GetInt ("SaveIsTeachSelectCapter") == 1;
		SaveIsTeachViolent = PlayerPrefs.GetInt ("SaveIsTeachViolent") == 1;
	}
	/// <summary>
	/// 读取存档数组，没有存档时保持原值。
	/// </summary>
	void LoadArray<T> (string key, T[] values) {
		if (PlayerPrefs.HasKey (key)) {
			string[] temps = PlayerPrefs.GetString (key).Split (',');
			for (int i = 0; i < values.Length && i < temps.Length; i++) {
				values [i] = (T)System.Convert.ChangeType (temps [i], typeof (T));
			}
		}
	}
	/// <summary>
	/// 保存全部存档。
	/// </summary>
	public void SetSaveData () {
		PlayerPrefs.SetInt ("SaveCoin", SaveCoin);
		PlayerPrefs.SetInt ("SaveShieldNum", SaveShieldNum);
		PlayerPrefs.SetInt ("SaveEquipGunI", SaveEquipGunI);
		PlayerPrefs.SetInt ("SaveEquipBeatArmI", SaveEquipBeatArmI);
		PlayerPrefs.SetInt ("SavePlayerLevel", SavePlayerLevel);
		PlayerPrefs.SetInt ("SavePlayerExp", SavePlayerExp);
		PlayerPrefs.SetInt ("SaveMainCapterI", SaveMainCapterI);
		PlayerPrefs.SetString ("SaveIsGainGuns", string.Join (",", SaveIsGainGuns));
		PlayerPrefs.SetString ("SaveGunLevels", string.Join (",", SaveGunLevels));
		PlayerPrefs.SetString ("SaveIsGainBeatArms", string.Join (",", SaveIsGainBeatArms));
		PlayerPrefs.SetString ("SaveBeatArmLevels", string.Join (",", SaveBeatArmLevels));
		PlayerPrefs.SetString ("SaveMainMissionPasses", string.Join (",", SaveMainMissionPasses));
		PlayerPrefs.SetString ("SaveBranchMissionPasses", string.Join (",", SaveBranchMissionPasses));
		PlayerPrefs.SetInt ("SaveIsTeachBag", SaveIsTeachBag ? 1 : 0);
		PlayerPrefs.SetInt ("SaveIsTeachBag1", SaveIsTeachBag1 ? 1 : 0);
		PlayerPrefs.SetInt ("SaveIsTeachSelectCapter", SaveIsTeachSelectCapter ? 1 : 0);
		PlayerPrefs.SetInt ("SaveIsTeachViolent", SaveIsTeachViolent ? 1 : 0);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// 金币足够时花掉并返回true，否则不花返回false。
	/// </summary>
	public bool SetUseCoin (int coinNum) {
		if (SaveCoin >= coinNum) {
			SaveCoin -= coinNum;
			return true;
		}
		return false;
	}
	/// <summary>
	/// 还缺少的金币数。
	/// </summary>
	public int GetLackCoinNum (int coinNum) {
		return coinNum - SaveCoin;
	}
	/// <summary>
	/// 设置背景音乐音量。
	/// </summary>
	public void SetBgASVolume (float volume) {
		BgAudioSource.volume = volume;
	}
	/// <summary>
	/// 设置特效音乐音量。
	/// </summary>
	public void SetEffectASVolume (float volume) {
		EffectAudioSource.volume = volume;
	}
	/// <summary>
	/// 停止背景音乐。
	/// </summary>
	public void SetStopBgAC () {
		BgAudioSource.Stop ();
	}
	/// <summary>
	/// 播放背景音乐。
	/// </summary>
	public void SetPlayBgAC (AudioClip clip) {
		BgAudioSource.clip = clip;
		BgAudioSource.Play ();
	}
	/// <summary>
	/// 播放一次特效音乐。
	/// </summary>
	public void SetPlayEffectAC (AudioClip clip) {
		EffectAudioSource.PlayOneShot (clip);
	}
}
