/*
 * Holds a top-ranked player's name, face, clothes and 64-bit ranking value as a Unity-serialized
 * record with plain get/set properties. Initialize resets the name to empty and the numbers to 0,
 * so IsEnablePlayer returns false until a non-empty name is set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TournamentTopRankerData {
    [SerializeField]
    private string                mPlayerName;       // 名前.
    [SerializeField]
    private int                   mAvatarFace;       // 顔.
    [SerializeField]
    private int                   mAvatarClothes;    // 服.
    [SerializeField]
    private Int64                 mRankingData;      // ランキング値.
    
    /// <summary>
    /// デフォルトコンストラクタ.
    /// </summary>
    public TournamentTopRankerData() {
    }

    public void Initialize() {
        mPlayerName     = string.Empty;
        mAvatarFace     = 0;
        mAvatarClothes  = 0;
        mRankingData    = 0; // ランキング値.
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
    /// 服.
    /// </summary>
    public int AvatarClothes {
        get { return mAvatarClothes; }
        set { mAvatarClothes = value; }
    }

    /// <summary>
    /// ランキング値.
    /// </summary>
    public Int64 RankingData {
        get { return mRankingData; }
        set { mRankingData = value; }
    }

    #endregion
    
    #region メソッド

    /// <summary>
    /// 有効なプレイヤーか.
    /// </summary>
    /// <returns></returns>
    public bool IsEnablePlayer() {
        // A null or empty name returns false. Any other string passes, including one made only of
        // whitespace.
        if (PlayerName == null ||  string.Compare(PlayerName, string.Empty) == 0) {
            return false;
        }

        return true;
    }

    #endregion
}
