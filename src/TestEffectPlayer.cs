/*
 * On PushOn, moves this object to the world point under the mouse at its own depth, logs that
 * point's viewport coordinates, and runs the camera effect's Action.
 */
using UnityEngine;

public class TestEffectPlayer : MonoBehaviour {

	[SerializeField]
	tk2dButton m_TouchFilter;

	[SerializeField]
	BaseCameraEffect m_CameraEffect;

	void Awake() {
	}

	void PushOn_(tk2dButton source) {
	}

	void PushOn() {
		Vector3 pos = Input.mousePosition;
		// ScreenToWorldPoint reads z as the distance from the camera. Using the world-z gap puts
		// the point at this object's depth when the camera looks along z.
		pos.z = transform.position.z - m_CameraEffect.transform.position.z;
		Vector3 MousePos = m_CameraEffect.GetComponent<Camera>().ScreenToWorldPoint(pos);
		Vector3 MousePos2 = m_CameraEffect.GetComponent<Camera>().WorldToViewportPoint(MousePos);
		Debug.Log (MousePos2);
		transform.position = MousePos;
		m_CameraEffect.Action ();
	}
}
