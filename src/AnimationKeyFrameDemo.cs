/*
 * Forwards demo events to the managers: both end calls set DemoManager's end flag, and
 * sound-effect playback through SoundManager is skipped once the demo has ended.
 */
using UnityEngine;

public class AnimationKeyFrameDemo : MonoBehaviour {

    [SerializeField]
    private GameObject[] m_waveObject;

    private void callDemoEnd()
    {
        if (!Singleton<DemoManager>.Instance.DemoEnd)
            Singleton<DemoManager>.Instance.DemoEnd = true;
    }
    /// <summary>
    /// Sets only the shared end flag, so no game scene loads, then goes to MainMenu.
    /// </summary>
    private void callDemoEnd_Menu()
    {
        Singleton<DemoManager>.Instance.DemoEnd_Single = true;
        Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
    }

    public void callPlaySe(string seName)
    {
        if (!Singleton<DemoManager>.Instance.DemoEnd)
        {
            Singleton<SoundManager>.Instance.PlaySE(seName);
        }
    }
    public void callStopSe(string seName)
    {
        Singleton<SoundManager>.Instance.StopSE(seName);
    }

}
