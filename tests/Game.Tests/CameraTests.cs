/*
 * Drives camera mode end to end: it enters the mode, taps the scene, captures a picture, confirms
 * two popups and leaves, then switches fly mode on and off. Each check reads UI visibility by path
 * or fields on CameraManager. The steps must run in this order because each popup only exists
 * after the step before it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class CameraTests
{
	const string Popups = "Canvas/PopupPanel/";

	[Fact]
	public void CameraModeCapturesSavesAndGoesBackToTheGame()
	{
		GameHost.Boot();
		GameHost.Until(() => Shown("Canvas/StaticPanel/Right/IconButton_Camera"));
		var cam = CameraManager.Instance;
		// The start shows the UI again once its fade ends.
		GameHost.Wait(2.5);

		GameHost.Click("Canvas/StaticPanel/Right/IconButton_Camera");
		// Entering camera mode hides the whole static HUD, so the check is on the panel root.
		Assert.False(Shown("Canvas/StaticPanel"));
		Assert.True(cam.bCameraMode);
		// A tap on the scene: the screen touch notes when its finger lifted.
		Engine.Tap(300, 400);
		Engine.RunFrames(3);
		Assert.True(CSingleton<CInput>.Instance.GetLastTouchTime() > 0);

		GameHost.Click(Popups + "Panel_Camera/IconButton_Capture");
		GameHost.Until(() => Shown(Popups + "Popup_Capture"));
		// Single fails on zero or on several matching files, so a capture that wrote twice would
		// fail here as well.
		Assert.Single(Directory.GetFiles(GameHost.SaveDir, "s*.png"));
		var img = Engine.FindPath(Popups + "Popup_Capture/Img_Capture").GetComponent<RawImage>();
		// Same compares references: the popup shows the very texture the camera manager holds.
		Assert.Same(cam.texCapture, img.texture);
		Assert.NotNull(img.texture);

		GameHost.Click(Popups + "Popup_Capture/Btn_OK");
		Assert.False(Shown(Popups + "Popup_Capture"));
		// Confirming the second save popup must leave camera mode on; only the close button ends
		// it.
		GameHost.Click(Popups + "Popup_CaptureSave/Btn_OK");
		Assert.True(cam.bCameraMode);
		GameHost.Click(Popups + "Panel_Camera/IconButton_Close");
		Assert.True(Shown("Canvas/StaticPanel/Panel_Notes"));
		Assert.False(Shown(Popups + "Panel_Camera"));
		Assert.False(cam.bCameraMode);

		// Fly mode swaps the orbit camera for the flying one, and back.
		GameHost.Click("Canvas/StaticPanel/Right/IconButton_Fly");
		Assert.True(Shown("SuperManager/CameraManager/Pegasus Camera") && Shown("SuperManager/Pegasus Manager"));
		Assert.False(Shown("SuperManager/CameraManager/Orbit Camera"));
		GameHost.Click("Canvas/StaticPanel/Right/IconButton_Fly");
		Assert.True(Shown("SuperManager/CameraManager/Orbit Camera"));
		Assert.False(Shown("SuperManager/CameraManager/Pegasus Camera"));
		// Covers every step above, since errors logged at any point land in this list.
		Assert.Empty(Engine.Errors);
	}
}
