// Stand-in for the 2D Toolkit's tk2dButton: a button that raises its down, pressed and up events and
// sends its message to its target object. tk2d finds the button a touch falls on by its collider; here
// the host taps it: it puts a touch down at the button's place on the screen (ScreenPosition), raises the
// events with Tap() of the button in front there (FrontButton) and lifts the touch. A touch held at a
// button's place (At) raises its down event and message (Press) and, lifted, its up event (Lift). A button
// that is inactive, disabled or without an enabled collider takes no touch (Touchable).
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	// メッセージを受け取るオブジェクトとメソッド名（インスペクターかコードで設定）
	public GameObject targetObject;
	public string messageName = "";

	// 当たり判定に使うカメラ（無ければ 2D ツールキットのカメラ）
	[System.NonSerialized] public Camera viewCamera;

	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonDownEvent;
	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonPressedEvent;
	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonUpEvent;
	// 押し続けている間の連続イベント（Tap では起きない）
	[field: System.NonSerialized] public event ButtonHandlerDelegate ButtonAutoFireEvent;

	/// <summary>
	/// Stand-in only: whether a touch can fall on it: active, enabled, and with an enabled collider
	/// on its object.
	/// </summary>
	public bool Touchable
	{
		get
		{
			if (!enabled || !gameObject.activeInHierarchy)
			{
				return false;
			}
			foreach (Collider c in gameObject.GetComponents<Collider>())
			{
				if (c.enabled)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Stand-in only: the button's place on the screen (pixels), through the camera it is seen by:
	/// its viewCamera, else the 2D toolkit's camera, else the main camera.
	/// </summary>
	public Vector2 ScreenPosition
	{
		get
		{
			Camera cam = ViewCamera;
			if (cam == null)
			{
				return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
			}
			return OnScreen(cam, transform.position);
		}
	}

	// A world point's place on the screen (pixels) through the camera.
	static Vector2 OnScreen(Camera cam, Vector3 world)
	{
		Vector3 v = cam.WorldToViewportPoint(world);
		Rect p = cam.pixelRect;
		return new Vector2(p.x + v.x * p.width, p.y + v.y * p.height);
	}

	Camera ViewCamera
	{
		get
		{
			Camera cam = viewCamera;
			tk2dCamera gui = cam == null ? FindObjectOfType<tk2dCamera>() : null;
			if (gui != null)
			{
				cam = gui.GetComponent<Camera>();
			}
			return cam != null ? cam : Camera.main;
		}
	}

	/// <summary>
	/// Stand-in only: the button a touch at this button's place falls on. As the engine's touch, the camera's
	/// ray through the place meets the nearest enabled collider of an active object: one in front of this
	/// button's takes the touch (null when it holds no button); at an equal distance this one does. A button
	/// that the ray does not meet (no camera, or laid in the camera's own plane) takes it itself.
	/// </summary>
	public tk2dButton FrontButton()
	{
		Camera cam = ViewCamera;
		if (cam == null)
		{
			return this;
		}
		Ray ray = cam.ScreenPointToRay(ScreenPosition);
		float own = float.PositiveInfinity, nearest = float.PositiveInfinity;
		Collider front = null;
		foreach (Collider c in FindObjectsOfType<Collider>())
		{
			RaycastHit hit;
			if (!c.enabled || !c.Raycast(ray, out hit, float.PositiveInfinity))
			{
				continue;
			}
			if (c.gameObject == gameObject)
			{
				own = Mathf.Min(own, hit.distance);
			}
			else if (hit.distance < nearest)
			{
				front = c;
				nearest = hit.distance;
			}
		}
		return front == null || float.IsInfinity(own) || nearest > own - 1e-4f ? this : front.GetComponent<tk2dButton>();
	}

	/// <summary>
	/// Stand-in only: the button that a touch put down at this screen place (pixels) falls on: of the buttons
	/// that take a touch and whose collider covers the place, the nearest to its camera; null when none does.
	/// </summary>
	public static tk2dButton At(Vector2 position)
	{
		tk2dButton front = null;
		float nearest = float.PositiveInfinity;
		foreach (tk2dButton button in FindObjectsOfType<tk2dButton>())
		{
			Camera cam = button.ViewCamera;
			if (cam == null || !button.Touchable)
			{
				continue;
			}
			float depth = cam.WorldToViewportPoint(button.transform.position).z;
			if (depth < nearest && button.Covers(cam, position))
			{
				front = button;
				nearest = depth;
			}
		}
		return front;
	}

	// Whether an enabled collider of this button, seen by the camera, covers the screen place.
	bool Covers(Camera cam, Vector2 position)
	{
		foreach (Collider c in gameObject.GetComponents<Collider>())
		{
			if (!c.enabled)
			{
				continue;
			}
			Vector3 center, extents;
			c.LocalBox(0f, out center, out extents);
			float xMin = float.PositiveInfinity, xMax = float.NegativeInfinity, yMin = float.PositiveInfinity, yMax = float.NegativeInfinity;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3((i & 1) == 0 ? -extents.x : extents.x, (i & 2) == 0 ? -extents.y : extents.y, (i & 4) == 0 ? -extents.z : extents.z);
				Vector2 on = OnScreen(cam, c.transform.TransformPoint(corner));
				xMin = Mathf.Min(xMin, on.x);
				xMax = Mathf.Max(xMax, on.x);
				yMin = Mathf.Min(yMin, on.y);
				yMax = Mathf.Max(yMax, on.y);
			}
			if (position.x >= xMin && position.x <= xMax && position.y >= yMin && position.y <= yMax)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stand-in only: one tap (down, then pressed with the message to the target, then up).
	/// Returns false and does nothing when no touch can fall on it (Touchable).
	/// </summary>
	public bool Tap()
	{
		if (!Press())
		{
			return false;
		}
		Lift();
		return true;
	}

	/// <summary>
	/// Stand-in only: a touch comes down on it (down, then pressed with the message to the target).
	/// Returns false and does nothing when no touch can fall on it (Touchable).
	/// </summary>
	public bool Press()
	{
		if (!Touchable)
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
		return true;
	}

	/// <summary>
	/// Stand-in only: the touch on it lifts (up).
	/// </summary>
	public void Lift()
	{
		if (ButtonUpEvent != null)
		{
			ButtonUpEvent(this);
		}
	}
}
