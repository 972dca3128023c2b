/*
 * Builds and shows the match-play mission ranking list. OpenMatchPlayRanking asks the event
 * manager for profile data and the player's own rank, then sets a loading flag. Update waits until
 * no sync connection is pending, then MIssionRankingInstantiate fills the scroll view with one row
 * per valid entry of GameManager.SelectProfile and draws the player's own rank, totals and avatar.
 * m_CountNum links profile indexes to row numbers so CloseProfile can find a row again. Closing
 * goes through CloseMissionRanking, which may show a rectangle ad and get closeRectangle called
 * back; disabling the object destroys every row, so the next open rebuilds them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchPlayRankingGUI : MonoBehaviour
{
    // 状態
    public enum OpenType
    {
        PauseState = 0,
        LandingState,
    }

    // インスペクター設定用
    [SerializeField] private GameObject m_LeaderBoardIndexGUI;
    [SerializeField] private ProfileGUI m_ProfileGUI;
    [SerializeField] private AutoTextSetter m_MissionClearText;
    [SerializeField] private GameObject m_ScrollViewContent;
    [SerializeField] private RectTransform m_ContentRectTrans;
    [SerializeField] private Texture[] m_PlayerFaceImage;
    [SerializeField] private Texture[] m_RankNumImage;
    [SerializeField] private GameObject m_BackButton;
    [SerializeField] private GameObject[] m_PlayerRankNum;
    [SerializeField] private Text m_PlayerName;
    [SerializeField] private Text m_PlayerClearNum;
    [SerializeField] private Text m_PlayerStarNum;
    [SerializeField] private GameObject mParent;
    [SerializeField] private GameObject mMissionRanking;
    [SerializeField] private GameObject mContent;
    [SerializeField] private Texture[] m_Line;
    [SerializeField] private tk2dSprite mBackRectangle;
    [SerializeField] private Texture[] m_PlayerClothesImage;
    [SerializeField] private tk2dSprite mPlayerFace;
    [SerializeField] private tk2dSprite mPlayerClothes;
    [SerializeField] private GameObject mMissionGUI;

    private bool mIsActiveBoatMoveGUI;

    // 状態
    private OpenType mOpenType;
    /// <summary>
    /// Screen position of the most recent left-button or touch press, updated in Update.
    /// </summary>
    private Vector3 pushPos;

    /// <summary>
    /// Maps each SelectProfile index (0 to 24) to the row number it was drawn at, or to -1 if that
    /// profile got no row.
    /// </summary>
    private int[] m_CountNum;
    private int m_IndexNum;

    // 　ミッションランキングの位置保存用
    private float mSaveContentPosY;

    // 定数
    private const int ViewMax = 5;    // スクロールで移動できないランキングの数.
    private const int ViewScrollMax = 20;   // スクロールで移動できるランキングの最大数
    /// <summary>
    /// Row pitch in reference units. Each row sits this far below the one before it, and each row
    /// beyond ViewMax adds this much to the content height; both uses are multiplied by the
    /// resolution scale.
    /// </summary>
    private const float AddHeightValue = 60f;
    /// <summary>
    /// Local X of the first row, and below it the local Y, both before resolution scaling.
    /// </summary>
    private const float ReferenceWidth = 480f;
    private const float ReferenceHeight = -30f;
    /// <summary>
    /// Content height in reference units that holds the ViewMax rows that do not scroll.
    /// </summary>
    private const float FixHeight = 300f;
    private const int ClearMax = 120;	// ミッション総合クリア数の最大値
    private const int StarMax = 360;	// ミッション総合スコア数の最大値
    private const int RankMax = 9999;	// ミッションランキングの最大値

    private bool mLoading;
    private readonly Color BlueColor = new Color(0.5686f, 0.6196f, 0.7647f);

    private void Start()
    {
        // All 25 slots start at -1, so a profile that never gets a row has no row number.
        m_CountNum = new int[25];
        for ( int i = 0  ; i < 25 ; i++ ) {
            m_CountNum[i] = -1;
        }
    }

    void Update()
    {
		// Builds only once every request started by OpenMatchPlayRanking has finished, meaning the
		// pending count is zero. Clearing mLoading first makes the build run once per open.
		if (mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			MIssionRankingInstantiate();
			m_LeaderBoardIndexGUI.SetActive(false);
		}

        // タッチ開始位置保持
        if ( Input.GetMouseButtonDown(0) ) {
            pushPos = Input.mousePosition;
        }

        // 選択プロフィルを画面遷移前と同じ位置に調整
        if ( !Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag ) {
            mSaveContentPosY = mContent.transform.position.y;
        } else {
            if( mParent.activeSelf == true ) {
                mContent.transform.SetPositionY(mSaveContentPosY);
            }
        }

    }


    // 開閉
    public void OpenMatchPlayRanking(OpenType openType)
    {
        // mLoading is set here and the object is activated last, so Update starts polling on the
        // first active frame.
        mOpenType = openType;

        this.mLoading = true;
        Singleton<NCMBEventManager>.Instance.GetVSClearProfileData();
        Singleton<NCMBEventManager>.Instance.GetVSClearOwnRank();

        this.gameObject.SetActive(true);
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
		// スクロールビュー内のゲームオブジェクトを破棄
		foreach (Transform scrollTrans in m_ScrollViewContent.transform)
		{
			Destroy(scrollTrans.gameObject);
		}

    }

    /// <summary>
    /// When RankingCount is above ViewMax, a first pass counts the valid entries only to size the
    /// scroll content, capped at 20. A second pass then creates a row for each valid entry. Both
    /// passes use the same filter: an entry is skipped if its point total or clear count is above
    /// the Bass3Define maximum, or if either one is zero.
    /// </summary>
    private void MIssionRankingInstantiate()
    {
        // プロフィル再配置(画面遷移前と同じ位置へ)
        if( mParent.activeSelf == true ) {
            // スクロールViewを先頭へ戻す
            mContent.transform.SetLocalPositionY(0);
        }

        int cnt = Singleton<GameManager>.Instance.RankingCount;


        // ビューのスクロールサイズ
        // 5人以下ではスクロールしなくていい
        if ( cnt <= ViewMax ) {
            // Five or fewer entries fit in the fixed height. In this case cnt is not recounted, so
            // the loop below still visits profiles until RankingCount rows are drawn or 25
            // profiles are read.
            m_ContentRectTrans.sizeDelta = new Vector2(0f, FixHeight);
        } else {
            // 有効なランキングデータの数を数える
            int count = 0;
            for( int k = 0 ; k < cnt ; k++ ) {
                int tempTotalPoint = Singleton<GameManager>.Instance.SelectProfile[k].mVSTotalPoint;
                int tempTotalClearNum = Singleton<GameManager>.Instance.SelectProfile[k].mVSTotalClearNum;

                if ( tempTotalPoint > Bass3Define.MaxMissionTotalPoint || tempTotalClearNum > Bass3Define.MaxMissionTotalClear ) {
                    continue;
                }
                else if ( tempTotalPoint == 0 || tempTotalClearNum == 0 ) {
                    continue;
                }
                // 数をカウントする
                count++;
            }

            cnt = count;

            // ミッションランキングの数は20までに制限する
            if ( cnt >= ViewScrollMax ) {
                // Caps the row count at 20 even if more entries are valid.
                cnt = ViewScrollMax;
            }

            // 高さ変更
            m_ContentRectTrans.sizeDelta = new Vector2(0f, FixHeight * Utility.GetResolutionScale().y + ((cnt - ViewMax) * (AddHeightValue * Utility.GetResolutionScale().y)));
        }

        int pointBefore = -1;
        int clearNumBefore = -1;
        int rankBefore = -1;
		// j walks SelectProfile while i counts the rows actually drawn, so a skipped profile
		// advances j but not i.
		int j = 0;
		Vector2 scale = Singleton<AppInfo>.Instance.NativeResolution;
		int enableRankNum = -1;

        int i = 0;
        while ( i < cnt ) {
            // プロフィルデータは25件までしかないので、25件まで回ったら抜ける
            if ( j >= 25 ) {
                break;
            }

            int tempMissionTotalPoint = Singleton<GameManager>.Instance.SelectProfile[j].mVSTotalPoint;
            int tempMissionTotalClearNum = Singleton<GameManager>.Instance.SelectProfile[j].mVSTotalClearNum;

            // 不正なデータ(ミッション総合クリア数、ミッション総合スコア数の最大値超え)は処理しない
            if ( tempMissionTotalPoint > Bass3Define.MaxMissionTotalPoint || tempMissionTotalClearNum > Bass3Define.MaxMissionTotalClear ) {
                j++;
                continue;
            }
            // ミッションクリアしていない人はランキングしない
            else if (tempMissionTotalPoint == 0 || tempMissionTotalClearNum == 0) {
                j++;
                continue;
            }

            // ミッションランキングのスコア順位が被っていて、且つスコア数が同じだったとき、順位はそのままに
            int rank = i + 1;	// 順位
            // A row whose point total and clear count both equal those of the previous drawn row
            // reuses that row's rank. rankBefore is updated on every row, so a run of ties keeps
            // the first rank. Example: totals (300,100), (300,100), (250,90) get ranks 1, 1, 3.
            if ( pointBefore == tempMissionTotalPoint && clearNumBefore == tempMissionTotalClearNum ) {
                rank = rankBefore;
            }

            // GUI生成
            GameObject go = (GameObject)Instantiate(Resources.Load("GUI/TotalMissionRankingLog"), Vector3.zero, Quaternion.Euler(0, 0, 0));
            // The name carries the row number i. CloseProfile rebuilds this name through
            // m_CountNum to find the row.
            go.name = "TotalMissionRankingLog" + i.ToString();
            go.transform.parent = m_ScrollViewContent.transform;

            Vector2 resolutionScale = Utility.GetResolutionScale();
            // Example: row 2 at scale (1,1) is placed at (480, −30 − 120) = (480, −150).
            Vector3 pos = new Vector3( ReferenceWidth, ReferenceHeight + ( -AddHeightValue * i ), 0 );
            pos.x *= resolutionScale.x;
            pos.y *= resolutionScale.y;
            go.transform.localPosition = pos;
            go.transform.localRotation = Quaternion.Euler( 0, 0, 0 );

            // ゲームオブジェクトで順位を表示
            // 繰り上げありの時は10の位を生成
            int DIVNUMBER = 10;
            // hundred holds the tens digit and ten the units digit. Ranks here are at most 20
            // because i stays below a cnt of at most 20. Example: rank 12 puts texture 1 on Rank0
            // and texture 2 on Rank1.
            int hundred = rank / DIVNUMBER;
            int ten = rank % DIVNUMBER;
            if ( hundred != 0 ) {
                ((RawImage)go.transform.Find("Rank0").GetComponent<RawImage>()).color = new Color(
                    1.0f,
                    1.0f,
                    1.0f,
                    1.0f);

                go.transform.Find("Rank0").GetComponent<RawImage>().texture = m_RankNumImage[hundred];
            }
            else {
                ((RawImage)go.transform.Find("Rank0").GetComponent<RawImage>()).color = new Color(
                    0.0f,
                    0.0f,
                    0.0f,
                    0.0f);
            }

            // 適正位置
            if ( hundred == 0 ) {
                // For a single digit, Rank1 moves 30% of the gap toward Rank0. Example: Rank0 at x
                // 0 and Rank1 at x 40 gives space −40, so Rank1 moves to 28.
                float a = go.transform.Find("Rank0").transform.localPosition.x;
                float b = go.transform.Find("Rank1").transform.localPosition.x;
                float space = a - b;
                go.transform.Find("Rank1").transform.SetLocalPositionX(b + (space * 0.3f));
            }

            go.transform.Find("Rank1").GetComponent<RawImage>().texture = m_RankNumImage[ten];

            // 各ログの値セット
            Text totalPoint = go.transform.Find("TotalPoint").GetComponent<Text>();
            Text totalClear = go.transform.Find("TotalClear").GetComponent<Text>();
            Text name = go.transform.Find("Name").GetComponent<Text>();

            totalPoint.text = tempMissionTotalPoint.ToString();
            totalClear.text = tempMissionTotalClearNum.ToString();
            name.text = Singleton<GameManager>.Instance.SelectProfile[j].mName;

            // プレイヤーの顔画像設定
            int avatorID = Singleton<GameManager>.Instance.SelectProfile[j].mAvatarID;
            // An avatar ID outside the range falls back to the first face texture. The clothes
            // check below does the same using ClothesTypeNum.
            if (avatorID < 0 || avatorID > Bass3Define.FaceTypeNum)
            {
                go.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[0];
            }
            else
            {
                go.transform.Find("Image").GetComponent<RawImage>().texture = m_PlayerFaceImage[Singleton<GameManager>.Instance.SelectProfile[j].mAvatarID];
            }

            // プレイヤーの服装設定.
            int avatorClothID = Singleton<GameManager>.Instance.SelectProfile[j].mAvatarClothes;
            if (avatorClothID < 0 || avatorClothID > Bass3Define.ClothesTypeNum)
            {
                go.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[0];
            }
            else
            {
                go.transform.Find("ImageClothes").GetComponent<RawImage>().texture = m_PlayerClothesImage[Singleton<GameManager>.Instance.SelectProfile[j].mAvatarClothes];
            }

            // 有効なランキングを見つけた時のprofileのIDが自分だったら、選択状態に
            if ( Singleton<GameManager>.Instance.SelectProfile[j].mProfileId != null
                    && Singleton<GameManager>.Instance.SelectProfile[j].mProfileId != string.Empty
                    && Singleton<GameManager>.Instance.SelectProfile[j].mProfileId.Equals( Singleton<GameManager>.Instance.NiftyCloudData.ProfileId) ) {
                enableRankNum = rank;
            }

            // 枠の画像設定
            go.transform.Find("Frame").gameObject.GetComponent<RawImage>().texture = m_Line[0];

            // イベント送信先の設定
            go.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mMissionRanking;
            // Both the frame and the profile button send the message TouchRanker plus the profile
            // index j, not the row number, to mMissionRanking. The TouchRankerN methods in this
            // class carry those names.
            go.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + j.ToString();

            go.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mMissionRanking;
            go.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + j.ToString();

            // ミッションランキングの順位がかぶっているかのチェック用値にセット
            pointBefore = tempMissionTotalPoint;
            clearNumBefore = tempMissionTotalClearNum;
            rankBefore = rank;

            // プロフィル実体を保持して、後々のプロフィルのインデックス値にする
            m_CountNum[j] = i;

            i++;
            j++;
        }

        // プレイヤー自身の成績
        int missionTotalPoint = Singleton<GameManager>.Instance.GetVSTotalPoint();
        int missionTotalClearNum = Singleton<GameManager>.Instance.GetVSTotalClear();
        int rankingNum = -1;

        // The event rank is used only when the player has a nonzero point total and a nonzero
        // clear count; otherwise rankingNum stays -1.
        if ( missionTotalPoint != 0 && missionTotalClearNum != 0 ) {
            rankingNum = Singleton<GameManager>.Instance.EventPlayerRank;
        }

	    // Clamping only changes the totals shown later; the zero checks that follow give the same
	    // result either way.
	    if ( missionTotalPoint >= Bass3Define.MaxMissionTotalPoint ) {
	    	missionTotalPoint = Bass3Define.MaxMissionTotalPoint;
	    }
	    if ( missionTotalClearNum >= Bass3Define.MaxMissionTotalClear ) {
	    	missionTotalClearNum = Bass3Define.MaxMissionTotalClear;
	    }

        // 一覧の中に自分が見つかったか?
        if ( enableRankNum != -1 ) {
            rankingNum = enableRankNum;
        }

        // Keeps the uncapped rank so a rank above 9999 can still be told apart from exactly 9999
        // and shown as a minus.
        int rankingNum_bak = rankingNum;

        // 9999以上は9999として表示する
        if( rankingNum >= RankMax ) {
            rankingNum = RankMax;
        }

        // ゲームオブジェクトでプレイヤーの順位を表示
        int rankNum = rankingNum;

        // Splits the rank into thousands, hundreds, tens and units across m_PlayerRankNum[0..3],
        // with check going 1000, 100, 10, 1. Leading zeros stay hidden until the first nonzero
        // digit. bFouceView is forced on for the units slot, so that slot always shows. Example:
        // 345 hides slot 0 and shows 3, 4 and 5.
        int check = 1000;
        int num = 0;
        bool bFouceView = false;
		float resScale = scale.x / Bass3Define.OriginalWidth;

        if ( rankNum > 0 && rankingNum_bak <= RankMax ) {
            for ( i = 0 ; i < 4 ; i++ ) {
                // A rank of 100 or more shrinks every slot to 0.8 and places it from
                // RankingNumPosX, scaled by the native width over OriginalWidth.
                if ( rankingNum >= 100 ) {
                    Vector3 scale_ = new Vector3( 0.8f, 0.8f, 0.8f );
                    m_PlayerRankNum[i].transform.SetLocalScaleX( scale_.x );
                    m_PlayerRankNum[i].transform.SetLocalScaleY( scale_.y );
					m_PlayerRankNum[i].transform.SetLocalPositionX( Bass3Define.RankingNumPosX[i] * resScale );
                }

                num = rankNum / check;
                rankNum = rankNum % check;
                check = (int)(check * 0.1f);

				if ( i == 4 - 1 && bFouceView == false ) {
	                bFouceView = true;
				}

				if( num != 0 || bFouceView ) {
	                bFouceView = true;
	                m_PlayerRankNum[i].SetActive( true );
	                m_PlayerRankNum[i].GetComponent<tk2dSprite>().SetSprite( "num_b_" + num );
				}
				else {
					m_PlayerRankNum[i].SetActive( false );
				}
			}
        }
        else {
			for ( i = 0 ; i < 4 ; i++ ) {
	            m_PlayerRankNum[i].SetActive( false );
			}
        }

        // 100位未満の時は表示位置を調整
        if (rankingNum < 100)
        {
            Vector3 scale_ = new Vector3(1.0f, 1.0f, 1.0f);
            m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * resScale);
            m_PlayerRankNum[2].transform.SetLocalScaleX(scale_.x);
            m_PlayerRankNum[2].transform.SetLocalScaleY(scale_.y);

            m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * resScale);
            m_PlayerRankNum[3].transform.SetLocalScaleX(scale_.x);
            m_PlayerRankNum[3].transform.SetLocalScaleY(scale_.y);
            
           
            // A single-digit rank moves the units slot to x = −352 × resScale. Example: resScale
            // 1.5 gives −528.
            if(rankingNum < 10)
            {
                float a = m_PlayerRankNum[2].transform.position.x;
                float b = m_PlayerRankNum[3].transform.position.x;
                float space = a - b;
				resScale = scale.x / Bass3Define.OriginalWidth;
                m_PlayerRankNum[3].transform.SetLocalPositionX(-22f * 16f * resScale);
            }

            // [-]を表示
            if ( missionTotalPoint == 0 && missionTotalClearNum == 0 || rankingNum_bak > RankMax ) {
                for ( i = 0 ; i < 4 ; i++ ) {
                    m_PlayerRankNum[i].SetActive( false );
                }
                m_PlayerRankNum[3].SetActive( true );
                float a = m_PlayerRankNum[2].transform.position.x;
                float b = m_PlayerRankNum[3].transform.position.x;
                float space = a - b;
				resScale = scale.x / Bass3Define.OriginalWidth;
                m_PlayerRankNum[3].transform.SetLocalPositionX( -22f * 16f * resScale );
                m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite( "num_b_minus" );
                m_PlayerRankNum[3].transform.SetLocalScaleX( scale_.x );
                m_PlayerRankNum[3].transform.SetLocalScaleY( scale_.y );
            }
        }

        // 9999より大きければ[-]を表示
        if ( rankingNum_bak > RankMax ) {
            Vector3 scale_ = new Vector3( 1.0f, 1.0f, 1.0f );
            for ( i = 0 ; i < 4 ; i++ ) {
                m_PlayerRankNum[i].SetActive( false );
            }
            m_PlayerRankNum[3].SetActive( true );
            float a = m_PlayerRankNum[2].transform.position.x;
            float b = m_PlayerRankNum[3].transform.position.x;
            float space = a - b;
			resScale = scale.x / Bass3Define.OriginalWidth;
            m_PlayerRankNum[3].transform.SetLocalPositionX( -22f * 16f * resScale );
            m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite( "num_b_minus" );
            m_PlayerRankNum[3].transform.SetLocalScaleX( scale_.x );
            m_PlayerRankNum[3].transform.SetLocalScaleY( scale_.y );
        }

        m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;

        // 0の時は　-　表示
        if ( missionTotalPoint == 0 ) {
            m_PlayerClearNum.text = "  -  ";
        }
        else {
            m_PlayerClearNum.text = missionTotalPoint.ToString();
        }
        if ( missionTotalClearNum == 0 ) {
            m_PlayerStarNum.text = "  -  ";
        }
        else {
            m_PlayerStarNum.text = missionTotalClearNum.ToString();
        }

        // The equipped id is padded to three digits. Example: face 7 gives icon_character007.
        mPlayerFace.SetSprite( "icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString( "D3" ) );
        mPlayerClothes.SetSprite( "icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString( "D3" ) );
    }

    // プレイヤーランキングの状態確認   
    public void TouchRanker0(){ OpenProfile(0); }
    public void TouchRanker1(){ OpenProfile(1); }
    public void TouchRanker2(){ OpenProfile(2); }
    public void TouchRanker3(){ OpenProfile(3); }
    public void TouchRanker4(){ OpenProfile(4); }
    public void TouchRanker5(){ OpenProfile(5); }
    public void TouchRanker6(){ OpenProfile(6); }
    public void TouchRanker7(){ OpenProfile(7); }
    public void TouchRanker8(){ OpenProfile(8); }
    public void TouchRanker9(){ OpenProfile(9); }
    public void TouchRanker10(){ OpenProfile(10); }
    public void TouchRanker11(){ OpenProfile(11); }
    public void TouchRanker12(){ OpenProfile(12); }
    public void TouchRanker13(){ OpenProfile(13); }
    public void TouchRanker14(){ OpenProfile(14); }
    public void TouchRanker15(){ OpenProfile(15); }
    public void TouchRanker16(){ OpenProfile(16); }
    public void TouchRanker17(){ OpenProfile(17); }
    public void TouchRanker18(){ OpenProfile(18); }
    public void TouchRanker19(){ OpenProfile(19); }
    public void TouchRanker20(){ OpenProfile(20); }
    public void TouchRanker21(){ OpenProfile(21); }
    public void TouchRanker22(){ OpenProfile(22); }
    public void TouchRanker23(){ OpenProfile(23); }
    public void TouchRanker24(){ OpenProfile(24); }
    public void TouchRanker25(){ OpenProfile(25); }

    public void OpenProfile(int index){
    }
    public void CloseProfile(){
        // Shows the list again, then resets the frame texture of the row for m_IndexNum, found by
        // its row-number name. The value 25 is treated as no row.
        mParent.SetActive(true);

        if ( m_IndexNum != 25 ) {
            GameObject go = mContent.transform.Find( "TotalMissionRankingLog" + m_CountNum[m_IndexNum].ToString() ).gameObject;
            go.transform.Find( "Frame" ).transform.GetComponent<RawImage>().texture = m_Line[0];
        }
    }

    // ミッションランキングを閉じる
    private void CloseMissionRanking()
    {
        // An ad is shown only when none is already open, ads are not switched off and the
        // interstitial skip flag is clear. On that path the black frame appears only if
        // TormeToRectangle is not already displaying, and closeRectangle runs later, when
        // TormeToRectangle sends that message to this object. Every other case hides the panel and
        // calls closeRectangle at once.
        if ( Singleton<GameManager>.Instance.OpenRectangleFlag == false &&
            Singleton<GameManager>.Instance.IsAdNoDisplay == false) {
            // インステ表示用
            if ( Singleton<GameGUIManager>.Instance.InterstitialSkip == false ) {
                Singleton<GameManager>.Instance.OpenRectangleFlag = true;
                Singleton<GameManager>.Instance.OpenRectangle();

                // 黒フレームをアクティブに
                if ( TormeToRectangle.Instance.IsDisplay == false ) {
                    mBackRectangle.gameObject.SetActive( true );
                }

                mParent.SetActive( false );

                Singleton<SoundManager>.Instance.PlaySE( "seCancel" );

                TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeRectangle" );

                Singleton<GameGUIManager>.Instance.InterstitialCounter++;
            }
            else {
                mParent.SetActive( false );
                closeRectangle();
            }
        }
        else {
            mParent.SetActive( false );
            closeRectangle();
        }

    }

    // 広告終わり
    private void closeRectangle()
    {
        // Deactivating this object fires OnDisable, which destroys the rows, and the rest of this
        // method still runs. The screen to return to depends on MatchToSelectMatchRanking. That
        // flag is cleared after use, so the next close falls back to the leaderboard index.
        mBackRectangle.gameObject.SetActive( false );
        Singleton<GameManager>.Instance.CloseRectangle();

        // ゲームオブジェクト消す
        this.gameObject.SetActive( false );

        // ミッションランキングを開いていた画面の状態によって
        // かえるべき遷移
        if ( Singleton<GameGUIManager>.Instance.MatchToSelectMatchRanking == true ) {
            // ゲームオブジェクト表示
            mMissionGUI.gameObject.SetActive( true );
            Singleton<GameGUIManager>.Instance.MatchToSelectMatchRanking = false;
        }
        else {
            // ゲームオブジェクト表示
            m_LeaderBoardIndexGUI.SetActive( true );
        }

        Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
    }

    // ゲームタイトルに戻る
    private void LoadMainMenu()
    {
        Singleton<GameManager>.Instance.LoadGameToTitle();
    }
}
