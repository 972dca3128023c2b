// Stand-in for the camera-rig base (a pivot-based camera rig: rig, pivot, camera) that AnotherWindowCamera,
// BoatCamera and CastPointCamera extend: it finds its camera and pivot, keeps its target and the target's
// Rigidbody, and calls FollowTarget each frame in LateUpdate, after the target has moved.
using UnityEngine;

public abstract class PivotBasedCamera : MonoBehaviour
{
	[SerializeField] protected Transform m_Target;		// 追跡する対象
	[SerializeField] protected Camera m_Camera;		// リグの下のカメラ
	protected Transform m_Cam;		// カメラの Transform
	protected Transform m_Pivot;		// カメラの親（回転の軸）。カメラが直下ならリグ自身
	protected Rigidbody targetRigidbody;

	protected virtual void Awake()
	{
		if (m_Camera == null)
		{
			m_Camera = GetComponentInChildren<Camera>();
		}
		if (m_Camera != null)
		{
			m_Cam = m_Camera.transform;
			m_Pivot = m_Cam.parent;
		}
		if (m_Pivot == null)
		{
			m_Pivot = transform;
		}
		SetTarget(m_Target);
	}

	protected virtual void Start()
	{
	}

	protected void LateUpdate()
	{
		FollowTarget(Time.deltaTime);
	}

	protected abstract void FollowTarget(float deltaTime);

	/// <summary>追跡する対象を変える</summary>
	public virtual void SetTarget(Transform newTransform)
	{
		m_Target = newTransform;
		targetRigidbody = newTransform != null ? newTransform.GetComponent<Rigidbody>() : null;
	}
}
