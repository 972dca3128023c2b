// Part of the engine stand-in (UnityEngine), stand-in only: what loading a scene does to its objects. While
// a scene is built (Loading), the scripts' Awake and OnEnable wait in Deferred; then each serialized field
// (public, or [SerializeField]) that the scene left null is filled as a loaded scene holds it, and the
// waiting Awake/OnEnable run in the order the scripts were added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneLoader
	{
		// 入れ子で埋める深さ (子オブジェクトのスクリプトの空欄もさらに埋める)。
		const int MaxFillDepth = 2;

		static HashSet<GameObject> s_Before;

		/// True while a scene is being built: new scripts wait in Deferred.
		public static bool Loading { get; private set; }

		internal static List<MonoBehaviour> Deferred = new List<MonoBehaviour>();

		/// Starts building objects as a scene: their Awake/OnEnable wait until EndLoad.
		public static void BeginLoad()
		{
			Loading = true;
			s_Before = new HashSet<GameObject>(GameObject.s_All);
		}

		/// Fills the new objects' empty serialized fields, then runs the waiting Awake/OnEnable.
		public static void EndLoad()
		{
			try
			{
				foreach (GameObject go in GameObject.s_All.ToArray())
				{
					if (s_Before.Contains(go) || go.m_Destroyed || go.m_Template) continue;
					foreach (Component c in go.m_Components.ToArray()) Fill(c, 0);
				}
			}
			finally
			{
				Loading = false;
				s_Before = null;
			}
			RunDeferred();
		}

		/// Runs Awake and OnEnable of the scripts that waited, in order (inactive ones wait for SetActive).
		public static void RunDeferred()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(Deferred);
			Deferred.Clear();
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_Destroyed || mb.m_Awoken || mb.gameObject == null || !mb.gameObject.activeInHierarchy) continue;
				mb.CallAwakeAndEnable();
			}
		}

		/// Fills each null serialized field of c: a Component field with a new child object of that type
		/// named after the field, a GameObject field with a new child object, a ScriptableObject field with
		/// Resources "Settings/<Type>" (else a new instance); other fields as FillPlainFields does. The fields
		/// named in kept (those a prefab sets) stay as they are.
		public static void FillSerializedFields(Component c, ICollection<string> kept = null)
		{
			Fill(c, 0, kept);
		}

		static void Fill(Component c, int depth, ICollection<string> kept = null)
		{
			if (c == null || c is Transform || c.gameObject == null) return;
			FillPlainFields(c, 0);
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) != null || (kept != null && kept.Contains(f.Name))) continue;
				Type t = f.FieldType;
				if (t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) continue;
				if (typeof(ScriptableObject).IsAssignableFrom(t))
				{
					Object asset = Resources.Load("Settings/" + t.Name, t);
					f.SetValue(c, asset != null ? asset : ScriptableObject.CreateInstance(t));
				}
				else if (t == typeof(GameObject))
				{
					f.SetValue(c, NewChild(c, f.Name));
				}
				else if (typeof(Component).IsAssignableFrom(t) && depth < MaxFillDepth)
				{
					GameObject child = NewChild(c, f.Name);
					Component added = child.AddComponent(t);
					f.SetValue(c, added);
					foreach (Component cc in child.m_Components.ToArray()) Fill(cc, depth + 1);
				}
			}
		}

		/// As the engine's serializer leaves them: a null serialized array or list becomes empty, a null
		/// string "", a null [Serializable] class a new instance, filled the same way (nested ones too).
		internal static void FillPlainFields(object o, int depth)
		{
			if (o == null || depth > 7) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				Type t = f.FieldType;
				if (typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
				object v = f.GetValue(o);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), new int[t.GetArrayRank()]);
					else if (IsList(t) || IsPlainClass(t)) v = Activator.CreateInstance(t, true);
					else continue;
					f.SetValue(o, v);
				}
				if (IsPlainClass(t)) FillPlainFields(v, depth + 1);
				else if (v is IList && (t.IsArray || IsList(t)))
				{
					foreach (object e in (IList)v)
					{
						if (e != null && IsPlainClass(e.GetType())) FillPlainFields(e, depth + 1);
					}
				}
			}
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsPlainClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static GameObject NewChild(Component owner, string name)
		{
			GameObject child = new GameObject(name);
			child.m_Template = owner.gameObject.m_Template;
			child.layer = owner.gameObject.layer;
			child.transform.SetParentQuiet(owner.transform, false);
			return child;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			// エンジン側 (代役) のクラスの欄は扱わない。
			for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
				}
			}
		}
	}
}
