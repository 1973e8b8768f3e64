// Stands in for the lost SAX handler GmlSaxReader that reads a GML file into DRAROVEL_LayerGML.
//
// DRAROVEL_LayerGML.setUp creates it on the layer and loads the file or stream through it; its
// element handlers (which drive the layer's pushElement, startGeometry, addPoints, addAttribute,
// endFeature ...) are not in the tree. T_saxHandlerGML (LorlaRel_RENNORIX_constructs.cs) is a
// handler of another version of the GML layer, whose fields this layer does not have. So creating
// the reader raises EGIS_Exception("GML reading is not available"): opening a GML file fails
// before anything is read.
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// GML reader of DRAROVEL_LayerGML. Plain stand-in: it can't be created.
  /// </summary>
  internal class GmlSaxReader : LorlaRel.XML.DRAROVEL_SAXContentHandler
  {
    /// <summary>
    /// Message of the error raised on creation.
    /// </summary>
    internal const String NOT_AVAILABLE = "GML reading is not available" ;

    /// <summary>
    /// Reader of _layer. Always raises EGIS_Exception.
    /// </summary>
    internal GmlSaxReader( DRAROVEL_LayerGML _layer )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _layer.Path, 0 ) ;
    }
  }
}
