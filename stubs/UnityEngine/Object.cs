// Stands in for UnityEngine.Object, Component, Behaviour, MonoBehaviour and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		internal bool destroyed;
		string m_name = "";
		public virtual string name { get => m_name; set => m_name = value; }
		public int GetInstanceID() => id;
		internal void NewId() { id = ++lastId; }

		// Unity's null: a destroyed object compares equal to null and converts to false.
		static bool Alive(Object o) => o is not null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return !la && !lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !Alive(this);
		public override int GetHashCode() => id;
		/// <summary>
		/// The short type name is used, so a GameObject named Cube gives "Cube (GameObject)", where
		/// Unity writes the full name with its namespace, "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in Engine.AllObjects())
				if (go.activeInHierarchy) { var c = go.GetComponent<T>(); if (c != null) return c; }
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb) Engine.EnableChanged(mb);
			}
		}
		public bool isActiveAndEnabled => m_enabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;
		internal int order;
		internal Engine.Message[] loop;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string method, object value = null)
		{
			var m = Engine.FindMethod(GetType(), method);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, m.call(this, value) as IEnumerator, method);
		}
		public void StopCoroutine(string method) => Engine.StopCoroutines(this, c => c.name == method);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
		public static void print(object message) => Debug.Log(message);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// The header text is dropped here, while Unity's HeaderAttribute keeps it in its header field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
}
