using UnityEngine;

/// <summary>
/// NPC の釣り人。メニュー画面でボートが置き直される時に resetMenuInit で置いた時の姿勢と待機モーションに戻る。
/// </summary>
public class NonPlayerCharacter : MonoBehaviour
{
	private Vector3 mInitLocalPosition;
	private Quaternion mInitLocalRotation;

	void Awake()
	{
		mInitLocalPosition = transform.localPosition;
		mInitLocalRotation = transform.localRotation;
	}

	/// <summary>
	/// メニュー用の初期状態に戻す
	/// </summary>
	public void resetMenuInit()
	{
		transform.localPosition = mInitLocalPosition;
		transform.localRotation = mInitLocalRotation;

		Animator animator = GetComponentInChildren<Animator>();
		if (animator) animator.Play("Wait");
	}
}
