/// <summary>
/// 数字图片类型。
/// </summary>
public enum NumSpriteTypeEnum {
	White,
	Yellow,
	Red
}

/// <summary>
/// 背包界面标签。
/// </summary>
public enum BagPanelTitleEnum {
	Gun,
	BeatArm,
	Shop
}

/// <summary>
/// 章节胜利条件类型。
/// </summary>
public enum ChapterTargetTypeEnum {
	Survival,
	KillNuber,
	Protect,
	KillBoss
}

/// <summary>
/// 章节类型。
/// </summary>
public enum ChapterTypeEnum {
	Main,
	Branch
}

/// <summary>
/// 教学类型。
/// </summary>
public enum TeachTypeEnum {
	Null,
	Game,
	SelectCapter,
	Bag,
	Bag1,
	Violent
}
