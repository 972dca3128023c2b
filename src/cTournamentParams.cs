/*
 * Holds one other player's profile values for the ranking screens, with defaults set by
 * Initialize, which the constructor runs. -1 marks fields with no record, 0 marks totals and
 * experience, and level starts at 1.
 */
using System;

/// <summary>
/// ランキングから開いた他のプレイヤーのプロフィール。サーバーに無い項目は Initialize の値のまま。
/// </summary>
[Serializable]
public class cTournamentParams
{
	/// <summary>
	/// Size of the per-tournament trophy array; every entry starts at -1.
	/// </summary>
	private const int TrophyNum = 10;
	private const int SizeFishNum = 3;

	public string mProfileId;
	public string mName;
	public int mRank;
	public int mLv;
	public int mExp;
	public int mWeeklyExp;
	public int mAvatarID;
	public int mAvatarClothes;
	// 重さ(kg)と匹数。-1 は記録なし
	public float mLMBmaxWeight;
	public int mLMBmonsterNum;
	public float mSMBmaxWeight;
	public int mSMBmonsterNum;
	public int mMissionStarNum;
	public int mMissionClearNum;
	public int mMissionTotalPoint;
	public int mMissionTotalClearNum;
	public int mVSStarNum;
	public int mVSClearNum;
	public int mVSTotalPoint;
	public int mVSTotalClearNum;
	// トーナメントごとのトロフィー(金 × GOLDNUM + 銀 × SILVERNUM + 銅)と合計
	public int[] mTournamentTrophyNum;
	public int mTournamentAllTrophyNum;
	public SaveData.PlayerData.FishSizeRanking[] mSizeFishList;

	public cTournamentParams()
	{
		Initialize();
	}

	/// <summary>
	/// Can be called again to reset the object. It allocates new arrays, so anything still holding
	/// the old trophy or size-fish arrays keeps the old values.
	/// </summary>
	public void Initialize()
	{
		mProfileId = string.Empty;
		mName = string.Empty;
		mRank = 0;
		mLv = 1;
		mExp = 0;
		mWeeklyExp = 0;
		mAvatarID = 0;
		mAvatarClothes = 0;
		mLMBmaxWeight = -1;
		mLMBmonsterNum = -1;
		mSMBmaxWeight = -1;
		mSMBmonsterNum = -1;
		mMissionStarNum = -1;
		mMissionClearNum = -1;
		mMissionTotalPoint = 0;
		mMissionTotalClearNum = 0;
		mVSStarNum = -1;
		mVSClearNum = -1;
		mVSTotalPoint = 0;
		mVSTotalClearNum = 0;
		mTournamentTrophyNum = new int[TrophyNum];
		for (int i = 0; i < TrophyNum; i++)
		{
			mTournamentTrophyNum[i] = -1;
		}
		// TrophyRankingGUI skips values of 0 or below, so a player left at -1 is never listed.
		mTournamentAllTrophyNum = -1;
		mSizeFishList = new SaveData.PlayerData.FishSizeRanking[SizeFishNum];
		for (int i = 0; i < SizeFishNum; i++)
		{
			// Each slot gets its own FishSizeRanking object instead of being left null.
			mSizeFishList[i] = new SaveData.PlayerData.FishSizeRanking();
		}
	}
}
