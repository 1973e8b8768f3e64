namespace LorlaRel.RENNORIX.WinForms
{
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// WinForms dialog that lets the user pick fast or full scan, then computes the layer
  /// statistics with progress and cancel; the WinForms twin of the PVL dialog of the same name,
  /// written from the legend wizard's calls (new, Execute(layer, help), free).
  /// </summary>
  public class DRAROVEL_ControlStatistics : DRAROVEL_ModalForm
  {
    /// <summary>
    /// Read by doBusyEvent on every progress tick to stop the running calculation.
    /// </summary>
    internal bool abort ;
    internal DRAROVEL_Layer layer ;
    internal Label lblMessage ;
    internal Button btnCalculate ;
    internal RadioButton rbnFastScan ;
    internal RadioButton rbnFullScan ;

    protected internal override void initForm()
    {
      Text = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_STATISTICS_DLG_FORM_NAME ) ;
      ClientSize = new System.Drawing.Size( ppiFix( 350 ), ppiFix( 100 ) ) ;
      Name = "DRAROVEL_ControlStatistics" ;
    }

    protected internal override void initControls()
    {
      btnOK.Visible = false ;

      lblMessage = new Label() ;
      Controls.Add( lblMessage ) ;
      lblMessage.Visible = false ;
      lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter ;
      lblMessage.Font = new System.Drawing.Font( Font, System.Drawing.FontStyle.Bold ) ;
      lblMessage.Top = ppiFix( 20 ) ;
      lblMessage.Height = ppiFix( 30 ) ;
      __Global.PlaceControl( RightToLeft, null, lblMessage, ppiFix( 8 ), ClientSize.Width - 2 * ppiFix( 8 ) ) ;

      rbnFastScan = new RadioButton() ;
      Controls.Add( rbnFastScan ) ;
      rbnFastScan.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_STATISTICS_DLG_FAST_SCAN ) ;
      rbnFastScan.Top = ppiFix( 8 ) ;
      __Global.PlaceControl( RightToLeft, null, rbnFastScan, ppiFix( 80 ), ppiFix( 200 ) ) ;

      rbnFullScan = new RadioButton() ;
      Controls.Add( rbnFullScan ) ;
      rbnFullScan.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_WIZARD_RDBFULLSCAN ) ;
      rbnFullScan.Top = rbnFastScan.Bottom ;
      __Global.PlaceControl( RightToLeft, null, rbnFullScan, ppiFix( 80 ), ppiFix( 200 ) ) ;

      // Placed in OK's slot left of Cancel, since OK is hidden until a calculation finishes.
      btnCalculate = new Button() ;
      Controls.Add( btnCalculate ) ;
      btnCalculate.Anchor = btnOK.Anchor ;
      btnCalculate.Bounds = btnOK.Bounds ;
      btnCalculate.Text = btnOK.Text ;
      btnCalculate.Click += new EventHandler( doBtnCalculateClick ) ;
    }

    protected internal override void btnOKClick( object _sender, EventArgs _e )
    {
      abort = false ;
      base.btnOKClick( _sender, _e ) ;
    }

    protected internal override void btnCancelClick( object _sender, EventArgs _e )
    {
      abort = true ;
      // Cancelling drops the modified mark so a partial calculation is not taken for fresh
      // statistics.
      layer.Statistics.ResetModified() ;
      base.btnCancelClick( _sender, _e ) ;
    }

    /// <summary>
    /// Progress -1 means no percentage; 100 replaces the percentage with the done text.
    /// </summary>
    public void doBusyEvent( Object _sender, DRAROVEL_BusyEventArgs _args )
    {
      if ( _args.Pos != -1 )
        lblMessage.Text = LorlaRel.RTL.__Global.Format( "%d%%", _args.Pos ) ;

      if ( _args.Pos == 100 )
        lblMessage.Text = LorlaRel.RENNORIX.__Global._rsrcna( LorlaRel.RENNORIX.__Global.GIS_RS_BTN_DONE ) ;

      // Both positions -1 mark the end of the run, when cancelling no longer makes sense.
      if ( ( _args.Pos == -1 ) && ( _args.EndPos == -1 ) )
        btnCancel.Enabled = false ;

      _args.Abort = abort ;

      // The calculation runs on this thread; the messages keep the label and Cancel responsive.
      Application.DoEvents() ;
    }

    /// <summary>
    /// Swaps the scan choice for the progress view, then runs the calculation; OK stays disabled
    /// until it returns.
    /// </summary>
    internal void doBtnCalculateClick( object _sender, EventArgs _e )
    {
      rbnFastScan.Visible = false ;
      rbnFullScan.Visible = false ;

      btnOK.Visible = true ;
      btnOK.Enabled = false ;
      btnCalculate.Visible = false ;
      lblMessage.Visible = true ;
      abort = false ;

      ( layer.Statistics as LorlaRel.RENNORIX.DRAROVEL_StatisticsLayer ).BusyEvent += new DRAROVEL_BusyEvent( doBusyEvent ) ;

      // The last argument selects fast scan when that button is checked, full scan otherwise.
      layer.Statistics.Calculate( layer.Extent, null, "", rbnFastScan.Checked ) ;

      ( layer.Statistics as LorlaRel.RENNORIX.DRAROVEL_StatisticsLayer ).BusyEvent -= new DRAROVEL_BusyEvent( doBusyEvent ) ;

      btnOK.Enabled = true ;
    }

    /// <summary>
    /// Shows the dialog for _layer; Help is shown only with a handler.
    /// </summary>
    public DialogResult Execute( DRAROVEL_Layer _layer, DRAROVEL_HelpEvent _onhelp )
    {
      layer = _layer ;
      helpEvent = _onhelp ;
      btnHelp.Visible = helpEvent != null ;

      // Fast scan is the default each time the dialog opens.
      rbnFastScan.Checked = true ;
      rbnFullScan.Checked = false ;
      return ShowDialog() ;
    }
  }
}
