/*
 * Arranges a ring of 3D menu buttons, one per RotationInfo entry, on a circle of radius m_Range
 * around this transform, and turns the ring by drags, flicks or button calls so that one entry
 * sits in the selected slot 2. Start clones m_BassButton for each entry. When there are fewer than
 * seven entries it also clones placeholder buttons in m_DummyInfo, which copy the missions of the
 * entries at the ends of the ring. Every frame Update places each button from its slot angle plus
 * the shared animated offset mAddRotation, and writes the selected index back to GameManager.
 * Update then routes input: a running RigthMoveUpdate or LeftMoveUpdate takes priority, and
 * otherwise TouchInputDetermination drives SwipMoveUpdate. Each finished step shifts every slot by
 * one with wraparound and sets mAddRotation back to zero, so the offset measures only the progress
 * toward the next step.
 */
using UnityEngine;

public class RotationGUI_Fly : MonoBehaviour {
    /// <summary>
    /// Speed factor for flick animations. It is lowered toward 0.15 as a flick passes its midpoint,
    /// which eases the motion out, and is reset to 1 in each End phase.
    /// </summary>
    private float mDampingRate = 1.0f;

    /// <summary>
    /// Scaled drag distance that counts as one full step. It is set to FlickMoveResolution (375) at
    /// the start of a drag and to BasicMoveResolution (175) after a step completes, so later steps
    /// within the same drag need only 175 units.
    /// </summary>
    private float mTargetResolution;
    /// <summary>
    /// Set on each pressed frame of a drag. While it stays set after release,
    /// TouchInputDetermination keeps calling SwipMoveUpdate(true), so the step finishes by itself;
    /// it is cleared when the step completes or the drag ends with zero movement.
    /// </summary>
    private bool mIsSwipReset;

    /// <summary>
    /// Marks that a two-page flick has already done its midway slot shift, so that shift happens
    /// once per move; End clears it.
    /// </summary>
    private bool mIsDummyIndex;

    /// <summary>
    /// The 0..6 check runs before these constants are used, so LastIndexRotation and
    /// LastOneIndexRotation apply only to slot numbers above 6. Any other slot above 6 gets
    /// HideIndexRotation.
    /// </summary>
    private const float LastIndexRotation = -90.0f;
    private const float LastOneIndexRotation = -60.0f;
    private const float HideIndexRotation = 0.0f;
    /// <summary>
    /// Base angle for slots 0..6, stepping by -30 degrees. Slot 2 (-180) is the selected position.
    /// Example: an entry in slot 4 sits at the ring's yaw - 240 + mAddRotation.
    /// </summary>
    private float[] StartRotation = new float[] { -120.0f, -150.0f, -180.0f, -210.0f, -240.0f, -270.0f, -300.0f };
    /// <summary>
    /// Fixed angle for each m_DummyInfo element, indexed by the element's position in that array.
    /// </summary>
    private float[] StartDummyRotation = new float[] { -270.0f, -90.0f, -240.0f, -120.0f, -210.0f, -150.0f, -180.0f };
    /// <summary>
    /// Progress per second for button moves and for released swipes that finish by themselves. The
    /// move updates divide it by the page count, so a one-page move without a flick takes about 1/6
    /// s and a two-page move about 1/3 s.
    /// </summary>
    private const float AddDamping = 6.0f;
    private const float FlickAddDamping = 6.0f;
    private const float BasicMoveResolution = 175.0f;
    private const float FlickMoveResolution = 375.0f;
    /// <summary>
    /// Flick speed bands in drag units per second, both multiplied by widthRate. A speed from 600
    /// to 1400 adds one page after the step, and a speed above 1400 adds two.
    /// </summary>
    private const float FlickSpeedTypeA = 600.0f;
    private const float FlickSpeedTypeB = 1400.0f;
    /// <summary>
    /// World height shared by every button and placeholder.
    /// </summary>
    private const float PosY = 570.0f;
    private const int OnePageNum = 1;
    private const int TwoPageNum = 2;

    /// <summary>
    /// Number of slots the current animated move covers. The button methods set it, and the move
    /// updates read it as the Lerp range and the damping divisor.
    /// </summary>
    private int mTargetPage = 1;

    /// <summary>
    /// Phases of the move updates. The field starts at Init, Init advances to Update, and End
    /// returns to Update rather than to Init, which is why End also resets mRotationDamping itself.
    /// </summary>
    public enum RotationPhase {
        Init,
        Update,
        End
    };

    /// <summary>
    /// Per-entry state: the spawned button, its slot (CurrentIndex), a copy of the slot
    /// (DummyCurrentIndex) that every shift in this class changes in step with CurrentIndex and
    /// that the selection checks compare with 2, and the slot's base angle.
    /// </summary>
    [System.Serializable]
    public struct RotationInfo {
        [SerializeField]
        public GameObject RotationGUI;
        [SerializeField]
        public int CurrentIndex;
        [SerializeField]
        public int DummyCurrentIndex;
        [SerializeField]
        public float Rotation;

        MissionInfoSetting mMissionGUI;
        /// <summary>
        /// Finds the button's MissionInfoSetting on first use and caches it. It logs an error and
        /// returns null when the component is missing. Because RotationInfo is a struct, the cache
        /// is kept only when the property is read through the array element; on a copy, such as
        /// ChangeDummyMission's parameter, the lookup is repeated.
        /// </summary>
        public MissionInfoSetting MissionGUI {
            get {
                if (mMissionGUI == null) {
                    mMissionGUI = RotationGUI.GetComponent<MissionInfoSetting>();
                    if (!mMissionGUI) {
                        Debug.LogError("MissionInfoSettingが見つかりませんでした。");
                        return null;
                    }
                }

                return mMissionGUI;
            }
        }
    };

    /// <summary>
    /// Placeholder button that fills an empty place in the ring. Its Rotation comes from
    /// StartDummyRotation and is never shifted, so only mAddRotation moves it.
    /// </summary>
    [System.Serializable]
	public struct DummyRotationInfo {
        [SerializeField] public GameObject RotationGUI;
        [SerializeField] public MissionInfoSetting MissionGUI;
        [SerializeField] public int CurrentIndex;
		[SerializeField] public int DummyCurrentIndex;
		[SerializeField] public float Rotation;
		[System.NonSerializedAttribute] public Transform ChaseObject;

		/// <summary>
		/// Moves the placeholder to the given world position and shows it. It does nothing for an
		/// element that had no button spawned.
		/// </summary>
		public void SePposition( Vector3 volume ){

			if (RotationGUI) {
				RotationGUI.transform.position = volume;
				RotationGUI.SetActive( true );
			}
		}
	};

    /// <summary>
    /// Start fills only the last mMaxDummyIndex elements, counting down from the end of this array,
    /// and Update positions exactly the same range.
    /// </summary>
    [SerializeField]
    DummyRotationInfo[] m_DummyInfo = new DummyRotationInfo[2];
    /// <summary>
    /// Radius of the circle the buttons are placed on.
    /// </summary>
    [SerializeField] float m_Range = 250.0f;
    /// <summary>
    /// Set by RightButtonPressed and LeftButtonPressed to run the matching move update each frame.
    /// Either flag blocks the other and blocks swipe input until its End phase clears it.
    /// </summary>
    bool mIsRightMoveUpdate, mIsLeftMoveUpdate;
    /// <summary>
    /// mIsFlickCheck stays true from flick detection until FalseFlickMove runs. While it is set,
    /// further drags are ignored, the fishing button collider is disabled, and the moves use flick
    /// damping.
    /// </summary>
    bool mIsSwiping, mIsSiwpStartInit, mIsFlickMove, mIsFlickCheck;
    /// <summary>
    /// Flick results, set on release by SwipMoveUpdate. They are read and then cleared when that
    /// swipe step completes.
    /// </summary>
    bool mIsRightOnePage, mIsRightTwoPage, mIsLeftOnePage, mIsLeftTwoPage;
    /// <summary>
    /// Whether the current press began inside the viewport band between m_ScreenYMin and
    /// m_ScreenYMax. Swipe input is handled only when it is true.
    /// </summary>
    bool mIsPermit;
    /// <summary>
    /// Latch that makes mIsPermit be decided once, on the first pressed frame, and not again until
    /// release.
    /// </summary>
    bool mIsInitPressed;
    /// <summary>
    /// Set at the end of Start, so OnEnable restores the selection only once the buttons exist.
    /// </summary>
    bool mIsInitialization;

    /// <summary>
    /// Angle added to every button and placeholder on top of its base angle. It stays within
    /// -30..30 while a step is in progress, with two-page moves folded back into that range, and is
    /// 0 at rest.
    /// </summary>
    private float mAddRotation;
    /// <summary>
    /// Progress from 0 to 1 of the current animated move (mRotationDamping) and of the current
    /// swipe step (mSwipeDamping). Reaching 1 triggers the slot shift.
    /// </summary>
    float mRotationDamping,mSwipeDamping;
    float mSwipeTimer;
    /// <summary>
    /// Press length. It grows only on pressed frames that call SwipMoveUpdate(false), and is zeroed
    /// when a step completes or a drag ends with no movement. The flick test requires it to be at
    /// most 0.23 s.
    /// </summary>
    float mPressedTimer;
    RotationPhase mRotationPhase;

    /// <summary>
    /// mMaxIndex is the highest slot, the entry count minus one. mMaxDummyIndex is the number of
    /// placeholders needed to reach seven, and stays 0 when there are seven or more entries.
    /// </summary>
    int mMaxIndex, mMaxDummyIndex;
    /// <summary>
    /// Entries set in the inspector. Each element's position in the array is the mission or course
    /// index it stands for.
    /// </summary>
    [SerializeField] private RotationInfo[] m_RotationInfo;
    private GameObject[] m_RotationInfoDummyInfo;
    /// <summary>
    /// Bounds given as fractions of viewport height, because Update compares them with a point
    /// converted by WorldToViewportPoint.
    /// </summary>
    [SerializeField] private float m_ScreenYMax, m_ScreenYMin;
    /// <summary>
    /// Its collider is enabled only while no flick is in progress.
    /// </summary>
    [SerializeField] BoxCollider m_GoFishingButton;

    [SerializeField]
    MissionGUI m_MissionGUI;
    [SerializeField]
    MultiPlayGUI m_MultiPlayGUI;
    [SerializeField]
    GameObject m_EmissionFrame;
    [SerializeField]
    GameObject m_RotationMissionGUI;
    [SerializeField]
    GameObject m_ConditionSelectGUI;

    /// <summary>
    /// A GameStatus passes when bit (1 &lt;&lt; its numeric value) is set in this mask. Start
    /// restores MissionNum only for passing statuses.
    /// </summary>
    const GameManager.GameStatusNum GameStatusMask = (GameManager.GameStatusNum)24;

    /// <summary>
    /// Template that is cloned for every entry and every placeholder.
    /// </summary>
    [SerializeField]
    [Header("ベースとなるボタン")]
    GameObject m_BassButton;

    /// <summary>
    /// Handed to each button's RotationPressIcon_Fly.
    /// </summary>
    [SerializeField]
    [Header( "3DGUI用カメラ" )]
    Camera mGUI3DCamera;


    /// <summary>
    /// When true, the selection is read and written through the course fields of GameManager
    /// instead of the mission fields, and mission info is not refreshed.
    /// </summary>
    [SerializeField]
    [Header("コースメニューで使うかどうか")]
    bool isCourseSelect;

	void Start () {
        // Restores the previous selection only when the course type has not changed. In mission
        // mode the current GameStatus must also pass the mask; in course mode the course's
        // displayed segment number is used. Otherwise the slots stay as set in the inspector.
        if ( Singleton<GameManager>.Instance.getCourseType() == Singleton<GameManager>.Instance.getPreCourseType() && !isCourseSelect
            && ( (int)GameStatusMask & ( 1 << (int)Singleton<GameManager>.Instance.GameStatus ) ) != 0 ) {
            SettingCurrentIndex( Singleton<GameManager>.Instance.MissionNum );
        }
        else if ( Singleton<GameManager>.Instance.getCourseType() == Singleton<GameManager>.Instance.getPreCourseType() && isCourseSelect ) {
            SettingCurrentIndex( Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber [ (int)Singleton<GameManager>.Instance.getCourseType() ] );
        }

        // Each clone learns its own index i, both as its mission and as its handle in
        // RotationPressIcon_Fly, so taps can be traced back to this entry.
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            m_RotationInfo [ i ].RotationGUI = GameObject.Instantiate( m_BassButton, m_BassButton.transform.position, Quaternion.identity ) as GameObject;
            m_RotationInfo [ i ].RotationGUI.transform.parent = this.transform;
            m_RotationInfo [ i ].RotationGUI.GetComponent<MissionInfoSetting>().MissionIndex = i;
            m_RotationInfo [ i ].RotationGUI.GetComponent<MissionInfoSetting>().ChangeMission( i );
            m_RotationInfo [ i ].RotationGUI.GetComponent<RotationPressIcon_Fly>().SetRotationGUI( this, i );

        }
        mMaxIndex = m_RotationInfo.Length - 1;


        // Example: with five entries and two placeholder elements, mMaxDummyIndex is 2 and the
        // loop spawns j = 1, then j = 0. With six entries it spawns only element 1.
        if ( m_RotationInfo.Length < StartRotation.Length ) {

            mMaxDummyIndex = StartRotation.Length - m_RotationInfo.Length;
			for( int i = m_DummyInfo.Length - mMaxDummyIndex, j = m_DummyInfo.Length - 1; j > i - 1; j-- ) {
                m_DummyInfo[j].RotationGUI = GameObject.Instantiate(m_BassButton, m_BassButton.transform.position, Quaternion.identity) as GameObject;
                m_DummyInfo[j].RotationGUI.transform.parent = this.transform;
                m_DummyInfo[j].MissionGUI = m_DummyInfo[j].RotationGUI.GetComponent<MissionInfoSetting>();
                m_DummyInfo[j].Rotation = StartDummyRotation[j];
				m_DummyInfo[j].RotationGUI.SetActive (false);
			}

			// All placeholders start hidden; Update later shows the spawned ones through
			// SePposition.
			for		 (int i = 0; i < m_DummyInfo.Length ; i++) {
                if ( m_DummyInfo [ i ].RotationGUI ) {
					m_DummyInfo [ i ].RotationGUI.SetActive (false);
				}
			}
		}

		Vector3 posVec = Vector3.zero;
		for (int i = 0; i < m_RotationInfo.Length; i++) {
            m_RotationInfo [ i ].RotationGUI.GetComponent<RotationPressIcon_Fly>().SetRotationInfo( mGUI3DCamera );
            // Base angle from slot. Slots 0..6 read StartRotation; higher slots fall through to
            // the last-slot, second-to-last-slot or hidden angle.
            if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
                m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
            }
            else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
                m_RotationInfo [ i ].Rotation = LastIndexRotation;
            }
            else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
            }
            else {
                m_RotationInfo [ i ].Rotation = HideIndexRotation;
            }

            // Places the button on the circle using sin for x and cos for z of the total angle.
            // Example: with yaw 0, slot 2 and no offset, the angle is -180, giving x offset 0 and
            // z offset -m_Range from the center.
            posVec.x = transform.position.x + Mathf.Sin( ( transform.eulerAngles.y + m_RotationInfo [ i ].Rotation + mAddRotation ) * Mathf.Deg2Rad ) * m_Range;
            posVec.z = transform.position.z + Mathf.Cos( ( transform.eulerAngles.y + m_RotationInfo [ i ].Rotation + mAddRotation ) * Mathf.Deg2Rad ) * m_Range;
            posVec.y = PosY;

            m_RotationInfo [ i ].RotationGUI.transform.position = posVec;
            m_RotationInfo [ i ].RotationGUI.SetActive( true );
		}


        // Runs after all slots are final, so each placeholder copies the entry that currently sits
        // at an end of the ring.
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            ChangeDummyMission( m_RotationInfo [ i ] );
        }



        mIsInitialization = true;
    }


    /// <summary>
    /// ダミーロテーションの初期化を行います
    /// </summary>
    void InitDummyMission(){
        if (mMaxDummyIndex > 0) {
            for (int i = 0; i < m_RotationInfo.Length; i++) {

            }
        }
    }

    /// <summary>
    /// Runs when the object is re-enabled after Start. It restores slots from the memory fields
    /// that Update writes every frame, so the ring reopens on the last selected entry, then
    /// recomputes angles and positions as Start does, without spawning anything.
    /// </summary>
    void InitPointMission() {
        if ( isCourseSelect ) {
            SettingCurrentIndex( Singleton<GameManager>.Instance.PointCourseNumMemory );
        } else {
            SettingCurrentIndex( Singleton<GameManager>.Instance.PointMissionNumMemory_Specific );
        }
        Vector3 posVec = Vector3.zero;
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            if ( 0 <= m_RotationInfo[ i ].CurrentIndex && 6 >= m_RotationInfo[ i ].CurrentIndex ) {
                m_RotationInfo[ i ].Rotation = StartRotation[ m_RotationInfo[ i ].CurrentIndex ];
            }
            else if ( m_RotationInfo[ i ].CurrentIndex == mMaxIndex ) {
                m_RotationInfo[ i ].Rotation = LastIndexRotation;
            }
            else if ( m_RotationInfo[ i ].CurrentIndex == mMaxIndex - 1 ) {
                m_RotationInfo[ i ].Rotation = LastOneIndexRotation;
            }
            else {
                m_RotationInfo[ i ].Rotation = HideIndexRotation;
            }

            posVec.x = transform.position.x + Mathf.Sin( ( transform.eulerAngles.y + m_RotationInfo[ i ].Rotation + mAddRotation ) * Mathf.Deg2Rad ) * m_Range;
            posVec.z = transform.position.z + Mathf.Cos( ( transform.eulerAngles.y + m_RotationInfo[ i ].Rotation + mAddRotation ) * Mathf.Deg2Rad ) * m_Range;
            posVec.y = PosY;

            m_RotationInfo[ i ].RotationGUI.transform.position = posVec;
            m_RotationInfo[ i ].RotationGUI.SetActive( true );
        }
        
        // Refreshes the placeholders' missions to match the restored slot order.
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            ChangeDummyMission( m_RotationInfo[ i ] );
        }
    }



    /// <summary>
    /// Makes a placeholder show the mission of the entry in slot 0 or in the last slot. Nothing
    /// happens when there are no placeholders, or when the chosen element has no spawned button.
    /// </summary>
    void ChangeDummyMission( RotationInfo info ) {
        if (mMaxDummyIndex > 0) {
			// For slot 0 the target element is mMaxDummyIndex - 1 when that count is odd and
			// mMaxDummyIndex - 2 when it is even; for example 2 gives 0, 3 gives 2 and 4 gives 2.
			// With a single placeholder, element 0 is hidden instead and nothing is copied.
			if ( info.CurrentIndex == 0 ) {
				int beginIndex = 0;
				if (mMaxDummyIndex % 2 == 1) {
					beginIndex = mMaxDummyIndex - 1;
				} else {
					beginIndex = mMaxDummyIndex - 2;
				}

				if (!m_DummyInfo[beginIndex].RotationGUI) { return; }
				if (mMaxDummyIndex == 1 && m_DummyInfo[beginIndex].RotationGUI.activeInHierarchy) { m_DummyInfo[beginIndex].RotationGUI.SetActive(false); }

				if (mMaxDummyIndex == 1) { return; }
				m_DummyInfo[beginIndex].MissionGUI.ChangeMission(info.MissionGUI.MissionIndex);
			}
			else if ( info.CurrentIndex == m_RotationInfo.Length - 1 ) {
                int beginIndex = 1;
                if (!m_DummyInfo[beginIndex].RotationGUI) { return; }
                m_DummyInfo[beginIndex].MissionGUI.ChangeMission(info.MissionGUI.MissionIndex);
            }
        }
    }


    /// <summary>
    /// Assigns slots so that entry MissionNum lands in slot 2, with the others in ring order around
    /// it. Example with 10 entries and MissionNum 4: entry 4 gets 2, entry 3 gets 1, entry 2 gets
    /// 0, entry 1 gets 10 - (3 - 2) = 9, entry 0 gets 8, entry 5 gets 3 and entry 9 gets 7. Entries
    /// past the end wrap: with MissionNum 0, entry 9 gets 11 - 10 = 1. The selection copy is set to
    /// the same value.
    /// </summary>
    public void SettingCurrentIndex( int MissionNum ) {
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            int setNum = 2;
            if ( i < MissionNum ) {
                int result = MissionNum - i;
                if ( result > 2 ) {
                    result -= 2;
                    setNum = m_RotationInfo.Length - result;
                }
                else {
                    setNum -= result;
                }
                m_RotationInfo [ i ].CurrentIndex = setNum;
                m_RotationInfo [ i ].DummyCurrentIndex = setNum;
            }
            else {
                setNum += i - MissionNum;
                if ( setNum - ( m_RotationInfo.Length - 1 ) > 0 ) {
                    setNum -= m_RotationInfo.Length;
                }

                m_RotationInfo [ i ].CurrentIndex = setNum;
                m_RotationInfo [ i ].DummyCurrentIndex = setNum;
            }
        }
    }

    /// <summary>
    /// On the first enable Unity calls this before Start, so mIsInitialization is still false and
    /// the buttons are left for Start to build.
    /// </summary>
    void OnEnable() {
        Input.multiTouchEnabled = false;
        if ( mIsInitialization ) {
            InitPointMission();
        }


    }

    void OnDisable() {
    }

    void Update() {
        Vector3 posVec = Vector3.zero;

        // Repositions every button every frame, so changes to Rotation or mAddRotation take effect
        // immediately.
        for (int i = 0; i < m_RotationInfo.Length; i++) {
			posVec.x = transform.position.x + Mathf.Sin((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
            posVec.z = transform.position.z + Mathf.Cos((transform.eulerAngles.y + m_RotationInfo[i].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
			posVec.y = PosY;

            m_RotationInfo[i].RotationGUI.transform.position = posVec;
			m_RotationInfo[i].RotationGUI.SetActive(true);
			// The selected entry rewrites the remembered index on every frame. In mission mode it
			// also sets MissionNum and refreshes the mission or VS info.
			if (m_RotationInfo[i].DummyCurrentIndex == 2) {
                if ( isCourseSelect ) {
                    Singleton<GameManager>.Instance.PointCourseNumMemory = i;
                } else {
                    Singleton<GameManager>.Instance.PointMissionNumMemory_Specific = Singleton<GameManager>.Instance.MissionNum = i;
                }
                if ( !isCourseSelect ) {
                    if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
                        Singleton<GameManager>.Instance.SetmissionInfo();
                    }
                    else if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) {
                        Singleton<GameManager>.Instance.SetVSInfo();
                    }
                }
            }
            ChangeDummyMission(m_RotationInfo[i]);
		}

		posVec = Vector3.zero;
		InitDummyMission();
		// Covers the same placeholder range that Start spawned, so only elements that have a
		// button are shown.
		for (int i = m_DummyInfo.Length - mMaxDummyIndex, j = m_DummyInfo.Length - 1; j > i - 1; j--) {
			posVec.x = transform.position.x + Mathf.Sin((transform.eulerAngles.y + m_DummyInfo[j].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
			posVec.z = transform.position.z + Mathf.Cos((transform.eulerAngles.y + m_DummyInfo[j].Rotation + mAddRotation) * Mathf.Deg2Rad) * m_Range;
			posVec.y = PosY;

			m_DummyInfo[j].SePposition(posVec);
		}

        // Turns the pointer into viewport coordinates through the GUI camera, so the y band check
        // works with fractions of screen height.
        Vector3 mousePos = Singleton<GameManager>.Instance.GUICamera.ScreenToWorldPoint(Input.mousePosition);
        Vector3 convertMousePos = Singleton<GameManager>.Instance.GUICamera.WorldToViewportPoint(mousePos);
        if ( Singleton<TouchManager>.Instance.IsPressed() ) {
            if ( !mIsInitPressed ) {
                if ( m_ScreenYMin <= convertMousePos.y && m_ScreenYMax >= convertMousePos.y ) {
                    mIsPermit = true;
                }
                else {
                    mIsPermit = false;
                }
                mIsInitPressed = true;
            }
        }
        else {
            mIsInitPressed = false;
        }




		// Only one handler runs per frame. A running move takes priority over drag input, and
		// drags are handled only when the press began inside the allowed band.
		if (mIsRightMoveUpdate) {
			RigthMoveUpdate ();
		}

		else if (mIsLeftMoveUpdate) {
			LeftMoveUpdate ();
		}

		else if (!mIsFlickMove && mIsPermit) {
			TouchInputDetermination ();
		}

        m_GoFishingButton.enabled = mIsFlickCheck == false;

        UpdateEmissionFrame();
    }

    /// <summary>
    /// Reparents the highlight frame to the button in slot 2 and centers it there, so it moves
    /// along with the selected button.
    /// </summary>
    void UpdateEmissionFrame() {
        if ( m_EmissionFrame ) {
            for ( int i = 0; i < m_RotationInfo.Length; ++i ) {
                if ( m_RotationInfo [ i ].CurrentIndex == 2 ) {
                    m_EmissionFrame.transform.parent = m_RotationInfo [ i ].RotationGUI.transform;
                    m_EmissionFrame.transform.localPosition = Vector3.zero;
                }
            }
        }   
    }

    /// <summary>
    /// Scheduled 0.6 s or 0.8 s after a flick step, matching one or two pages. It ends the flick
    /// and zeroes the drag, so new drags are accepted.
    /// </summary>
    void FalseFlickMove(){
		mIsFlickMove = false;
        mIsFlickCheck = false;
		Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
	}

	/// <summary>
	/// Advances one swipe step. With isReset false (finger down) progress follows the drag
	/// distance; with isReset true (finger up) it first tests for a flick, then adds a fixed rate
	/// each frame until the step completes. A positive drag turns the offset toward -30 and moves
	/// slots up; a negative drag mirrors this.
	/// </summary>
	void SwipMoveUpdate( bool isReset = false ){
        // Scales every pixel threshold to the current screen width, relative to the width the
        // constants were tuned for.
        float widthRate = Screen.width / Bass3Define.OriginalWidth;
		if (Singleton<TouchManager>.Instance.CurrentDiffX > 0.0f) {
			mIsSwiping = true;
			if (isReset) {
				// Counts as a flick only on the release frame of a press lasting 0.23 s or less.
				// Example at widthRate 1: a 200-unit drag in 0.2 s gives 1000 units/s, which is
				// one extra page.
				if (!mIsFlickCheck && mPressedTimer <= 0.23f) {
					float diff = Mathf.Abs (Singleton<TouchManager>.Instance.CurrentDiffX);
					float checkSpeed = diff / mPressedTimer;

					Singleton<DebugManager>.Instance.DebugLog ("フリック扱い:" + Singleton<TouchManager>.Instance.CurrentDiffX);
					Singleton<DebugManager>.Instance.DebugLog ("フリック速度:" + checkSpeed);
					if (FlickSpeedTypeA * widthRate <= checkSpeed && checkSpeed <= FlickSpeedTypeB * widthRate) {
						mIsFlickCheck = true;
						mIsLeftOnePage = true;
					} else if (FlickSpeedTypeB * widthRate < checkSpeed) {
						mIsFlickCheck = true;
						mIsLeftTwoPage = true;
					}
				}

				// After release the step finishes by itself at 6 units per second, whatever the
				// drag distance was.
				if (mIsFlickCheck) {
					mSwipeDamping += FlickAddDamping * Time.deltaTime;
				} else {
					mSwipeDamping += AddDamping * Time.deltaTime;
				}

			} else {
				if (!mIsSiwpStartInit) {
					mTargetResolution = FlickMoveResolution;
					mIsSiwpStartInit = true;
				}
			
				// Example at widthRate 1: a 187.5-unit drag gives progress 0.5 and an offset of
				// -15 degrees.
				mSwipeDamping = Singleton<TouchManager>.Instance.CurrentDiffX / (mTargetResolution * widthRate);
				mSwipeDamping = Mathf.Abs (mSwipeDamping);    			
			}

			// Mathf.Lerp clamps its factor to 0..1, so the offset never goes beyond one slot.
			mAddRotation = Mathf.Lerp ( 0.0f, -30.0f, mSwipeDamping );
			// Step complete: every slot moves up by one, wrapping past mMaxIndex to 0, and the
			// base angles are recomputed. With the offset zeroed, the buttons continue from where
			// the offset had carried them.
			if (mSwipeDamping >= 1.0f) {

				for (int i = 0; i < m_RotationInfo.Length; i++) {
					m_RotationInfo[i].CurrentIndex++;
					m_RotationInfo[i].DummyCurrentIndex++;
					if ( m_RotationInfo[i].CurrentIndex > mMaxIndex ) {
						m_RotationInfo[i].CurrentIndex = 0;
					}
					if ( m_RotationInfo[i].DummyCurrentIndex > mMaxIndex ) {
						m_RotationInfo[i].DummyCurrentIndex = 0;
					}
				}

				for (int i = 0; i < m_RotationInfo.Length; i++) {
					if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
						m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
					}
					else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
						m_RotationInfo [ i ].Rotation = LastIndexRotation;
					}
                    else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                        m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
                    }
                    else {
						m_RotationInfo [ i ].Rotation = HideIndexRotation;
                    }
                }

				mPressedTimer = 0.0f;
                mAddRotation = 0.0f;

                Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
				mTargetResolution = BasicMoveResolution;
				mIsSwipReset = false;
				// A flick turns into an animated move of one or two further pages, so the ring
				// keeps spinning after the step that started it.
				if ( mIsLeftOnePage ) {
					LeftButtonPressed( OnePageNum );
					Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
					Invoke("FalseFlickMove",0.6f);
				}
				else if ( mIsLeftTwoPage ) {
					LeftButtonPressed( TwoPageNum );
					Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
					Invoke("FalseFlickMove",0.8f);
				}
				mIsLeftOnePage = false;
				mIsLeftTwoPage = false;
				// Clears mIsSwiping shortly after each completed step.
				Invoke("SwipEnd",0.1f);
			}
		}
		else if (Singleton<TouchManager>.Instance.CurrentDiffX < 0.0f) {
			mIsSwiping = true;
			if (isReset) {
				if (!mIsFlickCheck && mPressedTimer <= 0.23f) {
					float diff = Mathf.Abs (Singleton<TouchManager>.Instance.CurrentDiffX);
					float checkSpeed = diff / mPressedTimer;


					Singleton<DebugManager>.Instance.DebugLog ("フリック扱い:" + Singleton<TouchManager>.Instance.CurrentDiffX);
					Singleton<DebugManager>.Instance.DebugLog ("フリック速度:" + checkSpeed);
					if (FlickSpeedTypeA * widthRate <= checkSpeed && checkSpeed <= FlickSpeedTypeB * widthRate) {
						mIsFlickCheck = true;
						mIsRightOnePage = true;
					} else if (FlickSpeedTypeB * widthRate < checkSpeed) {
						mIsFlickCheck = true;
						mIsRightTwoPage = true;
					}
				}

				if (mIsFlickCheck) {
					mSwipeDamping += FlickAddDamping * Time.deltaTime;
				} else {
					mSwipeDamping += AddDamping * Time.deltaTime;
				}

			} else {
				if (!mIsSiwpStartInit) {
					mTargetResolution = FlickMoveResolution;
					mIsSiwpStartInit = true;
				}
			
				mSwipeDamping = Singleton<TouchManager>.Instance.CurrentDiffX / (mTargetResolution * widthRate);
				mSwipeDamping = Mathf.Abs (mSwipeDamping);
			}


			mAddRotation = Mathf.Lerp ( 0.0f, 30.0f, mSwipeDamping );
			if (mSwipeDamping >= 1.0f) {


				for (int i = 0; i < m_RotationInfo.Length; i++) {
					m_RotationInfo[i].CurrentIndex--;
					m_RotationInfo[i].DummyCurrentIndex--;
					if ( m_RotationInfo[i].CurrentIndex < 0 ) {
						m_RotationInfo[i].CurrentIndex = mMaxIndex;
					}
					if ( m_RotationInfo[i].DummyCurrentIndex < 0 ) {
						m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
					}
				}

				for (int i = 0; i < m_RotationInfo.Length; i++) {
					if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
						m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
					}
					else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
						m_RotationInfo [ i ].Rotation = LastIndexRotation;
					}
                    else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                        m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
                    }
                    else {
						m_RotationInfo [ i ].Rotation = HideIndexRotation;
                    }
                }

				mPressedTimer = 0.0f;
                mAddRotation = 0.0f;

                Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
				mTargetResolution = BasicMoveResolution;
				mIsSwipReset = false;
				if ( mIsRightOnePage ) {
					RightButtonPressed( OnePageNum );
					Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
					Invoke("FalseFlickMove",0.6f);
				}

				else if ( mIsRightTwoPage ) {
						RightButtonPressed( TwoPageNum );
						Singleton<TouchManager>.Instance.CurrentDiffX = 0.0f;
						Invoke("FalseFlickMove",0.8f);
					
				}
				mIsRightOnePage = false;
				mIsRightTwoPage = false;
				Invoke("SwipEnd",0.1f);
			}
		} 
		else {
            // No drag movement: the swipe ends, the press timer is reset on release, and
            // mIsSwiping is cleared after 0.1 s.
            mIsSwipReset = false;
            if ( isReset ) {
                mPressedTimer = 0.0f;
            }
            Invoke("SwipEnd", 0.1f);
        }
        // The press timer runs only while the finger is down, so on release it holds the length of
        // the whole press.
        mSwipeTimer += Time.deltaTime;
        if ( !isReset ) {
            mPressedTimer += Time.deltaTime;
        }
    
	}

    /// <summary>
    /// While pressed, and when no flick or move is running, the drag drives progress and marks the
    /// drag for completion on release. After release, each frame continues the step until
    /// SwipMoveUpdate clears mIsSwipReset, and resets the start flag so the next drag begins at the
    /// 375 threshold.
    /// </summary>
    void TouchInputDetermination() {

        if (Singleton<TouchManager>.Instance.IsPressed() ) {
            if ( !mIsFlickCheck ) {
                if ( !mIsLeftMoveUpdate && !mIsRightMoveUpdate ) {
                    SwipMoveUpdate( false );
                    mIsSwipReset = true;
                }
            }
        } else if (!Singleton<TouchManager>.Instance.IsPressed() && !mIsLeftMoveUpdate && !mIsRightMoveUpdate ) {
            if (mIsSwipReset) {
                SwipMoveUpdate( true );
                mIsSiwpStartInit = false;
                mSwipeTimer = 0.0f;
            }
		}
    }

    void SwipEnd(){
        mIsSwiping = false;
    }

    /// <summary>
    /// Animates one or two slots of a right move. The offset rises from 0 toward 30 × pages; End
    /// then shifts every slot down once and zeroes the offset. Since each lower slot's base angle
    /// is 30 degrees higher, the last frame and the state after End produce the same positions.
    /// </summary>
    void RigthMoveUpdate() {
		switch (mRotationPhase) {
		case RotationPhase.Init:
			mRotationDamping = 0.0f;
			mRotationPhase = RotationPhase.Update;
			break;
		
		case RotationPhase.Update:
            float temp = 0.0f;
			// Once progress passes 1, the last frame uses the final offset of 30. In a two-page
			// flick the first slot has already been shifted at that point, so the second 30
			// degrees finishes the move.
			if (mRotationDamping > 1.0f) {
				mRotationDamping = 1.0f;
				mAddRotation =  Mathf.Lerp (0.0f, 30.0f, mRotationDamping );
				mRotationPhase = RotationPhase.End;
			} else {
                 // In a two-page move the raw value can reach 60; subtracting 30 keeps the offset
                 // to one slot. Example: progress 0.6 gives 36 raw and an offset of 6.
                 temp = mAddRotation = Mathf.Lerp(0.0f, 30.0f * mTargetPage, mRotationDamping);
                if ( mAddRotation > 30.0f ) {
                    mAddRotation -= 30.0f;
                }
			}

            // Flicks slow down in their second half, after 15 degrees for one page and after 30
            // raw degrees for two, by lowering mDampingRate to a floor of 0.15.
            if ( mIsFlickCheck ) {
                if ( mTargetPage == 1 && mAddRotation > 15.0f ) {
                    mDampingRate -= 10.0f * Time.deltaTime;
                    if ( mDampingRate < 0.15f ) { mDampingRate = 0.15f; }
                }
                else if ( mTargetPage == 2 && temp > 30.0f ) {
                    mDampingRate -= 3.5f * Time.deltaTime;
                    if ( mDampingRate < 0.15f ) { mDampingRate = 0.15f; }
                }

                // When a two-page flick passes 30 degrees, the slots shift once here and the
                // remaining offset continues from the new slots. mIsDummyIndex keeps this from
                // repeating.
                if(mTargetPage == 2 && temp > 30.0f && !mIsDummyIndex ) {
					for (int i = 0; i < m_RotationInfo.Length; i++) {
						m_RotationInfo[i].DummyCurrentIndex--;
						if ( m_RotationInfo[i].DummyCurrentIndex < 0 ) {
							m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
						}

						m_RotationInfo[i].CurrentIndex--;
                        if ( m_RotationInfo[i].CurrentIndex < 0 ) {
                            m_RotationInfo[i].CurrentIndex = mMaxIndex;
                        }
                    }

                    for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
                        if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
                            m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
                        }
                        else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
                            m_RotationInfo [ i ].Rotation = LastIndexRotation;
                        }
                        else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                            m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
                        }
                        else {
                            m_RotationInfo [ i ].Rotation = HideIndexRotation;
                        }
                    }
                    if ( mAddRotation > 30.0f ) {
                        mAddRotation -= 30.0f;
                    }
                    mIsDummyIndex = true;
                }

                // Progress per second is 6 divided by the page count, further scaled by
                // mDampingRate for flicks.
                mRotationDamping += (FlickAddDamping / mTargetPage) * mDampingRate * Time.deltaTime;
            }
            else {
                mRotationDamping += ( AddDamping / mTargetPage ) * Time.deltaTime;
            }
			break;

		// Commits the move: every slot shifts down one, wrapping to mMaxIndex, base angles are
		// recomputed, and all move state is reset so the button methods accept a new move.
		case RotationPhase.End:
            for (int i = 0; i < m_RotationInfo.Length; i++) {
				m_RotationInfo[i].DummyCurrentIndex--;
				if ( m_RotationInfo[i].DummyCurrentIndex < 0 ) {
					m_RotationInfo[i].DummyCurrentIndex = mMaxIndex;
				}

				m_RotationInfo[i].CurrentIndex--;
                if ( m_RotationInfo[i].CurrentIndex < 0 ) {
                    m_RotationInfo[i].CurrentIndex = mMaxIndex;
                }
            }
            for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
                if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
                    m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
                }
                else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
                    m_RotationInfo [ i ].Rotation = LastIndexRotation;
                }
                else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                    m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
                }
                else {
                    m_RotationInfo [ i ].Rotation = HideIndexRotation;
                }
            }
            mIsDummyIndex = false;
            mDampingRate = 1.0f;
            mRotationDamping = 0.0f;
			mAddRotation = 0.0f;
			mIsRightMoveUpdate = false;
			mRotationPhase = RotationPhase.Update;

			break;
		}
	}

	/// <summary>
	/// Mirror of RigthMoveUpdate: the offset falls toward -30 × pages, and slots shift up, wrapping
	/// past mMaxIndex to 0.
	/// </summary>
	void LeftMoveUpdate() {
        
        switch (mRotationPhase) {
		case RotationPhase.Init:
			mRotationDamping = 0.0f;
			mRotationPhase = RotationPhase.Update;
			break;
		
		case RotationPhase.Update:
            float temp = 0.0f;
			if (mRotationDamping > 1.0f) {
				mRotationDamping = 1.0f;
				mAddRotation =  Mathf.Lerp (0.0f, -30.0f, mRotationDamping );
				mRotationPhase = RotationPhase.End;
			} else {
                 // Adding 30 folds a two-page value below -30 back into a single slot; for example
                 // -36 becomes -6.
                 temp = mAddRotation = Mathf.Lerp(0.0f, -30.0f * mTargetPage, mRotationDamping);
                if ( mAddRotation < -30.0f ) {
                    mAddRotation -= -30.0f;
                }
            }
            
            if ( mIsFlickCheck ) {
                if ( mTargetPage == 1 && mAddRotation < -15.0f ) {
                    mDampingRate -= 10.0f * Time.deltaTime;
                    if ( mDampingRate < 0.15f ) { mDampingRate = 0.15f; }
                }
                else if ( mTargetPage == 2 && temp < -30.0f ) {
                    mDampingRate -= 3.5f * Time.deltaTime;
                    if ( mDampingRate < 0.15f ) { mDampingRate = 0.15f; }
                }

                if(mTargetPage == 2 && temp < -30.0f && !mIsDummyIndex ) {
					for (int i = 0; i < m_RotationInfo.Length; i++) {
						m_RotationInfo[i].DummyCurrentIndex++;
						if ( m_RotationInfo[i].DummyCurrentIndex > mMaxIndex ) {
							m_RotationInfo[i].DummyCurrentIndex = 0;
						}

						m_RotationInfo[i].CurrentIndex++;
                        if ( m_RotationInfo[i].CurrentIndex > mMaxIndex ) {
                            m_RotationInfo[i].CurrentIndex = 0;
                        }
                    }

                    for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
                        if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
                            m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
                        }
                        else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
                            m_RotationInfo [ i ].Rotation = LastIndexRotation;
                        }
                        else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                            m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
                        }
                        else {
                            m_RotationInfo [ i ].Rotation = HideIndexRotation;
                        }
                    }
                    // Sets the offset relative to the slots that were just shifted.
                    if ( temp < -30.0f ) {
                        mAddRotation = temp + 30.0f;
                    }
                    mIsDummyIndex = true;
                }

                mRotationDamping += ( FlickAddDamping / mTargetPage ) * mDampingRate * Time.deltaTime;
            }
            else {
                mRotationDamping += ( AddDamping / mTargetPage ) * Time.deltaTime;
            }
			break;

		case RotationPhase.End:
            for (int i = 0; i < m_RotationInfo.Length; i++) {

                m_RotationInfo[i].DummyCurrentIndex++;
                if ( m_RotationInfo[i].DummyCurrentIndex > mMaxIndex ) {
                    m_RotationInfo[i].DummyCurrentIndex = 0;
                }

                m_RotationInfo[i].CurrentIndex++;
                if ( m_RotationInfo[i].CurrentIndex > mMaxIndex ) {
                    m_RotationInfo[i].CurrentIndex = 0;
                }
            }
            for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
                if ( 0 <= m_RotationInfo [ i ].CurrentIndex && 6 >= m_RotationInfo [ i ].CurrentIndex ) {
                    m_RotationInfo [ i ].Rotation = StartRotation [ m_RotationInfo [ i ].CurrentIndex ];
                }
                else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex ) {
                    m_RotationInfo [ i ].Rotation = LastIndexRotation;
                }
                else if ( m_RotationInfo [ i ].CurrentIndex == mMaxIndex - 1 ) {
                    m_RotationInfo [ i ].Rotation = LastOneIndexRotation;
                }
                else {
                    m_RotationInfo [ i ].Rotation = HideIndexRotation;
                }
            }
            mIsDummyIndex = false;
            mDampingRate = 1.0f;
            mRotationDamping = 0.0f;
			mAddRotation = 0.0f;
			mIsLeftMoveUpdate = false;
			mRotationPhase = RotationPhase.Update;

			break;
		}
	}

    /// <summary>
    /// Starts a right move of pageNum slots. The call is ignored while any move is running.
    /// </summary>
    public void RightButtonPressed(int pageNum = OnePageNum) {
        if ( !mIsRightMoveUpdate && !mIsLeftMoveUpdate ) {
            mTargetPage = pageNum;
            mIsRightMoveUpdate = true;
        }
    }

    /// <summary>
    /// Starts a left move of pageNum slots. The call is ignored while any move is running.
    /// </summary>
    public void LeftButtonPressed(int pageNum = OnePageNum) {
        if ( !mIsRightMoveUpdate && !mIsLeftMoveUpdate ) {
            mTargetPage = pageNum;
            mIsLeftMoveUpdate = true;
        }
    }

    /// <summary>
    /// Outside course mode, sets MissionNum to the selected entry and refreshes the mission or VS
    /// info for the current status.
    /// </summary>
    public void MissionInfoUpdate() {
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            if ( m_RotationInfo[ i ].DummyCurrentIndex == 2 && !isCourseSelect ) {
                Singleton<GameManager>.Instance.MissionNum = i;
                if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ) {
                    Singleton<GameManager>.Instance.SetmissionInfo();
                }
                else if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) {
                    Singleton<GameManager>.Instance.SetVSInfo();
                }
            }
        }
    }

    /// <summary>
    /// 非選択中のものもアップデートする
    /// </summary>
    public void Re_CourseInfoSetUP() {
        // Calls CourseSetting on every entry's MissionInfoSetting through the cached getter.
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            m_RotationInfo [ i ].MissionGUI.CourseSetting();
        }
    }


    /// <summary>
    /// Sets the course type from the segment at the selected entry's index.
    /// </summary>
    public void CourseInfoUpdate() {
        int index = 0;
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            if ( m_RotationInfo[ i ].DummyCurrentIndex == 2 ) {
                    index = i;
                    Singleton<GameManager>.Instance.setCourseType( Singleton_Data<CourseSegmentManager>.Instance.SegmentCourse [ index ] );
            }
        }
    }

    /// <summary>
    /// Finds the selected entry; it defaults to 0 if none is in slot 2. The button sound plays even
    /// when the course is locked, and a locked course stops here unless the debug release option is
    /// set. Otherwise the course type is set, the follow-up panel for the current status is opened,
    /// and this ring is hidden.
    /// </summary>
    void PressedStageSelectIcon() {
        int index = 0;
        for ( int i = 0; i < m_RotationInfo.Length; i++ ) {
            if ( m_RotationInfo[ i ].DummyCurrentIndex == 2 ) { 
                index = i;
            }
        }

        Singleton<SoundManager>.Instance.PlaySE("seButton");
        if ( !Singleton<GameManager>.Instance.CourseReleaseFlag[ index ] && !Singleton<DebugManager>.Instance.DebugParams.IsDebugReleaseStage ) {
            return;
        }

        Singleton<GameManager>.Instance.setCourseType( Singleton_Data<CourseSegmentManager>.Instance.SegmentCourse [ index ] );

        if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission) {
            if ( m_MissionGUI ) {
                m_MissionGUI.MissionInfoUpdate();
                m_MissionGUI.gameObject.SetActive( true );
            }
            if ( m_RotationMissionGUI ) {
                m_RotationMissionGUI.SetActive( true );
                m_MissionGUI.CurrentRotationGUI = m_RotationMissionGUI;
            }
        }
        else if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing ) {
            m_ConditionSelectGUI.SetActive( true );
        }
        else if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) {
            if ( m_MultiPlayGUI ) {
                m_MultiPlayGUI.MissionInfoUpdate();
                m_MultiPlayGUI.gameObject.SetActive( true );
            }
        }   
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Debug readout of the drag distance, scaled from a 960×640 layout.
    /// </summary>
    void OnGUI() {
        if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode ) {

            float width = Screen.width / 960.0f;
            float height = Screen.height / 640.0f;
            GUI.Label( new Rect( 20.0f * width, 20.0f * height, 100.0f * width, 50.0f * height ), "DiffX:" + Singleton<TouchManager>.Instance.CurrentDiffX );
        }
    }

    public bool IsRightMoveUpdate {
        get { return mIsRightMoveUpdate; }
    }
    public bool IsLeftMoveUpdate {
        get { return mIsLeftMoveUpdate; }
    }
    /// <summary>
    /// Writable from outside; SwipEnd also clears it.
    /// </summary>
    public bool IsSwiping {
        get { return mIsSwiping; }
        set { mIsSwiping = value; }
    }

    /// <summary>
    /// Returns the array itself, so callers read and change the live entries.
    /// </summary>
    public RotationGUI_Fly.RotationInfo[] getRotationInfo() {
        return m_RotationInfo;
    }
}
