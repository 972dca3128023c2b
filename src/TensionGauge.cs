/*
 * Each late update maps the fish's tension value, read as thousandths, to a shrinking black bar, a
 * hook marker moving across the gauge, and one of three hook animator flags. It also rescales the
 * hook sprite's local position by the screen height ratio, taking a new base whenever something
 * else has moved the sprite.
 */
using UnityEngine;

public class TensionGauge : MonoBehaviour {

    /// <summary>
    /// 黒いバーのスプライト
    /// </summary>
    [SerializeField]
    private tk2dSprite m_BlackBar;

    /// <summary>
    /// 緑のフックの移動する場所
    /// </summary>
    [SerializeField]
    private GameObject m_HookAnimation;

    /// <summary>
    /// フックのアニメーション再生オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject m_HookSprite;
    private Vector3 mInitHookPos;
    private Vector3 mHookSpriteBasePos;
    private Vector3 mHookSpriteShownPos;
    /// <summary>
    /// The distance the hook travels from empty to full tension. Start sets it to twice the start
    /// x, negated, so full tension puts the hook at the mirror x on the other side of zero.
    /// </summary>
    private float mMoveWidth;

    /// <summary>
    /// The order matches MotionIndex and the index passed to changeMotion.
    /// </summary>
    private string[] MotionName = {
                                     "NoMotion",
                                     "Yure00",
                                     "Yure01",
                                 };

    public enum MotionIndex
    {
        NoMotion,
        Yure00,
        Yure01,
        Num,
    }

    private int mMotionIndex;

    private bool mHookSpriteInitPosFlag;
	// Use this for initialization
	void Start () {

        mInitHookPos = m_HookAnimation.transform.position;
        mHookSpriteBasePos = mHookSpriteShownPos = m_HookSprite.transform.localPosition;
        // Example: a start x of -3 gives a width of 6, so tension 0.5 puts the hook at x 0 and
        // tension 1.0 puts it at x 3.
        mMoveWidth = -mInitHookPos.x * 2f;
	}

    void OnEnable()
    {
        // Makes the next LateUpdate zero the base y once.
        mHookSpriteInitPosFlag = true;
    }
	
	// Update is called once per frame
	void LateUpdate () {
        // Debug mode can freeze the gauge where it is.
        if(DebugManager.Instance.DebugParams.IsDebugMode && DebugManager.Instance.debugHookGaugeStop)
        {
            return;
        }
        //テンションゲージの値に応じて黒いバーの大きさを変更
        float tensionValue = FishManager.Instance.getTensionGaugeValue() / 1000.0f;
        // Example: a gauge value of 250 gives 0.25, so the bar's x scale is 0.75.
        float scaleX = 1.0f - tensionValue;
        this.m_BlackBar.transform.localScale = new Vector3(scaleX, 1.0f, 1.0f);

        //フックのアニメーションの位置を変更
        this.m_HookAnimation.transform.position = mInitHookPos + new Vector3(mMoveWidth, 0, 0) * tensionValue;

        //フックのモーションを決める
        float deltaWidth = Screen.width / Bass3Define.OriginalWidth;
        float deltaHeight = Screen.height / Bass3Define.OriginalHeight;

        // The base position is the one the sprite's Animator last wrote, else the start one. It is
        // scaled afresh each frame, so the effect does not build up frame after frame.
        if (m_HookSprite.transform.localPosition != mHookSpriteShownPos)
        {
            mHookSpriteBasePos = m_HookSprite.transform.localPosition;
        }

        if(mHookSpriteInitPosFlag)
        {
            mHookSpriteInitPosFlag = false;
            // Only y is cleared; x and z keep the captured base.
            mHookSpriteBasePos.y = 0;
        }
        mHookSpriteShownPos = mHookSpriteBasePos * deltaHeight;
        m_HookSprite.transform.localPosition = mHookSpriteShownPos;

        // Below 0.33 selects NoMotion, 0.33 to 0.66 inclusive selects Yure00, and anything higher
        // selects Yure01.
        if (tensionValue < 0.33f)
        {
            changeMotion(0);
        }
        else if (0.33f <= tensionValue && tensionValue <= 0.66f)
        {
            changeMotion(1);
        }
        else
        {
            changeMotion(2);
        }
	}

    /// <summary>
    /// モーションを変更する
    /// </summary>
    /// <param name="motionIndex"></param>
    private void changeMotion(int motionIndex)
    {
        // All flags are cleared before one is set, so only one motion flag is true at a time;
        // nothing happens when the sprite has no Animator.
        for(int i = 0;i < MotionName.Length;i++)
        {
			if(m_HookSprite.GetComponent<Animator>())
			{
            	m_HookSprite.GetComponent<Animator>().SetBool(MotionName[i], false);
			}
        }
		if(m_HookSprite.GetComponent<Animator>())
		{
        	m_HookSprite.GetComponent<Animator>().SetBool(MotionName[motionIndex],true);
		}
    }
}
