// Stand-in for Unity's player loop (engine not available here): boots the game and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by exactly this step, so deltaTime never varies, and
		/// FixedUpdate runs once per frame, while Unity's deltaTime follows real frame times and
		/// its FixedUpdate runs zero or more times per frame at its own fixed timestep.
		/// </summary>
		public const float Step = 1f / 30;
		internal sealed class Inv { public MonoBehaviour owner; public string name; public float at, rate; public bool dead; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static Assembly[] gameAssemblies = new Assembly[0];
		internal static bool pressOnUI;
		public static readonly List<string> Errors = new List<string>();

		// Resets all engine state, then calls the [RuntimeInitializeOnLoadMethod] methods of the game.
		public static void Boot(params Assembly[] assemblies)
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); Errors.Clear();
			Time.Reset(); Input.Reset(); SceneManager.Reset(); Resources.cache.Clear(); Layout.types = null;
			EventSystem.current = new EventSystem();
			gameAssemblies = assemblies;
			var inits = assemblies.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>())).Where(x => x.a != null)
				.OrderBy(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1);
			foreach (var (m, _) in inits.ToList()) Call(null, m);
		}

		public static void Frame()
		{
			Time.Advance(Step);
			Input.NextFrame();
			SceneManager.Pending();
			var snap = behaviours.ToArray();
			foreach (var b in snap)
				if (b.on && !b.started && !b.destroyed)
				{
					b.started = true;
					if (Call(b, b.msgs.Start) is IEnumerator e) b.StartCoroutine(e);
				}
			Each(snap, m => m.FixedUpdate);
			Each(snap, m => m.Update);
			foreach (var i in invokes.ToArray())
			{
				if (i.dead || i.owner.destroyed) { i.dead = true; continue; }
				if (Time.time < i.at) continue;
				if (i.rate > 0) i.at += i.rate; else i.dead = true;
				if (!CallByName(i.owner, i.name, null)) LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.name} couldn't be called.");
			}
			invokes.RemoveAll(i => i.dead);
			Routines();
			var dead = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (var o in dead) DestroyNow(o);
			behaviours.RemoveAll(b => b.destroyed);
			routines.RemoveAll(c => c.done);
			objects.RemoveAll(g => g.destroyed);
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void RunSeconds(double seconds, bool realTime = false)
		{
			var sw = Stopwatch.StartNew();
			int n = (int)Math.Round(seconds / Step);
			for (int i = 0; i < n; i++)
			{
				Frame();
				var ms = (i + 1) * Step * 1000 - sw.ElapsedMilliseconds;
				if (realTime && ms > 0) Thread.Sleep((int)ms);
			}
		}

		public static void Tap(float x, float y) => Input.Tap(x, y);
		public static void Key(string name) => Input.Key(name);

		// Presses the active UI object at a hierarchy path: pointer down, up and click to the nearest handlers
		// (a Button's click runs its onClick). Returns whether any handler took it.
		public static bool Click(string path)
		{
			var go = FindPath(path) ?? throw new ArgumentException($"No active object at path '{path}'.");
			var ev = new PointerEventData(EventSystem.current);
			// No raycast is made here: the object at the path gets the press even when something
			// covers it or it has no raycast target, which a real touch in Unity would not reach.
			pressOnUI = true;
			try
			{
				return Send<IPointerDownHandler>(go, h => h.OnPointerDown(ev)) | Send<IPointerUpHandler>(go, h => h.OnPointerUp(ev))
					| Send<IPointerClickHandler>(go, h => h.OnPointerClick(ev));
			}
			finally { pressOnUI = false; }
		}
		static bool Send<T>(GameObject go, Action<T> call)
		{
			for (var t = go.transform; t != null; t = t.parent)
			{
				var hs = t.gameObject.comps.Where(c => c is T && (!(c is Behaviour b) || b.enabled)).Cast<T>().ToList();
				foreach (var h in hs) Guard(() => call(h), typeof(T).Name);
				if (hs.Count > 0) return true;
			}
			return false;
		}

		// A segment `Name[k]` takes the k-th (from 0) active object of that name among its siblings, as `show` prints it.
		public static GameObject FindPath(string path)
		{
			var segs = path.Trim('/').Split('/');
			GameObject Walk(IEnumerable<Transform> level, int i)
			{
				int b = segs[i].LastIndexOf('['), k = -1;
				string n = segs[i];
				if (b > 0 && n.EndsWith("]")) { k = int.Parse(n.Substring(b + 1, n.Length - b - 2)); n = n.Substring(0, b); }
				var kids = level.Where(c => c.name == n && c.gameObject.activeSelf).ToList();
				if (k >= 0) kids = k < kids.Count ? new List<Transform> { kids[k] } : new List<Transform>();
				foreach (var c in kids) { var r = i == segs.Length - 1 ? c.gameObject : Walk(c.children, i + 1); if (r != null) return r; }
				return null;
			}
			return Walk(GameObject.Roots.Select(g => g.transform).ToList(), 0);
		}

		// The screen as text: each active object with its path, its Text's text and its Button's state.
		public static string Show(string path = null)
		{
			var sb = new StringBuilder();
			void Walk(GameObject g, string p)
			{
				if (!g.activeSelf) return;
				sb.Append(p);
				foreach (var c in g.comps)
				{
					if (c is Text t && t.enabled) sb.Append("  \"").Append((t.text ?? "").Replace("\n", "\\n")).Append('"');
					if (c is Button b) sb.Append(b.interactable && b.enabled ? "  [button]" : "  [button: off]");
				}
				sb.AppendLine();
				var active = g.transform.children.Where(ch => ch.gameObject.activeSelf).ToList();
				foreach (var ch in active)
				{
					var same = active.Where(o => o.name == ch.name).ToList();
					Walk(ch.gameObject, p + "/" + ch.name + (same.Count > 1 ? "[" + same.IndexOf(ch) + "]" : ""));
				}
			}
			if (path == null) foreach (var r in GameObject.Roots.ToList()) Walk(r, r.name);
			else Walk(FindPath(path) ?? throw new ArgumentException($"No active object at path '{path}'."), path.Trim('/'));
			return sb.ToString();
		}

		public static void Pause(bool paused)
		{
			foreach (var b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, b.msgs.OnApplicationPause, paused);
		}
		public static void Quit()
		{
			foreach (var b in behaviours.ToArray())
				if (b.awoken && !b.destroyed) Call(b, b.msgs.OnApplicationQuit);
		}

		// --- object life cycle ---
		internal static void Register(GameObject go)
		{
			go.registered = true;
			objects.Add(go);
			behaviours.AddRange(go.comps.OfType<MonoBehaviour>());
			foreach (var ch in go.transform.children) Register(ch.gameObject);
		}

		// Brings every script below go in line with its activity: Awake, OnEnable / OnDisable, coroutines stop when inactive.
		internal static void SyncTree(GameObject go)
		{
			foreach (var b in go.comps.OfType<MonoBehaviour>().ToList()) Sync(b);
			foreach (var ch in go.transform.children.ToList()) SyncTree(ch.gameObject);
		}
		internal static void Sync(MonoBehaviour b)
		{
			var go = b.gameObject;
			if (b.destroyed || !go.registered) return;
			if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, b.msgs.Awake); }
			bool on = !b.destroyed && b.enabledRaw && go.activeInHierarchy;
			if (on != b.on) { b.on = on; Call(b, on ? b.msgs.OnEnable : b.msgs.OnDisable); }
			if (!go.activeInHierarchy) foreach (var c in routines) if (c.owner == b) c.done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
				foreach (var g in all) foreach (var b in g.comps.OfType<MonoBehaviour>().ToList()) Kill(b);
				go.transform.parentRaw?.children.Remove(go.transform);
				go.transform.parentRaw = null;
				foreach (var g in all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			}
			else if (obj is Transform) LogError("Can't destroy Transform component.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b) Kill(b);
				c.gameObject.comps.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}
		static void Kill(MonoBehaviour b)
		{
			if (b.on) { b.on = false; Call(b, b.msgs.OnDisable); }
			if (b.awoken) Call(b, b.msgs.OnDestroy);
			b.destroyed = true;
		}

		// --- coroutines ---
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
		{
			if (e == null) return null;
			if (!owner.gameObject.registered || !owner.gameObject.activeInHierarchy)
			{
				LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = e };
			co.stack.Push(e);
			routines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Log(ex, co.owner.GetType().Name + " coroutine"); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
				var y = top.Current;
				if (y is IEnumerator ie && !(y is CustomYieldInstruction)) { co.stack.Push(ie); continue; }
				co.wait = y;
				co.frame = Time.frameCount;
				if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.frame) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.until;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case AsyncOperation a: return a.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}
		static void Routines()
		{
			foreach (var co in routines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				bool ready;
				try { ready = Ready(co); }
				catch (Exception ex) { Log(ex, "yield instruction"); co.done = true; continue; }
				if (ready) Advance(co);
			}
		}

		// --- calling game code ---
		static void Each(MonoBehaviour[] snap, Func<Messages, MethodInfo> pick)
		{
			foreach (var b in snap)
				if (b.on && b.started && !b.destroyed) { var m = pick(b.msgs); if (m != null) Call(b, m); }
		}
		internal static object Call(object target, MethodInfo m, params object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException ex) { Log(ex.InnerException, $"{m.DeclaringType.Name}.{m.Name}"); return null; }
		}
		internal static bool CallByName(MonoBehaviour b, string name, object arg)
		{
			var m = Messages.Find(b.GetType(), name, null);
			if (m == null) return false;
			Call(b, m, arg);
			return true;
		}
		internal static void Guard(Action a, string where)
		{
			try { a(); } catch (Exception ex) { Log(ex, where); }
		}
		internal static void Log(Exception ex, string where) => LogError($"Exception in {where}: {ex}");
		internal static void LogError(string msg)
		{
			Errors.Add(msg);
			Console.Error.WriteLine(msg);
		}
	}
}
