/*
 * Turns a collider into a press-and-hold button driven by touch rays from the GUI camera. Update
 * looks for a touch whose ray reaches this collider with nothing in front of it, records that
 * finger and starts the TouchingButton coroutine, which then follows only that finger each frame.
 * The coroutine fires PushEvent on the first active frame, HoldEvent on later frames and
 * ReleaseEvent when the finger lifts, is canceled or slides off the collider. While a press runs,
 * HitButton is true, and Update starts no press here while any button in m_PushSlideButton reports
 * HitButton.
 */
using UnityEngine;
using System.Collections;

/*******************************************************************************
 * @brief : プレスで押しつづけるボタン
 * 
 *		カメラからレイを発射して当たったらボタンとしている
 *              マルチタッチに対応しているが、途切れさせたらダメとか、及び、
 *              ド派手に回りのボタンが押されたら連鎖的に処理されます
 *
 * @date : 28年8時11日
 *
 ******************************************************************************/

/**
 * @class PushSlideButton
 * @brief プレスして押しつづけて処理を行うボタン
 */
public class PushSlideButton : MonoBehaviour {
#region ENUM / STRUCT ------------------------------------------------------------
	// イベントデリゲート
	public delegate void ButtonHandlerDelegate( PushSlideButton source );
#endregion ENUM / STRUCT ---------------------------------------------------------


#region VARIABLE ------------------------------------------------------------



	/// <summary>
	/// Buttons listed here block this one: while any of them is held, Update returns before testing
	/// touches. Null entries are skipped.
	/// </summary>
	[Header( "相互関係を確認する" )]
	[SerializeField]
	private PushSlideButton[]	m_PushSlideButton;		//!< 相互関係にする為のボタン

	private Collider	m_TouchCollision;	//!< タップ用コリジョン
	private Camera	mViewCamera;
	/// <summary>
	/// Finger followed by TouchingButton; a value of -1 makes the coroutine follow mouse button 0
	/// instead.
	/// </summary>
	private int		mTouchID;
	private bool	m_HitButton;
	/// <summary>
	/// Chooses PushEvent over HoldEvent; it is set after the first active frame and cleared on
	/// release or disable.
	/// </summary>
	private bool	m_FirstPush;
#endregion VARIABLE -----------------------------------------------------------

#region PROPERTY -----------------------------------------------------------
	/**
	 * @brief 当たっているか
	 */
	public bool HitButton { get { return m_HitButton;} } 
#endregion PROPERTY --------------------------------------------------------

#region EVENT ---------------------------------------------------------------
	public event ButtonHandlerDelegate	PushEvent;
	public event ButtonHandlerDelegate	HoldEvent;
	public event ButtonHandlerDelegate	ReleaseEvent;
#endregion EVENT ------------------------------------------------------------

#region METHOD -----------------------------------------------------------

	/**
	 * @brief スタートメソッド。
	 */
	void Start()
	{
		m_TouchCollision = GetComponent<Collider>();

		mViewCamera = GameManager.Instance.GUICamera;

		m_FirstPush = false;
	}

	/**
	 * @brief : Disableになったら処理を行う
	 */
	void OnDisable()
	{
		// The coroutine is started from an IEnumerator, not by name, so it is stopped with
		// StopAllCoroutines; the flags are cleared here as well.
		m_FirstPush = false;
		m_HitButton = false;
		mTouchID = -1;
		// Stopping the coroutine here means a press ended by disabling fires no ReleaseEvent;
		// listeners only find the flags reset.
		StopAllCoroutines();
	}



	/**
	 * @brief : 更新処理
	 */
	void Update()
	{
		// ネットと繋がっていたら
		if( NCMBEventManager.Instance && NCMBEventManager.Instance.IsSyncConnecting()  )
		{
			return;
		}

		// A coroutine already owns the current press, so no second one is started.
		if( m_HitButton == true )	return;

		bool	_list_check = false;
		if( m_PushSlideButton != null )
		{
			for( int i = 0; i < m_PushSlideButton.Length; ++i )
			{
				if( m_PushSlideButton[ i ] == null ) continue;
				_list_check |= m_PushSlideButton[ i ].HitButton;
			}
			if( _list_check == true )	return;
		}

		bool	hitFlag = false;

		// スマホのタッチ。
		if ( Input.multiTouchEnabled )
		{
			for ( int i = 0; i < Input.touchCount; i ++ )
			{
				Touch	touch	= Input.GetTouch( i );
			
				// TouchPhase.Canceled is the only phase ordered after Ended, so canceled touches
				// are skipped here while Ended ones still pass.
				if ( touch.phase > TouchPhase.Ended  )
				{
					continue;
				}

				Vector3	pos = Vector3.zero;
				pos.x = touch.position.x;
				pos.y = touch.position.y;					

				Ray ray = mViewCamera.ScreenPointToRay( pos );

				RaycastHit	hitInfoButton;
				if ( m_TouchCollision.Raycast( ray, out hitInfoButton, 100000000.0f ) == true )
				{
					RaycastHit	hitInfoScene;
					// Occlusion test: a scene raycast stopped just short of the button's hit
					// distance finds any collider in front of it, and the 0.01 margin keeps the
					// button's own collider out of that test.
					if ( Physics.Raycast( ray, out hitInfoScene, hitInfoButton.distance - 0.01f ) == false)
					{
						mTouchID = touch.fingerId;
						// StartCoroutine runs the body up to its first yield at once, so
						// m_HitButton is already true by the next Update unless the touch released
						// in that first step.
						StartCoroutine( TouchingButton() );
						hitFlag = true;
						break;
					}
				}
			}
		}
	
	}



	/// <summary>
	/// タッチハンドラ
	/// </summary>
	/// <returns>The button.</returns>
	IEnumerator TouchingButton()
	{
		while ( true )
		{
			bool cursorActive = true;
			Vector3 cursorPosition = Vector3.zero;
			if ( mTouchID != -1 )
			{
				bool touched = false;
				
				for ( int i = 0; i < Input.touchCount; i ++ )
				{
					Touch	touch	= Input.GetTouch( i );			
					if ( touch.fingerId == mTouchID ) 
					{
						// An ending touch breaks out with touched still false, which releases the
						// button below.
						if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
						{
							break;
						}	
						cursorPosition = touch.position;
						touched = true;
						break;
					}
				}

				if ( !touched ) 
				{
					cursorActive = false;
				}
			}
			else
			{
				if ( !Input.GetMouseButton( 0 ) )
				{
					cursorActive = false;
				}			
				cursorPosition = Input.mousePosition;
			}
			
			Ray ray = mViewCamera.ScreenPointToRay( cursorPosition );
			RaycastHit	hitInfo;
			// Sliding off the collider counts as release even while the finger stays down.
			if ( !m_TouchCollision.Raycast( ray, out hitInfo, 100000000.0f ) )
			{
				cursorActive = false;
			}
			
			if ( !cursorActive )
			{
				m_FirstPush = false;
				m_HitButton = false;
				mTouchID = -1;
				ReleaseEvent( this );
				// 自身を停止する。
				yield break;
			}
			else
			{
				if( m_FirstPush == false )
				{
					PushEvent( this );
					m_FirstPush = true;
				}else{
					HoldEvent( this );
				}

				m_HitButton = true;
			}
			
			yield return null;
		}		
	}


	#endregion METHOD -----------------------------------------------------------
	
}
