/*
 * Lays out and draws a grid view where each row takes a horizontal span, found by GetRowOffset and
 * GetColumnWidth2, and the visible display columns are stacked down that span by their CellY and
 * Height. Each row span holds a caption part HeaderWidth wide, then a gap of rowGap pixels, then
 * the value part. LayoutDataBounds computes the data, frozen and selector areas and calls
 * ComputeWidths. ComputeCellRect is the base for the cell geometry that GetCaptionCellBounds and
 * GetCellArea narrow. UpdateCursorForHit records which edge the mouse is over, CommitColumnResize
 * applies the drag, and DrawCell stores glyph bounds that HandleCellClick tests.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.BaseGrid;
using C1.Win.GaldaTia.Localization;
using System.Drawing.Design;
using System.ComponentModel;
using System.Resources;
using System.Security.Permissions;
using System.Security;
using System.Drawing.Imaging;

class ColumnHeaderView : SplitView
{
	/// <summary>
	/// Set by TrySetResizeCursor when the mouse is on a caption's right edge and cleared at the
	/// start of UpdateCursorForHit. CommitColumnResize reads it to choose between changing the
	/// caption width and changing the row width.
	/// </summary>
	private bool resizingHeader;
	/// <summary>
	/// Pixel gap between the caption part and the value part of a row, and also the inset of
	/// DataRect from the client area.
	/// </summary>
	private int rowGap = 5;
	internal ColumnHeaderView()
	{
	}
	internal ColumnHeaderView(C1.Win.GaldaTia.BaseGrid.Frame frame) : base(frame)
	{
		this.ResetTopBottomRow();
	}
	internal ColumnHeaderView(C1.Win.GaldaTia.BaseGrid.View view) : base(view)
	{
		this.ResetTopBottomRow();
	}
	/// <summary>
	/// Sorting by column does nothing in this view.
	/// </summary>
	internal override void SortByColumn(int column)
	{
	}
	/// <summary>
	/// A zero setting means automatic. A zero caption width becomes the widest visible column's
	/// Width, and a zero value width fills what remains of DataRect. For example, a DataRect 400
	/// wide with a header of 80 gives 400 - 80 - 5 = 315. Without column headers the caption width
	/// is forced to 0.
	/// </summary>
	private void ComputeWidths()
	{
		this.DefaultColumnWidth = ViewColumnWidthSetting;
		this.HeaderWidth = ViewCaptionWidthSetting;
		if (this.ColumnHeaders)
		{
			if (this.HeaderWidth == 0)
			{
				int i = 0;
				while (i < this.ColumnCount)
				{
					C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = DisplayColumns2[i];
					if (c1DisplayColumn.Visible && c1DisplayColumn.Width > this.HeaderWidth)
					{
						this.HeaderWidth = c1DisplayColumn.Width;
					}
					i++;
				}
			}
			if (this.DefaultColumnWidth == 0)
			{
				this.DefaultColumnWidth = DataRect.Width - this.HeaderWidth - this.rowGap;
				return;
			}
		}
		else
		{
			this.HeaderWidth = 0;
			if (this.DefaultColumnWidth == 0)
			{
				this.DefaultColumnWidth = DataRect.Width - this.HeaderWidth - this.rowGap;
			}
		}
	}
	/// <summary>
	/// The order matters: ComputeWidths needs DataRect's final width, which is set after the
	/// caption, the inset and the vertical bar are removed.
	/// </summary>
	internal override void LayoutDataBounds()
	{
		this.DataRect = this.HeaderBounds = this.ClientRect;
		if (this.Caption2.Length > 0)
		{
			this.DataRect.Y = this.DataRect.Y + this.CaptionHeight3;
			this.DataRect.Height = this.DataRect.Height - this.CaptionHeight3;
		}
		this.DataRect.Inflate(-this.rowGap, -this.rowGap);
		if (this.VerticalBar.Visible)
		{
			this.DataRect.Width = this.DataRect.Width - this.VerticalBar.Width;
		}
		this.ComputeWidths();
		// Total height of the content: the record selector strip plus one pixel when present, then
		// each visible column's height plus its divider.
		int num = this.RecordSelectorSize;
		if (num != 0)
		{
			num++;
		}
		for (int j = 0; j < this.ColumnCount; j++)
		{
			C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[j];
			if (c1DisplayColumn.Visible)
			{
				num += c1DisplayColumn.Height + c1DisplayColumn.ColumnDivider.LineWidth;
			}
		}
		if (this.HorizontalScrollBar.Visible)
		{
			this.DataRect.Height = this.DataRect.Height - this.HorizontalScrollBar.Height;
		}
		// Centres shorter content vertically. For example, a height of 300 at top 10 with content
		// of 200 gives Y = 50 + 10 = 60 and a height of 200.
		if (num < this.DataRect.Height)
		{
			int num2 = (this.DataRect.Height - num) / 2 + this.DataRect.Top;
			this.DataRect.Height = num;
			this.DataRect.Y = num2;
		}
		// The frozen area sits just below the selector strip and is FixedHeight tall. The scrolled
		// area then begins below both.
		if (this.FrozenColumnCount > -1)
		{
			this.FrozenRect = this.DataRect;
			this.FrozenRect.Y = this.FrozenRect.Y + (this.RecordSelectorSize + 1);
			this.FrozenRect.Height = this.FixedHeight;
			this.FrozenBounds = this.FrozenRect;
			this.DataRect.Height = this.DataRect.Height + 1;
		}
		this.DataRect.Y = this.DataRect.Y + (this.RecordSelectorSize + this.FixedHeight + 1);
		this.DataRect.Height = this.DataRect.Height - (this.RecordSelectorSize + this.FixedHeight + 1);
		this.HeaderBounds = this.DataRect;
	}
	internal override void LayoutSplitBar()
	{
		this.HeaderBounds = this.DataRect;
	}
	internal override void LayoutScrollBars()
	{
	}
	internal override void ScrollRowsVertically(int firstRow, int rowCount)
	{
		this.InvalidateRect(this.ClientRect);
	}
	internal override bool IsMergedCell(int row, int col)
	{
		return false;
	}
	internal override int GetRowGapHeight()
	{
		return this.rowGap;
	}
	/// <summary>
	/// Full span of a row, caption included. A row past the last one gets 0. A negative row, or a
	/// row that is hidden or has no width of its own, gets HeaderWidth + DefaultColumnWidth +
	/// rowGap, for example 80 + 315 + 5 = 400.
	/// </summary>
	protected internal override int GetColumnWidth2(int row)
	{
		if (row > this.RowCount2 - 1)
		{
			return 0;
		}
		int num = this.HeaderWidth + this.DefaultColumnWidth + this.rowGap;
		if (row >= 0 && this.Rows2[row].Width > 0 && this.Rows2[row].IsShown)
		{
			num = this.HeaderWidth + this.Rows2[row].Width + this.rowGap;
		}
		return num;
	}
	/// <summary>
	/// If the row whose visibility changed is the current one, the next visible row after it is
	/// chosen, or else the previous one. The move happens only after the layout is rebuilt.
	/// </summary>
	protected internal override void RowVisibilityChanged(C1.Win.GaldaTia.BaseGrid.ViewRow row)
	{
		int num = this.CurrentRow;
		if (this.Rows2[this.CurrentRow] == row)
		{
			num = this.FindFirstVisibleRow(this.CurrentRow + 1);
			if (num < 0)
			{
				num = this.FindPrevVisibleRow(this.CurrentRow - 1);
			}
		}
		this.ResetTopBottomRow();
		this.LayoutRows();
		if (num >= 0)
		{
			this.MoveToRow(num, false);
		}
		this.RecalculateLayout(false);
		this.InvalidateClientBounds();
	}
	/// <summary>
	/// Page steps are turned into small steps, so a click in the scroll bar track moves the same
	/// amount as an arrow click.
	/// </summary>
	internal override void OnHorizontalScroll(ScrollEventArgs e)
	{
		if (e.Type == ScrollEventType.LargeDecrement)
		{
			e = new ScrollEventArgs(ScrollEventType.SmallDecrement, e.NewValue);
		}
		else if (e.Type == ScrollEventType.LargeIncrement)
		{
			e = new ScrollEventArgs(ScrollEventType.SmallIncrement, e.NewValue);
		}
		base.OnHorizontalScroll(e);
	}
	/// <summary>
	/// Returns false whenever the first and last visible rows are the same, whatever the base check
	/// says.
	/// </summary>
	internal override bool IsRowVisibleWithoutScroll(int row)
	{
		return this.GetFirstVisibleRow() != this.GetLastVisibleRow() && base.IsRowVisibleWithoutScroll(row);
	}
	/// <summary>
	/// An out-of-range column gives Rectangle.Empty. Frozen columns are placed in FrozenRect
	/// without scrolling. The other columns are shifted up by ColumnScrollOffset. The width covers
	/// the whole row, caption included.
	/// </summary>
	internal override Rectangle ComputeCellRect(int row, int col)
	{
		Rectangle result = Rectangle.Empty;
		if (col < 0 || col >= this.DisplayColumns2.Count)
		{
			return result;
		}
		if (col <= this.FrozenColumnCount)
		{
			result = this.FrozenRect;
		}
		else
		{
			result = this.DataRect;
			result.Y -= this.ColumnScrollOffset;
		}
		C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[col];
		result.Height = c1DisplayColumn.Height;
		result.Y += c1DisplayColumn.CellY;
		result.X = this.GetRowOffset(row);
		result.Width = this.GetColumnWidth2(row);
		return result;
	}
	/// <summary>
	/// Always applies ColumnScrollOffset, frozen columns included.
	/// </summary>
	internal override Rectangle GetHeaderCellRect(int col)
	{
		Rectangle bounds = this.DataRect;
		C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[col];
		bounds.Height = c1DisplayColumn.Height;
		bounds.Y += c1DisplayColumn.CellY - this.ColumnScrollOffset;
		bounds.Width = this.HeaderWidth;
		return bounds;
	}
	/// <summary>
	/// One-pixel-separated strip directly above DataRect, as wide as DataRect and
	/// RecordSelectorSize tall.
	/// </summary>
	private Rectangle GetSelectorBounds()
	{
		Rectangle bounds = this.DataRect;
		bounds.Y = this.DataRect.Top - this.RecordSelectorSize - 1;
		bounds.Height = this.RecordSelectorSize;
		return bounds;
	}
	/// <summary>
	/// With a host this is the whole selector strip. Otherwise a negative row gives
	/// Rectangle.Empty, and a row of 0 or more gets the selector strip above the frozen area when
	/// there is one.
	/// </summary>
	internal override Rectangle GetRowBounds(int row)
	{
		Rectangle result = Rectangle.Empty;
		if (this.HasHost)
		{
			result = this.GetSelectorBounds();
		}
		else if (row >= 0)
		{
			result.X = this.GetRowOffset(row);
			result.Width = this.GetColumnWidth2(row);
			if (this.FrozenColumnCount > -1)
			{
				result.Y = this.FrozenRect.Top - this.RecordSelectorSize - 1;
			}
			else
			{
				result.Y = this.DataRect.Top - this.RecordSelectorSize - 1;
			}
			result.Height = this.RecordSelectorSize;
		}
		return result;
	}
	protected override Rectangle GetResizeBounds(int row, int col)
	{
		return this.GetCaptionCellBounds(row, col);
	}
	/// <summary>
	/// Left part of the cell rectangle, HeaderWidth wide, where the column caption is drawn.
	/// </summary>
	private Rectangle GetCaptionCellBounds(int row, int col)
	{
		Rectangle result = this.ComputeCellRect(row, col);
		result.Width = this.HeaderWidth;
		return result;
	}
	/// <summary>
	/// Trims the column divider from the bottom and the grid line from the right, so the content
	/// does not paint over the lines.
	/// </summary>
	internal override Rectangle GetCellBounds2(int row, int col)
	{
		Rectangle rectangle = this.GetCellArea(row, col);
		C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[col];
		rectangle.Height -= c1DisplayColumn.ColumnDivider.LineWidth;
		rectangle.Width -= this.GridLineStyle.LineWidth;
		return rectangle;
	}
	/// <summary>
	/// Value part of the row. With a row width of 400, a header of 80 and a gap of 5, it starts 85
	/// pixels into the row and is 315 wide.
	/// </summary>
	internal override Rectangle GetCellArea(int row, int col)
	{
		Rectangle rectangle = this.ComputeCellRect(row, col);
		rectangle.Width = this.GetColumnWidth2(row) - this.HeaderWidth - this.rowGap;
		rectangle.X = this.GetRowOffset(row) + this.HeaderWidth + this.rowGap;
		return rectangle;
	}
	internal override void DrawCell(PaintEventArgs e, int row, int col)
	{
		base.DrawCell(e, row, col);
		if (this.ColumnHeaders)
		{
			C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[col];
			if (c1DisplayColumn != null && c1DisplayColumn.Visible)
			{
				Rectangle rectangle = this.GetCaptionCellBounds(row, col);
				C1.Win.GaldaTia.Style style = this.GetHeadingStyle(c1DisplayColumn);
				style.DrawCellCore(e.Graphics, rectangle, c1DisplayColumn.m_dataCol.Caption, false, false, this.DataRect, C1.Win.GaldaTia.Styles.DrawCellFlags.All);
				// The glyph is placed at the caption's right edge inside its border and padding, 2
				// pixels down and 4 pixels shorter than the caption. Its bounds are stored so that
				// HandleCellClick can hit-test them later.
				if (this.Grid.HasExpressionKind(global::BoolMode.Editor2) && c1DisplayColumn.AllowExpressionEditing)
				{
					Image image = this.Grid.Glyphs[C1.Win.GaldaTia.GlyphType.ExpressionEditor];
					Rectangle rectangle2 = new Rectangle(rectangle.Right - style.Padding.Right - style.Borders.Right - image.Width, rectangle.Top + style.Borders.Top + style.Padding.Top + 2, image.Width, rectangle.Height - 4);
					c1DisplayColumn.SetFooterBounds(rectangle2);
					e.Graphics.DrawImageUnscaledAndClipped(image, rectangle2);
				}
			}
		}
	}
	/// <summary>
	/// This view has no split bar to drag.
	/// </summary>
	internal override bool TrySetSplitCursor(Point point)
	{
		return false;
	}
	private bool TrySetResizeCursor(int row, int col, Point point)
	{
		C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[col];
		if (c1DisplayColumn != null && c1DisplayColumn.Visible)
		{
			Rectangle rectangle = this.GetCaptionCellBounds(row, col);
			// Finds the neighbour column: the previous one when col is the first visible column
			// but not column 0, otherwise the next one unless col is the last. In the first case
			// the caption height becomes 1, so the neighbour zone is measured from just below the
			// caption's top.
			int i = col;
			if (col == this.FindFirstVisibleColumn(0) && col != 0)
			{
				i = col - 1;
				rectangle.Height = 1;
			}
			else if (i != this.ColumnCount - 1)
			{
				i++;
			}
			C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn2 = this.DisplayColumns2[i];
			// Hidden neighbour zone, 3 to 6 pixels below the caption. Making the hidden column
			// active lets a drag give it a height again. LastHoverColumn receives the row index,
			// which CommitColumnResize reads as a row.
			if (i != col && !c1DisplayColumn2.Visible && c1DisplayColumn2.AllowSizing && point.X >= rectangle.Left && point.X <= rectangle.Right && point.Y - rectangle.Bottom >= 3 && point.Y - rectangle.Bottom <= 6)
			{
				this.SetHostCursor(Frame.cursorCache[EditKind.ColumnSizeDown] as Cursor);
				this.ActiveColumn = i;
				this.LastHoverColumn = row;
				return true;
			}
			// Within 3 pixels of the caption's right edge, the drag resizes the caption width.
			if (point.Y >= rectangle.Top && point.Y <= rectangle.Bottom && Math.Abs(point.X - rectangle.Right) < 3)
			{
				this.SetHostCursor(Cursors.SizeWE);
				this.resizingHeader = true;
				this.LastHoverColumn = row;
				return true;
			}
			// Within 3 pixels of the caption's bottom edge, the drag resizes this column's height.
			if (c1DisplayColumn.AllowSizing && point.X >= rectangle.Left && point.X <= rectangle.Right && Math.Abs(point.Y - rectangle.Bottom) < 3)
			{
				this.SetHostCursor(Cursors.SizeNS);
				this.ActiveColumn = col;
				this.LastHoverColumn = row;
				return true;
			}
		}
		return false;
	}
	internal override void UpdateCursorForHit(Point point)
	{
		// Cleared first so that only a hit in this call can select a caption resize.
		this.resizingHeader = false;
		int num = this.VisibleColumnCount2;
		if (this.ColumnHeaders && num > 0 && this.RowCount2 > 0)
		{
			// Frozen columns are tested before the scrolled columns in each visible row. The first
			// hit wins, and the base cursor logic runs only when nothing matched.
			for (int i = this.GetFirstVisibleRow(); i >= 0 && i <= this.GetLastVisibleRow(); i++)
			{
				if (this.FrozenColumnCount > -1)
				{
					for (int j = 0; j <= this.FrozenColumnCount; j++)
					{
						if (this.TrySetResizeCursor(i, j, point))
						{
							return;
						}
					}
				}
				for (int k = this.GetFirstVisibleColumn(false); k <= this.GetLastVisibleColumn(false); k++)
				{
					if (this.TrySetResizeCursor(i, k, point))
					{
						return;
					}
				}
			}
		}
		base.UpdateCursorForHit(point);
	}
	internal override void HandleCellClick(Point point)
	{
		base.HandleCellClick(point);
		// Uses the glyph bounds last stored by DrawCell. The first matching column opens the
		// expression editor for its data column.
		if (this.Grid.HasExpressionKind(global::BoolMode.Editor2))
		{
			int num = this.VisibleColumnCount2;
			if (this.ColumnHeaders && num > 0 && this.RowCount2 > 0)
			{
				int num2 = this.GetLastVisibleRow();
				for (int i = this.GetFirstVisibleRow(); i >= 0 && i <= num2; i++)
				{
					for (int j = this.GetFirstVisibleColumn(false); j <= this.GetLastVisibleColumn(false); j++)
					{
						C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[j];
						if (c1DisplayColumn.IsInFooterBounds(point))
						{
							this.Grid.OpenExpressionEditorForm(c1DisplayColumn.DataColumn);
							return;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Ends the drag and restores the host before raising RowResize. A cancel therefore leaves the
	/// sizes unchanged but still ends the drag.
	/// </summary>
	internal override void CommitColumnResize()
	{
		this.ResetHostState();
		this.DrawHorizontalGuide(this.MouseDownLocation);
		this.ReleaseCursorClip();
		this.ResetHostLayout();
		this.DragState = ModeKind.Idle;
		Rectangle rectangle = this.GetRowBounds(this.LastHoverColumn);
		C1.Win.GaldaTia.CancelEventArgs cancelEventArgs = new C1.Win.GaldaTia.CancelEventArgs();
		this.Grid.RaiseRowResize(cancelEventArgs);
		if (cancelEventArgs.Cancel)
		{
			return;
		}
		if (this.resizingHeader)
		{
			this.ViewCaptionWidthSetting = this.MouseDownLocation.X - rectangle.Left;
		}
		else
		{
			// New value width measured from the start of the value part. For example, a row left
			// of 10, a header of 80, a gap of 5 and a mouse X of 300 give 205. Values below 3 are
			// raised to 3.
			int num = this.MouseDownLocation.X - (rectangle.Left + this.HeaderWidth + this.rowGap);
			if (num < 3)
			{
				num = 3;
			}
			// AllRows changes the shared width and IndividualRows changes only the hovered row.
			// Any other setting leaves the widths as they were.
			switch (this.AllowRowSizing)
			{
			case RowSizingEnum.AllRows:
				this.ViewColumnWidthSetting = num;
				break;
			case RowSizingEnum.IndividualRows:
				this.Rows2[this.LastHoverColumn].Width = num;
				break;
			}
		}
		this.RecalculateLayout(false);
		this.InvalidateHost();
		this.ResetTopBottomRow();
	}
	/// <summary>
	/// This view draws no cell dividers.
	/// </summary>
	internal override void DrawCellDividers(PaintEventArgs e, Rectangle bounds, C1.Win.GaldaTia.C1DisplayColumn column)
	{
	}
	/// <summary>
	/// Keeps the full client height but limits drawing horizontally to the data area.
	/// </summary>
	internal override void ClipToVisibleArea(PaintEventArgs e)
	{
		Rectangle clientRect = this.ClientRect;
		clientRect.X = this.DataRect.Left;
		clientRect.Width = this.DataRect.Width;
		e.Graphics.SetClip(clientRect);
	}
	/// <summary>
	/// With no rows, only the standard row glyph is drawn in the selector strip, and only when the
	/// clip rectangle reaches that strip.
	/// </summary>
	internal override void PaintRows(PaintEventArgs e)
	{
		if (this.RowCount2 > 0)
		{
			base.PaintRows(e);
			return;
		}
		Rectangle rectangle = this.GetSelectorBounds();
		if (!e.ClipRectangle.IntersectsWith(rectangle))
		{
			return;
		}
		C1.Win.GaldaTia.Style style = this.EditStyle.CloneStyle();
		Image image = this.Grid.Glyphs[C1.Win.GaldaTia.GlyphType.StandardRow];
		style.DrawImageBlock(e.Graphics, rectangle, image);
	}
	/// <summary>
	/// Throws for a row or column outside the visible range. Unlike GetCellRect, the divider and
	/// grid lines are not trimmed.
	/// </summary>
	public override Rectangle GetCellBounds(int row, int col)
	{
		if (row < this.GetFirstVisibleRow() || row > this.GetLastVisibleRow())
		{
			throw new Exception(Strings.RowNotVisible);
		}
		if (col < this.GetFirstVisibleColumn(false) || col > this.GetLastVisibleColumn(false))
		{
			throw new Exception(Strings.ColumnNotVisible);
		}
		return this.GetCellArea(row, col);
	}
	public override Rectangle GetHeaderCellBounds(int col)
	{
		if (col < this.FindColumnAtPosition(0, false) || col > this.GetLastVisibleColumn(false))
		{
			throw new Exception(Strings.ColumnNotVisible);
		}
		return this.GetHeaderCellRect(col);
	}
	internal override Rectangle GetCellRect(int row, int col)
	{
		return this.GetCellBounds2(row, col);
	}
	/// <summary>
	/// Update repaints the regions that have already been invalidated.
	/// </summary>
	internal override void RefreshCurrentCell()
	{
		this.Update();
	}
	/// <summary>
	/// Drawn only when the marquee is active, the host is ready, this view is the active view and
	/// there are columns. A hidden current column gets no marquee.
	/// </summary>
	internal override void PaintMarquee(PaintEventArgs e)
	{
		if (this.MarqueeActive && this.IsHostReady && this.Grid.viewManager.ActiveView == this && this.ColumnCount > 0)
		{
			C1.Win.GaldaTia.C1DisplayColumn c1DisplayColumn = this.DisplayColumns2[this.CurrentColumn];
			if (!c1DisplayColumn.Visible)
			{
				return;
			}
			if (this.Marquee == MarqueeEnum.DottedRowBorder)
			{
				// Starts at the current row's first value cell. The width is DataRect.Width - x +
				// rowGap, and one pixel is taken off the width and the height so the 1-pixel pen
				// stays inside.
				int x = this.GetCellBounds2(this.CurrentRow, 0).X;
				Rectangle bounds = this.DataRect;
				bounds.X = x;
				bounds.Width -= x;
				bounds.Width += this.rowGap;
				bounds.Width--;
				bounds.Height--;
				using (C1.Win.GaldaTia.Style style = this.GetCellStyle(this.CurrentRow, c1DisplayColumn, false, false))
				{
					using (Pen pen = new Pen(style.MarqueeBorderColor, 1f))
					{
						using (Pen pen2 = new Pen(style.ForeColor, 1f))
						{
							// The border is drawn both on a new Graphics from the grid and on the
							// paint Graphics.
							using (Graphics graphics = this.Grid.CreateGraphics())
							{
								this.DrawMarqueeBorder(this.Marquee, pen, pen2, graphics, bounds);
							}
							this.DrawMarqueeBorder(this.Marquee, pen, pen2, e.Graphics, bounds);
							return;
						}
					}
				}
			}
			base.PaintMarquee(e);
			return;
		}
	}
}
