// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledRaw = true;
		public bool enabled
		{
			get => enabledRaw;
			set { if (enabledRaw == value) return; enabledRaw = value; if (this is MonoBehaviour m) Engine.Sync(m); }
		}
		public bool isActiveAndEnabled => enabledRaw && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;
		internal Messages msgs => Messages.For(GetType());

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Messages.Find(GetType(), methodName, null);
			return Engine.StartRoutine(this, m == null ? null : Engine.Call(this, m, value) as IEnumerator);
		}
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.routines) if (c.owner == this && c.root == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.routines) if (c.owner == this) c.done = true; }

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { owner = this, name = methodName, at = Time.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Inv { owner = this, name = methodName, at = Time.time + time, rate = repeatRate });
		public void CancelInvoke(string methodName) { foreach (var i in Engine.invokes) if (i.owner == this && i.name == methodName) i.dead = true; }
	}

	// Unity's message methods of a script type, found by reflection (private ones included).
	internal sealed class Messages
	{
		static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
		/// <summary>
		/// Unity also calls LateUpdate every frame after Update, and OnApplicationFocus, on
		/// scripts; this stub's list has no entry for either.
		/// </summary>
		public MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, OnDestroy, OnApplicationPause, OnApplicationQuit;

		public static Messages For(Type t)
		{
			if (cache.TryGetValue(t, out var m)) return m;
			return cache[t] = new Messages
			{
				Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), OnDisable = Find(t, "OnDisable"), Start = Find(t, "Start"),
				Update = Find(t, "Update"), FixedUpdate = Find(t, "FixedUpdate"),
				OnDestroy = Find(t, "OnDestroy"), OnApplicationPause = Find(t, "OnApplicationPause", typeof(bool)),
				OnApplicationQuit = Find(t, "OnApplicationQuit"),
			};
		}

		// Finds an instance method by name on the type or a base; with argTypes null any one- or zero-parameter overload fits.
		public static MethodInfo Find(Type t, string name, params Type[] argTypes)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (argTypes == null ? ps.Length <= 1 : ps.Length == argTypes.Length && (ps.Length == 0 || ps[0].ParameterType == argTypes[0])) return m;
				}
			return null;
		}
	}
}
