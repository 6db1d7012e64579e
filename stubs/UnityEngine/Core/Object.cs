// Stand-in for Unity's UnityEngine.Object (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string nameRaw;
		public string name
		{
			get => this is Component c && c.gameObject != null ? c.gameObject.name : nameRaw;
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else nameRaw = value; }
		}

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
		public int GetInstanceID() => base.GetHashCode();

		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			// The root of the hierarchy is always kept here, while Unity applies this only to root
			// objects and warns for others.
			if (go != null) go.transform.Root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type t)
		{
			// Only GameObjects in the hierarchy and their components are searched, while Unity
			// also finds other loaded objects such as ScriptableObjects.
			if (t == typeof(GameObject)) return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
			return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.comps).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public static Object Instantiate(Object original) => Copy(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Copy(original);

		// Copies a GameObject hierarchy (or a component's one); references into the source are remapped into the copy.
		static Object Copy(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			// The copy is shallow here, so reference fields are shared with the original, while
			// Unity clones the object's serialized data.
			if (srcGo == null) { var clone = (Object)original.MemberwiseClone(); clone.name = original.name + "(Clone)"; return clone; }
			var map = new Dictionary<object, object>();
			var copy = CopyTree(srcGo, map);
			copy.name = srcGo.name + "(Clone)";
			foreach (var kv in map.ToList())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			Engine.Register(copy);
			Engine.SyncTree(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform, false) { tag = src.tag, layer = src.layer };
			go.activeSelfRaw = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			src.transform.CopyTo(go.transform);
			foreach (var c in src.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.comps.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.transform.children)
				CopyTree(ch.gameObject, map).transform.SetParentRaw(go.transform, false);
			return go;
		}

		static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		// Engine-side components copy all their state; script fields follow Unity's serialization rule.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledRaw = sb.enabledRaw;
			for (var t = src.GetType(); !coreTypes.Contains(t); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !Serialized(f)) continue;
					var v = CloneValue(f.GetValue(src), map, engine, 0, out bool ok);
					if (ok) f.SetValue(dst, v);
				}
			}
		}

		internal static bool Serialized(FieldInfo f) =>
			!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

		static object CloneValue(object v, Dictionary<object, object> map, bool engine, int depth, out bool ok)
		{
			ok = true;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is UnityEventBase ev) return ev.CloneFor(map);
			// Nesting deeper than seven levels is not copied here, while Unity's serializer goes
			// down ten levels.
			ok = depth < 7;
			if (!ok) return null;
			var vt = v.GetType();
			if (v is Array a)
			{
				var na = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, engine, depth + 1, out _), i);
				return na;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (var e in (IList)v) nl.Add(CloneValue(e, map, engine, depth + 1, out _));
				return nl;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && !(v is IEnumerable))
			{
				var n = Activator.CreateInstance(vt, true);
				for (var t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Serialized(f)) { var c = CloneValue(f.GetValue(v), map, engine, depth + 1, out bool fok); if (fok) f.SetValue(n, c); }
				return n;
			}
			ok = engine;
			return v;
		}
	}
}
