// Stand-in for the engine's Input (UnityEngine): touches and the mouse, fed by the host through the
// stand-in-only SetTouch/Release and moved on each frame by NextFrame (EngineLoop.Step calls it
// first). A finger goes Began -> Moved or Stationary -> Ended over frames; the first finger also works
// as mouse button 0, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly Dictionary<int, Vector2> s_Pressed = new Dictionary<int, Vector2>();
		static readonly HashSet<int> s_Released = new HashSet<int>();
		static readonly HashSet<int> s_Taps = new HashSet<int>();
		static Vector3 s_MousePosition;
		static bool s_MouseHeld, s_MouseDown;

		public static bool multiTouchEnabled = true;

		public static int touchCount
		{
			get { return s_Touches.Count; }
		}

		public static Touch[] touches
		{
			get { return s_Touches.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			return s_Touches[index];
		}

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_MouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_MouseDown;
		}

		/// "Fire1" is mouse button 0.
		public static bool GetButton(string buttonName)
		{
			return buttonName == "Fire1" && s_MouseHeld;
		}

		/// The host feeds no keys (the back key is never pressed here).
		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		// --- stand-in only: what the host feeds in (seen from the next frame on) ---

		/// Puts the finger down at a screen position (pixels, origin bottom left), or moves it there.
		public static void SetTouch(Vector2 position, int fingerId = 0)
		{
			s_Pressed[fingerId] = position;
			s_Released.Remove(fingerId);
		}

		/// Lifts the finger (one put down since the last frame still touches for one frame: a tap).
		public static void Release(int fingerId = 0)
		{
			if (s_Pressed.ContainsKey(fingerId) && !s_Touches.Exists(t => t.m_FingerId == fingerId))
			{
				s_Taps.Add(fingerId);
				return;
			}
			s_Pressed.Remove(fingerId);
			s_Released.Add(fingerId);
		}

		/// Drops every touch, key and click still queued (EngineLoop.Reset).
		internal static void Clear()
		{
			s_Touches.Clear();
			s_Pressed.Clear();
			s_Released.Clear();
			s_Taps.Clear();
			s_MouseHeld = s_MouseDown = false;
			s_MousePosition = Vector3.zero;
		}

		/// Moves the input on by one frame (EngineLoop.Step calls it first).
		public static void NextFrame()
		{
			List<Touch> next = new List<Touch>();
			foreach (Touch old in s_Touches)
			{
				if (old.m_Phase == TouchPhase.Ended || old.m_Phase == TouchPhase.Canceled) continue;
				Touch t = old;
				Vector2 pos;
				if (s_Released.Contains(t.m_FingerId))
				{
					t.m_Phase = TouchPhase.Ended;
				}
				else if (s_Pressed.TryGetValue(t.m_FingerId, out pos))
				{
					t.m_Phase = pos == t.m_Position ? TouchPhase.Stationary : TouchPhase.Moved;
					t.m_Position = pos;
				}
				next.Add(t);
			}
			foreach (KeyValuePair<int, Vector2> p in s_Pressed)
			{
				if (next.Exists(t => t.m_FingerId == p.Key)) continue;
				Touch t = new Touch();
				t.m_FingerId = p.Key;
				t.m_Position = p.Value;
				t.m_Phase = TouchPhase.Began;
				next.Add(t);
			}
			next.Sort((a, b) => a.m_FingerId.CompareTo(b.m_FingerId));
			s_Released.Clear();
			foreach (int id in s_Taps)
			{
				s_Pressed.Remove(id);
				s_Released.Add(id);
			}
			s_Taps.Clear();
			s_Touches.Clear();
			s_Touches.AddRange(next);

			bool held = false;
			foreach (Touch t in s_Touches)
			{
				if (t.m_FingerId != 0) continue;
				s_MousePosition = t.m_Position;
				held = t.m_Phase != TouchPhase.Ended && t.m_Phase != TouchPhase.Canceled;
			}
			s_MouseDown = held && !s_MouseHeld;
			s_MouseHeld = held;
		}
	}
}
