using System;
using UnityEngine;

/// <summary>
/// On a land object that a new oasis level shows. Once it is shown with effect_able set, it hands
/// itself to loaded_action (the camera follows it) one time.
/// </summary>
public class ObjectLoader : MonoBehaviour
{
	[HideInInspector] public bool effect_able = false;
	public Action<Transform> loaded_action;

	void Update()
	{
		if (!effect_able || loaded_action == null)
			return;
		effect_able = false;
		Action<Transform> act = loaded_action;
		loaded_action = null;
		act(transform);
	}
}
