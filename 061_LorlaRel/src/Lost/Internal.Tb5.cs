// Stands in for the lost object block of the MapInfo .MAP file (part of the lost .MAP writer).
// Written from its callers (the object records of ctabbase_codec.pas.cs, TabMultiPointObject and TabNoneObject).
//
// The records write their fields into it through the raw block members (Kbf) and the two
// coordinate members below. No form of the object block stands in the tree (its readable name
// T_BlockObject is used by LorlaRel_RENNORIX_MAPObj.cs, which stays out), so every member raises
// EGIS_Exception("MapInfo .MAP writing is not available").
namespace Internal
{
  using System;
  using System.Drawing;

  using LorlaRel.RENNORIX.Internal;

  /// <summary>
  /// Object block of a .MAP file. Plain stand-in: no member writes anything.
  /// </summary>
  internal class Tb5 : Kbf
  {
    /// <summary>
    /// Writes the integer point _pt, as two 16-bit offsets from the block's compression origin
    /// when _compressed, else as two 32-bit values. Always raises EGIS_Exception.
    /// </summary>
    internal void kVcJ( Point _pt, Boolean _compressed )
    {
      throw notAvailable( "Tb5.kVcJ" ) ;
    }

    /// <summary>
    /// Writes the integer box _mbr, compressed or not as kVcJ. Always raises EGIS_Exception.
    /// </summary>
    internal void QVcd( MapIntBox _mbr, Boolean _compressed )
    {
      throw notAvailable( "Tb5.QVcd" ) ;
    }
  }
}
