/*
 * Edits a preview list (_cybeLor) that starts as a copy of a user's list and copies the edits back
 * when OK is clicked. The constructor runs InitializeComponent and then init, which copies the
 * data view, images, PropBag, caption, header and footer flags and layout state into the preview.
 * It also turns SpringMode off and fills the property grids and toolbar states. Toolbar handlers
 * change the style of the focused split's current display column through GetColStyle, and
 * SyncUIButtons then reads that style back into the toggle buttons. btnOK_Click repeats the copy
 * in reverse and restores the saved width and SpringMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor.Design
{
	/// <summary>
	/// Designer dialog that edits a preview list (_cybeLor) and copies its layout back to the user's
	/// list (_cybeLorUser) only when OK is clicked; Cancel leaves the user's list untouched.
	/// </summary>
	internal class GridColumnEditorForm2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The list passed to the constructor; it is written to only in btnOK_Click.
		/// </summary>
		private CybeLor _cybeLorUser;
        /// <summary>
        /// The preview created in InitializeComponent; every toolbar and property grid edit targets
        /// it.
        /// </summary>
        private CybeLor _cybeLor;
        /// <summary>
        /// Taken from a FontComboHost in init and inserted at index 0 of toolStripFont, ahead of
        /// comboFontSize.
        /// </summary>
        private FontNameComboBox _fontCombo;
        private bool _showColFooter;
        /// <summary>
        /// The user's list width captured in init and put back in btnOK_Click after the columns are
        /// refreshed.
        /// </summary>
        private int _oldWidth;
        /// <summary>
        /// The user's SpringMode captured in init, because the preview runs with SpringMode false;
        /// btnOK_Click restores it.
        /// </summary>
        private bool _spring;

        private System.ComponentModel.IContainer components;
		private ToolStrip toolStrip1;
        private ToolStripButton btnLoadLayout;
        private ToolStripButton btnSaveLayout;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnInsHorzSplit;
        private ToolStripButton btnInsVertSplit;
        private ToolStripButton btnDelHorzSplit;
        private ToolStripButton btnDelVertSplit;
        private ToolStripButton btnColHeaders;
        private ToolStrip toolStrip2;
        private ToolStripComboBox comboColumns;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnInsCol;
        private ToolStripButton btnDelCol;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnColSameSize;
        private ToolStripButton btnColWider;
        private ToolStripButton btnColSmaller;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.PropertyGrid propsSplit;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.PropertyGrid propsDataColumns;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.PropertyGrid propsDisplayColumns;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStripFont;
        private ToolStripComboBox comboFontSize;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnBold;
        private ToolStripButton btnItalics;
        private ToolStripButton btnUnderline;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnLeftJust;
        private ToolStripButton btnCenterJust;
        private ToolStripButton btnRightJust;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnTopJust;
        private ToolStripButton btnVertCenterJust;
        private ToolStripButton btnBottomJust;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton btnBackColor;
        private ToolStripButton btnForeColor;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton btnHeader;
        private ToolStripButton btnHeader1;
        private ToolStripButton btnHeader2;

        /// <summary>
        /// Color pickers inserted into toolStripFont right after btnBackColor and btnForeColor;
        /// their ColorChanged events are wired in Load and unwired in Closing.
        /// </summary>
        private ColorPickerItem pickerBack;
        private ColorPickerItem pickerFore;


		/// <summary>
		/// Builds the controls only; init is not run, so _cybeLorUser, _fontCombo and the pickers
		/// stay unset.
		/// </summary>
		public GridColumnEditorForm2()
		{
            InitializeComponent();
		}
		public GridColumnEditorForm2(CybeLor list) 
		{
			InitializeComponent();
			// init must follow InitializeComponent because it reads and inserts into controls that
			// InitializeComponent creates.
			init(list);
            _cybeLor.Focus();
		}
		private void init(CybeLor list) 
		{
		    FontComboHost fontHost = new FontComboHost();
		    _fontCombo = fontHost.FontCombo;
			_fontCombo.DropDownHeight = 120;
			toolStripFont.Items.Insert(0, fontHost);
            _spring = list.SpringMode;

			comboColumns.DropDownHeight = 120;
			comboFontSize.DropDownHeight = 120;
            
            pickerBack = new ColorPickerItem();
            pickerFore = new ColorPickerItem();

            // Each index is looked up again because the first insert shifts later items. After the
            // font host goes in at 0, btnBackColor is at 15, so pickerBack goes to 16; this pushes
            // btnForeColor to 17, so pickerFore goes to 18.
            int i = toolStripFont.Items.IndexOf(btnBackColor);
            toolStripFont.Items.Insert(i+1, pickerBack);
            i = toolStripFont.Items.IndexOf(btnForeColor);
            toolStripFont.Items.Insert(i+1, pickerFore);

            Color cback = list.Style.BackColor;
            Color cfore = list.Style.ForeColor;

            pickerBack.Color = cback;
            pickerFore.Color = cfore;

            // Paints the current colors onto the button images and stores them in each button's
            // Tag, which the color click handlers read.
            SyncColor(cback, true);
            SyncColor(cfore, false);

            this._cybeLorUser = list;
            // localizable
            C1.Win.Localization.StringsManager.LocalizeControl(typeof(DesignStrings), this,
                typeof(GridColumnEditorForm2));

            _oldWidth = list.Width;
            _cybeLor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cybeLorUser = list;
            this._showColFooter = list.ColumnFooters;
            // The data view and item height are copied before the PropBag so the preview shows the
            // user's rows.
            _cybeLor.DataView = _cybeLorUser.DataView;
            _cybeLor.ItemHeight = _cybeLorUser.ItemHeight;
            // While IsPropBagLocked is set, the preview takes the PropBag although it is already
            // initialized; it is cleared before DetachLayout attaches the layout.
            _cybeLor.IsPropBagLocked = true;
            // Images are saved and cloned before the PropBag is assigned, in the same order
            // btnOK_Click uses in the other direction.
            list.saveImages();
            _cybeLor.ImageItems = list.ImageItems.Clone();
            _cybeLor.PropBag = list.PropBag;
            _cybeLor.Caption = list.Caption;
            // After the PropBag is applied, each column of the preview is attached to the preview
            // itself.
            foreach (C1DataColumn dc in _cybeLor.Columns)
            {
                dc.AttachFrame(_cybeLor);
            }
            _cybeLor.ColumnHeaders = _cybeLorUser.ColumnHeaders;
            _cybeLor.ColumnFooters = _cybeLorUser.ColumnFooters;

            // Column selection is turned on so clicking a header raises ColSelected, which drives
            // the property grids.
            _cybeLor.AllowColSelect = true;
            _cybeLor.IsPropBagLocked = false;
            // The layout state has to be copied before DetachLayout so that call works on the
            // user's layout. SpringMode is off for the whole edit and is restored from _spring on
            // OK.
            _cybeLor.LayoutState = _cybeLorUser.LayoutState;
            _cybeLor.SpringMode = false;
            _cybeLor.DetachLayout();
            _cybeLor.IsLayoutLoaded = true;
            // Rows are reset to the list's row count after init so every split shows them all.
            int h = _cybeLor.GetRowCount();
            foreach (Split split in _cybeLor.Splits)
                split.ResetRows(h);

            // Fills the grids and the toolbar state once the layout is in place, because both read
            // FocusedSplit and Col.
            PopulateControls();
            SyncUIButtons();

            // select the Split page initially
            tabControl1.SelectTab(1);
		}

        // this routine will update the color picker buttons
        private void SyncColor(Color color, bool back)
        {
            // Draws a 4-pixel color strip along the bottom of the button's own image, inset 2
            // pixels on each side. For a 16x16 image the strip is (2, 12, 12, 4). The image is
            // changed in place, so each call paints over the previous strip.
            Image image = (back) ? btnBackColor.Image : btnForeColor.Image;
            Rectangle r = new Rectangle(0, 0, image.Width, image.Height);
            r.Width -= 4;
            r.X = 2;
            r.Y = r.Bottom - 4;
            r.Height = 4;

            Graphics g = Graphics.FromImage(image);
            SolidBrush brush = new SolidBrush(color);
            g.FillRectangle(brush, r);
            brush.Dispose();
            g.Dispose();

            if (back)
            {
                btnBackColor.Tag = color;
                btnBackColor.Invalidate();
            }
            else
            {
                btnForeColor.Tag = color;
                btnForeColor.Invalidate();
            }
        }

        // colorpicker events
        private void _OnBackColorChanged(object sender, EventArgs e)
        {
            // Updates the swatch, then applies the color to the current column as if the button
            // had been clicked; the null arguments are not read.
            ColorPickerItem p = sender as ColorPickerItem;
            if (p != null)
            {
                SyncColor(p.Color, true);
                btnBackColor_Click(null, null);
            }
        }
        private void _OnForeColorChanged(object sender, EventArgs e)
        {
            ColorPickerItem p = sender as ColorPickerItem;
            if (p != null)
            {
                SyncColor(p.Color, false);
                btnForeColor_Click(null, null);
            }
        }

		private void RefreshAllUIControls() 
		{
			PopulateControls();
			SyncUIButtons();
		}

		/// <summary>
		/// Rebuilds the column combo from Columns in collection order. It then selects the display
		/// column at _cybeLor.Col in the focused split, so Col is treated as a display-column
		/// index.
		/// </summary>
		private void SyncColumnControls()
		{
			if (_cybeLor.Columns.Count > 0)
			{
				// populate columns
				int ncols = _cybeLor.Columns.Count;
				comboColumns.Items.Clear();
				for (int i=0; i<ncols; i++)
				{
					comboColumns.Items.Add(_cybeLor.Columns[i].ToString());
				}

				// set display column context
				int idx = _cybeLor.Col;
			    C1DisplayColumn dc = _cybeLor.FocusedSplit.DisplayColumns[idx];
			    SyncColumnControls(dc);
			}
			else
			{
				comboColumns.Items.Clear();
				SyncColumnControls(null);
			}
		}
		/// <summary>
		/// Points both grids at the display column and at its data column. Setting SelectedItem
		/// matches the first equal string, and it raises comboColumns_SelectedIndexChanged when the
		/// index changes.
		/// </summary>
		private void SyncColumnControls(C1DisplayColumn dc)
		{
			if (dc != null)
			{
				propsDisplayColumns.SelectedObject = dc;
				propsDataColumns.SelectedObject = dc.DataColumn;
				comboColumns.SelectedItem = dc.DataColumn.ToString();
			}
			else
			{
				propsDisplayColumns.SelectedObject = null;
				propsDataColumns.SelectedObject = null;
			}
			SyncUIButtons();
		}

		/// <summary>
		/// The Split grid always shows the focused split, so it has to be refreshed whenever the
		/// focus or the number of splits changes.
		/// </summary>
		private void PopulatePropertyGrids() 
		{
            propsSplit.SelectedObject = _cybeLor.FocusedSplit;

			SyncColumnControls();
		}

		private void PopulateControls()
		{
			PopulatePropertyGrids();
		}

		/// <summary>
		/// Delete Vertical Split depends on the row count and Delete Horizontal Split on the column
		/// count, matching the index each delete handler removes. If GetColStyle returns null, the
		/// method returns early and the font and alignment buttons keep their previous states.
		/// </summary>
		private void SyncUIButtons()
		{
			bool bEnabled = false;

			// split
			if (_cybeLor.Splits.RowCount > 1)
				bEnabled = true;
			btnDelVertSplit.Enabled = bEnabled;

			bEnabled = false;
			if (_cybeLor.Splits.ColCount > 1)
				bEnabled = true;
			btnDelHorzSplit.Enabled = bEnabled;

			// columns
			bEnabled = false;
			if (_cybeLor.Columns.Count > 0) 
				bEnabled = true;
			btnDelCol.Enabled = bEnabled;

			// toggle buttons
			btnColHeaders.Checked = _cybeLor.ColumnHeaders;
			if (_cybeLor.Columns.Count > 0) 
			{
				Style style = GetColStyle(_cybeLor.Col);
                if (style == null) return;

				_fontCombo.SelectedItem = style.Font.Name;
				comboFontSize.Text = style.Font.Size.ToString();
				btnBold.Checked = style.Font.Bold;
				btnItalics.Checked = style.Font.Italic;
				btnUnderline.Checked = style.Font.Underline;
				btnLeftJust.Checked = (style.HorizontalAlignment == AlignHorzEnum.Near);
				btnCenterJust.Checked = (style.HorizontalAlignment == AlignHorzEnum.Center);
				btnRightJust.Checked = (style.HorizontalAlignment == AlignHorzEnum.Far);
				btnTopJust.Checked = (style.VerticalAlignment == AlignVertEnum.Top);
				btnVertCenterJust.Checked = (style.VerticalAlignment == AlignVertEnum.Center);
				btnBottomJust.Checked = (style.VerticalAlignment == AlignVertEnum.Bottom);
			}
		}

		private void propsDisplayColumns_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
		{
			// Re-syncs only when Visible turns true; hiding a column leaves the grids pointing at
			// it.
			if (e.ChangedItem.Label == "Visible")
			{
				C1DisplayColumn dispCol = propsDisplayColumns.SelectedObject as C1DisplayColumn;
				if (dispCol != null)
				{
					if ((bool)e.ChangedItem.Value) 
						SyncColumnControls(dispCol);
				}
			}
		}

		// operation functions and button handlers
		private void btnInsHorzSplit_Click(object sender, EventArgs e)
		{
			// Both insert handlers add the new split at index 0 and only re-enable buttons; the
			// grids keep their current objects.
			_cybeLor.InsertHorizontalSplit(0);
			SyncUIButtons();
		}

		private void btnInsVertSplit_Click(object sender, System.EventArgs e)
		{
			_cybeLor.InsertVerticalSplit(0);
			SyncUIButtons();
		}

		private void btnDelHorzSplit_Click(object sender, System.EventArgs e)
		{
			if (_cybeLor.Splits.ColCount <= 1) 
			{
				btnDelHorzSplit.Enabled = false;
			}
			else
			{
				// Finds the focused split's grid column and removes that horizontal split. For a
				// 2x3 grid with focus on [1,2], cidx is 2. break leaves only the inner loop, so
				// the outer loop keeps scanning rows and a later match would overwrite the index.
				Split split = _cybeLor.FocusedSplit;
				int cidx = -1;
				for (int i=0; i<_cybeLor.Splits.RowCount; i++)
				{
					for (int j=0; j<_cybeLor.Splits.ColCount; j++)
					{
						if (split == _cybeLor.Splits[i,j])
						{
                            cidx = j;
                            break;
						}
					}
				}
                if (cidx > -1)
                {
                    this._cybeLor.RemoveHorizontalSplit(cidx);
                    this.RefreshAllUIControls();
                }
			}
		}

		private void btnDelVertSplit_Click(object sender, System.EventArgs e)
		{
			if (_cybeLor.Splits.RowCount <= 1) 
			{
				btnDelVertSplit.Enabled = false;
			}
			else
			{
				// Same search as the horizontal case, but it keeps the row index i, because
				// vertical splits are removed by row. Focus on [1,0] removes row 1.
				Split split = _cybeLor.FocusedSplit;
				int ridx = -1;
				for (int i=0; i<_cybeLor.Splits.RowCount; i++)
				{
					for (int j=0; j<_cybeLor.Splits.ColCount; j++)
					{
						if (split == _cybeLor.Splits[i,j])
						{
							ridx = i;
							break;
						}
					}
				}
                if (ridx > -1)
                {
                    this._cybeLor.RemoveVerticalSplit(ridx);
                    this.RefreshAllUIControls();
                }
			}
		}

		private void btnInsCol_Click(object sender, System.EventArgs e)
		{
			// The new column takes its caption from the localized string and is made visible in
			// every split before RefreshSplits rebuilds them. Its index in the focused split then
			// becomes Col, so the grids and toolbar show it.
			C1DataColumn col = new C1DataColumn();
			col.Caption = C1.Win.CybeLor.Localization.Strings.ColumnNew;
            _cybeLor.Columns.Add(col);
            
            Split split;
			foreach (object obj in _cybeLor.Splits)
			{
				split = obj as Split;
				if (split != null)
					split.DisplayColumns[col].Visible = true;
			}

            _cybeLor.Layout.RefreshSplits();

			C1DisplayColumn dc = _cybeLor.FocusedSplit.DisplayColumns[col];
			int dcIdx = _cybeLor.FocusedSplit.DisplayColumns.IndexOf(dc);
			_cybeLor.Col = dcIdx;

			this.RefreshAllUIControls();
		}

		private void btnDelCol_Click(object sender, System.EventArgs e)
		{
			// Maps the focused split's current display column back to its data column and removes
			// that data column from Columns. A -1 index removes nothing, but the UI is still
			// refreshed.
			C1DisplayColumn dc = _cybeLor.FocusedSplit.DisplayColumns[_cybeLor.FocusedSplit.CurrentColumn];
			int dcIdx = _cybeLor.Columns.IndexOf(dc.DataColumn);
			if (dcIdx > -1)
				_cybeLor.Columns.RemoveAt(dcIdx);
			this.RefreshAllUIControls();
		}

        private void btnColHeaders_Click(object sender, System.EventArgs e)
		{
			_cybeLor.ColumnHeaders = !_cybeLor.ColumnHeaders;
			SyncUIButtons();
		}

		/// <summary>
		/// Builds a new font with the typed size and the current family and style. On any failure
		/// the text goes back to the previous size: "abc" raises FormatException, and 0 makes the
		/// Font constructor throw.
		/// </summary>
		private void ChangeFontSize()
		{
			if (_cybeLor.Columns.Count > 0)
			{
				Style style = GetColStyle(_cybeLor.Col);
                if (style == null) return;

                FontStyle fs = style.Font.Style;
                float size = style.Font.Size;
                try
                {
                    size = (float)Convert.ToDouble(comboFontSize.Text);
                    Font font = new Font(style.Font.FontFamily, size, fs);
                    style.Font = font;
                }
                catch (Exception)
                {
                    comboFontSize.Text = size.ToString();
                }
			}
		}

		private void comboFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeFontSize();
		}

		/// <summary>
		/// Wired to KeyUp in Load, so every key release re-parses the text; typing "12" applies
		/// size 1 and then 12.
		/// </summary>
		private void comboFontSize_KeyPress(object sender, KeyEventArgs e)
		{
			ChangeFontSize();
		}

		/// <summary>
		/// Keeps the current size and style and changes only the family to the selected name.
		/// </summary>
		private void _fontCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (_cybeLor.Columns.Count > 0)
			{
				Style style = GetColStyle(_cybeLor.Col);
                if (style == null) return;

                FontStyle fs = style.Font.Style;
                Font font = new Font(_fontCombo.SelectedItem.ToString(), style.Font.Size, fs);
                style.Font = font;
			}
		}

		/// <summary>
		/// Turns one flag off if it is set, or on if it is not, and leaves the others alone.
		/// Bold|Italic toggled with Bold gives Italic.
		/// </summary>
		private void toggleFontStyle(FontStyle newstyle)
		{
			if (_cybeLor.Columns.Count > 0)
			{
				Style style = GetColStyle(_cybeLor.Col);
                if (style == null) return;

                FontStyle fs = style.Font.Style;
                if ((fs & newstyle) != 0)
                    fs &= ~newstyle;
                else
                    fs |= newstyle;
                style.Font = new Font(style.Font, fs);
				
                SyncUIButtons();
			}
		}

		private void btnBold_Click(object sender, EventArgs e)
		{
			toggleFontStyle(FontStyle.Bold);
		}

		private void btnItalics_Click(object sender, EventArgs e)
		{
			toggleFontStyle(FontStyle.Italic);
		}

		private void btnUnderline_Click(object sender, EventArgs e)
		{
			toggleFontStyle(FontStyle.Underline);
		}

		/// <summary>
		/// Clicking the active alignment resets it to General, which leaves all three horizontal
		/// buttons unchecked.
		/// </summary>
		private void toggleHorizontalAlign(AlignHorzEnum e)
		{
			if (_cybeLor.Columns.Count > 0)
			{
				Style style = GetColStyle(_cybeLor.Col);
                if (style == null) return;

                if (style.HorizontalAlignment == e)
                    style.HorizontalAlignment = AlignHorzEnum.General;
                else
                    style.HorizontalAlignment = e;
				SyncUIButtons();
			}
		}

		private void btnLeftJust_Click(object sender, System.EventArgs e)
		{
			toggleHorizontalAlign(AlignHorzEnum.Near);
		}

		private void btnCenterJust_Click(object sender, System.EventArgs e)
		{
			toggleHorizontalAlign(AlignHorzEnum.Center);
		}

		private void btnRightJust_Click(object sender, System.EventArgs e)
		{
			toggleHorizontalAlign(AlignHorzEnum.Far);
		}

		/// <summary>
		/// Unlike the horizontal case, clicking the active vertical alignment changes nothing;
		/// there is no reset.
		/// </summary>
		private void toggleVerticalAlign(AlignVertEnum e)
		{
			if (_cybeLor.Columns.Count > 0)
			{
				Style style = GetColStyle(_cybeLor.Col);
                if (style == null) return;
                if (style.VerticalAlignment == e)
                    return;
				style.VerticalAlignment = e;
				SyncUIButtons();
			}
		}

		private void btnTopJust_Click(object sender, System.EventArgs e)
		{
			toggleVerticalAlign(AlignVertEnum.Top);
		}

		private void btnVertCenterJust_Click(object sender, System.EventArgs e)
		{
			toggleVerticalAlign(AlignVertEnum.Center);
		}

		private void btnBottomJust_Click(object sender, System.EventArgs e)
		{
			toggleVerticalAlign(AlignVertEnum.Bottom);
		}

		private void btnColSameSize_Click(object sender, System.EventArgs e)
		{
			// Gives every display column in the focused split the width of the current one; other
			// splits keep their widths.
			if (_cybeLor.FocusedSplit.DisplayColumns.Count > 0)
			{
				int selCol = _cybeLor.Col;
				int cw = _cybeLor.FocusedSplit.DisplayColumns[selCol].Width;

				foreach (object obj in _cybeLor.FocusedSplit.DisplayColumns)
				{
                    C1DisplayColumn dc = obj as C1DisplayColumn;
					if (dc != null)
						dc.Width = cw;
				}
			}
		}

		private void btnColWider_Click(object sender, System.EventArgs e)
		{
			if (_cybeLor.FocusedSplit.DisplayColumns.Count > 0)
			{
				int selCol = _cybeLor.Col;
				// Changes the current display column's width by one unit per click.
				_cybeLor.FocusedSplit.DisplayColumns[selCol].Width++;
			}
		}

		private void btnColSmaller_Click(object sender, System.EventArgs e)
		{
			if (_cybeLor.FocusedSplit.DisplayColumns.Count > 0)
			{
				int selCol = _cybeLor.Col;
				_cybeLor.FocusedSplit.DisplayColumns[selCol].Width--;
			}
		}

		private void comboColumns_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            string s = (string) comboColumns.SelectedItem;
			// Looks up the display column by the selected caption string, then selects it the same
			// way a header click would. Focus goes back to the preview afterwards.
			C1DisplayColumn dc = _cybeLor.FocusedSplit.DisplayColumns[s];
			if (dc != null)
			{
                int column = _cybeLor.FocusedSplit.DisplayColumns.IndexOf(dc);
                _cybeLor.FocusedSplit.HandleColumnHeaderClick(column);

                this.SyncColumnControls(dc);

				// reset focus on _cybeLor
				_cybeLor.Focus();
			}
		}

		/// <summary>
		/// The font, size and color handlers are attached here, after init has set the initial
		/// values, so filling the controls in init does not write fonts or colors back.
		/// </summary>
		private void GridColumnEditorForm2_Load(object sender, System.EventArgs e)
		{
			_cybeLor.Focus();
			_fontCombo.SelectedIndexChanged += new EventHandler(this._fontCombo_SelectedIndexChanged);
			this.comboFontSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboFontSize_KeyPress);
			this.comboFontSize.SelectedIndexChanged += new System.EventHandler(this.comboFontSize_SelectedIndexChanged);

            // colorpicker events
            pickerBack.ColorChanged += new EventHandler(_OnBackColorChanged);
            pickerFore.ColorChanged += new EventHandler(_OnForeColorChanged);
		}

		/// <summary>
		/// Only the picker handlers are removed; the font combo handlers stay attached.
		/// </summary>
		private void GridColumnEditorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // colorpicker events
            pickerBack.ColorChanged -= new EventHandler(_OnBackColorChanged);
            pickerFore.ColorChanged -= new EventHandler(_OnForeColorChanged);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
            // Painting of the user's list is suspended here and resumed by the LockWindowUpdate
            // call with zero at the end.
            C1.Util.Win.Win32.LockWindowUpdate(this._cybeLorUser.Handle);
            _cybeLorUser.DataView = _cybeLor.DataView;

			// The steps mirror the constructor's copy in the opposite direction: images, PropBag,
			// caption and column frames are copied while IsPropBagLocked is set, then the layout
			// is rebuilt.
			_cybeLorUser.IsPropBagLocked = true;
		
			// The user's child controls are cleared before the PropBag and column frames are
			// applied.
			_cybeLorUser.Controls.Clear();
            _cybeLor.saveImages();
            _cybeLorUser.ImageItems = _cybeLor.ImageItems.Clone();
            _cybeLorUser.PropBag = _cybeLor.PropBag;
			_cybeLorUser.Caption = _cybeLor.Caption;
			foreach(C1DataColumn col in _cybeLorUser.Columns)
				col.AttachFrame(_cybeLorUser);

			_cybeLorUser.ColumnHeaders = _cybeLor.ColumnHeaders;
			_cybeLorUser.ColumnFooters = _cybeLor.ColumnFooters;
			_cybeLorUser.IsPropBagLocked = false;
			_cybeLorUser.ItemHeight = _cybeLor.ItemHeight;
	
			// fire layout event
			if (!_cybeLorUser.IsInitializing())
				_cybeLorUser.RefreshColumns();
			else
				_cybeLorUser.Layout.RefreshSplits();
			_cybeLorUser.Width = _oldWidth;

            // The layout state is copied before DetachLayout() so the rebuild uses the edited
            // layout; SpringMode is restored last so the edited widths are in place when it is
            // turned back on.
            _cybeLorUser.LayoutState = _cybeLor.LayoutState;
			_cybeLorUser.DetachLayout();
            _cybeLorUser.SpringMode = _spring;

            // With SpringMode back on, each split recomputes its size ratios from the widths that
            // were just copied.
            if (_spring)
                foreach (Split split in _cybeLorUser.Splits)
                    split.UpdateSizeRatios();

            C1.Util.Win.Win32.LockWindowUpdate((IntPtr)0);
        }

		private void cybeLor_ColSelected(object sender, ColEventArgs e)
		{
			// sync with selected column
			if (_cybeLor.SelectedCols.Count > 0)
			{
                // Uses the first selected column; if the focused split has no display column for
                // it, IndexOf gives -1 and nothing is synced.
                C1DataColumn col = _cybeLor.SelectedCols[0];
				int index = _cybeLor.FocusedSplit.DisplayColumns.IndexOf(col);
				if (index >= 0)
					SyncColumnControls(_cybeLor.FocusedSplit.DisplayColumns[index]);
			}
		}

		private void _cybeLor_SplitChange(object sender, System.EventArgs e)
		{
			// Keeps the Split grid on the newly focused split; the column grids are not changed
			// here.
			propsSplit.SelectedObject = _cybeLor.FocusedSplit;
		}

		private void _cybeLor_SplitRemoved(object sender, System.EventArgs e)
		{
			SyncUIButtons();
		}

		private void btnSaveLayout_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = DesignStrings.LayoutFiles;
			sfd.RestoreDirectory = true;
			// The layout is saved from the preview, so unsaved edits are written as well.
			if (sfd.ShowDialog() == DialogResult.OK) 
				_cybeLor.SaveLayout(sfd.FileName, true);
		}

		private void btnLoadLayout_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = DesignStrings.LayoutFiles;
			ofd.RestoreDirectory = true;
			ofd.ValidateNames = true;
			// Loads into the preview only; the grids and buttons are not refreshed here.
			if (ofd.ShowDialog() == DialogResult.OK) 
				_cybeLor.LoadLayout(ofd.FileName);
		}

		private void toolStripContainer1_TopToolStripPanel_Click(object sender, System.EventArgs e)
		{

		}

		private void btnBackColor_Click(object sender, System.EventArgs e)
		{
            // Tag holds the last color set by SyncColor; init sets both tags, so the null check
            // only matters before that.
            if (btnBackColor.Tag != null)
                ChangeColor((Color)btnBackColor.Tag, true);
		}

		private void btnForeColor_Click(object sender, System.EventArgs e)
		{
            if (btnForeColor.Tag != null)
                ChangeColor((Color)btnForeColor.Tag, false);
		}

        /// <summary>
        /// Every styling handler gets its target through this method. It returns null when there is
        /// no focused split or col is out of range, and it returns HeadingStyle instead of Style
        /// while btnHeader is checked.
        /// </summary>
        private Style GetColStyle(int col)
        {
            if (_cybeLor.FocusedSplit == null)
                return null;
            if (col < 0 || col >= _cybeLor.FocusedSplit.DisplayColumns.Count)
                return null;
            if (!btnHeader.Checked)
                return _cybeLor.FocusedSplit.DisplayColumns[col].Style;
            else
                return _cybeLor.FocusedSplit.DisplayColumns[col].HeadingStyle;
        }
        private void ChangeColor(Color color, bool back)
        {
            // Colors go to the same style the other toolbar buttons edit, so btnHeader decides
            // between the cell style and the header style.
            Style style = GetColStyle(_cybeLor.Col);
            if (style == null) return;
            if (back)
                style.BackColor = color;
            else
                style.ForeColor = color;
        }

        private void btnHeader_CheckStateChanged(object sender, EventArgs e)
        {
            // The hidden btnHeader1 and btnHeader2 only supply the two images. SyncUIButtons then
            // reloads the toggles from the newly targeted style.
            if (btnHeader.Checked)
                btnHeader.Image = btnHeader2.Image;
            else
                btnHeader.Image = btnHeader1.Image;
            this.SyncUIButtons();
        }

        private void propsDataColumns_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
			// The combo items are built from each column's ToString value, so a Caption edit
			// rebuilds them.
			if (e.ChangedItem.Label == "Caption")
			{
                SyncColumnControls();
            }
            
        }


        #region Generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only when called from Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridColumnEditorForm2));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnLoadLayout = new System.Windows.Forms.ToolStripButton();
            this.btnSaveLayout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnInsHorzSplit = new System.Windows.Forms.ToolStripButton();
            this.btnInsVertSplit = new System.Windows.Forms.ToolStripButton();
            this.btnDelHorzSplit = new System.Windows.Forms.ToolStripButton();
            this.btnDelVertSplit = new System.Windows.Forms.ToolStripButton();
            this.btnColHeaders = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.comboColumns = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnInsCol = new System.Windows.Forms.ToolStripButton();
            this.btnDelCol = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnColSameSize = new System.Windows.Forms.ToolStripButton();
            this.btnColWider = new System.Windows.Forms.ToolStripButton();
            this.btnColSmaller = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.propsSplit = new System.Windows.Forms.PropertyGrid();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.propsDataColumns = new System.Windows.Forms.PropertyGrid();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.propsDisplayColumns = new System.Windows.Forms.PropertyGrid();
            this._cybeLor = new C1.Win.CybeLor.CybeLor();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStripFont = new System.Windows.Forms.ToolStrip();
            this.comboFontSize = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBold = new System.Windows.Forms.ToolStripButton();
            this.btnItalics = new System.Windows.Forms.ToolStripButton();
            this.btnUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnLeftJust = new System.Windows.Forms.ToolStripButton();
            this.btnCenterJust = new System.Windows.Forms.ToolStripButton();
            this.btnRightJust = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTopJust = new System.Windows.Forms.ToolStripButton();
            this.btnVertCenterJust = new System.Windows.Forms.ToolStripButton();
            this.btnBottomJust = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBackColor = new System.Windows.Forms.ToolStripButton();
            this.btnForeColor = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHeader = new System.Windows.Forms.ToolStripButton();
            this.btnHeader1 = new System.Windows.Forms.ToolStripButton();
            this.btnHeader2 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cybeLor)).BeginInit();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStripFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnLoadLayout,
            this.btnSaveLayout,
            this.toolStripSeparator6,
            this.btnInsHorzSplit,
            this.btnInsVertSplit,
            this.btnDelHorzSplit,
            this.btnDelVertSplit,
            this.btnColHeaders});
            this.toolStrip1.Location = new System.Drawing.Point(3, 50);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(179, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnLoadLayout
            // 
            this.btnLoadLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLoadLayout.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadLayout.Image")));
            this.btnLoadLayout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLoadLayout.Name = "btnLoadLayout";
            this.btnLoadLayout.Size = new System.Drawing.Size(23, 22);
            this.btnLoadLayout.Text = "toolStripButton2";
            this.btnLoadLayout.ToolTipText = "Load Layout";
            this.btnLoadLayout.Click += new System.EventHandler(this.btnLoadLayout_Click);
            // 
            // btnSaveLayout
            // 
            this.btnSaveLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSaveLayout.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveLayout.Image")));
            this.btnSaveLayout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveLayout.Name = "btnSaveLayout";
            this.btnSaveLayout.Size = new System.Drawing.Size(23, 22);
            this.btnSaveLayout.Text = "toolStripButton1";
            this.btnSaveLayout.ToolTipText = "Save Layout";
            this.btnSaveLayout.Click += new System.EventHandler(this.btnSaveLayout_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // btnInsHorzSplit
            // 
            this.btnInsHorzSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsHorzSplit.Image = ((System.Drawing.Image)(resources.GetObject("btnInsHorzSplit.Image")));
            this.btnInsHorzSplit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsHorzSplit.Name = "btnInsHorzSplit";
            this.btnInsHorzSplit.Size = new System.Drawing.Size(23, 22);
            this.btnInsHorzSplit.Text = "toolStripButton3";
            this.btnInsHorzSplit.ToolTipText = "Insert Horizontal Split";
            this.btnInsHorzSplit.Click += new System.EventHandler(this.btnInsHorzSplit_Click);
            // 
            // btnInsVertSplit
            // 
            this.btnInsVertSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsVertSplit.Image = ((System.Drawing.Image)(resources.GetObject("btnInsVertSplit.Image")));
            this.btnInsVertSplit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsVertSplit.Name = "btnInsVertSplit";
            this.btnInsVertSplit.Size = new System.Drawing.Size(23, 22);
            this.btnInsVertSplit.Text = "toolStripButton4";
            this.btnInsVertSplit.ToolTipText = "Insert Vertical Split";
            this.btnInsVertSplit.Click += new System.EventHandler(this.btnInsVertSplit_Click);
            // 
            // btnDelHorzSplit
            // 
            this.btnDelHorzSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelHorzSplit.Image = ((System.Drawing.Image)(resources.GetObject("btnDelHorzSplit.Image")));
            this.btnDelHorzSplit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelHorzSplit.Name = "btnDelHorzSplit";
            this.btnDelHorzSplit.Size = new System.Drawing.Size(23, 22);
            this.btnDelHorzSplit.Text = "toolStripButton5";
            this.btnDelHorzSplit.ToolTipText = "Delete Horizontal Split";
            this.btnDelHorzSplit.Click += new System.EventHandler(this.btnDelHorzSplit_Click);
            // 
            // btnDelVertSplit
            // 
            this.btnDelVertSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelVertSplit.Image = ((System.Drawing.Image)(resources.GetObject("btnDelVertSplit.Image")));
            this.btnDelVertSplit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelVertSplit.Name = "btnDelVertSplit";
            this.btnDelVertSplit.Size = new System.Drawing.Size(23, 22);
            this.btnDelVertSplit.Text = "toolStripButton6";
            this.btnDelVertSplit.ToolTipText = "Delete Vertical Split";
            this.btnDelVertSplit.Click += new System.EventHandler(this.btnDelVertSplit_Click);
            // 
            // btnColHeaders
            // 
            this.btnColHeaders.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColHeaders.Image = ((System.Drawing.Image)(resources.GetObject("btnColHeaders.Image")));
            this.btnColHeaders.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColHeaders.Name = "btnColHeaders";
            this.btnColHeaders.Size = new System.Drawing.Size(23, 22);
            this.btnColHeaders.Text = "toolStripButton1";
            this.btnColHeaders.ToolTipText = "Column Headers";
            this.btnColHeaders.Click += new System.EventHandler(this.btnColHeaders_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboColumns,
            this.toolStripSeparator4,
            this.btnInsCol,
            this.btnDelCol,
            this.toolStripSeparator5,
            this.btnColSameSize,
            this.btnColWider,
            this.btnColSmaller});
            this.toolStrip2.Location = new System.Drawing.Point(3, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(262, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // comboColumns
            // 
            this.comboColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboColumns.Name = "comboColumns";
            this.comboColumns.Size = new System.Drawing.Size(121, 25);
            this.comboColumns.SelectedIndexChanged += new System.EventHandler(this.comboColumns_SelectedIndexChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnInsCol
            // 
            this.btnInsCol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnInsCol.Image = ((System.Drawing.Image)(resources.GetObject("btnInsCol.Image")));
            this.btnInsCol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnInsCol.Name = "btnInsCol";
            this.btnInsCol.Size = new System.Drawing.Size(23, 22);
            this.btnInsCol.Text = "Insert Column";
            this.btnInsCol.Click += new System.EventHandler(this.btnInsCol_Click);
            // 
            // btnDelCol
            // 
            this.btnDelCol.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDelCol.Image = ((System.Drawing.Image)(resources.GetObject("btnDelCol.Image")));
            this.btnDelCol.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelCol.Name = "btnDelCol";
            this.btnDelCol.Size = new System.Drawing.Size(23, 22);
            this.btnDelCol.Text = "Remove Column";
            this.btnDelCol.Click += new System.EventHandler(this.btnDelCol_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // btnColSameSize
            // 
            this.btnColSameSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColSameSize.Image = ((System.Drawing.Image)(resources.GetObject("btnColSameSize.Image")));
            this.btnColSameSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColSameSize.Name = "btnColSameSize";
            this.btnColSameSize.Size = new System.Drawing.Size(23, 22);
            this.btnColSameSize.Text = "toolStripButton2";
            this.btnColSameSize.ToolTipText = "Make all columns same width";
            this.btnColSameSize.Click += new System.EventHandler(this.btnColSameSize_Click);
            // 
            // btnColWider
            // 
            this.btnColWider.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColWider.Image = ((System.Drawing.Image)(resources.GetObject("btnColWider.Image")));
            this.btnColWider.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColWider.Name = "btnColWider";
            this.btnColWider.Size = new System.Drawing.Size(23, 22);
            this.btnColWider.Text = "toolStripButton3";
            this.btnColWider.ToolTipText = "Increase column width";
            this.btnColWider.Click += new System.EventHandler(this.btnColWider_Click);
            // 
            // btnColSmaller
            // 
            this.btnColSmaller.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnColSmaller.Image = ((System.Drawing.Image)(resources.GetObject("btnColSmaller.Image")));
            this.btnColSmaller.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnColSmaller.Name = "btnColSmaller";
            this.btnColSmaller.Size = new System.Drawing.Size(23, 22);
            this.btnColSmaller.Text = "toolStripButton4";
            this.btnColSmaller.ToolTipText = "Decrease column width";
            this.btnColSmaller.Click += new System.EventHandler(this.btnColSmaller_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 436);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(790, 53);
            this.panel1.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(703, 18);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(622, 18);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._cybeLor);
            this.splitContainer1.Size = new System.Drawing.Size(790, 436);
            this.splitContainer1.SplitterDistance = 244;
            this.splitContainer1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(244, 436);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.propsSplit);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(236, 410);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Split";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // propsSplit
            // 
            this.propsSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propsSplit.Location = new System.Drawing.Point(3, 3);
            this.propsSplit.Name = "propsSplit";
            this.propsSplit.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propsSplit.Size = new System.Drawing.Size(230, 404);
            this.propsSplit.TabIndex = 0;
            this.propsSplit.ToolbarVisible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.propsDataColumns);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(236, 410);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Column";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // propsDataColumns
            // 
            this.propsDataColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propsDataColumns.Location = new System.Drawing.Point(0, 0);
            this.propsDataColumns.Name = "propsDataColumns";
            this.propsDataColumns.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propsDataColumns.Size = new System.Drawing.Size(236, 410);
            this.propsDataColumns.TabIndex = 0;
            this.propsDataColumns.ToolbarVisible = false;
            this.propsDataColumns.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propsDataColumns_PropertyValueChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.propsDisplayColumns);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(236, 410);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Display Column";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // propsDisplayColumns
            // 
            this.propsDisplayColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propsDisplayColumns.Location = new System.Drawing.Point(0, 0);
            this.propsDisplayColumns.Name = "propsDisplayColumns";
            this.propsDisplayColumns.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propsDisplayColumns.Size = new System.Drawing.Size(236, 410);
            this.propsDisplayColumns.TabIndex = 0;
            this.propsDisplayColumns.ToolbarVisible = false;
            this.propsDisplayColumns.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propsDisplayColumns_PropertyValueChanged);
            // 
            // _cybeLor
            // 
            this._cybeLor.AddItemSeparator = ';';
            this._cybeLor.DeadAreaBackColor = System.Drawing.SystemColors.ControlDark;
            this._cybeLor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._cybeLor.Images.Add(((System.Drawing.Image)(resources.GetObject("_cybeLor.Images"))));
            this._cybeLor.ItemHeight = 15;
            this._cybeLor.Location = new System.Drawing.Point(0, 0);
            this._cybeLor.MatchEntryTimeout = ((long)(2000));
            this._cybeLor.Name = "_cybeLor";
            this._cybeLor.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this._cybeLor.Size = new System.Drawing.Size(542, 436);
            this._cybeLor.TabIndex = 0;
            this._cybeLor.Text = "cybeLor";
            this._cybeLor.ColSelected += new C1.Win.CybeLor.ColEventHandler(this.cybeLor_ColSelected);
            this._cybeLor.SplitChange += new System.EventHandler(this._cybeLor_SplitChange);
            this._cybeLor.SplitRemoved += new System.EventHandler(this._cybeLor_SplitRemoved);
            this._cybeLor.PropBag = resources.GetString("_cybeLor.PropBag");
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.AutoScroll = true;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panel1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(790, 489);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(790, 564);
            this.toolStripContainer1.TabIndex = 4;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripFont);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.TopToolStripPanel.Click += new System.EventHandler(this.toolStripContainer1_TopToolStripPanel_Click);
            // 
            // toolStripFont
            // 
            this.toolStripFont.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFont.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboFontSize,
            this.toolStripSeparator1,
            this.btnBold,
            this.btnItalics,
            this.btnUnderline,
            this.toolStripSeparator2,
            this.btnLeftJust,
            this.btnCenterJust,
            this.btnRightJust,
            this.toolStripSeparator3,
            this.btnTopJust,
            this.btnVertCenterJust,
            this.btnBottomJust,
            this.toolStripSeparator7,
            this.btnBackColor,
            this.btnForeColor,
            this.toolStripSeparator8,
            this.btnHeader,
            this.btnHeader1,
            this.btnHeader2});
            this.toolStripFont.Location = new System.Drawing.Point(3, 0);
            this.toolStripFont.Name = "toolStripFont";
            this.toolStripFont.Size = new System.Drawing.Size(370, 25);
            this.toolStripFont.TabIndex = 2;
            // 
            // comboFontSize
            // 
            this.comboFontSize.AutoSize = false;
            this.comboFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.comboFontSize.Name = "comboFontSize";
            this.comboFontSize.Size = new System.Drawing.Size(50, 23);
            this.comboFontSize.ToolTipText = "Font Size";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnBold
            // 
            this.btnBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBold.Image = ((System.Drawing.Image)(resources.GetObject("btnBold.Image")));
            this.btnBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new System.Drawing.Size(23, 22);
            this.btnBold.Text = "toolStripButton1";
            this.btnBold.ToolTipText = "Bold";
            this.btnBold.Click += new System.EventHandler(this.btnBold_Click);
            // 
            // btnItalics
            // 
            this.btnItalics.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItalics.Image = ((System.Drawing.Image)(resources.GetObject("btnItalics.Image")));
            this.btnItalics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItalics.Name = "btnItalics";
            this.btnItalics.Size = new System.Drawing.Size(23, 22);
            this.btnItalics.Text = "toolStripButton2";
            this.btnItalics.ToolTipText = "Italic";
            this.btnItalics.Click += new System.EventHandler(this.btnItalics_Click);
            // 
            // btnUnderline
            // 
            this.btnUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUnderline.Image = ((System.Drawing.Image)(resources.GetObject("btnUnderline.Image")));
            this.btnUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new System.Drawing.Size(23, 22);
            this.btnUnderline.Text = "toolStripButton3";
            this.btnUnderline.ToolTipText = "Underline";
            this.btnUnderline.Click += new System.EventHandler(this.btnUnderline_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnLeftJust
            // 
            this.btnLeftJust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLeftJust.Image = ((System.Drawing.Image)(resources.GetObject("btnLeftJust.Image")));
            this.btnLeftJust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLeftJust.Name = "btnLeftJust";
            this.btnLeftJust.Size = new System.Drawing.Size(23, 22);
            this.btnLeftJust.Text = "toolStripButton4";
            this.btnLeftJust.ToolTipText = "Align Left";
            this.btnLeftJust.Click += new System.EventHandler(this.btnLeftJust_Click);
            // 
            // btnCenterJust
            // 
            this.btnCenterJust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCenterJust.Image = ((System.Drawing.Image)(resources.GetObject("btnCenterJust.Image")));
            this.btnCenterJust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCenterJust.Name = "btnCenterJust";
            this.btnCenterJust.Size = new System.Drawing.Size(23, 22);
            this.btnCenterJust.Text = "toolStripButton5";
            this.btnCenterJust.ToolTipText = "Center";
            this.btnCenterJust.Click += new System.EventHandler(this.btnCenterJust_Click);
            // 
            // btnRightJust
            // 
            this.btnRightJust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRightJust.Image = ((System.Drawing.Image)(resources.GetObject("btnRightJust.Image")));
            this.btnRightJust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRightJust.Name = "btnRightJust";
            this.btnRightJust.Size = new System.Drawing.Size(23, 22);
            this.btnRightJust.Text = "toolStripButton6";
            this.btnRightJust.ToolTipText = "Align Right";
            this.btnRightJust.Click += new System.EventHandler(this.btnRightJust_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // btnTopJust
            // 
            this.btnTopJust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTopJust.Image = ((System.Drawing.Image)(resources.GetObject("btnTopJust.Image")));
            this.btnTopJust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTopJust.Name = "btnTopJust";
            this.btnTopJust.Size = new System.Drawing.Size(23, 22);
            this.btnTopJust.Text = "toolStripButton7";
            this.btnTopJust.ToolTipText = "Align Top";
            this.btnTopJust.Click += new System.EventHandler(this.btnTopJust_Click);
            // 
            // btnVertCenterJust
            // 
            this.btnVertCenterJust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnVertCenterJust.Image = ((System.Drawing.Image)(resources.GetObject("btnVertCenterJust.Image")));
            this.btnVertCenterJust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVertCenterJust.Name = "btnVertCenterJust";
            this.btnVertCenterJust.Size = new System.Drawing.Size(23, 22);
            this.btnVertCenterJust.Text = "toolStripButton8";
            this.btnVertCenterJust.ToolTipText = "Center";
            this.btnVertCenterJust.Click += new System.EventHandler(this.btnVertCenterJust_Click);
            // 
            // btnBottomJust
            // 
            this.btnBottomJust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBottomJust.Image = ((System.Drawing.Image)(resources.GetObject("btnBottomJust.Image")));
            this.btnBottomJust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBottomJust.Name = "btnBottomJust";
            this.btnBottomJust.Size = new System.Drawing.Size(23, 22);
            this.btnBottomJust.Text = "toolStripButton9";
            this.btnBottomJust.ToolTipText = "Align Bottom";
            this.btnBottomJust.Click += new System.EventHandler(this.btnBottomJust_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // btnBackColor
            // 
            this.btnBackColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBackColor.Image = global::C1.Win.CybeLor.Properties.Resources.backcolor;
            this.btnBackColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new System.Drawing.Size(23, 22);
            this.btnBackColor.Text = "toolStripButton1";
            this.btnBackColor.ToolTipText = "Set background color";
            this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
            // 
            // btnForeColor
            // 
            this.btnForeColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnForeColor.Image = global::C1.Win.CybeLor.Properties.Resources.forecolor;
            this.btnForeColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Size = new System.Drawing.Size(23, 22);
            this.btnForeColor.Text = "toolStripButton1";
            this.btnForeColor.ToolTipText = "Set foreground color";
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // btnHeader
            // 
            this.btnHeader.CheckOnClick = true;
            this.btnHeader.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHeader.Image = global::C1.Win.CybeLor.Properties.Resources.applydata;
            this.btnHeader.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHeader.Name = "btnHeader";
            this.btnHeader.Size = new System.Drawing.Size(23, 22);
            this.btnHeader.Text = "toolStripButton1";
            this.btnHeader.ToolTipText = "Apply to header when checked";
            this.btnHeader.CheckStateChanged += new System.EventHandler(this.btnHeader_CheckStateChanged);
            // 
            // btnHeader1
            // 
            this.btnHeader1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHeader1.Image = global::C1.Win.CybeLor.Properties.Resources.applydata;
            this.btnHeader1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHeader1.Name = "btnHeader1";
            this.btnHeader1.Size = new System.Drawing.Size(23, 22);
            this.btnHeader1.Text = "toolStripButton1";
            this.btnHeader1.Visible = false;
            // 
            // btnHeader2
            // 
            this.btnHeader2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHeader2.Image = global::C1.Win.CybeLor.Properties.Resources.applyheader;
            this.btnHeader2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHeader2.Name = "btnHeader2";
            this.btnHeader2.Size = new System.Drawing.Size(23, 22);
            this.btnHeader2.Visible = false;
            // 
            // GridColumnEditorForm2
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(790, 564);
            this.Controls.Add(this.toolStripContainer1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GridColumnEditorForm2";
            this.ShowInTaskbar = false;
            this.Text = "CybeLor Designer";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GridColumnEditorForm_Closing);
            this.Load += new System.EventHandler(this.GridColumnEditorForm2_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cybeLor)).EndInit();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStripFont.ResumeLayout(false);
            this.toolStripFont.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
        #endregion

    } // class
} // namespace
