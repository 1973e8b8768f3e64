/*
 * Lays out a grid split with its columns wrapped onto stacked sub-lines, so one record spans
 * SubRows physical lines. LayoutColumns drives it: when SubRows is 0, AssignSubLines wraps columns
 * at the data area's right edge, then each sub-line is scaled to fill the data width and column X
 * offsets are recomputed. Header, filter bar, footer, cell rectangles and hit tests then shift
 * each column down by its SubLine times a line height. Resizing a column rescales the columns
 * after it on its sub-line, and a drag moves a column onto the target's sub-line, undone if the
 * move event is cancelled.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Util;

internal class MultiRowSplit : C1.Win.GaldaTia.Split
{
   #region Fields

   /// <summary>
   /// Set while LayoutColumns runs, so nested calls return at once.
   /// </summary>
   private bool inLayout;
   /// <summary>
   /// Index of the column being resized by CommitColumnResize, or -1; while it is not -1,
   /// LayoutColumns returns without work.
   /// </summary>
   private int resizingColumn = -1;

   #endregion

   #region Constructor
   internal MultiRowSplit() : base()
   { }

   internal MultiRowSplit(C1.Win.GaldaTia.GaldaTia g) : base((C1.Win.GaldaTia.BaseGrid.Frame) g)
   {
   }

   internal MultiRowSplit(C1.Win.GaldaTia.BaseGrid.View v) : base(v)
   { }
   #endregion Constructor

   #region OverriddenMethods
   internal override void RebuildColumns(C1.Win.GaldaTia.C1DataColumnCollection columns)
   {
   // SubRows 0 marks the line assignment stale, so the next LayoutColumns runs AssignSubLines.
   this.SubRows = 0;

   base.RebuildColumns(columns);
   }
   protected internal override void ComputeFixedArea()
   {
   // The frozen offset is kept at zero; FrozenColumnCount likewise reports -1.
   FrozenOffset = 0;
   }

   internal override void LayoutSplitBar()
   {
   // Carves the header and then the filter bar off the top of DataRect, each sized per sub-line,
   // e.g. CellHeight 20 over 3 sub-lines takes 60 pixels of header.
   HeaderBounds = DataRect;
   if (ColumnHeaders)
   {
   HeaderBounds.Height = CellHeight * this.SubRows;

   DataRect.Y += CellHeight * this.SubRows;
   DataRect.Height -= CellHeight * this.SubRows;
   }
   if (filterBar)
   {
   filterBarRect = DataRect;
   // One HorizontalScrollValue plus a grid line per sub-line, plus 4 pixels, e.g. (18 + 1) * 2 + 4
   // = 42; getFilterRect uses the same per-line step.
   filterBarRect.Height = (HorizontalScrollValue + GridLineStyle.LineWidth) * this.SubRows + 4;

   DataRect.Y += filterBarRect.Height;
   DataRect.Height -= filterBarRect.Height;

   base.SetFrozenFilterBounds(filterBarRect);
   }
   }
   internal override void LayoutFooter()
   {
   FooterRect = DataRect;
   if (HasFooter)
   {
   // The footer takes CaptionHeight2 per sub-line off the bottom of DataRect.
   FooterRect.Height = CaptionHeight2 * this.SubRows;
   FooterRect.Y = DataRect.Bottom - CaptionHeight2 * this.SubRows;
   DataRect.Height -= FooterRect.Height;
   }
   }

   private bool AreAllOnFirstSubLine()
   {
   for (int i = 0; i < ColumnCount - 1; i++)
   {
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[i];
   if (col.Visible && col.SubLine != 0)
   return false;
   }
   return true;
   }

   /// <summary>
   /// Place columns upon rows according to their SubLine property and current areas
   /// Compute SubRows (number of lines needed for vertical display of columns)
   /// </summary>
   internal virtual void AssignSubLines()
   {
   int x_end, prev_end; // columns ending point at the rows
   C1.Win.GaldaTia.C1DisplayColumn col;
   int i, y_end = 0;

   // x_end is where the next column would start on the current sub-line.
   x_end = ClientBounds.Left + SplitSizeBoxWidth;
   for (i = 0; i <= GetLastVisibleColumn(false); i++)
   {
   col = DisplayColumns2[i];
   if (col.Visible)
   {
   prev_end = x_end + col.Width + col.ColumnDivider.LineWidth;
   // A column that would cross the right border starts a new sub-line at the left, e.g. right
   // border 300, x_end 250 and width 80 cross, so the column ends at left + 80 on the next line.
   if (x_end <= DataRect.Right && prev_end > DataRect.Right) // column hits right border of the area
   {
   // to avoid the situation when current column ends at the next row
   if (i != 0 && DisplayColumns2[FindPrevVisibleColumn(i-1)].SubLine != y_end+1)
   y_end++;
   prev_end = ClientBounds.Left + SplitSizeBoxWidth + col.Width + col.ColumnDivider.LineWidth;
   // if even on the next row the column doesn't fit, cut it, but restrict y position to standard
   if (prev_end > DataRect.Right)
   prev_end = DataRect.Right - col.ColumnDivider.LineWidth;
   }
   x_end = prev_end;
   col.SubLineIndex = y_end;
   }
   }
   // One more than the last line index, so at least 1 after this runs, even with no visible
   // columns.
   this.SubRows = y_end + 1;
   }
		
   internal int GetSubLineWidth(int subLine)
   {
   // Visible columns on that sub-line, width plus divider; 0 when the line has none.
   int w = 0;
   for (int i = 0; i < ColumnCount; i++)
   {
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[i];
   if (col.Visible && col.SubLine == subLine)
   w += col.Width + col.ColumnDivider.LineWidth;
   }
   return w;
   }

   internal void ResizeSubLine(int subLine, float ratio, int fromInc)
   {
   for (int i = 0; i < ColumnCount; i++)
   {
   // Only columns after fromInc are scaled, so -1 scales the whole line and a just-resized column
   // keeps its new width.
   if (i > fromInc)
   {
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[i];
   if (col.Visible && col.SubLine == subLine)
   {
   // Rounds to nearest, e.g. ratio 1.25 on width 70 gives (int)(87.5 + 0.5) = 88, then raised to
   // MinWidth if smaller.
   int w = (int) (ratio * col.Width + 0.5);
   if (w < col.MinWidth)
   w = col.MinWidth;
   col.SetWidthValue(w);
   }
   }
   }
   if (ColumnCount > 0)
   {
   // Rounding and MinWidth leave a remainder, which is taken from or added to the line's last
   // column so the line matches DataRect.Width; e.g. 3 pixels over shrinks that column by 3, but
   // not below 0.
   int prevW = this.GetSubLineWidth(subLine);
   if (prevW != DataRect.Width)
   {
   int dif = prevW - DataRect.Width;
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[this.GetLastColumnInSubLine(subLine)];
   if (col != null)
   {
   int w = col.Width - dif;
   if (w < 0)
   w = 0;
   col.SetWidthValue(w);
   }
   }
   prevW = this.GetSubLineWidth(subLine);
   }
   }
		
   internal virtual void RefreshCurrentCellBounds()
   {
   for (int i = 0; i < this.SubRows; i++)
   {
   int w = this.GetSubLineWidth(i);
   // Each sub-line is scaled to fill the data width; a sub-line with width 0 is skipped.
   if (w != 0 && w != DataRect.Width)
   this.ResizeSubLine(i, (float)(DataRect.Width) / w, -1);
   }
   }
   internal int GetLastColumnInSubLine(int subline)
   {
   // Falls back to the last visible column when no visible column is on the sub-line; otherwise
   // the loop keeps the highest matching index.
   int res = FindPrevVisibleColumn(ColumnCount-1); //last Visible column 
   for (int i = 0; i < ColumnCount; i++)
   {
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[i];
   if (col.Visible && col.SubLine == subline)
   res = i;
   }
   return res;
   }
   internal int GetFirstColumnInSubLine(int subline)
   {
   // Falls back to the first visible column when the sub-line is empty; otherwise returns the
   // lowest matching index.
   int res = FindFirstVisibleColumn(0);
   for (int i = 0; i < ColumnCount; i++)
   {
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[i];
   if (col.Visible && col.SubLine == subline)
   return i;
   }
   return res;
   }

   private int CountColumnsInSubLine(int col)
   {
   // Counts visible columns sharing col's sub-line, col itself included when visible.
   int subline = DisplayColumns2[col].SubLine;
   int n = 0;
   for (int i = 0; i < ColumnCount; i++)
   {
   C1.Win.GaldaTia.C1DisplayColumn c = DisplayColumns2[i];
   if (c.Visible && c.SubLine == subline)
   n++;
   }
   return n;
   }
		
   internal virtual bool HasNoSubRows()
   {
   return SubRows == 0;
   }

   internal void GetFilterString()
   {
   // Assigns each visible column's CellX along its own sub-line, each line restarting at the
   // leading offset, and leaves HorizontalScrollRange at the farthest right end reached on any
   // line.
   HorizontalScrollRange = 0;
   int curLeft, n;
   C1.Win.GaldaTia.C1DisplayColumn c;

   for (int i = 0; i < SubRows; i++)
   {
   curLeft = GetLeadingOffset();

   for (n = 0; n <= GetLastVisibleColumn(false); n++)
   {
   c = DisplayColumns2[n];
   if (c != null && c.SubLine == i)
   {
   if (c.Visible)
   {
   c.CellX = curLeft;
   curLeft += c.Width;
   curLeft += c.ColumnDivider.LineWidth;
   if (curLeft > HorizontalScrollRange)
   HorizontalScrollRange = curLeft;
   }
   }
   }
   }
   }
   internal override void LayoutColumns()
   {
   if (resizingColumn != -1 || ColumnCount == 0)
   return;
		
   if (inLayout)
   return;
   inLayout = true;

   // Recalc split dependent properties
   if (HasNoSubRows())
   {
   // place columns upon rows according to their SubLine property and current areas
   AssignSubLines();
   RecalculateLayout(false);
   }
   // Recalc some aditional properties
   RefreshCurrentCellBounds();
   GetFilterString();
   // Publishes the line count to the grid.
   Grid.subRowCount = SubRows;
   inLayout = false;
   }
		
   internal override bool NeedsHorizontalScrollBar()
   {
   // Each sub-line is checked separately, since lines are stacked rather than placed side by side.
   for (int i = 0; i < SubRows; i++)
   {
   if (GetSubLineWidth(i) > DataRect.Width)
   return true;
   }
   return false;
   }

   internal override void CommitColumnResize()
   {
   // While resizingColumn is set, any LayoutColumns call returns early.
   resizingColumn = ActiveColumn;
   C1.Win.GaldaTia.C1DisplayColumn beforeResizing = DisplayColumns2[ActiveColumn];
   // beforeResizing is the same object before and after the commit, so these give the rest of the
   // line's width, e.g. area 500 with the column going from 100 to 150 scales later columns by 350
   // / 400 = 0.875.
   int oldSplitWidth = DataRect.Width - beforeResizing.Width;
   base.CommitColumnResize();
   int newSplitWidth = DataRect.Width - beforeResizing.Width;
   ResizeSubLine(beforeResizing.SubLine, (float)newSplitWidth / (float)oldSplitWidth, resizingColumn);
   resizingColumn = -1;
   RecalculateLayout(false);
   }
	
   internal override bool IsBeforeAnchorColumn(int column, Point p)
   {
   C1.Win.GaldaTia.C1DisplayColumn col1 = DisplayColumns2[column];
   C1.Win.GaldaTia.C1DisplayColumn col2 = DisplayColumns2[HorizontalOffset2];
   // When the column is on another sub-line than the one at HorizontalOffset2, only a point left
   // of the data area counts as before it.
   if (col1.SubLine == col2.SubLine)
   return base.IsBeforeAnchorColumn(column, p);

   if (p.X < DataRect.Left)
   return true;
   return false;
   }
		
   internal override bool CanResizeBetween(int left, int right)
   {
   // Neighbors in the display order on different sub-lines are not side by side on screen, so no
   // resize is offered between them.
   if (DisplayColumns2[left].SubLine != DisplayColumns2[right].SubLine)
   return false;
   return true;
   }
		
   internal override bool StartColumnDragFeedback(Point pt)
   {
   bool ret = false;
   if (DragState == ModeKind.ColumnDrag)
   {
   ret = base.StartColumnDragFeedback(pt);
   // A column alone on its sub-line shows the No cursor; OnColumnDragMouseUp checks that cursor
   // and drops the move.
   if (ret && this.CountColumnsInSubLine(HorizontalOffset2) < 2)
   this.SetHostCursor(Cursors.No);
   }
   return ret;
   }
	
   internal override void OnColumnDragMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
   {
   EndColumnDrag();
   if (Grid.Cursor == Cursors.No)
   return;
		
   if (HorizontalOffset2 != MoveToIndex)
   {
   C1.Win.GaldaTia.C1DisplayColumn dragCol = DisplayColumns2[HorizontalOffset2];
   C1.Win.GaldaTia.C1DisplayColumn toCol = DisplayColumns2[MoveToIndex];
			
   Point realPos = System.Windows.Forms.Control.MousePosition;
   realPos = ToClientPoint(realPos);

   // no recalc before is necessary - dragging is active all the time
   // the part of column is shown if the rest is outside the area 
   // so we can recalc before removing drag column and we don't need to do it after
   if (MoveToIndex != 0 && IsBeforeAnchorColumn(MoveToIndex, realPos))
   MoveToIndex--;
				
   // Removing and then inserting at MoveToIndex reorders the display list.
   DisplayColumns2.RemoveAt(HorizontalOffset2);
   DisplayColumns2.Insert(MoveToIndex, dragCol);
			
   int old_subline = dragCol.SubLineIndex;
   // The dragged column takes the target column's sub-line before the relayout.
   dragCol.SubLineIndex = toCol.SubLine;
   LayoutColumns();

   // notification of column moving
   ColMoveEventArgs _event = new ColMoveEventArgs(HorizontalOffset2, MoveToIndex, dragCol);
   Grid.RaiseColMove(_event);
   // If user wishes to cancel the event
   if (_event.Cancel == true)
   {
   // On cancel both the order and the old sub-line are restored and laid out again.
   RestoreColumnOrder(_event);
   dragCol.SubLineIndex = old_subline;
   LayoutColumns();
   }
   InvalidateHost();
   }
   }
		
   private int GetSubLineTop(int subline)
   {
   // Adds whole cell heights to the header cell of the first visible column, which
   // GetHeaderCellRect has already shifted by that column's own sub-line.
   int leftCol = FindFirstVisibleColumn(0);
   Rectangle r = GetHeaderCellRect(leftCol);
   r.Offset(0, CellHeight * subline);
   return r.Y;
   }
		
   internal override int GetGroupOffset(C1.Win.GaldaTia.C1DisplayColumn column)
   {
   return (CellHeight * column.SubLine);
   }
		
   internal override int GetColumnAtPoint(System.Drawing.Point p)
   {
   int i, st, y;
   Rectangle rect;
   for (i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
   {
   rect = GetHeaderCellRect(i);
   if (rect.Contains(p))
   return i;
   }
   // When no header cell holds the point, a point beside the data area on another sub-line than
   // the column at HorizontalOffset2 maps to that line's first or last column; the Y range
   // includes both edges.
   st = DisplayColumns2[HorizontalOffset2].SubLine;
   for (i = 0; i < SubRows; i++)
   {
   if (i != st)
   {
   y = GetSubLineTop(i);
   if (p.Y >= y && p.Y <= y + CellHeight)
   {
   // Return first or last col in line, if the cursor is outside the area
   if (p.X <= DataRect.Left)
   return GetFirstColumnInSubLine(i);
   if (p.X >= DataRect.Right)
   return GetLastColumnInSubLine(i);
   }
   }
   }

   return -1;
   }
		
   internal override bool IsRowOutOfView(int s)
   {
   // Uses the current column's rectangle, which ComputeCellRect shifts onto its sub-line, so only
   // that line must lie within DataRect.
   System.Drawing.Rectangle r = base.ComputeCellRect(s, CurrentColumn);
   if (r.Bottom > DataRect.Bottom || r.Top < DataRect.Top)
   return true;
   return false;
   }

   #region Filtering
   protected override bool filterColumnAt(System.Drawing.Point p, out int column)
   {
   column = -1;
   for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
   {
   if (getFilterRect(i).Contains(p))
   {
   column = i;
   return true;
   }	
   }
   return false;
   }
   protected bool HitTestFilterInRow(Point p, int yAreaIndex, out int column)
   {
   column = -1;
   Rectangle res;
   for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
   {
   // ComputeCellRect places each column on its own sub-line within the row, so the test hits the
   // right line.
   res = this.ComputeCellRect(yAreaIndex, i);
   if (res.Contains(p))
   {
   column = i;
   return true;
   }	
   }
   return false;
   }
		
   internal override bool TryHitTestColumn(System.Drawing.Point p, out int column)
   {
   column = -1;
   System.Drawing.Rectangle r;
   for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
   {
   r = this.GetHeaderCellRect(i);
   if (r.Contains(p))
   {
   column = i;
   return true;
   }	
   }
   return false;
   }
		
   internal override bool HitTestColumn(System.Drawing.Point p, out int column)
   {
   int yAreaIndex;
   // Points on the top edge are tested against the header cells; all others go through the row and
   // per-line cell test.
   if (p.Y == 0)
   { 
   //some bug could cause exception, so check borders
   column = -1;
   Rectangle r;
   for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
   {
   r = this.GetHeaderCellRect(i);
   if (r.Contains(p))
   {
   column = i;
   return true;
   }	
   }
   return false;
   }
			
   column = -1;
   if (TryGetRowAtPoint(p, out yAreaIndex) && this.HitTestFilterInRow(p, yAreaIndex, out column))
   return true;
   return false;
   }

   internal override bool TryGetCellAt(System.Drawing.Point p, out int yAreaIndex, out int column)
   {
   column = -1;
   if (TryGetRowAtPoint(p, out yAreaIndex) && this.HitTestFilterInRow(p, yAreaIndex, out column))
   return true;
   return false;
   }
		
   protected internal override System.Drawing.Rectangle getFilterRect(int column)
   {
   Rectangle r = ComputeCellRect(this.GetFirstVisibleRow(), column);
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[column];
   if (col == null)
   r.Height = 0;
   else
   r.Y = filterBarRect.Y + (HorizontalScrollValue * col.SubLine) + (col.SubLine * GridLineStyle.LineWidth);
   return r;
   }
		
   #endregion
		
   internal override System.Drawing.Rectangle ComputeCellRect(int yAreaIndex, int x)
   {
   // An out-of-range x yields an empty rectangle rather than an index error.
   if (x < 0 || DisplayColumns2.Count <= x) return Rectangle.Empty;

   Rectangle r = base.ComputeCellRect(yAreaIndex, x);

   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[x];
   // Each record row is split into lines of HorizontalScrollValue plus one grid line, e.g. value
   // 18, line width 1 and SubLine 2 move the cell down 38 and make it 19 high.
   r.Y += HorizontalScrollValue * col.SubLine + (col.SubLine * GridLineStyle.LineWidth);
   r.Height = HorizontalScrollValue + GridLineStyle.LineWidth;

   return r;
   }
		

   // Determines cell rectangle in the header area via its left pos.
   internal override System.Drawing.Rectangle GetHeaderCellRect(int column)
   {
   Rectangle r = base.GetHeaderCellRect(column);
			
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[column];
   r.Offset(0, CellHeight * col.SubLine);
   return r;
   }
		
   internal override System.Drawing.Rectangle GetFooterCellRect(int x)
   {
   Rectangle r = HeaderBounds;
   r.Height = CellHeight;
	
   C1.Win.GaldaTia.C1DisplayColumn col = DisplayColumns2[x];
   // X follows the CellX set by GetFilterString, minus the horizontal scroll offset; Y then steps
   // down CaptionHeight2 per sub-line.
   r.X = ClientBounds.Left + SplitSizeBoxWidth + col.CellX - ColumnScrollOffset;
   r.Width = ((C1.Win.GaldaTia.BaseGrid.View)this).GetColumnWidth(x);
   r.Y = FooterRect.Top;
   r.Offset(0, CaptionHeight2 * col.SubLine);
		
   return r;
   }

   internal override System.Drawing.Rectangle GetRowBounds(int area)
   {
   // Negative areas are the row-header strips: -1 spans the header over all sub-lines, any other
   // negative value the footer.
   if (area >= 0)
   return base.GetRowBounds(area);
				
   Rectangle r = ClientRect;
   if (Caption2.Length != 0)
   r.Y += CaptionHeight3;

   if (area == -1) // size header area
   r.Height = CellHeight * SubRows;
   else
   {
   r = FooterRect;
   r.Height = CaptionHeight2 * SubRows;
   r.X = ClientRect.X;
   }
   r.Width = SplitSizeBoxWidth;
   return r;
   }
		
   internal override void DrawCellDividers(System.Windows.Forms.PaintEventArgs e, Rectangle rect, C1.Win.GaldaTia.C1DisplayColumn col)
   {
   rect.Height--;
   rect.Width--;
   // Only the bottom sub-line gets the grid's row line; inner lines use the grid-lines setting, so
   // lines within one record can look different from the line between records.
   if (col.SubLine == SubRows - 1)
   GridLineStyle.DrawHorizontal(e.Graphics, rect);
   else
   CellGridLines.DrawHorizontal(e.Graphics, rect);

   col.ColumnDivider.DrawVertical(e.Graphics, rect, IsRightToLeft);
   }
		
   internal override bool IsMergedCell(int dragColumn, int toColumn)
   {
   return false;
   }
   protected internal override void setAutoSizeRowHeight(int col, int value)
   {
   if (this.SubRows == 0)
   {
   base.setAutoSizeRowHeight(col, value);
   return;	
   }
   // Scales one line's height to the whole record, e.g. 18 over 3 sub-lines with 1-pixel lines
   // gives 18 * 3 + 2 = 56.
   value = value * this.SubRows + (this.SubRows - 1) * GridLineStyle.LineWidth;
   SetRowSizingHeight(value);
   RecalculateLayout(false);
   InvalidateRect(ClientRect);
   }
		
   internal override void SetRowSizingHeight(int height)
   {
   if (this.SubRows == 0)
   {
   base.SetRowSizingHeight(height);
   return;
   }
   // Inverse of the above: 56 becomes (56 - 2) / 3 = 18 per line; a result of 0 or less keeps the
   // full height.
   int newHeight = (height - (SubRows - 1) * GridLineStyle.LineWidth) / this.SubRows;
   Grid.rowHeightPx = newHeight <= 0 ? height : newHeight;
   }
   #endregion
		
   #region Properties

   // Return pseudoFirst Visible column: area end -1 
   internal override int FrozenColumnCount
   {
   get { return -1;}
   }
   /// <summary>
   /// A record is SubRows lines, each one HorizontalScrollValue plus a grid line; with SubRows 0 it
   /// is just the value.
   /// </summary>
   internal override int RowHeight { get { return SubRows == 0 ? HorizontalScrollValue : HorizontalScrollValue * SubRows + SubRows * GridLineStyle.LineWidth;}}

   private GridLines CellGridLines { get { return ((C1.Win.GaldaTia.GaldaTia)Grid).GridLinesSettings;}}

   #endregion

   protected internal override int newLeft(int left)
   {
   // The horizontal position is ignored; both this and FindColumnAtPosition return the first
   // visible column.
   return FindFirstVisibleColumn(0);
   }

   internal override int FindColumnAtPosition(int left, bool firstFullVisible = false)
   {
   return FindFirstVisibleColumn(0);
   }

   internal override int GetLastVisibleColumn(bool fromOwnerDraw = false)
   {
   // AnchorRowIndex caches the last visible column; a negative value triggers the lookup, and any
   // non-negative value is returned as is.
   if (AnchorRowIndex >= 0)
   return AnchorRowIndex;

   AnchorRowIndex = FindPrevVisibleColumn(ColumnCount - 1);
   return AnchorRowIndex;
   }
		
   internal override RowSizingEnum GetRowSizingMode()
   {
   // Any setting other than None is reported as AllRows.
   if (RowSizing != RowSizingEnum.None)
   return RowSizingEnum.AllRows;
   return RowSizing;
   }
}
