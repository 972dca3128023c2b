/// @file NPCMoveManager.cs
/// @date 2014.12.10


using UnityEngine;

/// @class NPCMoveManager
/// @brief NPCの座標を操作するクラス
public class NPCMoveManager : Singleton<NPCMoveManager> {
    /// <summary>
    /// Each slot holds the ID of the NPC occupying that move point, or -1 when free; indices match
    /// mMovePos and mRotation.
    /// </summary>
    private int[] mIsUsedPos;    // 移動先を利用しているNPCのID
    private int mPosNum = 0;	// NPCの移動先データの数
    /// <summary>
    /// Index of the point last chosen by GetMovePos; it persists between calls, so a call that
    /// finds no acceptable point reuses the previous one.
    /// </summary>
    private int indexNum = 0;	// NPCの移動先データ

	//NPCの移動先データ
	Vector3[] mMovePos;
    Quaternion[] mRotation;

    // テーブルの設定
    [SerializeField]
    private NPCMovePosTbl[] mNPCMovePosTbl;

    // 定数
    private const float ViewAngle = 70.0f;

	/// @fn void Start(void)
	/// @brief 初期化
	void Start () {
		// 移動先データが作成されていないのであれば，作成する
		if (mMovePos == null) {
			// The point count is fixed at 20, and the loop below reads entries 0 through 19 of the
			// course's table.
			mPosNum = 20;
            mIsUsedPos = new int[mPosNum];
			mMovePos = new Vector3[mPosNum];
            mRotation = new Quaternion[mPosNum];

            // The course type, cast to int, selects which table in mNPCMovePosTbl supplies the
            // points.
            var courseType = (int) GameManager.Instance.getCourseType();

			for(int i = 0; i < 20; i++) {
				mMovePos[i] = mNPCMovePosTbl[courseType].getNPCMovePos(i).mPos;
                // The table's x, y and z are Euler angles in degrees; Quaternion.Euler turns
                // them into the rotation.
                mRotation[i] = Quaternion.Euler(mNPCMovePosTbl[courseType].getNPCMovePos(i).mRotation.x,
                                                mNPCMovePosTbl[courseType].getNPCMovePos(i).mRotation.y,
                                                mNPCMovePosTbl[courseType].getNPCMovePos(i).mRotation.z);
			}

			// ランダムを使用するため，初期化
			indexNum = 0;

			// NPCの初期化
			for(int i = 0; i < mPosNum; i++) {
                mIsUsedPos[i] = -1;
			}
		}
	}
    void Awake()
    {
        // Calling Start from Awake fills the data before other scripts' Start can call GetMovePos;
        // when Unity later calls Start itself, the null check on mMovePos makes it do nothing.
        Start();
    }
    void Update() {
    }

	/// @fn Transform GetMovePos(int npcId)
	/// @brief 移動先の設定
    public Transform GetMovePos(int npcId)
    {
        var yourPlayer = PlayerManager.Instance.Player;

        // Slot this NPC already holds, so it can be freed once a new one is taken.
        int IsUsedNpcId = -1;
		// NPCが移動先を利用している情報を回収して、いなければ更新する
		for(int i = 0; i < mPosNum; i++) {
			if (mIsUsedPos[i] == npcId)
			{
                IsUsedNpcId = i;
			}
		}

		// Up to 100 random draws; a point within 70 degrees of the player's facing direction
		// counts as visible and is rejected, as are points held by this or any other NPC.
		for(int i = 0; i < 100; i++) {
			// ランダムで移動先を決める
			int movepos = Random.Range(0, mPosNum); 

            if (Vector3.Angle(mMovePos[movepos] - yourPlayer.transform.position,yourPlayer.transform.forward) <= ViewAngle)
            {
                Singleton<DebugManager>.Instance.DebugLog("aaa移動先が視野角に入っていたので移動しませんでした。");
            }
			else
            {
				// 前のNPCが占有していた場合
                if (mIsUsedPos[movepos] == npcId) continue;

                // 他のNPCが利用している場合
                if (mIsUsedPos[movepos] != -1) continue;

                // 移動しても問題のない場所だと判断できた場合にのみ位置を更新する
                indexNum = movepos;

				// 使われていた情報を下げる
				if (IsUsedNpcId != -1) { mIsUsedPos[IsUsedNpcId] = -1; }
					
				mIsUsedPos[movepos] = npcId;
				break;
			}
		}

        // The manager's own Transform is moved and returned, so every caller receives the same
        // object and each call overwrites the previous result.
        Transform ret = this.gameObject.transform;

		// 座標を移動する
        ret.position = mMovePos[indexNum];
        ret.rotation = mRotation[indexNum];

        return ret;
    }

}
