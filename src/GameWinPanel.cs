/*
 * Runs the victory screen. On enable it fills in the mission texts and stars, adds the coin reward
 * and grants the experience, restarts the win tween and saves. Update then runs a small stage
 * machine on unscaled time, so it still runs while the game is paused. After 2 seconds it plays
 * the win music and the player's celebration. Once the celebration ends it reveals the other
 * objects, then animates each newly passed mission star 0.3 seconds apart. The return button stops
 * that sequence and loads the chapter-select scene before hiding this panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算界面。
/// </summary>
public class GameWinPanel : MonoBehaviour {
	/// <summary>
	/// 返回Btn。
	/// </summary>
	public Button ReturnBtn;
	/// <summary>
	/// 任务Txts。
	/// </summary>
	public Text[] MissionTexts;
	/// <summary>
	/// 任务星星Objs。
	/// </summary>
	public GameObject[] MissionStarObjs;
	/// <summary>
	/// 星星特效Objs。
	/// </summary>
	public GameObject[] StarEffectObj;
	/// <summary>
	/// 胜利AC。
	/// </summary>
	public AudioClip WinAC;
	/// <summary>
	/// 星星AC。
	/// </summary>
	public AudioClip StarAC;
	/// <summary>
	/// 金币txt。
	/// </summary>
	public Text CoinText;
	/// <summary>
	/// 经验txt。
	/// </summary>
	public Text ExpText;
	/// <summary>
	/// 胜利Obj。
	/// </summary>
	public GameObject WinObj;
	/// <summary>
	/// 其他物体父级Obj。
	/// </summary>
	public GameObject OtherParentObj;
	/// <summary>
	/// class:奖励结构体。
	/// </summary>
	[System.Serializable]
	public class RewardClass {
		/// <summary>
		/// 通关后额外金币数。
		/// </summary>
		public int CoinNum;
		/// <summary>
		/// 通关后额外经验数。
		/// </summary>
		public int ExpNum;
		/// <summary>
		/// 没个任务所获取的额外金币数。
		/// </summary>
		public int CoinUpWithStarNum;
		/// <summary>
		/// 没个任务所获取的额外经验数。
		/// </summary>
		public int ExpUpWithStarNum;
	}
	/// <summary>
	/// 主线章节奖励。
	/// </summary>
	public RewardClass[] MainChapterRewards;
	/// <summary>
	/// 支线章节奖励。
	/// </summary>
	public RewardClass[] BranchChapterRewards;
	/// <summary>
	/// 等待时间。
	/// </summary>
	float WaitTime;
	/// <summary>
	/// 新通过任务数。
	/// </summary>
	int NewPassMissionNum;
	/// <summary>
	/// 当前星星索引，实现星星动画判断。
	/// </summary>
	int StarUnScaleI;
	/// <summary>
	/// 星星阶段。
	/// </summary>
	int StarStage;

	void Awake () {
		ReturnBtn.onClick.AddListener (SetReturn);
	}

	/// <summary>
	/// Counters and the 2-second delay are reset on every enable, so the star sequence replays each
	/// time the panel is shown.
	/// </summary>
	void OnEnable () {
		NewPassMissionNum = 0;
		StarStage = 0;
		StarUnScaleI = 0;
		WaitTime = 2;

		OtherParentObj.SetActive (false);
		SetMissionUI ();
		WinObj.GetComponent<TweenPosition> ().ResetToBeginning ();
		WinObj.GetComponent<TweenPosition> ().enabled = true;
		WinObj.GetComponent<TweenScale> ().ResetToBeginning ();
		WinObj.GetComponent<TweenScale> ().enabled = true;
		// Saving comes after SetMissionUI so that the coins added there are included in the save.
		DataManager.Self.SetSaveData ();
	}
	void Start () {
	}
	void OnDisable () {
		// Disabling this panel, as LoadSelectCapterScene does after the scene load, always
		// unpauses the game.
		UIManager.Self.SetGamePause (false);
	}
	
	void Update () {
		WaitTime -= DataManager.UnscaledDeltaTime;
		if (WaitTime <= 0) {
			// Only star indices 0 to 2 are animated; reaching 3, whether by advancing or by
			// SetReturn, ends the sequence for good.
			if(StarUnScaleI >= 3)
				return;
			switch (StarStage) {
			case 0:
				// Looping is turned off so the win clip plays once; SetReturn turns it back on.
				DataManager.Self.BgAudioSource.loop = false;
				DataManager.Self.SetPlayBgAC (WinAC);
				Player.Self.SetCelebrate ();
				UIManager.Self.JoystickObj.SetActive (false);
				StarStage = 1;
				break;
			case 1:
				if(!Player.Self.IsCelebrate){
					OtherParentObj.SetActive (true);
					StarStage = 2;
				}
				break;
			case 2:
				// A star that was not newly passed is skipped without waiting, so the next index
				// is checked on the following frame.
				if (DataManager.Self.IsNewPassMissions [StarUnScaleI]) {
					MissionStarObjs [StarUnScaleI].GetComponent<TweenPosition> ().ResetToBeginning ();
					MissionStarObjs [StarUnScaleI].GetComponent<TweenPosition> ().enabled = true;
					MissionStarObjs [StarUnScaleI].GetComponent<TweenScale> ().ResetToBeginning ();
					MissionStarObjs [StarUnScaleI].GetComponent<TweenScale> ().enabled = true;
					MissionStarObjs [StarUnScaleI].SetActive (true);
					WaitTime = 0.3f;
					StarStage = 3;
				} else {
					StarUnScaleI++;
				}
				break;
			// The effect and sound go with the star shown 0.3 seconds earlier; only then does the
			// index advance.
			case 3:
				StarEffectObj [StarUnScaleI].SetActive (true);
				DataManager.Self.SetPlayEffectAC (StarAC);
				WaitTime = 0.3f;
				StarStage = 2;
				StarUnScaleI++;
				break;
			}
		}
	}
	/// <summary>
	/// 设置任务UI。
	/// </summary>
	void SetMissionUI () {
		for (int i = 0; i < DataManager.CurChapterScript.Missions.Length; i++) {
			MissionTexts [i].text = AllChapterManager.Self.GetMissionString (i);
			if (AllChapterManager.Self.CheckIsMissionPass (i)) {
				// Newly passed stars start hidden so Update can animate them in; stars passed on
				// earlier runs show at once.
				if (DataManager.Self.IsNewPassMissions [i]) {
					NewPassMissionNum++;
					MissionStarObjs [i].SetActive (false);
				} else {
					MissionStarObjs [i].SetActive (true);
				}
			} else {
				MissionStarObjs [i].SetActive(false);
			}
			MissionStarObjs [i].GetComponent<TweenPosition> ().enabled = false;
			MissionStarObjs [i].GetComponent<TweenScale> ().enabled = false;
		}

		// The reward is the base plus a bonus per newly passed mission, picked by CurZombieLevel.
		// For example, CoinNum 100 with CoinUpWithStarNum 50 and 2 new passes gives 200. For a
		// chapter type that is neither Main nor Branch, both amounts stay 0.
		int tempCoinNum = 0;
		int tempExpNum = 0;
		if (DataManager.CurChapterType == ChapterTypeEnum.Main) {
			tempCoinNum = MainChapterRewards [DataManager.CurZombieLevel].CoinNum + MainChapterRewards [DataManager.CurZombieLevel].
				CoinUpWithStarNum * NewPassMissionNum;
			tempExpNum = MainChapterRewards [DataManager.CurZombieLevel].ExpNum + MainChapterRewards [DataManager.CurZombieLevel].
				ExpUpWithStarNum * NewPassMissionNum;
		} else if (DataManager.CurChapterType == ChapterTypeEnum.Branch) {
			tempCoinNum = BranchChapterRewards [DataManager.CurZombieLevel].CoinNum + BranchChapterRewards [DataManager.CurZombieLevel].
				CoinUpWithStarNum * NewPassMissionNum;
			tempExpNum = BranchChapterRewards [DataManager.CurZombieLevel].ExpNum + BranchChapterRewards [DataManager.CurZombieLevel].
				ExpUpWithStarNum * NewPassMissionNum;
		}

		DataManager.Self.SaveCoin += tempCoinNum;
		CoinText.text = tempCoinNum.ToString ();
		Player.Self.UpEXP (tempExpNum);
		ExpText.text = tempExpNum.ToString ();
	}
	/// <summary>
	/// 设置返回。
	/// </summary>
	void SetReturn () {
		DataManager.Self.BgAudioSource.loop = true;
		ObjectBuffer.Self.SetInitialise ();
		UIManager.Self.LoadPanelScript.gameObject.SetActive(true);
		// Setting the index to 3 makes Update return early, stopping any star animation still in
		// progress.
		StarUnScaleI = 3;
		for (int i = 0; i < StarEffectObj.Length; i++) {
			StarEffectObj [i].SetActive (false);
		}
		StartCoroutine (LoadSelectCapterScene ());
	}
	/// <summary>
	/// 协程，加载选择章节场景。
	/// </summary>
	IEnumerator LoadSelectCapterScene () {
		// Waits for the load panel's coroutine to finish before swapping panels.
		yield return StartCoroutine (UIManager.Self.LoadPanelScript.LoadScene ("SelectCapter"));
		gameObject.SetActive (false);
		UIManager.Self.SelectCapterPanelScript.gameObject.SetActive (true);
	}
}
