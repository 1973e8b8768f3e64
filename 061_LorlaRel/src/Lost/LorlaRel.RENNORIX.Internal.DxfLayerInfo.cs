namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// What DRAROVEL_LayerDXF keeps of one DXF layer (its LAYER table entry), written from the
  /// layer's use: name, visibility, colour number, line type and its pen style and symbol text,
  /// line weight, and the sublayer made for it.
  /// </summary>
  internal class DxfLayerInfo
  {
    /// <summary>Layer name.</summary>
    internal String cVI1 ;
    /// <summary>Visible (a layer is visible until its table entry says otherwise).</summary>
    internal bool gVIS ;
    /// <summary>Colour number.</summary>
    internal int nVIO ;
    /// <summary>Line type name.</summary>
    internal String aVIP ;
    /// <summary>Pen style of the line type.</summary>
    internal DRAROVEL_PenStyle WVIR ;
    /// <summary>Symbol text of the line type.</summary>
    internal String hVIt ;
    /// <summary>Line width.</summary>
    internal int sVIX ;
    /// <summary>Sublayer made for the layer.</summary>
    internal object NVIo ;

    /// <summary>Information of layer _name.</summary>
    internal static DxfLayerInfo DVIc( String _name )
    {
      DxfLayerInfo info = new DxfLayerInfo() ;
      info.cVI1 = _name ;
      info.gVIS = true ;
      return info ;
    }
  }
}
