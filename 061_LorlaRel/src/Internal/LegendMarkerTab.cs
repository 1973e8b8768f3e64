/*
 * Builds and runs one tab of a legend form that edits a vector layer's marker settings: marker
 * style, color, pattern, size, rotation and smart size, plus outline style, color, width and
 * pattern, and an include-in-legend flag. doCreate makes the controls, and Place lays them out and
 * then calls initData. initData loads values from the marker MVC and wires every combo's change
 * event to it. The MVC reports back through doCallback, which saves the controls into
 * ParamsMarker, rebuilds the preview layer, and enables or disables controls by symbol and bitmap
 * kind. lockUpdates around loading makes the blockedUpdates check in doCallback skip saving while
 * controls are still being filled.
 */
using System;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using __Global = LorlaRel.RENNORIX.__Global;

#pragma warning disable 1591

namespace Internal
{
    /// <summary>
    /// Panel tab holding the marker and outline group boxes; it works through oMVC, oForm and
    /// oSection from its base class and reads its marker settings from oMVC.Marker.
    /// </summary>
    internal class LegendMarkerTab : DRAROVEL_PvlPanelLegendFormCT
    {
        /// <summary>
        /// Marker part of the legend MVC, taken from oMVC.Marker in initData; it stays null until
        /// then, so saveData, UpdatePreview, fget_HasPreview and the two update methods need
        /// initData to have run first.
        /// </summary>
        private DRAROVEL_ControlLegendFormMVC_Marker markerMvc;

        /// <summary>
        /// Created on the tab's own context rather than inside a group box, and placed below the
        /// outline group.
        /// </summary>
        private DRAROVEL_PvlCheckBox chkShowLegend;

        /// <summary>
        /// Parent of the marker style, color, pattern, size, rotation and smart size controls,
        /// which are created on its Context.
        /// </summary>
        private DRAROVEL_PvlGroupBox gbMarker;

        /// <summary>
        /// Parent of the outline controls; stacked under gbMarker with the same width.
        /// </summary>
        private DRAROVEL_PvlGroupBox gbOutline;

        private DRAROVEL_PvlLabel lblStyle;

        /// <summary>
        /// Its bitmaps come from getBitmapMarker, and a change goes to doPatternChange rather than
        /// doControlChange.
        /// </summary>
        private DRAROVEL_PvlCustomBitmapComboBox cmbStyle;

        private DRAROVEL_PvlLabel lblColor;

        private DRAROVEL_PvlColorComboBox cmbColor;

        private DRAROVEL_PvlLabel lblPattern;

        private DRAROVEL_PvlCustomBitmapComboBox cmbPattern;

        private DRAROVEL_PvlLabel lblSize;

        private DRAROVEL_PvlSizeComboBox cmbSize;

        private DRAROVEL_PvlLabel lblSymbolRotate;

        /// <summary>
        /// Enabled only when the symbol is a font, CGM, SVG, line or picture symbol; see
        /// updateMarkerControls.
        /// </summary>
        private DRAROVEL_PvlRotationComboBox cmbSymbolRotate;

        private DRAROVEL_PvlLabel lblSmartSize;

        /// <summary>
        /// Filled with a different flag set from cmbSize, and initData ends by calling
        /// DoSmartSizeFieldChange after its value is loaded.
        /// </summary>
        private DRAROVEL_PvlSizeComboBox cmbSmartSize;

        private DRAROVEL_PvlLabel lblOutlineStyle;

        private DRAROVEL_PvlCustomBitmapComboBox cmbOutlineStyle;

        private DRAROVEL_PvlLabel lblOutlineColor;

        private DRAROVEL_PvlColorComboBox cmbOutlineColor;

        private DRAROVEL_PvlLabel lblOutlineWidth;

        private DRAROVEL_PvlSizeComboBox cmbOutlineWidth;

        private DRAROVEL_PvlLabel lblOutlinePattern;

        private DRAROVEL_PvlCustomBitmapComboBox cmbOutlinePattern;

        /// <summary>
        /// Creates every control before any layout; base.doCreate runs first, and each group box is
        /// made before the controls that take its Context as parent. Place reads all these fields,
        /// so it must follow this method.
        /// </summary>
        protected internal override void doCreate(DRAROVEL_PvlContext context)
        {
            LegendMarkerTab self = this;
            base.doCreate(context);
            gbMarker = new DRAROVEL_PvlGroupBox(self.Context);
            lblStyle = new DRAROVEL_PvlLabel(gbMarker.Context);
            lblColor = new DRAROVEL_PvlLabel(gbMarker.Context);
            lblPattern = new DRAROVEL_PvlLabel(gbMarker.Context);
            cmbStyle = new DRAROVEL_PvlCustomBitmapComboBox(gbMarker.Context);
            cmbColor = new DRAROVEL_PvlColorComboBox(gbMarker.Context);
            cmbPattern = new DRAROVEL_PvlCustomBitmapComboBox(gbMarker.Context);
            lblSize = new DRAROVEL_PvlLabel(gbMarker.Context);
            cmbSize = new DRAROVEL_PvlSizeComboBox(gbMarker.Context);
            lblSymbolRotate = new DRAROVEL_PvlLabel(gbMarker.Context);
            cmbSymbolRotate = new DRAROVEL_PvlRotationComboBox(gbMarker.Context);
            lblSmartSize = new DRAROVEL_PvlLabel(gbMarker.Context);
            cmbSmartSize = new DRAROVEL_PvlSizeComboBox(gbMarker.Context);
            gbOutline = new DRAROVEL_PvlGroupBox(self.Context);
            lblOutlineStyle = new DRAROVEL_PvlLabel(gbOutline.Context);
            cmbOutlineStyle = new DRAROVEL_PvlCustomBitmapComboBox(gbOutline.Context);
            lblOutlineColor = new DRAROVEL_PvlLabel(gbOutline.Context);
            cmbOutlineColor = new DRAROVEL_PvlColorComboBox(gbOutline.Context);
            lblOutlineWidth = new DRAROVEL_PvlLabel(gbOutline.Context);
            cmbOutlineWidth = new DRAROVEL_PvlSizeComboBox(gbOutline.Context);
            lblOutlinePattern = new DRAROVEL_PvlLabel(gbOutline.Context);
            cmbOutlinePattern = new DRAROVEL_PvlCustomBitmapComboBox(gbOutline.Context);
            chkShowLegend = new DRAROVEL_PvlCheckBox(self.Context);
        }

        /// <summary>
        /// Layout is built in two columns of controls inside each group box, using the widths iWidthThird1,
        /// iWidthThird2 and iWidthThird3. Each control is placed relative to a sibling, so the placement order
        /// matters.
        /// </summary>
        public override void Place(int width, int height, DRAROVEL_PvlControl xSibling, int xDelta, DRAROVEL_PvlControl ySibling, int yDelta)
        {
            LegendMarkerTab self = this;
            // The base places the panel itself; the marker group then takes the passed width minus
            // HMargin.
            base.Place(width, height, xSibling, xDelta, ySibling, yDelta);
            // 200 is only a provisional height; the group is resized once its last control is
            // placed.
            gbMarker.Place(width - self.Context.HMargin, 200, null, 0, null, self.Context.VMargin);
            DRAROVEL_PvlContext ctx = gbMarker.Context;
            // Top row: three labels side by side, each x-anchored to the previous one with HSpace;
            // the combos below use the label above as y-sibling and the combo to their left as
            // x-sibling.
            lblStyle.Place(iWidthThird1, 0, null, ctx.HMargin, null, ctx.VMargin);
            lblColor.Place(iWidthThird2, 0, lblStyle, ctx.HSpace, null, ctx.VMargin);
            lblPattern.Place(iWidthThird3, 0, lblColor, ctx.HSpace, null, ctx.VMargin);
            cmbStyle.Place(iWidthThird1, 0, null, ctx.HMargin, lblStyle, ctx.VSpace);
            // Called right after each top-row combo is placed and before any control anchors below
            // it.
            self.customComboBoxHeight(cmbStyle);
            cmbColor.Place(iWidthThird2, 0, cmbStyle, ctx.HSpace, lblColor, ctx.VSpace);
            self.customComboBoxHeight(cmbColor);
            cmbPattern.Place(iWidthThird3, 0, cmbColor, ctx.HSpace, lblPattern, ctx.VSpace);
            self.customComboBoxHeight(cmbPattern);
            // Second row: lblSize sits below cmbPattern and lblSymbolRotate below cmbColor;
            // cmbSymbolRotate is x-anchored to cmbSize but takes iWidthThird3 as its width.
            lblSize.Place(iWidthThird1, 0, null, ctx.HMargin, cmbPattern, ctx.VSpace);
            lblSymbolRotate.Place(iWidthThird2, 0, lblSize, ctx.HSpace, cmbColor, ctx.VSpace);
            cmbSize.Place(iWidthThird1, 0, null, ctx.HMargin, lblSize, ctx.VSpace);
            cmbSymbolRotate.Place(iWidthThird3, 0, cmbSize, ctx.HSpace, lblSymbolRotate, ctx.VSpace);
            // Third row holds only the smart size pair, in the first column.
            lblSmartSize.Place(iWidthThird1, 0, null, ctx.HMargin, cmbSize, ctx.VSpace);
            cmbSmartSize.Place(iWidthThird1, 0, null, ctx.HMargin, lblSmartSize, ctx.VSpace);
            // Fits the group to its content: for example, cmbSmartSize.Top 150, Height 22 and
            // VMargin 8 give 180. This must run before gbOutline is placed, since gbOutline
            // anchors below gbMarker.
            gbMarker.Height = cmbSmartSize.Top + cmbSmartSize.Height + ctx.VMargin;
            gbOutline.Place(gbMarker.Width, 200, null, 0, gbMarker, self.Context.VSpace);
            ctx = gbOutline.Context;
            // Same top-row scheme as the marker group; the width pair sits alone in the next row.
            lblOutlineStyle.Place(iWidthThird1, 0, null, ctx.HMargin, null, ctx.VMargin);
            lblOutlineColor.Place(iWidthThird2, 0, lblOutlineStyle, ctx.HSpace, null, ctx.VMargin);
            lblOutlinePattern.Place(iWidthThird3, 0, lblOutlineColor, ctx.HSpace, null, ctx.VMargin);
            cmbOutlineStyle.Place(iWidthThird1, 0, null, ctx.HMargin, lblOutlineStyle, ctx.VSpace);
            self.customComboBoxHeight(cmbOutlineStyle);
            cmbOutlineColor.Place(iWidthThird2, 0, cmbOutlineStyle, ctx.HSpace, lblOutlineColor, ctx.VSpace);
            self.customComboBoxHeight(cmbOutlineColor);
            cmbOutlinePattern.Place(iWidthThird3, 0, cmbOutlineColor, ctx.HSpace, lblOutlinePattern, ctx.VSpace);
            self.customComboBoxHeight(cmbOutlinePattern);
            lblOutlineWidth.Place(iWidthThird1, 0, null, ctx.HMargin, cmbOutlineStyle, ctx.VSpace);
            cmbOutlineWidth.Place(iWidthThird1, 0, null, ctx.HMargin, lblOutlineWidth, ctx.VSpace);
            // Same fit as the marker group, based on the width combo as the lowest control.
            gbOutline.Height = cmbOutlineWidth.Top + cmbOutlineWidth.Height + ctx.VMargin;
            // The check box spans the first two column widths and sits VMargin below the outline
            // group.
            chkShowLegend.Place(iWidthThird1 + iWidthThird2, 0, null, self.Context.HMargin, gbOutline, self.Context.VMargin);
            // The tab's height is taken from its lowest child, so this must come after every other
            // Place call.
            self.Height = chkShowLegend.Top + chkShowLegend.Height + self.Context.VMargin;
            // Loading data is part of placement, so every Place call reloads the controls from the
            // MVC.
            initData();
        }

        /// <summary>
        /// Copies each control's text value into markerMvc.ParamsMarker; the base saves first, and
        /// when the MVC has no sections nothing here is written.
        /// </summary>
        protected internal override void saveData()
        {
            base.saveData();
            if (oMVC.SectionCount == 0)
            {
                return;
            }
            markerMvc.ParamsMarker.ShowLegend = chkShowLegend.Checked;
            markerMvc.ParamsMarker.StyleAsText = cmbStyle.Value;
            markerMvc.ParamsMarker.PatternAsText = cmbPattern.Value;
            markerMvc.ParamsMarker.ColorAsText = cmbColor.Value;
            markerMvc.ParamsMarker.SymbolRotateAsText = cmbSymbolRotate.Value;
            markerMvc.ParamsMarker.SizeAsText = cmbSize.Value;
            markerMvc.ParamsMarker.SmartSizeAsText = cmbSmartSize.Value;
            markerMvc.ParamsMarker.OutlineStyleAsText = cmbOutlineStyle.Value;
            markerMvc.ParamsMarker.OutlineWidthAsText = cmbOutlineWidth.Value;
            markerMvc.ParamsMarker.OutlineColorAsText = cmbOutlineColor.Value;
            markerMvc.ParamsMarker.OutlinePatternAsText = cmbOutlinePattern.Value;
        }

        protected internal override void initData()
        {
            LegendMarkerTab self = this;
            base.initData();
            // Updates stay locked until the finally block; while locked, callbacks raised by the
            // loading below skip saveData and UpdatePreview in doCallback, but still run its
            // enable/disable switch.
            self.lockUpdates();
            try
            {
                // Section and marker are fetched again on each call, so each reload works on the
                // MVC's current section.
                oSection = oMVC.Section;
                markerMvc = oMVC.Marker;
                // Assigned rather than added, pointing the marker MVC at this tab's doCallback.
                markerMvc.Callback = new DRAROVEL_ControlLegendCallbackEvent(doCallback);
                gbMarker.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_TAB_MARKER);
                lblStyle.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_STYLE);
                lblPattern.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_PATTERN);
                lblColor.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_COLOR);
                // Marker style, pattern and color take field names from oForm.layerLegendMVC,
                // while the size, rotation and outline combos use oMVC.FieldNames;
                // cmbOutlinePattern gets no field list.
                cmbStyle.Fields.Assign(oForm.layerLegendMVC.FieldNames);
                cmbStyle.FillMarker(true);
                // Style and pattern changes both go to doPatternChange; color, size, rotation and
                // smart size go to doControlChange.
                cmbStyle.OnChange = new DRAROVEL_PvlEvent(doPatternChange);
                cmbStyle.GetBitmapEvent = new DRAROVEL_PvlComboBoxHelperGetBitmapEvent(getBitmapMarker);
                cmbPattern.Fields.Assign(oForm.layerLegendMVC.FieldNames);
                cmbPattern.FillPattern(true);
                cmbPattern.OnChange = new DRAROVEL_PvlEvent(doPatternChange);
                cmbPattern.GetBitmapEvent = new DRAROVEL_PvlComboBoxHelperGetBitmapEvent(getBitmapPattern);
                cmbColor.Fields.Assign(oForm.layerLegendMVC.FieldNames);
                cmbColor.Fill(true, true);
                cmbColor.OnChange = new DRAROVEL_PvlEvent(doControlChange);
                lblSize.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SIZE);
                lblSymbolRotate.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE);
                cmbSize.Fields.Assign(oMVC.FieldNames);
                cmbSize.Fill(true, false, true, true);
                cmbSize.OnChange = new DRAROVEL_PvlEvent(doControlChange);
                cmbSymbolRotate.Fields.Assign(oMVC.FieldNames);
                cmbSymbolRotate.Fill(true);
                cmbSymbolRotate.OnChange = new DRAROVEL_PvlEvent(doControlChange);
                lblSmartSize.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_SMART_SIZE);
                cmbSmartSize.Fields.Assign(oMVC.FieldNames);
                cmbSmartSize.Fill(false, false, true, false);
                cmbSmartSize.OnChange = new DRAROVEL_PvlEvent(doControlChange);
                // Stored values are assigned only after all marker combos are filled and hooked,
                // and any callback this triggers finds updates blocked.
                cmbStyle.Value = markerMvc.ParamsMarker.StyleAsText;
                cmbPattern.Value = markerMvc.ParamsMarker.PatternAsText;
                cmbColor.Value = markerMvc.ParamsMarker.ColorAsText;
                cmbSymbolRotate.Value = markerMvc.ParamsMarker.SymbolRotateAsText;
                cmbSize.Value = markerMvc.ParamsMarker.SizeAsText;
                cmbSmartSize.Value = markerMvc.ParamsMarker.SmartSizeAsText;
                gbOutline.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_TAB_OUTLINE);
                lblOutlineStyle.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_STYLE);
                lblOutlineColor.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_COLOR);
                lblOutlinePattern.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_PATTERN);
                cmbOutlineStyle.Fields.Assign(oMVC.FieldNames);
                // Outline style and pattern changes go to doOutlinePatternChange, while outline
                // color and width go to doControlChange.
                cmbOutlineStyle.FillStyle(true);
                cmbOutlineStyle.OnChange = new DRAROVEL_PvlEvent(doOutlinePatternChange);
                cmbOutlineStyle.GetBitmapEvent = new DRAROVEL_PvlComboBoxHelperGetBitmapEvent(getBitmapLine);
                cmbOutlineColor.Fields.Assign(oMVC.FieldNames);
                cmbOutlineColor.Fill(true, true);
                cmbOutlineColor.OnChange = new DRAROVEL_PvlEvent(doControlChange);
                cmbOutlinePattern.FillPattern(false);
                cmbOutlinePattern.OnChange = new DRAROVEL_PvlEvent(doOutlinePatternChange);
                cmbOutlinePattern.GetBitmapEvent = new DRAROVEL_PvlComboBoxHelperGetBitmapEvent(getBitmapPattern);
                lblOutlineWidth.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_WIDTH);
                cmbOutlineWidth.Fields.Assign(oMVC.FieldNames);
                cmbOutlineWidth.Fill(false, true, true, true);
                cmbOutlineWidth.OnChange = new DRAROVEL_PvlEvent(doControlChange);
                cmbOutlineStyle.Value = markerMvc.ParamsMarker.OutlineStyleAsText;
                cmbOutlineWidth.Value = markerMvc.ParamsMarker.OutlineWidthAsText;
                cmbOutlineColor.Value = markerMvc.ParamsMarker.OutlineColorAsText;
                cmbOutlinePattern.Value = markerMvc.ParamsMarker.OutlinePatternAsText;
                chkShowLegend.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);
                chkShowLegend.Checked = markerMvc.ParamsMarker.ShowLegend;
                // With all values in place, these three calls let the marker MVC react to the
                // loaded state; any callback that results still reaches the switch in doCallback,
                // which sets which controls are enabled.
                markerMvc.DoPatternChange();
                markerMvc.DoOPatternChange();
                markerMvc.DoSmartSizeFieldChange();
            }
            finally
            {
                // Unlocking in finally keeps an exception during loading from leaving the tab
                // blocked.
                self.unlockUpdates();
            }
        }

        protected internal override bool fget_HasPreview()
        {
            // Delegates to the marker MVC, so markerMvc must already be set by initData.
            bool result = markerMvc.HasPreview;
            return result;
        }

        protected internal override void UpdatePreview()
        {
            // The timer is switched off first, and with an empty preview layer it stays off and
            // nothing is written.
            oForm.tmrLegendFormPreview.Enabled = false;
            if (oForm.previewLayer.IsEmpty)
            {
                return;
            }
            oForm.tmrLegendFormPreview.Enabled = true;
            // The first preview item is used as the layer, and its Params as vector params; both
            // casts use as, so a non-matching item gives null here.
            DRAROVEL_Layer layer = oForm.previewLayer.Items[0] as DRAROVEL_Layer;
            DRAROVEL_ParamsSectionVector prms = layer.Params as DRAROVEL_ParamsSectionVector;
            // After SectionWrite fills prms from the marker settings, labels, chart and query are
            // cleared so the preview shows only the marker.
            markerMvc.SectionWrite(prms);
            prms.Labels.Value = "";
            prms.Labels.Field = "";
            prms.Render.Chart = "";
            prms.Chart.Values = "";
            prms.Query = "";
            DRAROVEL_ParamsSection section = layer.Params;
            // Zoom and scale limits are opened to 0 through 1.7E+308 so the preview draws at any
            // scale.
            section.MinZoom = 0.0;
            section.MaxZoom = 1.7E+308;
            section.MinScale = 0.0;
            section.MaxScale = 1.7E+308;
            // Color, size, outline width and angle are each normalised from their numeric and text
            // forms; size and outline width also take the preview viewer and the fixed numbers 480
            // and 180.
            prms.Marker.Color = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(prms.Marker.Color, prms.Marker.ColorAsText);
            prms.Marker.OutlineColor = LorlaRel.RENNORIX.WinForms.__Global.normalize_color(prms.Marker.OutlineColor, prms.Marker.OutlineColorAsText);
            prms.Marker.Size = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(oForm.previewLayer as IGIS_Viewer, prms.Marker.Size, prms.Marker.SizeAsText, 480);
            prms.Marker.OutlineWidth = LorlaRel.RENNORIX.WinForms.__Global.normalize_size(oForm.previewLayer as IGIS_Viewer, prms.Marker.OutlineWidth, prms.Marker.OutlineWidthAsText, 180);
            prms.Marker.SymbolRotate = LorlaRel.RENNORIX.WinForms.__Global.normalize_angle(prms.Marker.SymbolRotate, prms.Marker.SymbolRotateAsText);
        }

        protected internal override void PreparePreview(IGIS_Viewer viewer)
        {
            // Forwards the viewer the form supplies to the marker MVC.
            markerMvc.PreparePreview(viewer);
        }

        internal void doCallback(object sender, DRAROVEL_ControlLegendCallbackEventArgs e)
        {
            // Handles notifications from markerMvc. Unless updates are blocked, it saves the
            // controls first so the preview is built from the values just written. The switch
            // after that runs even while updates are blocked.
            LegendMarkerTab self = this;
            if (!self.blockedUpdates())
            {
                saveData();
                UpdatePreview();
            }
            switch (e.Code)
            {
                // Only codes 100 and 130 change enabled states; code 60 and any other code leave
                // the controls as they are.
                case 60:
                    doIgnore();
                    break;
                case 100:
                    updateMarkerControls();
                    updateOutlineControls();
                    break;
                case 130:
                    updateOutlineControls();
                    break;
            }
        }

        internal void doPatternChange(object sender)
        {
            // Forwarded to the marker MVC; reached from changes in cmbStyle and cmbPattern.
            markerMvc.DoPatternChange();
        }

        internal void doOutlinePatternChange(object sender)
        {
            // Forwarded to the marker MVC; reached from changes in cmbOutlineStyle and
            // cmbOutlinePattern.
            markerMvc.DoOPatternChange();
        }

        internal void doControlChange(object sender)
        {
            // Shared by the color, size, rotation, smart size, outline color and outline width
            // combos.
            markerMvc.DoControlChange();
        }

        /// <summary>
        /// Only passes its arguments to the base; the controls are made later in doCreate.
        /// </summary>
        public LegendMarkerTab(DRAROVEL_PvlContext context, DRAROVEL_ControlLegendFormMVC mvc, DRAROVEL_ControlLegendForm form)
            : base(context, mvc, form)
        {
        }

        public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
        {
            // Returns the single shared descriptor instead of creating a new one.
            return LegendMarkerTab.MetaClass.Instance;
        }

        public class MetaClass : DRAROVEL_PvlPanelLegendFormCT.MetaClass
        {
            public readonly static LegendMarkerTab.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new LegendMarkerTab.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(LegendMarkerTab);
            }

            public object @new(DRAROVEL_PvlContext _context, DRAROVEL_ControlLegendFormMVC _mvc, DRAROVEL_ControlLegendForm _form)
            {
                return new LegendMarkerTab(_context, _mvc, _form);
            }
        }

        /// <summary>
        /// Does nothing; doCallback calls it for code 60.
        /// </summary>
        internal void doIgnore()
        {
        }

        /// <summary>
        /// Sets which marker controls are enabled from the kind of ParamsMarker.Symbol, then from
        /// Bitmap. The branches are tried in order, so a symbol of any checked type wins over a
        /// bitmap. Font, CGM, SVG and line symbols allow color and rotation but not pattern, and a
        /// picture allows only rotation. With none of those, a non-empty Bitmap allows only
        /// pattern; otherwise color and pattern are on and rotation is off. For example, a null
        /// Symbol with an empty Bitmap gives the last case. Size and smart size are left as they
        /// are.
        /// </summary>
        internal void updateMarkerControls()
        {
            bool isFont;
            bool isCgm;
            bool isSvg;
            bool isPicture;
            bool isLine;
            // Each type check is guarded for null, so a null symbol sets all five flags false and
            // falls through to the bitmap test.
            DRAROVEL_SymbolAbstract symbol = markerMvc.ParamsMarker.Symbol;
            isFont = (symbol != null ? symbol is DRAROVEL_SymbolFont : false);
            isCgm = (symbol != null ? symbol is DRAROVEL_SymbolCGM : false);
            isSvg = (symbol != null ? symbol is DRAROVEL_SymbolSVG : false);
            isPicture = (symbol != null ? symbol is DRAROVEL_SymbolPicture : false);
            isLine = (symbol != null ? symbol is DRAROVEL_SymbolLine || symbol is DRAROVEL_SymbolLineEx : false);
            bool hasBitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(markerMvc.ParamsMarker.Bitmap);
            if (isFont || isCgm || isSvg || isLine)
            {
                lblColor.Enabled = true;
                cmbColor.Enabled = true;
                lblPattern.Enabled = false;
                cmbPattern.Enabled = false;
                lblSymbolRotate.Enabled = true;
                cmbSymbolRotate.Enabled = true;
            }
            else if (isPicture)
            {
                lblColor.Enabled = false;
                cmbColor.Enabled = false;
                lblPattern.Enabled = false;
                cmbPattern.Enabled = false;
                lblSymbolRotate.Enabled = true;
                cmbSymbolRotate.Enabled = true;
            }
            else if (hasBitmap)
            {
                lblColor.Enabled = false;
                cmbColor.Enabled = false;
                lblPattern.Enabled = true;
                cmbPattern.Enabled = true;
                lblSymbolRotate.Enabled = false;
                cmbSymbolRotate.Enabled = false;
            }
            else
            {
                lblColor.Enabled = true;
                cmbColor.Enabled = true;
                lblPattern.Enabled = true;
                cmbPattern.Enabled = true;
                lblSymbolRotate.Enabled = false;
                cmbSymbolRotate.Enabled = false;
            }
        }

        /// <summary>
        /// Same branch order as updateMarkerControls, but tests OutlineBitmap. Font, CGM, SVG and
        /// line symbols leave only outline color on, and a picture turns every outline control off.
        /// An outline bitmap enables all but color; otherwise all are on. For example, an SVG
        /// symbol with an outline bitmap set takes the first branch, so only color is enabled.
        /// </summary>
        internal void updateOutlineControls()
        {
            bool isFont;
            bool isCgm;
            bool isSvg;
            bool isPicture;
            bool isLine;
            DRAROVEL_SymbolAbstract symbol = markerMvc.ParamsMarker.Symbol;
            isFont = (symbol != null ? symbol is DRAROVEL_SymbolFont : false);
            isCgm = (symbol != null ? symbol is DRAROVEL_SymbolCGM : false);
            isSvg = (symbol != null ? symbol is DRAROVEL_SymbolSVG : false);
            isPicture = (symbol != null ? symbol is DRAROVEL_SymbolPicture : false);
            isLine = (symbol != null ? symbol is DRAROVEL_SymbolLine || symbol is DRAROVEL_SymbolLineEx : false);
            bool hasBitmap = !DRAROVEL_Bitmap.IsNilOrEmpty(markerMvc.ParamsMarker.OutlineBitmap);
            if (isFont || isCgm || isSvg || isLine)
            {
                lblOutlineStyle.Enabled = false;
                cmbOutlineStyle.Enabled = false;
                lblOutlineColor.Enabled = true;
                cmbOutlineColor.Enabled = true;
                lblOutlinePattern.Enabled = false;
                cmbOutlinePattern.Enabled = false;
                lblOutlineWidth.Enabled = false;
                cmbOutlineWidth.Enabled = false;
            }
            else if (isPicture)
            {
                lblOutlineStyle.Enabled = false;
                cmbOutlineStyle.Enabled = false;
                lblOutlineColor.Enabled = false;
                cmbOutlineColor.Enabled = false;
                lblOutlinePattern.Enabled = false;
                cmbOutlinePattern.Enabled = false;
                lblOutlineWidth.Enabled = false;
                cmbOutlineWidth.Enabled = false;
            }
            else if (hasBitmap)
            {
                lblOutlineStyle.Enabled = true;
                cmbOutlineStyle.Enabled = true;
                lblOutlineColor.Enabled = false;
                cmbOutlineColor.Enabled = false;
                lblOutlinePattern.Enabled = true;
                cmbOutlinePattern.Enabled = true;
                lblOutlineWidth.Enabled = true;
                cmbOutlineWidth.Enabled = true;
            }
            else
            {
                lblOutlineStyle.Enabled = true;
                cmbOutlineStyle.Enabled = true;
                lblOutlineColor.Enabled = true;
                cmbOutlineColor.Enabled = true;
                lblOutlinePattern.Enabled = true;
                cmbOutlinePattern.Enabled = true;
                lblOutlineWidth.Enabled = true;
                cmbOutlineWidth.Enabled = true;
            }
        }
    }
}
