// Stand-in for UnityEngine.GameObject: a named holder of components, with activation, component
// lookup, Find by name or path, and SendMessage/BroadcastMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true, m_ddol, m_asset;
		internal long m_serial;
		internal string m_tag = "Untagged";
		readonly Transform m_transform;
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_name = name;
			m_transform = new Transform();
			Attach(m_transform);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool CompareTag(string tag) { return m_tag == tag; }
		public bool activeSelf { get { return m_activeSelf; } }
		// A prefab asset (root flagged m_asset) is not in any scene, so nothing under it is active.
		public bool activeInHierarchy
		{
			get { Transform p = m_transform.m_parent; return m_activeSelf && !m_destroyed && (p is null ? !m_asset : p.m_go.activeInHierarchy); }
		}
		// Active ignoring the asset flag: what GetComponent(s)InChildren/InParent look at.
		internal bool ActiveChain
		{
			get { Transform p = m_transform.m_parent; return m_activeSelf && (p is null || p.m_go.ActiveChain); }
		}
		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.m_go = this;
			m_components.Add(c);
			if (c is MonoBehaviour mb) Engine.s_behaviours.Add(mb);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && GetComponent(t) is null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Activate(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in m_components) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c; return null; }
		public Component GetComponent(string type) { foreach (Component c in m_components) if (c.GetType().Name == type) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in m_components) if (c is T t) l.Add(t); return l.ToArray(); }
		public Component[] GetComponents(Type type) { return m_components.FindAll(type.IsInstanceOfType).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] all = GetComponentsInChildren<T>(includeInactive); return all.Length > 0 ? all[0] : default(T); }
		public Component GetComponentInChildren(Type type) { return (Component)Array.Find(GetComponentsInChildren<Component>(false), type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			if (includeInactive || ActiveChain) Collect(this, includeInactive, l);
			return l.ToArray();
		}
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		static void Collect<T>(GameObject go, bool includeInactive, List<T> l)
		{
			foreach (Component c in go.m_components) if (c is T t) l.Add(t);
			foreach (Transform ch in go.m_transform.m_children)
				if (includeInactive || ch.m_go.m_activeSelf) Collect(ch.m_go, includeInactive, l);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; !(t is null); t = t.m_parent)
				if (t.m_go.ActiveChain) { T c = t.m_go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			for (Transform t = m_transform; !(t is null); t = t.m_parent)
				if (includeInactive || t.m_go.ActiveChain) l.AddRange(t.m_go.GetComponents<T>());
			return l.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, false, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, false, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, true, value, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			Send(methodName, parameter != null, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (Transform ch in m_transform.m_children.ToArray()) ch.m_go.BroadcastMessage(methodName, parameter, options);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = m_transform; !(t is null); t = t.m_parent) t.m_go.Send(methodName, value != null, value, SendMessageOptions.DontRequireReceiver);
		}
		// Unity calls the method, public or not, on every script of an active object.
		void Send(string methodName, bool hasArg, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && Messages.Send(mb, methodName, hasArg, value, out _)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects by name, or by "a/b" path ("/a/b": a is a root), in hierarchy order.
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.Hierarchy())
			{
				if (go.m_name != parts[0] || !go.activeInHierarchy || (fromRoot && !(go.m_transform.m_parent is null))) continue;
				Transform t = parts.Length == 1 ? go.m_transform : go.m_transform.Find(parts[1]);
				if (!(t is null) && t.m_go.activeInHierarchy) return t.m_go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (GameObject go in Engine.Hierarchy()) if (go.m_tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}
}
