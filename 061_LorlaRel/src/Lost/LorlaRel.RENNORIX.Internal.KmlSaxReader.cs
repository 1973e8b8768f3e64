// Stands in for the lost SAX handler KmlSaxReader that reads a KML file into DRAROVEL_LayerKML.
//
// DRAROVEL_LayerKML.setUp creates it on the layer and loads the file or stream through it; its
// element handlers (which create the styles KmlStyle, set the layer's in...Style/in...Value flags and
// hand text to parseColor) are not in the tree. T_SAXHandlerKML (DRAROVEL_OtherLayersLib.cs) is a
// handler of another version of the KML layer, whose fields this layer does not have. So creating
// the reader raises EGIS_Exception("KML reading is not available"): opening a KML file fails
// before anything is read.
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// KML reader of DRAROVEL_LayerKML. Plain stand-in: it can't be created.
  /// </summary>
  internal class KmlSaxReader : LorlaRel.XML.DRAROVEL_SAXContentHandler
  {
    /// <summary>
    /// Message of the error raised on creation.
    /// </summary>
    internal const String NOT_AVAILABLE = "KML reading is not available" ;

    /// <summary>
    /// Reader of _layer. Always raises EGIS_Exception.
    /// </summary>
    internal KmlSaxReader( DRAROVEL_LayerKML _layer )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _layer.Path, 0 ) ;
    }
  }
}
