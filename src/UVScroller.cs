/*
 * Scrolls a renderer's textures through shader properties. Start writes the scroll amounts, scaled
 * by 0.05, to every material's _ScrollX and _ScrollY. Scroll turns elapsed time into a repeating
 * 0-to-1 position.
 */
using UnityEngine;

//UVスクロール
public class UVScroller : MonoBehaviour
{
    [SerializeField]
    private float scrollFrameU;
    [SerializeField]
    private float scrollFrameV;
    float mNowFrameU;
    float mNowFrameV;
    Vector2 work;
    // Rendererコンポーネントを参照
    private Renderer mRenderer;

    private void Awake()
    {
        // 初期化処理
        mRenderer = GetComponent<Renderer>();

        // Rendererが付けられていなかったらコンポーネントを無効にする
        if (!mRenderer)
        {
            // A disabled component gets no Start call, so Start never sees a null renderer.
            enabled = false;
        }
    }

    void Start()
    {
        mNowFrameU = 0;
        mNowFrameV = 0;
        // Renderer.materials gives this renderer its own material copies, so other objects sharing
        // the material are not affected.
        for (int i = 0; i < mRenderer.materials.Length; i++)
        {
            mRenderer.materials[i].SetFloat("_ScrollX", scrollFrameU * 0.05f);
            mRenderer.materials[i].SetFloat("_ScrollY", scrollFrameV * 0.05f);
        }
    }

    /// <summary>
    /// UVをスクロールさせます。
    /// </summary>
    /// <param name="nowFrame">経過時間を掛ける変数</param>
    /// <param name="maxFrame">最大フレーム時間</param>
    private float Scroll(ref float nowFrame, float maxFrame)
    {
        // 計算して返す
        if (maxFrame == 0)
        {
            // A period of zero always returns 0 and never advances nowFrame.
            return 0;
        }
        else if (maxFrame < 0)
        {
            // A negative period runs backwards; for example, with maxFrame -2 and nowFrame 0.5 the
            // result is 0.75.
            float retFrame = 1 - (nowFrame / -maxFrame);

            // 経過時間を進める
            nowFrame += Time.deltaTime;

            // Returns the value from before this frame's advance and wraps to 0 once the elapsed
            // time exceeds the period.
            if (nowFrame > -maxFrame)
            {
                nowFrame = 0;
            }
            return retFrame;
        }
        else
        {
            float retFrame = nowFrame / maxFrame;

            // 経過時間を進める
            nowFrame += Time.deltaTime;

            if (nowFrame > maxFrame)
            {
                nowFrame = 0;
            }
            return retFrame;
        }

    }
}
