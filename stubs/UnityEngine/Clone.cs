// Stands in for Object.Instantiate's copying: a deep copy of a hierarchy and its components, with references
// inside the copy pointing at the copy; scripts get their serialized fields copied, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var asset = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, asset, original.GetType(), null, true);
				asset.NewId();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var map = new Dictionary<Object, Object>();
			var copy = Make(src, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, c.GetType(), map, c.GetType().Assembly == typeof(Cloner).Assembly);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = pos ?? src.transform.position;
			copy.transform.localRotation = rot ?? src.transform.rotation;
			copy.transform.localScale = src.transform.lossyScale;
			Engine.WakeCopy(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Make(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_active = src.m_active };
			if (src.transform is RectTransform) Transform.MakeRect(g);
			g.transform.CopyFrom(src.transform);
			map[src] = g; map[src.transform] = g.transform;
			foreach (var c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
					map[c] = n;
				}
			foreach (var ch in src.transform.children)
				if (!ch.destroyed)
				{
					var cg = Make(ch.gameObject, map);
					cg.transform.m_parent = g.transform;
					g.transform.children.Add(cg.transform);
				}
			return g;
		}

		// Copies the fields declared below Component: all of them for the engine's own types, the serialized
		// ones (public or [SerializeField], of a serializable type) for scripts.
		static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map, bool all)
		{
			for (; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (all ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : Serialized(f))
						f.SetValue(to, Value(f.GetValue(from), map, all));
		}

		internal static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface) return false;
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Namespace == "UnityEngine"
				|| t.GetCustomAttribute<SerializableAttribute>() != null || typeof(Events.UnityEventBase).IsAssignableFrom(t);
		}

		static object Value(object v, Dictionary<Object, Object> map, bool all)
		{
			switch (v)
			{
				// A null field stays null in the copy. Unity's Instantiate instead gives a
				// serialized field of a custom [Serializable] class type a new default instance,
				// so after copying it is never null.
				case null: return null;
				case string _: return v;
				case Object o: return map != null && map.TryGetValue(o, out var m) ? m : o;
				// A UnityEvent comes out as a new empty event, so listeners set up on the original
				// are dropped. Unity's Instantiate copies the event's serialized persistent
				// listeners.
				case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType());
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map, all), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) nl.Add(Value(x, map, all));
					return nl;
				case IDictionary d: return Activator.CreateInstance(v.GetType(), d);
			}
			var t = v.GetType();
			if (t.IsClass && t.GetCustomAttribute<SerializableAttribute>() != null && !(v is Delegate))
			{
				var n = Activator.CreateInstance(t, true);
				CopyFields(v, n, t, map, all);
				return n;
			}
			return v;
		}
	}
}
