/*
 * Tracks one pointer each frame. The start of a press records the start and previous positions.
 * Later frames add horizontal movement to CurrentDiffX and fix a swipe direction once the pointer
 * has moved far enough, and a release clears the pressed state.
 */
using UnityEngine;

/// <summary>
/// 画面タッチ（最初の指、タッチが無ければマウス）の状態。押しているか、横に動かした量（CurrentDiffX）、スワイプの方向
/// （テンキーの並び：8 上、2 下、6 右、4 左、0 なし）を毎フレーム Input から求める。
/// </summary>
public class TouchManager : Singleton<TouchManager>
{
	[SerializeField] private float m_SwipeDistanceRate = 0.05f;		// スワイプとみなす移動量（画面の高さに対する割合）

	/// <summary>押してから横に動かした量（ピクセル、右が正）。使う側が 0 に戻す</summary>
	[System.NonSerialized] public float CurrentDiffX = 0.0f;

	/// <summary>ドラッグで物を動かすか（false の間は CurrentDiffX を貯めない）</summary>
	[System.NonSerialized] public bool IsMove = true;

	private bool mIsPressed = false;
	private Vector2 mStartPos;
	private Vector2 mPrePos;
	private int mDirection = 0;

	void Update()
	{
		// 最初の指（タッチが無い環境ではマウスの左ボタン）
		Vector2 position;
		bool began, ended;
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			position = touch.position;
			began = touch.phase == TouchPhase.Began;
			ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
		}
		else if (Input.GetMouseButton(0))
		{
			position = Input.mousePosition;
			began = Input.GetMouseButtonDown(0);
			ended = false;
		}
		else
		{
			// With no touch and no held mouse button, the press is released; CurrentDiffX is kept
			// for the caller to read.
			mIsPressed = false;
			mDirection = 0;
			return;
		}

		// A press seen while not tracking counts as a new press even without a Began phase, so
		// tracking still starts if the first frame was missed.
		if (began || !mIsPressed)
		{
			// 押し始め
			mIsPressed = true;
			mStartPos = mPrePos = position;
			CurrentDiffX = 0.0f;
			mDirection = 0;
			return;
		}

		if (IsMove)
		{
			CurrentDiffX += position.x - mPrePos.x;
		}
		mPrePos = position;

		// 一定以上動いたら、大きく動いた方の軸でスワイプの方向を決める（一度決めたら離すまでそのまま）
		Vector2 diff = position - mStartPos;
		// Example: on a screen 1080 pixels high with a rate of 0.05, moving 54 pixels from the
		// start point sets the direction.
		if (mDirection == 0 && diff.magnitude >= Screen.height * m_SwipeDistanceRate)
		{
			if (Mathf.Abs(diff.x) > Mathf.Abs(diff.y))
			{
				mDirection = diff.x > 0.0f ? 6 : 4;
			}
			else
			{
				mDirection = diff.y > 0.0f ? 8 : 2;
			}
		}

		if (ended)
		{
			mIsPressed = false;
		}
	}

	/// <summary>
	/// 押しているか
	/// </summary>
	public bool IsPressed()
	{
		return mIsPressed;
	}

	/// <summary>
	/// スワイプの方向（8 上、2 下、6 右、4 左、0 なし）
	/// </summary>
	public int Direction()
	{
		return mDirection;
	}
}
