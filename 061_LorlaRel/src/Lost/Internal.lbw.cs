// Stands in for the lost tool block of the MapInfo .MAP file (part of the lost .MAP writer).
// Written from its caller (TabStyleTable.WriteStyleTable in ctabbase_codec.pas.cs).
//
// The style table writes its pen, brush and symbol definitions into it. Its readable form is
// T_BlockTool (M_TABTypes.cs), which stays out with the rest of the lost .MAP core, so every
// member raises EGIS_Exception("MapInfo .MAP writing is not available").
namespace Internal
{
  using System;

  /// <summary>
  /// Tool (style) block of a .MAP file. Plain stand-in: no member writes anything.
  /// </summary>
  internal class lbw : Kbf
  {
    /// <summary>
    /// Makes room for a definition of kind _kind (1 pen, 2 brush, 4 symbol), chaining a new
    /// block when this one is full. Always raises EGIS_Exception.
    /// </summary>
    internal void VVck( Int32 _kind )
    {
      throw notAvailable( "lbw.VVck" ) ;
    }
  }
}
