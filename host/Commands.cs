// The host's typed commands: wait SECONDS, tap OBJECT, send OBJECT METHOD [ARG], touch X Y [FINGER],
// release [FINGER], click LABEL, get TYPE MEMBER.PATH, quit. A tap is a touch at the button's place on the screen
// for a frame, then released; it presses the button in front there (the nearest enabled collider); an inactive
// button, or one without an enabled collider, takes none. A finger put down by touch presses the button at its
// place and holds it until its release.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Commands
{
	readonly TextWriter m_Out;
	// The fingers put down by touch, with the button each holds (null: none)
	readonly Dictionary<int, tk2dButton> m_Held = new Dictionary<int, tk2dButton>();

	public Commands(TextWriter output)
	{
		m_Out = output;
	}

	/// Runs one command line; false on quit.
	public bool Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				float seconds;
				if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return Fail("wait SECONDS");
				EngineLoop.Run(seconds);
				break;
			case "tap":
				Tap(Rest(line, 1));
				break;
			case "send":
				Send(words);
				break;
			case "touch":
				float x, y;
				int finger = 0;
				if (words.Length < 3 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
					|| !float.TryParse(words[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y)
					|| (words.Length > 3 && !int.TryParse(words[3], out finger))) return Fail("touch X Y [FINGER]");
				Touch(new Vector2(x, y), finger);
				break;
			case "release":
				int lifted = 0;
				if (words.Length > 1 && !int.TryParse(words[1], out lifted)) return Fail("release [FINGER]");
				Release(lifted);
				break;
			case "click":
				GUI.Click(Rest(line, 1));
				EngineLoop.Step();
				break;
			case "get":
				if (words.Length < 2) return Fail("get TYPE MEMBER.PATH");
				m_Out.WriteLine(Get(words[1], words.Length > 2 ? words[2] : ""));
				break;
			default:
				return Fail("unknown command: " + words[0]);
		}
		return true;
	}

	/// A command that could not be done: the host says so and goes on; a test that drives it fails.
	static bool Fail(string message)
	{
		throw new CommandException(message);
	}

	static string Rest(string line, int skip)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, skip + 1, StringSplitOptions.RemoveEmptyEntries);
		return parts.Length > skip ? parts[skip] : "";
	}

	static GameObject FindObject(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go != null) return go;
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
	}

	void Tap(string name)
	{
		GameObject go = FindObject(name);
		tk2dButton button = go == null ? null : go.GetComponent<tk2dButton>();
		if (button == null)
		{
			Fail("no button: " + name);
			return;
		}
		if (!button.Touchable)
		{
			Fail("button takes no tap (disabled, or no enabled collider): " + name);
			return;
		}
		// The finger goes down at the button's place for a frame, the button in front there is pressed, the finger lifts.
		Input.SetTouch(button.ScreenPosition);
		EngineLoop.Step();
		tk2dButton front = button.FrontButton();
		if (front != button) m_Out.WriteLine("tap " + name + ": the touch falls on " + (front == null ? "no button" : front.name));
		if (front != null) front.Tap();
		Input.Release();
		EngineLoop.Step();
	}

	/// The finger goes down at the place (or moves there); put down, it presses the button there and holds it.
	void Touch(Vector2 position, int finger)
	{
		bool down = !m_Held.ContainsKey(finger);
		Input.SetTouch(position, finger);
		EngineLoop.Step();
		if (!down) return;
		tk2dButton button = tk2dButton.At(position);
		m_Held[finger] = button;
		if (button != null) button.Press();
	}

	/// The finger lifts; the button it held is let go.
	void Release(int finger)
	{
		Input.Release(finger);
		EngineLoop.Step();
		tk2dButton button;
		if (m_Held.TryGetValue(finger, out button) && button != null) button.Lift();
		m_Held.Remove(finger);
	}

	void Send(string[] words)
	{
		GameObject go = words.Length > 2 ? FindObject(words[1]) : null;
		if (go == null)
		{
			Fail("no object: " + (words.Length > 1 ? words[1] : ""));
			return;
		}
		if (words.Length > 3) go.SendMessage(words[2], ParseArg(words[3]));
		else go.SendMessage(words[2]);
		EngineLoop.Step();
	}

	static object ParseArg(string arg)
	{
		int i;
		if (int.TryParse(arg, out i)) return i;
		float f;
		if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) return f;
		bool b;
		if (bool.TryParse(arg, out b)) return b;
		return arg;
	}

	/// A value of the scene's first component of that type, by a dotted path of fields and properties.
	public static string Get(string typeName, string path)
	{
		Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.FullName == typeName || t.Name == typeName);
		if (type == null) return "no type: " + typeName;
		object value = UnityEngine.Object.FindObjectOfType(type);
		if (value == null) return "no object of type: " + typeName;
		foreach (string member in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
		{
			if (value == null) break;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			PropertyInfo p = value.GetType().GetProperty(member, flags);
			FieldInfo f = p == null ? value.GetType().GetField(member, flags) : null;
			if (p == null && f == null) return "no member: " + member;
			value = p != null ? p.GetValue(value) : f.GetValue(value);
		}
		return value == null ? "null" : value.ToString();
	}
}
