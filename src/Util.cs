using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Lookup helpers: paths are Transform.Find paths below root, and a missing root or child gives
/// null instead of throwing.
/// </summary>
public static class Util
{
	public static T Find_N_Get<T>(this Transform root, string path) where T : Component
	{
		Transform t = root == null ? null : root.Find(path);
		return t == null ? null : t.GetComponent<T>();
	}

	// The found object is also switched to active.
	public static T Find_N_Get<T>(this Transform root, string path, bool active) where T : Component
	{
		T comp = Find_N_Get<T>(root, path);
		if (comp != null) comp.gameObject.SetActive(active);
		return comp;
	}

	public static Transform Find_N_Active(this Transform root, string path, bool active)
	{
		Transform t = root == null ? null : root.Find(path);
		if (t != null) t.gameObject.SetActive(active);
		return t;
	}

	public static GameObject Find_N_Active(this GameObject root, string path, bool active)
	{
		Transform t = Find_N_Active(root == null ? null : root.transform, path, active);
		return t == null ? null : t.gameObject;
	}

	// Searches all descendants by name, depth first.
	public static GameObject Find_N_ChildGameObj(Transform root, string name)
	{
		if (root == null) return null;
		for (int i = 0; i < root.childCount; ++i)
		{
			Transform c = root.GetChild(i);
			if (c.name == name) return c.gameObject;
			GameObject found = Find_N_ChildGameObj(c, name);
			if (found != null) return found;
		}
		return null;
	}

	public static Text Find_N_SetText(this Transform root, string path, string text)
	{
		Text t = Find_N_Get<Text>(root, path);
		SetText(t, text);
		return t;
	}

	public static void Find_N_SetSprite(this Transform root, string path, Sprite sprite)
	{
		Image img = Find_N_Get<Image>(root, path);
		if (img != null) img.sprite = sprite;
	}

	public static void SetText(this Text t, string text)
	{
		if (t != null) t.text = text;
	}

	/// <summary>
	/// "hhmmss" gives HH:MM:SS with total hours, anything else ("mmss") MM:SS with total minutes.
	/// A negative span shows as zero.
	/// </summary>
	public static string GetTimeString(this TimeSpan time, string fmt)
	{
		if (time.Ticks < 0) time = TimeSpan.Zero;
		if (fmt == "hhmmss")
			return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
		return string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);
	}

	// Runs act only while target exists (Unity's null check, so destroyed objects count as gone).
	public static void CheckAction(UnityEngine.Object target, Action act)
	{
		if (target != null && act != null) act();
	}

	// Nearest component T on a parent, grandparent, ...
	public static T GetParent<T>(Transform tr) where T : Component
	{
		for (Transform p = tr == null ? null : tr.parent; p != null; p = p.parent)
		{
			T comp = p.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static Transform GetParentByTag(this Transform tr, string tag)
	{
		for (Transform p = tr == null ? null : tr.parent; p != null; p = p.parent)
		{
			if (p.gameObject.tag == tag) return p;
		}
		return null;
	}

	public static void AttachNInit(Transform parent, Transform child)
	{
		child.SetParent(parent);
		child.localPosition = Vector3.zero;
		child.localScale = Vector3.one;
	}

	public static T MakeGameObject<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	// Makes sure the managers that live outside the scene (the web/clock manager) exist.
	public static void SetGlobalManagerByAwake()
	{
		CWebManager web = CWebManager.Instance;
	}
}
