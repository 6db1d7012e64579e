/*
 * On/off flags, each defaulting to true; OptionDataEX repeats the three flags of OptionData and
 * adds IsPushOn.
 */
using UnityEngine;

using ForceFieldData;

public class OptionData
{
	public bool	IsBgOn	    = true;
	public bool	IsEffectOn  = true;
	public bool	IsShadowOn	= true;
}

public class
OptionDataEX
{
	public bool	IsBgOn      = true;
	public bool	IsEffectOn  = true;
	public bool	IsShadowOn  = true;
	public bool IsPushOn    = true;
}
