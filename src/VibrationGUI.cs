/*
 * Shows an On/Off pair of buttons for GameManager's vibration setting, toggling it, vibrating once
 * as feedback when it turns on, and saving.
 */
using UnityEngine;

public class VibrationGUI : MonoBehaviour
{
    [Header("Onボタン")]
    [SerializeField]
    tk2dSprite m_OnButton = null;

    [Header("Offボタン")]
    [SerializeField]
    tk2dSprite m_OffButton = null;

    [Header("バイブレーション時間")]
    [SerializeField]
    private long m_VibrationTime;  // millisecond

    // タッチで切り替わる
    private const string buttonNameOn = "button_op_on";
    private const string buttonNameOff = "button_op_off";
    private readonly string[] buttonNameSwitch = { "_on", "_off" };

    void OnEnable()
    {
        ChangeSwitch(Singleton<GameManager>.Instance.IsVibration);
    }

    //　スイッチを変える
    void ChangeSwitch(bool isActive)
    {
        // Only the button for the state not selected keeps its collider, e.g. with vibration on
        // the sprites are button_op_on_on and button_op_off_off and only Off can be pressed.
        m_OnButton.SetSprite(buttonNameOn + buttonNameSwitch[isActive ? 0 : 1]);
        m_OnButton.boxCollider.enabled = !isActive;
        m_OffButton.SetSprite(buttonNameOff + buttonNameSwitch[isActive ? 1 : 0]);
        m_OffButton.boxCollider.enabled = isActive;
    }

    void PushButton()
    {
        Singleton<GameManager>.Instance.IsVibration = !Singleton<GameManager>.Instance.IsVibration;
        if (Singleton<GameManager>.Instance.IsVibration)
        {
            // Vibrates for m_VibrationTime milliseconds only when the setting has just been turned
            // on.
            HandheldUtil.Instance.Vibrate(m_VibrationTime);
        }
        ChangeSwitch(Singleton<GameManager>.Instance.IsVibration);
        Singleton<GameManager>.Instance.Save();
    }
}
