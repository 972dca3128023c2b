/*
 * Runs the pre-game demo. Awake works out how many NPCs appear, and Start launches a coroutine
 * that switches the stage, waits for loading, positions the demo rig, plays the matching animation
 * and fades in. DemoEnd and DemoEnd_Single share one flag that stops changing once it is true;
 * DemoEnd also loads the game scene.
 */
using System.Collections;
public class DemoManager : Singleton<DemoManager>
{
    private int m_NpcCount;
    private GameManager.CourseType m_CourseType;
    [UnityEngine.SerializeField]
    private UnityEngine.Animator m_DemoAnime;
    /// <summary>
    /// デモ演出の親を管理するスクリプト
    /// </summary>
    [UnityEngine.SerializeField]
    private DemoAnimeParent m_DemoAnimeParent;
    private bool m_DemoEnd;

    private void Awake()
    {
        MissionInfoTbl.MissionInfo missionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
        if (missionInfo.npcDataNum != null && missionInfo.npcDataNum.Length != 0)
        {
            m_NpcCount = missionInfo.npcDataNum.Length;
        }
        else
        {
            m_NpcCount = 0;
        }
        // These later checks override the mission count: Tournament always shows two NPCs and
        // FreeFishing none, whatever npcDataNum holds.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            m_NpcCount = 2;
        }
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {
            m_NpcCount = 0;
        }
    }

    // Use this for initialization
    private void Start()
    {
        StartCoroutine("WaitLode");
    }

    private IEnumerator WaitLode()
    {
        m_CourseType = Singleton<GameManager>.Instance.getCourseType();
        Singleton<StageParent>.Instance.StageChange(m_CourseType);
        // The stage change must finish loading before the sky, rig position and animation are
        // applied; the loop checks once per frame.
        while (Singleton<SceneMapLodeManager>.Instance.IsNowLoading)
        {
            yield return null;
        }
        // ステージと空を変更
        Singleton<StageParent>.Instance.SkyChange();
        // ディレクターボートの親オブジェクトの位置情報の更新
        m_DemoAnimeParent.updateParentPosition((int)m_CourseType, m_NpcCount);
        // NPCの数にあったアニメの再生
        if (m_NpcCount == 0)
        {
            // Only counts 0 to 2 have a clip; any other count plays nothing but still fades in.
            m_DemoAnime.Play("Demo_NpcNum_00");
        }
        else if (m_NpcCount == 1)
        {
            m_DemoAnime.Play("Demo_NpcNum_01");
        }
        else if (m_NpcCount == 2)
        {
            m_DemoAnime.Play("Demo_NpcNum_02");
        }
        // Fade calls back callGameStartFadeInComp by name on this object; that method has an empty
        // body.
        Singleton<Fade>.Instance.FadeIn(Singleton<Fade>.Instance.DefaultFadeTime, this.gameObject, "callGameStartFadeInComp");
        Singleton<SoundManager>.Instance.FadeBGM(SoundManager.BGMType.Primary, 0.1f);
        yield break;
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void callGameStartFadeInComp()
    {

    }

    /// <summary>
    /// デモンストレーションが終わっているかのプロパティ　終わっているならゲームシーンにいくための動きをパラメータで渡す
    /// </summary>
    public bool DemoEnd
    {
        get { return m_DemoEnd; }
        set
        {
            // While the flag is false, any assignment, even false, stores the value and calls
            // LoadGameScene; once the flag is true, later sets do nothing.
            if (!m_DemoEnd)
            {
                m_DemoEnd = value;
                Singleton<GameManager>.Instance.LoadGameScene();
            }
        }
    }

    /// <summary>
    /// 自分のデモ演出が終わっているかのプロパティ
    /// </summary>
    public bool DemoEnd_Single
    {
        get { return m_DemoEnd; }
        set
        {
            // Same one-way flag without a scene load, so after it is set the DemoEnd setter no
            // longer loads the game scene.
            if (!m_DemoEnd)
            {
                m_DemoEnd = value;
            }
        }
    }

    /// <summary>
    /// Returns the length in seconds of the first controller clip whose name matches exactly, or 0
    /// when there is no animator or no match.
    /// </summary>
    private float getAnimationFlame(UnityEngine.Animator animator, string clipname)
    {
        if (animator != null)
        {
            UnityEngine.RuntimeAnimatorController ac = animator.runtimeAnimatorController;
            UnityEngine.AnimationClip ans = System.Array.Find(ac.animationClips, delegate (UnityEngine.AnimationClip AnimationClip) {
                return AnimationClip.name.Equals(clipname);
            } );
            if (ans != null)
            {
                return ans.length;
            }
        }
        return 0.0f;
    }

    /// <summary>
    /// NPCの数
    /// </summary>
    public int NpcCount { get { return m_NpcCount; } set { m_NpcCount = value; } }
}
