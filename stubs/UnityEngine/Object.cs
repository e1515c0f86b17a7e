// Stand-in for UnityEngine.Object: name, Destroy (end of frame), Instantiate (a deep copy of the
// hierarchy), DontDestroyOnLoad, and equality that treats a destroyed object as null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal string m_name = "";
		internal bool m_destroyed;
		internal int m_id = NextId();
		internal static int NextId() { return ++s_nextId; }

		public string name
		{
			get { return this is Component c && !(c.m_go is null) ? c.m_go.m_name : m_name; }
			set { if (this is Component c && !(c.m_go is null)) c.m_go.m_name = value; else m_name = value; }
		}

		internal virtual bool IsAlive { get { return !m_destroyed; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive; }
		public override int GetHashCode() { return m_id; }

		static bool IsNull(Object o) { return o is null || !o.IsAlive; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!(obj is null)) Engine.QueueDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_go;
			if (!(go is null)) go.transform.root.m_go.m_ddol = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Copy(original, null, false, null, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.Hierarchy())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}
}
