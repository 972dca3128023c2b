/*
 * Keeps one slot per camera type, filled by each camera's Register call. ChangeCamera sets every
 * registered camera's active state from IsActiveWith, toggles the cast-point full-screen mode,
 * initialises the chosen camera and adjusts fish scale and material. Cameras that register after a
 * switch are matched to the current state at once. The fish-jump camera follows FishManager's jump
 * state in LateUpdate, and switching never toggles the another-window camera.
 */
using UnityEngine;

/// <summary>
/// ステージのカメラの管理。各カメラは自分を種類ごとに登録し、ChangeCamera で選んだ種類のカメラだけが有効になる。
/// キャスティング中はキャストポイントカメラが小窓で一緒に映り、キャストポイントカメラに切り替えると全画面になる。
/// 水中カメラには水中の魚用カメラ（AquaticCamera）が付いて動き、別窓カメラは切り替えに関係しない。
/// </summary>
public class StageCameraManager : Singleton<StageCameraManager>
{
	/// <summary>
	/// カメラの種類（MapColorSettingParameter のカメラマスクはこの番号のビット）
	/// </summary>
	public enum CameraType
	{
		PlayerCamera = 0,		// プレイヤー
		BoatCamera,				// ボート移動
		CastingCamera,			// 振りかぶり
		CastingMoveCamera,		// キャストの引き
		CastPointCamera,		// キャストポイント（全画面）
		FightCamera,			// 水上ファイト
		UnderwaterFightCamera,	// 水中ファイト
		LandingCamera,			// 釣り上げ
		AquaticCamera,			// 水中の魚用（水中ファイトに付く）
		AnotherWindowCamera,	// 別窓
		Num,
	}

	[SerializeField] private Camera m_GUICamera;				// GUI カメラ
	[SerializeField] private CameraBase m_LandingCamera;		// 釣り上げカメラ
	[SerializeField] private CameraBase m_FishJumpCamera;		// 魚のジャンプを映すカメラ

	/// <summary>
	/// Indexed by CameraType. Slots stay null until that camera registers, and callers here check
	/// for a missing camera before using it.
	/// </summary>
	private Behaviour[] mCameras = new Behaviour[(int)CameraType.Num];
	private CameraType mCurrentType = CameraType.Num;		// Num はまだ切り替えていない

	void Start()
	{
		// The landing camera is a serialized reference rather than self-registering, so it enters
		// the slot table at Start.
		if (m_LandingCamera) Register(CameraType.LandingCamera, m_LandingCamera);
		// Starts hidden; LateUpdate shows it only while a fought fish is jumping with look-at
		// enabled.
		if (m_FishJumpCamera) m_FishJumpCamera.gameObject.SetActive(false);
	}

	void LateUpdate()
	{
		// ファイト中の魚のジャンプはジャンプカメラで映す
		if (!m_FishJumpCamera) return;
		// IsAlive is checked first so that reading the jump state does not create a FishManager.
		bool jump = Singleton<FishManager>.IsAlive && Singleton<FishManager>.Instance.IsFighting &&
			Singleton<FishManager>.Instance.IsJump && Singleton<FishManager>.Instance.IsJumpLookAt;
		// Acting only on a change makes PhaseInit run once as a jump begins, not every frame.
		if (m_FishJumpCamera.gameObject.activeSelf != jump)
		{
			m_FishJumpCamera.gameObject.SetActive(jump);
			if (jump) m_FishJumpCamera.PhaseInit();
		}
	}

	#region 登録

	private void Register(CameraType type, Behaviour camera)
	{
		// Before the first ChangeCamera, mCurrentType is Num, and a newly registered camera keeps
		// whatever active state it already has.
		mCameras[(int)type] = camera;
		// 切り替え後に登録されたカメラは今の状態に合わせる
		if (mCurrentType != CameraType.Num && type != CameraType.AnotherWindowCamera)
		{
			camera.gameObject.SetActive(IsActiveWith(type, mCurrentType));
		}
	}

	public void RegisterPlayerCamera(PlayerCamera camera) { Register(CameraType.PlayerCamera, camera); }
	public void RegisterBoatCamera(BoatCamera camera) { Register(CameraType.BoatCamera, camera); }
	public void RegisterCastingCamera(CastingCamera camera) { Register(CameraType.CastingCamera, camera); }
	public void RegisterCastingMoveCamera(CastingMoveCamera camera) { Register(CameraType.CastingMoveCamera, camera); }
	public void RegisterCastPointCamera(CastPointCamera camera) { Register(CameraType.CastPointCamera, camera); }
	public void RegisterFightCamera(FightCamera camera) { Register(CameraType.FightCamera, camera); }
	public void RegisterUnderwaterFightCamera(UnderwaterFightCamera camera) { Register(CameraType.UnderwaterFightCamera, camera); }
	public void RegisterAquaticCamera(AquaticCamera camera) { Register(CameraType.AquaticCamera, camera); }
	public void RegisterAnotherWindowCamera(AnotherWindowCamera camera) { Register(CameraType.AnotherWindowCamera, camera); }

	#endregion

	#region 切り替え

	/// <summary>
	/// current が選ばれている時に type のカメラが有効か
	/// </summary>
	private static bool IsActiveWith(CameraType type, CameraType current)
	{
		// With current CastingCamera, the casting and cast-point cameras are active and the rest
		// are off. With UnderwaterFightCamera, that camera and AquaticCamera both run.
		if (type == current) return true;
		// キャスティング中はキャストポイントを小窓で映す
		if (type == CameraType.CastPointCamera && current == CameraType.CastingCamera) return true;
		// 水中ファイトでは水中の魚用カメラも動かす
		if (type == CameraType.AquaticCamera && current == CameraType.UnderwaterFightCamera) return true;
		return false;
	}

	/// <summary>
	/// カメラを切り替える：選んだ種類だけを有効にして初期化する
	/// </summary>
	public void ChangeCamera(CameraType type)
	{
		// The type is stored before the loop, so any camera that registers while this switch runs
		// is matched to the new type.
		mCurrentType = type;
		for (int i = 0; i < mCameras.Length; i++)
		{
			// Empty slots and the another-window camera are skipped, leaving the latter's active
			// state as it was.
			if (!mCameras[i] || (CameraType)i == CameraType.AnotherWindowCamera) continue;
			mCameras[i].gameObject.SetActive(IsActiveWith((CameraType)i, type));
		}

		CastPointCamera castPoint = getCastPointCamera();
		if (castPoint) castPoint.ScreenSwitching(type == CameraType.CastPointCamera);

		CameraBase cameraBase = GetCameraBase(type);
		// PhaseInit runs only when the chosen camera derives from CameraBase; other registered
		// Behaviours are only enabled.
		if (cameraBase) cameraBase.PhaseInit();

		// 魚の大きさと見え方をカメラに合わせる
		if (Singleton<FishManager>.IsAlive)
		{
			Singleton<FishManager>.Instance.ChangeFishScale(type);
			if (type == CameraType.UnderwaterFightCamera)
			{
				Singleton<FishManager>.Instance.ChangeFishUnderWaterMaterial();
			}
			else
			{
				Singleton<FishManager>.Instance.ChangeFishAquaticMaterial();
			}
		}
	}

	/// <summary>
	/// 今のカメラの種類
	/// </summary>
	public CameraType getCameraType_Type()
	{
		return mCurrentType;
	}

	/// <summary>
	/// その種類のカメラが有効か
	/// </summary>
	public bool IsCameraActive(CameraType type)
	{
		Behaviour camera = mCameras[(int)type];
		// activeInHierarchy is false when a parent is inactive, even if the camera's own object is
		// active.
		return camera && camera.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// キャストポイントカメラを全画面で見ているか
	/// </summary>
	public bool IsFullScreen
	{
		get { return mCurrentType == CameraType.CastPointCamera; }
	}

	/// <summary>
	/// プレイヤーカメラの状態を切り替える
	/// </summary>
	public void ChangePlayerCameraState(PlayerCamera.StateType state)
	{
		PlayerCamera camera = mCameras[(int)CameraType.PlayerCamera] as PlayerCamera;
		if (camera) camera.ChangeState(state);
	}

	/// <summary>
	/// 水上・水中のファイトカメラの回転を戻す
	/// </summary>
	public void SurfaceAndUnderCameraRotationReset(float rotation)
	{
		CameraBase under = GetCameraBase(CameraType.UnderwaterFightCamera);
		if (under) under.ResetRotation(rotation);
		CameraBase fight = GetCameraBase(CameraType.FightCamera);
		if (fight) fight.ResetRotation(rotation);
	}

	#endregion

	#region 取得

	/// <summary>
	/// その種類のカメラ（CameraBase でないものは null）
	/// </summary>
	public CameraBase GetCameraBase(CameraType type)
	{
		// Out-of-range values such as Num return null instead of indexing past the array.
		if (type < 0 || type >= CameraType.Num) return null;
		return mCameras[(int)type] as CameraBase;
	}

	public CastPointCamera getCastPointCamera()
	{
		return mCameras[(int)CameraType.CastPointCamera] as CastPointCamera;
	}

	public Camera getGUICamera()
	{
		// Falls back to GameManager's GUI camera when none is set in the inspector, and caches it
		// for later calls.
		if (!m_GUICamera) m_GUICamera = Singleton<GameManager>.Instance.GUICamera;
		return m_GUICamera;
	}

	public Transform getStageCameraManagerTransform()
	{
		return transform;
	}

	public GameObject GetFishJumpCamera()
	{
		return m_FishJumpCamera ? m_FishJumpCamera.gameObject : null;
	}

	public CameraBase GetFishJumpCamera_CameraBase()
	{
		return m_FishJumpCamera;
	}

	/// <summary>
	/// 水中ファイトカメラ
	/// </summary>
	public UnderwaterFightCamera RewardsUnderwaterFightCamera
	{
		// The as-cast yields null while the underwater fight camera has not registered.
		get { return mCameras[(int)CameraType.UnderwaterFightCamera] as UnderwaterFightCamera; }
	}

	/// <summary>
	/// 水中ファイトカメラのオブジェクト
	/// </summary>
	public GameObject UnderwaterFightCamera
	{
		get
		{
			UnderwaterFightCamera camera = RewardsUnderwaterFightCamera;
			return camera ? camera.gameObject : null;
		}
	}

	/// <summary>
	/// 水中ファイトカメラのカメラ
	/// </summary>
	public Camera GetUnderFightCamera
	{
		get
		{
			UnderwaterFightCamera camera = RewardsUnderwaterFightCamera;
			// This is the Camera that RodUpCollision uses to project the fish into the viewport.
			return camera ? camera.BaseCamera : null;
		}
	}

	#endregion

	#region 水中ファイトカメラの操作

	/// <summary>
	/// バレた時などの水中カメラの動きを指定する
	/// </summary>
	public void SetRewardsUnderwaterFightCameraMode(UnderwaterFightCamera.Phase phase)
	{
		UnderwaterFightCamera camera = RewardsUnderwaterFightCamera;
		if (camera) camera.SetHookOffCameraMode(phase);
	}

	/// <summary>
	/// バレた後の演出時間を最初から
	/// </summary>
	public void InitMoveTime()
	{
		UnderwaterFightCamera camera = RewardsUnderwaterFightCamera;
		if (camera) camera.InitMoveTime();
	}

	#endregion
}
