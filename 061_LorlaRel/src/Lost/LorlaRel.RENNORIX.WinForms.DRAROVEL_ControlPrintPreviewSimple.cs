// Stands in for the lost WinForms simple print preview form (the form is lost as a whole: its
// layout and its preview behaviour stand nowhere in the tree).
//
// Its caller, the PVL simple print preview wrapper (PVL/DRAROVEL_ControlPrintPreviewSimple.cs),
// builds it, hands it the viewer through GIS_Viewer and shows it with Preview on a print manager
// and a custom page. Preview raises EGIS_Exception("the WinForms simple print preview form is
// lost"), so a preview fails before anything is printed.
namespace LorlaRel.RENNORIX.WinForms
{
  using System;
  using System.Windows.Forms;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Simple print preview form: the members the PVL wrapper uses. Plain stand-in: Preview raises.
  /// </summary>
  public class DRAROVEL_ControlPrintPreviewSimple : Form
  {
    internal const String NOT_AVAILABLE = "the WinForms simple print preview form is lost" ;

    /// <summary>
    /// Viewer to be previewed.
    /// </summary>
    public IGIS_Viewer GIS_Viewer { get ; set ; }

    /// <summary>
    /// Shows the preview through a print manager on a custom page; the scale comes back in
    /// _scale. Always raises EGIS_Exception.
    /// </summary>
    public void Preview( DRAROVEL_PrintManagerAbstract _printManager, String _customPage,
                         ref Double _scale )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _customPage, 0 ) ;
    }
  }
}
