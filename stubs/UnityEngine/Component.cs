// Stand-in for UnityEngine.Component and Behaviour: what a GameObject carries.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;

		// A component made with `new` belongs to no GameObject and compares equal to null, as in Unity.
		public Component() { }
		internal override bool IsAlive { get { return !m_destroyed && !(m_go is null); } }

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go?.transform; } }
		public bool CompareTag(string tag) { return m_go.CompareTag(tag); }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; Engine.Activate(this); }
		}
		public bool isActiveAndEnabled { get { return m_enabled && IsAlive && m_go.activeInHierarchy; } }
	}
}
