// Stand-in for Unity's player loop, driven by the host: scenes and prefabs come from registered
// builders, and each Frame runs Start, Update, Invokes, coroutines, LateUpdate, end-of-frame
// destroys and a pending scene load, as Unity orders them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static int s_building;
		static long s_serial;
		internal static string s_sceneName = "", s_pendingScene;
		internal static bool s_quit;

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { s_prefabBuilders[path] = build; }
		public static bool IsQuit { get { return s_quit; } }
		public static List<GameObject> Roots() { return s_objects.FindAll(g => g.transform.m_parent is null && !g.m_asset); }

		internal static void CheckScene(string name)
		{
			if (name == null || !s_scenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' is not registered: no builder for it");
		}

		public static void LoadSceneNow(string name)
		{
			CheckScene(name);
			s_pendingScene = null;
			foreach (GameObject go in Roots()) if (!go.m_ddol) DestroyNow(go);
			s_sceneName = name;
			Build(() => { s_scenes[name](); return null; });
			FlushDestroys();
		}

		// The prefab asset for a Resources path: built once, kept out of every scene.
		internal static GameObject Prefab(string path)
		{
			if (s_prefabs.TryGetValue(path, out GameObject go) && go) return go;
			if (!s_prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			return s_prefabs[path] = Build(build, true);
		}

		// Runs a builder with Awake held back, fills the scene data it left empty, then wakes
		// whatever is active (once no outer build is running).
		static GameObject Build(Func<GameObject> build, bool asset = false)
		{
			long start = s_serial;
			GameObject root;
			s_building++;
			try
			{
				root = build();
				Placeholders.Fill(start);
				if (asset && !(root is null)) root.m_asset = true;
			}
			finally { s_building--; }
			if (s_building == 0) foreach (GameObject g in Roots()) Refresh(g);
			return root;
		}

		internal static void Register(GameObject go)
		{
			go.m_serial = ++s_serial;
			s_objects.Add(go);
		}

		// Scene objects (not prefab assets) in hierarchy order.
		internal static IEnumerable<GameObject> Hierarchy()
		{
			var stack = new Stack<Transform>();
			List<GameObject> roots = Roots();
			for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.m_go;
				for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
			}
		}

		// Brings every script under go in line with its activity: Awake once, OnEnable/OnDisable.
		internal static void Refresh(GameObject go)
		{
			if (s_building > 0 || go.m_destroyed) return;
			foreach (Component c in go.m_components.ToArray()) Activate(c);
			foreach (Transform t in go.transform.m_children.ToArray()) Refresh(t.m_go);
		}

		internal static void Activate(Component c)
		{
			var b = c as MonoBehaviour;
			if (s_building > 0 || b is null || b.m_destroyed) return;
			if (!b.m_go.activeInHierarchy)
			{
				if (b.m_onEnabled) { b.m_onEnabled = false; Call(b, "OnDisable"); }
				Coroutines.Stop(b, null, null);
				return;
			}
			if (!b.m_awoken) { b.m_awoken = true; Call(b, "Awake"); }
			bool on = b.isActiveAndEnabled;
			if (on && !b.m_onEnabled) { b.m_onEnabled = true; Call(b, "OnEnable"); }
			else if (!on && b.m_onEnabled) { b.m_onEnabled = false; Call(b, "OnDisable"); }
		}

		static object Call(MonoBehaviour b, string name)
		{
			Messages.Send(b, name, false, null, out object result);
			return result;
		}

		internal static void QueueDestroy(Object obj, float t) { s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void FlushDestroys()
		{
			for (int i = 0; i < s_destroys.Count; i++)
			{
				if (s_destroys[i].Value > Time.time) continue;
				Object o = s_destroys[i].Key;
				s_destroys.RemoveAt(i--);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			// Destroying a Transform does nothing here and logs nothing, while Unity refuses it
			// and logs an error telling the caller to destroy the GameObject instead.
			if (obj.m_destroyed || obj is Transform) return;
			var go = obj as GameObject;
			var scripts = new List<MonoBehaviour>();
			if (!(go is null)) scripts.AddRange(go.GetComponentsInChildren<MonoBehaviour>(true));
			else if (obj is MonoBehaviour one) scripts.Add(one);
			foreach (MonoBehaviour b in scripts) if (b.m_onEnabled) { b.m_onEnabled = false; Call(b, "OnDisable"); }
			foreach (MonoBehaviour b in scripts) if (b.m_awoken) Call(b, "OnDestroy");
			foreach (MonoBehaviour b in scripts) Coroutines.Stop(b, null, null);
			if (go is null)
			{
				if (obj is Component comp && !(comp.m_go is null)) comp.m_go.m_components.Remove(comp);
				obj.m_destroyed = true;
			}
			else
			{
				Transform p = go.transform.m_parent;
				if (!(p is null)) p.m_children.Remove(go.transform);
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
				{
					t.m_go.m_destroyed = true;
					foreach (Component c in t.m_go.m_components) c.m_destroyed = true;
				}
				s_objects.RemoveAll(g => g.m_destroyed);
			}
			s_behaviours.RemoveAll(b => b.m_destroyed);
		}

		public static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();
			MonoBehaviour[] list = s_behaviours.ToArray();
			foreach (MonoBehaviour b in list)
				if (b.m_awoken && !b.m_started && b.isActiveAndEnabled)
				{
					b.m_started = true;
					if (Call(b, "Start") is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
				}
			foreach (MonoBehaviour b in list) if (b.m_started && b.isActiveAndEnabled) Call(b, "Update");
			Coroutines.RunInvokes();
			Coroutines.Step();
			foreach (MonoBehaviour b in list) if (b.m_started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			FlushDestroys();
			if (s_pendingScene != null) LoadSceneNow(s_pendingScene);
			Input.EndFrame();
		}

		public static void PressKey(KeyCode key) { Input.s_pending.Add(key); }

		public static void SetFocus(bool focus)
		{
			if (focus) SendAll("OnApplicationPause", false);
			SendAll("OnApplicationFocus", focus);
			if (!focus) SendAll("OnApplicationPause", true);
			FlushDestroys();
		}

		public static void Quit()
		{
			SendAll("OnApplicationQuit", null);
			s_quit = true;
		}

		public static void Click(GameObject go)
		{
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			FlushDestroys();
		}

		static void SendAll(string message, object arg)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_awoken && !b.m_destroyed && b.m_go.activeInHierarchy) Messages.Send(b, message, arg != null, arg, out _);
		}
	}
}
