/*
 * Builds, lays out and binds a legend-form tab that edits the pixel settings of a layer: colour
 * offsets, brightness and contrast, display flags, band and page choice, and a grid of transparent
 * colour ranges. doCreate creates the controls, Place positions them and then calls initData,
 * which reads the current values from the pixel MVC object and attaches every change handler. User
 * edits flow back through saveData, which writes all control values into mvcPixel.ParamsPixel, and
 * UpdatePreview, which copies those parameters onto the first layer of the form's preview. Band
 * and page combos store values offset by one from their item index, and the zone grid keeps its
 * captions in row 1 with data from row 2. A callback code of 1 from the MVC rebuilds the whole
 * section by re-reading it and running initData again.
 */
namespace Internal {
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.PVL;
    using System;
    using System.Drawing;
    using LorlaRel.RTL;
    using __Global = LorlaRel.RENNORIX.__Global;
    using RtlGlobal = LorlaRel.RTL.__Global;

    #pragma warning disable 1591

    /// <summary>
    /// Tab panel whose state lives in mvcPixel.ParamsPixel; the controls only show that state,
    /// filled by initData and read back by saveData.
    /// </summary>
    internal class LegendPixelTab : DRAROVEL_PvlPanelLegendFormCT
    {
        #region Private (private)

            /// <summary>
            /// Pixel part of the legend MVC, taken from oMVC.Pixel in initData; every save, preview
            /// and change handler goes through it, so it must be set before any of them run.
            /// </summary>
            private DRAROVEL_ControlLegendFormMVC_Pixel mvcPixel ;
            /// <summary>
            /// Reentrancy flag for doGridEndEdit, set while that handler writes cells and saves, so
            /// a nested end-edit during that time returns at once.
            /// </summary>
            private bool inEndEdit ;
            /// <summary>
            /// Text of the grid cell as it was when editing began, written back by doGridEndEdit
            /// when the new hex text does not parse as a colour.
            /// </summary>
            private string editOldValue ;
            private DRAROVEL_PvlGroupBox gpbColors ;
            private DRAROVEL_PvlGroupBox gpbBands ;
            private DRAROVEL_PvlGroupBox gpbTransparency ;
            private DRAROVEL_PvlLabel lblRed ;
            private DRAROVEL_PvlLabel lblGreen ;
            private DRAROVEL_PvlLabel lblBlue ;
            private DRAROVEL_PvlEdit edtRed ;
            private DRAROVEL_PvlEdit edtGreen ;
            private DRAROVEL_PvlEdit edtBlue ;
            /// <summary>
            /// Numeric validators for the red, green and blue edits, obtained from
            /// DRAROVEL_PvlEditHelper.zz; initData limits each to -100..100 and saveData floors
            /// their values to integers.
            /// </summary>
            private IGIS_ValueValidator vvRed ;
            private IGIS_ValueValidator vvGreen ;
            private IGIS_ValueValidator vvBlue ;
            private DRAROVEL_PvlLabel lblBrightness ;
            private DRAROVEL_PvlLabel lblContrast ;
            private DRAROVEL_PvlEdit edtBrightness ;
            private DRAROVEL_PvlEdit edtContrast ;
            /// <summary>
            /// Validators for brightness and contrast, with the same -100..100 range and flooring
            /// as the colour ones.
            /// </summary>
            private IGIS_ValueValidator vvBrightness ;
            private IGIS_ValueValidator vvContrast ;
            private DRAROVEL_PvlCheckBox chkInversion ;
            private DRAROVEL_PvlCheckBox chkGrayScale ;
            private DRAROVEL_PvlCheckBox chkHistogram ;
            private DRAROVEL_PvlCheckBox chkContrastEnhanced ;
            private DRAROVEL_PvlLabel lblRedBand ;
            private DRAROVEL_PvlLabel lblGreenBand ;
            private DRAROVEL_PvlLabel lblBlueBand ;
            /// <summary>
            /// Band selectors filled by fillBandsCombo with an off item, a default item and one
            /// item per band, so a stored band value is always the item index minus one.
            /// </summary>
            private DRAROVEL_PvlComboBox cmbRedBand ;
            private DRAROVEL_PvlComboBox cmbGreenBand ;
            private DRAROVEL_PvlComboBox cmbBlueBand ;
            private DRAROVEL_PvlLabel lblAlphaBand ;
            private DRAROVEL_PvlComboBox cmbAlphaBand ;
            private DRAROVEL_PvlLabel lblPage ;
            /// <summary>
            /// One item per page of the layer, labelled from 1; the stored page number is the item
            /// index plus one.
            /// </summary>
            private DRAROVEL_PvlComboBox cmbPage ;
            /// <summary>
            /// Zone grid with four columns: start colour as ARGB, its hex text, stop colour as
            /// ARGB, its hex text. Row 1 holds the column captions and each row from 2 on is one
            /// zone.
            /// </summary>
            private DRAROVEL_PvlGrid grdZones ;
            /// <summary>
            /// Icon buttons beside the grid; delete is enabled only after a zone is added or a cell
            /// edit ends, and disabled again on clear, reset or when only the caption row is left.
            /// </summary>
            private DRAROVEL_PvlIconButton btnAddZone ;
            private DRAROVEL_PvlIconButton btnDeleteZone ;
            private DRAROVEL_PvlIconButton btnClearZones ;
            private DRAROVEL_PvlCheckBox chkShowLegend ;
            private DRAROVEL_PvlButton btnReset ;

        #endregion //Private

        #region Protected (protected)

            /// <summary>
            /// Creates every control once, parenting each to the context of its group box, or to
            /// the tab itself for the three group boxes, the reset button and the legend check box.
            /// No sizes, captions or values are set here; Place and initData do that, in that
            /// order.
            /// </summary>
            protected internal override void doCreate(DRAROVEL_PvlContext _context ) {
                LegendPixelTab self = this;
                base.doCreate( _context )   ;
                gpbColors = new DRAROVEL_PvlGroupBox( self.Context ) ;
                lblRed = new DRAROVEL_PvlLabel( gpbColors.Context ) ;
                lblGreen = new DRAROVEL_PvlLabel( gpbColors.Context ) ;
                lblBlue = new DRAROVEL_PvlLabel( gpbColors.Context ) ;
                edtRed = new DRAROVEL_PvlEdit( gpbColors.Context ) ;
                edtGreen = new DRAROVEL_PvlEdit( gpbColors.Context ) ;
                edtBlue = new DRAROVEL_PvlEdit( gpbColors.Context ) ;
                vvRed = DRAROVEL_PvlEditHelper.zz( edtRed ) ;
                vvGreen = DRAROVEL_PvlEditHelper.zz( edtGreen ) ;
                vvBlue = DRAROVEL_PvlEditHelper.zz( edtBlue ) ;
                lblBrightness = new DRAROVEL_PvlLabel( gpbColors.Context ) ;
                lblContrast = new DRAROVEL_PvlLabel( gpbColors.Context ) ;
                edtBrightness = new DRAROVEL_PvlEdit( gpbColors.Context ) ;
                edtContrast = new DRAROVEL_PvlEdit( gpbColors.Context ) ;
                vvBrightness = DRAROVEL_PvlEditHelper.zz( edtBrightness ) ;
                vvContrast = DRAROVEL_PvlEditHelper.zz( edtContrast ) ;
                chkInversion = new DRAROVEL_PvlCheckBox( gpbColors.Context ) ;
                chkGrayScale = new DRAROVEL_PvlCheckBox( gpbColors.Context ) ;
                chkHistogram = new DRAROVEL_PvlCheckBox( gpbColors.Context ) ;
                chkContrastEnhanced = new DRAROVEL_PvlCheckBox( gpbColors.Context ) ;
                gpbBands = new DRAROVEL_PvlGroupBox( self.Context ) ;
                lblRedBand = new DRAROVEL_PvlLabel( gpbBands.Context ) ;
                lblGreenBand = new DRAROVEL_PvlLabel( gpbBands.Context ) ;
                lblBlueBand = new DRAROVEL_PvlLabel( gpbBands.Context ) ;
                cmbRedBand = new DRAROVEL_PvlComboBox( gpbBands.Context ) ;
                cmbGreenBand = new DRAROVEL_PvlComboBox( gpbBands.Context ) ;
                cmbBlueBand = new DRAROVEL_PvlComboBox( gpbBands.Context ) ;
                lblAlphaBand = new DRAROVEL_PvlLabel( gpbBands.Context ) ;
                cmbAlphaBand = new DRAROVEL_PvlComboBox( gpbBands.Context ) ;
                lblPage = new DRAROVEL_PvlLabel( gpbBands.Context ) ;
                cmbPage = new DRAROVEL_PvlComboBox( gpbBands.Context ) ;
                gpbTransparency = new DRAROVEL_PvlGroupBox( self.Context ) ;
                grdZones = new DRAROVEL_PvlGrid( gpbTransparency.Context ) ;
                btnAddZone = new DRAROVEL_PvlIconButton( gpbTransparency.Context ) ;
                btnDeleteZone = new DRAROVEL_PvlIconButton( gpbTransparency.Context ) ;
                btnClearZones = new DRAROVEL_PvlIconButton( gpbTransparency.Context ) ;
                btnReset = new DRAROVEL_PvlButton( self.Context ) ;
                chkShowLegend = new DRAROVEL_PvlCheckBox( self.Context ) ;
            }

            /// <summary>
            /// Stacks the three group boxes vertically, lays out their children in up to three
            /// columns sized iWidthThird1, iWidthThird2 and iWidthThird3, then shrinks each box to
            /// fit. Each box is first placed with a provisional height of 200 and then cut to the
            /// bottom of its lowest child plus the vertical margin. It ends by calling initData, so
            /// loading depends on the layout being done.
            /// </summary>
            public override void Place(
                int       width  ,
                int       height ,
                DRAROVEL_PvlControl before ,
                int       hspace ,
                DRAROVEL_PvlControl above ,
                int       vspace
            ) {
                LegendPixelTab self = this   ;
                base.Place( width , height , before , hspace , above , vspace )   ;
                // The colours box spans the tab width less one horizontal margin; null before and
                // above put it at the tab's margins, and the later boxes pass the box above them
                // so they follow it downward.
                gpbColors.Place(
                    width -  self.Context.HMargin ,
                    200 , null , 0 , null ,  self.Context.VMargin
                )   ;
                // c is reassigned to the context of each group box in turn, so margins and spacing
                // inside a box come from that box.
                DRAROVEL_PvlContext c = gpbColors.Context   ;
                // Labels form the top row; each edit goes below the label of its column by passing
                // that label as the above control.
                lblRed.Place(
                    iWidthThird1 , 0 , null , c.HMargin , null , c.VMargin
                )   ;
                lblGreen.Place(
                    iWidthThird2 , 0 , lblRed , c.HSpace , null , c.VMargin
                )   ;
                lblBlue.Place(
                    iWidthThird3 , 0 , lblGreen , c.HSpace , null , c.VMargin
                )   ;
                edtRed.Place(
                    iWidthThird1 ,   0   , null , c.HMargin , lblRed , c.VSpace
                )   ;
                edtGreen.Place(
                    iWidthThird2 ,   0   , edtRed , c.HSpace , lblGreen , c.VSpace
                )   ;
                edtBlue.Place(
                    iWidthThird3 , 0 , edtGreen ,  c.VSpace , lblBlue , c.VSpace
                )   ;
                // The brightness and contrast row uses only the first two columns, hanging below
                // the red and green edits.
                lblBrightness.Place(
                    iWidthThird1 ,   0   , null , c.HMargin , edtRed , c.VSpace
                )   ;
                lblContrast.Place(
                    iWidthThird2 , 0 , lblBrightness , c.HSpace , edtGreen , c.VSpace
                )   ;
                edtBrightness.Place(
                    iWidthThird1 ,   0   , null , c.HMargin , lblBrightness , c.VSpace
                )   ;
                edtContrast.Place(
                    iWidthThird2 , 0 , edtBrightness , c.HSpace , lblContrast , c.VSpace
                )   ;
                // The check boxes form a row of three below the brightness and contrast edits, and
                // the fourth wraps to a new row under the first.
                chkInversion.Place(
                    iWidthThird1 , 0 , null , c.HMargin , edtBrightness , c.VSpace
                )   ;
                chkGrayScale.Place(
                    iWidthThird2 , 0 , chkInversion , c.HSpace , edtContrast , c.VSpace
                )   ;
                chkHistogram.Place(
                    iWidthThird3 , 0 , chkGrayScale ,c.HSpace , edtContrast , c.VSpace
                )   ;
                chkContrastEnhanced.Place(
                    iWidthThird1 , 0 , null , c.HMargin , chkInversion , c.VSpace
                )   ;
                // Height is the bottom of the last row plus the margin: with
                // chkContrastEnhanced.Top 150, Height 20 and VMargin 8, the box becomes 178 high
                // instead of the provisional 200.
                gpbColors.Height =
                    chkContrastEnhanced.Top +  chkContrastEnhanced.Height +  c.VMargin
                ;
                // The bands box takes gpbColors.Width so all three boxes share one width, and is
                // placed under the colours box after that box has been shrunk.
                gpbBands.Place(
                    gpbColors.Width , 200 , null , 0 ,  gpbColors ,  self.Context.VSpace
                )   ;
                c = gpbBands.Context   ;
                lblRedBand.Place(
                    iWidthThird1 , 0 , null , c.HMargin , null , c.VMargin
                )   ;
                lblGreenBand.Place(
                    iWidthThird2 , 0 , lblRedBand ,c.HSpace , null , c.VMargin
                )   ;
                lblBlueBand.Place(
                    iWidthThird3 , 0 , lblGreenBand , c.HSpace , null , c.VMargin
                )   ;
                cmbRedBand.Place(
                    iWidthThird1 , 0   , null , c.HMargin , lblRedBand , c.VSpace
                )   ;
                cmbGreenBand.Place(
                    iWidthThird2 , 0 , cmbRedBand , c.HSpace , lblGreenBand , c.VSpace
                )   ;
                cmbBlueBand.Place(
                    iWidthThird3 , 0 , cmbGreenBand , c.VSpace , lblBlueBand , c.VSpace
                )   ;
                // Alpha band and page share a second row, below the red and green band combos.
                lblAlphaBand.Place(
                    iWidthThird1 ,   0   , null , c.HMargin , cmbRedBand , c.VSpace
                )   ;
                lblPage.Place(
                    iWidthThird2 , 0 , lblAlphaBand , c.HSpace , cmbGreenBand , c.VSpace
                )   ;
                cmbAlphaBand.Place(
                    iWidthThird1 ,   0   , null , c.HMargin , lblAlphaBand , c.VSpace
                )   ;
                cmbPage.Place(
                    iWidthThird2 , 0 , cmbAlphaBand , c.HSpace ,lblPage , c.VSpace
                )   ;
                // The box bottom is measured from the alpha band combo, the first control of the
                // last row.
                gpbBands.Height =
                    cmbAlphaBand.Top +  cmbAlphaBand.Height +  c.VMargin
                ;
                gpbTransparency.Place(
                    gpbColors.Width , 200 , null , 0 , gpbBands , self.Context.VSpace
                )   ;
                c = gpbTransparency.Context   ;
                // The zone buttons are square, taking their width from their own Height, and
                // stacked in one column; they pass the horizontal margin negated, where the other
                // controls pass a positive margin or spacing.
                btnAddZone.Place(
                    btnAddZone.Height , 0 , null , -c.HMargin , null , c.VMargin
                )   ;
                btnDeleteZone.Place(
                    btnDeleteZone.Height , 0 , null , -c.HMargin , btnAddZone , c.VSpace
                )   ;
                btnClearZones.Place(
                    btnClearZones.Height , 0 , null , -c.HMargin , btnDeleteZone , c.VSpace
                )   ;
                // Grid width leaves room for both margins, the button column and one spacing: box
                // width 400, HMargin 8, button width 24 and VSpace 4 give 400 - 16 - 24 - 4 = 356.
                // Its height is fixed at 100.
                grdZones.Place(
                    gpbTransparency.Width - 2 * c.HMargin - btnAddZone.Width - c.VSpace , 100 , null , c.HMargin , null , c.VMargin
                )   ;
                // Only the grid is measured for the transparency box height, not the button
                // column.
                gpbTransparency.Height = grdZones.Top + grdZones.Height + c.VMargin  ;
                // The reset button takes two thirds of the third column width, rounded, so a third
                // column of 120 gives 80; like the zone buttons it passes a negated margin.
                btnReset.Place( (int)RtlGlobal.RoundS( iWidthThird3 * 2 / 3.0 ) , 0 , null , -self.Context.HMargin , gpbTransparency , self.Context.VSpace )   ;
                // The show-in-legend check box spans the first two columns and is placed below the
                // transparency box, like the reset button.
                chkShowLegend.Place( iWidthThird1 + iWidthThird2 , 0 , null , self.Context.HMargin , gpbTransparency , self.Context.VSpace )   ;
                // The tab's own height ends one vertical margin below the check box.
                self.Height = chkShowLegend.Top + chkShowLegend.Height + self.Context.VMargin   ;
                // Data is loaded only after layout, because initData sizes the grid columns from
                // grdZones.Width.
                initData()   ;
            }

            /// <summary>
            /// Copies every control value into mvcPixel.ParamsPixel, then rebuilds the zone list
            /// from the grid rows. It runs after each zone action and grid edit, and from
            /// doLegendCallback when updates are not blocked.
            /// </summary>
            protected internal override void saveData() {
                base.saveData()   ;
                // With no sections there is nothing to write, so only the base part is saved.
                if ( oMVC.SectionCount == 0 ) {
                    return   ;
                }
                mvcPixel.ParamsPixel.ShowLegend =
                    chkShowLegend.Checked   ;
                // Validator values are floored to integers by FloorS, so 12.7 is stored as 12.
                mvcPixel.ParamsPixel.Red =
                    RtlGlobal.FloorS( vvRed.Value )   ;
                mvcPixel.ParamsPixel.Green =
                    RtlGlobal.FloorS( vvGreen.Value )   ;
                mvcPixel.ParamsPixel.Blue =
                    RtlGlobal.FloorS( vvBlue.Value )   ;
                mvcPixel.ParamsPixel.Brightness =
                    RtlGlobal.FloorS( vvBrightness.Value )   ;
                mvcPixel.ParamsPixel.Contrast =
                    RtlGlobal.FloorS( vvContrast.Value )   ;
                // Item 0 of a band combo is the off entry and item 1 the default entry, so
                // subtracting one stores -1 for off, 0 for default and k for band k, which sits at
                // item k + 1.
                mvcPixel.ParamsPixel.RedBand =
                    cmbRedBand.ItemIndex - 1   ;
                mvcPixel.ParamsPixel.GreenBand =
                    cmbGreenBand.ItemIndex - 1   ;
                mvcPixel.ParamsPixel.BlueBand =
                    cmbBlueBand.ItemIndex - 1   ;
                mvcPixel.ParamsPixel.AlphaBand =
                    cmbAlphaBand.ItemIndex - 1   ;
                // Page items start at 0 for page 1, so the stored page is one based: item 2 stores
                // page 3.
                mvcPixel.ParamsPixel.Page =
                    cmbPage.ItemIndex + 1   ;
                mvcPixel.ParamsPixel.Inversion =
                    chkInversion.Checked   ;
                mvcPixel.ParamsPixel.GrayScale =
                    chkGrayScale.Checked   ;
                mvcPixel.ParamsPixel.Histogram =
                    chkHistogram.Checked   ;
                mvcPixel.ParamsPixel.ContrastEnhanced =
                    chkContrastEnhanced.Checked   ;
                // The zone list is rebuilt from scratch on every save, so after this point the
                // grid is its only source.
                mvcPixel.ParamsPixel.TransparentZones.Clear()   ;
                // Rows 2 to RowsCount inclusive are scanned, skipping caption row 1; last is
                // incremented once so i != last stops after RowsCount, and nothing runs when
                // RowsCount is below 2.
                int last = grdZones.RowsCount ;
                { Int32 i = 2 ; if ( i <= last ) for (++ last; i != last; ++ i ) {
                    // A row becomes a zone only when both hex text columns, 2 and 4, are
                    // non-empty; rows with either one blank are skipped.
                    if (
                        !RtlGlobal.IsStringEmpty(
                            RtlGlobal.VarToString(
                                grdZones.get_Cell( 2 , i )
                            )
                        ) &&
                        !RtlGlobal.IsStringEmpty(
                            RtlGlobal.VarToString(
                                grdZones.get_Cell( 4 , i )
                            )
                        )
                        ) {
                        // The zone is built from the ARGB values in columns 1 and 3, each read as
                        // a 64-bit number and cast to 32 bits, and kept in the list as the string
                        // from AsString, the form initData parses back with FromString.
                        mvcPixel.ParamsPixel.TransparentZones.Add( new DRAROVEL_PixelTransparentZone { FromColorStart =
                            DRAROVEL_Color.FromARGB(
                                (
                                    UInt32
                                )(
                                    RtlGlobal.VarToUInt64( grdZones.get_Cell( 1 , i ) )
                                )
                            ) , FromColorStop =
                            DRAROVEL_Color.FromARGB(
                                (
                                    UInt32
                                )(
                                    RtlGlobal.VarToUInt64( grdZones.get_Cell( 3 , i ) )
                                )
                            )
                        } .AsString( ) )   ;
                    }
                } }
            }

            /// <summary>
            /// Binds the tab to the MVC: fetches the section and pixel objects, registers the
            /// legend callback, sets captions, validator ranges and handlers, fills the combos and
            /// the grid, and loads each value from mvcPixel.ParamsPixel. It runs at the end of
            /// Place and again from rebuildSection.
            /// </summary>
            protected internal override
                void initData(
                )  {
                LegendPixelTab self = this   ;
                base.initData()   ;
                // Updates stay locked for the whole setup, and the finally block releases the lock
                // even if loading throws; doLegendCallback saves and refreshes only when
                // blockedUpdates() returns false.
                self.lockUpdates( )   ;
                try {
                    oSection = oMVC.Section   ;
                    mvcPixel = oMVC.Pixel   ;
                    // The callback routes MVC notifications to doLegendCallback, where code 1
                    // triggers a section rebuild.
                    mvcPixel.Callback =
                        new DRAROVEL_ControlLegendCallbackEvent(
                            doLegendCallback
                        )   ;
                    gpbColors.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_TAB_COLORS
                        )   ;
                    lblRed.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_RED
                        )   ;
                    lblGreen.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_GREEN
                        )   ;
                    lblBlue.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_BLUE
                        )   ;
                    edtRed.OnChange =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    // Each colour offset is limited to -100..100 by its validator.
                    vvRed.MinValue = -100 ;
                    vvRed.MaxValue = 100  ;
                    edtGreen.OnChange =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    vvGreen.MinValue = -100 ;
                    vvGreen.MaxValue = 100  ;
                    edtBlue.OnChange =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    vvBlue.MinValue = -100 ;
                    vvBlue.MaxValue = 100  ;
                    lblBrightness.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_BRIGHTNESS
                        )   ;
                    lblContrast.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_CONTRAST
                        )   ;
                    edtBrightness.OnChange =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    vvBrightness.MinValue = -100 ;
                    vvBrightness.MaxValue = 100  ;
                    edtContrast.OnChange =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    vvContrast.MinValue = -100 ;
                    vvContrast.MaxValue = 100  ;
                    chkInversion.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_INVERSION
                        )   ;
                    chkInversion.OnClick =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    chkGrayScale.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_GRAYSCALE
                        )   ;
                    chkGrayScale.OnClick =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    chkHistogram.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_HISTOGRAM
                        )   ;
                    chkHistogram.OnClick =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    chkContrastEnhanced.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_CONTRASTENHANCED
                        )   ;
                    chkContrastEnhanced.OnClick =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    // Values are loaded after the handlers are attached, so each control already
                    // has doControlChange set when its value is assigned here.
                    vvRed.Value =
                        mvcPixel.ParamsPixel.Red   ;
                    vvGreen.Value =
                        mvcPixel.ParamsPixel.Green   ;
                    vvBlue.Value =
                        mvcPixel.ParamsPixel.Blue   ;
                    vvBrightness.Value =
                        mvcPixel.ParamsPixel.Brightness   ;
                    vvContrast.Value =
                        mvcPixel.ParamsPixel.Contrast   ;
                    chkInversion.Checked =
                        mvcPixel.ParamsPixel.Inversion   ;
                    chkGrayScale.Checked =
                        mvcPixel.ParamsPixel.GrayScale   ;
                    chkHistogram.Checked =
                        mvcPixel.ParamsPixel.Histogram   ;
                    chkContrastEnhanced.Checked =
                        mvcPixel.ParamsPixel.ContrastEnhanced   ;
                    gpbBands.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_TAB_BANDS
                        )   ;
                    lblRedBand.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_REDBAND
                        )   ;
                    lblGreenBand.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_GREENBAND
                        )   ;
                    lblBlueBand.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_BLUEBAND
                        )   ;
                    // The band combos are filled before their indexes are set below;
                    // fillBandsCombo leaves each on the default item until then.
                    fillBandsCombo( cmbRedBand )   ;
                    fillBandsCombo( cmbGreenBand )   ;
                    fillBandsCombo( cmbBlueBand )   ;
                    fillBandsCombo( cmbAlphaBand )   ;
                    lblAlphaBand.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_ALPHABAND
                        )   ;
                    lblPage.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_PAGE
                        )   ;
                    // The page list is filled inside BeginUpdate and EndUpdate with labels 1 to
                    // PageCount and item 0 selected; the loop adds nothing when PageCount is 0.
                    cmbPage.BeginUpdate( )   ;
                    // The layer is cast with "as" and dereferenced directly, so this page expects
                    // oMVC.Layer to be a DRAROVEL_LayerPixel; any other type would throw here.
                    int last = (
                        ( this.oMVC.Layer ) as DRAROVEL_LayerPixel
                    ).PageCount - 1 ;
                    { Int32 i = 0 ; if ( i <= last ) for (++ last; i != last; ++ i ) cmbPage.ItemsAdd(
                            RtlGlobal.IntToStr(
                                i + 1
                            )
                        )  ; } cmbPage.ItemIndex = 0     ;
                    cmbPage.EndUpdate( )   ;
                    cmbPage.OnChange =
                        new DRAROVEL_PvlEvent(
                            doControlChange
                        )   ;
                    // Reverse of the mapping in saveData: a stored band of -1 selects item 0
                    // (off), 0 selects item 1 (default), and band k selects item k + 1.
                    cmbRedBand.ItemIndex =
                        mvcPixel.ParamsPixel.RedBand + 1   ;
                    cmbGreenBand.ItemIndex =
                        mvcPixel.ParamsPixel.GreenBand + 1   ;
                    cmbBlueBand.ItemIndex =
                        mvcPixel.ParamsPixel.BlueBand + 1   ;
                    cmbAlphaBand.ItemIndex =
                        mvcPixel.ParamsPixel.AlphaBand + 1   ;
                    // A stored page of 1 selects item 0.
                    cmbPage.ItemIndex =
                        mvcPixel.ParamsPixel.Page - 1   ;
                    gpbTransparency.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_TRANSPARENCY
                        )   ;
                    // The three zone buttons take their icons from the form's image list, at
                    // indexes 0, 1 and 2.
                    btnAddZone.IconsList = oForm.iiIcons   ;
                    btnAddZone.IconIndex = 0            ;
                    btnAddZone.OnClick =
                        new DRAROVEL_PvlEvent(
                            doAddZoneClick
                        )   ;
                    btnDeleteZone.IconsList = oForm.iiIcons   ;
                    btnDeleteZone.IconIndex = 1            ;
                    // Delete starts disabled even when zones are loaded below; adding a zone or
                    // finishing a grid edit enables it.
                    btnDeleteZone.Enabled = false          ;
                    btnDeleteZone.OnClick =
                        new DRAROVEL_PvlEvent(
                            doDeleteZoneClick
                        )   ;
                    btnClearZones.IconsList = oForm.iiIcons   ;
                    btnClearZones.IconIndex = 2            ;
                    btnClearZones.OnClick =
                        new DRAROVEL_PvlEvent(
                            doClearZonesClick
                        )   ;
                    // Four columns: start colour, its hex text, stop colour, its hex text. The row
                    // added next is the caption row.
                    grdZones.AddColumn( )            ;
                    grdZones.AddColumn( )            ;
                    grdZones.AddColumn( )            ;
                    grdZones.AddColumn( )            ;
                    grdZones.AddRow( )               ;
                    // The colour columns each take a quarter of the grid width, the first hex
                    // column one pixel less, and the last hex column fills what remains: a width
                    // of 356 gives 89, 88 and 89, with the rest to column 4.
                    grdZones[ 1 ].Width =
                        RtlGlobal.FloorS(
                            grdZones.Width / 4.0
                        )   ;
                    grdZones[ 2 ].Width =
                        grdZones[ 1 ].Width -
                        1   ;
                    grdZones[ 3 ].Width =
                        grdZones[ 1 ].Width   ;
                    grdZones[ 4 ].FitWidth =
                        true   ;
                    grdZones[ 1 ].FieldType =
                        DRAROVEL_PvlGridColumnType.Color   ;
                    grdZones[ 2 ].FieldType =
                        DRAROVEL_PvlGridColumnType.String   ;
                    grdZones[ 3 ].FieldType =
                        DRAROVEL_PvlGridColumnType.Color   ;
                    grdZones[ 4 ].FieldType =
                        DRAROVEL_PvlGridColumnType.String   ;
                    // ColumnsHeader set to First makes row 1 the header, which is why data rows
                    // start at 2 here and in saveData.
                    grdZones.ColumnsHeader =
                        DRAROVEL_PVlGridHeader.First   ;
                    // Caption cells use _rsrcna, where the control captions use _rsrc.
                    grdZones.set_Cell(
                        1 , 1 ,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            __Global.GIS_RS_LEGEND_PRM_FROMCOLOR
                        )
                    )   ;
                    grdZones.set_Cell(
                        2 , 1 ,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            __Global.GIS_RS_COLOR_CONTROL_HEX
                        )
                    )   ;
                    grdZones.set_Cell(
                        3 , 1 ,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            __Global.GIS_RS_LEGEND_PRM_TOCOLOR
                        )
                    )   ;
                    grdZones.set_Cell(
                        4 , 1 ,
                        LorlaRel.RENNORIX.__Global._rsrcna(
                            __Global.GIS_RS_COLOR_CONTROL_HEX
                        )
                    )   ;
                    // Zone i goes to grid row i + 2, and a row is added whenever i exceeds
                    // RowsCount - 2, meaning that row does not exist yet: with only the caption
                    // row (RowsCount 1), zone 0 adds row 2.
                    last =
                        mvcPixel.ParamsPixel.TransparentZones.Count - 1 ;
                    { Int32 i = 0 ; if ( i <= last ) for (++ last; i != last; ++ i ) {
                        if (
                            i >
                            grdZones.RowsCount - 2
                            ) {
                            grdZones.AddRow( )   ;
                        }
                        // Each stored zone string is parsed back into a zone, and its start and
                        // stop colours are written both as ARGB numbers and as hex text so each
                        // colour column agrees with its text column.
                        DRAROVEL_PixelTransparentZone zone = new DRAROVEL_PixelTransparentZone( ) ; zone.FromString(
                            mvcPixel.ParamsPixel.TransparentZones[ i ] )                          ;
                        grdZones.set_Cell(
                            1 , i + 2 ,
                             zone.
                            FromColorStart.
                                                      ToARGB( )
                        )   ;
                        grdZones.set_Cell(
                            2 , i + 2 ,
                             zone.
                            FromColorStart.
                                                      ToString( true , false )
                        )   ;
                        grdZones.set_Cell(
                            3 , i + 2 ,
                             zone.
                            FromColorStop.
                                                      ToARGB( )
                        )   ;
                        grdZones.set_Cell(
                            4 , i + 2 ,
                             zone.
                            FromColorStop.
                                                      ToString( true , false )
                        )   ;
                    } }
                    // The caption cell at column 1, row 1 becomes the active cell.
                    grdZones.ActiveCell =
                        new Point( 1 , 1 )   ;
                    // The edit handlers are attached only after the grid is filled.
                    grdZones.EndEditEvent =
                        new TNotifyEvent(
                            doGridEndEdit
                        );
                    grdZones.BeginEditEvent =
                        new TNotifyEvent(
                            doGridBeginEdit
                        );
                    btnReset.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_BTN_RESET
                        )   ;
                    btnReset.OnClick =
                        new DRAROVEL_PvlEvent(
                            doResetClick
                        )   ;
                    chkShowLegend.Caption =
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND
                        )   ;
                    chkShowLegend.Checked =
                        mvcPixel.ParamsPixel.ShowLegend   ;
                }
                finally {
                    self.unlockUpdates(
                    )   ;
                }
            }

            /// <summary>
            /// Reports whether a preview is available by asking mvcPixel.
            /// </summary>
            protected internal override bool fget_HasPreview(
            ) {
                bool res = mvcPixel.HasPreview   ;
                return res   ;
            }

            /// <summary>
            /// Applies the current pixel parameters to the first layer of the form's preview. The
            /// preview timer is switched off first and back on only when the preview holds a layer,
            /// so with an empty preview it stays off.
            /// </summary>
            protected internal override void UpdatePreview(
            ) {
                oForm.tmrLegendFormPreview.Enabled = false   ;
                if ( oForm.previewLayer.IsEmpty ) {
                    return   ;
                }
                oForm.tmrLegendFormPreview.Enabled = true    ;
                // Item 0 is cast to a pixel layer and dereferenced without a check, so the
                // preview's first layer is expected to be one.
                DRAROVEL_LayerPixel layer =
                    ( oForm.previewLayer.Items[ 0 ] ) as DRAROVEL_LayerPixel   ;
                // When the page or any band differs from the preview layer, the preview is
                // prepared again and item 0 is read again afterwards; other settings such as
                // colour or contrast skip this and are only written into the existing layer below.
                if (
                    layer.Params.Pixel.Page !=
                    mvcPixel.ParamsPixel.Page
                    ||
                    layer.Params.Pixel.AlphaBand !=
                    mvcPixel.ParamsPixel.AlphaBand
                    ||
                    layer.Params.Pixel.RedBand !=
                    mvcPixel.ParamsPixel.RedBand
                    ||
                    layer.Params.Pixel.GreenBand !=
                    mvcPixel.ParamsPixel.GreenBand
                    ||
                    layer.Params.Pixel.BlueBand !=
                    mvcPixel.ParamsPixel.BlueBand
                    ) {
                    mvcPixel.PreparePreview(
                         oForm.previewLayer
                    )   ;
                    layer =
                        ( oForm.previewLayer.Items[ 0 ] ) as DRAROVEL_LayerPixel   ;
                }
                DRAROVEL_ParamsSectionPixel sectionParams =
                    layer.Params   ;
                // SectionWrite fills the layer's parameters from the MVC state.
                mvcPixel.SectionWrite(
                    sectionParams
                )   ;
                DRAROVEL_ParamsSectionPixel previewParams = layer.Params   ;
                // The zoom and scale limits are widened to 0..1.7e308 after writing, so the
                // preview layer gets the widest range whatever limits SectionWrite copied.
                previewParams.MinZoom = 0.0       ;
                previewParams.MaxZoom = 1.7e308   ;
                previewParams.MinScale = 0.0      ;
                previewParams.MaxScale = 1.7e308   ;
            }

            /// <summary>
            /// Passes the viewer to mvcPixel to prepare the preview; UpdatePreview calls the same
            /// mvcPixel method with the form's preview layer when the page or bands change.
            /// </summary>
            protected internal override void PreparePreview(
                 IGIS_Viewer viewer
            ) {
                mvcPixel.PreparePreview(
                    viewer
                );
            }

        #endregion //Protected

        #region Internal (internal)

            /// <summary>
            /// Handles notifications from mvcPixel. Code 1 rebuilds the section first; for every
            /// code, the data is then saved and the preview refreshed unless blockedUpdates()
            /// reports true.
            /// </summary>
            internal void doLegendCallback(
                object _sender , DRAROVEL_ControlLegendCallbackEventArgs _args
            ) {
                LegendPixelTab self = this   ;
                switch ( _args.Code ) {
                    case 1 :
                    rebuildSection( )   ;
                    break   ;
                }
                if (
                    !
                    self.blockedUpdates( )
                ) {
                    saveData( )   ;
                    UpdatePreview( )   ;
                }
            }

            /// <summary>
            /// Empties the zone grid, disables delete and asks mvcPixel to reset. Unlike the other
            /// zone actions it does not call saveData or UpdatePreview itself.
            /// </summary>
            internal void doResetClick(
                object _sender
            ) {
                grdZones.Clear( )   ;
                btnDeleteZone.Enabled = false    ;
                mvcPixel.DoReset( )   ;
            }

            /// <summary>
            /// Appends a zone with light gray as both start and stop, written as ARGB and hex so
            /// the row passes the non-empty check in saveData, then saves, refreshes the preview
            /// and enables delete.
            /// </summary>
            internal void doAddZoneClick(
                object _sender
            ) {
                grdZones.AddRow( )   ;
                // After AddRow, RowsCount is the number of the new last row, so all four writes
                // target it.
                grdZones.set_Cell(
                    1 , grdZones.RowsCount ,
                                        DRAROVEL_Color.
                    LightGray.
                                              ToARGB( )
                )   ;
                grdZones.set_Cell(
                    2 , grdZones.RowsCount ,
                                        DRAROVEL_Color.
                    LightGray.
                                              ToString( true , false )
                )   ;
                grdZones.set_Cell(
                    3 , grdZones.RowsCount ,
                                        DRAROVEL_Color.
                    LightGray.
                                              ToARGB( )
                )   ;
                grdZones.set_Cell(
                    4 , grdZones.RowsCount ,
                                        DRAROVEL_Color.
                    LightGray.
                                              ToString( true , false )
                )   ;
                saveData( )   ;
                UpdatePreview( )   ;
                btnDeleteZone.Enabled = true    ;
            }

            /// <summary>
            /// Deletes the row of the active cell; with no active row, a Y of -1, it shows an error
            /// and returns without changing anything.
            /// </summary>
            internal void doDeleteZoneClick(
                object _sender
            ) {
                LegendPixelTab self = this     ;
                if (
                    grdZones.ActiveCell.Y == -1
                    ) {
                    DRAROVEL_PvlMessages.ShowError(
                        LorlaRel.RENNORIX.__Global._rsrc(
                            __Global.GIS_RS_ERR_TRANSPARENCY_NO_ZONES
                        ) ,
                        self.Context
                    )   ;
                    return   ;
                }
                grdZones.DeleteRow(
                    grdZones.ActiveCell.Y
                )   ;
                // Saving right after the delete keeps the zone list in step with the grid; when
                // only the caption row remains (RowsCount 1), delete is disabled.
                saveData( )   ;
                if (
                    grdZones.RowsCount == 1
                    ) {
                    btnDeleteZone.Enabled = false   ;
                }
                UpdatePreview( )   ;
                // Focus returns to the grid so another row can be picked.
                grdZones.SetFocus( )   ;
            }

            /// <summary>
            /// Clears the grid, disables delete, then saves and refreshes so the zone list and the
            /// preview follow the cleared grid.
            /// </summary>
            internal void doClearZonesClick(
                object _sender
            ) {
                grdZones.Clear( )   ;
                btnDeleteZone.Enabled = false    ;
                saveData( )   ;
                UpdatePreview( )   ;
            }

            /// <summary>
            /// Records the active cell's text before editing so doGridEndEdit can put it back when
            /// the new value is rejected.
            /// </summary>
            internal void doGridBeginEdit(
                object _sender
            ) {
                editOldValue =
                    RtlGlobal.VarToString(
                        grdZones.get_Cell(
                            grdZones.ActiveCell.X ,
                            grdZones.ActiveCell.Y
                        )
                    )   ;
            }

            /// <summary>
            /// Keeps the colour and hex columns of a row in step after an edit. Columns pair as 1
            /// with 2 and 3 with 4: an edited colour column writes its hex text one column to the
            /// right, an edited hex column writes its ARGB value one column to the left. It then
            /// saves, refreshes the preview and enables delete.
            /// </summary>
            internal void doGridEndEdit(
                object _sender
            ) {
                LegendPixelTab self = this ;
                DRAROVEL_Color color = default( DRAROVEL_Color ) ;
                String value                  ;
                // Nothing to sync when no cell is active.
                if ( !grdZones.IsActiveCell ) {
                    return   ;
                }
                // The flag makes a nested call return while this one is still running, for example
                // if the cell writes below raise the end-edit event again.
                if ( inEndEdit ) {return;}
                inEndEdit = true   ;
                value =
                    RtlGlobal.VarToString(
                        grdZones.get_Cell(
                            grdZones.ActiveCell.X ,
                            grdZones.ActiveCell.Y
                        )
                    )   ;
                if (
                    grdZones[ grdZones.ActiveCell.X ].FieldType ==
                    DRAROVEL_PvlGridColumnType.Color
                    ) {
                    // The colour cell holds a number; it is parsed as a 64-bit integer, cut to 32
                    // bits and formatted as hex text for the next column.
                    grdZones.set_Cell(
                         grdZones.ActiveCell.X + 1 , grdZones.ActiveCell.Y ,
                                             DRAROVEL_Color.
                        FromARGB(
                            (
                                UInt32
                            )(
                                RtlGlobal.StrToUInt64( value )
                            )
                        ).
                                                                 ToString( true , false )
                    )   ;
                }
                else {
                    // Hex text that does not parse restores the text saved in doGridBeginEdit and
                    // reports the rejected value; the colour column is left as it was.
                    if (
                        !DRAROVEL_Color.
                        TryFromString(
                            value ,
                            ref color
                        )
                        ) {
                        grdZones.set_Cell(
                            grdZones.ActiveCell.X , grdZones.ActiveCell.Y ,
                            editOldValue
                        )   ;
                        DRAROVEL_PvlMessages.ShowError(
                            RtlGlobal.Format(
                                LorlaRel.RENNORIX.__Global._rsrc(
                                    __Global.GIS_RS_ERR_WRONGVALUE
                                ) ,
                                new object[] { value }
                            ) ,
                            self.Context
                        )   ;
                    }
                    else {
                        // Valid hex text updates the ARGB value in the colour column to its left.
                        grdZones.set_Cell(
                            grdZones.ActiveCell.X - 1 , grdZones.ActiveCell.Y ,
                                                        color.
                            ToARGB( )
                        )   ;
                    }
                }
                // Saving follows both outcomes, so after a rejected edit the restored value is
                // what gets saved.
                saveData( )         ;
                UpdatePreview( )    ;
                // The flag is cleared only after saving and refreshing, so any end-edit raised
                // during them is ignored.
                inEndEdit = false  ;
                btnDeleteZone.Enabled = true    ;
            }

            /// <summary>
            /// Shared change handler for the edits, check boxes and combos; it only notifies
            /// mvcPixel.
            /// </summary>
            internal void doControlChange(
                object _sender
            ) {
                mvcPixel.DoControlChange();
            }

        #endregion //Internal

        #region .ctor
            /// <summary>
            /// Passes context, MVC and form to the base panel; the controls are created in
            /// doCreate, not here.
            /// </summary>
            public LegendPixelTab(DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form )
                : base(_context, _mvc, _form )
            {
            }
        #endregion

        #region meta
            /// <summary>
            /// Returns the shared MetaClass instance for this type.
            /// </summary>
            public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
            {
                return LegendPixelTab.MetaClass.Instance;
            }

            public new class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
            {
                public static readonly LegendPixelTab.MetaClass Instance = new LegendPixelTab.MetaClass();

                protected internal MetaClass() { }

                public override Type ActualType()
                {
                    return typeof(LegendPixelTab);
                }

                public object @new(DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form)
                {
                    return new LegendPixelTab(_context, _mvc, _form );
                }
            }
        #endregion

        #region Internal (internal)
            /// <summary>
            /// Fills one band combo with the off and default entries followed by band numbers 1 to
            /// BandsCount, selects default (item 1) and attaches doControlChange; a three-band
            /// layer gives off, default, 1, 2, 3.
            /// </summary>
            internal void fillBandsCombo(
                DRAROVEL_PvlComboBox combo
            ) {
                combo.BeginUpdate( )   ;
                combo.ItemsAdd(
                    LorlaRel.RENNORIX.__Global._rsrcna(
                        __Global.GIS_RS_LEGEND_PRM_OFF
                    )
                )   ;
                combo.ItemsAdd(
                    LorlaRel.RENNORIX.__Global._rsrcna(
                        __Global.GIS_RS_LEGEND_PRM_DEFAULT
                    )
                )   ;
                // The layer must be a DRAROVEL_LayerPixel, because the cast result is dereferenced
                // without a check. A layer with no bands gives just the two fixed items.
                int last = (
                    ( this.oMVC.Layer ) as DRAROVEL_LayerPixel
                ).BandsCount - 1 ;
                { Int32 i = 0 ; if ( i <= last ) for (++ last; i != last; ++ i ) combo.ItemsAdd(
                            RtlGlobal.IntToStr(
                                i + 1
                            )
                        )  ; } combo.ItemIndex = 1     ;
                combo.EndUpdate( )   ;
                // The change handler is attached after filling and selecting, so those steps run
                // before doControlChange is set on the combo.
                combo.OnChange =
                    new DRAROVEL_PvlEvent(
                        doControlChange
                    )   ;
            }
            /// <summary>
            /// Re-reads the pixel section and reloads the controls. The current section index is
            /// kept aside, set to -1 during SectionRead(false), initControl and initData, and put
            /// back at the end, so the caller's section selection is the same afterwards.
            /// </summary>
            internal void rebuildSection(
            )  {
                int sectionIndex = oMVC.SectionIndex ;
                oMVC.SectionIndex = -1             ;
                oMVC.Pixel.SectionRead(
                    false
                )   ;
                initControl( )   ;
                initData( )      ;
                oMVC.SectionIndex = sectionIndex   ;
            }
        #endregion //Internal
    }

    #pragma warning restore 1591

}
