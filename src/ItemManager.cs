/*
 * Tracks active items as bits in mItemFlags, where item index i owns bit i, and turns them into
 * timers and effect coefficients that other code reads through properties. FlagOn sets a bit and
 * logs the use. Each Update, while the stage timer runs, TimerUpdate counts the active timers down
 * and clears expired bits. The per-item processing methods then override the coefficients for the
 * appeal booster, coin, line saver and strong hook, spawn or fade out bait areas, and set the
 * searcher index. Start must run before any property is read, since it allocates the arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : Singleton<ItemManager>
{
	//アイテム効果付与Flag
	public const int ItemFlag00 = 1;		//ルアー50%修復回復
	public const int ItemFlag01 = 1 << 1;	//ベイト[小]				※ベイトウィンドウ☆使用Flag
	public const int ItemFlag02 = 1 << 2;	//XP超アップ
	public const int ItemFlag03 = 1 << 3;	//ベイト[中]				※ベイトウィンドウ☆使用Flag
	public const int ItemFlag04 = 1 << 4;	//ビックフィッシュサーチ(ソナー)
	public const int ItemFlag05 = 1 << 5;	//ベイト[大]				※ベイトウィンドウ☆使用Flag
	public const int ItemFlag06 = 1 << 6;	//コインアップ
	public const int ItemFlag07 = 1 << 7;	//ラインセーバー
	public const int ItemFlag08 = 1 << 8;	//ストロングフック
	public const int ItemFlag09 = 1 << 9;	//スタミナ満タン

	/// <summary>
	/// Index i holds bit i, so ItemFlag, ItemName_Analytics and ItemAction are parallel arrays
	/// indexed by item number; for example, index 3 is bit 8.
	/// </summary>
	public static readonly int[] ItemFlag = new int[]
	{
		ItemFlag00,
		ItemFlag01,
		ItemFlag02,
		ItemFlag03,
		ItemFlag04,
		ItemFlag05,
		ItemFlag06,
		ItemFlag07,
		ItemFlag08,
		ItemFlag09,
	};

	/// <summary>
	/// Bait item bits in size order. Position i in this array is also the slot in
	/// mItemGenerationProbability and the CreateSize passed to InitGenerate.
	/// </summary>
	public static readonly int[] BaitWindingFlag = new int[]
	{
		(int)ItemFlag01,
		(int)ItemFlag03,
		(int)ItemFlag05,
	};

	public static readonly string[] ItemName_Analytics = new string[]
	{
		"RestoreEnergy",
		"Bait(Small)",
		"XPUP",
		"Bait(Middle)",
		"BigFishSonar",
		"Bait(Big)",
		"XPUP",
		"LineSavaer",
		"StrongHook",
		"RestoreEnergy",
	};

    public delegate void ActiveMove();

	const float ItemEffectTime = 60.0f;

    public enum ItemName
    {
        Item00 = 0,
        Item01,
        Item02,
        Item03,
        Item04,
        Item05,
        Item06,
        Item07,
        Item08,
        Item09,
        Num,
    };

	/// <summary>
	/// Item index whose current coefficient AppealUpBoosterCoefficient returns; it pairs with the
	/// ItemFlag02 bit checked in AppealBoosterEffectProcessing.
	/// </summary>
	public const int appealBoosterIndex = 2;
	public const int bigFishIndex = 0;

	float[]			mItemTimer = null;
	float[]			mItemCoefficient = null;
	/// <summary>
	/// Current coefficient per item. It is -1 from Start until TimerUpdate or a processing method
	/// writes that slot.
	/// </summary>
	float[]			mItemCoefficientNow = null;
	bool			mIsUseBigBassSearcher = false;				// ビックフィッシュサーチャー使用フラグ
	int				mAppealBoosterTargetIndex = 0;				// アピールブースター対象インデックス
	long			mFishSearcherTargetIndex = 0;				// フィッシュサーチャー対象インデックス
	int				mBigFishSearcherTargetIndex = 0;			// ビックフィッシュサーチャー対象インデックス
	bool			mIsInitTargetCamera = false;				// ターゲットカメラ 状態変更したどうか
	bool			mIsInitWideSonar = false;					// ワイドソナー 状態変更したかどうか

	int				mItemFlags = 0;
	

	PlayerInfoData	m_ItemInfo = null;

	//撒き餌の出現範囲ようのアイテムを用意する
	BaitWindingAreaGenerate[] mItemGenerationProbability = new BaitWindingAreaGenerate[BaitWindingFlag.Length];

	/// <summary>
	/// 消化後、アイテム効果を消すためのアクション
	/// </summary>
	ActiveMove[] ItemAction = new ActiveMove[]{
		StaminaRecovery,   //ルアー50%修復回復
		null,   //ベイト[小]				※ベイトウィンドウ☆使用Flag
		null,   //XP超アップ
		null,   //ベイト[中]				※ベイトウィンドウ☆使用Flag
		null,   //ビックフィッシュサーチ(ソナー)
		null,   //ベイト[大]				※ベイトウィンドウ☆使用Flag
		null,   //コインアップ
		null,   //ラインセーバー
		null,   //ストロングフック
		StaminaRecovery,   //スタミナ満タン
	};

	[SerializeField]
	[Header("撒き餌のプレハブ")]
	private BaitWindingAreaGenerate m_BaitWindingAreaGenerate = null;

	// 開始関数
	void Start()
	{
		m_ItemInfo = Singleton<PlayerManager>.Instance.PlayerInfoData;

		//アイテムタイマー関連の初期化
		mItemTimer = new float[m_ItemInfo.ItemBaseInfo.GetTable().Count];
		// TimerUpdate reads ItemFlag[i] for every table row, and ItemFlag has ten entries, so the
		// item table may have at most ten rows; indices 6, 7 and 8 used below must also exist.
		mItemCoefficient = new float[mItemTimer.Length];
		mItemCoefficientNow = new float [mItemTimer.Length];

		for(int i=0;i<mItemTimer.Length;i++)
		{
			mItemTimer[i] = m_ItemInfo.getItemInfo(i).time;
			mItemCoefficient[i] = m_ItemInfo.getItemInfo(i).coefficient;
			mItemCoefficientNow[i] = -1f;
		}
	}

	// 更新関数
	void Update()
	{
		//釣り中のみタイマーを更新
		if(Singleton<StageFlow>.Instance.IsTimeTimer)
		{
			// Timers only run down while the stage timer runs, so items pause outside fishing
			// time.
			TimerUpdate();			
		}

		// These run after TimerUpdate, so for items 6, 7 and 8 their values replace what
		// TimerUpdate wrote; for item 2 this happens only while its flag is off.
		AppealBoosterEffectProcessing();	//アピールブースター処理
		SonarProcessing();					//ソナー表示しているかどうかの処理
		CoinUpProcessing();					//コインアップ中かどうか
		LineSabreProcessing();				//ラインセーバーの処理
		StrongHookProcessing();				//ストロングフックの処理
		BaitWindingProcessing();			//ベイトウィンドウの処理
		HightSpecCameraEffectProcessing();	//ソナー表示でのスキルポイント獲得を非表示するか
	}

	// アピールブースター処理
	void AppealBoosterEffectProcessing()
	{
		//アピールアップ効果のない場合ターゲットインデックスと効果係数をクリア
		if(!FlagCheck(ItemFlag02))
		{
			// Clears the target to -255 and the multiplier to a neutral 1 while the booster flag
			// is off; while it is on, TimerUpdate supplies the table coefficient.
			mAppealBoosterTargetIndex	= -255;
			mItemCoefficientNow[appealBoosterIndex] = 1.0f;
		}
	}

	// ベイトウィンドウの処理
	void BaitWindingProcessing()
	{
		// それぞれのアイテムのフラグが立ったら生成開始する
		for(int i = 0; i < BaitWindingFlag.Length; i++)
		{
			// 撒き餌アイテムを使用したかどうかのチェック
			if(FlagCheck(BaitWindingFlag[i]))
			{
				// リストにアイテムが格納されていないなら生成する
				if(mItemGenerationProbability[i] == null)
				{
                    //生成、初期化
                    GameObject obj = m_BaitWindingAreaGenerate.gameObject;

                    // The area is placed at the cast point, with y taken from the lure depth
                    // table: the large bait (i == 2) uses the Lv9 entry, and small and medium use
                    // Lv4.
                    Vector3 pos = Singleton<PlayerManager>.Instance.CastingInfo.castPoint;
                    pos.y = (i==2) ?
                        Singleton<DefineTable>.Instance.LureParame.Common_EachMaxWaterDepth[(int)DefineTable.LureLv.Lv9].m_Parameter
                        :
                        Singleton<DefineTable>.Instance.LureParame.Common_EachMaxWaterDepth[(int)DefineTable.LureLv.Lv4].m_Parameter;

                    // At most one area per bait size exists at a time, because a new one is
                    // created only while its slot is null.
                    GameObject winding = GameObject.Instantiate(obj.gameObject, pos, Singleton<PlayerManager>.Instance.Player.transform.rotation) as GameObject;
                    mItemGenerationProbability[i] = winding.GetComponent<BaitWindingAreaGenerate>();
                    mItemGenerationProbability[i].InitGenerate(Vector3.zero, (BaitWindingAreaGenerate.CreateSize)i);

                    SchoolController[] schoolControllers = mItemGenerationProbability[i].GetComponentsInChildren<SchoolController>();
                    for (int j = 0; j < schoolControllers.Length; j++)
                    {
                        // Every school under the new area gets a spawn sphere radius and depth of
                        // 3.
                        schoolControllers[j]._spawnSphere = 3f;
                        schoolControllers[j]._spawnSphereDepth = 3f;
                    }
                }
            }
			else		// 使用していないのならリストの中にある場合、削除する
			{
				// 撒餌が生成されていて、かつ魚とファイト中でなければ
				if(Singleton<FishManager>.Instance.FightFish == null && mItemGenerationProbability[i])
				{
					// フェードアウトが終わっているのを確認して削除する
					mItemGenerationProbability[i].EndFadeAnime();
					if(mItemGenerationProbability[i].IsFadeAnime == false) 
					{
						GameObject.DestroyImmediate(mItemGenerationProbability[i].gameObject);
						mItemGenerationProbability[i] = null;
					}
				}
			}
		}
	}

	// ソナー表示しているかどうかの処理
	void SonarProcessing()
	{
	}

	void HightSpecCameraEffectProcessing()
	{
		//ソナー演出表示しているかどうか
		if(FlagCheck(ItemFlag04))
		{
			// While the sonar item is active, the searcher index takes the bigBassSearcher
			// skip-block value; otherwise it is -1.
			mFishSearcherTargetIndex = (long)PlayerInfoData.skillPointSkipBlockFlag.bigBassSearcher;	//除外ブロックのオン オフ
		}
		else
		{
			mFishSearcherTargetIndex = -1;				//除外ブロック強制初期化
		}
	}

	void CoinUpProcessing()
	{
		// The coin coefficient follows the coin-up item's flag.
		if(FlagCheck(ItemFlag06))
		{
			mItemCoefficientNow[6] = m_ItemInfo.getItemInfo(6).coefficient;
		}
		else
		{
			mItemCoefficientNow[6] = 1.0f;
		}
	}

	void LineSabreProcessing()
	{
		//ラインセーバーの時間更新
		if(FlagCheck(ItemFlag07))
		{
			mItemCoefficientNow[7] = m_ItemInfo.getItemInfo(7).coefficient;
		}
		else
		{
			// Using 0 when the item is off makes LineSabreCoefficient exactly 1; a coefficient of
			// 200 while it is on gives 0.8.
			mItemCoefficientNow[7] = 0.0f;
		}
	}

	void StrongHookProcessing()
	{
		//ストロングフックの時間更新
		if(FlagCheck(ItemFlag08))
		{
			mItemCoefficientNow[8] = m_ItemInfo.getItemInfo(8).coefficient;
		}
		else
		{
			mItemCoefficientNow[8] = 1.0f;
		}
	}

	//アイテムの残り時間更新
	void TimerUpdate()
	{
		for (int i = 0 ; i < mItemTimer.Length; i++)
		{
			if (FlagCheck(ItemFlag[i]))
			{
				// Timers fall by 0.33 units per second, so a table time of 60 lasts about 182
				// seconds of fishing time.
				mItemTimer[i] -= 0.33f*Time.deltaTime;
				mItemCoefficientNow[i] = mItemCoefficient[i];

				//アイテム使用終了
				if (mItemTimer[i] <= 0)
				{
					// With a negative table time the timer starts below zero. The first update
					// after FlagOn therefore expires it at once, runs its ItemAction if there is
					// one (stamina recovery for items 0 and 9), and clears the flag.
					if(m_ItemInfo.getItemInfo(i).time < 0 && ItemAction[i] != null)
					{
						ItemAction[i]();
					}
					FlagOff(ItemFlag[i]);
					// Refills the timer from the table, so the next use starts with its full time.
					mItemTimer[i] = m_ItemInfo.getItemInfo(i).time;
				}
			}
			else
			{
				// An inactive item keeps a negative table coefficient as it is and otherwise falls
				// back to a neutral 1.
				mItemCoefficientNow[i] = (mItemCoefficient[i] < 0.0f) ? mItemCoefficient[i] : 1.0f;
			}
		}
	}

	//ビックフィッシュサーチャー解除
	public void ResetBigBassSearcher()
	{
		Singleton<FishManager>.Instance.BigBassSearcherEffectOut();
		mIsUseBigBassSearcher = false;
	}

	//アイテムフラグのオン
	public void FlagOn(int itemFlag)
	{
		// Bits are ORed, so using an active item again leaves its timer running and does not
		// extend it.
		mItemFlags |= itemFlag;

		//GA対応
		for(int i = 0; i < ItemFlag.Length; i++)
		{
			// Only a single-item mask matches an entry, so a combined mask sets its bits but logs
			// nothing.
			if(ItemFlag[i] == itemFlag)
			{
				// Analyticsに飛ばす
				GoogleAnalyticsV3.instance.LogEvent("USED ITEM", ItemName_Analytics[i], "Label", 0);
				break;
			}
		}
	}

	//アイテムフラグのオフ
	public void FlagOff(int itemFlag)
	{
		mItemFlags &= ~itemFlag;
	}

	//アイテムフラグの全オフ
	public void FlagAllOff()
	{
		mItemFlags = 0;
	}

	//一時フラグの解除
	public void TemporaryEffectOff()
	{

	}

	//アイテムフラグがあるかの確認
	public bool FlagCheck(int itemFlag)
	{
		// True when any bit of itemFlag is set, so a multi-bit mask needs only one active item.
		return !((mItemFlags & itemFlag) == 0);
	}

	//アイテムフラグがあるかの確認
	public bool FlagCheckNum(int itemNum)
	{
		// Item numbers at or above the ten flags report inactive instead of indexing past the
		// array.
		if(itemNum >= ItemFlag.Length)
		{
			return false;
		}

		return !((mItemFlags & ItemFlag[itemNum]) == 0);
	}

	//アピールブースター時の係数取得
	public float AppealUpBoosterCoefficient{ get { return mItemCoefficientNow[appealBoosterIndex]; } }

	//コインアップ時の係数取得
	public float CoinUpCoefficient { get { return mItemCoefficientNow[6]; } }

	//ラインセーバー時の係数取得
	public float LineSabreCoefficient { get { return (1.0f - (mItemCoefficientNow[7] * 0.001f)); } }

	//ストロングフック時の係数取得
	public float StrongHookCoefficient { get { return mItemCoefficientNow[8]; } }

	//ビックフィッシュサーチャーのターゲットインデックス
	public int BigFishSearcherTargetIndex
	{
		get { return mBigFishSearcherTargetIndex; }
		set { mBigFishSearcherTargetIndex = value; }
	}

	//フィッシュサーチャーのターゲットインデックス
	public long FishSearcherTargetIndex
	{
		get { return mFishSearcherTargetIndex; }
		set { mFishSearcherTargetIndex = value; }
	}

	//アピールブースターのターゲットインデックス
	public int AppealBoosterTargetIndex
	{
		get { return mAppealBoosterTargetIndex; }
		set { mAppealBoosterTargetIndex = value; }
	}

	//アイテムの時間を返す
	public float ReturnItemTimer(int itemNum)
	{
		// Gives the remaining time of an active item, or its full table time when it is inactive,
		// since TimerUpdate refills expired timers.
		float time = 0;
		time = mItemTimer[itemNum];
		return time;
	}

	/// <summary>
	/// アイテム 内部処理関連
	/// </summary>
	public static void StaminaRecovery()
	{
		// Static so it can sit in the ItemAction array, which runs it when item 0 or 9 expires.
		Singleton<PlayerManager>.Instance.Player.InitStamina();
	}

	/// <summary>
	/// Returns the live array itself, so writes through it change the running countdown.
	/// </summary>
	public float[] ItemTimer
	{
		get { return mItemTimer; }
	}
}
