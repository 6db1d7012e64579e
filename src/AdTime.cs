/*
 * Heart and Gem pairs: integer values in AdTime, and timestamps starting at DateTime.MinValue in
 * AdTimeDate.
 */
using UnityEngine;
using System;

public class AdTime
{
	public int	Heart = 0;
	public int	Gem	  = 0;
}

public class
AdTimeDate
{
	public DateTime	Heart = DateTime.MinValue;
	public DateTime Gem	  = DateTime.MinValue;
}
