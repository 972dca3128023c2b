/*
 * Drives the solo-mission HUD from the mission info in GameManager. Start turns on the one panel
 * that matches the condition type and fills in the required values, a zero starting count and the
 * target fish icons. UpdateScore, called from outside, rewrites only the current values from
 * PlayerManager, and Update refreshes the remaining casts every frame. HideSoloMissionUi toggles
 * the same panel. InitButton records each specific target's buttons in mFishInfoButton, so that
 * PushFishInfoButton can map a press back to a target and open TargetInfo. Every entry point
 * except the button handler does nothing unless the game is in Mission status with a Solo_Mission.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other code reaches it as Singleton&lt;SoloMissionGUI&gt;.Instance to call UpdateScore and
/// HideSoloMissionUi. Every reference is assigned in the Inspector, and only the fields for the
/// current condition type are touched.
/// </summary>
public class SoloMissionGUI : Singleton<SoloMissionGUI>
{
	#region 数釣り関連
	[Header("/==========数釣り==============/", order = 0)]
	[SerializeField]
	GameObject mFishNum = null;
	/// <summary>
	/// One display slot for one target fish, shared by several condition panels. The count texts,
	/// icon sprite and frame button serve every panel, while mFishParameterNecessary carries the
	/// weight, length or size-type requirement.
	/// </summary>
	[System.Serializable]
	struct FishNumFrame
	{
		[Header("親フレーム")]
		[SerializeField]
		public GameObject m_FishNumFrame;
		[Header ("現在の数")]
		[SerializeField]
		public Text mFishNumNow;		// 現在の数
		[Header("必要な数")]
		[SerializeField]
		public Text mFishNumNecessary;	// 必要な数

		[Header("魚の画像")]
		[SerializeField]
		public tk2dSprite mFishNumKindSprite;	// 魚の画像

		[Header("フレームの画像")]
		[SerializeField]
		public tk2dButton mFrameButton;

		[Header ("/==========以下他のパラメーター==============/" , order = 0)]
		[Header ("現在の数値", order = 1)]
		[SerializeField]
		public Text mFishParameterNow;
		[Header("必要な数値")]
		[SerializeField]
		public Text mFishParameterNecessary;
	}
	[Header ("数釣りフレーム", order = 1)]
	[SerializeField]
	FishNumFrame[] m_FishNumFrame;
	#endregion
	#region 魚種釣り関連

	[Header("/==========魚種釣り==============/")]
	[SerializeField]
	GameObject mFishKindNum = null;

	[SerializeField]
	GameObject[] m_FishKindIconObject;	// iconオブジェクト配列

	/// <summary>
	/// Not serialized. Start builds it with exactly necessaryFishNum entries from the fishIcon
	/// children of the first icon objects, and UpdateScore indexes it by caught-kind number.
	/// </summary>
	tk2dSprite[] m_FishKindIconSprite;	// iconスプライト配列
	#endregion

	#region 総重量関連

	[Header("/==========総重量==============/")]
	[SerializeField]
	GameObject mTotalWeight = null;

	[SerializeField]
	Text mTotalWeightNow;		// 現在の総重量

	[SerializeField]
	Text mTotalWeightNecessary;	// 必要な総重量

	[SerializeField]
	AutoTextSetter mTotalWeightFishKind;

	[SerializeField]
	tk2dButton mTotalWeightFrameButton;		// フレームのボタン

	[SerializeField]
	tk2dSprite m_TotalWeightIconSprite;		// 総重量の画像
	#endregion

	#region 重量制限関連
	[Header("/===========重量制限=============/")]
	[SerializeField]
	GameObject mOverWeight = null;
	[SerializeField]
	[Header("必要な数値")]
	FishNumFrame[] mOverWeightParameter;
	#endregion

	#region キャスティング回数
	[Header("/===========キャスティング回数=============/")]
	[SerializeField]
	GameObject mCastingNum = null;
	[SerializeField]
	Text mCastingNumResidue = null;	// キャスティングの規制値	
	#endregion

	#region 大きさ釣り
	[Header("/===========大きさ釣り=============/")]
	[SerializeField]
	GameObject m_OverSize = null;

	[Header("必要な数値")]
	[SerializeField]
	FishNumFrame[] m_OverSizeParameter;
	#endregion

	#region 大きさ釣り(規定)
	[Header("/===========大きさ釣り(規定)=============/")]
	[SerializeField]
	GameObject m_SizeType = null;

	[SerializeField]
	[Header("必要な数値")]
	FishNumFrame[] m_SizeTypeParameter;
	#endregion

	#region ボス釣り

	[Header("/===========ボス釣り=============/")]
	[SerializeField]
	GameObject m_Boss = null;

	[SerializeField]
	[Header("必要な数値")]
	FishNumFrame m_BossParameter;
	#endregion

	#region その他

	[Header("/===========その他=============/")]
	[Header("魚のアイコンの名前")]
	[SerializeField] string m_FishIconName;

	#endregion

	const string fileName = "common/fish_name_";
	const string fileNameAny = "common/fish_name_any";
	const string fileNameSpecies = "common/fish_name_species";

	/// <summary>
	/// Pairs the GameObjects that belong to the target at the same index, so a press can be mapped
	/// back to an entry of targetFishName.
	/// </summary>
	struct FishInfoButton
	{
		public GameObject FrameButton;	// フレームのボタン
		public GameObject IconButton;	// フレームの中のアイコンボタン
	}
	/// <summary>
	/// Two slots, one per frame. InitButton fills index 0 or 1, and a slot for an Any target keeps
	/// null GameObjects, which never equal a pressed button's GameObject.
	/// </summary>
	FishInfoButton[] mFishInfoButton = new FishInfoButton[2];

	/*
		フィッシングスタート時の処理
	*/
	void Start()
	{
		// フィッシング時のみ処理する
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			// Written as the starting current count in every panel, so each shows 0 until
			// UpdateScore replaces it.
			int citi = 0;		// とりあえず0固定にしておく
			// Formatted with f2 as the starting total weight, so the total-weight panel first
			// shows 0.00.
			float futo = 0;		// 太さ、重さ等を記憶させる変数

			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			// ミッションなら
			if (info.missionType == GameManager.MissionType.Solo_Mission)
			{
				float inputValue = 0;
				// Exactly one case runs, so only one condition panel is activated; a condition
				// type outside these cases leaves every condition panel hidden, and only the
				// casting panel may appear.
				switch ( info.conditionType )
				{
					case GameManager.ConditionType.Solo_FishNum:		// 数釣り
						// Two frames are used only when a fish condition is set and exactly two
						// fish are named; every other mission takes the single-frame layout, which
						// reads index 0 only.
						if ( ( info.fishConditionType != GameManager.FishConditionType.Null && info.targetFishName.Length == 2 ) )
						{
							// ==================[ フレーム化 ]=============================
							mFishNum.SetActive(true);
							for (int i=0; i<info.targetFishName.Length; i++)
							{
								m_FishNumFrame[i].mFishNumNow.text = citi.ToString();
								m_FishNumFrame[i].mFishNumNecessary.text = info.necessaryFishNum.ToString();

								// An Any target shows the generic icon. A specific target builds
								// the sprite name from its enum value padded to two digits, so
								// type 7 becomes the prefix followed by 07, and only then are its
								// buttons wired to the info popup.
								if (info.targetFishName[i] == FishManager.FishType.Any)
								{
									m_FishNumFrame[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
									m_FishNumFrame[i].mFishNumKindSprite.transform.localScale = Vector3.one;	// 縮小率をリセット
								}
								else
								{
									m_FishNumFrame[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[i]).ToString("D2"));
									// The icon's tk2dButton is fetched from the sprite's own
									// GameObject, so the icon needs that component whenever a
									// specific fish is targeted.
									InitButton(m_FishNumFrame[i].mFishNumKindSprite.GetComponent<tk2dButton>(), m_FishNumFrame[i].mFrameButton, i);
								}
							}
							// ========================================================
						}
						else
						{
							// Both branches below fill frame 0 the same way and hide frame 1; the
							// test only separates Any from a specific target.
							if (info.targetFishName[0] != FishManager.FishType.Any)
							{
								// ==================[ フレーム化 ]===================================
								mFishNum.SetActive(true);
								m_FishNumFrame[0].mFishNumNow.text = citi.ToString();
								m_FishNumFrame[0].mFishNumNecessary.text = info.necessaryFishNum.ToString();

								if (info.targetFishName[0] == FishManager.FishType.Any)
								{
									m_FishNumFrame[0].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
									m_FishNumFrame[0].mFishNumKindSprite.transform.localScale = Vector3.one;	// 縮小率をリセット
								}
								else
								{
									m_FishNumFrame[0].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[0]).ToString("D2"));
									InitButton(m_FishNumFrame[0].mFishNumKindSprite.GetComponent<tk2dButton>(), m_FishNumFrame[0].mFrameButton, 0);
								}

								// 0列目だけを表示して、 1 は非表示
								m_FishNumFrame[1].m_FishNumFrame.SetActive(false);
								// ==================================================================
							}
							else
							{
								// ==================[ フレーム化 ]============================================
								mFishNum.SetActive(true);
								m_FishNumFrame[0].mFishNumNow.text = citi.ToString();
								m_FishNumFrame[0].mFishNumNecessary.text = info.necessaryFishNum.ToString();

								if (info.targetFishName[0] == FishManager.FishType.Any)
								{
									m_FishNumFrame[0].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
									m_FishNumFrame[0].mFishNumKindSprite.transform.localScale = Vector3.one;	// 縮小率をリセット
								}
								else
								{
									m_FishNumFrame[0].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[0]).ToString("D2"));
									InitButton(m_FishNumFrame[0].mFishNumKindSprite.GetComponent<tk2dButton>(), m_FishNumFrame[0].mFrameButton, 0);
								}
								// 0列目だけを表示して、 1 は非表示
								m_FishNumFrame[1].m_FishNumFrame.SetActive(false);
								// ===============================================================================
							}
						}
						break;
					// Same frame layout as the count case, except that a single Any target
					// switches to the kind-icon row in mFishKindNum.
					case GameManager.ConditionType.Solo_FishNumKide:	// 魚種ごとの数
						if ( ( info.fishConditionType != GameManager.FishConditionType.Null && info.targetFishName.Length == 2 ) )
						{
							// ==================[ フレーム化 ]22============================
							mFishNum.SetActive(true);
							for (int i=0; i<info.targetFishName.Length; i++)
							{
								m_FishNumFrame[i].mFishNumNow.text = citi.ToString();
								m_FishNumFrame[i].mFishNumNecessary.text = info.necessaryFishNum.ToString();

								if (info.targetFishName[i] == FishManager.FishType.Any)
								{
									m_FishNumFrame[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
								}
								else
								{
									m_FishNumFrame[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[i]).ToString("D2"));
									InitButton(m_FishNumFrame[i].mFishNumKindSprite.GetComponent<tk2dButton>(), m_FishNumFrame[i].mFrameButton, i);
								}
							}
							// ========================================================
						}
						else
						{
							if (info.targetFishName[0] != FishManager.FishType.Any)
							{
								// ==================[ フレーム化 ]===================================
								mFishNum.SetActive(true);
								m_FishNumFrame[0].mFishNumNow.text = citi.ToString();
								m_FishNumFrame[0].mFishNumNecessary.text = info.necessaryFishNum.ToString();

								if (info.targetFishName[0] == FishManager.FishType.Any)
								{
									m_FishNumFrame[0].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
								}
								else
								{
									m_FishNumFrame[0].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[0]).ToString("D2"));
									InitButton(m_FishNumFrame[0].mFishNumKindSprite.GetComponent<tk2dButton>(), m_FishNumFrame[0].mFrameButton, 0);
								}

								// 0列目だけを表示して、 1 は非表示
								m_FishNumFrame[1].m_FishNumFrame.SetActive(false);
								// ==================================================================
							}
							else
							{
								// The loop below walks down from the last icon and hides each one
								// at index necaryFishNum or above. With five icons and a need of
								// 3, indices 4 and 3 are hidden and 0 to 2 stay visible.
								mFishKindNum.SetActive(true);

								// 回数分以上のアイコンを非表示にしておく
								for (int i=m_FishKindIconObject.Length-1; i>info.necessaryFishNum-1; i--)
									m_FishKindIconObject[i].SetActive(false);

								// アイコンスプライト取得
								m_FishKindIconSprite = new tk2dSprite[info.necessaryFishNum];
								// Caches the fishIcon child sprite of each visible icon, so
								// UpdateScore can swap pictures without searching the hierarchy
								// again.
								for (int i=0; i<m_FishKindIconSprite.Length; i++)
								{
									m_FishKindIconSprite[i] = m_FishKindIconObject[i].transform.Find("fishIcon").GetComponent<tk2dSprite>();
								}
							}
						}
						break;
					case GameManager.ConditionType.Solo_FishTotalWeigtht:		// 総重量
						mTotalWeight.SetActive(true);

						// パラメータ適応
						mTotalWeightNow.text = futo.ToString("f2");
						// The requirement passes through an int cast before GetLbsToGlamb converts
						// it for display, and the result is shown with two decimals.
						inputValue = info.fishGrossWeight;
						// 文字コードに入れる値。
						inputValue = Singleton<GameManager>.Instance.LocalizeInfo.GetLbsToGlamb( (int)inputValue );
						
						mTotalWeightNecessary.text = inputValue.ToString("f2");

						// This panel has one icon, taken from the first target; a specific fish
						// wires its buttons at info index 0.
						if (info.targetFishName[0] == FishManager.FishType.Any)
						{
							m_TotalWeightIconSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
							m_TotalWeightIconSprite.transform.localScale = Vector3.one;		// 縮小率リセット
						}
						else
						{
							// iconスプライトをターゲットのものに変更
							m_TotalWeightIconSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[0]).ToString("D2"));
							InitButton(m_TotalWeightIconSprite.GetComponent<tk2dButton>(), mTotalWeightFrameButton, 0);
						}
						break;
					case GameManager.ConditionType.Solo_FishWeigthtThatsAll:	// 重量制限
						mOverWeight.SetActive(true);

						// A single target with no fish condition hides the second frame; the loop
						// below still writes one frame per named target.
						if ( info.fishConditionType == GameManager.FishConditionType.Null && info.targetFishName.Length < 2 )
						{
							mOverWeightParameter[1].m_FishNumFrame.SetActive(false);
						}

						// 文字コードに入れる値。
						inputValue = info.necessaryFishWeight;
						// Converted once and shown in every frame. UpdateScore passes the same
						// converted value to PlayerManager as its weight criterion.
						inputValue = Singleton<GameManager>.Instance.LocalizeInfo.GetLbsToGlamb( (int)inputValue );

						for (int i=0; i<info.targetFishName.Length; i++)
						{
							// パラメータ適応
							mOverWeightParameter[i].mFishParameterNecessary.text = inputValue.ToString();
							mOverWeightParameter[i].mFishNumNow.text = citi.ToString();			// 出てうる数の必要は無し
							mOverWeightParameter[i].mFishNumNecessary.text = info.necessaryFishNum.ToString();

							if (info.targetFishName[i] == FishManager.FishType.Any)
							{
								mOverWeightParameter[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
								mOverWeightParameter[i].mFishNumKindSprite.transform.localScale = Vector3.one;		// 縮小率リセット
							}
							else
							{
								// iconスプライトをターゲットのものに変更
								mOverWeightParameter[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[i]).ToString("D2"));
								InitButton(mOverWeightParameter[i].mFishNumKindSprite.GetComponent<tk2dButton>(), mOverWeightParameter[i].mFrameButton, i);
							}
						}
						break;
					case GameManager.ConditionType.Solo_FishSize:
						m_OverSize.SetActive(true);

						if ( info.fishConditionType == GameManager.FishConditionType.Null && info.targetFishName.Length < 2 )
						{
							m_OverSizeParameter[1].m_FishNumFrame.SetActive(false);
						}

						for (int i=0; i<info.targetFishName.Length; i++)
						{
							// パラメータ適応
							m_OverSizeParameter[i].mFishNumNow.text = citi.ToString();
							m_OverSizeParameter[i].mFishNumNecessary.text = info.necessaryFishNum.ToString();
							// Unlike the weight case, the length is converted here only for US
							// English; in other languages necessaryFishLength is shown unchanged.
							inputValue = info.necessaryFishLength;	// 代入

							// 0315 USAでは魚指定が無い場合はクォーター制度にする。
							if( LanguageManager.Instance.CheckUSAEnglish() ) 
							{
								// The second argument is true for a specific fish and false for
								// Any, so the converted value can differ between the two frames.
								inputValue = Singleton<GameManager>.Instance.LocalizeInfo.GetFtToLength( (int)inputValue, info.targetFishName[i] != FishManager.FishType.Any );
							}

							// 文字表示
							m_OverSizeParameter[i].mFishParameterNecessary.text = inputValue.ToString();

							if (info.targetFishName[i] == FishManager.FishType.Any)
							{
								m_OverSizeParameter[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
								m_OverSizeParameter[i].mFishNumKindSprite.transform.localScale = Vector3.one;		// 縮小率リセット
							}
							else
							{
								// iconスプライトをターゲットのものに変更
								m_OverSizeParameter[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[i]).ToString("D2"));
								InitButton(m_OverSizeParameter[i].mFishNumKindSprite.GetComponent<tk2dButton>(), m_OverSizeParameter[i].mFrameButton, i);
							}
						}
						break;
					case GameManager.ConditionType.Solo_FishSizeType:
						m_SizeType.SetActive(true);
						if ( info.fishConditionType == GameManager.FishConditionType.Null && info.targetFishName.Length < 2 )
						{
							m_SizeTypeParameter[1].m_FishNumFrame.SetActive(false);
						}
						for (int i=0; i<info.targetFishName.Length; i++)
						{
							// パラメータ適応
							m_SizeTypeParameter[i].mFishNumNow.text = citi.ToString();
							m_SizeTypeParameter[i].mFishNumNecessary.text = info.necessaryFishNum.ToString();
							// The requirement text is the size type's string form followed by "
							// Size".
							m_SizeTypeParameter[i].mFishParameterNecessary.text = info.necessarySizeType.ToString() + " Size";

							if (info.targetFishName[i] == FishManager.FishType.Any)
							{
								m_SizeTypeParameter[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
								m_SizeTypeParameter[i].mFishNumKindSprite.transform.localScale = Vector3.one;		// 縮小率リセット
							}
							else
							{
								// iconスプライトをターゲットのものに変更
								m_SizeTypeParameter[i].mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[i]).ToString("D2"));
								InitButton(m_SizeTypeParameter[i].mFishNumKindSprite.GetComponent<tk2dButton>(), m_SizeTypeParameter[i].mFrameButton, i);
							}
						}
						break;
					// ボス釣りの時
					case GameManager.ConditionType.BossMission:
						m_Boss.SetActive(true);

						// The parent is activated too, because a child set active stays invisible
						// while its parent is inactive. The boss panel uses the single
						// m_BossParameter frame and target 0.
						if (m_Boss.transform.parent.gameObject.activeInHierarchy == false)
						m_Boss.transform.parent.gameObject.SetActive(true);

						// パラメータ適応
						m_BossParameter.mFishNumNow.text = citi.ToString();
						m_BossParameter.mFishNumNecessary.text = info.necessaryFishNum.ToString();

						if (info.targetFishName[0] == FishManager.FishType.Any)
							m_BossParameter.mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconNonName + "none");
						else
						{
							// race iconスプライトを取得
							m_BossParameter.mFishNumKindSprite.SetSprite(Singleton<DefineTable>.Instance.FishParame.FishIconName + ((int)info.targetFishName[0]).ToString("D2"));
							InitButton(m_BossParameter.mFishNumKindSprite.GetComponent<tk2dButton>(), m_BossParameter.mFrameButton, 0);
						}
						break;
				}
	
				// キャスティングの制限値
				if(info.castingRestriction > 0)
				{
					// With a restriction of 0 or less the casting panel is never turned on here;
					// otherwise it starts by showing the full allowance.
					mCastingNum.SetActive(true);
					mCastingNumResidue.text = info.castingRestriction.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Refreshes only the remaining casts, as the restriction minus casts made: 10 allowed and 3
	/// made shows 7. Score texts change only through UpdateScore.
	/// </summary>
	void Update()
	{
		// フィッシング時のみ処理する
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			// ミッションなら
			if (info.missionType == GameManager.MissionType.Solo_Mission)
			{
				// キャスティング回数
				if(info.castingRestriction > 0)
				{
					int nowCasting = Singleton<PlayerManager>.Instance.Player.GetCastingNum();
					mCastingNumResidue.text = (info.castingRestriction-nowCasting).ToString();
				}
			}
		}
	}

	/// <summary>
	/// Subscribes PushFishInfoButton to both the icon and the frame of one target and records their
	/// GameObjects at num, so a press on either opens the same fish. num must be 0 or 1 to fit
	/// mFishInfoButton.
	/// </summary>
	void InitButton(tk2dButton Icon, tk2dButton Frame, int num)
	{
		Icon.ButtonPressedEvent += PushFishInfoButton;
		Frame.ButtonPressedEvent += PushFishInfoButton;
		mFishInfoButton[num] = new FishInfoButton();
		mFishInfoButton[num].IconButton = Icon.gameObject;
		mFishInfoButton[num].FrameButton = Frame.gameObject;
	}

	// 現在のスコアを更新
	public void UpdateScore()
	{
		// フィッシング時のみ処理する
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			// Reads the mission info again rather than keeping state from Start. It relies on
			// Start having activated the matching panel and, for the kind row, filled
			// m_FishKindIconSprite. Each case overwrites only current-value texts.
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			// ミッションなら
			if (info.missionType == GameManager.MissionType.Solo_Mission)
			{
				// ミッション条件にあわせて処理を変更する
				switch ( info.conditionType )
				{
					case GameManager.ConditionType.Solo_FishNum:		// 数釣り
						if ( ( info.fishConditionType != GameManager.FishConditionType.Null && info.targetFishName.Length == 2 ) )
						{
							// ==================[ フレーム化 ]Ver2.0===============================
							for (int i=0; i<info.targetFishName.Length; i++)
							{
								// An Any target shows the count of all caught fish; a specific
								// target asks PlayerManager for that type only.
								if (info.targetFishName[i] == FishManager.FishType.Any)
									m_FishNumFrame[i].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum().ToString();
								else
									m_FishNumFrame[i].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(info.targetFishName[i]).ToString();
							}

							// ========================================================
						}
						else
						{
							if (info.targetFishName[0] == FishManager.FishType.Any)
								m_FishNumFrame[0].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum().ToString();
							else
								m_FishNumFrame[0].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(info.targetFishName[0]).ToString();
						}

						break;
					case GameManager.ConditionType.Solo_FishNumKide:
						if ( ( info.fishConditionType != GameManager.FishConditionType.Null && info.targetFishName.Length == 2 ) )
						{
							// ==================[ フレーム化 ]Ver2.0===============================
							for (int i=0; i<info.targetFishName.Length; i++)
							{
								if (info.targetFishName[i] == FishManager.FishType.Any)
									m_FishNumFrame[i].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum().ToString();
								else
									m_FishNumFrame[i].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(info.targetFishName[i]).ToString();
							}

							// ========================================================
						}
						else
						{
							// A specific single target writes that fish's count to frame 0. With
							// Any, one icon per caught kind is swapped to that kind's picture,
							// which needs m_FishKindIconSprite to hold at least getFishKindNum
							// entries.
							if (info.targetFishName[0] != FishManager.FishType.Any)
							{
								if (info.targetFishName[0] == FishManager.FishType.Any)
									m_FishNumFrame[0].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum().ToString();
								else
									m_FishNumFrame[0].mFishNumNow.text = Singleton<PlayerManager>.Instance.getFishNum(info.targetFishName[0]).ToString();
							}
							else
							{
								// 魚の数分ループ
								for (int i=0; i<Singleton<PlayerManager>.Instance.getFishKindNum(); i++)
								{
									// 種類もらって、画像差し替え
									m_FishKindIconSprite[i].SetSprite(m_FishIconName + ((int)Singleton<PlayerManager>.Instance.getFishKindType(i)).ToString("D2"));
								}
							}
						}
						break;
					case GameManager.ConditionType.Solo_FishTotalWeigtht:		// 総重量
						// Shows the caught total weight with two decimals, for all fish or only
						// for the first target's type.
						if (info.targetFishName[0] == FishManager.FishType.Any)
							mTotalWeightNow.text = Singleton<PlayerManager>.Instance.getTotalWeight().ToString("f2");
						else
							mTotalWeightNow.text = Singleton<PlayerManager>.Instance.getTotalWeight(info.targetFishName[0]).ToString("f2");
						break;
					case GameManager.ConditionType.Solo_FishWeigthtThatsAll:	// 重量制限
						for (int i=0; i<info.targetFishName.Length; i++)
						{
							// Counts through getFishNum with the locale-converted
							// necessaryFishWeight as an extra argument, over all fish for Any and
							// over the named type otherwise.
							if (info.targetFishName[i] == FishManager.FishType.Any)
								mOverWeightParameter[i].mFishNumNow.text =
									Singleton<PlayerManager>.Instance.getFishNum(Singleton<GameManager>.Instance.LocalizeInfo.GetLbsToGlamb( info.necessaryFishWeight )).ToString();
							else
								mOverWeightParameter[i].mFishNumNow.text =
									Singleton<PlayerManager>.Instance.getFishNum(info.targetFishName[i], Singleton<GameManager>.Instance.LocalizeInfo.GetLbsToGlamb( info.necessaryFishWeight )).ToString();
						}
						break;
					case GameManager.ConditionType.Solo_FishSize:
						for (int i=0; i<info.targetFishName.Length; i++)
						{
							// The flag passed to GetFtToLength is fixed within each branch: false
							// under Any and true for a named fish. The converted length is handed
							// to getFishNum_Length.
							if (info.targetFishName[i] == FishManager.FishType.Any )
							{
									m_OverSizeParameter[i].mFishNumNow.text =
									Singleton<PlayerManager>.Instance.getFishNum_Length(Singleton<GameManager>.Instance.LocalizeInfo.GetFtToLength( info.necessaryFishLength,  (info.targetFishName[i] != FishManager.FishType.Any))).ToString();
							}
							else
							{
								m_OverSizeParameter[i].mFishNumNow.text =
									Singleton<PlayerManager>.Instance.getFishNum_Length(info.targetFishName[i], Singleton<GameManager>.Instance.LocalizeInfo.GetFtToLength( info.necessaryFishLength, (info.targetFishName[i] != FishManager.FishType.Any))).ToString();
							}
						}
						break;
					case GameManager.ConditionType.Solo_FishSizeType:
						for (int i=0; i<info.targetFishName.Length; i++)
						{
							// Counts by the required size type, over every fish for Any or only
							// over the named type.
							if (info.targetFishName[i] == FishManager.FishType.Any)
								m_SizeTypeParameter[i].mFishNumNow.text =
									Singleton<PlayerManager>.Instance.getFishNum_SizeType(info.necessarySizeType).ToString();
							else
								m_SizeTypeParameter[i].mFishNumNow.text =
									Singleton<PlayerManager>.Instance.getFishNum_SizeType(info.targetFishName[i], info.necessarySizeType).ToString();
						}
						break;
				}
				
				// キャスティングの制限値
				if(info.castingRestriction > 0)
				{
					// Re-shows the casting panel and writes the remaining casts, so the value is
					// current right after a score change rather than only at the next frame.
					mCastingNum.SetActive(true);
					int nowCasting = Singleton<PlayerManager>.Instance.Player.GetCastingNum();
					mCastingNumResidue.text = (info.castingRestriction-nowCasting).ToString();
				}
			}
		}
	}

	/*
		GUI非表示処理
	*/
	public void HideSoloMissionUi(bool valFlag)
	{
		// フィッシング時のみ処理する
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			// valFlag true shows and false hides the panel chosen for the condition type; the
			// casting panel follows only when a restriction is set.
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			// ミッションなら
			if (info.missionType == GameManager.MissionType.Solo_Mission)
			{
				switch ( info.conditionType )
				{
					case GameManager.ConditionType.Solo_FishNum:		// 数釣り
						if ( info.fishConditionType == GameManager.FishConditionType.Null &&
							info.targetFishName.Length == 1 && info.targetFishName[0] == FishManager.FishType.Any )
						{
							mFishNum.SetActive(valFlag);
						}
						else
							mFishNum.SetActive(valFlag);
						break;
					case GameManager.ConditionType.Solo_FishNumKide:	// 数釣り
						// A single Any target with no fish condition toggles the kind-icon row;
						// every other mission toggles the count frames.
						if ( info.fishConditionType == GameManager.FishConditionType.Null &&
							info.targetFishName.Length == 1 && info.targetFishName[0] == FishManager.FishType.Any )
							mFishKindNum.SetActive(valFlag);
						else
							mFishNum.SetActive(valFlag);
						break;
					case GameManager.ConditionType.Solo_FishTotalWeigtht:		// 総重量
						mTotalWeight.SetActive(valFlag);
						break;
					case GameManager.ConditionType.Solo_FishWeigthtThatsAll:		// 重量
						mOverWeight.SetActive(valFlag);
						break;
					case GameManager.ConditionType.Solo_FishSize:		// 規定の大きさ
						m_OverSize.SetActive(valFlag);
						break;
					case GameManager.ConditionType.BossMission:		// ボス
						m_Boss.SetActive(valFlag);
						break;
					case GameManager.ConditionType.Solo_FishSizeType:		// 規定の大きさ
						m_SizeType.SetActive(valFlag);
						break;
				}
				
				// キャスティングの制限値
				if(info.castingRestriction > 0)
				{
					mCastingNum.SetActive(valFlag);
				}
			}
		}
	}

	/// <summary>
	/// Handler for the buttons wired by InitButton. It checks each target index for a matching icon
	/// or frame GameObject and takes that target's fish type, and if nothing matches the type stays
	/// Any. TargetInfo is then opened in Solo mode.
	/// </summary>
	void PushFishInfoButton(tk2dButton source )
	{
		MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
		FishManager.FishType type = FishManager.FishType.Any;
		for (int i=0; i<info.targetFishName.Length; i++)
		{
			if (mFishInfoButton[i].IconButton == source.gameObject)
			{
				type = info.targetFishName[i];	break;
			}
			if (mFishInfoButton[i].FrameButton == source.gameObject)
			{
				type = info.targetFishName[i];	break;
			}
		}
		// Set before Open is called, so the chosen type is in place by the time the popup opens.
		Singleton<TargetInfo>.Instance.FishType = type;

		Singleton<TargetInfo>.Instance.Open(TargetInfo.TargetInfoType.Solo);
	}
}
