// Stand-in for UnityEngine.MonoBehaviour: the game's scripts. The engine (Engine.cs) calls their
// Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy; Invoke and coroutines run on game time.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_onEnabled;

		public MonoBehaviour() { }

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Coroutines.AddInvoke(this, methodName, time, -1f); }
		public void CancelInvoke(string methodName) { Coroutines.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!Messages.Send(this, methodName, value != null, value, out object routine) || !(routine is IEnumerator))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutines.Start(this, (IEnumerator)routine, methodName);
		}
	}
}
