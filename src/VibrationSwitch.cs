/*
 * Single toggle button for the vibration setting, which deactivates itself on devices without
 * vibration or when a debug parameter disables it.
 */
using UnityEngine;

public class VibrationSwitch : MonoBehaviour
{
    tk2dSprite mButton;
    /// <summary>
    /// Index 0 is the on sprite and index 1 the off sprite, matching IsVibration true and false.
    /// </summary>
    readonly string[] ButtonName =
    {
        "button_vibration_on_jp",
        "button_vibration_off_jp",
    };

    void OnEnable()
    {
        if (!SystemInfo.supportsVibration || Singleton<DebugManager>.Instance.DebugParams.IsNotVibration)
        {
            gameObject.SetActive(false);
            return;
        }

        mButton = GetComponent<tk2dSprite>();

        if (mButton)
        {
            mButton.SetSprite(ButtonName[Singleton<GameManager>.Instance.IsVibration ? 0 : 1]);
        }
    }

	/// <summary>
	/// Uses mButton cached in OnEnable; plays a 500 vibration only when switching on, then a button
	/// sound.
	/// </summary>
	void SwitchVibration()
    {
        Singleton<GameManager>.Instance.IsVibration = !Singleton<GameManager>.Instance.IsVibration;
        mButton.SetSprite(ButtonName[Singleton<GameManager>.Instance.IsVibration ? 0 : 1]);
        if (Singleton<GameManager>.Instance.IsVibration)
        {
            HandheldUtil.Instance.Vibrate(500);
        }

        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
}
