/*
 * Keeps a window on the shared modal stack, and every close pops it from that stack.
 */
using UnityEngine;

public class ModalWindow : WindowPanel
{
	protected override void PushWindow()
	{
		PushWindow(list_modal);
	}

	protected override void PopWindow()
	{
		PopWindow(list_modal);
	}

	public override void Open()
	{
		base.Open();
	}

	public override void Close(bool absolute=false)
	{
		base.Close(false);
	}
}
