/*
 * Fills the stage-select panel for the selected course: the field name, description, counts and
 * which of the enter or upgrade buttons shows. OnEnable hides every StageThemaInfo, maps the game
 * status to a theme number and shows that theme. Update drives RotationGUI_Fly and calls
 * ChangeInfo only when the course type has changed since the last frame. ChangeInfo first runs
 * CommonChange for the buttons and description, then the free-fishing, mission or VS routine
 * writes that mode's counts into the active theme.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージセレクト用にそれぞれのステージのGUIとフィールドの情報を切り替える
/// </summary>
public class StageSelectGUIManager : MonoBehaviour
{

    // フィールドの名前
    [Header("フィールドの名前")]
	[SerializeField] private AutoTextSetter[] m_FieldName;

    // フィールドの説明
    [Header("フィールドの説明")]
    [SerializeField]
    private AutoTextSetter m_FieldDescription;

    // ゲームステータス毎の情報
    [Header("ゲームステータス毎の情報")]
    [SerializeField]
    private StageThemaInfo[] m_StageThemaInfo;
    
    // 現在のステータス数
    private int mStatusNum;

	/// <summary>
	/// Fetched in Awake from the same GameObject, so this component needs a RotationGUI_Fly next to
	/// it.
	/// </summary>
	private RotationGUI_Fly mRotationGUI;

	// コースタイプのキャッシュ変数
	private GameManager.CourseType mOldCourseType;

    // 現在のゲームステータス
    [Header("現在のゲームステータス")]
    [SerializeField]
    private tk2dSprite m_GameStatusSprite;

	// ステージに入るボタン
	[SerializeField] [Header("ステージに入るボタン")]
	private GameObject m_GoStageButton;

	// アップグレードボタン
	[SerializeField] [Header("アップグレードボタン")]
	private GameObject m_UpgradeButton;

	/// <summary>
	/// Awake runs before OnEnable, so mRotationGUI is set before any Update uses it.
	/// </summary>
	void Awake()
	{
		mRotationGUI = GetComponent<RotationGUI_Fly>();
	}

    /// <summary>
    /// Caching the course first means the first Update sees no change and does not redo ChangeInfo,
    /// which OnEnable already runs.
    /// </summary>
    void OnEnable()
    {
		mOldCourseType = Singleton<GameManager>.Instance.getCourseType();

        // 全て解除
        for (int i = 0; i < m_StageThemaInfo.Length; ++i)
        {
          m_StageThemaInfo[i].gameObject.SetActive(false);
        }

        // ステータスの種類ごとに「ステータス番号」を割り当てる
        int statusNum = -1;
        // FreeFishing, Mission, VS and Tournament map to 0 to 3; any other status keeps -1.
        switch (Singleton<GameManager>.Instance.GameStatus)
        {
            case GameManager.GameStatusNum.FreeFishing:
                statusNum = 0;
                break;
            case GameManager.GameStatusNum.Mission:
                statusNum = 1;
                break;
            case GameManager.GameStatusNum.VS:
                statusNum = 2;
                break;
            case GameManager.GameStatusNum.Tournament:
                statusNum = 3;
                break;
        }

        // ステータス番号を登録
        this.mStatusNum = statusNum;

        // 「コースごとの情報」を設定
        ChangeInfo();

        // ゲームステータス情報の設定
        m_GameStatusSprite.SetSprite(Singleton<DefineTable>.Instance.MenuParameter.GetStatusIconName(statusNum));

        // 存在しないテーマの場合はエラー表示をする
        if (m_StageThemaInfo.Length <= statusNum)
        {
            // A status number past the end of m_StageThemaInfo is only logged, and no theme is
            // shown.
            Singleton<DebugManager>.Instance.DebugLogError("StageSelectGUIManager:存在しないテーマです->" + statusNum);
        }
        // 存在しているテーマなら情報を更新して、表示する
        else
        {
            // Exactly one theme object is active after OnEnable, because all of them were turned
            // off above.
            m_StageThemaInfo[statusNum].gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// フィールドの情報を設定
    /// </summary>
    void Update()
    {
		// フィールドの更新
		mRotationGUI.CourseInfoUpdate();

		// Comparing with the previous frame's course keeps the text reloads to frames where the
		// selection changed.
		if (mOldCourseType != Singleton<GameManager>.Instance.getCourseType())
		{
			// フィールドごとの情報
			ChangeInfo();
		}

		// 現在のコースの更新
		mOldCourseType = Singleton<GameManager>.Instance.getCourseType();
	}



    /// <summary>
    /// フィールドごとに値を更新する
    /// </summary>
    private void ChangeInfo()
    {
        // The common part runs before the per-mode part for every status, including Tournament,
        // which has no routine of its own.
        CommonChange();

        switch ( Singleton<GameManager>.Instance.GameStatus )
        {

            case GameManager.GameStatusNum.FreeFishing:
                ChangeFree();
                break;
            case GameManager.GameStatusNum.Mission:
                ChangeMission();
                break;
            case GameManager.GameStatusNum.VS:
                ChangeMatch();
                break;
            case GameManager.GameStatusNum.Tournament:
                break;
        }
    }

	/// <summary>
	/// 共通の更新処理
	/// </summary>
	private void CommonChange()
	{
		// The course type is cast to an int, and DisplaySegmentNumber converts it to the index
		// used in CourseReleaseFlag.
		int courseTypeNum = (int)Singleton<GameManager>.Instance.getCourseType();

		// 選んだステージ番号に対応した解放フラグの格納番号に修正する
		int segmentNum = Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber [courseTypeNum];

        // フィールドの説明を変更
        m_FieldDescription.LoadText(courseTypeNum);

		// 解放しているコースの場合
		if (Singleton<GameManager>.Instance.CourseReleaseFlag [segmentNum] || Singleton<DebugManager>.Instance.DebugParams.IsDebugReleaseStage) 
		{
			// Released courses, or every course under the debug release flag, show the enter
			// button; the others show the upgrade button.
			m_GoStageButton.SetActive (true);
			m_UpgradeButton.SetActive (false);
		} 
		// 解放していないコースの場合(直接パラメータを指定して押された時があったので判定処理を追加)
		else 
		{
			m_GoStageButton.SetActive (false);
			m_UpgradeButton.SetActive (true);
		}
	}

    /// <summary>
    /// Free fishing uses field-name slot 1, and mission uses slot 0.
    /// </summary>
    private void ChangeFree()
    {
		int courseTypeNum = (int)Singleton<GameManager>.Instance.getCourseType();

        //フィールドの名前を代入
        m_FieldName[1].LoadText(courseTypeNum);
        //全部の数を代入
        m_StageThemaInfo[mStatusNum].TotalNum.text = Singleton<GameManager>.Instance.GetFreeMapInfoPoint().FishType.Length.ToString();
        //今の数を代入
        m_StageThemaInfo[mStatusNum].NowNum.text = Singleton<GameManager>.Instance.getAllFishFishingNum(Singleton<GameManager>.Instance.getCourseType()).ToString();
    }
    /// <summary>
    /// The total is the fixed value 10, the current value is the number of missions cleared, and
    /// the best value is the star sum for the course.
    /// </summary>
    private void ChangeMission()
    {
		int courseTypeNum = (int)Singleton<GameManager>.Instance.getCourseType();

        // フィールドの名前を代入
        m_FieldName[0].LoadText(courseTypeNum);

        // 全部の数を代入
        m_StageThemaInfo[mStatusNum].TotalNum.text = 10.ToString();
        // 今の数を代入
        m_StageThemaInfo[mStatusNum].NowNum.text = Singleton<GameManager>.Instance.getMissionClearNum(Singleton<GameManager>.Instance.getCourseType()).ToString();

        // ベスト数を代入
        // クリアしたミッションの数(星が一個以上ついたミッション数)を計算する
        m_StageThemaInfo[mStatusNum].BestNum.text = Singleton<GameManager>.Instance.getSumStageStarNum(Singleton<GameManager>.Instance.getCourseType()).ToString();
    }
    /// <summary>
    /// The VS total is the fixed value 5. The field name is not set here, so it keeps its previous
    /// text.
    /// </summary>
    private void ChangeMatch()
    {
        // 全部の数を代入
        m_StageThemaInfo[mStatusNum].TotalNum.text = 5.ToString();
        // 今の数を代入
        m_StageThemaInfo[mStatusNum].NowNum.text = Singleton<GameManager>.Instance.getVSClearNum(Singleton<GameManager>.Instance.getCourseType()).ToString();

        // ベスト数を代入
        m_StageThemaInfo[mStatusNum].BestNum.text = Singleton<GameManager>.Instance.getSumStageStarNum_VS(Singleton<GameManager>.Instance.getCourseType()).ToString();
    }

	// 言語リスタート用
	public void Re_CourseInfoSetUP()
	{
		// Used after a language restart: it reloads the rotation GUI and the common texts, but not
		// the per-mode counts.
		mRotationGUI.Re_CourseInfoSetUP ();
		CommonChange ();
	}
}
