// Stand-in for the 2D Toolkit's tk2dButton: a button that raises its down, pressed and up events and
// sends its message to its target object. There are no touches on colliders here: the host taps it
// with Tap().
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	// メッセージを受け取るオブジェクトとメソッド名（インスペクターかコードで設定）
	public GameObject targetObject;
	public string messageName = "";

	// 当たり判定に使うカメラ（ここでは持つだけ）
	[System.NonSerialized] public Camera viewCamera;

	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonDownEvent;
	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonPressedEvent;
	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonUpEvent;
	// 押し続けている間の連続イベント（Tap では起きない）
	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonAutoFireEvent;

	/// <summary>
	/// Stand-in only: one tap (down, then pressed with the message to the target, then up).
	/// Returns false and does nothing when the button is inactive or disabled, as a hidden button
	/// cannot be touched.
	/// </summary>
	public bool Tap()
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return false;
		}
		if (ButtonDownEvent != null)
		{
			ButtonDownEvent(this);
		}
		if (ButtonPressedEvent != null)
		{
			ButtonPressedEvent(this);
		}
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
		{
			targetObject.SendMessage(messageName);
		}
		if (ButtonUpEvent != null)
		{
			ButtonUpEvent(this);
		}
		return true;
	}
}
