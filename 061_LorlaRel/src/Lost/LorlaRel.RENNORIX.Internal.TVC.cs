// Stands in for the lost style builder TVC of the OSM layer.
//
// DRAROVEL_LayerOSM.setUp hands it each of its three sublayers as it adds them (polygons, lines,
// points) to give them their OSM styles. The helpers that such rules are written with stand in
// src/Internal/0NT.cs (OsmStyleBuilder.AddSolidArea, AddLine, AddLabel...), out of the build;
// the rules themselves (queries, colours, widths) are in no file. So each member raises
// EGIS_Exception naming itself: opening an OSM layer fails before anything is read.
namespace LorlaRel.RENNORIX.Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// OSM styles of the sublayers of DRAROVEL_LayerOSM. Plain stand-in: the styles are lost.
  /// </summary>
  internal static class TVC
  {
    /// <summary>
    /// Styles the polygons sublayer. Always raises EGIS_Exception.
    /// </summary>
    internal static void LV75( DRAROVEL_LayerVector _layer )
    {
      throw new EGIS_Exception( "TVC.LV75 (OSM polygon styles) is lost", _layer.Name, 0 ) ;
    }

    /// <summary>
    /// Styles the lines sublayer. Always raises EGIS_Exception.
    /// </summary>
    internal static void AV7b( DRAROVEL_LayerVector _layer )
    {
      throw new EGIS_Exception( "TVC.AV7b (OSM line styles) is lost", _layer.Name, 0 ) ;
    }

    /// <summary>
    /// Styles the points sublayer. Always raises EGIS_Exception.
    /// </summary>
    internal static void rVaz( DRAROVEL_LayerVector _layer )
    {
      throw new EGIS_Exception( "TVC.rVaz (OSM point styles) is lost", _layer.Name, 0 ) ;
    }
  }
}
