/*
 * Replaces UnityEngine.Debug for code such as the files here, which import UnityEngine with a
 * file-level using directive and call plain Debug: those calls bind to this global class instead.
 * Every logging and drawing method is an empty stub marked Conditional on ENABLE_LOG, so where
 * that symbol is not defined the compiler removes the calls, along with the evaluation of their
 * arguments. Where it is defined, the calls still reach these empty bodies, so nothing is logged
 * or drawn. Only the two properties reach Unity's own Debug.
 */
using System.Diagnostics;


public class Debug {
	public Debug() {}
	/// <summary>
	/// These pass straight through to Unity's Debug, so they work whether or not ENABLE_LOG is
	/// defined.
	/// </summary>
	public static bool developerConsoleVisible { get { return UnityEngine.Debug.developerConsoleVisible; } set { UnityEngine.Debug.developerConsoleVisible = value; } }
	public static bool isDebugBuild { get { return UnityEngine.Debug.isDebugBuild; } }
	/// <summary>
	/// The attribute decides only whether call sites are compiled; the bodies are empty either way.
	/// </summary>
	[ConditionalAttribute("ENABLE_LOG")] public static void Break() { }
	[ConditionalAttribute("ENABLE_LOG")] public static void ClearDeveloperConsole() { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DebugBreak() { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration, bool depthTest) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration, bool depthTest) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void Log(object message) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void Log(object message, global::UnityEngine.Object context) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void LogError(object message) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void LogError(object message, global::UnityEngine.Object context) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void LogException(System.Exception exception) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void LogException(System.Exception exception, global::UnityEngine.Object context) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void LogWarning(object message) { }
	[ConditionalAttribute("ENABLE_LOG")] public static void LogWarning(object message, global::UnityEngine.Object context) { }
}
