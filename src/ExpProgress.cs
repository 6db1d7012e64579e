/*
 * Tracks one exploration run at a time through a static current instance, and the static
 * properties return neutral values when none is set. Set builds the instance from the save slot
 * and the table row. Setting STATUS records the state and writes the matching times and goal into
 * the saved explore data. Clear drops the instance and can also wipe its saved data.
 */
using System;
using UnityEngine;

public class ExpProgress
{
	public enum eSTATUS
	{
		None = 0,

		Ready,
		Progressing,
		Complete,
		Fail
	}

	// Explore table Option codes: which heart gains count toward a running exploration.
	public const int TYPE_RECORD_TAPSKILL_15 = 1, TYPE_RECORD_SEED_HEART_15 = 2, TYPE_RECORD_TIME_HEART_15 = 3, TYPE_BUFF_HEART_15 = 4;

	/// <summary>
	/// The current run; every static member reads or writes through it.
	/// </summary>
	static ExpProgress		_get = null;

	ExploreData	data;
	public int	star;							// 설정된 값(별의 개수-획득결과)
	public DateTime		end_time = DateTime.MinValue;
	public int	index;
	public int	option;
	public eSTATUS	status;


	public ExpProgress(int idx)
	{
		// Assigned first because the STATUS setter used below acts on the static instance, not on
		// this.
		_get = this;

		index = idx;
		// The save array is zero-based, while idx counts from the first explore tab.
		data = CalcSystem.Instance.m_ExploreSave[idx-(int)ExploreTabIndex.Explore1];
		option = Table.Data_Explore[index].Option;

		// A finished run awaiting its reward becomes Complete or Fail by whether its goal was met;
		// otherwise a saved end time still in the future resumes the run.
		if( data.IsRewardAble() )
		{
 			STATUS = data.IsExploreComplete() ? eSTATUS.Complete : eSTATUS.Fail;
		}
		else if( data.ProgressTime != DateTime.MinValue && data.ProgressTime > CWebManager.Instance.CLIENT_T )
		{
			// Assigns the fields directly: a resumed run keeps its saved end time.
			status = eSTATUS.Progressing;
			end_time = data.ProgressTime;
		}
		else
		{
			STATUS = eSTATUS.Ready;
		}
	}

	public static void Clear(bool bReset=false)
	{
		// Saved data is wiped only when asked, but the instance is dropped either way.
		if( _get != null && bReset == true )	_get.data.Reset();

		_get = null;
	}

	public static ExpProgress Set(int idx)
	{
		_get = new ExpProgress(idx);

		return _get;
	}

	public static int STAR
	{
		get		{ return _get == null ? 0 : _get.star; }
		set		{ if(_get != null)		_get.star = value; }
	}

	public static bool READY		{ get { return _get != null && _get.IS_READY; } }
	public static bool HAS_DATA		{ get { return _get != null; } }
	public static bool ON			{ get { return _get != null && _get.IS_ON; } }
	public static bool TIME_VIEW	{ get { return _get != null && _get.IS_VIEW_TIME; } }
	public static int INDEX			{ get { return _get == null ? 0:_get.index; } }
	public static int INDEX_ZERO	{ get { return _get == null ? -1:_get.index - (int)ExploreTabIndex.Explore1; } }
	public static int OPTION		{ get { return _get == null ? 0:_get.option; } }
	public static DateTime TIME		{ get { return _get == null ? DateTime.MinValue : _get.end_time; } }
	/// <summary>
	/// Returns TimeSpan.MinValue, not zero, when there is no run or its end time has passed.
	/// </summary>
	public static TimeSpan REMAIN	{ get { return (_get == null || _get.end_time < CWebManager.Instance.CLIENT_T) ? TimeSpan.MinValue : (_get.end_time - CWebManager.Instance.CLIENT_T); } }
	public static eSTATUS STATUS
	{
		get		{ return _get == null ? eSTATUS.None : _get.status; }
		set
		{
			if( _get == null )	return;

			_get.status = value;
			switch( value )
			{
				case eSTATUS.None:
					_get.data.Reset();
					_get.end_time  = DateTime.MinValue;
					break;
				case eSTATUS.Ready:
					_get.data.ProgressTime = _get.end_time = DateTime.MinValue;
					_get.data.Goal = CalcSystem.Instance.GetExploreGoal(_get.index);
					// Integer division: a value of 87 gives 4 stars.
					_get.star = _get.data.GetExplorePer() / 20;
					break;
				case eSTATUS.Progressing:
					// The end time is the client clock plus the table's RunTime seconds, and it is
					// kept both here and in the save.
					_get.data.ProgressTime = _get.end_time = CWebManager.Instance.CLIENT_T.AddSeconds( Table.Data_Explore[_get.index].RunTime );
					break;
				case eSTATUS.Complete:
					// Stamps the finish at the current client time and clears the cool time;
					// Complete also records the goal as reached.
					_get.data.ProgressTime = CWebManager.Instance.CLIENT_T.AddSeconds(0);
					_get.data.CoolTime = _get.end_time = DateTime.MinValue;
					_get.data.Exvalue = _get.data.Goal;
					break;
				case eSTATUS.Fail:
					_get.data.ProgressTime = CWebManager.Instance.CLIENT_T.AddSeconds(0);
					_get.data.CoolTime = DateTime.MinValue;
					break;
			}
		}
	}

	public bool IS_READY		{ get { return status == eSTATUS.Ready; } }
	public bool IS_ON			{ get { return status == eSTATUS.Progressing; } }
	public bool IS_VIEW_TIME	{ get { return (status == eSTATUS.Progressing || status == eSTATUS.Fail); } }
}
