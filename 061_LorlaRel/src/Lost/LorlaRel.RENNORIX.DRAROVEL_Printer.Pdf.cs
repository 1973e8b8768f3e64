using System;
using System.Drawing;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   The members of DRAROVEL_Printer that the PDF printer (DRAROVEL_PrinterPdf) overrides,
  ///   written from it: the renderer that a printer draws through, the page metrics as settable
  ///   values and the page number through its accessors.
  /// </summary>
  public partial class DRAROVEL_Printer
  {
    /// <summary>
    ///   Renderer that the printer draws through; none for a printer over a PrintDocument.
    /// </summary>
    protected internal DRAROVEL_RendererAbstract FRenderer ;

    protected internal virtual DRAROVEL_RendererAbstract fget_Renderer()
    {
      return FRenderer ;
    }

    // The pages of a printer over a PrintDocument follow its page settings: a value set here is
    // not kept, as in the PDF printer.
    protected internal virtual void fset_PageWidth( int _value )
    {
    }

    protected internal virtual void fset_PageHeight( int _value )
    {
    }

    protected internal virtual void fset_PageSize( Size _value )
    {
    }

    protected internal virtual int fget_PageNumber()
    {
      return FPageNumber ;
    }

    protected internal virtual void fset_PageNumber( int _value )
    {
      FPageNumber = _value ;
    }
  }
}
