/*
 * Coordinates a grid's splits, a rectangular arrangement of views kept in the shared
 * SplitCollection with rowTotal rows and colTotal columns, where the code treats flat index
 * colTotal*row+column as Splits[row, column]. Many members fan one call out to every split. Mouse
 * input is hit-tested to the split under the point, and key input goes to the active split. Sizing
 * is a two-step pass: DistributeWidths and DistributeHeights store sizes in each split's
 * ClientRect, and LayoutSplits then assigns positions. Inserting or removing a split row or column
 * keeps the flat list row-major and then renames the splits.
 */
using System;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using BaseGrid = C1.Win.GaldaTia.BaseGrid;

/// <summary>
/// Keyboard forwarding and GetFirstNavigableView or GetLastNavigableView dereference activeView
/// without a null check, so callers rely on it being set.
/// </summary>
internal class SplitCoordinator
{
    /// <summary>
    /// Supplies the layout inputs (clientArea, SplitDividerSize, tabAcrossSplits, allowAddNew) and
    /// raises the split added, removed and changed events.
    /// </summary>
    internal BaseGrid.Frame Grid;

    /// <summary>
    /// Taken from the grid's splitCollection, so this coordinator and the grid work on one
    /// collection.
    /// </summary>
    internal SplitCollection Splits;

    /// <summary>
    /// When set, ViewAt returns this view for every point, so all point-based forwarding goes to it
    /// until UnlockView.
    /// </summary>
    private BaseGrid.View lockedView;

    /// <summary>
    /// Changed through TrySetActiveView, which raises the grid's split-change event, or through
    /// SetActiveView, which does not.
    /// </summary>
    private BaseGrid.View activeView;

    /// <summary>
    /// Adds the first view to the grid's collection and makes it active without raising any event.
    /// </summary>
    internal SplitCoordinator(BaseGrid.View view, BaseGrid.Frame frame)
    {
        this.Grid = frame;
        this.Splits = this.Grid.splitCollection;
        this.Splits.AddView(view);
        this.activeView = view;
    }

    /// <summary>
    /// Hit test in collection order: the first split whose ClientRect contains the point wins. Null
    /// means the point lies in a divider or outside every split.
    /// </summary>
    private BaseGrid.View ViewAt(int x, int y)
    {
        if (this.lockedView != null)
        {
            return this.lockedView;
        }
        foreach (BaseGrid.View view in this.Splits)
        {
            if (view.ClientRect.Contains(x, y))
            {
                return view;
            }
        }
        return null;
    }

    internal BaseGrid.View ViewAtPoint(System.Drawing.Point point)
    {
        return this.ViewAt(point.X, point.Y);
    }

    internal void LockView(BaseGrid.View view)
    {
        this.lockedView = view;
    }

    internal void UnlockView()
    {
        this.lockedView = null;
    }

    /// <summary>
    /// Calls RemoveColumn for the column on each split, as RefreshColumnData does.
    /// </summary>
    internal void RefreshColumn(C1DataColumn column)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RemoveColumn(column);
        }
    }

    internal void RefreshColumnData(C1DataColumn column)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RemoveColumn(column);
        }
    }

    /// <summary>
    /// Each split refreshes the single cell at row and column.
    /// </summary>
    internal void InsertColumn(int row, C1DataColumn column)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RefreshCell(row, column);
        }
    }

    internal void UpdateColumnAt(int row)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RefreshOrAddRow(row);
        }
    }

    internal void ScrollRowIntoView(int row)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.InvalidateRow2(row);
        }
    }

    internal void ScrollRowToTop(int row)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RefreshRow(row);
        }
    }

    internal void AddRowToAll(int row)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.AddRow(row);
        }
    }

    /// <summary>
    /// The check is made once, before any split changes. When the active split shows its floating
    /// editor on the deleted row, the edit is finished first and the editor is updated again after
    /// every split has dropped the row.
    /// </summary>
    internal void DeleteRow(int row)
    {
        bool editing = this.activeView.CurrentRow == row && this.activeView.Marquee == MarqueeEnum.FloatingEditor;
        if (editing)
        {
            this.activeView.FinishCellEdit();
        }
        foreach (BaseGrid.View view in this.Splits)
        {
            view.RemoveRow(row);
            C1.Win.GaldaTia.GaldaTia grid = this.Grid as C1.Win.GaldaTia.GaldaTia;
            // For a GaldaTia grid that is not in hierarchical view and allows adding, a split left
            // with no rows gets row 0 added back, so it does not stay empty.
            if (grid != null && grid.DataView != DataViewEnum.Hierarchical && view.Rows2.Count == 0 && this.Grid.allowAddNew)
            {
                view.AddRow(0);
            }
        }
        if (editing)
        {
            this.activeView.UpdateFloatingEditor(false);
        }
    }

    internal void MoveRowAll(int from, int to)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.MoveRow(from, to);
        }
    }

    /// <summary>
    /// Each split selects the index that FindFirstVisibleColumn(0) returns; a split where that
    /// value is negative is left unchanged.
    /// </summary>
    internal void ReselectCurrentRow()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            int column = view.FindFirstVisibleColumn(0);
            if (column >= 0)
            {
                view.SelectColumn(column, true);
            }
        }
    }

    internal void ResetScrollOffset()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.CurrentColumn = 0;
        }
    }

    /// <summary>
    /// Both anchor fields go to -1 in every split, the same reset that ApplyColumnWidth and
    /// ApplyColumnHeight apply.
    /// </summary>
    internal void ClearSelection()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            view.AnchorRow = -1;
            view.AnchorRowIndex = -1;
        }
    }

    /// <summary>
    /// The row region is invalidated before the column is removed, in each split.
    /// </summary>
    internal void ReplaceColumn(int row, C1DataColumn column)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            view.InvalidateRowRegion(row);
            view.RemoveColumn(column);
        }
    }

    internal void SetColumnSelected(C1DataColumn column, bool selected)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.SetColumnButton(column, selected);
        }
    }

    /// <summary>
    /// Every split must hold a display column for this column, since the indexer is used without a
    /// check. When grouped is false, the sort direction is set to None on each pass; because it is
    /// the same column each time, the result equals a single reset.
    /// </summary>
    internal void SetColumnSortState(C1DataColumn column, bool grouped)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            if (!grouped)
            {
                column.SortDirection = SortDirEnum.None;
            }
            view.DisplayColumns2[column].UseGroupVisibility = grouped;
        }
    }

    /// <summary>
    /// Every split except source receives groupColumns; source itself is not touched.
    /// </summary>
    internal void PropagateGroupList(BaseGrid.View source, C1DisplayColumnCollection groupColumns)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            if (source != view)
            {
                view.UpdateGroupList(groupColumns);
            }
        }
    }

    /// <summary>
    /// Clears the group list of every split except source.
    /// </summary>
    internal void ClearOtherGroupLists(BaseGrid.View source)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            if (source != view)
            {
                view.ClearGroupList();
            }
        }
    }

    /// <summary>
    /// The new split row takes index row and pushes that row and those below it down. Each new
    /// split is built by Grid.CreateView from the split in row row-1 of the same column, or from
    /// row 0 when inserting at the top. Each new split gets a HeaderRowCount one above the largest
    /// in use, so the new row forms its own group for the scroll-bar checks. Example: in a 2×3
    /// grid, inserting row 1 builds from Splits[0,0..2] and inserts at flat indexes 3, 4 and 5.
    /// </summary>
    internal void InsertSplitRow(int row)
    {
        this.RightEdgeFlag = false;
        int columnCount = this.Splits.colTotal;
        int rowCount = this.Splits.rowTotal;
        this.Splits.rowTotal = rowCount + 1;
        int i = 0;
        foreach (BaseGrid.View view in this.Splits)
        {
            i = Math.Max(i, view.HeaderRowCount);
        }
        i++;
        int j = row - 1;
        if (row == 0)
        {
            j = 0;
        }
        // All views are created before any insertion. This matters when row is 0: inserting first
        // would shift row 0, and Splits[0, column] would then return a new view.
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        for (int column = 0; column < columnCount; column++)
        {
            BaseGrid.View view2 = this.Splits[j, column];
            BaseGrid.View item = this.Grid.CreateView(view2);
            item.HeaderRowCount = i;
            arrayList.Add(item);
        }
        for (int column = 0; column < columnCount; column++)
        {
            // Insertions run left to right inside the new row, so columnCount*row+column is always
            // the next slot of that row.
            int index = columnCount * row + column;
            BaseGrid.View split = (BaseGrid.View)arrayList[column];
            this.Splits.InsertView(index, split);
        }
        this.UpdateSplitBorders();
        this.UpdateSplitNames();
        this.Grid.RaiseSplitAdded(System.EventArgs.Empty);
    }

    /// <summary>
    /// Only the height stored in ClientRect changes; positions are assigned later by LayoutSplits.
    /// </summary>
    internal void SetSplitHeight(int row, int height)
    {
        for (int column = 0; column < this.Splits.colTotal; column++)
        {
            Split split = this.Splits[row, column];
            System.Drawing.Rectangle clientRect = split.ClientRect;
            clientRect.Height = height;
            split.ClientRect = clientRect;
        }
    }

    /// <summary>
    /// Disposes every split in the row, then removes colTotal entries at the row's first flat
    /// index, because each RemoveAt shifts the rest of the row into that slot. Example: with 3
    /// columns, removing row 1 calls RemoveAt(3) three times.
    /// </summary>
    internal void RemoveSplitRow(int row)
    {
        int index = this.Splits.colTotal * row;
        bool flag = false;
        for (int i = 0; i < this.Splits.colTotal; i++)
        {
            Split split = this.Splits[row, i];
            if (split == this.activeView)
            {
                flag = true;
            }
            split.Dispose();
        }
        for (int i = 0; i < this.Splits.colTotal; i++)
        {
            this.Splits.RemoveAt(index);
        }
        // Removing the top row leaves the new top row with no neighbour above, so its Top border
        // bit is cleared. Other borders are not recomputed here.
        if (row == 0)
        {
            for (int i = 0; i < this.Splits.colTotal; i++)
            {
                this.Splits[0, i].BorderSide &= ~Border3DSide.Top;
            }
        }
        this.Splits.rowTotal--;
        // When the active split was in the removed row, the first remaining split is offered as
        // the new active split through TrySetActiveView.
        if (flag)
        {
            this.TrySetActiveView(this.Splits[0]);
        }
        this.UpdateSplitNames();
        this.Grid.RaiseSplitRemoved(System.EventArgs.Empty);
    }

    /// <summary>
    /// The new split column takes index column. In each row, a new split is built by
    /// Grid.CreateView from its left neighbour, or from column 0 when inserting at the left edge.
    /// Each new split gets a ColumnSpacing one above the largest in use, which puts the column in
    /// its own group for width sharing and the horizontal scroll bar.
    /// </summary>
    internal void InsertSplitColumn(int column)
    {
        this.BottomEdgeFlag = false;
        int group = 0;
        foreach (BaseGrid.View view in this.Splits)
        {
            group = Math.Max(group, view.ColumnSpacing);
        }
        group++;
        int rowCount = this.Splits.rowTotal;
        int columnCount = this.Splits.colTotal + 1;
        this.Splits.colTotal = columnCount;
        int j = column - 1;
        int stride = columnCount;
        if (column == 0)
        {
            j = 0;
        }
        // j is the source split's flat index in a list that grows by one per row. Stepping by the
        // new column count covers both the old row width and the split already inserted in each
        // earlier row. Example: in a 2×2 grid, inserting at column 1 reads index 0 and inserts at
        // 1 for row 0, then reads index 3 and inserts at 4 for row 1.
        for (int row = 0; row < rowCount; row++)
        {
            int index = columnCount * row + column;
            BaseGrid.View split = this.Splits[j];
            BaseGrid.View item = this.Grid.CreateView(split);
            item.ColumnSpacing = group;
            this.Splits.InsertView(index, item);
            j += stride;
        }
        this.UpdateSplitBorders();
        this.UpdateSplitNames();
        this.Grid.RaiseSplitAdded(System.EventArgs.Empty);
    }

    /// <summary>
    /// colTotal is lowered first, so colTotal*i+column is the removed split's flat index once the
    /// splits of the i earlier rows are gone. Example: in a 2×3 grid, removing column 1 sets
    /// colTotal to 2, removes index 1, then removes index 3, which was old index 4.
    /// </summary>
    internal void RemoveSplitColumn(int column)
    {
        this.Splits.colTotal--;
        bool flag = false;
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            int index = this.Splits.colTotal * i + column;
            if (this.activeView == this.Splits[index])
            {
                flag = true;
            }
            this.Splits[index].Dispose();
            this.Splits.RemoveAt(index);
        }
        if (flag)
        {
            this.TrySetActiveView(this.Splits[0]);
        }
        this.UpdateSplitNames();
        this.Grid.RaiseSplitRemoved(System.EventArgs.Empty);
    }

    /// <summary>
    /// Border bits are rebuilt from scratch. All are cleared, then column 0 of each row is assigned
    /// Right. In each horizontal neighbour pair, the left split gets Right and the right split gets
    /// Left. In each vertical pair, the upper split gets Bottom and the lower split gets Top.
    /// Example: in a 1×2 grid, [0,0] gets Right and [0,1] gets Left, while a single split gets only
    /// Right.
    /// </summary>
    internal void UpdateSplitBorders()
    {
        int num = this.Splits.Count;
        int num2 = this.Splits.rowTotal;
        int num3 = this.Splits.colTotal;
        for (int i = 0; i < num; i++)
        {
            this.Splits[i].BorderSide = 0;
        }
        for (int i = 0; i < num2; i++)
        {
            this.Splits[i, 0].BorderSide = Border3DSide.Right;
            for (int j = 0; j < num3 - 1; j++)
            {
                this.Splits[i, j].BorderSide |= Border3DSide.Right;
                this.Splits[i, j + 1].BorderSide |= Border3DSide.Left;
            }
        }
        for (int i = 0; i < num2 - 1; i++)
        {
            for (int j = 0; j < num3; j++)
            {
                this.Splits[i, j].BorderSide |= Border3DSide.Bottom;
                this.Splits[i + 1, j].BorderSide |= Border3DSide.Top;
            }
        }
    }

    /// <summary>
    /// Names follow row, then column: the split at row 1, column 0 gets "Split[1,0]". Called after
    /// each insert and remove so the names match the new positions.
    /// </summary>
    internal void UpdateSplitNames()
    {
        for (int i = 0; i < this.Splits.colTotal; i++)
        {
            for (int j = 0; j < this.Splits.rowTotal; j++)
            {
                this.Splits[j, i].PendingFormat = string.Concat(new string[]
                {
                    "Split[",
                    j.ToString(),
                    ",",
                    i.ToString(),
                    "]"
                });
            }
        }
    }

    /// <summary>
    /// Sets the same width in every row of one split column; positions are assigned later by
    /// LayoutSplits.
    /// </summary>
    internal void SetSplitWidth(int column, int width)
    {
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            Split split = this.Splits[i, column];
            System.Drawing.Rectangle clientRect = split.ClientRect;
            clientRect.Width = width;
            split.ClientRect = clientRect;
        }
    }

    /// <summary>
    /// Copies a column width change from source to every other split in the same ColumnSpacing
    /// group that shows the column. Each such split is laid out again. If its last visible column
    /// reports a negative overflow, it is scrolled so that column is at the left. Its anchor is
    /// then cleared and it is repainted. The last parameter is not read.
    /// </summary>
    internal void ApplyColumnWidth(BaseGrid.View source, C1DataColumn column, int width, bool unused)
    {
        int group = source.ColumnSpacing;
        foreach (BaseGrid.View view in this.Splits)
        {
            if (group == view.ColumnSpacing && source != view && view.DisplayColumns2.IndexOf(column) != -1)
            {
                view.DisplayColumns2[column].size.Width = width;
                view.RecalculateLayout(false);
                if (view.GetColumnOverflow(view.GetLastVisibleColumn(false)) < 0)
                {
                    view.ScrollColumnToLeft(view.GetLastVisibleColumn(false));
                }
                view.AnchorRow = (view.AnchorRowIndex = -1);
                view.InvalidateClientBounds();
                if (view.IsDragging)
                {
                    view.UpdateColumnSizeRatios();
                }
            }
        }
        // Source is not resized here; only its size ratios are updated while it is dragging.
        if (source.IsDragging)
        {
            source.UpdateColumnSizeRatios();
        }
    }

    /// <summary>
    /// Works like ApplyColumnWidth but matches splits by HeaderRowCount and sets heights. It does
    /// not check that a split shows the column, and it does not update size ratios.
    /// </summary>
    internal void ApplyColumnHeight(BaseGrid.View source, C1DataColumn column, int height, bool unused)
    {
        int group = source.HeaderRowCount;
        foreach (BaseGrid.View view in this.Splits)
        {
            if (group == view.HeaderRowCount && source != view)
            {
                view.DisplayColumns2[column].size.Height = height;
                view.RecalculateLayout(false);
                if (view.GetColumnOverflow(view.GetLastVisibleColumn(false)) < 0)
                {
                    view.ScrollColumnToLeft(view.GetLastVisibleColumn(false));
                }
                view.AnchorRow = (view.AnchorRowIndex = -1);
                view.InvalidateClientBounds();
            }
        }
    }

    /// <summary>
    /// A height of 0 or less makes each split use its own HorizontalScrollValue instead, so splits
    /// can end up with different column heights.
    /// </summary>
    internal void SetDisplayColumnHeight(int height)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            int columnHeight = (height > 0) ? height : view.HorizontalScrollValue;
            foreach (object obj in view.DisplayColumns2)
            {
                C1DisplayColumn displayColumn = (C1DisplayColumn)obj;
                displayColumn.size.Height = columnHeight;
            }
        }
    }

    /// <summary>
    /// Walks the splits row by row and gives each one a position inside bounds. Widths and heights
    /// come from the values DistributeWidths and DistributeHeights left in ClientRect.
    /// </summary>
    internal void LayoutSplits(System.Drawing.Rectangle bounds)
    {
        System.Drawing.Rectangle rect = bounds;
        int width = this.Grid.SplitDividerSize.Width;
        int height = this.Grid.SplitDividerSize.Height;
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            BaseGrid.View view = this.Splits.GetView(i, 0);
            // The row height comes from the split in column 0, and every split in the row is
            // placed with that height.
            rect.Height = view.ClientRect.Height;
            for (int j = 0; j < this.Splits.colTotal; j++)
            {
                view = this.Splits.GetView(i, j);
                // A right-to-left split aligns its right edge with the running rectangle's right
                // edge before taking its own width.
                if (view.IsRightToLeft)
                {
                    rect.X = rect.Right - view.ClientRect.Width;
                }
                rect.Width = view.ClientRect.Width;
                view.ClientRect = rect;
                if (view.SizeMode == SizeModeEnum.Exact)
                {
                    // In Exact size mode, the split's ColumnsPerView is set to its placed width.
                    view.ColumnsPerView = rect.Width;
                }
                // No divider follows a zero-width split, so a collapsed split takes no room.
                int num = rect.Width == 0 ? 0 : width;
                // Placement steps right, or left when the grid is right to left. Example: bounds
                // at X 0 with width 300, a divider of 4, and widths 100 and 196 put the splits at
                // X 0 and 104. Right to left, they go at X 200 and 0.
                if (!this.IsRightToLeft)
                {
                    rect.Offset(rect.Width + num, 0);
                }
                else
                {
                    rect.Offset(-rect.Width - num, 0);
                }
            }
            // Each row starts again at the left edge of bounds, one row height plus a divider
            // below the previous row.
            rect.X = bounds.X;
            rect.Width = bounds.Width;
            rect.Offset(0, rect.Height + height);
        }
    }

    /// <summary>
    /// Widths are computed from row 0 and copied to every row of that column. Non-Scalable splits
    /// keep their total column width. The space left after them and the dividers is shared among
    /// Scalable splits in proportion to ColumnsPerView.
    /// </summary>
    internal void DistributeWidths()
    {
        int width = this.Grid.SplitDividerSize.Width;
        BaseGrid.View view;
        System.Drawing.Rectangle clientArea = this.Grid.clientArea;
        int j = 0;
        int k = 0;
        for (int i = 0; i < this.Splits.colTotal; i++)
        {
            view = this.Splits.GetView(0, i);
            if (view.SizeMode != SizeModeEnum.Scalable)
            {
                j += view.GetTotalColumnWidth();
            }
            else
            {
                k += view.ColumnsPerView;
            }
        }
        int num = clientArea.Width - width * (this.Splits.colTotal - 1) - j;
        int num2 = num;
        for (int i = 0; i < this.Splits.colTotal; i++)
        {
            view = this.Splits.GetView(0, i);
            int num3 = 0;
            if (view.SizeMode == SizeModeEnum.Scalable)
            {
                // Once the space is used up, or when the fixed splits already exceed the area, the
                // remaining Scalable splits get width 0.
                if (num2 > 0)
                {
                    // The share is rounded and capped at what remains, and the last column takes
                    // the whole remainder. Example: width 400, divider 4, a fixed split of 100 in
                    // column 0, and ColumnsPerView 1 and 3 leave 292 to share. Column 1 gets 73,
                    // and column 2 gets the remaining 219.
                    num3 = (int)((float)view.ColumnsPerView / (float)k * (float)num + 0.5);
                    if (num3 > num2 || i == this.Splits.colTotal - 1)
                    {
                        num3 = num2;
                    }
                }
                num2 -= num3;
            }
            else
            {
                num3 = view.GetTotalColumnWidth();
            }
            for (int l = 0; l < this.Splits.rowTotal; l++)
            {
                view = this.Splits.GetView(l, i);
                System.Drawing.Rectangle clientRect = view.ClientRect;
                clientRect.Width = num3;
                view.ClientRect = clientRect;
            }
        }
        // Positions come from the grid's client area, not from bounds a caller may hold.
        this.LayoutSplits(clientArea);
    }

    /// <summary>
    /// Scales each row's current height, read from its column-0 split, so the rows fill the client
    /// height minus the dividers. Each row height is then applied to every split in that row.
    /// </summary>
    internal void DistributeHeights()
    {
        System.Drawing.Rectangle clientArea = this.Grid.clientArea;
        int height = this.Grid.SplitDividerSize.Height;
        int num = 0;
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            num += this.Splits.GetView(i, 0).ClientRect.Height;
        }
        int num2 = clientArea.Height - height * (this.Splits.rowTotal - 1);
        int num3 = num2;
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            // Example: height 300, divider 4, and rows of 100 and 100 leave 296 to share, so row 0
            // gets 148 and the last row gets the remaining 148. When all heights are 0, every row
            // gets 0 except the last, which takes all 296.
            int num4 = (num == 0) ? 0 : ((int)((float)this.Splits.GetView(i, 0).ClientRect.Height / (float)num * (float)num2 + 0.5));
            if (num4 > num3 || i == this.Splits.rowTotal - 1)
            {
                num4 = num3;
            }
            num3 -= num4;
            for (int j = 0; j < this.Splits.colTotal; j++)
            {
                BaseGrid.View view = this.Splits.GetView(i, j);
                System.Drawing.Rectangle clientRect = view.ClientRect;
                clientRect.Height = num4;
                view.ClientRect = clientRect;
            }
        }
        this.LayoutSplits(clientArea);
    }

    /// <summary>
    /// Each distribute step lays out against Grid.clientArea. The final LayoutSplits then places
    /// everything against newBounds, and it runs even when the size did not change.
    /// </summary>
    internal void ResizeSplits(System.Drawing.Rectangle oldBounds, System.Drawing.Rectangle newBounds)
    {
        if (newBounds.Width - oldBounds.Width != 0)
        {
            this.DistributeWidths();
        }
        if (newBounds.Height - oldBounds.Height != 0)
        {
            this.DistributeHeights();
        }
        this.LayoutSplits(newBounds);
    }

    internal void ClearEditState()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RecalculateLayout(false);
        }
    }

    /// <summary>
    /// Applies size and mode to every row of one split column, so all splits in that column share
    /// them.
    /// </summary>
    internal void SetColumnSize(int column, int size, SizeModeEnum sizeMode)
    {
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            BaseGrid.View view = this.Splits.GetView(i, column);
            view.ColumnsPerView = size;
            view.SizeMode = sizeMode;
        }
    }

    /// <summary>
    /// Finds target's column and applies size and mode down that whole column, stopping at the
    /// first match. A view that is not in the collection changes nothing.
    /// </summary>
    internal void SetSizeForViewColumn(BaseGrid.View target, int size, SizeModeEnum sizeMode)
    {
        for (int i = 0; i < this.Splits.rowTotal; i++)
        {
            for (int j = 0; j < this.Splits.colTotal; j++)
            {
                if (target == this.Splits.GetView(i, j))
                {
                    for (int k = 0; k < this.Splits.rowTotal; k++)
                    {
                        BaseGrid.View view = this.Splits.GetView(k, j);
                        view.ColumnsPerView = size;
                        view.SizeMode = sizeMode;
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Key events go straight to the active split with no hit test.
    /// </summary>
    internal void ForwardKeyDown(KeyEventArgs e)
    {
        this.ActiveView.HandleKeyDown(e);
    }

    internal void ForwardKeyPress(KeyPressEventArgs e)
    {
        this.ActiveView.HandleKeyPress2(e);
    }

    internal void ForwardKeyUp(KeyEventArgs e)
    {
        this.ActiveView.HandleKeyUp(e);
    }

    /// <summary>
    /// Hides the active split's cell tip when the press lands elsewhere, including outside every
    /// split. Returns the result of ProcessMouseMove on the split that was hit, or false when none
    /// was hit.
    /// </summary>
    internal bool ForwardMouseDown(MouseEventArgs e)
    {
        BaseGrid.View view = this.ViewAt(e.X, e.Y);
        if (view != this.ActiveView)
        {
            this.ActiveView.HideCellTip();
        }
        return view != null && view.ProcessMouseMove(e);
    }

    internal void ForwardMouseClick(System.Drawing.Point point)
    {
        BaseGrid.View view = this.ViewAt(point.X, point.Y);
        if (view != null)
        {
            view.OnMouseHover(point);
        }
    }

    /// <summary>
    /// Falls back to the active split when the point is outside every split, so ForwardMouseWheel
    /// is called on some split each time.
    /// </summary>
    internal void ForwardMouseUp(MouseEventArgs e)
    {
        BaseGrid.View view = this.ViewAt(e.X, e.Y);
        if (view == null)
        {
            view = this.activeView;
        }
        view.ForwardMouseWheel(e);
    }

    /// <summary>
    /// Calls HandleMouseDown on the split under the point; nothing happens outside every split.
    /// </summary>
    internal void ForwardMouseWheel(MouseEventArgs e)
    {
        BaseGrid.View view = this.ViewAt(e.X, e.Y);
        if (view != null)
        {
            view.HandleMouseDown(e);
        }
    }

    /// <summary>
    /// Calls HandleMouseUp on the split under the point; nothing happens outside every split.
    /// </summary>
    internal void ForwardMouseMove(MouseEventArgs e)
    {
        BaseGrid.View view = this.ViewAt(e.X, e.Y);
        if (view != null)
        {
            view.HandleMouseUp(e);
        }
    }

    /// <summary>
    /// Calls OnMouseLeave on every split, not only the one under the pointer; ForwardFocusGained
    /// does the same with OnMouseEnter.
    /// </summary>
    internal void ForwardFocusLost()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.OnMouseLeave();
        }
    }

    internal void ForwardFocusGained()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.OnMouseEnter();
        }
    }

    /// <summary>
    /// Calls HandleCellClick on the split under the point, if there is one.
    /// </summary>
    internal void ForwardDoubleClick(System.Drawing.Point point)
    {
        BaseGrid.View view = this.ViewAt(point.X, point.Y);
        if (view != null)
        {
            view.HandleCellClick(point);
        }
    }

    internal void ForwardDragStart(System.Drawing.Point point)
    {
        BaseGrid.View view = this.ViewAt(point.X, point.Y);
        if (view != null)
        {
            view.HandleMouseDown(point);
        }
    }

    /// <summary>
    /// IsDrawing is cleared in finally, so an exception thrown while painting does not leave it
    /// set.
    /// </summary>
    internal void PaintViews(PaintEventArgs e)
    {
        this.IsDrawing = true;
        try
        {
            foreach (object obj in this.Splits)
            {
                BaseGrid.View view = (BaseGrid.View)obj;
                view.OnPaint(e);
            }
        }
        finally
        {
            this.IsDrawing = false;
        }
    }

    /// <summary>
    /// True while the splits paint, so cell parts drawn inside the pass skip their own background.
    /// </summary>
    internal bool IsDrawing;

    /// <summary>
    /// Lays the splits out again in the grid's client area (after the area changed, for example
    /// when the group-by bar is shown or hidden).
    /// </summary>
    internal void RecalculateLayout()
    {
        // Widths are distributed first, then heights, each ending in a LayoutSplits pass; after
        // that, each split refreshes its own layout.
        this.DistributeWidths();
        this.DistributeHeights();
        this.UpdateAllViewsLayout();
    }

    /// <summary>
    /// Recomputes the split widths from their sizes and size modes and places them again.
    /// </summary>
    internal void SetSplitBounds()
    {
        this.DistributeWidths();
    }

    internal void RefreshLayoutChanged()
    {
        this.UpdateAllViewsLayout();
    }

    /// <summary>
    /// Each split updates its own scroll bars; ShowsVerticalScrollBar and ShowsHorizontalScrollBar
    /// decide which splits show them.
    /// </summary>
    internal void RecalcScrollBars()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            view.UpdateScrollBars();
        }
    }

    /// <summary>
    /// Rebuilds the display columns of every split from the grid's columns.
    /// </summary>
    internal void Build()
    {
        this.ForwardColumnsChanged(this.Grid.columnCollection);
    }

    internal void RefreshRowHeights()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            view.RecalculateLayout(false);
        }
    }

    /// <summary>
    /// Splits scrolled together vertically share a HeaderRowCount group; only the last of the
    /// group shows the vertical bar.
    /// </summary>
    internal bool ShowsVerticalScrollBar(BaseGrid.View view)
    {
        return this.IsLastInColumnGroup(view);
    }

    /// <summary>
    /// Splits scrolled together horizontally share a ColumnSpacing group; only the last of the
    /// group shows the horizontal bar.
    /// </summary>
    internal bool ShowsHorizontalScrollBar(BaseGrid.View view)
    {
        return this.IsLastInRowGroup(view);
    }

    /// <summary>
    /// Passes the same sender and arguments to OnStyleChanged on every split.
    /// </summary>
    internal void NotifyValueChanged(object sender, AttributeChangedEventArgs e)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.OnStyleChanged(sender, e);
        }
    }

    /// <summary>
    /// Each split rebuilds its display columns from the same column collection.
    /// </summary>
    internal void ForwardColumnsChanged(C1DataColumnCollection columns)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RebuildColumns(columns);
        }
    }

    internal void RefreshLayout()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RemoveHiddenColumns();
        }
    }

    /// <summary>
    /// Each split is sized to rowCount rows, and any currentRow below 0 becomes row 0.
    /// </summary>
    internal void SetCurrentRow(int rowCount, int currentRow)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            view.InitializeRows(rowCount);
            view.CurrentRow = ((currentRow > -1) ? currentRow : 0);
        }
    }

    /// <summary>
    /// Sizes every split to rowCount rows without changing its current row.
    /// </summary>
    internal void SetRowIndex(int rowCount)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.InitializeRows(rowCount);
        }
    }

    internal void ApplyFlatMode(FlatModeEnum flatMode)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.SetFlatMode(flatMode);
        }
    }

    internal void SetAllowUpdates(bool value)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.AlternatingRows = value;
        }
    }

    /// <summary>
    /// Only splits with an add-new row move, each to its last row (RowCount2 - 1). The loop stops
    /// at the first of these splits that reports IsRecordSaving after moving, so later splits are
    /// not moved.
    /// </summary>
    internal void MoveToPreviousRow()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            if (view.HasAddNewRow)
            {
                view.MoveToRow(view.RowCount2 - 1, false);
                if (view.IsRecordSaving)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// scroll chooses ScrollToRow, otherwise MoveToRow, and force is passed to either one for every
    /// split.
    /// </summary>
    internal void NavigateToRow(int row, bool scroll = true, bool force = false)
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            if (scroll)
            {
                view.ScrollToRow(row, force);
            }
            else
            {
                view.MoveToRow(row, force);
            }
        }
    }

    internal void SetRowsSelectable(bool value)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.AddOrRemoveRow(value);
        }
    }

    /// <summary>
    /// AllowsEdit is called on every split even after one returns false. The result is true only
    /// when all of them return true, and it is true for an empty collection.
    /// </summary>
    internal bool AllViewsValid()
    {
        bool result = true;
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            if (!view.AllowsEdit())
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Each split ends any drag operation before it moves to its current cell.
    /// </summary>
    internal void RefreshAllViews()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            view.EndDragOperation();
            view.MoveToCurrentCell();
        }
    }

    /// <summary>
    /// Calls CloseDropDown(false) on every split.
    /// </summary>
    internal void CloseEditors()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.CloseDropDown(false);
        }
    }

    /// <summary>
    /// Searches only when the grid's tabAcrossSplits is set. It looks to the right of current in
    /// the same split row for the first split that is IsActive and has a focusable column from 0.
    /// It does not wrap to the next row and returns null when no split qualifies.
    /// </summary>
    internal BaseGrid.View FindNextNavigableView(BaseGrid.View current)
    {
        if (this.Grid.tabAcrossSplits)
        {
            for (int i = 0; i < this.Splits.rowTotal; i++)
            {
                for (int j = 0; j < this.Splits.colTotal; j++)
                {
                    if (current == this.Splits[i, j])
                    {
                        for (int k = j + 1; k < this.Splits.colTotal; k++)
                        {
                            BaseGrid.View view = this.Splits[i, k];
                            if (view.IsActive && view.FindNextFocusableColumn(0) >= 0)
                            {
                                return view;
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only the split directly to the left is considered, and only its IsActive is checked. A
    /// leftmost split, a view that is not in the collection, or tabAcrossSplits being off all give
    /// null.
    /// </summary>
    internal BaseGrid.View FindPreviousNavigableView(BaseGrid.View current)
    {
        if (this.Grid.tabAcrossSplits)
        {
            for (int i = 0; i < this.Splits.rowTotal; i++)
            {
                for (int j = this.Splits.colTotal - 1; j >= 0; j--)
                {
                    if (current == this.Splits[i, j])
                    {
                        if (j == 0)
                        {
                            return null;
                        }
                        if (this.Splits[i, j - 1].IsActive)
                        {
                            return this.Splits[i, j - 1];
                        }
                        return null;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Without tabAcrossSplits, only the active split can qualify. With it, the leftmost IsActive
    /// split in the active split's row is returned, or null when there is none.
    /// </summary>
    internal BaseGrid.View GetFirstNavigableView()
    {
        if (!this.Grid.tabAcrossSplits)
        {
            if (!this.ActiveView.IsActive)
            {
                return null;
            }
            return this.ActiveView;
        }
        else
        {
            for (int i = 0; i < this.Splits.rowTotal; i++)
            {
                for (int j = 0; j < this.Splits.colTotal; j++)
                {
                    if (this.ActiveView == this.Splits[i, j])
                    {
                        for (int k = 0; k < this.Splits.colTotal; k++)
                        {
                            if (this.Splits[i, k].IsActive)
                            {
                                return this.Splits[i, k];
                            }
                        }
                        return null;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The mirror of GetFirstNavigableView: with tabAcrossSplits, it returns the rightmost IsActive
    /// split in the active split's row.
    /// </summary>
    internal BaseGrid.View GetLastNavigableView()
    {
        if (!this.Grid.tabAcrossSplits)
        {
            if (!this.ActiveView.IsActive)
            {
                return null;
            }
            return this.ActiveView;
        }
        else
        {
            for (int i = 0; i < this.Splits.rowTotal; i++)
            {
                for (int j = 0; j < this.Splits.colTotal; j++)
                {
                    if (this.ActiveView == this.Splits[i, j])
                    {
                        for (int k = this.Splits.colTotal - 1; k >= 0; k--)
                        {
                            if (this.Splits[i, k].IsActive)
                            {
                                return this.Splits[i, k];
                            }
                        }
                        return null;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Sets the field directly, so no edit is ended and no split-change event is raised.
    /// </summary>
    internal void SetActiveView(BaseGrid.View view)
    {
        this.activeView = view;
    }

    /// <summary>
    /// Makes view the current split when it can take over; null leaves the current split, since a
    /// grid always has one.
    /// </summary>
    internal bool SetCurrentSplit(BaseGrid.View view)
    {
        return view != null && this.TrySetActiveView(view);
    }

    /// <summary>
    /// Choosing the current split again returns true and does nothing. Otherwise the old split must
    /// end its edit first; if it refuses, nothing changes and false is returned. On success, the
    /// new split refreshes its current cell bounds before becoming active, and SplitChange is
    /// raised. A null view is accepted here.
    /// </summary>
    internal bool TrySetActiveView(BaseGrid.View view)
    {
        if (this.activeView != view)
        {
            BaseGrid.View previous = this.activeView;
            if (previous != null && !previous.TryEndEdit())
            {
                this.activeView = previous;
                return false;
            }
            if (view != null)
            {
                view.RefreshCurrentCellBounds();
            }
            this.activeView = view;
            this.Grid.RaiseSplitChange(System.EventArgs.Empty);
        }
        return true;
    }

    internal void ResetViews()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.ResetColumnWidths();
        }
    }

    internal BaseGrid.View ActiveView
    {
        get
        {
            return this.activeView;
        }
    }

    internal bool HasLockedView
    {
        get
        {
            return this.lockedView != null;
        }
    }

    /// <summary>
    /// Write-only: sets HasHorizontalSplit on the bottom split of column 0.
    /// </summary>
    internal bool BottomEdgeFlag
    {
        set
        {
            this.Splits[this.Splits.rowTotal - 1, 0].HasHorizontalSplit = value;
        }
    }

    /// <summary>
    /// Write-only: sets HasVerticalSplit on the top split of the last column.
    /// </summary>
    internal bool RightEdgeFlag
    {
        set
        {
            this.Splits[0, this.Splits.colTotal - 1].HasVerticalSplit = value;
        }
    }

    /// <summary>
    /// Bounds of the horizontal split bar of the bottom-left split, or Rectangle.Empty when that
    /// split has none.
    /// </summary>
    internal System.Drawing.Rectangle BottomLeftRect
    {
        get
        {
            BaseGrid.View view = this.Splits[this.Splits.rowTotal - 1, 0];
            if (view != null && view.HasHorizontalSplitBar)
            {
                return view.HorizontalSplitBarBounds;
            }
            return System.Drawing.Rectangle.Empty;
        }
    }

    /// <summary>
    /// Corner rectangle of the top-right split when it has a vertical split bar, otherwise
    /// Rectangle.Empty.
    /// </summary>
    internal System.Drawing.Rectangle TopRightRect
    {
        get
        {
            BaseGrid.View view = this.Splits[0, this.Splits.colTotal - 1];
            if (view != null && view.HasVerticalSplitBar)
            {
                return view.CornerRectangle;
            }
            return System.Drawing.Rectangle.Empty;
        }
    }

    /// <summary>
    /// The last split, in collection order, that shares target's HeaderRowCount; false when target
    /// is not in the collection.
    /// </summary>
    internal bool IsLastInColumnGroup(BaseGrid.View target)
    {
        int group = target.HeaderRowCount;
        BaseGrid.View view = null;
        foreach (BaseGrid.View view2 in this.Splits)
        {
            if (group == view2.HeaderRowCount)
            {
                view = view2;
            }
        }
        return target == view;
    }

    internal bool IsRightToLeft
    {
        get
        {
            return this.Grid.IsRightToLeft;
        }
    }

    /// <summary>
    /// The last split, in collection order, that shares target's ColumnSpacing.
    /// </summary>
    internal bool IsLastInRowGroup(BaseGrid.View target)
    {
        int group = target.ColumnSpacing;
        BaseGrid.View view = null;
        foreach (BaseGrid.View view2 in this.Splits)
        {
            if (group == view2.ColumnSpacing)
            {
                view = view2;
            }
        }
        return target == view;
    }

    /// <summary>
    /// Within target's HeaderRowCount group, returns the split whose DataRect is lowest. Ties go to
    /// the later split in collection order because the comparison is &lt;=. Falls back to target
    /// when no split qualifies.
    /// </summary>
    internal BaseGrid.View FindShortestSibling(BaseGrid.View target)
    {
        int group = target.HeaderRowCount;
        System.Drawing.Rectangle dataRect = target.DataRect;
        BaseGrid.View view = null;
        foreach (BaseGrid.View view2 in this.Splits)
        {
            if (group == view2.HeaderRowCount && view2.DataRect.Height <= dataRect.Height)
            {
                view = view2;
                dataRect = view2.DataRect;
            }
        }
        if (view == null)
        {
            view = target;
        }
        return view;
    }

    /// <summary>
    /// Returns the split that IsLastInColumnGroup tests for, or null when no split shares target's
    /// group.
    /// </summary>
    internal BaseGrid.View FindLastSibling(BaseGrid.View target)
    {
        int group = target.HeaderRowCount;
        BaseGrid.View view = null;
        foreach (BaseGrid.View view2 in this.Splits)
        {
            if (group == view2.HeaderRowCount)
            {
                view = view2;
            }
        }
        return view;
    }

    /// <summary>
    /// Display columns are removed from the end, so the indexes of those not yet removed stay
    /// valid. Each one is disposed after removal, and the view is then told its collection has been
    /// cleared.
    /// </summary>
    internal void ClearDisplayColumns()
    {
        foreach (BaseGrid.View view in this.Splits)
        {
            for (int i = view.DisplayColumns2.Count - 1; i > -1; i--)
            {
                C1DisplayColumn displayColumn = view.DisplayColumns2[i];
                view.DisplayColumns2.RemoveAt(i);
                displayColumn.Dispose();
            }
            view.displayCollectionClearedComplete(view.DisplayColumns2);
        }
    }

    internal void RemoveColumnFromAll(C1DataColumn column)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RemoveCol(column);
        }
    }

    internal void AddColumnToAll(C1DataColumn column)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.AddCol(column);
        }
    }

    /// <summary>
    /// Every split expands the same group row; expandChildren is passed through.
    /// </summary>
    internal void ExpandGroupRowAll(int row, bool expandChildren)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.ExpandGroupRow(row, expandChildren);
        }
    }

    internal void CollapseGroupRowAll(int row)
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.CollapseGroupRow(row);
        }
    }

    /// <summary>
    /// Ends any drag operation in every split.
    /// </summary>
    internal void RecalculateAllViews()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.EndDragOperation();
        }
    }

    /// <summary>
    /// Updates the column size ratios of every split, whether or not it is dragging.
    /// </summary>
    internal void AdjustAllViews()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.UpdateColumnSizeRatios();
        }
    }

    internal void UpdateAllViewsLayout()
    {
        foreach (object obj in this.Splits)
        {
            BaseGrid.View view = (BaseGrid.View)obj;
            view.RefreshLayout2();
        }
    }
}
