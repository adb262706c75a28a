using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the scripts, started as the example starts it.
/// </summary>
public class JobTests : GameTest {
	/// <summary>
	/// The sprite name of the image at a path.
	/// </summary>
	static string SpriteOf (string path) {
		// A null sprite on the image makes this throw rather than return a name, which fails the
		// test at the call.
		return Obj (path).GetComponent<Image> ().sprite.name;
	}

	[Fact]
	public void BootFillsTheBarThenOpensChapterSelect () {
		// The base constructor has already booted to chapter select, so the scene is built again
		// to watch the load from its very first frame.
		Scene.Build ();
		// One frame of Program.FrameTime real seconds; the progress bar is expected to be at zero
		// width after it.
		Host.RunFrame (Program.FrameTime);
		LoadPanel loadPanel = UIManager.Self.LoadPanelScript;
		Assert.Equal (0f, loadPanel.ProgressRTF.sizeDelta.x);
		// "小提示：" is four characters, so Substring (4) strips the prefix and leaves the tip, which
		// must be one of the panel's own tip strings.
		Assert.StartsWith ("小提示：", TextOf ("LoadPanel/TipText"));
		Assert.Contains (TextOf ("LoadPanel/TipText").Substring (4), loadPanel.TipStrings);
		// Part way through, the bar must be between 200 and 400 wide and chapter select must still
		// be hidden; after one more second the load has finished and the panels have swapped.
		Run ("wait 0.8");
		Assert.InRange (loadPanel.ProgressRTF.sizeDelta.x, 200f, 400f);
		Assert.False (Shown ("SelectCapterPanel"));
		Run ("wait 1");
		Assert.True (Shown ("SelectCapterPanel"));
		Assert.False (Shown ("LoadPanel"));
	}

	[Fact]
	public void ChapterSelectShowsCoinsAndOpensOnlyOpenChapters () {
		DataManager.Self.SaveCoin = 750;
		// Closing and reopening the panel makes it show the coin count set just above, 750.
		Run ("close SelectCapterPanel");
		Run ("open SelectCapterPanel");
		Assert.Equal ("750", TextOf ("SelectCapterPanel/CoinText"));
		// Main chapter 1 is locked on a fresh save, so its button must not open the briefing,
		// while branch chapter 0 must open it and become the current chapter.
		Run ("click SelectCapterPanel/MainChapterBtns/1");
		Assert.False (Shown ("CapterPanel"));
		Run ("click SelectCapterPanel/BranchChapterBtns/0");
		Assert.True (Shown ("CapterPanel"));
		Assert.Same (AllChapterManager.Self.ChapterManagerScripts [1].ChapterScripts [0], DataManager.CurChapterScript);
		Run ("click SelectCapterPanel/GiftBtn");
		Assert.True (Shown ("GiftPanel"));
		Run ("click SelectCapterPanel/BagBtn");
		Assert.True (Shown ("BagPanel"));
	}

	[Fact]
	public void MenuTogglesSoundOpensAboutAndQuits () {
		Run ("click SelectCapterPanel/SelectCapterMenu/BgAudioBtn");
		// The background toggle must mute to volume 0 and restore volume 1, swapping which of its
		// two icons is shown each time.
		Assert.Equal (0f, DataManager.Self.BgAudioSource.volume);
		Assert.True (Shown ("SelectCapterPanel/SelectCapterMenu/BgAudioToOnObj"));
		Assert.False (Shown ("SelectCapterPanel/SelectCapterMenu/BgAudioToOffObj"));
		Run ("click SelectCapterPanel/SelectCapterMenu/BgAudioBtn");
		Assert.Equal (1f, DataManager.Self.BgAudioSource.volume);
		Assert.True (Shown ("SelectCapterPanel/SelectCapterMenu/BgAudioToOffObj"));
		Run ("click SelectCapterPanel/SelectCapterMenu/EffectAudioBtn");
		Assert.False (DataManager.Self.IsEffectAS);
		Assert.Equal (0f, DataManager.Self.EffectAudioSource.volume);
		Assert.True (Shown ("SelectCapterPanel/SelectCapterMenu/EffectAudioToOnObj"));
		Run ("click SelectCapterPanel/SelectCapterMenu/AboutBtn");
		Assert.True (Shown ("AboutPlane"));
		Run ("click SelectCapterPanel/SelectCapterMenu/ExitBtn");
		Assert.True (Host.IsQuit);
	}

	[Fact]
	public void BriefingShowsTheChapterAndStartsIt () {
		// Unlocking up to main chapter 2 and marking mission pass 7 makes the briefing show
		// difficulty 1 and star 1 lit, but not difficulty 2 or star 0.
		DataManager.Self.SaveMainCapterI = 2;
		DataManager.Self.SaveMainMissionPasses [7] = true;
		Run ("click SelectCapterPanel/MainChapterBtns/2");
		Assert.True (Shown ("CapterPanel/DifficultyParentRTF/1"));
		Assert.False (Shown ("CapterPanel/DifficultyParentRTF/2"));
		Assert.Equal ("ProtectSprite", SpriteOf ("CapterPanel/ChapterTargetImage"));
		Assert.Equal ("保护幸存者到达胜利点", TextOf ("CapterPanel/WinConditionText"));
		Assert.Equal ("达成10连击", TextOf ("CapterPanel/MissionTexts/1"));
		Assert.True (Shown ("CapterPanel/MissionStarObjs/1"));
		Assert.False (Shown ("CapterPanel/MissionStarObjs/0"));
		Assert.Equal ("SceneNightTextures0", Obj ("CapterPanel/SceneRawImage").GetComponent<RawImage> ().texture.name);
		Run ("click CapterPanel/ReturnBrn");
		Assert.False (Shown ("CapterPanel"));
		Run ("click SelectCapterPanel/MainChapterBtns/2");
		// Starting must hide both select panels and show the in-game HUD, the player and the
		// joystick.
		Run ("click CapterPanel/StartGameBtn");
		Assert.False (Shown ("SelectCapterPanel"));
		Assert.False (Shown ("CapterPanel"));
		Assert.True (Shown ("GamePanel"));
		Assert.True (Shown ("Level/Player"));
		Assert.True (Shown ("Joystick"));
	}

	[Fact]
	public void HudShowsThePlayerTheChapterAndTheHints () {
		StartMainChapter (1);
		Player player = Player.Self;
		DataManager.CurKillNumber = 12;
		DataManager.Self.SaveCoin = 320;
		// With CurHP 50 the HP bar is expected at fill 0.5, which matches the 100 HP that the
		// random-prop test below expects after a heal.
		player.CurHP = 50;
		player.ComboKill = 1;
		player.ChangeGunInGame (3, false);
		player.PlayerFireScripts [3].CurBulletNumber = 7;
		// A speed buff of 10 seconds, checked after one second of play, leaves its mask fill
		// between 0.05 and 0.15.
		player.SetBuffSpeed (1.5f, 10f);
		Run ("wait 1");
		// Kill count 12 is drawn digit by digit as "WhiteNum1" then "WhiteNum2", against a win
		// target whose first digit is 5.
		Assert.Equal ("WhiteNum1", SpriteOf ("GamePanel/CurWinConditionNumParentRTF/0"));
		Assert.Equal ("WhiteNum2", SpriteOf ("GamePanel/CurWinConditionNumParentRTF/1"));
		Assert.Equal ("WhiteNum5", SpriteOf ("GamePanel/WinConditionNumParentRTF/0"));
		Assert.Equal ("YellowNum1", SpriteOf ("GamePanel/PlayerLevelNumImages/2"));
		Assert.Equal (0.5f, Obj ("GamePanel/HPImage").GetComponent<Image> ().fillAmount);
		Assert.Equal ("320", TextOf ("GamePanel/CoinText"));
		Assert.Equal ("GunSprites3", SpriteOf ("GamePanel/GunImage"));
		Assert.Equal ("7", TextOf ("GamePanel/BulletNumberText"));
		// A combo of 1 keeps the combo display hidden; at 12 it shows, with digit image 2 drawn as
		// "RedNum2".
		Assert.False (Shown ("GamePanel/ComboKillObj"));
		Assert.True (Shown ("GamePanel/BuffSpeedObj"));
		Assert.InRange (Obj ("GamePanel/BuffSpeedMaskImage").GetComponent<Image> ().fillAmount, 0.05f, 0.15f);
		player.ComboKill = 12;
		GamePanel.Self.ShowBossHp ();
		GamePanel.Self.ChangeBossHp (0.25f);
		GamePanel.Self.SetZombieViolentHint ();
		Run ("wait 0.1");
		Assert.True (Shown ("GamePanel/ComboKillObj"));
		Assert.Equal ("RedNum2", SpriteOf ("GamePanel/ComboKillNumImages/2"));
		// A boss HP share of 0.25 is expected to give the red bar a width of 75.
		Assert.Equal (75f, GamePanel.Self.BossHpRedRTF.sizeDelta.x);
		Assert.True (Shown ("GamePanel/ZombieViolentHintObj"));
		// The zombie violent hint hides itself within two seconds; asked again together with the
		// boss hint, it stays hidden, and it only shows again after 18 more seconds.
		Run ("wait 2");
		Assert.False (Shown ("GamePanel/ZombieViolentHintObj"));
		GamePanel.Self.SetZombieViolentHint ();
		GamePanel.Self.SetBossHint ();
		GamePanel.Self.HideBossHp ();
		Assert.False (Shown ("GamePanel/ZombieViolentHintObj"));
		Assert.True (Shown ("GamePanel/BossHintObj"));
		Assert.False (Shown ("GamePanel/BossHpObj"));
		Run ("wait 18");
		GamePanel.Self.SetZombieViolentHint ();
		Assert.True (Shown ("GamePanel/ZombieViolentHintObj"));
	}

	[Fact]
	public void HudButtonsUsePropsShieldsSkillsAndPanels () {
		// A prop weight of only HP on main chapter 1 makes the random prop always a heal, so its
		// effect can be asserted.
		AllChapterManager.Self.ChapterManagerScripts [0].ChapterScripts [1].PropWeight = new Chapter.PropWeightClass { HP = 1 };
		StartMainChapter (1);
		Player.Self.CurHP = 10;
		Run ("click GamePanel/RandomPropBtn");
		Assert.Equal (100, Player.Self.CurHP);
		Assert.Equal ("200", TextOf ("GamePanel/RandomPropCoinText"));
		Player.Self.CurHP = 10;
		// After 1.1 seconds a second click must leave HP at 10, so the prop cannot be used again
		// that soon, and game time is still not paused.
		Run ("wait 1.1");
		Run ("click GamePanel/RandomPropBtn");
		Assert.Equal (10, Player.Self.CurHP);
		Assert.Equal (1f, Time.timeScale);
		Run ("click GamePanel/ShieldBtn");
		// A fresh save is expected to hold exactly one shield, spent by this click.
		Assert.Equal (0, (int)DataManager.Self.SaveShieldNum);
		Assert.True (Player.Self.IsBuffShield);
		Run ("click GamePanel/BeatBtn");
		// The beat button must start a beat timer of about 3 seconds; the window allows for the
		// frame that has passed.
		Assert.InRange (Player.Self.TempBeatTime, 2.9f, 3f);
		Player.Self.PlayerFireScripts [0].CurBulletNumber = 3;
		Run ("click GamePanel/ReloadBulletBtn");
		Assert.Equal (30, Player.Self.PlayerFireScripts [0].CurBulletNumber);
		Player.Self.CurViolent = 100;
		// One frame lets the HUD notice the full violent gauge before its button is clicked.
		Run ("wait 0.1");
		Run ("click GamePanel/ViolentBtn");
		Assert.True (Player.Self.IsViolent);
		Assert.True (Shown ("GamePanel/PlayerViolentHintObj"));
		Run ("click GamePanel/MenuBtn");
		Assert.True (Shown ("GameMenuPanel"));
		Run ("close GameMenuPanel");
		// The add button opens the bag on its shop list, and while the bag is open the menu button
		// must not open the game menu.
		Run ("click GamePanel/AddBtn");
		Assert.True (Shown ("BagPanel/ShopListParentTF"));
		Run ("click GamePanel/MenuBtn");
		Assert.False (Shown ("GameMenuPanel"));
		Run ("click BagPanel/BagPanelReturnBtn");
		Run ("click GamePanel/BagBtn");
		Assert.True (Shown ("BagPanel/GunListParentTF"));
	}

	[Fact]
	public void TrialGunEndsWithAnOfferThatBuysTheGun () {
		StartMainChapter (1);
		DataManager.Self.SaveCoin = 2500;
		Player.Self.ChangeGunInGame (2, true);
		// The trial gun is expected to last about 20 seconds and then fall back to gun 0, offering
		// to buy it.
		Run ("wait 20.1");
		Assert.Equal (0, Player.Self.CurGunI);
		Assert.True (Shown ("GamePanel/BuyTrialBtn"));
		Assert.Equal ("GunSprites2", SpriteOf ("GamePanel/BuyTrialImage"));
		Run ("click GamePanel/BuyTrialBtn");
		Assert.True (DataManager.Self.SaveIsGainGuns [2]);
		Assert.Equal (2, (int)DataManager.Self.SaveEquipGunI);
		Assert.Equal (2, Player.Self.CurGunI);
		// 2500 coins less 1500 left means the offer took 1000 coins for gun 2, which it also
		// unlocks and equips.
		Assert.Equal (1500, (int)DataManager.Self.SaveCoin);
		Assert.False (Shown ("GamePanel/BuyTrialBtn"));
		Assert.True (Shown ("GamePanel/PaySuccessImage"));
		// The success image hides itself within 1.6 seconds.
		Run ("wait 1.6");
		Assert.False (Shown ("GamePanel/PaySuccessImage"));
	}

	[Fact]
	public void TutorialChapterRevealsButtonsStageByStage () {
		// On a fresh save the chapter-select tutorial step 0 shows at once.
		Assert.True (Shown ("TeachPanel/SelectCapter/0"));
		StartMainChapter (0);
		Assert.False (Shown ("GamePanel/BeatBtn"));
		Assert.False (Shown ("GamePanel/ShieldBtn"));
		Assert.False (Shown ("GamePanel/RandomPropBtn"));
		Assert.False (Shown ("GamePanel/BagBtn"));
		Assert.True (Shown ("TeachPanel/Game/0"));
		// In the tutorial chapter the HUD buttons appear one by one on timers, each with its
		// tutorial step, and clicking the button ends that step.
		Run ("wait 4");
		Assert.True (Shown ("GamePanel/BeatBtn"));
		Assert.True (Shown ("TeachPanel/Game/1"));
		Run ("click GamePanel/BeatBtn");
		Assert.False (Shown ("TeachPanel/Game/1"));
		Run ("wait 6");
		Assert.True (Shown ("GamePanel/ShieldBtn"));
		Assert.True (Shown ("TeachPanel/Game/2"));
		Run ("wait 6");
		Assert.True (Shown ("GamePanel/RandomPropBtn"));
		Assert.True (Shown ("TeachPanel/Game/3"));
		Run ("click GamePanel/RandomPropBtn");
		// Using the random prop must finish the in-game tutorial, leaving no tutorial type active.
		Assert.Equal (TeachTypeEnum.Null, UIManager.Self.TeachPanelScropt.TeachType);
		Player.Self.CurViolent = 100;
		Run ("wait 0.1");
		Assert.True (Shown ("TeachPanel/Violent/0"));
		Run ("click GamePanel/ViolentBtn");
		Run ("open BagPanel");
		Assert.True (Shown ("TeachPanel/Bag/0"));
		// Clicking the first gun's attribute button twice, then switching to the second tab, must
		// reach the second bag tutorial.
		Run ("click BagPanel/GunListParentTF/0/AttributeButton");
		Run ("click BagPanel/GunListParentTF/0/AttributeButton");
		Run ("click BagPanel/TitleItems1/Off");
		Assert.True (Shown ("TeachPanel/Bag1/0"));
	}

	[Fact]
	public void BagShowsSlotsBuysEquipsAndReturns () {
		DataManager.Self.SaveCoin = 600;
		DataManager.Self.SaveIsGainBeatArms [1] = true;
		Run ("click SelectCapterPanel/BagBtn");
		Assert.True (DataManager.IsGamePause);
		// Opening the bag pauses the game: Time.deltaTime is FrameTime times timeScale, so game
		// time is frozen, while tweens still run on unscaled time.
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("BagPanel/GunListParentTF/0/BG_ON"));
		Assert.True (Shown ("BagPanel/GunListParentTF/0/EquipOn"));
		Assert.True (Shown ("BagPanel/PlayerModelScript/GunModels0/0"));
		Assert.True (Shown ("BagPanel/GunListParentTF/0/Star/StarY/0"));
		Assert.False (Shown ("BagPanel/GunListParentTF/0/Star/StarY/1"));
		Assert.Equal ("500金币", TextOf ("BagPanel/GunListParentTF/1/BuyButton/BuyGunText"));
		Assert.Equal ("6元", TextOf ("BagPanel/GunListParentTF/6/BuyButton/BuyGunText"));
		Assert.Equal ("1000金币", TextOf ("BagPanel/ShopListParentTF/1/BuyText"));
		Run ("click BagPanel/GunListParentTF/1/BuyButton");
		Assert.True (DataManager.Self.SaveIsGainGuns [1]);
		// 600 coins less the "500金币" price shown for gun 1 leaves 100.
		Assert.Equal (100, (int)DataManager.Self.SaveCoin);
		Run ("click BagPanel/GunListParentTF/1/EquipOff");
		Assert.Equal (1, (int)DataManager.Self.SaveEquipGunI);
		Assert.True (Shown ("BagPanel/GunListParentTF/1/EquipOn"));
		Assert.True (Shown ("BagPanel/GunListParentTF/0/EquipOff"));
		Run ("click BagPanel/GunListParentTF/1/AttributeButton");
		Assert.True (Shown ("WeaponUpPanel"));
		Assert.Equal (1, UIManager.Self.WeaponUpPanelScript.ShowI);
		Run ("click BagPanel/TitleItems1/Off");
		Assert.True (Shown ("BagPanel/BeatArmListParentTF"));
		Assert.False (Shown ("BagPanel/GunListParentTF"));
		// Beat arm 2 is still locked and its label names the day that unlocks it.
		Assert.Equal ("第4天解锁", TextOf ("BagPanel/BeatArmListParentTF/2/Text"));
		Run ("click BagPanel/BeatArmListParentTF/1/EquipOff");
		Assert.Equal (1, (int)DataManager.Self.SaveEquipBeatArmI);
		Run ("click BagPanel/BagPanelReturnBtn");
		// Returning from the bag must unpause, close the weapon panel and refresh chapter select's
		// coin text to 100.
		Assert.False (DataManager.IsGamePause);
		Assert.False (Shown ("WeaponUpPanel"));
		Assert.Equal ("100", TextOf ("SelectCapterPanel/CoinText"));
	}

	[Fact]
	public void WeaponPreviewTurnsShowsTheModelAndIdles () {
		Run ("click SelectCapterPanel/BagBtn");
		PlayerModel playerModel = UIManager.Self.BagPanelScript.PlayerModelScript;
		Run ("wait 1");
		// After one second the preview model is expected to have turned about 50 degrees about its
		// own axis.
		Assert.InRange (Vector3.Angle (playerModel.transform.rotation * new Vector3 (1f, 0f, 0f), new Vector3 (1f, 0f, 0f)), 49f, 52f);
		playerModel.ChangeWeaponModel (5);
		Assert.Equal (1, playerModel.ThisAnimator.GetInteger ("GunType"));
		Assert.True (Shown ("BagPanel/PlayerModelScript/GunModels5/1"));
		Assert.False (Shown ("BagPanel/PlayerModelScript/GunModels0/0"));
		Run ("wait 5");
		Assert.True (playerModel.ThisAnimator.GetBool ("IsReload"));
		playerModel.ThisAnimator.Play ("Reload1", 1, 1.1f);
		Run ("wait 0.1");
		Assert.False (playerModel.ThisAnimator.GetBool ("IsReload"));
		// After three more idle seconds the preview must be moving.
		Run ("wait 3");
		Assert.True (playerModel.ThisAnimator.GetBool ("IsMove"));
		Run ("click BagPanel/TitleItems1/Off");
		Assert.True (Shown ("BagPanel/PlayerModelScript/BeatArmObjs/0"));
		Assert.False (Shown ("BagPanel/PlayerModelScript/GunModels5/1"));
	}

	[Fact]
	public void GiftPackIsOnlyGivenWhenPaid () {
		Run ("click SelectCapterPanel/GiftBtn");
		Run ("click GiftPanel/ReturnBtn");
		Assert.False (Shown ("GiftPanel"));
		Run ("click SelectCapterPanel/GiftBtn");
		Run ("click GiftPanel/BuyBtn");
		Assert.True (Shown ("GiftPanel"));
		Assert.False (DataManager.Self.SaveIsGainGuns [8]);
		AnswerPaid ();
		// Paid, the callback runs inside the click, so the pack's gun, coins and shields are all
		// checkable straight after it.
		Run ("click GiftPanel/BuyBtn");
		Assert.False (Shown ("GiftPanel"));
		Assert.True (DataManager.Self.SaveIsGainGuns [8]);
		Assert.Equal (8, (int)DataManager.Self.SaveEquipGunI);
		Assert.Equal (15000, (int)DataManager.Self.SaveCoin);
		Assert.Equal (10, (int)DataManager.Self.SaveShieldNum);
		Assert.False (Shown ("SelectCapterPanel/GiftBtn"));
		// PlayerPrefs.Save writes "key=value" lines, so finding this line shows that the purchase
		// saved to the file.
		Assert.Contains ("SaveCoin=15000", File.ReadAllText (SavePath));
	}

	[Fact]
	public void DeathPausesAndGivingUpLoadsChapterSelect () {
		StartMainChapter (0);
		Run ("open DeadPanel");
		Assert.True (DataManager.IsGamePause);
		// A dead player in the tutorial chapter is not offered the bag.
		Assert.False (Shown ("DeadPanel/BagBtn"));
		Run ("click DeadPanel/ReviveBtn");
		// Reviving needs a paid answer, so with none the death panel stays up.
		Assert.True (Shown ("DeadPanel"));
		Run ("click DeadPanel/GiveUpBtn");
		Assert.False (Shown ("Level/Player"));
		// activeSelf is the object's own flag, so the pooled object counts as inactive even when
		// its parent is hidden.
		Assert.False (Obj ("Level/ObjectBuffer/0").activeSelf);
		Assert.False (Shown ("GamePanel"));
		// Giving up shows the load panel over chapter select, with the death panel still open
		// until the load ends two seconds later.
		Assert.True (Shown ("LoadPanel"));
		Assert.True (Shown ("SelectCapterPanel"));
		Assert.True (Shown ("DeadPanel"));
		Run ("wait 2");
		Assert.False (Shown ("LoadPanel"));
		Assert.False (Shown ("DeadPanel"));
		Assert.False (DataManager.IsGamePause);
	}

	[Fact]
	public void WinGrantsRewardsThenShowsNewStarsAndReturns () {
		StartMainChapter (3);
		DataManager.Self.SaveMainMissionPasses [9] = DataManager.Self.SaveMainMissionPasses [11] = true;
		DataManager.Self.IsNewPassMissions [2] = true;
		Run ("open GameWinPanel");
		Assert.Equal ("320", TextOf ("GameWinPanel/OtherParentObj/CoinText"));
		Assert.Equal ("160", TextOf ("GameWinPanel/OtherParentObj/ExpText"));
		// 160 exp from a fresh save must leave level 2 with 60 over, and the coin reward is saved
		// to the file at once.
		Assert.Equal (320, (int)DataManager.Self.SaveCoin);
		Assert.Equal (2, (int)DataManager.Self.SavePlayerLevel);
		Assert.Equal (60, (int)DataManager.Self.SavePlayerExp);
		Assert.Contains ("SaveCoin=320", File.ReadAllText (SavePath));
		// activeSelf is used because the stars are set while their parent is still hidden, so
		// Shown would report false.
		Assert.True (Obj ("GameWinPanel/OtherParentObj/MissionStarObjs/0").activeSelf);
		Assert.False (Obj ("GameWinPanel/OtherParentObj/MissionStarObjs/2").activeSelf);
		Assert.False (Shown ("GameWinPanel/OtherParentObj"));
		Run ("wait 2");
		// About two seconds after the win, the non-looping win music plays, the player celebrates
		// and the joystick is hidden.
		Assert.Equal ("WinAC", DataManager.Self.BgAudioSource.clip.name);
		Assert.False (DataManager.Self.BgAudioSource.loop);
		Assert.True (Player.Self.IsCelebrate);
		Assert.False (Shown ("Joystick"));
		// The reward panel appears about four seconds after the win, and the star that was newly
		// passed lights with its effect half a second later.
		Run ("wait 2.1");
		Assert.True (Shown ("GameWinPanel/OtherParentObj"));
		Run ("wait 0.5");
		Assert.True (Shown ("GameWinPanel/OtherParentObj/MissionStarObjs/2"));
		Assert.True (Shown ("GameWinPanel/OtherParentObj/StarEffectObj/2"));
		Assert.False (Shown ("GameWinPanel/OtherParentObj/StarEffectObj/0"));
		Run ("click GameWinPanel/ReturnBtn");
		Assert.True (DataManager.Self.BgAudioSource.loop);
		Assert.False (DataManager.Self.BgAudioSource.isPlaying);
		Assert.False (Shown ("GameWinPanel/OtherParentObj/StarEffectObj/2"));
		Run ("wait 2");
		Assert.False (Shown ("GameWinPanel"));
		Assert.True (Shown ("SelectCapterPanel"));
		// Two seconds after returning, chapter select is back and game time runs again.
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ArrowPointsAtOffScreenTargetsOnly () {
		StartMainChapter (1);
		HintPosition hint = GamePanel.Self.BossHintPositionScript;
		// A target inside the screen hides the arrow; one outside shows it at an edge position,
		// rotated so that its up axis points at the target along x.
		hint.SetHintPosition (new Vector3 (100f, 50f, 10f));
		Assert.False (hint.gameObject.activeSelf);
		hint.SetHintPosition (new Vector3 (700f, 100f, 10f));
		Assert.True (hint.gameObject.activeSelf);
		Assert.Equal (new Vector3 (200f, 100f, 0f), hint.transform.localPosition);
		Assert.InRange (Vector3.Angle (hint.HintRotation.up, new Vector3 (1f, 0f, 0f)), 0f, 0.1f);
	}

	[Fact]
	public void SavedDataLoadsOnTheNextStart () {
		DataManager data = DataManager.Self;
		data.SaveCoin = 1234;
		data.SaveEquipBeatArmI = 2;
		data.SaveIsGainGuns [5] = true;
		data.SaveGunLevels [5] = 3;
		data.SaveBranchMissionPasses [4] = true;
		data.SaveIsTeachViolent = true;
		// SetSaveData writes these values; changing FilePath afterwards forgets the values already
		// read, so the next build has to read them back from the file.
		data.SetSaveData ();
		PlayerPrefs.FilePath = SavePath;
		Scene.Build ();
		data = DataManager.Self;
		Assert.Equal (1234, (int)data.SaveCoin);
		Assert.Equal (2, (int)data.SaveEquipBeatArmI);
		Assert.True (data.SaveIsGainGuns [5]);
		// Gun 0 is expected to be owned on the loaded save too, as is the chapter-select tutorial
		// flag.
		Assert.True (data.SaveIsGainGuns [0]);
		Assert.Equal (3, data.SaveGunLevels [5]);
		Assert.True (data.SaveBranchMissionPasses [4]);
		Assert.True (data.SaveIsTeachViolent);
		Assert.True (data.SaveIsTeachSelectCapter);
	}
}
