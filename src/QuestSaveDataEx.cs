/*
 * Quest state that keeps an EndTime instead of a timer; InComplete starts true, and SetComplete
 * sets it to true.
 */
using UnityEngine;
using System;

using ForceFieldData;

public class QuestSaveDataEx
{
	public float	Tick = 0;
	public DateTime EndTime = DateTime.MinValue;
	public bool		InComplete = true;

	public void	SetComplete()
	{
		this.InComplete = true;
	}
}
