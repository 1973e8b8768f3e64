/*
 * Defines three event-argument types that carry printing context to event handlers: a page's print
 * manager, drawing canvas and last-page flag; a map viewer, target rectangle, printer and canvas;
 * and a wrapped PrintDocument. The first two call the CreationCheck routine before storing their
 * values. All state sits in internal fields, so code in the same assembly can read or set it
 * directly, while handlers go through the properties.
 */
using System            ;
using System.Windows.Forms ;
using GDI = System.Drawing ;

namespace LorlaRel.RENNORIX.WinForms
{
  // Event args attribute for PrintPage event call back.
  public partial class DRAROVEL_PrintPageEventArgs : EventArgs 
  {
      internal DRAROVEL_PrintManager pPrintManager ;
      internal System.Drawing.Graphics pCanvas ;
      /// <summary>
      /// Of all these fields, only this one has a public setter (LastPage), so a handler can change
      /// it after construction.
      /// </summary>
      internal bool pLastPage                  ;

    public DRAROVEL_PrintPageEventArgs( DRAROVEL_PrintManager _printmanager, System.Drawing.Graphics _canvas,  bool _lastpage  ) 
    {
      // CreationCheck runs before any field is assigned, so if it throws, no instance is created.
      Internal.LorlaRel_RENNORIX_Consts.CreationCheck();

      pPrintManager = _printmanager ;
      pCanvas       = _canvas       ;
      pLastPage     = _lastpage     ;
    }

    public DRAROVEL_PrintManager PrintManager { get { return pPrintManager ; } }
    public System.Drawing.Graphics Canvas { get { return pCanvas ; } }
    public bool LastPage { get { return pLastPage ; } set { pLastPage = value ;} }    
  }

  // Event argument for the Map printing.
  public class DRAROVEL_PrintMapEventArgs : EventArgs
  {
      internal IGIS_Viewer pViewer            ;
      /// <summary>
      /// Rectangle is a value type, so this field keeps its own copy of the rectangle passed in.
      /// </summary>
      internal System.Drawing.Rectangle pRectangle ;
      internal DRAROVEL_Printer pPrinter          ;
      internal System.Drawing.Graphics pCanvas ;
 
    public DRAROVEL_PrintMapEventArgs( IGIS_Viewer _viewer, System.Drawing.Rectangle _rect, DRAROVEL_Printer _printer, System.Drawing.Graphics _canvas  ) 
    {        
      Internal.LorlaRel_RENNORIX_Consts.CreationCheck();

      pViewer    = _viewer   ;
      pRectangle = _rect     ;
      pPrinter   = _printer  ;
      pCanvas    = _canvas   ;
    }

    public IGIS_Viewer Viewer { get{ return pViewer ; } }
    public System.Drawing.Rectangle Rectangle { get { return pRectangle ; } }     
    public DRAROVEL_Printer Printer { get { return pPrinter ; } }
    public System.Drawing.Graphics Canvas { get { return pCanvas ; } }     
  }

  /// <summary>
  /// Class for PrintDocument event arguments.
  /// </summary>
  public class DRAROVEL_PrintEventArgs : EventArgs
  {
    #region public Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_printer">PrintDocument instance</param>
    public DRAROVEL_PrintEventArgs( System.Drawing.Printing.PrintDocument _printer )
      : base()
    {
       // The cast is to the parameter's own declared type, so the same reference, including null,
       // is stored unchanged.
       pTqC = ( System.Drawing.Printing.PrintDocument ) ( _printer );
    }
    #endregion public Constructors

    #region public

    /// <summary>
    /// Gets the Printer object.
    /// </summary>
    public System.Drawing.Printing.PrintDocument Printer
    {
      get{return pTqC;}
    }
    #endregion public

    #region private
    /// <summary>
    /// Internal reference to printer object.
    /// </summary>
    internal System.Drawing.Printing.PrintDocument pTqC;

    #endregion private
  } // DRAROVEL_PrintEventArgs class
}
