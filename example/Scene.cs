/*
 * Builds the whole game scene in code so the scripts find it as they would in a loaded scene. Each
 * top object starts inactive; its scripts are added and their data and references set, and only
 * the last loop activates the managers and the load screen, so their Awake methods see a finished
 * scene. MakeFields fills unset object and asset fields through Make, which names each new child
 * or placeholder asset after its field and recurses into the game's own scripts. MakeArrays and
 * MakeElements fill arrays, naming their children by index.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the Unity scene holds it: each object named after the
/// field that holds it, the fields wired before Awake runs, placeholder art and plain inspector
/// data. Active at start: the managers and the load screen.
/// </summary>
public static class Scene {
	/// <summary>
	/// Builds a fresh scene and wakes what is active at start.
	/// </summary>
	public static void Build () {
		Host.Reset ();
		Camera.main = Root ("MainCamera").AddComponent<Camera> ();

		// The level: a chapter manager per chapter type, the player, the survivor and the pool.
		GameObject level = Root ("Level");
		ChapterManager mainManager = level.AddComponent<ChapterManager> ();
		ChapterManager branchManager = level.AddComponent<ChapterManager> ();
		// Separate parents matter: MakeChapter numbers each chapter by its parent's child count,
		// so main chapters become 0 to 3 and branch chapters 0 to 1.
		Transform mainChapters = Child (level.transform, "MainChapters").transform;
		Transform branchChapters = Child (level.transform, "BranchChapters").transform;
		// Nmber holds the survival seconds or the kill count for the first two chapters. The
		// protect and boss chapters use 0 and are at night. SceneI comes out 0, 1, 0, 1.
		mainManager.ChapterScripts = new Chapter[] {
			MakeChapter (mainChapters, ChapterTargetTypeEnum.Survival, 0, false, 60),
			MakeChapter (mainChapters, ChapterTargetTypeEnum.KillNuber, 1, false, 50),
			MakeChapter (mainChapters, ChapterTargetTypeEnum.Protect, 1, true, 0),
			MakeChapter (mainChapters, ChapterTargetTypeEnum.KillBoss, 2, true, 0)
		};
		branchManager.ChapterScripts = new Chapter[] {
			MakeChapter (branchChapters, ChapterTargetTypeEnum.Survival, 1, true, 90),
			MakeChapter (branchChapters, ChapterTargetTypeEnum.KillNuber, 2, false, 80)
		};
		Player player = Make<Player> (level.transform, "Player");
		player.MaxHP = player.CurHP = 100;
		player.MaxEXP = 100;
		player.MaxViolent = 100;
		player.ViolentTime = 10f;
		player.CelebrateTime = 2f;
		player.BuffShieldTime = 5f;
		player.TrialTime = 20f;
		player.CurBeatAttackCD = 3f;
		// Nine guns, children 0 to 8, matching the nine gun sprites, gun items, gun models and
		// DataManager's nine gun save slots.
		player.PlayerFireScripts = (PlayerFire[])MakeElements (Child (player.transform, "PlayerFireScripts").transform, typeof (PlayerFire), 9);
		foreach (PlayerFire playerFire in player.PlayerFireScripts) {
			playerFire.MaxBulletNumber = playerFire.CurBulletNumber = 30;
		}
		Protege protege = Make<Protege> (level.transform, "Protege");
		protege.MaxHP = protege.CurHP = 100;
		MakeElements (Make<ObjectBuffer> (level.transform, "ObjectBuffer").transform, typeof (GameObject), 3);
		AllChapterManager allChapterManager = Root ("AllChapterManager").AddComponent<AllChapterManager> ();
		allChapterManager.ChapterManagerScripts = new ChapterManager[] { mainManager, branchManager };

		DataManager dataManager = Root ("DataManager").AddComponent<DataManager> ();
		// DataManager.Awake sizes its beat arm save arrays from this length, 4, so it must be set
		// before DataManager is activated. It also matches the four beat arm objects and slots
		// below.
		dataManager.BeatArmGainWithSaveMainCapter = new int[] { 0, 2, 4, 6 };
		// Three missions per chapter: 4 main chapters give 12 entries, and CheckIsMissionPass
		// reads index level * 3 + mission, so chapter 3 mission 2 is 11. The arrays are sized here
		// because Awake's LoadArray only overwrites existing entries.
		dataManager.SaveMainMissionPasses = new bool[mainManager.ChapterScripts.Length * 3];
		dataManager.SaveBranchMissionPasses = new bool[branchManager.ChapterScripts.Length * 3];
		// Makes BgAudioSource and EffectAudioSource as children with AudioSource components, which
		// the next line needs.
		MakeFields (dataManager);
		dataManager.BgAudioSource.loop = true;
		Root ("Payment").AddComponent<Payment> ();

		LoadPanel loadPanel = Root ("LoadPanel").AddComponent<LoadPanel> ();
		loadPanel.DataManagerScript = dataManager;
		loadPanel.TipStrings = new string[] { "拍打可以击退身边的僵尸", "狂暴值满了就能放狂暴技能", "护盾用完了可以在商店购买" };
		MakeFields (loadPanel);
		loadPanel.ProgressRTF.sizeDelta = new Vector2 (600f, 20f);

		SelectCapterPanel selectCapterPanel = Root ("SelectCapterPanel").AddComponent<SelectCapterPanel> ();
		// One button per chapter, so the counts come from the managers' chapter lists.
		MakeArrays (selectCapterPanel, mainManager.ChapterScripts.Length, "MainChapterBtns");
		MakeArrays (selectCapterPanel, branchManager.ChapterScripts.Length, "BranchChapterBtns");
		MakeFields (selectCapterPanel);
		// Make also fills the menu's own fields, which is why the next lines can reach its audio
		// switch objects.
		SelectCapterMenu selectCapterMenu = Make<SelectCapterMenu> (selectCapterPanel.transform, "SelectCapterMenu");
		selectCapterMenu.BgAudioToOnObj.SetActive (false);
		selectCapterMenu.EffectAudioToOnObj.SetActive (false);

		CapterPanel capterPanel = Root ("CapterPanel").AddComponent<CapterPanel> ();
		MakeArrays (capterPanel, 3, "MissionTexts", "MissionStarObjs");
		// Two of each, one per SceneI value, which MakeChapter keeps at 0 or 1.
		MakeArrays (capterPanel, 2, "SceneDayTextures", "SceneNightTextures");
		MakeFields (capterPanel);
		// Three difficulty children, one per zombie level 0 to 2.
		MakeElements (capterPanel.DifficultyParentRTF, typeof (GameObject), 3);

		GamePanel gamePanel = Root ("GamePanel").AddComponent<GamePanel> ();
		gamePanel.PlayerLevelNumSpriteType = NumSpriteTypeEnum.Yellow;
		gamePanel.ComboKillNumSpriteType = NumSpriteTypeEnum.Red;
		MakeArrays (gamePanel, 3, "PlayerLevelNumImages", "ComboKillNumImages");
		// Asset arrays get no parent object, and each element is named after the field plus its
		// index, as GunSprites0 to GunSprites8.
		MakeArrays (gamePanel, 9, "GunSprites");
		// Six prop hints, one per weight in Chapter.PropWeightClass.
		MakeArrays (gamePanel, 6, "PropHintSprites");
		MakeArrays (gamePanel, 4, "WinConditionSprites");
		MakeFields (gamePanel);
		MakeElements (gamePanel.CurWinConditionNumParentRTF, typeof (Image), 3);
		MakeElements (gamePanel.WinConditionNumParentRTF, typeof (Image), 3);
		gamePanel.PlayerViolentHintObj.AddComponent<TweenPosition> ();
		gamePanel.ZombieViolentHintObj.AddComponent<TweenScale> ();
		gamePanel.BossHintObj.AddComponent<TweenScale> ();
		gamePanel.BossHpRedRTF.sizeDelta = new Vector2 (300f, 20f);
		gamePanel.BeatMaskImage.fillAmount = gamePanel.RandomPropMaskImage.fillAmount = gamePanel.ShieldMaskImage.fillAmount = 0f;
		gamePanel.ViolentImage.fillAmount = gamePanel.ExpImage.fillAmount = 0f;
		gamePanel.CoinText.text = gamePanel.RandomPropCoinText.text = "0";
		// Starts on gun 0, the gun that a new save owns and equips.
		gamePanel.GunImage.sprite = gamePanel.GunSprites [0];
		foreach (GameObject obj in new GameObject[] { gamePanel.ComboKillObj, gamePanel.PropHintImage.gameObject, gamePanel.ProtegeHpObj, gamePanel.DeBuffPoisonObj,
			gamePanel.DeBuffSpeedObj, gamePanel.BuffSpeedObj, gamePanel.BuffAttackObj, gamePanel.BuffShieldObj, gamePanel.TrialGunObj }) {
			obj.SetActive (false);
		}

		BagPanel bagPanel = Root ("BagPanel").AddComponent<BagPanel> ();
		bagPanel.GunItems = new BagPanel.GunItemClass[9];
		// Setting IsRmb when i >= 6 marks guns 6 to 8, whose prices are 6, 10 and 15.
		int[] gunPrices = { 0, 500, 1000, 2000, 3000, 5000, 6, 10, 15 };
		for (int i = 0; i < 9; i++) {
			bagPanel.GunItems [i] = new BagPanel.GunItemClass { PriceNum = gunPrices [i], IsRmb = i >= 6 };
		}
		bagPanel.ShopItems = new BagPanel.ShopItemClass[] {
			new BagPanel.ShopItemClass { ShopItemType = BagPanel.ShopItemEnum.Shiled, PriceNum = 2, GainNum = 5 },
			new BagPanel.ShopItemClass { ShopItemType = BagPanel.ShopItemEnum.Coin, PriceNum = 2, GainNum = 1000 },
			new BagPanel.ShopItemClass { ShopItemType = BagPanel.ShopItemEnum.Coin, PriceNum = 4, GainNum = 3000 },
			new BagPanel.ShopItemClass { ShopItemType = BagPanel.ShopItemEnum.Coin, PriceNum = 6, GainNum = 6000 },
			new BagPanel.ShopItemClass { ShopItemType = BagPanel.ShopItemEnum.Coin, PriceNum = 10, GainNum = 12000 }
		};
		// Must run before the gun and beat arm loops, because it makes PlayerModelScript and the
		// three list parents those loops build under.
		MakeFields (bagPanel);
		PlayerModel playerModel = bagPanel.PlayerModelScript;
		playerModel.GunModels = new PlayerModel.GunModelClass[9];
		for (int i = 0; i < 9; i++) {
			playerModel.GunModels [i] = new PlayerModel.GunModelClass ();
			playerModel.GunModels [i].Objs = (GameObject[])MakeElements (Child (playerModel.transform, "GunModels" + i).transform, typeof (GameObject), 2);
			Array.ForEach (playerModel.GunModels [i].Objs, obj => obj.SetActive (false));
			// Gun slot i sits under the gun list as child "i" and has a buy button.
			MakeSlot (bagPanel.GunListParentTF, i, true);
		}
		playerModel.BeatArmObjs = (GameObject[])MakeElements (Child (playerModel.transform, "BeatArmObjs").transform, typeof (GameObject), 4);
		Array.ForEach (playerModel.BeatArmObjs, obj => obj.SetActive (false));
		for (int i = 0; i < 4; i++) {
			MakeSlot (bagPanel.BeatArmListParentTF, i, false);
		}
		for (int i = 0; i < 5; i++) {
			Transform shopTF = Child (bagPanel.ShopListParentTF, i.ToString ()).transform;
			Make<Text> (shopTF, "BuyText");
			Make<Text> (shopTF, "PriceText");
			Make<Button> (shopTF, "BuyButton");
		}
		// Writing SwitchObjs [0] and [1] relies on TitleItemClass creating its own two-element
		// array. Tab i pairs with the list at index i: guns, beat arms, shop.
		bagPanel.TitleItems = new BagPanel.TitleItemClass[3];
		GameObject[] listObjs = { bagPanel.GunListParentTF.gameObject, bagPanel.BeatArmListParentTF.gameObject, bagPanel.ShopListParentTF.gameObject };
		for (int i = 0; i < 3; i++) {
			Transform titleTF = Child (bagPanel.transform, "TitleItems" + i).transform;
			bagPanel.TitleItems [i] = new BagPanel.TitleItemClass ();
			bagPanel.TitleItems [i].ListObj = listObjs [i];
			bagPanel.TitleItems [i].SwitchObjs [0] = Make<Button> (titleTF, "Off").gameObject;
			bagPanel.TitleItems [i].SwitchObjs [1] = Child (titleTF, "On");
		}

		GiftPanel giftPanel = Root ("GiftPanel").AddComponent<GiftPanel> ();
		MakeFields (giftPanel);
		MakeFields (Root ("DeadPanel").AddComponent<DeadPanel> ());

		GameWinPanel gameWinPanel = Root ("GameWinPanel").AddComponent<GameWinPanel> ();
		// Main rewards: level 0 gives 100 coins and 50 exp, and level 2 gives 300 and 150. Branch,
		// with 60, gives 60 and 30 up to 180 and 90.
		gameWinPanel.MainChapterRewards = MakeRewards (100);
		gameWinPanel.BranchChapterRewards = MakeRewards (60);
		MakeArrays (gameWinPanel, 3, "MissionTexts", "MissionStarObjs", "StarEffectObj");
		MakeFields (gameWinPanel);
		// After MakeFields, these five are direct children of the panel named after their fields.
		// They move under OtherParentObj, which MakeFields also made, so this loop must come after
		// it.
		foreach (string name in new string[] { "MissionTexts", "MissionStarObjs", "StarEffectObj", "CoinText", "ExpText" }) {
			gameWinPanel.transform.Find (name).SetParent (gameWinPanel.OtherParentObj.transform);
		}
		for (int i = 0; i < 3; i++) {
			gameWinPanel.MissionStarObjs [i].AddComponent<TweenPosition> ();
			gameWinPanel.MissionStarObjs [i].AddComponent<TweenScale> ();
			gameWinPanel.StarEffectObj [i].SetActive (false);
		}
		gameWinPanel.WinObj.AddComponent<TweenPosition> ();
		gameWinPanel.WinObj.AddComponent<TweenScale> ();

		TeachPanel teachPanel = Root ("TeachPanel").AddComponent<TeachPanel> ();
		// Stage counts for teach type values 0 to 5. Their parents are named by the enum name, and
		// value 0 gets no stage objects.
		int[] stageNums = { 0, 4, 1, 2, 2, 1 };
		teachPanel.Teachs = new TeachPanel.TeachClass[stageNums.Length];
		for (int i = 0; i < stageNums.Length; i++) {
			teachPanel.Teachs [i] = new TeachPanel.TeachClass ();
			teachPanel.Teachs [i].StageObjs = (GameObject[])MakeElements (Child (teachPanel.transform, ((TeachTypeEnum)i).ToString ()).transform, typeof (GameObject), stageNums [i]);
		}
		teachPanel.TeachType = TeachTypeEnum.Null;
		MakeFields (Root ("ObjectBufferPanel").AddComponent<ObjectBufferPanel> ());

		UIManager uiManager = Root ("UIManager").AddComponent<UIManager> ();
		// These three are plain roots with no script and are not in the activation list, so they
		// stay hidden.
		uiManager.AboutPlaneObj = Root ("AboutPlane");
		uiManager.GameMenuPanelObj = Root ("GameMenuPanel");
		uiManager.JoystickObj = Root ("Joystick");
		uiManager.GamePanelObj = gamePanel.gameObject;
		uiManager.GiftPlaneObj = giftPanel.gameObject;
		uiManager.BagPanelScript = bagPanel;
		uiManager.LoadPanelScript = loadPanel;
		uiManager.SelectCapterPanelScript = selectCapterPanel;
		uiManager.CapterPanelScript = capterPanel;
		uiManager.WeaponUpPanelScript = Root ("WeaponUpPanel").AddComponent<WeaponUpPanel> ();
		uiManager.TeachPanelScropt = teachPanel;
		uiManager.NumSprites = new UIManager.NumSpriteClass[3];
		for (int i = 0; i < 3; i++) {
			uiManager.NumSprites [i] = new UIManager.NumSpriteClass ();
			// Ten sprites per set, named after enum value i plus "Num" and the index. They are
			// assets, so no parent is needed.
			uiManager.NumSprites [i].Sprites = (Sprite[])MakeElements (null, typeof (Sprite), 10, (NumSpriteTypeEnum)i + "Num");
		}
		MakeFields (uiManager);

		// The list order is the wake order: DataManager.Awake loads the save before the UI and
		// panels wake. The level and the other panels stay inactive until game code opens them.
		foreach (string name in new string[] { "MainCamera", "DataManager", "UIManager", "Payment", "AllChapterManager", "TeachPanel", "ObjectBufferPanel", "LoadPanel" }) {
			Host.Find (name).SetActive (true);
		}
	}
	/// <summary>
	/// An inactive top object; its scripts wake when it is activated.
	/// </summary>
	static GameObject Root (string name) {
		GameObject obj = new GameObject (name);
		// Deactivated before any script is added, so no Awake runs until Build has wired the
		// fields and the final loop activates the object.
		obj.SetActive (false);
		return obj;
	}
	/// <summary>
	/// A child object.
	/// </summary>
	static GameObject Child (Transform parent, string name) {
		GameObject obj = new GameObject (name);
		obj.transform.SetParent (parent);
		return obj;
	}
	/// <summary>
	/// Whether a field of that type holds an asset rather than an object of the scene.
	/// </summary>
	static bool IsAsset (Type type) {
		// Sprite and Texture fields count as assets. Anything that is a GameObject or a Component,
		// Transform included, is a scene object.
		return type != typeof (GameObject) && !typeof (Component).IsAssignableFrom (type);
	}
	/// <summary>
	/// What a field of that type holds, named after it: a placeholder asset, an object, or a child
	/// object with that component, whose own unset fields are made too.
	/// </summary>
	static object Make (Transform parent, string name, Type type) {
		if (IsAsset (type)) {
			// Assets are made directly through a constructor that takes the name, so they get no
			// parent and sit in no hierarchy.
			return Activator.CreateInstance (type, name);
		}
		GameObject obj = Child (parent, name);
		// A Transform field gets the new child's own transform rather than an added component.
		if (type == typeof (GameObject) || typeof (Transform).IsAssignableFrom (type)) {
			return type == typeof (GameObject) ? (object)obj : obj.transform;
		}
		// AddComponent<T> is called by reflection because the type is only known at run time.
		Component component = (Component)typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (type).Invoke (obj, null);
		// Only scripts from the game's assembly are filled further, so Unity components such as
		// Text or Button keep their defaults.
		if (type.Assembly == typeof (GamePanel).Assembly) {
			MakeFields (component);
		}
		return component;
	}
	/// <summary>
	/// A child object with that component.
	/// </summary>
	static T Make<T> (Transform parent, string name) {
		return (T)Make (parent, name, typeof (T));
	}
	/// <summary>
	/// Fills each unset public field of a script that holds an object or an asset.
	/// </summary>
	static void MakeFields (Component script) {
		foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			// Only null fields are filled, so references set before the call, such as LoadPanel's
			// DataManagerScript, are kept. Arrays are not UnityEngine.Object, so array fields are
			// left to MakeArrays.
			if (field.GetValue (script) == null && typeof (UnityEngine.Object).IsAssignableFrom (field.FieldType)) {
				field.SetValue (script, Make (script.transform, field.Name, field.FieldType));
			}
		}
	}
	/// <summary>
	/// Elements made as children "0", "1", ... of a parent; assets are named prefix plus index.
	/// </summary>
	static Array MakeElements (Transform parent, Type type, int count, string prefix = "") {
		Array array = Array.CreateInstance (type, count);
		for (int i = 0; i < count; i++) {
			// Scene elements are children named "0", "1" and so on, while assets take the prefix,
			// so prefix GunSprites with count 3 gives GunSprites0 to GunSprites2. Parent may be
			// null only for assets.
			array.SetValue (Make (parent, IsAsset (type) ? prefix + i : i.ToString (), type), i);
		}
		return array;
	}
	/// <summary>
	/// Fills array fields of a script with count elements each, under a child named after the field.
	/// </summary>
	static void MakeArrays (Component script, int count, params string[] names) {
		foreach (string name in names) {
			FieldInfo field = script.GetType ().GetField (name);
			Type type = field.FieldType.GetElementType ();
			// Scene elements are grouped under a child named after the field; assets need no
			// parent.
			Transform parent = IsAsset (type) ? null : Child (script.transform, name).transform;
			field.SetValue (script, MakeElements (parent, type, count, name));
		}
	}
	/// <summary>
	/// A bag slot as BagPanel finds it: a button with its equip, buy, background and star parts.
	/// </summary>
	static void MakeSlot (Transform parent, int i, bool isGun) {
		Transform slotTF = Make<Button> (parent, i.ToString ()).transform;
		foreach (string name in new string[] { "EquipOn", "BG_ON", "BG" }) {
			Child (slotTF, name);
		}
		Make<Button> (slotTF, "EquipOff");
		Make<Button> (slotTF, "AttributeButton");
		// Gun slots hold a buy button with its text, while beat arm slots only have a text.
		if (isGun) {
			Make<Text> (Make<Button> (slotTF, "BuyButton").transform, "BuyGunText");
		} else {
			Make<Text> (slotTF, "Text");
		}
		MakeElements (Child (Child (slotTF, "Star").transform, "StarY").transform, typeof (GameObject), 5);
	}
	/// <summary>
	/// A chapter with three missions, an even prop weighting and its scene by index.
	/// </summary>
	static Chapter MakeChapter (Transform parent, ChapterTargetTypeEnum targetType, int zombieLevel, bool isNight, int nmber) {
		// Counted before the chapter is added, so it is this chapter's index in its list: the
		// third main chapter gets 2.
		int chapterI = parent.childCount;
		Chapter chapter = Make<Chapter> (parent, chapterI.ToString ());
		chapter.TargetType = targetType;
		chapter.ZombieLevel = zombieLevel;
		chapter.IsNight = isNight;
		chapter.Nmber = nmber;
		// Alternates 0 and 1, selecting between CapterPanel's two day and two night scene
		// textures.
		chapter.SceneI = chapterI % 2;
		chapter.WinPointTime = 90f;
		chapter.LoopPoint = 5;
		chapter.Missions = new Chapter.MissionClass[] {
			new Chapter.MissionClass { MissionType = Chapter.MissionTypeEnum.KillZombie, Number = 50 },
			new Chapter.MissionClass { MissionType = Chapter.MissionTypeEnum.ComboKill, Number = 10 },
			new Chapter.MissionClass { MissionType = Chapter.MissionTypeEnum.KeepHP, Number = 50 }
		};
		// The weights add up to 100, which SetStartChapter stores as AllPropWeight.
		chapter.PropWeight = new Chapter.PropWeightClass { Bomb = 10, Bullet = 20, Gear = 20, GunBox = 10, HP = 20, Shield = 20 };
		return chapter;
	}
	/// <summary>
	/// Rewards for zombie levels 0 to 2, rising with the level.
	/// </summary>
	static GameWinPanel.RewardClass[] MakeRewards (int coinNum) {
		GameWinPanel.RewardClass[] rewards = new GameWinPanel.RewardClass[3];
		for (int i = 0; i < 3; i++) {
			// Integer division: coinNum 60 gives 30 exp at level 0 and 90 at level 2, since each
			// level multiplies by i + 1.
			rewards [i] = new GameWinPanel.RewardClass { CoinNum = coinNum * (i + 1), ExpNum = coinNum / 2 * (i + 1), CoinUpWithStarNum = 20, ExpUpWithStarNum = 10 };
		}
		return rewards;
	}
}
