// Stand-in for Unity's scene data: Instantiate's deep copy (serialized fields copied, references
// into the copied hierarchy remapped) and blank placeholders for the references a scene file
// would have filled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Assembly s_stubs = typeof(Cloner).Assembly;
		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		internal static bool Stub(Type t) { return t.Assembly == s_stubs; }

		// Unity's rule: public or [SerializeField], and not [NonSerialized], static or readonly.
		internal static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral;
		}

		// Fields a copy takes: the serialized ones of the game's classes; every field of a stand-in.
		static FieldInfo[] Fields(Type t)
		{
			if (!s_fields.TryGetValue(t, out FieldInfo[] fs))
				s_fields[t] = fs = Array.FindAll(t.GetFields(Declared), f => !f.IsLiteral && (Stub(t) || Serialized(f)));
			return fs;
		}

		internal static Object Copy(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion rotation)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_go;
			if (src is null)
			{
				var o = (Object)s_memberwise.Invoke(original, null);
				o.m_name = original.name + "(Clone)";
				o.m_id = Object.NextId();
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject dst;
			Engine.s_building++;
			try
			{
				dst = Tree(src, map, pairs);
				dst.m_name = src.m_name + "(Clone)";
				foreach (KeyValuePair<Component, Component> p in pairs)
					for (Type t = p.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in Fields(t))
						{
							object v = Value(f.GetValue(p.Key), map, Stub(t));
							if (v != Skip) f.SetValue(p.Value, v);
						}
				if (!(parent is null)) dst.transform.SetParent(parent, worldStays);
				if (position.HasValue) { dst.transform.position = position.Value; dst.transform.rotation = rotation; }
			}
			finally { Engine.s_building--; }
			Engine.Refresh(dst);
			return original is GameObject ? dst : (Object)map[original];
		}

		// New objects for src and its children, each script a new instance (constructed, as Unity
		// does, so unserialized fields keep their initial values).
		static GameObject Tree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.m_name) { layer = src.layer, m_tag = src.m_tag, m_activeSelf = src.m_activeSelf };
			Transform s = src.transform, d = go.transform;
			d.m_localPosition = s.m_localPosition;
			d.m_localRotation = s.m_localRotation;
			d.m_localScale = s.m_localScale;
			map[src] = go;
			map[s] = d;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (MissingMethodException) { n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType()); }
				if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
				go.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in s.m_children)
			{
				Transform ct = Tree(child.m_go, map, pairs).transform;
				ct.m_parent = d;
				d.m_children.Add(ct);
			}
			return go;
		}

		// The copy of one field value: references into the hierarchy remapped, arrays and lists
		// copied, plain serializable objects (and a stand-in's own) copied deeply. Skip: keep the
		// new instance's own value (what Unity does for fields it does not serialize).
		static object Value(object v, Dictionary<object, object> map, bool all)
		{
			if (v == null || v is string || v is ValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (map.TryGetValue(v, out object done)) return done;
			Type t = v.GetType();
			if (v is Delegate d)
			{
				if (!all) return Skip;
				Delegate r = null;
				foreach (Delegate x in d.GetInvocationList())
					r = Delegate.Combine(r, x.Target != null && map.TryGetValue(x.Target, out object nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x);
				return r;
			}
			// Arrays and lists are copied; one holding what Unity does not serialize is not.
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				map[v] = na;
				if (!t.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++)
					{
						object e = Value(a.GetValue(i), map, all);
						if (e == Skip) return Skip;
						na.SetValue(e, i);
					}
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v)
				{
					object ne = Value(e, map, all);
					if (ne == Skip) return Skip;
					nl.Add(ne);
				}
				return nl;
			}
			if (all && v is IDictionary dict && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in dict) nd[Value(e.Key, map, true)] = Value(e.Value, map, true);
				return nd;
			}
			if (Stub(t) || (t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly))
			{
				object n = s_memberwise.Invoke(v, null);
				map[v] = n;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(Declared))
					{
						object fv = Value(f.GetValue(v), map, true);
						if (fv != Skip) f.SetValue(n, fv);
					}
				return n;
			}
			return all ? v : Skip;
		}
	}

	static class Placeholders
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 6;

		// Fills the scripts of every object made since `fromSerial` (a builder's output).
		internal static void Fill(long fromSerial)
		{
			foreach (GameObject go in Engine.s_objects.FindAll(g => g.m_serial > fromSerial && !g.m_destroyed))
				foreach (Component c in go.m_components.ToArray()) Fill(c, new List<Type>(), 0);
		}

		// Each serialized field of the game's own classes that is still empty gets what a scene
		// file would hold: a child named after the field carrying a blank component of its type.
		static void Fill(Component owner, List<Type> chain, int depth)
		{
			for (Type t = owner.GetType(); t != null && !Cloner.Stub(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
				{
					if (!Cloner.Serialized(f) || f.IsDefined(typeof(HideInInspector), false)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(owner);
					if (ft == typeof(string)) { if (v == null) f.SetValue(owner, ""); continue; }
					if (ft.IsArray) { if (v == null) f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (v == null) f.SetValue(owner, Activator.CreateInstance(ft)); continue; }
					if (ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) continue;
					if (ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour) || chain.Contains(ft) || depth >= MaxDepth) continue;
					if (v != null && !(v is Component c && c.m_go is null)) continue;
					var go = new GameObject(f.Name);
					go.transform.SetParent(owner.transform, false);
					if (ft == typeof(GameObject)) { f.SetValue(owner, go); continue; }
					if (ft == typeof(Transform)) { f.SetValue(owner, go.transform); continue; }
					Component pc = go.AddComponent(ft);
					f.SetValue(owner, pc);
					chain.Add(ft);
					Fill(pc, chain, depth + 1);
					chain.RemoveAt(chain.Count - 1);
				}
		}
	}
}
