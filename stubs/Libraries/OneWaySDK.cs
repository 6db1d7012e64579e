// Stand-in for the OneWay ads SDK (OneWaySDK): no ads here; every placement is ready after init and a shown ad completes on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneWaySDK : MonoBehaviour
{
	public static event Action<string> onOneWaySDKReadyEvent;
	public static event Action<string> onOneWaySDKDidStartEvent;
	public static event Action<string, string> onOneWaySDKDidFinishEvent;
	public static event Action<string, string> onOneWaySDKDidErrorEvent;

	// Product ids the game hands on after a purchase restore; it shows a notice for each and grants nothing.
	public static readonly List<string> Restored = new List<string>();

	static readonly string[] placements = { "1", "2", "3", "4", "5", "6" };
	static OneWaySDK runner;

	static OneWaySDK Runner
	{
		get
		{
			// A new runner means a fresh engine, so handlers left by an earlier run are dropped.
			if (runner == null)
			{
				onOneWaySDKReadyEvent = null; onOneWaySDKDidStartEvent = null; onOneWaySDKDidFinishEvent = null; onOneWaySDKDidErrorEvent = null;
				var go = new GameObject("OneWaySDK");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<OneWaySDK>();
			}
			return runner;
		}
	}

	public static void init(string publishId, string token, bool debug) { Runner.StartCoroutine(Ready(placements)); }
	public static void showPlacementID(string placement) { Runner.StartCoroutine(Show(placement)); }
	public static void ProcessPurchaseRestore(string productId) { Restored.Add(productId); }

	static IEnumerator Ready(string[] ids)
	{
		yield return null;
		foreach (string id in ids) onOneWaySDKReadyEvent?.Invoke(id);
	}

	// Start, then finish, then the next ad of that placement is ready, each a frame apart.
	static IEnumerator Show(string id)
	{
		yield return null;
		onOneWaySDKDidStartEvent?.Invoke(id);
		yield return null;
		onOneWaySDKDidFinishEvent?.Invoke(id, "COMPLETED");
		yield return Ready(new[] { id });
	}
}
