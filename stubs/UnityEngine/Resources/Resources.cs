// Stand-in for the engine's Resources (UnityEngine): loads assets from the Resources folder next to the
// running program. "<path>.json" becomes a ScriptableObject (fields by name; the class from the requested
// type or the file's "$type") or, when it lists "components", a prefab (a GameObject template kept out of
// the scene for Instantiate); text files become TextAssets. Art and sound are not shipped: a texture,
// sprite, sound or material path without a file gives a blank placeholder named after the path.
// Loaded assets are kept, so the same path gives the same object, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		/// Forgets the loaded assets (EngineLoop.Reset: each test starts from the files).
		internal static void ClearCache()
		{
			s_Cache.Clear();
		}

		/// Stand-in only: the kind of placeholder an untyped Load gives for a missing file, by the path's
		/// first folder (art is not shipped).
		public static Dictionary<string, Type> PlaceholderFolders = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Sound", typeof(AudioClip) },
			{ "Texture", typeof(Texture2D) },
			{ "boat", typeof(Texture2D) }
		};

		internal static string Root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			foreach (string key in new[] { path, path + "|text", path + "|art" })
			{
				Object cached;
				if (s_Cache.TryGetValue(key, out cached) && cached != null && type.IsInstanceOfType(cached)) return cached;
			}
			Object asset = LoadUncached(path, type);
			if (asset == null || !type.IsInstanceOfType(asset)) return null;
			s_Cache[asset is TextAsset ? path + "|text" : asset is ScriptableObject || asset is GameObject ? path : path + "|art"] = asset;
			return asset;
		}

		static Object LoadUncached(string path, Type type)
		{
			string file = Path.Combine(Root, path);
			string name = Path.GetFileName(path);
			bool wantsText = type == typeof(TextAsset);
			if (!wantsText && File.Exists(file + ".json"))
			{
				JObject json = JObject.Parse(File.ReadAllText(file + ".json"));
				Object asset = ResourceJson.Read(json, type, name);
				if (asset != null) return asset;
			}
			if (wantsText || type == typeof(Object))
			{
				foreach (string ext in s_TextExtensions)
				{
					if (!File.Exists(file + ext)) continue;
					TextAsset text = new TextAsset(File.ReadAllBytes(file + ext));
					text.name = name;
					return text;
				}
			}
			return Placeholder(path, type, name);
		}

		// 画像・音・マテリアルは同梱しないので、パスから空の代わりを作る。
		static Object Placeholder(string path, Type type, string name)
		{
			if (type == typeof(Object))
			{
				int slash = path.IndexOf('/');
				if (slash < 0 || !PlaceholderFolders.TryGetValue(path.Substring(0, slash), out type)) return null;
			}
			Object o = null;
			if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(1, 1);
			else if (type == typeof(Sprite)) o = new Sprite();
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(Material)) o = new Material((Shader)null);
			if (o != null) o.name = name;
			return o;
		}
	}
}
