// Stands in for the lost licence activation form that DRAROVEL_PvlActivation.Activate shows.
// The form is a licence dialog whose code is not in the tree; making one raises
// EGIS_Exception("licence activation form is not available"), so no activation passes without it.
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.PVL;

  /// <summary>
  /// Licence activation form: the members DRAROVEL_PvlActivation uses. Plain stand-in: the
  /// constructor raises, so none of the members is ever reached.
  /// </summary>
  internal class ActivationForm
  {
    internal const String NOT_AVAILABLE = "licence activation form is not available" ;

    internal DRAROVEL_PvlRadioButton Option1 ;
    internal DRAROVEL_PvlRadioButton Option2 ;
    internal DRAROVEL_PvlRadioButton Option3 ;
    internal DRAROVEL_PvlRadioButton Option4 ;

    /// <summary>
    /// Makes the form for an application, mode, licence type, days left and build date. Always
    /// raises EGIS_Exception.
    /// </summary>
    internal ActivationForm( Object _owner, String _appId, int _operationMode, int _licenseType,
                             int _daysLeft, String _buildDate )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, _appId, 0 ) ;
    }

    /// <summary>Whether the form needs showing. Always raises EGIS_Exception.</summary>
    internal bool ShouldShow()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "ShouldShow", 0 ) ;
    }

    /// <summary>Shows the date on the form. Always raises EGIS_Exception.</summary>
    internal void SetDate( String _date )
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "SetDate", 0 ) ;
    }

    /// <summary>Shows the form. Always raises EGIS_Exception.</summary>
    internal DRAROVEL_PvlModalResult ShowModal()
    {
      throw new EGIS_Exception( NOT_AVAILABLE, "ShowModal", 0 ) ;
    }
  }
}
