// Part of the engine stand-in (UnityEngine): finds and calls a script's method by name, as SendMessage,
// Invoke and the frame loop do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo[]> s_Cache = new Dictionary<string, MethodInfo[]>();

		/// The most derived method of that name taking no argument or one that fits the value.
		internal static MethodInfo Find(Type type, string name, object value)
		{
			string key = type.FullName + "::" + name;
			MethodInfo[] methods;
			if (!s_Cache.TryGetValue(key, out methods))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
					}
				}
				methods = list.ToArray();
				s_Cache[key] = methods;
			}
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && Fits(ps[0].ParameterType, value)) return m;
				if (ps.Length == 0 && value == null) return m;
			}
			foreach (MethodInfo m in methods)
			{
				if (m.GetParameters().Length == 0) return m;
			}
			return null;
		}

		static bool Fits(Type type, object value)
		{
			if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
			return type.IsInstanceOfType(value);
		}

		/// Calls the method on the script; true when it has one. A coroutine method is started.
		internal static bool Invoke(MonoBehaviour mb, string name, object value, bool startCoroutine)
		{
			MethodInfo m = Find(mb.GetType(), name, value);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				if (value == null && ps[0].ParameterType.IsValueType) args = new[] { Activator.CreateInstance(ps[0].ParameterType) };
				else args = new[] { value };
			}
			try
			{
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null && startCoroutine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}
}
