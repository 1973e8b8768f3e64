// Stands in for the lost coordinate block of the MapInfo .MAP file (part of the lost .MAP
// writer). Written from its callers (the record writers MapMultiPointRecord, MapTextRecord and MapPolylineRecord).
//
// The writers put the coordinates, section headers and text of a shape into it and read back
// where the data starts and how long it is. Its readable form is T_BlockCoord
// (LorlaRel_RENNORIX_m1.cs), which stays out with the rest of the lost .MAP core; the writers
// get it only from the writer context (mbI.KVVn), which raises. So every member raises
// EGIS_Exception("MapInfo .MAP writing is not available").
namespace Internal
{
  using System;
  using System.Drawing;

  /// <summary>
  /// Coordinate block of a .MAP file. Plain stand-in: no member writes anything.
  /// </summary>
  internal class pbx : Kbf
  {
    /// <summary>
    /// Starts the data of a new shape (resets sVqd). Always raises EGIS_Exception.
    /// </summary>
    internal void aVqr()
    {
      throw notAvailable( "pbx.aVqr" ) ;
    }

    /// <summary>
    /// File address where the next data goes. Always raises EGIS_Exception.
    /// </summary>
    internal Int32 XVqb()
    {
      throw notAvailable( "pbx.XVqb" ) ;
    }

    /// <summary>
    /// Sets the origin that compressed coordinates are written from. Always raises
    /// EGIS_Exception.
    /// </summary>
    internal void SVqH( Point _origin )
    {
      throw notAvailable( "pbx.SVqH" ) ;
    }

    /// <summary>
    /// Writes the integer point _pt, compressed or not. Always raises EGIS_Exception.
    /// </summary>
    internal void GVqA( Point _pt, Boolean _compressed )
    {
      throw notAvailable( "pbx.GVqA" ) ;
    }

    /// <summary>
    /// Writes the first _count bytes of _bytes. Always raises EGIS_Exception.
    /// </summary>
    internal void mKCd( Int32 _count, Byte[] _bytes )
    {
      throw notAvailable( "pbx.mKCd" ) ;
    }

    /// <summary>
    /// Writes the _count section headers _sections, in the large (28-byte) form when _large,
    /// compressed or not. Always raises EGIS_Exception.
    /// </summary>
    internal void uVqL( Boolean _large, Int32 _count, MapSectionHeader[] _sections, Boolean _compressed )
    {
      throw notAvailable( "pbx.uVqL" ) ;
    }

    /// <summary>
    /// Number of bytes written for the current shape since aVqr. Always raises EGIS_Exception.
    /// </summary>
    internal Int32 sVqd
    {
      get { throw notAvailable( "pbx.sVqd" ) ; }
    }
  }
}
