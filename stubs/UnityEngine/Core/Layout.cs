// Stand-in for Unity's prefab assets (engine not available here): reads the plain `.layout` format below.
//   One object a line, two spaces of indent per level, one root: `name: Component, Component` (`//` = comment).
//   `!name` starts it inactive; `name #Tag: ...` tags it. Components: simple or full type name in the game,
//   UnityEngine or Libraries assembly. An object with a UI component or Canvas (or under one) gets a RectTransform.
//   Trailing `{ field=value; Component.field=value }` sets inspector values: ints, floats, bools, enums, strings
//   ("quoted" keeps spaces, \n = newline), vectors `x,y[,z]`, `@Child/Path` = an object below this one,
//   `%Resource/Path` = an asset loaded from Resources; `list[i].field=value` sets a field of a list's i-th entry.
//   `onClick=Method` / `onClick=Method(arg)`: the Button's inspector target, the method on the nearest component
//   at or above the button that has it, called with the optional string/int argument; `onClick=Type.Method`
//   targets the live component of that type elsewhere in the scene.
//   Then each null public or [SerializeField] GameObject/Component field (or empty array/List of them) of the
//   layout's components is bound to the nearest descendant named like the field (exact case first, then any
//   case); an array/List gets that descendant's children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	internal static class Layout
	{
		internal static Dictionary<string, Type> types;
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static GameObject Load(string file)
		{
			var stack = new List<GameObject>();
			var blocks = new List<(GameObject, string, int)>();
			GameObject root = null;
			var lines = File.ReadAllLines(file);
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n], s = line.Trim();
				if (s.Length == 0 || s.StartsWith("//")) continue;
				int depth = (line.Length - line.TrimStart(' ').Length) / 2;
				if (depth > stack.Count || (depth == 0 && root != null)) throw new FormatException($"{file}:{n + 1}: bad indentation");
				string block = null, comps = "", tag = null;
				int i = s.IndexOf('{');
				if (i >= 0) { block = s.Substring(i + 1).TrimEnd().TrimEnd('}'); s = s.Substring(0, i).Trim(); }
				if ((i = s.IndexOf(':')) >= 0) { comps = s.Substring(i + 1); s = s.Substring(0, i); }
				if ((i = s.IndexOf('#')) >= 0) { tag = s.Substring(i + 1).Trim(); s = s.Substring(0, i); }
				bool inactive = s.StartsWith("!");
				var ts = comps.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0)
					.Select(c => FindType(c) ?? throw new FormatException($"{file}:{n + 1}: unknown component {c}")).ToList();
				bool rect = (depth > 0 && stack[depth - 1].transform is RectTransform)
					|| ts.Any(t => t == typeof(RectTransform) || t.Namespace == "UnityEngine.UI" || t.FullName == "UnityEngine.Canvas");
				var go = new GameObject(s.TrimStart('!').Trim(), rect, false) { activeSelfRaw = !inactive };
				if (tag != null) go.tag = tag;
				foreach (var t in ts) go.AddComponent(t);
				if (depth == 0) root = go; else go.transform.SetParentRaw(stack[depth - 1].transform, false);
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				if (block != null) blocks.Add((go, block, n + 1));
			}
			foreach (var (go, block, n) in blocks)
				foreach (var kv in block.Split(';').Select(e => e.Trim()).Where(e => e.Length > 0))
				{
					try { Apply(go, kv); }
					catch (Exception ex) { throw new FormatException($"{file}:{n}: {kv}: {ex.Message}"); }
				}
			foreach (var c in root.GetComponentsInChildren<Component>(true)) Bind(c);
			return root;
		}

		static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				var libs = new List<Assembly>();
				try { libs.Add(Assembly.Load("Libraries")); } catch (Exception) { }
				foreach (var a in Engine.gameAssemblies.Append(typeof(Object).Assembly).Concat(libs))
					foreach (var t in a.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition))
					{
						types.TryAdd(t.Name, t);
						types.TryAdd(t.FullName.Replace('+', '.'), t);
					}
			}
			return types.TryGetValue(name, out var r) ? r : null;
		}

		static void Apply(GameObject go, string kv)
		{
			int eq = kv.IndexOf('=');
			string key = kv.Substring(0, eq).Trim(), val = kv.Substring(eq + 1).Trim();
			string comp = null, sub = null;
			int dot = key.LastIndexOf('.'), at = -1, br = key.IndexOf('[');
			if (br >= 0) { at = int.Parse(key.Substring(br + 1, key.IndexOf(']') - br - 1)); sub = key.Substring(dot + 1); key = key.Substring(0, br); }
			else if (dot >= 0) { comp = key.Substring(0, dot); key = key.Substring(dot + 1); }
			if (key == "onClick")
			{
				var ev = (go.GetComponent<Button>() ?? throw new Exception("no Button")).onClick;
				int p = val.IndexOf('(');
				ev.from = go;
				ev.method = p < 0 ? val : val.Substring(0, p).Trim();
				ev.arg = p < 0 ? null : val.Substring(p + 1).TrimEnd(')').Trim().Trim('"');
				return;
			}
			foreach (var c in go.comps)
			{
				if (comp != null && c.GetType().Name != comp) continue;
				for (var t = c.GetType(); t != null; t = t.BaseType)
				{
					var f = t.GetField(key, Inst | BindingFlags.DeclaredOnly);
					if (f != null && sub != null)
					{
						var list = (IList)f.GetValue(c);
						Type et = f.FieldType.GetGenericArguments()[0];
						while (list.Count <= at) list.Add(Activator.CreateInstance(et));
						var sf = et.GetField(sub);
						sf.SetValue(list[at], Convert(go, val, sf.FieldType));
						return;
					}
					if (f != null) { f.SetValue(c, Convert(go, val, f.FieldType)); return; }
					var p = t.GetProperty(key, Inst | BindingFlags.DeclaredOnly);
					if (p != null && p.CanWrite) { p.SetValue(c, Convert(go, val, p.PropertyType)); return; }
				}
			}
			throw new Exception("no such field");
		}

		static object Convert(GameObject go, string v, Type t)
		{
			if (v.StartsWith("@"))
			{
				var g = (go.transform.Find(v.Substring(1)) ?? throw new Exception("no object " + v)).gameObject;
				return t == typeof(GameObject) ? g : (object)g.GetComponent(t);
			}
			if (v.StartsWith("%")) return Resources.Load(v.Substring(1), t);
			if (t == typeof(string)) return (v.Length > 1 && v[0] == '"' && v[v.Length - 1] == '"' ? v.Substring(1, v.Length - 2) : v).Replace("\\n", "\n");
			if (t.IsEnum) return Enum.Parse(t, v, true);
			var f = v.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
			if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
			return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}

		// Binds null reference fields to descendants of the same name.
		static void Bind(Component c)
		{
			if (c is Transform) return;
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					var ft = f.FieldType;
					bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
					var et = ft.IsArray ? ft.GetElementType() : list ? ft.GetGenericArguments()[0] : ft;
					if (!IsRef(et)) continue;
					var cur = f.GetValue(c);
					if (cur is Object o ? (bool)o : cur is ICollection col && col.Count > 0) continue;
					if (et == ft)
					{
						var hit = Descendant(c.transform, f.Name, g => Pick(g, et) != null);
						if (hit != null) f.SetValue(c, Pick(hit, et));
						continue;
					}
					var holder = Descendant(c.transform, f.Name, g => true);
					if (holder == null) continue;
					var items = holder.transform.children.Select(ch => Pick(ch.gameObject, et)).Where(x => x != null).ToList();
					var arr = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
					f.SetValue(c, list ? Activator.CreateInstance(ft, arr) : arr);
				}
		}
		static bool IsRef(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		static object Pick(GameObject g, Type t) => t == typeof(GameObject) ? g : (object)g.GetComponent(t);
		static GameObject Descendant(Transform from, string name, Func<GameObject, bool> ok)
		{
			foreach (var cmp in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
			{
				var queue = new Queue<Transform>(from.children);
				while (queue.Count > 0)
				{
					var t = queue.Dequeue();
					if (string.Equals(t.name, name, cmp) && ok(t.gameObject)) return t.gameObject;
					foreach (var ch in t.children) queue.Enqueue(ch);
				}
			}
			return null;
		}
	}
}
