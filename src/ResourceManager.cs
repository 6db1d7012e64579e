using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads prefabs from Resources. A plain name is "Prefabs/<name>"; every clone is named after its
/// prefab, so a pooled object can be returned under its own name. GetFree takes a returned clone
/// of that name (or makes one) and EnqueFree returns one, hidden and, unless told otherwise, parked
/// under ui_parent.
/// </summary>
public class ResourceManager : SingletonMonoBehaviour<ResourceManager>
{
	const string PREFABS = "Prefabs/";
	// How long a GetEventFree effect plays before it goes back to its pool.
	const float EVENT_LIFE = 1f;

	static Dictionary<string, Queue<GameObject>> pools = new Dictionary<string, Queue<GameObject>>();

	[HideInInspector] public Transform ui_parent;

	public GameObject LoadPathPrefab(string name, string folder)
	{
		GameObject prefab = Resources.Load<GameObject>(folder + name);
		if (prefab == null)
			return null;
		GameObject clone = Instantiate(prefab);
		clone.name = name;
		return clone;
	}

	public GameObject ClonePrefab(string name)
	{
		return LoadPathPrefab(name, PREFABS);
	}

	public static GameObject Clone(string name)
	{
		return Instance.ClonePrefab(name);
	}

	static Queue<GameObject> Pool(string name)
	{
		if (!pools.ContainsKey(name))
			pools.Add(name, new Queue<GameObject>());
		return pools[name];
	}

	public static GameObject GetFree(string name)
	{
		Queue<GameObject> pool = Pool(name);
		GameObject obj = null;
		// Pooled objects destroyed meanwhile (with their parent, or by a scene load) are dropped.
		while (obj == null && pool.Count > 0)
			obj = pool.Dequeue();
		if (obj == null)
			obj = Clone(name);
		if (obj != null)
			obj.SetActive(true);
		return obj;
	}

	// A short effect: it returns to its pool by itself.
	public static GameObject GetEventFree(string name)
	{
		GameObject obj = GetFree(name);
		if (obj != null)
			Instance.StartCoroutine(Instance.FreeLater(name, obj));
		return obj;
	}

	IEnumerator FreeLater(string name, GameObject obj)
	{
		yield return new WaitForSeconds(EVENT_LIFE);
		EnqueFree(name, obj, false);
	}

	public static void EnqueFree(string name, GameObject obj, bool detach = true)
	{
		if (obj == null)
			return;
		obj.SetActive(false);
		if (detach)
			obj.transform.SetParent(Instance.ui_parent != null ? Instance.ui_parent : Instance.transform);
		Queue<GameObject> pool = Pool(name);
		if (!pool.Contains(obj))
			pool.Enqueue(obj);
	}
}
