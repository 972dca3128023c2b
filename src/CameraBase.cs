using UnityEngine;

/// <summary>
/// ステージのカメラの基底。StageCameraManager が切り替え時に PhaseInit を呼ぶ。
/// </summary>
public class CameraBase : MonoBehaviour
{
	private Camera mBaseCamera;

	/// <summary>
	/// このオブジェクトのカメラ
	/// </summary>
	public Camera BaseCamera
	{
		get
		{
			if (!mBaseCamera)
			{
				mBaseCamera = GetComponent<Camera>();
				if (!mBaseCamera) mBaseCamera = gameObject.AddComponent<Camera>();
			}
			return mBaseCamera;
		}
	}

	/// <summary>
	/// カメラが切り替わって使われ始める時の初期化
	/// </summary>
	public virtual void PhaseInit()
	{
	}

	/// <summary>
	/// 追従を待たずに今の位置へ合わせる
	/// </summary>
	public virtual void UpdateImmediately()
	{
	}

	/// <summary>
	/// 水平の回転を指定の角度に戻す
	/// </summary>
	public virtual void ResetRotation(float rotation)
	{
	}
}
