// Stand-in for Unity's UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfRaw = true, registered, keep;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfRaw;
		public bool activeInHierarchy => activeSelfRaw && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, true) { }
		internal GameObject(string name, bool rect, bool register)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			comps.Add(transform);
			if (register) Engine.Register(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelfRaw == value) return;
			activeSelfRaw = value;
			if (registered) Engine.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (t == typeof(RectTransform) || t.Namespace == "UnityEngine.UI" || t.FullName == "UnityEngine.Canvas") MakeRect();
			if (typeof(Transform).IsAssignableFrom(t)) return transform;
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			// Required components are not added here, while Unity's AddComponent also adds the
			// components named by a RequireComponent attribute on the type.
			if (registered && c is MonoBehaviour m) { Engine.behaviours.Add(m); Engine.Sync(m); }
			return c;
		}

		// A UI component turns the plain Transform into a RectTransform, as Unity does.
		void MakeRect()
		{
			if (transform is RectTransform) return;
			var old = transform;
			var r = new RectTransform { gameObject = this };
			old.CopyTo(r);
			r.parentRaw = old.parentRaw;
			if (old.parentRaw != null) old.parentRaw.children[old.parentRaw.children.IndexOf(old)] = r;
			foreach (var ch in old.children) { ch.parentRaw = r; r.children.Add(ch); }
			comps[comps.IndexOf(old)] = r;
			transform = r;
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			void Walk(GameObject g)
			{
				if (!includeInactive && !g.activeInHierarchy) return;
				list.AddRange(g.comps.OfType<T>());
				foreach (var ch in g.transform.children.ToList()) Walk(ch.gameObject);
			}
			Walk(this);
			return list.ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool any = false;
			foreach (var c in comps.OfType<MonoBehaviour>().ToList())
				any |= Engine.CallByName(c, methodName, value);
			if (!any) Engine.LogError($"SendMessage {methodName} has no receiver!");
		}

		internal static IEnumerable<GameObject> Roots => Engine.objects.Where(g => g.transform.parent == null && !g.destroyed);

		public static GameObject Find(string name)
		{
			var segs = name.TrimStart('/').Split('/');
			var starts = name.StartsWith("/") ? Roots : Engine.objects.Where(g => !g.destroyed);
			foreach (var g in starts.ToList())
			{
				if (g.name != segs[0] || !g.activeInHierarchy) continue;
				var t = g.transform;
				for (int i = 1; i < segs.Length && t != null; i++)
					t = t.children.FirstOrDefault(c => c.name == segs[i] && c.gameObject.activeSelf);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that was never defined gives an empty array here, while Unity throws an exception
		/// for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
