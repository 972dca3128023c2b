// Stand-in for the engine's ScriptableObject (UnityEngine): a data asset; its Awake and OnEnable run when
// it is made.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			Initialize(so);
			return so;
		}

		/// Runs the asset's Awake and OnEnable, as the engine does when it is made or loaded.
		public static void Initialize(ScriptableObject so)
		{
			foreach (string m in new[] { "Awake", "OnEnable" })
			{
				for (Type t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
				{
					System.Reflection.MethodInfo mi = t.GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (mi == null) continue;
					mi.Invoke(so, null);
					break;
				}
			}
		}
	}
}
