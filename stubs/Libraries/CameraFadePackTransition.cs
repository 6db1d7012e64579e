// Stand-in for the camera-fade asset's CameraFadePackTransition: a fade draws nothing and calls its callback after transitionTime.
using System;
using System.Collections;
using UnityEngine;

public class CameraFadePackTransition : MonoBehaviour
{
	public float transitionTime = 1f;

	public void fadeIn(Action onDone) { StartCoroutine(After(transitionTime, onDone)); }
	public void fadeOut(Action onDone) { StartCoroutine(After(transitionTime, onDone)); }

	IEnumerator After(float seconds, Action onDone)
	{
		yield return new WaitForSeconds(seconds);
		onDone?.Invoke();
	}
}
