/*
 * Provides one pane of a grid view, built on BaseGrid.View, that adds three features: a filter bar
 * above the data rows, vertical merging of equal adjacent cells, and an expandable child grid
 * under the current row. The filter bar is driven by the filterActive flag. Clicks, arrow keys and
 * the FilterActive property enter or leave filter mode through doFilterStart and ExitFilterMode,
 * and most overrides branch on that flag to redirect editing, painting and hit testing to the
 * filter cells. Filter text flows from the editor or a drop-down list into each column's
 * FilterText via SyncFilterText, then through BuildFilterString into Grid.ApplyFilter. Merged
 * ranges are computed by OnGetCellRange and cached in mergeRangeCache, which is cleared whenever
 * edits, row changes or merge settings could change them. The remaining public properties mostly
 * forward to base-view members so the designer and XML serializer can reach them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Framework;
using C1.Win.GaldaTia.Localization;
using C1.Win.GaldaTia.Util.Xml.Serialization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// The filter bar and merge code depend on the base view's DataRect, FrozenRect and
	/// FrozenColumnCount. FrozenColumnCount is used throughout as the index of the last frozen
	/// column, with -1 meaning there are none, so loops run from 0 to FrozenColumnCount inclusive.
	/// </summary>
	public class Split : BaseGrid.View
	{
		#region private variables

		/// <summary>
		/// Extra pixels at the bottom of the filter bar. getFilterRect keeps them out of the filter
		/// cells, and GetFilterBarBorderBounds draws the separator border inside them.
		/// </summary>
		internal const int FilterBarPadding = 4;
		/// <summary>
		/// Backing field for FilterBar. The copy constructor assigns it directly, which skips the
		/// setter's ClearColumnFilters call.
		/// </summary>
		internal bool filterBar;
		/// <summary>
		/// True while focus sits in the filter bar rather than in the data cells; editing,
		/// painting, navigation and hit testing all branch on it.
		/// </summary>
		internal bool filterActive;
		/// <summary>
		/// Snapshot taken by ExitFilterMode before it changes filterActive. It later decides
		/// whether a row/column change is notified and whether a pending add-new row must be
		/// committed before filtering starts.
		/// </summary>
		internal bool wasFilterActive;
		/// <summary>
		/// True only while DrawFilterCell runs, so DrawCellButton and ValueItems.Draw can tell a
		/// filter cell from a data cell.
		/// </summary>
		internal bool drawingFilter;
		/// <summary>
		/// Set, together with savedPos, around the click that moves focus into the filter bar, so
		/// CanFocusRow returns true during that transition.
		/// </summary>
		internal bool filterRowFocus;
		private Style _filterWatermarkStyle;
		internal bool childGridOpen;
		/// <summary>
		/// True while filter mode is being entered. UpdateFloatingEditor returns early while it is
		/// set, so the floating editor is not moved mid-transition.
		/// </summary>
		private bool savedPos;
		/// <summary>
		/// While true and in filter mode, CommitEdit returns at once. It is set around
		/// AutoOpenDropDown, the checkbox toggle commit and base character input, so those steps do
		/// not re-apply the filter.
		/// </summary>
		private bool skipDone;
		/// <summary>
		/// Guards FinishCellEdit against being re-entered from inside its own base call.
		/// </summary>
		private bool reentrance;
		internal Rectangle filterBarRect = Rectangle.Empty;
		/// <summary>
		/// Column whose filter cell is currently hot under the mouse in system flat mode, or -1
		/// when none is.
		/// </summary>
		private int preHit = -1;
		/// <summary>
		/// Returned by ShouldExit. SetCurrentCell clears it for the duration of a move that stays
		/// in the same column while filter mode is active.
		/// </summary>
		internal bool allowFilterExit = true;
		internal Size childGridSize = Size.Empty;
		internal Rectangle childGridRect = Rectangle.Empty;
		/// <summary>
		/// False while DrawFilterBar paints. DrawCellButton uses it to apply expand icons and
		/// button hiding to data cells only.
		/// </summary>
		private bool drawingDataCells = true;
		/// <summary>
		/// Row recorded by OnCellChanging and MoveDown. ExitFilterMode notifies a row/column change
		/// only when the current row still equals it.
		/// </summary>
		private int oldFilterRow = -1;

		/// <summary>
		/// Part of the filter bar above the frozen columns. LayoutSplitBar or SetFrozenFilterBounds
		/// sets it.
		/// </summary>
		internal Rectangle frozenFilterRect = Rectangle.Empty;
		private Border3DStyle filterBorderStyle = Border3DStyle.Flat;

		/// <summary>
		/// Maps Point(row, col) to the merged CellRange for that cell. It is cleared after edits,
		/// row adds and deletes, ClearRowCache, and Merge or ColumnStyle changes.
		/// </summary>
		private IDictionary mergeRangeCache = new GridCellMatrix();
		#endregion

		#region constructor
		/// <summary>
		/// Without a frame, both filter styles are plain styles owned by this split and have no
		/// parent to inherit from.
		/// </summary>
		public Split()
		{
			FilterStyle = new Style(this);
			_filterWatermarkStyle = new Style(this);
		}

		/// <summary>
		/// With a frame, both filter styles are created as children of the grid's filter bar and
		/// watermark styles, so attributes not set here are inherited.
		/// </summary>
		public Split(BaseGrid.Frame f) :
			base(f)
		{
			FilterStyle = Style.CreateChildStyle(null, Grid.filterBarStyle);
			_filterWatermarkStyle = Style.CreateChildStyle(null, Grid.filterWatermarkStyle);
		}

		/// <summary>
		/// Copies the filter styles into new Style objects so the two splits do not share them, and
		/// copies filterBar directly so the copy keeps the source's column filters.
		/// </summary>
		public Split(BaseGrid.View other) :
			base(other)
		{
			FilterStyle = new Style(((Split)other).FilterStyle);
			_filterWatermarkStyle = new Style(((Split)other)._filterWatermarkStyle);
			filterBar = ((Split)other).filterBar;

			// HeaderRowCount and ColumnSpacing back VerticalScrollGroup and HorizontalScrollGroup,
			// so the copy joins the same scroll groups.
			HeaderRowCount = other.HeaderRowCount;
			ColumnSpacing = other.ColumnSpacing;
		}
		#endregion

		internal override void AttachFrame(BaseGrid.Frame frame)
		{
			FilterStyle.AttachFrame(frame);

			// A watermark style with an empty meName is replaced by a new child of the frame's
			// watermark style. A style that has a name is only reattached to the new frame.
			if (_filterWatermarkStyle.meName.Length == 0)
				_filterWatermarkStyle = Style.CreateChildStyle(null, frame.filterWatermarkStyle);
			else
				_filterWatermarkStyle.AttachFrame(frame);

			base.AttachFrame(frame);
		}

		public override void Dispose(bool disposing)
		{
			// Each filter style is removed from the grid's style map only if it has a store.
			// Nothing is removed when Grid is null or the split is already disposed.
			if (!disposed & disposing && Grid != null)
			{
				if (FilterStyle.store != null)
					Grid.styleMap.RemoveStyle(FilterStyle.Name);
				if (_filterWatermarkStyle.store != null)
					Grid.styleMap.RemoveStyle(_filterWatermarkStyle.Name);
			}
			base.Dispose(disposing);
		}

		#region filter bar layout

		/// <summary>
		/// Computes the editor rectangle for the current filter cell. It starts from the text
		/// rectangle, removes the style padding, subtracts the button allowance, and clips the
		/// result to the frozen or scrolling filter area so the editor cannot spill into the other
		/// region.
		/// </summary>
		internal new Rectangle InitializeLayout()
		{
			C1DisplayColumn dispCol = DisplayColumns2[CurrentColumn];
			Rectangle rect = getFilterTextRect(CurrentColumn);
			rect = FilterStyle.GetCellRectangle(rect);
			rect.Width -= GetScrollBarAllowance(CurrentRow, CurrentColumn, dispCol.FilterButton, dispCol.ButtonAlways, true);
			if (dispCol.Frozen)
				rect.Intersect(frozenFilterRect);
			else
				rect.Intersect(filterBarRect);
			return rect;
		}

		/// <summary>
		/// Takes the column divider width off the right edge and the grid line width off the
		/// bottom, leaving both lines outside the text area.
		/// </summary>
		protected virtual Rectangle getFilterTextRect(int col)
		{
			Rectangle rect = getFilterRect(col);
			rect.Width -= DisplayColumns2[col].ColumnDivider.LineWidth;
			rect.Height -= GridLineStyle.LineWidth;
			return rect;
		}

		/// <summary>
		/// Returns Rectangle.Empty for a negative column or when there are no columns. Otherwise
		/// the top and height come from filterBarRect, the width from the base column width, and
		/// the final left edge from GetColumnLeft2.
		/// </summary>
		protected internal virtual Rectangle getFilterRect(int col)
		{
			if (col < 0 || DisplayColumns2.Count == 0)
				return Rectangle.Empty;

			Rectangle rect = filterBarRect;
			C1DisplayColumn dispCol = DisplayColumns2[col];
			rect.X = ClientBounds.Left + dispCol.CellX;
			if (RightToLeftMode == RightToLeft.No)
				rect.X += SplitSizeBoxWidth;
			else if (VerticalBar.Visible)
				rect.X += VerticalBar.Width;
			rect.Width = base.GetColumnWidth(col);
			if (col > FrozenColumnCount)
				rect.X += FrozenOffset - ColumnScrollOffset;
			rect.X = GetColumnLeft2(col);
			// The padding strip is excluded from the cell. For example, a 24-pixel filter bar
			// yields 20-pixel filter cells.
			rect.Height -= FilterBarPadding;
			return rect;
		}

		/// <summary>
		/// Despite the name, returns the index of the column whose filter cell contains pt, or -1.
		/// It searches only when AllowColumnSizing is true, which this class ties to FilterBar.
		/// Frozen columns are checked first because DrawFilterBar paints them on top of the
		/// scrolling ones.
		/// </summary>
		internal override int GetRowIndexAtPoint(Point pt)
		{
			if (AllowColumnSizing)
			{
				if (FrozenColumnCount > -1)
				{
					for (int c = 0; c <= FrozenColumnCount; c++)
					{
						C1DisplayColumn col = DisplayColumns2[c];
						if (col != null && col.Visible)
						{
							Rectangle rect = getFilterRect(c);
							if (rect.Contains(pt))
								return c;
						}
					}
				}
				for (int c = GetFirstVisibleColumn(false); c <= GetLastVisibleColumn(false); c++)
				{
					C1DisplayColumn col = DisplayColumns2[c];
					if (col != null && col.Visible)
					{
						if (getFilterRect(c).Contains(pt))
							return c;
					}
				}
			}
			return -1;
		}

		internal override Rectangle GetEditorBounds(Style style)
		{
			Rectangle rect = base.GetEditorBounds(style);
			// With a child grid, the editor in the first visible column starts after the collapse
			// glyph. For example, a 9-pixel glyph shifts the editor 9 pixels right and makes it 9
			// pixels narrower.
			if (HasChildGrid() && CurrentColumn == FindFirstVisibleColumn(0))
			{
				Image glyph = Grid.Glyphs[GlyphType.Collapsed];
				rect.X += glyph.Width;
				rect.Width -= glyph.Width;
			}
			return rect;
		}

		internal override Rectangle GetDropDownBounds()
		{
			// In filter mode the drop-down is placed under the current filter cell, converted to
			// screen coordinates.
			if (filterActive)
				return ToScreenRect(getFilterRect(CurrentColumn));
			return base.GetDropDownBounds();
		}

		/// <summary>
		/// Always the single-cell rectangle, even for merged cells, unlike ComputeCellRect.
		/// </summary>
		internal override Rectangle GetFullCellArea(int row, int col)
		{
			return base.ComputeCellRect(row, col);
		}

		internal override Rectangle ComputeCellRect(int row, int col)
		{
			// A merged cell spans the union of the first and last cells of its cached range,
			// clipped vertically to DataRect. For example, rows 2–4 with row 2 scrolled 10 pixels
			// above DataRect.Top give a rectangle starting at DataRect.Y that is 10 pixels
			// shorter.
			if (!IsMergedCell(row, col))
				return base.ComputeCellRect(row, col);

			CellRange range = GetCachedCellRange(row, col);
			Rectangle first = base.ComputeCellRect(range.RowStart, range.ColStart);
			Rectangle last = base.ComputeCellRect(range.RowEnd, range.ColEnd);
			Rectangle rect = Rectangle.Union(first, last);
			if (rect.Top < DataRect.Top)
			{
				int diff = DataRect.Top - rect.Top;
				rect.Y = DataRect.Y;
				rect.Height -= diff;
			}
			if (rect.Bottom > DataRect.Bottom)
				rect.Height = DataRect.Bottom - rect.Top;
			return rect;
		}

		internal void SetFrozenFilterBounds(Rectangle rect)
		{
			frozenFilterRect = rect;
		}

		/// <summary>
		/// After the base layout, carves the filter bar from the top of DataRect. With
		/// FilterBarHeight 20 the bar is 24 pixels tall. With FilterBarHeight -1 and a 13-pixel
		/// font it is 13 + 3 + 4 = 20 pixels, and DataRect moves down by that amount.
		/// </summary>
		internal override void LayoutSplitBar()
		{
			base.LayoutSplitBar();
			filterBarRect = Rectangle.Empty;
			if (FilterBar)
			{
				filterBarRect = DataRect;
				if (Grid.FilterBarHeight > -1)
					filterBarRect.Height = Grid.FilterBarHeight + FilterBarPadding;
				else
					filterBarRect.Height = FilterStyle.Font.Height + 3 + FilterBarPadding;

				// The frozen area gets its own filter strip of the same height, and FrozenRect
				// shrinks to match so frozen and scrolling rows stay aligned.
				if (FrozenColumnCount > -1)
				{
					frozenFilterRect = FrozenRect;
					frozenFilterRect.Height = filterBarRect.Height;
					FrozenRect.Y += filterBarRect.Height;
					FrozenRect.Height -= filterBarRect.Height;
				}
				DataRect.Y += filterBarRect.Height;
				DataRect.Height -= filterBarRect.Height;
			}
		}

		internal override Rectangle GetRowAreaWithFooter()
		{
			// Extends the row area upward by the filter bar height, so the filter bar counts as
			// part of the row area.
			Rectangle rect = base.GetRowAreaWithFooter();
			if (FilterBar)
			{
				rect.Y -= filterBarRect.Height;
				rect.Height += filterBarRect.Height;
			}
			return rect;
		}
		#endregion

		#region filter bar painting

		/// <summary>
		/// Paints one filter cell. It fills the background, draws the borders around the text area,
		/// then lets DrawCellButton render a button or value items, falling back to plain text.
		/// drawingFilter is set only for the duration of this call.
		/// </summary>
		protected virtual void DrawFilterCell(PaintEventArgs e, int col)
		{
			drawingFilter = true;
			C1DisplayColumn dispCol = DisplayColumns2[col];
			if (dispCol != null && dispCol.Visible)
			{
				Rectangle cellRect = getFilterRect(col);
				Style style = GetCellStyle(dispCol);
				// In right-to-left layout the left and right border widths are swapped, so the
				// borders mirror the cell.
				if (IsRightToLeft)
				{
					int left = style.Borders.Left;
					style.Borders.Left = style.Borders.Right;
					style.Borders.Right = left;
				}
				// The watermark style is used only when the filter text is empty and a watermark
				// exists.
				if (dispCol.DataColumn.FilterText.Length < 1 && dispCol.DataColumn.FilterWatermark.Length > 0)
					style = GetFilterStyle(dispCol);

				using (SolidBrush brush = new SolidBrush(style.BackColor))
				{
					e.Graphics.FillRectangle(brush, cellRect);
				}
				Rectangle textRect = getFilterTextRect(col);
				style.Borders.Draw(e.Graphics, textRect);
				textRect = style.GetCellRectangle(textRect);
				// The borders were just drawn, so they are switched off before the button and text
				// steps use the same style.
				style.Borders.BorderType = BorderTypeEnum.None;
				// The button is shown pressed only on the current column, and only while filter
				// mode is active.
				bool active = filterActive && col == CurrentColumn;
				string text = GetFilterText(dispCol);
				// An empty filter shows the watermark text, aligned to the near side regardless of
				// the column alignment.
				if (text.Length < 1 && dispCol.DataColumn.FilterWatermark.Length > 0)
				{
					text = dispCol.DataColumn.FilterWatermark;
					style.HorizontalAlignment = AlignHorzEnum.Near;
				}
				// DrawCellButton returns true when it has drawn the content itself; only on false
				// is the text block drawn here.
				if (!DrawCellButton(e.Graphics, style, ref textRect, col, 0, text, dispCol.FilterButton, false, dispCol.ButtonAlways, dispCol.ButtonCustomStyle, active, dispCol.m_dataCol.FilterButtonPicture, false, dispCol.m_dataCol.ButtonPictureBackColor, dispCol.m_dataCol.ButtonStretch, dispCol.m_dataCol.ButtonPictureStretch, dispCol.m_dataCol.ButtonPictureAlignment, true))
				{
					style.DrawTextBlock(e.Graphics, textRect, text);
				}
				DrawCellDividers(e, cellRect, dispCol);
			}
			drawingFilter = false;
		}

		private void DrawFilterBar(PaintEventArgs e)
		{
			// Clips to filterBarRect and paints the scrolling columns first. Frozen columns follow
			// with the clip widened to ClientRect, so they paint over anything scrolled beneath
			// them.
			if (FilterBar && ColumnCount > 0)
			{
				using (Region filterRegion = new Region(filterBarRect))
				using (Region oldClip = e.Graphics.Clip)
				{
					// Cleared so DrawCellButton skips data-cell-only behaviour while filter cells
					// are painted.
					drawingDataCells = false;
					e.Graphics.Clip = filterRegion;
					for (int c = GetFirstVisibleColumn(false); c <= GetLastVisibleColumn(false); c++)
						DrawFilterCell(e, c);

					if (FrozenColumnCount > -1)
					{
						e.Graphics.SetClip(ClientRect);
						for (int c = 0; c <= FrozenColumnCount; c++)
							DrawFilterCell(e, c);
					}
					// The selector box at the split's edge and the 3D separator are painted only
					// when at least one column is visible, and with the original clip restored so
					// they fall outside filterBarRect.
					if (VisibleColumnCount2 > 0)
					{
						e.Graphics.Clip = oldClip;
						Rectangle selectorRect = filterBarRect;
						selectorRect.X = ClientRect.X;
						selectorRect.Width = SplitSizeBoxWidth;
						// In right-to-left mode the selector box sits at the right edge of the
						// client area.
						if (RightToLeftMode == RightToLeft.Yes)
							selectorRect.X = ClientRect.Right - selectorRect.Width;
						PaintFilterBar(e.Graphics, selectorRect);
						selectorRect = GetFilterBarBorderBounds();
						ControlPaint.DrawBorder3D(e.Graphics, selectorRect, FilterBorderStyle, Border3DSide.Top | Border3DSide.Bottom);
						drawingDataCells = true;
					}
					e.Graphics.Clip = oldClip;
				}
			}
		}

		/// <summary>
		/// Returns the separator strip just above the data area, which is the bottom padding of the
		/// filter bar. With a Flat border style the strip grows by one pixel: Y = DataRect.Y - 5
		/// and height 5.
		/// </summary>
		internal Rectangle GetFilterBarBorderBounds()
		{
			Rectangle rect = DataRect;
			if (FrozenColumnCount > -1)
				rect = Rectangle.Union(DataRect, FrozenRect);

			int extra = 0;
			if (FilterBorderStyle == Border3DStyle.Flat)
				extra = 1;
			rect.Y -= FilterBarPadding + extra;
			rect.Height = FilterBarPadding + extra;
			// Unless ExtendRightColumn is on, the strip is cut so it ends at the last visible
			// filter cell's right edge, or starts at its left edge in right-to-left mode.
			if (!HasSplitColumns)
			{
				if (!IsRightToLeft)
				{
					Rectangle lastRect = getFilterRect(GetLastVisibleColumn(false));
					if (lastRect.Right < rect.Right)
						rect.Width -= rect.Right - lastRect.Right;
				}
				else
				{
					Rectangle lastRect = getFilterRect(GetLastVisibleColumn(false));
					if (lastRect.Left > rect.Left)
					{
						rect.Width -= lastRect.Left - rect.Left;
						rect.X = lastRect.Left;
					}
				}
			}
			return rect;
		}

		internal override void DrawCell(PaintEventArgs e, int row, int col)
		{
			// For a merged cell, the range is clamped to the visible rows and columns and the
			// paint call is redirected to the range's top-left visible cell. For example, range
			// rows 2–6 with first visible row 4 and a request for row 5 paints row 4, so the block
			// is drawn from its visible start.
			if (col >= 0 && col < DisplayColumns2.Count && IsMergedCell(row, col))
			{
				CellRange range = GetCachedCellRange(row, col);
				range.RowStart = Math.Max(range.RowStart, GetFirstVisibleRow());
				range.RowEnd = Math.Min(range.RowEnd, GetLastVisibleRow());
				range.ColStart = Math.Max(range.ColStart, GetFirstVisibleColumn(false));
				range.ColEnd = Math.Min(range.ColEnd, GetLastVisibleColumn(false));
				if (row > range.RowStart)
					row = range.RowStart;
				if (col > range.ColStart)
					col = range.ColStart;
			}
			base.DrawCell(e, row, col);
		}

		internal override bool IsCurrentColumn(int col)
		{
			// In filter mode no data column is reported as current, so data cells do not show the
			// current-column highlight.
			if (filterActive)
				return false;
			return base.IsCurrentColumn(col);
		}

		internal override void PaintMarquee(PaintEventArgs e)
		{
			if (CurrentColumn < 0 || CurrentColumn >= DisplayColumns2.Count)
				return;

			// In filter mode the marquee is drawn around the current filter cell instead of a data
			// cell, and base.PaintMarquee is skipped. Drawing requires this split to be the active
			// view.
			if (MarqueeActive && IsHostReady && Grid.viewManager.ActiveView == this)
			{
				if (filterActive)
				{
					Rectangle rect = getFilterTextRect(CurrentColumn);
					// The marquee rectangle is clipped to the frozen or scrolling filter area that
					// holds the current column.
					if (CurrentColumn <= FrozenColumnCount)
						rect.Intersect(frozenFilterRect);
					else
						rect.Intersect(filterBarRect);

					MarqueeEnum marquee = FilterBarMarqueeStyle;
					using (Style style = GetCellStyle(DisplayColumns2[CurrentColumn]))
					using (Pen borderPen = new Pen(style.MarqueeBorderColor, 1f))
					using (Pen forePen = new Pen(style.ForeColor, 1f))
					{
						if (marquee == MarqueeEnum.DottedCellBorder || marquee == MarqueeEnum.SolidCellBorder)
						{
							// Cell-border styles shrink by one pixel so the right and bottom edges
							// fall inside the cell.
							rect.Width--;
							rect.Height--;
						}
						else if (marquee == MarqueeEnum.DottedRowBorder)
						{
							// A dotted row border spans from the data area's left edge to the
							// right edge of the current row's last visible cell, clipped at
							// GetLeftBoundary. It is drawn once on a new grid Graphics and again
							// on the paint Graphics.
							Rectangle dataRect = DataRect;
							if (FrozenColumnCount > -1)
								dataRect = Rectangle.Union(DataRect, FrozenRect);
							Rectangle lastCell = GetCellBounds2(CurrentRow, GetLastVisibleColumn(false));
							rect.X = dataRect.X;
							rect.Width = lastCell.Right - dataRect.Left;
							int leftBoundary = GetLeftBoundary();
							if (leftBoundary > rect.X)
							{
								int diff = leftBoundary - rect.X;
								rect.X = leftBoundary;
								rect.Width -= diff;
							}
							using (Graphics g = Grid.CreateGraphics())
							{
								DrawMarqueeBorder(marquee, borderPen, forePen, g, rect);
							}
						}
						DrawMarqueeBorder(marquee, borderPen, forePen, e.Graphics, rect);
						return;
					}
				}
				base.PaintMarquee(e);
			}
		}

		internal override void RefreshCurrentCell()
		{
			// In filter mode, unless the floating editor marquee is used, the marquee is turned
			// off and the filter cell is repainted immediately before the base refresh runs.
			if (filterActive && Marquee != MarqueeEnum.FloatingEditor)
			{
				MarqueeActive = false;
				InvalidateFilterCell(CurrentColumn);
				Update();
			}
			base.RefreshCurrentCell();
		}

		/// <summary>
		/// Draws an L-shaped connector from the expand glyph down to the child grid. For example,
		/// with a 16×16 glyph and a 20-pixel row, rowHeight is 22 and top is 14. The vertical line
		/// runs at x+8 from y+14 to y+36, then turns to x+16, or to the cell's right edge in
		/// right-to-left mode.
		/// </summary>
		internal virtual void DrawCollapseIcon(PaintEventArgs e)
		{
			Color lineColor = ((GaldaTia)Grid).CollapseColor;
			Rectangle cellRect = GetCellStyleRect(CurrentRow, CurrentColumn);
			using (Pen pen = new Pen(lineColor, 1f))
			{
				int rowHeight = GetRowHeight(CurrentRow) + 2;
				int top = ExpandGlyphSize.Height - 2;
				int x = cellRect.X;
				int endX = ExpandGlyphSize.Width;
				if (IsRightToLeft)
				{
					x += cellRect.Width - endX;
					endX = 0;
				}
				e.Graphics.DrawLine(pen, x + ExpandGlyphSize.Width / 2, cellRect.Y + top, x + ExpandGlyphSize.Width / 2, cellRect.Y + rowHeight + top);
				e.Graphics.DrawLine(pen, x + ExpandGlyphSize.Width / 2, cellRect.Y + rowHeight + top, x + endX, cellRect.Y + rowHeight + top);
			}
		}

		protected internal override void ClipDataRect(PaintEventArgs e)
		{
			// While the child grid is open, data painting is clipped to the paint area inside
			// DataRect minus childGridRect, so the connector strip beside the child grid is not
			// painted over.
			if (childGridOpen)
			{
				Rectangle clip = e.ClipRectangle;
				clip.Intersect(DataRect);
				using (Region region = new Region(clip))
				using (Region childRegion = new Region(childGridRect))
				{
					region.Exclude(childRegion);
					e.Graphics.Clip = region;
					return;
				}
			}
			base.ClipDataRect(e);
		}

		protected internal override void OnPaint(PaintEventArgs e)
		{
			// The filter bar is painted before the base content. When the child grid is open, the
			// connector strip is then filled with the current cell's back color and the collapse
			// icon is drawn on top.
			DrawFilterBar(e);
			base.OnPaint(e);
			if (childGridOpen)
			{
				using (SolidBrush brush = new SolidBrush(GetCellStyle(CurrentRow, DisplayColumns2[CurrentColumn], false, false).BackColor))
				{
					e.Graphics.FillRectangle(brush, childGridRect);
				}
				DrawCollapseIcon(e);
			}
		}

		internal override int GetExtraAutoSizeWidth(C1DisplayColumn col)
		{
			// With a child grid, only the first visible column gets extra auto-size width (the
			// collapse glyph width). Every other column gets 0 instead of the base value.
			if (!HasChildGrid())
				return base.GetExtraAutoSizeWidth(col);

			int first = FindFirstVisibleColumn(0);
			if (first >= 0 && DisplayColumns2[first] == col)
				return Grid.Glyphs[GlyphType.Collapsed].Width;
			return 0;
		}

		internal void DrawExpandIcon(Graphics g, Style style, Rectangle rect, bool expanded)
		{
			// Returns without drawing when ShowExpandIcons is off. The style's ForegroundImage is
			// removed for the duration and restored at the end.
			if (!ShowExpandIcons)
				return;

			Image foreImage = style.ForegroundImage;
			style.ForegroundImage = null;
			// The themed path draws an empty text cell as background, then a tree-node glyph in a
			// square rectangle centered vertically. For example, a 16×20 rectangle moves down 2
			// pixels and becomes 16×16.
			if (Grid.flatModeValue == FlatModeEnum.System && ThemedRenderer.IsSupported)
			{
				style.DrawTextCell(g, rect, "");
				Rectangle glyphRect = rect;
				if (glyphRect.Height > glyphRect.Width)
				{
					int diff = glyphRect.Height - glyphRect.Width;
					glyphRect.Y += diff / 2;
					glyphRect.Height = glyphRect.Width;
				}
				Grid.rendererHelper.DrawTreeNode(g, glyphRect, !expanded);
			}
			else
			{
				// A clone is used so that the centering and alignment set for the glyph do not
				// change the caller's style.
				Style glyphStyle = style.CloneStyle();
				Image glyph = null;
				if (expanded)
					glyph = Grid.Glyphs[GlyphType.Collapsed];
				else
					glyph = Grid.Glyphs[GlyphType.Expanded];
				glyphStyle.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;
				glyphStyle.HorizontalAlignment = AlignHorzEnum.Near;
				glyphStyle.DrawImageBlock(g, rect, glyph);
			}
			style.ForegroundImage = foreImage;
		}

		/// <summary>
		/// True only when the child grid is open and the cell is current. DrawCellButton uses this
		/// as the expanded state of the icon.
		/// </summary>
		internal virtual bool IsFilterCellActive(int row, int col)
		{
			bool current = IsCurrentCell(row, col);
			return childGridOpen & current;
		}

		internal override bool DrawCellButton(Graphics g, Style style, ref Rectangle rect, int col, int row, string text, bool showButton, bool buttonOnly, bool buttonAlways, bool customStyle, bool pressed, Image picture, bool showErrorIcon, Color pictureBackColor, Stretch buttonStretch, Stretch pictureStretch, ImageAlignment pictureAlignment, bool forceEnabled)
		{
			bool drawn = false;
			// On data rows that are not add-new rows, the first visible column gets the expand
			// icon when a child grid exists. The icon width is carved from rect, on the right in
			// right-to-left mode, and rect is passed by ref so the caller's text starts after the
			// icon.
			if (ShowExpandIcons && drawingDataCells && col == FindFirstVisibleColumn(0) && HasChildGrid() && !GetColumnWidth(row))
			{
				Rectangle iconRect = rect;
				iconRect.Width = ExpandGlyphSize.Width;
				if (IsRightToLeft)
				{
					rect.Width -= iconRect.Width;
					iconRect.X = rect.X + rect.Width;
				}
				else
				{
					rect.X += iconRect.Width;
					rect.Width -= iconRect.Width;
				}
				bool expanded = IsFilterCellActive(row, col);
				DrawExpandIcon(g, style, iconRect, expanded);
			}

			C1DataColumn dataCol = DisplayColumns2[col].m_dataCol;
			ValueItems items = dataCol.ValueItems;
			// Columns whose value items use radio buttons or checkboxes, or that translate values,
			// are drawn by ValueItems. This branch always returns true, so the caller never draws
			// plain text for them.
			if (items != null && (items.Presentation == PresentationEnum.RadioButton || items.Presentation == PresentationEnum.CheckBox || items.Translate))
			{
				// While filter mode is active, buttons on data cells are hidden unless
				// ButtonAlways is set.
				if (filterActive && drawingDataCells && !buttonAlways)
					showButton = false;

				if (showButton | buttonOnly)
				{
					string buttonText = text;
					// With translation on, the button shows the translated display value when that
					// value is a string.
					if (items.Translate)
					{
						ValueItem item = items.TranslateValue(buttonText);
						if (item != null && item.DisplayValue is string)
							buttonText = item.DisplayValue.ToString();
					}
					drawn = base.DrawCellButton(g, style, ref rect, col, row, buttonText, showButton, buttonOnly, buttonAlways, customStyle, pressed, picture, showErrorIcon, pictureBackColor, buttonStretch, pictureStretch, pictureAlignment, false);
					if (drawn & buttonOnly)
						return true;
				}
				// When the column's filter drop-down is active, filter cells show only the button
				// and no value items.
				if (dataCol.IsFilterDropdownActive && drawingFilter)
					return drawn;

				// An empty checkbox value is passed to ValueItems.Draw as the text
				// "INDETERMINATE".
				if (items.Presentation == PresentationEnum.CheckBox && text == "")
					text = "INDETERMINATE";

				Rectangle errorRect = rect;
				int errorWidth = 0;
				int offset = 0;
				// Room is made for the error icon on the left. For example, a 16-pixel icon shifts
				// rect 16 pixels right and passes an offset of -8. The icon's background is
				// painted in that strip after the items.
				if (showErrorIcon)
				{
					errorWidth = Grid.errorIcon.Width;
					rect.X += errorWidth;
					rect.Width -= errorWidth;
					offset = -errorWidth / 2;
				}
				bool drawItems = true;
				// Translated columns that are neither radio nor checkbox pass drawItems false to
				// ValueItems.Draw.
				if (items.Translate && items.Presentation != PresentationEnum.RadioButton && items.Presentation != PresentationEnum.CheckBox)
					drawItems = false;

				// Items are drawn enabled when forceEnabled is set, the cell is editable, or the
				// column does not show read-only cells as disabled.
				items.Draw(g, text, rect, style, forceEnabled || CanEditCell(col, style) || !DisplayColumns2[col].ShowReadOnlyAsDisabled, offset, drawItems, drawingFilter);
				if (showErrorIcon)
				{
					errorRect.Width = errorWidth;
					DrawButtonBackground(g, style, errorRect);
				}
				return true;
			}

			// The plain path applies the same button hiding as the value-items branch, then
			// delegates, always with forceEnabled false.
			if (filterActive && drawingDataCells && !buttonAlways)
				showButton = false;
			drawn = base.DrawCellButton(g, style, ref rect, col, row, text, showButton, buttonOnly, buttonAlways, customStyle, pressed, picture, showErrorIcon, pictureBackColor, buttonStretch, pictureStretch, pictureAlignment, false);
			return drawn;
		}
		#endregion

		#region merged cells

		protected internal virtual bool shouldMerge(string str, int row, int col, int delta)
		{
			// True only when the row at row + delta exists, is a data row, and its value as text
			// equals str.
			int index = row + delta;
			if (index < 0 || index >= Rows2.Count)
				return false;
			if (Rows2[index].RowType != RowTypeEnum.DataRow)
				return false;
			return GetData(row + delta, DisplayColumns2[col], -1).ToString() == str;
		}

		protected internal override void OnDisplayColumnChanged(C1DisplayColumn.ColumnChangedEnum what, C1DisplayColumn dc)
		{
			// Ignores columns not in this split. Merge and ColumnStyle changes clear the merge
			// cache, because cached ranges may no longer apply.
			if (DisplayColumns2.IndexOf(dc) < 0)
				return;
			if (what == C1DisplayColumn.ColumnChangedEnum.Merge || what == C1DisplayColumn.ColumnChangedEnum.ColumnStyle)
				mergeRangeCache.Clear();
			base.OnDisplayColumnChanged(what, dc);
		}

		/// <summary>
		/// Grows a one-cell range up and down while neighbouring rows hold the same text. For
		/// example, values A,A,B,B,B,C in rows 0–5 give rows 2–4 for row 3. Unbound error logging
		/// is off during the scan and switched back on before returning.
		/// </summary>
		protected virtual CellRange OnGetCellRange(int row, int col)
		{
			Grid.logUnboundErrors = false;
			string value = GetData(row, DisplayColumns2[col], -1).ToString();
			CellRange range = new CellRange(row, col);
			while (range.RowStart > 0 && shouldMerge(value, range.RowStart, col, -1))
				range.RowStart--;

			int lastRow = RowCount2 - 1;
			while (range.RowEnd < lastRow && shouldMerge(value, range.RowEnd, col, 1))
				range.RowEnd++;

			// With Restricted merge, a multi-row range is intersected with the left column's range
			// (computed recursively), so a merge never crosses a boundary in the column to its
			// left.
			if (range.RowStart != range.RowEnd && col > FindFirstVisibleColumn(0) && IsMergedCell(range.RowStart, col - 1) && DisplayColumns2[col].Merge == ColumnMergeEnum.Restricted)
			{
				CellRange leftRange = OnGetCellRange(row, col - 1);
				range.RowEnd = Math.Min(range.RowEnd, leftRange.RowEnd);
				range.RowStart = Math.Max(range.RowStart, leftRange.RowStart);
			}
			Grid.logUnboundErrors = true;
			return range;
		}

		internal CellRange GetCachedCellRange(int row, int col)
		{
			CellRange range;
			Point key = new Point(row, col);
			// A null lookup is treated as not cached. The range is then computed and stored under
			// Point(row, col).
			object cached = mergeRangeCache[key];
			if (cached != null)
			{
				range = (CellRange)cached;
			}
			else
			{
				range = OnGetCellRange(row, col);
				mergeRangeCache[key] = range;
			}
			return range;
		}

		internal override bool ShouldHighlightCell(int row, int col)
		{
			// True only for a merged cell whose multi-row range contains the cell and also
			// contains any selected row, so the whole merged block shows as selected.
			if (!IsMergedCell(row, col))
				return false;
			CellRange range = GetCachedCellRange(row, col);
			if (range.IsSingleCell() || !range.ContainsCell(row, col))
				return false;
			for (int i = 0; i < Grid.selectedRows.Count; i++)
			{
				if (range.ContainsCell(Grid.selectedRows[i], col))
					return true;
			}
			return false;
		}

		internal virtual bool IsMergedCell(int row, int col)
		{
			// The row is ignored; a cell is merged when its column index is valid and the column's
			// Merge setting is not None.
			int count = ColumnCount;
			if (count == 0 || col >= count || col < 0)
				return false;
			return DisplayColumns2[col].Merge != ColumnMergeEnum.None;
		}

		internal override bool IsCurrentCell(int row, int col)
		{
			if (CurrentColumn == col)
			{
				// For a merged column, every cell in the range holding CurrentRow counts as
				// current, so the merged block behaves as one cell.
				if (!IsMergedCell(row, col))
					return base.IsCurrentCell(row, col);
				CellRange range = GetCachedCellRange(row, col);
				if (CurrentRow >= range.RowStart && CurrentRow <= range.RowEnd)
					return true;
			}
			return false;
		}
		#endregion

		#region filtering

		internal override bool CanFocusRow(int row)
		{
			// Focus into the filter row is allowed during the transition click and for as long as
			// filter mode is active.
			if (filterRowFocus || filterActive)
				return true;
			return base.CanFocusRow(row);
		}

		internal override void SetCurrentCell(int row, int col, bool invalidate = true)
		{
			int oldCol = CurrentColumn;
			// allowFilterExit is false only when filter mode is active and the column does not
			// change. Both the new and the previous filter cells are repainted afterwards.
			allowFilterExit = !filterActive || filterActive && !(col == CurrentColumn);
			base.SetCurrentCell(row, col, true);
			allowFilterExit = true;
			if (filterActive)
			{
				InvalidateFilterCell(col);
				InvalidateFilterCell(oldCol);
			}
		}

		internal string GetFilterString()
		{
			return BuildFilterString(0, null);
		}

		internal string GetFilterStringFor(C1DataColumn col)
		{
			return BuildFilterString(0, col);
		}

		internal string GetFilterStringAtLevel(int level)
		{
			return BuildFilterString(level, null);
		}

		private bool HasFilterCondition(C1DataColumn col)
		{
			// True when the column has a data field and either filter text or a locked translated
			// filter. Separately, when this split has no filter bar, a non-null ActiveFilter also
			// counts.
			return col.DataField.Length > 0 && (col.FilterText.Length > 0 || col.HasTranslatedValues && col.IsFilterLocked) || !FilterBar && col.ActiveFilter != null;
		}

		/// <summary>
		/// Adds a condition for each column at the given level that has a filter condition,
		/// optionally limited to onlyCol, and returns the combined text from FilterBuilder.
		/// </summary>
		internal string BuildFilterString(int level, C1DataColumn onlyCol)
		{
			FilterBuilder builder = new FilterBuilder(Grid as GaldaTia);
			for (int i = 0; i < ColumnCount; i++)
			{
				C1DisplayColumn dispCol = DisplayColumns2[i];
				if (dispCol.m_dataCol.Level == level)
				{
					C1DataColumn dataCol = dispCol.m_dataCol;
					if (onlyCol == null || onlyCol == dataCol)
					{
						if (HasFilterCondition(dataCol))
							builder.AppendColumnFilter(dispCol);
					}
				}
			}
			return builder.ToString();
		}

		/// <summary>
		/// Copies filter state into the current column's FilterText and MultiSelectKey. While
		/// editing in filter mode the source is the editor text. Otherwise it is the column's
		/// FilterStrategy, and when neither applies the text is cleared only if clearIfUnused is
		/// set.
		/// </summary>
		internal void SyncFilterText(bool clearIfUnused = false, bool fromColumn = false)
		{
			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
			if (filterActive && IsEditing)
			{
				// fromColumn pushes the column's FilterText back into the editor, unless the
				// editor text is already changing.
				if (fromColumn && !EditorTextChanging)
					ActiveEditor.Text = dataCol.FilterText;

				// Checkbox columns are skipped here unless their filter drop-down is active;
				// HandleCheckBoxClick sets their text directly.
				if (dataCol.ValueItems.Presentation != PresentationEnum.CheckBox || dataCol.IsFilterDropdownActive)
				{
					string actualText = ActiveEditor.Text;
					SelectableEntry[] entries = dataCol.columnStyles;
					SelectableEntry[] matches;
					if (entries == null)
						matches = null;
					else
						matches = entries.Where(v => actualText.Contains(v.Value) && !string.IsNullOrEmpty(v.Value)).ToArray();

					if (matches != null && matches.Length != 0)
					{
						// The key escapes separators inside matched values. For example, with
						// separator ',' an entry "x,y" becomes x, then SeparatorReplacement, then
						// y, so the separator in the key splits only between values.
						string key = actualText;
						string separator = dataCol.FilterSeparator.ToString();
						foreach (SelectableEntry entry in matches)
						{
							string escaped = entry.Value.Replace(separator, dataCol.SeparatorReplacement);
							key = key.Replace(entry.Value, escaped);
						}
						dataCol.SetFilterText(actualText);
						dataCol.MultiSelectKey = key;
						return;
					}
					dataCol.SetFilterText(ActiveEditor.Text);
					dataCol.MultiSelectKey = ActiveEditor.Text;
				}
			}
			else
			{
				// A strategy that can edit supplies the values, which are joined with the
				// separator. For example, x and y give "x,y", and the key escapes separators
				// inside each value.
				if (dataCol.FilterStrategy != null && dataCol.FilterStrategy.CanEdit)
				{
					List<object> values = new List<object>();
					dataCol.FilterStrategy.SetFilterItems(values);
					string text = "";
					string key = "";
					string separator = dataCol.FilterSeparator.ToString();
					foreach (object value in values)
					{
						if (text != "")
						{
							text += dataCol.FilterSeparator.ToString();
							key += dataCol.FilterSeparator.ToString();
						}
						text += value.ToString();
						key += value.ToString().Replace(separator, dataCol.SeparatorReplacement);
					}
					dataCol.SetFilterText(text);
					dataCol.MultiSelectKey = key;
					return;
				}
				if (clearIfUnused)
				{
					dataCol.SetFilterText("");
					dataCol.MultiSelectKey = "";
				}
			}
		}

		/// <summary>
		/// The current column's FilterKeys, except that Alt or Control alone count as None. The
		/// result is None when there is no valid current column.
		/// </summary>
		internal Keys CurrentFilterKeys
		{
			get
			{
				if (CurrentColumn >= 0 && CurrentColumn < DisplayColumns2.Count)
				{
					C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
					if (dataCol.FilterKeys == Keys.Alt || dataCol.FilterKeys == Keys.Control)
						return Keys.None;
					return dataCol.FilterKeys;
				}
				return Keys.None;
			}
		}

		internal override void HandleKeyChar(char c)
		{
			bool apply = true;
			// Modifiers are removed, and the remaining key code's numeric value is compared as a
			// character. For example, Keys.Enter (13) matches '\r'. With no key set, every
			// character applies the filter.
			Keys keyCode = CurrentFilterKeys & ~(Keys.Shift | Keys.Control | Keys.Alt);
			if (keyCode != Keys.None)
				apply = Convert.ToChar(keyCode) == c;
			if (apply)
				ResetTopBottomRow2(false, false);
		}

		/// <summary>
		/// Applies the filter. FilterChange is raised after the column text is synced and before
		/// the level-0 filter string is passed to Grid.ApplyFilter.
		/// </summary>
		internal override void ResetTopBottomRow2(bool clearIfUnused = false, bool fromColumn = false)
		{
			base.ResetTopBottomRow2(false, false);
			SyncFilterText(clearIfUnused, fromColumn);
			Grid.RaiseFilterChange(EventArgs.Empty);
			string filter = GetFilterString();
			Grid.ApplyFilter(filter);
		}

		internal override void ResetColumn(C1DataColumn col, bool fromColumn = false)
		{
			// Repaints the filter cell of the reset column, then re-applies the filter.
			base.ResetColumn(col, false);
			C1DisplayColumn dispCol = DisplayColumns2[col];
			InvalidateFilterCell(DisplayColumns2.IndexOf(dispCol));
			ResetTopBottomRow2(false, fromColumn);
		}

		internal override Rectangle GetDataBounds()
		{
			// In filter mode the editable data area is the filter bar.
			if (filterActive)
				return filterBarRect;
			return base.GetDataBounds();
		}

		internal override void UpdateFloatingEditor(bool force = false)
		{
			// Skipped while filter mode is active, while filter mode is being entered (savedPos),
			// or when edit mode is unavailable.
			if (filterActive || savedPos || !IsEditModeAvailable)
				return;
			base.UpdateFloatingEditor(force);
		}

		internal override void FinishCellEdit()
		{
			// After the base finishes editing in filter mode, the marquee is restored on the
			// filter cell. reentrance blocks nested calls.
			if (reentrance)
				return;
			reentrance = true;
			base.FinishCellEdit();
			if (filterActive)
			{
				MarqueeActive = true;
				InvalidateFilterCell(CurrentColumn);
			}
			reentrance = false;
		}

		internal override bool IsCurrentCellEditable()
		{
			// Filter cells count as editable regardless of the column's own editability.
			if (filterActive)
				return true;
			return base.IsCurrentCellEditable();
		}

		internal override bool HandleKeyPress(char c, bool fromMouse, bool selectAll)
		{
			bool handled = true;
			// In filter mode a key press starts editing the current filter cell. Escape (27)
			// returns false, as does a refused BeginEditWithChar. skipDone keeps the drop-down
			// auto-open from triggering CommitEdit.
			if (IsEditModeAvailable && filterActive)
			{
				if (c == 27)
					return false;
				if (!BeginEditWithChar(c))
					return false;

				Rectangle rect = InitializeLayout();
				C1DisplayColumn dispCol = DisplayColumns2[CurrentColumn];
				string text = GetFilterText(dispCol);
				StartCellEdit(GetCellStyle(dispCol), rect, text, c, fromMouse, "", dispCol, false);
				skipDone = true;
				AutoOpenDropDown(dispCol, c, c);
				skipDone = false;
			}
			else
			{
				handled = base.HandleKeyPress(c, fromMouse, selectAll);
			}
			return handled;
		}

		protected internal override bool ExitEdit()
		{
			// A successful exit clears the merge cache, because the edited value may join or split
			// merged ranges.
			bool exited = base.ExitEdit();
			if (exited)
				mergeRangeCache.Clear();
			return exited;
		}

		protected internal bool ExitEdit(bool disableCellEvents)
		{
			// Same cache clearing as ExitEdit(); the disableCellEvents argument is not used.
			bool exited = base.ExitEdit();
			if (exited)
				mergeRangeCache.Clear();
			return exited;
		}

		internal string GetFilterText(C1DisplayColumn col)
		{
			return col.m_dataCol.FilterText;
		}

		internal override void RefreshCurrentCell2()
		{
			if (DisplayColumns2.Count == 0)
				return;
			// In filter mode only the current filter cell is repainted, and the base refresh is
			// skipped.
			if (filterActive)
			{
				InvalidateFilterCell(CurrentColumn);
				return;
			}
			base.RefreshCurrentCell2();
		}

		internal override void InvalidateColumn(int col)
		{
			InvalidateFilterCell(col);
			base.InvalidateColumn(col);
		}

		internal void InvalidateFilterCell(int col)
		{
			// Row-wide marquee styles repaint the whole filter bar rather than one cell.
			if (Marquee2 == MarqueeEnum.HighlightRow || Marquee2 == MarqueeEnum.HighlightRowRaiseCell || Marquee2 == MarqueeEnum.DottedRowBorder)
			{
				InvalidateFilterBar();
				return;
			}
			Rectangle rect = getFilterRect(col);
			InvalidateRect(rect);
		}

		internal void InvalidateFilterBar()
		{
			// Covers the full bar width from the split's left edge plus the selector box, or plus
			// the vertical bar in right-to-left mode, minus the padding strip.
			Rectangle rect = filterBarRect;
			rect.X = ClientBounds.Left;
			if (RightToLeftMode == RightToLeft.No)
				rect.X += SplitSizeBoxWidth;
			else if (VerticalBar.Visible)
				rect.X += VerticalBar.Width;
			rect.Height -= FilterBarPadding;
			InvalidateRect(rect);
		}

		protected internal override bool ShouldExit()
		{
			return allowFilterExit;
		}

		protected internal override void RepositionEditor()
		{
			// While editing a filter cell, the X of CursorPoint is compared as a column index. A
			// frozen or visible column gets the normal layout; otherwise the editor receives an
			// empty-width rectangle 16 pixels high.
			if (IsEditing && filterActive)
			{
				Rectangle rect = Rectangle.Empty;
				if (IsFrozenColumn(CursorPoint.X) || CursorPoint.X >= GetFirstVisibleColumn(false) && CursorPoint.X <= GetLastVisibleColumn(false))
					rect = InitializeLayout();
				else
					rect.Height = 16;
				ActiveEditor.C1EditorUpdateBounds(rect);
				return;
			}
			base.RepositionEditor();
		}

		private bool IsFrozenColumn(int col)
		{
			// True for column indices up to and including the last frozen column.
			return FrozenColumnCount >= col;
		}

		/// <summary>
		/// Enters filter mode. The current edit must exit and any pending changes must commit; if
		/// either fails, filter mode is not entered. savedPos suppresses floating-editor updates
		/// during the switch.
		/// </summary>
		private void doFilterStart(bool notify = true)
		{
			bool wasActive = FilterActive;
			savedPos = true;
			if (ExitEdit())
			{
				if (Grid.HasPendingChanges() && !Grid.CommitCurrentEdit(true))
				{
					savedPos = false;
					return;
				}

				filterActive = true;
				MarqueeActive = true;
				InvalidateCell(CurrentRow, CurrentColumn);
				// Entering from a dotted-row-border marquee also repaints the data row that loses
				// the marquee.
				if (!wasFilterActive && Marquee == MarqueeEnum.DottedRowBorder)
					InvalidateRow2(CurrentRow);
				InvalidateFilterCell(CurrentColumn);
				if (notify)
					NotifyRowColChange(wasActive ? 0 : CurrentRow, CurrentColumn);
			}
			savedPos = false;
		}

		internal override void OnLayoutChanged()
		{
			// Layout changes, and the many callers that use this to leave the filter bar, end
			// filter mode without keeping it active.
			ExitFilterMode(false);
		}

		internal void ExitFilterMode(bool keepActive)
		{
			// Records the state first so callers can check whether filter mode was on. With
			// keepActive true the editor is closed and cells repainted but filterActive stays set.
			wasFilterActive = filterActive;
			if (filterActive)
			{
				allowFilterExit = true;
				if (ActiveEditor != null && ActiveEditor.Visible)
				{
					LayoutSuspended = false;
					ExitEdit();
				}
				filterActive = keepActive;
				MarqueeActive = true;
				InvalidateFilterCell(CurrentColumn);
				InvalidateCell(CurrentRow, CurrentColumn);
				UpdateFloatingEditor(false);
			}
			// A row/column change is notified only when filter mode really ended and the current
			// row equals the row recorded when leaving.
			if (wasFilterActive && !FilterActive && oldFilterRow == CurrentRow)
				NotifyRowColChange(CurrentRow, CurrentColumn);
		}

		protected virtual bool filterColumnAt(Point p, out int col)
		{
			return HitTestColumn(p, out col);
		}

		internal bool TryGetFilterColumn(Point pt, out int col)
		{
			// col is -1 unless pt lies in the scrolling or frozen filter area and filterColumnAt
			// finds a column there.
			col = -1;
			return (filterBarRect.Contains(pt) || FrozenColumnCount > -1 && frozenFilterRect.Contains(pt)) && filterColumnAt(pt, out col);
		}

		internal override PointAtEnum HitTest(int x, int y)
		{
			// Either filter area reports AtFilterBar before the base hit test runs.
			if (filterBarRect.Contains(x, y) || frozenFilterRect.Contains(x, y))
				return PointAtEnum.AtFilterBar;
			return base.HitTest(x, y);
		}

		internal override bool ClickButtonAt(Point pt)
		{
			// In filter mode only the filter button counts. Clicking it raises FilterButtonClick
			// and toggles the drop-down when one exists; any other point returns false without
			// calling the base.
			if (filterActive)
			{
				if (IsPointOnButton(pt))
				{
					Grid.RaiseFilterButtonClick(new ColEventArgs(CurrentColumn, DisplayColumns2[CurrentColumn]));
					if (HasCombo())
					{
						if (IsDropDownOpen)
							CloseDropDown(false);
						else
							OpenDropDown(true);
					}
					return true;
				}
				return false;
			}
			return base.ClickButtonAt(pt);
		}

		internal override bool IsPointOnButton(Point pt)
		{
			Rectangle rect = filterBarRect;
			if (FrozenColumnCount > -1)
				rect = Rectangle.Union(filterBarRect, frozenFilterRect);

			if (FilterBar && rect.Contains(pt))
			{
				// Inside the filter areas, the button is the rightmost VerticalScrollBarWidth
				// pixels of the current column's padded filter cell. For example, with a 17-pixel
				// width the last 17 pixels count. Columns without a filter button return false.
				if (!DisplayColumns2[CurrentColumn].FilterButton)
					return false;
				rect = getFilterRect(CurrentColumn);
				rect = FilterStyle.GetCellRectangle(rect);
				rect.X = rect.Right - SystemInformation.VerticalScrollBarWidth;
				rect.Width = SystemInformation.VerticalScrollBarWidth;
				if (rect.Contains(pt))
					return true;
				return false;
			}
			return base.IsPointOnButton(pt);
		}

		private bool IsActiveFilterPoint(Point pt)
		{
			int col;
			// True only for a point in the current column's filter cell while filter mode is
			// active.
			if (TryGetFilterColumn(pt, out col) && col == CurrentColumn && filterActive)
				return true;
			return false;
		}

		internal override bool HandleCheckBoxClick(Point pt, bool force)
		{
			// In filter mode, checkbox filters cycle "" → True → False → "" on each hit, or on
			// force. Translated values are first mapped to their display text. Non-checkbox
			// columns return false.
			if (!filterActive)
				return base.HandleCheckBoxClick(pt, force);

			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
			if (dataCol.ValueItems.Presentation == PresentationEnum.CheckBox)
			{
				if (!ValidateColumn(false))
					return false;

				Style style = GetCellStyle(DisplayColumns2[CurrentColumn]);
				Rectangle rect = getFilterRect(CurrentColumn);
				using (Graphics g = Grid.CreateGraphics())
				{
					if (force || dataCol.ValueItems.CheckBoxHitTest(pt, rect, g, style, 0))
					{
						ValueItems items = dataCol.ValueItems;
						string text = dataCol.FilterText;
						if (dataCol.HasTranslatedValues)
						{
							ValueItem item = items.TranslateValue(text);
							if (item != null)
								text = item.DisplayValue.ToString();
						}
						if (text == "")
							text = true.ToString();
						else if (text == true.ToString())
							text = false.ToString();
						else
							text = "";
						dataCol.FilterText = text;
						// skipDone makes CommitEdit return at once, so the new text is not
						// re-applied through CommitEdit.
						skipDone = true;
						CommitEdit(true);
						skipDone = false;
						InvalidateFilterCell(CurrentColumn);
					}
				}
				return true;
			}
			return false;
		}

		internal override bool TryHandleEditClick(Point pt)
		{
			// Clicking the expand glyph in the first visible column of a data row toggles the
			// child grid: AllowsEdit closes it, ShowChildGrid opens it. Any other click while it
			// is open tries to close it.
			if (IsBusy() && HasChildGrid() && !GetColumnWidth(CurrentRow))
			{
				Rectangle rect = GetCellStyleRect(CurrentRow, FindFirstVisibleColumn(0));
				if (IsRightToLeft)
				{
					rect.X += rect.Width - ExpandGlyphSize.Width;
					rect.Width = ExpandGlyphSize.Width;
				}
				else
				{
					rect.Width = ExpandGlyphSize.Width;
				}
				if (rect.Contains(pt))
				{
					if (childGridOpen)
						AllowsEdit();
					else
						ShowChildGrid();
					return true;
				}
				if (childGridOpen)
					AllowsEdit();
			}
			int col = -1;
			// In filter mode, clicks outside the filter cells are not handled as edit clicks.
			if (filterActive && !TryGetFilterColumn(pt, out col))
				return false;
			return base.TryHandleEditClick(pt);
		}

		internal override void OnCellChanging(int row, int col)
		{
			// Records the row and leaves filter mode when focus may move to the row, which is
			// always the case while filter mode is active.
			if (CanFocusRow(col))
			{
				oldFilterRow = row;
				OnLayoutChanged();
			}
		}

		/// <summary>
		/// Routes a click in an active split. Pressed-button clicks that are not on the active
		/// filter button go to the base. A filter click while footers overlap the filter bar leaves
		/// filter mode. A click on the active filter cell edits it, and a click on another filter
		/// cell enters filter mode there.
		/// </summary>
		internal override void HandleCellClick(Point pt)
		{
			if (!IsActive)
				return;

			if (filterActive && MouseButtonState != ButtonState.Normal)
			{
				if (!IsActiveFilterPoint(pt) || !IsPointOnButton(pt))
				{
					base.HandleCellClick(pt);
					return;
				}
			}
			int col = -1;
			// When the footer overlaps the filter bar, a filter-area click only ends filter mode.
			if (FilterBar && TryGetFilterColumn(pt, out col) && ColumnFooters && FooterRect.IntersectsWith(filterBarRect))
			{
				RefreshSelectionState();
				ExitFilterMode(false);
				return;
			}
			if (filterActive && IsActiveFilterPoint(pt))
			{
				RefreshSelectionState();
				CellNavigator.ClearSelection();
				// The button is tried first, then the checkbox; otherwise editing starts with
				// '\0', opened from the mouse with the text selected.
				if (!ClickButtonAt(pt) && !HandleCheckBoxClick(pt, false))
					HandleKeyPress('\0', true, true);
				return;
			}
			if (FilterBar && TryGetFilterColumn(pt, out col))
			{
				if (Grid.viewManager.ActiveView != this)
					Grid.viewManager.SetActiveView(this);

				// savedPos and filterRowFocus stay set until the new column is selected, so focus
				// and editor updates do not fight the transition.
				savedPos = filterRowFocus = true;
				bool pendingAdd = Grid.isAddingNew && Grid.HasPendingChanges();
				ExitFilterMode(true);
				// If filter mode was not already on and a new row is pending, it must be committed
				// first; on failure the click is dropped.
				if (!wasFilterActive & pendingAdd && !Grid.MoveToRowAndCommit(CurrentRow))
				{
					savedPos = filterRowFocus = false;
					return;
				}
				doFilterStart(false);
				int oldCol = CurrentColumn;
				int oldRow = CurrentRow;
				SelectColumn(col, false);
				NotifyRowColChange(oldRow, oldCol);
				InvalidateCell(CurrentRow, CurrentColumn);
				InvalidateFilterCell(CurrentColumn);
				// Without a floating editor the button press is tried now. With one, the click is
				// handled after the flags are reset, like a click on the active filter cell.
				if (Marquee2 != MarqueeEnum.FloatingEditor)
					ClickButtonAt(pt);
				savedPos = filterRowFocus = false;
				if (Marquee2 == MarqueeEnum.FloatingEditor)
				{
					RefreshSelectionState();
					CellNavigator.ClearSelection();
					if (!ClickButtonAt(pt) && !HandleCheckBoxClick(pt, false))
						HandleKeyPress('\0', true, true);
				}
			}
			else
			{
				base.HandleCellClick(pt);
			}
		}

		internal override void HandleMouseDown(MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			int col;
			// A press on a filter button records CellClickPoint as (0, column), sets the flat
			// button state and repaints before any base handling.
			if (TryGetFilterColumn(pt, out col) && IsPointOnButton(pt))
			{
				CellClickPoint = new Point(0, col);
				MouseButtonState = ButtonState.Flat;
				InvalidateFilterCell(CurrentColumn);
				RegisterView();
				return;
			}
			if (!filterActive)
			{
				base.HandleMouseDown(e);
				return;
			}
			// In filter mode the base mouse handling runs only if an open child grid can be
			// closed.
			if (HasChildGrid() && childGridOpen && !AllowsEdit())
				return;
			base.HandleMouseDown(e);
		}

		internal override void HandleMouseUp(MouseEventArgs e)
		{
			if (DisplayColumns2.Count > 0)
			{
				Point pt = new Point(e.X, e.Y);
				// Releasing over the button returns it to the normal state and repaints the filter
				// cell.
				if (IsPointOnButton(pt) && MouseButtonState != ButtonState.Normal)
				{
					MouseButtonState = ButtonState.Normal;
					InvalidateFilterCell(CurrentColumn);
				}
			}
			base.HandleMouseUp(e);
		}

		protected internal override void CheckMousePoint(Point p)
		{
			if (filterBarRect.Contains(p))
			{
				// Hot tracking for filter buttons applies only in system flat mode. The previous
				// hot cell is repainted when the mouse moves to another column or leaves the bar.
				if (UseSystemFlatMode)
				{
					int col = -1;
					if (TryGetFilterColumn(p, out col))
					{
						if (preHit != col && preHit != -1)
							ShowFilterButton(preHit, false);
						preHit = col;
					}
					if (!ShowFilterButton(col, true))
						preHit = -1;
				}
			}
			else if (preHit != -1)
			{
				ShowFilterButton(preHit, false);
				preHit = -1;
			}
			base.CheckMousePoint(p);
		}

		/// <summary>
		/// For hot=true, repaints only when the column has a non-normal value presentation or an
		/// always-visible filter button, and returns whether it did. For hot=false it always
		/// repaints.
		/// </summary>
		internal bool ShowFilterButton(int col, bool hot)
		{
			if (col < 0)
				return false;

			bool repaint = true;
			if (hot)
			{
				C1DisplayColumn dispCol = DisplayColumns2[col];
				repaint = dispCol.DataColumn.ValueItems.Presentation != PresentationEnum.Normal;
				repaint = repaint || dispCol.FilterButton && dispCol.ButtonAlways;
			}
			if (repaint)
				InvalidateFilterCell(col);
			return repaint;
		}

		internal override void RefreshCurrentCell3()
		{
			// An open child grid is closed first. In filter mode the marquee is restored on the
			// filter cell before the base refresh.
			if (childGridOpen)
				AllowsEdit();
			if (filterActive)
			{
				MarqueeActive = true;
				InvalidateFilterCell(CurrentColumn);
			}
			base.RefreshCurrentCell3();
		}

		internal override void MoveToCurrentCell()
		{
			base.MoveToCurrentCell();
			if (childGridOpen)
				AllowsEdit();
			if (filterActive)
				InvalidateFilterCell(CurrentColumn);
		}

		internal override bool TryEndEdit()
		{
			if (!base.TryEndEdit())
				return false;
			// After a successful base end-edit, filter mode is left.
			if (filterActive)
			{
				OnLayoutChanged();
				InvalidateFilterCell(CurrentColumn);
			}
			return true;
		}

		internal override void OnVerticalScroll(ScrollEventArgs e)
		{
			// Scrolling happens only once an open child grid has closed; a cancelled close blocks
			// it.
			if (AllowsEdit())
				base.OnVerticalScroll(e);
		}

		internal override void OnHorizontalScroll(ScrollEventArgs e)
		{
			if (AllowsEdit())
				base.OnHorizontalScroll(e);
		}

		internal override void HandleKeyPress(KeyPressEventArgs e)
		{
			// In filter mode, Enter is passed to the base and the marquee returns once editing has
			// ended. Backspace or a selection sets DeleteHandled. Other keys are not passed to the
			// base, and with FilterKeys set they go to HandleKeyChar.
			if (filterActive)
			{
				if (e.KeyChar == '\r')
				{
					base.HandleKeyPress(e);
					if (!IsEditing)
						MarqueeActive = true;
					InvalidateFilterCell(CurrentColumn);
					return;
				}
				if (e.KeyChar == '\b')
					DeleteHandled = true;
				if (ActiveEditor != null && ActiveEditor.SelectedText.Length > 0)
					DeleteHandled = true;
				if (CurrentFilterKeys != Keys.None)
				{
					HandleKeyChar(e.KeyChar);
					return;
				}
			}
			else
			{
				base.HandleKeyPress(e);
			}
		}

		internal override void HandleKeyDown(KeyEventArgs e)
		{
			Keys keyCode = e.KeyData;
			bool alt = (keyCode & Keys.Alt) != 0;
			keyCode &= ~(Keys.Shift | Keys.Control | Keys.Alt);
			// Alt+Left moves focus to the linked grid when all its views are valid. Alt+Right in
			// the first visible column opens the child grid.
			if (keyCode == Keys.Left)
			{
				if (alt)
				{
					GaldaTia grid = Grid as GaldaTia;
					if (grid != null && grid.linkedGrid != null)
					{
						grid = grid.linkedGrid;
						if (grid.viewManager.AllViewsValid())
							grid.Focus();
						return;
					}
				}
			}
			else if (keyCode == Keys.Right)
			{
				if (alt && CurrentColumn == FindFirstVisibleColumn(0) && HasChildGrid())
				{
					ShowChildGrid();
					return;
				}
			}
			base.HandleKeyDown(e);
		}

		internal override void MoveDown()
		{
			if (HandleDropDownKey(Keys.Down))
				return;

			// Down from the filter bar leaves filter mode and moves to the first visible row.
			// oldFilterRow is set when that row is already current, so ExitFilterMode notifies the
			// change.
			if (FilterBar && filterActive)
			{
				if (base.CanFocusRow(CurrentColumn))
				{
					int firstRow = GetFirstVisibleRow();
					if (firstRow == CurrentRow)
						oldFilterRow = firstRow;
					OnLayoutChanged();
					wasFilterActive = false;
					MoveToRow(firstRow, false);
				}
			}
			else
			{
				base.MoveDown();
			}
		}

		internal override void MoveUp()
		{
			if (HandleDropDownKey(Keys.Up))
				return;
			// Up has no effect in filter mode. From row 0 it enters filter mode when the split has
			// a filter bar.
			if (filterActive)
				return;
			if (FilterBar && !filterActive && CurrentRow == 0)
			{
				doFilterStart(true);
				return;
			}
			base.MoveUp();
		}

		/// <summary>
		/// After moving, the marquee is restored in filter mode. If the move made another split
		/// active, filter mode is started there too.
		/// </summary>
		internal override void MoveToPreviousColumn(char c)
		{
			bool wasActive = filterActive;
			int oldCol = CurrentColumn;
			base.MoveToPreviousColumn(c);
			if (!IsEditing & wasActive && CurrentColumn != oldCol)
			{
				MarqueeActive = true;
				InvalidateFilterCell(CurrentColumn);
			}
			Split activeSplit = Grid.viewManager.ActiveView as Split;
			if (wasActive && this != activeSplit)
				activeSplit.doFilterStart(true);
		}

		internal override void MoveToNextColumn()
		{
			bool wasActive = filterActive;
			if (base.MoveToNextColumn(true))
			{
				// In filter mode, a move that would change the row leaves filter mode and jumps to
				// the first visible row and its first focusable column.
				if (wasActive && Grid.positionRecorder.DestinationRow != CurrentRow)
				{
					OnLayoutChanged();
					SetCurrentCell(GetFirstVisibleRow(), FindNextFocusableColumn(0));
					return;
				}
				int oldCol = CurrentColumn;
				base.MoveToNextColumn();
				if (!IsEditing & wasActive && CurrentColumn != oldCol)
				{
					MarqueeActive = true;
					InvalidateFilterCell(CurrentColumn);
				}
				Split activeSplit = Grid.viewManager.ActiveView as Split;
				if (wasActive && this != activeSplit)
					activeSplit.doFilterStart(true);
			}
			else if (!Grid.UsesSplitLayout)
			{
				ExitEdit(true);
			}
		}

		internal override void PageDown()
		{
			if (HandleDropDownKey(Keys.Next))
				return;
			// Page Down always ends filter mode afterwards and clears wasFilterActive.
			base.PageDown();
			OnLayoutChanged();
			wasFilterActive = false;
		}

		internal override void PageUp()
		{
			if (HandleDropDownKey(Keys.Prior))
				return;
			// Page Up from row 0 enters filter mode instead of scrolling.
			if (FilterBar && !filterActive && CurrentRow == 0)
			{
				doFilterStart(true);
				return;
			}
			base.PageUp();
		}

		internal override bool CommitEditValue()
		{
			// With FilterKeys set, committing the edit value applies the filter; without them the
			// filter is already applied by CommitEdit.
			if (filterActive)
			{
				LayoutSuspended = false;
				if (CurrentFilterKeys != Keys.None)
					ResetTopBottomRow2(false, false);
			}
			return base.CommitEditValue();
		}

		internal override void CommitEdit(bool validate = true)
		{
			// In filter mode the base commit never runs. Without FilterKeys the filter is applied
			// at once; with them only the text is synced, and the filter waits for the key.
			if (filterActive)
			{
				if (skipDone)
					return;
				if (CurrentFilterKeys == Keys.None)
				{
					ResetTopBottomRow2(false, false);
					return;
				}
				SyncFilterText(false, false);
				return;
			}
			base.CommitEdit(validate);
		}

		internal override void HandleCharInput(char c)
		{
			// skipDone keeps CommitEdit from acting while the base handles the character.
			skipDone = true;
			base.HandleCharInput(c);
			skipDone = false;
		}

		internal object TranslateFilterValue(C1DisplayColumn col, object value)
		{
			C1DataColumn dataCol = col.m_dataCol;
			// Drop-downs that translate values and are not list-only take the editor's current
			// text. Otherwise translated value items map the value back through getValue.
			if (dataCol.DropDown != null && !col.DropDownList && dataCol.DropDown.ValueTranslate && CurrentText.Length > 0)
				value = CurrentText;
			else if (dataCol.ValueItems.Translate && value != null)
				value = dataCol.ValueItems.getValue(value.ToString());
			return value;
		}

		internal override bool SetCellValue(int row, C1DisplayColumn col, object value)
		{
			value = TranslateFilterValue(col, value);
			return base.SetCellValue(row, col, value);
		}

		internal override bool SetCellValues(int[] rows, C1DisplayColumn col, object value)
		{
			value = TranslateFilterValue(col, value);
			return base.SetCellValues(rows, col, value);
		}
		#endregion

		#region child grid

		/// <summary>
		/// True when the grid is a GaldaTia with a ChildGrid.
		/// </summary>
		internal virtual bool HasChildGrid()
		{
			GaldaTia grid = Grid as GaldaTia;
			if (grid == null)
				return false;
			return grid.ChildGrid != null;
		}

		internal virtual Rectangle ToClientRect2(Rectangle rect)
		{
			// Converts a view rectangle to screen coordinates, then into the grid parent's client
			// coordinates, where the child grid control is placed.
			Rectangle result = ToScreenRect(rect);
			result = Grid.Parent.RectangleToClient(result);
			return result;
		}

		internal virtual int GetChildGridHeight(GaldaTia childGrid)
		{
			// The connector strip stops at whichever comes first: the child grid's bottom or the
			// bottom of the last visible row. For example, a 200-pixel child with only 150 pixels
			// of rows left gives 150.
			int height = childGrid.Bounds.Height;
			Rectangle lastCell = GetCellArea(GetLastVisibleRow(), CurrentColumn);
			return Math.Min(height, lastCell.Bottom - childGridRect.Top);
		}

		/// <summary>
		/// Places the child grid under the current cell, scrolling the row to the top first if the
		/// child would run past DataRect. It is indented by the expand glyph width, and
		/// childGridRect becomes the glyph-wide connector strip.
		/// </summary>
		internal virtual void PositionChildGrid()
		{
			GaldaTia childGrid = (Grid as GaldaTia).ChildGrid;
			childGridSize = childGrid.Size;
			Rectangle cellRect = GetCellArea(CurrentRow, CurrentColumn);
			Rectangle clientRect = ToClientRect2(cellRect);
			if (cellRect.Bottom + childGrid.Bounds.Height > DataRect.Bottom)
			{
				ScrollToRow(CurrentRow);
				cellRect = GetCellArea(CurrentRow, CurrentColumn);
				clientRect = ToClientRect2(cellRect);
			}
			childGrid.Top = clientRect.Bottom;
			childGrid.Left = clientRect.Left + ExpandGlyphSize.Width;
			childGridRect = cellRect;
			// The strip starts 2 pixels above the cell bottom so it meets the glyph.
			childGridRect.Y = cellRect.Bottom - 2;
			childGridRect.Height = GetChildGridHeight(childGrid);
			childGridRect.Width = ExpandGlyphSize.Width;
			if (IsRightToLeft)
				childGridRect.X += cellRect.Width - childGridRect.Width - 1;
		}

		internal override bool AllowsEdit()
		{
			// Closes an open child grid. Returns false, leaving it open, when BeforeClose is
			// cancelled (focus returns to the child) or the child's views are invalid. Returns
			// true otherwise, including when nothing was open.
			if (childGridOpen)
			{
				GaldaTia childGrid = (Grid as GaldaTia).ChildGrid;
				if (childGrid != null)
				{
					CancelEventArgs args = new CancelEventArgs();
					Grid.RaiseBeforeClose(args);
					if (args.Cancel)
					{
						childGrid.Focus();
						return false;
					}
					if (!childGrid.viewManager.AllViewsValid())
						return false;

					childGrid.Visible = false;
					childGrid.linkedGrid = null;
					childGridOpen = false;
					if (FitsInView(GetFirstVisibleRow()))
						ScrollRowIntoView2(GetFirstVisibleRow());
					InvalidateRect(ClientRect);
				}
			}
			return true;
		}

		/// <summary>
		/// Selects column 0 and opens the child grid unless it is already open, has skipExpand set,
		/// or BeforeOpen is cancelled. The child is linked back to this grid and receives focus.
		/// </summary>
		internal virtual void ShowChildGrid()
		{
			SelectColumn(0, true);
			GaldaTia childGrid = (Grid as GaldaTia).ChildGrid;
			if (!childGridOpen && childGrid != null && !childGrid.skipExpand)
			{
				CancelEventArgs args = new CancelEventArgs();
				Grid.RaiseBeforeOpen(args);
				if (args.Cancel)
					return;

				PositionChildGrid();
				childGrid.Visible = true;
				childGrid.BringToFront();
				childGrid.Focus();
				childGrid.linkedGrid = Grid as GaldaTia;
				childGridOpen = true;
				InvalidateRect(ClientRect);
			}
			childGrid.skipExpand = false;
		}

		internal void SyncScrollGroups()
		{
			if (Grid != null)
			{
				Grid.viewManager.RefreshLayoutChanged();
				InvalidateHost();
			}
		}
		#endregion

		#region data access

		internal override object GetDisplayedValue(int row, C1DisplayColumn col)
		{
			object value = string.Empty;
			// In filter mode the displayed value is the column's filter text. Otherwise translated
			// values replace the raw value unless the display value is an image.
			if (filterActive)
			{
				value = col.DataColumn.FilterText;
			}
			else
			{
				value = base.GetDisplayedValue(row, col);
				ValueItems items = col.m_dataCol.ValueItems;
				if (items != null && items.Translate)
				{
					ValueItem item = items.TranslateValue(value.ToString());
					if (item != null && !(item.DisplayValue is Image))
						return item.DisplayValue;
				}
			}
			return value;
		}

		internal override int FindNextFocusableColumn(int col)
		{
			// In filter mode any visible column can take focus, not only focusable ones.
			if (filterActive)
				return FindFirstVisibleColumn(col);
			return base.FindNextFocusableColumn(col);
		}

		internal override int FindPrevFocusableColumn(int col)
		{
			if (filterActive)
				return FindPrevVisibleColumn(col);
			return base.FindPrevFocusableColumn(col);
		}

		protected internal override void AddRow(int newrow)
		{
			base.AddRow(newrow);
			mergeRangeCache.Clear();
		}

		protected internal override void DeleteRows()
		{
			base.DeleteRows();
			mergeRangeCache.Clear();
		}

		internal override void ClearRowCache()
		{
			mergeRangeCache.Clear();
			base.ClearRowCache();
		}

		internal override EmbeddedEditorHost GetEditor(bool create = false)
		{
			// Filter cells always use the default editor.
			if (FilterActive)
				return DefaultEditor;
			return base.GetEditor(create);
		}

		protected internal override C1TrueDBDropdown getDropDown()
		{
			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
			// A column with an active filter drop-down uses its own internal drop-down, created on
			// first use.
			if (FilterActive && dataCol.IsFilterDropdownActive)
			{
				if (dataCol.filterDropdownControl == null)
					CreateInternalDropdown();
				return dataCol.filterDropdownControl;
			}
			return base.getDropDown();
		}

		internal override bool CanShowDropDown()
		{
			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
			// Filter drop-downs report false here and true in HasInternalCombo and HasCombo, so
			// the internal drop-down is used instead.
			if (FilterActive && dataCol.IsFilterDropdownActive)
				return false;
			return base.CanShowDropDown();
		}

		protected internal override bool HasInternalCombo()
		{
			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
			if (FilterActive && dataCol.IsFilterDropdownActive)
				return true;
			return base.HasInternalCombo();
		}

		protected internal override bool HasCombo()
		{
			if (DisplayColumns2.Count == 0)
				return false;
			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].m_dataCol;
			if (FilterActive && dataCol.IsFilterDropdownActive)
				return true;
			return base.HasCombo();
		}

		/// <summary>
		/// Resets the column's flags first. The value-gathering helpers set them again to report
		/// empty and untranslated values, and their return value tells whether an empty value was
		/// seen.
		/// </summary>
		internal override bool AddFilterValues(SortedList<object, string> list, C1DataColumn col, bool store = true, bool allRows = false)
		{
			col.NeedsLayout = false;
			col.IsSizeLocked = false;
			col.IsFilterLocked = false;
			col.NeedsMeasure = false;
			col.IsSelectionLocked = false;
			col.NeedsFilterUpdate = false;
			if (!col.HasTranslatedValues)
				return AddRawFilterValues(list, col, store, allRows);
			return AddTranslatedFilterValues(list, col, store, allRows);
		}

		private bool AddTranslatedFilterValues(SortedList<object, string> list, C1DataColumn col, bool store = true, bool allRows = false)
		{
			bool hasEmpty = false;
			int count = Grid.GetRowIndexLimit();
			// Unless the value-item count already equals the row limit, or allRows is set, every
			// row's display text is passed through TranslateValue before the list is built.
			if (!(count == col.ValueItems.Values.Count) | allRows)
			{
				for (int row = 0; row < count; row++)
				{
					string text = Grid.GetDisplayData(row, col, -1).ToString();
					col.ValueItems.TranslateValue(text);
				}
			}
			// Without allRows, the list comes from the value items: each item's value is the key
			// and its display text is the value.
			if (!allRows)
			{
				count = col.ValueItems.Values.Count;
				for (int i = 0; i < count; i++)
				{
					string display = col.ValueItems.Values[i].DisplayValue.ToString();
					if (!list.ContainsKey(display))
						list.Add(col.ValueItems.Values[i].Value.ToString(), display);
				}
				if (store)
					col.filterValueMap = list;
				return hasEmpty;
			}

			// With allRows, each row is translated. Empty text marks the column for filter update,
			// a new non-empty translation is added, an item with empty display locks the column
			// and maps to GetEmptyText, and untranslated text maps to itself.
			count = GetRowCount();
			for (int row = 0; row < count; row++)
			{
				Grid.GetDisplayData(row, col, -1);
				string text = Grid.GetDisplayData(row, col, -1).ToString();
				ValueItem item = col.ValueItems.TranslateValue(text);
				if (item != null)
				{
					if (string.IsNullOrEmpty(text))
					{
						col.NeedsFilterUpdate = true;
						col.NeedsMeasure = true;
					}
					else if (!string.IsNullOrEmpty(item.DisplayValue.ToString()) && !list.ContainsKey(item.Value.ToString()))
					{
						list.Add(item.Value.ToString(), item.DisplayValue.ToString());
					}
					else if (string.IsNullOrEmpty(item.DisplayValue.ToString()) && !string.IsNullOrEmpty(text))
					{
						col.IsFilterLocked = true;
						col.IsSelectionLocked = true;
						if (!list.ContainsKey(text))
							list.Add(text, GetEmptyText());
					}
				}
				else if (!string.IsNullOrEmpty(text) && !list.ContainsKey(text))
				{
					list.Add(text, text);
				}
				else if (string.IsNullOrEmpty(text))
				{
					col.NeedsLayout = true;
					col.NeedsRedraw = true;
					hasEmpty = true;
				}
			}
			if (store)
				col.filterValueMap = list;
			return hasEmpty;
		}

		/// <summary>
		/// Collects one entry per distinct display text, keyed by the raw data value. Empty texts
		/// set hasEmpty and flag DBNull and non-null empties differently. Any exception during the
		/// scan is swallowed and the values gathered so far are kept.
		/// </summary>
		private bool AddRawFilterValues(SortedList<object, string> list, C1DataColumn col, bool store = true, bool allRows = false)
		{
			bool hasEmpty = false;
			int count = GetRowCount();
			HashSet<string> displayed = SortedListExtensions.ToHashSetOfValues(list);
			try
			{
				col.NeedsRedraw = false;
				col.NeedsFooterUpdate = false;
				for (int row = 0; row < count; row++)
				{
					object value = Grid.GetDisplayData(row, col, -1);
					string text = value.ToString();
					if (text == string.Empty)
					{
						hasEmpty = true;
						if (value == DBNull.Value)
						{
							col.NeedsRedraw = true;
							col.NeedsLayout = true;
						}
						else
						{
							col.NeedsFooterUpdate = true;
							col.IsSizeLocked = true;
						}
					}
					else
					{
						object key = Grid.GetData(row, col, -1);
						if (!list.ContainsKey(key) && !displayed.Contains(text))
						{
							list.Add(key, text);
							displayed.Add(text);
						}
					}
				}
			}
			catch
			{
			}
			if (store)
				col.filterValueMap = list;
			return hasEmpty;
		}

		internal virtual int GetRowCount()
		{
			// Row count used by the filter value scans, taken from Grid.CursorKind.
			return Grid.CursorKind();
		}

		/// <summary>
		/// Adds each distinct non-empty display text to list. Returns true when any empty value
		/// appears, and flags null or DBNull empties differently from empty strings.
		/// </summary>
		internal override bool HasFilterValue(List<string> list, C1DataColumn col)
		{
			bool hasEmpty = false;
			int count = GetRowCount();
			try
			{
				col.NeedsRedraw = false;
				col.NeedsFooterUpdate = false;
				for (int row = 0; row < count; row++)
				{
					object value = Grid.GetDisplayData(row, col, -1);
					string text = value.ToString();
					if (!string.IsNullOrEmpty(text))
					{
						if (!list.Contains(text))
							list.Add(text);
					}
					else
					{
						hasEmpty = true;
						if (value == null || value == DBNull.Value)
							col.NeedsRedraw = true;
						else
							col.NeedsFooterUpdate = true;
					}
				}
			}
			catch
			{
			}
			return hasEmpty;
		}

		internal override bool LoadFilterValues(C1DataColumn col, List<string> list)
		{
			bool hasEmpty = false;
			// A single-select filter bar scans the rows as currently filtered. Otherwise the
			// filters are removed for the scan and then restored.
			if (!col.FilterMultiSelect && ((GaldaTia)Grid).FilterBar)
			{
				hasEmpty = HasFilterValue(list, col);
				return hasEmpty;
			}
			int position = 0;
			Grid.DisableFilterEvents();
			try
			{
				Grid.SuspendLayout();
				if (Grid.boundRowSource != null)
					position = Grid.boundRowSource.Position;
				Grid.suppressListChanged = true;
				string gridFilter = Grid.FilterText;
				string columnFilter = GetFilterStringFor(col);
				if (gridFilter != "" || columnFilter != "")
				{
					// The full row set is scanned. The grid filter is re-applied, then the column
					// filter is applied too if it is non-empty, differs, and is not already
					// contained in the grid filter.
					Grid.ApplyFilter("");
					hasEmpty = HasFilterValue(list, col);
					if (gridFilter != "")
						Grid.ApplyFilter(gridFilter);
					if (columnFilter != gridFilter && columnFilter != "" && !gridFilter.Contains(columnFilter))
						Grid.ApplyFilter(columnFilter);
				}
				else
				{
					hasEmpty = HasFilterValue(list, col);
				}
			}
			finally
			{
				Grid.ResumeLayout();
				if (Grid.boundRowSource != null)
					Grid.boundRowSource.Position = position;
				Grid.suppressListChanged = false;
				Grid.EnableFilterEvents();
			}
			return hasEmpty;
		}

		internal override void FillBasicFilterList(C1DataColumn col, SortedList<object, string> list, SortedList<object, string> visibleList)
		{
			// Fills list with every value and visibleList with values in the currently filtered
			// rows. The drop-down uses the visible list to preselect entries.
			if (!col.FilterMultiSelect && ((GaldaTia)Grid).FilterBar)
			{
				col.NeedsRefresh = col.NeedsResort = AddFilterValues(list, col, true, false);
				return;
			}
			int position = 0;
			Grid.DisableFilterEvents();
			try
			{
				Grid.SuspendLayout();
				if (Grid.boundRowSource != null)
					position = Grid.boundRowSource.Position;
				Grid.suppressListChanged = true;
				string gridFilter = Grid.FilterText;
				string columnFilter = GetFilterStringFor(col);
				if (gridFilter != "" || columnFilter != "")
				{
					Grid.ApplyFilter("");
					col.NeedsRefresh = AddFilterValues(list, col, true, false);
					if (gridFilter != "")
						Grid.ApplyFilter(gridFilter);
					if (columnFilter != gridFilter && columnFilter != "" && !gridFilter.Contains(columnFilter))
						Grid.ApplyFilter(columnFilter);
					col.NeedsResort = AddFilterValues(visibleList, col, false, true);
					return;
				}
				// With no filters active, every value is visible, so visibleList receives a copy
				// of list.
				col.NeedsResort = col.NeedsRefresh = AddFilterValues(list, col, true, false);
				foreach (object key in list.Keys)
					visibleList.Add(key, list[key]);
			}
			finally
			{
				Grid.ResumeLayout();
				if (Grid.boundRowSource != null)
					Grid.boundRowSource.Position = position;
				Grid.suppressListChanged = false;
				Grid.EnableFilterEvents();
			}
		}

		/// <summary>
		/// Builds the filter drop-down's rows: entry 0 is "select all", followed by one entry per
		/// value, with an optional empty-value entry last. The array is stored in columnStyles so
		/// SyncFilterText can match it later.
		/// </summary>
		protected internal override bool CreateInternalDropdown()
		{
			string emptyText = GetNullText();
			C1DataColumn dataCol = DisplayColumns2[CurrentColumn].DataColumn;
			if (!FilterActive || !dataCol.IsFilterDropdownActive)
				return base.CreateInternalDropdown();

			if (dataCol.filterDropdownControl == null)
			{
				dataCol.filterDropdownControl = new C1TrueDBDropdown();
				Grid.Controls.Add(dataCol.filterDropdownControl);
			}
			C1TrueDBDropdown dropdown = dataCol.filterDropdownControl;
			Grid.Controls.Add(dropdown);

			SortedList<object, string> list = new SortedList<object, string>();
			SortedList<object, string> visibleList = new SortedList<object, string>();
			bool hasEmptyKey = false;
			FillFilterLists(dataCol, list, visibleList, ref hasEmptyKey);
			if (!dataCol.HasTranslatedValues)
				emptyText = ((IGridContext)this).FindFilterText(x => list.ContainsValue(x));

			dropdown.SuppressRowChange = dataCol.FilterMultiSelect;
			int count = list.Count;
			int emptyIndex = -1;
			int size = count + 1;
			int extra;
			// One extra slot is reserved for the empty entry only when NeedsRefresh is set and no
			// empty key exists. For example, 3 values give 5 entries: select-all, 3 values, empty.
			if (hasEmptyKey || !dataCol.NeedsRefresh)
				extra = 0;
			else
				extra = 1;

			SelectableEntry[] entries = new SelectableEntry[size + extra];
			dataCol.columnStyles = entries;
			string blankText = GetEmptyText();
			entries[0] = new SelectableEntry(dataCol.FilterDropdownText, "", entries, new ItemsChangedHandler(OnSelectAllChanged));
			HashSet<string> visibleValues = visibleList != null ? SortedListExtensions.ToHashSetOfValues(visibleList) : null;
			int next;
			// With a locked filter, value entries start at index 2, keeping index 1 for the entry
			// whose display equals GetEmptyText.
			if (dataCol.IsFilterLocked)
				next = 2;
			else
				next = 1;

			for (int i = 0; i < count; i++)
			{
				string display = list.Values[i];
				string key = list.Keys[i].ToString();
				if (string.IsNullOrEmpty(key))
				{
					emptyIndex = i;
				}
				else
				{
					bool selected = visibleList == null || visibleValues.Contains(display);
					if (display != null)
					{
						SelectableEntry entry = new SelectableEntry(display, key, entries, new ItemsChangedHandler(OnItemSelectionChanged));
						// A value not present in the visible rows starts unselected, and so does
						// select-all.
						if (!selected)
						{
							entry.SetSelectedFlag(false);
							entries[0].SetSelectedFlag(false);
						}
						if (display != blankText)
						{
							entries[next] = entry;
							next++;
						}
						else
						{
							entries[1] = entry;
						}
					}
				}
			}
			if (dataCol.NeedsRefresh)
			{
				SelectableEntry emptyEntry;
				if (hasEmptyKey)
					emptyEntry = new SelectableEntry(list.Values[emptyIndex], emptyText, entries, new ItemsChangedHandler(OnItemSelectionChanged));
				else
					emptyEntry = new SelectableEntry(emptyText, emptyText, entries, new ItemsChangedHandler(OnItemSelectionChanged));
				if (!dataCol.NeedsResort && !dataCol.NeedsFilterUpdate)
				{
					emptyEntry.SetSelectedFlag(false);
					entries[0].SetSelectedFlag(false);
				}
				entries[entries.Length - 1] = emptyEntry;
			}
			// The drop-down shows at most half the grid's height in rows. For example, a 400-pixel
			// grid with 20-pixel rows shows at most 10, fewer if there are fewer entries.
			int maxRows = Grid.Height / 2 / dropdown.rowHeightPx;
			dropdown.requestedVisibleRows = Math.Min(dataCol.columnStyles.Length, maxRows);
			dropdown.SetDataBinding(dataCol.columnStyles, "");
			ApplyFilterButtonTexts(dropdown, dataCol);
			dropdown.ValueMember = "Value";
			return true;
		}

		private void ApplyFilterButtonTexts(C1TrueDBDropdown dropdown, C1DataColumn col)
		{
			dropdown.PendingDisplayText = col.FilterApplyText;
			dropdown.PendingFilterText = col.FilterClearText;
			dropdown.PendingValueText = col.FilterCancelText;
		}

		/// <summary>
		/// Select-all propagates its new state to every other entry.
		/// </summary>
		private static void OnSelectAllChanged(SelectableEntry changed, SelectableEntry[] entries)
		{
			foreach (SelectableEntry entry in entries)
			{
				if (entry != changed)
					entry.SetSelectedFlag(changed.Selected);
			}
		}

		/// <summary>
		/// Deselecting any entry clears select-all. Selecting one sets select-all again once every
		/// other entry is selected.
		/// </summary>
		private static void OnItemSelectionChanged(SelectableEntry changed, SelectableEntry[] entries)
		{
			if (!changed.Selected)
			{
				entries[0].SetSelectedFlag(false);
				return;
			}
			bool allSelected = true;
			for (int i = 1; i < entries.Length; i++)
				allSelected = allSelected && entries[i].Selected;
			if (allSelected)
				entries[0].SetSelectedFlag(true);
		}

		protected internal override void SetFlatMode(FlatModeEnum mode)
		{
			base.SetFlatMode(mode);
			// Flat and Popup modes use a flat filter separator; other modes use a raised one.
			if (mode == FlatModeEnum.Flat || mode == FlatModeEnum.Popup)
			{
				FilterBorderStyle = Border3DStyle.Flat;
				return;
			}
			FilterBorderStyle = Border3DStyle.Raised;
		}
		#endregion

		#region DesignerSerializationVisibility.Visible properties

		[XmlAttribute]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		/// <summary>
		/// The HBarHeight property sets or returns the height of the horizontal scroll bar 
		/// at the bottom of a grid.
		/// </summary>
		protected internal int HBarHeight
		{
			get
			{
				// if the size is different from the default, return it, otherwise return 0.
				if (SystemInformation.HorizontalScrollBarHeight != HorizontalScrollBar.Height)
				{
					return HorizontalScrollBar.Height;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (HorizontalScrollBar.Height != value)
				{
					HorizontalScrollBar.Height = value;
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(ScrollBarStyleEnum.Automatic)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		/// <summary>
		/// The HBarStyle property specifies the horizontal scroll bar style.
		/// </summary>
		protected internal ScrollBarStyleEnum HBarStyle
		{
			get
			{
				return HorizontalScrollBar.Style;
			}
			set
			{
				if (HorizontalScrollBar.Style != value)
				{
					HorizontalScrollBar.Style = value;
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		/// <summary>
		/// The VBarHeight property sets or returns the width of the vertical scroll bar.
		/// </summary>
		protected internal int VBarHeight
		{
			get
			{
				// if the size is different from the default, return it, otherwise return 0.
				if (SystemInformation.VerticalScrollBarWidth != VerticalBar.Width)
				{
					return VerticalBar.Width;
				}
				else
				{
					return 0;
				}
			}
			set
			{
				if (VerticalBar.Width != value)
				{
					VerticalBar.Width = value;
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(ScrollBarStyleEnum.Automatic)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		/// <summary>
		/// The VBarStyle property specifies the vertical scroll bar style.
		/// </summary>
		protected internal ScrollBarStyleEnum VBarStyle
		{
			get
			{
				return VerticalBar.Style;
			}
			set
			{
				if (VerticalBar.Style != value)
				{
					VerticalBar.Style = value;
				}
			}
		}

		/// <summary>
		/// Serialized name for SplitColumnCount.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(0)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected internal int SubRows
		{
			get
			{
				return SplitColumnCount;
			}
			set
			{
				SplitColumnCount = value;
			}
		}
		#endregion

		#region XML Serializable properties

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.AllowFocus", "Allows/disallows cells within a split to receive focus.")]
		public bool AllowFocus
		{
			get
			{
				return IsActive;
			}
			set
			{
				IsActive = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.AllowColMove", "Enables interactive column movement for all columns in a split.")]
		public bool AllowColMove
		{
			get
			{
				return AllowColumnDrag;
			}
			set
			{
				AllowColumnDrag = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.AllowColSelect", "Enables/disables interactive column selection for all columns in a split.")]
		public bool AllowColSelect
		{
			get
			{
				return AllowHeaderClick;
			}
			set
			{
				AllowHeaderClick = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.AllowRowSelect", "Enables interactive row selection for all columns in a split.")]
		public bool AllowRowSelect
		{
			get
			{
				return AllowColumnResize;
			}
			set
			{
				AllowColumnResize = value;
			}
		}

		[XmlAttribute]
		[C1Description("Split.Name", "Sets or retrieves the name of the split.")]
		public string Name
		{
			get
			{
				// Returns DefaultCaption when set, otherwise PendingFormat. Setting a value equal
				// to PendingFormat leaves DefaultCaption unchanged.
				if (DefaultCaption.Length > 0)
					return DefaultCaption;
				else
					return PendingFormat;
			}
			set
			{
				if (value != PendingFormat)
				{
					DefaultCaption = value;
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(RowSizingEnum.AllRows)]
		[C1Description("Split.AllowRowSizing", "Enables interactive row resizing.")]
		public RowSizingEnum AllowRowSizing
		{
			get
			{
				return RowSizing;
			}
			set
			{
				if (RowSizing != value)
				{
					RowSizing = value;
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.AllowHorizontalSizing", "Specifies if a user is allowed to resize horizontal splits.")]
		public bool AllowHorizontalSizing
		{
			get
			{
				return AllowColumnMove;
			}
			set
			{
				AllowColumnMove = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.AllowVerticalSizing", "Specifies if a user is allowed to resize vertical splits.")]
		public bool AllowVerticalSizing
		{
			get
			{
				return AllowSplitting;
			}
			set
			{
				AllowSplitting = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("Split.AlternatingRowStyle", "Controls whether the EvenRow/OddRow styles are applied for the grid.")]
		public bool AlternatingRowStyle
		{
			get
			{
				return AlternatingRows;
			}
			set
			{
				if (AlternatingRows != value)
				{
					AlternatingRows = value;
					InvalidateHost();
				}
			}
		}

		[DefaultValue("")]
		[C1Description("Split.Caption", "Sets or retrieves the splits caption text.")]
		public string Caption
		{
			get
			{
				return Caption2;
			}
			set
			{
				Caption2 = value;
				RecalculateLayout(false);
				InvalidateHost();
			}
		}

		[XmlAttribute]
		[C1Description("Split.CaptionHeight", "Sets or retrieves the height of the caption.")]
		public int CaptionHeight
		{
			get
			{
				return CaptionHeight3;
			}
			set
			{
				if (CaptionHeight3 != value)
				{
					// if the app sets the CaptionHeight to 0 we'll use the
					// current Style and font height to calculate a reasonable
					// height.
					if (value == 0)
					{
						CaptionHeight3 = Grid.MeasureStyleHeight(CaptionStyle3);
					}
					else
					{
						CaptionHeight3 = value;
					}
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		internal bool ColumnHeaders
		{
			get
			{
				return HasColumnHeaders;
			}

			set
			{
				if (HasColumnHeaders != value)
				{
					HasColumnHeaders = value;
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[C1Description("Split.ColumnCaptionHeight", "Sets or retrieves the height of the column captions.")]
		public int ColumnCaptionHeight
		{
			get
			{
				return CellHeight;
			}
			set
			{
				if (CellHeight != value)
				{
					// if the app sets the ColumnCaptionHeight to 0 we'll use the
					// current Style and font height to calculate a reasonable
					// height.
					if (value == 0)
					{
						CellHeight = Grid.MeasureStyleHeight(CaptionStyle3);
					}
					else
					{
						CellHeight = value;
					}
					if(Grid != null)
						Grid.OnLayoutReset();
					RecalculateLayout(false);
					RepositionEditor();
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		internal bool ColumnFooters
		{
			get
			{
				return HasFooter;
			}

			set
			{
				if (HasFooter != value)
				{
					HasFooter = value;
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[C1Description("Split.ColumnFooterHeight", "Sets or retrieves the height of the column footers.")]
		public int ColumnFooterHeight
		{
			get
			{
				return CaptionHeight2;
			}
			set
			{
				if (CaptionHeight2 != value)
				{
					// if the app sets the ColumnFooterHeight to 0 we'll use the
					// current Style and font height to calculate a reasonable
					// height.
					if (value == 0)
					{
						CaptionHeight2 = Grid.MeasureStyleHeight(CaptionStyle2);
					}
					else
					{
						CaptionHeight2 = value;
					}
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CurrentCellVisible
		{
			get
			{
				// True when the current column lies between the first and last visible columns.
				// Setting true scrolls the current row and column into view; setting false does
				// nothing.
				return CurrentColumn >= GetFirstVisibleColumn(false) && !(CurrentColumn > GetLastVisibleColumn(false));
			}
			set
			{
				if (value)
				{
					EnsureRowVisible(CurrentRow, false);
					ScrollToColumn(CurrentColumn);
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("Split.ExtendRightColumn", "Enables/disables extension of the rightmost column to fill unused area of the split.")]
		public bool ExtendRightColumn
		{
			get
			{
				return HasSplitColumns;
			}
			set
			{
				if (HasSplitColumns != value)
				{
					HasSplitColumns = value;
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("Split.FetchRowStyles", "Controls whether the FetchRowStyle event will be fired")]
		public bool FetchRowStyles
		{
			get
			{
				return this.AllowRowSizing3;
			}
			set
			{
				AllowRowSizing3 = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FilterActive
		{
			get
			{
				return filterActive;
			}
			set
			{
				// Changes take effect only when the split has a filter bar. true enters filter
				// mode with notification, and false leaves it.
				if (filterActive != value && FilterBar)
				{
					if (value)
						doFilterStart(true);
					else
						OnLayoutChanged();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("Split.FilterBar", "Allow/Disallow filter bar.")]
		public virtual bool FilterBar
		{
			get
			{
				return filterBar;
			}

			set
			{
				// Toggling the filter bar clears every column filter before the layout is
				// recalculated.
				if (filterBar != value)
				{
					filterBar = value;
					ClearColumnFilters();
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(Border3DStyle.Flat)]
		[C1Description("Split.FilterBorderStyle", "Controls the appearance of the seperator for the filterbar.")]
		public Border3DStyle FilterBorderStyle
		{
			get
			{
				return this.filterBorderStyle;
			}
			set
			{
				if (this.filterBorderStyle != value)
				{
					this.filterBorderStyle = value;
					InvalidateHost();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FirstRow
		{
			get
			{
				return this.GetFirstVisibleRow();
			}
			set
			{
				ScrollRowIntoView2(value);
			}
		}

		internal override int[] RowHeights
		{
			get
			{
				return RowHeightCache;
			}
			set
			{
				RowHeightCache = value;
			}
		}

		internal override bool AllowColumnSizing
		{
			get
			{
				return FilterBar;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LeftCol
		{
			get
			{
				return GetFirstVisibleColumn(false);
			}
			set
			{
				ScrollColumnIntoView(value);
			}
		}

		[XmlAttribute]
		[C1Description("Split.MarqueeStyle", "Sets or retrieves the marquee style.")]
		public MarqueeEnum MarqueeStyle
		{
			get
			{
				return Marquee;
			}
			set
			{
				if (Marquee != value)
				{
					// Without a grid the value is stored without repainting.
					Marquee = value;
					if (Grid == null)
						return;

					InvalidateRow2(CurrentRow);
					RefreshCurrentCell2();
				}
			}
		}

		[XmlAttribute]
		[C1Description("Split.FilterBarMarqueeStyle", "Sets or retrieves the marquee style for the FilterBar cells.")]
		[DefaultValue(MarqueeEnum.DottedCellBorder)]
		public MarqueeEnum FilterBarMarqueeStyle
		{
			get
			{
				return Marquee2;
			}
			set
			{
				if (Marquee2 != value)
				{
					// Every filter cell is repainted because the filter marquee style changes how
					// all of them are drawn.
					Marquee2 = value;
					if (Grid == null)
						return;

					InvalidateRow2(CurrentRow);

					for (int i = 0; i < DisplayColumns2.Count; i++)
					{
						InvalidateFilterCell(i);
					}
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("Split.Locked", "Enables/disables data entry for all columns of a split.")]
		public bool Locked
		{
			get
			{
				return AllowEdit;
			}
			set
			{
				if (AllowEdit != value)
				{
					AllowEdit = value;
					InvalidateHost();
				}
			}
		}

		/// <summary>
		/// Controls the record selector width
		/// </summary>
		[XmlAttribute]
		[C1Description("Split.RecordSelectorWidth", "Sets or retrieves the record selector width.")]
		public int RecordSelectorWidth
		{
			get
			{
				return RightToLeftOffset;
			}

			set
			{
				if (RightToLeftOffset != value)
				{
					// A zero or negative width is replaced by the system vertical scroll bar
					// width. Layout is recalculated only when record selectors are shown.
					RightToLeftOffset = value;

					if( RightToLeftOffset <= 0 )
						RightToLeftOffset = SystemInformation.VerticalScrollBarWidth;

					if (RecordSelectors)
					{
						RecalculateLayout(false);
						InvalidateHost();
					}
				}
			}
		}

		/// <summary>
		/// Determines whether the RecordSelectorWidth property should be serialized.
		/// </summary>
		protected bool ShouldSerializeRecordSelectorWidth()
		{
			// The width is serialized only when it differs from the system scroll bar width, which
			// is the value the setter falls back to.
			if ( RightToLeftOffset == SystemInformation.VerticalScrollBarWidth )
				return false;
			return true;
		}

		[XmlAttribute]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		/// <summary>
		/// The DefRecSelWidth property returns the Windows scroll bar width so that it can be serialized.
		/// </summary>
		/// <value>Width of scroll bar.</value>
		protected internal virtual int DefRecSelWidth
		{
			get
			{
				return SystemInformation.VerticalScrollBarWidth;
			}
			set
			{
				DefaultScrollBarWidth = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		[C1Description("Split.RecordSelectors", "Shows/hides row selection panel at left of split.")]
		public bool RecordSelectors
		{
			get
			{
				return AllowRowSizing2;
			}

			set
			{
				if (AllowRowSizing2 != value)
				{
					AllowRowSizing2 = value;
					RecalculateLayout(false);
					InvalidateHost();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BaseGrid.ViewRowList Rows
		{
			get
			{
				return Rows2;
			}
		}

		[XmlAttribute]
		[C1Category("Scrolling")]
		[C1Description("Split.VerticalScrollGroup", "Synchronizes vertical scrolling between splits.")]
		public int VerticalScrollGroup
		{
			get
			{
				return HeaderRowCount;
			}
			set
			{
				// Changing the group re-runs the view manager layout so splits in the same group
				// scroll together.
				if (HeaderRowCount != value)
				{
					HeaderRowCount = value;
					SyncScrollGroups();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(0)]
		[C1Description("Split.MinWidth", "Sets or retrieves the minimum width that a split can be resized interactively.")]

		public int MinWidth
		{
			get
			{
				return TitleHeight;
			}
			set
			{
				TitleHeight = value;
			}
		}

		[XmlAttribute]
		[DefaultValue(0)]
		[C1Description("Split.MinHeight", "Sets or retrieves the minimum height that a split can be resized interactively.")]

		public int MinHeight
		{
			get
			{
				return HeaderHeight;
			}
			set
			{
				HeaderHeight = value;
			}
		}

		[XmlAttribute]
		[C1Category("Scrolling")]
		[C1Description("Split.HorizontalScrollGroup", "Synchronizes horizontal scrolling between splits.")]

		public int HorizontalScrollGroup
		{
			get
			{
				return ColumnSpacing;
			}
			set
			{
				if (ColumnSpacing != value)
				{
					ColumnSpacing = value;
					SyncScrollGroups();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HorizontalOffset
		{
			get
			{
				return ColumnScrollOffset;
			}
			set
			{
				if (ColumnScrollOffset != value)
				{
					// The offset is clamped before use, then the scroll bar is updated to the
					// stored offset and the grid repainted.
					SetLeftOffset(ClampHorizontalScroll(value));
					SetHorizontalScroll(ColumnScrollOffset);
					Grid.Refresh();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VerticalOffset
		{
			get
			{
				return TopRow;
			}
			set
			{
				if (TopRow != value)
				{
					// The row is clamped before use, then the scroll bar follows the stored top
					// row and the grid repaints.
					SetTopRow(ClampVerticalScroll(value));
					SetVerticalScroll(TopRow);
					Grid.Refresh();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(false)]
		[C1Description("Split.SpringMode", "Sets or retrieves how columns size when the split is resized.")]
		[Browsable(false)]
		public bool SpringMode
		{
			get
			{
				return IsDragging;
			}
			set
			{
				if (IsDragging != value)
				{
					IsDragging = value;

					// Column size ratios are captured when the mode is switched on.
					if (IsDragging)
					{
						UpdateColumnSizeRatios();
					}
				}
			}
		}
		#endregion

		#region Non-XML Serializable properties

		[C1Category("Scrolling")]
		[C1Description("Split.VScrollBar", "Vertical Scroll Bar.")]
		public Util.VBar VScrollBar
		{
			get
			{
				return VerticalBar;
			}
		}

		[C1Category("Scrolling")]
		[C1Description("Split.HScrollBar", "Horizontal Scroll Bar.")]
		public Util.HBar HScrollBar
		{
			get
			{
				return HorizontalScrollBar;
			}
		}

		[DefaultValue(1)]
		[C1Description("Split.SplitSize", "Sets or retrieves the size of a split.")]

		public int SplitSize
		{
			get
			{
				return ColumnsPerView;
			}
			set
			{
				if (ColumnsPerView != value)
				{
					ColumnsPerView = value;

					// Adjust the adjoining splits.
					if ((Grid != null) && (Grid.splitCollection.Count > 1))
					{
						// Reset the sizes.
						Grid.viewManager.SetSizeForViewColumn(this, ColumnsPerView, SizeMode);
						// Reset the bounds so the new size can be drawn.
						Grid.viewManager.SetSplitBounds();
						// repaint the grid.
						Grid.viewManager.RefreshLayoutChanged();
						InvalidateHost();
					}
				}
			}
		}

		[C1Description("Split.Height", "Gets or sets the height of a split.")]
		public int Height
		{
			get 
			{ 
				return ClientRect.Height;
			} 
			set 
			{
				// Resizes this split's row of splits by finding its position in the split
				// collection. With only one row of splits the value is ignored.
				if( Grid != null && Grid.splitCollection.RowCount > 1 )
				{
					int rows = Grid.splitCollection.RowCount;
					int cols = Grid.splitCollection.ColCount;
					
					for (int r = 0; r < rows; r++)
						for (int c = 0; c < cols; c++)
							if ( this == Grid.splitCollection[r, c] )
							{
								Grid.ResizeRowSplit(r, value);
								return;
							}
				}
			}
		}

		/// <summary>
		/// Height is never serialized.
		/// </summary>
		protected bool ShouldSerializeHeight()
		{
			return false;
		}

		[DefaultValue(SizeModeEnum.Scalable)]
		[C1Description("Split.SplitSizeMode", "Determines how the SplitSize property is used to determine the actual size of a split.")]

		public SizeModeEnum SplitSizeMode
		{
			get
			{
				return SizeMode;
			}
			set
			{
				if( SizeMode != value )
				{
					SizeMode = value;
				
					// Adjust the adjoining splits
					if ((Grid != null) && (Grid.splitCollection.Count > 1)) 
					{
						// Reset the sizes.
						Grid.viewManager.SetSizeForViewColumn(this, ColumnsPerView, SizeMode);
						// Reset the bounds so the new size can be drawn.
						Grid.viewManager.SetSplitBounds();
						// repaint the grid.
						Grid.viewManager.RefreshLayoutChanged();
						InvalidateHost();
					}
				}
			}
		}

		[C1Category("Styles")]
		[C1Description("Split.CaptionStyle", "Controls the caption style for the split")]

		public Style CaptionStyle
		{
			get { return CaptionStyle3; }
			set { CaptionStyle3 = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.EditorStyle", "Controls the editor style for the grid")]

		public Style EditorStyle
		{
			get {return GroupStyle2; }
			set { GroupStyle2 = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.EvenRowStyle", "Controls the row style for even numbered rows")]
		public Style EvenRowStyle
		{
			get { return EvenRowStyle2; }
			set { EvenRowStyle2 = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.FilterBarStyle", "Controls the style of the columns in the filter bar.")]
		public Style FilterBarStyle
		{
			get { return FilterStyle; }
			set { FilterStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.FilterWatermarkStyle", "Controls the style of the columns in the filter bar when the FilterWatermark is rendered.")]
		public Style FilterWatermarkStyle
		{
			get { return _filterWatermarkStyle; }
			set { _filterWatermarkStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.FooterStyle", "Controls the footer style for all columns in the split")]
		public Style FooterStyle
		{
			get { return CaptionStyle2; }
			set { CaptionStyle2 = value; }
		}

		[Browsable(false)]
		[C1Category("Styles")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Style GroupStyle
		{
			get { return ScrollStyle; }
			set { ScrollStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.HeadingStyle", "Controls the heading style for the split")]
		public Style HeadingStyle
		{
			get { return CellStyle; }
			set { CellStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.HeadingHotStyle", "Controls the appearance of the grids hot column headers for the split")]
		public Style HeadingHotStyle
		{
			get { return InactiveStyle2; }
			set { InactiveStyle2 = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.HighLightRowStyle", "Controls appearance of current row/cell in the grid when MarqueeStyle set to Highlight Row/Cell")]
		public Style HighLightRowStyle
		{
			get {return CurrentCellStyle; }
			set {CurrentCellStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.InactiveStyle", "Controls the inactive heading style for the grid")]
		public Style InactiveStyle
		{
			get {return CaptionInactiveStyle; }
			set {CaptionInactiveStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.OddRowStyle", "Controls the row style for odd numbered rows")]
		public Style OddRowStyle
		{
			get {return FooterStyle2; }
			set {FooterStyle2 = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.RecordSelectorStyle", "Controls the record selector style for the split")]
		public Style RecordSelectorStyle
		{
			get {return EditStyle; }
			set {EditStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.RowSelectorStyle", "Controls the row selector style for the split")]
		public Style RowSelectorStyle
		{
			get {return CurrentRowStyle; }
			set {CurrentRowStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.ColumnSelectorStyle", "Controls the column selector style for the split")]
		public Style ColumnSelectorStyle
		{
			get {return SelectedStyle2; }
			set {SelectedStyle2 = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.SelectedStyle", "Controls the selected row/column style for the split")]
		public Style SelectedStyle
		{
			get {return ComboStyle; }
			set {ComboStyle = value; }
		}

		[C1Category("Styles")]
		[C1Description("Split.Style", "Controls the selected row style for the split")]
		public Style Style
		{
			get { return BaseStyle; }
			set { BaseStyle = value; }
		}
		#endregion

		#region DesignerSerializationVisibility.Hidden methods
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[C1Description("Split.DisplayColumns", "Returns a collection of C1DisplayColumn objects.")]
		public C1DisplayColumnCollection DisplayColumns
		{
			get { return this.DisplayColumns2; }
		}
		#endregion

		#region DesignerSerializationVisibility.Content methods
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[CollectionElementType(typeof(C1DisplayColumn))]
		protected internal virtual C1DisplayColumnCollection internalCols
		{
			get { return DisplayColumns2; }
			set { DisplayColumns2 = value; }
		}
		#endregion

		#region methods
		/// <summary>
		/// Sets the caption row height to the tallest of the caption style height and each visible
		/// column's caption measured at its width plus 4. For example, style height 18 and a
		/// wrapped caption measuring 30 give 34.
		/// </summary>
		public void AutoHeightCaption()
		{
			if (Grid != null)
			{
				int maxHeight = Grid.MeasureStyleHeight(CaptionStyle3);

				for (int c = GetFirstVisibleColumn(false); c <= GetLastVisibleColumn(false); c++)
				{
					C1DisplayColumn col = DisplayColumns2[c];
					if (col != null && col.Visible)
					{
						int width = base.GetColumnWidth(c);
						Style style = GetHeadingStyle(col);
						using (Graphics g = Grid.CreateGraphics())
						{
							int calcHeight = style.MeasureTextHeightForWidth(g, width, col.DataColumn.Caption) + 4;
							maxHeight = Math.Max(maxHeight, calcHeight);
						}
					}
				}

				CellHeight = maxHeight;

				if(Grid != null)
					Grid.OnLayoutReset();
				RecalculateLayout(false);
				RepositionEditor();
				InvalidateHost();
			}
		}

		public void AddCellStyle(CellStyleFlag condition, Style style)
		{
			// Conditional styles live on the base style, and the whole client area is repainted so
			// every cell re-evaluates.
			this.BaseStyle.AddCellCondition(condition, style);
			this.InvalidateRect(this.ClientRect);
		}

		public void AddRegexCellStyle(CellStyleFlag condition, Style style, string regex)
		{
			this.BaseStyle.AddTextCondition(condition, regex, style);
			this.InvalidateRect(this.ClientRect);
		}

		public void ClearCellStyle(CellStyleFlag condition)
		{
			this.BaseStyle.RemoveCellCondition(condition);
			this.InvalidateRect(this.ClientRect);
		}

		public void ClearRegexCellStyle(CellStyleFlag condition)
		{
			// An empty regex is passed when none is given.
			this.BaseStyle.RemoveTextCondition(condition, "");
			this.InvalidateRect(this.ClientRect);
		}

		public void ClearRegexCellStyle(CellStyleFlag condition, string regex)
		{
			this.BaseStyle.RemoveTextCondition(condition, regex);
			this.InvalidateRect(this.ClientRect);
		}

		#region GetCellBounds/GetHeaderCellBounds

		/// <summary>
		/// GetCellBounds returns the rectangle around the cell,
		/// corresponding to the row and col parameters.
		/// </summary>
		/// <param name="Row"></param>
		/// <param name="Col"></param>
		public virtual Rectangle GetCellBounds(int Row, int Col)
		{
			// Throws when the row or column is outside the visible range. Merged cells return the
			// whole merged rectangle via ComputeCellRect.
			if (Row < GetFirstVisibleRow() || Row > GetLastVisibleRow())
			{
				throw new Exception(Strings.RowNotVisible);
			}

			if (Col < FindColumnAtPosition(0, true) ||
				 Col > GetLastVisibleColumn(true))
			{
				throw new Exception(Strings.ColumnNotVisible);
			}

			return ComputeCellRect(Row, Col);
		}

		/// <summary>
		/// GetHeaderCellBounds returns the rectangle around the header cell
		/// of the given column.
		/// </summary>
		public virtual Rectangle GetHeaderCellBounds(int Col)
		{
			if (Col < FindColumnAtPosition(0, true) ||
				 Col > GetLastVisibleColumn(true))
			{
				throw new Exception(Strings.ColumnNotVisible);
			}

			return GetHeaderCellRect(Col);
		}
		#endregion

		#endregion

		#region protected methods (non-static)

		protected internal override bool OnAddNewRow()
		{
			// No new row can be added while filter mode is active.
			if (filterActive) return false;
			return base.OnAddNewRow();
		}

		#endregion

		#region private methods (non-static)

		/// <summary>
		/// Despite the name, true for the add-new row, and for the row before last while a new row
		/// is being added.
		/// </summary>
		internal new bool GetColumnWidth(int row)
		{
			if (this.IsAddNewRow(row))
				return true;
			if ((this.Grid != null) && (this.HasAddNewRow) && (this.Grid.isAddingNew) && (row == this.RowCount2 - 2))
				return true;			
			return false;
		}

		/// <summary>
		/// Builds a filter cell style: a clone of the column style with the filter bar style's own
		/// attributes. In filter mode the current-cell style is added for highlight-row marquees,
		/// or for highlight-cell on the current column of the active view. FetchFilterStyle is
		/// raised only when RepaintSuspended is set.
		/// </summary>
		private Style GetCellStyle(C1DisplayColumn col)
		{
			Style s = col.Style.CloneStyle();
			s.ApplyOwnAttributes(this.FilterStyle, false);
			bool isMarqueeRow = this.Marquee2 == MarqueeEnum.HighlightRow || Marquee2 == MarqueeEnum.HighlightRowRaiseCell;
			
			if (this.filterActive)
			{
				if (isMarqueeRow
				 || (this.Marquee2 == MarqueeEnum.HighlightCell && col == this.DisplayColumns2[this.CurrentColumn]
					&& this.IsHostReady && this.Grid.viewManager.ActiveView == this))
				{
					s.ApplyInheritedAttributes(this.CurrentCellStyle, false);
				}
			}

			if (RepaintSuspended)
			{
				int splitIndex = Grid.splitCollection.IndexOf(this);
				this.Grid.RaiseFetchFilterStyle(new FetchFilterStyleEventArgs(splitIndex, col, s));
			}
			
			return s;
		}

		/// <summary>
		/// Same as GetCellStyle, but with the watermark style's attributes and no current-cell
		/// highlighting.
		/// </summary>
		private Style GetFilterStyle(C1DisplayColumn col)
		{
			Style s = col.Style.CloneStyle();
			s.ApplyOwnAttributes(this._filterWatermarkStyle, false);

			if (RepaintSuspended)
			{
				int splitIndex = Grid.splitCollection.IndexOf(this);
				this.Grid.RaiseFetchFilterStyle(new FetchFilterStyleEventArgs(splitIndex, col, s));
			}
			
			return s;
		}
		#endregion

		//Structs
		/// <summary>
		/// Represents a range of merged cells. Indices refer to actual cells, NOT viewable cells.
		/// </summary>
		public struct CellRange
		{
			/// <summary>
			/// The upper-left corner of the range
			/// </summary>
			public int RowStart, ColStart;

			/// <summary>
			/// The bottom-right corner of the range
			/// </summary>
			public int RowEnd, ColEnd;

			/// <summary>
			/// Constructs a range containing only a single cell
			/// </summary>
			/// <param name="row">The single row</param>
			/// <param name="col">The single column</param>
			public CellRange(int row, int col)
			{
				RowStart = RowEnd = row; ColStart = ColEnd = col;
			}

			/// <summary>
			/// Constructs a range from the specified boundaries
			/// </summary>
			/// <param name="row1">The upper-left row index</param>
			/// <param name="col1">The upper-left column index</param>
			/// <param name="row2">The bottom-right row index</param>
			/// <param name="col2">The bottom-right colummn index</param>
			public CellRange(int row1, int col1, int row2, int col2)
			{
				RowStart = row1; ColStart = col1;
				RowEnd = row2; ColEnd = col2;
			}

			/// <summary>
			/// Is the range only one cell?
			/// </summary>
			public bool IsSingleCell()
			{
				return RowStart == RowEnd && ColStart == ColEnd;
			}

			/// <summary>
			/// Determines if the given cell is contained in the range
			/// </summary>
			/// <param name="row">The row index</param>
			/// <param name="col">The column index</param>
			/// <returns>Returns true if the cell is contained in the range</returns>
			internal bool ContainsCell(int row, int col)
			{
				// Bounds are inclusive on all four sides.
				return ColStart <= col && ColEnd >= col && RowStart <= row && RowEnd >= row;
			}
		}
	}
}
