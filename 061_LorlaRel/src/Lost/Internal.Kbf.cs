// Stands in for the lost raw block of the MapInfo .MAP/.ID files (part of the lost .MAP writer).
// Written from its callers (TabIdFile in ctabbase_codec.pas.cs, and its subclasses Tb5, lbw, pbx).
//
// A block buffers a 512-byte piece of the file and writes it back on commit. Its readable form
// is T_BlockRaw (LorlaRel_RENNORIX_m1.cs), which stays out with the rest of the lost .MAP core,
// and the writer that would create and position the blocks (TabMapWriter) is lost; so every member
// raises EGIS_Exception("MapInfo .MAP writing is not available").
namespace Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Raw block of a .MAP/.ID file. Plain stand-in: no member writes anything.
  /// </summary>
  internal class Kbf
  {
    /// <summary>
    /// Raises the error that every member of the lost block gives.
    /// </summary>
    protected static EGIS_Exception notAvailable( String _member )
    {
      return new EGIS_Exception( TabMapWriter.NOT_AVAILABLE, _member, 0 ) ;
    }

    /// <summary>
    /// Moves to file offset _offset; _forceRead reloads a block already written, _endOfData
    /// places at the end of the data. Always raises EGIS_Exception.
    /// </summary>
    internal void zVVQ( Int32 _offset, Boolean _forceRead, Boolean _endOfData )
    {
      throw notAvailable( "Kbf.zVVQ" ) ;
    }

    /// <summary>
    /// Writes the 32-bit value _value. Always raises EGIS_Exception.
    /// </summary>
    internal void FVV0( Int32 _value )
    {
      throw notAvailable( "Kbf.FVV0" ) ;
    }

    /// <summary>
    /// Writes the 16-bit value _value. Always raises EGIS_Exception.
    /// </summary>
    internal void QVVm( Int16 _value )
    {
      throw notAvailable( "Kbf.QVVm" ) ;
    }

    /// <summary>
    /// Writes the byte _value. Always raises EGIS_Exception.
    /// </summary>
    internal void oVVe( Byte _value )
    {
      throw notAvailable( "Kbf.oVVe" ) ;
    }

    /// <summary>
    /// Writes the block back to its file. Always raises EGIS_Exception.
    /// </summary>
    internal void pKCo()
    {
      throw notAvailable( "Kbf.pKCo" ) ;
    }
  }
}
