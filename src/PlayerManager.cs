/*
 * Holds the player-side state of a fishing session as a Unity singleton: the registered Player,
 * the equipped lure with its root, camera root and mesh renderers, the lure and casting info
 * objects, a combo counter, and a log of caught fish. Most methods are queries over that fish log.
 * Each one scans mPlayerGetFishList and counts only entries whose smallOrMore flag is set. The
 * plain variants convert weight and length for US English display, while the Tournament variants
 * keep stored units. SetSendTournamentData combines the tournament queries with the server's
 * earlier score into one packed long, stores it through GameManager and saves. Awake loads the
 * lure and player tables, Start builds the 32 fish-kind flags, and RegisterPlayer must run before
 * any fish-log method because it creates the list.
 */
using UnityEngine;
using NCMB;
using System.Collections.Generic;
using System;

// プレイヤー管理クラス
public class PlayerManager : Singleton<PlayerManager>
{
	#region 定数処理
	// トーナメントランキング上位3件表示用
	const int MaxLoopTop3 = 3;
	#endregion

    #region  プレイヤー関連変数
    // ルアー要約モデル
    [SerializeField]
    private GameObject m_SummaryLure;

    // ドレスモデルテーブル
    [SerializeField]
    private DressInfoTbl m_DressInfoTbl;

    /// <summary>
    /// Only tested for presence: ChangeDressTexture does nothing at all while this is unassigned.
    /// </summary>
    [SerializeField]
    private Transform m_PlayerBodyTrans;

    /// <summary>
    /// Set by RegisterPlayer and kept while non-null. isCompletePreparation reports false while it
    /// is null or its GameObject is inactive.
    /// </summary>
    private Player mPlayer;

    // ルアーの位置を計算してから移動しているかどうか(UpdateではFixedUpdateと同時に更新してしまいフレーム間ルアーカメラがルアー位置計算より先に動く问题が出るため）
    private bool mLureMoveAfterPosCalcFlag=false;
    // ComboNumber
    private int mComboNum = 0;
    #endregion


    #region  アイテム関連実装
    // ボートモデル
    public GameObject m_Boat;
    #endregion

    #region  ルアー関連定数
    // ルアー状態情報クラス
    [Serializable]
    public class LureStateInfo{
        // すぐに使うか
		private bool mIsAction = false;
        public bool IsAction {
          get { return mIsAction; }
          set { mIsAction = value; }
        }

        // スティック操作アクション中か
		private bool mIsPadControll = false;
        public bool IsPadControll {
          get { return mIsPadControll; }
          set { mIsPadControll = value; }
        }
	
        // 水面で待機中かどうか
		private bool mIsDivingMargin = false;
        public bool IsDivingMargin {
          get { return mIsDivingMargin; }
          set { mIsDivingMargin = value; }
        }

        // 早巻きスポットにいるかどうか
		private bool mIsFastRitriave = false;
        public bool IsFastRitriave {
          get { return mIsFastRitriave; }
          set { mIsFastRitriave = value; }
        }

        // ダイビングルアーの深さのパーセント（斜めトローリングの深度表示用）
        private float mLureDivingRate;
        public float LureDivingRate {
          get { return mLureDivingRate; }
          set { mLureDivingRate = value; }
        }
    }
    #endregion

    #region  ルアー関連変数
    // ルアー関連情報
    PlayerInfo mPlayerInfo = new PlayerInfo();
    public PlayerInfo PlayerInfo
    {
        get { return mPlayerInfo; }
    }

    // ルアー関連
    CastingInfo mCastingInfo = new CastingInfo();

    // ラインの情報
    LineInfo mLineInfo = new LineInfo();
    // ラインの情報
    public LineInfo LineInfo
    {
        get { return mLineInfo; }
    }

    // ルアー状態情報クラスインスタンス生成
    LureStateInfo mLureStateInfo = new LureStateInfo();

    // 現在装備しているルアー
    GameObject m_CurrentEquipLure;
    public GameObject CurrentEquipLure
    {
        get { return m_CurrentEquipLure; }

        set
        { 
            // The setter also refreshes the root, the camera root and the renderer cache, so
            // assigning a lure here is what keeps those values in step with it.
            m_CurrentEquipLure = value;

            // The root is the lure's "Root" child, or its "null" child when it has no "Root". The
            // root and camera root keep their old values when the new lure lacks those children.
            Transform lureRoot = m_CurrentEquipLure.transform.Find("Root");
            if (!lureRoot) {
                lureRoot = m_CurrentEquipLure.transform.Find("null");
            }
            if (lureRoot) {
                m_CurrentEquipLureRoot = lureRoot.gameObject;
            }
            // Transform.Find with a plain name matches only a direct child, so a camera_root or
            // Root nested deeper in the lure is not picked up.
            if (m_CurrentEquipLure.transform.Find("camera_root")) {

                m_CurrentEquipLureCameraRoot = m_CurrentEquipLure.transform.Find("camera_root").gameObject;
            }

            //メッシュのレンダラー
            LureMeshRender = m_CurrentEquipLure.GetComponentsInChildren<SkinnedMeshRenderer>();
        }
    }

	// ルアールートカメラ
    GameObject m_CurrentEquipLureCameraRoot;
    public GameObject CurrentEquipLureCameraRoot
	{
        get{ return m_CurrentEquipLureCameraRoot; }
	}

    // 現在装備しているルアーのルートオブジェクト
    GameObject m_CurrentEquipLureRoot;
    public GameObject CurrentEquipLureRoot
    {
        get { return m_CurrentEquipLureRoot; }
    }

    // 要約ルアー
    public GameObject SummaryLure
    {
        get { return m_SummaryLure; }
    }

    // ルアー状態情報取得
    public LureStateInfo getLureStateInfo() {
        // Returns the single instance created with the manager, so every caller reads and writes
        // the same flags.
        return mLureStateInfo;
    }

    // 釣った魚リスト構造体
    public struct PlayerGetFishList {
		// 魚の種類
		public FishManager.FishType fishType;
		// サイズ
		public int scale;
		// 重量
		public float weight;
		// 体長
		public float length;
		// 釣った時刻
		public int hourTime;
		public int minuteTime;
		// 質量判定
		public bool smallOrMore;
        // 釣った個体に命名しているかどうか
        public bool designationKind;
        // ゲーム時間
        public float gameTime;
    }
	/// <summary>
	/// Null until RegisterPlayer creates it empty, so every query below needs a registered player.
	/// Its order is shared: sortFishLog keeps it newest-first by gameTime, while the Top3 methods
	/// re-sort it by weight in place. Callers should not rely on its order between calls.
	/// </summary>
	private List<PlayerGetFishList> mPlayerGetFishList;

	// 釣った魚の数を取得
	public int getFishNum() {
		// Counts only entries with smallOrMore set; an empty log gives 0.
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].smallOrMore) {
				num++;
			}
		}
		return num;
	}

	// 釣った魚の数を魚の種類によって取得
	public int getFishNum(FishManager.FishType type) {
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (mPlayerGetFishList[i].smallOrMore) {
					num++;
				}
			}
		}
		return num;
	}

	// 釣った魚の数を魚の種類によって取得
	public int getFishNum(FishManager.FishType[] type) {
		// Each entry of type is compared separately, so a fish type listed twice in the array has
		// its fish counted twice; an empty array gives 0.
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
            for (int k = 0; k < type.Length; k++) { 
                if (mPlayerGetFishList[i].fishType == type[k]) {
                    if (mPlayerGetFishList[i].smallOrMore) {
                        num++;
                    }
                }
			}
		}
		return num;
	}

	// 釣った魚の数を魚の種類によって取得
	public int getFishNum(FishManager.FishType type, float valWeight) {
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {

                // valWeight is compared in display units. For US English the stored weight is
                // first multiplied by Bass3Define.OneLbs; otherwise the stored value is used as
                // is. The bound is inclusive.
                float valNowWeight = mPlayerGetFishList[i].weight;
                if (LanguageManager.Instance.CheckUSAEnglish()) {
                    valNowWeight *= Bass3Define.OneLbs;
                }

                if (valNowWeight >= valWeight) {
					if (mPlayerGetFishList[i].smallOrMore) {
						num++;
					}
				}
			}
		}
		return num;
	}

	// 釣った魚の数を魚の種類によって取得
	public int getFishNum(FishManager.FishType[] type, float valWeight) {
		// Uses the same inclusive display-unit test as the single-type version, applied once per
		// matching entry of type.
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
                if (mPlayerGetFishList[i].fishType == type[k]) {
                    float valNowWeight = mPlayerGetFishList[i].weight;
                    if (LanguageManager.Instance.CheckUSAEnglish()) {
                        valNowWeight *= Bass3Define.OneLbs;
                    }
                    if (valNowWeight >= valWeight) {
                        if (mPlayerGetFishList[i].smallOrMore) {
                            num++;
                        }
                    }
				}
			}
		}
		return num;
	}

	// 釣った魚の数を与えられた体長より大きい魚の数から取得
	public int getFishNum_Length(float valLength) {
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {

            // For US English, lengths are divided by Bass3Define.OneInch, so valLength is in
            // display units. This overload counts lengths at or above the bound.
            float valNowLength = mPlayerGetFishList[i].length;
            if (LanguageManager.Instance.CheckUSAEnglish()) {
                valNowLength /= Bass3Define.OneInch;
            }

            if (valNowLength >= valLength) {
				if (mPlayerGetFishList[i].smallOrMore) {
					num++;
				}
			}
		}
		return num;
	}
    // 釣った魚の数を与えられた体長より大きく、魚の種類が一致する魚の数から取得
    public int getFishNum_Length(FishManager.FishType type, float valLength) {
        int num = 0;
        for (int i = 0; i < mPlayerGetFishList.Count; i++) {

            float valNowLength = mPlayerGetFishList[i].length;
            if (LanguageManager.Instance.CheckUSAEnglish()) {
                valNowLength /= Bass3Define.OneInch;
            }

            // Unlike the untyped overload, this one needs the length to be strictly greater than
            // valLength, so a fish exactly at the bound is not counted.
            if (mPlayerGetFishList[i].fishType == type && 
                valNowLength > valLength) {
                if (mPlayerGetFishList[i].smallOrMore) {
                    num++;
                }
            }
        }
        return num;
    }
    // 釣った魚の数を与えられた体長より大きく、魚の種類が一致する魚の数から取得
    public int getFishNum_Length(FishManager.FishType[] type, float valLength) {
        int num = 0;
        for (int i = 0; i < mPlayerGetFishList.Count; i++) {
            for (int k = 0; k < type.Length; k++) {
                if (mPlayerGetFishList[i].fishType == type[k]) {
                    float valNowLength = mPlayerGetFishList[i].length;
                    if (LanguageManager.Instance.CheckUSAEnglish()) {
                        valNowLength /= Bass3Define.OneInch;
                    }
                    // Also strict, and each matching entry of type counts once, so a repeated type
                    // in the array counts the same fish again.
                    if (valNowLength > valLength) {
                        if (mPlayerGetFishList[i].smallOrMore) {
                            num++;
                        }
                    }
                }
            }
        }
        return num;
    }

    // 釣った魚の数を与えられた重より大きい魚の数から取得
    public int getFishNum(float valWeight) {
		int num = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {

            // Applies the inclusive display-unit weight test to every logged fish, whatever its
            // type.
            float valNowWeight = mPlayerGetFishList[i].weight;
            if (LanguageManager.Instance.CheckUSAEnglish()) {
                valNowWeight *= Bass3Define.OneLbs;
            }

            if (valNowWeight >= valWeight) {
				if (mPlayerGetFishList[i].smallOrMore) {
					num++;
				}
			}
		}
		return num;
	}

    // 釣った魚の数を与えられた大きさと同じか小さい魚を釣った数から取得
    public int getFishNum_SizeType(SchoolChild.SizeType type) {
        int num = 0;
        for (int i = 0; i < mPlayerGetFishList.Count; i++) {
            // Compares scale against the enum's integer value, so every size at or below type
            // counts. This needs SizeType values to be ordered the same way as the stored scale
            // numbers.
            if (mPlayerGetFishList[i].scale <= (int)type) {
                if (mPlayerGetFishList[i].smallOrMore) {
                    num++;
                }
            }
        }
        return num;
    }
    // 釣った魚の数を与えられた大きさと同じか小さい魚かつ、種類が一致する魚が釣った数から取得
    public int getFishNum_SizeType(FishManager.FishType fishtype, SchoolChild.SizeType type) {
        int num = 0;
        for (int i = 0; i < mPlayerGetFishList.Count; i++) {
            if (mPlayerGetFishList[i].scale <= (int)type) {
                if (mPlayerGetFishList[i].fishType == fishtype) {
                    if (mPlayerGetFishList[i].smallOrMore) {
                        num++;
                    }
                }
            }
        }
        return num;
    }
    // 釣った魚の数を与えられた大きさと同じか小さい魚かつ、種類が一致する魚が釣った数から取得
    public int getFishNum_SizeType(FishManager.FishType[] fishtype, SchoolChild.SizeType type) {
        int num = 0;
        // Types are looped outermost, so the result is the sum of the per-type counts; a type
        // repeated in fishtype adds its fish again.
        for (int k = 0; k < fishtype.Length; k++) {
            for (int i = 0; i < mPlayerGetFishList.Count; i++) {
                if (mPlayerGetFishList[i].scale <= (int)type) {
                    if (mPlayerGetFishList[i].fishType == fishtype[k]) {
                        if (mPlayerGetFishList[i].smallOrMore) {
                            num++;
                        }
                    }
                }
            }
        }
        return num;
    }

    // 釣った魚の合計重量を取得
    public float getTotalWeight() {
		// The sum is passed through Utility.ToHalfAdjust with 2 digits in stored units. For US
		// English it is then multiplied by Bass3Define.OneLbs and passed through again, so the
		// display value comes from the already adjusted sum.
		float totalWeight = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].smallOrMore) {
				totalWeight += mPlayerGetFishList[i].weight;
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
		return totalWeight;
	}
	// 釣った魚の合計重量を魚の種類によって取得
	public float getTotalWeight(FishManager.FishType type) {
		float totalWeight = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (mPlayerGetFishList[i].smallOrMore) {
					totalWeight += mPlayerGetFishList[i].weight;
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}
	public float getTotalWeight(FishManager.FishType[] type) {
		float totalWeight = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (mPlayerGetFishList[i].smallOrMore) {
						totalWeight += mPlayerGetFishList[i].weight;
					}
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}

	// 重い順に上位3匹の合計重量を取得
	public float getTotalWeightTop3() {
		int num = 0;
		float totalWeight = 0;
		// Sorting the shared log by weight and reversing it puts the heaviest fish first, so the
		// first three qualifying entries are the top three. For example, weights 4.1, 3.0, 2.5 and
		// 1.2 give 4.1 + 3.0 + 2.5 = 9.6. With fewer than three qualifying fish the sum covers
		// only those. The log stays in weight order until the next sortFishLog.
		mPlayerGetFishList.Sort(SortFishWeight);
		mPlayerGetFishList.Reverse();
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].smallOrMore) {
				// num keeps counting past three, but only the first three qualifying fish add to
				// the total.
				if (num < 3) {
					totalWeight += mPlayerGetFishList[i].weight;
				}
				num++;
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}

	/// <summary>
	/// Same as the untyped version, but only fish of type count toward the three.
	/// </summary>
	public float getTotalWeightTop3(FishManager.FishType type) {
		int num = 0;
		float totalWeight = 0;
		mPlayerGetFishList.Sort(SortFishWeight);
		mPlayerGetFishList.Reverse();
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (mPlayerGetFishList[i].smallOrMore) {
					if (num < 3) {
						totalWeight += mPlayerGetFishList[i].weight;
					}
					num++;
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}

	/// <summary>
	/// A fish matching several entries of type is added and counted once per match, so a repeated
	/// type can fill two of the three places with one fish.
	/// </summary>
	public float getTotalWeightTop3(FishManager.FishType[] type) {
		int num = 0;
		float totalWeight = 0;
		mPlayerGetFishList.Sort(SortFishWeight);
		mPlayerGetFishList.Reverse();
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (mPlayerGetFishList[i].smallOrMore) {
						if (num < 3) {
							totalWeight += mPlayerGetFishList[i].weight;
						}
						num++;
					}
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}

	// 釣った魚の最大の大きさを取得
	public float getMaxWeight() {
		// Starts from 0, so an empty log, or one with no qualifying fish, returns 0. Only a
		// strictly heavier fish replaces the current maximum.
		float totalWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (totalWeight < mPlayerGetFishList[i].weight) {
				if (mPlayerGetFishList[i].smallOrMore) {
					totalWeight = mPlayerGetFishList[i].weight;
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;

	}
	/// <summary>
	/// Maximum over fish of one type, with the same adjustment and US English conversion as
	/// getMaxWeight.
	/// </summary>
	public float getMaxWeight(FishManager.FishType type) {
		float totalWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (totalWeight < mPlayerGetFishList[i].weight) {
					if (mPlayerGetFishList[i].smallOrMore) {
						totalWeight = mPlayerGetFishList[i].weight;
					}
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}

	public float getMaxWeight(FishManager.FishType[] type) {
		float totalWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (totalWeight < mPlayerGetFishList[i].weight) {
						if (mPlayerGetFishList[i].smallOrMore) {
							totalWeight = mPlayerGetFishList[i].weight;
						}
					}
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalWeight *= Bass3Define.OneLbs;
            totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        }
        return totalWeight;
	}

	// 釣った魚の最大の大きさを取得
	public float getMaxLength() {
		// Same scan over length. For US English the adjusted length is divided by
		// Bass3Define.OneInch and adjusted again.
		float totalLength = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (totalLength < mPlayerGetFishList[i].length) {
				if (mPlayerGetFishList[i].smallOrMore) {
					totalLength = mPlayerGetFishList[i].length;
				}
			}
		}
        totalLength = Utility.ToHalfAdjust(totalLength, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalLength /= Bass3Define.OneInch;
            totalLength = Utility.ToHalfAdjust(totalLength, 2);
        }
        return totalLength;

	}
	public float getMaxLength(FishManager.FishType type) {
		float totalLength = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (totalLength < mPlayerGetFishList[i].length) {
					if (mPlayerGetFishList[i].smallOrMore) {
						totalLength = mPlayerGetFishList[i].length;
					}
				}
			}
		}
        totalLength = Utility.ToHalfAdjust(totalLength, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalLength /= Bass3Define.OneInch;
            totalLength = Utility.ToHalfAdjust(totalLength, 2);
        }
        return totalLength;

	}
	public float getMaxLength(FishManager.FishType[] type) {
		float totalLength = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (totalLength < mPlayerGetFishList[i].length) {
						if (mPlayerGetFishList[i].smallOrMore) {
							totalLength = mPlayerGetFishList[i].length;
						}
					}
				}
			}
		}
        totalLength = Utility.ToHalfAdjust(totalLength, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            totalLength /= Bass3Define.OneInch;
            totalLength = Utility.ToHalfAdjust(totalLength, 2);
        }
        return totalLength;
	}

	// 最大の大きさの魚の重さを取得
	public float getMaxWeightOfLength() {
		// Tracks the longest qualifying fish and returns that fish's weight. On equal lengths the
		// earlier entry in the current log order wins, because the test is strict. This overload
		// returns the weight as stored, with no adjustment or unit conversion.
		float maxLength = 0;
		float fishWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (maxLength < mPlayerGetFishList[i].length) {
				if (mPlayerGetFishList[i].smallOrMore) {
					maxLength = mPlayerGetFishList[i].length;
					fishWeight = mPlayerGetFishList[i].weight;
				}
			}
		}
        maxLength = Utility.ToHalfAdjust(maxLength, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            maxLength /= Bass3Define.OneInch;
            maxLength = Utility.ToHalfAdjust(maxLength, 2);
        }
        return fishWeight;
	}
	public float getMaxWeightOfLength(FishManager.FishType type) {
		float maxLength = 0;
		float fishWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (maxLength < mPlayerGetFishList[i].length) {
					if (mPlayerGetFishList[i].smallOrMore) {
						maxLength = mPlayerGetFishList[i].length;
						fishWeight = mPlayerGetFishList[i].weight;
					}
				}
			}
		}
        // Only the weight is passed through Utility.ToHalfAdjust here; the returned value stays in
        // stored units for every language.
        fishWeight = Utility.ToHalfAdjust(fishWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            maxLength /= Bass3Define.OneInch;
            maxLength = Utility.ToHalfAdjust(maxLength, 2);
        }
        return fishWeight;
	}
	public float getMaxWeightOfLength(FishManager.FishType[] type) {
		float maxLength = 0;
		float fishWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (maxLength < mPlayerGetFishList[i].length) {
						if (mPlayerGetFishList[i].smallOrMore) {
							maxLength = mPlayerGetFishList[i].length;
							fishWeight = mPlayerGetFishList[i].weight;
						}
					}
				}
			}
		}
        fishWeight = Utility.ToHalfAdjust(fishWeight, 2);
        if (LanguageManager.Instance.CheckUSAEnglish()) {
            maxLength /= Bass3Define.OneInch;
            maxLength = Utility.ToHalfAdjust(maxLength, 2);
        }
        return fishWeight;
	}


	// 釣った魚の種類
	private bool[] mGetFishKindFlag;
	public void setFishKind(FishManager.FishType type) {
		// Only kinds 0 to 31 fit the flag array; any other value is logged through DebugManager
		// and not recorded. Setting a kind that is already set changes nothing. The array exists
		// only after Start.
		if (type >= 0 && (int)type < 32) {
			mGetFishKindFlag[(int)type] = true;
		} else {
			Singleton<DebugManager>.Instance.DebugLog("getFishKind  " + (int)type);
		}
	}
	// 釣った魚の種類
	public int getFishKindNum() {
		// Counts how many of the 32 kinds setFishKind has flagged, regardless of what is in the
		// fish log.
		int num = 0;
		for (int i = 0; i < 32; i++) {
			if (mGetFishKindFlag[i] == true) {
				num++;
			}
		}
		return num;
	}

    // 釣った魚の種類
    public int getFishKindNum(float valWeight) {
        int num = 0;
        // counted stops a kind from being counted twice. The result is the number of distinct
        // flagged kinds that have at least one logged fish at or above valWeight. Weight is in
        // stored units here, with no US English conversion and no smallOrMore filter. Every logged
        // fishType must be below the flag array length.
        bool[] counted = new bool[mGetFishKindFlag.Length];
        for (int i = 0; i < mPlayerGetFishList.Count; i++) {

            if (mPlayerGetFishList[i].weight >= valWeight) {
                if (mGetFishKindFlag[(int)mPlayerGetFishList[i].fishType] == true &&
                    !counted[(int)mPlayerGetFishList[i].fishType]) {
                    counted[(int)mPlayerGetFishList[i].fishType] = true;
                    num++;
                }
            }
        }
        return num;
    }

    #region トーナメント用判定:種類が決められたとき
    // 釣った魚の合計重量を取得
    public float getTournamentTotalWeight() {
		// Tournament values skip the US English conversion, so ranking data is in stored units for
		// every language. The sum is only passed through Utility.ToHalfAdjust.
		float totalWeight = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].smallOrMore) {
				totalWeight += mPlayerGetFishList[i].weight;
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        return totalWeight;
	}
	public float getTournamentTotalWeight(FishManager.FishType type) {
		float totalWeight = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (mPlayerGetFishList[i].smallOrMore) {
					totalWeight += mPlayerGetFishList[i].weight;
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        return totalWeight;
	}
	public float getTournamentTotalWeight(FishManager.FishType[] type) {
		float totalWeight = 0;
		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (mPlayerGetFishList[i].smallOrMore) {
						totalWeight += mPlayerGetFishList[i].weight;
					}
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        return totalWeight;
	}

	// 釣った魚の最大の大きさを取得
	public float getTournamentMaxWeight() {
		// SetSendTournamentData uses this as the weight part of fish-count tournaments when every
		// kind counts.
		float totalWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (totalWeight < mPlayerGetFishList[i].weight) {
				if (mPlayerGetFishList[i].smallOrMore) {
					totalWeight = mPlayerGetFishList[i].weight;
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        return totalWeight;
	}

	public float getTournamentMaxWeight(FishManager.FishType[] type) {
		float totalWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (totalWeight < mPlayerGetFishList[i].weight) {
						if (mPlayerGetFishList[i].smallOrMore) {
							totalWeight = mPlayerGetFishList[i].weight;
						}
					}
				}
			}
		}
        totalWeight = Utility.ToHalfAdjust(totalWeight, 2);
        return totalWeight;
	}

	// 釣った魚の最大の大きさを取得
	public float getTournamentMaxLength() {
		// SetSendTournamentData uses this for length tournaments; it returns 0 when nothing
		// qualifies.
		float totalLength = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (totalLength < mPlayerGetFishList[i].length) {
				if (mPlayerGetFishList[i].smallOrMore) {
					totalLength = mPlayerGetFishList[i].length;
				}
			}
		}
        totalLength = Utility.ToHalfAdjust(totalLength, 2);
        return totalLength;
	}
	public float getTournamentMaxLength(FishManager.FishType type) {
		float totalLength = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (totalLength < mPlayerGetFishList[i].length) {
					if (mPlayerGetFishList[i].smallOrMore) {
						totalLength = mPlayerGetFishList[i].length;
					}
				}
			}
		}
        totalLength = Utility.ToHalfAdjust(totalLength, 2);
        return totalLength;

	}
	public float getTournamentMaxLength(FishManager.FishType[] type) {
		float totalLength = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (totalLength < mPlayerGetFishList[i].length) {
						if (mPlayerGetFishList[i].smallOrMore) {
							totalLength = mPlayerGetFishList[i].length;
						}
					}
				}
			}
		}
        totalLength = Utility.ToHalfAdjust(totalLength, 2);
        return totalLength;
	}

	// 最大の大きさの魚の重さを取得
	public float getTournamentMaxWeightOfLength() {
		// Picks the same fish that getTournamentMaxLength reports, since both use a strict length
		// test over qualifying fish, and returns its weight. That weight becomes the lower part of
		// a length ranking.
		float maxLength = 0;
		float fishWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (maxLength < mPlayerGetFishList[i].length) {
				if (mPlayerGetFishList[i].smallOrMore) {
					maxLength = mPlayerGetFishList[i].length;
					fishWeight = mPlayerGetFishList[i].weight;
				}
			}
		}
        fishWeight = Utility.ToHalfAdjust(fishWeight, 2);
        return fishWeight;
	}
	public float getTournamentMaxWeightOfLength(FishManager.FishType type) {
		float maxLength = 0;
		float fishWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			if (mPlayerGetFishList[i].fishType == type) {
				if (maxLength < mPlayerGetFishList[i].length) {
					if (mPlayerGetFishList[i].smallOrMore) {
						maxLength = mPlayerGetFishList[i].length;
						fishWeight = mPlayerGetFishList[i].weight;
					}
				}
			}
		}
        fishWeight = Utility.ToHalfAdjust(fishWeight, 2);
        return fishWeight;
	}
	public float getTournamentMaxWeightOfLength(FishManager.FishType[] type) {
		float maxLength = 0;
		float fishWeight = 0;

		for (int i = 0; i < mPlayerGetFishList.Count; i++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList[i].fishType == type[k]) {
					if (maxLength < mPlayerGetFishList[i].length) {
						if (mPlayerGetFishList[i].smallOrMore) {
							maxLength = mPlayerGetFishList[i].length;
							fishWeight = mPlayerGetFishList[i].weight;
						}
					}
				}
			}
		}
        fishWeight = Utility.ToHalfAdjust(fishWeight, 2);
        return fishWeight;
	}

    // 重量で昇順に比較
    static int SortFishWeight(PlayerGetFishList a, PlayerGetFishList b){
		// Ascending comparer; callers reverse afterwards to get the heaviest fish first. Equal
		// weights compare as 0, and List.Sort is not stable, so their relative order can change.
		if (a.weight > b.weight) {
			return 1;
		} else if (a.weight < b.weight) {
			return -1;
		} else if (a.weight == b.weight) {
			return 0;
		}
		return 0;
	}

    /// <summary>
    /// Keeps three slots starting at 0. Because the log is sorted heaviest first, each qualifying
    /// fish lands in the first slot lighter than it. For example, weights 5, 3, 2 and 1 fill the
    /// slots with 5, 3 and 2, and 1 finds no lighter slot, giving 10. A fish equal to a filled slot
    /// moves on to the next one. Unlike getTotalWeightTop3, the sum is not adjusted or
    /// unit-converted.
    /// </summary>
    public float getTournamentTotalWeightTop3() {
		float total = 0.0f;
		float[] fishWeight = new float[MaxLoopTop3];
		for (int i = 0; i < MaxLoopTop3; i++) {
			fishWeight [i] = 0;
		}
		mPlayerGetFishList.Sort (SortFishWeight);
		mPlayerGetFishList.Reverse ();
		for (int j = 0; j < mPlayerGetFishList.Count; j++) {
			if (mPlayerGetFishList[j].smallOrMore) {
				float fishW = mPlayerGetFishList[j].weight;
				for (int i = 0; i < MaxLoopTop3; i++) {
					if (fishWeight [i] < fishW) {
						fishWeight [i] = fishW;
						break;
					}
				}
			}
		}
		for (int i = 0; i < MaxLoopTop3; i++) {
			total += fishWeight [i];
		}
		return total;
	}

    public float getTournamentTotalWeightTop3(FishManager.FishType type) {
		float total = 0.0f;
		float[] fishWeight = new float[MaxLoopTop3];
		for (int i = 0; i < MaxLoopTop3; i++) {
			fishWeight [i] = 0;
		}
		mPlayerGetFishList.Sort (SortFishWeight);
		mPlayerGetFishList.Reverse ();
		for (int j = 0; j < mPlayerGetFishList.Count; j++) {
			if (mPlayerGetFishList[j].fishType == type) {
				if (mPlayerGetFishList[j].smallOrMore) {
					float fishW = mPlayerGetFishList[j].weight;
					for (int i = 0; i < MaxLoopTop3; i++) {
						if (fishWeight [i] < fishW) {
							fishWeight [i] = fishW;
							break;
						}
					}
				}
			}
		}
		for (int i = 0; i < MaxLoopTop3; i++) {
			total += fishWeight [i];
		}
		return total;
	}

    /// <summary>
    /// A fish matching more than one entry of type is offered to the slots once per match.
    /// </summary>
    public float getTournamentTotalWeightTop3(FishManager.FishType[] type) {
		float total = 0.0f;
		float[] fishWeight = new float[MaxLoopTop3];
		for (int i = 0; i < MaxLoopTop3; i++) {
			fishWeight [i] = 0;
		}
		mPlayerGetFishList.Sort (SortFishWeight);
		mPlayerGetFishList.Reverse ();
		for (int j = 0; j < mPlayerGetFishList.Count; j++) {
			for (int k = 0; k < type.Length; k++) {
				if (mPlayerGetFishList [j].fishType == type [k]) {
					if (mPlayerGetFishList[j].smallOrMore) {
						float fishW = mPlayerGetFishList[j].weight;
						for (int i = 0; i < MaxLoopTop3; i++) {
							if (fishWeight [i] < fishW) {
								fishWeight [i] = fishW;
								break;
							}
						}
					}
				}
			}
		}
		for (int i = 0; i < MaxLoopTop3; i++) {
			total += fishWeight [i];
		}
		return total;
	}
	#endregion
	// 指定した数の魚の取得種類を取得する
	List<FishManager.FishType> mListFish = new List<FishManager.FishType>();
	public FishManager.FishType getFishKindType(int num) {
        // Returns FishManager.FishType.Any when num is at or past the end of the list. Entries
        // keep the order in which setFishKindType added them, duplicates included.
        return mListFish.Count > num ? mListFish[num] : FishManager.FishType.Any;
	}
	// 指定した数の魚の取得種类を設定する
	public void setFishKindType(FishManager.FishType type) {
		// Appends without checking for duplicates.
		mListFish.Add(type);
	}

    // 指定する魚の種類を持っているかどうか
    public bool getFishKind(FishManager.FishType type) {
        // Indexes the flag array directly, so type must be in 0 to 31 and Start must have run.
        return mGetFishKindFlag[(int)type];
	}

	// 釣った魚の種類
	public int getFishKindDualNum(FishManager.FishType type1, FishManager.FishType type2) {
		// Returns 0, 1 or 2: how many of the two kinds have been flagged. Passing the same kind
		// twice gives at most 1, because each flag index is visited once.
		int num = 0;
		for (int i = 0; i < 32; i++) {
			if (mGetFishKindFlag[i] == true) {
				if ((int)type1 == i || (int)type2 == i) {
					num++;
				}
			}
		}
		return num;
	}

	// プレイヤーが釣った魚のリスト取得
	public void SetGetFish(PlayerGetFishList list) {
		// Each catch is appended, the log is re-sorted newest-first, and GameManager updates the
		// mission ranking, so the ranking sees the new fish at once.
		mPlayerGetFishList.Add(list);
		sortFishLog ();
        Singleton<GameManager>.Instance.UpdateMissionRanking();
    }
    // プレイヤーが釣った魚のリスト取得
    public List<PlayerGetFishList> getFishList() {
		// Sorts newest-first, then returns the live list rather than a copy, so changes made by
		// the caller affect every later query.
		sortFishLog ();
		return mPlayerGetFishList;
	}


    // 釣果のランキング 1000000で割って切り上げたものが 第何回 それ以下の数については順位で優劣を決める(6桁）100万ランク
    // 釣果を送信する際の数値決める
    public long SetSendTournamentData() {
        // The day goes in the highest part of the packed number, eventDay times FishNumIndexSort,
        // and the lower parts hold values that depend on the tournament condition.
        long ranking = 0;
        int dayAdd = 0;
        // 項目が同じなら上の方が
        if (Singleton<GameManager>.Instance.GetTournamentNum == Singleton<NCMBEventManager>.Instance.EventCourseDay % Bass3Define.TournamentNum) {
            // dayAdd is 1 when the current tournament index matches the next course day, so the
            // score is filed under that day; when neither test matches it stays 0. For example,
            // with TournamentNum 3, course day 7 and tournament 2: 7 % 3 is 1 and 8 % 3 is 2, so
            // dayAdd is 1 and eventDay is 8 / 3 = 2 by integer division.
            dayAdd = 0;
        } else if (Singleton<GameManager>.Instance.GetTournamentNum == (Singleton<NCMBEventManager>.Instance.EventCourseDay + 1) % Bass3Define.TournamentNum) {
            dayAdd = 1;
        }

        // n日目を 取得
        int eventDay = (Singleton<NCMBEventManager>.Instance.EventCourseDay + dayAdd) / Bass3Define.TournamentNum;

        // 基本 重さだけをランキングの判定基準とする
        // 魚の匹数
        int fishNum = 0;
        // 釣果
        float haul = 0;

        // 魚の個体の最大値
        float fishLen = 0;
        long fishLength = 0;
        long fishWeight = 0;

        // サーバー上の過去１日間の成績
        long oldScoreIndex = 0;

        // サーバー上の日付を除いた成績
        int oldScore = 0;

        // サーバー上の魚の匹数
        int oldFishNum = 0;

        // サーバー上の 釣果
        float oldHaul = 0;

        // 魚の数
        long fishNumIndex = 0;

        // 釣果
        long hual_weight = 0;

        long total = 0;

        // The condition set by GameManager decides which values make up the lower parts of the
        // number.
        switch (Singleton<GameManager>.Instance.GetTournamentData.condition) {
            //------------------------------------------------------
            // 魚の数
            //------------------------------------------------------
            case GameManager.TournamentConditionType.FishNum:
                // 魚の数

                if (Singleton<GameManager>.Instance.GetTournamentData.target[0] != FishManager.FishType.Any) {
                    // Fish-count tournaments rank by the number of fish, with the heaviest single
                    // fish as the lower part. A first target of Any means every fish counts.
                    fishNum = getFishNum(Singleton<GameManager>.Instance.GetTournamentData.target);
                    haul = getTournamentMaxWeight(Singleton<GameManager>.Instance.GetTournamentData.target);
                }
                // ----全て---
                else {
                    fishNum = getFishNum();
                    haul = getTournamentMaxWeight();
                }

                //--------------------
                // 魚の数 釣果 取得

                // サーバー上の今までの成績取得
                oldScoreIndex = Singleton<GameManager>.Instance.getTournamentRankingScore(Singleton<NCMBEventManager>.Instance.EventCourseDay); 

                // n日目が同じなら
                if (oldScoreIndex / Bass3Define.FishNumIndexSort == eventDay) {
                    // The stored score is decoded with the same layout it is encoded with below.
                    // The part above FishNumIndexSort must equal eventDay. The remainder divided
                    // by FishNum is the fish count, and the remainder of that by FishNum is the
                    // weight in hundredths. A score from another day leaves both old values at 0,
                    // so counting starts fresh.
                    oldScore = (int)(oldScoreIndex % Bass3Define.FishNumIndexSort);

                    // 過去の数で 区切り割って
                    oldFishNum = (int)(oldScore / Bass3Define.FishNum);

                    // 過去の釣果
                    oldHaul = oldScore % Bass3Define.FishNum * 0.01f;
                }
                
                // サーバー上の数を足す
                fishNum += oldFishNum;
                
                // 限界に達したなら
                if (fishNum >= Bass3Define.RankingMaxFishNum) {
                    // Fish counts add up across submissions made on the same day, capped at
                    // RankingMaxFishNum.
                    fishNum = Bass3Define.RankingMaxFishNum;
                }

                // 最大釣果更新処理
                if (oldHaul > haul) {
                    // The weight part keeps whichever is larger: this session's heaviest fish or
                    // the stored one.
                    haul = oldHaul;
                }

                // 釣果が１００以上
                if (oldHaul >= Bass3Define.RankingMaxWeight) {
                    oldHaul = Bass3Define.RankingMaxWeight;
                }

                //-----------------------
                // 送信する値まとめ

                // n日目 (魚の数と同じ位の桁) // マイナス１桁
                fishNumIndex = eventDay * Bass3Define.FishNumIndexSort;

                // 魚の数は 100の位 最大１２８
                hual_weight = fishNum * Bass3Define.FishNum;

                // 魚の個体の重さは 1位と10位 最大１２７ 小数以下２位だが損失小さいので
                total = (long)(haul * 100);

                // 全部まとめ
                ranking = fishNumIndex + hual_weight + total;

                // The weight part is truncated, not rounded: a haul of 2.345 contributes
                // (long)234.5, which is 234.
                break;

            //-----------------------------
            // 合計釣果
            //-----------------------------
            case GameManager.TournamentConditionType.TotalWeight:
                // 魚の数
                if (Singleton<GameManager>.Instance.GetTournamentData.target[0] != FishManager.FishType.Any) {
                    // Total-weight tournaments use the sum of the three heaviest qualifying fish,
                    // capped at RankingMaxWeight and floored to hundredths (12.349 becomes 1234),
                    // and add it to the day part. This condition has no count part and does not
                    // merge the stored score.
                    haul = getTournamentTotalWeightTop3(Singleton<GameManager>.Instance.GetTournamentData.target);
                }
                // ----全て---
                else {
                    haul = getTournamentTotalWeightTop3();
                }


                // 釣果
                if (haul >= Bass3Define.RankingMaxWeight) {
                    haul = Bass3Define.RankingMaxWeight;
                }
                // n日目 (魚の数と同じ位の桁) // マイナス１桁
                fishNumIndex = eventDay * Bass3Define.FishNumIndexSort;
                // 魚の個体の重さは 1位と10位 最大１２７ 小数以下２位だが損失小さいので
                total = Mathf.FloorToInt(haul * 100);
                // 全部まとめ
                ranking = fishNumIndex + (long)total;
                break;

            //----------------------------------------
            // 体長で登録
            //----------------------------------------
            case GameManager.TournamentConditionType.MaxLength:
                // 魚の数
                if (Singleton<GameManager>.Instance.GetTournamentData.target[0] != FishManager.FishType.Any) {
                    // Length tournaments put the longest fish's length in hundredths, floored and
                    // multiplied by FishNum, above that same fish's weight in hundredths, each
                    // capped first. The stored score is not merged.
                    fishLen = getTournamentMaxLength(Singleton<GameManager>.Instance.GetTournamentData.target);
                    haul = getTournamentMaxWeightOfLength(Singleton<GameManager>.Instance.GetTournamentData.target);
                }
                // ----全て---
                else {
                    fishLen = getTournamentMaxLength();
                    haul = getTournamentMaxWeightOfLength();
                }

                if (fishLen >= Bass3Define.RankingMaxLength) {
                    fishLen = Bass3Define.RankingMaxLength;
                }

                // 釣果
                if (haul >= Bass3Define.RankingMaxWeight) {
                    haul = Bass3Define.RankingMaxWeight;
                }
                // 魚の体長 長さ*10、小数2位を10として切り捨て*10=100 最大255 切り捨て
                fishLength = Mathf.FloorToInt(fishLen * 100);
                // 魚の数は 100の位 最大１２８
                fishWeight = fishLength * Bass3Define.FishNum;
                // 魚の個体の重さは 1位と10位 最大１２７
                total = (long)(haul * 100);
                // 全部まとめ // マイナス１桁
                ranking = eventDay * Bass3Define.FishNumIndexSort + fishWeight + total;
                break;
            // Any other condition leaves ranking at 0, and that 0 is still stored and saved below.
            default:
                break;

        }


        // 最大釣果登録
        Singleton<GameManager>.Instance.setTournamentRankingScore(ranking);

        // ローカルに保存
        Singleton<GameManager>.Instance.Save();

        // Every call stores the result through GameManager and saves locally before returning, so
        // computing the value always has those side effects.
        return ranking;
	}
    #endregion

    #region  ドレスフィッティング関連
    // 着替えさせる。
    public void ChangeDressTexture( bool isTryonButton = false ) {
		// Without a body transform the call does nothing. Otherwise the current face object, if
		// any, is destroyed first, and isTryonButton chooses whether face and clothes come from
		// the shop's try-on selection or from the saved equipment.
		if( m_PlayerBodyTrans ) {

			if( m_CurrentFace ) {
				Destroy( m_CurrentFace );
			}

		    int nowFaceHave;
		    int nowClothesHave;

		    if( isTryonButton ) {
		        nowFaceHave = Singleton<ShopGUIManager>.Instance.TryonFace;
		        nowClothesHave = Singleton<ShopGUIManager>.Instance.TryonClothes;

		    } else {
		        nowFaceHave = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		        nowClothesHave = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
		    }

		    // ショップまたはタイトルの時は、待機モーションを再生
			if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop
				|| Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Title ) {
				// On the Shop and Title screens, PlayMotion restarts the idle demo motion from its
				// first frame.
				Singleton<PlayerManager>.Instance.PlayMotion( "DemoWaiting" );
			}
		}
	}
	#endregion

	#region  アニメーション関連	
	public void PlayMotion( string motionName ) {
		// PlayInFixedTime on layer 0 at time 0 starts the state from its first frame, so calling
		// this with the motion that is already playing restarts it. m_BodyAnimator must be
		// assigned in the inspector.
		m_BodyAnimator.Play( motionName );
		m_BodyAnimator.PlayInFixedTime( motionName, 0, 0.0f );
	}
    #endregion

    #region  釣れた魚のログ関連
    // 魚ログをソートする(1回目に成績ボタンを押した時にsortFishLogをもう一度呼ぶとたまに逆ソートされる)
    public void sortFishLog() {
		// Sorted ascending by gameTime and then reversed, so the newest catch comes first.
		mPlayerGetFishList.Sort(CompareByTime);
		mPlayerGetFishList.Reverse();
	}

	private static int CompareByTime(PlayerGetFishList a, PlayerGetFishList b){
		// Equal gameTime values compare as 0, and List.Sort is not stable, so catches with the
		// same time can swap places between sorts.
		if (a.gameTime > b.gameTime) {
			return 1;
		} else if (a.gameTime < b.gameTime) {
			return -1;
		} else if (a.gameTime == b.gameTime) {
			return 0;
		}
		return 0;
	}
	#endregion

	#region  ルアー関連定数
	// フッキングによる針外れ確率(100分率。0 - 99).
	public int GetHookStrange() {
		int lureId = (int)Player.CurrentEquipBassLure;
		// Lure levels start at 1, so level - 1 is the index passed to GetHookLevel. The table
		// itself is loaded in Awake.
		int lureLevel = Singleton<GameManager>.Instance.PlayerData.getLureLv( lureId );

		return m_LureInfoData.GetHookLevel( lureId, lureLevel - 1 );
	}
    #endregion

    #region  ルアー位置更新関連
    public bool LureMoveAfterPosCalcFlag
    {
        get { return mLureMoveAfterPosCalcFlag; }
        set { mLureMoveAfterPosCalcFlag = value; }
    }
    #endregion

    #region  ComboNumber関連
    private const int COMBO_MAX = 99;
    public int ComboNum {
      get { return mComboNum; }
      set { mComboNum = value; }
    }

    // コンボ数を加算
    public void AddCombo() {
        // The count is clamped at COMBO_MAX, so adding at 99 leaves it at 99. Assigning ComboNum
        // directly bypasses this clamp.
        mComboNum ++;
        if (mComboNum > COMBO_MAX) {
            mComboNum = COMBO_MAX;
        }
    }

    // コンボ数をリセット
    public void ResetCombo() {
        mComboNum = 0;
    }
    #endregion
        
    // ルアー情報テーブルデータ
	private LureExcelData m_LureInfoData;
	public LureExcelData LureInfoData {
		get{ return m_LureInfoData; }
	}

    // プレイヤー情報テーブルデータ
    private PlayerInfoData m_PlayerInfoData;
    public PlayerInfoData PlayerInfoData {
        get{ return m_PlayerInfoData; }
    }

    // ルアーアクション
    LureAction mLureAction;
    public LureAction getLureAction {
        get{ return mLureAction; }
    }

    [SerializeField]
	private int mGetFishKindNum = 0;

	// リトリーブ中か
	private bool isRetrieve = false;
	public bool IsRetrieve
	{
		get { return isRetrieve; }
		set { isRetrieve = value; }
	}

	// 現在装備している顔モデル
	GameObject m_CurrentFace;

	// プレイヤー以外の顔と向きの情報
	Animator m_FaceAnimator;
    public Animator FaceAnimator {
      get { return m_FaceAnimator; }
    }
    // プレイヤー以外の顔と向きの情報
	[SerializeField]
	Animator m_BodyAnimator;
    public Animator BodyAnimator
    {
      get { return m_BodyAnimator; }
    }

    // ルアーの覗きメッシュを見えなくする
    SkinnedMeshRenderer[] LureMeshRender;
	public void LureMeshRenderActive( bool active ) {
		// LureMeshRender is filled only by the CurrentEquipLure setter, so a lure must be assigned
		// first. It holds the renderers found at that moment, and GetComponentsInChildren without
		// its includeInactive argument skips inactive children.
		for( int i = 0; i < LureMeshRender.Length; i++ ) {
			LureMeshRender[i].enabled = active;
		}
	}

    // 一度釣った魚を見てるか
    bool[] mGetFishFlag = new bool[2];
	public bool[] GetFishFlag
	{
		get { return mGetFishFlag; }
        set { mGetFishFlag = value; }
	}

	[NonSerialized]
	public int	AttackState;

	void Start () {
		// The kind flags are created here, so setFishKind and the kind queries work only after
		// Start.
		mGetFishKindFlag = new bool[32];
		for (int i = 0; i < 32; i++) {
			mGetFishKindFlag[i] = false;
		}

		// ルアール要約モデルからルアー情報取得
		if( m_SummaryLure ) {
			// mLureAction stays null when no summary lure is assigned.
			mLureAction = m_SummaryLure.GetComponent<LureAction>();
		}

		// プレイヤーLVから重さを決める
		AttackState = Singleton<DefineTable>.Instance.PlayerParame.GetAttackParameter(Singleton<GameManager>.Instance.PlayerLV);
	}

	/// <summary>
	/// Loads both tables from Resources before Start runs. The as casts leave a field null if the
	/// asset is missing or of another type, and GetHookStrange and the table properties then see
	/// that null.
	/// </summary>
	void Awake() {

		// ルアー情報ロード
		m_LureInfoData = Resources.Load( "Data/LureInfo" ) as LureExcelData; 

		// プレイヤー情報テーブル
		m_PlayerInfoData = Resources.Load("Data/PlayerInfo") as PlayerInfoData;
	}

	void Update() {
	}


    // プレイヤーを使える状態かどうか
    public bool isCompletePreparation()
    {
        bool player = true;
        // activeSelf checks only the player's own flag, so a player under an inactive parent still
        // counts as ready.
        if (mPlayer == null || mPlayer.gameObject.activeSelf==false) {
            player = false;
        }
        return player;
    }

    #region  プレイヤー関連処理
    // プレイヤー登録
    public void RegisterPlayer( Player player ) {
		
		// Registration happens once: a second player, or null, is ignored, and only the first
		// successful call creates the empty fish log.
		if( mPlayer != null || player == null) {
			return;
		}

		mPlayer = player;
		mPlayerGetFishList = new List<PlayerGetFishList>();
	}	

	//スタートポイントからデータセット
	public void SetStartData( StartPoint.StartData data ) {
		// Forwards to the registered player, so it must follow RegisterPlayer.
		mPlayer.SetStartData( data );
	}

	// プレイヤー取得
	public Player Player
	{
		get { return mPlayer; }
	}

	// キャスティング情報
	public CastingInfo CastingInfo
	{
		get { return mCastingInfo; }
	}
	#endregion
}
