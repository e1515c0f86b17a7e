// Stand-in for UnityEngine.Resources: a TextAsset reads Resources/<path>.txt beside the build, a
// prefab comes from the host's builder for the path (Engine.RegisterPrefab), and any other asset
// (sound, atlas, ...) is a blank one named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			GameObject prefab = Engine.Prefab(path);
			if (!(prefab is null))
			{
				if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
				if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file))
				return Cached(path, typeof(TextAsset), () => new TextAsset(File.ReadAllText(file)));
			// An untyped load of a sound folder asks for the AudioClip.
			if (type == typeof(Object) && path.IndexOf("sound", StringComparison.OrdinalIgnoreCase) >= 0) type = typeof(AudioClip);
			if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(Transform) || type == typeof(TextAsset))
			{
				Debug.Log("Resources.Load: nothing at '" + path + "' (no prefab builder registered for it)");
				return null;
			}
			if (typeof(Component).IsAssignableFrom(type))
				return Cached(path, type, () => { var go = new GameObject(Name(path)) { m_asset = true }; return go.AddComponent(type); });
			return Cached(path, type, () => (Object)Activator.CreateInstance(type, true));
		}

		static Object Cached(string path, Type type, Func<Object> make)
		{
			string key = type.FullName + ":" + path;
			if (!s_assets.TryGetValue(key, out Object o) || !o)
			{
				s_assets[key] = o = make();
				o.name = Name(path);
			}
			return o;
		}
		static string Name(string path) { return path.Substring(path.LastIndexOf('/') + 1); }
	}

	public class TextAsset : Object
	{
		readonly string m_text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_text = text; }
		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}
}
