/*
 * Game-over overlay that pauses play while it is shown. It offers a paid revive, the bag (only
 * once SaveMainCapterI is at least 1), or giving up, which tears down the level, loads the
 * SelectCapter scene and brings back the chapter-select UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;

public class DeadPanel : MonoBehaviour {
    public Button ReviveBtn;
    public Button BagBtn;
    public Button GiveUpBtn;

    private void OnEnable() {
        UIManager.Self.SetGamePause(true);
        if (DataManager.Self.SaveMainCapterI >= 1) {
            BagBtn.gameObject.SetActive(true);
        } else {
            BagBtn.gameObject.SetActive(false);
        }
    }
    void Start() {
        ReviveBtn.onClick.AddListener(SetRevive);
        BagBtn.onClick.AddListener(SetBag);
        GiveUpBtn.onClick.AddListener(SetGiveUp);
    }
    void SetGiveUp() {
        // Stops the level and resets the object buffer before the scene load begins.
        DataManager.CurChapterManagerScript.gameObject.SetActive(false);
        ObjectBuffer.Self.SetInitialise();
        UIManager.Self.LoadPanelScript.gameObject.SetActive(true);
        // The coroutine runs on this panel, so the panel is deactivated only after loading
        // finishes; deactivating it earlier would stop the load coroutine.
        StartCoroutine(LoadSelectCapterScene());
        UIManager.Self.GamePanelObj.SetActive(false);
        UIManager.Self.SelectCapterPanelScript.gameObject.SetActive(true);
    }
    IEnumerator LoadSelectCapterScene() {
        yield return StartCoroutine(UIManager.Self.LoadPanelScript.LoadScene("SelectCapter"));
        gameObject.SetActive(false);
    }
    void SetRevive() {
        Payment.Self.SetBuy(1, PayRevive, 0);
    }
    void PayRevive(PayParameterClass payFunctionParameterClass) {
        if (payFunctionParameterClass.IsPay) {
            // Once payment succeeds, the game-over flag is cleared before the player is revived;
            // in protect chapters the protected character is revived too.
            DataManager.Self.IsGameOver = false;
            Player.Self.SetRevive();
            if (DataManager.CurChapterTargetType == ChapterTargetTypeEnum.Protect) {
                Protege.Self.SetRevive();
            }
            gameObject.SetActive(false);
        }
    }
    private void OnDisable() {
        UIManager.Self.SetGamePause(false);
    }
    void SetBag() {
        UIManager.Self.BagPanelScript.gameObject.SetActive(true);
    }
}
