/*
 * Builds and runs the General page of a legend form, a scrollable panel of group boxes for layer
 * parameters, painting options, either a grid height range or vector aggregation settings, and
 * file information. init binds the page to the form's General MVC object and registers doCallback
 * with it. It then calls initParameters, which creates controls based on whether the form's layer
 * is pixel, grid or vector. Read copies MVC values into the controls while updates are locked, and
 * Write copies the edited values back. Control events are forwarded to the MVC object, which calls
 * back through doCallback to open the coordinate system dialog or refresh the aggregation
 * controls.
 */
using System;
using System.Runtime;
using System.Windows.Forms;
using System.Drawing;

namespace LorlaRel.RENNORIX.WinForms
{
  internal partial class T_panelGeneral : T_scrollablePanel
  {
    /// <summary>
    /// MVC object shared by the whole page, assigned in init. Read, Write, fget_HasPreview and the
    /// event forwarders all use it, so it must be set before any of them runs.
    /// </summary>
    internal DRAROVEL_ControlLegendFormMVC_General mvc ;
    internal System.Windows.Forms.GroupBox gpbParameters ;
    internal System.Windows.Forms.GroupBox gpbPainting ;
    internal System.Windows.Forms.GroupBox gpbInfo ;
    /// <summary>
    /// Created and laid out only when the layer is a grid.
    /// </summary>
    internal System.Windows.Forms.GroupBox gpbThreshold ;
    /// <summary>
    /// Created only for vector layers, together with the other aggregation controls.
    /// </summary>
    internal System.Windows.Forms.GroupBox gpbAggregation ;

    internal System.Windows.Forms.Label lblPath ;
    internal System.Windows.Forms.TextBox edtPath ;
    internal System.Windows.Forms.Label lblName ;
    internal System.Windows.Forms.Label lblCaption ;
    internal System.Windows.Forms.TextBox edtName ;
    internal System.Windows.Forms.TextBox edtCaption ;
    internal System.Windows.Forms.Label lblCS ;
    internal System.Windows.Forms.TextBox edtCS ;
    internal System.Windows.Forms.Button btnCS;

    internal System.Windows.Forms.CheckBox ckbBasemap ;
    internal System.Windows.Forms.CheckBox ckbUseConfig;

    internal System.Windows.Forms.CheckBox ckbCachedPaint;
    internal System.Windows.Forms.CheckBox ckbIgnoreShapeParams;
    internal System.Windows.Forms.CheckBox ckbMultipassRendering;
    internal System.Windows.Forms.Label    lblTransparency ;
    internal System.Windows.Forms.Label    lblInterpretation ;
    internal System.Windows.Forms.ComboBox cmbTransparency ;
    internal System.Windows.Forms.ComboBox cmbInterpretation ;
    /// <summary>
    /// Wraps cmbTransparency so Read and Write exchange transparency as a number rather than combo
    /// text, with bounds set to 0..100 in initParameters.
    /// </summary>
    internal IGIS_ValueValidator vvcmbTransparency ;

    internal System.Windows.Forms.Label    lblScope ;
    internal System.Windows.Forms.ComboBox cmbScope ;

    internal System.Windows.Forms.Label lblFileInformation ;
    internal System.Windows.Forms.TextBox txbFileInformation ;
    internal System.Windows.Forms.Label lblUserComments ;
    internal System.Windows.Forms.TextBox txbUserComments ;
    internal System.Windows.Forms.Label    lblCodePage ;
    internal System.Windows.Forms.TextBox  edtCodePage ;
    /// <summary>
    /// Code page validator, vector layers only, bounded to 0..65535.
    /// </summary>
    internal IGIS_ValueValidator vvedtCodePage ;

    internal System.Windows.Forms.Label    lblHeightMin ;
    internal System.Windows.Forms.Label    lblHeightMax ;
    internal System.Windows.Forms.TextBox edtHeightMin ;
    internal System.Windows.Forms.TextBox edtHeightMax ;
    /// <summary>
    /// Height range validators, grid layers only; both use the same float-sized bounds.
    /// </summary>
    internal IGIS_ValueValidator vvedtHeightMin ;
    internal IGIS_ValueValidator vvedtHeightMax ;

    internal System.Windows.Forms.Label lblAggMethod;
    internal System.Windows.Forms.ComboBox cmbAggMethod;
    internal System.Windows.Forms.Label lblAggRadius ;
    /// <summary>
    /// Radius selector whose Value is passed unchanged between the control and
    /// mvc.AggregationRadius in Read and Write.
    /// </summary>
    internal DRAROVEL_SizeComboBox cmbAggRadius;
    internal System.Windows.Forms.Label lblAggThreshold;
    internal System.Windows.Forms.TextBox edtAggThreshold ;
    /// <summary>
    /// Aggregation threshold validator, whole numbers from 0 up to int.MaxValue.
    /// </summary>
    internal IGIS_ValueValidator vvedtAggThreshold ;

    /// <summary>
    /// Preview availability is decided entirely by the MVC object, so this needs mvc assigned by
    /// init first.
    /// </summary>
    protected internal override bool fget_HasPreview (  )
    {
      bool result = mvc.HasPreview ;
      return result ;
    }

    /// <summary>
    /// Creates, captions and positions the page's controls inside their groups, keeping a running
    /// vertical offset pos within each group. Groups are stacked: each one's Top comes from the
    /// previous group's Top plus its final Height, so the order of the blocks below matters. Sizes
    /// and offsets go through ppiFix so the layout scales with screen density, and Top values are
    /// relative to the containing group.
    /// </summary>
    internal void initParameters (
     )
    {

      gpbParameters  = new GroupBox (  ) ;
      lblPath        = new Label    (  ) ;
      edtPath        = new TextBox  (  ) ;
      lblName        = new Label    (  ) ;
      edtName        = new TextBox  (  ) ;
      lblCaption     = new Label    (  ) ;
      edtCaption     = new TextBox  (  ) ;
      lblCS          = new Label    (  ) ;
      edtCS          = new TextBox  (  ) ;
      btnCS          = new Button   (  ) ;

      gpbPainting              = new GroupBox ( ) ;
      ckbBasemap               = new CheckBox ( ) ;
      ckbUseConfig             = new CheckBox ( ) ;
      ckbCachedPaint           = new CheckBox ( ) ;
      ckbIgnoreShapeParams     = new CheckBox ( ) ;
      ckbMultipassRendering    = new CheckBox ( ) ;
      lblTransparency          = new Label    ( ) ;
      cmbTransparency          = new ComboBox ( ) ;

      // Interpretation label and combo are created only for pixel layers.
      if ( oParentWindow.cLFMVC.IsPixel ) {
        lblInterpretation        = new Label    (  ) ;
        cmbInterpretation        = new ComboBox (  ) ;
      }

      gpbInfo                    = new GroupBox ( ) ;

      // Scope controls exist only when the layer is a DRAROVEL_LayerVector; the same type test
      // guards their placement and their use in Read and Write.
      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
        lblScope                 = new Label    (  ) ;
        cmbScope                 = new ComboBox (  ) ;
      }

      lblFileInformation         = new Label    ( ) ;
      txbFileInformation         = new TextBox  ( ) ;
      lblUserComments            = new Label    ( ) ;
      txbUserComments            = new TextBox  ( ) ;

      // Vector layers get code page and aggregation controls, and grid layers get the height range
      // group instead; the else means a layer never gets both sets.
      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
        lblCodePage              = new Label    ( ) ;
        edtCodePage              = new TextBox  ( ) ;
        gpbAggregation           = new GroupBox ( ) ;
        lblAggMethod             = new Label    ( ) ;
        cmbAggMethod             = new ComboBox ( ) ;
        lblAggRadius             = new Label    ( ) ;
        cmbAggRadius             = new DRAROVEL_SizeComboBox() ;
        lblAggThreshold          = new Label    ( ) ;
        edtAggThreshold          = new TextBox  ( ) ;
      }
      else
      if ( oParentWindow.cLFMVC.IsGrid ) {
        gpbThreshold             = new GroupBox ( ) ;
        lblHeightMin             = new Label    ( ) ;
        lblHeightMax             = new Label    ( ) ;
        edtHeightMin             = new TextBox  ( ) ;
        edtHeightMax             = new TextBox  ( ) ;
      }

      // Layout is suspended on the panel and the groups while controls are added and placed, then
      // resumed at the end of this method.
      Panel.SuspendLayout () ;

      gpbParameters.SuspendLayout () ;
      gpbPainting  .SuspendLayout () ;
      gpbInfo      .SuspendLayout () ;
      if ( oParentWindow.cLFMVC.IsGrid ) {
        gpbThreshold.SuspendLayout () ;
      }
      if ( oParentWindow.cLFMVC.IsVector ) {
        gpbAggregation.SuspendLayout () ;
      }

      Panel.Controls.Add ( gpbInfo       ) ;
      Panel.Controls.Add ( gpbPainting   ) ;
      Panel.Controls.Add ( gpbParameters ) ;
      if ( oParentWindow.cLFMVC.IsGrid ) {
        Panel.Controls.Add ( gpbThreshold  ) ;
      }
      if ( oParentWindow.cLFMVC.IsVector ) {
        Panel.Controls.Add ( gpbAggregation  ) ;
      }

      gpbParameters.Controls.Add ( btnCS               ) ;
      gpbParameters.Controls.Add ( edtCS               ) ;
      gpbParameters.Controls.Add ( lblCS               ) ;
      gpbParameters.Controls.Add ( edtCaption          ) ;
      gpbParameters.Controls.Add ( lblCaption          ) ;
      gpbParameters.Controls.Add ( edtName             ) ;
      gpbParameters.Controls.Add ( lblName             ) ;
      gpbParameters.Controls.Add ( edtPath             ) ;
      gpbParameters.Controls.Add ( lblPath             ) ;

      if ( oParentWindow.cLFMVC.IsPixel ) {
        gpbPainting.Controls.Add ( cmbInterpretation      ) ;
        gpbPainting.Controls.Add ( lblInterpretation      ) ;
      }
      gpbPainting.Controls.Add ( cmbTransparency      ) ;
      gpbPainting.Controls.Add ( lblTransparency      ) ;
      gpbPainting.Controls.Add ( ckbIgnoreShapeParams ) ;
      gpbPainting.Controls.Add ( ckbMultipassRendering ) ;
      gpbPainting.Controls.Add ( ckbBasemap           ) ;
      gpbPainting.Controls.Add ( ckbUseConfig         ) ;
      gpbPainting.Controls.Add ( ckbCachedPaint       ) ;

      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
        gpbPainting.Controls.Add ( cmbScope             ) ;
        gpbPainting.Controls.Add ( lblScope             ) ;
        gpbInfo.Controls.Add ( edtCodePage              ) ;
        gpbInfo.Controls.Add ( lblCodePage              ) ;
        gpbAggregation.Controls.Add ( lblAggMethod      ) ;
        gpbAggregation.Controls.Add ( cmbAggMethod      ) ;
        gpbAggregation.Controls.Add ( lblAggRadius      ) ;
        gpbAggregation.Controls.Add ( cmbAggRadius      ) ;
        gpbAggregation.Controls.Add ( lblAggThreshold   ) ;
        gpbAggregation.Controls.Add ( edtAggThreshold   ) ;
     }
      else
      if ( oParentWindow.cLFMVC.IsGrid ) {
        gpbThreshold.Controls.Add  ( lblHeightMin        ) ;
        gpbThreshold.Controls.Add  ( lblHeightMax        ) ;
        gpbThreshold.Controls.Add  ( edtHeightMin        ) ;
        gpbThreshold.Controls.Add  ( edtHeightMax        ) ;
      }

      gpbInfo.Controls.Add ( txbUserComments  ) ;
      gpbInfo.Controls.Add ( lblUserComments  ) ;
      gpbInfo.Controls.Add ( txbFileInformation ) ;
      gpbInfo.Controls.Add ( lblFileInformation ) ;

      int pos  ;
      // Groups are anchored by reading direction: right and top for right-to-left forms, otherwise
      // left and top; d_rtl is also passed to every PlaceControl call.
      RightToLeft d_rtl = oParentWindow.RightToLeft ;
      AnchorStyles anch ;
      if ( d_rtl == RightToLeft.Yes )
        anch = AnchorStyles.Right | AnchorStyles.Top ;
      else
        anch = AnchorStyles.Left | AnchorStyles.Top ;

      // gpbParameters
      gpbParameters.Top  = ppiFix(  4 ) ;
      // Provisional height only; it is replaced by the accumulated pos once the group's contents
      // are placed.
      gpbParameters.Height = ppiFix ( 512 ) ;
      __Global.PlaceControl(d_rtl,
        null,
        gpbParameters, ppiFix(  8 ), ppiFix ( 380 )  ) ;
      gpbParameters.Anchor = anch ;
      gpbParameters.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_PARAMS ) ;
      gpbParameters.TabIndex = 0 ;

      // lblPath
      pos = ppiFix( 24 ) ;
      // pos is the running Top inside the group: a label adds its height plus 2 and a field its
      // height plus 9, so each label sits just above its own field.
      lblPath.Top  = pos ;
      lblPath.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATH ) ;
      lblPath.Size = lblPath.PreferredSize ;
      __Global.PlaceControl(d_rtl,
        null,
        lblPath, ppiFix(  16 ), lblPath.Width );
      pos = pos + lblPath.Height + ppiFix(  2 ) ;
      // edtPath
      edtPath.Top  = pos ;
      __Global.PlaceControl(d_rtl,
            null,
            edtPath, ppiFix(  16 ), -1 );
      // The path is display only; Read fills it from mvc.Path.
      edtPath.Text = "" ;
      edtPath.ReadOnly = true ;
      edtPath.TabIndex = 0 ;
      pos = pos + edtPath.Height + ppiFix(  9 ) ;

      // lblName
      lblName.Top  = pos ;
      lblName.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_NAME ) ;
      lblName.Size = lblName.PreferredSize ;
      __Global.PlaceControl(d_rtl,
            null,
            lblName, ppiFix(  16 ), lblName.Width );
      pos = pos + lblName.Height + ppiFix(  2 ) ;
      // edtName
      edtName.Top  = pos ;
      __Global.PlaceControl(d_rtl,
            null,
            edtName, ppiFix(  16 ), -1 );
      // Placeholder text that Read replaces with mvc.Name; the name cannot be edited here.
      edtName.Text = "test" ;
      edtName.ReadOnly = true ;
      edtName.TabIndex = 1 ;
      pos = pos + edtName.Height + ppiFix(  9 ) ;

      // lblCaption
      lblCaption.Top  = pos ;
      lblCaption.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CAPTION ) ;
      lblCaption.Size = lblCaption.PreferredSize ;
      __Global.PlaceControl(d_rtl,
            null,
            lblCaption, ppiFix(  16 ), lblCaption.Width );
      pos = pos + lblCaption.Height + ppiFix(  2 ) ;
      // edtCaption
      edtCaption.Top  = pos ;
      __Global.PlaceControl(d_rtl,
            null,
            edtCaption, ppiFix(  16 ), -1 );
      edtCaption.Text = "test" ;
      // The caption is the only editable field in this group and the only one Write stores back.
      edtCaption.TabIndex = 2 ;
      pos = pos + edtCaption.Height + ppiFix(  9 ) ;

      // lblCS
      lblCS.Top  = pos ;
      lblCS.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CS ) ;
      lblCS.Size = lblCS.PreferredSize ;
      __Global.PlaceControl(d_rtl,
            null,
            lblCS, ppiFix(  16 ), lblCS.Width );
      pos = pos + lblCS.Height + ppiFix(  2 ) ;
      // edtCS
      edtCS.Top  = pos ;
      // The CS field leaves room on its row for the Select button: its width is the group width
      // minus both 16 margins and 107 for the button. For example, with a group 380 wide unscaled,
      // the field gets 380 - 32 - 107 = 241.
      __Global.PlaceControl(d_rtl,
            null,
            edtCS, ppiFix(  16 ), gpbParameters.Width - 2 * ppiFix ( 16 ) - ppiFix ( 107 ) );
      // Placeholder that Read replaces with mvc.CS.FriendlyName.
      edtCS.Text = "WGS 84 (epsg:4326)" ;
      edtCS.ReadOnly = true ;
      edtCS.TabIndex = 3 ;
      // btnCS
      btnCS.Top    = pos - 2 ;
      // The button starts 2 above the field and is 4 taller so it frames the text box. It is
      // placed 8 after edtCS and is 107 - 8 = 99 wide unscaled, which fills the space reserved
      // beside the field.
      btnCS.Height = edtCS.Height + ppiFix ( 4 ) ;
      __Global.PlaceControl(d_rtl,
            edtCS,
            btnCS, ppiFix(   8 ), ppiFix ( 107 ) - ppiFix (   8 ) );
      btnCS.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SELECT ) ;
      // Clicks only reach mvc.DoCSClick through doCSClick; the dialog itself is shown by selectCS
      // when doCallback receives code 1.
      btnCS.Click += doCSClick ;
      btnCS.TabIndex = 4 ;
      pos = pos + edtCS.Height + ppiFix(  16 ) ;

      // Group width is taken from the right edge of the path field plus the 16 margin, and the
      // height from the final pos.
      gpbParameters.Width = edtPath.Left + edtPath.Width + ppiFix(  16 ) ;
      gpbParameters.Height = pos ;

      // gpbPainting
      gpbPainting.Top    = gpbParameters.Top + gpbParameters.Height + ppiFix(  8 ) ;
      // Provisional height; the painting group is resized to its contents further down.
      gpbPainting.Height = ppiFix ( 512 ) ;
      __Global.PlaceControl(d_rtl,
        null,
        gpbPainting, ppiFix(   8 ), ppiFix ( 380 )  ) ;
      gpbPainting.Anchor = anch ;
      gpbPainting.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_PAINT ) ;
      gpbPainting.TabIndex = 1 ;

      // The left column of check boxes starts at 24, and each row adds its height plus 3.
      pos = ppiFix ( 24 ) ;

      // ckbBasemap
      ckbBasemap. Top  = pos ;
      ckbBasemap. Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BASEMAP ) ;
      ckbBasemap. Size = ckbBasemap.PreferredSize ;
      __Global.PlaceControl(d_rtl,
        null,
        ckbBasemap, ppiFix(  16 ), ppiFix ( 182 ) ) ;
      ckbBasemap. TabIndex = 0 ;

      pos = pos + ckbBasemap. Height + ppiFix(  3 ) ;

      // ckbCachedPaint
      ckbCachedPaint. Top  = pos ;
      ckbCachedPaint. Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CACHEDPAINT ) ;
      ckbCachedPaint. Size = ckbCachedPaint.PreferredSize ;
      __Global.PlaceControl(d_rtl,
        null,
        ckbCachedPaint, ppiFix(  16 ), ppiFix ( 182 ) ) ;
      ckbCachedPaint. TabIndex = 0 ;

      pos = pos + ckbCachedPaint. Height + ppiFix(  3 ) ;


      // ckbIgnoreShapeParams
      ckbIgnoreShapeParams. Top  = pos ;
      ckbIgnoreShapeParams. Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_IGNORESHAPEPARAMS ) ;
      ckbIgnoreShapeParams. Size = ckbIgnoreShapeParams.PreferredSize ;
      __Global.PlaceControl(d_rtl,
        null,
        ckbIgnoreShapeParams, ppiFix(  16 ), ppiFix ( 182 ) ) ;
      ckbIgnoreShapeParams. TabIndex = 1 ;
      // The shape parameter and multipass options apply only to vector layers; for other layers
      // they are still shown but disabled.
      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector )
        ckbIgnoreShapeParams. Enabled  = true ;
      else
        ckbIgnoreShapeParams. Enabled  = false ;

      pos = pos + ckbIgnoreShapeParams. Height + ppiFix(  3 ) ;

      // ckbMultipassRendering
      ckbMultipassRendering. Top  = pos ;
      ckbMultipassRendering. Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MULTIPASSRENDERING ) ;
      ckbMultipassRendering. Size = ckbMultipassRendering.PreferredSize ;
      __Global.PlaceControl(d_rtl,
        null,
        ckbMultipassRendering, ppiFix(  16 ), ppiFix ( 182 ) ) ;
      ckbMultipassRendering. TabIndex = 2 ;
      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector )
        ckbMultipassRendering. Enabled  = true ;
      else
        ckbMultipassRendering. Enabled  = false ;

      // pos restarts at 24 for a second column at offset 256, beside the check boxes, holding
      // transparency and interpretation.
      pos = ppiFix ( 24 ) ;

       // lblTransparency
      lblTransparency.Top  = pos ;
      lblTransparency.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_TRANSPARENCY ) ;
      lblTransparency.Size = lblTransparency.PreferredSize ;
      __Global.PlaceControl(d_rtl,
            null,
            lblTransparency, ppiFix(  256 ), lblTransparency.Width );
      pos = pos + lblTransparency.Height + ppiFix(  2 ) ;

      // cmbTransparency
      cmbTransparency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None ;
      cmbTransparency.DropDownHeight = 108 ;
      // The eleven presets 0 to 100 in steps of 10 are added between BeginUpdate and EndUpdate so
      // the list redraws once. The combo keeps its default editable style, so other values can be
      // typed.
      cmbTransparency.BeginUpdate (  );
      cmbTransparency.Items.Add ( "0"   );
      cmbTransparency.Items.Add ( "10"  );
      cmbTransparency.Items.Add ( "20"  );
      cmbTransparency.Items.Add ( "30"  );
      cmbTransparency.Items.Add ( "40"  );
      cmbTransparency.Items.Add ( "50"  );
      cmbTransparency.Items.Add ( "60"  );
      cmbTransparency.Items.Add ( "70"  );
      cmbTransparency.Items.Add ( "80"  );
      cmbTransparency.Items.Add ( "90"  );
      cmbTransparency.Items.Add ( "100" );
      cmbTransparency.EndUpdate (  );
      cmbTransparency.Top = pos ;
      __Global.PlaceControl(d_rtl,
            null,
            cmbTransparency, ppiFix(  256 ), ppiFix ( 107 ) - ppiFix ( 24 )  );
      // No preset is selected here; Read sets the actual value through vvcmbTransparency.
      cmbTransparency.SelectedIndex = -1 ;
      cmbTransparency.TabIndex = 3 ;
      // The validator is bounded to 0..100, the same range as the presets.
      vvcmbTransparency = new DRAROVEL_ValueValidatorComboBoxHelper( cmbTransparency ) ;
      vvcmbTransparency.MinVal = 0 ;
      vvcmbTransparency.MaxVal = 100 ;

      pos = pos + cmbTransparency.Height + ppiFix(  9 ) ;

      if ( oParentWindow.cLFMVC.IsPixel ) {
        // lblInterpretation
        lblInterpretation.Top  = pos ;
        lblInterpretation.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INTERPRETATION ) ;
        lblInterpretation.Size = lblInterpretation.PreferredSize ;
        __Global.PlaceControl(d_rtl,
              null,
              lblInterpretation, ppiFix(  256 ), lblInterpretation.Width );
        lblInterpretation.Visible = true ;
        pos = pos + lblInterpretation.Height + ppiFix(  2 ) ;
        // cmbInterpretation
        cmbInterpretation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
        cmbInterpretation.DropDownHeight = 108 ;
        cmbInterpretation.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              cmbInterpretation, ppiFix(  256 ), ppiFix ( 107 ) - ppiFix ( 24 )  );
        // Items are added after the index is cleared, and their order is the interpretation code,
        // because Read and Write pass SelectedIndex straight to mvc.Interpretation: 0 default, 1
        // pixel, 2 grid.
        cmbInterpretation.SelectedIndex = -1 ;
        cmbInterpretation.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT ) ) ;
        cmbInterpretation.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL   ) ) ;
        cmbInterpretation.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GRID    ) ) ;
        cmbInterpretation.TabIndex = 4 ;
        cmbInterpretation.Visible = true ;
      }

      // The rows below continue from the bottom of the multipass check box in the left column, not
      // from the transparency column on the right.
      pos = ckbMultipassRendering.Top + ckbMultipassRendering.Height ;

      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
        pos = pos + ppiFix(  9 ) ;

        // lblScope
        lblScope.Top  = pos ;
        lblScope.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SCOPE ) ;
        lblScope.Size = lblScope.PreferredSize ;
        __Global.PlaceControl(d_rtl,
              null,
              lblScope, ppiFix(  16 ), lblScope.Width );
        pos = pos + lblScope.Height + ppiFix(  2 ) ;
        // cmbScope
        cmbScope.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              cmbScope, ppiFix(  16 ), -1 );
        cmbScope.SelectedIndex = -1 ;
        // Scope choices are the layer's field names, supplied by the parent form. The combo stays
        // editable, and Read and Write use its Text rather than an index.
        oParentWindow.getFieldNames( cmbScope ) ;
        cmbScope.TabIndex = 5 ;
        pos = cmbScope.Top + cmbScope.Height ;
      }
      else {
        // Same value as assigned above; layers that are not vector go straight on to the config
        // check box.
        pos = ckbMultipassRendering.Top + ckbMultipassRendering.Height ;
      }

      pos = pos + ppiFix(  3 ) ;

      // ckbUseConfig
      ckbUseConfig. Top  = pos ;
      ckbUseConfig. Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_USECONFIG ) ;
      ckbUseConfig. Size = ckbUseConfig.PreferredSize ;
      __Global.PlaceControl(d_rtl,
        null,
        ckbUseConfig, ppiFix(  16 ), ppiFix ( 304 ) ) ;
      ckbUseConfig. TabIndex = 6 ;

      pos = pos + ckbUseConfig. Height ;

      // The group ends 16 below its last control, and that total becomes its height.
      pos = pos + ppiFix(  16 ) ;
      gpbPainting.Height = pos ;


      // gpbThreshold
      if ( oParentWindow.cLFMVC.IsGrid ) {
        // For grid layers the height range group sits 8 below the painting group.
        gpbThreshold.Top    = gpbPainting.Top + gpbPainting.Height + ppiFix(  8 ) ;
        gpbThreshold.Height = ppiFix ( 512 ) ;
        __Global.PlaceControl(d_rtl,
          null,
          gpbThreshold, ppiFix(   8 ), ppiFix ( 380 )  ) ;
        gpbThreshold.Anchor = anch ;
        gpbThreshold.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_HEIGHT_RANGE ) ;
        gpbThreshold.TabIndex = 2 ;
        pos = ppiFix ( 24 ) ;

        // lblHeightMin
        lblHeightMin.Top  = pos ;
        lblHeightMin.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MINVAL ) ;
        lblHeightMin.Size = lblHeightMin.PreferredSize ;
        __Global.PlaceControl(d_rtl,
              null,
              lblHeightMin, ppiFix(  16 ), lblHeightMin.Width );
        // lblHeightMax
        lblHeightMax.Top  = pos ;
        lblHeightMax.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_MAXVAL ) ;
        lblHeightMax.Size = lblHeightMax.PreferredSize ;
        // Min and max share one row, min at 16 and max at 136, and their fields below are each 107
        // wide unscaled.
        __Global.PlaceControl(d_rtl,
              null,
              lblHeightMax, ppiFix(  136 ), lblHeightMax.Width );
        pos = pos + lblHeightMax.Height + ppiFix(  2 ) ;

        // edtHeightMin
        edtHeightMin.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              edtHeightMin, ppiFix(  16 ), ppiFix ( 107 )  );
        // Edits to either bound are reported to the MVC through doControlChange.
        edtHeightMin.TextChanged += doControlChange ;
        vvedtHeightMin = new DRAROVEL_ValueValidatorEditHelper( edtHeightMin ) ;
        // Bounds of ±3.4e+38 match the single-precision float range, which fits the float casts in
        // Write.
        vvedtHeightMin.MinVal = -3.4e+38 ;
        vvedtHeightMin.MaxVal = 3.4e+38 ;
        vvedtHeightMin.Precision = 15 ;

        // edtHeightMax
        edtHeightMax.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              edtHeightMax, ppiFix(  136 ), ppiFix ( 107 )  );
        edtHeightMax.TextChanged += doControlChange ;
        vvedtHeightMax = new DRAROVEL_ValueValidatorEditHelper( edtHeightMax ) ;
        vvedtHeightMax.MinVal = -3.4e+38 ;
        vvedtHeightMax.MaxVal = 3.4e+38 ;
        vvedtHeightMax.Precision = 15 ;

        pos = pos + edtHeightMax.Height + ppiFix(  16 ) ;

        gpbThreshold.Height = pos ;
      }

      // gpbAggregation
      if ( oParentWindow.cLFMVC.IsVector ) {
        // The aggregation group follows the painting group with a gap of 4, not the 8 used between
        // the other groups.
        gpbAggregation.Top    = gpbPainting.Top + gpbPainting.Height + ppiFix(  4 ) ;
        gpbAggregation.Height = ppiFix ( 512 ) ;
        __Global.PlaceControl(d_rtl,
          null,
          gpbAggregation, ppiFix(   8 ), ppiFix ( 380 )  ) ;
        gpbAggregation.Anchor = anch ;
        gpbAggregation.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGREGATION ) ;

        pos = ppiFix ( 24 ) ;

        // lblAggMethod
        lblAggMethod.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              lblAggMethod, ppiFix(  16 ), lblAggMethod.Width );
        lblAggMethod.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGR_METHOD ) ;
        lblAggMethod.Size = lblAggMethod.PreferredSize ;

        pos = pos + lblAggMethod.Height + ppiFix(  2 ) ;

        // cmbAggMethod
        cmbAggMethod.Top = pos ;
        cmbAggMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList ;
        __Global.PlaceControl(d_rtl,
              null,
              cmbAggMethod, ppiFix(  16 ), -1 );
        cmbAggMethod.BeginUpdate (  );
        // Item 0 is the Off entry, and each factory name adds one item after it, so combo index i
        // + 1 corresponds to Names[i]; for example, with names A and B, B sits at index 2.
        cmbAggMethod.SelectedIndex = -1 ;
        cmbAggMethod.Items.Add( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF ) ) ;
        LorlaRel.RTL.TStringList names = DRAROVEL_DynamicAggregatorFactory.Names ;
        for ( int i = 0 ; i < names.Count ; i++ ) {
          // An aggregator instance is created for each name only to read its Caption. The finally
          // block frees it even if reading the caption throws.
          DRAROVEL_DynamicAggregatorAbstract aggr = DRAROVEL_DynamicAggregatorFactory.CreateInstance(
                                                  names[i],
                                                  oParentWindow.cLFMVC.Layer as DRAROVEL_LayerVector
                                                ) ;
          try {
            cmbAggMethod.Items.Add( aggr.Caption ) ;
          }
          finally {
            object obj = aggr ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }
        cmbAggMethod.EndUpdate (  ) ;
        cmbAggMethod.Visible = true ;
        // Off is selected before SelectedIndexChanged is hooked, so building the list does not
        // fire doAggregateChange.
        cmbAggMethod.SelectedIndex = 0 ;
        cmbAggMethod.SelectedIndexChanged += doAggregateChange ;

        pos = pos + cmbAggMethod.Height + ppiFix(  8 ) ;

        // lblAggRadius
        lblAggRadius.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              lblAggRadius, ppiFix(  16 ), lblAggRadius.Width );
        lblAggRadius.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGR_RADIUS ) ;
        lblAggRadius.Size = lblAggRadius.PreferredSize ;
        // lblAggThreshold
        lblAggThreshold.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              lblAggThreshold, ppiFix(  136 ), lblAggThreshold.Width );
        lblAggThreshold.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_AGGR_THRESHOLD ) ;
        lblAggThreshold.Size = lblAggThreshold.PreferredSize ;

        pos = pos + lblAggThreshold.Height + ppiFix(  2 ) ;

        // cmbAggRadius
        cmbAggRadius.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              cmbAggRadius, ppiFix(  16 ), ppiFix ( 107 ) );
        cmbAggRadius.Anchor = anch ;
        // FillAggregation supplies the radius choices; the combo's custom size requests go to
        // doCustomSize.
        cmbAggRadius.FillAggregation() ;
        cmbAggRadius.CustomEvent += doCustomSize ;

        // edtAggThreshold
        edtAggThreshold.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              edtAggThreshold, ppiFix(  136 ), ppiFix ( 107 )  );
        // Threshold edits are reported to the MVC through the same handler as the height fields.
        edtAggThreshold.TextChanged += doControlChange ;
        vvedtAggThreshold = new DRAROVEL_ValueValidatorEditHelper( edtAggThreshold ) ;
        // The threshold is a whole count from 0 to 2147483647 (int.MaxValue) with precision 0,
        // matching the int conversion in Write.
        vvedtAggThreshold.MinVal = 0 ;
        vvedtAggThreshold.MaxVal = 2147483647 ;
        vvedtAggThreshold.Precision = 0 ;

        pos = pos + edtAggThreshold.Height + ppiFix(  16 ) ;

        gpbAggregation.Height = pos ;
      }

      // gpbInfo
      if ( oParentWindow.cLFMVC.IsGrid ) {
        // The info group goes 8 below the last group created for the layer kind: threshold for
        // grid, aggregation for vector, otherwise painting.
        gpbInfo.Top    = gpbThreshold.Top + gpbThreshold.Height + ppiFix(  8 ) ;
      }
      else
      if ( oParentWindow.cLFMVC.IsVector ) {
        gpbInfo.Top    = gpbAggregation.Top + gpbAggregation.Height + ppiFix(  8 ) ;
      }
      else {
        gpbInfo.Top    = gpbPainting.Top + gpbPainting.Height + ppiFix(  8 ) ;
      }
      gpbInfo.Height = ppiFix ( 512 ) ;
      __Global.PlaceControl(d_rtl,
        null,
        gpbInfo, ppiFix(   8 ), ppiFix ( 380 )  ) ;
      gpbInfo.Anchor = anch ;
      gpbInfo.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_INFO ) ;
      gpbInfo.TabIndex = 2 ;

      pos = ppiFix ( 24 ) ;

      // lblFileInformation
      lblFileInformation.Top = pos ;
      lblFileInformation.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INFO ) ;
      lblFileInformation.Size = lblFileInformation.PreferredSize ;
      __Global.PlaceControl(d_rtl,
            null,
            lblFileInformation, ppiFix(  16 ), lblFileInformation.Width );
      pos = pos + lblFileInformation.Height + ppiFix(  2 ) ;

      // txbFileInformation
      txbFileInformation.Top    = pos ;
      // A fixed height of 64 unscaled, with word wrap and a vertical scroll bar for longer text.
      txbFileInformation.Height = ppiFix ( 64  )  ;
      __Global.PlaceControl(d_rtl,
            null,
            txbFileInformation, ppiFix(  16 ), -1 );
      txbFileInformation.Text  = "" ;
      txbFileInformation.Multiline = true ;
      // File information is display only; Write stores the user comments but not this text.
      txbFileInformation.ReadOnly = true ;
      txbFileInformation. WordWrap = true ;
      txbFileInformation.ScrollBars = ScrollBars.Vertical ;
      txbFileInformation.TabIndex = 0 ;
      pos = pos + txbFileInformation.Height + ppiFix(  8 ) ;

      // lblUserComments
      lblUserComments.Top = pos ;
      lblUserComments.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COMMENTS ) ;
      lblUserComments.Size = lblUserComments.PreferredSize ;
      __Global.PlaceControl(d_rtl,
            null,
            lblUserComments, ppiFix(  16 ), lblUserComments.Width );
      pos = pos + lblUserComments.Height + ppiFix(  2 ) ;

      // txbUserComments
      txbUserComments.Top    = pos ;
      txbUserComments.Height = ppiFix ( 64  )  ;
      __Global.PlaceControl(d_rtl,
            null,
            txbUserComments, ppiFix(  16 ), -1 );
      txbUserComments. Multiline = true ;
      txbUserComments. WordWrap = true ;
      txbUserComments.ScrollBars = ScrollBars.Vertical ;
      txbUserComments.TabIndex = 1 ;
      pos = pos + txbUserComments.Height + ppiFix(  8 ) ;

      // The code page field is for vector layers only; Write floors its value to an int before
      // storing it.
      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
        // lblCodePage
        lblCodePage.Top = pos ;
        lblCodePage.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CODEPAGE ) ;
        lblCodePage.Size = lblCodePage.PreferredSize ;
        __Global.PlaceControl(d_rtl,
              null,
              lblCodePage, ppiFix(  16 ), lblCodePage.Width );
        pos = pos + lblCodePage.Height + ppiFix(  2 ) ;
        // edtCodePage
        edtCodePage.Top = pos ;
        __Global.PlaceControl(d_rtl,
              null,
              edtCodePage, ppiFix(  16 ), ppiFix ( 72 )  );
        edtCodePage.TabIndex = 2 ;
        vvedtCodePage = new DRAROVEL_ValueValidatorEditHelper( edtCodePage ) ;
        vvedtCodePage.MinVal = 0 ;
        vvedtCodePage.MaxVal = 65535 ;

        pos = pos + edtCodePage.Height + ppiFix(  16 ) ;
      }

      // The info group's height is the final pos, so for vector layers it includes the code page
      // row.
      gpbInfo.Height = pos ;

      // ResumeLayout(false) turns layout back on without forcing an immediate pass, since
      // positions were set explicitly above.
      gpbInfo.ResumeLayout ( false ) ;
      gpbPainting.ResumeLayout   ( false ) ;
      gpbParameters.ResumeLayout ( false ) ;
      if ( oParentWindow.cLFMVC.IsGrid ) {
        gpbThreshold.ResumeLayout ( false ) ;
      }

      Panel.ResumeLayout ( false ) ;
    }


    /// <summary>
    /// base.init runs first. mvc and its callback are then assigned before initParameters hooks
    /// control events, because those handlers call mvc.
    /// </summary>
    protected internal override void init (
     )
    {
      base.init (  ) ;

      ItemText = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_GENERAL ) ;
      mvc = oParentWindow.cLFMVC.General ;
      mvc.Callback = doCallback ;

      initParameters ( ) ;
    }

    /// <summary>
    /// Fills the controls from mvc between lockUpdates and unlockUpdates. The unlock is in finally,
    /// so it also runs when reading a value throws.
    /// </summary>
    public override void Read(
     )
    {
      lockUpdates (  ) ;
      try {
        edtPath.Text = mvc.Path ;
        edtName.Text = mvc.Name ;
        edtCaption.Text = mvc.Caption ;
        edtCS.Text = mvc.CS.FriendlyName  ;

        ckbBasemap.Checked = mvc.Basemap ;
        ckbCachedPaint.Checked = mvc.CachedPaint ;
        ckbIgnoreShapeParams.Checked = mvc.IgnoreShapeParams ;
        ckbMultipassRendering.Checked = mvc.MultipassRendering ;
        vvcmbTransparency.Value = mvc.Transparency ;
        txbFileInformation.Text = mvc.FileInformation ;
        txbUserComments.Text = mvc.Comments ;
        if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
          cmbScope.Text = mvc.Scope ;
          vvedtCodePage.Value = mvc.CodePage ;
          // The method name maps to combo index IndexOf + 1 because item 0 is Off. A name not in
          // the factory list gives -1 and selects Off. For example, Names [A, B] and method B give
          // IndexOf 1 and SelectedIndex 2.
          int i = DRAROVEL_DynamicAggregatorFactory.Names.IndexOf( mvc.AggregationMethod ) ;
          if( i > -1 ) {
            cmbAggMethod.SelectedIndex = i+1 ;
          }
          else {
            cmbAggMethod.SelectedIndex = 0 ;
          }
          cmbAggRadius.Value = mvc.AggregationRadius ;
          vvedtAggThreshold.Value = mvc.AggregationThreshold ;
        }
        else
        if ( oParentWindow.cLFMVC.IsGrid ) {
          vvedtHeightMin.Value = mvc.HeightMin ;
          vvedtHeightMax.Value = mvc.HeightMax ;
          cmbInterpretation.SelectedIndex = mvc.Interpretation ;
        }
        else
        if ( oParentWindow.cLFMVC.IsPixel ) {
          cmbInterpretation.SelectedIndex = mvc.Interpretation ;
        }
        ckbUseConfig.Checked = mvc.UseConfig ;
      }
      finally {
        unlockUpdates (  ) ;
      }

      // When Off is selected, the aggregation change is pushed to the MVC after unlocking. This
      // refreshes dependent controls even if assigning index 0 did not change the selection.
      if( ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) &&
          ( cmbAggMethod.SelectedIndex == 0 )
        )
      {
        mvc.DoAggregateChange();
      }

    }

    /// <summary>
    /// Copies editable values back to mvc. Path, name and CS are not written here; the CS is stored
    /// by selectCS when its dialog is accepted.
    /// </summary>
    public override void Write(
     )
    {
      mvc.Caption = edtCaption.Text ;
      mvc.Basemap = ckbBasemap.Checked ;
      mvc.CachedPaint = ckbCachedPaint.Checked ;
      mvc.IgnoreShapeParams = ckbIgnoreShapeParams.Checked ;
      mvc.MultipassRendering = ckbMultipassRendering.Checked ;
      // Validator values are floored before the int cast, so a typed 45.7 is stored as 45.
      mvc.Transparency = (int)LorlaRel.RTL.__Global.FloorS( vvcmbTransparency.Value ) ;
      mvc.Comments = txbUserComments.Text ;

      if ( oParentWindow.cLFMVC.Layer is DRAROVEL_LayerVector ) {
        mvc.Scope = cmbScope.Text ;
        mvc.CodePage = (int)LorlaRel.RTL.__Global.FloorS( vvedtCodePage.Value ) ;
        // Index 0 stores the Off entry's combo text as the method name; any other index maps back
        // to Names[index - 1], for example index 2 gives Names[1].
        if(cmbAggMethod.SelectedIndex>0) {
          mvc.AggregationMethod = DRAROVEL_DynamicAggregatorFactory.Names[cmbAggMethod.SelectedIndex-1] ;
        }
        else {
          mvc.AggregationMethod = cmbAggMethod.Text ;
        }
        mvc.AggregationRadius = cmbAggRadius.Value ;
        mvc.AggregationThreshold = (int)LorlaRel.RTL.__Global.FloorS( vvedtAggThreshold.Value ) ;
      }
      else
      if ( oParentWindow.cLFMVC.IsGrid ) {
        // Heights are narrowed from the validators' values to float.
        mvc.HeightMin = (float)vvedtHeightMin.Value ;
        mvc.HeightMax = (float)vvedtHeightMax.Value ;
        mvc.Interpretation = cmbInterpretation.SelectedIndex ;
      }
      else
      if ( oParentWindow.cLFMVC.IsPixel ) {
        mvc.Interpretation = cmbInterpretation.SelectedIndex ;
      }
      mvc.UseConfig = ckbUseConfig.Checked ;
    }

    /// <summary>
    /// Clears any text selection in the transparency combo. The null check covers a call before
    /// initParameters has created it.
    /// </summary>
    public void Prepare (
     )
    {
      if ( cmbTransparency != null ) {
        cmbTransparency.SelectionLength = 0 ;
      }
    }

    /// <summary>
    /// The MVC object signals requests by code: 1 opens the coordinate system dialog and 3
    /// refreshes the aggregation controls; 2 and any other code do nothing.
    /// </summary>
    protected internal void doCallback(
      object                     _sender,
      DRAROVEL_ControlLegendCallbackEventArgs _e
     )
    {
      switch ( _e.Code ) {
        case 1  : selectCS (  ); break;
        case 2  : break;
        case 3  : updateAggregation (  ); break;
      }
    }

    protected internal void doCSClick(
      object _sender,
      EventArgs _e
     )
    {
      mvc.DoCSClick (  );
    }

    /// <summary>
    /// Shared TextChanged handler for the height and threshold fields; it forwards the change
    /// without telling the MVC which control raised it.
    /// </summary>
    protected internal void doControlChange(
      object _sender,
      EventArgs _e
     )
    {
      mvc.DoControlChange (  );
    }

    protected internal void doAggregateChange(
      object _sender,
      EventArgs _e
     )
    {
      mvc.DoAggregateChange (  ) ;
    }
  }
}
