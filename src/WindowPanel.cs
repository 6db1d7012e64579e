/*
 * Manages open UI panels on two static stacks, modal and modaless, and keeps each window on its
 * stack at most once. Open activates a panel and pushes it. Close deactivates it and, unless told
 * otherwise, pops it together with every window above it. Escape and close-all walk the stacks
 * from the top, and close_all_action runs once both stacks are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WindowPanel : Updater
{
	public enum eWINDOW_TYPE
	{
		None = 0,

		Camera,
		Menu,
		Skill,
		List_Hide,
		Explore,
		Explore_Slider,
		Explore_Reward,
		Buy,
		BuyAuto,
		DetailInfo,
		Weather,
		Reset,
		Bonus,
		NoticeBonus,
		Notice,
		Login,
		LoginReward,
		Treasure,
		TreasureReward,
		Picture,
		ArtifactInfo,
		Shop,
		Option,
		Lang,
		Quit,
		Review,
		Tutorial,
		CloudCover,
		CloudLoad,
		CloudSave,
		MusicHelper,
		Capture,
		CaptureSave,
		Cover,
		Count
	}

	public System.Action	close_action;

	eWINDOW_TYPE			_win_type;

	public static List<WindowPanel> list_modal      = new List<WindowPanel>();
	public static List<WindowPanel> list_modaless   = new List<WindowPanel>();

	public static System.Action		close_all_action = null;

	[HideInInspector] public bool	IsNeedCorver = false;

	public eWINDOW_TYPE WIN_TYPE			{ get { return _win_type; } }

	public bool	IsStartVisible()	{ return (WIN_TYPE == eWINDOW_TYPE.Skill || WIN_TYPE == eWINDOW_TYPE.List_Hide); }

	public WindowPanel LastWindow()
	{
		// Here a modal window counts as lying on top of any modaless one.
		if( list_modal.Count > 0 )		return list_modal[ list_modal.Count-1 ];
		if( list_modaless.Count > 0 )	return list_modaless[ list_modaless.Count-1 ];

		return null;
	}

	public static WindowPanel GetLastCovered()
	{
		WindowPanel win = null;
		if( list_modal.Count > 0 )
		{
			for( int i=list_modal.Count-1; i>=0; i-- )
			{
				win = list_modal[i];
				// Finds the topmost window flagged as needing the cover, searching the modal stack
				// first.
				if( win.IsNeedCorver )	return win;
			}
		}

		if( list_modaless.Count > 0 )
		{
			for( int i=list_modaless.Count-1; i>=0; i-- )
			{
				win = list_modaless[i];
				if( win.IsNeedCorver )	return win;
			}
		}

		return null;
	}

	protected override void CustomAwake()
	{

	}

	public static bool OnEsc()
	{
		// modaless 우리(Last to first order)
		if( list_modaless.Count > 0 )
		{
			// Modaless windows are escaped before modal ones, the reverse of LastWindow's order;
			// true means a window took the key.
			WindowPanel win = list_modaless[list_modaless.Count-1];
			if( win != null )		win.Esc();

			return true;
		}

		// modal 우리(Last to first order)
		if( list_modal.Count > 0 )
		{
			WindowPanel win = list_modal[list_modal.Count-1];
			if( win != null )		win.Esc();

			return true;
		}
		
		// 없으므로 탈출
		return false;
	}

	public static bool CloseAll(bool absolute=false)
	{
		// Unless forced, an open modal window blocks closing everything.
		if( absolute == false && list_modal.Count > 0 )		return false;

		for( int i=list_modaless.Count-1; i>=0; i-- )
		{
			WindowPanel win = list_modaless[i];
			// The base Close(true) skips the pop and leaves the lists alone, so both lists are
			// cleared after the loops.
			if( win != null )		win.Close(true);
		}

		for( int i=list_modal.Count-1; i>=0; i-- )
		{
			WindowPanel win = list_modal[i];
			if( win != null )		win.Close(true);
		}
		list_modal.Clear();
		list_modaless.Clear();

		if( close_all_action != null )	close_all_action();

		return true;
	}

	public virtual void Esc()
	{
		Close();
	}

	public virtual void Open()
	{
		gameObject.SetActive(true);

		PushWindow();

		UIControlManager.Instance.SwapToTopCover();
	}

	public virtual void Close(bool absolute=false)
	{
		if( gameObject != null )	gameObject.SetActive(false);

		// With absolute set, the stacks are left unchanged.
		if( absolute == false )		PopWindow();

		if(close_action != null)	close_action();

		UIControlManager.Instance.SwapToTopCover();
	}

	protected virtual void PushWindow()
	{
		PushWindow(list_modaless);
	}

	protected virtual void PopWindow()
	{
		PopWindow(list_modaless);
	}

	protected void PushWindow(List<WindowPanel> stack)
	{
		if( stack == null )	return;

		stack.Remove(this);	// a window opened again moves to the top: it stands on the stack once
		stack.Add(this);
	}

	protected void PopWindow(List<WindowPanel> stack)
	{
		// Walks down from the top, removing each entry and closing every window above this one.
		// With [A,B,C] and B popping, C is closed, B is removed and A stays. If this window is
		// absent, every entry is removed and closed.
		for( int i=stack.Count-1; i>=0; i-- )
		{
			WindowPanel win = stack[i];
			stack.RemoveAt(i);
			if( win != this )	win.Close(true);
			else				break;
		}

		if( close_all_action != null && IsAnyWindow() == false )
			close_all_action();
	}

	protected bool IsAnyWindow()
	{
		return (list_modal.Count > 0 || list_modaless.Count > 0);
	}

	// for callback
	public void PlayTouchSound()
	{
		UIControlManager.Instance.TouchMenuSound();
	}
}
