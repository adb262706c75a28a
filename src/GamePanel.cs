/*
 * Runs the in-game HUD. Each frame it copies player, save and chapter state into images, texts and
 * fill masks, and it sends button presses to the player, data, bag and payment objects. Awake
 * gathers the win-condition digit images and exposes the instance through Self. OnEnable resets
 * the hints and lays out the win condition and tutorial buttons every time the panel opens, and
 * Start adds the button listeners once. Update compares each cached private value with its source
 * and redraws only when it changes, then counts down the hint and trial timers. Payment paths set
 * timeScale to 0, and the payment callbacks set it back to 1 only when the game is not paused and
 * the player is not celebrating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// 游戏界面脚本
public class GamePanel : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach the panel through this field only after the panel
	/// has awoken at least once.
	/// </summary>
	public static GamePanel Self;

	public Button BeatBtn;			// 拍打按钮
	public Image BeatMaskImage;		// 拍打按钮上的遮罩

	public Button BagBtn;			// 背包按钮

	public Image[] PlayerLevelNumImages;		// 玩家等级图标数字图片组
	public NumSpriteTypeEnum PlayerLevelNumSpriteType;	// 玩家等级数字图标类型
	/// <summary>
	/// This field and the other private ints and bools paired with a widget hold the value last
	/// pushed to the UI. Update redraws a widget only when its source differs. Because these start
	/// at 0 or false, a source that is already 0 on the first frame leaves the widget as authored.
	/// </summary>
	private int PlayerLevel;					// 玩家等级最终显示数值
	public Image HPImage;						// 玩家HP图片
	private int HP;								// 玩家HP最终显示数值
	public Image ExpImage;						// 玩家经验图片
	private int EXP;							// 玩家经验最终显示数值
	public Text CoinText;						// 玩家金币文字
	private int CoinNumber;						// 玩家金币最终显示数值
	public Image GunImage;						// 玩家枪图片
	public Sprite[] GunSprites;					// 玩家枪每个枪的图片组
	private int GunI;							// 玩家枪编号最终显示的
	public Text BulletNumberText;				// 玩家子弹文字
	private int BulletNumber;					// 玩家子弹最终显示的
	public Button ReloadBulletBtn;				// 玩家换弹按钮

	public GameObject ComboKillObj;				// 连击数字父类
	public Image[] ComboKillNumImages;			// 连击数字图片组
	public NumSpriteTypeEnum ComboKillNumSpriteType;  // 连击数字图片类型
	public TweenScale ComboKillNumTweenScale;		// 连击动画
	private int ComboKill;							// 连击数最终显示的

	public Image ViolentImage;					// 玩家狂暴值图片
	private int Violent;						// 玩家狂暴值最终显示数值
	public Button ViolentBtn;					// 玩家狂暴技能按钮

	public Button ShieldBtn;					// 护盾按钮
	public Text ShieldText;						// 护盾文字
	public Image ShieldMaskImage;				// 护盾遮罩
	private int ShieldNum;						// 护盾最终显示数值

	public Button RandomPropBtn;				// 随机道具按钮
	public Image RandomPropMaskImage;			// 随机道具按钮遮罩
	public Image PropHintImage;					// 随机道具提示
	private float TempPropHintTime;				// 随机道具提示计时器
	public Sprite[] PropHintSprites;			// 随机道具提示图片们

	public Button MenuBtn;						// 菜单菜单按钮

	public GameObject DeBuffPoisonObj;			// 减益状态中毒的根
	public Image DeBuffPoisonMaskImage;			// 减益状态中毒遮罩
	/// <summary>
	/// While this is false, the first frame of an active status only turns the root on. The mask
	/// fill is updated from the next frame on.
	/// </summary>
	private bool IsDeBuffPoison;				// 目前最终的显示情况

	public GameObject DeBuffSpeedObj;			// 减益状态减速的根
	public Image DeBuffSpeedMaskImage;			// 减益状态减速遮罩
	private bool IsDeBuffSpeed;					// 目前最终的显示情况

	public GameObject BuffSpeedObj;				// 增益状态增速的根
	public Image BuffSpeedMaskImage;			// 增益状态增速遮罩
	private bool IsBuffSpeed;					// 目前最终的显示情况

	public GameObject BuffAttackObj;			// 增益状态加攻击力的根
	public Image BuffAttackMaskImage;			// 增益状态加攻击力遮罩
	private bool IsBuffAttack;					// 目前最终的显示情况

	public GameObject BuffShieldObj;			// 增益状态护盾的根
	public Image BuffShieldMaskImage;			// 增益状态护盾遮罩
	private bool IsBuffShield;					// 目前最终的显示情况

	public GameObject TrialGunObj;				// 增益状态试用手枪的根
	public Image TrialGunMaskImage;				// 增益状态试用手枪遮罩
	private bool IsTrialGun;					// 目前最终的显示情况

	public GameObject BossHpObj;				// boss的HP的根
	public RectTransform BossHpRedRTF;			// boss的HP的红色
	/// <summary>
	/// Captured in Start from the authored size. ShowBossHp and ChangeBossHp scale from this, so
	/// they rely on Start having run.
	/// </summary>
	private Vector2 BossHpRedMaxV2;				// boss的HP的红色的最大sizeDelta

	public GameObject PlayerViolentHintObj;		// 玩家进入狂暴状态提示的根
	private float TempPlayerViolentHintTime;	// 玩家进入狂暴状态提示的计时器

	public GameObject ZombieViolentHintObj;		// 僵尸狂暴提示的根
	private float TempZombieViolentHintTime;	// 僵尸狂暴提示的计时器

	public GameObject BossHintObj;				// Boss来提示的根
	private float TempBossHintTime;				// Boss来提示的计时器

	public GameObject ProtegeHpObj;				// 被保护者HP的根

	public GameObject WinHintObj;				// 胜利条件提示

	public RectTransform CurWinConditionNumParentRTF;		// 当前胜利条件数字父类图片的UI
	private Image[] CurWinConditionNumImages;			// 当前胜利条件数字图片组
	public RectTransform WinConditionNumParentRTF;			// 总共胜利条件数字父类图片的UI
	private Image[] WinConditionNumImages;				// 总共胜利条件数字图片组
	public Image WinConditionImage;				// 胜利条件图片
	public Sprite[] WinConditionSprites;		// 胜利条件图片组

	public GameObject SlashObj;					// 当前胜利条件数字和总共胜利条件数字之间分割线的根
	private int ChapterTargetNum;				// 胜利条件数字

	public Button AddBtn;						// 加号按钮
	public Text RandomPropCoinText;				// 随机道具所需金币数量文字
	public HintPosition ProtegeHintPositionScript;		// 被保护者目标提示脚本
	public HintPosition BossHintPositionScript;		// boss目标提示脚本
	public HintPosition WinPointHintPositionScript;		// 生存胜利条件提示脚本

	public GameObject HurtBgObj;				// 玩家受伤背景

	private int RandomPropCoinNum;				// 随机道具金币最终显示数值
	/// <summary>
	/// Coins the next random-prop press will ask SetUseCoin for. OnEnable resets it to 0,
	/// SetRandomProp raises it to 200 after a coin-paid prop, and Update mirrors it into
	/// RandomPropCoinText.
	/// </summary>
	private int CurRandomPropCoinNum;			// 随机道具所需金币数量

	public Button BuyTrialBtn;					// 关卡胜利购买试用按钮
	public Image BuyTrialImage;					// 关卡胜利购买试用上手枪的图片
	/// <summary>
	/// Public so BagPanel-style callers and callbacks can read it, but NonSerialized keeps Unity
	/// from saving it or showing it in the inspector. Only SetShowBuyTrial assigns it.
	/// </summary>
	[System.NonSerialized]
	public int BuyTrialI;						// 购买试用的是哪个武器
	private float TempBuyTrialTime;				// 购买试用手枪的计时器

	public Image PaySuccessImage;				// 支付成功图标

	public AudioClip ZombieViolentHintAC;		// 僵尸狂暴提示的音效
	/// <summary>
	/// Counts down in Update. While it is above 0, SetZombieViolentHint does nothing at all, not
	/// even play the sound.
	/// </summary>
	private float TempZombieViolentHintCD;		// 僵尸狂暴提示的CD



	private void Awake() {
		Self = this;

		// 记录当前胜利条件数字图片
		CurWinConditionNumImages = new Image[CurWinConditionNumParentRTF.childCount];
		// Children are read in hierarchy order, so the digit images must be the direct children of
		// the parent and must each carry an Image.
		for (int i = 0; i < CurWinConditionNumImages.Length; i++) {
			CurWinConditionNumImages[i] = CurWinConditionNumParentRTF.GetChild(i).GetComponent<Image>();
		}
		// 记录总共胜利条件数字图片
		WinConditionNumImages = new Image[WinConditionNumParentRTF.childCount];
		for (int i = 0; i < WinConditionNumImages.Length; i++) {
			WinConditionNumImages[i] = WinConditionNumParentRTF.GetChild(i).GetComponent<Image>();
		}
	}

	// 每次打开时，重置HP等数据
	private void OnEnable() {

		// Every time the panel opens, the first random-prop press of that session asks SetUseCoin
		// for 0 coins.
		CurRandomPropCoinNum = 0;

		ProtegeHintPositionScript.gameObject.SetActive (false);
		BossHintPositionScript.gameObject.SetActive (false);
		WinPointHintPositionScript.gameObject.SetActive (false);

		// Hints, timers and the trial button are cleared here rather than in Start because
		// OnEnable runs on every reactivation, while Start runs once.
		this.HideBossHp ();

		this.TempPlayerViolentHintTime = 0f;
		this.PlayerViolentHintObj.SetActive (false);
		this.ViolentBtn.gameObject.SetActive (false);

		this.TempZombieViolentHintTime = 0f;
		this.ZombieViolentHintObj.SetActive (false);

		this.TempBossHintTime = 0f;
		this.BossHintObj.SetActive (false);


		this.HurtBgObj.SetActive(false);

		this.BuyTrialBtn.gameObject.SetActive(false);
		this.TempBuyTrialTime = 0f;

		this.PaySuccessImage.gameObject.SetActive (false);
			
		// 显示胜利条件
		switch (DataManager.CurChapterTargetType) {
		// Only the KillNuber case shows the total count and slash. The other target types show a
		// single countdown or remaining number, which Update fills into CurWinConditionNumImages.
		case ChapterTargetTypeEnum.Survival:	// 生存
			this.WinConditionImage.sprite = this.WinConditionSprites [0];
			this.WinConditionNumParentRTF.gameObject.SetActive (false);
			this.SlashObj.SetActive (false);
			this.WinHintObj.SetActive (true);
			break;
		case ChapterTargetTypeEnum.KillNuber:	// 杀戮数量
			UIManager.Self.SetImageNumber (DataManager.CurChapterScript.Nmber, this.WinConditionNumImages, NumSpriteTypeEnum.White, false, true);
			this.WinConditionImage.sprite = this.WinConditionSprites [1];
			this.WinConditionNumParentRTF.gameObject.SetActive (true);
			this.SlashObj.SetActive (true);
			this.WinHintObj.SetActive (true);
			break;
		case ChapterTargetTypeEnum.Protect:	// 保护
			this.WinConditionImage.sprite = this.WinConditionSprites [2];
			this.WinConditionNumParentRTF.gameObject.SetActive (false);
			this.SlashObj.SetActive (false);
			this.WinHintObj.SetActive (true);
			break;
		case ChapterTargetTypeEnum.KillBoss:	// 杀波次
			this.WinConditionImage.sprite = this.WinConditionSprites [3];
			this.WinConditionNumParentRTF.gameObject.SetActive (false);
			this.SlashObj.SetActive (false);
			this.WinHintObj.SetActive (true);
			break;
		}

		// 教学关时隐藏其他按钮
		if (DataManager.CurChapterLevel == 0 && DataManager.CurChapterType == ChapterTypeEnum.Main) {
			// The flag is set false for the level 0 Main chapter and true for every other chapter.
			// Other scripts read it by this name.
			DataManager.Self.IsTeachGame = false;
			UIManager.Self.TeachPanelScropt.TeachType = TeachTypeEnum.Null;
			this.BagBtn.gameObject.SetActive (false);
			this.AddBtn.gameObject.SetActive (false);
			this.BeatBtn.gameObject.SetActive (false);
			this.RandomPropBtn.gameObject.SetActive (false);
			this.ShieldBtn.gameObject.SetActive (false);
			// The coroutine brings the hidden buttons back one at a time.
			StartCoroutine (this.TeachGame ());
		} else {
			DataManager.Self.IsTeachGame = true;
			UIManager.Self.TeachPanelScropt.TeachType = TeachTypeEnum.Null;
			this.BagBtn.gameObject.SetActive (true);
			this.AddBtn.gameObject.SetActive (true);
			this.BeatBtn.gameObject.SetActive (true);
			this.RandomPropBtn.gameObject.SetActive (true);
			this.ShieldBtn.gameObject.SetActive (true);
		}

		// 初始护盾数量
		if (DataManager.Self.SaveShieldNum < 1) {
			// Gives the player at least one shield each time the panel opens, however many were
			// used before.
			DataManager.Self.SaveShieldNum = 1;
		}

		// 完成某个章节时，激活选择武器按钮
		if (DataManager.Self.SaveMainCapterI >= 1) {
			// This runs after the tutorial branch, so it decides the bag button's final state in
			// every chapter, including the one the tutorial branch touched.
			this.BagBtn.gameObject.SetActive (true);
		} else {
			this.BagBtn.gameObject.SetActive (false);
		}
		
	}

	// 教学关的逻辑
	private IEnumerator TeachGame() {
		// Each SetStartNextTeach call moves the tutorial forward one step. The buttons reappear at
		// 4, 10 and 16 seconds. WaitForSeconds uses scaled time, so the schedule stalls while
		// timeScale is 0.
		UIManager.Self.TeachPanelScropt.CurStageI = -1;
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Game);
		yield return new WaitForSeconds (4f);
		this.BeatBtn.gameObject.SetActive (true);
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Game);
		yield return new WaitForSeconds (6f);
		this.ShieldBtn.gameObject.SetActive (true);
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Game);
		yield return new WaitForSeconds (6f);
		this.RandomPropBtn.gameObject.SetActive (true);
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Game);
	}

	// 初始化赋值
	private void Start() {
		// Must be read before any boss HP change, because ChangeBossHp scales from this value.
		this.BossHpRedMaxV2 = this.BossHpRedRTF.sizeDelta;

		// Listeners are added in Start so each is registered once for the object's lifetime.
		// Adding them in OnEnable would stack duplicates on every reopen.
		BeatBtn.onClick.AddListener (SetBeat);
		BagBtn.onClick.AddListener(SetBagPanel);
		ViolentBtn.onClick.AddListener(SetViolent);
		ReloadBulletBtn.onClick.AddListener (ReloadBullet);
		ShieldBtn.onClick.AddListener (SetShield);
		RandomPropBtn.onClick.AddListener (this.SetRandomProp);
		MenuBtn.onClick.AddListener(SetMenu);
		AddBtn.onClick.AddListener (this.SetBagPanelShop);
		this.BuyTrialBtn.onClick.AddListener (SetBuyTrial);
	}

	private void OnDisable() {
		// Hides the protected character's HP root whenever the panel turns off.
		this.ProtegeHpObj.SetActive (false);
	}

	private void Update() {

		// Masks are refreshed before the rest of the display so button cooldowns reflect the
		// current frame.
		this.UpdateCheckAllMask ();

		// 胜利条件显示
		switch (DataManager.CurChapterTargetType) {
		case ChapterTargetTypeEnum.Survival:	// 生存

			// CurTime is truncated before subtracting. For example, Nmber 60 and CurTime 12.7 give
			// 60 - 12 = 48. Negative results are clamped to 0.
			int survivalTime = DataManager.CurChapterScript.Nmber - (int)DataManager.CurChapterManagerScript.CurTime;
			if (survivalTime < 0) {
				survivalTime = 0;
			}
			if (this.ChapterTargetNum != survivalTime) {
				this.ChapterTargetNum = survivalTime;
				UIManager.Self.SetImageNumber (this.ChapterTargetNum, this.CurWinConditionNumImages, NumSpriteTypeEnum.White, false, true);
			}
			break;
		case ChapterTargetTypeEnum.KillNuber:	// 杀戮数量
			if (this.ChapterTargetNum != DataManager.CurKillNumber) {
				this.ChapterTargetNum = DataManager.CurKillNumber;
				UIManager.Self.SetImageNumber (this.ChapterTargetNum, this.CurWinConditionNumImages, NumSpriteTypeEnum.White, false, true);
			}
			break;
		case ChapterTargetTypeEnum.Protect:	// 保护

			// Here the difference is truncated instead. WinPointTime 60 and CurTime 12.7 give
			// (int)47.3 = 47. The result is clamped at 0.
			int protectTime = (int)(DataManager.CurChapterScript.WinPointTime - DataManager.CurChapterManagerScript.CurTime);
			if (protectTime < 0) {
				protectTime = 0;
			}
			if (this.ChapterTargetNum != protectTime) {
				this.ChapterTargetNum = protectTime;
				UIManager.Self.SetImageNumber (this.ChapterTargetNum, this.CurWinConditionNumImages, NumSpriteTypeEnum.White, false, true);
			}
			break;
		case ChapterTargetTypeEnum.KillBoss:	// 杀boss
		
			// A positive count redraws when it changes. Reaching exactly 0 redraws once and hides
			// the win hint. A negative count changes nothing, so the last shown number stays.
			int bossWaveNum = DataManager.CurChapterScript.LoopPoint - DataManager.CurChapterManagerScript.ZombieWaveI;
			if (bossWaveNum > 0 && this.ChapterTargetNum != bossWaveNum) {
				this.ChapterTargetNum = bossWaveNum;
				UIManager.Self.SetImageNumber (this.ChapterTargetNum, this.CurWinConditionNumImages, NumSpriteTypeEnum.White, false, true);
			}else if(bossWaveNum == 0 && this.ChapterTargetNum != bossWaveNum) {
				this.ChapterTargetNum = bossWaveNum;
				UIManager.Self.SetImageNumber (this.ChapterTargetNum, this.CurWinConditionNumImages, NumSpriteTypeEnum.White, false, true);
				this.WinHintObj.SetActive (false);
			}
			break;
		}

		// 数据显示
		if (this.PlayerLevel != DataManager.Self.SavePlayerLevel) {
			this.PlayerLevel = DataManager.Self.SavePlayerLevel;
			UIManager.Self.SetImageNumber (this.PlayerLevel, this.PlayerLevelNumImages, this.PlayerLevelNumSpriteType, true, false);
		}
		if (this.HP != Player.Self.CurHP) {
			this.HP = Player.Self.CurHP;
			// Casting to float avoids integer division. For example, CurHP 30 and MaxHP 120 give a
			// fill of 0.25.
			this.HPImage.fillAmount = (float)Player.Self.CurHP / Player.Self.MaxHP;
		}
		if (this.EXP != DataManager.Self.SavePlayerExp) {
			this.EXP = DataManager.Self.SavePlayerExp;
			this.ExpImage.fillAmount = (float)DataManager.Self.SavePlayerExp / Player.Self.MaxEXP;
		}
		if (CoinNumber != DataManager.Self.SaveCoin) {
			this.CoinNumber = DataManager.Self.SaveCoin;
			this.CoinText.text = CoinNumber.ToString ();
		}
		if (this.GunI != Player.Self.CurGunI) {
			this.GunI = Player.Self.CurGunI;
			// GunI is updated first so the bullet check below reads the fire script of the gun now
			// held.
			this.GunImage.sprite = this.GunSprites [this.GunI];
		}
		if (this.BulletNumber != Player.Self.PlayerFireScripts [this.GunI].CurBulletNumber) {
			this.BulletNumber = Player.Self.PlayerFireScripts [this.GunI].CurBulletNumber;
			this.BulletNumberText.text = this.BulletNumber.ToString ();
		}

		// 连击数字显示
		if (this.ComboKill != Player.Self.ComboKill) {
			this.ComboKill = Player.Self.ComboKill;
			// A combo below 2 hides the counter. Any other change redraws the digits and restarts
			// the scale tween from its start.
			if (ComboKill < 2) {
				this.ComboKillObj.SetActive (false);
			} else {
				UIManager.Self.SetImageNumber (this.ComboKill, this.ComboKillNumImages, this.ComboKillNumSpriteType, false, false);
				this.ComboKillObj.SetActive (true);
				ComboKillNumTweenScale.ResetToBeginning ();
				ComboKillNumTweenScale.enabled = true;
			}
		}

		// 狂暴数字显示
		if (this.Violent != Player.Self.CurViolent) {
			this.Violent = Player.Self.CurViolent;
			this.ViolentImage.fillAmount = (float)Violent / Player.Self.MaxViolent;
		}
		// This checks the fill, not the cached value, so the button appears once the bar is full
		// and the player is not already in the violent state. While the tutorial flag is false,
		// the teach step is requested on every frame this holds.
		if (Player.Self.IsViolent == false && ViolentImage.fillAmount >= 1f) {
			this.ViolentBtn.gameObject.SetActive (true);
			if (DataManager.Self.SaveIsTeachViolent == false) {
				UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Violent);
			}
		}

		// 护盾数量显示
		if (this.ShieldNum != DataManager.Self.SaveShieldNum) {
			this.ShieldNum = DataManager.Self.SaveShieldNum;
			this.ShieldText.text = this.ShieldNum.ToString ();
		}

		// 随机提示逻辑
		if (TempPropHintTime > 0f) {
			// This timer and the ones below count down with DataManager.DeltaTime and hide their
			// object on the frame they reach 0 or below. They only run while they are above 0.
			TempPropHintTime -= DataManager.DeltaTime;
			if (TempPropHintTime <= 0f) {
				this.PropHintImage.gameObject.SetActive (false);
			}
		}

		// 玩家狂暴技能提示
		if (TempPlayerViolentHintTime > 0f) {
			TempPlayerViolentHintTime -= DataManager.DeltaTime;
			if (this.TempPlayerViolentHintTime <= 0f) {
				this.PlayerViolentHintObj.SetActive (false);
			}
		}

		// 僵尸狂暴技能提示
		if (this.TempZombieViolentHintTime > 0f) {
			TempZombieViolentHintTime -= DataManager.DeltaTime;
			if (this.TempZombieViolentHintTime <= 0f) {
				this.ZombieViolentHintObj.SetActive (false);
			}
		}

		// 僵尸狂暴技能提示的CD
		if (this.TempZombieViolentHintCD > 0f) {
			TempZombieViolentHintCD -= DataManager.DeltaTime;
		}

		// Boss来提示
		if (this.TempBossHintTime > 0f) {
			TempBossHintTime -= DataManager.DeltaTime;
			if (this.TempBossHintTime <= 0f) {
				this.BossHintObj.SetActive (false);
			}
		}

		// 随机道具需要消耗的金币数量
		if (this.CurRandomPropCoinNum != this.RandomPropCoinNum) {
			// Updates the cost text only when the cost has changed.
			this.RandomPropCoinNum = CurRandomPropCoinNum;
			this.RandomPropCoinText.text = this.CurRandomPropCoinNum.ToString ();
		}

		// 胜利试用武器倒计时
		if (TempBuyTrialTime > 0f) {
			// GainRandomProp and the show methods start these timers. The trial offer lasts 8
			// seconds, and it closes early once the offered gun is owned, checked each frame
			// through SaveIsGainGuns.
			TempBuyTrialTime -= DataManager.DeltaTime;
			if (TempBuyTrialTime <= 0f) {
				this.BuyTrialBtn.gameObject.SetActive (false);
			} else {
				if (DataManager.Self.SaveIsGainGuns [this.BuyTrialI] == true) {
					TempBuyTrialTime = 0f;
					this.BuyTrialBtn.gameObject.SetActive (false);
				}
			}
		}

	}

	// 所有遮罩的显示
	private void UpdateCheckAllMask() {

		// 玩家减益状态中毒
		if (Player.Self.IsDeBuffPoison == true) {
			if (this.IsDeBuffPoison == true) {
				// The mask covers the part of the effect that has passed. For example, 3 seconds
				// left of 10 gives 1 - 0.3 = 0.7.
				this.DeBuffPoisonMaskImage.fillAmount = 1f - Player.Self.TempDeBuffPoisonTime / Player.Self.CurDeBuffPoinsonTime;
			} else {
				this.IsDeBuffPoison = true;
				this.DeBuffPoisonObj.SetActive (true);
			}
		} else {
			if (this.IsDeBuffPoison == true) {
				this.IsDeBuffPoison = false;
				this.DeBuffPoisonObj.SetActive (false);
			} 
		}

		// 玩家减益状态减速
		if (Player.Self.IsDeBuffSpeed == true) {
			if (this.IsDeBuffSpeed == true) {
				this.DeBuffSpeedMaskImage.fillAmount = 1f - Player.Self.TempDeBuffSpeedTime / Player.Self.CurDeBuffSpeedTime;
			} else {
				this.IsDeBuffSpeed = true;
				this.DeBuffSpeedObj.SetActive (true);
			}
		} else {
			if (this.IsDeBuffSpeed == true) {
				this.IsDeBuffSpeed = false;
				this.DeBuffSpeedObj.SetActive (false);
			} 
		}

		// 玩家增益状态增速
		if (Player.Self.IsBuffSpeed == true) {
			if (this.IsBuffSpeed == true) {
				this.BuffSpeedMaskImage.fillAmount = 1f - Player.Self.TempBuffSpeedTime / Player.Self.CurBuffSpeedTime;
			} else {
				this.IsBuffSpeed = true;
				this.BuffSpeedObj.SetActive (true);
			}
		} else {
			if (this.IsBuffSpeed == true) {
				this.IsBuffSpeed = false;
				this.BuffSpeedObj.SetActive (false);
			} 
		}

		// 玩家增益状态加攻击力
		if (Player.Self.IsBuffCritical == true) {
			// The attack slot follows the player's critical buff fields.
			if (this.IsBuffAttack == true) {
				this.BuffAttackMaskImage.fillAmount = 1f - Player.Self.TempBuffCriticalTime / Player.Self.CurBuffCriticalTime;
			} else {
				this.IsBuffAttack = true;
				this.BuffAttackObj.SetActive (true);
			}
		} else {
			if (this.IsBuffAttack == true) {
				this.IsBuffAttack = false;
				this.BuffAttackObj.SetActive (false);
			} 
		}

		// 玩家增益状态护盾
		if (Player.Self.IsBuffShield == true) {
			if (this.IsBuffShield == true) {
				// The shield and trial slots divide by fixed total times rather than per-use
				// current times.
				this.BuffShieldMaskImage.fillAmount = 1f - Player.Self.TempBuffShieldTime / Player.Self.BuffShieldTime;
			} else {
				this.IsBuffShield = true;
				this.BuffShieldObj.SetActive (true);
			}
		} else {
			if (this.IsBuffShield == true) {
				this.IsBuffShield = false;
				this.BuffShieldObj.SetActive (false);
			} 
		}

		// 玩家增益状态试用枪枪
		if (Player.Self.IsTrial == true) {
			if (this.IsTrialGun == true) {
				this.TrialGunMaskImage.fillAmount = 1f - Player.Self.TempTrialTime / Player.Self.TrialTime;
			} else {
				this.IsTrialGun = true;
				this.TrialGunObj.SetActive (true);
			}
		} else {
			if (this.IsTrialGun == true) {
				this.IsTrialGun = false;
				this.TrialGunObj.SetActive (false);
			} 
		}

		// 玩家拍打技能遮罩
		if (this.BeatMaskImage.fillAmount > 0f) {
			// The mask only tracks the cooldown while above 0. SetBeat sets it to 1, it follows
			// TempBeatTime / CurBeatAttackCD, and once it hits 0 it stops updating until the next
			// press.
			this.BeatMaskImage.fillAmount = Player.Self.TempBeatTime / Player.Self.CurBeatAttackCD;
		}

		// 玩家随机道具遮罩
		if (this.RandomPropMaskImage.fillAmount > 0f) {
			// Set to 1 on use and drained by DeltaTime each frame, so the cooldown lasts about one
			// second of DataManager.DeltaTime. The shield mask below works the same way.
			this.RandomPropMaskImage.fillAmount -= DataManager.DeltaTime;
		}

		// 护盾遮罩
		if (this.ShieldMaskImage.fillAmount > 0f) {
			this.ShieldMaskImage.fillAmount -= DataManager.DeltaTime;
		}

	}

	// 游戏内随机道具按钮逻辑
	private void SetRandomProp() {
		// Presses are ignored during the cooldown or while the player is dead or celebrating.
		if (RandomPropMaskImage.fillAmount > 0f || Player.Self.PlayerStateType == Player.PlayerStateTypeEnum.Dead || Player.Self.PlayerStateType == Player.PlayerStateTypeEnum.Celebrate) {
			return;
		}

		// If the coins are spent, the next press costs 200. Otherwise time is frozen and a coin
		// pack sized by the shortfall is offered, and PayRandomProp finishes the purchase.
		if(DataManager.Self.SetUseCoin(CurRandomPropCoinNum)) {
			CurRandomPropCoinNum = 200;
			this.GainRandomProp();
		} else {
			Time.timeScale = 0f;
			Payment.Self.SetBuy (UIManager.Self.BagPanelScript.GetPayCoinIndex(DataManager.Self.GetLackCoinNum(CurRandomPropCoinNum)), PayRandomProp, 0);
		}

		// The tutorial step and the save run whichever branch was taken.
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Game);
		DataManager.Self.SetSaveData ();
	}

	// 支付后调用的方法
	private void PayRandomProp(PayParameterClass payFunctionParameter) {
		if (payFunctionParameter.IsPay == true) {
			// Credits the bought coin pack first, then retries the same price. The prop is granted
			// only if the credited coins now cover it.
			UIManager.Self.BagPanelScript.SetAddCoinWithPay (payFunctionParameter.PayI);
			if(DataManager.Self.SetUseCoin(CurRandomPropCoinNum)) {
				this.GainRandomProp ();
			}

			DataManager.Self.SetSaveData ();
		}

		// The resume runs whether the payment succeeded or not. Time is left frozen if the game is
		// paused, the player is missing, or the player is celebrating.
		if (DataManager.IsGamePause == false && Player.Self
			&& Player.Self.IsCelebrate == false) {
			Time.timeScale = 1f;
		}
	}

	// 获得道具，并根据概率分配
	private void GainRandomProp() {
		// The hint and cooldown start before the roll, so they appear even if no branch below
		// matches.
		this.PropHintImage.gameObject.SetActive (true);
		TempPropHintTime = 1f;
		RandomPropMaskImage.fillAmount = 1f;
		// Weighted pick: the roll is 0 to AllPropWeight minus 1, and each prop's weight is
		// subtracted in turn until the result drops below 0. For example, with Bomb 10 and Bullet
		// 20, a roll of 25 becomes 15, then -5, which gives the bullet branch. Weights come from
		// the current chapter level's entry.
		int randomWeight = Random.Range (0, DataManager.CurChapterManagerScript.AllPropWeight);
		int chapterLevel = DataManager.CurChapterLevel;
		randomWeight -= DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel].PropWeight.Bomb;
		if (randomWeight < 0) {	// 炸弹道具，无敌
			PropHintImage.sprite = PropHintSprites [0];
			Player.Self.SetBombPropEffect (8f);
			return;
		}
		randomWeight -= DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel].PropWeight.Bullet;
		if (randomWeight < 0) {	// buff，增加攻击
			PropHintImage.sprite = PropHintSprites [1];
			Player.Self.SetBuffCritical (30f, 10f);
			return;
		}
		randomWeight -= DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel].PropWeight.Gear;
		if (randomWeight < 0) {	// buff，增加移速
			PropHintImage.sprite = PropHintSprites [2];
			Player.Self.SetBuffSpeed (1.5f, 10f);
			return;
		}
		randomWeight -= DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel].PropWeight.GunBox;
		if (randomWeight < 0) {	// 赠送武器
			PropHintImage.sprite = PropHintSprites [3];
			DataManager.CurChapterManagerScript.PlayerGetRandomGun ();
			return;
		}
		randomWeight -= DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel].PropWeight.HP;
		if (randomWeight < 0) {	// 补充HP道具
			PropHintImage.sprite = PropHintSprites [4];
			Player.Self.SetRecoverHPEffect ();
			return;
		}
		randomWeight -= DataManager.CurChapterManagerScript.ChapterScripts [chapterLevel].PropWeight.Shield;
		if (randomWeight < 0) {	// 护盾道具，无敌
			PropHintImage.sprite = PropHintSprites [5];
			Player.Self.SetBuffShield ();
			return;
		}
	}

	// 护盾按钮逻辑
	private void SetShield() {
		// Ignored during the shield cooldown or while the player is dead.
		if (ShieldMaskImage.fillAmount > 0f || Player.Self.PlayerStateType == Player.PlayerStateTypeEnum.Dead) {
			return;
		}
		if (DataManager.Self.SaveShieldNum > 0) {
			DataManager.Self.SaveShieldNum--;
			DataManager.Self.SetSaveData ();
			Player.Self.SetBuffShield ();
			ShieldMaskImage.fillAmount = 1f;
		} else {
			Time.timeScale = 0f;
			// With no shields left, time is frozen, shop item 0 is requested, and UseShield then
			// spends a shield only if the count is already above 0 at that moment.
			UIManager.Self.BagPanelScript.SetBuyShopItem (0);
			this.UseShield ();
		}

		UIManager.Self.TeachPanelScropt.SetHandHideLastTeach (TeachTypeEnum.Game, 2);

	}

	// 购买护盾回调后调用的使用护盾
	private void UseShield() {
		// Same steps as the stocked branch of SetShield, guarded so an empty count does nothing.
		if (DataManager.Self.SaveShieldNum > 0) {
			DataManager.Self.SaveShieldNum--;
			DataManager.Self.SetSaveData ();
			Player.Self.SetBuffShield ();
			ShieldMaskImage.fillAmount = 1f;
		}
	}

	// 弹匣按钮逻辑
	private void ReloadBullet() {
		// Only raises the flag. The player object performs the reload.
		Player.Self.IsReload = true;
	}

	// 拍打按钮逻辑
	private void SetBeat() {
		// The beat mask being above 0 means the cooldown is still running.
		if (BeatMaskImage.fillAmount > 0f || Player.Self.PlayerStateType == Player.PlayerStateTypeEnum.Celebrate) {
			return;
		}
		Player.Self.SetBeatStart ();
		BeatMaskImage.fillAmount = 1f;
		UIManager.Self.TeachPanelScropt.SetHandHideLastTeach (TeachTypeEnum.Game, 1);
	}

	// 打开选择武器界面的按钮逻辑
	private void SetBagPanelShop() {
		UIManager.Self.BagPanelScript.gameObject.SetActive (true);
		// Opens the bag panel like SetBagPanel, then switches it to title item 2.
		UIManager.Self.BagPanelScript.SetUiTitleItem(2);
	}

	// 选择武器界面按钮逻辑
	private void SetBagPanel() {
		UIManager.Self.BagPanelScript.gameObject.SetActive (true);
	}

	// 菜单菜单按钮逻辑
	private void SetMenu() {
		// Does nothing while the game is paused, so the menu cannot be opened over another paused
		// screen.
		if (DataManager.IsGamePause == true) {
			return;
		}

		UIManager.Self.GameMenuPanelObj.SetActive (true);
	}

	// 玩家狂暴技能按钮逻辑
	private void SetViolent() {
		Player.Self.SetViolent ();
		this.SetPlayerViolentHint ();
		this.ViolentBtn.gameObject.SetActive (false);
		UIManager.Self.TeachPanelScropt.SetStartNextTeach (TeachTypeEnum.Violent);
	}

	// 显示Boss的HP
	public void ShowBossHp() {
		// Resets the red bar to full width each time the boss HP appears.
		this.BossHpRedRTF.sizeDelta = this.BossHpRedMaxV2;
		this.BossHpObj.SetActive (true);
	}
	// 改变Boss的HP
	public void ChangeBossHp(float hpMultiple) {
		// Only the width is scaled. For example, a maximum width of 400 and hpMultiple 0.25 give
		// 100, with the height unchanged.
		Vector2 tempV2 = this.BossHpRedMaxV2;
		tempV2.x *= hpMultiple;
		this.BossHpRedRTF.sizeDelta = tempV2;
	}
	// 隐藏周Boss的HP
	public void HideBossHp() {
		this.BossHpObj.SetActive (false);
	}

	// 玩家进入狂暴状态
	public void SetPlayerViolentHint() {
		// The tween is rewound and replayed so repeated calls restart the slide. The hint hides
		// 1.5 seconds later through Update.
		this.PlayerViolentHintObj.GetComponent<TweenPosition> ().ResetToBeginning ();
		this.PlayerViolentHintObj.GetComponent<TweenPosition> ().PlayForward ();
		this.PlayerViolentHintObj.SetActive (true);
		TempPlayerViolentHintTime = 1.5f;
	}

	// 僵尸进入狂暴状态
	public void SetZombieViolentHint() {
		if (TempZombieViolentHintCD <= 0f) {
			DataManager.Self.SetPlayEffectAC (this.ZombieViolentHintAC);
			this.ZombieViolentHintObj.GetComponent<TweenScale> ().ResetToBeginning ();
			this.ZombieViolentHintObj.GetComponent<TweenScale> ().PlayForward ();
			this.ZombieViolentHintObj.SetActive (true);
			// Shows for 2 seconds and blocks further hints for 20.
			TempZombieViolentHintTime = 2f;
			TempZombieViolentHintCD = 20f;	// 20s内僵尸不能再次狂暴
		}
	}

	// Boss出现的提示
	public void SetBossHint() {
		// Rewinds and replays the scale tween, then hides through Update after 2 seconds.
		this.BossHintObj.GetComponent<TweenScale> ().ResetToBeginning ();
		this.BossHintObj.GetComponent<TweenScale> ().PlayForward ();
		this.BossHintObj.SetActive (true);
		TempBossHintTime = 2f;
	}

	// 购买枪枪的逻辑判断
	// 购买试用按钮的逻辑
	public void SetBuyTrial() {
		BagPanel tempBP = UIManager.Self.BagPanelScript;
		// Coin-priced guns are bought directly or through a coin top-up. The other branch pays
		// with a fixed product per index and passes the gun index as the function argument.
		// Indices other than 6, 7 and 8 in that branch only freeze time.
		if (tempBP.GunItems [this.BuyTrialI].IsRmb == false) {
			if (DataManager.Self.SetUseCoin (tempBP.GunItems [this.BuyTrialI].PriceNum)) {
				this.GainGun (BuyTrialI);
			} else {
				Time.timeScale = 0f;
				// The gun index travels as FunctionI, which is how PayBuyGunUseCoin knows which
				// price to charge.
				Payment.Self.SetBuy (tempBP.GetPayCoinIndex (DataManager.Self.GetLackCoinNum (tempBP.GunItems [this.BuyTrialI].PriceNum)), PayBuyGunUseCoin, this.BuyTrialI);
			}
		} else {
			Time.timeScale = 0f;
			if (this.BuyTrialI == 6) {
				Payment.Self.SetBuy (2, PayBuyGunUseRmb, 6);
			} else if (this.BuyTrialI == 7) {
				Payment.Self.SetBuy (3, PayBuyGunUseRmb, 7);
			} else if (this.BuyTrialI == 8) {
				Payment.Self.SetBuy (4, PayBuyGunUseRmb, 8);
			}
		}
		DataManager.Self.SetSaveData ();
	}

	// 通过金币支付成功，执行该方法
	private void PayBuyGunUseCoin(PayParameterClass payFunctionParameter) {
		if (payFunctionParameter.IsPay == true) {
			BagPanel tempBP = UIManager.Self.BagPanelScript;
			tempBP.SetAddCoinWithPay (payFunctionParameter.PayI);
			// Re-reads the price by the returned index and spends it only if the credited pack now
			// covers it.
			if (DataManager.Self.SetUseCoin (tempBP.GunItems [payFunctionParameter.FunctionI].PriceNum)) {
				this.GainGun (payFunctionParameter.FunctionI);
			}

			DataManager.Self.SetSaveData ();
		}

		// As in PayRandomProp, time resumes regardless of the payment result, unless paused,
		// missing the player, or celebrating.
		if (DataManager.IsGamePause == false && Player.Self
			&& Player.Self.IsCelebrate == false) {
			Time.timeScale = 1f;
		}
	}

	// 通过人民币支付成功，执行该方法
	private void PayBuyGunUseRmb(PayParameterClass payFunctionParameter) {
		if (payFunctionParameter.IsPay == true) {
			// This path grants the gun directly with no coin deduction.
			this.GainGun (payFunctionParameter.FunctionI);
			DataManager.Self.SetSaveData ();
		}

		if (DataManager.IsGamePause == false && Player.Self
			&& Player.Self.IsCelebrate == false) {
			Time.timeScale = 1f;
		}
	}

	// 获得枪枪
	private void GainGun(int buyTrialI) {
		// Marks the gun owned, equips it, swaps it in the running game if a player exists, and
		// saves.
		DataManager.Self.SaveIsGainGuns [buyTrialI] = true;
		DataManager.Self.SaveEquipGunI =  buyTrialI;
		if (Player.Self) {
			Player.Self.ChangeGunInGame (buyTrialI, false);
		}
		DataManager.Self.SetSaveData ();

		// 是否是完成购买所有枪枪的礼物
		if (DataManager.Self.SaveIsGainGuns [8] == true) {
			UIManager.Self.SelectCapterPanelScript.GiftBtn.gameObject.SetActive (false);
			UIManager.Self.BagPanelScript.GiftBtn.gameObject.SetActive (false);
		}

		this.PaySuccessImage.gameObject.SetActive (true);
		// Shows the success icon, which the coroutine hides after 1.5 seconds of scaled time.
		StartCoroutine (this.StartHidePaySuccess());
	}

	// 隐藏支付成功图片
	private IEnumerator StartHidePaySuccess() {
		yield return new WaitForSeconds (1.5f);
		this.PaySuccessImage.gameObject.SetActive (false);
	}

	// 显示关卡胜利购买试用
	public void SetShowBuyTrial(int buyTrialI) {
		this.BuyTrialI = buyTrialI;
		// Opens the offer for 8 seconds. Update closes it when the timer ends or when this gun
		// becomes owned.
		this.TempBuyTrialTime = 8f;
		this.BuyTrialImage.sprite = this.GunSprites [this.BuyTrialI];
		this.BuyTrialBtn.gameObject.SetActive (true);

	}
}
