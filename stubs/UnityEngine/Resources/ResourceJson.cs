// Part of the engine stand-in (UnityEngine): reads the JSON assets of Resources. A ScriptableObject gets its
// serialized fields by name (public and [SerializeField] ones, nested [Serializable] classes, arrays,
// lists, enums by name or number; a string in an engine-object field is a Resources path); so does an
// animator controller with its clips. A prefab
// {"name":"X","components":["Type" or {"type":"Type","member":value,...}],"children":[...],"active":bool,
// "layer":n or "Name"} becomes a GameObject template that stays out of the scene until instantiated; the
// serialized fields it leaves empty are filled as a loaded scene's are, but not those it names (null stays).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	internal static class ResourceJson
	{
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		static readonly JsonSerializer s_Serializer = JsonSerializer.Create(new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
			MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
			Converters = { new AssetReferenceConverter() }
		});

		/// The asset the JSON describes, as the requested type (null when it is neither).
		internal static Object Read(JObject json, Type type, string name)
		{
			bool prefab = json["components"] != null || json["children"] != null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type == typeof(Object) && prefab && json["$type"] == null))
			{
				Dictionary<Component, List<string>> given = new Dictionary<Component, List<string>>();
				GameObject go = BuildPrefab(json, null, name, given);
				foreach (Component c in go.GetComponentsInChildren<Component>(true))
				{
					List<string> named;
					given.TryGetValue(c, out named);
					SceneLoader.FillSerializedFields(c, named);
				}
				return type == typeof(GameObject) || type == typeof(Object) ? (Object)go : go.GetComponent(type);
			}
			Type soType = type;
			string typeName = (string)json["$type"];
			if (typeName != null)
			{
				Type named = FindType(typeName);
				if (named != null && type.IsAssignableFrom(named)) soType = named;
			}
			if (!IsDataAsset(soType)) return null;
			return ReadAsset(json, soType, name);
		}

		// データ資産 (ScriptableObject) とアニメーターの資産は欄を名前で読む。
		static bool IsDataAsset(Type type)
		{
			return (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) || type == typeof(RuntimeAnimatorController) || type == typeof(AnimationClip);
		}

		static Object ReadAsset(JObject json, Type type, string name)
		{
			Object asset = (Object)Activator.CreateInstance(type, true);
			using (JsonReader reader = json.CreateReader()) s_Serializer.Populate(reader, asset);
			asset.name = name;
			ScriptableObject so = asset as ScriptableObject;
			if (so == null) return asset;
			SceneLoader.FillPlainFields(so, 0);
			ScriptableObject.Initialize(so);
			return so;
		}

		static GameObject BuildPrefab(JObject node, Transform parent, string fallbackName, Dictionary<Component, List<string>> given)
		{
			GameObject go = new GameObject((string)node["name"] ?? fallbackName);
			go.m_Template = true;
			if (parent != null) go.transform.SetParentQuiet(parent, false);
			JToken active = node["active"];
			if (active != null) go.m_ActiveSelf = (bool)active;
			JToken layer = node["layer"];
			if (layer != null) go.layer = layer.Type == JTokenType.String ? LayerMask.NameToLayer((string)layer) : (int)layer;
			JToken tag = node["tag"];
			if (tag != null) go.tag = (string)tag;
			foreach (JToken entry in (JArray)node["components"] ?? new JArray())
			{
				JObject props = entry as JObject;
				string typeName = props != null ? (string)props["type"] : (string)entry;
				Type t = FindType(typeName);
				if (t == null || !typeof(Component).IsAssignableFrom(t))
				{
					Debug.LogError("Prefab " + go.name + ": unknown component type " + typeName);
					continue;
				}
				Component c = go.GetComponent(t);
				if (c == null || !(c is Transform)) c = go.AddComponent(t);
				if (props != null) given[c] = SetMembers(c, props);
			}
			foreach (JToken child in (JArray)node["children"] ?? new JArray()) BuildPrefab((JObject)child, go.transform, "GameObject", given);
			return go;
		}

		// 部品の値はフィールド (非公開も) か、書き込めるプロパティに名前で入れる。入れたフィールドの名前を返す。
		static List<string> SetMembers(Component c, JObject props)
		{
			List<string> names = new List<string>();
			foreach (JProperty p in props.Properties())
			{
				if (p.Name == "type") continue;
				FieldInfo f = null;
				for (Type t = c.GetType(); t != null && f == null; t = t.BaseType) f = t.GetField(p.Name, InstanceMembers | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(c, p.Value.ToObject(f.FieldType, s_Serializer));
					names.Add(f.Name);
					continue;
				}
				PropertyInfo pi = c.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (pi != null && pi.CanWrite) pi.SetValue(c, p.Value.ToObject(pi.PropertyType, s_Serializer));
				else Debug.LogError("Prefab " + c.name + ": " + c.GetType().Name + " has no member " + p.Name);
			}
			return names;
		}

		/// A type by name across the loaded assemblies: the global namespace first, then the engine's.
		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Type found;
			if (s_Types.TryGetValue(name, out found)) return found;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (string candidate in new[] { name, "UnityEngine." + name, "UnityEngine.UI." + name })
			{
				foreach (Assembly a in assemblies)
				{
					found = a.GetType(candidate, false);
					if (found != null) break;
				}
				if (found != null) break;
			}
			if (found == null)
			{
				foreach (Assembly a in assemblies)
				{
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
					{
						if (t != null && t.Name == name) { found = t; break; }
					}
					if (found != null) break;
				}
			}
			s_Types[name] = found;
			return found;
		}

		/// Uses the fields the engine serializes (public, or [SerializeField]; not static, not
		/// [NonSerialized]) and no properties.
		class FieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				// 数学の構造体 (Vector3, Rect...) は公開の値で読む。
				if (objectType.IsValueType && objectType.Assembly == typeof(Object).Assembly) return base.GetSerializableMembers(objectType);
				List<MemberInfo> members = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(InstanceMembers | BindingFlags.DeclaredOnly))
					{
						if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.Name.Contains("<")) continue;
						if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) members.Add(f);
					}
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				if (member is FieldInfo)
				{
					p.Readable = true;
					p.Writable = true;
				}
				return p;
			}
		}

		/// An engine object in a data field: a string is its Resources path, an object an embedded
		/// ScriptableObject or animation clip.
		class AssetReferenceConverter : JsonConverter
		{
			public override bool CanWrite
			{
				get { return false; }
			}

			public override bool CanConvert(Type objectType)
			{
				return typeof(Object).IsAssignableFrom(objectType);
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				JToken token = JToken.Load(reader);
				if (token.Type == JTokenType.String)
				{
					string path = (string)token;
					if (typeof(Component).IsAssignableFrom(objectType))
					{
						GameObject go = Resources.Load<GameObject>(path);
						return go == null ? null : go.GetComponent(objectType);
					}
					return Resources.Load(path, objectType);
				}
				if (token.Type == JTokenType.Object && IsDataAsset(objectType))
				{
					return ReadAsset((JObject)token, objectType, (string)token["name"] ?? "");
				}
				return null;
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				throw new NotSupportedException();
			}
		}
	}
}
