#pragma warning disable 1591
namespace Internal
{
  /// <summary>
  ///   Helper defintion structure
  /// </summary>
  internal struct PrintLayoutHelper
  {
    /// <summary>
    ///   Copy of LorlaRel_Layer_XPrintLayoutSnap
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_PrintLayoutSnap  Snap;
    /// <summary>
    ///   Debug mode on/off
    /// </summary>
    internal bool  DebugMode;
    /// <summary>
    ///   Template Designer launched
    /// </summary>
    internal bool  DesignerLaunched;
    /// <summary>
    ///   Template Designer
    /// </summary>
    internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintTemplateDesignerForm  Designer;
    /// <summary>
    ///   Map window
    /// </summary>
    internal System.Windows.Forms.Control  MapWindow;
    /// <summary>
    ///   True if form is closing after unsuccessful required fields validation
    /// </summary>
    internal bool  ClosingAfterValidation;
  }
}
