// Stands in for the lost MapInfo .MAP writer TabMapWriter (the writer is lost as a whole engine).
//
// The TAB export (DRAROVEL_FileTAB.Write) creates it, opens it on the destination path, sets its
// projection header and bounds, and hands every shape to it. It is a TAB layer (TabLayerBase,
// ctabbase_codec.pas.cs), whose ShapeToRecord makes the record writer of each shape. The file
// core (header, object, coordinate and index blocks) stands nowhere in the tree, so opening and
// every other member the export uses raise EGIS_Exception("MapInfo .MAP writing is not
// available"): an export to TAB fails before any file is written.
namespace Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// MapInfo .MAP/.ID writer used by the TAB export. Plain stand-in: it makes the record writers
  /// of the shapes, but no member writes anything.
  /// </summary>
  internal class TabMapWriter : TabLayerBase
  {
    /// <summary>
    /// Message of the error that every writing member raises.
    /// </summary>
    internal const String NOT_AVAILABLE = "MapInfo .MAP writing is not available" ;

    /// <summary>
    /// Source layer of the export.
    /// </summary>
    internal DRAROVEL_LayerVector SourceLayer ;

    /// <summary>
    /// Opens the .MAP/.ID pair for path _path. Always raises EGIS_Exception.
    /// </summary>
    public override int OpenEx( String _path )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _path, 0 ) ;
    }

    /// <summary>
    /// Header of the open file (its projection block). Always raises EGIS_Exception.
    /// </summary>
    internal Header MapHeader
    {
      get { throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ; }
    }

    /// <summary>
    /// Sets the map bounds. Always raises EGIS_Exception.
    /// </summary>
    internal void SetMapBounds( ref DRAROVEL_Extent _extent )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Builds the record writer for shape _shape, with the shape's style (ShapeToRecord).
    /// </summary>
    internal MapRecordWriter MakeRecordWriter( DRAROVEL_Shape _shape )
    {
      return ShapeToRecord( _shape ) ;
    }

    /// <summary>
    /// Writes the record of _writer. Always raises EGIS_Exception.
    /// </summary>
    internal void WriteRecord( MapRecordWriter _writer )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Path of the written .MAP file. Always raises EGIS_Exception.
    /// </summary>
    internal String MapFilePath()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Path of the written .ID file. Always raises EGIS_Exception.
    /// </summary>
    internal String IdFilePath()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Closes the files. Always raises EGIS_Exception.
    /// </summary>
    public override void Close()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "", 0 ) ;
    }

    /// <summary>
    /// Header of the .MAP file: only the part the export sets.
    /// </summary>
    internal class Header
    {
      internal HeaderBlock Block ;
    }

    /// <summary>
    /// Header block that holds the projection.
    /// </summary>
    internal class HeaderBlock
    {
      internal Projection Projection ;
    }

    /// <summary>
    /// Projection of the .MAP header as DRAROVEL_FileTAB.setMapCoordSys fills it.
    /// </summary>
    internal class Projection
    {
      /// <summary>Datum code.</summary>
      internal Byte DatumCode ;
      /// <summary>Ellipsoid code.</summary>
      internal UInt16 EllipsoidCode ;
      /// <summary>Units code.</summary>
      internal Byte UnitsCode ;
      /// <summary>Projection (envelope) code.</summary>
      internal Byte ProjectionCode ;
      /// <summary>Projection parameters (six slots).</summary>
      internal Double[] ProjectionParams = new Double[6] ;
      /// <summary>Datum shift X.</summary>
      internal Double DatumShiftX ;
      /// <summary>Datum shift Y.</summary>
      internal Double DatumShiftY ;
      /// <summary>Datum shift Z.</summary>
      internal Double DatumShiftZ ;
      /// <summary>Datum rotations, scale and prime meridian (five slots).</summary>
      internal Double[] DatumParams = new Double[5] ;
    }
  }
}
