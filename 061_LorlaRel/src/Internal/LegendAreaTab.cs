/*
 * Builds and runs a tab panel for the area settings of a legend form. The panel has a fill group,
 * an outline group and an include-in-legend check box. doCreate makes the controls, and Place lays
 * them out in three columns and then calls initData, which fills the combos, hooks their change
 * events and loads their values from oArea.ParamsArea. Change events go to methods of oArea, and
 * oArea is given doCallback as its Callback. doCallback writes the controls back with saveData,
 * rebuilds the preview with UpdatePreview, and for codes 100 and 130 enables or disables controls
 * according to the chosen fill or outline symbol. oArea is set only in initData, so initData must
 * run before saveData, the preview methods or any change handler.
 */
using System.Drawing;
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using __Global = LorlaRel.RENNORIX.__Global;

namespace Internal
{
    /// <summary>
    /// Each combo and the check box maps to one property of oArea.ParamsArea. Place needs the
    /// controls that doCreate makes, and every data method needs the oArea reference that initData
    /// assigns.
    /// </summary>
    internal class LegendAreaTab : DRAROVEL_PvlPanelLegendFormCT
    {
        /// <summary>
        /// Area controller taken from oMVC.Area in initData. It is null until then, and every
        /// handler, saveData, fget_HasPreview and both preview methods dereference it.
        /// </summary>
        private DRAROVEL_ControlLegendFormMVC_Area oArea;

        /// <summary>
        /// Bound to ParamsArea.ShowLegend. It belongs to the tab itself rather than to either group
        /// box and is placed below the outline group.
        /// </summary>
        private DRAROVEL_PvlCheckBox chkShowLegend;
        private DRAROVEL_PvlGroupBox gpbArea;
        private DRAROVEL_PvlGroupBox gpbOutline;
        private DRAROVEL_PvlLabel lblPattern;
        private DRAROVEL_PvlLabel lblColor;
        /// <summary>
        /// Fill pattern chooser. Its change goes to oArea.DoPatternChange instead of
        /// DoControlChange, and its item pictures come from getBitmapPattern.
        /// </summary>
        private DRAROVEL_PvlCustomBitmapComboBox cmbPattern;
        private DRAROVEL_PvlColorComboBox cmbColor;
        private DRAROVEL_PvlLabel lblSymbolGap;
        private DRAROVEL_PvlLabel lblSymbolRotate;
        private DRAROVEL_PvlSizeComboBox cmbSymbolGap;
        private DRAROVEL_PvlRotationComboBox cmbSymbolRotate;
        private DRAROVEL_PvlLabel lblSymbolSize;
        private DRAROVEL_PvlSizeComboBox cmbSymbolSize;
        private DRAROVEL_PvlLabel lblOffsetX;
        private DRAROVEL_PvlSizeComboBox cmbOffsetX;
        private DRAROVEL_PvlLabel lblOffsetY;
        private DRAROVEL_PvlSizeComboBox cmbOffsetY;
        private DRAROVEL_PvlLabel lblOffsetPosition;
        /// <summary>
        /// Plain combo whose ItemIndex, not a text value, is what gets stored as
        /// ParamsArea.OffsetPosition.
        /// </summary>
        private DRAROVEL_PvlComboBox cmbOffsetPosition;
        private DRAROVEL_PvlLabel lblSmartSize;
        private DRAROVEL_PvlSizeComboBox cmbSmartSize;

        private DRAROVEL_PvlLabel lblOStyle;
        /// <summary>
        /// Outline style chooser. Like cmbOPattern, its change goes to oArea.DoOPatternChange, and
        /// its item pictures come from getBitmapLine.
        /// </summary>
        private DRAROVEL_PvlCustomBitmapComboBox cmbOStyle;
        private DRAROVEL_PvlLabel lblOColor;
        private DRAROVEL_PvlColorComboBox cmbOColor;
        private DRAROVEL_PvlLabel lblOWidth;
        private DRAROVEL_PvlSizeComboBox cmbOWidth;
        private DRAROVEL_PvlLabel lblOPattern;
        private DRAROVEL_PvlCustomBitmapComboBox cmbOPattern;
        private DRAROVEL_PvlLabel lblOSymbolGap;
        private DRAROVEL_PvlSizeComboBox cmbOSymbolGap;
        private DRAROVEL_PvlLabel lblOSymbolRotate;
        private DRAROVEL_PvlRotationComboBox cmbOSymbolRotate;

        /// <summary>
        /// Calls base.doCreate first, then creates each control on a context. The two group boxes
        /// and the check box use the tab's own Context, and each label and combo uses its group
        /// box's Context, so a group box must exist before its children are made. Nothing is
        /// placed, filled or given a value here; Place and initData do that.
        /// </summary>
        protected internal override void doCreate( DRAROVEL_PvlContext _context )
        {
            LegendAreaTab self;

            self = this;
            base.doCreate( _context );

            // Fill group and its children. All eighteen controls inside take gpbArea.Context,
            // which is what puts them inside this box.
            gpbArea = new DRAROVEL_PvlGroupBox( self.Context );
                lblPattern = new DRAROVEL_PvlLabel( gpbArea.Context );
                lblColor = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbPattern = new DRAROVEL_PvlCustomBitmapComboBox( gpbArea.Context ) ;
                cmbColor = new DRAROVEL_PvlColorComboBox( gpbArea.Context ) ;
                lblSymbolSize = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbSymbolSize = new DRAROVEL_PvlSizeComboBox( gpbArea.Context );
                lblSymbolGap = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbSymbolGap = new DRAROVEL_PvlSizeComboBox( gpbArea.Context );
                lblSymbolRotate = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbSymbolRotate = new DRAROVEL_PvlRotationComboBox( gpbArea.Context );
                lblOffsetX = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbOffsetX = new DRAROVEL_PvlSizeComboBox( gpbArea.Context ) ;
                lblOffsetY = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbOffsetY = new DRAROVEL_PvlSizeComboBox( gpbArea.Context );
                lblOffsetPosition = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbOffsetPosition = new DRAROVEL_PvlComboBox( gpbArea.Context ) ;
                lblSmartSize = new DRAROVEL_PvlLabel( gpbArea.Context );
                cmbSmartSize = new DRAROVEL_PvlSizeComboBox( gpbArea.Context ) ;

            // Outline group and its twelve children, built the same way on gpbOutline.Context.
            gpbOutline = new DRAROVEL_PvlGroupBox( self.Context ) ;
                lblOStyle = new DRAROVEL_PvlLabel( gpbOutline.Context );
                cmbOStyle = new DRAROVEL_PvlCustomBitmapComboBox( gpbOutline.Context ) ;
                lblOColor = new DRAROVEL_PvlLabel( gpbOutline.Context );
                cmbOColor = new DRAROVEL_PvlColorComboBox( gpbOutline.Context ) ;
                lblOWidth = new DRAROVEL_PvlLabel( gpbOutline.Context );
                cmbOWidth = new DRAROVEL_PvlSizeComboBox( gpbOutline.Context ) ;
                lblOPattern = new DRAROVEL_PvlLabel( gpbOutline.Context );
                cmbOPattern = new DRAROVEL_PvlCustomBitmapComboBox( gpbOutline.Context ) ;
                lblOSymbolGap = new DRAROVEL_PvlLabel( gpbOutline.Context );
                cmbOSymbolGap = new DRAROVEL_PvlSizeComboBox( gpbOutline.Context );
                lblOSymbolRotate = new DRAROVEL_PvlLabel( gpbOutline.Context );
                cmbOSymbolRotate = new DRAROVEL_PvlRotationComboBox( gpbOutline.Context );

            chkShowLegend = new DRAROVEL_PvlCheckBox( self.Context ) ;
        }

        /// <summary>
        /// Lays out the tab after base.Place and sizes each group box from its content. Each group
        /// is first placed 200 high, its children are stacked inside it, and then its Height is set
        /// to the bottom of its lowest child plus VMargin. The tab's own Height comes from the
        /// check box the same way. The method ends by calling initData, so every layout pass also
        /// reloads all controls from oArea.ParamsArea.
        /// </summary>
        public override void Place( int _width,
                                    int _height,
                                    DRAROVEL_PvlControl _xsibling,
                                    int _xdelta,
                                    DRAROVEL_PvlControl _ysibling,
                                    int _ydelta
                                   )
        {
            LegendAreaTab self;

            self = this;

            DRAROVEL_PvlContext ctx;

            base.Place( _width,
                        _height,
                        _xsibling,
                        _xdelta,
                        _ysibling,
                        _ydelta
                       );

            // The group is as wide as the tab less one HMargin. The height of 200 is only a
            // starting value and is replaced once the children have been placed.
            gpbArea.Place( _width - self.Context.HMargin, 200, null, 0, null, self.Context.VMargin );
                // From here on, child offsets use the group box's own margins and spacing, not the
                // tab's.
                ctx = gpbArea.Context;
                // Three columns of widths iWidthThird1, iWidthThird2 and iWidthThird3 are used. Each label sits above its
                // combo box, and each combo box is anchored to the label above it and to the combo
                // box on its left.
                lblPattern.Place( iWidthThird1, 0, null, ctx.HMargin, null, ctx.VMargin );
                lblColor .Place( iWidthThird2 , 0, lblPattern, ctx.HSpace, null, ctx.VMargin );
                cmbPattern .Place( iWidthThird1 , 0, null, ctx.HMargin, lblPattern, ctx.VSpace );
                // customComboBoxHeight runs on each bitmap or color combo right after it is placed
                // and before anything anchored below it is placed. Keep that order when adding
                // rows, so later controls line up against the combo after this call.
                self.customComboBoxHeight( cmbPattern );
                cmbColor .Place( iWidthThird2, 0, cmbPattern, ctx.HSpace , lblColor, ctx.VSpace );
                self.customComboBoxHeight( cmbColor );
                // Second row of labels. lblSymbolSize hangs under cmbPattern, while Gap and Rotate
                // hang under cmbColor, since there is no third-column combo in the first row.
                lblSymbolSize .Place( iWidthThird1, 0, null, ctx.HMargin    , cmbPattern, ctx.VSpace );
                lblSymbolGap .Place( iWidthThird2, 0, lblSymbolSize, ctx.HSpace, cmbColor, ctx.VSpace );
                lblSymbolRotate .Place( iWidthThird3, 0, lblSymbolGap, ctx.HSpace, cmbColor, ctx.VSpace );
                cmbSymbolSize .Place( iWidthThird1, 0, null, ctx.HMargin    , lblSymbolSize, ctx.VSpace );
                cmbSymbolGap .Place( iWidthThird2, 0, cmbSymbolSize, ctx.HSpace, lblSymbolGap, ctx.VSpace );
                cmbSymbolRotate .Place( iWidthThird3, 0, cmbSymbolGap, ctx.HSpace, lblSymbolRotate, ctx.VSpace );
                // Offset labels hang below cmbSymbolSize, the first-column combo of the row above,
                // and each is chained to the label on its left.
                lblOffsetX .Place( iWidthThird1, 0, null, ctx.HMargin    , cmbSymbolSize, ctx.HSpace );
                lblOffsetY .Place( iWidthThird2, 0, lblOffsetX, ctx.HSpace, cmbSymbolSize, ctx.HSpace );
                lblOffsetPosition .Place( iWidthThird3, 0, lblOffsetY, ctx.HSpace, cmbSymbolSize, ctx.HSpace );
                cmbOffsetX .Place( iWidthThird1, 0, null, ctx.HMargin    , lblOffsetX, ctx.HSpace );
                cmbOffsetY .Place( iWidthThird2, 0, cmbOffsetX, ctx.HSpace, lblOffsetY, ctx.HSpace );
                cmbOffsetPosition .Place( iWidthThird3, 0, cmbOffsetY, ctx.HSpace, lblOffsetPosition, ctx.HSpace );
                // Smart size sits alone in the first column under cmbOffsetX, and it is the lowest
                // control of the group.
                lblSmartSize .Place( iWidthThird1, 0, null, ctx.HMargin    , cmbOffsetX, ctx.VSpace );
                cmbSmartSize .Place( iWidthThird1, 0, null, ctx.HMargin    , lblSmartSize, ctx.VSpace );
            // Example: with VMargin 8 and cmbSmartSize at Top 150 and Height 21, the group becomes
            // 150 + 21 + 8 = 179 high. If a row is added below smart size, this line must point at
            // the new lowest control.
            gpbArea.Height = cmbSmartSize.Top + cmbSmartSize.Height + ctx.VMargin;

            // The outline group takes the area group's final width and is anchored below it with
            // the tab's VSpace, so gpbArea.Height must already be set at this point.
            gpbOutline.Place( gpbArea.Width, 200, null, 0, gpbArea, self.Context.VSpace );
                ctx = gpbOutline.Context;
                // Outline layout: the first row is Style, Color and Pattern, and the second row is
                // Width, Gap and Rotate, using the same three column widths as the fill group.
                lblOStyle .Place( iWidthThird1, 0, null, ctx.HMargin, null, ctx.VMargin );
                lblOColor .Place( iWidthThird2, 0, lblOStyle, ctx.HSpace, null, ctx.VMargin );
                lblOPattern .Place( iWidthThird3, 0, lblOColor, ctx.HSpace, null, ctx.VMargin );
                cmbOStyle .Place( iWidthThird1, 0, null, ctx.HMargin    , lblOStyle, ctx.VSpace );
                self.customComboBoxHeight( cmbOStyle );
                cmbOColor .Place( iWidthThird2, 0, cmbOStyle, ctx.HSpace , lblOColor, ctx.VSpace );
                self.customComboBoxHeight( cmbOColor );
                cmbOPattern .Place( iWidthThird3, 0, cmbOColor, ctx.HSpace, lblOPattern, ctx.VSpace );
                self.customComboBoxHeight( cmbOPattern );
                lblOWidth .Place( iWidthThird1, 0, null, ctx.HMargin    , cmbOStyle, ctx.VSpace );
                lblOSymbolGap .Place( iWidthThird2, 0, lblOWidth, ctx.HSpace, cmbOColor, ctx.VSpace );
                lblOSymbolRotate .Place( iWidthThird3, 0, lblOSymbolGap, ctx.HSpace, cmbOPattern, ctx.VSpace );
                cmbOWidth .Place( iWidthThird1, 0, null, ctx.HMargin    , lblOWidth, ctx.VSpace );
                cmbOSymbolGap .Place( iWidthThird2, 0, cmbOWidth, ctx.HSpace, lblOSymbolGap, ctx.VSpace );
                cmbOSymbolRotate .Place( iWidthThird3, 0, cmbOSymbolGap, ctx.HSpace, lblOSymbolRotate, ctx.VSpace );
            // cmbOSymbolRotate is used as the lowest child, although all three second-row combos
            // share the same Top.
            gpbOutline.Height = cmbOSymbolRotate.Top + cmbOSymbolRotate.Height + ctx.VMargin;

            // The check box spans the first two columns plus nothing for the gap, so its width is
            // iWidthThird1 + iWidthThird2.
            chkShowLegend.Place( iWidthThird1 + iWidthThird2, 0, null, self.Context.HMargin  , gpbOutline, self.Context.VMargin );

            // The tab's height ends one VMargin below the check box, which is the lowest control
            // on the tab.
            self.Height = chkShowLegend.Top + chkShowLegend.Height + self.Context.VMargin;

            // Because initData runs on every Place call, it must be safe to repeat. The
            // offsetPositionFilled guard is what stops the four position items from being added
            // again.
            initData();
        }

        /// <summary>
        /// Copies every control's current value into oArea.ParamsArea after base.saveData. Most
        /// values go over as text through the AsText properties. The offset position goes over as
        /// the combo's ItemIndex cast to DRAROVEL_OffsetPosition, and ShowLegend as the check box
        /// state.
        /// </summary>
        protected internal override void saveData(
                                                 )
        {
            LegendAreaTab self;

            self = this;

            base.saveData(
                         );

            // When oMVC has no sections, nothing is written and oArea.ParamsArea keeps its
            // previous values.
            if ( self.oMVC.SectionCount == 0 )
                return;

            self.oArea.ParamsArea.ShowLegend                         = chkShowLegend.Checked;

            self.oArea.ParamsArea.PatternAsText                      = cmbPattern.Value;
            self.oArea.ParamsArea.ColorAsText                        = cmbColor.Value;
            self.oArea.ParamsArea.SymbolGapAsText                    = cmbSymbolGap.Value;
            self.oArea.ParamsArea.SymbolRotateAsText                 = cmbSymbolRotate.Value;
            self.oArea.ParamsArea.SymbolSizeAsText                   = cmbSymbolSize.Value;
            self.oArea.ParamsArea.SmartSizeAsText                    = cmbSmartSize.Value;
            self.oArea.ParamsArea.OffsetXAsText                      = cmbOffsetX.Value;
            self.oArea.ParamsArea.OffsetYAsText                      = cmbOffsetY.Value;
            // Example: choosing the third item gives ItemIndex 2, which is stored as
            // (DRAROVEL_OffsetPosition)2. This only works while the item order matches the enum
            // order.
            self.oArea.ParamsArea.OffsetPosition                     = (DRAROVEL_OffsetPosition)cmbOffsetPosition.ItemIndex;

            self.oArea.ParamsArea.OutlineStyleAsText                 = cmbOStyle.Value;
            self.oArea.ParamsArea.OutlineWidthAsText                 = cmbOWidth.Value;
            self.oArea.ParamsArea.OutlineColorAsText                 = cmbOColor.Value;
            self.oArea.ParamsArea.OutlinePatternAsText               = cmbOPattern.Value;
            self.oArea.ParamsArea.OutlineSymbolGapAsText             = cmbOSymbolGap.Value;
            self.oArea.ParamsArea.OutlineSymbolRotateAsText          = cmbOSymbolRotate.Value;
        }

        /// <summary>
        /// Loads the tab from the controller between lockUpdates and unlockUpdates, and the finally
        /// block releases the lock even if a step throws. For each combo it assigns the field
        /// names, fills the items and hooks OnChange. Only after a whole group is set up does it
        /// write the values from ParamsArea. The three oArea calls at the end also run with the
        /// lock held.
        /// </summary>
        protected internal override void initData(
                                                 )
        {
            LegendAreaTab self;

            self = this;

            base.initData(
                         );

            self.lockUpdates();
            try {
                // oSection and oArea are read from oMVC again on each call instead of being kept
                // from the constructor.
                self.oSection         = self.oMVC.Section;
                self.oArea   = self.oMVC.Area;
                // Setting the callback ties oArea's events to doCallback, and through it to
                // saveData, UpdatePreview and the enable rules below.
                self.oArea.Callback = new DRAROVEL_ControlLegendCallbackEvent( self.doCallback ) ;

                gpbArea.Caption      = __Global ._rsrc(__Global.GIS_RS_LEGEND_TAB_AREA);
                    lblPattern.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_PATTERN);
                    lblColor.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_COLOR);
                    // cmbPattern and cmbColor take their field names from oForm.layerLegendMVC,
                    // while the other combos on this tab use self.oMVC.
                    cmbPattern.Fields.Assign( oForm.layerLegendMVC.FieldNames ) ;
                    cmbPattern.FillPattern(true);
                    // A pattern change goes to doPatternChange rather than doControlChange,
                    // because the choice of pattern decides which other fill controls are enabled.
                    cmbPattern.OnChange = self.doPatternChange;
                    cmbPattern.GetBitmapEvent = self.getBitmapPattern;
                    cmbColor.Fields.Assign( oForm.layerLegendMVC.FieldNames ) ;
                    cmbColor.Fill( true, true );
                    cmbColor.OnChange = self.doControlChange;
                    lblSymbolSize.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLSIZE);
                    lblSymbolGap.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP);
                    lblSymbolRotate.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
                    cmbSymbolSize.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbSymbolSize.Fill( true, false, false, false );
                    cmbSymbolSize.OnChange = self.doControlChange;
                    lblOffsetX.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETX);
                    lblOffsetY.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETY);
                    lblOffsetPosition.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETPOS);
                    cmbOffsetX.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOffsetX.Fill( true, false, false, false ) ;
                    cmbOffsetX.OnChange = self.doControlChange;
                    cmbOffsetY.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOffsetY.Fill( true, false, false, false );
                    cmbOffsetY.OnChange = self.doControlChange;
                    // Items must be added in this order because saveData casts ItemIndex straight
                    // to DRAROVEL_OffsetPosition and line 265 casts back. Index 0 is UPLEFT, 1
                    // UPRIGHT, 2 DOWNLEFT, 3 DOWNRIGHT. Reordering or inserting items would
                    // silently save the wrong position.
                    if ( !offsetPositionFilled ) {
                        cmbOffsetPosition.ItemsAdd( __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETPOS_UPLEFT) ) ;
                        cmbOffsetPosition.ItemsAdd( __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETPOS_UPRIGHT) ) ;
                        cmbOffsetPosition.ItemsAdd( __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETPOS_DOWNLEFT) ) ;
                        cmbOffsetPosition.ItemsAdd( __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_OFFSETPOS_DOWNRIGHT) ) ;
                        offsetPositionFilled = true;
                    }
                    cmbOffsetPosition.OnChange = self.doControlChange;
                    cmbSymbolGap.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbSymbolGap.Fill( false, false, false, false );
                    cmbSymbolGap.OnChange = self.doControlChange;
                    cmbSymbolRotate.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbSymbolRotate.Fill( true );
                    cmbSymbolRotate.OnChange = self.doControlChange;
                    lblSmartSize.Caption  = __Global ._rsrc(__Global.GIS_RS_LEGEND_PRM_SMART_SIZE);
                    cmbSmartSize.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbSmartSize.Fill( false, false, true, false );
                    cmbSmartSize.OnChange = self.doControlChange;
                    // Values are set only after every fill combo has its fields and items, so each
                    // Value is written into a combo that is already populated.
                    cmbPattern.Value = self.oArea.ParamsArea.PatternAsText;
                    cmbColor.Value = self.oArea.ParamsArea.ColorAsText;
                    cmbSymbolGap.Value = self.oArea.ParamsArea.SymbolGapAsText;
                    cmbSymbolRotate.Value = self.oArea.ParamsArea.SymbolRotateAsText;
                    cmbSymbolSize.Value = self.oArea.ParamsArea.SymbolSizeAsText;
                    cmbOffsetX.Value = self.oArea.ParamsArea.OffsetXAsText;
                    cmbOffsetY.Value = self.oArea.ParamsArea.OffsetYAsText;
                    // This is the reverse of the cast in saveData: an enum value of 0 to 3 selects
                    // the item at that same index.
                    cmbOffsetPosition.ItemIndex = (int)(self.oArea.ParamsArea.OffsetPosition);
                    cmbSmartSize.Value = self.oArea.ParamsArea.SmartSizeAsText;

                gpbOutline.Caption     = __Global._rsrc(__Global.GIS_RS_LEGEND_TAB_OUTLINE);
                    lblOStyle.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_STYLE);
                    lblOColor.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_COLOR);
                    lblOPattern.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_PATTERN);
                    cmbOStyle.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOStyle.FillStyle(true);
                    // Both outline style and outline pattern route to doOutlinePatternChange,
                    // since either one can change which outline controls apply.
                    cmbOStyle.OnChange = self.doOutlinePatternChange;
                    cmbOStyle.GetBitmapEvent = self.getBitmapLine;
                    cmbOColor.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOColor.Fill( true, true );
                    cmbOColor.OnChange = self.doControlChange;
                    // cmbOPattern is given no field list and is filled with FillPattern(false),
                    // whereas cmbPattern uses FillPattern(true).
                    cmbOPattern.FillPattern(false);
                    cmbOPattern.OnChange = self.doOutlinePatternChange;
                    cmbOPattern.GetBitmapEvent = self.getBitmapPattern;
                    lblOWidth.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_WIDTH);
                    lblOSymbolGap.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP);
                    lblOSymbolRotate.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
                    cmbOWidth.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOWidth.Fill( false, true, true, true );
                    cmbOWidth.OnChange = self.doControlChange;
                    cmbOSymbolGap.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOSymbolGap.Fill( false, false, false, false );
                    cmbOSymbolGap.OnChange = self.doControlChange;
                    cmbOSymbolRotate.Fields.Assign( self.oMVC.FieldNames ) ;
                    cmbOSymbolRotate.Fill( false );
                    cmbOSymbolRotate.OnChange = self.doControlChange;
                    // As in the fill group, outline values are written only after all outline
                    // combos are filled and hooked.
                    cmbOStyle.Value = self.oArea.ParamsArea.OutlineStyleAsText;
                    cmbOWidth.Value = self.oArea.ParamsArea.OutlineWidthAsText;
                    cmbOColor.Value = self.oArea.ParamsArea.OutlineColorAsText;
                    cmbOPattern.Value = self.oArea.ParamsArea.OutlinePatternAsText;
                    cmbOSymbolGap.Value = self.oArea.ParamsArea.OutlineSymbolGapAsText;
                    cmbOSymbolRotate.Value = self.oArea.ParamsArea.OutlineSymbolRotateAsText;
                chkShowLegend.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);
                chkShowLegend.Checked = self.oArea.ParamsArea.ShowLegend;

                // Runs the controller's pattern, outline pattern and smart-size handlers once
                // after loading, while updates are still locked, so the controller can react to
                // the loaded values before the lock is lifted.
                self.oArea.DoPatternChange();
                self.oArea.DoOPatternChange();
                self.oArea.DoSmartSizeFieldChange();
            }
            finally {
                self.unlockUpdates();
            }
        }

        /// <summary>
        /// Returns oArea.HasPreview unchanged. oArea must already have been set by initData, or
        /// this dereferences null.
        /// </summary>
        protected internal override bool fget_HasPreview(
                                                        ) {
            LegendAreaTab self;
            bool Result;

            self = this;
            Result = self.oArea.HasPreview;
            return Result;
        }


        /// <summary>
        /// Writes the current area settings into the first layer of oForm.previewLayer and strips
        /// the rest of that section. Labels, chart, chart values and query are emptied so that only
        /// the area style remains. Zoom and scale limits are widened to 0 and 1.7e+308. Colors,
        /// sizes and rotation are then recomputed from their text forms through the WinForms
        /// helpers.
        /// </summary>
        protected internal override void UpdatePreview(
                                                      )
        {
            LegendAreaTab self;

            self = this;
            // The preview control stays disabled whenever previewLayer holds no layer, and this method
            // then returns without writing anything; it is re-enabled only once a layer is there
            // to receive the section.
            self.oForm.tmrLegendFormPreview.Enabled = false;
            if ( self.oForm.previewLayer.IsEmpty )
                return;
            self.oForm.tmrLegendFormPreview.Enabled = true;

            DRAROVEL_Layer layer;
            DRAROVEL_ParamsSectionVector section;

            // Requires Items[0] to be a DRAROVEL_Layer whose Params is a
            // DRAROVEL_ParamsSectionVector; otherwise the as casts yield null and the following
            // lines throw NullReferenceException.
            layer = self.oForm.previewLayer.Items[0] as DRAROVEL_Layer;
            section = layer.Params as DRAROVEL_ParamsSectionVector;
            // The controller writes into the section first, and the assignments after it override
            // whatever it wrote for those properties.
            self.oArea.SectionWrite( section ) ;
            section.Labels.Value           = "";
            section.Labels.Field           = "";
            section.Render.Chart           = "";
            section.Chart.Values           = "";
            section.Query                  = "";
            // A minimum of 0 and a maximum of 1.7e+308, close to double.MaxValue, leave no zoom or
            // scale range outside the layer's limits.
            layer.Params.MinZoom  = 0;
            layer.Params.MaxZoom  = 1.7e+308;
            layer.Params.MinScale = 0;
            layer.Params.MaxScale = 1.7e+308;
            // Each value is rebuilt from its current value and its text form. The size calls also
            // pass the preview layer as IGIS_Viewer, with a last argument of 360 for symbol size
            // and 180 for outline width.
            section.Area.Color             = LorlaRel.RENNORIX.WinForms.__Global.normalize_color( section.Area.Color              , section.Area.ColorAsText );
            section.Area.OutlineColor      = LorlaRel.RENNORIX.WinForms.__Global.normalize_color( section.Area.OutlineColor       , section.Area.OutlineColorAsText );
            section.Area.SymbolSize        = LorlaRel.RENNORIX.WinForms.__Global.normalize_size( self.oForm.previewLayer as IGIS_Viewer, section.Area.SymbolSize, section.Area.SymbolSizeAsText, 360 ) ;
            section.Area.OutlineWidth      = LorlaRel.RENNORIX.WinForms.__Global.normalize_size( self.oForm.previewLayer as IGIS_Viewer, section.Area.OutlineWidth, section.Area.OutlineWidthAsText, 180 ) ;
            section.Area.SymbolRotate      = LorlaRel.RENNORIX.WinForms.__Global.normalize_angle( section.Area.SymbolRotate       , section.Area.SymbolRotateAsText );
        }

        protected internal override void PreparePreview(
                                                         IGIS_Viewer _viewer
                                                        )
        {
            LegendAreaTab self;

            self = this;
            // Passes the viewer on to the controller unchanged.
            self.oArea.PreparePreview( _viewer );
        }

        /// <summary>
        /// Handles controller callbacks. Unless blockedUpdates() returns true, it first saves the
        /// controls and refreshes the preview. The switch on _e.Code runs either way: 60 goes to
        /// doDefaultUpdate, 100 to the fill enable rules and 130 to the outline enable rules. Any
        /// other code gets only the save and preview.
        /// </summary>
        internal void doCallback ( object _sender,
                                   DRAROVEL_ControlLegendCallbackEventArgs _e
                                  )
        {
            LegendAreaTab self;

            self = this;
            if ( !self.blockedUpdates() ) {
                self.saveData();
                self.UpdatePreview();
            }

            switch (_e.Code) {
                case 60 :
                    self.doDefaultUpdate ();
                    break;
                case 100 :
                    self.doPatternUpdate ();
                    break;
                case 130 :
                    self.doOutlinePatternUpdate ();
                    break;

            }
        }

        /// <summary>
        /// The three change handlers ignore _sender and only forward to oArea; any saving or
        /// preview follows from what oArea does next.
        /// </summary>
        internal void doPatternChange (object _sender   )
        {
            oArea.DoPatternChange();
        }

        internal void doOutlinePatternChange (object _sender   )
        {
            oArea.DoOPatternChange();
        }

        internal void doControlChange (object _sender   )
        {
            oArea.DoControlChange();
        }

        #region Constructors

        /// <summary>
        /// Only passes the context, controller and form to base; the controls are not made until
        /// doCreate.
        /// </summary>
        public LegendAreaTab (DRAROVEL_PvlContext _context,
                    DRAROVEL_ControlLegendFormMVC _mvc,
                    DRAROVEL_ControlLegendForm _form
                   ) : base( _context, _mvc, _form)
        {}
        #endregion

        /// <summary>
        /// Returns the shared MetaClass.Instance rather than a new meta object.
        /// </summary>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            return LegendAreaTab.MetaClass.Instance;
        }

        #region MetaClass

        /// <summary>
        /// Meta description for LegendAreaTab, with one shared instance that reports the type and
        /// builds new tabs.
        /// </summary>
        public class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
        {
            public static readonly MetaClass Instance;

            protected internal MetaClass (
                                         ) {}

            /// <summary>
            /// The static constructor creates Instance once, before MetaClass is first used.
            /// </summary>
            static MetaClass ()
            {
                Instance = new MetaClass();
            }

            public override System.Type ActualType ()
            {
                return typeof( LegendAreaTab );
            }

            /// <summary>
            /// Factory that takes the same three arguments as the public constructor and returns
            /// the tab as object.
            /// </summary>
            public object @new (
                                DRAROVEL_PvlContext _context,
                                DRAROVEL_ControlLegendFormMVC _mvc,
                                DRAROVEL_ControlLegendForm _form
                               )
            {
                return new LegendAreaTab( _context, _mvc, _form );
            }
        }
        #endregion
        internal void doDefaultUpdate (
                           )
        {
        }

        /// <summary>
        /// Enables or disables the fill controls from oArea.ParamsArea.Symbol and Bitmap. Branches
        /// are checked in order, so a listed symbol wins over a bitmap. Font, CGM, SVG or line-type
        /// symbols enable everything, and a picture disables only color. With none of these
        /// symbols, a non-empty bitmap disables all four pairs; otherwise color stays enabled and
        /// gap, rotate and size are disabled.
        /// </summary>
        internal void doPatternUpdate (
                           )
        {
            DRAROVEL_SymbolAbstract symbol;
            bool isFont;
            bool isCgm;
            bool isSvg;
            bool isPicture;
            bool isLine;
            
            symbol = oArea.ParamsArea.Symbol;
            
            // Each test is false for a null symbol, so with no symbol the choice falls to the
            // bitmap and default branches.
            isFont = symbol != null
                && symbol is DRAROVEL_SymbolFont;
            isCgm = symbol != null
                && symbol is DRAROVEL_SymbolCGM;
            isSvg = symbol != null
                && symbol is DRAROVEL_SymbolSVG;
            isPicture = symbol != null
                && symbol is DRAROVEL_SymbolPicture;
            // For the fill, hatch symbols count as line-type symbols. The outline check in
            // doOutlinePatternUpdate does not include them.
            isLine = symbol != null
                && (symbol is DRAROVEL_SymbolLine || symbol is DRAROVEL_SymbolLineEx == true || symbol is DRAROVEL_SymbolHatch
                                                        == true);
                                                        
            bool hasBitmap;
            // hasBitmap is only consulted when no listed symbol type matched.
            hasBitmap = (((DRAROVEL_Bitmap.IsNilOrEmpty(oArea.ParamsArea.Bitmap) == false)));
            
            if ((isFont || isCgm || isSvg) || isLine == true) {
                lblColor.Enabled = true;
                cmbColor.Enabled = true;
                lblSymbolGap.Enabled = true;
                cmbSymbolGap.Enabled = true;
                lblSymbolRotate.Enabled = true;
                cmbSymbolRotate.Enabled = true;
                lblSymbolSize.Enabled = true;
                cmbSymbolSize.Enabled = true;
            }
            else if (isPicture) {
                // A picture symbol keeps its own colors, so the color pair is off while gap,
                // rotate and size stay on.
                lblColor.Enabled = false;
                cmbColor.Enabled = false;
                lblSymbolGap.Enabled = true;
                cmbSymbolGap.Enabled = true;
                lblSymbolRotate.Enabled = true;
                cmbSymbolRotate.Enabled = true;
                lblSymbolSize.Enabled = true;
                cmbSymbolSize.Enabled = true;
            }
            else if (hasBitmap) {
                lblColor.Enabled = false;
                cmbColor.Enabled = false;
                lblSymbolGap.Enabled = false;
                cmbSymbolGap.Enabled = false;
                lblSymbolRotate.Enabled = false;
                cmbSymbolRotate.Enabled = false;
                lblSymbolSize.Enabled = false;
                cmbSymbolSize.Enabled = false;
            }
            else {
                // Example: no symbol and an empty bitmap end up here, leaving only the color pair
                // enabled.
                lblColor.Enabled = true;
                cmbColor.Enabled = true;
                lblSymbolGap.Enabled = false;
                cmbSymbolGap.Enabled = false;
                lblSymbolRotate.Enabled = false;
                cmbSymbolRotate.Enabled = false;
                lblSymbolSize.Enabled = false;
                cmbSymbolSize.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same ordered rules to the outline, read from OutlineSymbol and
        /// OutlineBitmap, and adds the outline pattern pair. That pair is disabled whenever a
        /// listed symbol or picture is chosen, and enabled in the bitmap and default cases.
        /// </summary>
        internal void doOutlinePatternUpdate (
                           )
        {
            DRAROVEL_SymbolAbstract symbol;
            bool isFont;
            bool isCgm;
            bool isSvg;
            bool isPicture;
            bool isLine;
            
            symbol = oArea.ParamsArea.OutlineSymbol;
            
            isFont = symbol != null
                && symbol is DRAROVEL_SymbolFont;
            isCgm = symbol != null
                && symbol is DRAROVEL_SymbolCGM;
            isSvg = symbol != null
                && symbol is DRAROVEL_SymbolSVG;
            isPicture = symbol != null
                && symbol is DRAROVEL_SymbolPicture;
            // Because hatch is not part of this test, an outline hatch symbol falls through to the
            // picture, bitmap or default branch.
            isLine = symbol != null
                && (symbol is DRAROVEL_SymbolLine || symbol is DRAROVEL_SymbolLineEx == true) ;
                                                        
            bool hasBitmap;
            hasBitmap = (((DRAROVEL_Bitmap.IsNilOrEmpty(oArea.ParamsArea.OutlineBitmap) == false)));
            
            if ((isFont || isCgm || isSvg) || isLine == true) {
                lblOColor.Enabled = true;
                cmbOColor.Enabled = true;
                lblOPattern.Enabled = false;
                cmbOPattern.Enabled = false;
                lblOSymbolGap.Enabled = true;
                cmbOSymbolGap.Enabled = true;
                lblOSymbolRotate.Enabled = true;
                cmbOSymbolRotate.Enabled = true;
            }
            else if (isPicture) {
                lblOColor.Enabled = false;
                cmbOColor.Enabled = false;
                lblOPattern.Enabled = false;
                cmbOPattern.Enabled = false;
                lblOSymbolGap.Enabled = true;
                cmbOSymbolGap.Enabled = true;
                lblOSymbolRotate.Enabled = true;
                cmbOSymbolRotate.Enabled = true;
            }
            else if (hasBitmap) {
                // A bitmap with no listed symbol keeps the pattern pair on and turns color, gap
                // and rotate off.
                lblOColor.Enabled = false;
                cmbOColor.Enabled = false;
                lblOPattern.Enabled = true;
                cmbOPattern.Enabled = true;
                lblOSymbolGap.Enabled = false;
                cmbOSymbolGap.Enabled = false;
                lblOSymbolRotate.Enabled = false;
                cmbOSymbolRotate.Enabled = false;
            }
            else {
                // Example: no outline symbol and an empty outline bitmap enable color and pattern,
                // and disable gap and rotate.
                lblOColor.Enabled = true;
                cmbOColor.Enabled = true;
                lblOPattern.Enabled = true;
                cmbOPattern.Enabled = true;
                lblOSymbolGap.Enabled = false;
                cmbOSymbolGap.Enabled = false;
                lblOSymbolRotate.Enabled = false;
                cmbOSymbolRotate.Enabled = false;
            }
        }

        /// <summary>
        /// False by default and set to true once in initData after the four offset-position items
        /// are added. It is never reset here, so those items are added only once for the life of
        /// the tab.
        /// </summary>
        private bool offsetPositionFilled;
    }
}
