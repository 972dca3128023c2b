/*
 * Hook behaviour on the lure that pins its local y and z to their Awake values while the lure is
 * in an action, leaving x free, and pushes its Rigidbody along the parent lure's forward while the
 * player reels in.
 */
using UnityEngine;

public class HookAddForce : MonoBehaviour {
	
	[SerializeField]
	private	GameObject	m_ParentLure;

	[SerializeField]
	private	float		m_Force;

	Vector3				mInitLocalPosition;

	//Test用フラグ
	[SerializeField]
	private bool		m_IsDebugForceTest = true;

	void Awake()
	{
		mInitLocalPosition = this.transform.localPosition;
	}

	void Update () {
		//アクション中はローカル座標を固定して見た目上のルアーの浮きを制限
		if(Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
		{
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, mInitLocalPosition.y, mInitLocalPosition.z);
		}

		if(Singleton<PlayerManager>.Instance.Player.ReelIn && m_ParentLure && GetComponent<Rigidbody>())
		{
			// VelocityChange adds m_Force to the velocity each frame, regardless of mass.
			GetComponent<Rigidbody>().AddForce(m_ParentLure.transform.forward * m_Force,ForceMode.VelocityChange);
		}
	}
}
