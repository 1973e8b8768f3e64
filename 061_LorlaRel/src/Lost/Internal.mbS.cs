// Stands in for the lost region record writer of the MapInfo .MAP format (part of the lost .MAP
// writer). Written from its caller (TabLayerBase.ShapeToRecord in ctabbase_codec.pas.cs, which
// makes it for polygon and multipatch shapes, beside MapPolylineRecord for arcs and MapMultiPointRecord for multipoints).
//
// Its code is lost with the writer (the readable form, T_FeatureRegion in
// LorlaRel_RENNORIX.4.cs, stays out), so checking and writing a region raise
// EGIS_Exception("MapInfo .MAP writing is not available").
namespace Internal
{
  /// <summary>
  /// Writer of a region shape into a .MAP file. Plain stand-in.
  /// </summary>
  internal class mbS : MapRecordWriter
  {
    /// <summary>
    /// Gives the region's record type. Always raises EGIS_Exception.
    /// </summary>
    public override int Validate( mbI context )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbS.Validate", 0 ) ;
    }

    /// <summary>
    /// Writes the region into item. Always raises EGIS_Exception.
    /// </summary>
    public override void Write( mbI context, MapObjectRecord item )
    {
      throw new LorlaRel.RENNORIX.EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbS.Write", 0 ) ;
    }
  }
}
