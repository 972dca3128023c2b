/*
 * Drives the shared in-fishing HUD pieces through show and hide calls that tolerate missing
 * objects. The target item mode links three parts. ItemManager's flag decides whether the mode is
 * on, and startTargetMode shows the panel only when that flag is set. targetItemUpdate draws
 * TargetDist against TargetDistMax, which callers set before calling it. Ending the mode hides the
 * panel: the time-up and cancel paths also clear the flag, while endTargetMode alone leaves it
 * set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 釣り中に共通で出す GUI(移動パッド／カメラ操作の切り替え、糸とキャストの長さ、ポーズボタン、
/// ターゲットアイテムの表示、魚までの距離)。
/// </summary>
public class CommonGUI : MonoBehaviour
{
	/// <summary>
	/// 画面下に出す操作ボタンの種類。
	/// </summary>
	public enum ButtonType
	{
		VirtualPad,
		CameraController,
	}

	/// <summary>ターゲットアイテム(ItemManager の ItemFlag02)。</summary>
	private const int TargetItemFlag = ItemManager.ItemFlag02;

	public GameObject VirtualPad;
	public GameObject CameraController;
	[SerializeField] private GameObject m_LineLengthGUI;
	[SerializeField] private GameObject m_CastLengthGUI;
	[SerializeField] private GameObject m_PauseButton;
	[SerializeField] private GameObject m_CameraIcon;
	[SerializeField] private GameObject m_LureEquipGUI;
	[SerializeField] private GameObject m_TimeWatch;
	[SerializeField] private GameObject m_TargetModeGUI;
	[SerializeField] private Slider m_TargetGauge;
	[SerializeField] private Text m_TargetDistText;

	/// <summary>
	/// These hold the state of the two toggled objects; the properties below update the flag and
	/// the object together.
	/// </summary>
	private bool mIsLureEquipGUI = false;
	private bool mIsCameraIconDisplay = true;

	/// <summary>ターゲットまでの今の距離と、その投げでの最大距離(ゲージの割合に使う)。</summary>
	public float TargetDist { get; set; }
	public float TargetDistMax { get; set; }

	public bool IsCameraIconDisplay
	{
		get { return mIsCameraIconDisplay; }
		// Setting the property also shows or hides the icon, so the flag and the object stay in
		// step.
		set { mIsCameraIconDisplay = value; SetActive(m_CameraIcon, value); }
	}

	public bool IsLureEquipGUI
	{
		get { return mIsLureEquipGUI; }
		set { mIsLureEquipGUI = value; SetActive(m_LureEquipGUI, value); }
	}

	/// <summary>
	/// 魚(ルアー)までの距離 = 出ている糸の長さ(m)。
	/// </summary>
	public float FishDistance
	{
		get { return Singleton<PlayerManager>.Instance.LineInfo.len; }
	}

	/// <summary>
	/// 表示用に補正した距離(糸の長さ × キャスト・リトリーブ中の距離補正)。
	/// </summary>
	public float FishCorrectionDistanceMeter
	{
		get
		{
			float correction = Singleton<DefineTable>.Instance.GameParame.Line_CastLineLengthCorrection;
			// A correction of zero or less means no correction. For example, a 20 m line with
			// correction 1.5 reads 30 m, and with 0 it reads 20 m.
			return (correction > 0.0f) ? FishDistance * correction : FishDistance;
		}
	}

	/// <summary>
	/// 移動パッドかカメラ操作のどちらか一方を出す。
	/// </summary>
	public void changeButton(ButtonType buttonType)
	{
		// Exactly one of the pad and the camera controller ends up active.
		SetActive(VirtualPad, buttonType == ButtonType.VirtualPad);
		SetActive(CameraController, buttonType == ButtonType.CameraController);
	}

	public void hideButton()
	{
		SetActive(VirtualPad, false);
		SetActive(CameraController, false);
	}

	public void setActiveLineLengthGUI(bool isActive)
	{
		SetActive(m_LineLengthGUI, isActive);
	}

	public void setActiveCastLengthGUI(bool isActive)
	{
		SetActive(m_CastLengthGUI, isActive);
	}

	public void setActivePauseButton(bool isActive)
	{
		SetActive(m_PauseButton, isActive);
	}

	/// <summary>
	/// 時計表示を止める(隠す)。
	/// </summary>
	public void TimeWatchDisable()
	{
		SetActive(m_TimeWatch, false);
	}

	/// <summary>
	/// キャスト用カメラの初期化。狙いのカメラから通常のキャストカメラの状態に戻す。
	/// </summary>
	public void InitCastCamera()
	{
		// Hides the target panel but keeps the item flag, then shows the camera icon again.
		endTargetMode();
		IsCameraIconDisplay = true;
	}

	/// <summary>
	/// キャストカメラと狙い(キャストポイント)カメラを切り替える。
	/// </summary>
	public void ChangeCastCamera()
	{
		// This is a toggle: from the cast-point camera it goes back to the casting camera, and
		// from any other camera it goes to the cast-point camera.
		if (Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.CastPointCamera))
		{
			Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastingCamera);
		}
		else
		{
			Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastPointCamera);
		}
	}

	/// <summary>
	/// ターゲットアイテムが効いていればターゲット表示を出す。
	/// </summary>
	public void startTargetMode()
	{
		bool active = Singleton<ItemManager>.Instance.FlagCheck(TargetItemFlag);
		SetActive(m_TargetModeGUI, active);
		if (active)
		{
			// The gauge is drawn at once so the panel opens with the current values.
			targetItemUpdate();
		}
	}

	/// <summary>
	/// ターゲット表示を消す(アイテムの効果は残る)。
	/// </summary>
	public void endTargetMode()
	{
		SetActive(m_TargetModeGUI, false);
	}

	/// <summary>
	/// 狙いが決まった時に距離ゲージだけ消す。
	/// </summary>
	public void subendTargetMode()
	{
		if (m_TargetGauge != null)
		{
			m_TargetGauge.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 時間切れ。ターゲットアイテムの効果を切って表示を消す。
	/// </summary>
	public void endTargetTimeUp()
	{
		Singleton<ItemManager>.Instance.FlagOff(TargetItemFlag);
		endTargetMode();
	}

	/// <summary>
	/// ターゲットアイテムを使う。
	/// </summary>
	public void TargetItemButton()
	{
		// This only sets the flag; startTargetMode shows the panel when it next runs.
		Singleton<ItemManager>.Instance.FlagOn(TargetItemFlag);
	}

	/// <summary>
	/// ターゲットをやめる(範囲外・近すぎ)。アイテムの効果を切って表示を消す。
	/// </summary>
	public void TargetItemCancel()
	{
		Singleton<ItemManager>.Instance.FlagOff(TargetItemFlag);
		endTargetMode();
	}

	/// <summary>
	/// ターゲットまでの距離の表示を更新する。ゲージは最大距離に対する割合。
	/// </summary>
	public void targetItemUpdate()
	{
		if (m_TargetGauge != null)
		{
			m_TargetGauge.gameObject.SetActive(true);
			// The gauge shows distance over maximum, clamped to 0–1, and shows 0 when no maximum
			// is set. For example, 15 m of 60 m gives 0.25 and the text 15.0m.
			m_TargetGauge.value = (TargetDistMax > 0.0f) ? Mathf.Clamp01(TargetDist / TargetDistMax) : 0.0f;
		}
		if (m_TargetDistText != null)
		{
			m_TargetDistText.text = TargetDist.ToString("f1") + "m";
		}
	}

	private static void SetActive(GameObject obj, bool isActive)
	{
		// Unassigned objects are skipped, so pieces absent from a scene cause no error.
		if (obj != null)
		{
			obj.SetActive(isActive);
		}
	}
}
