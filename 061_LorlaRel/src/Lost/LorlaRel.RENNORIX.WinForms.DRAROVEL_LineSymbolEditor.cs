// Stands in for the lost WinForms line symbol editor form (the form is lost as a whole: its
// layout, its symbol preview and its editing behaviour stand nowhere in the tree).
//
// Its callers (the WinForms PVL custom bitmap combo box, the WinForms combo boxes and the PVL
// line symbol editor wrapper) build it with one flag, show it with Execute on the current symbol
// code and, on OK, read the edited code back from Symbol. Execute raises EGIS_Exception("the
// WinForms line symbol editor form is lost"), so a line symbol pick fails before anything changes.
namespace LorlaRel.RENNORIX.WinForms
{
  using System;
  using System.Windows.Forms;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Line symbol editor form. Plain stand-in: Execute always raises.
  /// </summary>
  public class DRAROVEL_LineSymbolEditor : Form
  {
    /// <summary>
    /// Message of the error that Execute raises.
    /// </summary>
    internal const String NOT_AVAILABLE = "the WinForms line symbol editor form is lost" ;

    /// <summary>
    /// Creates the form. The meaning of the flag every caller passes (true) is lost with the form.
    /// </summary>
    /// <param name="_flag">flag passed by the callers</param>
    public DRAROVEL_LineSymbolEditor( Boolean _flag )
    {
    }

    /// <summary>
    /// Line symbol code edited by the form.
    /// </summary>
    public String Symbol { get ; set ; }

    /// <summary>
    /// Shows the form modally on symbol code _symbol. Always raises EGIS_Exception.
    /// </summary>
    /// <param name="_symbol">symbol code to edit</param>
    /// <returns>modal result of the form</returns>
    public DialogResult Execute( String _symbol )
    {
      return Execute( _symbol, null ) ;
    }

    /// <summary>
    /// Shows the form modally on symbol code _symbol with help handler _onhelp. Always raises
    /// EGIS_Exception.
    /// </summary>
    /// <param name="_symbol">symbol code to edit</param>
    /// <param name="_onhelp">help handler</param>
    /// <returns>modal result of the form</returns>
    public DialogResult Execute( String _symbol, DRAROVEL_HelpEvent _onhelp )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _symbol, 0 ) ;
    }
  }
}
