/*
 * Adds nothing to Updater; CustomAwake only calls the base.
 */
#pragma warning disable 618

using UnityEngine;
using UnityEngine.UI;

public class StaticPanel : Updater {
	protected override void CustomAwake()
	{
		base.CustomAwake();
	}
} // StaticPanel
