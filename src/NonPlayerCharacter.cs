/*
 * Start chooses the mode once. In a tournament it takes the opponent's replay log picked by NPC
 * number and puts the boat at a move spot. In a VS mission it loads the NPC's catch table and
 * places the boat from the mission data. Any other case leaves mNpcId at -1, so Update does
 * nothing. Each frame Update reads the game time from StageFlow and runs either ReplayFishing or
 * DataFishing. Both end in SetGetFish, which reports the catch to NPCManager and moves the boat to
 * the next spot.
 */
using UnityEngine;

/// <summary>
/// NPC の釣り人 (NPCManager が NPC/NPCBoat から作るボートに一人)。
/// VS ミッションでは NPC データ (NPCManager.BaseNPCData の npcActorNum 行) の確率で、NPC 釣果時刻の候補
/// (Bass3Define.NpcFishingTime) ごとに魚を釣る。大会では相手の釣果ログ (TournamentReplayDataNpc) の時刻どおりに釣る。
/// ボートはミッションでは NPC の設定の位置と向きから、大会では NPC の移動先 (NPCMoveManager) から出て、釣るたびに次の
/// 移動先へ移る。釣った魚は NPCManager.SetGetFish に渡し、順位を更新する。ゲーム内時間が止まっている間と NpcPauseFlag が
/// 下りている間 (結果の画面) は釣らない。
/// メニュー画面でボートが置き直される時は resetMenuInit で置いた時の姿勢と待機モーションに戻る。
/// </summary>
public class NonPlayerCharacter : MonoBehaviour
{
	/// <summary>
	/// Example: a 40 cm fish weighs 0.00001 × 40³ = 0.00001 × 64000 = 0.64 kg.
	/// </summary>
	private const float WeightRate = 0.00001f;	// 長さ(cm)の3乗から重さ(kg) (Fish と同じ)
	/// <summary>
	/// Example: a logged weight of 152 becomes 1.52.
	/// </summary>
	private const float ReplayRate = 100.0f;	// 釣果ログの重さ・長さは ×100

	private Vector3 mInitLocalPosition;
	private Quaternion mInitLocalRotation;

	/// <summary>
	/// Start assigns this only as its last step, so every early return in Start keeps the NPC idle.
	/// </summary>
	private int mNpcId = -1;					// NPCManager の NPC 番号 (-1 なら釣らない)
	private NPCInfoTbl.NPCInfo mNpcInfo;		// VS: 釣果データ
	private int mTimeIndex = 0;					// VS: 次の釣果時刻の候補
	private TournamentReplayData mReplay;		// 大会: 相手の釣果ログ
	private bool[] mIsReplayed;					// 大会: 釣り終えたログ

	void Awake()
	{
		mInitLocalPosition = transform.localPosition;
		mInitLocalRotation = transform.localRotation;
	}

	void Start()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		if (gm.getCurrentMenuMainTitleScene() || !Singleton<NPCManager>.IsCreateAlive)
		{
			return;
		}
		NPCManager manager = Singleton<NPCManager>.Instance;
		int id = manager.GetNpcId();
		if (gm.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			// 1 人目は NpcAId、2 人目は NpcBId の相手
			int replayId = id == 0 ? gm.NpcAId : gm.NpcBId;
			// An out-of-range replay index returns before mNpcId is set, so this NPC never fishes.
			if (replayId < 0 || replayId >= gm.TournamentReplayDataNpc.Length)
			{
				return;
			}
			mReplay = gm.TournamentReplayDataNpc[replayId];
			// There is one flag per log entry, so each entry is caught at most once even though
			// ReplayFishing rescans the whole log every frame.
			mIsReplayed = new bool[mReplay.PlayDataTime.Length];
			// 大会のボートは NPC の移動先 (プレイヤーから見えない所) から出る
			MoveBoat(Singleton<NPCMoveManager>.Instance.GetMovePos(id), manager.getNpcObjectTop(id).transform);
		}
		else if (gm.GameStatus == GameManager.GameStatusNum.Mission || gm.GameStatus == GameManager.GameStatusNum.VS)
		{
			MissionInfoTbl.MissionInfo info = gm.GetMissionInformation;
			if (info.missionType != GameManager.MissionType.VS_Mission || info.npcDataNum == null || id >= info.npcDataNum.Length)
			{
				return;
			}
			mNpcInfo = manager.BaseNPCData.NpcInfoTable.getFishInfo(info.npcDataNum[id].npcActorNum);
			// ミッションのボートは NPC の設定の位置と向きから出る
			Transform boat = manager.getNpcObjectTop(id).transform;
			boat.position = new Vector3(info.npcDataNum[id].postionNumX, boat.position.y, info.npcDataNum[id].postionNumZ);
			boat.eulerAngles = new Vector3(0.0f, info.npcDataNum[id].rotationY, 0.0f);
		}
		else
		{
			return;
		}
		mNpcId = id;
	}

	void Update()
	{
		// Fishing continues only while NpcPauseFlag is true and a StageFlow exists to supply the
		// game time.
		if (mNpcId < 0 || !Singleton<GameManager>.Instance.NpcPauseFlag || !Singleton<StageFlow>.IsCreateAlive)
		{
			return;
		}
		float time = Singleton<StageFlow>.Instance.getGameTime();
		if (mReplay != null)
		{
			ReplayFishing(time);
		}
		else
		{
			DataFishing(time);
		}
	}

	/// <summary>
	/// 大会: 時刻 (ゲーム内の分) の来たログの魚を釣る。時刻か重さが負の枠は空き
	/// </summary>
	private void ReplayFishing(float time)
	{
		for (int i = 0; i < mIsReplayed.Length; i++)
		{
			// This skips entries already caught, empty slots (time 0 or less, or negative weight)
			// and entries whose time has not come. Several due entries can all be caught in the
			// same frame.
			if (mIsReplayed[i] || mReplay.PlayDataTime[i] <= 0 || mReplay.PlayDataWeight[i] < 0 || time < mReplay.PlayDataTime[i])
			{
				continue;
			}
			mIsReplayed[i] = true;
			SetGetFish((FishManager.FishType)mReplay.PlayDataFishKind[i], mReplay.PlayFishSize[i],
				mReplay.PlayDataWeight[i] / ReplayRate, mReplay.PlayDataLength[i] / ReplayRate);
		}
	}

	/// <summary>
	/// VS: 釣果時刻の候補が来るたびに、フィッシュオンの確率で釣る。魚はそれぞれのフィッシュオンの確率、
	/// 大きさはサイズの確率(大きい方から並ぶ、最後が Small)で選ぶ
	/// </summary>
	private void DataFishing(float time)
	{
		int row = Singleton<GameManager>.Instance.NpcFishingTimeIndex(mNpcId);
		// The while loop catches up. If several candidate times passed since the last frame, each
		// one gets its own roll. Example: with fishCatchEstablishment 30, Random.Range(0, 100)
		// yields 0 to 99, and only 0 to 29 catch, which is a 30% chance.
		while (mTimeIndex < Bass3Define.NpcFishingTimeIndexMaxX && time >= Bass3Define.NpcFishingTime[row, mTimeIndex])
		{
			mTimeIndex++;
			NPCInfoTbl.NpcFishInfo[] fishInfo = mNpcInfo.fishInfo;
			if (fishInfo == null || fishInfo.Length == 0 || Random.Range(0, 100) >= mNpcInfo.fishCatchEstablishment)
			{
				continue;
			}
			int[] fishRate = new int[fishInfo.Length];
			for (int i = 0; i < fishInfo.Length; i++)
			{
				fishRate[i] = fishInfo[i].fishOnEstablishment;
			}
			NPCInfoTbl.NpcFishInfo fish = fishInfo[Choose(fishRate)];
			int[] sizeRate = fish.fishSizeEstablishment;
			// This defaults to the last, smallest size when the fish has no size rates.
			int size = SchoolChild.SizeNum - 1;
			if (sizeRate != null && sizeRate.Length > 0)
			{
				// Size rates are listed largest first and end at Small, so they are aligned to the
				// end of the size range. Example: if SizeNum were 4 and there were two rates,
				// picks 0 and 1 would map to sizes 2 and 3.
				size = Mathf.Clamp(SchoolChild.SizeNum - sizeRate.Length + Choose(sizeRate), 0, SchoolChild.SizeNum - 1);
			}
			float length = FishLength(fish.fishName, size);
			SetGetFish(fish.fishName, size, WeightRate * length * length * length, length);
		}
	}

	/// <summary>
	/// 確率の表から一つ選ぶ (合計に対する割合。合計が 0 なら先頭)
	/// </summary>
	private static int Choose(int[] rate)
	{
		// This is a weighted pick in which negative weights count as 0. Example: for rates {50,
		// 30, 20} the total is 100. A roll of 65 minus 50 leaves 15, minus 30 leaves -15, so index
		// 1 is returned.
		int total = 0;
		for (int i = 0; i < rate.Length; i++)
		{
			total += Mathf.Max(rate[i], 0);
		}
		int value = total > 0 ? Random.Range(0, total) : 0;
		for (int i = 0; i < rate.Length; i++)
		{
			value -= Mathf.Max(rate[i], 0);
			if (value < 0)
			{
				return i;
			}
		}
		// When every rate is 0 or negative, value stays 0 and never goes below zero, so execution
		// lands here and the first entry is returned.
		return 0;
	}

	/// <summary>
	/// サイズ帯 (FishInfo の SizeRange) の中の長さ(cm)。帯の下限は一つ小さい帯の上限 (Fish と同じ)
	/// </summary>
	private static float FishLength(FishManager.FishType fishType, int size)
	{
		// This is the fallback when no table band is usable: 50 cm bands counted down from the
		// largest size. Example: if SizeNum were 4, size 3 gives 0 to 50 cm and size 0 gives 150
		// to 200 cm.
		float max = 50.0f * (SchoolChild.SizeNum - size);
		float min = max - 50.0f;
		FishExcelData data = Singleton<FishManager>.IsCreateAlive ? Singleton<FishManager>.Instance.FishExcelData : null;
		if (data != null && data.BassFishData != null && (int)fishType >= 0 && (int)fishType < data.BassFishData.Length)
		{
			FishExcelData.SizeRangeData[] range = data.BassFishData[(int)fishType].SizeRange;
			if (range != null && size < range.Length && range[size].Total > 0.0f)
			{
				max = range[size].Total;
				// The lowest band has no smaller band below it, so it uses 60% of its own top,
				// e.g. 30 cm under a 50 cm top.
				min = size + 1 < range.Length ? range[size + 1].Total : max * 0.6f;
			}
		}
		// The clamp keeps the lower bound between 0 and max, so the range can never be reversed.
		return Random.Range(Mathf.Clamp(min, 0.0f, max), max);
	}

	/// <summary>
	/// 釣った魚を NPCManager に渡して、順位を更新する
	/// </summary>
	private void SetGetFish(FishManager.FishType fishType, int scale, float weight, float length)
	{
		NPCManager.NPCGetFishList list = new NPCManager.NPCGetFishList();
		list.fishType = fishType;
		list.scale = scale;
		list.weight = weight;
		list.length = length;
		// NPCManager uses this list to update the NPC's catch count and the standings.
		Singleton<NPCManager>.Instance.SetGetFish(mNpcId, list);
		if (Singleton<MissionMoveGUI>.IsCreateAlive)
		{
			Singleton<MissionMoveGUI>.Instance.UpdateFlag();
		}
		// 釣ったら次の釣り場 (プレイヤーから見えない所) へ移る
		MoveBoat(Singleton<NPCMoveManager>.Instance.GetMovePos(mNpcId), Singleton<NPCManager>.Instance.getNpcObjectTop(mNpcId).transform);
	}

	/// <summary>
	/// ボートを移動先の位置と向きへ置く
	/// </summary>
	private static void MoveBoat(Transform spot, Transform boat)
	{
		// Only x and z come from the spot; the boat keeps its own height.
		boat.position = new Vector3(spot.position.x, boat.position.y, spot.position.z);
		boat.rotation = spot.rotation;
	}

	/// <summary>
	/// メニュー用の初期状態に戻す
	/// </summary>
	public void resetMenuInit()
	{
		// This restores the local pose captured in Awake.
		transform.localPosition = mInitLocalPosition;
		transform.localRotation = mInitLocalRotation;

		Animator animator = GetComponentInChildren<Animator>();
		if (animator) animator.Play("Wait");
	}
}
