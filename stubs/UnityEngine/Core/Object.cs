// Stand-in for the engine's Object (UnityEngine): the base of every engine object, with its null test,
// Instantiate, Destroy, DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		readonly int m_InstanceId = s_NextId++;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object)) return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		// --- Destroy ---

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// --- Find ---

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>includeInactive: objects switched off count too.</summary>
		public static T FindObjectOfType<T>(bool includeInactive) where T : Object
		{
			foreach (Object o in AllOfType(typeof(T), includeInactive)) return (T)o;
			return null;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in AllOfType(type, false)) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return AllOfType(typeof(T), false).Cast<T>().ToArray();
		}

		internal static IEnumerable<Object> AllOfType(Type type, bool includeInactive)
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				if (go.m_Destroyed || go.m_Template) continue;
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					if (includeInactive || go.activeInHierarchy) yield return go;
					continue;
				}
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}

		// --- Instantiate ---

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent, false);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			return Clone(original, parent, worldPositionStays, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return Clone(original, parent, true, position, rotation);
		}

		static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			ScriptableObject so = original as ScriptableObject;
			if (so != null)
			{
				// MemberwiseClone leaves list, array and other reference fields shared with the
				// original, whereas Unity copies the serialized fields into the new instance.
				Object copy = (Object)ObjectCopier.ShallowClone(so);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			// Any other kind of Object is returned as the same instance rather than a copy,
			// whereas Unity's Instantiate returns a new object, for example a new Material.
			if (source == null) return original;
			GameObject clone = ObjectCopier.CloneHierarchy(source, parent, worldPositionStays, position, rotation);
			if (original is Component)
			{
				int index = source.m_Components.IndexOf((Component)original);
				return clone.m_Components[index];
			}
			return clone;
		}
	}
}
