/*
 * Drives the player's equipped lure object. Awake picks and instantiates the lure prefab allowed
 * by the current game mode, parents it under the lure model and registers it with PlayerManager.
 * Start caches the water layer mask and resets the line and water state. Each frame Update
 * dispatches on mPhase, which the public Start* methods set from outside, while LateUpdate snaps
 * the lure to CastingInfo.lurePos unless a fight is on. During retrieval, Ritriave attaches the
 * lure to the hooked fish's head. In debug mode it also shows the lure depth and sizes three
 * sphere colliders to show the appeal range.
 */
using UnityEngine;
using UnityEngine.UI;

public class BassLure : MonoBehaviour
{
	public enum ActionType
	{
		None,					//リトリーブ

		LeeRingAndPause,		//一定のリズムで引きまくり、最後にPause(1/2)
		StopAndGo,				//一定リズムで引きまくりたまに少し止める
		Slow,					//スローリトリーブ
		Fast,					//異様に早く引く
		DogWalk,				//首振りながら歩くように	リザードと　フック
		Skating,				//メタルバグ　トリックと同じ動き
		Twitch,					//短い間隔でちょっと引き、寄ってきて最後にちょっと引き止め　がトリック
		Jerk,					//大きくジャークさせる、トゥイッチより常に大きいNotトゥ
		LiftAndFall,			//スプーンが該当、あまりルアー側に特徴出ない
		BottomBumping,			//底を狙う、ボトムにふぁっちと言つたりクランキングで来たりする
		Dancing,				//ダンシング
		Diving,					//ダイビング
		Hopping,				//ホッピング
		Search,					//サーチ
		Wave,					//ウエーブ
		Step,					//ステップ
		Snake,					//スネーク
		Slalom,					//スラロ－ム
		Flash,					//フラッシュ
		Jigging,				//ジギング
		Dive,					//ディブ
		Tornado,				//トルネード
		Pause,					//ポーズ

		Num,					//数
	};

	//ルアーの種類
	public enum LureType
	{
		Pencil,				//0ペンシル
		DoublesAcmeShah,	//1
		Popper,				//2ポッパー
		TrawlingLure,		//3トローリングルアー
		Floating,			//4フローティング
		Suspend,			//5サスペンド
		Thinking,			//6シンキング
		LongBuilMinnow,		//7ロングビルミノー
		Spoon,				//8スプーン
		MetalBug,			//9メタルバグ
		Num,				//数
	}

	public enum Phase
	{
		Init,
		Wait,
		Cast,
		CastLoop,
		CastHold,
		CastThrow,
		Ritriave,
	}

	//目盛数
	const int LureSpeedAveMax = 5;

	[SerializeField]
	PlayerModel				_PlayerModel;

	[SerializeField]
	GameObject				_LureModel;

	[SerializeField]
	Line					_Line;

	[SerializeField]
	LureWaterMove			_WaterMove;

	[SerializeField]
	SimpleEventData			_EventRetrieveCancel;
			
	[SerializeField]		private	float					_RaycastOffsetHeight = 1.0f;

	GameObject				mLure;

	Phase					mPhase;

	GameObject				mWaterCollision;

	int						mLayerMask;

	/// <summary>
	/// Holds LureSpeedAveMax (five) speed samples; AveSpeedClear zeroes all of them together with
	/// mLureSpeed.
	/// </summary>
	float[]					mLureSpeedAveTbl = new float[LureSpeedAveMax];			//目盛数
	
	float					mLureSpeed;												//平均値

	[SerializeField]
	LureInfoTbl				m_LureInfoTbl;											//射程可動範囲をかける値

	[SerializeField]
	LureDistanceRangeTbl	m_LureDistanceRangeTbl;

	[SerializeField]
	Text					mDrawLureDepth;											//ルアー深度描画用テキスト

	/// <summary>
	/// Local pose used in Ritriave when the hooked fish has no BestLurePosition; it is applied
	/// relative to the fish head the lure is parented to.
	/// </summary>
	Vector3 FightLocalAngles	= new Vector3(0f,180f,0f);						//ファイト時のルアーの向き
	Vector3 FightLocalPosition	= new Vector3(0f,-0.012f,0.06f);				//ファイト時のルアーの座標

	/// <summary>
	/// Three debug-only appeal-range spheres, created by setAppealRangeCollider and resized by
	/// getAppealRange; the entries stay null outside debug collider display.
	/// </summary>
	SphereCollider[]		m_Collider					= new SphereCollider[3];

	void Awake()
	{
		// Builds the lure only once. The path defaults to the segment of the initial equip lure,
		// formatted with two digits, so segment 3 gives gt3_lure03.
		if(mLure == null)
		{
			//装備ルアー種類段階別のパス
			string resourcePath = 
				"Lure_GT3/gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment((int)Singleton<DefineTable>.Instance.LureParame.Common_InitEquipLure).ToString("D2");
			
			// Stays 0 unless the tournament branch sets it.
			int equipType = 0;
			
			//ミッションの場合のルアー制限
			if(Singleton<GameManager>.Instance.GameStatus ==  GameManager.GameStatusNum.Mission ||
				Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
			{
				if(Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL)
				{
					int conditionIndex = (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
					
					//ルアー種類からリストを作成
					int getLureType = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSet(conditionIndex);
					// Scans display slots 0 to 9, two per type bit: i*0.5 truncates, so slots 0
					// and 1 test bit 0 and slots 4 and 5 test bit 2. The first slot whose bit is
					// set and whose lure the player has at a nonzero level replaces the path; if
					// none qualifies, the default path stays.
					for(int i = 0; i < 10; i++)
					{
						if((getLureType & (1 << ((int)(i * 0.5f)))) != 0 && Singleton<GameManager>.Instance.PlayerData.getLureLv(Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(i)) != 0)
						{
							resourcePath = 
								"Lure_GT3/gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(i)).ToString("D2");
							break;
						}
					}

				}
			}
			//トーナメントだったら
			else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				if(Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL)
				{
					// A tournament restriction passes condition*2 straight to Get_PluginSegment,
					// the first of the two slots per type, without checking the player's lure
					// level; for example, condition 3 uses segment index 6.
					equipType = (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition * 2;
					resourcePath = 
						"Lure_GT3/gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(equipType).ToString("D2");
				}
				
			}
			
			// Resources.Load gives null for a path with no prefab, and Instantiate then throws, so
			// every segment number that can reach here needs a matching prefab under Lure_GT3.
			GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(resourcePath), Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f)) as GameObject;
			
			// Parenting after instantiation and then zeroing the local position and rotation makes
			// the lure sit exactly at the _LureModel origin.
			obj.transform.parent = _LureModel.transform;

			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			//射程範囲フィールド
			setAppealRangeCollider(obj);
			//ルアー組み込む
			Singleton<PlayerManager>.Instance.CurrentEquipLure = obj;
			//ラインの親設定
			_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;
		}
	}
	
	void Start()
	{
		if(_PlayerModel == null)
		{
			Singleton<DebugManager>.Instance.DebugLogError(gameObject.name+": _PlayerModel is not found");
		}
		
		if(_WaterMove == null)
		{
			Singleton<DebugManager>.Instance.DebugLogError(gameObject.name+": _WaterMove is not found");
		}
		
		if(_Line == null)
		{
			Singleton<DebugManager>.Instance.DebugLogError(gameObject.name+": _Line is not found");
		}
		
		// Restricts RaycastWater to colliders on the WaterMove layer.
		mLayerMask = 1 << LayerMask.NameToLayer("WaterMove");
		
		// Puts the shared line into Wait mode and resets the water movement before the first
		// Update.
		Reset();
	}

	public 	void	StartCast()
	{
		mPhase = Phase.Cast;
	}

	public	void	StartCastLoop()
	{
		mPhase = Phase.CastLoop;
	}

	public	void	StartCastHold()
	{
		mPhase = Phase.CastHold;
	}

	public	void	StartCastThrow()
	{
		mPhase = Phase.CastThrow;
	}

	/// <summary>
	/// mPhase starts at its default, Init, so the first frame moves it to Wait; within this class
	/// only the Start* methods and StartRitriave change it after that.
	/// </summary>
	void Update()
	{
		switch(mPhase)
		{
		case Phase.Init:		Init();		break;
		case Phase.Wait:		Wait();		break;
		case Phase.Cast:		Cast();		break;
		case Phase.CastLoop:	CastLoop();	break;
		case Phase.CastHold:	CastHold();	break;
		case Phase.CastThrow:	CastThrow();	break;
		case Phase.Ritriave:	Ritriave();	break;
		}
	}
	
	/// <summary>
	/// Runs after every Update, so the lure follows the latest lurePos. During a fight the position
	/// is left to the fish-head parent set in Ritriave.
	/// </summary>
	void LateUpdate()
	{
		if(!Singleton<FishManager>.Instance.IsFighting)
		{
			transform.position = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
		}

		//デバックのみ表示
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
		{
			// mDrawLureDepth must be assigned in the inspector, because both branches use it every
			// frame.
			mDrawLureDepth.gameObject.SetActive(true);
			mDrawLureDepth.text = "ルアー深度" + transform.position.y;
		}
		else
		{
			mDrawLureDepth.gameObject.SetActive(false);
		}
	}

	void OnGUI()
	{
		//デバックのみ表示
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
		{
			// Positions are authored for a 960x640 screen and scaled. On 1920x1280 both scales are
			// 2, so the label sits at y 1120 and measures 1000 by 200 pixels.
			float scaleX = Screen.width / 960f;
			float scaleY = Screen.height / 640f;

			GUIStyleState styleState = new GUIStyleState();
			styleState.textColor = Color.cyan;
			GUIStyle style = new GUIStyle();
			style.normal = styleState;

			GUI.Label(new Rect(0f * scaleX, 560f * scaleY, 500f * scaleX, 100f * scaleY), "深さ : " + transform.position.y, style);
		}
	}

	public Vector3 eventRetrieveHand()
	{
		return	_EventRetrieveCancel.triggerPos;
	}

	void Init()
	{
		mPhase = Phase.Wait;
	}

	void Wait()
	{
	}

	void Cast()
	{
	}

	void CastLoop()
	{
	}

	void CastHold()
	{
	}

	void CastThrow()
	{
	}

	/// <summary>
	/// Switches both the shared line mode and this lure's phase, so Ritriave runs from the next
	/// Update.
	/// </summary>
	public 	void	StartRitriave()
	{
		Singleton<PlayerManager>.Instance.LineInfo.mode = Line.Mode.Ritriave;
		mPhase = Phase.Ritriave;
	}

	//マッチした場合は横にしてファイトポジションへ
	void Ritriave()
	{
		// Checked every retrieval frame. FightFish is a Unity object, so its implicit bool also
		// rejects a destroyed fish.
		if(Singleton<FishManager>.Instance.IsFighting && Singleton<FishManager>.Instance.FightFish)
		{
			// 魚の頭を取得
			Transform fish_head = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root/head");
			//魚の頭から検索
			if(fish_head)
			{
				this.transform.parent = fish_head;
			}
			else
			{
				//胴体も確認
				fish_head = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root/body/head");
				// If neither head path exists, the parent is left unchanged, but the local pose
				// below is still applied.
				if(fish_head)
				{
					this.transform.parent = fish_head;
				}
			}

			//ルアーポイントが含まれている場合は直接参照
			if(Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().BestLurePosition)
			{
				// Copies the fish's BestLurePosition local position and angles as they are into
				// the lure's local pose.
				this.transform.localPosition = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().BestLurePosition.localPosition;
				this.transform.localEulerAngles = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().BestLurePosition.localEulerAngles;
			}
			else
			{
				//存在しない場合は右の口にとりあえずルアーを突っ込む
				this.transform.localPosition = FightLocalPosition;
				this.transform.localEulerAngles = FightLocalAngles;
			}

			// Scale is reapplied every frame: the hit scale while fighting and Vector3.one
			// otherwise, so the lure returns to normal size as soon as the fight ends.
			Singleton<PlayerManager>.Instance.CurrentEquipLure.transform.localScale = Singleton<DefineTable>.Instance.LureParame.Common_HitLureScale;
		}
		else
		{
			Singleton<PlayerManager>.Instance.CurrentEquipLure.transform.localScale = Vector3.one;
		}
	}

	public	void	FirstAddFource()
	{
	}

	void updateCastLure()
	{

	}

	public	void	updateWaterLure()
	{
	}

	public	void	ReelIn()
	{
	}

	public	void	ReelOut()
	{
	}

	/// <summary>
	/// Dereferences _WaterMove, whose absence Start only logs before calling this.
	/// </summary>
	public	void	Reset()
	{
		Singleton<PlayerManager>.Instance.LineInfo.mode = Line.Mode.Wait;
		_WaterMove.Reset();
	}

	/// <summary>
	/// Starts the ray _RaycastOffsetHeight above the lure and casts straight down with no distance
	/// limit, so a lure slightly under the surface still finds it: at y -0.5 with offset 1, the ray
	/// starts at 0.5. Returns false when nothing on WaterMove lies below.
	/// </summary>
	public	bool	RaycastWater(out RaycastHit hitInfo)
	{

		bool		ret = false;

		Vector3		position = transform.position;

		position.y += _RaycastOffsetHeight;

		ret = Physics.Raycast(position, -Vector3.up, out hitInfo, Mathf.Infinity, mLayerMask);

		return ret;
	}

	public	bool	IsWater
	{
		get
		{
			return _WaterMove.IsWater;
		}
	}

	public void ReceiveLureWaterLanding()
	{
	}

	//平均リセット
	public void AveSpeedClear()
	{
		for(int i = 0; i < LureSpeedAveMax; i++)
		{
			mLureSpeedAveTbl[i] = 0.0f;
		}
		
		mLureSpeed = 0.0f;
	}

	
	//ジグの射程範囲ルアーから取得
	public float getAppealRange(int lv, int luretype,BassLure.ActionType actionIndex,int colliderindex)
	{
		// Stays 0 outside debug collider display, so callers then get no appeal range.
		float appealRange = 0.0f;

		//デバック情報から生成するかどうか
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp)
		{
			//ランクから倍率取得
			float range_coefficient			= m_LureInfoTbl.getLureRangeLv(luretype, lv);
			
			// After this increment, DistanceRange is read at the caller's index plus one, while
			// the collider resized is the caller's index: colliderindex 0 reads DistanceRange[1]
			// and sets m_Collider[0].
			colliderindex++;
			LureDistanceRangeTbl.LureActionInitTbl lureRangeActionInitTbl = m_LureDistanceRangeTbl.getLureActionInitTbl((LureType)luretype);
			float tmp = 0.0f;
			// If several entries share the action type, the last one wins; if none matches, tmp
			// stays 0 and the radius becomes 0.
			for(int i = 0;i< lureRangeActionInitTbl.LureActionType.Length;i++)
			{
				if(actionIndex == lureRangeActionInitTbl.LureActionType[i].ActionType)
				{
					tmp = m_LureDistanceRangeTbl.getLureActionInitTbl((LureType)luretype).LureActionType[i].DistanceRange[colliderindex];
				}
			}
			// For example, a distance of 4 with a level coefficient of 1.5 gives a radius of 6.
			appealRange		= tmp * range_coefficient;

			// The bounds and null checks let this run even when setAppealRangeCollider never
			// created the spheres.
			if((m_Collider.Length > colliderindex - 1 && colliderindex - 1 >= 0 && m_Collider[colliderindex - 1]))
			{
				m_Collider[colliderindex-1].radius		= appealRange;
			}
		}
		return appealRange;
	}

	//射程範囲コライダー作成
	public	void setAppealRangeCollider(GameObject obj)
	{
		// Adds three zero-radius spheres to the lure instance only in debug collider display;
		// getAppealRange later sets their radii.
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp)
		{
			m_Collider[0]				= obj.AddComponent<SphereCollider>();
			m_Collider[0].radius		= 0;
			m_Collider[1]				= obj.AddComponent<SphereCollider>();
			m_Collider[1].radius		= 0;
			m_Collider[2]				= obj.AddComponent<SphereCollider>();
			m_Collider[2].radius		= 0;
		}
	}
}
