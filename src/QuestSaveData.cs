/*
 * Quest timer state: float Timer and Tick plus an InComplete flag, all starting at zero or false.
 */
using UnityEngine;

using ForceFieldData;

public class QuestSaveData
{
	public float	Timer = 0;
	public bool		InComplete = false;
	public float	Tick = 0;
}
