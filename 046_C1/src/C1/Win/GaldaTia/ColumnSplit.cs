/*
 * Lays out a grid's display columns over several stacked sub-lines per record; the count rowNum
 * comes from the grid's linesPerRow, or 1 when Grid is null. LayoutColumns places the leading run
 * of visible merged columns in a strip that spans all sub-lines, records where it ends in
 * lastNonMergedIdx, and places the remaining columns line by line from each column's SubLine. The
 * rectangle, hit-test and drawing overrides then shift each cell down by its sub-line.
 * AssignSubLines picks the SubLine values by moving columns down to balance line widths, and
 * GetFilterString then widens the narrower lines so that all of them end at the same width. During
 * a column drag, UpdateColumnDropTarget stores the target header sub-line in sortedHeaderRow, and
 * OnColumnDragMouseUp applies it together with the new position.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia.BaseGrid;
using View = C1.Win.GaldaTia.BaseGrid.View;
using C1.Win.GaldaTia.Util;
using System;

namespace C1.Win.GaldaTia
{
    internal class ColumnSplit : Split
    {
        /// <summary>
        /// Header sub-line under the pointer during a column drag, or -1 outside the header.
        /// UpdateColumnDropTarget writes it and OnColumnDragMouseUp gives it to the moved column as
        /// its new sub-line.
        /// </summary>
        private int sortedHeaderRow = -1;
        /// <summary>
        /// Index of the last column in the leading run of visible merged columns laid out across
        /// all sub-lines, or -1 when there is none. LayoutColumns sets it; the width helpers and
        /// the rectangle methods read it.
        /// </summary>
        private int lastNonMergedIdx = -1;

        internal ColumnSplit()
        {
        }

        internal ColumnSplit(GaldaTia table) : base(table)
        {
        }

        internal ColumnSplit(View table) : base(table)
        {
        }

        /// <summary>
        /// Compute fixed area extent.
        /// </summary>
        protected internal override void ComputeFixedArea()
        {
            // No frozen area: the offset is always zero.
            FrozenOffset = 0;
        }

        private int GetRowWidth(int[] assignments, int row)
        {
            int width = 0;
            int colnum = DisplayColumns2.Count;
            // Adds the visible merged columns before lastNonMergedIdx, a width that every line
            // shares.
            for (int i = 0; i < Math.Min(lastNonMergedIdx, colnum); i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (col.Visible)
                    width += col.Width;
            }

            int stIdx = Math.Max(assignments[row], lastNonMergedIdx + 1);
            int endIdx = -1;
            // The first line runs to the end unless a later line has a start. A later line whose
            // start is 0 keeps endIdx at -1 and adds nothing.
            if (row == 0)
                endIdx = colnum - 1;
            if (row < assignments.Length - 1 && assignments[row + 1] > 0)
                endIdx = assignments[row + 1] - 1;
            else if (row > 0 && assignments[row] > 0)
                endIdx = colnum - 1;
            for (int i = stIdx; i <= endIdx; i++)
            {
                var col = DisplayColumns2[i];
                if (col.Visible)
                    width += col.Width;
            }
            return width;
        }

        /// <summary>
        /// Widest line of a trial layout, the value AssignSubLines tries to lower.
        /// </summary>
        private int GetMaxRowWidth(int[] assignments)
        {
            int maxWidth = 0;
            for (int i = 0; i < assignments.Length; i++)
                maxWidth = Math.Max(maxWidth, GetRowWidth(assignments, i));
            return maxWidth;
        }

        /// <summary>
        /// Counts the columns in the same range as GetRowWidth, hidden ones included, so a hidden
        /// column also makes a line count as holding more than one column.
        /// </summary>
        private int GetRowColNum(int[] assignments, int row)
        {
            int num = 0;
            int colnum = DisplayColumns2.Count;
            int stIdx = Math.Max(assignments[row], lastNonMergedIdx + 1);
            int endIdx = -1;
            if (row == 0)
                endIdx = colnum - 1;
            if (row < assignments.Length - 1 && assignments[row + 1] > 0)
                endIdx = assignments[row + 1] - 1;
            else if (row > 0 && assignments[row] > 0)
                endIdx = colnum - 1;
            for (int i = stIdx; i <= endIdx; i++)
            {
                var col = DisplayColumns2[i];
                num++;
            }
            return num;
        }

        /// <summary>
        /// A trial layout can still be improved only if some line other than the last holds two or
        /// more columns and some line other than the last is wider than the last line. An empty
        /// last line has width 0, so any non-empty earlier line keeps the loop going.
        /// </summary>
        private bool IsRowSplittable(int[] assignments)
        {
            bool merged = true;
            for (int i = 0; i < assignments.Length - 1; i++)
                if (GetRowColNum(assignments, i) > 1)
                {
                    merged = false;
                    break;
                }
            if (merged)
                return false;
            int maxWidth = GetRowWidth(assignments, assignments.Length - 1); 
            for (int i = 0; i < assignments.Length - 1; i++)
                if (maxWidth < GetRowWidth(assignments, i))
                    return true;
            return false;
        }

        /// <summary>
        /// Finds the widest line with two or more columns among all but the last (ties keep the
        /// earlier line) and moves its last column down to the next line.
        /// </summary>
        private void SplitLowestRow(int[] assignments)
        {
            int targetWidth = -1;
            int lowest = 0;
            for (int i = 0; i < assignments.Length - 1; i++)
            {
                if (GetRowColNum(assignments, i) > 1 && targetWidth < GetRowWidth(assignments, i))
                {
                    targetWidth = GetRowWidth(assignments, i);
                    lowest = i;
                }
            }
            // If the next line already has a start, lowering that start by one moves this line's
            // last column onto it. Otherwise the next line opens with only the final column, which
            // is this line's last column because an empty next line leaves this line running to
            // the end.
            if (assignments[lowest + 1] > 0)
                assignments[lowest + 1] -= 1;
            else
                assignments[lowest + 1] = DisplayColumns2.Count - 1;
        }
        
        internal void AssignSubLines()
        {
            if (VisibleColumnCount2 == 0)
                return;

            int[] assignments = new int[Math.Min(rowNum, VisibleColumnCount2)];
            assignments[0] = 0;
            int[] targetAssignments = (int[])assignments.Clone();
            int targetWidth = GetMaxRowWidth(targetAssignments);
            while (IsRowSplittable(assignments))
            {
                SplitLowestRow(assignments);
                // Only a strict drop in the widest line replaces the saved layout, so a later
                // layout of equal width does not.
                if (targetWidth <= GetMaxRowWidth(assignments))
                    continue;
                targetWidth = GetMaxRowWidth(assignments);
                assignments.CopyTo(targetAssignments, 0);
            }

            for (int currcol = DisplayColumns2.Count, i = 0; i < currcol; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                for (int j = targetAssignments.Length - 1; j >= 0; j--)
                {
                    if (targetAssignments[j] <= i)
                    {
                        col.SubLine = j;
                        break;
                    }
                }
            }

            // Evens out the line widths and recalculates the layout.
            GetFilterString();
        }

        /// <summary>
        /// Makes every sub-line as wide as the widest one, counting only non-merged columns. It
        /// adds each narrower line's shortfall to the width of that line's last visible column,
        /// then recalculates the layout. Example: lines of 300 and 250 pixels widen the last column
        /// of the second line by 50.
        /// </summary>
        internal void GetFilterString()
        {
            int width;

            width = 0;
            for (int i = 0; i < rowNum; i++)
            {
                int lrw = GetSubLineDisplayWidth(i, true);
                if (width < lrw)
                    width = lrw;
            }

            for (int i = 0; i < rowNum; i++)
            {
                int crw = GetSubLineDisplayWidth(i, true);
                if (width == crw)
                    continue;
                int el = GetFilterStringAtLevel(i);
                C1DisplayColumn col = DisplayColumns2[el];
                // For a line with no columns, GetFilterStringAtLevel falls back to the grid's last
                // visible column; this check keeps that column from being widened for a line it is
                // not on.
                if (col.SubLine == i)
                    col.Width += (width - crw);
            }

            RecalculateLayout(false);
        }

        /// <summary>
        /// Gives each column its CellX offset and sets HorizontalScrollRange to the widest sub-line
        /// plus the merged strip.
        /// </summary>
        internal override void LayoutColumns()
        {
            // Clamps SubLine into 0 to rowNum - 1 before it is used to place cells; with two
            // lines, a SubLine of 3 becomes 1.
            int count = DisplayColumns2.Count;
            for (int i = 0; i < count; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (col.SubLine >= rowNum)
                    col.SubLine = rowNum - 1;
                if (col.SubLine < 0)
                    col.SubLine = 0;
            }

            lastNonMergedIdx = -1;
            int mergedWidth = 0;
            int x = 0;
            // Lays out the leading visible columns whose Merge is set, left to right from x = 0.
            // Hidden columns are skipped, and the first visible column with Merge None ends the
            // run.
            for (int i = 0; i < count; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (!col.Visible)
                    continue;
                if (col.Merge == ColumnMergeEnum.None)
                    break;
                col.CellX = x;
                x += col.Width + col.ColumnDivider.LineWidth;
                mergedWidth += col.Width + col.ColumnDivider.LineWidth;
                lastNonMergedIdx = i;
            }

            // Every later column is placed on its sub-line, starting after the merged strip. A new
            // line begins whenever SubLineIndex differs from that of the previous visible column,
            // so a line whose columns are not adjacent in the list starts again at x.
            int lineX = x;
            int subLine = -1;
            HorizontalScrollRange = 0;
            int lineWidth = 0;
            int last = GetLastVisibleColumn(false);
            for (int i = lastNonMergedIdx + 1; i <= last; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (!col.Visible)
                    continue;
                if (subLine != col.SubLineIndex)
                {
                    if (lineWidth > HorizontalScrollRange)
                        HorizontalScrollRange = lineWidth;
                    lineWidth = 0;
                    lineX = x;
                    subLine = col.SubLineIndex;
                }
                col.CellX = lineX;
                lineX += col.Width + col.ColumnDivider.LineWidth;
                lineWidth += col.Width + col.ColumnDivider.LineWidth;
            }
            // Example: a merged strip of 100 and lines of 200 and 150 pixels give a range of 300.
            if (lineWidth > HorizontalScrollRange)
                HorizontalScrollRange = lineWidth;
            HorizontalScrollRange += mergedWidth;
        }

        /// <summary>
        /// Takes rowNum header lines of CellHeight off the top of DataRect. When the filter bar is
        /// shown, it then takes a band of rowNum lines, each HorizontalScrollValue plus one grid
        /// line tall, plus 4 pixels; with 20, 1 and two lines that is 46.
        /// </summary>
        internal override void LayoutSplitBar()
        {
            HeaderBounds = DataRect;
            if (ColumnHeaders)
            {
                HeaderBounds.Height = CellHeight * rowNum;
                DataRect.Y += CellHeight * rowNum;
                DataRect.Height -= CellHeight * rowNum;
            }
            if (filterBar)
            {
                filterBarRect = DataRect;
                filterBarRect.Height = (HorizontalScrollValue + GridLineStyle.LineWidth) * rowNum + 4;
                DataRect.Y += filterBarRect.Height;
                DataRect.Height -= filterBarRect.Height;
                base.SetFrozenFilterBounds(filterBarRect);
            }
        }

        /// <summary>
        /// Takes a footer of rowNum lines of CaptionHeight2 from the bottom of DataRect.
        /// </summary>
        internal override void LayoutFooter()
        {
            FooterRect = DataRect;
            if (HasFooter)
            {
                FooterRect.Height = CaptionHeight2 * rowNum;
                FooterRect.Y = DataRect.Bottom - CaptionHeight2 * rowNum;
                DataRect.Height -= FooterRect.Height;
            }
        }

        /// <summary>
        /// Vertical offset of the column's sub-line; for example, SubLine 2 with CellHeight 18
        /// gives 36.
        /// </summary>
        internal override int GetGroupOffset(C1DisplayColumn col)
        {
            return CellHeight * col.SubLine;
        }

        /// <summary>
        /// Top of header sub-line row, measured from the header cell of the first visible column
        /// and stepped down by CellHeight per line.
        /// </summary>
        private int GetColRowY(int row)
        {
            int idx = FindFirstVisibleColumn(0);
            Rectangle rect = GetHeaderCellRect(idx);
            rect.Offset(0, CellHeight * row);
            return rect.Y;
        }

        /// <summary>
        /// Index of the last visible column on the given sub-line. When the line has none, the last
        /// visible column overall is returned instead.
        /// </summary>
        internal int GetFilterStringAtLevel(int row)
        {
            int temp = FindPrevVisibleColumn(ColumnCount - 1);
            for (int i = 0; i < ColumnCount; i++)
            {
                var col = DisplayColumns2[i];
                if (col.Visible && col.SubLine == row)
                    temp = i;
            }
            return temp;
        }

        /// <summary>
        /// Index of the first visible column on the sub-line, optionally ignoring merged ones.
        /// Falls back to the first visible column overall.
        /// </summary>
        internal int GetFirstColumnOfSubLine(int row, bool skipMerged)
        {
            int temp = FindFirstVisibleColumn(0);
            for (int i = 0; i < ColumnCount; i++)
            {
                var col = DisplayColumns2[i];
                if (col.Visible && col.SubLine == row)
                    if (!skipMerged || col.Merge == ColumnMergeEnum.None)
                        return i;
            }
            return temp;
        }

        /// <summary>
        /// Sums width plus divider of the visible columns on the line, from its first column to its
        /// last; a line with no visible columns sums to 0.
        /// </summary>
        internal int GetSubLineDisplayWidth(int row, bool skipMerged)
        {
            if (DisplayColumns2.Count <= 0) return 0;
            int first = GetFirstColumnOfSubLine(row, skipMerged);
            int last = GetFilterStringAtLevel(row);
            int width = 0;
            for (int i = first; i <= last; i++)
            {
                var col = DisplayColumns2[i];
                if (col.Visible && col.SubLine == row)
                    width = width + col.Width + col.ColumnDivider.LineWidth;
            }
            return width;
        }

        /// <summary>
        /// First tries the header cell under the point. Otherwise, on a header sub-line other than
        /// the one holding the column at HorizontalOffset2, a point left of DataRect maps to that
        /// line's first column and a point right of it maps to the line's last column. Anything
        /// else gives -1.
        /// </summary>
        internal override int GetColumnAtPoint(Point point)
        {
            for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
            {
                Rectangle rect = GetHeaderCellRect(i);
                if (rect.Contains(point))
                    return i;
            }
            int lastrow = DisplayColumns2[HorizontalOffset2].SubLine;
            for (int i = 0; i < rowNum; i++)
            {
                if (i == lastrow) continue;
                int rowY = GetColRowY(i);
                if (point.Y >= rowY && point.Y <= rowY + CellHeight)
                {
                    if (point.X <= DataRect.Left)
                        return GetFirstColumnOfSubLine(i, false);
                    if (point.X >= DataRect.Right)
                        return GetFilterStringAtLevel(i);
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses the base rectangle of the current column, without the sub-line offset, and reports
        /// the row as out of view if that rectangle crosses the top or bottom of DataRect.
        /// </summary>
        internal override bool IsRowOutOfView(int row)
        {
            Rectangle rect = base.ComputeCellRect(row, CurrentColumn);
            if (rect.Bottom > DataRect.Bottom || rect.Top < DataRect.Top)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the first visible column whose filter-bar cell contains the point.
        /// </summary>
        protected override bool filterColumnAt(Point pt, out int colIndex)
        {
            colIndex = -1;
            for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
            {
                if (!DisplayColumns2[i].Visible)
                    continue;
                if (getFilterRect(i).Contains(pt))
                {
                    colIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the visible column whose cell in the given data row, shifted to its sub-line,
        /// contains the point.
        /// </summary>
        protected bool FindColumnInRow(Point point, int row, out int viewIndex)
        {
            viewIndex = -1;
            for (int viewIdx = GetFirstVisibleColumn(false); viewIdx <= GetLastVisibleColumn(false); viewIdx++)
            {
                if (viewIdx < 0 || !DisplayColumns2[viewIdx].Visible)
                    continue;
                var r = ComputeCellRect(row, viewIdx);
                if (r.Contains(point))
                {
                    viewIndex = viewIdx;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hit-tests header cells, which GetHeaderCellRect places on their own sub-lines.
        /// </summary>
        internal override bool TryHitTestColumn(Point point, out int displayIndex)
        {
            displayIndex = -1;
            for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
            {
                if (!DisplayColumns2[i].Visible)
                    continue;
                if (GetHeaderCellRect(i).Contains(point))
                {
                    displayIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// TryGetRowAtPoint puts the row into viewIndex, which is passed to FindColumnInRow; the
        /// column it finds comes back through rowIndex.
        /// </summary>
        internal override bool HitTestColumn(Point point, out int rowIndex)
        {
            int viewIndex = -1;
            rowIndex = -1;
            if (TryGetRowAtPoint(point, out viewIndex) && FindColumnInRow(point, viewIndex, out rowIndex))
                return true;
            return false;
        }

        /// <summary>
        /// Here displayIndex receives the row from TryGetRowAtPoint and rowIndex receives the
        /// column from FindColumnInRow. With no display columns it returns false, leaving
        /// displayIndex 0 and rowIndex -1.
        /// </summary>
        internal override bool TryGetCellAt(Point point, out int displayIndex, out int rowIndex)
        {
            displayIndex = 0;
            rowIndex = -1;
            if (DisplayColumns2.Count > 0)
            {
                rowIndex = -1;
                if (TryGetRowAtPoint(point, out displayIndex))
                    return FindColumnInRow(point, displayIndex, out rowIndex);
            }
            return false;
        }

        /// <summary>
        /// Takes the column's cell rectangle in the first visible row and moves it into the filter
        /// bar, one band per sub-line of HorizontalScrollValue plus a grid line.
        /// </summary>
        protected internal override Rectangle getFilterRect(int column)
        {
            Rectangle rect = ComputeCellRect(GetFirstVisibleRow(), column);
            C1DisplayColumn dispCol = DisplayColumns2[column];
            if (dispCol != null)
                rect.Y = filterBarRect.Y + HorizontalScrollValue * dispCol.SubLine + dispCol.SubLine * GridLineStyle.LineWidth;
            return rect;
        }

        /// <summary>
        /// Gets the client rect for particular cell.
        /// </summary>
        /// <returns>The System.Drawing.Rectangle that represents the cell.</returns>
        internal override Rectangle ComputeCellRect(int row, int column)
        {
            // A column index outside the list yields Rectangle.Empty instead of reading past the
            // list.
            if (column < 0 || DisplayColumns2.Count <= column)
                return Rectangle.Empty;
            
            Rectangle rect = base.ComputeCellRect(row, column);
            C1DisplayColumn col = DisplayColumns2[column];
            // Merged leading columns span all sub-lines. Other columns move down by SubLine times
            // one line (HorizontalScrollValue plus a grid line) and take one line's height; with
            // 20, line width 1 and SubLine 2 that is Y + 42 and height 21.
            if (column <= (lastNonMergedIdx))
                rect.Height = HorizontalScrollValue * rowNum + GridLineStyle.LineWidth + 1;
            else
            {
                rect.Y += HorizontalScrollValue * col.SubLine + col.SubLine * GridLineStyle.LineWidth;
                rect.Height = HorizontalScrollValue + GridLineStyle.LineWidth;
            }
            return rect;
        }

        /// <summary>
        /// Gets the cell rect for particular column header cell.
        /// </summary>
        /// <returns>The System.Drawing.Rectangle that represents the column header cell.</returns>
        internal override Rectangle GetHeaderCellRect(int column)
        {
            Rectangle rect = base.GetHeaderCellRect(column);
            C1DisplayColumn col = DisplayColumns2[column];
            // Merged columns take the whole header height; the others drop by CellHeight per
            // sub-line.
            if (column <= (lastNonMergedIdx))
                rect.Height = HeaderBounds.Height;
            else
            {
                rect.Offset(0, CellHeight * col.SubLine);
            }
            return rect;
        }
        /// <summary>
        /// Gets the cell rect for particular column footer cell.
        /// </summary>
        /// <returns>The System.Drawing.Rectangle that represents the column footer cell.</returns>
        internal override Rectangle GetFooterCellRect(int column)
        {
            Rectangle rect = base.GetFooterCellRect(column);
            C1DisplayColumn col = DisplayColumns2[column];
            // Merged columns take the whole footer height; the others drop by CaptionHeight2 per
            // sub-line.
            if (column <= (lastNonMergedIdx))
                rect.Height = FooterRect.Height;
            else
            {
                rect.Offset(0, CaptionHeight2 * col.SubLine);
            }
            return rect;
        }

        /// <summary>
        /// Data rows use the base bounds. A negative row gives a box SplitSizeBoxWidth wide at the
        /// left edge. Row -1 is the header: it sits below the caption when there is one and is
        /// rowNum lines of CellHeight tall. Any other negative row is the footer, rowNum lines of
        /// CaptionHeight2 tall, whose rectangle replaces the caption-adjusted one.
        /// </summary>
        internal override Rectangle GetRowBounds(int row)
        {
            if (row >= 0)
                return base.GetRowBounds(row);
            Rectangle rect = ClientRect;
            if (Caption2.Length != 0)
                rect.Y += CaptionHeight3;
            if (row == -1)
                rect.Height = CellHeight * rowNum;
            else
            {
                rect = FooterRect;
                rect.Height = CaptionHeight2 * rowNum;
                rect.X = ClientRect.X;
            }
            rect.Width = SplitSizeBoxWidth;
            return rect;
        }

        /// <summary>
        /// Draws the dividers of a cell.
        /// </summary>
        /// <param name="e">The System.Windows.Forms.PaintEventArgs pe causing the wind proc message to arrive.</param>
        /// <param name="bounds">The bounds to draw cell in</param>
        /// <param name="col">Column to draw</param>
        internal override void DrawCellDividers(PaintEventArgs e, Rectangle bounds, C1DisplayColumn col)
        {
            bounds.Height--;
            bounds.Width--;
            // Only the bottom sub-line gets the split's GridLineStyle as its horizontal line;
            // lines between sub-lines use the owning grid's GridLinesSettings.
            if (col.SubLine == rowNum - 1)
                GridLineStyle.DrawHorizontal(e.Graphics, bounds);
            else
                gridLines.DrawHorizontal(e.Graphics, bounds);
            col.ColumnDivider.DrawVertical(e.Graphics, bounds, IsRightToLeft);
        }

        /// <summary>
        /// This split reports no cell as merged.
        /// </summary>
        internal override bool IsMergedCell(int row, int col)
        {
            return false;
        }

        /// <summary>
        /// Scales the auto-sized row height to all sub lines.
        /// </summary>
        /// <param name="width">Column width for which autosizeheight is being done.</param>
        /// <param name="height">Height calculated by autosizeheight.</param>
        protected internal override void setAutoSizeRowHeight(int width, int height)
        {
            // With rowNum lines, the single-line height is scaled to the whole record, including
            // the grid lines between lines. For example, 20 pixels on three lines of line width 1
            // gives 62, which SetRowSizingHeight divides back to 20.
            if (rowNum == 0)
                base.setAutoSizeRowHeight(width, height);
            else
            {
                height = height * rowNum + (rowNum - 1) * GridLineStyle.LineWidth;
                SetRowSizingHeight(height);
                RecalculateLayout(false);
                InvalidateRect(ClientRect);
            }
        }

        internal override void SetRowSizingHeight(int height)
        {
            if (rowNum == 0)
            {
                base.SetRowSizingHeight(height);
                return;
            }
            // Stores the per-line height: (height minus the grid lines between lines) / rowNum,
            // truncated; 63 on three lines of line width 1 gives 20. A result of 0 or less stores
            // the full height instead.
            int h = (height - (rowNum - 1)*GridLineStyle.LineWidth)/rowNum;
            Grid.rowHeightPx = h <= 0 ? height : h;
        }

        /// <summary>
        /// Row height for header rows.
        /// </summary>
        internal override int RowHeight
        {
            // rowNum lines of HorizontalScrollValue plus one grid line each; 20, 1 and three lines
            // give 63.
            get { if (rowNum != 0) return HorizontalScrollValue * rowNum + rowNum * GridLineStyle.LineWidth;
                return HorizontalScrollValue;
            }
        }

        /// <summary>
        /// GridLines of the split.
        /// </summary>
        GridLines gridLines { get { return ((GaldaTia)Grid).GridLinesSettings; } }

        /// <summary>
        /// Ignores its argument and always returns the first visible column.
        /// </summary>
        protected internal override int newLeft(int o)
        {
            return FindFirstVisibleColumn(0);
        }

        /// <summary>
        /// Ignores both arguments and always returns the first visible column.
        /// </summary>
        internal override int FindColumnAtPosition(int startCol, bool reverse = false)
        {
            return FindFirstVisibleColumn(0);
        }

        /// <summary>
        /// Last visible column.
        /// </summary>
        /// <returns>Last visible column shown in grid.cols index.</returns>
        internal override int GetLastVisibleColumn(bool useDrVis = false)
        {
            // The result is cached in AnchorRowIndex and returned unchanged once it is 0 or more.
            // useDrVis is not used.
            if (AnchorRowIndex >= 0)
                return AnchorRowIndex;
            else
                AnchorRowIndex = FindPrevVisibleColumn(ColumnCount - 1);
            return AnchorRowIndex;
        }

        /// <summary>
        /// The row sizing states.
        /// </summary>
        internal override RowSizingEnum GetRowSizingMode()
        {
            // Any sizing mode other than None becomes AllRows, matching the single per-line height
            // that SetRowSizingHeight stores for all sub-lines.
            if (RowSizing != RowSizingEnum.None)
                return RowSizingEnum.AllRows;
            else
                return RowSizing;
        }

        /// <summary>
        /// Picks the visible column that starts nearest to the right of the scroll value; a later
        /// column replaces the pick only if it starts more than 5 pixels further left. It also
        /// tracks the column with the furthest right edge, hidden or not. Example: scroll value 100
        /// and columns at 0, 150 and 300 pick the column at 150.
        /// </summary>
        internal override void MoveToNextColumn2()
        {
            int cur = HorizontalScrollBar.Value;
            int xmin = Int32.MaxValue;
            int k = -1;
            int lastDispIdx = -1;
            int r = -1;
            bool stdHScroll = false;
            for (int i = 0; i < ColumnCount; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (col.Visible && col.CellX > cur && col.CellX - cur + 5 < xmin - cur)
                {
                    k = i;
                    xmin = col.CellX;
                }
                if (col.CellX + col.Width > r)
                {
                    lastDispIdx = i;
                    r = col.CellX + col.Width;
                }
            }
            // When the furthest right edge already fits inside DataRect, that column is scrolled
            // to the left. Otherwise the left offset jumps to the picked column, which must have
            // an index above 0.
            if (r - HorizontalScrollBar.Value < DataRect.Width)
                stdHScroll = true;
            if (k > 0 && !stdHScroll)
            {
                SetLeftOffset(xmin);
                return;
            }
            if (stdHScroll && lastDispIdx >= 0)
                ScrollColumnToLeft(lastDispIdx);
        }

        /// <summary>
        /// Scrolls into view the visible column that starts left of the scroll value. A later
        /// column replaces the pick only if it starts beyond the right edge of the current pick,
        /// which xmin holds. The event argument is not used.
        /// </summary>
        internal override void MoveToPreviousColumn(ScrollEventArgs e)
        {
            int cur = HorizontalScrollBar.Value;
            int xmin = -1;
            int k = -1;
            for (int i = 0; i < ColumnCount; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (col.Visible && col.CellX < cur && cur - col.CellX < cur - xmin)
                {
                    k = i;
                    xmin = col.CellX + col.Width;
                }
            }

            if (k >= 0)
                ScrollColumnIntoView(k);
        }

        internal override void SetDropTarget(int col, Point point)
        {
            Console.WriteLine("displayinsertionpoint, col: " + col.ToString());
            base.SetDropTarget(col, point);
        }

        /// <summary>
        /// Number of visible columns on the sub-line; UpdateColumnDropTarget treats 0 as an empty
        /// line.
        /// </summary>
        private int GetRowSplit(int row)
        {
            int num = 0;
            int colnum = DisplayColumns2.Count;
            for (int i = 0; i < colnum; i++)
            {
                C1DisplayColumn col = DisplayColumns2[i];
                if (col.Visible && col.SubLine == row)
                    num += 1;
            }
            return num;
        }

        /// <summary>
        /// Number of visible columns sharing the given column's sub-line, the column itself
        /// included.
        /// </summary>
        private int GetMergedRowSplits(int col)
        {
            int subline = DisplayColumns2[col].SubLine;
            int num = 0;
            int colnum = DisplayColumns2.Count;
            for (int i = 0; i < colnum; i++)
            {
                C1DisplayColumn c = DisplayColumns2[i];
                if (c.Visible && c.SubLine == subline)
                    num++;
            }
            return num;
        }

        internal override bool StartColumnDragFeedback(Point point)
        {
            bool moving = false;
            if (DragState == ModeKind.Ready)
            {
                moving = base.StartColumnDragFeedback(point);
                // A column alone on its sub-line gets the No cursor; if the cursor is still No at
                // mouse-up, OnColumnDragMouseUp skips the move.
                if (moving && GetMergedRowSplits(HorizontalOffset2) < 2)
                    SetHostCursor(Cursors.No);
            }
            return moving;
        }

        /// <summary>
        /// Index of the CellHeight band of the header under the point, or -1 outside the header or
        /// below the rowNum bands.
        /// </summary>
        private int GetSortedHeaderRow(Point point)
        {
            if (!HeaderBounds.Contains(point))
                return -1;

            Rectangle rect = HeaderBounds;
            rect.Height = CellHeight;
            for (int i = 0; i < rowNum; i++)
            {
                if (rect.Contains(point))
                    return i;
                rect.Offset(0, CellHeight);
            }
            return -1;
        }

        /// <summary>
        /// Drop index on a header sub-line: the column whose header cell contains the point; else
        /// the line's last column when the point is right of it, or its first column when left of
        /// it; else -1.
        /// </summary>
        private int GetClosestHeaderColumnIndex(Point point, int row)
        {
            Rectangle rect;
            int minIdx = GetFirstColumnOfSubLine(row, false);
            int maxIdx = GetFilterStringAtLevel(row);
            for (int i = minIdx; i <= maxIdx; i++)
            {
                var c = DisplayColumns2[i];
                if (c is null || !c.Visible)
                    continue;
                rect = GetHeaderCellRect(i);
                if (rect.Contains(point))
                    return i;
            }
            rect = GetHeaderCellRect(maxIdx);
            if (point.X > rect.Right)
                return maxIdx;
            rect = GetHeaderCellRect(minIdx);
            if (point.X < rect.Left)
                return minIdx;
            return -1;
        }

        internal override void UpdateColumnDropTarget(Point point)
        {
            // SubLine of the dragged column. The target line is also stored in the field, for use
            // at the drop.
            int sourcerow = DisplayColumns2[HorizontalOffset2].SubLine;
            var sortedHeaderRow = this.sortedHeaderRow = GetSortedHeaderRow(point);
            // Within the same sub-line, the base drag logic applies unchanged.
            if (sourcerow == sortedHeaderRow)
            {
                base.UpdateColumnDropTarget(point);
                return;
            }
            if (sortedHeaderRow < 0)
            {
                SetHostCursor(Cursors.No);
                return;
            }
            if (sourcerow >= 0)
            {
                // An empty target line makes the move index the last visible column.
                if (GetRowSplit(sortedHeaderRow) == 0)
                {
                    MoveToIndex = GetLastVisibleColumn(false);
                    return;
                }

                int viewIdx = GetClosestHeaderColumnIndex(point, sortedHeaderRow);
                if (viewIdx > -1)
                    SetDropTarget(viewIdx, point);
            }
        }

        /// <summary>
        /// Moves the dragged column to MoveToIndex and onto the header sub-line recorded during the
        /// drag, then raises ColMove; a cancelled event restores both the order and the old
        /// sub-line. Nothing happens if the drag ended on the No cursor or the index did not
        /// change, even when the target sub-line differs.
        /// </summary>
        internal override void OnColumnDragMouseUp(object sender, MouseEventArgs e)
        {
            EndColumnDrag();
            if (Grid.Cursor == Cursors.No) return;
            if (HorizontalOffset2 != MoveToIndex)
            {
                C1DisplayColumn mergedDispCol = DisplayColumns2[HorizontalOffset2];
                // The event is built before the move, so it carries the original index and the
                // target index.
                ColMoveEventArgs ce = new ColMoveEventArgs(HorizontalOffset2, MoveToIndex, mergedDispCol);
                DisplayColumns2.RemoveAt(HorizontalOffset2);
                DisplayColumns2.Insert(MoveToIndex, mergedDispCol);
                int oldsubline = mergedDispCol.SubLineIndex;
                mergedDispCol.SubLineIndex = sortedHeaderRow;
                RecalculateLayout(false);
                Grid.RaiseColMove(ce);

                if (ce.Cancel)
                {
                    RestoreColumnOrder(ce);
                    mergedDispCol.SubLineIndex = oldsubline;
                    RecalculateLayout(false);
                }

                InvalidateHost();
            }
        }

        protected internal override void OnDisplayColumnChanged(C1DisplayColumn.ColumnChangedEnum arg, C1DisplayColumn col)
        {
            // After the base handling, a change to Merge reruns AssignSubLines, which also evens
            // out the lines and recalculates the layout again.
            RecalculateLayout(false);
            base.OnDisplayColumnChanged(arg, col);
            if (arg == C1DisplayColumn.ColumnChangedEnum.Merge)
                AssignSubLines();
            InvalidateHost();
        }

        /// <summary>
        /// Sets the sub line number for column similar to left column if it exists.
        /// </summary>
        protected internal override void AddCol(C1DataColumn c)
        {
            C1DisplayColumn dc = AddDisplayColumn(c);
            int cur = DisplayColumns2.IndexOf(dc);
            int prev = FindPrevVisibleColumn(cur - 1);
            // The prev != cur check keeps a column from copying its own sub-line; a column with no
            // visible column before it keeps the SubLine it was created with.
            if (prev >= 0 && prev != cur)
                dc.SubLine = DisplayColumns2[prev].SubLine;
        }
        /// <summary>
        /// Sub-lines per record, taken from the grid's linesPerRow, or 1 when Grid is null.
        /// </summary>
        private int rowNum
        {
            get
            {
                if (Grid == null)
                    return 1;
                return Grid.linesPerRow;
            }
        }
    }
}
