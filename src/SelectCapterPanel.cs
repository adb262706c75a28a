/*
 * Shows the chapter-select screen and routes its buttons. Each time it is shown, it refreshes the
 * coin text from the save, hides the gift button once gun 8 is owned, and starts the
 * chapter-select tutorial. Start wires the buttons once. Each chapter button passes its type and
 * index, and only unlocked indices record the choice and open the chapter panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择章节界面。
/// </summary>
public class SelectCapterPanel : MonoBehaviour {
	/// <summary>
	/// 豪礼大放送Btn。
	/// </summary>
	public Button GiftBtn;
	/// <summary>
	/// 背包Btn。
	/// </summary>
	public Button BagBtn;
	/// <summary>
	/// 金币Txt。
	/// </summary>
	public Text CoinText;
	/// <summary>
	/// 各主线章节Btn。
	/// </summary>
	public Button[] MainChapterBtns;
	/// <summary>
	/// 各支线章节Btn。
	/// </summary>
	public Button[] BranchChapterBtns;

	/// <summary>
	/// 每次打开：显示金币，拥有8号枪后隐藏礼包，开始选择章节教学。
	/// </summary>
	void OnEnable () {
		SetCheckShowCoinAdd ();
		GiftBtn.gameObject.SetActive (!DataManager.Self.SaveIsGainGuns [8]);
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.SelectCapter);
	}
	/// <summary>
	/// 添加按钮事件。
	/// </summary>
	void Start () {
		GiftBtn.onClick.AddListener (SetShowGiftPanel);
		BagBtn.onClick.AddListener (SetBagPanel);
		for (int i = 0; i < MainChapterBtns.Length; i++) {
			// Copy the loop index so each listener keeps its own value; capturing i directly would
			// give every button the final count.
			int DelegateI = i;
			MainChapterBtns [i].onClick.AddListener (() => SetSelectChapter (ChapterTypeEnum.Main, DelegateI));
		}
		for (int i = 0; i < BranchChapterBtns.Length; i++) {
			int DelegateI = i;
			BranchChapterBtns [i].onClick.AddListener (() => SetSelectChapter (ChapterTypeEnum.Branch, DelegateI));
		}
	}
	/// <summary>
	/// 选择已开启（不超过SaveMainCapterI）的章节并打开章节介绍；未开启的不响应。
	/// </summary>
	void SetSelectChapter (ChapterTypeEnum chapterType, int chapterI) {
		// With SaveMainCapterI 2, indices 0 to 2 respond and 3 does nothing; branch buttons are
		// checked against the same bound.
		if (chapterI <= DataManager.Self.SaveMainCapterI) {
			AllChapterManager.Self.SetSelectChapter (chapterType, chapterI);
			UIManager.Self.CapterPanelScript.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// 显示存档的金币。
	/// </summary>
	public void SetCheckShowCoinAdd () {
		CoinText.text = DataManager.Self.SaveCoin.ToString ();
	}
	/// <summary>
	/// 打开豪礼大放送。
	/// </summary>
	void SetShowGiftPanel () {
		UIManager.Self.GiftPlaneObj.SetActive (true);
	}
	/// <summary>
	/// 打开背包。
	/// </summary>
	void SetBagPanel () {
		UIManager.Self.BagPanelScript.gameObject.SetActive (true);
	}
}
