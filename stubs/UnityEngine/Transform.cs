// Stands in for UnityEngine.Transform and RectTransform: the hierarchy with local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value.normalized; }
		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		/// <summary>
		/// A copy of the children is walked, so a loop that reparents or destroys children still
		/// visits each one, where Unity walks the live list by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			Engine.ChangeActive(gameObject, () =>
			{
				m_parent?.children.Remove(this);
				m_parent = p;
				p?.children.Add(this);
			});
			if (!worldPositionStays) return;
			position = pos; rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 position
		{
			get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
			set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + m_localRotation * Vector3.Scale(localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space space) => position += space == Space.Self ? TransformDirection(v) : v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space space) => Translate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space space)
		{
			var q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
		public void LookAt(Vector3 target, Vector3 up)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, up);
		}

		// Finds a descendant by "a/b/c", inactive ones included.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		internal virtual void CopyFrom(Transform t) { localPosition = t.localPosition; m_localRotation = t.m_localRotation; localScale = t.localScale; }

		// Gives the object a RectTransform in place of its Transform, as Unity does for UI objects.
		internal static RectTransform MakeRect(GameObject g)
		{
			if (g.transform is RectTransform r) return r;
			var old = g.transform;
			r = new RectTransform();
			r.CopyFrom(old);
			r.go = g;
			r.m_parent = old.m_parent;
			if (old.m_parent != null) old.m_parent.children[old.m_parent.children.IndexOf(old)] = r;
			foreach (var c in old.children) { c.m_parent = r; r.children.Add(c); }
			g.components[g.components.IndexOf(old)] = r;
			g.transform = r;
			old.destroyed = true;
			return r;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100), pivot = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// The rectangle takes sizeDelta as the whole size, as if the anchors met at one point,
		/// where Unity adds the parent's size across stretched anchors.
		/// </summary>
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		internal override void CopyFrom(Transform t)
		{
			base.CopyFrom(t);
			if (t is RectTransform r) { sizeDelta = r.sizeDelta; pivot = r.pivot; }
		}
	}
}
