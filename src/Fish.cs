/*
 * Drives one fish through schooling, lure chase, bite, fight, and then landing or escape, as a
 * phase state machine in Update, with a sub-phase picking the fight movement. FishManager and the
 * player's rod and reel code steer it through public fields and the set/Set methods. The fish
 * writes shared state back into FishManager: FightFish, IsFighting, IsJump, HookOffStatus and
 * BiteDownWaitFlag. In a fight it swims between blocks tied to the underwater fight camera and
 * picks a new move on arrival, while a tension value whose extremes end the fight is updated each
 * frame. Length is rolled once, on first use, from the size band, and weight, life and the
 * recorded catch all derive from it.
 */
using UnityEngine;

/// <summary>
/// 魚一匹。普段は群れ（SchoolChild）が泳がせ、FishManager にターゲットにされるとルアーに寄って食いつき、
/// ファイトになる。ファイト中は水中カメラの前のブロック（層 A:手前 B:中 C:奥 × 位置 0～8：縦3段の左・中・右列）
/// を渡り歩き、テンション（0～1000）が振り切れるとラインブレイク、0 が続くとフックオフで逃げる。
/// 体力が尽きると Player が釣り上げる。水槽では画面に向かって体当たりもする。
/// </summary>
public class Fish : MonoBehaviour
{
	/// <summary>ルアーへの興味</summary>
	public enum FishState
	{
		Normal,			// 何もない
		Interest,		// 興味を持った
		Noticed,		// 気づいた（食いに来る）
		LossInterest,	// 興味をなくした
	}

	/// <summary>魚の段階</summary>
	public enum Phase
	{
		Wait,				// 群れで泳ぐ
		LureSearch,			// ルアーを追う
		BiteDown,			// 食いついた
		Fight,				// ファイト中
		HookOff,			// 針が外れた（リトライ待ち）
		Escape,				// 逃げていく
		Landing,			// 釣り上げ
		NonGameAttackInit,	// 水槽：体当たりの準備
		NonGameAttack,		// 水槽：画面へ体当たり
	}

	/// <summary>ファイト中の動き（Chase より前がファイトの動き）</summary>
	public enum MoveSelectSubPhase
	{
		Move,						// ブロック間を泳ぐ
		Rampage,					// 暴れる（リールが効かない）
		Attack,						// 突進（防御行動）
		AttackCancel,				// 突進を止められた
		Jump,						// ジャンプ
		Attracted,					// ロッドで引き寄せられる
		RodUpAttracted,				// ロッドアップで引き上げられる
		MoveEscapeDeepTargetMove,	// 奥へ逃げる
		Chase,						// ルアーを追う
		End,						// ファイト終了
		LastEnd,					// 釣り上げ後
	}

	/// <summary>ブロックの列</summary>
	public enum BlockType
	{
		Left,
		Center,
		Right,
	}

	/// <summary>ブロックの層（カメラからの奥行き）</summary>
	public enum Layer
	{
		LayerA,		// 手前
		LayerB,		// 中
		LayerC,		// 奥
	}

	/// <summary>
	/// Points are numbered by column: point / 3 is the column (0 left, 1 centre, 2 right) and point
	/// % 3 the row (0 top), so point 4 is the centre block.
	/// </summary>
	private const int BlockPointNum = 9;			// 層ごとのブロック数
	private const int BlockRowNum = 3;				// 列ごとの段数
	private const float TensionMax = 1000.0f;		// テンションの最大
	private const float TensionStart = 500.0f;		// ファイト開始時のテンション
	private const float MaxTensionBreakTime = 1.0f;	// 最大テンションがこの時間続くとラインブレイク
	private const float JumpTime = 1.5f;			// ジャンプの時間
	private const float JumpHeight = 0.5f;			// ジャンプの水面からの高さ
	private const float AttackTime = 2.0f;			// 突進の時間
	private const float RampageTime = 1.5f;			// 暴れる時間
	private const float AttractedTime = 0.5f;		// 引き寄せられる時間
	private const float EscapeTime = 3.0f;			// 逃げ去る時間
	private const float NonGameAttackTime = 5.0f;	// 水槽の体当たりの最長時間
	/// <summary>
	/// Weight = 0.00001 × length³, so 50 cm gives 1.25 kg and 100 cm gives 10 kg.
	/// </summary>
	private const float WeightRate = 0.00001f;		// 長さ(cm)の3乗から重さ(kg)
	private const int SwimMotion = 0;				// 泳ぐモーション
	private const int LandingMotion = 2;			// 釣り上げのモーション

	[SerializeField] private FishManager.FishType m_FishType;			// 魚の種類
	[SerializeField] private Transform m_BestLurePosition;				// ルアーを咥える位置
	[SerializeField] private Transform m_CenterPosition;				// 魚の中心
	[SerializeField] private float m_NoticedValue = 30.0f;				// 気づくアピール度
	[SerializeField] private float m_InterestDecisionValue = 100.0f;	// 興味が確定するアピール度
	[SerializeField] private float m_OverAppealValue = 400.0f;			// アピールし過ぎのアピール度
	[SerializeField] private float m_ChaseSpeed = 1.5f;					// ルアーを追う速さ
	[SerializeField] private float m_BiteDistance = 0.3f;				// 食いつく距離
	[SerializeField] private float m_BiteWaitTime = 0.5f;				// 食いついてからファイトまでの時間
	[SerializeField] private Vector3 m_BlockSize = new Vector3(1.0f, 0.5f, 1.0f);	// ブロックが無い時のブロックの間隔
	[SerializeField] private float m_BlockNear = 1.5f;					// ブロックが無い時の手前の層の距離
	[SerializeField] private Material m_AquaticMaterial;				// 水上から見る時のマテリアル
	[SerializeField] private Material m_UnderWaterMaterial;				// 水中のマテリアル

	// FishManager が読み書きする値
	[System.NonSerialized] public float AppealPoint = 0.0f;
	/// <summary>
	/// setFishStateInit raises AppealPoint to at least the noticed value; searchSuspended and
	/// StartEscape put AppealPoint and FishStateType back to zero and Normal.
	/// </summary>
	[System.NonSerialized] public FishState FishStateType = FishState.Normal;
	[System.NonSerialized] public float LossTime = 0.0f;
	[System.NonSerialized] public float LossCountTimer = 0.0f;
	[System.NonSerialized] public GameObject FishPointDebug;
	[System.NonSerialized] public bool IsFished = false;
	[System.NonSerialized] public bool IsPullIn = false;
	[System.NonSerialized] public bool IsBoxFish = false;
	[System.NonSerialized] public bool IsAttractedEnd = false;
	[System.NonSerialized] public bool IsSizeCorrection = false;
	[System.NonSerialized] public Vector3 SaveScale = Vector3.one;

	private Phase mPhase = Phase.Wait;
	private MoveSelectSubPhase mSubPhase = MoveSelectSubPhase.Move;
	/// <summary>
	/// ChangePhase and ChangeSubPhase both zero this one timer, so after calling both it measures
	/// from the later call.
	/// </summary>
	private float mTimer = 0.0f;			// 段階の経過時間
	private float mFightTimer = 0.0f;		// ファイトの経過時間
	/// <summary>
	/// Once rolled it is never re-rolled, so Length, Weight, the GUI values and the saved records
	/// all agree.
	/// </summary>
	private float mLength = -1.0f;			// 長さ（cm、未決定は負）
	private float mMinLength, mMaxLength;	// サイズ帯の長さ
	private float mMaxLife = 0.0f;
	private float mLife = 0.0f;
	private float mTension = 0.0f;
	private float mMaxTensionTimer = 0.0f;
	private float mZeroTensionTimer = 0.0f;
	private float mMoveSpeed = 0.0f;
	private bool mHookOff = false;
	private bool mIsNonRadar = false;
	private bool mIsBaitWinding = false;
	private bool mJumpMask = false;
	private bool mBossScaled = false;
	private Layer mLayer = Layer.LayerB;
	/// <summary>
	/// Starts at the centre block; mPrePoint keeps the point that was current before the last
	/// SelectTarget.
	/// </summary>
	private int mPoint = 4;
	private int mPrePoint = 4;
	private GameObject mTargetBlock;
	private Vector3 mTargetPos;
	private Vector3 mJumpStart;
	private Transform mDefaultParent;

	#region 更新

	void Start()
	{
		// StartEscape puts the fish back under this parent.
		mDefaultParent = transform.parent;
		// ボスは大きく見せる（釣り上げ時に戻される）
		if (IsBoss && !mBossScaled)
		{
			// A correction of 0 or below falls back to 1 through Positive, so the scale is never
			// zeroed; LandingFishScale later overwrites this scale outright.
			mBossScaled = true;
			transform.localScale *= Positive(Singleton<DefineTable>.Instance.FishParame.BossSizeCorrection, 1.0f);
			// 群れがカメラ切り替えでスケールを戻す時もこの大きさにする
			SchoolChild school = GetComponent<SchoolChild>();
			if (school) school.SetInitScale();
		}
	}

	void Update()
	{
		// mTimer advances every frame in every phase, even while StageFlow's timer is off, whereas
		// FightUpdate and mFightTimer only run while it is on.
		float dt = Time.deltaTime;
		mTimer += dt;
		// HookOff and Landing have no case, so the fish stays put until LookMovieInit,
		// NotLookMovie or landing code moves it on.
		switch (mPhase)
		{
		case Phase.Wait:
			UpdateBoxFish();
			break;
		case Phase.LureSearch:
			LureSearchUpdate(dt);
			break;
		case Phase.BiteDown:
			// ルアーを戻したら（リトリーブでなくなったら）食いつきをやめる
			if (Singleton<PlayerManager>.Instance.Player && !IsRetrieving) searchSuspended();
			else if (mTimer >= m_BiteWaitTime) StartFight();
			break;
		case Phase.Fight:
			if (Singleton<StageFlow>.Instance.IsTimeTimer) FightUpdate(dt);
			break;
		case Phase.Escape:
			EscapeUpdate(dt);
			break;
		case Phase.NonGameAttackInit:
			// This phase lasts one frame: it switches off the SchoolChild component so only
			// NonGameAttackUpdate steers the fish during the attack.
			SetSchoolActive(false);
			ChangePhase(Phase.NonGameAttack);
			break;
		case Phase.NonGameAttack:
			NonGameAttackUpdate(dt);
			break;
		}
	}

	private void ChangePhase(Phase phase)
	{
		mPhase = phase;
		mTimer = 0.0f;
	}

	private void ChangeSubPhase(MoveSelectSubPhase subPhase)
	{
		mSubPhase = subPhase;
		mTimer = 0.0f;
	}

	/// <summary>
	/// 群れの泳ぎの有効・無効
	/// </summary>
	private void SetSchoolActive(bool active)
	{
		SchoolChild school = GetComponent<SchoolChild>();
		if (school) school.enabled = active;
	}

	/// <summary>
	/// キャストの範囲の箱（1辺1の立方体を拡大したもの）に入っているか
	/// </summary>
	private void UpdateBoxFish()
	{
		// IsBoxFish keeps its last value whenever the check is skipped.
		if (IsFished || !Singleton<FishManager>.IsAlive) return;
		FishRangeBox box = Singleton<FishManager>.Instance.fishRangeBox;
		if (!box || !box.gameObject.activeInHierarchy) return;
		// In the box's local space the scaled, rotated box becomes a unit cube at the origin, so
		// the test is just each axis within ±0.5.
		Vector3 local = box.transform.InverseTransformPoint(transform.position);
		IsBoxFish = Mathf.Abs(local.x) <= 0.5f && Mathf.Abs(local.y) <= 0.5f && Mathf.Abs(local.z) <= 0.5f;
	}

	/// <summary>
	/// 目的地へ泳ぐ。着いたら true
	/// </summary>
	private bool SwimTo(Vector3 target, float speed, float dt)
	{
		// The length check avoids LookRotation on a near-zero vector. Turning eases at 5×dt per
		// frame, MoveTowards never overshoots, and arrival means within 0.1 units (0.01 squared).
		Vector3 dir = target - transform.position;
		if (dir.sqrMagnitude > 0.0001f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(dt * 5.0f));
		}
		transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
		return (target - transform.position).sqrMagnitude < 0.01f;
	}

	#endregion

	#region ルアーを追う・食いつく

	/// <summary>
	/// ターゲットにされた：ルアーを追い始める
	/// </summary>
	public void setFishStateInit()
	{
		// Max keeps any higher appeal the manager has already given. Disabling the school leaves
		// LureSearchUpdate as the only mover.
		AppealPoint = Mathf.Max(AppealPoint, m_NoticedValue);
		ChangePhase(Phase.LureSearch);
		ChangeSubPhase(MoveSelectSubPhase.Chase);
		SetSchoolActive(false);
	}

	/// <summary>
	/// 釣り人がルアーをリトリーブしているか
	/// </summary>
	private bool IsRetrieving
	{
		get
		{
			Player player = Singleton<PlayerManager>.Instance.Player;
			// Both the wait-to-retrieve and retrieve phases count; with no player it is false.
			return player && (player.CurrentPhase == Player.Phase.WaitRitriave || player.CurrentPhase == Player.Phase.Ritriave);
		}
	}

	private void LureSearchUpdate(float dt)
	{
		GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
		// 興味をなくした、ルアーが水中に無い、他の魚が掛かったらやめる
		if (FishStateType == FishState.LossInterest || !lure || !IsRetrieving ||
			(Singleton<FishManager>.Instance.IsFighting && Singleton<FishManager>.Instance.FightFish != gameObject))
		{
			// A fight already running on another fish also cancels this chase.
			searchSuspended();
			return;
		}
		// With the stage timer stopped the fish holds still, but the cancel checks above still
		// run.
		if (!Singleton<StageFlow>.Instance.IsTimeTimer) return;

		// The bite happens on arrival or once within m_BiteDistance (0.3 by default), whichever
		// comes first. Setting FightFish here claims the fish before StartFight runs.
		if (SwimTo(lure.transform.position, m_ChaseSpeed, dt) || Vector3.Distance(transform.position, lure.transform.position) <= m_BiteDistance)
		{
			// 食いついた：ルアーを咥えてファイトを待つ
			ChangePhase(Phase.BiteDown);
			Singleton<FishManager>.Instance.BiteDownWaitFlag = true;
			Singleton<FishManager>.Instance.FightFish = gameObject;
		}
	}

	/// <summary>
	/// ルアーを追うのをやめて群れに戻る
	/// </summary>
	public void searchSuspended()
	{
		// Ignored outside chase and bite. Only a biting fish has manager claims to release, and
		// FightFish is cleared only if it still points here.
		if (mPhase != Phase.LureSearch && mPhase != Phase.BiteDown) return;
		if (mPhase == Phase.BiteDown)
		{
			Singleton<FishManager>.Instance.BiteDownWaitFlag = false;
			if (Singleton<FishManager>.Instance.FightFish == gameObject) Singleton<FishManager>.Instance.FightFish = null;
		}
		FishStateType = FishState.Normal;
		AppealPoint = 0.0f;
		ChangePhase(Phase.Wait);
		SetSchoolActive(true);
	}

	#endregion

	#region ファイト

	/// <summary>
	/// ファイト開始
	/// </summary>
	private void StartFight()
	{
		// Weight and Length read below roll the length if it is not set yet, so GameManager gets
		// the final values.
		FishManager fishManager = Singleton<FishManager>.Instance;
		fishManager.FightFish = gameObject;
		// 水中カメラはファイトの前に切り替える (ファイト前なら最初の動きから始まる)
		if (!Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.UnderwaterFightCamera))
		{
			Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.UnderwaterFightCamera);
		}
		fishManager.IsFighting = true;
		fishManager.BiteDownWaitFlag = false;
		fishManager.IsJump = false;
		fishManager.HookOffStatus = FishManager.HookOffState.None;
		fishManager.StartFightFlagDownHitBox();

		// Life, tension and both tension timers are reset at every fight start. The first target
		// is a random block in the middle layer.
		mMaxLife = CalcMaxLife();
		mLife = mMaxLife;
		mTension = TensionStart;
		mFightTimer = 0.0f;
		mMaxTensionTimer = 0.0f;
		mZeroTensionTimer = 0.0f;
		mHookOff = false;
		mMoveSpeed = CalcMoveSpeed();
		Singleton<GameManager>.Instance.FightFishWeight = Weight;
		Singleton<GameManager>.Instance.FightFishLength = Length;

		ChangePhase(Phase.Fight);
		ChangeSubPhase(MoveSelectSubPhase.Move);
		SelectTarget(Layer.LayerB, Random.Range(0, BlockPointNum));

		LureAction lureAction = Singleton<PlayerManager>.Instance.getLureAction;
		if (lureAction) lureAction.fishingLureAction();
		Singleton<InGameGUIManager>.Instance.startFishOnMessage();
		Singleton<InGameGUIManager>.Instance.ChangeFightGUI();
		Singleton<InGameGUIManager>.Instance.setVisibleTensionGauge(true);
	}

	/// <summary>
	/// 体力：基準体力 × 重さ別の補正
	/// </summary>
	private float CalcMaxLife()
	{
		float life = Singleton<DefineTable>.Instance.FishParame.DefaultLife;
		// A DefaultLife of 0 or below falls back to 100.
		if (life <= 0.0f) life = 100.0f;
		FishFightParameterSet.LifeSizeDecision[] table = Singleton<FishManager>.Instance.FishExcelData ?
			Singleton<FishManager>.Instance.FishExcelData.FishFightParame.LifeSize_Decision : null;
		if (table != null && table.Length > 0)
		{
			// The first row in array order whose SizeDecision is at least the weight gives the
			// multiplier; heavier fish use the last row. For example, with limits 2, 5 and 10 kg
			// and rates 1, 1.5 and 2, a 3 kg fish gets 100 × 1.5 = 150. A rate of 0 or below
			// leaves the base life.
			float rate = table[table.Length - 1].Life;
			for (int i = 0; i < table.Length; i++)
			{
				if (Weight <= table[i].SizeDecision)
				{
					rate = table[i].Life;
					break;
				}
			}
			if (rate > 0.0f) life *= rate;
		}
		return life;
	}

	/// <summary>
	/// ファイト中の泳ぐ速さ（種類ごとの範囲から）
	/// </summary>
	private float CalcMoveSpeed()
	{
		float min = Singleton<DefineTable>.Instance.FishParame.GetSharkMoveParameter_Min(m_FishType);
		float max = Singleton<DefineTable>.Instance.FishParame.GetSharkMoveParameter_Max(m_FishType);
		// A max of 0 or below skips the roll and gives 1; otherwise both ends are floored at 0.1,
		// so the speed is never zero.
		if (max <= 0.0f) return 1.0f;
		return Random.Range(Mathf.Max(min, 0.1f), Mathf.Max(max, 0.1f));
	}

	/// <summary>
	/// 次のブロックを目的地にする
	/// </summary>
	private void SelectTarget(Layer layer, int point)
	{
		mPrePoint = mPoint;
		mLayer = layer;
		mPoint = Mathf.Clamp(point, 0, BlockPointNum - 1);

		UnderwaterFightCamera camera = Singleton<StageCameraManager>.Instance.RewardsUnderwaterFightCamera;
		// Looks for a child of the underwater fight camera named Block_ plus the layer letter A, B
		// or C and the point digit.
		Transform block = camera ? camera.transform.Find("Block_" + "ABC"[(int)layer] + mPoint) : null;
		mTargetBlock = block ? block.gameObject : null;
		if (block)
		{
			mTargetPos = block.position;
		}
		else
		{
			// ブロックが無ければカメラ（無ければ今の位置）の前に格子を置く
			int column = mPoint / BlockRowNum;
			int row = mPoint % BlockRowNum;
			Vector3 local = new Vector3((column - 1) * m_BlockSize.x, (1 - row) * m_BlockSize.y, m_BlockNear + (int)layer * m_BlockSize.z);
			mTargetPos = camera ? camera.transform.TransformPoint(local) : transform.position + local - new Vector3(0.0f, 0.0f, m_BlockNear);
		}
		// 水面より上には行かない
		mTargetPos.y = Mathf.Min(mTargetPos.y, -0.1f);
	}

	/// <summary>
	/// ブロックに着いた時に次の動きを選ぶ
	/// </summary>
	private void SelectNextMove()
	{
		float lifeRate = mMaxLife > 0.0f ? mLife / mMaxLife : 0.0f;
		// One roll from 0 to 99 picks the move. Under 10 jumps, but only when life is between 0
		// and 80%; otherwise that roll falls through to attack. Under 20 attacks the front centre
		// block, under 30 flees to a random back block, under 35 rampages where it is, and the
		// rest move to a random block in a random layer. At full life that is attack 20%, flee
		// 10%, rampage 5% and move 65%.
		int rand = Random.Range(0, 100);
		// チュートリアルでロッドで誘った後（TutorialJump）は必ず跳ねる
		if ((rand < 10 && lifeRate < 0.8f && lifeRate > 0.0f) || IsTutorialJump)
		{
			StartJump();
		}
		else if (rand < 20)
		{
			ChangeSubPhase(MoveSelectSubPhase.Attack);
			SelectTarget(Layer.LayerA, 4);
		}
		else if (rand < 30)
		{
			ChangeSubPhase(MoveSelectSubPhase.MoveEscapeDeepTargetMove);
			SelectTarget(Layer.LayerC, Random.Range(0, BlockPointNum));
		}
		else if (rand < 35)
		{
			ChangeSubPhase(MoveSelectSubPhase.Rampage);
		}
		else
		{
			ChangeSubPhase(MoveSelectSubPhase.Move);
			SelectTarget((Layer)Random.Range(0, 3), Random.Range(0, BlockPointNum));
		}
	}

	private void FightUpdate(float dt)
	{
		// mFightTimer feeds the reel tension curve; it keeps counting after a hook-off, while
		// movement and tension stop.
		mFightTimer += dt;
		if (mHookOff || IsFished) return;
		// 目的のブロックは水中カメラと一緒に動く
		if (mTargetBlock)
		{
			mTargetPos = mTargetBlock.transform.position;
			mTargetPos.y = Mathf.Min(mTargetPos.y, -0.1f);
		}

		switch (mSubPhase)
		{
		case MoveSelectSubPhase.Move:
			if (SwimTo(mTargetPos, mMoveSpeed, dt)) SelectNextMove();
			break;
		case MoveSelectSubPhase.Rampage:
			// その場で暴れる
			transform.Rotate(0.0f, 720.0f * dt, 0.0f);
			// Rampage sets no target: after 1.5 s of spinning at 720°/s (three turns) a new move
			// is chosen.
			if (mTimer >= RampageTime) SelectNextMove();
			break;
		case MoveSelectSubPhase.Attack:
			// 手前に突進して、止められなければぶつかる
			SwimTo(mTargetPos, mMoveSpeed * 1.5f, dt);
			// The attack runs its full 2 s even after arriving. If nothing has switched it to
			// AttackCancel by then, tension jumps by 200, a fifth of the maximum.
			if (mTimer >= AttackTime)
			{
				AddTension(TensionMax * 0.2f);
				SelectNextMove();
			}
			break;
		case MoveSelectSubPhase.AttackCancel:
			// The cancelled attack heads for the back-layer block chosen by SetFightStatus and
			// ends on arrival or after AttackTime.
			if (SwimTo(mTargetPos, mMoveSpeed, dt) || mTimer >= AttackTime) SelectNextMove();
			break;
		case MoveSelectSubPhase.Jump:
			JumpUpdate();
			break;
		case MoveSelectSubPhase.Attracted:
			// IsAttractedEnd is raised when the pull ends; this class does not lower it again.
			if (SwimTo(mTargetPos, mMoveSpeed * 2.0f, dt) || mTimer >= AttractedTime)
			{
				IsAttractedEnd = true;
				SelectNextMove();
			}
			break;
		case MoveSelectSubPhase.RodUpAttracted:
			// This sub-phase has no exit of its own: the fish holds its top-front block until
			// setEndRodUp picks a new move.
			SwimTo(mTargetPos, mMoveSpeed, dt);
			break;
		case MoveSelectSubPhase.MoveEscapeDeepTargetMove:
			SwimTo(mTargetPos, mMoveSpeed, dt);
			// The deep run lasts the configured time (2 s if that is not positive) whether or not
			// the block is reached; TensionUpdate raises tension throughout.
			float escapeTime = Singleton<DefineTable>.Instance.FishParame.GetDeepEscapeTime();
			if (mTimer >= (escapeTime > 0.0f ? escapeTime : 2.0f)) SelectNextMove();
			break;
		}

		// Tension runs after movement, so a move chosen this frame already decides which tension
		// rule applies.
		TensionUpdate(dt);
	}

	/// <summary>
	/// テンション：リールを巻く・奥へ逃げると上がり、何もしないと下がる
	/// </summary>
	private void TensionUpdate(float dt)
	{
		// With life at 0, tension and its timers freeze, so no hook-off can trigger while the fish
		// is landed.
		if (mLife <= 0.0f) return;
		FishSettingParameter param = Singleton<DefineTable>.Instance.FishParame;
		Player player = Singleton<PlayerManager>.Instance.Player;
		if (mSubPhase == MoveSelectSubPhase.MoveEscapeDeepTargetMove)
		{
			// 逃げた時の上がりは限界まで
			float limit = Positive(param.TensionDepthsRunMAX, TensionMax);
			// The rise is capped at the limit: at tension 790, limit 800 and 150/s over a 0.1 s
			// frame, 15 would be due but only 10 is added.
			if (mTension < limit) AddTension(Mathf.Min(Positive(param.AddTension_DepthsRun, 150.0f) * dt, limit - mTension));
		}
		else if (player && player.ReelIn && mSubPhase != MoveSelectSubPhase.Rampage)
		{
			// Reeling raises tension at a base rate scaled by a factor of fight time. While
			// rampaging, reeling falls through to the decrease branch.
			AddTension(Positive(param.AddTension_Reel, 200.0f) * param.ChangeTensionSpeedFirst(mFightTimer) * dt);
		}
		else
		{
			// Otherwise tension drops at a base rate scaled by a factor of the current tension.
			AddTension(-Positive(param.SubTension, 100.0f) * param.ChangeTensionSpeed(mTension) * dt);
		}

		// デバッグで外れないようにしている時と、チュートリアルで必ず釣れる魚は外さない
		if ((Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.IsNotHookOff) || TutorialForcedFishFlag) return;

		// Both timers reset on any frame away from the extreme, so the limits need unbroken time.
		// One second at 1000 breaks the line, marked size-over if the fish is longer than the rod
		// tolerates; HookOffTime (3 s by default) at 0 unhooks the fish.
		mMaxTensionTimer = mTension >= TensionMax ? mMaxTensionTimer + dt : 0.0f;
		mZeroTensionTimer = mTension <= 0.0f ? mZeroTensionTimer + dt : 0.0f;
		if (mMaxTensionTimer >= MaxTensionBreakTime)
		{
			HookOff(IsSizeOver() ? FishManager.HookOffState.LineBreakSizeOver : FishManager.HookOffState.LineBreak);
		}
		else if (mZeroTensionTimer >= Positive(param.HookOffTime, 3.0f))
		{
			HookOff(FishManager.HookOffState.HookOff);
		}
	}

	private static float Positive(float value, float fallback)
	{
		return value > 0.0f ? value : fallback;
	}

	private void AddTension(float add)
	{
		mTension = Mathf.Clamp(mTension + add, 0.0f, TensionMax);
	}

	/// <summary>
	/// 今のタックルでは耐えられない大きさか
	/// </summary>
	private bool IsSizeOver()
	{
		PlayerInfoData info = Singleton<PlayerManager>.Instance.PlayerInfoData;
		Player player = Singleton<PlayerManager>.Instance.Player;
		if (info == null || info.TackleStatus == null || !player) return false;
		// The equipped rod value indexes TackleStatus. A missing player or data, or an index out
		// of range, counts as not oversized and gives a plain line break.
		int index = (int)player.CurrentEquipRod;
		return index >= 0 && index < info.TackleStatus.Length && Length > info.TackleStatus[index].TolerantFishSize;
	}

	/// <summary>
	/// 針が外れる（ラインが切れる）
	/// </summary>
	private void HookOff(FishManager.HookOffState state)
	{
		// mHookOff stops FightUpdate from moving the fish. The HookOff phase has no Update case,
		// so the fish waits for LookMovieInit or NotLookMovie.
		mHookOff = true;
		mTension = 0.0f;
		FinishJump();
		ChangePhase(Phase.HookOff);
		Singleton<FishManager>.Instance.HookOffStatus = state;
		Player player = Singleton<PlayerManager>.Instance.Player;
		if (player) player.ReelIn = false;
		Singleton<InGameGUIManager>.Instance.startHookOffMessage();
	}

	#endregion

	#region ジャンプ

	/// <summary>チュートリアルがジャンプを待っているか</summary>
	private bool IsTutorialJump
	{
		get { return Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial && Singleton<InGameGUIManager>.Instance.TutorialJump; }
	}

	private void StartJump()
	{
		// チュートリアルはジャンプの説明で止める
		if (IsTutorialJump) Singleton<InGameGUIManager>.Instance.TutorialJumpPause = true;
		// mJumpMask feeds JumpMaskActive until FinishJump clears it.
		ChangeSubPhase(MoveSelectSubPhase.Jump);
		mJumpStart = transform.position;
		mJumpMask = true;
		Singleton<FishManager>.Instance.IsJump = true;
		Singleton<FishManager>.Instance.LargeJump = IsBoss;
		// Tension is set rather than added, from a random entry read as a percentage: 60 gives
		// 600.
		float[] jumpTension = Singleton<DefineTable>.Instance.FishParame.FishJumpTension;
		if (jumpTension != null && jumpTension.Length > 0)
		{
			// 0～100 の割合をテンションにする
			mTension = Mathf.Clamp(jumpTension[Random.Range(0, jumpTension.Length)] * TensionMax / 100.0f, 0.0f, TensionMax);
		}
	}

	private void JumpUpdate()
	{
		// 水面から放物線で跳ねて元の深さに戻る
		float t = Mathf.Clamp01(mTimer / JumpTime);
		Vector3 pos = mJumpStart;
		float top = JumpHeight - mJumpStart.y;
		pos.y = mJumpStart.y + top * 4.0f * t * (1.0f - t);
		transform.position = pos;
		if (t >= 1.0f)
		{
			// チュートリアルの説明したジャンプの終わり
			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial && Singleton<InGameGUIManager>.Instance.TutorialJumpPause)
			{
				Singleton<InGameGUIManager>.Instance.TutorialJumpEnd = true;
			}
			// The jump flags are cleared before the next move, which may itself be another jump.
			FinishJump();
			SelectNextMove();
		}
	}

	private void FinishJump()
	{
		mJumpMask = false;
		// The IsAlive check avoids touching FishManager when that singleton no longer exists.
		if (Singleton<FishManager>.IsAlive) Singleton<FishManager>.Instance.IsJump = false;
	}

	/// <summary>ジャンプ中か</summary>
	public bool IsJumpPhase()
	{
		return mPhase == Phase.Fight && mSubPhase == MoveSelectSubPhase.Jump;
	}

	#endregion

	#region ファイト中の操作（ロッド・リール）

	/// <summary>
	/// 今のファイトの動き
	/// </summary>
	public MoveSelectSubPhase NowFightStatus()
	{
		return mSubPhase;
	}

	/// <summary>
	/// ファイトの動きを外から変える（突進を止められた時など）
	/// </summary>
	public void SetFightStatus(MoveSelectSubPhase status)
	{
		// Ignored outside a fight. AttackCancel aims the fish at the same point in the back layer,
		// which its FightUpdate branch swims toward.
		if (mPhase != Phase.Fight) return;
		ChangeSubPhase(status);
		if (status == MoveSelectSubPhase.AttackCancel)
		{
			// 奥へ押し戻される
			SelectTarget(Layer.LayerC, mPoint);
		}
	}

	/// <summary>
	/// ロッドを振り切った：魚がロッドの方へ引き寄せられる
	/// </summary>
	public void setRodReaction()
	{
		if (mPhase != Phase.Fight || mSubPhase == MoveSelectSubPhase.Jump) return;
		// Each call adds rod tension once; a jump ignores the rod.
		AddTension(Positive(Singleton<DefineTable>.Instance.FishParame.AddTension_Rod, 100.0f));
		// ロッドを倒した側（RodOffset.x の逆）の列へ
		Player player = Singleton<PlayerManager>.Instance.Player;
		// A negative rod x sends the fish to column 2, otherwise column 0, keeping its row: from
		// point 4 with negative x, 2 × 3 + 1 = 7.
		int column = player && player.RodOffset.x < 0.0f ? 2 : 0;
		ChangeSubPhase(MoveSelectSubPhase.Attracted);
		SelectTarget(mLayer, column * BlockRowNum + mPoint % BlockRowNum);
	}

	/// <summary>
	/// ロッドアップ中：手前の上の段へ引き上げられる
	/// </summary>
	public void setMoveSelectRodUpAttractedPhase()
	{
		if (mPhase != Phase.Fight || mSubPhase == MoveSelectSubPhase.Jump) return;
		// Only the first call switches the target, so repeated calls during rod-up neither reset
		// mTimer nor retarget.
		if (mSubPhase != MoveSelectSubPhase.RodUpAttracted)
		{
			ChangeSubPhase(MoveSelectSubPhase.RodUpAttracted);
			// Keeps the column and takes row 0 in the front layer: point 5 (column 1) becomes 3.
			SelectTarget(Layer.LayerA, (mPoint / BlockRowNum) * BlockRowNum);
		}
	}

	/// <summary>
	/// ロッドアップをやめた
	/// </summary>
	public void setEndRodUp()
	{
		// Ending rod-up matters only while pulled up; any other move is left alone.
		if (mSubPhase == MoveSelectSubPhase.RodUpAttracted) SelectNextMove();
	}

	/// <summary>
	/// ブロック番号の列
	/// </summary>
	public BlockType getBlockType(int point)
	{
		// Points outside 0–8 map to the nearest column.
		return (BlockType)Mathf.Clamp(point / BlockRowNum, 0, 2);
	}

	#endregion

	#region 終わり方

	/// <summary>
	/// タイムアップで針を外す（リトライなしで逃げる）
	/// </summary>
	public void timeUpHookOff()
	{
		if (!IsFight) return;
		// Unlike HookOff this skips the HookOff phase and goes straight to Escape, so no retry is
		// offered.
		mHookOff = true;
		FishManager fishManager = Singleton<FishManager>.Instance;
		fishManager.HookOffStatus = FishManager.HookOffState.HookOff;
		StartEscape();
		// バレた時と同じくファイトの GUI を閉じる（竿のボタンがファイトの魚を読まないように）
		Singleton<InGameGUIManager>.Instance.HookOffGUI(false);
	}

	/// <summary>
	/// バレた後に広告を見てファイトをやり直す
	/// </summary>
	public void LookMovieInit()
	{
		// Life and mFightTimer are kept, so the retried fight resumes with the life that was left;
		// the target is the current point in the middle layer.
		mHookOff = false;
		mTension = TensionStart;
		mMaxTensionTimer = 0.0f;
		mZeroTensionTimer = 0.0f;
		Singleton<FishManager>.Instance.HookOffStatus = FishManager.HookOffState.None;
		ChangePhase(Phase.Fight);
		ChangeSubPhase(MoveSelectSubPhase.Move);
		UnderwaterFightCamera camera = Singleton<StageCameraManager>.Instance.RewardsUnderwaterFightCamera;
		if (camera)
		{
			camera.ResetRetryCamera();
			camera.SetHookOffCameraMode(UnderwaterFightCamera.Phase.FightMove);
		}
		SelectTarget(Layer.LayerB, mPoint);
	}

	/// <summary>
	/// バレた後にやり直さない：逃げていく
	/// </summary>
	public void NotLookMovie()
	{
		StartEscape();
		Singleton<StageCameraManager>.Instance.SetRewardsUnderwaterFightCameraMode(UnderwaterFightCamera.Phase.FightEnd);
	}

	/// <summary>
	/// ファイトを終わらせて逃げ始める
	/// </summary>
	private void StartEscape()
	{
		// Releases the fish's hold on FishManager so a new search can start; FightFish is cleared
		// only if it still points here.
		FinishJump();
		FishManager fishManager = Singleton<FishManager>.Instance;
		fishManager.IsFighting = false;
		fishManager.BiteDownWaitFlag = false;
		fishManager.IsFishSearch = true;
		fishManager.NoticeProbabilityFlag = false;
		if (fishManager.FightFish == gameObject) fishManager.FightFish = null;
		transform.parent = mDefaultParent;
		AppealPoint = 0.0f;
		FishStateType = FishState.Normal;
		ChangePhase(Phase.Escape);
		ChangeSubPhase(MoveSelectSubPhase.End);
	}

	private void EscapeUpdate(float dt)
	{
		// ボートから離れるように泳いで、見えなくなったら群れに戻る
		Vector3 away = transform.position - Singleton<BoatManager>.Instance.getPosition();
		// The fish swims level, away from the boat, toward a point 5 units ahead, at twice its
		// fight speed (2 at least); right above the boat it uses its own facing. After 3 s it
		// returns to Wait, re-enables the school and deactivates itself.
		away.y = 0.0f;
		if (away.sqrMagnitude < 0.0001f) away = transform.forward;
		SwimTo(transform.position + away.normalized * 5.0f, Mathf.Max(mMoveSpeed, 1.0f) * 2.0f, dt);
		if (mTimer >= EscapeTime)
		{
			mHookOff = false;
			ChangePhase(Phase.Wait);
			SetSchoolActive(true);
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 釣れた：ファイトの動きを止める
	/// </summary>
	public void setMoveSelectEnd()
	{
		// Landing has no Update case, so fight movement stops here.
		FinishJump();
		ChangePhase(Phase.Landing);
		ChangeSubPhase(MoveSelectSubPhase.End);
	}

	/// <summary>
	/// 釣り上げの収穫処理：釣果を記録する
	/// </summary>
	public void setMoveSelectLastEnd()
	{
		// A second call while still LastEnd returns early, so the catch is recorded once.
		if (mSubPhase == MoveSelectSubPhase.LastEnd) return;
		ChangeSubPhase(MoveSelectSubPhase.LastEnd);

		StageFlow flow = Singleton<StageFlow>.Instance;
		// scale stores the size band as an int; minuteTime truncates the stage counter;
		// smallOrMore is true for any band except None.
		PlayerManager.PlayerGetFishList log = new PlayerManager.PlayerGetFishList();
		log.fishType = m_FishType;
		log.scale = (int)SizeType;
		log.weight = Weight;
		log.length = Length;
		log.hourTime = flow.AfterTime;
		log.minuteTime = (int)flow.getTimesCountTimer();
		log.smallOrMore = SizeType != SchoolChild.SizeType.None;
		log.designationKind = IsDesignatedKind();
		log.gameTime = flow.getGameTime();
		Singleton<PlayerManager>.Instance.SetGetFish(log);

		Singleton<GameManager>.Instance.FightFishWeight = Weight;
		Singleton<GameManager>.Instance.FightFishLength = Length;
		// The bingo, event score and saved records are updated after the catch log; RecordCatch
		// ends by saving.
		Singleton<GameManager>.Instance.setHoleBingo(this);
		AddEventScore();
		RecordCatch();

		// ソロミッション：条件の表示を更新し、満たしたらクリア
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			if (Singleton<SoloMissionGUI>.IsCreateAlive) Singleton<SoloMissionGUI>.Instance.UpdateScore();
			if (Singleton<MissionManager>.Instance.IsSoloMissionClear()) Singleton<InGameGUIManager>.Instance.ClearGUI.SetActive(true);
		}
	}

	/// <summary>
	/// ミッション・VS・トーナメントで狙う魚か（指定が Any か、この魚の種類が入っていれば true。他のモードは true）
	/// </summary>
	private bool IsDesignatedKind()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		FishManager.FishType[] target = null;
		if (gm.GameStatus == GameManager.GameStatusNum.Mission || gm.GameStatus == GameManager.GameStatusNum.VS) target = gm.GetMissionInformation.targetFishName;
		else if (gm.GameStatus == GameManager.GameStatusNum.Tournament) target = gm.GetTournamentData.target;
		// With no target list, or an empty one, every fish counts.
		if (target == null || target.Length == 0) return true;
		return System.Array.IndexOf(target, FishManager.FishType.Any) >= 0 || System.Array.IndexOf(target, m_FishType) >= 0;
	}

	/// <summary>
	/// 開催中のイベントの成績（EventData00）に釣果を足す（チュートリアルの釣果は GameManager が数えない）。
	/// 累計は匹数、パーティーはモンスター・ビッグの匹数、コンテストは一番長い・重い魚（cm・kg の整数部、
	/// 送る時の 10^6 倍が下 12 桁に収まり int で読める）。ハンターの狙う魚（バスなど）はこのゲームにいないので 0 のまま
	/// </summary>
	private void AddEventScore()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		// For contests, best is the integer length or weight, and the stored value only increases,
		// by adding the difference: stored 40 and a 52 cm catch adds 12.
		int best = 0;
		switch (gm.CurrentEvent)
		{
			case GameManager.EventType.CumulativeNumAnimals:
				gm.AddEventData00(1);
				break;
			case GameManager.EventType.MonsterFishParty:
				if (SizeType == SchoolChild.SizeType.Monster) gm.AddEventData00(1);
				break;
			case GameManager.EventType.BigFishParty:
				if (SizeType == SchoolChild.SizeType.Big) gm.AddEventData00(1);
				break;
			case GameManager.EventType.BigFishContest:
				best = (int)Length;
				break;
			case GameManager.EventType.HeavyFishContest:
				best = (int)Weight;
				break;
		}
		if (best > gm.getEventData00()) gm.AddEventData00(best - gm.getEventData00());
	}

	/// <summary>
	/// 釣果をセーブに残し（コースの図鑑のフラグ、最大の重さ・長さ、週間記録、モンスターの数）、経験値（長さ cm 分）を足す。
	/// レベルが上がったらレベルアップの表示を出す。プロフィール（経験値・記録）はメニューに戻る時に送る
	/// </summary>
	private void RecordCatch()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		gm.IsFishingSendProfileData = true;
		int kind = (int)m_FishType;
		GameManager.CourseType course = gm.getCourseType();
		// Types missing from the current map's FishType list, or at an index at or past
		// GetFishFlagNum, set no collection flag but still update the weight, length, weekly and
		// monster records.
		int index = System.Array.IndexOf(gm.GetFreeMapInfoPoint().FishType, m_FishType);
		if (index >= 0 && index < GameManager.GetFishFlagNum)
		{
			gm.setFishFlag((int)course, index, true);
			gm.AddFishFishingFlag(course, index);
		}
		if (Weight > gm.getMaxWeight(kind)) gm.setMaxWeight(kind, Weight);
		if (Length > gm.getMaxLength(kind)) gm.setMaxLength(kind, Length);
		gm.setWeeklyFishData(kind, Weight, Length);
		if (SizeType == SchoolChild.SizeType.Monster) gm.addMonsterSizeFishing(kind);

		bool isTackleGet, isStageRelease;
		// Experience is the rounded length, at least 1: 37.6 cm gives 38. The level-up GUI is
		// found even when inactive, and shown only when AddPlayerExp returns true and the GUI
		// manager exists.
		if (gm.AddPlayerExp(Mathf.Max(1, Mathf.RoundToInt(Length)), out isTackleGet, out isStageRelease) && Singleton<InGameGUIManager>.IsCreateAlive)
		{
			LevelUpGUI levelUp = Singleton<InGameGUIManager>.Instance.GetComponentInChildren<LevelUpGUI>(true);
			if (levelUp) levelUp.gameObject.SetActive(true);
		}
		gm.Save();
	}

	/// <summary>
	/// 釣り上げ演出用の大きさ（長さに合わせて 0.6～1.55、ボスはボス補正付き）
	/// </summary>
	public void LandingFishScale()
	{
		CalcLength();
		// The rate is length over the species' longest band top: 90 of 150 cm gives 0.6, and the
		// scale becomes 0.6 + 0.95 × 0.6 = 1.17. The scale is set, not multiplied, so the boss
		// correction is applied again below.
		float rate = mMaxLength > 0.0f ? Mathf.Clamp01(Length / LongestLength()) : 0.5f;
		float scale = Mathf.Lerp(0.6f, 1.55f, rate);
		if (IsBoss)
		{
			scale *= Positive(Singleton<DefineTable>.Instance.FishParame.BossSizeCorrection, 1.0f);
		}
		transform.localScale = Vector3.one * scale;
	}

	/// <summary>
	/// 釣り上げのモーション
	/// </summary>
	public void SetPlayLandingMotion()
	{
		FishAnimController anim = GetComponentInChildren<FishAnimController>();
		if (anim) anim.changeMotion(LandingMotion);
	}

	#endregion

	#region 水槽

	private void NonGameAttackUpdate(float dt)
	{
		// 画面（メインカメラ）に向かって泳ぎ、ぶつかるか時間切れで群れに戻る
		Camera cam = Camera.main;
		// Falls back to any camera. With none at all, hit is true and the fish returns to the
		// school at once; otherwise it stops on reaching the camera or after 5 s, and the swim
		// motion is restored.
		if (!cam) cam = FindObjectOfType<Camera>();
		bool hit = !cam || SwimTo(cam.transform.position, m_ChaseSpeed * 2.0f, dt);
		if (hit || mTimer >= NonGameAttackTime)
		{
			FishAnimController anim = GetComponentInChildren<FishAnimController>();
			if (anim) anim.changeMotion(SwimMotion);
			ChangePhase(Phase.Wait);
			SetSchoolActive(true);
		}
	}

	#endregion

	#region マテリアル

	public void ChangeAquaticMaterial()
	{
		SetMaterial(m_AquaticMaterial);
	}

	public void ChangeUnderWaterMaterial()
	{
		SetMaterial(m_UnderWaterMaterial);
	}

	private void SetMaterial(Material material)
	{
		// An unassigned material leaves the renderers alone. Assigning through sharedMaterial
		// creates no per-renderer material instance, and inactive children are included.
		if (!material) return;
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
		{
			r.sharedMaterial = material;
		}
	}

	#endregion

	#region 大きさ

	/// <summary>
	/// サイズ帯から長さを決める（Monster が一番大きい帯。帯の下限は一つ小さい帯の上限）
	/// </summary>
	private void CalcLength()
	{
		if (mLength >= 0.0f) return;
		// Without table data, band index i spans 50×(SizeNum−i−1) to 50×(SizeNum−i) cm, so index 0
		// is the largest; if SizeNum were 4, index 2 would give 50–100. With data, the max is the
		// band's Total and the min is the next index's Total, or 60% of the max for the last
		// index.
		int size = Mathf.Clamp((int)SizeType, 0, SchoolChild.SizeNum - 1);
		mMaxLength = 50.0f * (SchoolChild.SizeNum - size);
		mMinLength = mMaxLength - 50.0f;
		FishExcelData data = Singleton<FishManager>.IsAlive ? Singleton<FishManager>.Instance.FishExcelData : null;
		if (data != null && data.BassFishData != null && (int)m_FishType < data.BassFishData.Length)
		{
			FishExcelData.SizeRangeData[] range = data.BassFishData[(int)m_FishType].SizeRange;
			if (range != null && size < range.Length && range[size].Total > 0.0f)
			{
				mMaxLength = range[size].Total;
				mMinLength = size + 1 < range.Length ? range[size + 1].Total : mMaxLength * 0.6f;
			}
		}
		// The min is forced into 0..max before the uniform roll.
		mMinLength = Mathf.Clamp(mMinLength, 0.0f, mMaxLength);
		mLength = Random.Range(mMinLength, mMaxLength);
	}

	/// <summary>
	/// その種類の一番大きい帯の上限
	/// </summary>
	private float LongestLength()
	{
		// Index 0 is the largest band, as in CalcLength; without data the top is 50 × SizeNum.
		FishExcelData data = Singleton<FishManager>.IsAlive ? Singleton<FishManager>.Instance.FishExcelData : null;
		if (data != null && data.BassFishData != null && (int)m_FishType < data.BassFishData.Length)
		{
			FishExcelData.SizeRangeData[] range = data.BassFishData[(int)m_FishType].SizeRange;
			if (range != null && range.Length > 0 && range[0].Total > 0.0f) return range[0].Total;
		}
		return 50.0f * SchoolChild.SizeNum;
	}

	private static float ToWeight(float length)
	{
		return WeightRate * length * length * length;
	}

	#endregion

	#region 取得・設定

	public FishManager.FishType getFishType()
	{
		return m_FishType;
	}

	public SchoolChild.SizeType SizeType
	{
		get
		{
			SchoolChild school = GetComponent<SchoolChild>();
			// Without a SchoolChild the fish counts as Middle.
			return school ? school.getSizeType() : SchoolChild.SizeType.Middle;
		}
	}

	/// <summary>長さ（cm）</summary>
	public float Length
	{
		// The first read rolls the length.
		get { CalcLength(); return mLength; }
	}

	/// <summary>重さ（kg）</summary>
	public float Weight
	{
		get { return ToWeight(Length); }
	}

	/// <summary>サイズ帯の平均の重さ</summary>
	public float AverageWeight
	{
		// This averages the weights at the band's two ends, not the weight at the middle length:
		// 50–100 cm gives (1.25 + 10) / 2 = 5.625 kg.
		get { CalcLength(); return (ToWeight(mMinLength) + ToWeight(mMaxLength)) * 0.5f; }
	}

	/// <summary>サイズ帯の重さの幅の半分</summary>
	public float WeightRange
	{
		// For 50–100 cm this is (10 − 1.25) / 2 = 4.375 kg.
		get { CalcLength(); return (ToWeight(mMaxLength) - ToWeight(mMinLength)) * 0.5f; }
	}

	/// <summary>バレた時に見せる長さ</summary>
	public float HookOffLength
	{
		get { return Length; }
	}

	/// <summary>ボス（ボスの群れのモンスターサイズ）</summary>
	public bool IsBoss
	{
		get
		{
			SchoolChild school = GetComponent<SchoolChild>();
			// Needs a spawner with boss mode active and the Boss size; Monster size alone is not
			// enough.
			return school && school._spawner && school._spawner.IsBossActive && school.getSizeType() == SchoolChild.SizeType.Boss;
		}
	}

	/// <summary>チュートリアルで必ず釣れる魚</summary>
	public bool TutorialForcedFishFlag
	{
		get
		{
			return Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial &&
				Singleton<GameManager>.Instance.TutorialForcedFishFlag;
		}
	}

	/// <summary>ソナーに映らない（撒き餌で寄せた魚は出てくるまで映らない）</summary>
	public bool IsNonRadar
	{
		get { return mIsNonRadar; }
		set
		{
			mIsNonRadar = value;
			// The bait mark stays set after IsNonRadar is cleared.
			if (value) mIsBaitWinding = true;
		}
	}

	/// <summary>撒き餌で寄ってきた魚</summary>
	public bool isBaitWinding
	{
		get { return mIsBaitWinding; }
	}

	public Phase FishPhase
	{
		get { return mPhase; }
		// Setting goes through ChangePhase, so it also zeroes mTimer.
		set { ChangePhase(value); }
	}

	public float NoticedValue { get { return m_NoticedValue; } }
	public float InterestDecisionValue { get { return m_InterestDecisionValue; } }
	public float OverAppealValue { get { return m_OverAppealValue; } }

	/// <summary>ファイト中（バレた後のリトライ待ちも含む）</summary>
	public bool IsFight
	{
		get { return mPhase == Phase.Fight || mPhase == Phase.HookOff; }
	}

	public bool HookOffFlag
	{
		get { return mHookOff; }
	}

	public float FishCurrentLife
	{
		get { return mLife; }
		// Clamped to 0..mMaxLife; before the first fight mMaxLife is 0, so any value set becomes
		// 0.
		set { mLife = Mathf.Clamp(value, 0.0f, mMaxLife); }
	}

	public float FishMaxtLife
	{
		get { return mMaxLife; }
	}

	/// <summary>ジャンプ中の一撃で減らせる体力の上限</summary>
	public float FishMaxtLifeCorrection
	{
		// With JumpDecisionCorrection unset the cap is 10% of max life.
		get { return mMaxLife * Positive(Singleton<DefineTable>.Instance.FishParame.JumpDecisionCorrection, 0.1f); }
	}

	/// <summary>テンション（0～1000）</summary>
	public float TensionGaugeValue
	{
		get { return mTension; }
		set { mTension = Mathf.Clamp(value, 0.0f, TensionMax); }
	}

	public bool IsNowMaxTension
	{
		get { return mTension >= TensionMax; }
	}

	/// <summary>突進中（防御行動）</summary>
	public bool AttackMaskActive
	{
		get { return mPhase == Phase.Fight && mSubPhase == MoveSelectSubPhase.Attack; }
	}

	/// <summary>ジャンプ中</summary>
	public bool JumpMaskActive
	{
		get { return mJumpMask; }
	}

	/// <summary>暴れている</summary>
	public bool IsRampageFlag
	{
		get { return mPhase == Phase.Fight && mSubPhase == MoveSelectSubPhase.Rampage; }
	}

	public Layer CurrentLayer { get { return mLayer; } }
	public int CurrentPoint { get { return mPoint; } }
	public int PreviewPoint { get { return mPrePoint; } }
	public float FishMoveSpeed { get { return mMoveSpeed; } }
	public GameObject TargetPointGameObject { get { return mTargetBlock; } }
	public Transform BestLurePosition { get { return m_BestLurePosition; } }
	/// <summary>
	/// Falls back to the fish's own transform when no centre is assigned.
	/// </summary>
	public Transform CenterPosition { get { return m_CenterPosition ? m_CenterPosition : transform; } }

	#endregion
}
