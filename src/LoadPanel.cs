using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 加载界面。
/// </summary>
public class LoadPanel : MonoBehaviour {
	/// <summary>
	/// 数据管理。
	/// </summary>
	public DataManager DataManagerScript;
	/// <summary>
	/// 进度条的RTF。
	/// </summary>
	public RectTransform ProgressRTF;
	/// <summary>
	/// 提示Txt。
	/// </summary>
	public Text TipText;
	/// <summary>
	/// 提示字符串s。
	/// </summary>
	[TextArea(1, 2)]
	public string[] TipStrings;
	/// <summary>
	/// 最大的进度V2。
	/// </summary>
	Vector2 MaxProgressV2;

	/// <summary>
	/// The full bar size is captured once, and the bar width is scaled from it.
	/// </summary>
	void Awake () {
		MaxProgressV2 = ProgressRTF.sizeDelta;
	}

	void OnEnable () {
		DataManagerScript.SetStopBgAC ();
		Vector2 tempV2 = MaxProgressV2;
		tempV2.x = 0f;
		ProgressRTF.sizeDelta = tempV2;
		// TipStrings must not be empty. The int Random.Range excludes its upper bound, so any
		// result is a valid index.
		TipText.text = "小提示：" + TipStrings [Random.Range (0, TipStrings.Length)];
	}
	void Start () {
		StartCoroutine (LoadScene ("Initialization0"));
	}
	/// <summary>
	/// 加载场景。
	/// </summary>
	/// <returns>The scene.</returns>
	/// <param name="SceneName">Scene name.</param>
	public IEnumerator LoadScene (string SceneName) {
		float DisplayProgress = 0;
		float ToProgress = 0;
		// Waits a frame so the reset bar and the tip are drawn before loading starts.
		yield return new WaitForEndOfFrame ();
		AsyncOperation SceneAsyncOperation = Application.LoadLevelAsync (SceneName);
		while (!SceneAsyncOperation.isDone) {
			ToProgress = SceneAsyncOperation.progress;
			while (DisplayProgress < ToProgress) {
				// Display progress advances 0.01 per frame up to the load's progress, so filling from
				// 0 to 1 takes at least about 100 frames and never runs ahead of the load.
				DisplayProgress += 0.01f;
				SetProgress (DisplayProgress);
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForEndOfFrame ();
		}

		ToProgress = 1;
		while (DisplayProgress < ToProgress) {
			DisplayProgress += 0.01f;
			SetProgress (DisplayProgress);
			yield return new WaitForEndOfFrame ();
		}
		if (SceneName == "Initialization0") {
			// For the first scene, waits until AllChapterManager exists before opening chapter
			// selection.
			while (!AllChapterManager.Self) {
				yield return new WaitForEndOfFrame ();
			}
			UIManager.Self.SelectCapterPanelScript.gameObject.SetActive (true);
		}
		// Hides itself when done; callers that yield on this coroutine resume afterwards.
		gameObject.SetActive (false);
	}
    /// <summary>
    /// 设置进度。
    /// </summary>
    /// <param name="progress">进度。</param>
    void SetProgress(float progress)
    {
        Vector2 tempV2 = MaxProgressV2;
        // For example, progress 0.5 with a full width of 600 gives 300. The height stays
        // unchanged.
        tempV2.x = progress * MaxProgressV2.x;
        ProgressRTF.sizeDelta = tempV2;
    }
}
