/*
 * Wraps a DateTime that is parsed from and printed in the fixed yyyy-MM-dd HH:mm:ss pattern under
 * the invariant culture, and reports the time left until it by the local clock, clamped at zero.
 */
using UnityEngine;

using System;
using System.Globalization;

public class
DateTimeEX
{
	public const string T_FORM = "yyyy-MM-dd HH:mm:ss";

	private DateTime   _date = DateTime.MinValue;

	public DateTimeEX( string time )
	{
		// If parsing fails, TryParseExact sets the out value to DateTime.MinValue, so REMAIN then
		// reports zero.
		DateTime.TryParseExact( time, T_FORM, CultureInfo.InvariantCulture, DateTimeStyles.None, out this._date );
	}

	public DateTimeEX( DateTime time )
	{
		this._date = time;
	}

	public override string
	ToString()
	{
		// Formats with the invariant culture, as parsing does.
		return this._date.ToString( T_FORM, CultureInfo.InvariantCulture );
	}

	public DateTime DATE 
	{
		get { return this._date; }
		set { this._date = value; }
	}

	public int
	REMAIN_S
	{
		get { return (int) this.REMAIN.TotalSeconds; }
	}

	public TimeSpan
	REMAIN
	{
		get
		{
			DateTime now = DateTime.Now;

			if ( now >= this._date )
			{
				return TimeSpan.Zero;
			}

			return this._date - DateTime.Now; 
		}
	}
}
