/*
 * Fills one profile panel with either the local player's data or a ranking entry held in
 * GameManager, and on close returns to whichever screen opened it. Each opener records that screen
 * in m_OpenFromAnywhere, which CloseProfile later switches on. Each opener also clears
 * OpenRectangleFlag, so a close may first show the rectangle through GameManager.OpenRectangle; in
 * that case the close finishes in closeRectangle, reached by message. Ranking views hide the name
 * edit button, while the local view shows it and Update keeps the name current.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileGUI : MonoBehaviour {

    /// <summary>
    /// Identifies the screen the profile was opened from. CloseProfile has one case per value to
    /// return to that screen, so a new value needs a matching case and GUI field there.
    /// </summary>
    public enum OpenProfileNum
    {
        Profile = 0,

        MissionRanking,

        LMBMonsterRanking,

        SMBMonsterRanking,

        TrophyRanking,

        WeeklyRanking,

        AllRanking,

        TournamentRankingTotalWeight,

        TournamentRankingFishNum,

        TournamentRankingMaxLength,

		EventRanking,

		ExpWeeklyRanking,

		AllExpRanking,
	}

	const int GOLDNUM = 1000000;
	const int SILVERNUM = 1000;

	[SerializeField]
	Text m_PlayerName;
	[SerializeField]
	AutoTextSetter m_RankText;

	[SerializeField]
	Text m_LargeBassMaxWeightText;
	[SerializeField]
	Text m_LargeBassMonsterSizeNumText;

	[SerializeField]
	Text m_SmallBassMaxWeightText;
	[SerializeField]
	Text m_SmallBassMonsterSizeNumText;

	[SerializeField]
	Text	m_MissionClearNum;
	[SerializeField]
	Text	m_MissionClearNumTotal;
	[SerializeField]
	Text	m_MissionStarNum;
	[SerializeField]
	Text	m_MissionStarNumTotal;

	[SerializeField]
	Text	m_VSClearNum;
	[SerializeField]
	Text	m_VSClearNumTotal;
	[SerializeField]
	Text	m_VSStarNum;
	[SerializeField]
	Text	m_VSStarNumTotal;

	[SerializeField]
	GameObject m_MainMenuGUI;

	[SerializeField]
	Text[] m_GoldTrophyNum;
	[SerializeField]
	Text[] m_SilverTrophyNum;
	[SerializeField]
	Text[] m_BronzeTrophyNum;

	/// <summary>
	/// Name of the ranking entry being shown; each ranking opener writes it and then copies it into
	/// m_PlayerName.
	/// </summary>
	string m_RankingName;

	/// <summary>
	/// Origin of the current opening. Update refreshes the name only while this is Profile, so a
	/// ranking entry's name is not overwritten with the local player's name.
	/// </summary>
	OpenProfileNum m_OpenFromAnywhere = OpenProfileNum.Profile;


	[SerializeField]
	MissionRankingGUI m_MissionRankingGUI;
	[SerializeField]
	GameObject m_ButtonNameEdit;

	[SerializeField]
	TextInput m_TextInput;

	[SerializeField]
	LMBMonsterRankingGUI m_LMBMonsterRankingGUI;

    [SerializeField]
    SMBMonsterRankingGUI m_SMBMonsterRankingGUI;

	[SerializeField]
	TrophyRankingGUI m_TrophyRankingGUI;

	[SerializeField]
	BigFishWeeklyRankingGUI m_BigFishWeeklyRankingGUI;
	[SerializeField]
	BigFishAllRankingGUI m_BigFishAllRankingGUI;

	[SerializeField]
	TournamentRankingTotalWeightGUI m_TournamentRankingTotalWeightGUI;
	[SerializeField]
	TournamentRankingFishNumGUI m_TournamentRankingFishNumGUI;
	[SerializeField]
	TournamentRankingMaxLengthGUI m_TournamentRankingMaxLengthGUI;

	[SerializeField]
	tk2dSprite m_ProfilePlayerIcon;
	[SerializeField]
	tk2dSprite m_ClothesIcon;

	[SerializeField]
	EventRankingGUI m_EventRankingGUI;

    [SerializeField]
    Text m_RankLv;
    [SerializeField]
    Text m_RankExpNum;

    [SerializeField]
    tk2dSprite mBackRectangle;

    [SerializeField]
    Canvas mCanvas;

	[SerializeField]
	AllExpRankingGUI	m_AllExpRankingGUI;
	[SerializeField]
	WeeklyExpRankingGUI m_WeeklyExpRankingGUI;

    [SerializeField]
    GameObject mContent;

    [SerializeField]
	RawImage[] mDrawTournamentIcon;

	[SerializeField]
	Texture[]	mLanguageTexture_jp;
	[SerializeField]
	Texture[]	mLanguageTexture_en;

    /// <summary>
    /// Y position that Update holds mContent at while GameManager reports a back-key window open.
    /// </summary>
    float   mSaveContentPosY;

	[SerializeField]
	AutoTextSetter mLMBMaxWeightUnitText;
	[SerializeField]
	AutoTextSetter mSMBMaxWeightUnitText;

	/// <summary>
	/// The size-ranking arrays below, m_NoDatat and each profile's fish list are indexed together
	/// from 0 up to m_SizeRankingFishParent.Length, so every one of them needs at least that many
	/// entries.
	/// </summary>
	[Header("ランキング上の魚の名前")]
	[SerializeField]
	AutoTextSetter[] m_SizeRankingFishName;
	[Header("ランキング上の魚のアイコン")]
	[SerializeField]
	tk2dSprite[] m_SizeRankingFishIcon;
	[Header("ランキング上の魚のサイズ")]
	[SerializeField]
	Text[] m_SizeRankingFishSize;
	[Header("ランキング上の魚のウェイト")]
	[SerializeField]
	Text[] m_SizeRankingFishWeight;
	[Header("ランキング上の親オブジェクト")]
	[SerializeField]
	GameObject[] m_SizeRankingFishParent;

	[Header("NoData")]
	[SerializeField]
	GameObject[] m_NoDatat;

	const string No_Data = "No Data";


	/// <summary>
	/// The name is filled in before the first open so the label isn't blank. openProfileGUI() sets
	/// it too, also for the player's own row of a ranking; Update keeps it in sync.
	/// </summary>
	void Awake(){
		m_PlayerName.text = GameManager.Instance.PlayerData.Name;

		m_OpenFromAnywhere = OpenProfileNum.Profile;
	}

	/// <summary>
	/// Shows the local player's own profile. It resets the origin to Profile, so a caller opening
	/// its own row from a ranking must set m_OpenFromAnywhere after this call, as the overloads
	/// below do.
	/// </summary>
	public void openProfileGUI(){
		gameObject.SetActive(true);
        mBackRectangle.gameObject.SetActive(false);
        // Cleared on every open so the next close may try the rectangle once; closeProfileGUI sets
        // it back to true when it does.
        GameManager.Instance.OpenRectangleFlag = false;

		m_OpenFromAnywhere = OpenProfileNum.Profile;
		m_PlayerName.text = GameManager.Instance.PlayerData.Name;

        m_RankLv.text = "LV " + GameManager.Instance.PlayerData.LV;
        m_RankExpNum.text = GameManager.Instance.PlayerData.EXP.ToString();
		// The rank number is zero-padded to two digits, so rank 7 loads common/player_rank_07.
		m_RankText.setTextFileName("common/player_rank_" + ((int)GameManager.Instance.PlayerData.PlayerRank).ToString("D2"),0);

		float Weight = GameManager.Instance.getMaxWeight(5);

		if( LanguageManager.Instance.CheckUSAEnglish() ){
			Weight = Weight * Bass3Define.OneLbs;
		}
		else if( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ){
		}

		// A slot whose Fish is FishType.Num holds no catch, so its row is hidden and its No Data
		// object is shown instead. For example, with three slots and two catches, the third slot
		// shows No Data.
		for( int i = 0; i < m_SizeRankingFishParent.Length; i++ ){
			if( GameManager.Instance.PlayerData.FishSizeRankingList[i].Fish != FishManager.FishType.Num ){
				m_NoDatat[i].SetActive(false);
				m_SizeRankingFishParent[i].gameObject.SetActive(true);
				m_SizeRankingFishName[i].LoadText((int)GameManager.Instance.PlayerData.FishSizeRankingList[i].Fish);
				// Length and weight come from the USA fields and are shown with two decimals, so
				// 3.1 is displayed as 3.10.
				m_SizeRankingFishSize[i].text = GameManager.Instance.PlayerData.FishSizeRankingList[i].USAFishLength.ToString("F2");
				m_SizeRankingFishWeight[i].text = GameManager.Instance.PlayerData.FishSizeRankingList[i].USAFishWeight.ToString("F2");
				// The sprite name is the Profile_FishIcon prefix followed by the fish type number
				// in two digits; type 3 appends 03.
				m_SizeRankingFishIcon[i].SetSprite(DefineTable.Instance.MenuParameter.Profile_FishIcon + ((int)GameManager.Instance.PlayerData.FishSizeRankingList[i].Fish).ToString("D2"));
			}else{
				m_SizeRankingFishParent[i].gameObject.SetActive(false);
				m_NoDatat[i].SetActive(true);
			}
		}

		m_MissionClearNum.text = GameManager.Instance.getMissionClearNum().ToString();
		m_MissionStarNum.text = GameManager.Instance.getSumStarNum().ToString();
		m_MissionClearNumTotal.text = 50.ToString();
		m_MissionStarNumTotal.text = Bass3Define.MISSION_STAR_NUM.ToString();

		m_VSClearNum.text = GameManager.Instance.getMissionClearNum_VS().ToString();
		m_VSStarNum.text = GameManager.Instance.getSumStarNum_VS().ToString();
		m_VSClearNumTotal.text = Bass3Define.TournamentClearNum.ToString();
		m_VSStarNumTotal.text = Bass3Define.TOUR_STAR_MAX.ToString();

		// The local profile can be renamed, so the edit button is shown and the text input's
		// update flag is set. Every ranking view turns both off.
		m_ButtonNameEdit.SetActive(true);
		m_TextInput.SetUpDateFlag(true);
	}

	void closeProfileGUI(){
		// The rectangle path runs only when no rectangle has been opened since this profile opened
		// and neither IsAdNoDisplay nor InterstitialSkip is set. Otherwise the profile closes at
		// once.
		if (!GameManager.Instance.OpenRectangleFlag && !GameManager.Instance.IsAdNoDisplay && !GameGUIManager.Instance.InterstitialSkip) {
			GameManager.Instance.OpenRectangleFlag = true;

			GameManager.Instance.OpenRectangle();

            if( !TormeToRectangle.Instance.IsDisplay ){
                mBackRectangle.gameObject.SetActive(true);
            }

            SoundManager.Instance.PlaySE("seCancel");

			// Registers this object to receive closeRectangle. The panel stays open until
			// TormeToRectangle sends that message, and the return to the origin screen happens
			// only then.
			TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeRectangle" );

			GameGUIManager.Instance.InterstitialCounter++;
		} else {
			gameObject.SetActive(false);
			CloseProfile();
			SoundManager.Instance.PlaySE("seCancel");
		}
	}

	/// <summary>
	/// Called by message from TormeToRectangle through SetSendObject. The method name must match
	/// the string passed there.
	/// </summary>
	void closeRectangle(){
		mBackRectangle.gameObject.SetActive(false);
		gameObject.SetActive(false);
		// Hides the backdrop and closes the rectangle, then runs the same return path as the
		// direct close.
		GameManager.Instance.CloseRectangle();
		CloseProfile();
		SoundManager.Instance.PlaySE("seCancel");
	}

	void CloseProfile(){
		// Profile reopens the main menu; every other value calls CloseProfile on the ranking
		// screen it names, and each of the thirteen values has a case.
		switch( m_OpenFromAnywhere ){
			case OpenProfileNum.Profile:
				m_MainMenuGUI.SetActive(true);
			break;
			case OpenProfileNum.MissionRanking:
				m_MissionRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.LMBMonsterRanking:
				m_LMBMonsterRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.SMBMonsterRanking:
				m_SMBMonsterRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.TrophyRanking:
				m_TrophyRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.WeeklyRanking:
				m_BigFishWeeklyRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.AllRanking:
				m_BigFishAllRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.TournamentRankingTotalWeight:
				m_TournamentRankingTotalWeightGUI.CloseProfile();
			break;
			case OpenProfileNum.TournamentRankingFishNum:
				m_TournamentRankingFishNumGUI.CloseProfile();
			break;
			case OpenProfileNum.TournamentRankingMaxLength:
				m_TournamentRankingMaxLengthGUI.CloseProfile();
			break;
			case OpenProfileNum.EventRanking:
				m_EventRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.AllExpRanking:
				m_AllExpRankingGUI.CloseProfile();
			break;
			case OpenProfileNum.ExpWeeklyRanking:
				m_WeeklyExpRankingGUI.CloseProfile();
			break;
		}

		// All three selection holders are reset through Initialize whichever one was read, so the
		// next opening does not reuse this selection.
		GameManager.Instance.WeeklySelectProfile.Initialize();
		GameManager.Instance.SelectProfile.Initialize();
		GameManager.Instance.SelectProfileWeekly.Initialize();
	}

	//ランキングプレイヤー情報表示
	public void openProfileGUI( int index , OpenProfileNum openProfileNum ){
		// Shows the ranking entry at SelectProfile[index]. An index equal to PlayerNum.Num shows
		// the local profile instead. In that case the origin is set after openProfileGUI(),
		// because that call resets it to Profile and would otherwise send the close back to the
		// main menu.
		gameObject.SetActive(true);
        mBackRectangle.gameObject.SetActive(false);
        GameManager.Instance.OpenRectangleFlag = false;
		if( index != (int)PlayerRankInfo.PlayerNum.Num ){
			m_OpenFromAnywhere = openProfileNum;

			m_RankingName = GameManager.Instance.SelectProfile[index].mName;
            m_RankLv.text = "Lv " + GameManager.Instance.SelectProfile[index].mLv;
            m_RankExpNum.text = GameManager.Instance.SelectProfile[index].mExp.ToString();
			m_RankText.setTextFileName( "common/player_rank_" + GameManager.Instance.SelectProfile[index].mRank.ToString("D2"),0 );

			for( int i = 0; i < m_SizeRankingFishParent.Length; i++ ){
				if( GameManager.Instance.SelectProfile[index].mSizeFishList[i].Fish != FishManager.FishType.Num ){
					m_NoDatat[i].SetActive(false);
					m_SizeRankingFishParent[i].gameObject.SetActive(true);
					m_SizeRankingFishName[i].LoadText((int)GameManager.Instance.SelectProfile[index].mSizeFishList[i].Fish);
					m_SizeRankingFishSize[i].text = GameManager.Instance.SelectProfile[index].mSizeFishList[i].USAFishLength.ToString("F2");
					m_SizeRankingFishWeight[i].text = GameManager.Instance.SelectProfile[index].mSizeFishList[i].USAFishWeight.ToString("F2");
					m_SizeRankingFishIcon[i].SetSprite(DefineTable.Instance.MenuParameter.Profile_FishIcon + ((int)GameManager.Instance.SelectProfile[index].mSizeFishList[i].Fish).ToString("D2"));
					m_NoDatat[i].SetActive(false);
				}else{
					m_SizeRankingFishParent[i].gameObject.SetActive(false);
					m_NoDatat[i].SetActive(true);
				}
			}

            m_MissionClearNum.text = GameManager.Instance.SelectProfile[index].mMissionClearNum.ToString();
            m_MissionStarNum.text = GameManager.Instance.SelectProfile[index].mMissionStarNum.ToString();
			m_MissionClearNumTotal.text = 100.ToString();
			m_MissionStarNumTotal.text = Bass3Define.MISSION_STAR_NUM.ToString();

            m_VSClearNum.text = GameManager.Instance.SelectProfile[index].mVSClearNum.ToString();
            m_VSStarNum.text = GameManager.Instance.SelectProfile[index].mVSStarNum.ToString();
			m_VSClearNumTotal.text = Bass3Define.TournamentClearNum.ToString();
			m_VSStarNumTotal.text = Bass3Define.TOUR_STAR_MAX.ToString();

            m_PlayerName.text = m_RankingName;

			// Another player's profile is read-only, so the name edit button is hidden and the
			// text input's update flag is cleared.
			m_ButtonNameEdit.SetActive(false);
			m_TextInput.SetUpDateFlag(false);
		}else{
			openProfileGUI();
			m_OpenFromAnywhere = openProfileNum;
		}
	}

	/// <summary>
	/// Follows the same flow as the overload above, reading SelectProfileWeekly[index] instead of
	/// SelectProfile.
	/// </summary>
	public void openProfileExpWeeklyGUI(int index, OpenProfileNum openProfileNum) {
		gameObject.SetActive(true);
        mBackRectangle.gameObject.SetActive(false);
        GameManager.Instance.OpenRectangleFlag = false;
		if (index != (int)PlayerRankInfo.PlayerNum.Num) {
			m_OpenFromAnywhere = openProfileNum;

			m_RankingName = GameManager.Instance.SelectProfileWeekly[index].mName;
			m_RankLv.text = "Lv " + GameManager.Instance.SelectProfileWeekly[index].mLv;
			m_RankExpNum.text = GameManager.Instance.SelectProfileWeekly[index].mExp.ToString();
			m_RankText.setTextFileName("common/player_rank_" + GameManager.Instance.SelectProfileWeekly[index].mRank.ToString("D2"), 0);

			for (int i = 0; i < m_SizeRankingFishParent.Length; i++) {
				if (GameManager.Instance.SelectProfileWeekly[index].mSizeFishList[i].Fish != FishManager.FishType.Num) {
					m_NoDatat[i].SetActive(false);
					m_SizeRankingFishParent[i].gameObject.SetActive(true);
					m_SizeRankingFishName[i].LoadText((int)GameManager.Instance.SelectProfileWeekly[index].mSizeFishList[i].Fish);
					m_SizeRankingFishSize[i].text = GameManager.Instance.SelectProfileWeekly[index].mSizeFishList[i].USAFishLength.ToString("F2");
					m_SizeRankingFishWeight[i].text = GameManager.Instance.SelectProfileWeekly[index].mSizeFishList[i].USAFishWeight.ToString("F2");
					m_SizeRankingFishIcon[i].SetSprite(DefineTable.Instance.MenuParameter.Profile_FishIcon + ((int)GameManager.Instance.SelectProfileWeekly[index].mSizeFishList[i].Fish).ToString("D2"));
				} else {
					m_SizeRankingFishParent[i].gameObject.SetActive(false);
					m_NoDatat[i].SetActive(true);
				}
			}

			m_MissionClearNum.text = GameManager.Instance.SelectProfileWeekly[index].mMissionClearNum.ToString();
			m_MissionStarNum.text = GameManager.Instance.SelectProfileWeekly[index].mMissionStarNum.ToString();
			m_MissionClearNumTotal.text = 100.ToString();
			m_MissionStarNumTotal.text = Bass3Define.MISSION_STAR_NUM.ToString();

			m_VSClearNum.text = GameManager.Instance.SelectProfileWeekly[index].mVSClearNum.ToString();
			m_VSStarNum.text = GameManager.Instance.SelectProfileWeekly[index].mVSStarNum.ToString();
			m_VSClearNumTotal.text = Bass3Define.TournamentClearNum.ToString();
			m_VSStarNumTotal.text = Bass3Define.TOUR_STAR_MAX.ToString();

			m_PlayerName.text = m_RankingName;

			m_ButtonNameEdit.SetActive(false);
			m_TextInput.SetUpDateFlag(false);
		} else {
			openProfileGUI();
			m_OpenFromAnywhere = openProfileNum;
		}
	}

    //ソロランキング上のプロファイル
    public void openOwnProfileGUI(int index, OpenProfileNum openProfileNum)
    {
		// Reads the single WeeklySelectProfile rather than an indexed list. Here index only
		// decides between that entry and the local profile, which is shown when index equals
		// PlayerNum.Num.
		gameObject.SetActive(true);
        mBackRectangle.gameObject.SetActive(false);
        GameManager.Instance.OpenRectangleFlag = false;
		if (index != (int)PlayerRankInfo.PlayerNum.Num) {
			m_OpenFromAnywhere = openProfileNum;

			m_RankingName = GameManager.Instance.WeeklySelectProfile.mName;
			m_RankLv.text = "Lv " + GameManager.Instance.WeeklySelectProfile.mLv;
			m_RankExpNum.text = GameManager.Instance.WeeklySelectProfile.mExp.ToString();
			m_RankText.setTextFileName("common/player_rank_" + GameManager.Instance.WeeklySelectProfile.mRank.ToString("D2"), 0);

			for (int i = 0; i < m_SizeRankingFishParent.Length; i++) {
				if (GameManager.Instance.WeeklySelectProfile.mSizeFishList[i].Fish != FishManager.FishType.Num) {
					m_NoDatat[i].SetActive(false);
					m_SizeRankingFishParent[i].gameObject.SetActive(true);
					m_SizeRankingFishName[i].LoadText((int)GameManager.Instance.WeeklySelectProfile.mSizeFishList[i].Fish);
					m_SizeRankingFishSize[i].text = GameManager.Instance.WeeklySelectProfile.mSizeFishList[i].USAFishLength.ToString("F2");
					m_SizeRankingFishWeight[i].text = GameManager.Instance.WeeklySelectProfile.mSizeFishList[i].USAFishWeight.ToString("F2");
					m_SizeRankingFishIcon[i].SetSprite(DefineTable.Instance.MenuParameter.Profile_FishIcon + ((int)GameManager.Instance.WeeklySelectProfile.mSizeFishList[i].Fish).ToString("D2"));
				} else {
					m_SizeRankingFishParent[i].gameObject.SetActive(false);
					m_NoDatat[i].SetActive(true);
				}
			}

			m_MissionClearNum.text = GameManager.Instance.WeeklySelectProfile.mMissionClearNum.ToString();
			m_MissionStarNum.text = GameManager.Instance.WeeklySelectProfile.mMissionStarNum.ToString();
			m_MissionClearNumTotal.text = 100.ToString();
			m_MissionStarNumTotal.text = Bass3Define.MISSION_STAR_NUM.ToString();

			m_VSClearNum.text = GameManager.Instance.WeeklySelectProfile.mVSClearNum.ToString();
			m_VSStarNum.text = GameManager.Instance.WeeklySelectProfile.mVSStarNum.ToString();
			m_VSClearNumTotal.text = Bass3Define.TournamentClearNum.ToString();
			m_VSStarNumTotal.text = Bass3Define.TOUR_STAR_MAX.ToString();

            m_PlayerName.text = m_RankingName;

			m_ButtonNameEdit.SetActive(false);
			m_TextInput.SetUpDateFlag(false);
		} else {
			openProfileGUI();
			m_OpenFromAnywhere = openProfileNum;
		}
	}

    /// <summary>
    /// Each frame the local name is copied again while the origin is Profile, so changes to
    /// PlayerData.Name appear on screen. While IsOpenBackKeyWindowFlag is set, mContent's Y is held
    /// at mSaveContentPosY.
    /// </summary>
    void Update(){
        if( m_OpenFromAnywhere == OpenProfileNum.Profile ){
            m_PlayerName.text = GameManager.Instance.PlayerData.Name;
        }

        if( GameManager.Instance.IsOpenBackKeyWindowFlag ){
            mContent.transform.SetPositionY(mSaveContentPosY);
        }
    }
}
