/*
 * Displays the SMB monster leaderboard and the player's own rank. OpenSMBMonsterRanking requests
 * the data and sets a loading flag, and Update waits until NCMBEventManager has no sync
 * connections open before building the list. The build filters GameManager.SelectProfile,
 * instantiates one row prefab per valid entry and records which row each profile went to in
 * m_CountNum. Each row button sends a TouchRankerN message that opens ProfileGUI, and CloseProfile
 * restores the list. Disabling the object destroys the rows, so every opening rebuilds them.
 */
using UnityEngine;

public class SMBMonsterRankingGUI : MonoBehaviour
{
	public enum OpenType
	{
		PauseState,
		LandingState,
	}
	
	[SerializeField]
	private GameObject m_LeaderBoardIndexGUI;
	
	[SerializeField]
	private ProfileGUI m_ProfileGUI;
	
	[SerializeField]
	private GameObject m_ScrollViewContent;
	
	[SerializeField]
	private RectTransform m_ContentRectTrans;
	
	[SerializeField]
	private Texture[] m_PlayerFaceImage;	// プレイヤー画像
	
	[SerializeField]
	private Texture[] m_RankNumImage;	// ランクの画像
	
	// 戻るボタン
	[SerializeField]
	private GameObject m_BackButton;
	
	[SerializeField]
	private GameObject[] m_PlayerRankNum;	// プレイヤーランク
	
	[SerializeField]
	private UnityEngine.UI.Text m_PlayerName;	// プレイヤー名
	
	[SerializeField]
	private UnityEngine.UI.Text m_PlayerSMBNum;	// プレイヤーの SMB
	
	[SerializeField]
	private UnityEngine.UI.Text m_PlayerSMBWeight;		// プレイヤーの最大重量
	
	/// <summary>
	/// Maps a SelectProfile index to the display index in its row's name, "SMBMonsterRankingLog" +
	/// i. Entries that were skipped keep -1.
	/// </summary>
	private int[] m_CountNum;
	
	[SerializeField]
	private GameObject mParent;
	
	[SerializeField]
	private GameObject mSMBMonsterRanking;
	
	[SerializeField]
	private GameObject mContent;					// コンテンツ
	
	[SerializeField]
	private Texture[] m_Line;						// ラインの画像
	
	[SerializeField]
	private tk2dSprite mBackRectangle;
	
	/// <summary>
	/// SelectProfile index of the profile opened last, read by CloseProfile. The value
	/// Bass3Define.MaxRankingNum stands for the player's own profile.
	/// </summary>
	private int m_IndexNum;
	
	private bool mIsActiveBoatMoveGUI;
	
	private OpenType mOpenType;
	
	/// <summary>
	/// Mouse position at the last button-down. OpenProfile compares the release position with it,
	/// so a drag to scroll does not open a profile.
	/// </summary>
	private Vector3 pushPos;
	
	/// <summary>
	/// Content Y position saved each frame while no back-key window is open. While one is open,
	/// this value is written back so the list stays still behind it.
	/// </summary>
	private float mSaveContentPosY;
	
	[SerializeField]
	private Texture[] m_PlayerClothesImage;
	
	[SerializeField]
	private tk2dSprite mPlayerFace;
	
	[SerializeField]
	private tk2dSprite mPlayerClothes;
	
	[SerializeField]
	private UnityEngine.UI.Text mWeightUnit;
	
	/// <summary>
	/// Up to five rows fit the fixed height. Each row beyond five adds 60 units, and the count is
	/// capped at 20. Example at scale 1 with 8 valid rows: 300 + 3 * 60 = 480.
	/// </summary>
	private const int ViewMax = 5;
	private const int ViewScrollMax = 20;
	private const float AddHeightValue = 60.0f;
	
	/// <summary>
	/// Row i sits at x 480 and y -30 - 60 * i, each scaled by the resolution scale. Row 2 at scale
	/// 1 is at (480, -150).
	/// </summary>
	private const float ReferenceWidth = 480.0f;
	private const float ReferenceHeight = -30.0f;
	
	private const float FixHeight = 300.0f;
	
	private readonly Color BlueColor = new Color(145.0f / 255.0f, 158.0f / 255.0f, 195.0f / 255.0f);
	
	/// <summary>
	/// Entries above 9999 monsters or 99999.99 weight are skipped because they do not fit the
	/// display.
	/// </summary>
	private const int SMBNunMax = 9999;
	private const float SMBWeightMax = 99999.99f;
	
	private const int RankMax = 9999;
	
	/// <summary>
	/// Set by OpenSMBMonsterRanking and cleared in Update once the list is built, so the list is
	/// built only once per opening.
	/// </summary>
	private bool mLoading;
	
	void Start()
	{
		// 配列の初期化
		m_CountNum = new int[Bass3Define.MaxRankingNum];
		for(int i = 0; i < Bass3Define.MaxRankingNum; i++)
		{
			m_CountNum[i] = -1;
		}
	}

	void Update()
	{
		// The list is built only after every pending sync request has finished, which means
		// SelectProfile and RankingCount are filled.
		if(mLoading && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			mLoading = false;
			mParent.SetActive(true);
			SMBMonsterRankingInstantiate();
			m_LeaderBoardIndexGUI.SetActive(false);
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			pushPos = Input.mousePosition;
		}
		
		// IsOpenBackKeyWindowFlag decides whether the content Y is saved or restored this frame.
		if(!Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag)
		{
			mSaveContentPosY = mContent.transform.position.y;
		}
		else
		{
			if(mParent.activeSelf)
			{
				mContent.transform.SetPositionY(mSaveContentPosY);
			}
		}
	}
	
	// 表示させる処理をまとめている
	public void OpenSMBMonsterRanking(OpenType openType)
	{
		mOpenType = openType;
		mLoading = true;
		
		Singleton<NCMBEventManager>.Instance.GetSMBMonsterData();			// 1週間以内のSMBデータを取得する
		Singleton<NCMBEventManager>.Instance.GetSMBMonsterOwnRank();		// 1週間以内の自分のスコアデータを取得する
		
		// Activating the object lets Update run and poll for the data.
		gameObject.SetActive(true);
	}
	
	void OnEnable()
	{		
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so reopening builds a fresh set of rows.
	/// </summary>
	void OnDisable()
	{
		foreach(Transform child in m_ScrollViewContent.transform)
		{
			Destroy(child.gameObject);
		}
	}
	
	
	/*
	 * ミニネームプレートの処理をまとめている関数
	 */
	private void SMBMonsterRankingInstantiate()
	{
		mBackRectangle.gameObject.SetActive(false);
		if(mParent.activeSelf)
		{
			// Scrolls back to the top before the rows are rebuilt.
			mContent.transform.SetLocalPositionY(0f);
		}
		
		int rankValue = Singleton<GameManager>.Instance.RankingCount;
		
		// With five or fewer entries, the raw count is used and the height is left unscaled. With
		// more, only the entries that pass the row loop's filters are counted.
		if(rankValue <= ViewMax)
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0f, FixHeight);
	    }			
	    else
	    {
			int indexNum = 0;
			for(int i = 0; i < rankValue; i++)
			{
				int smbNum = Singleton<GameManager>.Instance.SelectProfile[i].mSMBmonsterNum;
				float profileMaxWeight = Singleton<GameManager>.Instance.SelectProfile[i].mSMBmaxWeight;
				
				if(smbNum > SMBNunMax || profileMaxWeight > SMBWeightMax)
				{
					continue;
				}
				
				if(smbNum == 0)
				{
					continue;
				}
				
				if((int)profileMaxWeight == 0)
				{
					continue;
				}
				
				indexNum++;
			}
			rankValue = indexNum;
			
			if(rankValue >= ViewScrollMax)
				rankValue = ViewScrollMax;

			m_ContentRectTrans.sizeDelta =  new Vector2(0f, FixHeight * Utility.GetResolutionScale().y + (rankValue - ViewMax) * (AddHeightValue * Utility.GetResolutionScale().y));
		}
		
		// ネームプレートの生成
		int tmpSMBNum = -1;
		float tmpSMBWeight = -1.0f;
		int tmpNum = -1;
		int numCount = 0;
		Vector2 nativeResolution = Singleton<AppInfo>.Instance.NativeResolution;
		
		// プレイヤーのデータがランキング入りしているかどうか
		int ownerNum = -1;
		
		// i counts displayed rows and advances only when a row is created. numCount walks through
		// SelectProfile and advances on every pass.
		for(int i = 0; i < rankValue;)
		{
			// 最大数か取得した件数までで終了
			if(numCount >= Bass3Define.MaxRankingNum || numCount >= Singleton<GameManager>.Instance.RankingCount)
				break;
			
			int SMBNum = Singleton<GameManager>.Instance.SelectProfile[numCount].mSMBmonsterNum;
			float SMBWeight = Singleton<GameManager>.Instance.SelectProfile[numCount].mSMBmaxWeight;
			
			if(SMBNum > SMBNunMax || SMBWeight > SMBWeightMax)
			{
				numCount++;
				continue;
			}
			
			if(SMBNum == 0)
			{
				numCount++;
				continue;
			}
			
			if((int)SMBWeight == 0)
			{
				numCount++;
				continue;
			}
			
			// Rows with the same count and weight as the previous row share its rank, and the next
			// different row takes i + 1. Weights 10, 10, 8 give ranks 1, 1, 3.
			int rankNum = i + 1;
			// 前回と同じ SMBWeight の場合
			if(tmpSMBNum == SMBNum && tmpSMBWeight == SMBWeight)
			{
				rankNum = tmpNum;
			}
			
			GameObject objClone = (GameObject)Instantiate(Resources.Load("GUI/SMBMonsterRankingLog"), Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
			objClone.name = "SMBMonsterRankingLog" + i.ToString();
			objClone.transform.parent = m_ScrollViewContent.transform;
			
			Vector2 scaleRate = Utility.GetResolutionScale();
		        
			Vector3 localPos = new Vector3(ReferenceWidth, ReferenceHeight + -AddHeightValue * i, 0.0f);
			localPos.x *= scaleRate.x;
			localPos.y *= scaleRate.y;
			
			objClone.transform.localPosition = localPos;
			objClone.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

			// The rank is split into tens and units, so 12 becomes 1 and 2. Ranks stay at or below
			// 20 because the row count is capped.
			int rank = 10;
			int rank2 = rankNum / rank;
			int rank3 = rankNum % rank;
			if (rank2 != 0)
			{
				objClone.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				objClone.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[rank2];
			}
			else
			{
				objClone.transform.Find("Rank0").GetComponent<UnityEngine.UI.RawImage>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			}
			
			// For a one-digit rank, the tens image is made transparent and the units digit is
			// moved 30% of the gap toward the tens slot.
			if (rank2 == 0)
			{
				float nextX	= objClone.transform.Find("Rank0").transform.localPosition.x;
				float nextX2	= objClone.transform.Find("Rank1").transform.localPosition.x;
				float value = nextX - nextX2;
				objClone.transform.Find("Rank1").transform.SetLocalPositionX(nextX2 + (value * 0.30f));
			}
			

			objClone.transform.Find("Rank1").GetComponent<UnityEngine.UI.RawImage>().texture = m_RankNumImage[rank3];
			
			UnityEngine.UI.Text rankNumText				= objClone.transform.Find("Num")			.GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Text rankMaxWeightText		= objClone.transform.Find("MaxWeight")		.GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Text rankNameText			= objClone.transform.Find("Name")			.GetComponent<UnityEngine.UI.Text>();
			
			rankNumText.text = SMBNum.ToString();
			
			float rankFishSizeValue = SMBWeight;
			
			// The weight is converted to pounds only for US English. The unit label set further
			// down follows the same language check.
			if(LanguageManager.Instance.CheckUSAEnglish())
			{
				rankFishSizeValue = rankFishSizeValue * Bass3Define.OneLbs;
			}
			
			rankMaxWeightText.text = rankFishSizeValue.ToString("f2");
			rankNameText.text = Singleton<GameManager>.Instance.SelectProfile[numCount].mName;
			
			int avatarID = Singleton<GameManager>.Instance.SelectProfile[numCount].mAvatarID;
			// An avatar ID below zero or above FaceTypeNum falls back to image 0. The clothes
			// check below works the same way.
			if(avatarID < 0 || avatarID > Bass3Define.FaceTypeNum)
			{
				objClone.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[0];
			}
			else
			{
				objClone.transform.Find("Image").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerFaceImage[avatarID];
			}
			
			int itemId = Singleton<GameManager>.Instance.SelectProfile[numCount].mAvatarClothes;
			if(itemId < 0 || itemId > Bass3Define.ClothesTypeNum)
			{
				objClone.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[0];
			}
			else
			{
				objClone.transform.Find("ImageClothes").GetComponent<UnityEngine.UI.RawImage>().texture = m_PlayerClothesImage[itemId];
			}

			// ランキング情報の中に自分のデータがあるかどうか
			if(Singleton<GameManager>.Instance.SelectProfile[numCount].mProfileId != null && Singleton<GameManager>.Instance.SelectProfile[numCount].mProfileId != string.Empty
				&& Singleton<GameManager>.Instance.SelectProfile[numCount].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
			{
				ownerNum = rankNum;
			}
			
			if(LanguageManager.Instance.CheckUSAEnglish())
			{
				objClone.transform.Find("MaxWeightUnit").GetComponent<UnityEngine.UI.Text>().text = Bass3Define.WeightUnit_en;;
			}
			else
			{
				objClone.transform.Find("MaxWeightUnit").GetComponent<UnityEngine.UI.Text>().text = Bass3Define.WeightUnit_jp;;
			}
			
			//線の画像
			objClone.transform.Find("Frame").gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[0];
            
            // Both buttons send "TouchRanker" followed by the SelectProfile index, not the display
            // index. The handler therefore gets the profile index directly.
            objClone.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().targetObject = mSMBMonsterRanking;
			objClone.transform.Find("Frame").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + numCount.ToString();
			
			objClone.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().targetObject = mSMBMonsterRanking;
			objClone.transform.Find("ProfileButton").gameObject.GetComponent<tk2dButton>().messageName = "TouchRanker" + numCount.ToString();
			
			tmpSMBNum = SMBNum;
			tmpSMBWeight = SMBWeight;
			tmpNum = rankNum;
			// Records which row name belongs to this profile so that OpenProfile and CloseProfile
			// can find the row.
			m_CountNum[numCount] = i;
			
			// 表示用カウントを加算
			i++;
			
			// カウントを加算
			numCount++;
		}
		// The player's own SMB count and maximum weight are read with the same argument, 6.
		int FishSizeName = Singleton<GameManager>.Instance.monsterSizeFishing(6);
		float maxWeight = Singleton<GameManager>.Instance.getMaxWeight(6);
		int SMBrankNum = -1;
		// EventPlayerRank is used only when the player has both a count and a weight. A rank found
		// in the list takes priority over it.
		if(FishSizeName != 0 && maxWeight != 0f)
		{
			SMBrankNum = Singleton<GameManager>.Instance.EventPlayerRank;
		}
		
		if(ownerNum != -1)
		{
			SMBrankNum = ownerNum;
		}
		
		// Holds the unclamped rank, so a rank above 9999 can still be detected after the clamp.
		int temp = SMBrankNum;
		
		if(SMBrankNum >= RankMax)
		{
			SMBrankNum = RankMax;
		}
		
        // Each pass takes one digit, with check going 1000, 100, 10, 1. Zeros are hidden until the
        // first nonzero digit, and the last digit is always shown. Example: 123 hides digit 0 and
        // shows 1, 2, 3.
        int num = SMBrankNum;
        int check = 1000;
        int count = 0;
        bool pointFlag = false;
		// Ratio of the device width to the original width, used to scale digit positions.
		float hitRate = nativeResolution.x / Bass3Define.OriginalWidth;
        if(num > 0 && temp <= 9999)
        {
            for (int keta = 0; keta < 4; keta++)
            {
                // Ranks of 100 and above use digits scaled to 0.8, placed from RankingNumPosX.
                if (SMBrankNum >= 100)
                {
                   Vector3 localNumScale = new Vector3(0.80f, 0.80f, 0.80f);
                   m_PlayerRankNum[keta].transform.SetLocalScaleX(localNumScale.x);
		           m_PlayerRankNum[keta].transform.SetLocalScaleY(localNumScale.y);
		           m_PlayerRankNum[keta].transform.SetLocalPositionX(Bass3Define.RankingNumPosX[keta] * hitRate);
                }
                
                count = num / check;
                num = num % check;
                check = (int)(check * 0.1f);
                
                if(keta == 3 && !pointFlag)
                {
                    pointFlag = true;
                }
                if(count != 0 || pointFlag)
                {
                    pointFlag = true;
                    m_PlayerRankNum[keta].SetActive(true);
                    m_PlayerRankNum[keta].GetComponent<tk2dSprite>().SetSprite("num_b_" + count.ToString());
                }
                else
                {
                    m_PlayerRankNum[keta].SetActive(false);
                }
            }
        }
        else
        {
            for (int keta = 0; keta < 4; keta++)
            {
                m_PlayerRankNum[keta].SetActive(false);
            }
        }
		
		// With no SMB count, the weight is zeroed so it shows as a dash.
		if(FishSizeName == 0)
		{
			maxWeight = 0.0f;
		}
		//表示用の位置設定（仮）
		if(SMBrankNum < 100)
		{
		   Vector3 localNumScale = new Vector3(1.0f, 1.0f, 1.0f);
		   m_PlayerRankNum[2].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[0] * hitRate);
		   m_PlayerRankNum[2].transform.SetLocalScaleX(localNumScale.x);
		   m_PlayerRankNum[2].transform.SetLocalScaleY(localNumScale.y);
		   
		   m_PlayerRankNum[3].transform.SetLocalPositionX(Bass3Define.TopRankingNumPosX[1] * hitRate);
		   m_PlayerRankNum[3].transform.SetLocalScaleX(localNumScale.x);
		   m_PlayerRankNum[3].transform.SetLocalScaleY(localNumScale.y);
		   
		   if(SMBrankNum < 10)
		   {
			   float nextX	= m_PlayerRankNum[2].transform.position.x;
			   float nextX2	= m_PlayerRankNum[3].transform.position.x;
			   float value = nextX - nextX2;
			   hitRate = nativeResolution.x / Bass3Define.OriginalWidth;
			   m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * hitRate);
		   }
		   
		   if(FishSizeName == 0)
		   {
		       for (int keta = 0; keta < 4; keta++)
            	{
                	m_PlayerRankNum[keta].SetActive(false);
            	}
			   m_PlayerRankNum[3].SetActive(true);
			   float nextX	= m_PlayerRankNum[2].transform.position.x;
			   float nextX2	= m_PlayerRankNum[3].transform.position.x;
			   float value = nextX - nextX2;
			   hitRate = nativeResolution.x / Bass3Define.OriginalWidth;
			   m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * hitRate);
		       m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
		       m_PlayerRankNum[3].transform.SetLocalScaleX(localNumScale.x);
		       m_PlayerRankNum[3].transform.SetLocalScaleY(localNumScale.y);
		   }
		}
		//表示用の位置設定（仮）
		if(temp > 9999)
		{
		   Vector3 localNumScale = new Vector3(1.0f, 1.0f, 1.0f);
           for (int keta = 0; keta < 4; keta++)
           {
               m_PlayerRankNum[keta].SetActive(false);
           }
		   m_PlayerRankNum[3].SetActive(true);
		   float nextX	= m_PlayerRankNum[2].transform.position.x;
		   float nextX2	= m_PlayerRankNum[3].transform.position.x;
		   float value = nextX - nextX2;
		   hitRate = nativeResolution.x / Bass3Define.OriginalWidth;
		   m_PlayerRankNum[3].transform.SetLocalPositionX(-352f * hitRate);
		   m_PlayerRankNum[3].GetComponent<tk2dSprite>().SetSprite("num_b_minus");
	       m_PlayerRankNum[3].transform.SetLocalScaleX(localNumScale.x);
	       m_PlayerRankNum[3].transform.SetLocalScaleY(localNumScale.y);
		}
		
		// ネームプレート情報
		m_PlayerName.text = Singleton<GameManager>.Instance.PlayerName;		// プレイヤー名
		
		if(FishSizeName == 0)
		{
			m_PlayerSMBNum.text = "  -  ";
		}
		else
		{
			m_PlayerSMBNum.text = FishSizeName.ToString();						// プレイヤーの SMB
		}
		float fishSizeValue = maxWeight;
		if(LanguageManager.Instance.CheckUSAEnglish())
		{
			fishSizeValue = fishSizeValue * Bass3Define.OneLbs;
		}
		
		// プレイヤーの SMB Weight
		if(fishSizeValue == 0.0f)
		{
			m_PlayerSMBWeight.text = "  -  ";
		}
		else
		{
			m_PlayerSMBWeight.text = fishSizeValue.ToString("f2");					// 最大の重さ
		}
		
		// The IDs are zero-padded to three digits, so face 7 gives "icon_character007".
		mPlayerFace.SetSprite("icon_character" + Singleton<GameManager>.Instance.PlayerData.getEquipFace().ToString("D3"));

		mPlayerClothes.SetSprite("icon_character_body" + Singleton<GameManager>.Instance.PlayerData.getEquipClothes().ToString("D3"));
		
		if(LanguageManager.Instance.CheckUSAEnglish())
		{
			mWeightUnit.text = Bass3Define.WeightUnit_en;
		}
		else
		{
			mWeightUnit.text = Bass3Define.WeightUnit_jp;
		}
	}
	
	/// <summary>
	/// Message targets for the row buttons. N is the SelectProfile index, and indexes 0 through 25
	/// are handled.
	/// </summary>
	public void TouchRanker0()
	{
		OpenProfile(0);
	}
	
	public void TouchRanker1()
	{
		OpenProfile(1);
	}
	
	public void TouchRanker2()
	{
		OpenProfile(2);
	}
	
	public void TouchRanker3()
	{
		OpenProfile(3);
	}
	
	public void TouchRanker4()
	{
		OpenProfile(4);
	}
	
	public void TouchRanker5()
	{
		OpenProfile(5);
	}
	
	public void TouchRanker6()
	{
		OpenProfile(6);
	}
	
	public void TouchRanker7()
	{
		OpenProfile(7);
	}
	
	public void TouchRanker8()
	{
		OpenProfile(8);
	}
	
	public void TouchRanker9()
	{
		OpenProfile(9);
	}
	
	public void TouchRanker10()
	{
		OpenProfile(10);
	}
	
	public void TouchRanker11()
	{
		OpenProfile(11);
	}
	
	public void TouchRanker12()
	{
		OpenProfile(12);
	}
	
	public void TouchRanker13()
	{
		OpenProfile(13);
	}
	
	public void TouchRanker14()
	{
		OpenProfile(14);
	}
	
	public void TouchRanker15()
	{
		OpenProfile(15);
	}
	
	public void TouchRanker16()
	{
		OpenProfile(16);
	}
	
	public void TouchRanker17()
	{
		OpenProfile(17);
	}
	
	public void TouchRanker18()
	{
		OpenProfile(18);
	}
	
	public void TouchRanker19()
	{
		OpenProfile(19);
	}
	
	public void TouchRanker20()
	{
		OpenProfile(20);
	}
	
	public void TouchRanker21()
	{
		OpenProfile(21);
	}
	
	public void TouchRanker22()
	{
		OpenProfile(22);
	}
	
	public void TouchRanker23()
	{
		OpenProfile(23);
	}
	
	public void TouchRanker24()
	{
		OpenProfile(24);
	}
	
	public void TouchRanker25()
	{
		OpenProfile(25);
	}
	
	// プロフィールを開く
	public void OpenProfile(int index)
	{
		float moveValue = Mathf.Abs(Input.mousePosition.y - this.pushPos.y);
		
		if(moveValue >= 5f)
		{
			return;
		}
		
		if(index != Bass3Define.MaxRankingNum)
		{
			if(!Singleton<GameManager>.Instance.SelectProfile[index].mProfileId.Equals(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId))
			{
				m_IndexNum = index;
				GameObject pushObject = mContent.transform.Find("SMBMonsterRankingLog" + m_CountNum[index].ToString()).gameObject;
				pushObject.transform.Find("Frame").transform.gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[1];
				mParent.SetActive(false);
				m_ProfileGUI.openProfileGUI(index, ProfileGUI.OpenProfileNum.SMBMonsterRanking);
			}
			else
			{
				m_IndexNum = index;
				mParent.SetActive(false);
				m_ProfileGUI.openProfileGUI(Bass3Define.MaxRankingNum, ProfileGUI.OpenProfileNum.SMBMonsterRanking);
			}
		}
		else
		{
			m_IndexNum = index;
			mParent.SetActive(false);
			m_ProfileGUI.openProfileGUI(Bass3Define.MaxRankingNum, ProfileGUI.OpenProfileNum.SMBMonsterRanking);
		}
		
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
	
	/// <summary>
	/// Shows the list again and resets the row's frame to m_Line[0]. The row is found through
	/// m_CountNum, the same way OpenProfile found it.
	/// </summary>
	public void CloseProfile()
	{
		mParent.SetActive(true);
		
		if(m_IndexNum != Bass3Define.MaxRankingNum)
		{
			GameObject pushObject = mContent.transform.Find("SMBMonsterRankingLog" + m_CountNum[m_IndexNum].ToString()).gameObject;
			pushObject.transform.Find("Frame").transform.gameObject.GetComponent<UnityEngine.UI.RawImage>().texture = m_Line[0];
		}
	}
	
	/*
	 * 戻る
	 */
	private void CloseSMBMoncterRanking()
	{
		if(!Singleton<GameManager>.Instance.OpenRectangleFlag)
		{
			if(!Singleton<GameManager>.Instance.IsAdNoDisplay)
			{
				if(!Singleton<GameGUIManager>.Instance.InterstitialSkip)
				{
			        Singleton<GameManager>.Instance.OpenRectangleFlag = true;
					Singleton<GameManager>.Instance.OpenRectangle();
					if(!TormeToRectangle.Instance.IsDisplay)
					{
						mBackRectangle.gameObject.SetActive(true);
					}

					mParent.SetActive(false);
					Singleton<SoundManager>.Instance.PlaySE("seCancel");
					TormeToRectangle.Instance.SetSendObject(gameObject, "closeRectangle");
				    Singleton<GameGUIManager>.Instance.InterstitialCounter++;
				}
				else
				{
					mParent.SetActive(false);
					closeRectangle();
				}
			}
			else
			{
				mParent.SetActive(false);
				closeRectangle();
			}
		}
		else
		{
			mParent.SetActive(false);
			closeRectangle();
		}
	}
	
	/// <summary>
	/// Deactivating this object runs OnDisable, which destroys the rows. The leaderboard index is
	/// then shown again.
	/// </summary>
	private void closeRectangle()
	{
		mBackRectangle.gameObject.SetActive(false);
		Singleton<GameManager>.Instance.CloseRectangle();
		this.gameObject.SetActive(false);
		m_LeaderBoardIndexGUI.SetActive(true);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
	}
	
	private void LoadMainMenu()
	{
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
}
