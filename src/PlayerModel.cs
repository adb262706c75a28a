/*
 * Drives a preview character model. It spins at 50 degrees per second in unscaled time and shows
 * the gun or the beat-arm mesh to match the bag panel's current tab. Two timers queue idle
 * actions. A hand action fires first after 6 seconds and then every 5 seconds: a beat on the
 * BeatArm tab, a reload otherwise. A foot toggle for IsMove fires first after 9 seconds and then
 * every 10 seconds. Update turns the queued flags into Animator bools and returns to Idle when the
 * clip playing on animator layer 1 passes normalizedTime 1 or the situation changes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 玩家模型。
/// </summary>
public class PlayerModel : MonoBehaviour {
	/// <summary>
	/// class:枪械模型。
	/// </summary>
	[System.Serializable]
	public class GunModelClass{
		/// <summary>
		/// 枪械模型Objs。
		/// </summary>
		public GameObject[] Objs;
	}
	/// <summary>
	/// 动画类型枚举。
	/// </summary>
	public enum StateTypeEnum {
		Idle,
		Reload,
		Beat,
		Celebrate
	}
	/// <summary>
	/// 动画控制。
	/// </summary>
	public Animator ThisAnimator;
	/// <summary>
	/// 自身TF。
	/// </summary>
	Transform ThisTF;
	/// <summary>
	/// 枪械模型。
	/// </summary>
	public GunModelClass[] GunModels;
	/// <summary>
	/// 打人棒模型。
	/// </summary>
	public GameObject[] BeatArmObjs;
	/// <summary>
	/// 当前播放状态信息。
	/// </summary>
	AnimatorStateInfo CurAnimatorStateInfo;
	/// <summary>
	/// 是否移动。
	/// </summary>
	bool IsMove;
	/// <summary>
	/// 状态类型。
	/// </summary>
	StateTypeEnum StateType;
	/// <summary>
	/// 是否换弹。
	/// </summary>
	bool IsReload;
	/// <summary>
	/// 是否攻击。
	/// </summary>
	bool IsBeat;
	/// <summary>
	/// 是否欢呼。
	/// </summary>
	bool IsCelebrate;
	/// <summary>
	/// 当前播放枪类型。
	/// </summary>
	int CurShowGunType;
	/// <summary>
	/// 当前播放枪I。
	/// </summary>
	public int CurShowGunI;
	/// <summary>
	/// 当前播放打人棒I。
	/// </summary>
	public int CurShowBeatArmI;
	/// <summary>
	/// 当前换弹枪I。
	/// </summary>
	int CurReloadGunI;
	/// <summary>
	/// 临时改变手部动画时间。
	/// </summary>
	float TempChangeHandAnimatorTime;
	/// <summary>
	/// 临时改变脚部动画时间。
	/// </summary>
	float TempChangeFootAnimatorTime;

	void Awake () {
		ThisTF = transform;
	}
	
	void Start () {
	}

	void OnEnable () {
		TempChangeHandAnimatorTime = 6f;
		TempChangeFootAnimatorTime = 9f;
	}

	void Update () {
		ThisTF.Rotate (Vector3.up * 50f * DataManager.UnscaledDeltaTime);
		// Every finished-clip check below reads layer 1, so the Reload, Beat and Celebrate states
		// must sit on that layer.
		CurAnimatorStateInfo = ThisAnimator.GetCurrentAnimatorStateInfo (1);
		UpdateCheckChangeAnimator ();
		switch (StateType) {
		case StateTypeEnum.Idle:
			// From Idle, celebrating wins over beating, which wins over reloading, when several
			// flags are set.
			if (IsCelebrate) {
				ThisAnimator.SetBool ("IsCelebrate", true);
				StateType = StateTypeEnum.Celebrate;
			}else if (IsBeat) {
				ThisAnimator.SetBool ("IsBeat", true);
				StateType = StateTypeEnum.Beat;
			} else if (IsReload) {
				ThisAnimator.SetBool ("IsReload", true);
				// The equipped gun is recorded so the reload can be cancelled if another gun is
				// equipped mid-animation.
				CurReloadGunI = DataManager.Self.SaveEquipGunI;
				StateType = StateTypeEnum.Reload;
			}
			break;
		case StateTypeEnum.Reload:
			if (CurReloadGunI != DataManager.Self.SaveEquipGunI ||
				BagPanel.Self.CurBagPanelTitleEnum == BagPanelTitleEnum.BeatArm || IsCelebrate) {
				ThisAnimator.SetBool ("IsReload", false);
				IsReload = false;
				StateType = StateTypeEnum.Idle;
			}else if (CurAnimatorStateInfo.normalizedTime > 1 && CurAnimatorStateInfo.IsName ("Reload" + CurShowGunType)) {
				ThisAnimator.SetBool ("IsReload", false);
				IsReload = false;
				StateType = StateTypeEnum.Idle;
			}
			break;
		case StateTypeEnum.Beat:
			// Both exits set the same values, so it makes no difference if both conditions hold in
			// one frame.
			if (BagPanel.Self.CurBagPanelTitleEnum != BagPanelTitleEnum.BeatArm) {
				IsBeat = false;
				ThisAnimator.SetBool ("IsBeat", false);
				StateType = StateTypeEnum.Idle;
			}
			if (CurAnimatorStateInfo.normalizedTime > 1 && CurAnimatorStateInfo.IsName ("Beat")) {
				IsBeat = false;
				ThisAnimator.SetBool ("IsBeat", false);
				StateType = StateTypeEnum.Idle;
			}
			break;
		case StateTypeEnum.Celebrate:
			if (CurAnimatorStateInfo.normalizedTime > 1 && CurAnimatorStateInfo.IsName ("Celebrate")) {
				ThisAnimator.SetBool ("IsCelebrate", false);
				IsCelebrate = false;
				StateType = StateTypeEnum.Idle;
			}
			break;
		}
	}
	/// <summary>
	/// 改变手持武器模型。
	/// </summary>
	/// <param name="theI">The i.</param>
	public void ChangeWeaponModel (int theI) {
		switch (BagPanel.Self.CurBagPanelTitleEnum) {
		case BagPanelTitleEnum.Gun:
			// The current gun's parts are hidden first, so switching guns never leaves two models
			// visible.
			for (int i = 0; i < GunModels [CurShowGunI].Objs.Length; i++) {
				GunModels [CurShowGunI].Objs [i].SetActive (false);
			}
			// A negative index keeps the current selection and just shows it again; tab values
			// other than Gun and BeatArm change nothing.
			if (theI >= 0) {
				CurShowGunI = theI;
				CheckCurShowGunType ();
			}

			BeatArmObjs [CurShowBeatArmI].SetActive (false);
			for (int i = 0; i < GunModels [CurShowGunI].Objs.Length; i++) {
				GunModels [CurShowGunI].Objs [i].SetActive (true);
			}
			break;
		case BagPanelTitleEnum.BeatArm:
			BeatArmObjs [CurShowBeatArmI].SetActive (false);
			if (theI >= 0) {
				CurShowBeatArmI = theI;
			}
			BeatArmObjs [CurShowBeatArmI].SetActive (true);

			for (int i = 0; i < GunModels [CurShowGunI].Objs.Length; i++) {
				GunModels [CurShowGunI].Objs [i].SetActive (false);
			}
			break;
		}
	}
	/// <summary>
	/// 检查当前播放枪类型。
	/// </summary>
	void CheckCurShowGunType () {
		// Maps gun index to animation type: 0 gives 0, 1 or 5 gives 1, any other index gives 2.
		// The result is also passed to the Animator's GunType parameter.
		if (CurShowGunI == 0) {
			CurShowGunType = 0;
		}else if (CurShowGunI == 1 || CurShowGunI == 5) {
			CurShowGunType = 1;
		}else{
			CurShowGunType = 2;
		}
		ThisAnimator.SetInteger ("GunType", CurShowGunType);
	}
	/// <summary>
	/// 更新检查手部动画待机。
	/// </summary>
	void UpdateCheckChangeAnimator () {
		TempChangeHandAnimatorTime -= DataManager.UnscaledDeltaTime;
		TempChangeFootAnimatorTime -= DataManager.UnscaledDeltaTime;
		if (TempChangeHandAnimatorTime <= 0) {
			// After firing, the hand timer restarts at 5 seconds, unlike the 6 seconds it starts
			// with in OnEnable.
			TempChangeHandAnimatorTime = 5f;
			if (BagPanel.Self.CurBagPanelTitleEnum == BagPanelTitleEnum.BeatArm) {
				IsBeat = true;
			} else {
				IsReload = true;
			}
		}
		if (TempChangeFootAnimatorTime <= 0) {
			TempChangeFootAnimatorTime = 10f;
			// Each firing flips the movement state, so the model alternates moving and standing in
			// 10-second spans.
			if (IsMove) {
				ThisAnimator.SetBool ("IsMove", false);
				IsMove = false;
			} else {
				ThisAnimator.SetBool ("IsMove", true);
				IsMove = true;
			}
		}
	}
}
