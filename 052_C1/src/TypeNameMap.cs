/*
 * Maps between types and names using a two-column table whose rows hold a Type in column 0 and its
 * string in column 1. The table is searched in row order, so the first match wins in each
 * direction. Objects match only by their exact runtime type, and a lookup that finds no row
 * returns null.
 */
using System;

/// <summary>
/// Maps types to their serialization names.
/// </summary>
internal class TypeNameMap : ITypeSerializer
{
    private object[,] _allLocaleStrings;

	public TypeNameMap(object[,] AllLocaleStrings)
	{
        _allLocaleStrings = AllLocaleStrings;
	}
	public string TypeToString(object o)
	{
		for( int idx = _allLocaleStrings.GetLowerBound( 0 ); idx <= _allLocaleStrings.GetUpperBound( 0 ); ++idx )
		{
			if( ((Type)_allLocaleStrings[idx,0]).Equals( o.GetType() ) )
				return (string)_allLocaleStrings[idx, 1];
		}
		return null;
	}
	public Type StringToType(string s)
	{
		for( int idx = _allLocaleStrings.GetLowerBound( 0 ); idx <= _allLocaleStrings.GetUpperBound( 0 ); ++idx )
		{
			if( ( (string)_allLocaleStrings[idx, 1] ) == s )
				return (Type)_allLocaleStrings[idx,0];
		}
		return null;
	}

}
