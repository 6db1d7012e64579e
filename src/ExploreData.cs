/*
 * Tracks one explore goal as BigInteger progress against a target, with a reward time compared to
 * CWebManager.Instance.CLIENT_T; ExploreDataEx holds the same fields with the numbers as strings.
 */
using UnityEngine;
using System;
using ScottGarland;
using ForceFieldData;

public class ExploreData
{
	public BigInteger Goal    = 0;
	public BigInteger Exvalue = 0;
	public BigInteger PreValue = 0;
	public DateTime ProgressTime = DateTime.MinValue;
	public DateTime CoolTime = DateTime.MinValue;

	public ExploreData()
	{
	}

	public void
	Reset()
	{
		this.Goal    = 0;
		this.Exvalue = 0;
		this.PreValue = 0;
		this.ProgressTime = DateTime.MinValue;
		this.CoolTime = DateTime.MinValue;
	}

	public bool
	IsExploreComplete()
	{
		if ( this.Goal == 0 )
		{
			return false;
		}
		
		return this.Exvalue >= this.Goal;
	}

	public bool
	IsRewardAble()
	{
		if ( this.ProgressTime == DateTime.MinValue )
		{
			return false;
		}

		return CWebManager.Instance.CLIENT_T >= this.ProgressTime;
	}

	public int
	GetExplorePer()
	{
		if ( this.Goal == 0 )
		{
			return 0;
		}

		// Past the goal, this getter also lowers Exvalue to Goal before reporting 100.
		if ( Exvalue > Goal )
		{
			Exvalue = Goal;
			return 100;
		}

		// Integer division truncates: Exvalue 37 and Goal 200 give 3700 / 200 = 18.
		BigInteger result = this.Exvalue * 100 / this.Goal;

		return BigInteger.ToInt32( result );
	}

	public void
	SetRewarded()
	{
		if ( this.IsRewardAble() == false )
		{
			return;
		}

		// A finished goal clears every field; otherwise PreValue keeps the progress so far. Either
		// way ProgressTime returns to MinValue, so IsRewardAble stays false until it is set again.
		if ( this.IsExploreComplete() )
		{
			this.Reset();
		}
		else
		{
			this.PreValue = this.Exvalue;
		}

		this.ProgressTime = DateTime.MinValue;
	}
}

public class ExploreDataEx
{
	public string Goal    = "0";
	public string Exvalue = "0";
	public string PreValue = "0";
	public DateTime ProgressTime = DateTime.MinValue;
	public DateTime CoolTime = DateTime.MinValue;

	public ExploreDataEx()
	{
	}
}
