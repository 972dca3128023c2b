/*
 * Rotates the menu camera by touch drag plus a fading swipe glide, and from time to time makes an
 * on-screen aquarium fish charge at the camera. Touch events from the filter button start
 * UpdateTouchPoint, which follows one touch and turns its offset from the start point into pitch
 * and yaw. On release it passes the last movement to TouchSwitch, which glides and slows. isTouch
 * and isUp are shared by the handlers and both coroutines, so only one tracking run goes at a time
 * and a new touch cuts the glide short. Update adds up time and calls Attack once m_AttackWaitTime
 * has passed.
 */
using UnityEngine;
using System.Collections;


public class MenuCamera : CameraBase
{
	[SerializeField][Header("タッチフィルター")]	private tk2dButton	m_TouchFilter;
	/// <summary>
	/// Pitch is capped at half this value, so 60 lets the camera tilt at most 30 degrees.
	/// </summary>
	[SerializeField][Header("制限角度(X)")]	private float	m_RestrictionAngle;
	/// <summary>
	/// Number of frames between refreshes of mOldTouchPos, so the release swipe is measured over
	/// the last few frames rather than the whole drag.
	/// </summary>
	[SerializeField][Header("スワイプ座標を保存するカウント")]	private int	m_SaveSwipeCount;
	[SerializeField][Header("ぶつかってくる魚の選抜時間")]	private float	m_AttackWaitTime; 
	[SerializeField][Header("アクアリウム関数")]	private AquariumFishGenerator	m_AquariumFishGenerator;

	private	bool	isTouch		= false;
	/// <summary>
	/// Set on button release; the next down or pressed event clears it and is ignored once.
	/// </summary>
	private	bool	isUp		= false;
	/// <summary>
	/// Index into Input.touches of the followed touch; -1 means none is chosen yet.
	/// </summary>
	private	int		mTouchIndex = -1;
	private	Vector3	mFirstTouchPos;
	private	Vector3	mOldTouchPos;
	private	Vector3	mEndTouchPos;
	private	float	mSwipeAngle;
	private	float	mSwipeAngleY;
	private	Vector3	mFirstAngle;
	
	private	float	mAttackWaitTimer	= 0.0f;
	private	Camera	mMyCamera;
	[System.NonSerialized] public BaseCameraEffect			CameraEffect;
	
	// Use this for initialization
	void Start ()
	{
		m_TouchFilter.ButtonDownEvent	+= TouchUpdate;
		m_TouchFilter.ButtonPressedEvent	+= TouchUpdate;
		m_TouchFilter.ButtonUpEvent	+= TouchUp;
		mMyCamera		= this.GetComponent<Camera>();
		CameraEffect	= this.GetComponent<BaseCameraEffect>();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if( Singleton<TitleGameGUI>.IsAlive )
		{
			if( !m_AquariumFishGenerator )	return;
		}
		else if( Singleton<GameGUIManager>.IsAlive )
		{
			if( !m_AquariumFishGenerator || Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank )	return;
		}
		// The timer is not reset until a fish is found, so once it passes the wait time Attack is
		// retried every frame until some fish is in view.
		mAttackWaitTimer	+= Time.deltaTime;
		if( mAttackWaitTimer > m_AttackWaitTime )
		{
			Attack();
		}
	}



	private void Attack()
	{
		bool isFindFish	= false;

		System.Collections.Generic.List<Fish> findFishList	= new System.Collections.Generic.List<Fish>();
		for( int i=0; i<m_AquariumFishGenerator.m_FishTask.Count; i++ )
		{
			Vector3 screenPoint = mMyCamera.WorldToViewportPoint( m_AquariumFishGenerator.m_FishTask[i].transform.position );
			// The fish must be inside the middle 80% of the viewport on both axes, and positive z
			// means it is in front of the camera.
			if( screenPoint.x > 0.1 && screenPoint.x < 0.9 && screenPoint.y > 0.1 && screenPoint.y < 0.9 && screenPoint.z > 0.0f )
			{
				findFishList.Add( m_AquariumFishGenerator.m_FishTask[i] );
				isFindFish	= true;
			}
		}
		if( !isFindFish )	return;
		// The first visible fish in generator order is the one sent to attack, and it also becomes
		// the shock wave's target.
		findFishList[0].FishPhase	= Fish.Phase.NonGameAttackInit;
		CameraEffect.GetComponent<ShockWaveController>().TestTarget	= findFishList[0].gameObject;
		mAttackWaitTimer	= 0.0f;
	}



	void TouchUp( tk2dButton source )
	{
		isUp = true;
	}


	void TouchUpdate( tk2dButton source )
	{
		// In the game GUI, dragging only works in the player's own tank, which is the case where
		// Update skips attacks.
		if( Singleton<GameGUIManager>.IsAlive && !Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank )	return;
		// Events that arrive while a touch is already being followed are ignored.
		if( isTouch ) return;

		if( isUp ){
			isUp = false;
			return;
		}

		// With one touch, or none chosen yet, the newest touch (last index) is followed.
		if( Input.touchCount == 1 || mTouchIndex == -1 ){
			mTouchIndex = Input.touchCount-1;
		}

		isTouch = true;

		if( Input.touchCount == 1 ){
			mOldTouchPos = mFirstTouchPos = Common.GetTouchPosition(0);
		}else if(Input.touchCount > 1){
			mOldTouchPos = mFirstTouchPos = Common.GetTouchPosition(mTouchIndex);
		}

		// The drag offset is applied to this saved rotation each frame, not added onto the current
		// one.
		mFirstAngle = this.transform.localEulerAngles;

		this.StartCoroutine("UpdateTouchPoint");

		Singleton<DebugManager>.Instance.DebugLog( "TouchAnalogKey TOUCH touchIndex:" + mTouchIndex );
	}





	// 追従の終わり: 次に押された時は最新のタッチを捕える
	private void EndTouch()
	{
		isTouch = false;
		mTouchIndex = -1;
	}

	IEnumerator UpdateTouchPoint()
	{
		int count = 0;

		while(true)
		{
			// mTouchIndex must stay within Input.touchCount, or reading the touches array throws.
			if( mTouchIndex < 0 || mTouchIndex >= Input.touchCount ){
				EndTouch();
				yield break;
			}
			Touch touch = Input.touches[mTouchIndex];
			switch( touch.phase )
			{
			case TouchPhase.Began:
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
			{

				Vector3 worldPos = Vector3.zero;
				if( Input.touchCount == 1 ){
					worldPos = Common.GetTouchPosition(0);
				}else if(Input.touchCount > 1){
					worldPos = Common.GetTouchPosition(mTouchIndex);
				}

				
				// A 200-unit drag to the right with SlideAngleMagnification 10 gives sx = 20, so
				// yaw drops 20 degrees from the start angle.
				float sx = ( worldPos.x - mFirstTouchPos.x ) / Singleton<DefineTable>.Instance.MenuParameter.SlideAngleMagnification;
				float sy = ( worldPos.y - mFirstTouchPos.y ) / Singleton<DefineTable>.Instance.MenuParameter.SlideAngleMagnification;

				Vector3 angle = mFirstAngle;
				// Euler x comes back as 0..360; mapping it to -180..180 lets the cap work, e.g.
				// 350 becomes -10.
				if( angle.x >= 180f ){
					angle.x -= 360f;
				}

				angle.x += sy;
				if( angle.x >= m_RestrictionAngle/2 ){
					angle.x = m_RestrictionAngle/2;
				}

				angle.y -= sx;
				this.transform.localEulerAngles = angle;

				if( count >= m_SaveSwipeCount ){
					mOldTouchPos	= worldPos;
					count			= 0;
				}
				break;
			}
			
			case TouchPhase.Canceled:
				EndTouch();
				yield break;

			case TouchPhase.Ended:
			{
				if( Input.touchCount == 1 ){
					mEndTouchPos = Common.GetTouchPosition(0);
				}else if(Input.touchCount > 1){
					mEndTouchPos = Common.GetTouchPosition(mTouchIndex);
				}


				// The release swipe is the distance from the last saved point, not from the first
				// touch.
				float sx = ( mEndTouchPos.x - mOldTouchPos.x ) / Singleton<DefineTable>.Instance.MenuParameter.SlideAngleMagnification;
				float sy = ( mEndTouchPos.y - mOldTouchPos.y ) / Singleton<DefineTable>.Instance.MenuParameter.SlideAngleMagnification;
				mSwipeAngle	= sx;
				mSwipeAngleY = sy;
				EndTouch();
				this.StartCoroutine("TouchSwitch");
				yield break;
			}
			}
		
			count ++;

			yield return null;

		}

	
	}


	IEnumerator TouchSwitch(){
		float timeMagnification = 1.0f;
		// Swipe values are scaled, then clamped to plus or minus SwipeMaxAngle.
		mSwipeAngle = mSwipeAngle * Singleton<DefineTable>.Instance.MenuParameter.SwipeMagnification;
		mSwipeAngle = Mathf.Clamp(
			mSwipeAngle, -Singleton<DefineTable>.Instance.MenuParameter.SwipeMaxAngle, 
			Singleton<DefineTable>.Instance.MenuParameter.SwipeMaxAngle
		);
		mSwipeAngleY = mSwipeAngleY * Singleton<DefineTable>.Instance.MenuParameter.SwipeMagnification;
		mSwipeAngleY = Mathf.Clamp(
			mSwipeAngleY, -Singleton<DefineTable>.Instance.MenuParameter.SwipeMaxAngle,
			Singleton<DefineTable>.Instance.MenuParameter.SwipeMaxAngle
		);
		while( true ){
			Vector3 workAngle = this.transform.localEulerAngles;
			// Each frame adds the swipe times a factor that drops by SlideAngleTime; with 0.1 the
			// factors are 1.0, 0.9 … down to about 0.2, since the step that reaches zero stops
			// before it is applied.
			workAngle.y		-= mSwipeAngle * timeMagnification;
			if( workAngle.x >= 180f ){
				workAngle.x -= 360f;
			}
			workAngle.x 	+= mSwipeAngleY * timeMagnification;
			
			if( workAngle.x >= m_RestrictionAngle/2 ){
				workAngle.x = m_RestrictionAngle/2;
			}
			else if( workAngle.x <= -(m_RestrictionAngle/2) ){
				workAngle.x = -(m_RestrictionAngle/2);
			}
			timeMagnification 	-= Singleton<DefineTable>.Instance.MenuParameter.SlideAngleTime;
			if( timeMagnification <= 0.0f ){
				// Clears a pending release so the next touch is not swallowed.
				isUp	= false;
				yield break;
			}

			this.transform.localEulerAngles	= workAngle;

			// A new touch ends the glide after this frame's step.
			if( isTouch )	yield break;
			yield return null;
		}
	}




}
