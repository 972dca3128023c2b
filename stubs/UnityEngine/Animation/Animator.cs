// Stand-in for the engine's Animator (UnityEngine): keeps the state last played and its parameters; a state
// plays through once per second of game time (its clip's length when the controller lists it) times speed.
// Models and controllers are not shipped, so the state machine is the one the scripts' controllers follow:
// a bool parameter switched on moves to the state of the same name. Parameters appear as they are set.
// Inverse kinematics does nothing.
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
		}

		public void PlayInFixedTime(string stateName, int layer, float fixedTime)
		{
			m_State = stateName;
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

		float Length()
		{
			AnimationClip clip = runtimeAnimatorController == null ? null : Array.Find(runtimeAnimatorController.animationClips, c => c != null && c.name == m_State);
			return clip != null && clip.length > 0f ? clip.length : 1f;
		}
	}
}
