/*
 * Builds and drives a scrollable legend-editor page for line parameters: a line group box, an
 * outline group box and an include-in-legend checkbox, each laid out in right-to-left aware,
 * ppiFix-scaled positions. init binds the page to the parent window's line MVC object, registers
 * doCallback as its callback, then builds the line group, the outline group and the checkbox in
 * that order, since each later control's Top is derived from the previous group box's Top and
 * Height. Read copies ParamsLine values into the controls under an update lock, and Write copies
 * them back. Combo box changes are forwarded to mvc. doCallback rewrites the parameters and
 * refreshes the preview when updates are not blocked, and for codes 60, 100 and 130 it
 * re-evaluates which controls are enabled for the current symbol or bitmap.
 */
using System;
using System.Windows.Forms.Integration;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;
using System.Management;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// All control fields and mvc stay null until init runs, so Read, Write, the preview methods
	/// and the update methods must not be called on a page that has not been initialised.
	/// </summary>
	internal  class T_panelLine : LorlaRel.RENNORIX.WinForms.T_scrollablePanel
	{
		/// <summary>
		/// Taken from oParentWindow.cLFMVC.Line in init; every read, write, preview and
		/// enable-state decision goes through its ParamsLine.
		/// </summary>
		internal DRAROVEL_ControlLegendFormMVC_Line mvc ;
		internal CheckBox ckbLegend ;
		internal GroupBox gpbLine ;
		internal GroupBox gpbOutline ;
		internal Label lblStyle ;
		internal DRAROVEL_PenStyleComboBox cmbStyle ;
		internal Label lblColor ;
		internal DRAROVEL_ColorComboBox cmbColor ;
		internal Label lblWidth ;
		internal DRAROVEL_SizeComboBox cmbWidth ;
		internal Label lblPattern ;
		internal DRAROVEL_PatternComboBox cmbPattern ;
		internal Label lblSymbolGap ;
		internal DRAROVEL_SizeComboBox cmbSymbolGap ;
		internal Label lblSymbolRotate ;
		internal DRAROVEL_RotationComboBox cmbSymbolRotate ;
		internal Label lblOStyle ;
		internal DRAROVEL_PenStyleComboBox cmbOStyle ;
		internal Label lblOColor ;
		internal DRAROVEL_ColorComboBox cmbOColor ;
		internal Label lblOWidth ;
		internal DRAROVEL_SizeComboBox cmbOWidth ;
		internal Label lblOPattern ;
		internal DRAROVEL_PatternComboBox cmbOPattern ;
		internal Label lblSSSize ;
		internal DRAROVEL_SizeComboBox cmbSSSize ;
		/// <summary>
		/// Delegates entirely to mvc, so it needs init to have run first.
		/// </summary>
		protected internal override  bool fget_HasPreview ( )  {
			bool result = mvc .HasPreview; return result ;
		}

		/// <summary>
		/// Must run after initOutline because the checkbox Top is computed from gpbOutline; it sits
		/// 8 scaled pixels below the outline box at offset 16 with width 182.
		/// </summary>
		internal void initSelf ( ) {
			LorlaRel.RENNORIX.WinForms.T_panelLine pnl = this; System.Windows.Forms.RightToLeft rtl = pnl.oParentWindow.RightToLeft;
			
			// Added to the page panel itself rather than to either group box, so it scrolls with
			// the page below both boxes.
			ckbLegend = new System.Windows.Forms.CheckBox(); pnl.Panel.Controls.Add(ckbLegend); ckbLegend.Top = gpbOutline.Top + gpbOutline.Height + pnl.ppiFix(8);
			// Text is assigned before Size because PreferredSize depends on the text just set.
			ckbLegend.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_INCLUDEINLEGEND); ckbLegend.Size = ckbLegend.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, ckbLegend, pnl.ppiFix(16), pnl.ppiFix(182));
			// Anchoring to the edge the layout starts from keeps the checkbox aligned with the
			// group boxes when the panel is resized in either reading direction.
			if (rtl == System.Windows.Forms.RightToLeft.Yes) ckbLegend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			else ckbLegend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
		}
		/// <summary>
		/// Lays out a three-column grid inside the line group box: columns start at 16, 136 and 256
		/// before scaling (16 + 120 * n), each combo is 107 wide, and each label row is followed 2
		/// pixels below by its combo row, with a 16-pixel gap before the next label row.
		/// </summary>
		internal void initLine ( ) {
			LorlaRel.RENNORIX.WinForms.T_panelLine pnl = this; System.Windows.Forms.RightToLeft rtl = pnl.oParentWindow.RightToLeft; int yTop;
			
			gpbLine = new System.Windows.Forms.GroupBox(); pnl.Panel.Controls.Add(gpbLine);
			// The 512 height is only provisional; the final statement replaces it with the
			// computed bottom of the last row.
			gpbLine.Top = pnl.ppiFix(4); gpbLine.Height = pnl.ppiFix(512);
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, gpbLine, pnl.ppiFix(8), pnl.ppiFix(380));
			if (rtl == System.Windows.Forms.RightToLeft.Yes) gpbLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			else gpbLine.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			gpbLine.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_LINE);
			
			lblStyle = new System.Windows.Forms.Label(); lblColor = new System.Windows.Forms.Label(); lblPattern = new System.Windows.Forms.Label();
			cmbStyle = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox(); cmbColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox(); cmbPattern = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox();
			lblWidth = new System.Windows.Forms.Label(); lblSymbolGap = new System.Windows.Forms.Label(); lblSymbolRotate = new System.Windows.Forms.Label();
			cmbWidth = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox(); cmbSymbolGap = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox(); cmbSymbolRotate = new LorlaRel.RENNORIX.WinForms.DRAROVEL_RotationComboBox();
			lblSSSize = new System.Windows.Forms.Label(); cmbSSSize = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
			// Layout is suspended while the fourteen controls are added and positioned, so the
			// group box does not relayout after every assignment.
			gpbLine.SuspendLayout();
			gpbLine.Controls.Add(lblStyle); gpbLine.Controls.Add(lblColor); gpbLine.Controls.Add(lblPattern);
			gpbLine.Controls.Add(cmbStyle); gpbLine.Controls.Add(cmbColor); gpbLine.Controls.Add(cmbPattern);
			gpbLine.Controls.Add(lblWidth); gpbLine.Controls.Add(lblSymbolGap); gpbLine.Controls.Add(lblSymbolRotate);
			gpbLine.Controls.Add(cmbWidth); gpbLine.Controls.Add(cmbSymbolGap); gpbLine.Controls.Add(cmbSymbolRotate);
			gpbLine.Controls.Add(lblSSSize); gpbLine.Controls.Add(cmbSSSize);
			
			// Starting 24 scaled pixels down leaves room for the group box caption above the first
			// label row.
			yTop = pnl.ppiFix(24);
			lblStyle.Top = yTop; lblStyle.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE); lblStyle.Size = lblStyle.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblStyle, pnl.ppiFix(16), lblStyle.Width);
			lblColor.Top = yTop; lblColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR); lblColor.Size = lblColor.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblColor, pnl.ppiFix(16 + (120 * 1)), lblColor.Width);
			lblPattern.Top = yTop; lblPattern.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN); lblPattern.Size = lblPattern.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblPattern, pnl.ppiFix(16 + (120 * 2)), lblPattern.Width);
			// The next row starts from the label's actual height, so larger fonts push the combos
			// down instead of overlapping them.
			yTop = yTop + lblStyle.Height + pnl.ppiFix(2);
			cmbStyle.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbStyle, pnl.ppiFix(16), pnl.ppiFix(107));
			// Style and pattern both route selection changes to doPatternChange; they differ in
			// the bitmap callback, with style previews drawn by doGetBitmapAreaOutline and pattern
			// previews by doGetBitmapAreaFill.
			cmbStyle.Fill(true); cmbStyle.SelectedIndexChanged += new System.EventHandler(doPatternChange); cmbStyle.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern); cmbStyle.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaOutline);
			cmbColor.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbColor, pnl.ppiFix(16 + (120 * 1)), pnl.ppiFix(107));
			// Color changes go to the generic doControlChange rather than a pattern handler.
			cmbColor.Fill(true, true); cmbColor.SelectedIndexChanged += new System.EventHandler(doControlChange); cmbColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomColor);
			cmbPattern.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbPattern, pnl.ppiFix(16 + (120 * 2)), pnl.ppiFix(107));
			cmbPattern.Fill(true); cmbPattern.SelectedIndexChanged += new System.EventHandler(doPatternChange); cmbPattern.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern); cmbPattern.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaFill);
			yTop = yTop + cmbPattern.Height + pnl.ppiFix(16);
			lblWidth.Top = yTop; lblWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH); lblWidth.Size = lblWidth.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblWidth, pnl.ppiFix(16), lblWidth.Width);
			lblSymbolGap.Top = yTop; lblSymbolGap.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLGAP); lblSymbolGap.Size = lblSymbolGap.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblSymbolGap, pnl.ppiFix(16 + (120 * 1)), lblSymbolGap.Width);
			lblSymbolRotate.Top = yTop; lblSymbolRotate.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SYMBOLROTATE); lblSymbolRotate.Size = lblSymbolRotate.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblSymbolRotate, pnl.ppiFix(16 + (120 * 2)), lblSymbolRotate.Width);
			// Uses the rotation label's height for this row, which works because every label in a
			// row shares the same Top.
			yTop = yTop + lblSymbolRotate.Height + pnl.ppiFix(2);
			cmbWidth.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbWidth, pnl.ppiFix(16), pnl.ppiFix(107));
			// Width and outline width are filled with the same flags, while symbol gap uses all
			// false and smart size only the third flag, so the three size combos offer different
			// entry sets.
			cmbWidth.Fill(false, true, true, true); cmbWidth.SelectedIndexChanged += new System.EventHandler(doControlChange); cmbWidth.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
			cmbSymbolGap.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbSymbolGap, pnl.ppiFix(16 + (120 * 1)), pnl.ppiFix(107));
			cmbSymbolGap.Fill(false, false, false, false); cmbSymbolGap.SelectedIndexChanged += new System.EventHandler(doControlChange); cmbSymbolGap.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
			cmbSymbolRotate.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbSymbolRotate, pnl.ppiFix(16 + (120 * 2)), pnl.ppiFix(107));
			cmbSymbolRotate.Fill(true); cmbSymbolRotate.SelectedIndexChanged += new System.EventHandler(doControlChange); cmbSymbolRotate.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomRotation);
			yTop = yTop + cmbSymbolRotate.Height + pnl.ppiFix(16);
			lblSSSize.Top = yTop; lblSSSize.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_SMART_SIZE); lblSSSize.Size = lblSSSize.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblSSSize, pnl.ppiFix(16), lblSSSize.Width);
			yTop = yTop + lblSSSize.Height + pnl.ppiFix(2);
			cmbSSSize.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbSSSize, pnl.ppiFix(16), pnl.ppiFix(107));
			// Smart size is the only combo that goes to doSmartSizeFieldChange; every other
			// non-pattern combo uses doControlChange.
			cmbSSSize.Fill(false, false, true, false); cmbSSSize.SelectedIndexChanged += new System.EventHandler(doSmartSizeFieldChange); cmbSSSize.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);

			// ResumeLayout(false) ends the suspension without forcing an immediate layout pass,
			// since every position has already been set explicitly.
			gpbLine.ResumeLayout(false);
			yTop = yTop + cmbSSSize.Height + pnl.ppiFix(16);
			// Shrinks the box to end 16 scaled pixels below the smart-size combo, which
			// initOutline then relies on to place the outline box.
			gpbLine.Height = yTop;
		}
		/// <summary>
		/// Uses the same column grid as initLine but with only four controls; its Top comes from
		/// gpbLine, so initLine must already have run and set the final line box height.
		/// </summary>
		internal void initOutline ( ) {
			LorlaRel.RENNORIX.WinForms.T_panelLine pnl = this; System.Windows.Forms.RightToLeft rtl = pnl.oParentWindow.RightToLeft; int yTop;
			
			gpbOutline = new System.Windows.Forms.GroupBox(); pnl.Panel.Controls.Add(gpbOutline);
			gpbOutline.Top = gpbLine.Top + gpbLine.Height + pnl.ppiFix(8); gpbOutline.Height = pnl.ppiFix(512);
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, gpbOutline, pnl.ppiFix(8), pnl.ppiFix(380));
			if (rtl == System.Windows.Forms.RightToLeft.Yes) gpbOutline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			else gpbOutline.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			gpbOutline.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_TAB_OUTLINE);
			
			lblOStyle = new System.Windows.Forms.Label(); lblOColor = new System.Windows.Forms.Label(); lblOPattern = new System.Windows.Forms.Label();
			cmbOStyle = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PenStyleComboBox(); cmbOColor = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ColorComboBox(); cmbOPattern = new LorlaRel.RENNORIX.WinForms.DRAROVEL_PatternComboBox();
			lblOWidth = new System.Windows.Forms.Label(); cmbOWidth = new LorlaRel.RENNORIX.WinForms.DRAROVEL_SizeComboBox();
			gpbOutline.SuspendLayout();
			gpbOutline.Controls.Add(lblOStyle); gpbOutline.Controls.Add(lblOColor); gpbOutline.Controls.Add(lblOPattern);
			gpbOutline.Controls.Add(cmbOStyle); gpbOutline.Controls.Add(cmbOColor); gpbOutline.Controls.Add(cmbOPattern);
			gpbOutline.Controls.Add(lblOWidth); gpbOutline.Controls.Add(cmbOWidth);
			
			yTop = pnl.ppiFix(24);
			lblOStyle.Top = yTop; lblOStyle.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_STYLE); lblOStyle.Size = lblOStyle.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOStyle, pnl.ppiFix(16), lblOStyle.Width);
			lblOColor.Top = yTop; lblOColor.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_COLOR); lblOColor.Size = lblOColor.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOColor, pnl.ppiFix(16 + (120 * 1)), lblOColor.Width);
			lblOPattern.Top = yTop; lblOPattern.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_PATTERN); lblOPattern.Size = lblOPattern.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOPattern, pnl.ppiFix(16 + (120 * 2)), lblOPattern.Width);
			yTop = yTop + lblOStyle.Height + pnl.ppiFix(2);
			cmbOStyle.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOStyle, pnl.ppiFix(16), pnl.ppiFix(107));
			// Outline style and pattern are filled with false where the line combos use true, and
			// they report to doOPatternChange so outline changes are handled separately from line
			// changes.
			cmbOStyle.Fill(false); cmbOStyle.SelectedIndexChanged += new System.EventHandler(doOPatternChange); cmbOStyle.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern); cmbOStyle.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaOutline);
			cmbOColor.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOColor, pnl.ppiFix(16 + (120 * 1)), pnl.ppiFix(107));
			cmbOColor.Fill(true, true); cmbOColor.SelectedIndexChanged += new System.EventHandler(doControlChange); cmbOColor.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomColor);
			cmbOPattern.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOPattern, pnl.ppiFix(16 + (120 * 2)), pnl.ppiFix(107));
			cmbOPattern.Fill(false); cmbOPattern.SelectedIndexChanged += new System.EventHandler(doOPatternChange); cmbOPattern.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomPattern); cmbOPattern.GetBitmapEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperGetBitmapEvent(doGetBitmapAreaFill);
			yTop = yTop + cmbOPattern.Height + pnl.ppiFix(16);
			lblOWidth.Top = yTop; lblOWidth.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PRM_WIDTH); lblOWidth.Size = lblOWidth.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, lblOWidth, pnl.ppiFix(16), lblOWidth.Width);
			// Width sits alone in its row, so the row advance uses the width label's own height.
			yTop = yTop + lblOWidth.Height + pnl.ppiFix(2);
			cmbOWidth.Top = yTop; LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(rtl, null, cmbOWidth, pnl.ppiFix(16), pnl.ppiFix(107));
			cmbOWidth.Fill(false, true, true, true); cmbOWidth.SelectedIndexChanged += new System.EventHandler(doControlChange); cmbOWidth.CustomEvent += new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperCustomEvent(doCustomSize);
			
			gpbOutline.ResumeLayout(false);
			yTop = yTop + cmbOWidth.Height + pnl.ppiFix(16);
			// The final height is what initSelf reads to place the legend checkbox underneath.
			gpbOutline.Height = yTop;
		}
		/// <summary>
		/// base.init runs first, then the callback is registered before any control exists, and the
		/// three builders run in the order their Top calculations require.
		/// </summary>
		protected internal override  void init ( )  {
			LorlaRel.RENNORIX.WinForms.T_panelLine pnl = this; base.init();
			
			pnl.ItemText = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_PAG_LINE);
			
			// Registering doCallback here is what lets mvc report changes back to this page.
			mvc = oParentWindow.cLFMVC.Line; mvc.Callback = new LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEvent(doCallback);
			
			pnl.initLine();
			pnl.initOutline();
			pnl.initSelf();
		}
		/// <summary>
		/// Assignments run between lockUpdates and unlockUpdates, and doCallback skips Write and
		/// UpdatePreview while blockedUpdates() is true, so loading values does not write
		/// half-loaded controls back into ParamsLine; the finally block releases the lock even if
		/// an assignment throws.
		/// </summary>
		public override  void Read ( )  {
			LorlaRel.RENNORIX.WinForms.T_panelLine pnl = this; pnl.lockUpdates();
			try {
				
				ckbLegend.Checked = mvc.ParamsLine.ShowLegend;
				cmbStyle.Value = mvc.ParamsLine.StyleAsText; cmbWidth.Value = mvc.ParamsLine.WidthAsText; cmbColor.Value = mvc.ParamsLine.ColorAsText;
				cmbPattern.Value = mvc.ParamsLine.PatternAsText; cmbSymbolGap.Value = mvc.ParamsLine.SymbolGapAsText; cmbSymbolRotate.Value = mvc.ParamsLine.SymbolRotateAsText;
				cmbOStyle.Value = mvc.ParamsLine.OutlineStyleAsText; cmbOWidth.Value = mvc.ParamsLine.OutlineWidthAsText; cmbOColor.Value = mvc.ParamsLine.OutlineColorAsText;
				cmbOPattern.Value = mvc.ParamsLine.OutlinePatternAsText;
				cmbSSSize.Value = mvc.ParamsLine.SmartSizeAsText;
				
				// The three mvc calls run once after every value has been loaded, so the enabled
				// states are computed from the complete set of parameters.
				mvc.DoPatternChange(); mvc.DoOPatternChange(); mvc.DoSmartSizeFieldChange(); // update enabled controls
			}
			finally {pnl.unlockUpdates();}
		}
		/// <summary>
		/// Mirrors Read field for field; a control added to one of the two methods needs the
		/// matching line in the other, or its value is lost on round trip.
		/// </summary>
		public override  void Write ( )  {
			
			mvc.ParamsLine.ShowLegend = ckbLegend.Checked;
			mvc.ParamsLine.StyleAsText = cmbStyle.Value; mvc.ParamsLine.WidthAsText = cmbWidth.Value; mvc.ParamsLine.ColorAsText = cmbColor.Value;
			mvc.ParamsLine.PatternAsText = cmbPattern.Value; mvc.ParamsLine.SymbolGapAsText = cmbSymbolGap.Value; mvc.ParamsLine.SymbolRotateAsText = cmbSymbolRotate.Value;
			mvc.ParamsLine.OutlineStyleAsText = cmbOStyle.Value; mvc.ParamsLine.OutlineWidthAsText = cmbOWidth.Value; mvc.ParamsLine.OutlineColorAsText = cmbOColor.Value;
			mvc.ParamsLine.OutlinePatternAsText = cmbOPattern.Value;
			mvc.ParamsLine.SmartSizeAsText = cmbSSSize.Value;
		}
		/// <summary>
		/// Only hands the viewer to mvc; the layer contents are filled in later by UpdatePreview.
		/// </summary>
		public override  void PreparePreview (
			LorlaRel.RENNORIX.IGIS_Viewer _viewer
		) {
			mvc.PreparePreview(_viewer);
		}
		/// <summary>
		/// Disabling the timer first and re-enabling it only when a preview layer exists restarts
		/// the timer's interval on each change, and leaves it off when the preview is empty.
		/// </summary>
		public override  void UpdatePreview ( )  {
			LorlaRel.RENNORIX.DRAROVEL_Layer lyr; LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector prms;
			oParentWindow.tmrUpdGIS.Enabled = false;
			if (oParentWindow.gisPreviewLC.IsEmpty) return;
			oParentWindow.tmrUpdGIS.Enabled = true;
			
			// Only the first item in the preview is configured, and it is used both as a layer and
			// through its vector parameter section.
			lyr = oParentWindow.gisPreviewLC.Items[0] as LorlaRel.RENNORIX.DRAROVEL_Layer; prms = lyr.Params as LorlaRel.RENNORIX.DRAROVEL_ParamsSectionVector;
			// mvc copies the edited line settings into the preview layer's section before the
			// fields that do not belong in a line preview are overwritten.
			mvc.SectionWrite(prms);
			// Clearing labels, chart, chart values and query keeps the preview limited to the line
			// style being edited.
			prms.Labels.Value = ""; prms.Labels.Field = ""; prms.Render.Chart = ""; prms.Chart.Values = ""; prms.Query = "";
			// Zero minimums and 1.7e+308 maximums, close to the largest double, keep the preview
			// layer visible at any zoom or scale.
			lyr.Params.MinZoom = 0; lyr.Params.MaxZoom = 1.7e+308; lyr.Params.MinScale = 0; lyr.Params.MaxScale = 1.7e+308;
			// The colors, sizes and angle are passed through the normalize helpers along with
			// their text forms, so the preview gets values it can draw directly.
			prms.Line.Color = __Global.normalize_color(prms.Line.Color, prms.Line.ColorAsText);
			prms.Line.OutlineColor = __Global.normalize_color(prms.Line.OutlineColor, prms.Line.OutlineColorAsText);
			// Width and outline width are normalised against the preview viewer, with 240 and 180
			// passed as the final argument respectively.
			prms.Line.Width = __Global.normalize_size(oParentWindow.gisPreviewLC, prms.Line.Width, prms.Line.WidthAsText, 240);
			prms.Line.OutlineWidth = __Global.normalize_size(oParentWindow.gisPreviewLC, prms.Line.OutlineWidth, prms.Line.OutlineWidthAsText, 180);
			prms.Line.SymbolRotate = __Global.normalize_angle(prms.Line.SymbolRotate, prms.Line.SymbolRotateAsText);
		}

		
		/// <summary>
		/// The switch runs whether or not updates are blocked, so enabled states still refresh
		/// while Read is loading values; codes other than 60, 100 and 130 only trigger the
		/// write-and-preview step.
		/// </summary>
		protected internal void doCallback(
			System.Object _sender,
			LorlaRel.RENNORIX.DRAROVEL_ControlLegendCallbackEventArgs _e
		) {
			
			// no callback when form is updated by code
			if (!blockedUpdates()) {Write(); UpdatePreview();}
			switch (_e.Code) {
				case 60 :
					updatePattern();
					break;
				case 100 :
					// Code 100 refreshes both groups, because both methods depend on the same
					// ParamsLine.Symbol.
					updateLinePattern();updateOutlinePattern();
					break;
				case 130 :
					updateOutlinePattern();
					break;
			}
		}

		
		/// <summary>
		/// Like the other handlers below, it only forwards the event to mvc, which decides what to
		/// do with the change.
		/// </summary>
		protected internal void doSmartSizeFieldChange(
			System.Object _sender,
			System.EventArgs _e
		) {
			
			mvc.DoSmartSizeFieldChange();
		}

		
		protected internal void doControlChange(
			System.Object _sender,
			System.EventArgs _e
		) {
			
			mvc.DoControlChange();
		}

		
		protected internal void doPatternChange(
			System.Object _sender,
			System.EventArgs _e
		) {
			
			mvc.DoPatternChange();
		}
		
		protected internal void doOPatternChange(
			System.Object _sender,
			System.EventArgs _e
		) {
			
			mvc.DoOPatternChange();
		}

		
		/// <summary>
		/// Only passes the parent form to the base class; controls and mvc are created later by
		/// init.
		/// </summary>
		public T_panelLine( LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendForm _pwnd ) : base (_pwnd)
		{

		}
		public void updatePattern ( ) {
		}
		/// <summary>
		/// Enables or disables the line controls by a priority order: any symbol of the font, CGM,
		/// SVG, line or extended line types wins, then a picture symbol, then a non-empty Bitmap,
		/// then the default. For example, a font symbol with a bitmap also set takes the first
		/// branch, which enables color, gap and rotation but disables pattern. Style, width and
		/// smart size are never changed here.
		/// </summary>
		public void updateLinePattern ( ) {
			LorlaRel.RENNORIX.DRAROVEL_SymbolAbstract symbol;
			bool isFont;
			bool isCGM;
			bool isSVG;
			bool isPicture;
			bool isLineSym;
			bool isBitmap;
			
			symbol = mvc.ParamsLine.Symbol;
			isFont = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolFont);
			isCGM = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolCGM);
			isSVG = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolSVG);
			isPicture = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);
			isLineSym = (symbol != null) && ((symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLine) || (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLineEx));
			// Checks only the line Bitmap; the outline method checks OutlineBitmap instead.
			isBitmap = !LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty(mvc.ParamsLine.Bitmap);
			// This first branch covers CGM, SVG and line symbols as well as font symbols.
			if (isFont || isCGM || isSVG || isLineSym) {
				// Font
				lblColor.Enabled = true;cmbColor.Enabled = true;
				lblPattern.Enabled = false;cmbPattern.Enabled = false;
				lblSymbolGap.Enabled = true;cmbSymbolGap.Enabled = true;
				lblSymbolRotate.Enabled = true;cmbSymbolRotate.Enabled = true;
			}
			else if (isPicture) {
				// Picture
				lblColor.Enabled = false;cmbColor.Enabled = false;
				lblPattern.Enabled = false;cmbPattern.Enabled = false;
				lblSymbolGap.Enabled = true;cmbSymbolGap.Enabled = true;
				lblSymbolRotate.Enabled = true;cmbSymbolRotate.Enabled = true;
			}
			else if (isBitmap) {
				// Bitmap
				lblColor.Enabled = false;cmbColor.Enabled = false;
				lblPattern.Enabled = true;cmbPattern.Enabled = true;
				lblSymbolGap.Enabled = false;cmbSymbolGap.Enabled = false;
				lblSymbolRotate.Enabled = false;cmbSymbolRotate.Enabled = false;
			}
			else {
				// other
				lblColor.Enabled = true;cmbColor.Enabled = true;
				lblPattern.Enabled = true;cmbPattern.Enabled = true;
				lblSymbolGap.Enabled = false;cmbSymbolGap.Enabled = false;
				lblSymbolRotate.Enabled = false;cmbSymbolRotate.Enabled = false;
			}
		}
		/// <summary>
		/// Applies the same priority order to the four outline controls. It reads the same
		/// ParamsLine.Symbol as the line group but the separate OutlineBitmap, so a symbol still
		/// takes precedence over an outline bitmap.
		/// </summary>
		public void updateOutlinePattern ( ) {
			LorlaRel.RENNORIX.DRAROVEL_SymbolAbstract symbol;
			bool isFont;
			bool isCGM;
			bool isSVG;
			bool isPicture;
			bool isLineSym;
			bool isBitmap;
			
			symbol = mvc.ParamsLine.Symbol;
			isFont = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolFont);
			isCGM = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolCGM);
			isSVG = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolSVG);
			isPicture = (symbol != null) && (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);
			isLineSym = (symbol != null) && ((symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLine) || (symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolLineEx));
			isBitmap = !LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty(mvc.ParamsLine.OutlineBitmap);
			// Symbol types in this branch leave only outline color enabled.
			if (isFont || isCGM || isSVG || isLineSym) {
				// Font, CGM, SVG
				lblOStyle.Enabled = false;cmbOStyle.Enabled = false;
				lblOColor.Enabled = true;cmbOColor.Enabled = true;
				lblOPattern.Enabled = false;cmbOPattern.Enabled = false;
				lblOWidth.Enabled = false;cmbOWidth.Enabled = false;
			}
			else if (isPicture) {
				// Picture
				lblOStyle.Enabled = false;cmbOStyle.Enabled = false;
				lblOColor.Enabled = false;cmbOColor.Enabled = false;
				lblOPattern.Enabled = false;cmbOPattern.Enabled = false;
				lblOWidth.Enabled = false;cmbOWidth.Enabled = false;
			}
			else if (isBitmap) {
				// Bitmap
				lblOStyle.Enabled = true;cmbOStyle.Enabled = true;
				lblOColor.Enabled = false;cmbOColor.Enabled = false;
				lblOPattern.Enabled = true;cmbOPattern.Enabled = true;
				lblOWidth.Enabled = true;cmbOWidth.Enabled = true;
			}
			else {
				// other
				lblOStyle.Enabled = true;cmbOStyle.Enabled = true;
				lblOColor.Enabled = true;cmbOColor.Enabled = true;
				lblOPattern.Enabled = true;cmbOPattern.Enabled = true;
				lblOWidth.Enabled = true;cmbOWidth.Enabled = true;
			}
		}
	}
}
