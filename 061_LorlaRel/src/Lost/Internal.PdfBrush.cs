using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
  /// <summary>
  ///   Fill state of a PDF layer, beside its pen (PdfPen) and font (PdfFont); written from its
  ///   caller PdfLayer, which creates one per layer and frees it with the layer. The members that
  ///   would set the fill on the layer's canvas belong to the PDF renderer, which is not in the
  ///   tree; no caller shows them.
  /// </summary>
  internal class PdfBrush : DRAROVEL_ObjectDisposable
  {
    public PdfBrush()
    {
    }
  }
}
