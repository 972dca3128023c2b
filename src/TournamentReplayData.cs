/*
 * Holds one player's tournament replay record: name, avatar parts, profile ID, ranking value, a
 * level ID, and fixed-length arrays of fish time, kind, size, weight and length. The arrays are
 * allocated with Bass3Define.ReplayDataNum entries at construction. Initialize resets the scalar
 * fields and writes -1 into every array slot. The properties hand out and accept the array
 * instances directly. IsEnablePlayer treats a record as a player only once a non-empty name is
 * set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TournamentReplayData {
    [SerializeField]
    private string                mPlayerName;       // 名前.
    [SerializeField]
    private int                   mAvatarFace;       // 顔.
    [SerializeField]
    private int                   mAvatarBody;       // 体装備.
    [SerializeField]
    private int                   mAvatarBoat;       // ボート装備.
    [SerializeField]
    private string                mProfileId;        // プロフィールID.
    [SerializeField]
    private Int64                 mRankingData;      // ランキング値.

    [SerializeField]
    private int						playDataLvID;
    /// <summary>
    /// All five arrays start as Bass3Define.ReplayDataNum zeros, and Initialize resets them slot by
    /// slot in the same loop.
    /// </summary>
    [SerializeField]
    private int[]					playDataTime    = new int[Bass3Define.ReplayDataNum];
    [SerializeField]
    private int[]					playFishSize    = new int[Bass3Define.ReplayDataNum];
    [SerializeField]
    private int[]					playDataFishKind    = new int[Bass3Define.ReplayDataNum];
    [SerializeField]
    private int[]					playDataWeight  = new int[Bass3Define.ReplayDataNum];
    [SerializeField]
    private int[]					playDataLength  = new int[Bass3Define.ReplayDataNum];
    
    /// <summary>
    /// デフォルトコンストラクタ.
    /// </summary>
    public TournamentReplayData() {
        // mPlayerName keeps its null default here, so IsEnablePlayer returns false until a name is
        // assigned.
        mProfileId = null;
    }

    public void Initialize() {
        mPlayerName     = string.Empty;
        mAvatarFace     = 0;
        mAvatarBody     = 0;
        mAvatarBoat     = 0;

        mProfileId      = null;

        mRankingData    = 0; // ランキング値.

        playDataLvID		= 0;
        // お魚の情報.
        for (int i = 0; i < Bass3Define.ReplayDataNum; ++i) {
            playDataTime[i]         = -1;
            playDataFishKind[i]     = -1;
            playDataWeight[i]       = -1;
            playDataLength[i]       = -1;
            playFishSize[i]         = -1;
        }
    }

    #region プロパティ

    /// <summary>
    /// プレイヤー名.
    /// </summary>
    public string PlayerName {
        get { return mPlayerName; }
        set { mPlayerName = value; }
    }

    /// <summary>
    /// 顔.
    /// </summary>
    public int AvatarFace {
        get { return mAvatarFace; }
        set { mAvatarFace = value; }
    }

    /// <summary>
    /// 体装備.
    /// </summary>
    public int AvatarBody {
        get { return mAvatarBody; }
        set { mAvatarBody = value; }
    }

    /// <summary>
    /// ボート装備.
    /// </summary>
    public int AvatarBoat {
        get { return mAvatarBoat; }
        set { mAvatarBoat = value; }
    }

    public string ProfileId {
        get { return mProfileId; }
        set { mProfileId = value; }
    }

    /// <summary>
    /// ランキング値.
    /// </summary>
    public Int64 RankingData {
        get { return mRankingData; }
        set { mRankingData = value; }
    }

// FOR LOBBY   

    public int PlayDataLvID {
        get { return playDataLvID; }
        set { playDataLvID = value; }
    }
    
    /// <summary>
    /// The getter returns the stored array itself, so writes to its elements change this record.
    /// The setter stores the caller's array without copying it.
    /// </summary>
    public int[] PlayDataTime {
        get { return playDataTime; }
        set { playDataTime = value; }
    }
    public int[] PlayDataFishKind {
        get { return playDataFishKind; }
        set { playDataFishKind = value; }
    }
    public int[] PlayDataWeight {
        get { return playDataWeight; }
        set { playDataWeight = value; }
    }
    public int[] PlayDataLength {
        get { return playDataLength; }
        set { playDataLength = value; }
    }

    public int[] PlayFishSize {
        get { return playFishSize; }
        set { playFishSize = value; }
    }

    #endregion
    
    #region メソッド

    /// <summary>
    /// 有効なプレイヤーか.
    /// </summary>
    /// <returns></returns>
    public bool IsEnablePlayer() {
        // Null is checked first, so string.Compare only receives non-null names and returns 0 just
        // for the empty string. A name made of spaces still counts as valid. For example, after
        // Initialize the name is "", so the result is false.
        if (PlayerName == null ||  string.Compare(PlayerName, string.Empty) == 0) {
            return false;
        }

        return true;
    }

    #endregion
}
