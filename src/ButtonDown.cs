/*
 * Forwards mouse presses and drags on this object's collider to targetObj as a SendMessage call
 * named by sendMessage.
 */
using UnityEngine;

public class ButtonDown : MonoBehaviour {

	[SerializeField]
	private GameObject targetObj;

	[SerializeField]
	private string sendMessage;

	private void OnMouseDown() {
		if(targetObj != null && sendMessage != null) {
			targetObj.SendMessage(sendMessage);
		}
	}

	private void OnMouseDrag()
	{
		if(targetObj != null && sendMessage != null) {
			targetObj.SendMessage(sendMessage);
		}
	}
}
