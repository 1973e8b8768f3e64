/*
 * Holds the page's constructor and the two actions that doCallback triggers: choosing a coordinate
 * system and refreshing the aggregation controls.
 */
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
  //! <summary>
  //! General panel.
  //! </summary>
  internal partial class T_panelGeneral
  {
    //==================================== public ================================


    //! <summary>
    //!  Constructor.
    //! </summary>
    //! <param name="_pwnd"> parent form </param>
    public T_panelGeneral(
      DRAROVEL_ControlLegendForm _pwnd
      )
      : base ( _pwnd )
    {
      __Global.CS_clr_rules_DRAROVEL_ControlLegendForm_init( ) ;
    }

    public void selectCS(
      ) {
      // The dialog is disposed by using. mvc.CS and the text box change only when the dialog
      // returns OK.
      using( DRAROVEL_ControlCSSystem dlg = new DRAROVEL_ControlCSSystem() ) {
        if( dlg.Execute( mvc.CS, oParentWindow.helpEvent ) == System.Windows.Forms.DialogResult.OK ) {
          mvc.CS = dlg.CS ;
          edtCS.Text = dlg.CS.FriendlyName ;
        }
      }
    }

    public void updateAggregation(
      ) {
      // Off at index 0 disables the radius and threshold controls; any other method enables them.
      if ( cmbAggMethod.SelectedIndex > 0 ) {
        lblAggThreshold.Enabled = true  ;
        edtAggThreshold.Enabled = true ;
        lblAggRadius.Enabled    = true  ;
        cmbAggRadius.Enabled    = true ;
        // Tag holds the last index handled, so a method's default radius and threshold load only
        // when the selection changes, and user edits survive repeat calls.
        if( !object.Equals( cmbAggMethod.Tag, (object)cmbAggMethod.SelectedIndex ) ) {
          DRAROVEL_DynamicAggregatorAbstract ag = DRAROVEL_DynamicAggregatorFactory.CreateInstance(
                                                DRAROVEL_DynamicAggregatorFactory.Names[cmbAggMethod.SelectedIndex-1],
                                                oParentWindow.cLFMVC.Layer as DRAROVEL_LayerVector) ;
          try {
            // If the factory returns null, the current values stay.
            if( ag != null ) {
              cmbAggRadius.Value    = ag.RadiusAsText ;
              vvedtAggThreshold.Value = ag.Threshold ;
            }
          }
          finally {
            object obj = ag ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
      }
      else {
        lblAggThreshold.Enabled = false  ;
        edtAggThreshold.Enabled = false ;
        lblAggRadius.Enabled    = false  ;
        cmbAggRadius.Enabled    = false ;
      }
      // Recorded in both branches, so switching from 2 to Off (Tag 0) and back to 2 reloads
      // defaults.
      cmbAggMethod.Tag = cmbAggMethod.SelectedIndex ;
    }
  }
}
