using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Metrics of the current font of a PDF canvas, scaled to its font size (written from its
  ///   caller DRAROVEL_PdfCanvas.FontMetrics, which fills each field of a value of it): the
  ///   ascent, the descent and the cap height in points.
  /// </summary>
  public struct DRAROVEL_PdfFontMetric
  {
    public float Ascent ;
    public float Descent ;
    public float CapHeight ;
  }
}
