// Stand-in for Unity's coroutines, Invoke and yield instructions, and for its message calls:
// methods found by name on a script, public or private, as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_name;
		internal object m_wait;
		internal float m_until;
		internal bool m_done;
		internal int m_frame;
		internal Coroutine m_waiter;
	}

	static class Coroutines
	{
		sealed class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
		static readonly List<Coroutine> s_running = new List<Coroutine>();
		static readonly List<Invocation> s_invokes = new List<Invocation>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			// A null routine gives null here, where Unity's StartCoroutine throws a
			// NullReferenceException.
			if (routine == null) return null;
			if (!owner.m_go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_owner = owner, m_routine = routine, m_name = name };
			s_running.Add(c);
			Resume(c);
			return c;
		}

		// Runs c to its next yield and notes what it waits for.
		static void Resume(Coroutine c)
		{
			c.m_frame = Time.frameCount;
			bool more;
			try { more = c.m_routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.m_done) return;
			if (!more)
			{
				c.m_done = true;
				s_running.Remove(c);
				Coroutine w = c.m_waiter;
				if (w != null && !w.m_done && w.m_wait == c) Resume(w);
				return;
			}
			object y = c.m_wait = c.m_routine.Current;
			if (y is WaitForSeconds s) c.m_until = Time.time + s.m_Seconds;
			else if (y is IEnumerator e) y = c.m_wait = Start(c.m_owner, e, null);
			if (y is Coroutine child && !child.m_done) child.m_waiter = c;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.m_wait)
			{
				case WaitForSeconds _: return Time.time >= c.m_until;
				case Coroutine child: return child.m_done;
				case WWW www: return www.isDone;
				default: return true;
			}
		}

		// Once a frame, after Update: every coroutine whose wait is over goes on.
		internal static void Step()
		{
			foreach (Coroutine c in s_running.ToArray())
			{
				if (c.m_done || c.m_frame == Time.frameCount) continue;
				if (!c.m_owner || !c.m_owner.m_go.activeInHierarchy) Stop(c);
				else if (Ready(c)) Resume(c);
			}
		}

		internal static void Stop(Coroutine c)
		{
			if (c == null) return;
			c.m_done = true;
			s_running.Remove(c);
		}

		internal static void Stop(MonoBehaviour owner, string name, IEnumerator routine)
		{
			foreach (Coroutine c in s_running.ToArray())
				if (ReferenceEquals(c.m_owner, owner) && (name == null || c.m_name == name) && (routine == null || c.m_routine == routine)) Stop(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			s_invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		// Once a frame, after Update: due Invokes run (a destroyed owner's are dropped).
		internal static void RunInvokes()
		{
			foreach (Invocation i in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(i)) continue;
				if (!i.owner) { s_invokes.Remove(i); continue; }
				if (i.at > Time.time) continue;
				if (i.rate > 0f) i.at += i.rate; else s_invokes.Remove(i);
				if (!Messages.Send(i.owner, i.method, false, null, out _))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}
	}

	static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!s_cache.TryGetValue((type, name), out MethodInfo[] found))
			{
				var l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Declared))
						if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) l.Add(m);
				s_cache[(type, name)] = found = l.ToArray();
			}
			return found;
		}

		// Calls b's method `name` (one taking the argument, else one taking none); an exception it
		// throws is logged, as Unity does. False when b has no such method.
		internal static bool Send(MonoBehaviour b, string name, bool hasArg, object arg, out object result)
		{
			result = null;
			MethodInfo pick = null;
			object[] args = null;
			foreach (MethodInfo m in Methods(b.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
				{
					pick = m;
					args = new[] { arg };
					break;
				}
				if (ps.Length == 0 && pick == null) pick = m;
			}
			if (pick == null) return false;
			try { result = pick.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}
	}
}
