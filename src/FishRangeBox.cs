/*
 * Places a box-shaped fish detection zone under the equipped lure and draws it as a wireframe. Its
 * size comes from LureInfoTbl and its depth from FishHeight, both chosen by course type and lure.
 * LateUpdate runs a small phase machine. Wait counts down a short timer, Init raycasts down to
 * rest the box above the ground it hits, and Move shows the wireframe. Each frame it also colours
 * the lines by whether FishManager reports a fish inside, reapplies the scale, and, while the
 * target item is active, drops the target when the fish leaves the box or gets too far away.
 * changeBox resets the depth and scale when the lure changes and starts a short window of
 * per-frame target checks.
 */
using UnityEngine;
/// <summary>
/// 魚検知の範囲
/// </summary>
public class FishRangeBox : MonoBehaviour
{

	public enum Phase
	{
		Wait,
		Init,//アクションボタンを押して疑似餌を展開した時に呼ばれる
		Move,//プレイヤー移動時に呼ばれる
		Num,
	}

	/// <summary>
	/// 魚検知ボックスの移動用魚検知ボックスscale配列。
	/// </summary>
	private Vector3[,] FishRangeBoxScaleTbl = new Vector3[,] { 
		{
		new Vector3(1.2f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.6f, 0.5f),
		new Vector3(1.2f, 0.7f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),

		new Vector3(1.2f, 0.6f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),
		new Vector3(1.2f, 0.8f, 0.5f),
		new Vector3(1.4f, 0.8f, 0.5f),
		},

		{
		new Vector3(1.2f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.6f, 0.5f),
		new Vector3(1.2f, 0.7f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),

		new Vector3(1.2f, 0.6f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),
		new Vector3(1.2f, 0.8f, 0.5f),
		new Vector3(1.4f, 0.8f, 0.5f),
		},

		{
		new Vector3(1.2f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.6f, 0.5f),
		new Vector3(1.2f, 0.7f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),

		new Vector3(1.2f, 0.6f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),
		new Vector3(1.2f, 0.8f, 0.5f),
		new Vector3(1.4f, 0.8f, 0.5f),
		},

		{
		new Vector3(1.2f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.6f, 0.5f),
		new Vector3(1.2f, 0.7f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),

		new Vector3(1.2f, 0.6f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),
		new Vector3(1.2f, 0.8f, 0.5f),
		new Vector3(1.4f, 0.8f, 0.5f),
		},

		{
		new Vector3(1.2f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.6f, 0.5f),
		new Vector3(1.2f, 0.7f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),

		new Vector3(1.2f, 0.6f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),
		new Vector3(1.2f, 0.8f, 0.5f),
		new Vector3(1.4f, 0.8f, 0.5f),
		},

		{
		new Vector3(1.2f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.4f, 0.6f, 0.5f),
		new Vector3(1.2f, 0.7f, 0.5f),
		new Vector3(1.4f, 0.5f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),

		new Vector3(1.2f, 0.6f, 0.5f),
		new Vector3(1.0f, 1.0f, 0.5f),
		new Vector3(1.2f, 0.8f, 0.5f),
		new Vector3(1.4f, 0.8f, 0.5f),
		},
};


/// <summary>
/// Base Y position of the box, indexed as [course type, lure]. The lure index must be below 10. For
/// example, lure 4 gives -1.5.
/// </summary>
private float[,] FishHeight = new float[,]{
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
		{-0.5f,-0.5f,-0.8f,-0.8f,-1.5f,-1.5f,-4.5f,-4.5f,-6.0f,-6.0f},
};

	/// <summary>
	/// Delay in seconds spent in Wait before the Init raycast. It is reset to the same value each
	/// time it fires.
	/// </summary>
	private float mWaitTimer = 0.01f;
	[SerializeField]
	private LineRenderer[] mLinePoint;
	[SerializeField]
	private LayerMask mLayerMask;
	/// <summary>
	/// Set by BoxInit. mInitHeight and mInitPoint change only when the downward ray hits something.
	/// </summary>
	private float mRayDistance;
	private float mInitHeight;
	private Vector3 mInitPoint;
	private const float MoveHeightMargin = 0.5f;
	/// <summary>
	/// Extra height added both to the ray length and above the ground hit point in BoxInit.
	/// </summary>
	private const float InitHeightMargin = 0.5f;
	private FishRangeBox.Phase mPhase;
	[SerializeField]
	private LureInfoTbl m_LureInfoTbl;
	/// <summary>
	/// Number of remaining LateUpdate frames in which the targeted fish must stay inside the box.
	/// changeBox sets it to mMaxIsChangeLureFream (3).
	/// </summary>
	private int mIsChangeLureFream = 0;
	private int mMaxIsChangeLureFream = 3;
	void Awake()
	{
		// Registers in Awake so FishManager can reach this box before any Start runs.
		Singleton<FishManager>.Instance.fishRangeBox = this;
	}

	// Use this for initialization
	void Start()
	{
		mLinePoint[0].SetPosition(0, new Vector3(-1f, 1f, 1f));
		mLinePoint[0].SetPosition(1, new Vector3(1f, 1f, 1f));

		mLinePoint[1].SetPosition(0, new Vector3(-1f, 1f, -1f));
		mLinePoint[1].SetPosition(1, new Vector3(1f, 1f, -1f));

		mLinePoint[2].SetPosition(0, new Vector3(-1f, -1f, 1f));
		mLinePoint[2].SetPosition(1, new Vector3(1f, -1f, 1f));

		mLinePoint[3].SetPosition(0, new Vector3(-1f, -1f, -1f));
		mLinePoint[3].SetPosition(1, new Vector3(1f, -1f, -1f));

		mLinePoint[4].SetPosition(0, new Vector3(1f, 1f, 1f));
		mLinePoint[4].SetPosition(1, new Vector3(1f, 1f, -1f));

		mLinePoint[5].SetPosition(0, new Vector3(-1f, 1f, 1f));
		mLinePoint[5].SetPosition(1, new Vector3(-1f, 1f, -1f));

		mLinePoint[6].SetPosition(0, new Vector3(1f, -1f, 1f));
		mLinePoint[6].SetPosition(1, new Vector3(1f, -1f, -1f));

		mLinePoint[7].SetPosition(0, new Vector3(-1f, -1f, 1f));
		mLinePoint[7].SetPosition(1, new Vector3(-1f, -1f, -1f));

		mLinePoint[8].SetPosition(0, new Vector3(-1f, 1f, -1f));
		mLinePoint[8].SetPosition(1, new Vector3(-1f, -1f, -1f));

		mLinePoint[9].SetPosition(0, new Vector3(-1f, 1f, 1f));
		mLinePoint[9].SetPosition(1, new Vector3(-1f, -1f, 1f));

		mLinePoint[10].SetPosition(0, new Vector3(1f, 1f, -1f));
		mLinePoint[10].SetPosition(1, new Vector3(1f, -1f, -1f));

		mLinePoint[11].SetPosition(0, new Vector3(1f, 1f, 1f));
		mLinePoint[11].SetPosition(1, new Vector3(1f, -1f, 1f));
		changeBox();

	}
	
	/// <summary>
	/// Each enable restarts from Wait, so the delay and the Init raycast run again.
	/// </summary>
	void OnEnable()
	{
		mPhase = Phase.Wait;
	}
	void OnDisable()
	{
		setActiveLineRenderer(false);
	}

	/// <summary>
	/// Hides the wireframe and restarts the phase cycle. The lines show again once BoxMove runs.
	/// </summary>
	public void setPhaseWait()
	{
		setActiveLineRenderer(false);
		mPhase = Phase.Wait;
	}
	private void setActiveLineRenderer( bool isActive )
	{
		for (int i = 0; i < mLinePoint.Length; i++)
		{
			mLinePoint[i].gameObject.SetActive(isActive);
		}
	}
	private void BoxInit()
	{
		// The ray starts at height 0 above the box's x/z position and points along the box's down
		// direction.
		Vector3 tPosition = new Vector3(transform.position.x, 0.0f, transform.position.z);
		RaycastHit tHit;
		Ray tRay = new Ray(tPosition, -this.transform.up);

		int stageNum = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

		//地形からのレイキャストなので椅子などにレイが当たると、
		//高く飛んでしまうので、現在のルアーの高さを足すと良さそう。
		mRayDistance = Mathf.Abs( FishHeight[(int)Singleton<GameManager>.Instance.getCourseType(),stageNum] ) + m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), stageNum).y / 2 + InitHeightMargin;
		if (Physics.Raycast(tRay, out tHit, mRayDistance, mLayerMask))
		{
			// Raises the box centre half its height plus the margin above the hit point. For
			// example, a hit at y = -2 with height 1 puts the centre at -1.
			transform.position = new Vector3(transform.position.x, tHit.point.y + m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), stageNum).y / 2 + InitHeightMargin, transform.position.z);
			mInitHeight = this.transform.position.y;
			mInitPoint = tHit.point;
		}
		// Moves on to Move even without a hit, and then the box keeps its previous position.
		mPhase = Phase.Move;
	}
	/// <summary>
	/// ルアーの移動更新
	/// </summary>
	private void BoxMove()
	{
		int stageNum = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		RaycastHit tHit;
		Vector3 vec = this.transform.position;
		vec.y = 0;
		Ray tRay = new Ray(vec, -this.transform.up);
		float diff = Mathf.Abs(this.transform.position.y);
		float range = m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), stageNum).y;
		// Turns the wireframe on every frame while in Move.
		setActiveLineRenderer(true);
	}
	void LateUpdate()
	{
		//スペルのＢＯＤＹフローズンはＬａｔｅＵｐｄａｔｅなのでこれを参考に作成。
		//LateUpdate()は全てのUpdate()呼び出しが終了してから呼び出されます。
		//この機能を利用して、プレイヤーキャラクターの追跡 (Third-person follow camera) を実装することができます。
		//なお、LateUpdate() は FixedUpdate() の後にも呼ばれます。


		switch (mPhase)
		{
			case Phase.Wait:
						// Time.deltaTime is subtracted each frame, and Init runs on the first
						// frame the timer reaches zero or below.
						if ((mWaitTimer -= Time.deltaTime) <= 0.0f)
						{
							mWaitTimer = 0.01f;
							mPhase = Phase.Init;
						}
						break;
			case Phase.Init:
						BoxInit();
						break;
			case Phase.Move:
						BoxMove();
						break;

		}

		// 魚検知ゾーンに魚が入っている
		// 線の色をMonsterInWireFrameColorにする。
		// それ以外なら線の色をMonsterOutWireFrameColorにする。 


		int num = Singleton<FishManager>.Instance.checkFishBox();

		// Any result from checkFishBox other than -1 uses the fish-in colour, and -1 uses the
		// fish-out colour.
		if (num != -1)
                {
                    for (int i = 0; i < mLinePoint.Length; i++)
                    {
                        mLinePoint[i].SetColors(Singleton<GameManager>.Instance.FishInWireFrameColor, Singleton<GameManager>.Instance.FishInWireFrameColor);
                        //ノーマルスクリーン時は枠線の幅が太いので
                        mLinePoint[i].widthMultiplier = Singleton<StageCameraManager>.Instance.IsFullScreen ? 0.5f : 1.0f;
                    }
                }
		else
                {
                    for (int i = 0; i < mLinePoint.Length; i++)
                    {
                        mLinePoint[i].SetColors(Singleton<GameManager>.Instance.FishOutWireFrameColor, Singleton<GameManager>.Instance.FishOutWireFrameColor);
                        //ノーマルスクリーン時は枠線の幅が太いので
                        mLinePoint[i].widthMultiplier = Singleton<StageCameraManager>.Instance.IsFullScreen ? 0.5f : 1.0f;
                    }
                }

                // The scale is reapplied every frame, so a change of course or lure resizes the
                // box even without changeBox.
                this.transform.localScale =  m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure);

                int targetFishIndex = Singleton<PlayerManager>.Instance.Player.TargetFishIndex;

		//ターゲット機能 処理
		if (Singleton<ItemManager>.Instance.FlagCheck((int)ItemManager.ItemFlag02) && Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1)
		{
			//移動ごとにルアーとの距離をチェックしてキャンセル
			if (mIsChangeLureFream > 0)
			{
				// 魚の中に
				bool consideredFish = Singleton<FishManager>.Instance.checkFishBox(targetFishIndex);
				if (!consideredFish)
				{
					//ターゲット対象魚がいない場合、ターゲット解除
					Singleton<InGameGUIManager>.Instance.TargetItemCancel();
					Singleton<PlayerManager>.Instance.Player.TargetFishIndex = -1;
					mIsChangeLureFream = 0;
				}
				else
				{
					mIsChangeLureFream--;
				}
			}
			Vector3 dis = this.transform.position;
			//ターゲットにしている魚のゲームオブジェクトを取得
			var obj = Singleton<FishManager>.Instance.getFishGameObject(targetFishIndex);
			Vector3 objVec = obj.gameObject.transform.position;

			//魚番号の取得
			int fishID = (int)Singleton<PlayerManager>.Instance.Player.TargetFishIndex;
			//範囲ボックスと魚の距離を取得

			Vector3 d = dis - objVec;
			// The straight-line distance from the box centre to the targeted fish. Reaching
			// Bass3Define.MaxTargetRange cancels the target item and ends the target camera.
			float y = d.magnitude;
			if (y >= Bass3Define.MaxTargetRange)
			{
				Singleton<InGameGUIManager>.Instance.TargetItemCancel();
				Singleton<PlayerManager>.Instance.Player.EndTargetCamera();
			}
		}
  
	}

	/// <summary>
	/// Sets the depth straight from FishHeight instead of by raycast and arms the target-check
	/// window. Init does not run again until the phase returns to Wait.
	/// </summary>
	public void changeBox()
	{
		//IDとスケールを受け取って書き換える
		this.transform.position = new Vector3(transform.position.x, FishHeight[(int)Singleton<GameManager>.Instance.getCourseType(),(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure], transform.position.z);
		this.transform.localScale = m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure);
		//ボールを投げて着水するまでのフレーム数を切り替え後から設定。
		mIsChangeLureFream = mMaxIsChangeLureFream;
	}
	//わかりづらい入力欄にルアー番号を挿入
	public void tutorialChangeBox(int lureNum)
	{
		//IDとスケールを受け取って書き換える
		this.transform.position = new Vector3(transform.position.x, FishHeight[(int)Singleton<GameManager>.Instance.getCourseType(), lureNum], transform.position.z);
		// Same depth and scale update as changeBox, but for an explicit lure number and without
		// arming the target-check counter.
		this.transform.localScale = m_LureInfoTbl.getLureRangeBox((int)Singleton<GameManager>.Instance.getCourseType(), lureNum);

	}

	//魚影チェック
	void OnTriggerStay(Collider other)
	{
		string name = other.gameObject.name;

	}


}
