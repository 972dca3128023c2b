/*
 * Spawns the non-player boats for the current game mode, keeps a list of catch records for each
 * boat, and answers questions about those catches, such as counts, weight totals, maxima and
 * top-three sums, in metric or, under US English, converted with the OneLbs and OneInch factors.
 * Awake loads the NPC data assets. Start then picks the boat count, allocates the ID and
 * catch-list arrays once, and calls createNpc, which instantiates the boats and runs
 * changeStageNpcPosition to place them in the title menu. SetGetFish is the write path: it appends
 * a catch and, in VS missions, checks whether that NPC has met the goal and, if so, ends the
 * round. Every query indexes the catch array directly, so nothing may be asked before Start has
 * run, and the sorting queries reorder the stored list in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

//NPCを生成、参照

public class NPCManager : Singleton<NPCManager>
{

	//NPC表示上げる
	[SerializeField]
	int mNpcNum = 0;		            // NPCの人数

	//NPCプレハブ
	[SerializeField]
	GameObject mNpc;		            // NPC保持用

	//魚の情報を読み込むため
	[SerializeField]
	FishInfoTbl	m_FishInfoTbl = null;

	//NPCの視点用
	[SerializeField]
	Camera	m_BoatCamera = null;

	//NPCのキャスト時のカメラ用
	[SerializeField]
	Camera	m_CastCamera = null;

	//NPCのモードの種類
	public enum NPCMode
	{
		Title,		//タイトル
		Game,		//ゲーム中
		Other,		//その他
	}

	//NPCのモード
	[SerializeField]
	NPCMode	m_NPCMode;

	//構造体
	public struct  NPCGetFishList
	{
		public FishManager.FishType fishType;		//捕まえた魚のタイプ
		public int scale;							//捕まえた魚のスケール
		public float weight;						//捕まえた魚の重さ
		public float length;						//捕まえた魚の長さ
	}

	/// <summary>
	/// One catch list per NPC slot, sized to mNpcNum in Start and filled with empty lists in
	/// createNpc; before Start it is null and every query throws.
	/// </summary>
	List<NPCManager.NPCGetFishList>[] mNpcGetFishList;

	/// <summary>
	/// Spawned boat roots in creation order; index j here is the same slot j used by the catch
	/// lists and by the per-NPC position table.
	/// </summary>
	List<GameObject> mNpcPositionData = new List<GameObject>();   //NPCの位置と角度保持用

	[SerializeField]
	SettingBoatParamPositionTbl m_SettingBoatParam;	    //スプレッドシートからマジックに設定されたボート位置の読み込み

	/// <summary>
	/// Number of heaviest fish summed by the getTotalWeightTop3 overloads.
	/// </summary>
	private const int MaxLoopTop3 = 3;					// 調べる魚の上限

	/// <summary>
	/// Slot table for GetNpcId: -1 marks a free slot and a claimed slot holds its own index. Start
	/// also uses it being non-null to skip the setup.
	/// </summary>
	int[] ID;												//どのNPCか

	//ミッション用excelデータ(セミアクティブ)
	MissionNPCExcelData		mMissionNPCData;
	//一般デバッグ用excelデータ(アクティブ)
	BaseNPCExcelData		mBaseNPCData;

	//魚の情報
	public FishInfoTbl FishInfoTbl
	{
		get { return m_FishInfoTbl; }
	}

	//NPCの視点用カメラ
	public Camera BoatCamera
	{
		get { return m_BoatCamera; }
	}

	//NPCのキャスト時のカメラ
	public Camera CastCamera
	{
		get { return m_CastCamera; }
	}

	//釣った魚のリストの数
	public int NpcGetFishListCount
	{
		// After Start this equals mNpcNum; before Start the array is null and reading this throws.
		get { return mNpcGetFishList.Length; }
	}

	//ミッション用excelデータ
	public MissionNPCExcelData MissionNPCData
	{
		get { return mMissionNPCData; }
	}

	//一般デバッグ用excelデータ
	public BaseNPCExcelData BaseNPCData
	{
		get { return mBaseNPCData; }
	}


	//初期化処理
	void Start()
	{
		//シーンごとでNPCの数を切り替え(チュートリアルは0、メインは自由に、フリーロードは0、ミッションはInitで指定、VSはInitで指定)

		//ゲーム中
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			//ミッションで出てくるNPCの人数を取る
			mNpcNum = Singleton<GameManager>.Instance.GetMissionInformation.npcDataNum.Length ;
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
		{
			//ミッションで出てくるNPCの人数を取る
			mNpcNum = Singleton<GameManager>.Instance.GetMissionInformation.npcDataNum.Length ;
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			//トーナメントで出てくるNPCの人数を取る
			mNpcNum = Bass3Define.NpcMaxNum;
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			//NPC0人
			mNpcNum = 0;
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
		{
			//NPC0人
			mNpcNum = 0;
		}
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview)
		{
			mNpcNum = 0;
		}

		//メニュー画面ではモデルを表示するのでNPCも表示(NPCの一人と同じスクリプトでモデル表示させるので人数を少なくして表示)
		//これはNPCの一人として見た場合のモデルの位置だから逆にゲーム中で参戦してくるNPCは最大の人数のままでないといけない
		if(Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene())
		{
			// The title-menu override runs after the mode chain, so it replaces whatever count
			// that chain chose. Statuses not matched above keep the count set in the Inspector.
			mNpcNum = 3;	
		}

		// If ID already exists, Start returns before createNpc, so this path never spawns the
		// boats twice.
		if(ID == null)
		{
			// With mNpcNum 0 both arrays are empty and createNpc spawns nothing.
			ID = new int[mNpcNum];
			for(int i = 0 ; i < mNpcNum ; i ++)
			{
				ID[i] = -1;
			}

			//配列の宣言
			mNpcGetFishList = new List<NPCManager.NPCGetFishList>[mNpcNum];
		}
		else
		{
			return;
		}
		//NPCの生成(ResourcesからNPCボートを生成し、それぞれの配列に格納、生成したものはそれぞれの子に入れる、子になったものはレイヤーを変える)
		createNpc();
	}


	//初期化処理より先に行う
	void Awake()
	{
		// Loaded in Awake so other components can read MissionNPCData and BaseNPCData from their
		// own Start. The as-cast leaves the field null if the asset is missing or of another type.
		mMissionNPCData = Resources.Load( "Data/MissionNPCInfo" ) as MissionNPCExcelData;
		mBaseNPCData = Resources.Load( "Data/NPCInfo" ) as BaseNPCExcelData;
	}

	///更新処理
	void Update()
	{
	}

	//ボートをResourcesから取ってきて、子供に入れてからレイヤーを変更する
	public bool createNpc()
	{
		// Relies on Start having sized mNpcGetFishList to mNpcNum. A second call appends more
		// boats to mNpcPositionData and replaces each slot's catch list with an empty one.
		for(int i = 0; i < mNpcNum ; i++)
		{
			string pass = "NPC/NPCBoat";
			// Spawned at this manager's own position and rotation; the final placement, if any,
			// comes from changeStageNpcPosition.
			var child = Instantiate(Resources.Load<GameObject>(pass), transform.position, transform.rotation);
			child.transform.parent = transform;

			child.gameObject.layer = LayerMask.NameToLayer("CPU");

			// GetComponentsInChildren also returns the root's own Transform and skips inactive
			// children, so the CPU layer reaches the root and every active descendant.
			var children = child.transform.GetComponentsInChildren<Transform>();

			for(int j = 0 ; j < children.Length ; j++)
			{
				children[j].gameObject.layer = LayerMask.NameToLayer("CPU");
			}

			//タイトルシーンならNPCの物理演算を止める
			if(Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene())
			{
				// Set again for each boat spawned in the title menu, so NPC movement stays paused
				// there.
				Singleton<GameManager>.Instance.NpcPauseFlag = true;
			}

			//NPCの位置情報を保持
			mNpcPositionData.Add(child) ;

			// A fresh empty list per slot, so every query on a new NPC returns 0 until SetGetFish
			// adds catches.
			mNpcGetFishList[i] = new List<NPCManager.NPCGetFishList>();
		}

		changeStageNpcPosition();

		return true;
	}

	//NPCの削除
	public bool DestroyNpc()
	{
		for(int i = 0 ; i < mNpcNum ; i++)
		{
			// Assumes mNpcPositionData holds at least mNpcNum boats; with fewer, indexing throws
			// before the list is cleared.
			Destroy(mNpcPositionData[i]);
		}

		//削除してからリストをクリア
		mNpcPositionData.Clear();

		// Frees every ID slot so GetNpcId can hand them out again. The catch lists are left
		// untouched.
		for(int i = 0 ; i < mNpcNum ; i++)
		{
			ID[i] = -1;
		}

		return true;
	}

	//NPCに固有ナンバーを与える(固有ナンバーが使われてたらとばして使われてないナンバーで固有ナンバーをつくる)
	public int GetNpcId()
	{
		// Claims the lowest free slot, whose ID equals its index; with slots {0,-1,-1} it returns
		// 1 and marks slot 1.
		for(int i = 0 ; i < mNpcNum ; i++)
		{
			if(ID[i] == -1)
			{
				ID[i] = i;

				return i;
			}
		}

		// When every slot is taken, or mNpcNum is 0, it returns 0, which is the same as slot 0,
		// and claims nothing.
		return 0;
	}

	//NPCがどの固有ナンバーか
	public int GetNpcId(int npcNum)
	{
		// Valid range is 0 to mNpcNum-1. It returns the stored ID, which is -1 for a slot not yet
		// claimed.
		if(npcNum >= 0 && npcNum < mNpcNum)
		{
			return ID[npcNum];
		}
		else
		{
			Singleton<DebugManager>.Instance.DebugLog("マイナスの値か配列の大きさより大きい値が入りました");
		}

		// Out-of-range input only logs, then returns 0, which callers cannot tell apart from ID 0.
		return 0;
	}

	//index の NPC が 過去 *.FullMis を終了したときに何匹つり指定のthreshouldよりも大きい値で捕まえていたか
	public int getFishNum( int valId )
	{
		// Plain count of stored catches with no filter. valId is not range-checked, so an index
		// outside 0 to mNpcNum-1 throws.
		return( mNpcGetFishList[valId].Count );
	}

	//index の NPC が 過去 *.FullMis を終了したときに指定のFishManager.FishTypeの魚を何匹つり指定のthreshouldよりも大きい値で捕まえていたか
	public int getFishNum( int valId, FishManager.FishType type )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if( mNpcGetFishList[valId][i].fishType == type )
				ans++;
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに指定のFishManager.FishTypeの魚を何匹つり指定のthreshouldよりも大きい値で捕まえていたか
	public int getFishNum( int valId, FishManager.FishType[] type )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			// A fish counts once per matching entry in type, so type {A, A} with one A fish yields
			// 2.
			for ( int j = 0; j < type.Length; j++ ) 
			{
				if( mNpcGetFishList[valId][i].fishType == type[j] )
					ans++;
			}
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに指定のFishManager.FishTypeの魚を何匹つり指定のthreshouldよりも大きい値で捕まえていたか
	public int getFishNum( int valId, FishManager.FishType type, float valWeight )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if ( mNpcGetFishList[valId][i].fishType == type )
			{
				// Under US English the stored weight is multiplied by Bass3Define.OneLbs before
				// comparing, so valWeight must be in the same unit the weight getters return for
				// that language.
				float t = mNpcGetFishList[valId][i].weight;
				if ( LanguageManager.Instance.CheckUSAEnglish() )
				{
					t = t * Bass3Define.OneLbs;
				}
				// Inclusive: a fish exactly at valWeight counts.
				if( t >= valWeight )
				{
					ans++;
				}
			}
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに指定のFishManager.FishTypeの魚を何匹つり指定のthreshouldよりも大きい値で捕まえていたか
	public int getFishNum( int valId, FishManager.FishType[] type, float valWeight )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				if( mNpcGetFishList[valId][i].fishType == type[j] )
				{
					float t = mNpcGetFishList[valId][i].weight;
					if ( LanguageManager.Instance.CheckUSAEnglish() )
					{
						t = t * Bass3Define.OneLbs;
					}
					if( t >= valWeight )
					{
						ans++;
					}
				}
			}
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに何匹つり指定のthreshouldよりも大きい値で捕まえていたか
	public int getFishNum( int valId, float valWeight )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			float t = mNpcGetFishList[valId][i].weight;
			if ( LanguageManager.Instance.CheckUSAEnglish() )
			{
				t = t * Bass3Define.OneLbs;
			}
			if( t >= valWeight )
			{
				ans ++;
			}
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの釣った魚の重さの合計
	public float getTotalWeight( int valId )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			ans += mNpcGetFishList[valId][i].weight;
		}

		// ToHalfAdjust with 2 runs on the metric sum, then again after the OneLbs conversion, so
		// the conversion starts from the adjusted sum. An empty list yields 0.
		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの 指定のFishManager.FishTypeの釣った魚の重さの合計
	public float getTotalWeight( int valId, FishManager.FishType type )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if( mNpcGetFishList[valId][i].fishType == type )
				ans += mNpcGetFishList[valId][i].weight;
		}
		
		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの 指定のFishManager.FishTypeの釣った魚の重さの合計
	public float getTotalWeight( int valId, FishManager.FishType[] type )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				// As in getFishNum, a type listed twice adds the same fish's weight twice.
				if( mNpcGetFishList[valId][i].fishType == type[j] )
					ans += mNpcGetFishList[valId][i].weight;
			}
		}

		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの魚の重量Top3 の合計
	public float getTotalWeightTop3( int valId )
	{
		int i_Num = 0;
		float ans = 0.0f;
		// 重さで多い順にする
		mNpcGetFishList[valId].Sort(SortFishWeight);
		mNpcGetFishList[valId].Reverse();
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			// Only the first three entries add up; weights 5,3,2,1 give 10, and a list of two fish
			// gives just their sum.
			if ( i_Num < MaxLoopTop3 )
			{
				ans += mNpcGetFishList[valId][i].weight;
			}
			i_Num++;
		}

		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの　指定のFishManager.FishTypeの魚の重量Top3 の合計
	public float getTotalWeightTop3( int valId, FishManager.FishType type )
	{
		int i_Num = 0;
		float ans = 0.0f;
		mNpcGetFishList[valId].Sort(SortFishWeight);
		mNpcGetFishList[valId].Reverse();
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			// i_Num advances only on matching fish, so this sums the three heaviest of that type,
			// not matching fish among the overall top three.
			if ( mNpcGetFishList[valId][i].fishType == type )
			{
				if ( i_Num < MaxLoopTop3 )
				{
					ans += mNpcGetFishList[valId][i].weight;
				}
				i_Num++;
			}
		}

		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの　指定のFishManager.FishTypeの魚の重量Top3 の合計
	public float getTotalWeightTop3( int valId, FishManager.FishType[] type )
	{
		int i_Num = 0;
		float ans = 0.0f;
		mNpcGetFishList[valId].Sort(SortFishWeight);
		mNpcGetFishList[valId].Reverse();
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				// With a type repeated in the array, one fish passes more than once and can take
				// several of the three places.
				if( mNpcGetFishList[valId][i].fishType == type[j] )
				{
					if ( i_Num < MaxLoopTop3 )
					{
						ans += mNpcGetFishList[valId][i].weight;
					}
					i_Num++;
				}
			}
		}
		
		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに魚の重量Top0 のものの重量
	public float getMaxWeight( int valId )
	{
		// Starts at 0, so an empty list or no match returns 0, and a weight of 0 or less never
		// replaces it.
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if( ans < mNpcGetFishList[valId][i].weight )
			{
				ans = mNpcGetFishList[valId][i].weight;
			}
		}

		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに　指定のFishManager.FishTypeの魚の重量Top0 のものの重量
	public float getMaxWeight( int valId, FishManager.FishType type )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if ( mNpcGetFishList[valId][i].fishType == type )
			{
				if( ans < mNpcGetFishList[valId][i].weight )
				{
					ans = mNpcGetFishList[valId][i].weight;
				}
			}
		}

		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの 指定の全長以上の魚を何匹つっていたか
	public int getFishNum_Length( int valId, float valLength )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			float t = mNpcGetFishList[valId][i].length;
			if ( LanguageManager.Instance.CheckUSAEnglish() )
			{
				// Length goes the other way from weight: it is divided by Bass3Define.OneInch
				// under US English before the inclusive comparison.
				t = t / Bass3Define.OneInch;
			}
			if( t >= valLength )
			{
				ans ++;
			}
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの 指定のFishManager.FishTypeの 指定の全長以上の魚を何匹つっていたか
	public int getFishNum_Length( int valId, FishManager.FishType type, float valLength )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			float t = mNpcGetFishList[valId][i].length;
			if ( LanguageManager.Instance.CheckUSAEnglish() )
			{
				t = t / Bass3Define.OneInch;
			}
			// Strictly greater here, unlike the untyped overload's >=, so a fish exactly at
			// valLength counts there but not here.
			if( mNpcGetFishList[valId][i].fishType == type && t > valLength )
				ans ++;
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときの 指定のFishManager.FishTypeの 指定の全長以上の魚を何匹つっていたか
	public int getFishNum_Length( int valId, FishManager.FishType[] type, float valLength )
	{
		int ans = 0;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				if( mNpcGetFishList[valId][i].fishType == type[j] )
				{
					float t = mNpcGetFishList[valId][i].length;
					if ( LanguageManager.Instance.CheckUSAEnglish() )
					{
						t = t / Bass3Define.OneInch;
					}
					// Strictly greater, as in the single-type overload; a type listed twice counts
					// the same fish twice.
					if( t > valLength )
						ans ++;
				}
			}
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに　指定のFishManager.FishTypeの魚の重量Top0 のものの重量
	public float getMaxWeight( int valId, FishManager.FishType[] type )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				if( mNpcGetFishList[valId][i].fishType == type[j] )
				{
					if( ans < mNpcGetFishList[valId][i].weight )
					{
						ans = mNpcGetFishList[valId][i].weight;
					}
				}
			}
		}
		
		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans * Bass3Define.OneLbs;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに魚の重量Top0 のものの長さ
	public float getMaxLength( int valId )
	{
		// The longest stored length, not the length of the heaviest fish; 0 for an empty list.
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if( ans < mNpcGetFishList[valId][i].length )
			{
				ans = mNpcGetFishList[valId][i].length;
			}
		}

		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans / Bass3Define.OneInch;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに　指定のFishManager.FishTypeの魚の重量Top0 のものの長さ
	public float getMaxLength( int valId, FishManager.FishType type )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			if ( mNpcGetFishList[valId][i].fishType == type )
			{
				if( ans < mNpcGetFishList[valId][i].length )
				{
					ans = mNpcGetFishList[valId][i].length;
				}
			}
		}
		
		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans / Bass3Define.OneInch;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに　指定のFishManager.FishTypeの魚の重量Top0 のものの長さ
	public float getMaxLength( int valId, FishManager.FishType[] type )
	{
		float ans = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				if( mNpcGetFishList[valId][i].fishType == type[j] )
				{
					if( ans < mNpcGetFishList[valId][i].length )
					{
						ans = mNpcGetFishList[valId][i].length;
					}
				}
			}
		}
		
		ans = Utility.ToHalfAdjust( ans, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans = ans / Bass3Define.OneInch;
			ans = Utility.ToHalfAdjust( ans, 2 );
		}
		return( ans );
	}

	//index の NPC が 過去 *.FullMis を終了したときに魚の全長Top0 の魚の重量
	public float getMaxWeightOfLength( int valId )
	{
		float ans_weight = 0.0f;
		float ans_Length = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			// Strict < keeps the first fish of the longest length on ties, and the returned weight
			// belongs to that same fish.
			if( ans_Length < mNpcGetFishList[valId][i].length )
			{
				ans_Length = mNpcGetFishList[valId][i].length;
				ans_weight = mNpcGetFishList[valId][i].weight;
			}
		}

		ans_Length = Utility.ToHalfAdjust( ans_Length, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans_Length = ans_Length / Bass3Define.OneInch;
			ans_Length = Utility.ToHalfAdjust( ans_Length, 2 );
		}
		ans_weight = Utility.ToHalfAdjust( ans_weight, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans_weight = ans_weight * Bass3Define.OneLbs;
			ans_weight = Utility.ToHalfAdjust( ans_weight, 2 );
		}

		return( ans_weight );
	}

	//index の NPC が 過去 *.FullMis を終了したときに魚の全長Top0 の魚で 指定のFishManager.FishTypeの重量
	public float getMaxWeightOfLength( int valId, FishManager.FishType type )
	{
		float ans_weight = 0.0f;
		float ans_Length = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			// Only fish of the given type compete; with no match both values stay 0 and the result
			// is 0.
			if ( mNpcGetFishList[valId][i].fishType == type )
			{
				if( ans_Length < mNpcGetFishList[valId][i].length )
				{
					ans_Length = mNpcGetFishList[valId][i].length;
					ans_weight = mNpcGetFishList[valId][i].weight;
				}
			}
		}

		ans_Length = Utility.ToHalfAdjust( ans_Length, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans_Length = ans_Length / Bass3Define.OneInch;
			ans_Length = Utility.ToHalfAdjust( ans_Length, 2 );
		}
		ans_weight = Utility.ToHalfAdjust( ans_weight, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans_weight = ans_weight * Bass3Define.OneLbs;
			ans_weight = Utility.ToHalfAdjust( ans_weight, 2 );
		}

		return( ans_weight );
	}

	//index の NPC が 過去 *.FullMis を終了したときに魚の全長Top0 の魚で 指定のFishManager.FishTypeの重量
	public float getMaxWeightOfLength( int valId, FishManager.FishType[] type )
	{
		float ans_weight = 0.0f;
		float ans_Length = 0.0f;
		for ( int i = 0; i < mNpcGetFishList[valId].Count; i++ ) 
		{
			for ( int j = 0; j < type.Length; j++ ) 
			{
				if( mNpcGetFishList[valId][i].fishType == type[j] )
				{
					if( ans_Length < mNpcGetFishList[valId][i].length )
					{
						ans_Length = mNpcGetFishList[valId][i].length;
						ans_weight = mNpcGetFishList[valId][i].weight;
					}
				}
			}
		}
		
		ans_Length = Utility.ToHalfAdjust( ans_Length, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans_Length = ans_Length / Bass3Define.OneInch;
			ans_Length = Utility.ToHalfAdjust( ans_Length, 2 );
		}
		ans_weight = Utility.ToHalfAdjust( ans_weight, 2 );
		if ( LanguageManager.Instance.CheckUSAEnglish() )
		{
			ans_weight = ans_weight * Bass3Define.OneLbs;
			ans_weight = Utility.ToHalfAdjust( ans_weight, 2 );
		}

		return( ans_weight );
	}

	//重さ比較用関数(昇順)
	static int SortFishWeight(NPCManager.NPCGetFishList a, NPCManager.NPCGetFishList b)
	{
		// Ascending comparer for List.Sort; callers reverse afterwards to get heaviest first.
		if( a.weight > b.weight)
		{
			return 1;
		}
		else if( a.weight < b.weight)
		{
			return -1;
		}
		else if( a.weight == b.weight)
		{
			return 0 ;
		}
		// Reached only when none of the three comparisons hold, which happens when a weight is
		// NaN; such pairs count as equal.
		return 0 ;
	}

	//TOP3の重さを合計
	public float getTournamentTotalWeightTop3( int valId )
	{
		// 入れ替え情報
		float top3;

		//ベスト3
		float[] best3;
		// Unlike getTotalWeightTop3, this result gets no ToHalfAdjust and no unit conversion, so
		// it stays in the stored unit.
		best3 = new float[3];

		//ベスト3を0にする
		for (int i = 0 ; i < 3 ; i ++)
		{
			best3[i] = 0.0f;
		}

		//重さで多い順にする
		mNpcGetFishList[valId].Sort(SortFishWeight);	
		// Reorders the stored list in place, as the other top-three queries do.
		mNpcGetFishList[valId].Reverse();	

		//リスト分回す
		for (int i = 0 ; i < mNpcGetFishList[valId].Count ; i ++)
		{
			//リストの魚の重さを取る
			top3 = mNpcGetFishList[valId][i].weight;

			//ベスト3回す
			for (int j = 0 ; j < 3 ; j ++)
			{
				//ベスト3のほうが少ないなら
				if(best3[j] < top3)
				{
					//ベスト3のほうをリストの重さにしてベスト3の入れ替え終了
					best3[j] = top3;
					// Because the list is heaviest first, each weight lands in the first slot
					// still holding something smaller. Weights 5,3,2,1 fill 5,3,2 and drop the 1,
					// giving 10; 4,4,4,4 gives 12. Weights of 0 or less never fill a slot.
					break;
				}
			}
		}


		float ans = 0.0f;

		//ベスト3を全部放りこむ
		for ( int i = 0; i < 3; i++ ) 
		{
			ans += best3[i] ;
		}

		return( ans );
	}

	//TOP3の重さを合計
	public float getTournamentTotalWeightTop3( int valId , FishManager.FishType type )
	{
		// 入れ替え情報
		float top3;

		//ベスト3
		float[] best3;
		best3 = new float[3];

		//ベスト3を0にする
		for (int i = 0 ; i < 3 ; i ++)
		{
			best3[i] = 0.0f;
		}

		//重さで多い順にする
		mNpcGetFishList[valId].Sort(SortFishWeight);	
		mNpcGetFishList[valId].Reverse();	

		//リスト分回す
		for (int i = 0 ; i < mNpcGetFishList[valId].Count ; i ++)
		{
			//リストの魚の種類がタイプフィッシュタイプと同じなら
			if(mNpcGetFishList[valId][i].fishType == type)
			{
				//リストの魚の重さを取る
				top3 = mNpcGetFishList[valId][i].weight;

				//ベスト3回す
				for (int j = 0 ; j < 3 ; j ++)
				{
					//ベスト3のほうが少ないなら
					if(best3[j] < top3)
					{
						//ベスト3のほうをリストの重さにしてベスト3の入れ替え終了
						best3[j] = top3;
						break;
					}
				}
			}
		}

		float ans = 0.0f;

		//ベスト3を全部放りこむ
		for ( int i = 0; i < 3; i++ ) 
		{
			ans += best3[i] ;
		}

		return( ans );
	}

	//TOP3の重さを合計
	public float getTournamentTotalWeightTop3( int valId  , FishManager.FishType[] type )
	{
		// 入れ替え情報
		float top3;

		//ベスト3
		float[] best3;
		best3 = new float[3];

		//ベスト3を0にする
		for (int i = 0 ; i < 3 ; i ++)
		{
			best3[i] = 0.0f;
		}

		//重さで多い順にする
		mNpcGetFishList[valId].Sort(SortFishWeight);	
		mNpcGetFishList[valId].Reverse();	

		//リスト分回す
		for (int i = 0 ; i < mNpcGetFishList[valId].Count ; i ++)
		{
			// Each entry of type that matches runs the slot pass again, so a repeated type can
			// place the same fish in two slots.
			for ( int j = 0; j < type.Length; j++ ) 
			{
				//リストの魚の種類がタイプフィッシュタイプと同じなら
				if(mNpcGetFishList[valId][i].fishType == type[j])
				{
					//リストの魚の重さを取る
					top3 = mNpcGetFishList[valId][i].weight;

					//ベスト3回す
					for (int k = 0 ; k < 3 ; k ++)
					{
						//ベスト3のほうが少ないなら
						if(best3[k] < top3)
						{
							//ベスト3のほうをリストの重さにしてベスト3の入れ替え終了
							best3[k] = top3;
							break;
						}
					}
				}
			}
		}

		float ans = 0.0f;

		//ベスト3を全部放りこむ
		for ( int i = 0; i < 3; i++ ) 
		{
			ans += best3[i] ;
		}

		return( ans );

	}

	// valId: ID of NPC        list: structure for trying to save
	public void SetGetFish( int valId, NPCGetFishList list )
	{
		// The catch is stored before the checks, so the counts below already include it. In modes
		// other than VS_Mission, storing it is all that happens.
		mNpcGetFishList[valId].Add( list );
		// Read on every call; only a VS_Mission type leads to any check.
		MissionInfoTbl.MissionInfo _Infomation = Singleton<GameManager>.Instance.GetMissionInformation;
		if ( _Infomation.missionType == GameManager.MissionType.VS_Mission )
		{
			// A catch lighter than necessaryFishWeight is still kept, but it cannot trigger the
			// end of the round.
			if( list.weight < _Infomation.necessaryFishWeight )
			{
				return;
			}

			// A first target of Any means the whole catch counts, whatever the species.
			if ( _Infomation.targetFishName[0] == FishManager.FishType.Any )
			{
				switch ( _Infomation.conditionType ) 
				{
				case GameManager.ConditionType.VS_SpeedFishingNum:
					if( getFishNum(valId) >= _Infomation.necessaryFishNum )
					{
						// The NPC reaching the goal calls timeUpInit(false) and shows FailedGUI.
						Singleton<FishManager>.Instance.timeUpInit( false );
						Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive( true );
					}
					break;
				case GameManager.ConditionType.VS_SpeedFishingLength:
					// Inside this branch the first target is Any, so GetFtToLength always gets
					// false here. Note that this untyped getFishNum_Length compares with >=.
					if ( getFishNum_Length( valId, Singleton<GameManager>.Instance.LocalizeInfo.GetFtToLength( _Infomation.necessaryFishLength, ( _Infomation.targetFishName[0] != FishManager.FishType.Any ) ) ) >= _Infomation.necessaryFishNum )
					{
						Singleton<FishManager>.Instance.timeUpInit( false );
						Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive( true );
					}
					break;
				case GameManager.ConditionType.VS_SpeedFishingWeight:
					// getTotalWeight returns the rounded and, under US English, converted total,
					// which is then compared with fishGrossWeight.
					if( getTotalWeight( valId ) >= _Infomation.fishGrossWeight )
					{
						Singleton<FishManager>.Instance.timeUpInit( false );
						Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive( true );
					}
					break;
				}
			}
			else
			{
				// The index i is not used in the checks. Each pass repeats the same test on the
				// whole targetFishName array, so a met goal calls timeUpInit and shows FailedGUI
				// once per entry.
				for (int i = 0; i < _Infomation.targetFishName.Length; i++)
				{
					switch ( _Infomation.conditionType ) 
					{
					case GameManager.ConditionType.VS_SpeedFishingNum:
						if( getFishNum(valId , _Infomation.targetFishName) >= _Infomation.necessaryFishNum )
						{
							Singleton<FishManager>.Instance.timeUpInit( false );
							Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive( true );
						}
						break;
					case GameManager.ConditionType.VS_SpeedFishingLength:
						// Here the first target is not Any, so GetFtToLength gets true, and the
						// typed getFishNum_Length compares strictly greater.
						if ( getFishNum_Length(valId , _Infomation.targetFishName , Singleton<GameManager>.Instance.LocalizeInfo.GetFtToLength( _Infomation.necessaryFishLength, ( _Infomation.targetFishName[0] != FishManager.FishType.Any ) ) ) >= _Infomation.necessaryFishNum )
						{
							Singleton<FishManager>.Instance.timeUpInit( false );
							Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive( true );
						}
						break;
					case GameManager.ConditionType.VS_SpeedFishingWeight:
						if( getTotalWeight(valId , _Infomation.targetFishName) >= _Infomation.fishGrossWeight )
						{
							Singleton<FishManager>.Instance.timeUpInit( false );
							Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive( true );
						}
						break;
					}
				}
			}
		}
	}

	//スプレッドシートから渡していたパラメータを取得
	public SettingBoatParamPositionTbl.SettingNpcBoatParamPosition getSettingNpcBoatParamPosition(int stage , int index )
	{
		// Thin pass-through to the serialized table; stage is the course number passed in by
		// changeStageNpcPosition.
		return m_SettingBoatParam.getSettingNpcBoatParamPositioTbl(stage , index);
	}

	//スプレッドシートから渡していたパラメータを取得
	public SettingBoatParamPositionTbl.SettingBoatParamPosition getSettingBoatParamPosition(int stage  )
	{
		return m_SettingBoatParam.getSettingBoatParamPositionTbl(stage);
	}

	//ステージに合わせて通常のNPCを移動
	public void changeStageNpcPosition()
	{
		//NPCが変更可能なモードなら
		if(Singleton<GameManager>.Instance.getCurrentMenuMainTitleScene())
		{
			// Boats move only in the title menu; in other scenes they stay at the spawn pose from
			// createNpc.
			for(int j = 0 ; j < mNpcPositionData.Count ; j++)
			{
				//NPCを移動できなくする
				Singleton<GameManager>.Instance.NpcPauseFlag = true;

				// The course comes from PlayerData.CourseType and selects the row in the position
				// table.
				int course;

				//ステージの位置(ボートはコースで変動)をもってくる(途中から周回するのでこっちのstageはコースという意味)
				course = (int)Singleton<GameManager>.Instance.PlayerData.CourseType;

				//ボートの位置とNPCのボートの位置を別に記入
				if(Singleton<GameManager>.Instance.getCurrentScene() == "Title")
				{
					// In the "Title" scene slot 0 takes the player-boat title pose; every other
					// slot, and every slot in other menu scenes, uses the per-NPC entry for index
					// j.
					if(j == 0)
					{
						//プレイヤーボートにだけ入れたいボートのポジション
						mNpcPositionData[j].transform.SetPositionX(getSettingBoatParamPosition(course).TitleBoatPos.x) ;
						mNpcPositionData[j].transform.SetPositionY(getSettingBoatParamPosition(course).TitleBoatPos.y) ;
						mNpcPositionData[j].transform.SetPositionZ(getSettingBoatParamPosition(course).TitleBoatPos.z) ;
						mNpcPositionData[j].transform.SetEulerAngleY(getSettingBoatParamPosition(course).TitleBoatAngle.y) ;
					}
					else
					{
						//リストに貯めておいた場所のポジションをもってくる
						mNpcPositionData[j].transform.SetPositionX(getSettingNpcBoatParamPosition(course , j).BoatPos.x) ;
						mNpcPositionData[j].transform.SetPositionY(getSettingNpcBoatParamPosition(course , j).BoatPos.y) ;
						mNpcPositionData[j].transform.SetPositionZ(getSettingNpcBoatParamPosition(course , j).BoatPos.z) ;
						mNpcPositionData[j].transform.SetEulerAngleY(getSettingNpcBoatParamPosition(course , j).BoatAngle.y) ;
					}
				}
				else
				{
					//リストに貯めておいた場所のポジションをもってくる
					mNpcPositionData[j].transform.SetPositionX(getSettingNpcBoatParamPosition(course , j).BoatPos.x) ;
					mNpcPositionData[j].transform.SetPositionY(getSettingNpcBoatParamPosition(course , j).BoatPos.y) ;
					mNpcPositionData[j].transform.SetPositionZ(getSettingNpcBoatParamPosition(course , j).BoatPos.z) ;
					mNpcPositionData[j].transform.SetEulerAngleY(getSettingNpcBoatParamPosition(course , j).BoatAngle.y) ;
				}
				// Requires the child path NPCInformation/NonPlayerCharacter; Transform.Find
				// returns null if it is missing, and reading .gameObject then throws.
				GameObject npcObject = mNpcPositionData[j].transform.Find("NPCInformation/NonPlayerCharacter").gameObject;
				NonPlayerCharacter npc = npcObject.GetComponent<NonPlayerCharacter>();

				//リセット
				npc.resetMenuInit();
			}

			// Checks the equipped boat's texture for slot 0. The bool result is not used here.
			setBoatTextureChange(0 , Singleton<GameManager>.Instance.PlayerData.getEquipBoat());
		}
	}

	//指定のボートのテクスチャをResourcesから読み込めるか確認する
	public bool setBoatTextureChange( int index, BoatManager.BoatType boatType )
	{
		bool resultBool = false;

		int texNum = (int)boatType;

		//指定のタイプのボートstring作成
		string str = "boat/boat_" + texNum.ToString ( "D2" );

		//テクスチャをリソースから読み込む
		Texture tex = Resources.Load(str) as Texture;

		// True only when the texture loads and index is below the number of spawned boats; index 0
		// with no boats gives false.
		if (tex && index < mNpcPositionData.Count)
		{
			resultBool = true;
		}

		return resultBool;
	}

	//NPCオブジェクト参照用
	public GameObject getNpcObjectTop( int index )
	{
		GameObject resultObject = null;

		// Only the upper bound is checked; a negative index reaches the list and throws.
		if( index >= mNpcNum  )
		{
			resultObject = null;
		}
		else
		{
			// Assumes mNpcPositionData holds at least mNpcNum boats, which may not hold after
			// DestroyNpc cleared it.
			resultObject = mNpcPositionData[index];
		}

		return resultObject;	//NPC全員のボートのポジションと角度と生成したものを返す
	}

	//NPCの可視化している描画
	public void setNpcVisibleObject(bool flag)
	{
		for (int i = 0; i < mNpcNum; i++)
		{
			GameObject obj = getNpcObjectTop(i);

			// Unity's bool conversion is false for null and for destroyed objects, so freed slots
			// are skipped.
			if ((bool)obj)
			{
				{
					//アクティブのみを取出す Predicateは対象リストにアクティブがあるだけ
					SkinnedMeshRenderer[] arr = Array.FindAll(obj.GetComponentsInChildren<SkinnedMeshRenderer>(), delegate(SkinnedMeshRenderer obj_1)
					                                          {
						// Only renderers whose own GameObject is active get toggled; the same
						// filter repeats for each component kind below.
						return obj_1.gameObject.activeSelf == true;
					});
					foreach (SkinnedMeshRenderer renderer in arr)
					{
						renderer.enabled = flag;
					}
				}

				{
					//アクティブのみを取出す Predicateは対象リストにアクティブがあるだけ
					LineRenderer[] arr = Array.FindAll(obj.GetComponentsInChildren<LineRenderer>(), delegate(LineRenderer obj_1)
					                                   {
						return obj_1.gameObject.activeSelf == true;
					});
					foreach (LineRenderer renderer1 in arr)
					{
						renderer1.enabled = flag;
					}
				}

				{
					//アクティブのみを取出す Predicateは対象リストにアクティブがあるだけ
					MeshRenderer[] arr = Array.FindAll(obj.GetComponentsInChildren<MeshRenderer>(), delegate(MeshRenderer obj_1)
					                                   {
						return obj_1.gameObject.activeSelf == true;
					});
					foreach (MeshRenderer renderer2 in arr)
					{
						renderer2.enabled = flag;
					}
				}

				{
					//アクティブのみを取出す Predicateは対象リストにアクティブがあるだけ
					BoxCollider[] arr = Array.FindAll(obj.GetComponentsInChildren<BoxCollider>(), delegate(BoxCollider obj_1)
					                                  {
						return obj_1.gameObject.activeSelf == true;
					});
					foreach (BoxCollider collider in arr)
					{
						// Box colliders follow the same flag, so hiding a boat also switches off
						// its box collisions.
						collider.enabled = flag;
					}
				}
			}
		}
	}
}
