// Stand-in for Unity's SceneManager, Scene, LoadSceneMode and Resources (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}
	public enum LoadSceneMode { Single, Additive }

	// Scenes are not written here: loading one clears the objects not kept by DontDestroyOnLoad and starts empty.
	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		static Scene active;
		static readonly List<string> names = new List<string>();
		static (Scene scene, AsyncOperation op)? pending;

		public static Scene GetActiveScene() => active;
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			if (!names.Contains(sceneName)) names.Add(sceneName);
			// Any name loads here, taking the next free build index the first time it is used,
			// while Unity fails for a scene missing from the build settings.
			return Load(new Scene { name = sceneName, buildIndex = names.IndexOf(sceneName) });
		}
		/// <summary>
		/// An index past the known names loads a scene named Scene plus the index, while Unity
		/// fails for an index outside the build settings.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
			LoadSceneAsync(sceneBuildIndex < names.Count ? names[sceneBuildIndex] : "Scene" + sceneBuildIndex);
		static AsyncOperation Load(Scene s)
		{
			var op = new AsyncOperation();
			pending = (s, op);
			return op;
		}

		internal static void Reset()
		{
			sceneLoaded = null;
			pending = null;
			names.Clear();
			names.Add("Start");
			active = new Scene { name = "Start", buildIndex = 0 };
		}
		internal static void Pending()
		{
			if (pending == null) return;
			var (s, op) = pending.Value;
			pending = null;
			foreach (var g in GameObject.Roots.Where(g => !g.keep).ToList()) Engine.DestroyNow(g);
			active = s;
			op.isDone = true;
			if (sceneLoaded != null)
				foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
					Engine.Guard(() => h(s, LoadSceneMode.Single), "sceneLoaded");
		}
	}
}

namespace UnityEngine
{
	// Loads from Application.dataPath/Resources: <path>.layout gives a GameObject template, <path>.bytes/.txt a TextAsset;
	// other asset types (art, sound, fonts) are blank placeholders named after the path.
	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path, Type type)
		{
			var file = Path.Combine(Application.dataPath, "Resources", path);
			Type kind = type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".layout") ? typeof(GameObject)
				: type.IsAssignableFrom(typeof(TextAsset)) && (File.Exists(file + ".bytes") || File.Exists(file + ".txt")) ? typeof(TextAsset)
				: type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || type.IsAbstract ? null : type;
			if (kind == null) return null;
			if (cache.TryGetValue((path, kind), out var o)) return o;
			if (kind == typeof(GameObject)) o = Layout.Load(file + ".layout");
			else if (kind == typeof(TextAsset)) o = new TextAsset { bytes = File.ReadAllBytes(File.Exists(file + ".bytes") ? file + ".bytes" : file + ".txt") };
			else o = (Object)Activator.CreateInstance(kind);
			o.name = Path.GetFileName(path);
			return cache[(path, kind)] = o;
		}
	}
}
