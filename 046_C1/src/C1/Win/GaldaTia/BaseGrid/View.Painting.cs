/*
 * Lays out and paints one view of the grid: column and row offsets, proportional column widths on
 * resize, the row selector strip, column headers and footers, the caption, the border and the
 * current-cell marquee. LayoutColumns and LayoutRows assign the CellX and OffsetY positions that
 * the painting methods later read through bound helpers such as GetRowBounds and
 * GetHeaderCellRect. UpdateColumnSizeRatios must run before DistributeColumnWidths, because the
 * latter scales by the gridWidth, lastRowIndex2 and per-column Scale values the former stores.
 * When a Renderer is set, cells go through Grid.DrawCell first and the style then draws only the
 * parts the renderer did not report as drawn; otherwise the style draws everything. Header, footer
 * and selector drawing reads the live cursor position and mouse buttons to choose hot or pressed
 * looks.
 */
namespace C1.Win.GaldaTia.BaseGrid
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using C1.Win.GaldaTia;
	using C1.Win.GaldaTia.Util;
	using C1.Win.GaldaTia.Localization;
	using C1.Win.GaldaTia.Styles;

	public partial class View : IDisposable, IStateful, IGridContext
	{
		/// <summary>
		/// Whether the view holds rows.
		/// </summary>

		/// <summary>
		/// Custom heights of the view rows.
		/// </summary>

		/// <summary>
		/// Height of a row.
		/// </summary>

		/// <summary>
		/// Width of the content area.
		/// </summary>

		/// <summary>
		/// Top left corner rectangle.
		/// </summary>

		/// <summary>
		/// Index of the last frozen column, or -1 when there is none.
		/// </summary>

		/// <summary>
		/// Whether the columns of this view can be sized.
		/// </summary>

		internal bool RepaintSuspended
		{
			// Reads the isSelecting field; the setter writes the same field, so this property and
			// that field share one flag.
			get
			{
				return isSelecting;
			}
			set
			{
				isSelecting = value;
			}
		}

		/// <summary>
		/// Backed by the isColumnDrag field, so it shares its value with any code that uses that
		/// field directly.
		/// </summary>
		internal bool LayoutSuspended
		{
			get
			{
				return isColumnDrag;
			}
			set
			{
				isColumnDrag = value;
			}
		}

		/// <summary>
		/// Clears the selection then selects the given range of cells.
		/// </summary>
		internal void ApplyToCellRange(int firstColumn, int firstRow, int columnCount, int rowCount)
		{
			// The selection state is refreshed and saved (with false) before the drag mode becomes
			// CellRangeSelect, so the tracker updates below run under that mode.
			RefreshSelectionState();
			SaveSelectionState(false);
			DragState = ModeKind.CellRangeSelect;
			RangeSelectionTracker obj = Grid.rowNavigator;
			// Rows run from firstRow to firstRow + rowCount - 1 and columns from firstColumn to
			// firstColumn + columnCount - 1; e.g. firstColumn 2 with columnCount 3 visits columns
			// 2, 3 and 4. A zero or negative count visits nothing.
			for (int j = firstRow; j < firstRow + rowCount; j++)
			{
				for (int i = firstColumn; i <= firstColumn + columnCount - 1; i++)
				{
					obj.UpdateSelection(this, i, j);
				}
			}
			// When ApplySelection returns true the mouse state is reset; otherwise the view is
			// registered through RegisterView instead.
			if (this.ApplySelection())
			{
				ResetMouseState();
			}
			else
			{
				RegisterView();
			}
		}

		internal void RefreshLayout2()
		{
			ColumnSelection.ResetAnchor();
		}

		internal RightToLeft RightToLeftMode
		{
			get
			{
				return Grid.RightToLeft;
			}
		}

		internal virtual void OnLayoutChanged()
		{
		}

		/// <summary>
		/// Pixel offset where the first frozen column starts in left-to-right layout; 0 here, and
		/// LayoutColumns also compares against it to decide where scrolled columns start.
		/// </summary>
		internal virtual int GetLeadingOffset()
		{
			return 0;
		}

		/// <summary>
		/// Clears the filters of all columns and refreshes the rows when any was set.
		/// </summary>
		internal void ClearColumnFilters()
		{
			// changed stays false when the view has no display columns or Grid is not a GaldaTia,
			// so nothing is refreshed in those cases.
			bool changed = false;
			GaldaTia grid = Grid as GaldaTia;
			if (DisplayColumns2.Count > 0 && grid != null)
			{
				foreach (C1DataColumn col in grid.Columns)
				{
					if (col.FilterStrategy != null && col.FilterStrategy.IsActive)
					{
						col.FilterStrategy.ClearFilter();
						changed = true;
					}
					// FilterText and MultiSelectKey are cleared together, and only a non-empty
					// filter text counts as a change.
					if (!string.IsNullOrEmpty(col.FilterText))
					{
						col.FilterText = "";
						col.MultiSelectKey = "";
						changed = true;
					}
				}
			}
			if (changed)
			{
				// Rows are refreshed only after a real change, so calling this with no active
				// filters does no work.
				this.ResetTopBottomRow2(false, false);
			}
		}

		/// <summary>
		/// Total width of the visible columns.
		/// </summary>
		internal int TotalVisibleWidth()
		{
			// Each visible column adds its width plus its divider line width; e.g. visible columns
			// of 80 and 100 with 1-pixel dividers give 182. Hidden and null entries add nothing.
			int total = 0;
			int clen = ColumnCount;
			for (int i = 0; i < clen; i++)
			{
				C1DisplayColumn col = this.DisplayColumns2[i];
				if (col != null && col.Visible)
				{
					total = total + col.Width + col.ColumnDivider.LineWidth;
				}
			}
			return total;
		}

		/// <summary>
		/// Reparses column offsets.
		/// </summary>
		internal virtual void LayoutColumns()
		{
			int xoffset, n, clen;
			C1DisplayColumn col;

			// In right-to-left layout both the frozen and the scrolled columns start at offset 0,
			// each counting from its own origin.
			if (IsRightToLeft)
			{
				xoffset = 0;
				// The scroll range leaves out the frozen part: total visible width minus
				// FrozenOffset.
				HorizontalScrollRange = TotalVisibleWidth() - FrozenOffset;
				// reorder the frozen columns:
				for (n = 0; n <= FrozenColumnCount; n++)
				{
					// The loop runs from 0 through FrozenColumnCount inclusive, so it does not run
					// at all when FrozenColumnCount is -1.
					col = this.DisplayColumns2[n];
					if (col != null)
					{
						// A hidden column still gets a CellX but does not advance the offset, so
						// it shares the position of the next visible column.
						col.CellX = xoffset;
						if (col.Visible)
							xoffset = xoffset + col.Width + col.ColumnDivider.LineWidth;
					}
				}
				// now reorder the scrolled columns:
				xoffset = 0;
				clen = ColumnCount;
				for (n = FrozenColumnCount + 1; n < clen; n++)
				{
					col = this.DisplayColumns2[n];
					// Columns past the frozen index that are flagged Frozen are skipped and keep
					// whatever CellX they already had.
					if (col != null && col.Frozen == false)
					{
						col.CellX = xoffset;
						if (col.Visible)
							xoffset = xoffset + col.Width + col.ColumnDivider.LineWidth;
					}
				}
			}
			else
			{
				// Left-to-right layout starts frozen columns at the leading offset rather than 0.
				xoffset = GetLeadingOffset();
				HorizontalScrollRange = TotalVisibleWidth() - FrozenOffset;
				clen = ColumnCount;

				for (n = 0; n <= FrozenColumnCount; n++)
				{
					col = this.DisplayColumns2[n];
					if (col != null)
					{
						col.CellX = xoffset;
						if (col.Visible)
							xoffset = xoffset + col.Width + col.ColumnDivider.LineWidth;
					}
				}

				// If any frozen column advanced the offset, scrolled columns restart at 0 in their
				// own area; otherwise they continue from the leading offset. E.g. leading offset 0
				// and frozen widths totalling 120 give 120, reset to 0; with no visible frozen
				// column the offset stays at the leading offset.
				if (xoffset != GetLeadingOffset())
				{
					xoffset = 0;
				}

				// now reorder the scrolled columns:
				for (n = FrozenColumnCount + 1; n < clen; n++)
				{
					col = this.DisplayColumns2[n];
					if (col != null && col.Frozen == false)
					{
						col.CellX = xoffset;
						if (col.Visible)
							xoffset = xoffset + col.Width + col.ColumnDivider.LineWidth;
					}
				}

			}
		}

		/// <summary>
		/// Reparses row offsets.
		/// </summary>
		internal virtual void LayoutRows()
		{
			int yoffset = 0;
			// ScrollBase collects the total height of shown rows; it is reset first, so it is 0
			// when there are no rows.
			ScrollBase = 0;
			if (Rows2.Count == 0)
				return;
			// Only the first Math.Min(RowCount2, Rows2.Count) rows are laid out, so a RowCount2
			// larger than the list cannot index past it.
			for (int n = 0; n < Math.Min(RowCount2, Rows2.Count); n++)
			{
				ViewRow row = Rows2[n];
				if (row != null)
				{
					// A row that is not shown gets the top of the next shown row but adds no
					// height; e.g. shown heights 20 and 25 put rows at 0 and 20 and leave
					// ScrollBase at 45.
					row.OffsetY = yoffset;
					if (row.IsShown)
					{
						int height = GetRowHeight(n);
						yoffset = yoffset + height;
						ScrollBase = ScrollBase + height;
					}
				}
			}
		}

		/// <summary>
		/// Stores the width share of each sizable column.
		/// </summary>
		internal void UpdateColumnSizeRatios()
		{
			// lastRowIndex2 holds the summed width of visible, sizable columns, and gridWidth
			// records DataRect.Width; DistributeColumnWidths reads both later.
			lastRowIndex2 = 0;
			gridWidth = DataRect.Width;
			int numColumns;
			numColumns = this.ColumnCount;
			for (int i = 0; i < numColumns; i++)
			{
				C1DisplayColumn col;
				col = DisplayColumns2[i];
				if (col != null)
				{
					if ((col.Visible) && (col.AllowSizing))
						lastRowIndex2 += col.Width;
				}
			}
			// Each visible, sizable column's Scale is its share of that sum; e.g. widths 100 and
			// 300 give 0.25 and 0.75. When no visible column is sizable this loop assigns nothing.
			for (int i = 0; i < numColumns; i++)
			{
				C1DisplayColumn col;
				col = this.DisplayColumns2[i];
				if (col != null)
				{
					if ((col.Visible) && (col.AllowSizing))
						col.Scale = (float) col.Width / (float) lastRowIndex2;
				}
			}
		}


		/// <summary>
		/// Refreshes display columns to fit within boundary
		/// </summary>
		internal virtual void DistributeColumnWidths(Rectangle oldBounds, Rectangle newBounds)
		{
			// Nothing is resized or invalidated until the grid is initialized.
			if (!Grid.isInitialized)
				return;

			int refreshXGridWidth;
			// The available width leaves out the row selector strip of SplitSizeBoxWidth.
			refreshXGridWidth = newBounds.Width - SplitSizeBoxWidth;

			for (int n = 0; n < this.ColumnCount; n++)
			{
				C1DisplayColumn col;
				col = this.DisplayColumns2[n];
				if (col != null)
				{
					// A gridWidth of 0 skips every column, which keeps the division below from
					// dividing by zero.
					if ((col.Visible) && (col.AllowSizing) && (gridWidth != 0))
					{
						// New width = (available / recorded grid width) * stored sum * Scale,
						// truncated; e.g. available 600, gridWidth 400, sum 400 and Scale 0.25
						// give 150.
						int resizeWidth = (int)((((float) refreshXGridWidth / (float) gridWidth) * lastRowIndex2) *
													col.Scale);
						// A nonzero MinWidth acts as a floor: any result at or below it is
						// replaced by MinWidth, while MinWidth 0 accepts any result.
						if ((col.MinWidth != 0 && resizeWidth > col.MinWidth) || col.MinWidth == 0)
						{
							col.SetWidthValue(resizeWidth);
						}
						else if ((col.MinWidth != 0) && (resizeWidth <= col.MinWidth))
						{
							col.SetWidthValue(col.MinWidth);
						}
					}
				}
			}
			// Invalidates once, after every width has been set.
			this.InvalidateHost();
		}

		/// <summary>
		/// Clips painting to the row selector strip.
		/// </summary>
		internal virtual void ClipToVisibleArea(System.Windows.Forms.PaintEventArgs e)
		{
			// The strip takes DataRect's vertical extent and SplitSizeBoxWidth in width, placed at
			// the client's left edge, or against its right edge in right-to-left layout.
			Rectangle captionRect = this.DataRect;
			captionRect.X = this.ClientBounds.X;
			captionRect.Width = SplitSizeBoxWidth;
			if (IsRightToLeft)
				captionRect.X = this.ClientBounds.Right - SplitSizeBoxWidth;
			// SetClip replaces any earlier clip, so later drawing on this Graphics, such as
			// PaintRows, stays inside the strip until the clip is changed again.
			e.Graphics.SetClip(captionRect);
		}

		/// <summary>
		/// Draws the selectors of the empty rows below the last row.
		/// </summary>
		internal virtual void PaintEmptyRows(System.Windows.Forms.PaintEventArgs e)
		{
			Rectangle dr;
			// With rows, filling starts just below the last visible row; without rows it starts at
			// the top of the data area, in a strip SplitSizeBoxWidth wide.
			if (Rows2.Count > 0)
			{
				int lr = GetLastVisibleRow();
				dr = GetRowBounds(lr);
				dr.Y = dr.Bottom;
			}
			else
			{
				dr = this.ClientRect;
				dr.Y = DataRect.Top;
				dr.Width = SplitSizeBoxWidth;
			}

			// Every filler block uses the fixed RowHeight, not custom row heights.
			dr.Height = RowHeight;
			// If the first block ends above the data bottom, blocks repeat until one starts at or
			// below DataRect.Bottom, so the last may stick out past it. Otherwise exactly one
			// block is drawn, even when it lies below the data area.
			if (dr.Bottom < DataRect.Bottom)
			{
				while (dr.Top < DataRect.Bottom)
				{
					Image gi;
					gi = this.Grid.Glyphs[GlyphType.StandardRow];
					EditStyle.DrawImageBlock(e.Graphics, dr, gi);
					dr.Offset(0, RowHeight);
				}

			}
			else
			{
				Image gi;
				gi = this.Grid.Glyphs[GlyphType.StandardRow];

				EditStyle.DrawImageBlock(e.Graphics, dr, gi);
				dr.Offset(0, RowHeight);
			}
		}

		/// <summary>
		/// Draws the filter bar.
		/// </summary>
		internal void PaintFilterBar(System.Drawing.Graphics g, Rectangle bounds)
		{
			// The border and image changes below apply to a clone of EditStyle, not to EditStyle
			// itself.
			Image gi = Grid.Glyphs[GlyphType.FilterBar];
			Style toolbarStyle = EditStyle.CloneStyle();

			// In Popup flat mode the strip is drawn raised when the button painter registers a
			// record selector hit over these bounds, with -1 as the row.
			if (Grid.flatModeValue == FlatModeEnum.Popup && buttonPainter.TryRegisterHit(ExportFormat.RecordSelector, bounds, 0, -1))
				toolbarStyle.Borders.BorderType = BorderTypeEnum.Raised;

			toolbarStyle.ForegroundImage = gi;

			// With a renderer, Grid.DrawCell returns the parts it drew and the style then draws
			// only the rest through DrawCellFlags.All & ~ef; row and column -1 mark a cell outside
			// the data.
			if (Grid.Renderer != null)
			{
				int viewIndex = Grid.splitCollection.IndexOf(this);
				GridRenderer.CellType ct = GridRenderer.CellType.RecordSelector;
				DrawCellFlags ef = Grid.DrawCell(g,
											 bounds,
											 viewIndex,
											 -1,
											 -1,
											 String.Empty,
											 toolbarStyle,
											 ct);

				toolbarStyle.DrawCellWithFlags(g, bounds, String.Empty,
								false, false,
								DrawCellFlags.All & ~ef);
			}
			else
			{
				toolbarStyle.DrawCell(g, bounds, String.Empty, false, false);
			}
		}

		/// <summary>
		/// Renders row selector.
		/// </summary>
		internal void PaintRow(System.Drawing.Graphics g, int row, Rectangle clip)
		{
			// A row outside the clip is skipped entirely, including its error icon.
			Rectangle rect = GetRowBounds(row);
			if (clip.IntersectsWith(rect))
			{
				bool rhe = HasRowError(row);
				Style localStyle;
				// The current row starts from CurrentRowStyle and others from EditStyle, each
				// cloned before any change.
				if (row == CurrentRow)
					localStyle = CurrentRowStyle.CloneStyle();
				else
					localStyle = EditStyle.CloneStyle();


				// Right-to-left layout swaps the left and right border widths so the selector's
				// edges mirror.
				if (IsRightToLeft)
				{
					int ti = localStyle.Borders.Left;
					localStyle.Borders.Left = localStyle.Borders.Right;
					localStyle.Borders.Right = ti;
				}

				if (Grid.flatModeValue == FlatModeEnum.Popup && buttonPainter.TryRegisterHit(ExportFormat.RecordSelector, rect, 0, row))
					localStyle.Borders.BorderType = BorderTypeEnum.Raised;

				bool leftButtonDown = false;
				// The live cursor, converted to grid client coordinates, decides the pressed look:
				// left button held over this selector, except while a column is being sized.
				Point ppos = new Point(Control.MousePosition.X, Control.MousePosition.Y);
				// convert to client coords
				Point cliPos = Grid.PointToClient(ppos);

				// Highlight the row's record selector cell if they've been clicked on...
				if (rect.Contains(cliPos))
					if (Control.MouseButtons == MouseButtons.Left && DragState != ModeKind.ColumnSizing)
						leftButtonDown = true;

				// Draw glyphs in the row header -- for current and errors
				Image gi = null;

				// Glyph order: add-new row first; then for the current row the modified glyph when
				// the grid has pending changes, or else the current-row glyph; every other row
				// gets the standard glyph.
				if (this.IsAddNewRow(row))
					gi = this.GetAddNewRowGlyph();
				else if (CurrentRow == row)
				{
					if (Grid.HasPendingChanges())
						gi = this.GetModifiedRowGlyph();
					else
					{
						gi = this.GetCurrentRowGlyph();

						// Only the current-row glyph is moved to the far side in right-to-left
						// layout.
						if (IsRightToLeft)
						{
							localStyle.GetStore().SetAttribute(AttributeFlags.ForegroundImagePos,
								ForeGroundPicturePositionEnum.Far);
						}
					}
				}
				else
					gi = Grid.Glyphs[GlyphType.StandardRow];

				// A row with an error sets the image alignment to Left; the error icon itself is
				// drawn after the cell.
				if (rhe)
					localStyle.GetStore().SetAttribute(AttributeFlags.AlignImage, AlignImageEnum.Left);


				localStyle.ForegroundImage = gi;

				if (Grid.Renderer != null)
				{
					int viewIndex = Grid.splitCollection.IndexOf(this);
					GridRenderer.CellType ct = GridRenderer.CellType.RecordSelector;
					// A pressed selector switches the renderer cell type to
					// RecordSelectorSelected.
					if (leftButtonDown)
						ct = GridRenderer.CellType.RecordSelectorSelected;
					DrawCellFlags ef = Grid.DrawCell(g,
						rect,
						viewIndex,
						row,
						-1,
						String.Empty,
						localStyle,
						ct);
					localStyle.DrawCellWithFlags(g, rect, String.Empty,
						false, leftButtonDown,
						DrawCellFlags.All & ~ef);
				}
				else
				{
					// Without a renderer the style draws the whole cell, bounded by ClientRect.
					localStyle.DrawCellInRect(g, rect, String.Empty, false, leftButtonDown, ClientRect);
				}

				// The error icon is drawn last, over the cell, at the top-left of the rectangle
				// returned by AdjustForScrollBar, which replaces rect.
				if (rhe)
				{
					// draw it...
					rect = this.AdjustForScrollBar(rect);
					g.DrawImage(Grid.errorIcon, rect.Left, rect.Top);
				}
			}
		}

		/// <summary>
		/// Renders the row selector headers.
		/// </summary>
		internal virtual void PaintRows(System.Windows.Forms.PaintEventArgs e)
		{
			// An ArgumentOutOfRangeException raised while painting is caught and dropped, which
			// ends the row loop without failing the paint.
			try
			{
				if ((RowCount2 > 0) && (VisibleColumnCount2 > 0))
				{
					// The upper limit is re-read from GetLastVisibleRow on every pass and a
					// negative start paints nothing; each row is also checked against Rows2 and
					// must be shown.
					for (int n = GetFirstVisibleRow(); ((n >= 0) && (n <= GetLastVisibleRow())); n++)
					{
						if ((Rows2.Count > 0) && ((n < Rows2.Count)) && (Rows2[n].IsShown))
							this.PaintRow(e.Graphics, n, e.ClipRectangle);
					}
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}

		}

		/// <summary>
		/// Renders the caption.
		/// </summary>
		private void PaintCaption(System.Windows.Forms.PaintEventArgs e)
		{
			// An empty caption draws nothing; the caption band is the top CaptionHeight3 pixels of
			// ClientRect.
			if (Caption2.Length != 0)
			{
				Rectangle rect = ClientRect;
				rect.Height = CaptionHeight3;
				if (e.ClipRectangle.IntersectsWith(rect))
				{
					Style ts = CaptionStyle3;
					// The inactive style is used only when the grid lacks focus and
					// allowInactiveStyle is set.
					if (!Grid.ContainsFocus && Grid.allowInactiveStyle)
						ts = CaptionInactiveStyle;
					ts.DrawTextCell(e.Graphics, rect, Caption2);
				}
			}
		}

		private Image GetAddNewRowGlyph()
		{
			return this.Grid.Glyphs[GlyphType.AddNewRow];
		}

		private Image GetModifiedRowGlyph()
		{
			return this.Grid.Glyphs[GlyphType.ModifiedRow];
		}

		private Image GetCurrentRowGlyph()
		{
			return this.Grid.Glyphs[GlyphType.CurrentRow];
		}


		/// <summary>
		/// Renders the header and footer selector cells.
		/// </summary>
		private void PaintHeaderAndFooter(System.Windows.Forms.PaintEventArgs e)
		{
			Rectangle sr;
			int cols = VisibleColumnCount2;
			if (HasColumnHeaders && cols > 0)
			{
				// Row -1 addresses the column header band here, and -2 the footer band below, in
				// both GetRowBounds and DrawCell.
				sr = this.GetRowBounds(-1);
				if (e.ClipRectangle.IntersectsWith(sr))
				{
					Image gi = this.Grid.Glyphs[GlyphType.HeaderRow];
					if (this.Grid.Renderer != null)
					{
						int viewIndex = Grid.splitCollection.IndexOf(this);
						this.Grid.DrawCell(e.Graphics,
							sr,
							viewIndex,
							-1,
							-1,
							String.Empty,
							EditStyle,
							GridRenderer.CellType.TopLeft);
						// After the renderer draws the top-left cell, only the glyph content is
						// drawn over it.
						EditStyle.DrawImageBlockWithFlags(e.Graphics, sr, gi, DrawCellFlags.Content);
					}
					else
					{
						EditStyle.DrawImageBlock(e.Graphics, sr, gi);
					}
				}
			}
			if (HasFooter && cols > 0)
			{
				sr = this.GetRowBounds(-2);
				if (e.ClipRectangle.IntersectsWith(sr))
				{
					Image gi = this.Grid.Glyphs[GlyphType.FooterRow];
					if (this.Grid.Renderer != null)
					{
						int viewIndex = Grid.splitCollection.IndexOf(this);
						this.Grid.DrawCell(e.Graphics,
							sr,
							viewIndex,
							-2,
							-1,
							String.Empty,
							EditStyle,
							GridRenderer.CellType.BottomLeft);
						EditStyle.DrawImageBlockWithFlags(e.Graphics, sr, gi, DrawCellFlags.Content);
					}
					else
					{
						// Without a renderer the footer selector gets ControlDark lines at its top
						// and bottom, with the glyph block moved down by one pixel below the top
						// line.
						Pen pn = new Pen(SystemColors.ControlDark);
						e.Graphics.DrawLine(pn, sr.Left, sr.Top, sr.Right, sr.Top);
						sr.Y++;
						sr.Height--;
						EditStyle.DrawImageBlock(e.Graphics, sr, gi);
						e.Graphics.DrawLine(pn, sr.Left, sr.Bottom-1, sr.Right, sr.Bottom-1);
						pn.Dispose();
					}
				}
			}
			// The strip clip is set before PaintRows and PaintEmptyRows and stays in effect after
			// this method returns.
			this.ClipToVisibleArea(e);
			this.PaintRows(e);
			// Filler selectors are drawn only when the grid's emptyRows flag is set and at least
			// one column is visible.
			if (this.Grid.emptyRows && cols > 0)
				PaintEmptyRows(e);
		}

		/// <summary>
		/// Renders grid border.
		/// </summary>
		private void PaintBorder(System.Windows.Forms.PaintEventArgs e)
		{
			// A borderSides value of 0 draws nothing.
			if (this.borderSides != 0 && Grid != null)
			{
				Border3DStyle bStyle = BorderStyle;
				// Raised, Etched, Bump and Sunken borders take two pixels, every other style one.
				int width = 1;
				if (bStyle == Border3DStyle.Raised || bStyle == Border3DStyle.Etched ||
					 bStyle == Border3DStyle.Bump || bStyle == Border3DStyle.Sunken)
					width = 2;
				Rectangle dr = this.ClientRect;
				Border3DSide onSides = this.borderSides;
				// Right-to-left layout adds the mirrored side rather than moving it, so a
				// left-only border is drawn on both sides.
				if (IsRightToLeft)
				{
					if ((this.borderSides & Border3DSide.Left) != 0)
						onSides |= Border3DSide.Right;
					if ((this.borderSides & Border3DSide.Right) != 0)
						onSides |= Border3DSide.Left;
				}
				// Each requested side pushes the rectangle outward by the border width so the
				// border sits just outside ClientRect; e.g. width 2 with Left and Top moves the
				// corner up and left by 2 and grows both sizes by 2.
				if ((onSides & Border3DSide.Left) != 0)
				{
					dr.X -= width;
					dr.Width += width;
				}
				if ((onSides & Border3DSide.Right) != 0)
				{
					dr.Width += width;
				}
				if ((onSides & Border3DSide.Top) != 0)
				{
					dr.Y -= width;
					dr.Height += width;
				}
				if ((onSides & Border3DSide.Bottom) != 0)
				{
					dr.Height += width;
				}
				ControlPaint.DrawBorder3D(e.Graphics, dr, bStyle, onSides);
			}
		}

		// respond to vertical scroll bar changes
		private void OnVerticalScrollBarChanged(object sender, System.EventArgs e)
		{
			if (Grid != null) {
				// Scroll bars are recomputed only when the vertical bar's right edge reaches past
				// the grid's width.
				if (VerticalBar.Location.X + VerticalBar.Width > Grid.Width)
				{
					this.UpdateScrollBars();
				}
			}
		}

		// respond to horizontal scroll bar changes
		private void OnHorizontalScrollBarChanged(object sender, System.EventArgs e)
		{
			if (Grid != null) {
				// Scroll bars are recomputed only when the horizontal bar's bottom edge reaches
				// past the grid's height.
				if (HorizontalScrollBar.Location.Y + HorizontalScrollBar.Height > Grid.Height)
				{
					this.UpdateScrollBars();
				}
			}
		}

		#region methods


		/// <summary>
		/// Whether the grid is laid out right to left.
		/// </summary>
		internal bool IsRightToLeft
		{
			get
			{
				// False when the view has no Grid.
				return (Grid != null && Grid.IsRightToLeft == true);
			}
		}

		internal virtual Style GetHeadingStyle(C1DisplayColumn col)
		{
			// Works on a clone of the column's HeadingStyle.
			Style ts = col.HeadingStyle.CloneStyle();

			// only override horizontal alignment specified at column level
			AlignHorzEnum cale = col.Style.HorizontalAlignment;
			AlignHorzEnum tale = col.HeadingStyle.HorizontalAlignment;
			// cha tells whether the heading style sets its own horizontal alignment; the inherited
			// lookup is used unless the heading sets an alignment that differs from the column
			// style's, e.g. column Far with heading Center keeps Center.
			bool cha = 0 != (col.HeadingStyle.store.Flags & AttributeFlags.AlignHorz);

			if ((cha && cale == tale) || !cha)
				ts.HorizontalAlignment = col.HeadingStyle.GetStore().FindInheritedAttribute<AlignHorzEnum>(AttributeFlags.AlignHorz, AlignHorzEnum.General, tale, "Heading");
			return ts;
		}

		internal virtual Style GetHeaderCellStyle(C1DisplayColumn col, Style style)
		{
			Style ts = this.GetHeadingStyle(col);
			// A style with conditions enabled whose parent has no attribute keys returns the plain
			// heading style; a null parent skips this path, since null compared with 0 is false.
			if (style.ConditionsEnabled && style.Parent?.GetAttributeKeys().Count == 0)
				return ts;
			Style c = style.CloneStyle();
			//take the alignment from the column (if style doesn't specify it)
			//take the alignment from the heading style, if it specified the alignment
			AlignHorzEnum ahe = (AlignHorzEnum)style.GetStore().GetAttribute(AttributeFlags.AlignHorz);
			AlignVertEnum ave = (AlignVertEnum)style.GetStore().GetAttribute(AttributeFlags.AlignVert);
			bool ha = 0 != (style.store.Flags & AttributeFlags.AlignHorz);
			bool va = 0 != (style.store.Flags & AttributeFlags.AlignVert);

			// Horizontal alignment falls back to the inherited lookup, defaulting to the heading's
			// alignment, when the given style sets none, sets General, or repeats the column's
			// alignment.
			bool bHorizAlignmentSameAsAbove = ahe == col.Style.HorizontalAlignment || ahe == AlignHorzEnum.General || !ha;
			bool bAtTopAlready = ave == AlignVertEnum.Top;

			if (bHorizAlignmentSameAsAbove) // use column alignment
				c.HorizontalAlignment = style.GetStore().FindInheritedAttribute<AlignHorzEnum>(AttributeFlags.AlignHorz, AlignHorzEnum.General, ts.HorizontalAlignment, "Heading");
			// Vertical alignment is copied from the heading style only when the given style does
			// not set it and its stored value is Top.
			if (!va && bAtTopAlready)
				c.VerticalAlignment = ts.VerticalAlignment;
			return c;
		}

		private int GetSortAndFilterGlyphWidth(C1DisplayColumn col)
		{
			// Adds the SortAscending glyph width when the grid allows sorting and the
			// FilteredColumn glyph width when the column is sortable; 0 when neither applies.
			int fw = 0;
			if (Grid.AllowSort)
				fw += ((Bitmap)this.Grid.Glyphs[GlyphType.SortAscending]).Width;
			if (((IColumnInfo)col).IsSortable)
				fw += ((Bitmap)this.Grid.Glyphs[GlyphType.FilteredColumn]).Width;
			return fw;
		}

		private AlignHorzEnum FlipAlignmentForRtl(AlignHorzEnum alignment, System.Type dataType, bool force)
		{
			AlignHorzEnum al = alignment;
			// Only RightToLeft.Yes flips: Near and Far swap, Center and General stay, and with
			// force false string columns keep their alignment.
			if (Grid.RightToLeft == RightToLeft.Yes)
			{
				if (force || dataType != typeof(string))
				{
					switch (al)
					{
						case AlignHorzEnum.Near:
							al = AlignHorzEnum.Far;
							break;
						case AlignHorzEnum.Far:
							al = AlignHorzEnum.Near;
							break;
						default:	// center and general alignments stay as they are
							break;
					}
				}
			}
			return al;
		}

		/// <summary>
		/// Draws individual column headers.
		/// </summary>
		internal void PaintHeaderCell(System.Drawing.Graphics g, int colIndex, System.Drawing.Rectangle clip)
		{
			C1DisplayColumn col = this.DisplayColumns2[colIndex];
			if (col != null && col.Visible)
			{
				Rectangle colRect = this.GetHeaderCellRect(colIndex);
				if (clip.IntersectsWith(colRect))
				{

					bool cleft = false;	// left button down
					bool da = false;	// is this display column being entered with the mouse
					Point mp = new Point(Control.MousePosition.X, Control.MousePosition.Y);
					// convert to client coords
					Point cliPos = Grid.PointToClient(mp);
					// The hot state needs header hover tracking, the cursor inside both the header
					// cell and the clip, and no column sizing; the pressed state also needs the
					// left button held.
					if (headerHover && colRect.Contains(cliPos) && (clip.Contains(cliPos)) && DragState != ModeKind.ColumnSizing)
					{
						da = true;
						if (Control.MouseButtons == MouseButtons.Left)
							cleft = true;
					}

					// get the style for the column...
					Style localStyle;

					// Style order: hot style first, then the column selector style for the current
					// column, else the plain heading style.
					if (da)
						localStyle = this.GetHeaderCellStyle(col, col.HeadingHotStyle);
					else if (CurrentColumn == colIndex)
						localStyle = this.GetHeaderCellStyle(col, col.ColumnSelectorStyle);
					else
						localStyle = this.GetHeadingStyle(col);

					// A header that is being dragged as a header button is drawn flat; otherwise
					// Popup flat mode may raise it.
					if (ButtonKind == SelectKind.ColumnHeader && colIndex == DragColumn)
					{
						localStyle.Borders.BorderType = BorderTypeEnum.Flat;
					}
					else if (Grid.flatModeValue == FlatModeEnum.Popup && buttonPainter.TryRegisterHit(ExportFormat.Heading, colRect, colIndex, 0))
						localStyle.Borders.BorderType = BorderTypeEnum.Raised;

					// A missing header divider removes this column's right border.
					if (col.HeaderDivider == false)
						localStyle.Borders.Right = 0;

					// The left border goes when the previous column has no header divider, except
					// on the first visible column.
					if (colIndex != this.FindFirstVisibleColumn(0) && !DisplayColumns2[colIndex - 1].HeaderDivider)
						localStyle.Borders.Left = 0;

					// if we are sorting decorate with sort image
					Bitmap sim = null;
					// A sort glyph appears only when sorting is enabled and the data column has a
					// direction; it goes right of the text, or left of it in right-to-left layout.
					if (Grid.sortEnabled)
					{
						if (col.m_dataCol.sortDirection == SortDirEnum.Ascending)
							sim = (Bitmap)this.Grid.Glyphs[GlyphType.SortAscending];
						else if (col.m_dataCol.sortDirection == SortDirEnum.Descending)
							sim = (Bitmap)this.Grid.Glyphs[GlyphType.SortDescending];

						if (sim != null)
						{
							localStyle.ForegroundImage = sim;
							if (IsRightToLeft)
								localStyle.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.LeftOfText;
							else
								localStyle.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.RightOfText;
						}
					}

					if (IsRightToLeft)
					{
						// force is passed as true, so string columns are flipped too.
						localStyle.HorizontalAlignment = this.FlipAlignmentForRtl(localStyle.HorizontalAlignment, col.m_dataCol.ColumnType, true);
					}

					Bitmap ec = null;

					// Filter glyph: FilteredColumn for a sortable column with an active filter,
					// else FilterEditor while hot; it is dropped when the cell is narrower than
					// glyph width plus 2.
					if (((IColumnInfo)col).IsSortable && col.HasActiveFilter())
					{
						ec = (Bitmap)Grid.Glyphs[GlyphType.FilteredColumn];
					}
					else if (da && ((IColumnInfo)col).IsSortable)
					{
						ec = (Bitmap)Grid.Glyphs[GlyphType.FilterEditor];
					}

					// do not draw the image if the column isn't wide enough
					if (ec != null && ec.Width + 2 > colRect.Width)
						ec = null;

					// Right padding grows by each glyph width so the caption leaves room; the
					// widths are taken off again before each glyph's rectangle is computed.
					if (ec != null)
						localStyle.Padding.Right += ec.Width;

					// expression editing
					Bitmap ex = null;

					if (this.Grid.HasExpressionKind(BoolMode.Editor2) && col.AllowExpressionEditing)
						ex = (Bitmap)Grid.Glyphs[GlyphType.ExpressionEditor];

					if (ex != null)
					{
						// The expression glyph is dropped when too wide: its own width plus 2 is
						// compared when there is no filter glyph, otherwise the filter glyph's
						// width alone.
						if (((ec == null) ? ex.Width + 2 : ec.Width) > colRect.Width)
							ex = null;
					}

					if (ex != null)
						localStyle.Padding.Right += ex.Width;
					if (this.Grid.Renderer != null)
					{
						int viewIndex = Grid.splitCollection.IndexOf(this);
						GridRenderer.CellType ct = GridRenderer.CellType.ColumnHeader;
						// The pressed type overrides the hot type.
						if (da)
							ct = GridRenderer.CellType.ColumnHeaderHot;
						if (cleft)
							ct = GridRenderer.CellType.ColumnHeaderSelected;
						DrawCellFlags ef = Grid.DrawCell(g,
							colRect,
							viewIndex,
							-1,
							colIndex,
							col.m_dataCol.Caption,
							localStyle,
							ct);
						// Caption text is bounded by FrozenBounds for frozen columns and
						// HeaderBounds otherwise.
						localStyle.DrawCellCore(g, colRect, col.m_dataCol.Caption, da, cleft,
							(col.Frozen ? FrozenBounds : HeaderBounds),
							DrawCellFlags.All & ~ef);
					}
					else
					{
						localStyle.DrawCellInRect(g, colRect, col.m_dataCol.Caption, da, cleft, (col.Frozen ? FrozenBounds : HeaderBounds));
					}

					// do expression image
					if (ex != null)
					{
						// Taking off the expression width first leaves the filter width in
						// padding, placing the expression glyph just left of the filter glyph;
						// e.g. right 200, border 1, base padding 2, both glyphs 16: expression at
						// 165, filter at 181.
						localStyle.Padding.Right -= ex.Width;

						Rectangle fr = new Rectangle(
							colRect.Right - localStyle.Padding.Right - localStyle.Borders.Right - ex.Width,
							colRect.Top + localStyle.Borders.Top + localStyle.Padding.Top + 2,
							ex.Width, colRect.Height - 4);

						// The rectangle before centring is stored through SetFooterBounds, and
						// Rectangle.Empty is stored when there is no expression glyph.
						col.SetFooterBounds(fr);	// expression cache

						// A taller rectangle is centred on the glyph; e.g. height 20 for a
						// 16-pixel glyph moves down by 2.
						if (fr.Height > ex.Size.Height)
						{
							int offset = (fr.Height - ex.Size.Height) / 2;
							fr.Y += offset;
							fr.Height = ex.Size.Height;
						}
						g.DrawImageUnscaledAndClipped(ex, fr);
					}
					else
						col.SetFooterBounds(Rectangle.Empty);


					// do filter image
					if (ec != null)
					{
						localStyle.Padding.Right -= ec.Width;

						Rectangle fr = new Rectangle(
							colRect.Right - localStyle.Padding.Right - localStyle.Borders.Right - ec.Width,
							colRect.Top + localStyle.Borders.Top + localStyle.Padding.Top + 2,
							ec.Width, colRect.Height - 4);

						// Stored through SetHeaderBounds, and reset to Rectangle.Empty when no
						// filter glyph is drawn.
						col.SetHeaderBounds(fr);	// mouse rect and manual button region

						if (fr.Height > ec.Size.Height)
						{
							int offset = (fr.Height - ec.Size.Height) / 2;
							fr.Y += offset;
							fr.Height = ec.Size.Height;
						}
						g.DrawImageUnscaledAndClipped(ec, fr);
					}
					else
						col.SetHeaderBounds(Rectangle.Empty);	// reset buttons


					// With a host, the column at ActiveColumnIndex gets a 2-pixel red outline.
					if (HasHost && colIndex == ActiveColumnIndex)
					{
						Pen pen = new Pen(Color.Red, 2);
						g.DrawRectangle(pen, colRect);
						pen.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Renders column header area.
		/// </summary>
		internal virtual void PaintHeaders(System.Windows.Forms.PaintEventArgs e)
		{
			if (HasColumnHeaders)
			{
				// Scrolled headers paint under HeaderBounds first; frozen headers then paint over
				// them under FrozenBounds, which stays as the clip afterwards.
				e.Graphics.SetClip(HeaderBounds);
				for (int n = this.GetFirstVisibleColumn(false); n <= this.GetLastVisibleColumn(false); n++)
				{
					this.PaintHeaderCell(e.Graphics, n, e.ClipRectangle);
				}

				// Frozen headers are skipped when there are none or the frozen area has no width
				// or height.
				if (this.FrozenColumnCount > -1 && FrozenBounds.Width > 0 && FrozenBounds.Height > 0)
				{
					e.Graphics.SetClip(FrozenBounds);
					for (int n = 0; n <= this.FrozenColumnCount; n++)
					{
						this.PaintHeaderCell(e.Graphics, n, e.ClipRectangle);
					}
				}
			}
		}

		/// <summary>
		/// Render footers.
		/// </summary>
		internal void PaintFooterCell(System.Drawing.Graphics g, int colIndex, Rectangle clip)
		{
			// One ControlDark pen draws both separator lines and is disposed when the method ends.
			using (Pen sepPen = new Pen(SystemColors.ControlDark))
			{
				C1DisplayColumn col = this.DisplayColumns2[colIndex];
				if (col != null && col.Visible)
				{
					Rectangle cr = GetFooterCellRect(colIndex);
					if (clip.IntersectsWith(cr))
					{
						Style footStyle = col.FooterStyle.CloneStyle();
						// A footer being dragged as a footer button is drawn flat; otherwise Popup
						// flat mode may raise it.
						if (ButtonKind == SelectKind.ColumnFooter && colIndex == DragColumn)
							footStyle.Borders.BorderType = BorderTypeEnum.Flat;
						else if (Grid.flatModeValue == FlatModeEnum.Popup && buttonPainter.TryRegisterHit(ExportFormat.Footer, cr, colIndex, 0))
							footStyle.Borders.BorderType = BorderTypeEnum.Raised;

						// Divider rules match the headers: no divider removes this right border,
						// and the previous column's missing divider removes the left one except on
						// the first visible column.
						if (col.FooterDivider == false)
							footStyle.Borders.Right = 0;

						if (colIndex != this.FindFirstVisibleColumn(0) && !DisplayColumns2[colIndex - 1].FooterDivider)
							footStyle.Borders.Left = 0;

						if (IsRightToLeft)
						{
							// Footer alignment flips in right-to-left layout for every column
							// type, since force is true.
							footStyle.HorizontalAlignment = this.FlipAlignmentForRtl(footStyle.HorizontalAlignment, col.m_dataCol.ColumnType, true);
						}

						//top border between header and body
						g.DrawLine(sepPen, cr.Left, cr.Top, cr.Right, cr.Top);
						// The cell is shrunk by one pixel at the top so the content starts under
						// the separator line.
						cr.Y++;
						cr.Height--;
						// mouse over mechanism
						bool lef = false;
						Point mp = new Point(Control.MousePosition.X, Control.MousePosition.Y);
						// convert to client coords
						Point cliPos = Grid.PointToClient(mp);
						// The pressed look needs the cursor inside the cell and the clip with the
						// left button held; footers have no hover state.
						if (cr.Contains(cliPos) && clip.Contains(cliPos) && Control.MouseButtons == MouseButtons.Left)
						{
							lef = true;
						}

						// With no footer divider, System flat mode and themes supported, the cell
						// is widened by 3 pixels.
						if (!col.FooterDivider && Grid.flatModeValue == FlatModeEnum.System && ThemedRenderer.IsSupported)
							cr.Width += 3;

						C1DataColumn dc = col.m_dataCol;
						// A FooterTag, when set, takes precedence over FooterText.
						string tv = (dc.FooterTag != null ? dc.FooterTag.ToString() : dc.FooterText);
						footStyle.DrawCellInRect(g, cr,
							tv, false, lef,
							(col.Frozen ? FooterSelectorBounds : FooterRect));
						// The bottom separator is drawn on the cell's last pixel row, after the
						// content.
						g.DrawLine(sepPen, cr.Left, cr.Bottom-1, cr.Right, cr.Bottom-1);
					}
				}
			}
		}

		/// <summary>
		/// Render grid footer.
		/// </summary>
		internal virtual void PaintFooters(System.Windows.Forms.PaintEventArgs e)
		{
			// draw the footers
			if (HasFooter)
			{
				// Frozen footers paint first under whatever clip is current; the clip is then set
				// to FooterRect for the scrolled range.
				if (this.FrozenColumnCount > -1)
				{
					for (int n = 0; n <= this.FrozenColumnCount; n++)
					{
						this.PaintFooterCell(e.Graphics, n, e.ClipRectangle);
					}
				}
				e.Graphics.SetClip(FooterRect);
				for (int n = this.GetFirstVisibleColumn(false); n <= this.GetLastVisibleColumn(false); n++)
				{
					this.PaintFooterCell(e.Graphics, n, e.ClipRectangle);
				}
			}
		}
		#endregion methods

		#region properties

		/// <summary>
		/// Determines whether Expand/Collapse buttons are shown for grouped/child grids or hierarchical views
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("Split.ShowExpandIcons", "Indicates whether Expand/Collapse buttons for grouped/child grids or hierarchical views are shown.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		public bool ShowExpandIcons
		{
			// Backed by the isAutoHeight field; setting a new value invalidates the host, and
			// setting the same value does nothing.
			get	{ return isAutoHeight; }
			set
			{
				if (isAutoHeight != value)
				{
					isAutoHeight = value;
					InvalidateHost();
				}
			}
		}


		internal int GetScrollBarAllowance(int width, int height, bool enabled, bool vertical, bool horizontal)
		{
			int wid = 0;
			// | binds before &&, so this reads enabled && (vertical or horizontal), and the result
			// is either the system vertical scroll bar width or 0.
			if (enabled && vertical | horizontal)
				wid = SystemInformation.VerticalScrollBarWidth;
			return wid;
		}


		/// <summary>
		/// Draw a unique marquee type style around the current cell
		/// </summary>
		internal virtual void PaintMarquee(System.Windows.Forms.PaintEventArgs e)
		{
			// Drawn only for the active view with the host ready, some columns, CurrentRow inside
			// Rows2 and that row visible; a hidden current column returns early.
			if (MarqueeActive && IsHostReady && this.Grid.viewManager.ActiveView == this && this.ColumnCount > 0 && Rows2.Count > CurrentRow &&
				Rows2[CurrentRow].Visible)
			{
				Rectangle cr = this.GetCellBounds2(CurrentRow, CurrentColumn);

				C1DisplayColumn col = this.DisplayColumns2[CurrentColumn];
				if (col.Visible == false)
					return;

				// Button-text cells shrink by one pixel on every side.
				if (col.ButtonText)
					cr.Inflate(-1, -1);

				// cut it off here rather than calling setclip a ton...
				if (CurrentColumn <= this.FrozenColumnCount)
					cr.Intersect(FrozenRect);
				else
					cr.Intersect(DataRect);


				MarqueeEnum ms = Marquee;
				// && binds before ||, so a button-text cell always gets a dotted cell border,
				// while a floating editor turns dotted only for a toggleable cell.
				if (ms == MarqueeEnum.FloatingEditor && (this.IsCurrentCellToggleable()) || col.ButtonText)
					ms = MarqueeEnum.DottedCellBorder;

				using (Style s = GetCellStyle(CurrentRow, DisplayColumns2[CurrentColumn], false, false))
				{
					using (Pen highPen = new Pen(s.MarqueeBorderColor, 1.0f),
						   p2 = new Pen(s.ForeColor, 1.0f))
					{
						switch (ms)
						{
							case MarqueeEnum.DottedCellBorder:
							case MarqueeEnum.SolidCellBorder:
								// Ensure the cell is drawn within the pixel boundary of the grid.
								cr.Width--;
								cr.Height--;
								break;


							case MarqueeEnum.DottedRowBorder:
								{
									// The row border spans from the data area's left, joined with
									// the frozen area when frozen columns exist, to the right edge
									// of the last visible column's cell; e.g. X 0, width 300 and
									// left boundary 10 become X 10, width 290.
									Rectangle lr = DataRect;
									if (this.FrozenColumnCount > -1) //if any frozen columns
										lr = Rectangle.Union(DataRect, FrozenRect);

									Rectangle lastColRect;
									lastColRect = this.GetCellBounds2(CurrentRow, GetLastVisibleColumn(false));
									cr.X = lr.X;
									cr.Width = lastColRect.Right - lr.Left;
									int adjust = 0;
									int offsetLeft = GetLeftBoundary();
									if (offsetLeft > cr.X)
									{
										adjust = offsetLeft - cr.X;
										cr.X = offsetLeft;
										cr.Width -= adjust;
									}

									// The row border is drawn once on a fresh Graphics from the
									// grid, free of the paint clip, then again on e.Graphics
									// below.
									using (Graphics dg = Grid.CreateGraphics()) {
										DrawMarqueeBorder(ms, highPen, p2, dg, cr);
									}
									break;
								}
						}
						// Every style reaches this call; styles that DrawMarqueeBorder does not
						// handle draw nothing.
						DrawMarqueeBorder(ms, highPen, p2, e.Graphics, cr);
					} // end using
				} //end using
			}
		}

		internal void DrawMarqueeBorder(MarqueeEnum marqueeStyle, Pen light, Pen @default, Graphics g, Rectangle rectangle)
		{
			switch (marqueeStyle)
			{
				case MarqueeEnum.DottedCellBorder:
				case MarqueeEnum.DottedRowBorder:
					// Setting DashStyle changes the passed pen itself.
					light.DashStyle = DashStyle.Dot;
					g.DrawRectangle(light, rectangle);
					break;
				case MarqueeEnum.HighlightRowRaiseCell:
					// The raised look draws the left and top edges with the default pen and the
					// right and bottom edges with the light pen.
					g.DrawLine(@default, rectangle.Left, rectangle.Bottom, rectangle.Left, rectangle.Top); // bottom-left to top-left
					g.DrawLine(@default, rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Top); // top-left to top-right
					g.DrawLine(light, rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom); // top-right to bottom-right
					g.DrawLine(light, rectangle.Right, rectangle.Bottom, rectangle.Left, rectangle.Bottom); // bottom-right to bottom-left
					break;
				case MarqueeEnum.SolidCellBorder:
					g.DrawRectangle(light, rectangle);
					break;
			} // switch(marq style)
		}

		internal virtual int GetLeftBoundary()
		{
			// Left limit for the row marquee; 0 in this class and overridable.
			return 0;
		}

		#endregion properties
	}
}
