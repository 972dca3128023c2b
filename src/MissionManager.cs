/*
 * Holds the route map of the current mission and decides whether the player's catch so far meets
 * the active solo mission's goal. The Mission property hands out one shared MissionData, and its
 * Map is refreshed from the serialized field on every read. IsSoloMissionClear reads the mission
 * row from GameManager and then checks each target fish in turn with IsConditionMet.
 * IsConditionMet compares PlayerManager's counts or weights with the row's thresholds.
 */
using UnityEngine;

/// <summary>
/// 現在のミッション（ステージ）の情報。プレイヤーが移動する経路のマップを持つ。
/// </summary>
public class MissionManager : Singleton<MissionManager>
{
	/// <summary>
	/// ミッション情報
	/// </summary>
	public class MissionData
	{
		public Map Map;		// 移動経路のマップ
	}

	[SerializeField] private Map m_Map;

	private MissionData mMission = new MissionData();

	/// <summary>
	/// 現在のミッション
	/// </summary>
	public MissionData Mission
	{
		get
		{
			// Copied on each read, so callers always see the current serialized map even though
			// the same MissionData object is returned every time.
			mMission.Map = m_Map;
			return mMission;
		}
	}

	/// <summary>
	/// ソロミッションの条件を今の釣果で満たしたか（キャスト数の制限で失敗を決める時と同じ条件。
	/// 魚の指定があれば指定の魚ごとに満たすこと）
	/// </summary>
	public bool IsSoloMissionClear()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		MissionInfoTbl.MissionInfo mi = gm.GetMissionInformation;
		// Outside a solo mission the answer is false, so callers need not check the game status
		// first.
		if (gm.GameStatus != GameManager.GameStatusNum.Mission || mi.missionType != GameManager.MissionType.Solo_Mission) return false;
		// A mission with no target fish never counts as cleared here.
		if (mi.targetFishName == null || mi.targetFishName.Length == 0) return false;
		for (int i = 0; i < mi.targetFishName.Length; i++)
		{
			// Every listed target must pass, and the first one that fails ends the check.
			if (!IsConditionMet(mi, mi.targetFishName[i])) return false;
		}
		return true;
	}

	private bool IsConditionMet(MissionInfoTbl.MissionInfo mi, FishManager.FishType target)
	{
		PlayerManager pm = Singleton<PlayerManager>.Instance;
		LocalizeInfoData localize = Singleton<GameManager>.Instance.LocalizeInfo;
		// Any switches each check to the player's overall totals instead of the counts for one
		// fish type.
		bool any = target == FishManager.FishType.Any;
		switch (mi.conditionType)
		{
		case GameManager.ConditionType.Solo_FishNum:
			return (any ? pm.getFishNum() : pm.getFishNum(target)) >= mi.necessaryFishNum;
		case GameManager.ConditionType.Solo_FishTotalWeigtht:
			return (any ? pm.getTotalWeight() : pm.getTotalWeight(target)) >= mi.fishGrossWeight;
		case GameManager.ConditionType.Solo_FishNumKide:
			// The kind count ignores the target, so when there are several targets each pass sees
			// the same number.
			return pm.getFishKindNum() >= mi.necessaryFishNum;
		case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
			return (any ? pm.getFishNum((float)mi.necessaryFishWeight) : pm.getFishNum(target, (float)mi.necessaryFishWeight)) >= mi.necessaryFishNum;
		case GameManager.ConditionType.Solo_FishSize:
			float length = localize.GetFtToLength(mi.necessaryFishLength, !any);
			return (any ? pm.getFishNum_Length(length) : pm.getFishNum_Length(target, length)) >= mi.necessaryFishNum;
		case GameManager.ConditionType.Solo_FishSizeType:
			return (any ? pm.getFishNum_SizeType(mi.necessarySizeType) : pm.getFishNum_SizeType(target, mi.necessarySizeType)) >= mi.necessaryFishNum;
		}
		// Condition types not handled above never clear.
		return false;
	}
}
