/*
 * Shows the tournament result window and pays out its reward. openRewardWindow formats the rank,
 * picks a trophy tier, coin amount and localized texts from the rank, records the trophy, adds the
 * coins and, during a coin-race event, also adds them to the event score when this tournament
 * falls in the event period. TouchShareButton hides the buttons while sharing and closes the
 * window two seconds later; closeRewardWindow closes it at once. OpenFilter and UpdateFade darken
 * the screen behind it through a tween.
 */
using UnityEngine;
using System.Collections;

/*******************************************************************************
 * @brief			報酬画面を管理するスクリプト
 *
 ******************************************************************************/
public class RewardWindowGUI : MonoBehaviour
{
	[SerializeField] GameObject	mFilter;		// フィルター
	[SerializeField] GameObject	mParent;		// ペアレント

	// リワードウィンドウ関連
	[SerializeField]	UnityEngine.UI.Text		mDescription00;	// 説明文00
	[SerializeField]	UnityEngine.UI.Text		mDescription01;	// 説明文01
	[SerializeField]	UnityEngine.UI.Text		mDescription02;	// 説明文02
	[SerializeField]	UnityEngine.UI.Text		mRank;			// ランキング順位
	[SerializeField]	UnityEngine.UI.Text		mReward;		// トロフィー数
	[SerializeField]	tk2dSprite				mTrophyIcon;	// トロフィーアイコン
	[SerializeField]	GameObject				mShareButton;	// 共有ボタン
	[SerializeField]	GameObject				mShareLogo;		// 共有ロゴ
	[SerializeField]	GameObject				mOkButton;		// OKボタン

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// 報酬を表示させる
	/// </summary>
	/// <param name="rank">順位</param>
	/// <param name="tournamentNum">大会番号</param>
	public void openRewardWindow( int rank , int tournamentNum )
	{
		mParent.SetActive( true );

		// 順位の表示を行う。
		if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
		{
			// Non-Japanese ranks get an English ordinal suffix: 1st, 2nd, 3rd, and th for the
			// rest, e.g. 4 becomes 4th.
			if( rank == 1 )
				mRank.text	= rank.ToString()+"st";
			else if( rank == 2 )
				mRank.text	= rank.ToString()+"nd";
			else if( rank == 3 )
				mRank.text	= rank.ToString()+"rd";
			else
				mRank.text	= rank.ToString()+"th";

		}else{
			mRank.text	= rank.ToString()+"位";
		}


		// tempCoin is the single amount used for the label, the player's money and the event
		// score.
		int	tempCoin	= 0;	// コイン量
		string	tempAddText	= "";	// 追加で表示するテキスト

		string description00	= "";	// 説明文00
		string description01	= "";	// 説明文01
		string description02	= "";	// 説明文02

		// The tier tests run in order, so each tier covers ranks that failed every earlier test;
		// the last two tests split all remaining ranks at TournamentRank100, so exactly one branch
		// always runs.
		GameManager.TrophyType	trophyType		= GameManager.TrophyType.Boronze;	// トロフィーの獲得イベント
		// 順位によってコインと表示するテクストが違う。
		if( rank == Bass3Define.TournamentRank1)
		{
			mTrophyIcon.SetSprite( "trophy_icon_m_gold" );	// 金のトロフィーアイコンに切り替える
			tempCoin	= Bass3Define.TournamentRewardCoin[0];

			trophyType	= GameManager.TrophyType.Gold;	// ゴールドのトロフィーを獲得
			// 英語かどうか
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				description00	= Bass3Define.TournamentTextEn00;
				// English text puts the tournament name after the phrase and ends with an
				// exclamation mark, while Japanese puts the name first, so the two are built in
				// different orders.
				description01	= Bass3Define.TournamentTextEn01 + Bass3Define.TournamentNameEn[ tournamentNum ] + "!";
				description02	= Bass3Define.TournamentTrophyTextEn00;
			}else{
				description00	= Bass3Define.TournamentTextJp00;
				description01	= Bass3Define.TournamentNameJp[ tournamentNum ] + Bass3Define.TournamentTextJp01;
				description02	= Bass3Define.TournamentTextTrophyJp00;
			}
		}else if(  rank <= Bass3Define.TournamentRank5 ){
			mTrophyIcon.SetSprite( "trophy_icon_m_gold" );	// 金のトロフィーアイコンに切り替える
			// Ranks past TournamentRank1 up to TournamentRank5 still get a gold trophy, but coin
			// entry 1 and the second phrase.
			tempCoin	= Bass3Define.TournamentRewardCoin[1];

			trophyType	= GameManager.TrophyType.Gold;	// ゴールドのトロフィーを獲得
			// 英語かどうか
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				description00	= Bass3Define.TournamentTextEn00;
				description01	= Bass3Define.TournamentTextEn02 + Bass3Define.TournamentNameEn[ tournamentNum ] + "!";
				description02	= Bass3Define.TournamentTrophyTextEn00;
			}else{
				description00	= Bass3Define.TournamentTextJp00;
				description01	= Bass3Define.TournamentNameJp[ tournamentNum ] + Bass3Define.TournamentTextJp02;
				description02	= Bass3Define.TournamentTextTrophyJp00;
			}
		}else if(  rank <= Bass3Define.TournamentRank20 ){
			mTrophyIcon.SetSprite( "trophy_icon_m_silver" );	// 銀のトロフィーアイコンに切り替える
			tempCoin	= Bass3Define.TournamentRewardCoin[2];

			trophyType	= GameManager.TrophyType.Silver;	// シルバーのトロフィーを獲得
			// 英語かどうか
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				description00	= Bass3Define.TournamentTextEn00;
				description01	= Bass3Define.TournamentTextEn02 + Bass3Define.TournamentNameEn[ tournamentNum ] + "!";
				description02	= Bass3Define.TournamentTrophyTextEn01;
			}else{
				description00	= Bass3Define.TournamentTextJp00;
				description01	= Bass3Define.TournamentNameJp[ tournamentNum ] + Bass3Define.TournamentTextJp03;
				description02	= Bass3Define.TournamentTextTrophyJp01;
			}
		}else if( rank <= Bass3Define.TournamentRank100 ){
			mTrophyIcon.SetSprite( "trophy_icon_m_bronze" );	// 銅のトロフィーアイコンに切り替える
			tempCoin	= Bass3Define.TournamentRewardCoin[3];

			trophyType	= GameManager.TrophyType.Boronze;	// ブロンズのトロフィーを獲得
			// 英語かどうか
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				description00	= Bass3Define.TournamentTextEn03;
				description01	= Bass3Define.TournamentTextEn02 + Bass3Define.TournamentNameEn[ tournamentNum ] + "!";
				description02	= Bass3Define.TournamentTrophyTextEn02;
			}else{
				description00	= Bass3Define.TournamentTextJp05;
				description01	= Bass3Define.TournamentNameJp[ tournamentNum ] + Bass3Define.TournamentTextJp04;
				description02	= Bass3Define.TournamentTextTrophyJp02;
			}
		}else if( rank > Bass3Define.TournamentRank100 ){
			// Past TournamentRank100 the first line is empty and the tournament name is left out
			// of the text.
			mTrophyIcon.SetSprite( "trophy_icon_m_bronze" );	// 銅のトロフィーアイコンに切り替える
			tempCoin	= Bass3Define.TournamentRewardCoin[4];

			trophyType	= GameManager.TrophyType.Boronze;	// ブロンズのトロフィーを獲得
			// 英語かどうか
			if( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
			{
				description00	= "";
				description01	= Bass3Define.TournamentTextEn03;
				description02	= Bass3Define.TournamentTrophyTextEn02;
			}else{
				description00	= "";
				description01	= Bass3Define.TournamentTextJp05;
				description02	= Bass3Define.TournamentTextTrophyJp02;
			}
		}

		mDescription00.text	= description00;
		mDescription01.text	= description01;
		mDescription02.text	= description02;

		// tournamentNum also indexes the name arrays above and the analytics call below, so it
		// must be a valid tournament index.
		GameManager.Instance.addTrophyNum( trophyType, tournamentNum );


		// コインの表示を行う。
		string	tempMark	= "×";
		mReward.text	= tempMark + tempCoin.ToString();

		// プレイヤーにコインを加算する。
		GameManager.Instance.AddPlayerMoney( tempCoin );


		// コインレース中なら貯める。
		if( GameManager.Instance.CurrentEvent == GameManager.EventType.AcquisitionCoinRace )
		{
			// ポイント加算対象大会か
			bool		isEatablishPointAdd		= false;
			// イベント開催期間の力を求める
			int			temp		= 0;
			// i and temp advance together, so temp is the day offset from the event start.
			for( int i = 0; i < Bass3Define.EventHoldingPeriodCul; i++, temp++ )
			{
				// A day maps to tournament (start + temp) % TournamentNum in cycle (start + temp)
				// / TournamentNum; e.g. start 10, offset 2 and 7 tournaments give tournament 5 in
				// cycle 1.
				int	currentTournaumentNum	= ( GameManager.Instance.getStartEventDay() + temp ) % Bass3Define.TournamentNum;
				if( currentTournaumentNum >= Bass3Define.TournamentNum ){ currentTournaumentNum = 0; }
				int	currentTournamentCyclePeriod	= (int)( GameManager.Instance.getStartEventDay() + temp ) / Bass3Define.TournamentNum;
				// The score's integer quotient by FishNumIndexSort must equal that day's cycle,
				// and the tournament must match, for points to count.
				int	currentCycleCount	= (int)( GameManager.Instance.getTournamentRankingScore( tournamentNum ) / Bass3Define.FishNumIndexSort );

				if( ( currentTournaumentNum == tournamentNum ) && ( currentTournamentCyclePeriod == currentCycleCount ) )
				{
					isEatablishPointAdd	= true;
					break;
				}
			}
			// 加算対象であれば
			if( isEatablishPointAdd )
			{
				// 相手にも表示させるコイン
				GameManager.Instance.AddEventData00( tempCoin );
				// Event coins are sent through NCMBEventManager and saved only for a matching day;
				// the normal reward money above is added either way.
				NCMBEventManager.Instance.SendEventData();
				GameManager.Instance.Save();
			}
		}

		// Buttons return to their pre-share state so a reopened window shows OK and Share again.
		mOkButton.SetActive( true );
		mShareButton.SetActive( true );
		mShareLogo.SetActive( false );

		NCMBEventManager.Instance.SetProfileData( false );

		// Logs the English tournament name as the event action.
		GoogleAnalyticsV3.instance.LogEvent( "TournamentReward", Bass3Define.TournamentNameEn[ tournamentNum ], "Label", 0L );

	}

	/// <summary>
	/// シェアボタンが押されたら
	/// </summary>
	/// <returns>The share button.</returns>
	IEnumerator TouchShareButton()
	{
		// As an IEnumerator it only runs when started as a coroutine; OK is hidden so the window
		// cannot be closed mid-share.
		SoundManager.Instance.PlaySE( "seButton" );
		mShareButton.SetActive( false );
		mShareLogo.SetActive( true );
		mOkButton.SetActive( false );
		GameManager.Instance.ShareAction();

		// 二秒後ウインドウを閉じる
		yield return new WaitForSeconds( 2.0f );
		// WaitForSeconds uses scaled time, so the two-second delay stretches with Time.timeScale.
		mShareButton.SetActive( false );
		mShareLogo.SetActive( false );
		mOkButton.SetActive( true );
		mFilter.SetActive( false );
		mParent.SetActive( false );
	}

	/// <summary>
	/// 報酬を画面を閉じる
	/// </summary>
	public void closeRewardWindow()
	{
		mFilter.SetActive( false );
		mParent.SetActive( false );
	}

	/// <summary>
	/// アルファ値を切り替える
	/// </summary>
	private void UpdateFade( float alpha )
	{
		// Receives the tweened alpha through the onupdate name and writes it to the filter
		// material.
		Color color = mFilter.GetComponent<Renderer>().material.color;

		color.a = alpha;

		mFilter.GetComponent<Renderer>().material.color = color;
	}
	/// <summary>
	/// フェード０からフィルターのアルファ値に変化
	/// </summary>
	public void OpenFilter()
	{
		Hashtable	hashTable		= new Hashtable();
		// Unlike ReleaseMemorialGUI's filter, this tween starts from 0 and ends at
		// FilterAlphaRate.
		hashTable.Add( "from"				, 0f );
		hashTable.Add( "to"					, Bass3Define.FilterAlphaRate );
		hashTable.Add( "time"				, 0f );
		hashTable.Add( "ignoretimescale"		, true );
		hashTable.Add( "oncompletetarget"	, gameObject );
		hashTable.Add( "onupdate"			, "UpdateFade" );
		hashTable.Add( "oncomplete"			, "CompleteFadeOut" );
		iTween.ValueTo( gameObject , hashTable );
		mFilter.SetActive( true );
	}
}
