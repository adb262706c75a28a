using UnityEngine;

/// <summary>
/// 关卡中的玩家：HP、枪、狂暴和各种增益减益。
/// </summary>
public class Player : MonoBehaviour {
	/// <summary>
	/// 玩家状态类型枚举。
	/// </summary>
	public enum PlayerStateTypeEnum {
		Idle,
		Dead,
		Celebrate
	}
	/// <summary>
	/// 单例。
	/// </summary>
	public static Player Self;
	/// <summary>
	/// 玩家状态类型。
	/// </summary>
	public PlayerStateTypeEnum PlayerStateType;
	/// <summary>
	/// 当前HP。
	/// </summary>
	public int CurHP;
	/// <summary>
	/// 最大HP。
	/// </summary>
	public int MaxHP;
	/// <summary>
	/// 升下一级所需经验。
	/// </summary>
	public int MaxEXP;
	/// <summary>
	/// 当前手持的枪I。
	/// </summary>
	public int CurGunI;
	/// <summary>
	/// 每把枪的开火脚本。
	/// </summary>
	public PlayerFire[] PlayerFireScripts;
	/// <summary>
	/// 连击数。
	/// </summary>
	public int ComboKill;
	/// <summary>
	/// 当前狂暴值。
	/// </summary>
	public int CurViolent;
	/// <summary>
	/// 最大狂暴值。
	/// </summary>
	public int MaxViolent;
	/// <summary>
	/// 是否狂暴。
	/// </summary>
	public bool IsViolent;
	/// <summary>
	/// 狂暴持续时间。
	/// </summary>
	public float ViolentTime;
	/// <summary>
	/// 狂暴剩余时间。
	/// </summary>
	float TempViolentTime;
	/// <summary>
	/// 是否换弹。
	/// </summary>
	public bool IsReload;
	/// <summary>
	/// 是否欢呼。
	/// </summary>
	public bool IsCelebrate;
	/// <summary>
	/// 欢呼持续的真实时间。
	/// </summary>
	public float CelebrateTime;
	/// <summary>
	/// 欢呼剩余时间。
	/// </summary>
	float TempCelebrateTime;
	/// <summary>
	/// 是否无敌（炸弹道具）。
	/// </summary>
	public bool IsInvincible;
	/// <summary>
	/// 无敌剩余时间。
	/// </summary>
	public float TempInvincibleTime;
	/// <summary>
	/// 是否中毒。
	/// </summary>
	public bool IsDeBuffPoison;
	/// <summary>
	/// 中毒剩余时间。
	/// </summary>
	public float TempDeBuffPoisonTime;
	/// <summary>
	/// 本次中毒的时间。
	/// </summary>
	public float CurDeBuffPoinsonTime;
	/// <summary>
	/// 是否减速。
	/// </summary>
	public bool IsDeBuffSpeed;
	/// <summary>
	/// 减速剩余时间。
	/// </summary>
	public float TempDeBuffSpeedTime;
	/// <summary>
	/// 本次减速的时间。
	/// </summary>
	public float CurDeBuffSpeedTime;
	/// <summary>
	/// 是否加速。
	/// </summary>
	public bool IsBuffSpeed;
	/// <summary>
	/// 加速剩余时间。
	/// </summary>
	public float TempBuffSpeedTime;
	/// <summary>
	/// 本次加速的时间。
	/// </summary>
	public float CurBuffSpeedTime;
	/// <summary>
	/// 加速倍数。
	/// </summary>
	public float BuffSpeedMultiple;
	/// <summary>
	/// 是否加暴击。
	/// </summary>
	public bool IsBuffCritical;
	/// <summary>
	/// 加暴击剩余时间。
	/// </summary>
	public float TempBuffCriticalTime;
	/// <summary>
	/// 本次加暴击的时间。
	/// </summary>
	public float CurBuffCriticalTime;
	/// <summary>
	/// 暴击率。
	/// </summary>
	public float BuffCriticalRate;
	/// <summary>
	/// 是否有护盾。
	/// </summary>
	public bool IsBuffShield;
	/// <summary>
	/// 护盾剩余时间。
	/// </summary>
	public float TempBuffShieldTime;
	/// <summary>
	/// 护盾时间。
	/// </summary>
	public float BuffShieldTime;
	/// <summary>
	/// 是否在试用枪。
	/// </summary>
	public bool IsTrial;
	/// <summary>
	/// 试用剩余时间。
	/// </summary>
	public float TempTrialTime;
	/// <summary>
	/// 试用时间。
	/// </summary>
	public float TrialTime;
	/// <summary>
	/// 拍打冷却剩余时间。
	/// </summary>
	public float TempBeatTime;
	/// <summary>
	/// 拍打冷却时间。
	/// </summary>
	public float CurBeatAttackCD;

	/// <summary>
	/// 设置单例。
	/// </summary>
	void Awake () {
		Self = this;
	}
	/// <summary>
	/// 各计时器递减，到0时状态结束。
	/// </summary>
	void Update () {
		float deltaTime = DataManager.DeltaTime;
		IsDeBuffPoison = IsDeBuffPoison && UpdateTime (ref TempDeBuffPoisonTime, deltaTime);
		IsDeBuffSpeed = IsDeBuffSpeed && UpdateTime (ref TempDeBuffSpeedTime, deltaTime);
		IsBuffSpeed = IsBuffSpeed && UpdateTime (ref TempBuffSpeedTime, deltaTime);
		IsBuffCritical = IsBuffCritical && UpdateTime (ref TempBuffCriticalTime, deltaTime);
		IsBuffShield = IsBuffShield && UpdateTime (ref TempBuffShieldTime, deltaTime);
		IsInvincible = IsInvincible && UpdateTime (ref TempInvincibleTime, deltaTime);
		UpdateTime (ref TempBeatTime, deltaTime);
		if (IsViolent) {
			IsViolent = UpdateTime (ref TempViolentTime, deltaTime);
			CurViolent = (int)(MaxViolent * TempViolentTime / ViolentTime);
		}
		if (IsReload) {
			PlayerFireScripts [CurGunI].CurBulletNumber = PlayerFireScripts [CurGunI].MaxBulletNumber;
			IsReload = false;
		}
		// 试用结束时换回装备的枪，并提供购买试用的枪。
		if (IsTrial && !UpdateTime (ref TempTrialTime, deltaTime)) {
			int trialGunI = CurGunI;
			ChangeGunInGame (DataManager.Self.SaveEquipGunI, false);
			GamePanel.Self.SetShowBuyTrial (trialGunI);
		}
		if (IsCelebrate && !UpdateTime (ref TempCelebrateTime, DataManager.UnscaledDeltaTime)) {
			IsCelebrate = false;
			PlayerStateType = PlayerStateTypeEnum.Idle;
		}
	}
	/// <summary>
	/// 计时器减去时间（不低于0），返回是否还有剩余。
	/// </summary>
	bool UpdateTime (ref float tempTime, float deltaTime) {
		tempTime = System.Math.Max (tempTime - deltaTime, 0f);
		return tempTime > 0f;
	}
	/// <summary>
	/// 设置暴击增益。
	/// </summary>
	public void SetBuffCritical (float rate, float time) {
		BuffCriticalRate = rate;
		IsBuffCritical = true;
		CurBuffCriticalTime = TempBuffCriticalTime = time;
	}
	/// <summary>
	/// 设置加速增益。
	/// </summary>
	public void SetBuffSpeed (float multiple, float time) {
		BuffSpeedMultiple = multiple;
		IsBuffSpeed = true;
		CurBuffSpeedTime = TempBuffSpeedTime = time;
	}
	/// <summary>
	/// 设置护盾。
	/// </summary>
	public void SetBuffShield () {
		IsBuffShield = true;
		TempBuffShieldTime = BuffShieldTime;
	}
	/// <summary>
	/// 炸弹道具：无敌一段时间。
	/// </summary>
	public void SetBombPropEffect (float time) {
		IsInvincible = true;
		TempInvincibleTime = time;
	}
	/// <summary>
	/// 补满HP。
	/// </summary>
	public void SetRecoverHPEffect () {
		CurHP = MaxHP;
	}
	/// <summary>
	/// 拍打，开始冷却。
	/// </summary>
	public void SetBeatStart () {
		TempBeatTime = CurBeatAttackCD;
	}
	/// <summary>
	/// 进入狂暴，狂暴值随时间耗尽。
	/// </summary>
	public void SetViolent () {
		IsViolent = true;
		TempViolentTime = ViolentTime;
	}
	/// <summary>
	/// 换枪；试用的枪在试用时间后换回装备的枪。
	/// </summary>
	public void ChangeGunInGame (int gunI, bool isTrial) {
		CurGunI = gunI;
		IsTrial = isTrial;
		TempTrialTime = TrialTime;
	}
	/// <summary>
	/// 欢呼：游戏时间停止，欢呼按真实时间结束。
	/// </summary>
	public void SetCelebrate () {
		IsCelebrate = true;
		PlayerStateType = PlayerStateTypeEnum.Celebrate;
		Time.timeScale = 0f;
		TempCelebrateTime = CelebrateTime;
	}
	/// <summary>
	/// 增加经验，每满MaxEXP升一级。
	/// </summary>
	public void UpEXP (int exp) {
		DataManager.Self.SavePlayerExp += exp;
		while (DataManager.Self.SavePlayerExp >= MaxEXP) {
			DataManager.Self.SavePlayerExp -= MaxEXP;
			DataManager.Self.SavePlayerLevel++;
		}
	}
	/// <summary>
	/// 复活：HP补满，回到待机。
	/// </summary>
	public void SetRevive () {
		CurHP = MaxHP;
		PlayerStateType = PlayerStateTypeEnum.Idle;
	}
}
