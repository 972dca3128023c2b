// Stand-in for the engine's immediate-mode GUI (UnityEngine), used by the debug menus in OnGUI. Nothing is
// drawn: a label's text is kept for the host to read (stand-in only: Labels), and GUI.Button answers true
// once for a label the host clicked in that frame (stand-in only: Click).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly List<string> s_Clicks = new List<string>();

		/// Stand-in only: the texts of the labels and buttons drawn since the host last cleared it.
		public static readonly List<string> Labels = new List<string>();

		/// Stand-in only: the next GUI.Button drawn with this text answers true (once).
		public static void Click(string text)
		{
			s_Clicks.Add(text);
		}

		/// Stand-in only: a click that no button drawn this frame took falls on nothing (the engine loop
		/// calls this after OnGUI).
		internal static void EndFrame()
		{
			s_Clicks.Clear();
		}

		public static bool Button(Rect position, string text)
		{
			Keep(text);
			return s_Clicks.Remove(text);
		}

		public static void Label(Rect position, string text)
		{
			Keep(text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Keep(text);
		}

		static void Keep(string text)
		{
			if (Labels.Count >= 1000) Labels.RemoveAt(0);
			Labels.Add(text);
		}
	}
}
