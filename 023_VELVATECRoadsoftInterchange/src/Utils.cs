/*
 * Reads an integer lookup ID from a DataRow column and returns the matching value from the given
 * lookup. A null row or lookup, or a null or empty column name, throws ArgumentNullException; a
 * column value that is not Int16 or Int32, or an ID the lookup cannot find, throws
 * InterchangeException.
 */
namespace VELVATEC.Roadsoft.Interchange
{
	using System;
	using System.Linq;
	using System.Data;
	using System.Windows.Forms;

	using DALRINOR.Common.DB.PCL;

	internal static class Utils
	{
		internal static ValueT ValidateLookupValue<ValueT>( DataRow row, string columnName, Lookup<ValueT> lookup ) where ValueT : LookupValue, new()
		{
			if( row == null )
			{ throw new ArgumentNullException( "row", "Parameter 'row' can not be null." ); }
			if( string.IsNullOrEmpty( columnName ) )
			{ throw new ArgumentNullException( "columnName", "Parameter 'columnName' can not be null." ); }
			if( lookup == null )
			{ throw new ArgumentNullException( "lookup", "Parameter 'lookup' can not be null." ); }

			int lookID = Int32.MinValue;
			// Types are matched exactly, so a DBNull or Int64 value leaves lookID at the sentinel
			// and triggers the exception below.
			if( row[columnName].GetType() == typeof( Int16 ) ) { lookID = ( Int16 )row[columnName]; }
			else if( row[columnName].GetType() == typeof( Int32 ) ) { lookID = ( Int32 )row[columnName]; }
			if( lookID == Int32.MinValue )
			{ throw new InterchangeException( "Column '" + columnName + "' is not Int16/Int32." ); }

			if( lookup.GetByID( lookID ) == null )
			{
				throw new InterchangeException( string.Format(
					"Lookup ID value '{0}' fetched from column '{1}' isn't a valid value found in the '{2}' lookup."
					, lookID, columnName, lookup.Table ) );
			}

			return lookup.GetByID( lookID );
		}
	}
}
