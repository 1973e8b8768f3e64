/*
 * Builds and drives the pixel-layer page of a legend editor form: it creates the colour, band,
 * transparency and reset controls, copies values between those controls and `mvc.ParamsPixel`, and
 * refreshes a preview layer from them. `init` runs the base setup, takes the pixel section object
 * from `oParentWindow.cLFMVC`, registers `doCallback` with it, and then calls `initSelf` to lay
 * out the controls. Control edits are forwarded to `mvc`. `doCallback` then runs `Write` and
 * `UpdatePreview`, unless updates are blocked, which `Read` does while it loads values into the
 * controls. Transparent zones are kept as strings in `lstZones`, built by `doUpdate` from the two
 * colour previews and split back by `DRAROVEL_Tokenizer` for drawing and selection.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    internal class T_panelPixel
        : 
            T_scrollablePanel
    {
        /// <summary>
        /// Section object for pixel parameters, taken from `oParentWindow.cLFMVC.Pixel` in `init`;
        /// every handler and `Read`/`Write` goes through it, so it must be set before any control
        /// event fires.
        /// </summary>
        internal DRAROVEL_ControlLegendFormMVC_Pixel mvc;

        internal System.Windows.Forms.CheckBox ckbLegend;

        internal System.Windows.Forms.GroupBox gpbColors;
        internal System.Windows.Forms.Label lblRed;
        internal System.Windows.Forms.Label lblGreen;
        internal System.Windows.Forms.Label lblBlue;
        internal System.Windows.Forms.TextBox speRed;
        /// <summary>
        /// Each `vv` validator is attached to the text box named after it in `initSelf`, is limited
        /// to -100..+100 there, and is the value source that `Read` fills and `Write` reads, rather
        /// than the raw box text.
        /// </summary>
        internal IGIS_ValueValidator vvspeRed;
        internal System.Windows.Forms.TextBox speGreen;
        internal IGIS_ValueValidator vvspeGreen;
        internal System.Windows.Forms.TextBox speBlue;
        internal IGIS_ValueValidator vvspeBlue;
        internal System.Windows.Forms.Label lblBrightness;
        internal System.Windows.Forms.Label lblContrast;
        internal System.Windows.Forms.TextBox speBrightness;
        internal IGIS_ValueValidator vvspeBrightness;
        internal System.Windows.Forms.TextBox speContrast;
        internal IGIS_ValueValidator vvspeContrast;
        internal System.Windows.Forms.CheckBox ckbInversion;
        internal System.Windows.Forms.CheckBox ckbGrayscale;
        internal System.Windows.Forms.CheckBox ckbHistogram;
        internal System.Windows.Forms.CheckBox ckbContrastEnhanced;

        internal System.Windows.Forms.GroupBox gpbBands;
        internal System.Windows.Forms.Label lblRedBand;
        internal System.Windows.Forms.Label lblGreenBand;
        internal System.Windows.Forms.Label lblBlueBand;
        /// <summary>
        /// Band combos hold "Off" at index 0, "Default" at index 1 and band numbers from index 2,
        /// so a stored band value is always the combo index minus one.
        /// </summary>
        internal System.Windows.Forms.ComboBox cmbRedBand;
        internal System.Windows.Forms.ComboBox cmbGreenBand;
        internal System.Windows.Forms.ComboBox cmbBlueBand;
        internal System.Windows.Forms.Label lblAlphaBand;
        internal System.Windows.Forms.ComboBox cmbAlphaBand;
        internal System.Windows.Forms.Label lblPage;
        internal System.Windows.Forms.ComboBox cmbPage;

        internal System.Windows.Forms.GroupBox gpbTransparency;
        internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorPreview pnlColorFrom;
        internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorPreview pnlColorTo;
        internal LorlaRel.RENNORIX.WinForms.T_speedButton btnAdd;
        /// <summary>
        /// Each item is a zone string of the form "$&lt;from&gt;,$&lt;to&gt;" as produced by
        /// `doUpdate`; the list is owner-drawn by `lstZoneDrawItem` and copied into
        /// `TransparentZones` by `Write`.
        /// </summary>
        internal System.Windows.Forms.ListBox lstZones;
        internal LorlaRel.RENNORIX.WinForms.T_speedButton btnRemove;
        internal LorlaRel.RENNORIX.WinForms.T_speedButton btnClear;

        internal System.Windows.Forms.Button btnReset;

        /// <summary>
        /// Reports whether a preview is available by asking the section object; the form decides
        /// from this whether to call `PreparePreview` and `UpdatePreview`.
        /// </summary>
        protected internal override bool fget_HasPreview()
        {
            var retValue___ = default( bool  );

            retValue___ = mvc.HasPreview;

            return retValue___;
        } // fget_HasPreview

        /// <summary>
        /// Creates and lays out every control on the page, top to bottom, using `y` as a running
        /// vertical cursor that each row advances by the height of its tallest member plus a scaled
        /// gap. Columns start at `ppiFix(16)`, `ppiFix(136)` and `ppiFix(256)`, with edit widths of
        /// `ppiFix(107)`. It reads the band and page counts from the edited layer, so it must run
        /// after `base.init` has set up `oParentWindow`.
        /// </summary>
        internal void initSelf(
           )
        {


            T_panelPixel me = this;

            int y, i;
            // The parent's right-to-left setting is passed to every `PlaceControl` call and
            // chooses the left or right anchor of each top-level box.
            System.Windows.Forms.RightToLeft rtl = oParentWindow.RightToLeft;

            // COLORS //

            gpbColors = new System.Windows.Forms.GroupBox();

            // The box is added to the scrolling panel before it is sized. Its starting height of
            // 200 is a placeholder that is overwritten once its children are placed.
            me.Panel.Controls.Add(gpbColors);

            gpbColors.Top = me.ppiFix(4);
            gpbColors.Height = me.ppiFix(200);
            __Global.PlaceControl(rtl, null, gpbColors, me.ppiFix(8), me.ppiFix(380));
            if (rtl != System.Windows.Forms.RightToLeft.Yes)
                gpbColors.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            else
                gpbColors.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            gpbColors.Text = "Colors";

            lblRed = new System.Windows.Forms.Label();
            lblGreen = new System.Windows.Forms.Label();
            lblBlue = new System.Windows.Forms.Label();
            speRed = new System.Windows.Forms.TextBox();
            speGreen = new System.Windows.Forms.TextBox();
            speBlue = new System.Windows.Forms.TextBox();
            lblBrightness = new System.Windows.Forms.Label();
            lblContrast = new System.Windows.Forms.Label();
            speBrightness = new System.Windows.Forms.TextBox();
            speContrast = new System.Windows.Forms.TextBox();
            ckbInversion = new System.Windows.Forms.CheckBox();
            ckbGrayscale = new System.Windows.Forms.CheckBox();
            ckbHistogram = new System.Windows.Forms.CheckBox();
            ckbContrastEnhanced = new System.Windows.Forms.CheckBox();

            // Layout is suspended while the group's children are added and positioned, and resumed
            // once they are all in place.
            gpbColors.SuspendLayout();

            gpbColors.Controls.Add(lblRed);
            gpbColors.Controls.Add(lblGreen);
            gpbColors.Controls.Add(lblBlue);
            gpbColors.Controls.Add(speRed);
            gpbColors.Controls.Add(speGreen);
            gpbColors.Controls.Add(speBlue);
            gpbColors.Controls.Add(lblBrightness);
            gpbColors.Controls.Add(lblContrast);
            gpbColors.Controls.Add(speBrightness);
            gpbColors.Controls.Add(speContrast);
            gpbColors.Controls.Add(ckbInversion);
            gpbColors.Controls.Add(ckbGrayscale);
            gpbColors.Controls.Add(ckbHistogram);
            gpbColors.Controls.Add(ckbContrastEnhanced);

            // `y` restarts inside the group box: child coordinates are relative to the box, with
            // `ppiFix(24)` leaving room for the caption.
            y = me.ppiFix(24);
            lblRed.Top = y;
            lblRed.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_RED);
            // Labels are sized to their translated text first, so `PlaceControl` gets the real
            // width for each language.
            lblRed.Size = lblRed.PreferredSize;
            __Global.PlaceControl(rtl, null, lblRed, me.ppiFix(16), lblRed.Width);
            lblGreen.Top = y;
            lblGreen.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_GREEN);
            lblGreen.Size = lblGreen.PreferredSize;
            __Global.PlaceControl(rtl, null, lblGreen, me.ppiFix(136), lblGreen.Width);
            lblBlue.Top = y;
            lblBlue.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BLUE);
            lblBlue.Size = lblBlue.PreferredSize;
            __Global.PlaceControl(rtl, null, lblBlue, me.ppiFix(256), lblBlue.Width);

            // Moves to the edit row: label height plus a 2-unit gap. The row after it adds 16,
            // which separates the red/green/blue pair of rows from the brightness/contrast pair.
            y = y + lblRed.Height + me.ppiFix(2);
            speRed.Top = y;
            __Global.PlaceControl(rtl, null, speRed, me.ppiFix(16), me.ppiFix(107));
            // The validator wraps the text box and limits it to -100..+100. The `TextChanged`
            // handler added next passes every keystroke to `mvc.DoControlChange`.
            vvspeRed = new DRAROVEL_ValueValidatorEditHelper(speRed);
            vvspeRed.MinVal = -100;
            vvspeRed.MaxVal = +100;
            speRed.TextChanged += new System.EventHandler(doControlChange);
            speGreen.Top = y; ;
            __Global.PlaceControl(rtl, null, speGreen, me.ppiFix(136), me.ppiFix(107));
            vvspeGreen = new DRAROVEL_ValueValidatorEditHelper(speGreen);
            vvspeGreen.MinVal = -100;
            vvspeGreen.MaxVal = +100;
            speGreen.TextChanged += new System.EventHandler(doControlChange);
            speBlue.Top = y;
            __Global.PlaceControl(rtl, null, speBlue, me.ppiFix(256), me.ppiFix(107));
            vvspeBlue = new DRAROVEL_ValueValidatorEditHelper(speBlue);
            vvspeBlue.MinVal = -100;
            vvspeBlue.MaxVal = +100;
            speBlue.TextChanged += new System.EventHandler(doControlChange);

            y = y + speRed.Height + me.ppiFix(16);
            lblBrightness.Top = y;
            lblBrightness.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BRIGHTNESS);
            lblBrightness.Size = lblBrightness.PreferredSize;
            __Global.PlaceControl(rtl, null, lblBrightness, me.ppiFix(16), lblBrightness.Width);
            lblContrast.Top = y;
            lblContrast.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CONTRAST);
            lblContrast.Size = lblContrast.PreferredSize;
            __Global.PlaceControl(rtl, null, lblContrast, me.ppiFix(136), lblContrast.Width);

            y = y + lblBrightness.Height + me.ppiFix(2);
            speBrightness.Top = y;
            __Global.PlaceControl(rtl, null, speBrightness, me.ppiFix(16), me.ppiFix(107));
            vvspeBrightness = new DRAROVEL_ValueValidatorEditHelper(speBrightness);
            vvspeBrightness.MinVal = -100;
            vvspeBrightness.MaxVal = +100;
            speBrightness.TextChanged += new System.EventHandler(doControlChange);
            speContrast.Top = y; ;
            __Global.PlaceControl(rtl, null, speContrast, me.ppiFix(136), me.ppiFix(107));
            vvspeContrast = new DRAROVEL_ValueValidatorEditHelper(speContrast);
            vvspeContrast.MinVal = -100;
            vvspeContrast.MaxVal = +100;
            speContrast.TextChanged += new System.EventHandler(doControlChange);

            // Check boxes are wired on `Click` rather than `CheckedChanged`, so setting `Checked`
            // from code in `Read` does not run `doControlChange`.
            y = y + speContrast.Height + me.ppiFix(6);
            ckbInversion.Top = y;
            ckbInversion.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INVERSION);
            ckbInversion.Size = ckbInversion.PreferredSize;
            __Global.PlaceControl(rtl, null, ckbInversion, me.ppiFix(16), me.ppiFix(107));
            ckbInversion.Click +=
                new System.EventHandler(doControlChange);
            ckbGrayscale.Top = y;
            ckbGrayscale.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_GRAYSCALE);
            ckbGrayscale.Size = ckbGrayscale.PreferredSize;
            __Global.PlaceControl(rtl, null, ckbGrayscale, me.ppiFix(136), me.ppiFix(107));
            ckbGrayscale.Click +=
                new System.EventHandler(doControlChange);
            ckbHistogram.Top = y;
            ckbHistogram.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_HISTOGRAM);
            ckbHistogram.Size = ckbHistogram.PreferredSize;
            __Global.PlaceControl(rtl, null, ckbHistogram, me.ppiFix(256), me.ppiFix(107));
            ckbHistogram.Click +=
                new System.EventHandler(doControlChange);

            y = y + ckbHistogram.Height + me.ppiFix(8);
            ckbContrastEnhanced.Top = y;
            ckbContrastEnhanced.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_CONTRASTENHANCED);
            ckbContrastEnhanced.Size = ckbContrastEnhanced.PreferredSize;
            // This check box is given `ppiFix(139)` instead of the 107 used by the others.
            __Global.PlaceControl(rtl, null, ckbContrastEnhanced, me.ppiFix(16), me.ppiFix(139));
            ckbContrastEnhanced.Click +=
                new System.EventHandler(doControlChange);

            gpbColors.ResumeLayout(false);

            // The group height is taken from the last row once it is placed. Example at 96 dpi
            // (`ppiFix` returning its argument): the cursor ends at the check box's top, so the
            // height is that top plus the check box height plus 16.
            gpbColors.Height = y + ckbContrastEnhanced.Height + me.ppiFix(16);


            // BANDS //

            y = gpbColors.Top + gpbColors.Height + me.ppiFix(8);
            gpbBands = new System.Windows.Forms.GroupBox();

            me.Panel.Controls.Add(gpbBands);

            gpbBands.Top = y;
            gpbBands.Height = me.ppiFix(200);
            __Global.PlaceControl(rtl, null, gpbBands, me.ppiFix(8), me.ppiFix(380));
            if (rtl != System.Windows.Forms.RightToLeft.Yes)
                gpbBands.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            else
                gpbBands.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            gpbBands.Text = "Bands";

            lblRedBand = new System.Windows.Forms.Label();
            lblGreenBand = new System.Windows.Forms.Label();
            lblBlueBand = new System.Windows.Forms.Label();
            cmbRedBand = new System.Windows.Forms.ComboBox();
            cmbGreenBand = new System.Windows.Forms.ComboBox();
            cmbBlueBand = new System.Windows.Forms.ComboBox();
            lblAlphaBand = new System.Windows.Forms.Label();
            cmbAlphaBand = new System.Windows.Forms.ComboBox();
            lblPage = new System.Windows.Forms.Label();
            cmbPage = new System.Windows.Forms.ComboBox();

            gpbBands.SuspendLayout();

            gpbBands.Controls.Add(lblRedBand);
            gpbBands.Controls.Add(lblGreenBand);
            gpbBands.Controls.Add(lblBlueBand);
            gpbBands.Controls.Add(cmbRedBand);
            gpbBands.Controls.Add(cmbGreenBand);
            gpbBands.Controls.Add(cmbBlueBand);
            gpbBands.Controls.Add(lblAlphaBand);
            gpbBands.Controls.Add(cmbAlphaBand);
            gpbBands.Controls.Add(lblPage);
            gpbBands.Controls.Add(cmbPage);

            y = me.ppiFix(24);
            lblRedBand.Top = y;
            lblRedBand.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_REDBAND);
            lblRedBand.Size = lblRedBand.PreferredSize;
            __Global.PlaceControl(rtl, null, lblRedBand, me.ppiFix(16), lblRedBand.Width);
            lblGreenBand.Top = y;
            lblGreenBand.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_GREENBAND);
            lblGreenBand.Size = lblGreenBand.PreferredSize;
            __Global.PlaceControl(rtl, null, lblGreenBand, me.ppiFix(136), lblGreenBand.Width);
            lblBlueBand.Top = y;
            lblBlueBand.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_BLUEBAND);
            lblBlueBand.Size = lblBlueBand.PreferredSize;
            __Global.PlaceControl(rtl, null, lblBlueBand, me.ppiFix(256), lblBlueBand.Width);

            y = y + lblRedBand.Height + me.ppiFix(2);
            // `DropDownList` makes the combo select-only, so `SelectedIndex` is always one of the
            // listed positions and `Write` can turn it directly into a band number.
            cmbRedBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbRedBand.Top = y;
            __Global.PlaceControl(rtl, null, cmbRedBand, me.ppiFix(16), me.ppiFix(107));
            cmbRedBand.BeginUpdate();
            cmbRedBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF));
            cmbRedBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT));
            // The band count comes from the layer being edited. The page assumes that layer is a
            // DRAROVEL_LayerPixel.
            for (i = 0; i <= (oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).BandsCount - 1; i++)
                cmbRedBand.Items.Add(LorlaRel.RTL.__Global.IntToStr(i + 1));
            // Starts on "Default" (stored as 0). The handler is attached only after this
            // assignment and `EndUpdate`, so setting up the combo does not call `doControlChange`.
            cmbRedBand.SelectedIndex = 1;
            cmbRedBand.EndUpdate();
            cmbRedBand.SelectedIndexChanged +=
                new System.EventHandler(doControlChange);
            cmbGreenBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbGreenBand.Top = y;
            __Global.PlaceControl(rtl, null, cmbGreenBand, me.ppiFix(136), me.ppiFix(107));
            cmbGreenBand.BeginUpdate();
            cmbGreenBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF));
            cmbGreenBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT));
            for (i = 0; i <= (oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).BandsCount - 1; i++)
                cmbGreenBand.Items.Add(LorlaRel.RTL.__Global.IntToStr(i + 1));
            cmbGreenBand.SelectedIndex = 1;
            cmbGreenBand.EndUpdate();
            cmbGreenBand.SelectedIndexChanged +=
                new System.EventHandler(doControlChange);
            cmbBlueBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbBlueBand.Top = y;
            __Global.PlaceControl(rtl, null, cmbBlueBand, me.ppiFix(256), me.ppiFix(107));
            cmbBlueBand.BeginUpdate();
            cmbBlueBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF));
            cmbBlueBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT));
            for (i = 0; i <= (oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).BandsCount - 1; i++)
                cmbBlueBand.Items.Add(LorlaRel.RTL.__Global.IntToStr(i + 1));
            cmbBlueBand.SelectedIndex = 1;
            cmbBlueBand.EndUpdate();
            cmbBlueBand.SelectedIndexChanged +=
                new System.EventHandler(doControlChange);

            y = y + cmbRedBand.Height + me.ppiFix(16);
            lblAlphaBand.Top = y;
            lblAlphaBand.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_ALPHABAND);
            lblAlphaBand.Size = lblAlphaBand.PreferredSize;
            __Global.PlaceControl(rtl, null, lblAlphaBand, me.ppiFix(16), lblAlphaBand.Width);
            lblPage.Top = y;
            lblPage.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PAGE);
            lblPage.Size = lblPage.PreferredSize;
            __Global.PlaceControl(rtl, null, lblPage, me.ppiFix(256), lblPage.Width);

            y = y + lblPage.Height + me.ppiFix(2);
            cmbAlphaBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbAlphaBand.Top = y;
            __Global.PlaceControl(rtl, null, cmbAlphaBand, me.ppiFix(16), me.ppiFix(107));
            cmbAlphaBand.BeginUpdate();
            cmbAlphaBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_OFF));
            cmbAlphaBand.Items.Add(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_DEFAULT));
            for (i = 0; i <= (oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).BandsCount - 1; i++)
                cmbAlphaBand.Items.Add(LorlaRel.RTL.__Global.IntToStr(i + 1));
            // Alpha starts on "Off" (stored as -1), unlike the three colour bands, which start on
            // "Default".
            cmbAlphaBand.SelectedIndex = 0;
            cmbAlphaBand.EndUpdate();
            cmbAlphaBand.SelectedIndexChanged +=
                new System.EventHandler(doControlChange);
            cmbPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbPage.Top = y;
            __Global.PlaceControl(rtl, null, cmbPage, me.ppiFix(256), me.ppiFix(107));
            cmbPage.BeginUpdate();
            // The page combo lists only page numbers, with no Off or Default entries, so its index
            // maps to a 1-based page: index 0 is page 1.
            for (i = 0; i <= (oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).PageCount - 1; i++)
                cmbPage.Items.Add(LorlaRel.RTL.__Global.IntToStr(i + 1));
            // With no pages the combo stays empty and unselected, and `Write` then stores
            // `SelectedIndex + 1`, which is 0.
            if ((oParentWindow.cLFMVC.Layer as DRAROVEL_LayerPixel).PageCount > 0)
                cmbPage.SelectedIndex = 0;
            cmbPage.EndUpdate();
            cmbPage.SelectedIndexChanged +=
                new System.EventHandler(doControlChange);

            // Here the height is set before `ResumeLayout`, while the colour group set it after;
            // either order gives the same final height.
            gpbBands.Height = y + cmbPage.Height + me.ppiFix(16);
            gpbBands.ResumeLayout(false);


            // TRANSPARENCY //

            y = gpbBands.Top + gpbBands.Height + me.ppiFix(8);
            gpbTransparency = new System.Windows.Forms.GroupBox();

            me.Panel.Controls.Add(gpbTransparency);

            gpbTransparency.Top = y;
            gpbTransparency.Height = me.ppiFix(200);
            __Global.PlaceControl(rtl, null, gpbTransparency, me.ppiFix(8), me.ppiFix(380));
            if (rtl != System.Windows.Forms.RightToLeft.Yes)
                gpbTransparency.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            else
                gpbTransparency.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            gpbTransparency.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_TRANSPARENCY);

            pnlColorFrom = new DRAROVEL_ColorPreview();
            pnlColorTo = new DRAROVEL_ColorPreview();
            btnAdd = new LorlaRel.RENNORIX.WinForms.T_speedButton();
            lstZones = new System.Windows.Forms.ListBox();
            btnRemove = new LorlaRel.RENNORIX.WinForms.T_speedButton();
            btnClear = new LorlaRel.RENNORIX.WinForms.T_speedButton();

            gpbTransparency.SuspendLayout();

            gpbTransparency.Controls.Add(pnlColorFrom);
            gpbTransparency.Controls.Add(pnlColorTo);
            gpbTransparency.Controls.Add(btnAdd);
            gpbTransparency.Controls.Add(lstZones);
            gpbTransparency.Controls.Add(btnRemove);
            gpbTransparency.Controls.Add(btnClear);

            y = me.ppiFix(24);
            pnlColorFrom.Top = y;
            pnlColorFrom.Height = me.ppiFix(21);
            // The "from" preview is offset by an extra `ppiFix(29)`, which clears the button
            // column (`ppiFix(25)` wide plus a gap), so the swatches line up over the list rather
            // than over the buttons.
            __Global.PlaceControl(rtl, null, pnlColorFrom, me.ppiFix(16) + me.ppiFix(29), me.ppiFix(107));
            pnlColorFrom.CellSize = me.ppiFix(5);
            // Colour changes made in either swatch's dialog go to `mvc.DoTransparentZonesChange`,
            // not to `doControlChange`.
            pnlColorFrom.DialogChange +=
                new System.EventHandler(doZonesChange);
            pnlColorFrom.TabStop = false;
            pnlColorTo.Top = y;
            pnlColorTo.Height = me.ppiFix(21);
            // Placed relative to `pnlColorFrom` with a 4-unit gap, so the two swatches stay side
            // by side. `lstZoneDrawItem` uses both swatches' `Left` values to line up the drawn
            // text columns.
            __Global.PlaceControl(rtl, pnlColorFrom, pnlColorTo, me.ppiFix(4), me.ppiFix(107));
            pnlColorTo.CellSize = me.ppiFix(5);
            pnlColorTo.DialogChange +=
                new System.EventHandler(doZonesChange);
            pnlColorTo.TabStop = false;

            y = y + pnlColorTo.Height + me.ppiFix(4);
            btnAdd.Top = y;
            btnAdd.Height = me.ppiFix(25);
            __Global.PlaceControl(rtl, null, btnAdd, me.ppiFix(16), me.ppiFix(25));
            btnAdd.Click +=
                new System.EventHandler(doAddClick);
            btnAdd.ImageList = oParentWindow.maliBig;
            btnAdd.ImageIndex = 0;
            lstZones.Top = y;
            lstZones.Height = me.ppiFix(100);
            // The list is three edit widths wide (`ppiFix(107) * 3`) and sits to the side of
            // `btnAdd`, from the same top.
            __Global.PlaceControl(rtl, btnAdd, lstZones, me.ppiFix(4), me.ppiFix(107) * 3);
            lstZones.BackColor = System.Drawing.Color.White;
            // Fixed-height owner drawing means the list does not paint item text itself;
            // `lstZoneDrawItem` paints each row from the stored zone string.
            lstZones.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            lstZones.DrawItem +=
                new System.Windows.Forms.DrawItemEventHandler(lstZoneDrawItem);
            lstZones.Click +=
                new System.EventHandler(lstZoneClick);
            lstZones.TabStop = false;

            y = y + btnAdd.Height + me.ppiFix(8);
            btnRemove.Top = y;
            btnRemove.Height = me.ppiFix(25);
            __Global.PlaceControl(rtl, null, btnRemove, me.ppiFix(16), me.ppiFix(25));
            btnRemove.Click +=
                new System.EventHandler(doDeleteClick);
            btnRemove.ImageList = oParentWindow.maliBig;
            btnRemove.ImageIndex = 2;
            y = y + btnRemove.Height + me.ppiFix(8);
            btnClear.Top = y;
            btnClear.Height = me.ppiFix(25);
            __Global.PlaceControl(rtl, null, btnClear, me.ppiFix(16), me.ppiFix(25));
            btnClear.Click +=
                new System.EventHandler(doClearClick);
            btnClear.ImageList = oParentWindow.maliBig;
            btnClear.ImageIndex = 1;

            gpbTransparency.ResumeLayout(false);

            // The box height is taken from the list because it is the tallest column: 100 against
            // 25+8+25+8+25=91 for the stacked buttons, in unscaled units.
            gpbTransparency.Height = lstZones.Top + lstZones.Height + me.ppiFix(16);


            // Rest //


            y = gpbTransparency.Top + gpbTransparency.Height + me.ppiFix(8);
            btnReset = new System.Windows.Forms.Button();

            me.Panel.Controls.Add(btnReset);

            btnReset.Top = y;
            btnReset.Height = me.ppiFix(24);
            // The reset button sits at `ppiFix(292)` on the same row as `ckbLegend`, which starts
            // at `ppiFix(16)`, so both use the same `y`.
            __Global.PlaceControl(rtl, null, btnReset, me.ppiFix(292), me.ppiFix(80));
            btnReset.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BTN_RESET);
            if (rtl != System.Windows.Forms.RightToLeft.Yes)
                btnReset.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            else
                btnReset.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnReset.Click +=
                new System.EventHandler(doReset);

            // `ckbLegend` has no change handler. Its state reaches `ShowLegend` only when `Write`
            // runs.
            ckbLegend = new System.Windows.Forms.CheckBox();

            me.Panel.Controls.Add(ckbLegend);

            ckbLegend.Top = y;
            __Global.PlaceControl(rtl, null, ckbLegend, me.ppiFix(16), me.ppiFix(182));
            if (rtl != System.Windows.Forms.RightToLeft.Yes)
                ckbLegend.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            else
                ckbLegend.Anchor =
                   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ckbLegend.Text =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND);

            y = y + btnReset.Height + me.ppiFix(16);

            // The scrolling panel's height is set to the bottom of the last row plus 16 units,
            // which gives the scroll range.
            me.Panel.Height = y;
        } // initSelf

        /// <summary>
        /// Sets up the page in the order its parts need: base setup, caption, section object and
        /// callback, then the controls. `initSelf` wires handlers that call into `mvc`, so `mvc`
        /// has to be assigned before it runs.
        /// </summary>
        protected internal override void init(
           )
        {


            T_panelPixel me = this;

            // The base must be initialised before oParentWindow.cLFMVC is read below.
            base.init();

            me.ItemText =
                LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_PIXEL);

            mvc = oParentWindow.cLFMVC.Pixel;
            // Code from the section object arrives in `doCallback`, which decides what to refresh.
            mvc.Callback =
                new DRAROVEL_ControlLegendCallbackEvent(doCallback);

            me.initSelf();
        } // init

        /// <summary>
        /// Loads every control from `mvc.ParamsPixel`. Band values are shifted by +1 into combo
        /// indexes: -1 gives Off (0), 0 gives Default (1), band 2 gives index 3.
        /// </summary>
        public override void Read(
           )
        {


            T_panelPixel me = this;

            // locks updates
            me.lockUpdates();
            try
            {
                ckbLegend.Checked = mvc.ParamsPixel.ShowLegend;
                vvspeRed.Value = mvc.ParamsPixel.Red;
                vvspeGreen.Value = mvc.ParamsPixel.Green;
                vvspeBlue.Value = mvc.ParamsPixel.Blue;
                vvspeBrightness.Value = mvc.ParamsPixel.Brightness;
                vvspeContrast.Value = mvc.ParamsPixel.Contrast;
                cmbRedBand.SelectedIndex = mvc.ParamsPixel.RedBand + 1;
                cmbGreenBand.SelectedIndex = mvc.ParamsPixel.GreenBand + 1;
                cmbBlueBand.SelectedIndex = mvc.ParamsPixel.BlueBand + 1;
                cmbAlphaBand.SelectedIndex = mvc.ParamsPixel.AlphaBand + 1;
                // Guards only the upper bound. Page 3 with 2 items fails 2 > 2 and leaves the
                // selection unchanged. Page 0 gives -1, which passes and clears the selection.
                if (cmbPage.Items.Count > (mvc.ParamsPixel.Page - 1))
                    cmbPage.SelectedIndex = mvc.ParamsPixel.Page - 1;
                ckbInversion.Checked = mvc.ParamsPixel.Inversion;
                ckbGrayscale.Checked = mvc.ParamsPixel.GrayScale;
                ckbHistogram.Checked = mvc.ParamsPixel.Histogram;
                ckbContrastEnhanced.Checked = mvc.ParamsPixel.ContrastEnhanced;
                int i;
                lstZones.BeginUpdate();
                // Zones are rebuilt from scratch each time, so repeated `Read` calls never
                // duplicate entries.
                lstZones.Items.Clear();
                for (i = 0; i <= mvc.ParamsPixel.TransparentZones.Count - 1; i++)
                    lstZones.Items.Add(mvc.ParamsPixel.TransparentZones[i]);
                if (lstZones.Items.Count > 0)
                    lstZones.SelectedIndex = 0;
                lstZones.EndUpdate();
                // Copies the selected zone's colours into the two swatches. When the list is empty
                // nothing is selected, so the swatches keep their previous colours.
                me.lstZoneClick(this, new System.EventArgs());
            }
            finally
            {
                // The unlock is in `finally`, so an exception while loading cannot leave updates
                // blocked.
                me.unlockUpdates();
            }
        } // Read

        /// <summary>
        /// Mirrors `Read` in the other direction: numeric values pass through `FloorS`, and combo
        /// indexes go back to band numbers (index minus one) and a 1-based page (index plus one).
        /// The transparent zone list is replaced with the list box's current strings.
        /// </summary>
        public override void Write(
           )
        {


            mvc.ParamsPixel.ShowLegend = ckbLegend.Checked;
            mvc.ParamsPixel.Red = LorlaRel.RTL.__Global.FloorS(vvspeRed.Value);
            mvc.ParamsPixel.Green = LorlaRel.RTL.__Global.FloorS(vvspeGreen.Value);
            mvc.ParamsPixel.Blue = LorlaRel.RTL.__Global.FloorS(vvspeBlue.Value);
            mvc.ParamsPixel.Brightness = LorlaRel.RTL.__Global.FloorS(vvspeBrightness.Value);
            mvc.ParamsPixel.Contrast = LorlaRel.RTL.__Global.FloorS(vvspeContrast.Value);
            mvc.ParamsPixel.RedBand = cmbRedBand.SelectedIndex - 1;
            mvc.ParamsPixel.GreenBand = cmbGreenBand.SelectedIndex - 1;
            mvc.ParamsPixel.BlueBand = cmbBlueBand.SelectedIndex - 1;
            mvc.ParamsPixel.AlphaBand = cmbAlphaBand.SelectedIndex - 1;
            mvc.ParamsPixel.Page = cmbPage.SelectedIndex + 1;
            mvc.ParamsPixel.Inversion = ckbInversion.Checked;
            mvc.ParamsPixel.GrayScale = ckbGrayscale.Checked;
            mvc.ParamsPixel.Histogram = ckbHistogram.Checked;
            mvc.ParamsPixel.ContrastEnhanced = ckbContrastEnhanced.Checked;
            int i;
            mvc.ParamsPixel.TransparentZones.Clear();
            for (i = 0; i <= lstZones.Items.Count - 1; i++)
                mvc.ParamsPixel.TransparentZones.Add((lstZones.Items[i] as string));
        } // Write

        public override void PreparePreview(
           IGIS_Viewer _viewer
        )
        {


            // The page has no preview state of its own; the section object sets up the viewer.
            mvc.PreparePreview(_viewer);
        } // PreparePreview

        /// <summary>
        /// Pushes the current section parameters onto the first layer of the preview control. It
        /// rebuilds the preview only when the page number differs, because a different page needs a
        /// different layer.
        /// </summary>
        public override void UpdatePreview(
           )
        {


            DRAROVEL_ParamsSectionPixel prm;

            // The update timer is always switched off first. It stays off when there is no preview
            // layer, and is switched back on otherwise.
            oParentWindow.tmrUpdGIS.Enabled = false;

            // Nothing to update without a preview layer. Returning here also avoids reading
            // `Items[0]` from an empty collection.
            if (oParentWindow.gisPreviewLC.IsEmpty)
                return;

            oParentWindow.tmrUpdGIS.Enabled = true;
            DRAROVEL_LayerPixel ly =
                (oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_LayerPixel);
            if (ly.Params.Pixel.Page != mvc.ParamsPixel.Page)
            {
                // A page change rebuilds the preview, so the layer reference is fetched again
                // afterwards instead of reusing the one read before.
                mvc.PreparePreview(oParentWindow.gisPreviewLC);
                ly = (oParentWindow.gisPreviewLC.Items[0] as DRAROVEL_LayerPixel);
            }
            mvc.SectionWrite(ly.Params);
            prm = ly.Params;
            // Zoom and scale limits are opened to 0..1.7e+308 after `SectionWrite`, so limits
            // copied from the section do not stop the preview layer from drawing.
            prm.MinZoom = 0;
            prm.MaxZoom = 1.7e+308;
            prm.MinScale = 0;
            prm.MaxScale = 1.7e+308;
        } // UpdatePreview

        /// <summary>
        /// Handles notifications from the section object. Code 1 reloads the default section into
        /// the controls. Code 2 stores the swatch colours into the selected zone. Every code,
        /// including unlisted ones, then writes back and refreshes the preview unless updates are
        /// blocked.
        /// </summary>
        protected internal void doCallback(
           object _sender,
           DRAROVEL_ControlLegendCallbackEventArgs _e
        )
        {


            T_panelPixel me = this;

            switch (_e.Code)
            {
                case 1:
                    readDefaultSection();
                    break;
                case 2:
                    me.doUpdate(_sender, _e);
                    break;
            }

            // During `Read` this stops here, because the controls are still being filled and
            // `Write` would store a mix of old and new values.
            if (me.blockedUpdates())
                return;
            
            Write();
            UpdatePreview();

        } // doCallback

        /// <summary>
        /// Shared handler for the text boxes, combos and check boxes. It only notifies the section
        /// object, which decides whether to call back into `doCallback`.
        /// </summary>
        protected internal void doControlChange(
           object _sender,
           System.EventArgs _e
        )
        {


            mvc.DoControlChange();
        } // doControlChange

        /// <summary>
        /// Triggered by the colour swatches. The zone list itself is changed in `doCallback`
        /// through `doUpdate` when code 2 arrives, not here.
        /// </summary>
        protected internal void doZonesChange(
           object _sender,
           System.EventArgs _e
        )
        {


            mvc.DoTransparentZonesChange();
        } // doZonesChange

        /// <summary>
        /// Adds a zone. With a selection it inserts a copy of the selected item at the selected
        /// position. With none it appends an empty string and selects index 0, which is the new
        /// entry only when the list was empty. The selected entry is then overwritten from the
        /// swatches, reloaded into them and reported.
        /// </summary>
        protected internal void doAddClick(
           object _sender,
           System.EventArgs _e
        )
        {


            T_panelPixel me = this;

            lstZones.BeginUpdate();
            if (lstZones.SelectedIndex >= 0)
                lstZones.Items.Insert(lstZones.SelectedIndex, lstZones.Items[lstZones.SelectedIndex]);
            else
            {
                lstZones.Items.Add("");
                lstZones.SelectedIndex = 0;
            }
            lstZones.EndUpdate();
            // The blank or copied entry is filled with the current swatch colours at once, so an
            // empty string does not stay in the list.
            me.doUpdate(_sender, _e);
            me.lstZoneClick(_sender, _e);
            mvc.DoTransparentZonesChange();
        } // doAddClick

        /// <summary>
        /// Removes the selected zone and selects the nearest remaining one. Example: 3 items,
        /// deleting index 2 leaves 2, and Min(2, 1) selects index 1. Deleting the only item gives
        /// Min(0, -1) = -1, which clears the selection.
        /// </summary>
        protected internal void doDeleteClick(
           object _sender,
           System.EventArgs _e
        )
        {


            T_panelPixel me = this;
            int pos = lstZones.SelectedIndex;
            if (pos >= 0)
                lstZones.Items.RemoveAt(pos);
            me.doUpdate(_sender, _e);
            lstZones.SelectedIndex = LorlaRel.RTL.__Global.Min(pos, (lstZones.Items.Count - 1));
            me.lstZoneClick(_sender, _e);
            mvc.DoTransparentZonesChange();
        } // doDeleteClick

        /// <summary>
        /// Empties the zone list. `doUpdate` then finds no selection and returns, so only the
        /// change notification does any work.
        /// </summary>
        protected internal void doClearClick(
           object _sender,
           System.EventArgs _e
        )
        {


            T_panelPixel me = this;
            lstZones.Items.Clear();
            me.doUpdate(_sender, _e);
            mvc.DoTransparentZonesChange();
        } // doClearClick

        /// <summary>
        /// Writes the current pair of swatch colours into the selected zone as "$" + hex of
        /// `ToABGR()`, a comma, then the same for the "to" colour. `lstZoneDrawItem` and
        /// `lstZoneClick` read this format back as the tokenizer's first two results.
        /// </summary>
        protected internal void doUpdate(
           object _sender,
           System.EventArgs _e
        )
        {


            // With nothing selected there is no entry to overwrite. This happens after
            // `doClearClick`, and on any update while the list is empty.
            if (lstZones.SelectedIndex < 0)
                return;

            string s;
            s = "$" + LorlaRel.RTL.__Global.IntToHex((int)(pnlColorFrom.Color.ToABGR()), 2) + "," + "$" +
                LorlaRel.RTL.__Global.IntToHex((int)(pnlColorTo.Color.ToABGR()), 2);
            lstZones.Items[lstZones.SelectedIndex] = s;
        } // doUpdate

        protected internal void lstZoneDrawItem(
           object _sender,
           System.Windows.Forms.DrawItemEventArgs _e
        )
        {


            // WinForms can request a draw with index -1, for example when the list is empty and
            // has focus; there is no item text to split then.
            if (_e.Index == -1)
                return;

            System.Drawing.Point p;
            string s1 = "";
            string s2 = "";
            DRAROVEL_Tokenizer t;
            t = new DRAROVEL_Tokenizer();
            try
            {
                // Missing tokens leave `s1` or `s2` as empty strings, so a blank or malformed
                // entry draws as an empty row instead of failing.
                t.ExecuteEx(lstZones.Items[_e.Index] as string);
                if (t.Result.Count > 0)
                    s1 = t.Result[0];
                if (t.Result.Count > 1)
                    s2 = t.Result[1];
            }
            finally
            {
                object obj = t;
                // The tokenizer is released in `finally`, so it is freed even if tokenizing
                // throws. The reference is passed through `object` because `FreeObject` takes a
                // `ref object`.
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                t = (DRAROVEL_Tokenizer)obj;
            }
            System.Drawing.Graphics g = _e.Graphics;
            // The row is cleared with its background colour, which changes when the row is
            // selected, before the text is drawn.
            g.FillRectangle(new System.Drawing.SolidBrush(_e.BackColor), _e.Bounds);
            g.DrawRectangle(new System.Drawing.Pen(_e.BackColor, 1), _e.Bounds);
            // Text columns line up under the swatches: x is the swatch's left minus the list's
            // left, plus 1, plus a further 1 at draw time. Both coordinates are relative to the
            // group box.
            p = new System.Drawing.Point(pnlColorFrom.Left - lstZones.Left + 1, _e.Bounds.Top);
            g.DrawString(s1, _e.Font, new System.Drawing.SolidBrush(_e.ForeColor), p.X + 1, p.Y);
            p = new System.Drawing.Point(pnlColorTo.Left - lstZones.Left + 1, _e.Bounds.Top);
            g.DrawString(s2, _e.Font, new System.Drawing.SolidBrush(_e.ForeColor), p.X + 1, p.Y);
        } // lstZoneDrawItem

        /// <summary>
        /// Loads the selected zone's two colours into the swatches. A missing token sets that
        /// swatch to white. A token that `strToColor` cannot parse gives `DimGray`, so an entry
        /// never leaves a swatch unchanged.
        /// </summary>
        protected internal void lstZoneClick(
           object _sender,
           System.EventArgs _e
        )
        {


            if (lstZones.SelectedIndex < 0)
                return;

            DRAROVEL_Tokenizer t;
            t = new DRAROVEL_Tokenizer();
            try
            {
                t.ExecuteEx(lstZones.Items[lstZones.SelectedIndex] as string);
                if (t.Result.Count > 0)
                    pnlColorFrom.Color = strToColor(t.Result[0]);
                else
                    pnlColorFrom.Color = LorlaRel.RENNORIX.DRAROVEL_Color.White;
                if (t.Result.Count > 1)
                    pnlColorTo.Color = strToColor(t.Result[1]);
                else
                    pnlColorTo.Color = LorlaRel.RENNORIX.DRAROVEL_Color.White;
            }
            finally
            {
                object obj = t;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                t = (DRAROVEL_Tokenizer)obj;
            }
        } // lstZoneClick

        /// <summary>
        /// Delegates the reset to the section object, which reports back through `doCallback` if it
        /// calls the callback.
        /// </summary>
        protected internal void doReset(
           object _sender,
           System.EventArgs _e
        )
        {


            mvc.DoReset();
        } // doReset

        /// <summary>
        /// Only stores the parent form through the base constructor. No controls exist until `init`
        /// runs.
        /// </summary>
        public T_panelPixel(LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm _pwnd
              )
           : base(_pwnd)
        {

        } // T_panelPixel

        /// <summary>
        /// Shows the default section's values: it sets `SectionIndex` to -1, makes the pixel
        /// section read with `SectionRead(false)`, loads the result into the controls, then
        /// restores the previous index. `Read` runs before the restore, so the controls get the
        /// default values.
        /// </summary>
        public void readDefaultSection()
        {


            int oldsect;

            oldsect = oParentWindow.cLFMVC.SectionIndex;
            oParentWindow.cLFMVC.SectionIndex = -1;
            oParentWindow.cLFMVC.Pixel.SectionRead(false);
            Read();
            oParentWindow.cLFMVC.SectionIndex = oldsect;
        } // readDefaultSection

        /// <summary>
        /// Parses a zone colour token with `ParamColor`, using `DimGray` as the fallback when
        /// parsing fails.
        /// </summary>
        internal static DRAROVEL_Color strToColor(
           string _strColor
        )
        {
            var retValue___ = default( DRAROVEL_Color );


            retValue___ = LorlaRel.RENNORIX.__Global.ParamColor(_strColor, DRAROVEL_Color.DimGray);
            return retValue___;
        } // strToColor

    }; // T_panelPixel

}
