namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// A KML style read by the KML reader: DRAROVEL_LayerKML.parseColor stores into the current style
  /// the colours of the IconStyle, LabelStyle, PolyStyle and LineStyle elements and the integer
  /// and float values met inside them.
  /// </summary>
  internal class KmlStyle
  {
    /// <summary>Icon colour.</summary>
    internal DRAROVEL_Color UV4Y ;
    /// <summary>Label colour.</summary>
    internal DRAROVEL_Color gV4I ;
    /// <summary>Polygon colour.</summary>
    internal DRAROVEL_Color bV4C ;
    /// <summary>Line colour.</summary>
    internal DRAROVEL_Color XV4f ;
    /// <summary>Integer value of the line style (line width).</summary>
    internal int vV4l ;
    /// <summary>Float value of the style, truncated.</summary>
    internal int fV4x ;
  }
}
