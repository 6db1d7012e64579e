/*
 * Three reset counters, each starting at zero, with no logic.
 */
using UnityEngine;

using ForceFieldData;

public class ResetData
{
	public int		reset_count = 0;
	public int		free_count  = 0;
	public int		gem_count   = 0;
}
