// Stands in for the lost SAX handler gVG that reads an OSM XML file into DRAROVEL_LayerOSM.
//
// DRAROVEL_LayerOSM.ParseOsm creates it on the layer and loads the layer's file through it; its
// element handlers (node, way, nd, tag, relation) are not among the built files. T_OSMSaxHandler
// (src/Internal/PhtV3.pas.cs, out of the build) reads the same elements into the layer under
// obfuscated member names. So loading raises EGIS_Exception("OSM XML reading is not available").
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// OSM XML reader of DRAROVEL_LayerOSM. Plain stand-in: nothing is read.
  /// </summary>
  internal class gVG : LorlaRel.XML.DRAROVEL_SAXContentHandler
  {
    /// <summary>
    /// Message of the error raised on loading.
    /// </summary>
    internal const String NOT_AVAILABLE = "OSM XML reading is not available" ;

    /// <summary>
    /// Layer the elements are read into.
    /// </summary>
    internal DRAROVEL_LayerOSM Layer ;

    /// <summary>
    /// Reader of _layer.
    /// </summary>
    internal gVG( DRAROVEL_LayerOSM _layer )
    {
      Layer = _layer ;
    }

    /// <summary>
    /// Reads the OSM XML file _path into the layer. Always raises EGIS_Exception.
    /// </summary>
    internal new void LoadFromFile( String _path )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _path, 0 ) ;
    }
  }
}
