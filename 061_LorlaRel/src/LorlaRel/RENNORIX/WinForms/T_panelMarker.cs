/*
 * Builds and drives a scrollable page for editing marker legend settings: a marker group, an
 * outline group and a legend checkbox, laid out in three columns whose placement depends on the
 * parent form's RightToLeft setting. init must run before anything else. It binds the page to the
 * parent form's marker controller (mvc), registers doCallback with it, and then builds the groups
 * top to bottom, because each group's Top is computed from the one above it. Read copies
 * mvc.ParamsMarker into the controls under an update lock, and Write copies the controls back.
 * Combo changes are forwarded to mvc. Calls that mvc makes through its Callback arrive at
 * doCallback, which, unless updates are blocked, writes the controls back and refreshes the
 * preview layer, then enables or disables controls according to the current symbol kind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RENNORIX;


namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// All control fields stay null until init runs, because the constructor only hands the form to
    /// the base class.
    /// </summary>
    internal class T_panelMarker : T_scrollablePanel
    {
        /// <summary>
        /// Marker part of the parent form's cLFMVC, assigned in init. Every combo handler, Read,
        /// Write and the preview calls go through it, so it must be set before any of them runs.
        /// </summary>
        internal DRAROVEL_ControlLegendFormMVC_Marker mvc ;
        internal  CheckBox ckbLegend ;
        internal  GroupBox gpbMarker ;
        internal  GroupBox gpbOutline ;
        internal  Label lblStyle ;
        internal  DRAROVEL_SymbolComboBox cmbStyle ;
        internal  Label lblColor ;
        internal  DRAROVEL_ColorComboBox cmbColor ;
        internal  Label lblSize ;
        internal  DRAROVEL_SizeComboBox cmbSize ;
        internal  Label lblPattern ;
        internal  DRAROVEL_PatternComboBox cmbPattern ;
        internal  Label lblSymbolRotate ;
        internal  DRAROVEL_RotationComboBox cmbSymbolRotate ;
        internal  Label lblOStyle ;
        internal  DRAROVEL_PenStyleComboBox cmbOStyle ;
        internal  Label lblOColor ;
        internal  DRAROVEL_ColorComboBox cmbOColor ;
        internal  Label lblOWidth ;
        internal  DRAROVEL_SizeComboBox cmbOWidth ;
        internal  Label lblOPattern ;
        internal  DRAROVEL_PatternComboBox cmbOPattern ;
        /// <summary>
        /// Label and combo for the third column of the marker group's second row. Read and Write
        /// bind the combo to SmartSizeAsText.
        /// </summary>
        internal  Label lblSSSize ;
        internal  DRAROVEL_SizeComboBox cmbSSSize ;

        /// <summary>
        /// Forwards to mvc.HasPreview, so the page has no preview logic of its own.
        /// </summary>
        protected internal override bool fget_HasPreview(
           )
        {
            return mvc.HasPreview ;
        }

        /// <summary>
        /// Adds the legend checkbox under the outline group. It reads gpbOutline.Top and Height, so
        /// initOutline must run first, or gpbOutline is still null.
        /// </summary>
        internal void initSelf(
           )
        {
            RightToLeft  oRTL = oParentWindow.RightToLeft ;

            ckbLegend = new CheckBox() ;
            Panel.Controls.Add( ckbLegend ) ;
            // Places the checkbox 8 ppiFix units below the bottom of the outline group.
            ckbLegend.Top = gpbOutline.Top + gpbOutline.Height + ppiFix( 8 ) ;
            ckbLegend.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND ) ;
            ckbLegend.Size = ckbLegend.PreferredSize ;
            __Global.PlaceControl( oRTL, null, ckbLegend, ppiFix( 16 ), ppiFix( 182 ) ) ;
            // Anchors to the top-right corner in right-to-left layouts and to the top-left
            // otherwise, so on resize the control stays pinned to the edge where reading starts.
            if( oRTL == RightToLeft.Yes )
                ckbLegend.Anchor = AnchorStyles.Top | AnchorStyles.Right ;
            else
                ckbLegend.Anchor = AnchorStyles.Top | AnchorStyles.Left ;
        }

        /// <summary>
        /// Builds the marker group as two rows, each made of three labels above three combos. iTop
        /// is a running cursor that moves down by each row's height. At the end the group height is
        /// shrunk from its 512-unit placeholder to the height actually used.
        /// </summary>
        internal void initMarker(
           )
        {
            int           iTop ;
            RightToLeft  oRTL = oParentWindow.RightToLeft ;

            gpbMarker = new GroupBox() ;
            Panel.Controls.Add( gpbMarker ) ;
            // The placeholder height only needs to cover the group while children are added. It is
            // replaced once the content height is known.
            gpbMarker.Top    = ppiFix(  4 ) ;
            gpbMarker.Height = ppiFix( 512 ) ;
            __Global.PlaceControl( oRTL, null, gpbMarker, ppiFix( 8 ), ppiFix( 380 ) ) ;
            if( oRTL == RightToLeft.Yes )
                gpbMarker.Anchor = AnchorStyles.Top | AnchorStyles.Right ;
            else
                gpbMarker.Anchor = AnchorStyles.Top | AnchorStyles.Left ;
            gpbMarker.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_MARKER ) ;

            lblStyle = new Label() ;
               lblColor = new Label() ;
               lblPattern = new Label() ;
            cmbStyle = new DRAROVEL_SymbolComboBox() ;
            cmbColor = new DRAROVEL_ColorComboBox() ;
            cmbPattern = new DRAROVEL_PatternComboBox() ;
               lblSize = new Label() ;
               lblSymbolRotate = new Label() ;
               lblSSSize = new Label() ;
            cmbSize = new DRAROVEL_SizeComboBox() ;
            cmbSymbolRotate = new DRAROVEL_RotationComboBox() ;
            cmbSSSize = new DRAROVEL_SizeComboBox() ;
            // Layout is suspended while twelve children are added and positioned, and resumed at
            // the end with ResumeLayout(false), which does not force an immediate layout pass.
            gpbMarker.SuspendLayout() ;
            gpbMarker.Controls.Add(             lblStyle        ) ;
            gpbMarker.Controls.Add(             lblColor        ) ;
            gpbMarker.Controls.Add(             lblPattern      ) ;
            gpbMarker.Controls.Add(            cmbStyle        ) ;
            gpbMarker.Controls.Add(            cmbColor        ) ;
            gpbMarker.Controls.Add(            cmbPattern      ) ;
            gpbMarker.Controls.Add(             lblSize         ) ;
            gpbMarker.Controls.Add(             lblSymbolRotate ) ;
            gpbMarker.Controls.Add(             lblSSSize       ) ;
            gpbMarker.Controls.Add(            cmbSize         ) ;
            gpbMarker.Controls.Add(            cmbSymbolRotate ) ;
            gpbMarker.Controls.Add(            cmbSSSize       ) ;
            // The first row starts 24 units down, leaving room for the group's caption. Columns
            // sit at offsets 16, 136 and 256, and each combo is 107 wide, so 16 + 107 = 123 leaves
            // a 13-unit gap before 136.
            iTop = ppiFix( 24 ) ;
            lblStyle.Top = iTop ;
            lblStyle.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE ) ;
            lblStyle.Size = lblStyle.PreferredSize ;
            // Labels are sized to their localized text through PreferredSize before placement, so
            // the width passed here follows the translation.
            __Global.PlaceControl( oRTL, null, lblStyle, ppiFix( 16 ), lblStyle.Width ) ;
            lblColor.Top = iTop ;
            lblColor.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR ) ;
            lblColor.Size = lblColor.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblColor, ppiFix( 136 ), lblColor.Width ) ;
            lblPattern.Top = iTop ;
            lblPattern.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN ) ;
            lblPattern.Size = lblPattern.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblPattern, ppiFix( 256 ), lblPattern.Width ) ;
            // Combos start 2 units below the label row. The row height comes from lblStyle alone,
            // and the other two labels share its Top.
            iTop = iTop + lblStyle.Height  + ppiFix( 2 ) ;
            cmbStyle.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbStyle, ppiFix( 16 ), ppiFix( 107 ) ) ;
            cmbStyle.Fill() ;
            // Style and pattern changes go to doPatternChange instead of doControlChange. The
            // style combo draws its items through doGetBitmapMarkerStyle, and the pattern combo
            // through doGetBitmapAreaFill.
            cmbStyle.SelectedIndexChanged += new EventHandler( doPatternChange ) ;
            cmbStyle.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomPattern ) ;
            cmbStyle.GetBitmapEvent       += new DRAROVEL_ComboBoxHelperGetBitmapEvent( doGetBitmapMarkerStyle ) ;
            cmbColor.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbColor, ppiFix( 136 ), ppiFix( 107 ) ) ;
            cmbColor.Fill( true, true ) ;
            cmbColor.SelectedIndexChanged += new EventHandler( doControlChange ) ;
            cmbColor.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomColor ) ;
            cmbPattern.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbPattern, ppiFix( 256 ), ppiFix( 107 ) ) ;
            cmbPattern.Fill( false ) ;
            cmbPattern.SelectedIndexChanged += new EventHandler( doPatternChange ) ;
            cmbPattern.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomPattern ) ;
            cmbPattern.GetBitmapEvent       += new DRAROVEL_ComboBoxHelperGetBitmapEvent( doGetBitmapAreaFill ) ;
            // The next label row starts 16 units below the combo row.
            iTop = iTop + cmbPattern.Height + ppiFix( 16 ) ;
            lblSize.Top = iTop ;
            lblSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SIZE ) ;
            lblSize.Size = lblSize.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblSize, ppiFix( 16 ), lblSize.Width ) ;
            lblSymbolRotate.Top = iTop ;
            lblSymbolRotate.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE ) ;
            lblSymbolRotate.Size = lblSymbolRotate.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblSymbolRotate, ppiFix( 136 ), lblSymbolRotate.Width ) ;
            lblSSSize.Top = iTop ;
            lblSSSize.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SMART_SIZE ) ;
            lblSSSize.Size = lblSSSize.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblSSSize, ppiFix( 256 ), lblSSSize.Width ) ;
            iTop = iTop + lblSize.Height  + ppiFix( 2 ) ;
            cmbSize.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbSize, ppiFix( 16 ), ppiFix( 107 ) ) ;
            cmbSize.Fill( true, false, true, true ) ;
            cmbSize.SelectedIndexChanged += new EventHandler( doControlChange ) ;
            cmbSize.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomSize ) ;
            cmbSymbolRotate.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbSymbolRotate, ppiFix( 136 ), ppiFix( 107 ) ) ;
            cmbSymbolRotate.Fill( true ) ;
            cmbSymbolRotate.SelectedIndexChanged += new EventHandler( doControlChange ) ;
            cmbSymbolRotate.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomRotation ) ;
            cmbSSSize.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbSSSize, ppiFix( 256 ), ppiFix( 107 ) ) ;
            cmbSSSize.Fill( false, false, true, false ) ;
            cmbSSSize.SelectedIndexChanged += new EventHandler( doControlChange ) ;
            cmbSSSize.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomSize ) ;
            // Example: with ppiFix returning its argument, labels 13 high and combos 21 high, iTop
            // runs 24 → 39 → 76 → 91 → 128, so the group ends up 128 high instead of 512.
            gpbMarker.ResumeLayout( false ) ;
            iTop = iTop + cmbSymbolRotate.Height + ppiFix( 16 ) ;
            gpbMarker.Height = iTop ;
        }

        /// <summary>
        /// Builds the outline group with the same cursor pattern: one row of style, colour and
        /// pattern, then a row with only the width in the first column. It reads gpbMarker's final
        /// Height, so initMarker must run first.
        /// </summary>
        internal void initOutline(
           )
        {
            int           iTop ;
            RightToLeft  oRTL = oParentWindow.RightToLeft ;

            gpbOutline = new GroupBox() ;
            Panel.Controls.Add( gpbOutline ) ;
            // Placed 8 units below the marker group, using the height initMarker computed rather
            // than the 512 placeholder.
            gpbOutline.Top    = gpbMarker.Top + gpbMarker.Height + ppiFix(  8 ) ;
            gpbOutline.Height = ppiFix( 512 ) ;
            __Global.PlaceControl( oRTL, null, gpbOutline, ppiFix( 8 ), ppiFix( 380 ) ) ;
            if( oRTL == RightToLeft.Yes )
                gpbOutline.Anchor = AnchorStyles.Top | AnchorStyles.Right ;
            else
                gpbOutline.Anchor = AnchorStyles.Top | AnchorStyles.Left ;
            gpbOutline.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_OUTLINE ) ;

            lblOStyle = new Label() ;
               lblOColor = new Label() ;
               lblOPattern = new Label() ;
            cmbOStyle = new DRAROVEL_PenStyleComboBox() ;
            cmbOColor = new DRAROVEL_ColorComboBox() ;
            cmbOPattern = new DRAROVEL_PatternComboBox() ;
               lblOWidth = new Label() ;
            cmbOWidth = new DRAROVEL_SizeComboBox() ;
            gpbOutline.SuspendLayout() ;
            gpbOutline.Controls.Add(             lblOStyle       ) ;
            gpbOutline.Controls.Add(             lblOColor       ) ;
            gpbOutline.Controls.Add(             lblOPattern     ) ;
            gpbOutline.Controls.Add(            cmbOStyle       ) ;
            gpbOutline.Controls.Add(            cmbOColor       ) ;
            gpbOutline.Controls.Add(            cmbOPattern     ) ;
            gpbOutline.Controls.Add(             lblOWidth       ) ;
            gpbOutline.Controls.Add(            cmbOWidth       ) ;
            iTop = ppiFix( 24 ) ;
            lblOStyle.Top = iTop ;
            lblOStyle.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE ) ;
            lblOStyle.Size = lblOStyle.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblOStyle, ppiFix( 16 ), lblOStyle.Width ) ;
            lblOColor.Top = iTop ;
            lblOColor.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR ) ;
            lblOColor.Size = lblOColor.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblOColor, ppiFix( 136 ), lblOColor.Width ) ;
            lblOPattern.Top = iTop ;
            lblOPattern.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN ) ;
            lblOPattern.Size = lblOPattern.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblOPattern, ppiFix( 256 ), lblOPattern.Width ) ;
            iTop = iTop + lblOStyle.Height + ppiFix( 2 ) ;
            cmbOStyle.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbOStyle, ppiFix( 16 ), ppiFix( 107 ) ) ;
            cmbOStyle.Fill( false ) ;
            // Outline style and pattern changes go to doOPatternChange, the outline counterpart of
            // doPatternChange. The style combo draws its items through doGetBitmapAreaOutline.
            cmbOStyle.SelectedIndexChanged += new EventHandler( doOPatternChange ) ;
            cmbOStyle.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomPattern ) ;
            cmbOStyle.GetBitmapEvent       += new DRAROVEL_ComboBoxHelperGetBitmapEvent( doGetBitmapAreaOutline ) ;
            cmbOColor.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbOColor, ppiFix( 136 ), ppiFix( 107 ) ) ;
            cmbOColor.Fill( true, true ) ;
            cmbOColor.SelectedIndexChanged += new EventHandler( doControlChange ) ;
            cmbOColor.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomColor ) ;
            cmbOPattern.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbOPattern, ppiFix( 256 ), ppiFix( 107 ) ) ;
            cmbOPattern.Fill( false ) ;
            cmbOPattern.SelectedIndexChanged += new EventHandler( doOPatternChange ) ;
            cmbOPattern.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomPattern ) ;
            cmbOPattern.GetBitmapEvent       += new DRAROVEL_ComboBoxHelperGetBitmapEvent( doGetBitmapAreaFill ) ;
            // The second row holds only the width label and combo, in the first column.
            iTop = iTop + cmbOPattern.Height + ppiFix( 16 ) ;
            lblOWidth.Top = iTop ;
            lblOWidth.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH ) ;
            lblOWidth.Size = lblOWidth.PreferredSize ;
            __Global.PlaceControl( oRTL, null, lblOWidth, ppiFix( 16 ), lblOWidth.Width ) ;
            iTop = iTop + lblOWidth.Height + ppiFix( 2 ) ;
            cmbOWidth.Top = iTop ;
            __Global.PlaceControl( oRTL, null, cmbOWidth, ppiFix( 16 ), ppiFix( 107 ) ) ;
            cmbOWidth.Fill( false, true, true, true ) ;
            cmbOWidth.SelectedIndexChanged += new EventHandler( doControlChange ) ;
            cmbOWidth.CustomEvent          += new DRAROVEL_ComboBoxHelperCustomEvent( doCustomSize ) ;
            gpbOutline.ResumeLayout( false ) ;
            iTop = iTop + cmbOWidth.Height + ppiFix( 16 ) ;
            // The group height is set from the cursor just as in initMarker. initSelf then places
            // the checkbox from this value.
            gpbOutline.Height = iTop ;
        }

        /// <summary>
        /// The order is required. mvc must be assigned before the builders wire handlers that call
        /// it, and the builders must run marker, outline, self, because each one positions itself
        /// from the previous group's Top and Height.
        /// </summary>
        protected internal override void init()
        {
            base.init();

            ItemText = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_MARKER ) ;
            mvc = oParentWindow.cLFMVC.Marker ;
            // Routes the controller's notifications to doCallback, which writes the controls back,
            // refreshes the preview and updates which controls are enabled.
            mvc.Callback = new DRAROVEL_ControlLegendCallbackEvent( doCallback ) ;
            initMarker() ;
            initOutline() ;
            initSelf() ;
        }

        /// <summary>
        /// Loads all eleven editable values from mvc.ParamsMarker. Assigning a combo Value can
        /// raise the SelectedIndexChanged handlers wired in the builders, so the assignments are
        /// bracketed by lockUpdates and unlockUpdates.
        /// </summary>
        public override void Read(
           )
        {
            lockUpdates() ;
            try
            {
                ckbLegend.Checked = mvc.ParamsMarker.ShowLegend ;

                cmbStyle.Value = mvc.ParamsMarker.StyleAsText ;
                cmbColor.Value = mvc.ParamsMarker.ColorAsText ;
                cmbPattern.Value = mvc.ParamsMarker.PatternAsText ;
                cmbSymbolRotate.Value = mvc.ParamsMarker.SymbolRotateAsText ;
                cmbSize.Value = mvc.ParamsMarker.SizeAsText ;

                cmbOStyle.Value = mvc.ParamsMarker.OutlineStyleAsText ;
                cmbOWidth.Value = mvc.ParamsMarker.OutlineWidthAsText ;
                cmbOColor.Value = mvc.ParamsMarker.OutlineColorAsText ;
                cmbOPattern.Value = mvc.ParamsMarker.OutlinePatternAsText ;
                cmbSSSize.Value = mvc.ParamsMarker.SmartSizeAsText ;

                // After every value is loaded, the three change routines run once explicitly, so
                // the controller reacts to the complete loaded state rather than to one field at a
                // time.
                mvc.DoPatternChange() ;
                mvc.DoOPatternChange() ;
                mvc.DoSmartSizeFieldChange() ;
            }
            finally
            {
                // Runs even if an assignment throws, so the page is never left locked.
                unlockUpdates() ;
            }
        }

        /// <summary>
        /// Mirrors Read field for field, copying the same eleven controls back into
        /// mvc.ParamsMarker. It performs no checks and does not lock updates.
        /// </summary>
        public override void Write(
           )
        {
            mvc.ParamsMarker.ShowLegend = ckbLegend.Checked ;

            mvc.ParamsMarker.StyleAsText = cmbStyle.Value ;
            mvc.ParamsMarker.ColorAsText = cmbColor.Value ;
            mvc.ParamsMarker.PatternAsText = cmbPattern.Value ;
            mvc.ParamsMarker.SymbolRotateAsText = cmbSymbolRotate.Value ;
            mvc.ParamsMarker.SizeAsText = cmbSize.Value ;

            mvc.ParamsMarker.OutlineStyleAsText = cmbOStyle.Value ;
            mvc.ParamsMarker.OutlineWidthAsText = cmbOWidth.Value ;
            mvc.ParamsMarker.OutlineColorAsText = cmbOColor.Value ;
            mvc.ParamsMarker.OutlinePatternAsText = cmbOPattern.Value ;
            mvc.ParamsMarker.SmartSizeAsText = cmbSSSize.Value ;
        }

        /// <summary>
        /// Delegates preparing the preview viewer entirely to mvc.
        /// </summary>
        public override void PreparePreview(
           IGIS_Viewer _viewer
           )
        {
            mvc.PreparePreview( _viewer ) ;
        }

        /// <summary>
        /// Refreshes the first layer in the preview layer collection from the controller's current
        /// section. Precondition: that item must be a DRAROVEL_Layer whose Params is a
        /// DRAROVEL_ParamsSectionVector, otherwise an as-cast yields null and the next member
        /// access throws.
        /// </summary>
        public override void UpdatePreview(
           )
        {
            DRAROVEL_Layer layer ;
            DRAROVEL_ParamsSectionVector prm ;

            // The timer is switched off first. If the preview collection is empty, the method
            // returns with the timer still off, and it is re-enabled only when there is a layer to
            // update.
            oParentWindow.tmrUpdGIS.Enabled = false ;
            if( oParentWindow.gisPreviewLC.IsEmpty )
                 return ;

            oParentWindow.tmrUpdGIS.Enabled = true ;
            layer = oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_Layer ;
            prm = layer.Params as DRAROVEL_ParamsSectionVector ;
            // mvc writes its section into the layer's parameters before the overrides below, so
            // those overrides win over whatever SectionWrite produced.
            mvc.SectionWrite( prm ) ;

            // Blanks out label, chart and query settings, so the preview layer draws only the
            // marker parameters and filters out no features.
            prm.Labels.Value   = "" ;
            prm.Labels.Field   = "" ;
            prm.Render.Chart   = "" ;
            prm.Chart.Values   = "" ;
            prm.Query          = "" ;

            DRAROVEL_ParamsSection pr = layer.Params ;
            // Widens the zoom and scale ranges to 0 through 1.7e+308, so the preview layer is not
            // hidden by visibility limits at whatever scale the preview viewer uses.
            pr.MinZoom = 0 ;
            pr.MaxZoom = 1.7e+308 ;
            pr.MinScale = 0 ;
            pr.MaxScale = 1.7e+308 ;

            // Colours, sizes and rotation are passed through __Global's normalize helpers with
            // both the value and its text form. The sizes are also given the preview collection
            // and fixed arguments of 480 and 180.
            prm.Marker.Color = __Global.normalize_color( prm.Marker.Color, prm.Marker.ColorAsText ) ;
            prm.Marker.OutlineColor = __Global.normalize_color( prm.Marker.OutlineColor, prm.Marker.OutlineColorAsText );
            prm.Marker.Size = __Global.normalize_size( oParentWindow.gisPreviewLC, prm.Marker.Size, prm.Marker.SizeAsText, 480 ) ;
            prm.Marker.OutlineWidth = __Global.normalize_size( oParentWindow.gisPreviewLC, prm.Marker.OutlineWidth, prm.Marker.OutlineWidthAsText, 180 );
            prm.Marker.SymbolRotate = __Global.normalize_angle( prm.Marker.SymbolRotate, prm.Marker.SymbolRotateAsText );
        }

        /// <summary>
        /// Entry point for notifications from mvc. When updates are not blocked, as they are during
        /// Read, it first syncs the model and the preview. It then adjusts which controls are
        /// enabled according to the event code, whether or not updates are blocked.
        /// </summary>
        protected internal void doCallback(
           object _sender ,
           DRAROVEL_ControlLegendCallbackEventArgs _e
           )
        {
            if( !blockedUpdates() )
            {
                // Write runs before UpdatePreview, so ParamsMarker holds the current control
                // values when UpdatePreview asks mvc to write its section into the preview layer.
                Write() ;
                UpdatePreview() ;
            }
            // A Style event refreshes both groups, because the symbol kind decides what is enabled
            // in each. OutlineStyle touches only the outline group, and any other code changes no
            // controls here.
            switch( _e.Code )
            {
                case DRAROVEL_ControlLegendEventCode.SelectedMarker :
                    updateSelectedMarker() ;
                break;
                case DRAROVEL_ControlLegendEventCode.Style :
                    updateMarkerControls() ;
                    updateOutlineControls() ;
                break;
                case DRAROVEL_ControlLegendEventCode.OutlineStyle :
                    updateOutlineControls() ;
                break;
            }
        }

        /// <summary>
        /// Handler for the marker style and pattern combos, which forwards to the controller.
        /// </summary>
        protected internal  void doPatternChange(
           object _sender ,
           System.EventArgs _e
           )
        {
            mvc.DoPatternChange() ;
        }

        /// <summary>
        /// Forwards to mvc.DoSmartSizeFieldChange. Read calls the controller method directly rather
        /// than through this handler.
        /// </summary>
        protected internal  void doSmartSizeFieldChange(
           object _sender ,
           System.EventArgs _e
           )
        {
            mvc.DoSmartSizeFieldChange() ;
        }

        /// <summary>
        /// Handler shared by the colour, size, rotation and width combos of both groups, which
        /// forwards to the controller.
        /// </summary>
        protected internal  void doControlChange(
           object _sender ,
           System.EventArgs _e
           )
        {
            mvc.DoControlChange() ;
        }

        /// <summary>
        /// Handler for the outline style and pattern combos, which forwards to the controller.
        /// </summary>
        protected internal  void doOPatternChange(
           object _sender ,
           System.EventArgs _e
           )
        {
            mvc.DoOPatternChange() ;
        }
        /// <summary>
        /// Only passes the form to the base class. init builds the controls and binds mvc.
        /// </summary>
        public T_panelMarker( DRAROVEL_ControlLegendForm _pwnd ) : base(_pwnd )
        {
        }


        public  void updateSelectedMarker(
           )
        {
        }

        /// <summary>
        /// Enables marker controls by symbol kind. Font, CGM, SVG and line symbols allow colour and
        /// rotation but not pattern. A picture symbol allows only rotation. With no symbol, a
        /// non-empty Bitmap allows only pattern. Otherwise colour and pattern are on and rotation
        /// is off.
        /// </summary>
        public  void updateMarkerControls(
           )
        {
            bool ltrue ;
            bool ltrue2 ;
            bool ltrue3 ;
            bool ltrue4 ;
            bool ltrue5 ;
            DRAROVEL_SymbolAbstract lvalue ;

            lvalue = mvc.ParamsMarker.Symbol ;
            ltrue = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolFont ) ;
            ltrue2 = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolCGM ) ;
            ltrue3 = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolSVG ) ;
            ltrue4 = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolPicture ) ;
            ltrue5 = ( lvalue != null ) && ( ( lvalue is DRAROVEL_SymbolLine ) || ( lvalue is DRAROVEL_SymbolLineEx ) ) ;
            // The bitmap test is consulted only when the symbol matches none of the listed types.
            // For example, a font symbol with a bitmap set still takes the first branch.
            bool ltrue6 = !DRAROVEL_Bitmap.IsNilOrEmpty( mvc.ParamsMarker.Bitmap ) ;
            if( ltrue || ltrue2 || ltrue3 || ltrue5 )
            {
                lblColor.Enabled = true ;
                cmbColor.Enabled = true ;
                lblPattern.Enabled = false ;
                cmbPattern.Enabled = false ;
                lblSymbolRotate.Enabled = true ;
                cmbSymbolRotate.Enabled = true ;
            }
            else
            if( ltrue4 )
            {
                lblColor.Enabled = false ;
                cmbColor.Enabled = false ;
                lblPattern.Enabled = false ;
                cmbPattern.Enabled = false ;
                lblSymbolRotate.Enabled = true ;
                cmbSymbolRotate.Enabled = true ;
            }
            else
            if( ltrue6 )
            {
                lblColor.Enabled = false ;
                cmbColor.Enabled = false ;
                lblPattern.Enabled = true ;
                cmbPattern.Enabled = true ;
                lblSymbolRotate.Enabled = false ;
                cmbSymbolRotate.Enabled = false ;
            }
            else
            {
                lblColor.Enabled = true ;
                cmbColor.Enabled = true ;
                lblPattern.Enabled = true ;
                cmbPattern.Enabled = true ;
                lblSymbolRotate.Enabled = false ;
                cmbSymbolRotate.Enabled = false ;
            }
        }

        /// <summary>
        /// Applies the same symbol-kind order to the outline group, but tests OutlineBitmap instead
        /// of Bitmap. Font, CGM, SVG and line symbols enable only outline colour. A picture symbol
        /// disables all four pairs. An outline bitmap enables everything except colour. The default
        /// enables everything.
        /// </summary>
        public  void updateOutlineControls(
           )
        {
            bool ltrue ;
            bool ltrue2 ;
            bool ltrue3 ;
            bool ltrue4 ;
            bool ltrue5 ;
            DRAROVEL_SymbolAbstract lvalue ;

            lvalue = mvc.ParamsMarker.Symbol ;
            ltrue = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolFont ) ;
            ltrue2 = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolCGM ) ;
            ltrue3 = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolSVG ) ;
            ltrue4 = ( lvalue != null ) && ( lvalue is DRAROVEL_SymbolPicture ) ;
            ltrue5 = ( lvalue != null ) && ( ( lvalue is DRAROVEL_SymbolLine ) || ( lvalue is DRAROVEL_SymbolLineEx ) ) ;
            // Uses the outline's own bitmap, so marker and outline can differ when only one of
            // them has a bitmap.
            bool ltrue6 = !DRAROVEL_Bitmap.IsNilOrEmpty( mvc.ParamsMarker.OutlineBitmap ) ;
            if( ltrue || ltrue2 || ltrue3 || ltrue5 )
            {
                lblOStyle.Enabled = false ;
                cmbOStyle.Enabled = false ;
                lblOColor.Enabled = true ;
                cmbOColor.Enabled = true ;
                lblOPattern.Enabled = false ;
                cmbOPattern.Enabled = false ;
                lblOWidth.Enabled = false ;
                cmbOWidth.Enabled = false ;
            }
            else
            if( ltrue4 )
            {
                lblOStyle.Enabled = false ;
                cmbOStyle.Enabled = false ;
                lblOColor.Enabled = false ;
                cmbOColor.Enabled = false ;
                lblOPattern.Enabled = false ;
                cmbOPattern.Enabled = false ;
                lblOWidth.Enabled = false ;
                cmbOWidth.Enabled = false ;
            }
            else
            if( ltrue6 )
            {
                lblOStyle.Enabled = true ;
                cmbOStyle.Enabled = true ;
                lblOColor.Enabled = false ;
                cmbOColor.Enabled = false ;
                lblOPattern.Enabled = true ;
                cmbOPattern.Enabled = true ;
                lblOWidth.Enabled = true ;
                cmbOWidth.Enabled = true ;
            }
            else
            {
                lblOStyle.Enabled = true ;
                cmbOStyle.Enabled = true ;
                lblOColor.Enabled = true ;
                cmbOColor.Enabled = true ;
                lblOPattern.Enabled = true ;
                cmbOPattern.Enabled = true ;
                lblOWidth.Enabled = true ;
                cmbOWidth.Enabled = true ;
            }
        }

    }
}
