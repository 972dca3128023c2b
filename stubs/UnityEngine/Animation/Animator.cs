// Stand-in for the engine's Animator (UnityEngine): keeps the state last played and its parameters; a state
// plays through once per second of game time (its clip's length when the controller lists it) times speed.
// Models and controllers are not shipped, so the state machine is the one the scripts' controllers follow:
// a bool parameter switched on moves to the state of the same name. Parameters appear as they are set.
// A clip's events call their methods on the object as the play reaches them (each time round, for a looping
// clip), and its position curves move the children they name; a state whose clip does not move a child puts
// it back where it was, as the engine writes the defaults. When the animator comes on
// (enabled on an active object), it plays its controller's default state, as the engine does. Inverse
// kinematics does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
		List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		string m_State = "";
		[NonSerialized] float m_StateStart = Time.time;

		// 動いていたか (オンになった時に既定の状態から始めるため)
		[NonSerialized] bool m_WasOn;
		// 再生中のクリップのイベント (時間順) のうち、呼んだ数
		[NonSerialized] int m_EventsFired;
		// 動かした子の元の位置
		[NonSerialized] Dictionary<Transform, Vector3> m_Defaults = new Dictionary<Transform, Vector3>();
		static readonly List<Animator> s_All = new List<Animator>();
		static readonly List<Animator> s_Playing = new List<Animator>();

		public Animator()
		{
			s_All.Add(this);
		}

		public int parameterCount
		{
			get { return m_Parameters.Count; }
		}

		public AnimatorControllerParameter GetParameter(int index)
		{
			return m_Parameters[index];
		}

		public void Play(string stateName)
		{
			m_State = stateName;
			m_StateStart = Time.time;
			m_EventsFired = 0;
			foreach (KeyValuePair<Transform, Vector3> d in m_Defaults)
			{
				if (d.Key != null) d.Key.localPosition = d.Value;
			}
			if (!s_Playing.Contains(this)) s_Playing.Add(this);
		}

		/// Stand-in only (the frame loop calls it after Update): an animator that has come on since the last
		/// frame starts its default state; each playing clip's events whose time has come send their method to
		/// the animated object, once per play (per time round when it loops), and its curves move the children.
		internal static void FireEvents()
		{
			foreach (Animator a in s_All.ToArray())
			{
				if (a == null)
				{
					s_All.Remove(a);
					continue;
				}
				bool on = a.enabled && a.gameObject.activeInHierarchy;
				string entry = a.runtimeAnimatorController == null ? null : a.runtimeAnimatorController.defaultState;
				if (on && !a.m_WasOn && !string.IsNullOrEmpty(entry)) a.Play(entry);
				a.m_WasOn = on;
			}
			foreach (Animator a in s_Playing.ToArray())
			{
				AnimationClip clip = a == null ? null : a.Clip();
				float played = a == null ? 0f : (Time.time - a.m_StateStart) * a.speed;
				if (clip == null || (!clip.isLooping && a.m_EventsFired >= clip.events.Length && played > a.Length()))
				{
					s_Playing.Remove(a);
					if (clip == null) continue;
				}
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				float time = clip.isLooping ? played % a.Length() : played;
				foreach (AnimationPositionCurve curve in clip.positionCurves)
				{
					Transform child = a.transform.Find(curve.path);
					if (child == null || curve.times.Length == 0) continue;
					if (!a.m_Defaults.ContainsKey(child)) a.m_Defaults[child] = child.localPosition;
					child.localPosition = curve.Evaluate(time);
				}
				AnimationEvent[] events = (AnimationEvent[])clip.events.Clone();
				Array.Sort(events, (x, y) => x.time.CompareTo(y.time));
				while (events.Length > 0 && (clip.isLooping || a.m_EventsFired < events.Length)
					&& a.m_EventsFired / events.Length * a.Length() + events[a.m_EventsFired % events.Length].time <= played)
				{
					AnimationEvent e = events[a.m_EventsFired++ % events.Length];
					if (e.stringParameter != null) a.gameObject.SendMessage(e.functionName, e.stringParameter);
					else a.gameObject.SendMessage(e.functionName);
				}
			}
		}

		public void PlayInFixedTime(string stateName, int layer, float fixedTime)
		{
			Play(stateName);
			m_StateStart = Time.time - fixedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_Name = m_State;
			info.m_NormalizedTime = (Time.time - m_StateStart) * speed / Length();
			return info;
		}

		public void SetBool(string name, bool value)
		{
			if (!m_Bools.ContainsKey(name))
			{
				AnimatorControllerParameter p = new AnimatorControllerParameter();
				p.m_Name = name;
				m_Parameters.Add(p);
			}
			bool was;
			m_Bools.TryGetValue(name, out was);
			m_Bools[name] = value;
			if (value && !was && m_State != name) Play(name);
		}

		public void SetIKPositionWeight(AvatarIKGoal goal, float value)
		{
		}

		public void SetIKRotationWeight(AvatarIKGoal goal, float value)
		{
		}

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
		{
		}

		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
		{
		}

		AnimationClip Clip()
		{
			return runtimeAnimatorController == null ? null : Array.Find(runtimeAnimatorController.animationClips, c => c != null && c.name == m_State);
		}

		float Length()
		{
			AnimationClip clip = Clip();
			return clip != null && clip.length > 0f ? clip.length : 1f;
		}
	}
}
