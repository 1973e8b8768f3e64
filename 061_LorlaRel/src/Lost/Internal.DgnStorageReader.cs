using System;
using System.Runtime.InteropServices.ComTypes;

using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	/// Lost part of the DGN storage helper: the listing of a storage's content used by eWBY and
	/// IWBB.
	/// </summary>
	internal partial class DgnStorageReader
	{
		/// <summary>
		///   Append the names of the elements (streams and storages) of the storage to the list.
		///   A wrapper with no storage inside adds nothing.
		/// </summary>
		/// <param name="_list">
		///   list to fill
		/// </param>
		/// <param name="_storage">
		///   MS Structured Storage object
		/// </param>
		internal void fWB4( LorlaRel.RTL.TStrings _list, Internal.DgnStorageHandle _storage )
		{
			LorlaRel.RTL.IEnumSTATSTG enm ;
			STATSTG[] elm = new STATSTG[1] ;
			uint fetched ;
			int res ;

			if ( ( _storage == null ) || ( _storage.nWBr == null ) )
				return ;

			res = _storage.nWBr.EnumElements( 0, IntPtr.Zero, 0, out enm ) ;
			if ( LorlaRel.RTL.__Global.Failed( res ) )
				LorlaRel.RTL.__Global.OleError( res ) ;
			if ( enm == null )
				return ;

			while ( ( enm.Next( 1, elm, out fetched ) == 0 ) && ( fetched == 1 ) )
				_list.Add( elm[0].pwcsName ) ;
		}
	}
}
