/*
 * Holds menu tuning in a serialized asset: swipe and slide values for menu control, sprite name
 * parts for game status icons, and image names for the mission and course selection screens. The
 * nested settings objects are private; read-only properties each return one of their fields as
 * stored, and GetStatusIconName builds a full sprite name from a prefix, a per-mode name and a
 * fixed suffix.
 */
using UnityEngine;

public class MenuSettingParameter : ScriptableObject
{
    /// <summary>
    /// Backs SlideAngleMagnification, SwipeMagnification, SwipeMaxAngle, SlideAngleTime and
    /// AquariumCourse; the Inspector ranges keep slide angle magnification within 0 to 360 and
    /// swipe magnification within 0 to 1.
    /// </summary>
    [Header("/=============メニュー上の操作のパラメータ===============/")]	
    [SerializeField]
    private MenuControllerParameter m_ControllerParame;

    /// <summary>
    /// Holds the sprite prefix, the per-mode name list (free, mission, VS, tournament in that
    /// order, per its header) and the profile fish image name; the Header order values set which
    /// header line is drawn first.
    /// </summary>
    [Header("/=============ゲームステータス関連===============/")]
    [SerializeField]
    private GameStatusParameter m_GameStatusParameter;


    /// <summary>
    /// Six image names for the mission icons, each handed out unchanged by one of the MissionIcon_
    /// properties.
    /// </summary>
    [Header("/=============ミッション関連===============/")]
    [SerializeField]
    private MissionSelectParameter m_MissionSelectParame;

    /// <summary>
    /// Course image name and per-mode count labels, listed in the same mode order as the status
    /// icon names.
    /// </summary>
    [Header("/=============コース関連===============/")]
    [SerializeField]
    private CourseSelectParameter m_CourseSelectParame;
 
    /// <summary>
	/// メニュー上の操作関連のパラメータ
	/// </summary>
	[System.Serializable]
	private class MenuControllerParameter
	{
		/// <summary>
		/// スライド角度の倍率
		/// </summary>
		[Header("スライド角度の倍率")]
		[Range(0,360.0f)]
		public float SlideAngleMagnification;

		/// <summary>
		/// スワイプ時の倍率
		/// </summary>
		[Range(0,1f)]
		[Header("スワイプ時の倍率")]
		public float SwipeMagnification;


        /// <summary>
        /// スワイプ時のスライド補間時間
        /// </summary>
        [Header("スワイプでのスライドの補間時間")]
        public float SlideAngleTime;

		/// <summary>
		/// スワイプでの最大増加率
		/// </summary>
		[Header("スワイプ最大増加率")]
		public float SwipeMaxAngle;

        /// <summary>
        /// アクアリウムで表示するステージ一覧
        /// </summary>
        [Header("アクアリウムで表示するStage一覧")]
        public GameManager.CourseType[] AquariumCourse;
	}

    /// <summary>
    /// ゲームステータスのパラメータ
    /// </summary>
    [System.Serializable]
    private class GameStatusParameter
    {
        /// <summary>
        /// ゲームステータスを格納したスプライトファイルの頭文字
        /// </summary>
        [Header("ゲームステータスを表示するスプライトの頭文字", order = 1)]
        [SerializeField]
        public string mStatusIconDefault;

        /// <summary>
        /// ゲームステータスを格納したスプライトファイルの名前
        /// </summary>
        [Header("それぞれのゲームステータスを表示するスプライトの名前", order = 0)]
        [Header("(上からフリー・ミッション・VS・トーナメント)", order = 1)]
        [SerializeField]
        public string[] mStatusIcon;

        /// <summary>
        /// プロフィール上の魚の画像名
        /// </summary>
        [SerializeField]
        [Header("プロフィール上の魚の画像名", order = 1)]
        public string m_FishIcon;
    }

    /// <summary>
    /// ミッションの際に表示するアイコンの画像名
    /// </summary>
    [System.Serializable]
    private class MissionSelectParameter
    {
        /// <summary>
        /// ミッションアイコンの魚の画像名
        /// </summary>
        [Header("ミッションアイコンの魚の画像名", order = 1)]
        [SerializeField]
        public string m_MissionIcon_FishIcon;

        /// <summary>
        /// ミッションアイコンの×数字の画像名
        /// </summary>
        [Header("ミッションアイコンの×数字の画像名")]
        [SerializeField]
        public string m_MissionIcon_CrossNum;

        /// <summary>
        /// ミッションアイコンのキャスティング制限の際の魚の画像名
        /// </summary>
         [Header("ミッションアイコンのキャスティング制限の際の魚の画像名", order = 1)]
        [SerializeField]
        public string m_MissionIcon_CastingFishIcon;

        /// <summary>
        /// ミッションアイコンのグラムの画像名
        /// </summary>
        [SerializeField]
        [Header("ミッションアイコンのグラムの画像名", order = 1)]
        public string m_MissionIcon_GramIcon;

        /// <summary>
        /// ミッションアイコンのサイズの画像名
        /// </summary>
        [Header("ミッションアイコンのサイズの画像名")]
        [SerializeField]
        public string m_MissionIcon_SizeIcon;

        /// <summary>
        /// ミッションアイコンのVSの画像名
        /// </summary>
        [SerializeField]
        [Header("ミッションアイコンのVSの画像名", order = 1)]
        public string m_MissionIcon_Vs;
    }

    /// <summary>
    /// コース選択の際に表示する画像名
    /// </summary>
    [System.Serializable]
    private class CourseSelectParameter
    {
        /// <summary>
        /// コースアイコンの画像名
        /// </summary>
        [Header("コース画像の名前", order = 1)]
        [SerializeField]
        public string m_CourseIcon;

        /// <summary>
        /// それぞれのゲームステータスを数表示にした時の名前
        /// </summary>
        [Header("それぞれのゲームステータスを数表示の時の名前", order = 0)]
        [Header("(上からフリー・ミッション・VS・トーナメント)", order = 1)]
        [SerializeField]
        public string[] m_StatusNumName;
    }

	/// <summary>
	/// Each accessor reads a field of a nested settings object directly; Unity fills serializable
	/// fields of a ScriptableObject when the asset loads, so these objects exist once the asset is
	/// loaded.
	/// </summary>
	public float SlideAngleMagnification{
		get{
            return m_ControllerParame.SlideAngleMagnification;
		}
	}

	public float SwipeMagnification{
		get{
            return m_ControllerParame.SwipeMagnification;
		}
	}
		
	public float SwipeMaxAngle{
		get{
            return m_ControllerParame.SwipeMaxAngle;
		}
	}

	public float SlideAngleTime{
		get{
            return m_ControllerParame.SlideAngleTime;
		}
	}

    public string Profile_FishIcon{
        get{
            return m_GameStatusParameter.m_FishIcon;
        }
    }

    /// <summary>
    /// Returns the stored array itself, not a copy, so a caller that changes its elements changes
    /// the loaded asset's values for every other reader.
    /// </summary>
    public GameManager.CourseType[] AquariumCourse {
        get{
            return m_ControllerParame.AquariumCourse;
        }
    }

    public string MissionIcon_FishIcon {
        get { return m_MissionSelectParame.m_MissionIcon_FishIcon;}
    }

    public string MissionIcon_CrossNum {
        get { return m_MissionSelectParame.m_MissionIcon_CrossNum;}
    }

    public string MissionIcon_CastingFishIcon {
        get { return m_MissionSelectParame.m_MissionIcon_CastingFishIcon; }
    }

    public string MissionIcon_GramIcon {
        get { return m_MissionSelectParame.m_MissionIcon_GramIcon; }
    }

    public string MissionIcon_SizeIcon {
        get { return m_MissionSelectParame.m_MissionIcon_SizeIcon; }
    }

    public string MissionIcon_Vs {
        get { return m_MissionSelectParame.m_MissionIcon_Vs;}
    }

    public string CourseSelect_CourseIcon {
        get { return m_CourseSelectParame.m_CourseIcon;}
    }

    /// <summary>
    /// Also the stored array itself, indexed in the free, mission, VS, tournament order.
    /// </summary>
    public string[] CourseSelect_StatusNumName{
        get { return m_CourseSelectParame.m_StatusNumName;}
    }
    

    /// <summary>
    /// ステータスの名前を返す関数
    /// </summary>
    /// <param name="Num">ステータスの番号</param>
    /// <returns>string</returns>
    public string GetStatusIconName(int Num)
    {
        // A Num equal to or past the array length logs an error and yields string.Empty instead of
        // a name.
        if (m_GameStatusParameter.mStatusIcon.Length <= Num)
        {
            Singleton<DebugManager>.Instance.DebugLogError("MenuSettingParameter(GetStatusIconName):配列オーバー");
            return string.Empty;
        }
        // The name is prefix + entry + "_jp"; for example prefix "st_" with entry "free" gives
        // "st_free_jp". The suffix is fixed here and not read from the asset.
        return  m_GameStatusParameter.mStatusIconDefault + m_GameStatusParameter.mStatusIcon[Num] + "_jp";
    }
}
