/*
 * Moves a fight frame to follow the virtual pad every frame, clamped to half the target resolution
 * and scaled by the reel box rate. It also lays out four corner sprites from rod frame constants.
 * A touch-filter handler can start a coroutine that follows one chosen touch in world space until
 * that touch ends or vanishes. Disabling stops the coroutine and clears the touch state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitBoxFrameGUI : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite[] mFightFrame;

	//タッチフィルター
	[SerializeField]
	private tk2dButton	m_TouchFilter;
	/// <summary>
	/// isTouch blocks a second push while a touch is tracked, and EndTouch clears it; a set isUp
	/// makes the next push only clear it and return.
	/// </summary>
	private bool	isTouch;
	private bool	isUp;

	//タッチ指数
	private int mTouchIndex = -1;

	/// <summary>
	/// These hold screen-space positions read through Common.GetTouchPosition, before any camera
	/// conversion.
	/// </summary>
	private Vector3 mFirstTouchPos;
	private Vector3 mOldTouchPos;
	private Vector3 mEndTouchPos;
	/// <summary>
	/// Base scale; MoveUpdate multiplies it by ReelBoxRate every frame.
	/// </summary>
	private Vector3 mDefaultSize = Vector3.one;

	private void Awake ()
	{
		
	}

	private void Update ()
	{
		// Corners are laid out again every frame, so changes to the resolution or ReelBoxRangeRate
		// show at once.
		InitPos ();
		MoveUpdate ();
	}

	private void	OnDisable()
	{
		// The coroutine is stopped by name, which works only because PushtTouchFilter starts it by
		// the same string.
		StopCoroutine( "UpdateMove" );
		EndTouch();
		return;
	}

	private void OnEnable ()
	{
		transform.position = Vector3.zero;
		InitPos ();
	}

	private void MoveUpdate ()
	{

		// Axis values are scaled by half the target resolution; an axis of 0.5 with a 1280-wide
		// target gives x = 0.5 × 640 = 320.
		Vector2	reso = Utility.guiCamera_Tk2dCamera.TargetResolution/2;
		Vector3 mypos = Vector3.zero;
		mypos.x = Singleton<VirtualPad>.Instance.getAxisX() * reso.x;
		mypos.y = Singleton<VirtualPad>.Instance.getAxisY() * reso.y;

		transform.position = mypos;
		{
			Vector3 pos = this.transform.position;

			// The clamp holds the frame within ±half resolution even if an axis value goes past
			// ±1.
			pos.x = Mathf.Clamp( pos.x, -reso.x,reso.x );
			pos.y = Mathf.Clamp( pos.y, -reso.y,reso.y );

			this.transform.position = pos;
		}
		transform.localScale = mDefaultSize * Singleton<FishManager>.Instance.ReelBoxRate;
	}

	/// <summary>
	/// Corners 0 and 3 share X[0], 1 and 2 share X[1], 0 and 1 share Y[0], and 2 and 3 share Y[1],
	/// so the four sprites form a rectangle. X is scaled by native width over OriginalWidth and the
	/// range rate, and Y by native height over OriginalHeight and RodHeightCoefficient.
	/// </summary>
	public	void	InitPos()
	{
		Vector2	reso = Singleton<AppInfo>.Instance.NativeResolution;
		float	rateReso = reso.x / Bass3Define.OriginalWidth;
		float	rateResoY = reso.y / Bass3Define.OriginalHeight;
		float	heightRate = Bass3Define.RodHeightCoefficient;

		float rodBoxRangeRate = Singleton<FishManager>.Instance.ReelBoxRangeRate;

		mFightFrame[0].transform.SetLocalPositionX( Bass3Define.NormalRodFreamX[0] * rateReso *rodBoxRangeRate );
		mFightFrame[1].transform.SetLocalPositionX( Bass3Define.NormalRodFreamX[1] * rateReso *rodBoxRangeRate );
		mFightFrame[2].transform.SetLocalPositionX( Bass3Define.NormalRodFreamX[1] * rateReso *rodBoxRangeRate);
		mFightFrame[3].transform.SetLocalPositionX( Bass3Define.NormalRodFreamX[0] * rateReso *rodBoxRangeRate);

		mFightFrame[0].transform.SetLocalPositionY( Bass3Define.NormalRodFreamY[0] * rateResoY * heightRate );
		mFightFrame[1].transform.SetLocalPositionY( Bass3Define.NormalRodFreamY[0] * rateResoY * heightRate);
		mFightFrame[2].transform.SetLocalPositionY( Bass3Define.NormalRodFreamY[1] * rateResoY * heightRate);
		mFightFrame[3].transform.SetLocalPositionY( Bass3Define.NormalRodFreamY[1] * rateResoY * heightRate);
	}

	/// <summary>
	/// Pushtts the touch filter.
	/// </summary>
	private	void	PushtTouchFilter(tk2dButton source)
	{
		if( isTouch )
		{
			return;
		}
		if( isUp )
		{
			isUp = false;
			return;
		}
		//１つのタッチなら必ず最新のタッチを捕えさせる
		if( 1 == Input.touchCount || -1 == mTouchIndex )
		{
			// With one touch, or with no touch tracked, the newest touch is taken: three touches
			// and none tracked give index 2.
			mTouchIndex = Input.touchCount -1;
		}

		isTouch = true;

		if( Input.touchCount == 1 )
		{
			mOldTouchPos = mFirstTouchPos = Common.GetTouchPosition (0);

		}else if( Input.touchCount > 1)
		{
			mOldTouchPos = mFirstTouchPos = Common.GetTouchPosition (mTouchIndex);
		}

		// The coroutine is started by string so that OnDisable can stop it by name.
		StartCoroutine( "UpdateMove" );
		Singleton<DebugManager>.Instance.DebugLog ("TouchAnalogKey TOUCH touchIndex:" + mTouchIndex);
	}
	private	void	EndTouch()
	{
		isTouch = false;
		mTouchIndex = -1;
	}

	private IEnumerator UpdateMove ()
	{
		int count = 0;

		while (true) {
			Vector3 mypos = Vector3.zero;

			// mTouchIndex must stay within Input.touchCount, or reading the touches array throws.
			if( mTouchIndex < 0 || mTouchIndex >= Input.touchCount )
			{
				EndTouch();
				yield break;
			}
			Touch myTouch = Input.touches [mTouchIndex];
			// Began, Moved and Stationary keep following the touch, while Ended and Canceled
			// record the end position and stop.
			if (myTouch.phase == TouchPhase.Began 
			||  myTouch.phase == TouchPhase.Moved 
			||  myTouch.phase == TouchPhase.Stationary 
			)
			{
				
				if( Input.touchCount == 1 )
				{
					mypos = Common.GetTouchPosition (0);

				}else if( Input.touchCount > 1)
				{
					mypos = Common.GetTouchPosition (mTouchIndex);
				}
			}else if( myTouch.phase == TouchPhase.Ended || myTouch.phase == TouchPhase.Canceled )
			{

				if( Input.touchCount == 1 )
				{
					mEndTouchPos = Common.GetTouchPosition (0);

				}else if( Input.touchCount > 1)
				{
					mEndTouchPos = Common.GetTouchPosition (mTouchIndex);
				}
				EndTouch();
				yield break;
			}
			// The screen position becomes a world point through the GUI camera, and z is set to 0
			// to keep the frame on the GUI plane.
			mypos = Singleton<GameManager>.Instance.GUICamera.ScreenToWorldPoint (mypos);
			mypos.z = 0;
			transform.position = mypos;

			// Resumes next frame, so the touch is read once per frame until it ends.
			yield return null;
		}
	}
}
