/*
 * Shows one mission slot on a selection screen: a lock, a new or cleared state icon, stars, a
 * level sprite, goal icons for the mission's condition and the first-clear coin count. In course
 * mode it shows a course image and, while the course is locked, its release level. Every value
 * comes from the GameManager singleton and is looked up by m_MissionIndex, using its Mission or VS
 * getters depending on GameStatus. OnEnable picks CourseSetting, MissionSetting or
 * MissionIconSetting from the two inspector flags, and ChangeMission lets outside code set the
 * index and redraw. MissionSetting hides every goal icon, turns on only the ones the condition
 * uses, writes the coin text and then calls MissionIconSetting. Outside course mode, Update
 * redraws the stars and the first-clear icon every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoSetting : MonoBehaviour
{
	//状態画像
	[SerializeField, Header("状態アイコン")]			
	private tk2dSprite m_StateIcon;		

	//回数の上限に達した場合のアイコン
	[SerializeField,Header("ロック画像")]					
	private tk2dSprite m_LockIcon;

	//星の項目
	[SerializeField,Header("星アイコン画像")]				
	private tk2dSprite[] m_StarIcon;	   

	//レベル項目
	[SerializeField, Header("レベルアイコン画像")]			
	private tk2dSprite m_LevelIcon;

	//初クリアの報酬の項目
	[SerializeField,Header ("最初のクリア時の報酬アイコン")]		
	private GameObject m_FirstClearIcon;	  

	//初クリア報酬のコインの数
	[SerializeField, Header("最初のクリア時の報酬テキスト")]			
	private UnityEngine.UI.Text m_FirstClearCoinText;

	//テーマの種類ごとの画像
	[SerializeField, Header("テーマの種類ごとの画像")]			
	private MissionTheme[] m_MissionTheme;
  
	//その他のテーマの種類毎の画像
	[SerializeField, Header("その他のテーマの種類毎の画像")]	 
	private MissionTheme[] m_OtherMissionTheme;

	//「and」「or」の文字列
	private readonly string[] AndOr = new string[] {"and","or"};
  
	//サイズの文字列
	private readonly string[] SizeString = new string[] { "monster", "big", "middle", "small" };

	//コースの種類ごとの画像
	[SerializeField,Header ("コースだった場合")]				
	private MissionTheme[] m_CourseTheme;

	//コース用の鍵
	[SerializeField,Header("ロック画像(コース用)")] 		    
	private GameObject m_LockIcon_Course;

	//コース用:回数上限に達した場合、Lvをこのテキストに格納
	[SerializeField, Header("ロックLvテキスト")]				
	private UnityEngine.UI.Text m_LockTextIcon;

	//時間アイコン
	[SerializeField, Header("時間アイコン画像")]				
	private tk2dSprite m_TimeIcon;

	//ミッション番号
	[SerializeField, Header("ミッション番号")]					
	private int m_MissionIndex;

	//テスト用:マネージャーのデータでセット
	[SerializeField, Header("テストモード切り替え")]			
	private bool m_Test;

	//コース用に使用する画像・テキスト・設定関数のフラグ
	[SerializeField, Header("コースモード切り替え")]			
	private bool m_IsCourseMode;

	//ミッションのテーマクラス
	[System.Serializable]
	private class MissionTheme
	{
		//ミッションのテーマ画像
		[SerializeField,Header("テーマ画像")]
		private tk2dSprite[] m_ThemeIcon;

		//テーマ画像の要素数
		public tk2dSprite[] ThemeIcon { get { return this.m_ThemeIcon; } }
	}//MissionTheme
  
	//---:初期化:---
	void OnEnable()
	{
		//コースモード用の関数かどうかで分岐(コース:ミッション番号=segment番号)
		if (m_IsCourseMode == true)
		{
			//コースモード用のセットの関数
			CourseSetting();
		} 
		else
		{
			// Both branches end up setting the lock and state icons, because MissionSetting
			// finishes by calling MissionIconSetting. With m_Test off the goal icons are not built
			// here and wait for ChangeMission.
			if (m_Test == true)
			{
				//ミッションセッティングの各データを順にセット
				MissionSetting();
			}
			else
			{
				//次以降に使用するオブジェクトはアクティブにしていないとエラーになるため、ここのオブジェクトだけ先にアクティブにしておく
				MissionIconSetting(); 
			}
		}//if
		
	}

	//ミッション切り替え（切り替えの順番の都合上、missionIndexのindexを外部から設定するために使用）
	public void ChangeMission(int num)
	{
		// The index has to be stored before either setting routine runs, because both of them read
		// m_MissionIndex.
		m_MissionIndex = num;

		//コースの場合はコースセッティング関数を呼んだ方が良い
		if (m_IsCourseMode)
		{
			// In course mode the index is a position in CourseSegmentManager.SegmentNumber and in
			// GameManager.CourseReleaseFlag, not a mission number.
			CourseSetting();
		} 
		else
		{	
			// An inactive object is switched on here, and OnEnable then runs; with m_Test off it
			// only runs MissionIconSetting. An active one gets no OnEnable. Either way
			// MissionSetting is called afterwards to rebuild the goal icons.
			if (this.gameObject.activeInHierarchy == false)
			{
				this.gameObject.SetActive (true);
			} 
			// MissionSetting calls MissionIconSetting at its end, so when the object was just
			// switched on, the lock and state icons are set twice in the same call.
			MissionSetting ();
		}//if;
	}
  
	//--　ミッションデータから共通のアイコンのデータをセットする --
	public void MissionIconSetting()
	{
		//鍵マーク
		if (m_LockIcon != null && m_MissionIndex != 0)
		{
			// Only slots with a nonzero index are checked for release. If GameStatus is neither
			// Mission nor VS, the lock keeps whatever active state it already had.
			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			{
				//ミッション内容
				if (Singleton<GameManager>.Instance.isCourseRelease (Singleton<GameManager>.Instance.getCourseType (), m_MissionIndex) == true)
				{
					// A released course at this index hides the lock, and the state-icon logic
					// below then runs normally.
					m_LockIcon.gameObject.SetActive (false);
				} 
				else
				{
					m_LockIcon.gameObject.SetActive (true);
				}//if
			}
			else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
			{
				//ミッション内容
				if (Singleton<GameManager>.Instance.isCourseRelease_VS (Singleton<GameManager>.Instance.getCourseType (), m_MissionIndex) == true)
				{
					m_LockIcon.gameObject.SetActive (false);
				} 
				else
				{
					m_LockIcon.gameObject.SetActive (true);
				}//if
			}//if	
		}
		else if (m_LockIcon != null)
		{
			// Index 0 never shows the lock.
			m_LockIcon.gameObject.SetActive (false);
		}//if

		//星の数(レア度)とミッション状態アイコンの表示
		int starNum = 0;
		// Any status other than Mission reads the VS star count.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			starNum = Singleton<GameManager>.Instance.getStarNum(Singleton<GameManager>.Instance.getCourseType(), m_MissionIndex);
		} 
		else
		{
			starNum = Singleton<GameManager>.Instance.getStarNum_VS(Singleton<GameManager>.Instance.getCourseType(), m_MissionIndex);
		}//if

		//鍵マークが表示されている場合は、新規アイコンをオフ
		if ((m_LockIcon != null) && (m_LockIcon.gameObject.activeSelf == true))
		{
			// The lock takes priority: a locked slot shows no state icon, whatever its star count
			// or play history.
			m_StateIcon.gameObject.SetActive (false);
		} 
		else if (starNum > 0)
		{
			//statusアイコン表示、クリア済アイコンへ
			m_StateIcon.gameObject.SetActive (true);
			// Any star count above zero counts as cleared and is tested before the played-once
			// check. For example, a slot with 1 star shows icon_crear even though it has been
			// played.
			m_StateIcon.SetSprite ("icon_crear");

		} 
		else if (Singleton<GameManager>.Instance.getOncePlay (Singleton<GameManager>.Instance.getCourseType(), m_MissionIndex) != true)
		{
			//statusアイコン表示、新規アイコンへ
			m_StateIcon.gameObject.SetActive (true);
			// Only slots with no stars that have not been played get icon_new. The played-once
			// check uses the same getter in both Mission and VS status.
			m_StateIcon.SetSprite ("icon_new");

		}else
		{
			//新規,クリア済アイコン オフ
			m_StateIcon.gameObject.SetActive (false);
		}//if
		
	}//MissionIconSetting

	//-- 現在の課題のデータを表示　--
	private void MissionSetting()
	{
		//データの各スプライトを非表示に
		for (int ni = 0; ni < m_MissionTheme.Length; ni++)
		{
			// Every theme icon is hidden first, so the switch below only needs to turn on the
			// icons its condition uses. Without this, icons from a previous mission would stay
			// visible after ChangeMission.
			for (int nj = 0; nj < m_MissionTheme [ni].ThemeIcon.Length; nj++)
			{
				//非表示
				m_MissionTheme [ni].ThemeIcon [nj].gameObject.SetActive (false);
			}//for
		}//for

		//データの各スプライトを非表示に
		for (int ni = 0; ni < m_OtherMissionTheme.Length; ni++)
		{
			// The AND/OR layouts in m_OtherMissionTheme are cleared the same way, since a
			// single-target mission must not show the two-fish row.
			for (int nj = 0; nj < m_OtherMissionTheme [ni].ThemeIcon.Length; nj++)
			{
				//非表示
				m_OtherMissionTheme [ni].ThemeIcon [nj].gameObject.SetActive (false);
			}//for
		}//for
    
		//ミッションのデータを読み出し
		MissionInfoTbl.MissionInfo missionSet = Singleton<GameManager>.Instance.GetMissionInfo (m_MissionIndex);

		//VSの場合
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
		{
			//VSの情報を読み出し
			missionSet = Singleton<GameManager>.Instance.GetVSInfo (m_MissionIndex);

		} else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			//ミッションの情報を読み出し
			missionSet = Singleton<GameManager>.Instance.GetMissionInfo (m_MissionIndex);

		}//if

		//--ミッションタイプ毎の処理--
		//ボスラッシュミッションの場合
		if (missionSet.conditionType == GameManager.ConditionType.BossMission)
		{
			//レベル
			m_LevelIcon.SetSprite ("missions_boss");
		} else 
		{
			//レベル記載
			m_LevelIcon.SetSprite ("missions_lv" + MissionIndex.ToString ("D2"));
		}//if


		//自由対戦形式の場合
		if (missionSet.missionType == GameManager.MissionType.VS_Mission)
		{
			//キャラ１のみ
			m_MissionTheme [8].ThemeIcon [0].gameObject.SetActive(true);
			// A free-battle mission shows only the first NPC's actor icon, built as the VS prefix
			// plus the actor number padded to two digits, so actor 3 gives prefix+"03".
			// Separately, the level icon set above is named from the index with D2 padding, so
			// index 7 gives missions_lv07, and boss conditions use missions_boss instead.
			m_MissionTheme [8].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_Vs+ missionSet.npcDataNum [0].npcActorNum.ToString ("D2"));

		} else
		{
			//ミッションタイプ毎のアイコンセット
			switch (missionSet.conditionType)
			{
				//単数魚（サイズ指定なし）
			case GameManager.ConditionType.Solo_FishNum:
				//AND～ORの複数指定かどうか
				if ((missionSet.fishConditionType != GameManager.FishConditionType.Null) && (missionSet.targetFishName.Length > 1))
				{
					// The two-fish AND/OR row uses m_OtherMissionTheme[0], with icons 0 and 1 for
					// the fish, 2 for the operator and 3 for the count. It needs at least four
					// icons, and only the first two target fish are drawn.
					for (int i = 0; i < m_OtherMissionTheme [0].ThemeIcon.Length; i++)
					{
						//表示
						m_OtherMissionTheme [0].ThemeIcon [i].gameObject.SetActive (true);
					}//for
					//文字列
					string fishConditionStrings;
					//演算子AND/Or
					if (missionSet.fishConditionType == GameManager.FishConditionType.And)
					{
						//AND
						fishConditionStrings = AndOr [0];
					} else
					{
						//OR
						fishConditionStrings =  AndOr [1];
					}//if
					//アイコン
					m_OtherMissionTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					m_OtherMissionTheme [0].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[1]).ToString ("D2"));
					// The operator sprite is the GramIcon prefix plus "and" or "or". Any
					// fishConditionType other than And, including Or, gives "or".
					m_OtherMissionTheme [0].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_GramIcon + fishConditionStrings);
					// Here the raw necessaryFishNum is shown, so 0 appears as 0; the single-fish
					// branch below clamps it to 1.
					m_OtherMissionTheme [0].ThemeIcon [3].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + missionSet.necessaryFishNum.ToString ());
				} else
				{
					//表示数
					for (int j = 0; j < m_MissionTheme [0].ThemeIcon.Length; j++)
					{
						//表示
						m_MissionTheme [0].ThemeIcon [j].gameObject.SetActive (true);
					}//for
					//演算子非表示
					m_MissionTheme [0].ThemeIcon [2].gameObject.SetActive (false);
					//魚(複数)
					m_MissionTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon+ "_a");
					//単魚
					if (missionSet.targetFishName[0] != FishManager.FishType.Any)
					{
						// Icon 0 first gets the generic "_a" sprite and is overwritten only when a
						// specific fish is set. The fish enum value is padded to two digits, so a
						// value of 5 gives prefix+"05". Icon 2, the operator slot, was hidden just
						// above because a single target needs no operator.
						m_MissionTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					}//if
					//個数
					int necessaryNum = (missionSet.necessaryFishNum == 0) ? 1 : missionSet.necessaryFishNum;
					// A required count of 0 is displayed as 1: necessaryFishNum 0 gives suffix
					// "1", and 4 gives "4".
					m_MissionTheme [0].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + necessaryNum.ToString ());
				}
				break;
				//単数魚（サイズ指定あり）
			case GameManager.ConditionType.Solo_FishNumKide:
				//AND～ORの複数指定かどうか
				if ((missionSet.fishConditionType != GameManager.FishConditionType.Null)   && (missionSet.targetFishName.Length > 1))
				{            
					// The sized variant uses the same AND/OR layout and icon order as
					// Solo_FishNum.
					for (int i = 0; i < m_OtherMissionTheme [0].ThemeIcon.Length; i++)
					{
						//表示
						m_OtherMissionTheme [0].ThemeIcon [i].gameObject.SetActive (true);
					}//for
					//文字列
					string fishConditionStrings2;
					//演算子AND/Or
					if (missionSet.fishConditionType == GameManager.FishConditionType.And)
					{
						//AND
						fishConditionStrings2 = AndOr [0];
					} else
					{
						//OR
						fishConditionStrings2 = AndOr [1];

					}//if
					//アイコン
					m_OtherMissionTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					m_OtherMissionTheme [0].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[1]).ToString ("D2"));
					m_OtherMissionTheme [0].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_GramIcon + fishConditionStrings2);
					m_OtherMissionTheme [0].ThemeIcon [3].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + missionSet.necessaryFishNum.ToString ());
				} else
				{
					//表示数
					for (int j = 0; j < m_MissionTheme [0].ThemeIcon.Length; j++)
					{
						//表示
						m_MissionTheme [0].ThemeIcon [j].gameObject.SetActive (true);
					}//for
					//魚アイコン
					if (missionSet.targetFishName[0] == FishManager.FishType.Any)
					{
						//複数魚
						m_MissionTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + "_a");
					} else
					{
						//単魚
						m_MissionTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					}//if
					//個数
					int necessaryNum2 = (missionSet.necessaryFishNum == 0) ? 1 : missionSet.necessaryFishNum;
					// Unlike the unsized branch, icon 2 of theme 0 stays visible here. The count
					// is again clamped so that 0 shows as 1.
					m_MissionTheme [0].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + necessaryNum2.ToString ());
				}
				break;
				//指定重量
			case GameManager.ConditionType.Solo_FishTotalWeigtht:
				//表示数
				for (int i = 0; i < m_MissionTheme [2].ThemeIcon.Length; i++)
				{
					//表示
					m_MissionTheme [2].ThemeIcon [i].gameObject.SetActive (true);
				}//for
				//魚アイコン
				m_MissionTheme [2].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon+ "_c");
				//単魚
				if (missionSet.targetFishName[0] != FishManager.FishType.Any)
				{
					// The weight goal uses theme 2 with a generic "_c" fish. Icon 1 is switched on
					// but gets no sprite here, so it keeps the one it already has.
					m_MissionTheme [2].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
				}//if
				//指定重量
				m_MissionTheme [2].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_GramIcon + missionSet.fishGrossWeight.ToString () + "kg_jp");
				// The weight text is fishGrossWeight plus "kg_jp", so a weight of 3 gives
				// prefix+"3kg_jp".
				break;
				//指定総重量
			case GameManager.ConditionType.Solo_FishWeigthtThatsAll:
				//表示数
				for (int i = 0; i < m_MissionTheme [3].ThemeIcon.Length; i++)
				{
					//表示
					m_MissionTheme [3].ThemeIcon [i].gameObject.SetActive (true);
				}//for
				//魚アイコン
				m_MissionTheme [3].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + "_b");
				//単魚
				if (missionSet.targetFishName[0] != FishManager.FishType.Any)
				{
					// The total-weight goal uses theme 3 with a generic "_b" fish. The weight
					// comes from necessaryFishWeight and the count is shown unclamped in icon 3.
					m_MissionTheme [3].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
				}//if
				//指定重量
				m_MissionTheme [3].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_GramIcon + missionSet.necessaryFishWeight.ToString () + "kg_jp");
				//個数
				m_MissionTheme [3].ThemeIcon [3].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + missionSet.necessaryFishNum.ToString ());
				break;
				//サイズ
			case GameManager.ConditionType.Solo_FishSize:
				//表示数
				for (int i = 0; i < m_MissionTheme [4].ThemeIcon.Length; i++)
				{
					//表示
					m_MissionTheme [4].ThemeIcon [i].gameObject.SetActive (true);
				}//for
				//AND～ORの複数指定かどうか
				if ((missionSet.fishConditionType != GameManager.FishConditionType.Null) &&(missionSet.targetFishName.Length > 1))
				{   
					//通常アイコン非表示
					m_MissionTheme [4].ThemeIcon [0].gameObject.SetActive (false);
					//表示数
					for (int i = 0; i < m_OtherMissionTheme [1].ThemeIcon.Length; i++)
					{
						//表示
						m_OtherMissionTheme [1].ThemeIcon [i].gameObject.SetActive (true);
					}//for
					//文字列
					string fishConditionStrings_SIZE;
					//演算子AND/Or
					if (missionSet.fishConditionType == GameManager.FishConditionType.And)
					{
						//AND
						fishConditionStrings_SIZE = AndOr [0];
					} else
					{
						//OR
						fishConditionStrings_SIZE =  AndOr [1];
					}//if
					//アイコン
					m_OtherMissionTheme [1].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					// The size AND/OR row puts its icons in a different order: fish A at 0,
					// operator at 1 and fish B at 2. Theme 4's icon 0 was hidden, but its size and
					// count icons stay visible alongside this row.
					m_OtherMissionTheme [1].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[1]).ToString ("D2"));
					m_OtherMissionTheme [1].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_GramIcon + fishConditionStrings_SIZE);
				} else
				{
					//魚アイコン
					if (missionSet.targetFishName[0] == FishManager.FishType.Any)
					{
						//複数魚
						m_MissionTheme [4].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + "_b");
					} else
					{
						//単魚
						m_MissionTheme [4].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					}//if
				}//if

				//指定サイズ
				m_MissionTheme [4].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_SizeIcon + missionSet.necessaryFishLength.ToString("D2") + "cm_jp");
				//個数
				if (missionSet.necessaryFishNum > 1)
				{
					int necessaryNum3 = (missionSet.necessaryFishNum == 0) ? 1 : missionSet.necessaryFishNum;
					// The size sprite above pads necessaryFishLength to two digits, so 5 gives
					// "05cm_jp" and 30 gives "30cm_jp". The count is shown only when more than one
					// fish is required: 3 gives suffix "3", while 0 or 1 hides icon 1.
					m_MissionTheme [4].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + necessaryNum3.ToString ());
				}
				else
				{
					m_MissionTheme [4].ThemeIcon [1].gameObject.SetActive (false);
				}//if
				break;
				//ボスの数だけマリンと戦う（ボスの模様はハードコード）
			case GameManager.ConditionType.BossMission:
				//表示数
				for (int i = 0; i < m_MissionTheme [6].ThemeIcon.Length; i++)
				{
					//表示
					m_MissionTheme [6].ThemeIcon [i].gameObject.SetActive (true);
				}//for
				//魚アイコン
				m_MissionTheme [6].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
				// A boss mission shows theme 6 with the target fish's enum value. Any is not
				// treated as a special case here, and the level icon was already set to
				// missions_boss.
				break;
			case GameManager.ConditionType.Solo_FishSizeType:
				//AND～ORの複数指定かどうか
				if ((missionSet.fishConditionType != GameManager.FishConditionType.Null)&& (missionSet.targetFishName.Length > 1))
				{
					// The size-type AND/OR row uses m_OtherMissionTheme[2] with three icons: fish
					// A, fish B, then the operator. It has no count icon.
					for (int i = 0; i < m_OtherMissionTheme [2].ThemeIcon.Length; i++)
					{
						//表示
						m_OtherMissionTheme [2].ThemeIcon [i].gameObject.SetActive (true);
					}//for
					//文字列
					string fishConditionStrings_SIZETYPE;
					//演算子AND/Or
					if (missionSet.fishConditionType == GameManager.FishConditionType.And)
					{
						//AND
						fishConditionStrings_SIZETYPE = AndOr [0];
					} else
					{
						//OR
						fishConditionStrings_SIZETYPE = AndOr [1];
					}//if
					//アイコン
					m_OtherMissionTheme [2].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					m_OtherMissionTheme [2].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[1]).ToString ("D2"));
					m_OtherMissionTheme [2].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_GramIcon + fishConditionStrings_SIZETYPE);

				} else
				{
					//表示数
					for (int i = 0; i < m_MissionTheme [8].ThemeIcon.Length; i++)
					{
						//表示
						m_MissionTheme [8].ThemeIcon [i].gameObject.SetActive (true);
					}//for
					//魚アイコン
					if (missionSet.targetFishName[0] == FishManager.FishType.Any)
					{
						//複数魚(Null!Anyが正しい。。)
						m_MissionTheme [8].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + "_b");
					} else
					{
						//単魚
						m_MissionTheme [8].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_FishIcon + ((int)missionSet.targetFishName[0]).ToString ("D2"));
					}//if

					//サイズ種類
					m_MissionTheme [8].ThemeIcon [1].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_SizeIcon + SizeString [(int)missionSet.necessarySizeType]);

					//指定数
					m_MissionTheme [8].ThemeIcon [2].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.MissionIcon_CrossNum + missionSet.necessaryFishNum.ToString ());
				}//if
				// The single size-type branch uses theme 8, the same slot as the VS layout.
				// necessarySizeType indexes SizeString, so 0 gives "monster" and 3 gives "small";
				// the value must lie in 0 to 3 or the lookup throws.
				break;
			}//switch
		}//if

		//初クリア報酬のコイン量
		m_FirstClearCoinText.text = missionSet.CoinNum.ToString ();


		//鍵マーク、星の表示をするか設定
		MissionIconSetting ();
    
	}//MissionSetting

	//--コースセッティングをする --
	//次以降に使用するオブジェクトはアクティブにしていないとエラーになるため、先にアクティブにしておく
	public void CourseSetting()
	{
		//画像を切り替え（＋課題内容非表示）
		m_CourseTheme [0].ThemeIcon [0].SetSprite (Singleton<DefineTable>.Instance.MenuParameter.CourseSelect_CourseIcon + Singleton_Data<CourseSegmentManager>.Instance.SegmentNumber[m_MissionIndex].ToString ("D2"));

		//コース解放チェック(解放フラグがfalseの時、ロックアイコン表示＋Lvデータを表示
		//解除されていないとき
		if (Singleton<GameManager>.Instance.CourseReleaseFlag [m_MissionIndex] == false)
		{
			// A locked course shows the lock and the text "Lv " plus the release level of the
			// segment mapped from this index, so a ReleaseLv of 12 reads "Lv 12". The course image
			// above is the segment number padded to two digits.
			m_LockIcon_Course.SetActive (true);
			m_LockTextIcon.text = "Lv " + Singleton<GameManager>.Instance.GetMissionMapInfoPoint (Singleton_Data<CourseSegmentManager>.Instance.SegmentNumber [m_MissionIndex]).ReleaseLv.ToString ();
		} else
		{
			// The text is left as it is when the course is released, because the hidden lock
			// object is expected to carry it.
			m_LockIcon_Course.SetActive (false);
		}//if
	}//CourseSetting

	//星のセット（外部から描画するように指定する用の関数）
	public void SetStar(){

		//星の個数
		int starNum = 0;
		// This reads the star count the same way Update does, but only swaps sprites. It does not
		// change whether the stars or the first-clear icon are shown.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			starNum = Singleton<GameManager>.Instance.getStarNum(Singleton<GameManager>.Instance.getCourseType(), m_MissionIndex);
		} 
		else
		{
			starNum = Singleton<GameManager>.Instance.getStarNum_VS(Singleton<GameManager>.Instance.getCourseType(), m_MissionIndex);
		}

		//星の数だけ星を輝かせる
		for (int i = 0; i < m_StarIcon.Length; i++)
		{
			//星が輝いているかどうか
			if (starNum > i)
			{
				// Star i is lit when starNum is greater than i. With 2 stars and three icons the
				// result is on, on, off.
				m_StarIcon[i].SetSprite("e_star_on");
			}
			else
			{
				m_StarIcon[i].SetSprite("e_star_off");

			}//if
		}//for

	}//SetStar

	/// <summary>
	/// Update polls GameManager every frame, so the stars follow changes in clear data without any
	/// call from outside. Course mode skips all of it.
	/// </summary>
	void Update(){
    
		//コース用のインターフェースの時はスキップ
		if (m_IsCourseMode == false)
		{
			//星の個数
			int starNum = 0;
			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			{
				starNum = Singleton<GameManager>.Instance.getStarNum (Singleton<GameManager>.Instance.getCourseType (), m_MissionIndex);
			} else
			{
				starNum = Singleton<GameManager>.Instance.getStarNum_VS (Singleton<GameManager>.Instance.getCourseType (), m_MissionIndex);
			}//if
        
			//一度もクリアしてない場合は、星を全て消して、初クリアの報酬のアイコンを表示
			if (starNum == 0)
			{
				//星を全て非表示にする
				for (int i = 0; i < m_StarIcon.Length; i++)
				{
					//星の反映を無効にする
					m_StarIcon [i].gameObject.SetActive (false);

				}//for
				//初クリアの報酬を有効にする
				m_FirstClearIcon.SetActive (true);

				//終了
				return;
			} else
			{
				//初クリアの報酬を非表示にする
				m_FirstClearIcon.SetActive (false);

			}//if


			//星の数だけ星を輝かせる
			for (int i = 0; i < m_StarIcon.Length; i++)
			{
				//星が輝いているかどうか
				if (starNum > i)
				{
					// Each star is switched on again every frame, because a frame with zero stars
					// deactivates them all and returns early.
					m_StarIcon [i].gameObject.SetActive (true);

					m_StarIcon [i].SetSprite ("e_star_on");
				} else
				{
					m_StarIcon [i].gameObject.SetActive (true);
					m_StarIcon [i].SetSprite ("e_star_off");

				}//if
			}//for
		}//if


	}//Update

  /// <summary>
  /// Setting the index only stores it and does not redraw anything; ChangeMission stores it and
  /// refreshes the display.
  /// </summary>
  public int MissionIndex  {
    get { return m_MissionIndex; }
    set { this.m_MissionIndex = value; }
  }
}
