/*
 * Exercises game rules through the live singletons and the `GameTest` helpers, covering coins and
 * coin packs, paid and unpaid offers, prop weights, branch rewards, sprite-digit numbers, tutorial
 * order, the HUD win counter, bag preview animations and the off-screen boss arrow. Each test sets
 * state on the managers directly or through `Run` commands ("click", "open", "wait"), then reads
 * panels, save fields or the save file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : GameTest {
	/// <summary>
	/// Selects a chapter and starts it, as the briefing's start button does.
	/// </summary>
	static void StartChapter (ChapterTypeEnum chapterType, int chapterI) {
		// The chapter must be selected before `SetStartChapter` runs. The 0.1 s wait lets the game
		// advance before callers assert.
		AllChapterManager.Self.SetSelectChapter (chapterType, chapterI);
		AllChapterManager.Self.SetStartChapter ();
		Run ("wait 0.1");
	}
	/// <summary>
	/// The sprites that images show, "-" for a hidden one.
	/// </summary>
	static string Digits (Image[] images) {
		// Hidden images become "-" so the string keeps every slot's position, showing alignment as
		// well as digits.
		return string.Join (",", images.Select (image => image.gameObject.activeSelf ? image.sprite.name : "-"));
	}

	[Fact]
	public void CoinsAreSpentOnlyWhenEnoughAndPacksCoverTheShortfall () {
		DataManager data = DataManager.Self;
		BagPanel bagPanel = UIManager.Self.BagPanelScript;
		// With 200 coins, spending 500 fails and the shortfall is 500 - 200 = 300. Spending 150
		// succeeds and leaves 50.
		data.SaveCoin = 200;
		Assert.False (data.SetUseCoin (500));
		Assert.Equal (300, data.GetLackCoinNum (500));
		Assert.True (data.SetUseCoin (150));
		Assert.Equal (50, (int)data.SaveCoin);
		// Pack indices expected here: 1000 maps to 10, 1001 to 11, 12001 to 13. Adding pack 12 to
		// the remaining 50 should give 6050, a gain of 6000.
		Assert.Equal (10, bagPanel.GetPayCoinIndex (1000));
		Assert.Equal (11, bagPanel.GetPayCoinIndex (1001));
		Assert.Equal (13, bagPanel.GetPayCoinIndex (12001));
		bagPanel.SetAddCoinWithPay (12);
		Assert.Equal (6050, (int)data.SaveCoin);
	}

	[Fact]
	public void PaidAnswersGrantWhatWasBought () {
		AnswerPaid ();
		StartMainChapter (2);
		// Both HP values are zeroed and the game-over state is set by hand, so the revive button
		// has a real death to undo.
		Player.Self.CurHP = Protege.Self.CurHP = 0;
		Player.Self.PlayerStateType = Player.PlayerStateTypeEnum.Dead;
		DataManager.Self.IsGameOver = true;
		Run ("open DeadPanel");
		Run ("click DeadPanel/ReviveBtn");
		Assert.False (Shown ("DeadPanel"));
		Assert.False (DataManager.Self.IsGameOver);
		Assert.Equal (Player.PlayerStateTypeEnum.Idle, Player.Self.PlayerStateType);
		Assert.Equal (100, Player.Self.CurHP);
		Assert.Equal (100, Protege.Self.CurHP);
		// The shield count starts at 0, and the click is expected to leave 4 with the shield buff
		// active.
		DataManager.Self.SaveShieldNum = 0;
		Run ("click GamePanel/ShieldBtn");
		Assert.Equal (4, (int)DataManager.Self.SaveShieldNum);
		Assert.True (Player.Self.IsBuffShield);
		GamePanel.Self.SetShowBuyTrial (1);
		Run ("click GamePanel/BuyTrialBtn");
		Assert.True (DataManager.Self.SaveIsGainGuns [1]);
		Assert.Equal (500, (int)DataManager.Self.SaveCoin);
		GamePanel.Self.SetShowBuyTrial (7);
		Run ("click GamePanel/BuyTrialBtn");
		Assert.Equal (7, Player.Self.CurGunI);
		Run ("click GamePanel/AddBtn");
		// Buying shop item 2 is expected to lift coins from 500 to 3500.
		Run ("click BagPanel/ShopListParentTF/2/BuyButton");
		Assert.Equal (3500, (int)DataManager.Self.SaveCoin);
		Run ("click BagPanel/GiftBtn");
		Run ("click GiftPanel/BuyBtn");
		Assert.Equal (8, Player.Self.CurGunI);
		Assert.False (Shown ("BagPanel/GiftBtn"));
		// After switching tabs, gun 8 from the gift must show as equipped and gun 7 as unequipped.
		Run ("click BagPanel/TitleItems0/Off");
		Assert.True (Shown ("BagPanel/GunListParentTF/8/EquipOn"));
		Assert.True (Shown ("BagPanel/GunListParentTF/7/EquipOff"));
	}

	[Fact]
	public void UnpaidMoneyGunStaysUnownedAndTheOfferExpires () {
		StartMainChapter (1);
		GamePanel.Self.SetShowBuyTrial (7);
		Run ("click GamePanel/BuyTrialBtn");
		// Without payment gun 7 is not owned, and `Time.timeScale` is back at 1 rather than left
		// paused.
		Assert.False (DataManager.Self.SaveIsGainGuns [7]);
		Assert.Equal (1f, Time.timeScale);
		// The offer is still visible at 7.9 s and gone by 8.1 s.
		Run ("wait 7.9");
		Assert.True (Shown ("GamePanel/BuyTrialBtn"));
		Run ("wait 0.2");
		Assert.False (Shown ("GamePanel/BuyTrialBtn"));
	}

	[Fact]
	public void RandomPropCosts200AfterTheFirstAndFollowsTheWeights () {
		Chapter chapter = AllChapterManager.Self.ChapterManagerScripts [0].ChapterScripts [1];
		// With a single non-zero weight the random pick is fixed, so the test can predict the
		// prop.
		chapter.PropWeight = new Chapter.PropWeightClass { Bomb = 1 };
		StartMainChapter (1);
		Run ("click GamePanel/RandomPropBtn");
		Assert.True (Player.Self.IsInvincible);
		Assert.Equal ("PropHintSprites0", Obj ("GamePanel/PropHintImage").GetComponent<Image> ().sprite.name);
		chapter.PropWeight = new Chapter.PropWeightClass { GunBox = 1 };
		// Starting from 250 coins, the second press must leave 50, so it costs 200.
		DataManager.Self.SaveCoin = 250;
		Run ("wait 1.1");
		Run ("click GamePanel/RandomPropBtn");
		Assert.Equal (50, (int)DataManager.Self.SaveCoin);
		Assert.True (Player.Self.IsTrial);
		Assert.NotEqual (0, Player.Self.CurGunI);
		Run ("wait 8");
		Assert.False (Player.Self.IsInvincible);
	}

	[Fact]
	public void BranchChaptersUseTheirOwnRewardsWithTheStarBonus () {
		StartChapter (ChapterTypeEnum.Branch, 1);
		// Missions 3 and 4 are marked passed and two new passes are flagged. The win panel is then
		// expected to show 220 coins and 110 experience for branch chapter 1.
		DataManager.Self.SaveBranchMissionPasses [3] = DataManager.Self.SaveBranchMissionPasses [4] = true;
		DataManager.Self.IsNewPassMissions [0] = DataManager.Self.IsNewPassMissions [1] = true;
		Run ("open GameWinPanel");
		Assert.Equal ("220", TextOf ("GameWinPanel/OtherParentObj/CoinText"));
		Assert.Equal ("110", TextOf ("GameWinPanel/OtherParentObj/ExpText"));
	}

	[Fact]
	public void ImageNumbersAlignAndFillWithZeros () {
		Image[] images = new Image[4];
		for (int i = 0; i < images.Length; i++) {
			images [i] = new GameObject (i.ToString ()).AddComponent<Image> ();
		}
		// The same four slots are filled three ways: 42 with zero fill reads "0042", 42
		// left-aligned reads "42" then two hidden slots, and 7 right-aligned without fill hides
		// the first three slots.
		UIManager.Self.SetImageNumber (42, images, NumSpriteTypeEnum.White, true, false);
		Assert.Equal ("WhiteNum0,WhiteNum0,WhiteNum4,WhiteNum2", Digits (images));
		UIManager.Self.SetImageNumber (42, images, NumSpriteTypeEnum.Red, false, true);
		Assert.Equal ("RedNum4,RedNum2,-,-", Digits (images));
		UIManager.Self.SetImageNumber (7, images, NumSpriteTypeEnum.Yellow, false, false);
		Assert.Equal ("-,-,-,YellowNum7", Digits (images));
	}

	[Fact]
	public void TutorialsStartOnceWaitTheirTurnAndEnd () {
		TeachPanel teachPanel = UIManager.Self.TeachPanelScropt;
		// Asking for Bag first starts `SelectCapter` instead and saves no Bag flag. Tutorials wait
		// their turn.
		teachPanel.SetStartNextTeach (TeachTypeEnum.Bag);
		Assert.Equal (TeachTypeEnum.SelectCapter, teachPanel.TeachType);
		Assert.False (DataManager.Self.SaveIsTeachBag);
		// A call naming the running tutorial ends it and hides its hand. Repeating the call leaves
		// `TeachType` at `Null`.
		teachPanel.SetStartNextTeach (TeachTypeEnum.SelectCapter);
		Assert.Equal (TeachTypeEnum.Null, teachPanel.TeachType);
		Assert.False (Shown ("TeachPanel/SelectCapter/0"));
		teachPanel.SetStartNextTeach (TeachTypeEnum.SelectCapter);
		Assert.Equal (TeachTypeEnum.Null, teachPanel.TeachType);
		teachPanel.SetStartNextTeach (TeachTypeEnum.Bag);
		Assert.True (teachPanel.CheckRepeat (TeachTypeEnum.Bag));
		// The Bag flag must reach the save file itself, not only memory.
		Assert.Contains ("SaveIsTeachBag=1", File.ReadAllText (SavePath));
		// The second argument shows the hand when it is 1 and hides it when it is 0.
		teachPanel.SetHandHideLastTeach (TeachTypeEnum.Bag, 1);
		Assert.True (Shown ("TeachPanel/Bag/0"));
		teachPanel.SetHandHideLastTeach (TeachTypeEnum.Bag, 0);
		Assert.False (Shown ("TeachPanel/Bag/0"));
		StartMainChapter (0);
		Assert.True (Shown ("TeachPanel/Game/0"));
		// The Game tutorial appears in main chapter 0. A later request for it in chapter 1 leaves
		// `TeachType` at `Null`.
		StartChapter (ChapterTypeEnum.Main, 1);
		teachPanel.SetStartNextTeach (TeachTypeEnum.Game);
		Assert.Equal (TeachTypeEnum.Null, teachPanel.TeachType);
	}

	[Fact]
	public void HudWinConditionFollowsEachTargetType () {
		Transform digitsTF = Obj ("GamePanel/CurWinConditionNumParentRTF").transform;
		// The first three children of the counter parent are read as left-aligned digits.
		Image[] digits = Enumerable.Range (0, 3).Select (i => digitsTF.GetChild (i).GetComponent<Image> ()).ToArray ();
		StartChapter (ChapterTypeEnum.Main, 0);
		// Each main chapter drives the counter from its own source: chapter 0 from `CurTime` 100
		// shows "0", chapter 2 from 30.5 shows "59", chapter 3 from wave 2 shows "3".
		DataManager.CurChapterManagerScript.CurTime = 100f;
		Run ("wait 0.1");
		Assert.Equal ("WhiteNum0,-,-", Digits (digits));
		StartChapter (ChapterTypeEnum.Main, 2);
		DataManager.CurChapterManagerScript.CurTime = 30.5f;
		Run ("wait 0.1");
		Assert.Equal ("WhiteNum5,WhiteNum9,-", Digits (digits));
		StartChapter (ChapterTypeEnum.Main, 3);
		DataManager.CurChapterManagerScript.ZombieWaveI = 2;
		Run ("wait 0.1");
		Assert.Equal ("WhiteNum3,-,-", Digits (digits));
		Assert.True (Shown ("GamePanel/WinHintObj"));
		DataManager.CurChapterManagerScript.ZombieWaveI = 5;
		Run ("wait 0.1");
		Assert.False (Shown ("GamePanel/WinHintObj"));
		// Restarting the chapter must reset the wave to 0 and bring the win hint back.
		StartChapter (ChapterTypeEnum.Main, 3);
		Assert.Equal (0, DataManager.CurChapterManagerScript.ZombieWaveI);
		Assert.True (Shown ("GamePanel/WinHintObj"));
	}

	[Fact]
	public void PreviewActionsAreCancelledByTabChanges () {
		Run ("click SelectCapterPanel/BagBtn");
		Animator animator = UIManager.Self.BagPanelScript.PlayerModelScript.ThisAnimator;
		// After 6 s the bag model is reloading. A tab change must clear that flag, and the same
		// holds for the beat action 5 s later.
		Run ("wait 6");
		Assert.True (animator.GetBool ("IsReload"));
		Run ("click BagPanel/TitleItems1/Off");
		Assert.False (animator.GetBool ("IsReload"));
		Run ("wait 5");
		Assert.True (animator.GetBool ("IsBeat"));
		Run ("click BagPanel/TitleItems0/Off");
		Assert.False (animator.GetBool ("IsBeat"));
	}

	[Fact]
	public void ArrowMirrorsTargetsBehindTheCamera () {
		StartMainChapter (1);
		HintPosition hint = GamePanel.Self.BossHintPositionScript;
		// Behind and to the right: the camera projects it mirrored to (-100, 240); mirrored back,
		// (900, 240), so the arrow stands on the right, pointing right.
		hint.SetHintPosition (new Vector3 (500f, 0f, -10f));
		// The expected local position is (200, 0, 0), and the arrow's up vector must lie within
		// 0.1° of +x.
		Assert.Equal (new Vector3 (200f, 0f, 0f), hint.transform.localPosition);
		Assert.InRange (Vector3.Angle (hint.HintRotation.up, new Vector3 (1f, 0f, 0f)), 0f, 0.1f);
	}
}
