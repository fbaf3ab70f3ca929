// Stands in for UnityEngine.GameObject: components, tags, active state, messages, lookups.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep, m_active = true;
		public Transform transform { get; internal set; }
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
			foreach (var t in types) AddComponent(t);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public GameObject gameObject => this;
		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			Engine.ChangeActive(this, () => m_active = value);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 == typeof(RectTransform)) Transform.MakeRect(this);
				else if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (type == typeof(RectTransform)) return Transform.MakeRect(this);
			if (type == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Added(mb);
			return c;
		}

		public Component GetComponent(Type t)
		{
			foreach (var c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t && !c.destroyed) return t;
			return default;
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var a = GetComponentsInChildren<T>(includeInactive);
			return a.Length > 0 ? a[0] : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> l, bool inactive)
		{
			if (!inactive && !g.activeInHierarchy) return;
			l.AddRange(g.GetComponents<T>());
			foreach (var ch in g.transform.children) Collect(ch.gameObject, l, inactive);
		}
		public T GetComponentInParent<T>()
		{
			// Parents that are inactive are searched too here, while Unity's GetComponentInParent
			// without includeInactive returns only components on active objects.
			for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		// Calls the named method on every script of this object (with the value if it takes one).
		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (destroyed || !activeInHierarchy) return;
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed && Engine.FindMethod(c.GetType(), method) != null)
				{
					found = true;
					Engine.Call(mb, method, value);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Any string is matched against the objects' tags, so a tag that is not defined gives an
		/// empty array here, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var g in Engine.AllObjects()) if (g.activeInHierarchy && g.tag == tag) l.Add(g);
			return l.ToArray();
		}
	}
}
