/*
 * Shows the briefing for the chapter currently selected in DataManager. On each activation it
 * fills in the difficulty icons, target image and win text, mission texts with their pass stars,
 * and a day or night scene picture. Start hides this panel and the chapter-select panel, then asks
 * AllChapterManager to begin the chapter.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;

public class CapterPanel : MonoBehaviour {
    public RectTransform DifficultyParentRTF;
    GameObject gds;
    GameObject[] DifficultyObjs;
    public Image ChapterTargetImage;
    public Sprite SurvivalSprite;
    public Sprite KillNuberSprite;
    public Sprite ProtectSprite;
    public Sprite KillBossSprite;
    public Text WinConditionText;
    public Text[] MissionTexts;
    public GameObject[] MissionStarObjs;
    public Texture[] SceneDayTextures;
    public Texture[] SceneNightTextures;
    public RawImage SceneRawImage;

    public Button StartGameBtn;
    public Button SkipCapterBtn;
    public Button ReturnBrn;

    private void Awake() {
        // Caches every child of the difficulty parent in order, so that OnEnable can toggle them
        // by index.
        DifficultyObjs = new GameObject[DifficultyParentRTF.childCount];
        for (int i = 0; i < DifficultyObjs.Length; i++) {
            DifficultyObjs[i] = DifficultyParentRTF.GetChild(i).gameObject;
        }
    }
    private void OnEnable() {
        for (int i = 0; i < DifficultyObjs.Length; i++) {
            // Icons 0 up to CurZombieLevel are shown. Example: level 2 shows the first three icons
            // and hides the rest.
            if (i <= DataManager.CurZombieLevel) {
                DifficultyObjs[i].SetActive(true);
            } else {
                DifficultyObjs[i].SetActive(false);
            }
        }
        switch (DataManager.CurChapterTargetType) {
            case ChapterTargetTypeEnum.Survival:
                ChapterTargetImage.sprite = SurvivalSprite;
                // Survival and kill-count targets both print DataManager.CurChapterScript.Nmber;
                // protect and boss targets use fixed text.
                WinConditionText.text = "生存" + DataManager.CurChapterScript.Nmber + "秒";
                break;
            case ChapterTargetTypeEnum.KillNuber:
                ChapterTargetImage.sprite = KillNuberSprite;
                WinConditionText.text = "消灭" + DataManager.CurChapterScript.Nmber + "个僵尸";
                break;
            case ChapterTargetTypeEnum.Protect:
                ChapterTargetImage.sprite = ProtectSprite;
                WinConditionText.text = "保护幸存者到达胜利点";
                break;
            case ChapterTargetTypeEnum.KillBoss:
                ChapterTargetImage.sprite = KillBossSprite;
                WinConditionText.text = "击杀Boss";
                break;
        }
        // Loops over the chapter's missions, so MissionTexts and MissionStarObjs need at least
        // that many entries.
        for (int i = 0; i < DataManager.CurChapterScript.Missions.Length; i++) {
            MissionTexts[i].text = AllChapterManager.Self.GetMissionString(i);
            if (AllChapterManager.Self.CheckIsMissionPass(i)) {
                MissionStarObjs[i].SetActive(true);
            } else {
                MissionStarObjs[i].SetActive(false);
            }
        }
        if (DataManager.CurIsNight) {
            // SceneI selects the same slot in the day and night texture arrays, so both arrays
            // must cover every scene index.
            SceneRawImage.texture = SceneNightTextures[DataManager.CurChapterScript.SceneI];
        } else {
            SceneRawImage.texture = SceneDayTextures[DataManager.CurChapterScript.SceneI];
        }
    }
    void Start() {
        StartGameBtn.onClick.AddListener(SetStartGame);
        ReturnBrn.onClick.AddListener(SetReturn);
    }
    void Update() {
    }
    void SetStartGame() {
        UIManager.Self.SelectCapterPanelScript.gameObject.SetActive(false);
        gameObject.SetActive(false);
        AllChapterManager.Self.SetStartChapter();
        UIManager.Self.TeachPanelScropt.SetStartNextTeach(TeachTypeEnum.SelectCapter);
    }
    void SetReturn() {
        gameObject.SetActive(false);
    }
}
