using UnityEngine;

/// <summary>
/// Root of the current land's objects; TREE holds the tree groups that oasis levels switch on. A
/// land scene may bring its own, otherwise GET makes a plain one with an empty TREE. It belongs to
/// the loaded scene, so a new land gets a new one.
/// </summary>
public class LandRoot : MonoBehaviour
{
	public Transform TREE;

	static LandRoot _get = null;
	public static LandRoot GET
	{
		get
		{
			if (_get == null)
				_get = FindObjectOfType(typeof(LandRoot)) as LandRoot;
			if (_get == null)
			{
				_get = new GameObject("LandRoot").AddComponent<LandRoot>();
				_get.TREE = new GameObject("TREE").transform;
				_get.TREE.SetParent(_get.transform);
			}
			return _get;
		}
	}
}
