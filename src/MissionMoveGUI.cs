/*
 * Shows a ranking panel for mission, VS and tournament play and animates the panels when first
 * place changes. Start builds one panel per competitor, player at index 0 and NPCs after, with a
 * name, avatar sprites and the score group the win condition needs. Each frame Update copies the
 * current and previous rankings from GameManager, takes a change, queues one later change, and
 * starts a move once NpcGetFishIconGUI is not animating. The move is a chain of steps, each naming
 * the next through FallBouncingAnimation.MethodName. RankUpEndMove ends it by draining the queue
 * or writing the ranking back as old, while UpdateScore rewrites the score labels every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UtageExtensions;


// ミッション順位変更アニメーション
public class MissionMoveGUI : Singleton<MissionMoveGUI> {
	/// <summary>
	/// Panels are indexed by competitor id: 0 is the player, and 1 upward are the NPCs in
	/// npcDataNum order, or NPC A and B in a tournament. The ranking arrays hold these ids by
	/// position, so m_MissionMove[ranking[k]] is the panel shown at position k.
	/// </summary>
	[SerializeField] private GameObject[] m_MissionMove;		// 順位パネル
	/// <summary>
	/// Score label objects per competitor id; UpdateScore writes to the Text component on each one,
	/// so each needs that component.
	/// </summary>
	[SerializeField] private GameObject[] m_MissionDisplayFishNum;		// ミッションの表示
	[SerializeField] private GameObject[] m_MissionDisplayWeight;		// ミッションの表示
	/// <summary>
	/// Filled in Start with the English or Japanese weight unit, for the same competitor index as
	/// the weight label.
	/// </summary>
	[SerializeField] private Text[] m_MissionDisplayWeightUnit;		// ミッションの表示	単位
	[SerializeField] private GameObject[] m_MissionDisplayLength;		// ミッションの表示
	[SerializeField] private GameObject[] m_MissionDisplayRank;		// ミッションの表示
	[SerializeField] private Text[] m_MissionDisplayLengthUnit;		// ミッションの表示	単位

	/// <summary>
	/// Renderers and texts that RenderEnabled switches together; their GameObjects stay active
	/// either way.
	/// </summary>
	[SerializeField] private MeshRenderer[] m_HideTexture;
	[SerializeField] private Text[] m_HideText;

	[SerializeField, Tooltip("顔アバター変更用")]
	private tk2dSprite[] mFaceTexture;							// 顔アバター変更用
	[SerializeField, Tooltip("服アバター変更用")]
	private tk2dSprite[] mClothesTexture;						// 服アバター変更用

	/// <summary>
	/// Local y offset for each rank row, 61 units apart before scaling. A row index outside 0 to 2
	/// throws IndexOutOfRangeException here. Start also uses mPosY[1] as the step between stacked
	/// panels.
	/// </summary>
	private readonly float[] mPosY = { 0.0f, -61.0f, -122.0f };		// 中央のY補正値

	/// <summary>
	/// Resting x column. Every x and y used for a move is multiplied by the panel's
	/// AutoScalePosition.Scale first, so with scale (2, 2) row 1 lies at y -122.
	/// </summary>
	private const float mPosX = 0.0f;			// 中央の位置
	/// <summary>
	/// x of the right-hand column a rising panel travels along; with scale.x 1.5 this is 75.
	/// </summary>
	private const float mMoveRight = 50.0f;	// 右の位置

	/// <summary>
	/// Duration given to every move in a sequence. RankUpStartMoveRight sets it to 0 when
	/// competitor 0 is the one rising and to mMoveRightTime otherwise.
	/// </summary>
	private float mMoveTime = 0.0f;			// 順位移動時間
	private const float mMoveRightTime = 0.5f;	// 右に移動する時間

	/// <summary>
	/// Competitor id of the panel that moved up, with -1 for none. RankUpStartMoveRight animates
	/// only when this is 0 or more.
	/// </summary>
	private int mRankUpIndex = 0;				// 上がった順位
	/// <summary>
	/// Row the rising panel ends on. RankUpStartMoveRight and RankUpEndMoveRight re-derive it from
	/// the latest ranking.
	/// </summary>
	private int mRankUpIndexMovePoint = 0;	// 上がった順位の移動先
	/// <summary>
	/// Row the rising panel held before the change; the first leg slides right along this row.
	/// </summary>
	private int mRankUpNowPoint = 0;			// 上がった順位の移動先

	/// <summary>
	/// Competitor ids of panels that dropped, paired slot by slot with the destination rows below.
	/// -1 marks an empty slot, and RankUpEndMove clears slot 0 after each sequence.
	/// </summary>
	private int[] mRankDownIndex = { -1, -1, -1 };			// 下がった順位
	/// <summary>
	/// Destination row for each down slot; it is read only when the matching id is not -1.
	/// </summary>
	private int[] mRankDownIndexMovePoint = { -1, -1, -1 };	// 下がった順位の移動先

	/// <summary>
	/// A second rising competitor, found after the first one was claimed. It goes straight to its
	/// row without the right-hand detour; -1 means none and is reset at the start of each sequence.
	/// </summary>
	private int mRankUpMiddleIndex = 0;				// 上がった順位
	private int mRankUpMiddleIndexMovePoint = 0;	// 上がった順位の移動先
	/// <summary>
	/// Old row of the middle riser. It is only recorded; the middle move uses just the destination
	/// row.
	/// </summary>
	private int mRankMiddleUpNowPoint = 0;			// 上がった順位の移動先

	/// <summary>
	/// Ranking arrays hold competitor ids by position, with index 0 as first place. Now and Old are
	/// refilled from GameManager each frame, Temp is the last ranking already taken or queued, and
	/// Cul and CulOld are the pair the running animation compares.
	/// </summary>
	[SerializeField] private int[] mMissionRankingNow= { -1, -1, -1 };	// 今の順位
	[SerializeField] private int[] mTempMissionRankingNow= { -1, -1, -1 };	// テンポラリ順位
	[SerializeField] private int[] mMissionRankingOld = { -1, -1, -1 };	// ひとつ前の順位
	[SerializeField] private int[] mCulMissionRanking = { -1, -1, -1 };	// さんしょう順位
	[SerializeField] private int[] mCulMissionRankingOld = { -1, -1, -1 };	// さんしょう順位
	/// <summary>
	/// True from the start of a move sequence until RankUpEndMove, or until RankUpStartMoveRight
	/// finds nothing to move. Update does not start another sequence while it is set.
	/// </summary>
	private bool mIsAnimetion = false;							// アニメーションしたかどうか
	/// <summary>
	/// Marks that the first rising competitor has been claimed during classification, so any
	/// further riser goes to the middle slot. It is cleared right after that pass.
	/// </summary>
	private bool mIsRankUp = false;							// ランクアップのフラグ
	/// <summary>
	/// Set when a ranking difference is taken for animation and kept until a sequence ends with
	/// nothing queued. While it is set, new differences go to mNextRank and SetUpdateRankingFlag is
	/// ignored.
	/// </summary>
	private bool mRankChangeFlag = false;

	/// <summary>
	/// Queue of pending rankings, indexed [row][position], with -1 for empty. Start builds it as
	/// one row of one slot, and RankUpEndMove drains it.
	/// </summary>
	private int[][] mNextRank = null;
	/// <summary>
	/// Row of mNextRank holding the pending ranking, -1 before anything is queued. It keeps its
	/// value after the slot is drained, so the slot's -1 is what marks the queue as empty.
	/// </summary>
	private int mNextRankIndex = -1;

	/// <summary>
	/// Gates ranking detection in Update. It ends up true only for VS missions and tournaments, so
	/// other modes only refresh scores.
	/// </summary>
	private bool mIsUpdate = false;

	/// <summary>
	/// Written in several places; in this class it is read only in UpdateFlag, right after being
	/// cleared.
	/// </summary>
	private bool mUpdateRankingFlag = false;
	private bool mUpdateRankingMiddleFlag = false;


	/// <summary>
	/// GameManager NPC ids for tournament panels 1 and 2, used to index TournamentReplayDataNpc for
	/// the name and avatar.
	/// </summary>
	private int mNpcAId = -1;
	private int mNpcBId = -1;				// トーナメントNpcId

	/// <summary>
	/// Setup runs only when GameStatus is Mission, VS or Tournament; otherwise every field keeps
	/// its initializer and mIsUpdate stays false.
	/// </summary>
	void Start () {

		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission
		   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS
		   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
		{
			// インデックス初期化
			mRankUpIndex = -1;
			mIsAnimetion = false;
			mUpdateRankingFlag = false;

			// Queue of one row with one slot, filled with -1 to mean empty.
			mNextRank = new int[1][];				//順位変動が1回以上あった場合に入れる箇所を0(一杯)にする
			for( int i = 0; i < 1; i++ ) {
				mNextRank[i] = new int[1];
				for( int j = 0; j < 1; j++ ) {
					mNextRank[i][j] = -1;
				}
			}
			mNextRankIndex = -1;

			mRankChangeFlag = false;

			// Turns ranking detection on provisionally; the else branch further down turns it off
			// when the mission is neither a VS mission nor a tournament.
			mIsUpdate = true;




			
			MissionInfoTbl.MissionInfo missionInformation = Singleton<GameManager>.Instance.GetMissionInformation;
			NPCInfoTbl npcInfoTbl = Singleton<NPCManager>.Instance.BaseNPCData.NpcInfoTable;
			// Panels are built only for a VS mission or a tournament. In a plain mission nothing
			// is activated and mIsUpdate is turned off.
			if( missionInformation.missionType == GameManager.MissionType.VS_Mission 
			   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
			{
				GameObject canvasObj;
				GameObject targetObj;

				// ランキングに必要な分だけ作る
				float fishNumY = 0.0f;	//AutoScalePosition設定の際に使用
				float fishNumXY = 0.0f;	//同上
				// Number of panels to set up, player included. Example: a VS mission with two
				// npcDataNum entries gives 3, so panels 0 to 2. Tournament status overrides this
				// with NpcMaxNum + 1, and if neither branch applies it stays 0 and the loop does
				// nothing.
				int start_i = 0;
				if( missionInformation.missionType == GameManager.MissionType.VS_Mission ) {

					if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission
					   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) 
					{
						start_i = missionInformation.npcDataNum.Length + 1;
					}
				}

				if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
				{
					// Tournament status wins even when the mission type is also VS_Mission,
					// because this assignment comes second.
					start_i = Bass3Define.NpcMaxNum + 1;
				}


				// Every index below start_i must exist in m_MissionMove, mFaceTexture,
				// mClothesTexture and the display arrays.
				for( int i = 0; i < start_i; i++ ) {
					m_MissionMove[i].SetActive( true );

					Vector2 scale = m_MissionMove[i].GetComponent<AutoScalePosition>().Scale;
					Vector3 pos = m_MissionMove[i].transform.position;
					// Stacks the panels downward by 61 per index, then scales. Example: world y
					// 10, panel 2, scale.y 1 gives (10 + 2 × -61) × 1 = -112 as the local y.
					m_MissionMove[i].transform.SetLocalPositionY( ( pos.y + ( i * mPosY[1] ) ) * scale.y );


					// プレイヤー以外の情報設定


					if( i != 0 ) {
						// Transform.Find returns null when the child is missing, so a panel
						// lacking "Canvas" or "missionRankerName" throws at .gameObject.
						canvasObj = m_MissionMove[i].transform.Find( "Canvas" ).gameObject;
						targetObj = canvasObj.transform.Find( "missionRankerName" ).gameObject;
						// In a tournament only panels 1 and 2 get a name and avatar, from NpcAId
						// and NpcBId; any higher panel keeps what it already shows.
						if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
							if( i == 1 ) {
								mNpcAId = Singleton<GameManager>.Instance.NpcAId;
								targetObj.GetComponent<AutoTextSetter>().LoadText( mNpcAId );
								
								// A null or empty name is only logged, and setup carries on with
								// the replay data's avatar numbers.
								if( Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayerName == null || Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].PlayerName == String.Empty ) 
								{
									Singleton<DebugManager>.Instance.DebugLog( "TournamentNPCError mNpcAId" );
								}
								
								//顔
								int faceNum = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].AvatarFace;
								// D3 pads to three digits, so face 12 gives "icon_character012"
								// and body 3 below gives "icon_character_body003".
								mFaceTexture[i].SetSprite( "icon_character" + faceNum.ToString( "D3" ) );
								
								//体
								int bodyNum = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcAId].AvatarBody;
								mClothesTexture[i].SetSprite( "icon_character_body" + bodyNum.ToString( "D3" ) );
							} else if( i == 2 ) {
								mNpcBId = Singleton<GameManager>.Instance.NpcBId;
								targetObj.GetComponent<AutoTextSetter>().LoadText( mNpcBId );
								
								if( Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayerName == null || Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].PlayerName == String.Empty ) 
								{
									Singleton<DebugManager>.Instance.DebugLog( "TournamentNPCError mNpcBId" );
								}
								
								//顔
								int faceNum = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].AvatarFace;
								mFaceTexture[i].SetSprite( "icon_character" + faceNum.ToString( "D3" ) );
								
								//体
								int bodyNum = Singleton<GameManager>.Instance.TournamentReplayDataNpc[mNpcBId].AvatarBody;
								mClothesTexture[i].SetSprite( "icon_character_body" + bodyNum.ToString( "D3" ) );
							}

						} else {
							// npcDataNum is offset by one because panel 0 is the player, so panel
							// 1 reads entry 0.
							targetObj.GetComponent<AutoTextSetter>().LoadText( missionInformation.npcDataNum[i - 1].npcActorNum );
							//過去DBのデフォルトネームがnpcDataNum内に登録されているのでLoadTextを使用している
							
							int faceNumber = npcInfoTbl.getFishInfo( missionInformation.npcDataNum[i - 1].npcActorNum ).npcFaceNumber;
							mFaceTexture[i].SetSprite( "icon_character" + faceNumber.ToString( "D3" ) );
							
							int clothesNumber = npcInfoTbl.getFishInfo( missionInformation.npcDataNum[i - 1].npcActorNum ).npcClothesNumber;
							mClothesTexture[i].SetSprite( "icon_character_body" + clothesNumber.ToString( "D3" ) );
						}
						
						
					} else {
						// プレイヤーの名前を入れる
						canvasObj = m_MissionMove[i].transform.Find( "Canvas" ).gameObject;
						targetObj = canvasObj.transform.Find( "missionRankerName" ).gameObject;
						// The player's name is written straight to Text rather than through
						// AutoTextSetter.
						targetObj.GetComponent<Text>().text = LanguageManager.Instance.NotJapaneseLanguage() ? 
							"Player" : "プレイヤー";
						
						
						// プレイヤーのアバターを設定する
						mFaceTexture[i].SetSprite( "icon_character_pl" );
						mClothesTexture[i].SetSprite( "icon_character_body_pl" );
					}
					
					//ミッション表示(訓練対戦とlvライバル)
					if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission
					   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) 
					{
						//ミッション表示位置調整
						switch( missionInformation.conditionType ) {
						case GameManager.ConditionType.VS_FishNum:
						case GameManager.ConditionType.VS_SpeedFishingNum:
							targetObj = canvasObj.transform.Find( "FishNum" ).gameObject;
							targetObj.SetActive( true );
							
							//順位名の表示位置調整
							if( i == 0 ) {
								fishNumY = targetObj.transform.Find( "missionRankerFish" ).gameObject.transform.position.y;
								fishNumXY = targetObj.transform.Find( "missionRankerFishX" ).gameObject.transform.position.y;
							} else {
								targetObj.transform.Find( "missionRankerFish" ).gameObject.transform.SetLocalPositionY(fishNumY);
								targetObj.transform.Find( "missionRankerFishX" ).gameObject.transform.SetLocalPositionY(fishNumXY);
								// The count number uses the same height as the x mark.
								targetObj.transform.Find( "missionRankerFishNum" ).gameObject.transform.SetLocalPositionY(fishNumXY);
							}
							
							break;

						case GameManager.ConditionType.VS_MaxWeight:
						case GameManager.ConditionType.VS_SpeedFishingWeight:
							targetObj = canvasObj.transform.Find( "Weight" ).gameObject;
							targetObj.SetActive( true );
							
							//順位名の表示位置調整
							if( i == 0 ) {
								fishNumY = targetObj.transform.Find( "missionRankerWeight" ).gameObject.transform.position.y;
								fishNumXY = targetObj.transform.Find( "missionRankerWeightUnit" ).gameObject.transform.position.y;
							} else {
								targetObj.transform.Find( "missionRankerWeight" ).gameObject.transform.SetLocalPositionY(fishNumY);
								targetObj.transform.Find( "missionRankerWeightUnit" ).gameObject.transform.SetLocalPositionY(fishNumXY);
							}
							
							// Scores in mission mode are not converted here; only the unit label
							// follows the language.
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_en;
							} else {
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_jp;
							}
							
							break;

						case GameManager.ConditionType.VS_MaxLength:
						case GameManager.ConditionType.VS_SpeedFishingLength:
							targetObj = canvasObj.transform.Find( "Length" ).gameObject;
							targetObj.SetActive( true );
							
							//順位名の表示位置調整
							if( i == 0 ) {
								fishNumY = targetObj.transform.Find( "missionRankerLength" ).gameObject.transform.position.y;
								fishNumXY = targetObj.transform.Find( "missionRankerLengthUnit" ).gameObject.transform.position.y;
							} else {
								targetObj.transform.Find( "missionRankerLength" ).gameObject.transform.SetLocalPositionY(fishNumY);
								targetObj.transform.Find( "missionRankerLengthUnit" ).gameObject.transform.SetLocalPositionY(fishNumXY);
							}
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_en;
							} else {
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_jp;
							}
							
							break;

						}
						
					} else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
						// Tournament panels choose the score group from the tournament condition
						// instead of the mission's condition type.
						switch( Singleton<GameManager>.Instance.GetTournamentData.condition ) {
						case GameManager.TournamentConditionType.TotalWeight:
							targetObj = canvasObj.transform.Find( "Weight" ).gameObject;
							targetObj.SetActive( true );
							
							//順位名の表示位置調整
							if( i == 0 ) {
								fishNumY = targetObj.transform.Find( "missionRankerWeight" ).gameObject.transform.position.y;
								fishNumXY = targetObj.transform.Find( "missionRankerWeightUnit" ).gameObject.transform.position.y;
							} else {
								targetObj.transform.Find( "missionRankerWeight" ).gameObject.transform.SetLocalPositionY(fishNumY);
								targetObj.transform.Find( "missionRankerWeightUnit" ).gameObject.transform.SetLocalPositionY(fishNumXY);
							}
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_en;
							} else {
								m_MissionDisplayWeightUnit[i].text = Bass3Define.WeightUnit_jp;
							}
							
							break;
							
						case GameManager.TournamentConditionType.FishNum:
							targetObj = canvasObj.transform.Find( "FishNum" ).gameObject;
							targetObj.SetActive( true );
							
							//順位名の表示位置調整
							if( i == 0 ) {
								fishNumY = targetObj.transform.Find( "missionRankerFish" ).gameObject.transform.position.y;
								fishNumXY = targetObj.transform.Find( "missionRankerFishX" ).gameObject.transform.position.y;
							} else {
								targetObj.transform.Find( "missionRankerFish" ).gameObject.transform.SetLocalPositionY(fishNumY);
								targetObj.transform.Find( "missionRankerFishX" ).gameObject.transform.SetLocalPositionY(fishNumXY);
								targetObj.transform.Find( "missionRankerFishNum" ).gameObject.transform.SetLocalPositionY(fishNumXY);
							}
							
							break;
						case GameManager.TournamentConditionType.MaxLength:
							targetObj = canvasObj.transform.Find( "Length" ).gameObject;
							targetObj.SetActive( true );
							
							//順位名の表示位置調整
							if( i == 0 ) {
								fishNumY = targetObj.transform.Find( "missionRankerLength" ).gameObject.transform.position.y;
								fishNumXY = targetObj.transform.Find( "missionRankerLengthUnit" ).gameObject.transform.position.y;
							} else {
								targetObj.transform.Find( "missionRankerLength" ).gameObject.transform.SetLocalPositionY(fishNumY);
								targetObj.transform.Find( "missionRankerLengthUnit" ).gameObject.transform.SetLocalPositionY(fishNumXY);
							}
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_en;
							} else {
								m_MissionDisplayLengthUnit[i].text = Bass3Define.LengthUnit_jp;
							}
							
							break;
						}
					}
				}
			} else {
				// Plain missions skip the ranking animation entirely, while UpdateScore still runs
				// each frame.
				mIsUpdate = false;
			}
		}
	}
	
	/// <summary>
	/// Ranking detection runs only while mIsUpdate is set; UpdateScore runs every frame regardless.
	/// </summary>
	void Update () {
		if( mIsUpdate ) {
			// CopyTo writes from index 0 and throws ArgumentException if the source is longer than
			// the destination, so these arrays must be at least as long as GameManager's rankings.
			Singleton<GameManager>.Instance.getRanking().CopyTo( mMissionRankingNow, 0 );
			Singleton<GameManager>.Instance.getRankingOld().CopyTo( mMissionRankingOld, 0 );
			
			
			//変更箇所を検索
			for( int i = 0; i < 1; i++ ) {
				if( mMissionRankingNow[i] != mMissionRankingOld[i] ) {
					//順位に変更があったらやるための処理
					if( !mRankChangeFlag ) {
						mRankChangeFlag = true;
						//前回貰ったミッションランキングを更新
						for( int j = 0; j < 1; j++ ) {
							mTempMissionRankingNow[j] = mMissionRankingNow[j];
							mCulMissionRanking[j] = mMissionRankingNow[j];
							mCulMissionRankingOld[j] = mMissionRankingOld[j];
						}
						break;
					}
					
					// A later difference seen while a change is pending is queued only if it is
					// new against both Temp and the queue. Example: old first 0 and now 2 is
					// taken; the next frame still shows 2, which equals Temp and is ignored; a
					// later 1 differs from Temp 2 and from queue -1, so row 0 is chosen.
					bool isNextRank = false;
					
					for( int j = 0; j < 1; j++ ) {
						for( int k = 0; k < 1; k++ ) {
							// この順位が前回もらったミッション順位と等しくないかチェック
							if( mTempMissionRankingNow[k] != mMissionRankingNow[k] &&
							   mNextRank[j][k] != mMissionRankingNow[k] ) {
								//次の枠が空じゃ無かった場合にやる処理---------------
								//指定のインデックスに入った状態にする---------------
								isNextRank = true;
								mNextRankIndex = j;
								
								// Setting j to its limit together with break exits both loops at
								// once.
								j = 1;
								break;
							}
						}
					}
					
					if( isNextRank ) {
						//指定のインデックスにまだ何も入ってなかった場合にやる処理---
						//mNextRankには何も入っていない状態にしておく
						for( int j = 0; j < 1; j++ ) {
							// Only an empty slot is filled, so a queued value stays until
							// RankUpEndMove drains it. Temp follows along so the same value is not
							// queued again.
							if( mNextRank[mNextRankIndex][j] == -1 ) {
								mNextRank[mNextRankIndex][j] = mMissionRankingNow[j];
								mTempMissionRankingNow[j] = mMissionRankingNow[j];
							}
						}
					}
					
				}
			}
			
			if( mRankChangeFlag ) {
				if( !mIsAnimetion ) {
					// Waits until the fish icon animation has stopped so the two do not overlap;
					// while the change is pending, this check repeats every frame.
					if( !Singleton<NpcGetFishIconGUI>.Instance.AnimationFlag ) {
						mIsAnimetion = true;
						
						// The middle riser slot starts empty for each sequence; the classification
						// below may fill it.
						mRankUpMiddleIndex = -1;
						mRankUpMiddleIndexMovePoint = -1;
						mRankMiddleUpNowPoint = -1;
						
						// Suppose a competitor sits at new position i and old position j. If j is
						// less than i it dropped and takes the first free down slot; if j is
						// greater than i it rose, the first riser fills mRankUp* and any later one
						// fills mRankUpMiddle*.
						for( int i = 0; i < 1; i++ ) {
							for( int j = 0; j < 1; j++ ) {
								// この順位が前回もらったミッション順位と等しいかチェック
								if( mCulMissionRanking[i] == mCulMissionRankingOld[j] ) {
									//前回からの順位以降を見て上がったのか下がったのかを判定
									//前よりも順位が下がったよ
									if( j - i < 0 ) {
										for( int k = 0; k < 1; k++ ) {
											if( mRankDownIndex[k] == -1 ) {
												mRankDownIndex[k] = mCulMissionRankingOld[j];	//下がった順位の名前
												mRankDownIndexMovePoint[k] = i;				//どの時間配列に入っているか
												break;
											}
										}
										//前よりも順位が上がったよ
									} else if( j - i > 0 && !mIsRankUp ) {
										mRankUpIndex = mCulMissionRankingOld[j];	//上がった順位の名前
										mRankUpIndexMovePoint = i;				//どの時間配列に入っているか
										
										mRankUpNowPoint = j;
										//ランクアップした順位を移動させる移動つきの場所を確保する
										//次のをランクアップでつくる
										mIsRankUp = true;
										break;
										//前よりも順位が上がったよ RankUpで確保されてたらとる
									} else if( j - i > 0 && mIsRankUp ) {
										mRankUpMiddleIndex = mCulMissionRankingOld[j];	//上がった順位の名前
										mRankUpMiddleIndexMovePoint = i;					//どの時間配列に入っているか
										
										mRankMiddleUpNowPoint = j;
										//順位の変動なし
									} else if( j - i == 0 ) {
									}
								}
							}
						}
						
						// Cleared so the next sequence can claim a new primary riser.
						if( mIsRankUp ) {
							mIsRankUp = false;
						}
						
						//順位変更
						//順位の名前をスプライトで変えるだけ
						if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission
						   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) 
						{
							MissionInfoTbl.MissionInfo missionInformation = Singleton<GameManager>.Instance.GetMissionInformation;
							NPCInfoTbl npcInfoTbl = Singleton<NPCManager>.Instance.BaseNPCData.NpcInfoTable;
							// ランキング番号のままだと０番が１位表示にならないため、順位に変換して表示する
							for( int j = 0; j < missionInformation.npcDataNum.Length + 1; j++ ) {
								int rankNum = 0;
								//0はplayerで、他のNPCは1,2,3,…とあるのでNPCデータテーブルの位置より一つ小さくなるよ
								for( int k = 0; k < missionInformation.npcDataNum.Length + 1; k++ ) {
									// この順位が前回もらったミッション順位と等しいかチェック
									if( j == mCulMissionRanking[k] ) {
										rankNum = k + 1;
									}
								}
								m_MissionDisplayRank[j].GetComponent<tk2dSprite>().SetSprite( "num_b_" + rankNum );
							}
						} else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
							// The tournament runs the same lookup over NpcMaxNum + 1 competitors.
							for( int j = 0; j < Bass3Define.NpcMaxNum + 1; j++ ) {
								int rankNum = 0;
								//0はplayerで、他のNPCは1,2,3,…とあるのでNPCデータテーブルの位置より一つ小さくなるよ
								for( int k = 0; k < Bass3Define.NpcMaxNum + 1; k++ ) {
									// この順位が前回もらったミッション順位と等しいかチェック
									if( j == mCulMissionRanking[k] ) {
										rankNum = k + 1;
									}
								}
								m_MissionDisplayRank[j].GetComponent<tk2dSprite>().SetSprite( "num_b_" + rankNum );
							}
						}
						
						// Starts the first leg, or ends the sequence at once when no rising
						// competitor is set.
						RankUpStartMoveRight( mMissionRankingNow );
					}
				}
			} else {
				// With no change pending, the fish icon animation is restarted every frame.
				Singleton<NpcGetFishIconGUI>.Instance.ReStartAnimation();
			}
		}
		
		//普通に毎回更新
		UpdateScore();
	}
	
	//順位確認のフラグ
	public void UpdateFlag() {
		// Because the flag is cleared first, every call asks GameManager to recompute the ranking
		// and leaves the flag set.
		mUpdateRankingFlag = false;
		
		//順位更新チェック
		if( !mUpdateRankingFlag ) {
			mUpdateRankingFlag = true;
			Singleton<GameManager>.Instance.UpdateMissionRanking();	//順位の更新
		}
	}


	/// <summary>
	/// Toggling enabled hides the renderers and texts while their GameObjects and this script keep
	/// running.
	/// </summary>
	public void RenderEnabled( bool valFlag )
	{
		for( int i=0;i<m_HideTexture.Length;++i )
		{
			m_HideTexture[i].enabled = valFlag;
		}
		for( int i=0;i<m_HideText.Length;++i )
		{
			m_HideText[i].enabled = valFlag;
		}
	}


	//ミッションのスコア更新
	void UpdateScore() {
		if( Singleton<NPCManager>.Instance == null ) {
			//シーン変えた後（トーナメントに行ったとき）はNPCManagerが破棄されていて参照できないのでここで返す
			return;
		}

		// Scratch values shared by every branch; each branch assigns them before reading.
		float fishWeightGlamb = 0;
		
		float maxWeight = 0;
		int scoreWeight = 0;
		float scoreWeightNew = 0;
		
		float maxLength = 0;
		int scoreLength = 0;
		float scoreLengthNew = 0.0f;
		
		
		// フラグによって表示あり、なし
		
		//0のMissionMove～はプレイヤー,1,2,...はNPC名を入れている
		
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission
		   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) 
		{
			MissionInfoTbl.MissionInfo missionInformation = Singleton<GameManager>.Instance.GetMissionInformation;
			NPCInfoTbl npcInfoTbl = Singleton<NPCManager>.Instance.BaseNPCData.NpcInfoTable;
			// Loops over the player and every NPC in npcDataNum, so the display arrays need that
			// many entries.
			for( int i = 0; i < missionInformation.npcDataNum.Length + 1; i++ ) {
				// 表示の更新
				//ミッション表示(訓練対戦とlvライバル)
				switch( missionInformation.conditionType ) {
				case GameManager.ConditionType.VS_FishNum:
				case GameManager.ConditionType.VS_SpeedFishingNum:
					//ミッションの条件を全部単位はグラムで統一。
					fishWeightGlamb = Singleton<GameManager>.Instance.LocalizeInfo.GetLbsToGlamb( missionInformation.necessaryFishWeight );
					
					if( i == 0 ) {
						// targetFishName[0] being Any selects the all-fish query; otherwise the
						// whole target list is passed. An empty targetFishName throws
						// IndexOutOfRangeException here.
						if( missionInformation.targetFishName[0] == FishManager.FishType.Any ) {
							//スコアはグラムで持っていて、表示の時にスコアを変換させました。
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum( fishWeightGlamb ).ToString();
						} else {
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum( missionInformation.targetFishName, fishWeightGlamb ).ToString();
						}
						
					} else {
						if( missionInformation.targetFishName[0] == FishManager.FishType.Any ) {
							// NPC queries take i - 1 because panel 0 is the player.
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i - 1, fishWeightGlamb ).ToString();
						} else {
							int tempNpcFish = 0;
							tempNpcFish += Singleton<NPCManager>.Instance.getFishNum( i - 1, missionInformation.targetFishName, fishWeightGlamb );

							m_MissionDisplayFishNum[i].GetComponent<Text>().text = tempNpcFish.ToString();	
						}
						
					}
					break;
				case GameManager.ConditionType.VS_MaxWeight:
				case GameManager.ConditionType.VS_SpeedFishingWeight:
					if( i == 0 ) {
						if( missionInformation.targetFishName[0] == FishManager.FishType.Any ) {
							maxWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
							//小数点第二位
							scoreWeightNew = Utility.ToHalfAdjust( maxWeight, 2 );
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						} else {
							//show のときにtargetFishNameを参照できなくなる方法を取っているようなので、targetFishNameを使う。
							float w = 0.0f;
							// Weights for every target fish type are added into one total.
							for( int j = 0; j < missionInformation.targetFishName.Length; j++ ) {
								w += Singleton<PlayerManager>.Instance.getTotalWeight( missionInformation.targetFishName[j] );
							}
							maxWeight = w;
							//小数点第二位
							scoreWeightNew = Utility.ToHalfAdjust( maxWeight, 2 );
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						}
						//---------------------------------------
					} else {
						//---------------------------------------
						if( missionInformation.targetFishName[0] == FishManager.FishType.Any ) {
							maxWeight = Singleton<NPCManager>.Instance.getTotalWeight( i - 1 );
							//小数点第二位
							scoreWeightNew = Utility.ToHalfAdjust( maxWeight, 2 );
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						} else {
							//show のときにtargetFishNameを参照できなくなる方法を取っているようなので、targetFishNameを使う。
							float npcWeight = 0.0f;
							for( int j = 0; j < missionInformation.targetFishName.Length; j++ ) {
								npcWeight += Singleton<NPCManager>.Instance.getTotalWeight( i - 1, missionInformation.targetFishName[j] );
							}
							maxWeight = npcWeight;
							// Truncates to two decimals: 3.456 × 100 = 345.6, the cast gives 345,
							// and dividing by 100 gives 3.45, shown as "3.45". The cast truncates
							// toward zero, so -1.239 shows "-1.23".
							scoreWeight = (int)( maxWeight * 100.0f );
							scoreWeightNew = scoreWeight / 100.0f;
							//小数点第二位
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						}
					}
					
					break;
				case GameManager.ConditionType.VS_MaxLength:
				case GameManager.ConditionType.VS_SpeedFishingLength:
					if( i == 0 ) {
						if( missionInformation.targetFishName[0] == FishManager.FishType.Any ) {
							maxLength = Singleton<PlayerManager>.Instance.getMaxLength();
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						} else {
							//show のときにtargetFishNameを参照できなくなる方法を取っているようなので、targetFishNameを使う。
							float maxL = 0.0f;
							// Adds getMaxLength for each target type, so values of 30.5 and 40.2
							// display as "70.70".
							for( int j = 0; j < missionInformation.targetFishName.Length; j++ ) {
								maxL += Singleton<PlayerManager>.Instance.getMaxLength( missionInformation.targetFishName[j] );
							}
							maxLength = maxL;
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						}
						//---------------------------------------
					} else {
						//---------------------------------------
						if( missionInformation.targetFishName[0] == FishManager.FishType.Any ) {
							maxLength = Singleton<NPCManager>.Instance.getMaxLength( i - 1 );
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						} else {
							//show のときにtargetFishNameを参照できなくなる方法を取っているようなので、targetFishNameを使う。
							float maxL = 0.0f;
							for( int j = 0; j < missionInformation.targetFishName.Length; j++ ) {
								maxL += Singleton<NPCManager>.Instance.getMaxLength( i - 1, missionInformation.targetFishName[j] );
							}
							maxLength = maxL;
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						}
					}
					
					break;
				}
			}
		} else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
			// Tournament scores cover the player and NpcMaxNum NPCs, however many panels Start
			// filled in.
			for( int i = 0; i < Bass3Define.NpcMaxNum + 1; i++ ) {
				// 表示の更新
				switch( Singleton<GameManager>.Instance.GetTournamentData.condition ) {
				case GameManager.TournamentConditionType.TotalWeight:
					if( i == 0 ) {
						if( Singleton<GameManager>.Instance.GetTournamentData.target[0] == FishManager.FishType.Any ) {
							// Tournament weight and length are converted for US English here,
							// unlike mission mode, where only the unit label changes.
							maxWeight = Singleton<PlayerManager>.Instance.getTournamentTotalWeightTop3();
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								// Multiplied by Bass3Define.OneLbs before truncation, so the two
								// displayed decimals are in the converted unit.
								maxWeight *= Bass3Define.OneLbs;	//ポンドに
							}
							
							scoreWeight = (int)( maxWeight * 100.0f );
							scoreWeightNew = scoreWeight / 100.0f;
							//小数点第二位
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						} else {
							maxWeight = Singleton<PlayerManager>.Instance.getTournamentTotalWeightTop3( Singleton<GameManager>.Instance.GetTournamentData.target );
							
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								maxWeight *= Bass3Define.OneLbs;	//ポンドに
							}
							
							scoreWeight = (int)( maxWeight * 100.0f );
							scoreWeightNew = scoreWeight / 100.0f;
							//小数点第二位
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						}
						//---------------------------------------
					} else {
						//---------------------------------------
						if( Singleton<GameManager>.Instance.GetTournamentData.target[0] == FishManager.FishType.Any ) {
							maxWeight = Singleton<NPCManager>.Instance.getTournamentTotalWeightTop3( i - 1 );
							
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								maxWeight *= Bass3Define.OneLbs;	//ポンドに
							}
							
							scoreWeight = (int)( maxWeight * 100.0f );
							scoreWeightNew = scoreWeight / 100.0f;
							//小数点第二位
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						} else {
							maxWeight = Singleton<NPCManager>.Instance.getTournamentTotalWeightTop3( i - 1, Singleton<GameManager>.Instance.GetTournamentData.target );
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								maxWeight *= Bass3Define.OneLbs;	//ポンドに
							}
							
							scoreWeight = (int)( maxWeight * 100.0f );
							scoreWeightNew = scoreWeight / 100.0f;
							//小数点第二位
							m_MissionDisplayWeight[i].GetComponent<Text>().text = scoreWeightNew.ToString( "f2" );
						}
						//---------------------------------------
					}
					
					break;
					
				case GameManager.TournamentConditionType.FishNum:
					if( i == 0 ) {
						if( Singleton<GameManager>.Instance.GetTournamentData.target[0] == FishManager.FishType.Any ) {
							// With Any as the target the plain count is shown; otherwise the
							// tournament's whole target list is passed.
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum().ToString();
						} else if( Singleton<GameManager>.Instance.GetTournamentData.target[0] != FishManager.FishType.Any ) {
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<PlayerManager>.Instance.getFishNum( Singleton<GameManager>.Instance.GetTournamentData.target ).ToString();
						} else {
							Singleton<DebugManager>.Instance.DebugLog( "MissionMoveGUI UpdateScore case GameManager.ConditionType.VS_FishNum if( i == 0 )" );
						}
						
						//--------------------------
					} else {
						//--------------------------
						if( Singleton<GameManager>.Instance.GetTournamentData.target[0] == FishManager.FishType.Any ) {
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i - 1 ).ToString();
						} else {
							m_MissionDisplayFishNum[i].GetComponent<Text>().text = Singleton<NPCManager>.Instance.getFishNum( i - 1, Singleton<GameManager>.Instance.GetTournamentData.target ).ToString();
						}
						
						//--------------------------
					}
					break;
					
				case GameManager.TournamentConditionType.MaxLength:
					if( i == 0 ) {
						if( Singleton<GameManager>.Instance.GetTournamentData.target[0] == FishManager.FishType.Any ) {
							maxLength = Singleton<PlayerManager>.Instance.getMaxLength();
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								// Divided by Bass3Define.OneInch for US English before truncating
								// to two decimals.
								maxLength /= Bass3Define.OneInch;	//インチに
							}
							
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						} else {
							maxLength = Singleton<PlayerManager>.Instance.getMaxLength( Singleton<GameManager>.Instance.GetTournamentData.target );
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								maxLength /= Bass3Define.OneInch;	//インチに
							}
							
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						}
						//---------------------------------------
					} else {
						//---------------------------------------
						if( Singleton<GameManager>.Instance.GetTournamentData.target[0] == FishManager.FishType.Any ) {
							maxLength = Singleton<NPCManager>.Instance.getMaxLength( i - 1 );
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								maxLength /= Bass3Define.OneInch;	//インチに
							}
							
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						} else if( Singleton<GameManager>.Instance.GetTournamentData.target[0] != FishManager.FishType.Any ) {
							maxLength = Singleton<NPCManager>.Instance.getMaxLength( i - 1, Singleton<GameManager>.Instance.GetTournamentData.target );
							
							if( LanguageManager.Instance.CheckUSAEnglish() ) {
								maxLength /= Bass3Define.OneInch;	//インチに
							}
							
							scoreLength = (int)( maxLength * 100.0f );
							scoreLengthNew = scoreLength / 100.0f;
							//小数点第二位
							m_MissionDisplayLength[i].GetComponent<Text>().text = scoreLengthNew.ToString( "f2" );
						} else {
							Singleton<DebugManager>.Instance.DebugLog( "MissionMoveGUI UpdateScore case GameManager.ConditionType.VS_MaxLength" );
						}
					}
					
					break;
				}
			}
		}
	}
	
	//ランクが上がったくんが右に行くアニメーション開始
	void RankUpStartMoveRight( int[] missionRankingNow ) {
		// Competitor 0 rising gets a duration of 0 for the whole sequence; any other competitor
		// gets mMoveRightTime.
		if( mRankUpIndex == 0 ) {
			mMoveTime = 0.0f;
		} else {
			mMoveTime = mMoveRightTime;
		}
		
		//呼出し用インデックス値がどの順位に属しているか
		int ranknum = 0;
		// Finds the rising competitor's current position; if it is absent, ranknum stays 0 and the
		// panel heads for row 0.
		for( int i = 0; i < missionRankingNow.Length; i++ ) {
			if( missionRankingNow[i] == mRankUpIndex ) {
				ranknum = i;
				break;
			}
		}
		
		//ランクが変わっていればランク変更
		if( ranknum != mRankUpIndexMovePoint ) {
			mRankUpIndexMovePoint = ranknum;
		}
		
		//ランキングが上がっていったときは右に移動しまーす
		if( mRankUpIndex >= 0 ) {
			Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mMoveRight * scale.x, mPosY[mRankUpNowPoint] * scale.y ) );
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().MethodName = "RankUpAndRankDownMoveStart";
			m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
		} else {
			//ランクアップなかったらアニメーションスタート時のことをしてあげない
			mIsAnimetion = false;
			mRankChangeFlag = false;
			
			mUpdateRankingFlag = false;
		}
	}
	
	//ランクアップして、右に移動するやつ
	public void RankUpEndMoveRight() {
		//--------------
		Singleton<GameManager>.Instance.getRanking().CopyTo( mMissionRankingNow, 0 );
		
		//呼出し用インデックス値がどの順位に属しているか
		int ranknum = 0;
		// Re-reads the ranking so that a change during the first leg redirects the destination
		// row; an id that is absent gives row 0.
		for( int i = 0; i < mMissionRankingNow.Length; i++ ) {
			if( mMissionRankingNow[i] == mRankUpIndex ) {
				ranknum = i;
				break;
			}
		}
		
		//ランクが変わっていればランク変更
		if( ranknum != mRankUpIndexMovePoint ) {
			mRankUpIndexMovePoint = ranknum;
		}
		//--------------
		
		Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
		//ランキングが上がっていったときは右に移動しまーす
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetAnimCount( 0 );
		// Second leg: move vertically along the right-hand column from the old row to the new one,
		// after resetting the animation count to 0. RankUpEndMoveUp comes next.
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartPosition( new Vector3( mMoveRight * scale.x, mPosY[mRankUpNowPoint] * scale.y, 0.0f ) );	// 開始位置
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mMoveRight * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y ) );			//目的位置
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().MethodName = "RankUpEndMoveUp";
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
	}
	
	//右に移動し終わったランクアップくんを自分の場所に移動
	void RankUpEndMoveUp() {
		// Third leg: slide left from the right-hand column back to the resting column on the
		// destination row, then go on to RankUpEndMove.
		Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartPosition( new Vector3( mMoveRight * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y, 0.0f ) );	// 開始位置
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mPosX * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y ) );					//目的位置
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().MethodName = "RankUpEndMove";
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartAnimation();
	}
	
	//右に移動し終わったランクアップくんを自分の場所に移動が終わったら呼ばれる
	void RankUpEndMove() {
		// ミッション順位表示
		for( int i = 0; i < Bass3Define.NpcMaxNum + 1; i++ ) {
			// Refreshes every rank sprite from mMissionRankingNow, which must hold NpcMaxNum + 1
			// entries for this loop. Example: [1, 0, 2] shows competitor 0 as "num_b_2" and
			// competitor 1 as "num_b_1".
			int rankNum = 0;
			//0はplayerで、他のNPCは1,2,3,…とあるのでNPCデータテーブルの位置より一つ小さくなるよ
			for( int j = 0; j < Bass3Define.NpcMaxNum + 1; j++ ) {
				// この順位が前回もらったミッション順位と等しいかチェック
				if( i == mMissionRankingNow[j] ) {
					rankNum = j + 1;
				}
			}
			m_MissionDisplayRank[i].GetComponent<tk2dSprite>().SetSprite( "num_b_" + rankNum );
		}
		
		// 時間短縮の為移動中一位が変わったらそっちに合わせちゃう
		Vector2 scale = m_MissionMove[mRankUpIndex].GetComponent<AutoScalePosition>().Scale;
		// Snaps the rising panel exactly onto its resting spot at the current destination row.
		m_MissionMove[mRankUpIndex].GetComponent<FallBouncingAnimation>().StartPosition( (Vector2)new Vector2( mPosX * scale.x, mPosY[mRankUpIndexMovePoint] * scale.y ) );
		
		// Clears down slot 0 so the next classification can fill it.
		for( int i = 0; i < 1; i++ ) {
			mRankDownIndex[i] = -1;
			mRankDownIndexMovePoint[i] = -1;
		}
		
		// Cleared here, and set again below if a queued ranking is taken.
		mRankChangeFlag = false;
		
		// 次の順位を記憶しておいたリストに次のがあるか確認
		for( int j = 0; j < 1; j++ ) {
			// A queued ranking becomes current: Cul shifts into CulOld, the queue slot empties,
			// and mRankChangeFlag stays set, so the next Update starts another sequence once
			// mIsAnimetion is false.
			if( mNextRankIndex != -1 && mNextRank[mNextRankIndex][j] != -1 ) {
				mMissionRankingNow[j] = mNextRank[mNextRankIndex][j];
				mTempMissionRankingNow[j] = mNextRank[mNextRankIndex][j];
				
				mCulMissionRankingOld[j] = mCulMissionRanking[j];
				mCulMissionRanking[j] = mMissionRankingNow[j];
				
				mNextRank[mNextRankIndex][j] = -1;
				
				mRankChangeFlag = true;
				//次の順位を再度チェックするためにもどってくる
			}
		}
		
		// 終了
		if( !mRankChangeFlag ) {
			// With nothing queued, the current first place is written into GameManager's old
			// ranking so that Update stops seeing a difference.
			for( int i = 0; i < 1; i++ ) {
				Singleton<GameManager>.Instance.getRankingOld()[i] = mMissionRankingNow[i];
			}
		}
		
		// The sequence is over, so Update may start another one.
		mIsAnimetion = false;
		mUpdateRankingFlag = false;
		
		//プレイヤーアイコンを右から
		Singleton<NpcGetFishIconGUI>.Instance.ReStartAnimation();
	}
	
	//上がった順位が右側から自分の場所移動が終わったら呼ばれる
	void RankUpAndRankDownMoveStart() {
		// ランクアップくん右から移動
		RankUpEndMoveRight();
		// ランクダウンくん呼び
		RankDownMove();
		//順位変化時途中上位ランクアップくん
		MiddleRankUpMove();
	}
	
	// ミッション順位途中にランクが変わった人が居る場合移動
	void MiddleRankUpMove() {
		// 変動したのがあるかどうか
		if( mRankUpMiddleIndex != -1 ) {
			// 移動アニメーションスタート
			Vector2 scale = m_MissionMove[mRankUpMiddleIndex].GetComponent<AutoScalePosition>().Scale;
			// The middle riser moves straight to its row in the resting column with the same
			// duration, then MiddleRankUpEndMove runs.
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mPosX * scale.x, mPosY[mRankUpMiddleIndexMovePoint] * scale.y ) );					//目的位置
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().MethodName = "MiddleRankUpEndMove";														//移動し終わったら呼ぶ	メソッド名
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().StartAnimation();																	//アニメーションスタート
		}
	}
	
	//ミッション順位途中にランクが変わった人が移動し終わったら呼ばれる
	void MiddleRankUpEndMove() {
		// 変動したのがあるかどうか
		if( mRankUpMiddleIndex != -1 ) {
			// 時間短縮の為移動中一位が変わったらそっちに合わせちゃう
			Vector2 scale = m_MissionMove[mRankUpMiddleIndex].GetComponent<AutoScalePosition>().Scale;
			// Snaps the middle riser exactly onto its resting spot.
			m_MissionMove[mRankUpMiddleIndex].GetComponent<FallBouncingAnimation>().StartPosition( (Vector2)new Vector2( mPosX * scale.x, mPosY[mRankUpMiddleIndexMovePoint] * scale.y ) );
		}
	}
	
	// ミッションランク低下で移動くん
	void RankDownMove() {
		// 変動する順位があるかどうかチェック
		for( int i = 0; i < 1; i++ ) {
			// 変動する順位があった場合下がる
			if( mRankDownIndex[i] != -1 ) {
				// 下がった順位の移動処理開始
				Vector2 scale = m_MissionMove[mRankDownIndex[i]].GetComponent<AutoScalePosition>().Scale;
				// A dropped panel moves to its new row in the resting column; only down slot 0 is
				// scanned.
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().SetTargetPos( new Vector2( mPosX * scale.x, mPosY[mRankDownIndexMovePoint[i]] * scale.y ) );					//目的位置
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().SetMoveTime( mMoveTime );
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().MethodName = "RankDownEndMove";												//移動し終わったら呼ぶ	メソッド名
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().StartAnimation();															//アニメーションスタート
			}
		}
	}
	
	// ミッションランク低下で移動くん移動終わったら
	void RankDownEndMove() {
		for( int i = 0; i < 1; i++ ) {
			if( mRankDownIndex[i] != -1 ) {
				Vector2 scale = m_MissionMove[mRankDownIndex[i]].GetComponent<AutoScalePosition>().Scale;
				// Snaps the dropped panel exactly onto its resting spot.
				m_MissionMove[mRankDownIndex[i]].GetComponent<FallBouncingAnimation>().StartPosition( (Vector2)new Vector2( mPosX * scale.x, mPosY[mRankDownIndexMovePoint[i]] * scale.y ) );
			}
		}
	}

	/// <summary>
	/// Lets other code read or clear the in-progress flag. Clearing it lets Update start a new
	/// sequence even while moves are still running.
	/// </summary>
	public bool IsAnimetion{
		get {
			return mIsAnimetion;
		}
		set {
			mIsAnimetion = value;	
		}
	}

	/// <summary>
	/// Ignored while a change is pending, so callers cannot alter the flag in the middle of a
	/// sequence.
	/// </summary>
	public void SetUpdateRankingFlag( bool valFlag ) {
		if( !mRankChangeFlag ) {
			mUpdateRankingFlag = valFlag;
		}	
	}

	// 順位表示を現在の順位に強制的に合わせる
	public void SetForcingRanking(){
		// トーナメントの時のみ
		if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tournament ) {
			// Other modes keep only the animated path.
			return;
		}

		// The panel positions, the old ranking and the rank sprites below are all reset from this
		// fresh copy.
		Singleton<GameManager>.Instance.getRanking().CopyTo( mMissionRankingNow, 0 );

		// 移動中にランクが変わる可能性があるので移動中の動作を全て停止する
		for( int i = 0; i < 1; i++ ){
			// Removing the iTween component stops whatever tween it is running; only panel 0 is
			// visited.
			DestroyImmediate( m_MissionMove[i].GetComponent<iTween>() );
		}

		// ランキングの一位表示のため停止した位置を最新のに補正
		for( int i = 0; i < 1; i++ ) {
			// Places the competitor at position 0 on row 0 in the resting column; a -1 entry is
			// skipped.
			if( mMissionRankingNow[i] != -1 ) { 
				Vector2 scale = m_MissionMove[mMissionRankingNow[i]].GetComponent<AutoScalePosition>().Scale;

				Vector3 wkPosition = m_MissionMove[mMissionRankingNow[i]].transform.localPosition;
				// Example: with scale (1, 1), position 0 gives y 0 × 1 = 0 and x 0.
				wkPosition.y = mPosY[i] * scale.y;
				wkPosition.x = mPosX * scale.x;

				// localPosition returns a Vector3 copy, so the edited value has to be assigned
				// back to take effect.
				m_MissionMove[mMissionRankingNow[i]].transform.localPosition = wkPosition;
			}
		}

		// Old値も最新に上書き
		for( int i = 0; i < 1; i++ ) {
			// Overwriting GameManager's old ranking keeps Update from seeing a difference and
			// starting an animation for this ranking.
			Singleton<GameManager>.Instance.getRankingOld()[i] = mMissionRankingNow[i];
		}
		
		// ミッション順位表示
		for( int i = 0; i < Bass3Define.NpcMaxNum + 1; i++ ) {
			// Uses the same rank sprite lookup as RankUpEndMove: a competitor found at position j
			// shows "num_b_" plus j + 1.
			int rankNum = 0;
			//0はplayerで、他のNPCは1,2,3,…とあるのでNPCデータテーブルの位置より一つ小さくなるよ
			for( int j = 0; j < Bass3Define.NpcMaxNum + 1; j++ ) {
				// この順位が前回もらったミッション順位と等しいかチェック
				if( i == mMissionRankingNow[j] )
				{
					rankNum = j + 1;
				}
			}
			m_MissionDisplayRank[i].GetComponent<tk2dSprite>().SetSprite("num_b_" + rankNum);
		}
	}
}
