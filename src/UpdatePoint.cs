/*
 * Keeps per-menu markers keyed by an int, each in a state such as ready or confirmed, and reports
 * whether a menu or one key has a ready marker. The ready, none and confirm setters call the
 * single updater callback after writing; SetPoint and Reset don't.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public static class UpdatePoint
{
	static Dictionary<MenuIndex, Dictionary<int, eUpdateState> > data = new Dictionary<MenuIndex, Dictionary<int, eUpdateState>>();

	static Func<eUpdateState, bool>		mg;

	public static Action updater = null;

	public static bool IsPoint( MenuIndex idx )
	{
		if( data.ContainsKey( idx ) == false )		return false;

		// A menu shows a point if any of its keys is still eReady.
		return ( data[ idx ].Values.Count( a=> a == eUpdateState.eReady ) > 0 );
	}

	public static bool IsPoint( MenuIndex idx, int key )
	{
		return ( data.ContainsKey( idx ) && data[ idx ].ContainsKey( key ) && data[ idx ][ key ] == eUpdateState.eReady );
	}

	public static void SetPoint( MenuIndex idx, int key, eUpdateState state )
	{
		// Key 0 is never stored.
		if( key == 0 )	return;

		if( data.ContainsKey( idx ) == false )
			data.Add( idx, new Dictionary<int, eUpdateState>() );

		if( data[ idx ].ContainsKey( key ) == false )
			data[ idx ].Add( key, state );
		else
			data[ idx ][ key ] = state;
	}

	public static void SetPointReady( MenuIndex idx, int key ){
		if( key != 0 )
		{
			if( data.ContainsKey( idx ) == false )
				data.Add( idx, new Dictionary<int, eUpdateState>() );

			// Only a new key or an eNone key becomes ready, so a confirmed key stays confirmed.
			if( data[ idx ].ContainsKey( key ) == false )
				data[ idx ].Add( key, eUpdateState.eReady );
			else if( data[ idx ][ key ] == eUpdateState.eNone )
				data[ idx ][ key ] = eUpdateState.eReady;
		}

		if( updater != null )	updater();
	}

	public static void SetPointNone( MenuIndex idx, int key )
	{
		if(key != 0 && data.ContainsKey(idx) && data[idx].ContainsKey(key))
			data[idx][key] = eUpdateState.eNone;

		if( updater != null )	updater();
	}

	public static void ConfirmPoint( MenuIndex idx )
	{
		if( data.ContainsKey( idx ) )
		{
			// The keys are copied first, so the loop doesn't enumerate the dictionary while its
			// values are written.
			List<int> keys = data[ idx ].Keys.ToList();

			foreach( var key in keys )
				if( data[ idx ].ContainsKey( key ) && data[ idx ][ key ] == eUpdateState.eReady )
					data[ idx ][ key ] = eUpdateState.eConfirm;
		}

		if( updater != null )	updater();
	}

	public static void Reset()
	{
		data.Clear();
	}
}
