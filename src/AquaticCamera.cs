/*
 * Registers with the stage camera manager at Start, then each LateUpdate copies the underwater
 * camera object's position and rotation.
 */
using UnityEngine;

/// <summary>
/// 水中カメラのクラス
/// </summary>
public class AquaticCamera : CameraBase
{
	[SerializeField] private GameObject m_UnderwaterCamera;

	void Start()
	{
		// 水中カメラをスタックに登録
		Singleton<StageCameraManager>.Instance.RegisterAquaticCamera(this);
	}

	void LateUpdate()
	{
		transform.position = m_UnderwaterCamera.transform.position;
		transform.rotation = m_UnderwaterCamera.transform.rotation;
	}	
}
