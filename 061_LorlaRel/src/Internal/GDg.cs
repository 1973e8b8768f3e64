/*
 * Builds and runs the pixel-layer page of a legend form. The page is a WinForms panel with color
 * adjustments, band and page choices, transparency zones, a reset button and a legend check box,
 * all tied to the ParamsPixel of the controller taken in init. init must run first: it sets
 * mvcPixel and its callback, then calls initControls, which sizes the band and page lists from the
 * layer held by EgxM.ag7Q. Read copies ParamsPixel into the controls and Write copies them back.
 * UpdatePreview pushes the parameters into the first layer of EgxM.ig7M. Control events go to the
 * controller, whose callback doCallback runs a code-specific step and then Write and UpdatePreview
 * unless Tg7v() returns true.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using RennorixGlobal = LorlaRel.RENNORIX.__Global;
using RtlGlobal = LorlaRel.RTL.__Global;
using WinFormsGlobal = LorlaRel.RENNORIX.WinForms.__Global;

namespace Internal
{ 
    /// <summary>
    /// Pixel page of the legend form, built on ceZ; it keeps every control as a private field and
    /// the controller in mvcPixel.
    /// </summary>
    internal class GDg : ceZ  
    {
        /// <summary>
        /// mvcPixel is only assigned in init, so this must not be called before init has run.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            bool Result = mvcPixel.HasPreview;
            return Result;
        }

        /// <summary>
        /// Creates the whole page from top to bottom. A running top offset grows by each row's
        /// height plus a gap. Each group box first gets a placeholder height of kg7U(200) and is
        /// then resized to fit its last row. Panel.Height comes from the final offset. Inside a
        /// group the columns sit at kg7U(16), kg7U(136) and kg7U(256), and every control is placed
        /// through PlaceControl with the form's RightToLeft value.
        /// </summary>
        internal void initControls()
        {
            // Read once, then passed to every PlaceControl call and to each anchor choice below.
            var rtl = EgxM.RightToLeft;

            #region colors
            grpColors = new GroupBox();

            Panel.Controls.Add(grpColors);
            grpColors.Top = kg7U(4);
            grpColors.Height = kg7U(200);
            WinFormsGlobal.PlaceControl(rtl, null, grpColors, kg7U(8), kg7U(380));
            // Anchors the group to the side the layout starts from: right when right-to-left, left
            // otherwise.
            if (rtl == RightToLeft.Yes)
                grpColors.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                grpColors.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            grpColors.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_COLOR);

            lblRed = new Label();
            lblGreen = new Label();
            lblBlue = new Label();
            edtRed = new TextBox();
            edtGreen = new TextBox();
            edtBlue = new TextBox();
            lblBrightness = new Label();
            lblContrast = new Label();
            edtBrightness = new TextBox();
            edtContrast = new TextBox();
            chkInversion = new CheckBox();
            chkGrayscale = new CheckBox();
            chkHistogram = new CheckBox();
            chkContrastEnhanced = new CheckBox();

            // The group's layout is suspended while its children are added and placed, then
            // resumed without forcing a layout pass.
            grpColors.SuspendLayout();

            grpColors.Controls.Add(lblRed);
            grpColors.Controls.Add(lblGreen);
            grpColors.Controls.Add(lblBlue);
            grpColors.Controls.Add(edtRed);
            grpColors.Controls.Add(edtGreen);
            grpColors.Controls.Add(edtBlue);
            grpColors.Controls.Add(lblBrightness);
            grpColors.Controls.Add(lblContrast);
            grpColors.Controls.Add(edtBrightness);
            grpColors.Controls.Add(edtContrast);
            grpColors.Controls.Add(chkInversion);
            grpColors.Controls.Add(chkGrayscale);
            grpColors.Controls.Add(chkHistogram);
            grpColors.Controls.Add(chkContrastEnhanced);

            // First row of labels; the matching edit boxes go one label height plus kg7U(2) below
            // them.
            int top = kg7U(24);
            lblRed.Top = top;
            lblRed.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_RED);
            lblRed.Size = lblRed.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblRed, kg7U(16), lblRed.Width);

            lblGreen.Top = top;
            lblGreen.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_GREEN);
            lblGreen.Size = lblGreen.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblGreen, kg7U(136), lblGreen.Width);

            lblBlue.Top = top;
            lblBlue.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_BLUE);
            lblBlue.Size = lblBlue.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblBlue, kg7U(256), lblBlue.Width);

            // The edit row starts below the label row, measured from the red label's height.
            top = top + lblRed.Height + kg7U(2);
            edtRed.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, edtRed, kg7U(16), kg7U(107));
            // Each edit box gets a value validator limited to -100..+100. Write reads the
            // validator's Value, not the raw text, so the stored number comes through the
            // validator.
            vvsRed = new DRAROVEL_ValueValidatorEditHelper(edtRed);
            vvsRed.MinVal = -100;
            vvsRed.MaxVal = +100;
            // Any text edit notifies the controller through doControlChange.
            edtRed.TextChanged += doControlChange;

            edtGreen.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, edtGreen, kg7U(136), kg7U(107));
            vvsGreen = new DRAROVEL_ValueValidatorEditHelper(edtGreen);
            vvsGreen.MinVal = -100;
            vvsGreen.MaxVal = +100;
            edtGreen.TextChanged += doControlChange;

            edtBlue.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, edtBlue, kg7U(256), kg7U(107));
            vvsBlue = new DRAROVEL_ValueValidatorEditHelper(edtBlue);
            vvsBlue.MinVal = -100;
            vvsBlue.MaxVal = +100;
            edtBlue.TextChanged += doControlChange;

            // Brightness and contrast take the first two columns of a new row, kg7U(16) below the
            // color edits.
            top = top + edtRed.Height + kg7U(16);
            lblBrightness.Top = top;
            lblBrightness.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_BRIGHTNESS);
            lblBrightness.Size = lblBrightness.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblBrightness, kg7U(16), lblBrightness.Width);

            lblContrast.Top = top;
            lblContrast.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_CONTRAST);
            lblContrast.Size = lblContrast.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblContrast, kg7U(136), lblContrast.Width);

            top = top + lblBrightness.Height + kg7U(2);
            edtBrightness.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, edtBrightness, kg7U(16), kg7U(107));
            vvsBrightness = new DRAROVEL_ValueValidatorEditHelper(edtBrightness);
            vvsBrightness.MinVal = -100;
            vvsBrightness.MaxVal = +100;
            edtBrightness.TextChanged += doControlChange;

            edtContrast.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, edtContrast, kg7U(136), kg7U(107));
            vvsContrast = new DRAROVEL_ValueValidatorEditHelper(edtContrast);
            vvsContrast.MinVal = -100;
            vvsContrast.MaxVal = +100;
            edtContrast.TextChanged += doControlChange;

            // The inversion, grayscale and histogram check boxes share one row. The
            // contrast-enhanced box gets its own row and a wider slot of kg7U(139).
            top = top + edtContrast.Height + kg7U(6);
            chkInversion.Top = top;
            chkInversion.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_INVERSION);
            chkInversion.Size = chkInversion.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, chkInversion, kg7U(16), kg7U(107));
            // Check boxes report through Click rather than CheckedChanged, so setting Checked from
            // code in Read does not reach this handler.
            chkInversion.Click += doControlChange;

            chkGrayscale.Top = top;
            chkGrayscale.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_GRAYSCALE);
            chkGrayscale.Size = chkGrayscale.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, chkGrayscale, kg7U(136), kg7U(107));
            chkGrayscale.Click += doControlChange;

            chkHistogram.Top = top;
            chkHistogram.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_HISTOGRAM);
            chkHistogram.Size = chkHistogram.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, chkHistogram, kg7U(256), kg7U(107));
            chkHistogram.Click += doControlChange;

            top = top + chkHistogram.Height + kg7U(8);
            chkContrastEnhanced.Top = top;
            chkContrastEnhanced.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_CONTRASTENHANCED);
            chkContrastEnhanced.Size = chkContrastEnhanced.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, chkContrastEnhanced, kg7U(16), kg7U(139));
            chkContrastEnhanced.Click += doControlChange;
            grpColors.ResumeLayout(false);

            // Recomputes the group height from the last row: its top, plus its height, plus a
            // kg7U(16) bottom margin. This replaces the kg7U(200) placeholder.
            grpColors.Height = top + chkContrastEnhanced.Height + kg7U(16);
            #endregion colors
            #region bands
            // The band group starts kg7U(8) below the color group, so it depends on the height
            // just computed.
            top = grpColors.Top + grpColors.Height + kg7U(8);
            grpBands = new GroupBox();

            Panel.Controls.Add(grpBands);
            grpBands.Top = top;
            grpBands.Height = kg7U(200);
            WinFormsGlobal.PlaceControl(rtl, null, grpBands, kg7U(8), kg7U(380));
            if (rtl == RightToLeft.Yes)
                grpBands.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                grpBands.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            grpBands.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_BAND);

            lblRedBand = new Label();
            lblGreenBand = new Label();
            lblBlueBand = new Label();
            cmbRedBand = new ComboBox();
            cmbGreenBand = new ComboBox();
            cmbBlueBand = new ComboBox();
            lblAlphaBand = new Label();
            cmbAlphaBand = new ComboBox();
            lblPage = new Label();
            cmbPage = new ComboBox();

            grpBands.SuspendLayout();

            grpBands.Controls.Add(lblRedBand);
            grpBands.Controls.Add(lblGreenBand);
            grpBands.Controls.Add(lblBlueBand);
            grpBands.Controls.Add(cmbRedBand);
            grpBands.Controls.Add(cmbGreenBand);
            grpBands.Controls.Add(cmbBlueBand);
            grpBands.Controls.Add(lblAlphaBand);
            grpBands.Controls.Add(cmbAlphaBand);
            grpBands.Controls.Add(lblPage);
            grpBands.Controls.Add(cmbPage);

            top = kg7U(24);
            lblRedBand.Top = top;
            lblRedBand.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_REDBAND);
            lblRedBand.Size = lblRedBand.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblRedBand, kg7U(16), lblRedBand.Width);

            lblGreenBand.Top = top;
            lblGreenBand.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_GREENBAND);
            lblGreenBand.Size = lblGreenBand.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblGreenBand, kg7U(136), lblGreenBand.Width);

            lblBlueBand.Top = top;
            lblBlueBand.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_BLUEBAND);
            lblBlueBand.Size = lblBlueBand.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblBlueBand, kg7U(256), lblBlueBand.Width);

            top = top + lblRedBand.Height + kg7U(2);
            // Drop-down list style, so a band can be picked but not typed.
            cmbRedBand.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRedBand.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, cmbRedBand, kg7U(16), kg7U(107));
            cmbRedBand.BeginUpdate();
            // All four band lists (red, green, blue, alpha) use this layout: index 0 is the off
            // entry, index 1 the default entry, and index n+1 shows band number n. With BandsCount
            // 3 the list reads off, default, 1, 2, 3. Write stores SelectedIndex - 1, so off gives
            // -1, default gives 0 and band 2 gives 2; Read adds 1 back.
            cmbRedBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_OFF));
            cmbRedBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_DEFAULT));
            {
                // Adds one numbered entry per band of the layer held by EgxM.ag7Q, starting at 1.
                // With zero bands, only the two fixed entries remain.
                int count = (((DRAROVEL_LayerPixel)EgxM.ag7Q.Layer).BandsCount - 1) + 1;
                int i = 0;
                if (i != count)
                {
                    do
                    {
                        // Entry text is one-based, matching the value Write derives from its
                        // index.
                        cmbRedBand.Items.Add(RtlGlobal.IntToStr(i + 1));
                        i++;
                    }
                    while (i != count);
                }
            }
            // The list starts on the default entry.
            cmbRedBand.SelectedIndex = 1;
            cmbRedBand.EndUpdate();
            // The handler is attached only after the first selection is set, so filling the list
            // does not notify the controller.
            cmbRedBand.SelectedIndexChanged += doControlChange;

            // Same layout and entries as the red list, in the middle column.
            cmbGreenBand.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbGreenBand.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, cmbGreenBand, kg7U(136), kg7U(107));
            cmbGreenBand.BeginUpdate();
            cmbGreenBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_OFF));
            cmbGreenBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_DEFAULT));
            {
                int count = (((DRAROVEL_LayerPixel)EgxM.ag7Q.Layer).BandsCount - 1) + 1;
                int i = 0;
                if (i != count)
                {
                    do
                    {
                        cmbGreenBand.Items.Add(RtlGlobal.IntToStr(i + 1));
                        i++;
                    }
                    while (i != count);
                }
            }
            cmbGreenBand.SelectedIndex = 1;
            cmbGreenBand.EndUpdate();
            cmbGreenBand.SelectedIndexChanged += doControlChange;

            // Same layout and entries as the red list, in the third column.
            cmbBlueBand.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbBlueBand.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, cmbBlueBand, kg7U(256), kg7U(107));
            cmbBlueBand.BeginUpdate();
            cmbBlueBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_OFF));
            cmbBlueBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_DEFAULT));
            {
                int count = (((DRAROVEL_LayerPixel)EgxM.ag7Q.Layer).BandsCount - 1) + 1;
                int i = 0;
                if (i != count)
                {
                    do
                    {
                        cmbBlueBand.Items.Add(RtlGlobal.IntToStr(i + 1));
                        i++;
                    }
                    while (i != count);
                }
            }
            cmbBlueBand.SelectedIndex = 1;
            cmbBlueBand.EndUpdate();
            cmbBlueBand.SelectedIndexChanged += doControlChange;

            // Alpha and page share a row: alpha in the first column, page in the third, with the
            // middle column left empty.
            top = top + cmbRedBand.Height + kg7U(16);
            lblAlphaBand.Top = top;
            lblAlphaBand.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_ALPHABAND);
            lblAlphaBand.Size = lblAlphaBand.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblAlphaBand, kg7U(16), lblAlphaBand.Width);

            lblPage.Top = top;
            lblPage.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_PAGE);
            lblPage.Size = lblPage.PreferredSize;
            WinFormsGlobal.PlaceControl(rtl, null, lblPage, kg7U(256), lblPage.Width);

            // The combo row goes one page-label height plus kg7U(2) below the labels.
            top = top + lblPage.Height + kg7U(2);
            cmbAlphaBand.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAlphaBand.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, cmbAlphaBand, kg7U(16), kg7U(107));
            cmbAlphaBand.BeginUpdate();
            cmbAlphaBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_OFF));
            cmbAlphaBand.Items.Add(RennorixGlobal._rsrcna(RennorixGlobal.GIS_RS_LEGEND_PRM_DEFAULT));
            {
                int count = (((DRAROVEL_LayerPixel)EgxM.ag7Q.Layer).BandsCount - 1) + 1;
                int i = 0;
                if (i != count)
                {
                    do
                    {
                        cmbAlphaBand.Items.Add(RtlGlobal.IntToStr(i + 1));
                        i++;
                    }
                    while (i != count);
                }
            }
            // Unlike the color bands, alpha starts on the off entry.
            cmbAlphaBand.SelectedIndex = 0;
            cmbAlphaBand.EndUpdate();
            cmbAlphaBand.SelectedIndexChanged += doControlChange;

            cmbPage.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPage.Top = top;
            WinFormsGlobal.PlaceControl(rtl, null, cmbPage, kg7U(256), kg7U(107));
            // The page list holds only the numbers 1 to PageCount, with no off or default entries.
            // Write stores SelectedIndex + 1, so the first entry gives page 1.
            cmbPage.BeginUpdate();
            {
                int count = (((DRAROVEL_LayerPixel)EgxM.ag7Q.Layer).PageCount - 1) + 1;
                int i = 0;
                if (i != count)
                {
                    do
                    {
                        cmbPage.Items.Add(RtlGlobal.IntToStr(i + 1));
                        i++;
                    }
                    while (i != count);
                }
            }
            // Selects the first page only when one exists. With no pages the list has no
            // selection, and Write would store page 0.
            if (((DRAROVEL_LayerPixel)EgxM.ag7Q.Layer).PageCount > 0)
                cmbPage.SelectedIndex = 0;
            cmbPage.EndUpdate();
            cmbPage.SelectedIndexChanged += doControlChange;

            // Height is the last row's top, plus the list height, plus a kg7U(16) margin. Here it
            // is set before the layout resumes.
            grpBands.Height = top + cmbPage.Height + kg7U(16);
            grpBands.ResumeLayout(false);
            #endregion  bands
            #region transparency
            grpTransparency = new GroupBox();

            Panel.Controls.Add(grpTransparency);
            // Placed kg7U(8) below the band group, using that group's final height.
            grpTransparency.Top = grpBands.Top + grpBands.Height + kg7U(8);
            grpTransparency.Height = kg7U(200);
            WinFormsGlobal.PlaceControl(rtl, null, grpTransparency, kg7U(8), kg7U(380));
            if (rtl == RightToLeft.Yes)
                grpTransparency.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                grpTransparency.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            grpTransparency.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_TRANSPARENCY);

            // Two color previews hold the from and to colors of the zone being edited; the three
            // zeS buttons act on the zone list.
            clrZoneFrom = new DRAROVEL_ColorPreview();
            clrZoneTo = new DRAROVEL_ColorPreview();
            btnAddZone = new zeS();
            lstZones = new ListBox();
            btnDeleteZone = new zeS();
            btnClearZones = new zeS();

            grpTransparency.SuspendLayout();

            grpTransparency.Controls.Add(clrZoneFrom);
            grpTransparency.Controls.Add(clrZoneTo);
            grpTransparency.Controls.Add(btnAddZone);
            grpTransparency.Controls.Add(lstZones);
            grpTransparency.Controls.Add(btnDeleteZone);
            grpTransparency.Controls.Add(btnClearZones);

            top = kg7U(24);
            clrZoneFrom.Top = top;
            clrZoneFrom.Height = kg7U(21);
            // The from preview is shifted by an extra kg7U(29) so it starts where the zone list
            // does. The list follows the kg7U(25)-wide add button with a kg7U(4) gap.
            // lstZonesDrawItem uses the previews' Left values to place each zone's text under
            // them.
            WinFormsGlobal.PlaceControl(rtl, null, clrZoneFrom, kg7U(16) + kg7U(29), kg7U(107));
            clrZoneFrom.CellSize = kg7U(5);
            // Picking a color in either preview reports through doTransparentZonesChange. Both
            // previews are left out of the tab order.
            clrZoneFrom.DialogChange += doTransparentZonesChange;
            clrZoneFrom.TabStop = false;

            clrZoneTo.Top = top;
            clrZoneTo.Height = kg7U(21);
            // Placed relative to clrZoneFrom, kg7U(4) after it.
            WinFormsGlobal.PlaceControl(rtl, clrZoneFrom, clrZoneTo, kg7U(4), kg7U(107));
            clrZoneTo.CellSize = kg7U(5);
            clrZoneTo.DialogChange += doTransparentZonesChange;
            clrZoneTo.TabStop = false;

            // The buttons and the list start one preview height plus kg7U(4) lower.
            top = top + clrZoneTo.Height + kg7U(4);
            btnAddZone.Top = top;
            btnAddZone.Height = kg7U(25);
            WinFormsGlobal.PlaceControl(rtl, null, btnAddZone, kg7U(16), kg7U(25));
            btnAddZone.Click += btnAddZoneClick;
            // The buttons take their images from EgxM.yg7K: index 0 for add, 2 for delete, 1 for
            // clear.
            btnAddZone.ImageList = EgxM.yg7K;
            btnAddZone.ImageIndex = 0;

            lstZones.Top = top;
            lstZones.Height = kg7U(100);
            // Placed after the add button and three edit widths wide; it runs down beside all
            // three buttons.
            WinFormsGlobal.PlaceControl(rtl, btnAddZone, lstZones, kg7U(4), kg7U(107) * 3);
            lstZones.BackColor = Color.White;
            // Owner-drawn, so lstZonesDrawItem paints each entry instead of the list showing the
            // raw zone string.
            lstZones.DrawMode = DrawMode.OwnerDrawFixed;
            lstZones.DrawItem += lstZonesDrawItem;
            // Clicking an entry loads its two colors into the previews.
            lstZones.Click += lstZonesClick;
            lstZones.TabStop = false;

            // The delete and clear buttons stack under the add button, each kg7U(8) apart.
            top = top + btnAddZone.Height + kg7U(8);
            btnDeleteZone.Top = top;
            btnDeleteZone.Height = kg7U(25);
            WinFormsGlobal.PlaceControl(rtl, null, btnDeleteZone, kg7U(16), kg7U(25));
            btnDeleteZone.Click += btnDeleteZoneClick;
            btnDeleteZone.ImageList = EgxM.yg7K;
            btnDeleteZone.ImageIndex = 2;

            top = top + btnDeleteZone.Height + kg7U(8);
            btnClearZones.Top = top;
            btnClearZones.Height = kg7U(25);
            WinFormsGlobal.PlaceControl(rtl, null, btnClearZones, kg7U(16), kg7U(25));
            btnClearZones.Click += btnClearZonesClick;
            btnClearZones.ImageList = EgxM.yg7K;
            btnClearZones.ImageIndex = 1;
            
            grpTransparency.ResumeLayout(false);

            // The height comes from the list's bottom, not the last button's.
            grpTransparency.Height = lstZones.Top + lstZones.Height + kg7U(16);
            #endregion transparency

            // The reset button and the legend check box share one row under the transparency
            // group.
            top = grpTransparency.Top + grpTransparency.Height + kg7U(8);
            btnReset = new Button();

            Panel.Controls.Add(btnReset);
            btnReset.Top = top;
            btnReset.Height = kg7U(24);
            WinFormsGlobal.PlaceControl(rtl, null, btnReset, kg7U(292), kg7U(80));
            btnReset.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_BTN_RESET);
            if (rtl == RightToLeft.Yes)
                btnReset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                btnReset.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            btnReset.Click += btnResetClick;

            chkShowLegend = new CheckBox();

            Panel.Controls.Add(chkShowLegend);
            chkShowLegend.Top = top;

            // The check box takes the left slot of the row and the reset button sits at kg7U(292).
            WinFormsGlobal.PlaceControl(rtl, null, chkShowLegend, kg7U(16), kg7U(182));
            if (rtl == RightToLeft.Yes)
                chkShowLegend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            else
                chkShowLegend.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            chkShowLegend.Text = RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);

            top = top + btnReset.Height + kg7U(16);
            // The panel is made just tall enough for the last row plus kg7U(16).
            Panel.Height = top;
        }

        /// <summary>
        /// Order matters: base.init runs first, then the page's resource text goes to Ngxe, then
        /// the controller is taken and given doCallback. Only then are the controls built, since
        /// initControls already reads from EgxM.ag7Q.
        /// </summary>
        protected internal override void init()
        {
            base.init();

            Ngxe(RennorixGlobal._rsrc(RennorixGlobal.GIS_RS_LEGEND_PAG_PIXEL));

            // mvcPixel and EgxM.ag7Q.Pixel are the same controller. readDefaultSection relies on
            // this when it reads through EgxM.ag7Q.Pixel and then calls Read.
            mvcPixel = EgxM.ag7Q.Pixel;
            mvcPixel.Callback =
                doCallback;

            initControls();
        }

        /// <summary>
        /// Copies ParamsPixel into the controls between ag7L() and Eg75(). The finally block still
        /// calls Eg75() if a step throws, for example when a stored band index lies outside its
        /// list.
        /// </summary>
        public override void Read()
        {
            ag7L();

            try
            {
                chkShowLegend.Checked = mvcPixel.ParamsPixel.ShowLegend;

                vvsRed.Value = mvcPixel.ParamsPixel.Red;
                vvsGreen.Value = mvcPixel.ParamsPixel.Green;
                vvsBlue.Value = mvcPixel.ParamsPixel.Blue;
                vvsBrightness.Value = mvcPixel.ParamsPixel.Brightness;
                vvsContrast.Value = mvcPixel.ParamsPixel.Contrast;

                // Band values are shifted by one to skip the off entry: -1 selects off, 0 selects
                // default, and band n selects the entry showing n.
                cmbRedBand.SelectedIndex = mvcPixel.ParamsPixel.RedBand + 1;
                cmbGreenBand.SelectedIndex = mvcPixel.ParamsPixel.GreenBand + 1;
                cmbBlueBand.SelectedIndex = mvcPixel.ParamsPixel.BlueBand + 1;
                cmbAlphaBand.SelectedIndex = mvcPixel.ParamsPixel.AlphaBand + 1;
                // Page is one-based in the parameters and zero-based in the list. The index is set
                // only when the list has enough entries, so a page beyond PageCount keeps the
                // current selection. Page 0 gives index -1, which clears the selection.
                if (cmbPage.Items.Count > mvcPixel.ParamsPixel.Page - 1)
                    cmbPage.SelectedIndex = mvcPixel.ParamsPixel.Page - 1;

                chkInversion.Checked = mvcPixel.ParamsPixel.Inversion;
                chkGrayscale.Checked = mvcPixel.ParamsPixel.GrayScale;
                chkHistogram.Checked = mvcPixel.ParamsPixel.Histogram;
                chkContrastEnhanced.Checked = mvcPixel.ParamsPixel.ContrastEnhanced;

                // The zone list is rebuilt from TransparentZones in the same order, and the first
                // entry is selected if there are any.
                lstZones.BeginUpdate();
                lstZones.Items.Clear();
                {
                    int count = (mvcPixel.ParamsPixel.TransparentZones.Count - 1) + 1;
                    int i = 0;
                    if (i != count)
                    {
                        do
                        {
                            lstZones.Items.Add(mvcPixel.ParamsPixel.TransparentZones[i]);
                            i++;
                        }
                        while (i != count);
                    }
                }
                if (lstZones.Items.Count > 0)
                    lstZones.SelectedIndex = 0;
                lstZones.EndUpdate();

                // Loads the selected zone's colors into the two previews. With no entries it
                // returns at once and the previews keep their colors.
                lstZonesClick(this, new EventArgs());
            }
            finally
            {
                Eg75();
            }
        }

        /// <summary>
        /// The inverse of Read: every control is copied back into ParamsPixel, using the same
        /// shifts for bands and page.
        /// </summary>
        public override void Write()
        {
            mvcPixel.ParamsPixel.ShowLegend = chkShowLegend.Checked;

            // Validator values are converted with RtlGlobal.FloorS before they are stored.
            mvcPixel.ParamsPixel.Red = RtlGlobal.FloorS(vvsRed.Value);
            mvcPixel.ParamsPixel.Green = RtlGlobal.FloorS(vvsGreen.Value);
            mvcPixel.ParamsPixel.Blue = RtlGlobal.FloorS(vvsBlue.Value);
            mvcPixel.ParamsPixel.Brightness = RtlGlobal.FloorS(vvsBrightness.Value);
            mvcPixel.ParamsPixel.Contrast = RtlGlobal.FloorS(vvsContrast.Value);

            mvcPixel.ParamsPixel.RedBand = cmbRedBand.SelectedIndex - 1;
            mvcPixel.ParamsPixel.GreenBand = cmbGreenBand.SelectedIndex - 1;
            mvcPixel.ParamsPixel.BlueBand = cmbBlueBand.SelectedIndex - 1;
            mvcPixel.ParamsPixel.AlphaBand = cmbAlphaBand.SelectedIndex - 1;
            // With no page selected, SelectedIndex is -1, so page 0 is stored.
            mvcPixel.ParamsPixel.Page = cmbPage.SelectedIndex + 1;

            mvcPixel.ParamsPixel.Inversion = chkInversion.Checked;
            mvcPixel.ParamsPixel.GrayScale = chkGrayscale.Checked;
            mvcPixel.ParamsPixel.Histogram = chkHistogram.Checked;
            mvcPixel.ParamsPixel.ContrastEnhanced = chkContrastEnhanced.Checked;

            // The zone list replaces TransparentZones entirely, keeping list order; each entry is
            // cast to string.
            mvcPixel.ParamsPixel.TransparentZones.Clear();
            {
                int count = (lstZones.Items.Count - 1) + 1;
                int i = 0;
                if (i != count)
                {
                    do
                    {
                        mvcPixel.ParamsPixel.TransparentZones.Add(
                            (string)lstZones.Items[i]);
                        i++;
                    }
                    while (i != count);
                }
            }
        }

        public override void PreparePreview(IGIS_Viewer Viewer)
        {
            // Hands preview construction for the given viewer to the controller.
            mvcPixel.PreparePreview(Viewer);
        }

        /// <summary>
        /// Refreshes the preview. When EgxM.ig7M has no layers, EgxM.Vg78 stays disabled and
        /// nothing else happens.
        /// </summary>
        public override void UpdatePreview()
        {
            EgxM.Vg78.Enabled = false;
            if (EgxM.ig7M.IsEmpty) return;
            EgxM.Vg78.Enabled = true;

            // The first layer of EgxM.ig7M is treated as the pixel preview layer.
            var Layer = (DRAROVEL_LayerPixel)EgxM.ig7M.Items[0];

            // A page change rebuilds the preview, and the first layer is fetched again so the code
            // works on the layer now held by EgxM.ig7M. This compares against ParamsPixel.Page,
            // which doCallback updates through Write just before.
            if (Layer.Params.Pixel.Page != mvcPixel.ParamsPixel.Page)
            {
                mvcPixel.PreparePreview(EgxM.ig7M);
                Layer = (DRAROVEL_LayerPixel)EgxM.ig7M.Items[0];
            }

            var section = Layer.Params;

            // Copies the controller's parameters into the preview layer's Params.
            mvcPixel.SectionWrite(
                section);

            var paramsPixel = Layer.Params;
            // Zoom and scale limits are opened to the full range 0 to 1.7e+308, overriding any
            // limits SectionWrite copied.
            paramsPixel.MinZoom = 0;
            paramsPixel.MaxZoom = 1.7e+308;
            paramsPixel.MinScale = 0;
            paramsPixel.MaxScale = 1.7e+308;

        }
        #region eventDelegates

        /// <summary>
        /// Control callback event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void doCallback(
            Object Sender,
            DRAROVEL_ControlLegendCallbackEventArgs e
        )
        {
            // Code 1 reloads the controls from the default section. Code 2 stores the preview
            // colors into the selected zone. Any other code goes straight to the refresh below.
            switch (
                e.Code)
            {
                case 1:
                    {
                        readDefaultSection();
                        break;
                    }
                case 2:
                    {
                        updateSelectedZone(Sender, e);
                        break;
                    }
            }
            // Unless Tg7v() returns true, the controls are written to ParamsPixel first and the
            // preview refreshed after, so UpdatePreview works from the values just written.
            if (!Tg7v())
            {
                Write();
                UpdatePreview();
            }
        }

        /// <summary>
        /// Control change event - to call DoControlChange.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void doControlChange(
            Object Sender,
            EventArgs e
        )
        {
            // Shared by the edit boxes, check boxes and drop-down lists wired in initControls.
            mvcPixel.DoControlChange();
        }

        /// <summary>
        /// Control change event - to call DoTransparentZonesChange.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void doTransparentZonesChange(
            Object Sender,
            EventArgs e
        )
        {
            // Used by both color previews; the zone buttons call the controller directly.
            mvcPixel.DoTransparentZonesChange();
        }

        /// <summary>
        /// Add zone button click event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void btnAddZoneClick(
            Object Sender,
            EventArgs e
        )
        {
            // If an entry is selected, a copy of it is inserted at the selected position. If none
            // is selected, an empty entry is appended and entry 0 is selected, which is the new
            // entry when the list was empty. The preview colors are then written into the selected
            // entry, the previews are reloaded from it, and the controller is told the zones
            // changed.
            lstZones.BeginUpdate();
            if (lstZones.SelectedIndex >= 0)
                lstZones.Items.Insert(lstZones.SelectedIndex,
                lstZones.Items[lstZones.SelectedIndex])
                ;
            else
            {
                lstZones.Items.Add("");
                lstZones.SelectedIndex = 0;
            }
            lstZones.EndUpdate();

            updateSelectedZone(Sender, e);

            lstZonesClick(Sender, e);

            mvcPixel.DoTransparentZonesChange();
        }

        /// <summary>
        /// Delete zone button click event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void btnDeleteZoneClick(
            Object Sender,
            EventArgs e
        )
        {
            // The index is kept so the selection moves to the entry that took its place, or to the
            // new last entry. Deleting index 0 of 3 selects Min(0, 1) = 0. Deleting index 2 of 3
            // selects Min(2, 1) = 1. Deleting the only entry gives Min(0, -1) = -1, so nothing is
            // selected.
            int i = lstZones.SelectedIndex;
            if (i >= 0)lstZones.Items.RemoveAt(i);

            updateSelectedZone(Sender, e);

            lstZones.SelectedIndex = RtlGlobal.Min(i, lstZones.Items.Count - 1);

            lstZonesClick(Sender, e);

            mvcPixel.DoTransparentZonesChange();
        }

        /// <summary>
        /// Clear zones button click event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void btnClearZonesClick(
            Object Sender,
            EventArgs e
        )
        {
            // After Clear the list has no selection, so updateSelectedZone changes nothing and the
            // controller is only told that the zones changed.
            lstZones.Items.Clear();

            updateSelectedZone(Sender, e);

            mvcPixel.DoTransparentZonesChange();
        }

        /// <summary>
        /// Store the chosen colors in the selected zone.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void updateSelectedZone(
            Object Sender,
            EventArgs e
        )
        {
            // Without a selection nothing happens. Otherwise the selected entry is replaced by a
            // zone string: the ABGR values of the from and to previews, each as dollar-prefixed
            // hex with at least two digits, joined by a comma.
            if (lstZones.SelectedIndex >= 0)
            {
                string zone = "$"
                    + RtlGlobal.IntToHex((int)clrZoneFrom.Color.ToABGR(), 2) + ","
                    + "$"
                    + RtlGlobal.IntToHex((int)clrZoneTo.Color.ToABGR(), 2)
                    ;
                lstZones.Items[lstZones.SelectedIndex] = zone;
            }
        }

        /// <summary>
        /// Zone list drawitem event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// DrawItemEventArgs object representing event parameters
        /// </param>
        protected internal void lstZonesDrawItem(
            Object Sender,
            DrawItemEventArgs e
        )
        {

            // Index -1 means there is no entry to read, so nothing is drawn.
            if (e.Index == -1) return;

            Point pt;
            {
                string fromText = "";
                string toText = "";
                // The entry is split into tokens. The first is drawn under the from preview and
                // the second under the to preview; a missing token is drawn as empty text. The
                // tokenizer is freed in the finally block even if splitting throws.
                DRAROVEL_Tokenizer tokenizer = new DRAROVEL_Tokenizer();
                try
                {
                    tokenizer.ExecuteEx((string)lstZones.Items[e.Index]);
                    if (tokenizer.Result.Count > 0) fromText =
                        tokenizer.Result[0];
                    if (tokenizer.Result.Count > 1) toText =
                        tokenizer.Result[1];
                }
                finally
                {
                    object tokenizerObj = tokenizer;
                    RtlGlobal.FreeObject(ref tokenizerObj);
                }

                Graphics graphics = e.Graphics;
                // The item is filled and outlined in the back color passed in e, so selected and
                // unselected entries follow the colors the list supplies.
                graphics.FillRectangle(new SolidBrush(e.BackColor),
                    e.Bounds);
                graphics.DrawRectangle(new Pen(e.BackColor, 1), e.Bounds)
                    ;

                // The x position converts the preview's left edge into list coordinates, since
                // both previews and the list are children of grpTransparency. It adds one pixel,
                // and the text is drawn one more pixel in.
                pt = new Point(clrZoneFrom.Left - lstZones.Left + 1,
                    e.Bounds.Top);
                graphics.DrawString(fromText, e.Font,
                    new SolidBrush(e.ForeColor), pt.X + 1, pt.Y);

                pt = new Point(clrZoneTo.Left - lstZones.Left + 1,
                    e.Bounds.Top);
                graphics.DrawString(toText, e.Font,
                    new SolidBrush(e.ForeColor), pt.X + 1, pt.Y);
            }
        }

        /// <summary>
        /// Zone list click event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void lstZonesClick(
            Object Sender,
            EventArgs e
        )
        {
            // Without a selection the previews keep their current colors.
            if (lstZones.SelectedIndex < 0) return;

            DRAROVEL_Tokenizer tokenizer = new DRAROVEL_Tokenizer();
            try
            {
                // Parses the selected entry back into colors. Each token that is present goes
                // through paramColor; a missing token sets white. The tokenizer is freed in the
                // finally block.
                tokenizer.ExecuteEx((string)lstZones.Items[lstZones.SelectedIndex]);
                if (tokenizer.Result.Count > 0)
                    clrZoneFrom.Color = paramColor(tokenizer.Result[0]);
                else
                    clrZoneFrom.Color = DRAROVEL_Color.White;
                if (tokenizer.Result.Count > 1)
                    clrZoneTo.Color = paramColor(tokenizer.Result[1]);
                else
                    clrZoneTo.Color = DRAROVEL_Color.White;
            }
            finally
            {
                object tokenizerObj = tokenizer;
                RtlGlobal.FreeObject(ref tokenizerObj);
            }
        }

        /// <summary>
        /// Reset button click event.
        /// </summary>
        /// <param name="Sender">
        /// event sender
        /// </param>
        /// <param name="e">
        /// EventArgs object representing event parameters
        /// </param>
        protected internal void btnResetClick(
            Object Sender,
            EventArgs e
        )
        {
            // Hands the reset to the controller; this handler does not touch the controls itself.
            mvcPixel.DoReset();
        }
        #endregion eventDelegates

        /// <summary>
        /// Controls are not built here; init creates them, so the control fields stay null until it
        /// runs.
        /// </summary>
        public GDg(
            DRAROVEL_ControlLegendForm _form
        )
            : base(_form)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();

            mbd.rbKt();
        }
        #region Local

        /// <summary>
        /// Shows the default parameters without changing the active section. The current
        /// SectionIndex is saved and set to -1 while the controller runs SectionRead(false) and
        /// Read fills the controls, then it is restored. If SectionRead or Read throws, the index
        /// stays at -1.
        /// </summary>
        internal void readDefaultSection()
        {
            int sectionIndex = EgxM.ag7Q.SectionIndex;

            EgxM.ag7Q.SectionIndex = -1;
            EgxM.ag7Q.Pixel.SectionRead(false);
            Read();
            EgxM.ag7Q.SectionIndex = sectionIndex;
        }

        /// <summary>
        /// Converts a zone token to a color through RennorixGlobal.ParamColor, passing DimGray as
        /// its default argument.
        /// </summary>
        internal static DRAROVEL_Color paramColor(
            string str
        )
        {

            DRAROVEL_Color Result = RennorixGlobal.ParamColor(str, DRAROVEL_Color.DimGray);
            return Result;
        }
        #endregion Local
        #region Form designer
        /// <summary>
        /// Controller shared with EgxM.ag7Q.Pixel; set in init and read by Read, Write, the preview
        /// methods and the event handlers.
        /// </summary>
        private DRAROVEL_ControlLegendFormMVC_Pixel mvcPixel;
        private CheckBox chkShowLegend;
        private GroupBox grpColors;
        private Label lblRed;
        private Label lblGreen;
        private Label lblBlue;
        private TextBox edtRed;
        /// <summary>
        /// Validator wrapping edtRed, with range -100..+100; each other vvs field pairs with its
        /// edit box the same way.
        /// </summary>
        private IGIS_ValueValidator vvsRed;
        private TextBox edtGreen;
        private IGIS_ValueValidator vvsGreen;
        private TextBox edtBlue;
        private IGIS_ValueValidator vvsBlue;
        private Label lblBrightness;
        private Label lblContrast;
        private TextBox edtBrightness;
        private IGIS_ValueValidator vvsBrightness;
        private TextBox edtContrast;
        private IGIS_ValueValidator vvsContrast;
        private CheckBox chkInversion;
        private CheckBox chkGrayscale;
        private CheckBox chkHistogram;
        private CheckBox chkContrastEnhanced;
        private GroupBox grpBands;
        private Label lblRedBand;
        private Label lblGreenBand;
        private Label lblBlueBand;
        private ComboBox cmbRedBand;
        private ComboBox cmbGreenBand;
        private ComboBox cmbBlueBand;
        private Label lblAlphaBand;
        private ComboBox cmbAlphaBand;
        private Label lblPage;
        private ComboBox cmbPage;
        private GroupBox grpTransparency;
        private DRAROVEL_ColorPreview clrZoneFrom;
        private DRAROVEL_ColorPreview clrZoneTo;
        private zeS btnAddZone;
        /// <summary>
        /// Holds zone strings. updateSelectedZone writes them as two dollar-prefixed hex colors
        /// separated by a comma.
        /// </summary>
        private ListBox lstZones;
        private zeS btnDeleteZone;
        private zeS btnClearZones;
        private Button btnReset;
        #endregion Form designer
    }
}
