/*
 * Shows at most one stage hint of one tutorial at a time. The TeachType setter is the only place
 * that applies visibility, and it reads CurStageI, so the stage must be set first.
 * SetStartNextTeach either advances the running tutorial or starts an unseen one, and SetSeen
 * marks it seen in DataManager.
 */
using UnityEngine;

/// <summary>
/// 教学界面：每种教学的各阶段提示，只显示当前阶段的。
/// </summary>
public class TeachPanel : MonoBehaviour {
	/// <summary>
	/// class:一种教学。
	/// </summary>
	[System.Serializable]
	public class TeachClass {
		/// <summary>
		/// 各阶段的提示Objs。
		/// </summary>
		public GameObject[] StageObjs;
	}
	/// <summary>
	/// 各教学，按TeachTypeEnum排列。
	/// </summary>
	public TeachClass[] Teachs;
	/// <summary>
	/// 当前阶段I。
	/// </summary>
	[System.NonSerialized]
	public int CurStageI = -1;
	/// <summary>
	/// 当前教学类型。
	/// </summary>
	TeachTypeEnum CurTeachType;

	/// <summary>
	/// 当前教学类型，设置后只显示当前阶段的提示。
	/// </summary>
	public TeachTypeEnum TeachType {
		get { return CurTeachType; }
		set {
			CurTeachType = value;
			// Every tutorial's objects are visited, so assigning a new type also hides the
			// previous tutorial's hint.
			for (int i = 0; i < Teachs.Length; i++) {
				for (int j = 0; j < Teachs [i].StageObjs.Length; j++) {
					Teachs [i].StageObjs [j].SetActive (i == (int)CurTeachType && j == CurStageI);
				}
			}
		}
	}
	/// <summary>
	/// 进行中的教学进入下一阶段，过了最后阶段结束；没有教学进行且没看过时从阶段0开始并记为看过。
	/// </summary>
	public void SetStartNextTeach (TeachTypeEnum teachType) {
		if (TeachType == teachType) {
			CurStageI++;
			// For example, with 3 stages at stage 2, CurStageI becomes 3, which is not below 3, so
			// the type becomes Null and all hints hide.
			TeachType = CurStageI < Teachs [(int)teachType].StageObjs.Length ? teachType : TeachTypeEnum.Null;
		} else if (TeachType == TeachTypeEnum.Null && !SetSeen (teachType)) {
			// The stage is reset before assigning the type, because the setter reads CurStageI.
			CurStageI = 0;
			TeachType = teachType;
		}
	}
	/// <summary>
	/// 记为看过并保存，返回之前是否看过。游戏教学不存档，由IsTeachGame记录。
	/// </summary>
	bool SetSeen (TeachTypeEnum teachType) {
		DataManager data = DataManager.Self;
		bool isSeen = false;
		switch (teachType) {
		case TeachTypeEnum.Game:
			isSeen = data.IsTeachGame;
			data.IsTeachGame = true;
			break;
		case TeachTypeEnum.SelectCapter:
			isSeen = data.SaveIsTeachSelectCapter;
			data.SaveIsTeachSelectCapter = true;
			break;
		case TeachTypeEnum.Bag:
			isSeen = data.SaveIsTeachBag;
			data.SaveIsTeachBag = true;
			break;
		case TeachTypeEnum.Bag1:
			isSeen = data.SaveIsTeachBag1;
			data.SaveIsTeachBag1 = true;
			break;
		case TeachTypeEnum.Violent:
			isSeen = data.SaveIsTeachViolent;
			data.SaveIsTeachViolent = true;
			break;
		}
		// The data is saved only when a flag changes from false, so repeat calls write nothing.
		if (!isSeen) {
			data.SetSaveData ();
		}
		return isSeen;
	}
	/// <summary>
	/// 若该阶段的提示正在显示，则隐藏它。
	/// </summary>
	public void SetHandHideLastTeach (TeachTypeEnum teachType, int stageI) {
		if (TeachType == teachType && CurStageI == stageI) {
			// Only the object is hidden; the type and stage stay, so CheckRepeat still reports the
			// tutorial and the next call advances it.
			Teachs [(int)teachType].StageObjs [stageI].SetActive (false);
		}
	}
	/// <summary>
	/// 该教学是否正在进行。
	/// </summary>
	public bool CheckRepeat (TeachTypeEnum teachType) {
		return TeachType == teachType;
	}
}
