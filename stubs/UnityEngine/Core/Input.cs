// Stand-in for Unity's UnityEngine.Time, Input, Touch, TouchPhase and KeyCode (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// This is the simulated clock, so it grows by the fixed step each frame instead of
		/// following wall-clock time as in Unity.
		/// </summary>
		internal static float realtimeSinceStartup => unscaledTime;
		internal static int frameCount;

		internal static void Reset() { time = deltaTime = unscaledTime = 0; frameCount = 0; }
		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step;
			time = unscaledTime = (float)(frameCount * (double)step);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// Only these four keys exist here, with numeric values unlike Unity's KeyCode.
	/// </summary>
	public enum KeyCode { None, A, S, Escape }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Input for one frame; the engine loop fills it from its queue of steps (Engine.Tap / Engine.Key).
	public static class Input
	{
		internal static readonly Queue<Action> queue = new Queue<Action>();
		internal static Touch[] touchList = new Touch[0];
		internal static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
		public static bool GetKeyDown(string name) => keysDown.Contains(name.ToLowerInvariant());
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key.ToString().ToLowerInvariant());

		internal static void Reset() { queue.Clear(); Clear(); mousePosition = Vector3.zero; }
		static void Clear() { touchList = new Touch[0]; keysDown.Clear(); keysUp.Clear(); mouseDown = false; }
		internal static void NextFrame()
		{
			Clear();
			if (queue.Count > 0) queue.Dequeue()();
		}

		internal static void Tap(float x, float y)
		{
			queue.Enqueue(() => { Touch(x, y, TouchPhase.Began); mouseDown = true; });
			queue.Enqueue(() => { Touch(x, y, TouchPhase.Ended); });
		}
		static void Touch(float x, float y, TouchPhase phase)
		{
			touchList = new[] { new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase } };
			mousePosition = new Vector3(x, y, 0);
		}
		internal static void Key(string name)
		{
			name = name.ToLowerInvariant();
			queue.Enqueue(() => { keysDown.Add(name); });
			queue.Enqueue(() => keysUp.Add(name));
		}
	}
}
