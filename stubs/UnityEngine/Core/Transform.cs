// Stand-in for Unity's UnityEngine.Transform and RectTransform (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Transform parent { get => parentRaw; set => SetParent(value, true); }
		internal Transform Root => parentRaw == null ? this : parentRaw.Root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		// Finds a child (inactive ones too) by name or by a "A/B/C" path below this transform.
		public Transform Find(string path)
		{
			var t = this;
			foreach (var seg in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == seg)) == null) return null;
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			SetParentRaw(p, worldPositionStays);
			if (gameObject.registered) Engine.SyncTree(gameObject);
		}
		internal void SetParentRaw(Transform p, bool stays)
		{
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			parentRaw?.children.Remove(this);
			parentRaw = p;
			p?.children.Add(this);
			if (!stays) return;
			position = wp;
			rotation = wr;
			var ps = p == null ? Vector3.one : p.lossyScale;
			ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
		}
		public void SetSiblingIndex(int index)
		{
			var l = parentRaw?.children;
			if (l == null) return;
			l.Remove(this);
			// A transform with no parent is left where it is in this stub, while Unity also
			// reorders root objects within the scene.
			l.Insert(Math.Clamp(index, 0, l.Count), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => parentRaw == null ? lp : parentRaw.Point(lp);
			set => lp = parentRaw == null ? value : parentRaw.InversePoint(value);
		}
		/// <summary>
		/// This property is internal here, unlike Unity, where Transform.rotation is public.
		/// </summary>
		internal Quaternion rotation
		{
			get => parentRaw == null ? lr : parentRaw.rotation * lr;
			set => lr = parentRaw == null ? value : Inverse(parentRaw.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale
		{
			get { var p = parentRaw == null ? Vector3.one : parentRaw.lossyScale; return new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z); }
		}
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d);
		}

		Vector3 Point(Vector3 p)
		{
			var v = lp + lr * new Vector3(ls.x * p.x, ls.y * p.y, ls.z * p.z);
			return parentRaw == null ? v : parentRaw.Point(v);
		}
		Vector3 InversePoint(Vector3 w)
		{
			var v = Inverse(lr) * ((parentRaw == null ? w : parentRaw.InversePoint(w)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		internal virtual void CopyTo(Transform t) { t.lp = lp; t.lr = lr; t.ls = ls; }
	}

	// Anchors are taken as coinciding with a centred pivot: anchoredPosition is localPosition's x/y.
	public sealed class RectTransform : Transform
	{
		internal Vector2 size = new Vector2(100, 100);
		public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
		public Vector2 sizeDelta { get => size; set => size = value; }
		public Vector2 offsetMin
		{
			get => anchoredPosition - size * 0.5f;
			set { var max = offsetMax; size = max - value; anchoredPosition = (value + max) * 0.5f; }
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + size * 0.5f;
			set { var min = offsetMin; size = value - min; anchoredPosition = (value + min) * 0.5f; }
		}
		public Rect rect => new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
		internal override void CopyTo(Transform t) { base.CopyTo(t); if (t is RectTransform r) r.size = size; }
	}
}
