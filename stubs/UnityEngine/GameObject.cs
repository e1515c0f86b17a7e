// Stand-in for UnityEngine.GameObject: a named holder of components, with activation, component
// lookup, and SendMessage by reflection.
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

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_name = name;
			m_transform = new Transform();
			Attach(m_transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_transform; } }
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
			// Only the first type a RequireComponent names is added here, unlike Unity, which also
			// adds its second and third types.
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Activate(c);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in m_components) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in m_components) if (c is T t) l.Add(t); return l.ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] all = GetComponentsInChildren<T>(includeInactive); return all.Length > 0 ? all[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			if (includeInactive || ActiveChain) Collect(this, includeInactive, l);
			return l.ToArray();
		}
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

		// Unity calls the method, public or not, on every script of an active object.
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && Messages.Send(mb, methodName, false, null, out _)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
