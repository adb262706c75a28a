/*
 * Handles the chapter-select settings menu: about, more games, background and effect audio
 * toggles, and exit. The toggles flip DataManager's flags and volumes. Update copies those flags
 * into cached fields each frame and swaps the on/off icons only when a flag differs from its
 * cache. Because the caches start true, the icons are first rewritten only when a DataManager flag
 * is false.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择章节菜单界面。
/// </summary>
public class SelectCapterMenu : MonoBehaviour {
	/// <summary>
	/// 关于Btn。
	/// </summary>
	public Button AboutBtn;
	/// <summary>
	/// 更多游戏Btn。
	/// </summary>
	public Button MoreGamebtn;
	/// <summary>
	/// 背景音乐Btn。
	/// </summary>
	public Button BgAudioBtn;
	/// <summary>
	/// 特效音乐Btn。
	/// </summary>
	public Button EffectAudioBtn;
	/// <summary>
	/// 退出游戏Btn。
	/// </summary>
	public Button ExitBtn;
	/// <summary>
	/// 背景音乐to开启。
	/// </summary>
	public GameObject BgAudioToOnObj;
	/// <summary>
	/// 背景音乐to关闭。
	/// </summary>
	public GameObject BgAudioToOffObj;
	/// <summary>
	/// 特效音乐to开启。
	/// </summary>
	public GameObject EffectAudioToOnObj;
	/// <summary>
	/// 特效音乐to关闭。
	/// </summary>
	public GameObject EffectAudioToOffObj;
	/// <summary>
	/// 是否背景音乐。
	/// </summary>
	bool IsBgAudio = true;
	/// <summary>
	/// 是否特效音乐。
	/// </summary>
	bool IsEffectAudio = true;

	void Start () {
		// The more-games button follows Payment only on Android; on other platforms it keeps its
		// scene state.
		if (Application.platform == RuntimePlatform.Android) {
			if (Payment.Self.GetIsMoreGame ()) {
				MoreGamebtn.gameObject.SetActive (true);
			} else {
				MoreGamebtn.gameObject.SetActive (false);
			}
		}
		BgAudioBtn.onClick.AddListener (SetBgAudio);
		EffectAudioBtn.onClick.AddListener (SetEffectAudio);
		AboutBtn.onClick.AddListener (SetAbout);
		MoreGamebtn.onClick.AddListener (SetMoreGame);
		ExitBtn.onClick.AddListener (SetExitGame);
	}

	void Update () {
		if (IsBgAudio != DataManager.Self.IsBgAS) {
			IsBgAudio = DataManager.Self.IsBgAS;
			if (IsBgAudio) {
				// While audio is on, the object for switching it off is shown, and the reverse
				// when it is off.
				BgAudioToOnObj.SetActive (false);
				BgAudioToOffObj.SetActive (true);
			} else {
				BgAudioToOnObj.SetActive (true);
				BgAudioToOffObj.SetActive (false);
			}
		}

		if (IsEffectAudio != DataManager.Self.IsEffectAS) {
			IsEffectAudio = DataManager.Self.IsEffectAS;
			if (IsEffectAudio) {
				EffectAudioToOnObj.SetActive (false);
				EffectAudioToOffObj.SetActive (true);
			} else {
				EffectAudioToOnObj.SetActive (true);
				EffectAudioToOffObj.SetActive (false);
			}
		}
	}
	/// <summary>
	/// 设置背景音乐。
	/// </summary>
	void SetBgAudio() {
		// The volume is set to 0 or 1 to match the new flag; the icon update follows in the next
		// Update.
		if (DataManager.Self.IsBgAS) {
			DataManager.Self.IsBgAS = false;
			DataManager.Self.SetBgASVolume (0f);
		} else {
			DataManager.Self.IsBgAS = true;
			DataManager.Self.SetBgASVolume (1f);
		}
	}
	/// <summary>
	/// 设置特效音乐。
	/// </summary>
	void SetEffectAudio() {
		// Same toggle as the background audio, applied to the effect flag and volume.
		if (DataManager.Self.IsEffectAS) {
			DataManager.Self.IsEffectAS = false;
			DataManager.Self.SetEffectASVolume (0f);
		} else {
			DataManager.Self.IsEffectAS = true;
			DataManager.Self.SetEffectASVolume (1f);
		}
	}
	/// <summary>
	/// 设置关于。
	/// </summary>
	void SetAbout () {
		UIManager.Self.AboutPlaneObj.SetActive (true);
	}
	/// <summary>
	/// 设置更多游戏。
	/// </summary>
	void SetMoreGame () {
		Payment.Self.SetMoreGame ();
	}
	/// <summary>
	/// 设置退出游戏。
	/// </summary>
	void SetExitGame () {
		// Quitting goes through Payment rather than closing the application directly here.
		Payment.Self.ExitGame ();
	}
}
