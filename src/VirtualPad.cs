/*
 * Turns a finger, or the left mouse button, held on the pad into two axis values. Each Update
 * either places the key at the tutorial's position, or finds a touch that began on the pad and
 * moves the key toward that finger, clamped to the move radius. The axes are the key's offset
 * divided by that radius. A stored finger id ties the pad to one touch until it lifts. The pad
 * button's down and up events are a second way into the same tracking.
 */
using UnityEngine;

/// <summary>
/// 移動用の仮想パッド。パッドに触れた指をアナログキーが追いかけ、キーの中心からのずれ（-1～1）が軸の値になる。
/// チュートリアルの自動移動中は、InGameGUIManager のチュートリアル用キー位置を指の代わりに使う。
/// GUI の座標は画面中央を原点としたピクセル。
/// </summary>
public class VirtualPad : Singleton<VirtualPad>
{
	[SerializeField] private tk2dButton AnalogPad;				// パッドのボタン
	[SerializeField] private GameObject AnalogKey;				// アナログキー（パッドの子）
	[SerializeField] private tk2dSprite m_PadSprite;			// パッドの画像
	[SerializeField] private float m_MoveRadius = 80.0f;		// キーが動ける半径（ピクセル）
	/// <summary>
	/// With the default values, a touch counts if it starts within 80 × 1.5 = 120 pixels of the pad
	/// center.
	/// </summary>
	[SerializeField] private float m_TouchRadiusRate = 1.5f;	// 触れたとみなす範囲（半径の倍率）

	/// <summary>
	/// Kept apart from -1, which means no finger is tracked.
	/// </summary>
	private const int MouseFinger = -100;	// マウスで触れている時の指番号

	private int mFingerId = -1;			// 追いかけている指
	private bool mTouchFlg = false;		// 触れているか
	private bool mIsAutoMove = false;	// チュートリアルの自動移動中か
	private float axisX = 0.0f;
	private float axisY = 0.0f;

	// キャストポイント自動移動用
	private bool mAutoMoveCastAngleFlag = true;		// true:右へ振る false:左へ振る
	private float mPreCastPointX = 0.0f;

	private static readonly Vector3 KeyInitPosition = new Vector3(0.0f, 0.0f, -1.0f);

	void Awake()
	{
		// Button events are hooked only when a pad is assigned; touch polling in Update works
		// without them.
		if (AnalogPad)
		{
			AnalogPad.ButtonDownEvent += TouchAnalogKey;
			AnalogPad.ButtonUpEvent += TouchEndAnalogKey;
		}
	}

	void OnEnable()
	{
		// Re-enabling starts with the key centered and no tracked finger, so a touch held while
		// the pad was disabled is dropped.
		EndTouch();
	}

	void Update()
	{
		if (mIsAutoMove)
		{
			// 自動移動：チュートリアルのキー位置をそのまま使う
			InGameGUIManager gui = Singleton<InGameGUIManager>.Instance;
			// Tutorial values are in pad units, so 1 maps to the move radius, and SetKeyPosition
			// clamps anything longer.
			SetKeyPosition(new Vector3(gui.TutorialAnalogKeyPositionX, gui.TutorialAnalogKeyPositionY, 0.0f) * m_MoveRadius);
		}
		else
		{
			// A touch found this frame is chased in the same frame, so the key moves at once.
			if (!mTouchFlg) FindTouch();
			if (mTouchFlg) ChaseTouch();
		}

		Vector3 key = AnalogKey ? AnalogKey.transform.localPosition : Vector3.zero;
		// Both axes come from the clamped key, so each stays within -1 to 1. For example, radius
		// 80 and a key at (40, 0) give axisX 0.5. A radius of zero yields 0 instead of dividing by
		// zero.
		axisX = m_MoveRadius > 0.0f ? key.x / m_MoveRadius : 0.0f;
		axisY = m_MoveRadius > 0.0f ? key.y / m_MoveRadius : 0.0f;
	}

	#region タッチ

	/// <summary>
	/// 画面中央原点のピクセル座標でのパッドの中心
	/// </summary>
	private Vector2 PadCenter()
	{
		return new Vector2(transform.position.x, transform.position.y);
	}

	private static Vector2 ToGui(Vector2 screen)
	{
		// For example, on a 1280 × 720 screen, (640, 360) becomes (0, 0) and (0, 0) becomes (-640,
		// -360).
		return new Vector2(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f);
	}

	/// <summary>
	/// パッドの上で触れ始めた指を探す
	/// </summary>
	private void FindTouch()
	{
		// タッチが無い環境ではマウスの左ボタンを指の代わりにする
		if (Input.touchCount == 0)
		{
			if (Input.GetMouseButtonDown(0) && IsOnPad(Input.mousePosition))
			{
				mFingerId = MouseFinger;
				mTouchFlg = true;
			}
			return;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// Only touches that begin this frame are taken, so a finger sliding onto the pad does
			// not grab it. The first match wins.
			if (touch.phase != TouchPhase.Began) continue;
			if (IsOnPad(touch.position))
			{
				mFingerId = touch.fingerId;
				mTouchFlg = true;
				return;
			}
		}
	}

	private bool IsOnPad(Vector2 screen)
	{
		return (ToGui(screen) - PadCenter()).magnitude <= m_MoveRadius * m_TouchRadiusRate;
	}

	/// <summary>
	/// パッドのボタンが押された：最後に触れた指を追いかける
	/// </summary>
	private void TouchAnalogKey(tk2dButton source)
	{
		// Ignored while a finger is already tracked or while the tutorial drives the key.
		if (mTouchFlg || mIsAutoMove) return;
		if (Input.touchCount > 0)
		{
			// Takes the newest touch in the list; mouse presses are not handled on this path.
			mFingerId = Input.GetTouch(Input.touchCount - 1).fingerId;
			mTouchFlg = true;
		}
	}

	private void TouchEndAnalogKey(tk2dButton source)
	{
		// A button-up while the tracked finger is still down, for example after it slid off the
		// button, keeps tracking.
		if (mTouchFlg && !HasFinger()) EndTouch();
	}

	private bool HasFinger()
	{
		if (mFingerId == MouseFinger) return Input.GetMouseButton(0);
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).fingerId == mFingerId) return true;
		}
		return false;
	}

	/// <summary>
	/// 指の位置へキーを動かす（離したら戻す）
	/// </summary>
	private void ChaseTouch()
	{
		if (mFingerId == MouseFinger)
		{
			if (Input.GetMouseButton(0))
			{
				Vector2 mouse = ToGui(Input.mousePosition) - PadCenter();
				SetKeyPosition(new Vector3(mouse.x, mouse.y, 0.0f));
			}
			else
			{
				EndTouch();
			}
			return;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.fingerId != mFingerId) continue;
			// Tracking ends if the tracked finger lifts, is cancelled, or is no longer in the
			// touch list.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) break;
			Vector2 pos = ToGui(touch.position) - PadCenter();
			SetKeyPosition(new Vector3(pos.x, pos.y, 0.0f));
			return;
		}
		EndTouch();
	}

	/// <summary>
	/// キーを置く（半径の外には出さない）
	/// </summary>
	private void SetKeyPosition(Vector3 pos)
	{
		if (!AnalogKey) return;
		// z is cleared before the length check so depth does not count toward the radius. For
		// example, (60, 80) with radius 80 is scaled to (48, 64).
		pos.z = 0.0f;
		if (pos.sqrMagnitude > m_MoveRadius * m_MoveRadius)
		{
			pos = pos.normalized * m_MoveRadius;
		}
		pos.z = KeyInitPosition.z;
		AnalogKey.transform.localPosition = pos;
	}

	private void EndTouch()
	{
		mTouchFlg = false;
		mFingerId = -1;
		// The axes are zeroed too, so getAxisX and getAxisY return 0 at once rather than after the
		// next Update.
		if (AnalogKey) AnalogKey.transform.localPosition = KeyInitPosition;
		axisX = 0.0f;
		axisY = 0.0f;
	}

	#endregion

	#region 取得・設定

	public float getAxisX()
	{
		return axisX;
	}

	public float getAxisY()
	{
		return axisY;
	}

	public bool isTouch()
	{
		return mTouchFlg;
	}

	/// <summary>
	/// アナログキーの位置（パッドのローカル）
	/// </summary>
	public Vector3 getAnalogKeyPoint()
	{
		return AnalogKey ? AnalogKey.transform.localPosition : Vector3.zero;
	}

	/// <summary>
	/// アナログキーの横位置
	/// </summary>
	public float MoveAnalogKeyPositionX
	{
		get { return getAnalogKeyPoint().x; }
	}

	/// <summary>
	/// キーを中心に戻して触れていないことにする
	/// </summary>
	public void setInitAnalogKeyPoint()
	{
		EndTouch();
	}

	/// <summary>
	/// パッドの画像を切り替える
	/// </summary>
	public void setVirtualPadGUI(string spriteName)
	{
		if (m_PadSprite) m_PadSprite.SetSprite(spriteName);
	}

	#endregion

	#region チュートリアルの自動移動

	/// <summary>
	/// 自動移動開始（キーはチュートリアルのキー位置に従う）
	/// </summary>
	public void AutoMoveStart()
	{
		// Only the first call resets tracking, so repeated calls while auto-moving leave the key
		// where Update put it.
		if (!mIsAutoMove) EndTouch();
		mIsAutoMove = true;
	}

	/// <summary>
	/// 自動移動終了
	/// </summary>
	public void EndAutoMove()
	{
		mIsAutoMove = false;
		EndTouch();
	}

	/// <summary>
	/// キャストポイントを枠の中で左右に振る向きを決めて自動移動する。キャストポイントが中心
	/// （HandleRestrictionX）から範囲（HandleRestriction）を越えて離れていく時に向きを返す。
	/// </summary>
	public void AutoMoveCastingPoint()
	{
		AutoMoveStart();

		TutorialInitTbl.TutorialInit init = Singleton<GameManager>.Instance.TutorialInit.getTutorialInit();
		float x = Singleton<PlayerManager>.Instance.CastingInfo.castPoint.x;
		float offset = x - init.HandleRestrictionX;
		float move = x - mPreCastPointX;
		// Flips direction only when the point is beyond the range and still moving away. For
		// example, with centre 0 and range 50, moving from 55 to 60 flips, but moving back to 58
		// or not moving at all does not.
		if (Mathf.Abs(offset) > init.HandleRestriction && move != 0.0f && Mathf.Sign(offset) == Mathf.Sign(move))
		{
			mAutoMoveCastAngleFlag = !mAutoMoveCastAngleFlag;
		}
		mPreCastPointX = x;
	}

	/// <summary>
	/// キャストポイント自動移動の向き（true:右 false:左）
	/// </summary>
	public bool AutoMoveCastAngleFlag
	{
		get { return mAutoMoveCastAngleFlag; }
	}

	#endregion
}
