using System ;
using System.Windows.Forms ;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   Written from its callers (the vector section page T_panelSectionVector, which builds on
  ///   it, and T_sectionContainer, which makes it as the section page of pixel, grid and other
  ///   layers): the single-section page of the WinForms legend dialog on T_scrollablePanel. It
  ///   does what the same page does on the other page bases (SectionPanel in src/Internal/xD7.cs,
  ///   LegendSectionPage in the PVL dialog): a group gpbSection with the section's visibility
  ///   ckbVisible and its scale range (cmbMinScale, cmbMaxScale, each with a button taking the
  ///   view's current scale and a Clear button), kept in the section part of the dialog's MVC,
  ///   whose callback codes (DRAROVEL_ControlLegendEvent) the page answers; updateNode shows the
  ///   section's parameters on the dialog's top line.
  /// </summary>
  internal class T_panelSection : T_scrollablePanel
  {
    /// <summary>Section part of the dialog's MVC.</summary>
    protected internal DRAROVEL_ControlLegendFormMVC_Section mvc ;

    protected internal GroupBox gpbSection ;
    protected internal CheckBox ckbVisible ;
    protected internal Label    lblMinScale ;
    protected internal ComboBox cmbMinScale ;
    protected internal Button   btnMinScaleCur ;
    protected internal Button   btnMinScaleClear ;
    protected internal Label    lblMaxScale ;
    protected internal ComboBox cmbMaxScale ;
    protected internal Button   btnMaxScaleCur ;
    protected internal Button   btnMaxScaleClear ;

    public T_panelSection( DRAROVEL_ControlLegendForm _pwnd ) : base( _pwnd )
    {
    }

    /// <summary>The preview is available only when the section MVC says so.</summary>
    protected internal override bool fget_HasPreview()
    {
      return mvc.HasPreview ;
    }

    protected internal override void init()
    {
      base.init() ;
      ItemText = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_SEC_VISIBLE ) ;

      // The callback is attached before the controls exist, as on the other pages.
      mvc = oParentWindow.cLFMVC.Section ;
      mvc.Callback = doCallback ;

      RightToLeft rtl = oParentWindow.RightToLeft ;
      AnchorStyles ancs ;
      if ( rtl == RightToLeft.Yes )
        ancs = AnchorStyles.Top | AnchorStyles.Right ;
      else
        ancs = AnchorStyles.Top | AnchorStyles.Left ;

      gpbSection = new GroupBox() ;
      Panel.Controls.Add( gpbSection ) ;
      gpbSection.Top = ppiFix( 4 ) ;
      gpbSection.Height = ppiFix( 200 ) ;
      __Global.PlaceControl( rtl, null, gpbSection, ppiFix( 8 ), ppiFix( 380 ) ) ;
      gpbSection.Anchor = ancs ;
      gpbSection.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_SECTION ) ;

      ckbVisible       = new CheckBox() ;
      lblMinScale      = new Label() ;
      cmbMinScale      = new ComboBox() ;
      btnMinScaleCur   = new Button() ;
      btnMinScaleClear = new Button() ;
      lblMaxScale      = new Label() ;
      cmbMaxScale      = new ComboBox() ;
      btnMaxScaleCur   = new Button() ;
      btnMaxScaleClear = new Button() ;

      gpbSection.SuspendLayout() ;
      gpbSection.Controls.Add( ckbVisible ) ;
      gpbSection.Controls.Add( lblMinScale ) ;
      gpbSection.Controls.Add( cmbMinScale ) ;
      gpbSection.Controls.Add( btnMinScaleCur ) ;
      gpbSection.Controls.Add( btnMinScaleClear ) ;
      gpbSection.Controls.Add( lblMaxScale ) ;
      gpbSection.Controls.Add( cmbMaxScale ) ;
      gpbSection.Controls.Add( btnMaxScaleCur ) ;
      gpbSection.Controls.Add( btnMaxScaleClear ) ;

      int ly = ppiFix( 24 ) ;
      ckbVisible.Top = ly ;
      ckbVisible.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_VISIBLE ) ;
      ckbVisible.Size = ckbVisible.PreferredSize ;
      __Global.PlaceControl( rtl, null, ckbVisible, ppiFix( 16 ), ppiFix( 182 ) ) ;
      ckbVisible.Checked = true ;
      ckbVisible.Click += doVisibleClick ;

      ly = ly + ckbVisible.Height + ppiFix( 1 ) ;
      initScaleRow( rtl, ly, lblMinScale, cmbMinScale, btnMinScaleCur, btnMinScaleClear,
                    LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINSCALE ) ;
      cmbMinScale.TextChanged += doMinScaleChange ;
      btnMinScaleCur.Click += doMinScaleClick ;
      btnMinScaleClear.Click += doMinScaleClear ;

      ly = cmbMinScale.Top + cmbMinScale.Height + ppiFix( 7 ) ;
      initScaleRow( rtl, ly, lblMaxScale, cmbMaxScale, btnMaxScaleCur, btnMaxScaleClear,
                    LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXSCALE ) ;
      cmbMaxScale.TextChanged += doMaxScaleChange ;
      btnMaxScaleCur.Click += doMaxScaleClick ;
      btnMaxScaleClear.Click += doMaxScaleClear ;

      gpbSection.ResumeLayout( false ) ;
      // The group ends below the last row; a page that adds controls below extends it.
      gpbSection.Height = btnMaxScaleCur.Top + cmbMaxScale.Height + ppiFix( 16 ) ;
    }

    /// <summary>
    ///   Places one scale row from the top _top: the label, below it the scale combo with the
    ///   scales offered, the "current scale" button and the square Clear button.
    /// </summary>
    private void initScaleRow( RightToLeft _rtl, int _top, Label _lbl, ComboBox _cmb,
                               Button _btnCur, Button _btnClear, string _caption )
    {
      int ly = _top ;
      _lbl.Top = ly ;
      _lbl.Text = LorlaRel.RENNORIX.__Global._rsrc( _caption ) ;
      _lbl.Size = _lbl.PreferredSize ;
      __Global.PlaceControl( _rtl, null, _lbl, ppiFix( 16 ), _lbl.Width ) ;

      ly = ly + _lbl.Height + ppiFix( 2 ) ;
      _cmb.Top = ly + 1 ;
      __Global.PlaceControl( _rtl, null, _cmb, ppiFix( 16 ), ppiFix( 107 ) ) ;
      _cmb.Text = "" ;
      _cmb.BeginUpdate() ;
      _cmb.Items.Add( "1:500" ) ;
      _cmb.Items.Add( "1:1000" ) ;
      _cmb.Items.Add( "1:2500" ) ;
      _cmb.Items.Add( "1:5000" ) ;
      _cmb.Items.Add( "1:10 000" ) ;
      _cmb.Items.Add( "1:12 000" ) ;
      _cmb.Items.Add( "1:25 000" ) ;
      _cmb.Items.Add( "1:50 000" ) ;
      _cmb.Items.Add( "1:100 000" ) ;
      _cmb.Items.Add( "1:250 000" ) ;
      _cmb.Items.Add( "1:500 000" ) ;
      _cmb.Items.Add( "1:1 000 000" ) ;
      _cmb.Items.Add( "1:2 000 000" ) ;
      _cmb.Items.Add( "1:5 000 000" ) ;
      _cmb.Items.Add( "1:10 000 000" ) ;
      _cmb.Items.Add( "1:25 000 000" ) ;
      _cmb.Items.Add( "1:50 000 000" ) ;
      _cmb.Items.Add( "1:100 000 000" ) ;
      _cmb.EndUpdate() ;
      _cmb.DropDownHeight = 105 ;

      _btnCur.Top = ly ;
      _btnCur.Height = _cmb.Height + ppiFix( 2 ) ;
      __Global.PlaceControl( _rtl, _cmb, _btnCur, ppiFix( 2 ), ppiFix( 70 ) ) ;
      _btnCur.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCALE_CURRENT ) ;

      _btnClear.Top = ly ;
      _btnClear.Height = _cmb.Height + ppiFix( 2 ) ;
      __Global.PlaceControl( _rtl, _btnCur, _btnClear, ppiFix( 2 ), _cmb.Height + ppiFix( 2 ) ) ;
      // Index 1 of the dialog's big image list is the Clear image, as on the grid and pixel pages.
      _btnClear.ImageList = oParentWindow.maliBig ;
      _btnClear.ImageIndex = 1 ;
    }

    /// <summary>Shows the section's parameters on the dialog's top line.</summary>
    protected internal virtual void updateNode()
    {
      oParentWindow.lblTop.Text = __Global.lstParamsPrepare(
        ckbVisible.Checked, cmbMinScale.Text, cmbMaxScale.Text, "", "", ""
      ) ;
      oParentWindow.pnlTop.Refresh() ;
    }

    /// <summary>Copies the section's visibility and scales to the controls.</summary>
    public override void Read()
    {
      lockUpdates() ;
      try {
        ckbVisible.Checked = mvc.Visible ;
        cmbMinScale.Text = __Global.prepareScale( mvc.MinScale ) ;
        cmbMaxScale.Text = __Global.prepareScale( mvc.MaxScale ) ;
        // The change codes set the Clear buttons and the top line from the loaded texts.
        mvc.DoMinScaleChange() ;
        mvc.DoMaxScaleChange() ;
      }
      finally {
        unlockUpdates() ;
      }
    }

    /// <summary>
    ///   Writes the controls back to the section: an empty or unreadable minimum is 0, an empty
    ///   or unreadable maximum 1.7e+308, so a blank bound does not limit the section.
    /// </summary>
    public override void Write()
    {
      mvc.Visible  = ckbVisible.Checked ;
      mvc.MinScale = __Global.prepareScale( cmbMinScale.Text, 0 ) ;
      mvc.MaxScale = __Global.prepareScale( cmbMaxScale.Text, 1.7e+308 ) ;
    }

    /// <summary>Answers the codes that the section MVC raises.</summary>
    protected internal virtual void doCallback(
      object _sender, DRAROVEL_ControlLegendCallbackEventArgs _e
    )
    {
      switch ( _e.Code ) {
        case DRAROVEL_ControlLegendEvent.VisibleClick :
          updateNode() ;
          break ;
        case DRAROVEL_ControlLegendEvent.MinScaleClick :
          // The view's scale is taken 1% smaller, so the section still shows at that scale.
          cmbMinScale.Text = __Global.prepareScale( oParentWindow.viewer.ScaleAsFloat * 0.99 ) ;
          btnMinScaleClear.Enabled = true ;
          updateNode() ;
          break ;
        case DRAROVEL_ControlLegendEvent.MinScaleClear :
          cmbMinScale.Text = "" ;
          btnMinScaleClear.Enabled = false ;
          updateNode() ;
          break ;
        case DRAROVEL_ControlLegendEvent.MinScaleChange :
          btnMinScaleClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMinScale.Text ) ;
          updateNode() ;
          break ;
        case DRAROVEL_ControlLegendEvent.MaxScaleClick :
          // The view's scale is taken 1% larger, so the current view stays inside the range.
          cmbMaxScale.Text = __Global.prepareScale( oParentWindow.viewer.ScaleAsFloat * 1.01 ) ;
          btnMaxScaleClear.Enabled = true ;
          updateNode() ;
          break ;
        case DRAROVEL_ControlLegendEvent.MaxScaleClear :
          cmbMaxScale.Text = "" ;
          btnMaxScaleClear.Enabled = false ;
          updateNode() ;
          break ;
        case DRAROVEL_ControlLegendEvent.MaxScaleChange :
          btnMaxScaleClear.Enabled = !LorlaRel.RTL.__Global.IsStringEmpty( cmbMaxScale.Text ) ;
          updateNode() ;
          break ;
        default :
          break ;
      }
    }

    protected internal void doVisibleClick( object _sender, EventArgs _e )
    {
      mvc.DoVisibleClick() ;
    }

    protected internal void doMinScaleClick( object _sender, EventArgs _e )
    {
      mvc.DoMinScaleClick() ;
    }

    protected internal void doMinScaleClear( object _sender, EventArgs _e )
    {
      mvc.DoMinScaleClear() ;
    }

    protected internal void doMinScaleChange( object _sender, EventArgs _e )
    {
      mvc.DoMinScaleChange() ;
    }

    protected internal void doMaxScaleClick( object _sender, EventArgs _e )
    {
      mvc.DoMaxScaleClick() ;
    }

    protected internal void doMaxScaleClear( object _sender, EventArgs _e )
    {
      mvc.DoMaxScaleClear() ;
    }

    protected internal void doMaxScaleChange( object _sender, EventArgs _e )
    {
      mvc.DoMaxScaleChange() ;
    }
  }
}
