using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理：各界面的引用、暂停和数字图片。
/// </summary>
public class UIManager : MonoBehaviour {
	/// <summary>
	/// class:一种数字图片。
	/// </summary>
	[System.Serializable]
	public class NumSpriteClass {
		/// <summary>
		/// 0到9的图片。
		/// </summary>
		public Sprite[] Sprites = new Sprite[10];
	}
	/// <summary>
	/// 单例。
	/// </summary>
	public static UIManager Self;
	/// <summary>
	/// 关于界面Obj。
	/// </summary>
	public GameObject AboutPlaneObj;
	/// <summary>
	/// 游戏菜单界面Obj。
	/// </summary>
	public GameObject GameMenuPanelObj;
	/// <summary>
	/// 游戏界面Obj。
	/// </summary>
	public GameObject GamePanelObj;
	/// <summary>
	/// 豪礼大放送界面Obj。
	/// </summary>
	public GameObject GiftPlaneObj;
	/// <summary>
	/// 摇杆Obj。
	/// </summary>
	public GameObject JoystickObj;
	/// <summary>
	/// 背包界面。
	/// </summary>
	public BagPanel BagPanelScript;
	/// <summary>
	/// 加载界面。
	/// </summary>
	public LoadPanel LoadPanelScript;
	/// <summary>
	/// 选择章节界面。
	/// </summary>
	public SelectCapterPanel SelectCapterPanelScript;
	/// <summary>
	/// 章节介绍界面。
	/// </summary>
	public CapterPanel CapterPanelScript;
	/// <summary>
	/// 武器升级界面。
	/// </summary>
	public WeaponUpPanel WeaponUpPanelScript;
	/// <summary>
	/// 教学界面。
	/// </summary>
	public TeachPanel TeachPanelScropt;
	/// <summary>
	/// UI相机。
	/// </summary>
	public Camera UICamera;
	/// <summary>
	/// 各数字图片类型的图片，按NumSpriteTypeEnum排列。
	/// </summary>
	public NumSpriteClass[] NumSprites;

	/// <summary>
	/// 设置单例。
	/// </summary>
	void Awake () {
		Self = this;
	}
	/// <summary>
	/// 设置游戏暂停：暂停时时间停止。
	/// </summary>
	public void SetGamePause (bool isPause) {
		DataManager.IsGamePause = isPause;
		Time.timeScale = isPause ? 0f : 1f;
	}
	/// <summary>
	/// 用数字图片显示数字，numImages[0]在最左。靠左时从第一格开始，否则到最后一格结束；
	/// 剩下的格子isFillZero时显示0，否则隐藏。
	/// </summary>
	public void SetImageNumber (int number, Image[] numImages, NumSpriteTypeEnum numSpriteType, bool isFillZero, bool isAlignLeft) {
		string numString = number.ToString ();
		Sprite[] sprites = NumSprites [(int)numSpriteType].Sprites;
		for (int i = 0; i < numImages.Length; i++) {
			int numI = isAlignLeft ? i : i - (numImages.Length - numString.Length);
			if (numI >= 0 && numI < numString.Length) {
				numImages [i].sprite = sprites [numString [numI] - '0'];
				numImages [i].gameObject.SetActive (true);
			} else if (isFillZero) {
				numImages [i].sprite = sprites [0];
				numImages [i].gameObject.SetActive (true);
			} else {
				numImages [i].gameObject.SetActive (false);
			}
		}
	}
}
