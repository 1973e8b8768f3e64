/*
 * Shows hierarchical data in one grid split as a flat list of rows, where each row carries a path
 * of per-level indices and a parent's cells span the rows of its children. Expanding a relation
 * cell inserts one row per extra child record after the parent and subscribes to that child list's
 * change events; collapsing removes those rows and the subscription. Each expansion choice is
 * recorded per level under a hash of the row's displayed text. After rows are reset, filtered or
 * scanned for filter values, the code opens every level, reapplies saved filters and then replays
 * the recorded choices. Painting, hit testing, keyboard moves and editing all use the same span
 * calculation, so a parent cell draws once over its child rows, with an expand glyph at its top.
 */
using C1.Win.GaldaTia.BaseGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using System.Security.Cryptography;
using System.Text;

internal class HierarchicalView : C1.Win.GaldaTia.Split
{
    /// <summary>
    /// Maps each subscribed child IBindingList to the ChildViewBinding (parent row and child level)
    /// whose rows show it. A list is added only when absent, so its ListChanged handler is attached
    /// once; entries and handlers are removed together in UnregisterChildView and ClearChildViews.
    /// </summary>
    internal System.Collections.Hashtable childViews = new System.Collections.Hashtable();
    /// <summary>
    /// True while ToggleExpansion forwards a toggle to the other splits. A split whose own flag is
    /// set ignores toggles, and a split that sees any flag set does not forward again, so one click
    /// toggles each split once.
    /// </summary>
    private bool isPropagating = false;
    /// <summary>
    /// Set after every toggle so the click that hit the expand glyph is not also handled as a click
    /// that starts editing; TryHandleEditClick consumes it once.
    /// </summary>
    private bool suppressNextEditClick = false;
    /// <summary>
    /// Becomes true after the first SnapshotExpandStates; the filter value builders take that
    /// snapshot only while it is false.
    /// </summary>
    internal bool relationsBuilt = false;
    /// <summary>
    /// While true, RecordExpandState ignores changes, so the bulk expand and collapse passes run
    /// during resets and filter scans do not overwrite the user's recorded states.
    /// </summary>
    internal bool suppressRefresh = false;
    /// <summary>
    /// Filter strings per child level, saved by CaptureFilterState and consumed and cleared by
    /// RestoreFilterState.
    /// </summary>
    private List<SavedValue> savedFilters = new List<SavedValue>();
    /// <summary>
    /// Child level, then row key (hash of the row's displayed text), then expanded flag. Written by
    /// RecordExpandState and SnapshotExpandStates, replayed by ApplyFilterStates.
    /// </summary>
    private Dictionary<int, Dictionary<string, bool>> expandStates = new Dictionary<int, Dictionary<string, bool>>();

    internal HierarchicalView()
        : base()
    {
    }
    internal HierarchicalView(GaldaTia grid)
        : base(grid)
    {
    }
    /// <summary>
    /// Copies the source's row list and rebinds each child binding to the row at the same index in
    /// the copy. Bindings whose index is out of range or whose row is not a HierarchyRow are
    /// dropped. Each kept list also gets this view's handler, in addition to the one the source
    /// still holds.
    /// </summary>
    internal HierarchicalView(C1.Win.GaldaTia.BaseGrid.View view)
        : base(view)
    {
        HierarchicalView source = view as HierarchicalView;
        if (source != null)
        {
            Rows2 = new ViewRowList(this, source.Rows2);
            foreach (IBindingList list in source.childViews.Keys)
            {
                ChildViewBinding binding = (ChildViewBinding)(source.childViews[list]);
                int index = binding.Row.RowIndex;

                if (index >= 0 && index < Rows2.Count)
                {
                    HierarchyRow row = Rows2[index] as HierarchyRow;
                    if (row != null)
                    {
                        ChildViewBinding copy = new ChildViewBinding(row, binding.Level);
                        childViews.Add(list, copy);
                        if (list.SupportsChangeNotification)
                        {
                            list.ListChanged += new ListChangedEventHandler(this.OnChildListChanged);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Detaches from every child list before base disposal, so list change events stop reaching
    /// this view.
    /// </summary>
    public override void Dispose(bool disposing)
    {
        ClearChildViews();
        base.Dispose(disposing);
    }

    #region override methods

    /// <summary>
    /// Discards every display column and creates a fresh, visible one per data column, in data
    /// column order. Scroll offset, anchor row and current column are reset because old column
    /// indices may no longer be valid; IsRebuilding brackets the work.
    /// </summary>
    internal override void RebuildColumns(C1DataColumnCollection columns)
    {
        IsRebuilding = true;
        foreach (object o in DisplayColumns2)
        {
            ((C1DisplayColumn)o).Dispose();
        }
        DisplayColumns2.Clear();
        if (columns != null)
        {
            C1DisplayColumn r;
            for (int i = 0; i < columns.Count; i++)
            {
                C1DataColumn c = columns[i];
                r = CreateDisplayColumn(c);
                r.Visible = true;
                DisplayColumns2.AddDisplayColumn(r);
            }
        }
        ColumnScrollOffset = 0;
        AnchorRow = AnchorRowIndex = -1;
        CurrentColumn = 0;
        IsRebuilding = false;
    }
    /// <summary>
    /// Adds a display column for each data column below the root level (Level != 0). It reuses a
    /// hidden one stored under DataField followed by the level number (field "Name" at level 2
    /// gives key "Name2") and creates one otherwise. Relation flags are recomputed afterwards
    /// because the set of visible columns changed.
    /// </summary>
    internal override void RemoveHiddenColumns()
    {
        IsHiddenColumnsUpdating = true;
        for (int i = 0; i < Grid.columnCollection.Count; i++)
        {
            C1DataColumn c = Grid.columnCollection[i];
            if (c.Level != 0)
            {
                C1DisplayColumn r = null;
                if (this.Grid.hiddenItems != null)
                {
                    string sKey = c.DataField + c.Level;
                    r = this.Grid.hiddenItems[sKey] as C1DisplayColumn;
                }
                if (r == null)
                    r = CreateDisplayColumn(c);
                DisplayColumns2.AddDisplayColumn(r);
                r.Visible = true;
            }
        }
        IsHiddenColumnsUpdating = false;
        UpdateRelationFlags();
    }
    /// <summary>
    /// Creates one root row per top-level record, row i getting the path [i, 0, ...]. With a count
    /// of zero the old list is only cleared. Top and current rows return to 0, and relation flags
    /// are recomputed.
    /// </summary>
    internal override void InitializeRows(int count)
    {
        if (Rows2 != null)
        {
            Rows2.Clear();
        }
        if (count > 0)
        {
            Rows2 = new ViewRowList(this);

            for (int i = 0; i < count; i++)
            {
                var viewRow = new HierarchyRow(i);
                Rows2.AddViewRow(viewRow);
            }
        }
        TopRow = 0;
        ResetTopBottomRow();
        CurrentRow = 0;
        UpdateRelationFlags();
    }
    /// <summary>
    /// No add-new row is offered in this view.
    /// </summary>
    internal override bool HasAddNewRow
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// Inserts a root row whose path starts with the given index at that position, then lays out
    /// and repaints.
    /// </summary>
    protected internal override void AddRow(int index)
    {
        HierarchyRow r = new HierarchyRow(index);
        Rows2.InsertRow(index, r);
        RecalculateLayout(false);
        InvalidateHost();
    }
    #endregion

    #region child notification handlers

    /// <summary>
    /// Adds, moves and deletes change how many child rows exist, so each of them rebuilds the whole
    /// child block through RefreshChildRow.
    /// </summary>
    internal virtual void OnChildItemAdded(ChildViewBinding binding, int index)
    { // ItemAdded
        RefreshChildRow(binding);
    }
    internal virtual void OnChildItemMoved(ChildViewBinding binding, int oldIndex, int newIndex)
    { // ItemMoved
        RefreshChildRow(binding);
    }
    internal virtual void OnChildItemDeleted(ChildViewBinding binding, int index)
    { // ItemDeleted
        RefreshChildRow(binding);
    }
    /// <summary>
    /// A changed item only needs a repaint. The parent row doubles as the row of child item 0, so
    /// item k sits k rows below it: a parent at row 10 with item 2 changed repaints row 12. Nothing
    /// happens if the parent row has left the list.
    /// </summary>
    internal virtual void OnChildItemChanged(ChildViewBinding binding, int index)
    { // ItemChanged
        int j = GetRowIndex(binding);
        if (j >= 0)
            InvalidateRow2(j + index);
    }
    #endregion

    /// <summary>
    /// Looks up the relation column of the parent level (binding.Level - 1) and calls
    /// ExpandCollapseRows in refresh mode, which removes and reinserts the child rows only if the
    /// parent is expanded. It stops if that level has no relation column or the parent row is gone.
    /// </summary>
    internal virtual void RefreshChildRow(ChildViewBinding binding)
    { // full reset
        int j = GetRowIndex(binding);
        if (j >= 0)
        {
            int n = FindColumnIndexForLevel(binding.Level - 1);
            if (n < 0)
                return;
            ExpandCollapseRows(j, n, true);
            RefreshLayout3();
        }
    }
    private int GetRowIndex(ChildViewBinding binding)
    {
        return Rows2.IndexOfRow(binding.Row);
    }

    /// <summary>
    /// For each level, marks as the relation column the first display column that is visible and
    /// has non-zero width; only that column shows the expand glyph and accepts toggles. Levels 8
    /// and above are never marked. Example: levels 0,0,1,1 with column 0 hidden mark columns 1 and
    /// 2.
    /// </summary>
    protected virtual void UpdateRelationFlags()
    {
        BitArray ch = new BitArray(8, false);
        // reset 'parent' marks
        for (int i = 0; i < ColumnCount; i++)
        {
            C1DisplayColumn c = DisplayColumns2[i];
            C1DataColumn d = c.m_dataCol;
            d.Relation = false;
            int n = d.Level;
            if (c.Visible && c.Width != 0
                    && n < 8 && !ch[n])
            {
                d.Relation = true;
                ch[n] = true;
            }
        }
    }

    internal override bool HasChildGrid()
    {
        return false;
    }

    /// <summary>
    /// Lays out the rows again. If ScrollBase is smaller than the data area height the view goes
    /// back to row 0; otherwise it keeps the current top row. Then it updates scroll bars and the
    /// first and last visible row caches, and repaints.
    /// </summary>
    internal void RefreshLayout3()
    {
        LayoutRows();
        if (ScrollBase < DataRect.Height)
            SetTopRow(0);
        else
            SetTopRow(TopRow);
        UpdateScrollBars();
        ResetTopBottomRow();
        InvalidateHost();
    }

    /// <summary>
    /// isScrolling is set only during the base scroll call, so an AllowsEdit call made while
    /// scrolling keeps the child subscriptions.
    /// </summary>
    internal override void OnVerticalScroll(ScrollEventArgs e)
    {
        isScrolling = true;
        base.OnVerticalScroll(e);
        isScrolling = false;
    }

    internal override void OnHorizontalScroll(ScrollEventArgs e)
    {
        isScrolling = true;
        base.OnHorizontalScroll(e);
        isScrolling = false;
    }

    /// <summary>
    /// Outside scrolling, drops every child list subscription before allowing the edit; the result
    /// is true in every case.
    /// </summary>
    internal override bool AllowsEdit()
    {
        if (!isScrolling)
            ClearChildViews();
        return true;
    }
    private bool isScrolling = false;

    #region child notifications

    /// <summary>
    /// Translates list notifications into the OnChildItem handlers. An unknown sender only prints a
    /// message, and change types not listed, such as property descriptor changes, are ignored.
    /// </summary>
    private void OnChildListChanged(object sender, ListChangedEventArgs e)
    {
        if (!childViews.ContainsKey(sender))
        {
            Console.WriteLine("No such child view.");
            return;
        }
        ChildViewBinding v = (ChildViewBinding)(childViews[sender]);
        switch (e.ListChangedType)
        {
            case ListChangedType.ItemAdded:
                OnChildItemAdded(v, e.NewIndex);
                break;
            case ListChangedType.ItemChanged:
                OnChildItemChanged(v, e.NewIndex);
                break;
            case ListChangedType.ItemDeleted:
                OnChildItemDeleted(v, e.NewIndex);
                break;
            case ListChangedType.ItemMoved:
                // A move without an old position is handled as an addition.
                if (e.OldIndex < 0)
                    OnChildItemAdded(v, e.NewIndex);
                else
                    OnChildItemMoved(v, e.OldIndex, e.NewIndex);
                break;
            case ListChangedType.Reset:
                RefreshChildRow(v);
                break;
        }
    }

    /// <summary>
    /// Fetches the cached binding list for the row's path at this level and subscribes to it once;
    /// a null list or one already registered is ignored. The binding keeps the row object, so later
    /// events find the parent by its current index.
    /// </summary>
    internal void RegisterChildView(HierarchyRow row, int level)
    {
        row.GetFormattedLevel(level);
        IBindingList v = Grid.GetCachedBindingList(row.LevelValues, level, true);
        if (v != null && !(childViews.ContainsKey(v)))
        {
            ChildViewBinding w = new ChildViewBinding(row, level);
            childViews.Add(v, w);
            if (v.SupportsChangeNotification)
            {
                v.ListChanged += new ListChangedEventHandler(this.OnChildListChanged);
            }
        }
    }

    /// <summary>
    /// Asks for the cached list with false as the last argument, where RegisterChildView passes
    /// true. If that list is registered, the handler is removed; a new delegate with the same
    /// target and method matches the one attached. Then the entry is dropped.
    /// </summary>
    internal void UnregisterChildView(HierarchyRow row, int level)
    {
        row.GetFormattedLevel(level);
        IBindingList c = Grid.GetCachedBindingList(row.LevelValues, level, false);
        if (childViews.ContainsKey(c))
        {
            if (c.SupportsChangeNotification)
            {
                c.ListChanged -= new ListChangedEventHandler(this.OnChildListChanged);
            }
            childViews.Remove(c);
        }
    }

    /// <summary>
    /// Returns early when the table is null. Otherwise every handler is detached before the table
    /// is cleared, because Clear alone would leave the lists calling back.
    /// </summary>
    internal void ClearChildViews()
    {
        if (childViews == null)
        {
            return;
        }
        foreach (IBindingList key in childViews.Keys)
        {
            if (key.SupportsChangeNotification)
            {
                key.ListChanged -= new ListChangedEventHandler(this.OnChildListChanged);
            }
        }
        childViews.Clear();
    }

    #endregion

    #region expanded row support

    /// <summary>
    /// Toggles one relation cell in this split and then in every other split with the same header
    /// row count. With refresh true it also moves the current cell there and lays out again, which
    /// ExpandLevelFrom and CollapseLevelFrom skip so they can refresh once at the end. Fetched
    /// styles and selection state are reset in every case because rows shifted.
    /// </summary>
    internal virtual void ToggleExpansion(int row, int column, bool refresh = true)
    {
        if (isPropagating) return;
        ExpandCollapseRows(row, column, false);
        ClearFetchedStyles();
        RefreshSelectionState();

        if (refresh)
        {
            if (filterActive)
                OnLayoutChanged();
            SetCurrentCell(row, column, true);
            this.RefreshLayout3();
        }

        // Trace with splits A and B: A toggles, sees no flag set, sets its own and calls B. B
        // toggles, sees A's flag, does not forward, and returns. A then clears its flag, so the
        // next click starts the same way.
        bool nested = false;
        foreach (HierarchicalView other in Grid.splitCollection)
            nested |= other.isPropagating;
        isPropagating = true;

        if (!nested)
            foreach (HierarchicalView child in Grid.splitCollection)
                if (child != this && child.HeaderRowCount == HeaderRowCount)
                    child.ToggleExpansion(row, column, refresh);

        isPropagating = false;
        // Every split that toggles ignores the next edit click, and rows are rechecked against the
        // column filters, since the rows just inserted start out visible.
        suppressNextEditClick = true;
        ApplyVisibilityFilters();
    }

    /// <summary>
    /// Works in two modes. With refresh false it is a user toggle: it raises the cancellable band
    /// event, flips the flag, raises the after event and records the new state, then removes or
    /// inserts child rows. With refresh true, the state is kept and the child rows of an expanded
    /// parent are rebuilt to match the current child count.
    /// </summary>
    internal void ExpandCollapseRows(int row, int column, bool refresh)
    {
        HierarchyRow rw = Rows2[row] as HierarchyRow;

        if (rw != null)
        {
            // Expansion flags are indexed by child level, one above the level of the clicked
            // column.
            int n = DisplayColumns2[column].m_dataCol.Level + 1;
            bool isExpanded = rw.IsExpandedAt(n);

            if (!refresh)
            {
                // Any handler can cancel through the event arguments, and then nothing changes.
                // The band level is -1 for a column that is not a relation.
                BandEventArgs cancel = new BandEventArgs(GetBandLevel(column));
                if (isExpanded)
                    Grid.RaiseCollapse(cancel);
                else
                    Grid.RaiseExpand(cancel);
                if (cancel.Cancel)
                    return;

                rw.SetExpandedFlags(n, !isExpanded, false);

                BandChangedEventArgs change = new BandChangedEventArgs(GetBandLevel(column));
                if (isExpanded)
                    Grid.RaiseCollapsed(change);
                else
                    Grid.RaiseExpanded(change);

                // The key is computed from the row's displayed text, so the state follows the
                // row's content rather than its position when rows are rebuilt.
                RecordExpandState(n, GetRowKey(row), !isExpanded);
            }

            int[] rwExpander;
            int cnt;
            rwExpander = rw.LevelValues;
            // cnt is the number of child records for the parent's path; the parent row itself
            // stands for child 0.
            cnt = Grid.GetChildRowCount(rwExpander, n);

            // With no children, a toggle stops after the flag flip. A refresh instead clears the
            // flag, and marks the level expandable only while a filter is active.
            if (cnt <= 0)
            {
                if (!refresh)
                    return;
                else
                    rw.SetExpandedFlags(n, false, filterActive);
            }

            // In refresh mode a collapsed parent has no child rows to rebuild.
            if (refresh)
                if (!isExpanded)
                    return;

            if (isExpanded)
            {
                if (!refresh)
                    UnregisterChildView(rw, n);

                // Removes following rows that share the parent's index at level n - 1, stopping at
                // a root row or at a row of another parent. Example: parent [3] at level 0 removes
                // [3,1], [3,2] and [3,2,1], and stops at [4].
                for (int j = row + 1; j < RowCount2; j++)
                {
                    rw = Rows2[j] as HierarchyRow;
                    if (rw != null)
                    {
                        if (rw.LevelValues[n - 1] != rwExpander[n - 1]
                                || rw.MaxNonZeroLevel == 0)
                            break;
                        // Child lists opened under a removed row are unsubscribed at each of its
                        // expanded levels, deepest first, so no handler stays attached to rows
                        // that no longer exist.
                        for (int k = rw.MaxNonZeroLevel; k >= n; k--)
                            if (rw.IsExpandedAt(k))
                                UnregisterChildView(rw, k);
                        // The removal shifts later rows up, so the index steps back to look at the
                        // row that moved into place.
                        base.RemoveRow(j);
                        j--;
                    }
                }

                if (!refresh)
                    return;
            }

            // Inserts cnt - 1 rows, because the parent row already shows child 0. Each copies the
            // parent's path up to level n - 1 and sets level n to k. Example: parent [3] at row 3
            // with cnt 4 gets [3,1], [3,2] and [3,3] at rows 4 to 6.
            if (!refresh)
                RegisterChildView(rw, n);
            for (int k = 1; k < cnt; k++)
            {
                rw = new HierarchyRow();

                for (int i = 0; i < n; i++)
                    rw.LevelValues[i] = rwExpander[i];
                rw.LevelValues[n] = k;
                Rows2.InsertRow(row + k, rw);
            }
        }
    }

    #region child view support

    /// <summary>
    /// True when the row is not expanded at the level just below the column's level.
    /// </summary>
    private bool IsRowCollapsedAt(int row, int column)
    {
        C1DisplayColumn c = DisplayColumns2[column];
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        return rw != null && !rw.IsExpandedAt(c.m_dataCol.Level + 1);
    }

    internal virtual bool HasChildCells(int row, int column)
    {
        return false;
    }

    /// <summary>
    /// True only for rows of depth 0, whose path has no non-zero entry past the root index.
    /// </summary>
    internal virtual bool IsRowLeaf(int row)
    {
        HierarchyRow c = Rows2[row] as HierarchyRow;
        return c != null && c.MaxNonZeroLevel == 0;
    }

    /// <summary>
    /// True when the column belongs to the row's depth or deeper. For child row [3,1] (depth 1),
    /// level-0 columns give false because the parent's spanned cell covers them.
    /// </summary>
    internal virtual bool IsCellInLevel(int row, int column)
    {
        HierarchyRow c = Rows2[row] as HierarchyRow;
        C1DisplayColumn d = DisplayColumns2[column];
        return c != null && d.m_dataCol.Level >= c.MaxNonZeroLevel;
    }

    /// <summary>
    /// Finds the span of rows that one cell covers in this column's level. A row deeper than the
    /// column walks up to the nearest row whose depth is at most that level; the end is the next
    /// such row below, or the list end. count is the number of extra rows. Example: rows 3:[3],
    /// 4:[3,1], 5:[3,2], 6:[4] at level 0. Row 3 returns true, with start 3 and count 2. Row 5
    /// returns false with the same start and count.
    /// </summary>
    internal virtual bool GetRowSpan(int row, int column, out int start, out int count)
    {
        start = row;
        count = 0;
        if (row >= Rows2.Count)
            return true;

        HierarchyRow rw = Rows2[row] as HierarchyRow;
        int n = DisplayColumns2[column].m_dataCol.Level;
        bool rootParent = false;
        if (rw != null)
        {
            if (n >= rw.MaxNonZeroLevel)
                rootParent = true;
            else
                do
                {
                    start--;
                    rw = (HierarchyRow)Rows2[start];
                } while (n < rw.MaxNonZeroLevel);

            do
            {
                row++;
                if (row >= RowCount2)
                    break;
                rw = (HierarchyRow)Rows2[row];
            } while (n < rw.MaxNonZeroLevel);

            count = row - start - 1;
            if (count < 0)
                count = 0;
        }

        return rootParent;
    }

    /// <summary>
    /// Returns the row's root record index, or 0. It hides the base member of the same name, which
    /// returns a filter string, so the filter code calls that one through base.
    /// </summary>
    internal new int GetFilterStringAtLevel(int row)
    {
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null)
            return rw.LevelValues[0];
        return 0;
    }

    /// <summary>
    /// Like GetRowSpan, but limited to what is on screen. If the span's owner has scrolled above
    /// the first visible row, the span is restarted at that row: start 3, count 2 seen from first
    /// visible row 4 becomes start 4, count 1, and true. The count is then cut at the last visible
    /// row and reduced by one for each row in range that is not shown.
    /// </summary>
    internal bool GetVisibleSpan(int row, int column, out int start, out int count)
    {
        int delta = GetLastVisibleRow();
        bool res = GetRowSpan(row, column, out start, out count);
        if (!res && row == GetFirstVisibleRow())
        {
            res = true;
            count -= (row - start);
            start = row;
        }
        if (row + count > delta)
            count = delta - row + 1;
        if (delta > row + count)
            delta = row + count;
        for (int i = row + 1; i <= delta; i++)
        {
            if (!Rows2[i].IsShown)
                --count;
        }
        return res;
    }

    internal virtual bool IsColumnRelation(int column)
    {
        return DisplayColumns2[column].m_dataCol.Relation;
    }

    /// <summary>
    /// Same check as CanExpandCellState, without the collapsed flag.
    /// </summary>
    internal virtual bool CanExpandCell(int row, int column)
    {
        bool c;
        return CanExpandCellState(row, column, out c);
    }

    /// <summary>
    /// Reports whether the cell shows an expand glyph. The column must be a relation, the child
    /// level must not exceed the grid's column count, and the span owner's path must have at least
    /// one child record. collapsed tells whether that owner is closed at the child level.
    /// </summary>
    internal virtual bool CanExpandCellState(int row, int column, out bool collapsed)
    {
        collapsed = true;
        C1DisplayColumn rowCol = DisplayColumns2[column];

        if (!IsColumnRelation(column))
            return false;

        int start, stop;
        // Only the span owner (stop) is used; start temporarily holds the span count and is
        // overwritten by the child count below.
        GetRowSpan(row, column, out stop, out start);
        HierarchyRow rwRoot = Rows2[stop] as HierarchyRow;
        int n = rowCol.m_dataCol.Level + 1;

        if (n > Grid.GetColumnCount())
            return false;

        // Any exception while counting children is treated as having no children, so painting and
        // hit tests do not fail on bad data.
        try
        {
            start = Grid.GetChildRowCount(rwRoot.LevelValues, n);
        }
        catch
        {
            start = 0;
        }
        if (start > 0)
        {
            collapsed = !rwRoot.IsExpandedAt(n);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A column deeper than the row that is not expanded at its own level is shown blank. Example:
    /// root row [3] with a level-1 column, not expanded at level 1, is hidden.
    /// </summary>
    internal virtual bool IsCellHidden(int row, int column)
    {
        C1DisplayColumn rowCol = DisplayColumns2[column];
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null)
        {
            int n = rowCol.m_dataCol.Level;
            if (n > rw.MaxNonZeroLevel && !rw.IsExpandedAt(n))
                return true; // parents have no own-band rows
        }
        return false;
    }

    /// <summary>
    /// Scans from the given row for the first row whose root index equals that number and falls
    /// back to the row at that position.
    /// </summary>
    internal HierarchyRow FindRootRow(int row)
    {
        for (int i = row; i < RowCount2; i++)
        {
            HierarchyRow rw = Rows2[i] as HierarchyRow;
            if (rw != null && rw.LevelValues[0] == row)
                return rw;
        }
        return Rows2[row] as HierarchyRow;
    }

    /// <summary>
    /// Removes a row with all its descendants and closes the gap among its siblings. n is the row's
    /// depth; rows with the same index at n are removed, and later siblings have that index reduced
    /// by one, until a shallower row is reached. Example: removing [3,2] from
    /// [3,1],[3,2],[3,2,1],[3,3],[4] leaves [3,1],[3,2],[4]. For a root row every later row is
    /// renumbered.
    /// </summary>
    internal virtual void CollapseRowTree(HierarchyRow row)
    {
        int n = row.MaxNonZeroLevel;
        int rwChild = row.LevelValues[n];

        int i = Rows2.IndexOfRow(row);
        for (; i < RowCount2; i++)
        {
            row = Rows2[i] as HierarchyRow;
            if (row != null)
            {
                if (rwChild == row.LevelValues[n])
                {
                    base.RemoveRow(i);
                    i--;
                }
                else
                {
                    if (row.MaxNonZeroLevel < n)
                        break;
                    row.LevelValues[n]--;
                }
            }
        }
        // The cached child lists are keyed by paths that have just changed, so the cache is
        // cleared.
        Grid.ClearBindingListCache();
    }

    /// <summary>
    /// Maps the position to its root row through FindRootRow and removes that whole tree.
    /// </summary>
    internal override void RemoveRow(int row)
    {
        HierarchyRow rw = FindRootRow(row);
        CollapseRowTree(rw);
    }

    /// <summary>
    /// Acts only when exactly one row is selected. The level to delete is the row's depth, or the
    /// level of the selected columns; if the first and last selected columns have different levels,
    /// nothing is deleted.
    /// </summary>
    protected internal override void DeleteRows()
    {
        if (Grid.selectedRows.Count != 1)
            return;

        HierarchyRow rw = Rows2[Grid.selectedRows[0]] as HierarchyRow;
        if (rw != null)
        {
            int n = rw.MaxNonZeroLevel;
            int x = Grid.selectedColumns.Count;
            if (x > 0)
            {
                n = Grid.selectedColumns[0].Level;
                if (n != Grid.selectedColumns[x - 1].Level)
                    return;
            }

            int row = Grid.selectedRows[0];
            HierarchyRow rwDel = Rows2[row] as HierarchyRow;
            if (rwDel != null)
                Grid.DeleteRows(rwDel.LevelValues, n);
        }
    }
    /// <summary>
    /// A hidden target cell is never merged, and cells of a child column merge only within the same
    /// parent (same path index one level up), so equal values under different parents stay apart.
    /// </summary>
    protected internal override bool shouldMerge(string c, int rowSecondary, int n, int rows)
    {
        if (IsCellHidden(rowSecondary + rows, n))
            return false;
        int level = DisplayColumns2[n].m_dataCol.Level;
        if (level > 0)
        {
            level--;
            if (((HierarchyRow)Rows2[rowSecondary]).LevelValues[level] !=
                    ((HierarchyRow)Rows2[rowSecondary + rows]).LevelValues[level])
                return false;
        }
        return base.shouldMerge(c, rowSecondary, n, rows);
    }

    /// <summary>
    /// Starts from the span owner's rectangle and grows it by the height and grid line of each
    /// spanned row. In this class HasChildCells returns false, so spans are not cut there.
    /// </summary>
    internal override Rectangle ComputeCellRect(int row, int column)
    {
        int rows, start;
        GetVisibleSpan(row, column, out start, out rows);
        Rectangle r = base.ComputeCellRect(start, column);

        if (HasChildCells(row, column))
            rows = 0;
        for (int i = 1; i <= rows; i++)
        {
            if (row + i >= RowCount2)
                break;
            int h = Rows2[row + i].Height;
            // A row height of -1 is replaced by HorizontalScrollValue.
            if (h == -1)
                h = HorizontalScrollValue;
            r.Height += h + GridLineStyle.LineWidth;
        }

        return r;
    }

    /// <summary>
    /// When the current cell shows an expand glyph, the editor is moved right by the glyph width so
    /// it does not cover the glyph. With the filter bar active, the base bounds are used unchanged.
    /// </summary>
    internal override Rectangle GetEditorBounds(C1.Win.GaldaTia.Style style)
    {
        Rectangle re = base.GetEditorBounds(style);
        if (filterActive) return re;
        if (ShowExpandIcons && CanExpandCell(CurrentRow, CurrentColumn))
        {
            int x = ExpandGlyphSize.Width;
            re = new Rectangle(re.Left + x, re.Top, re.Width - x, re.Height);
        }
        return re;
    }

    /// <summary>
    /// Goes to the first row at or after the given position whose root index matches it. If none
    /// matches, the view does not move.
    /// </summary>
    internal override void ScrollToRow(int row, bool b = false)
    {
        if (row < 0) return;
        for (int i = row; i < RowCount2; i++)
        {
            HierarchyRow rw = Rows2[i] as HierarchyRow;
            if (rw != null && rw.LevelValues[0] == row)
            {
                base.MoveToRow(i, false);
                return;
            }
        }
    }

    /// <summary>
    /// With the filter bar active, base handling applies. Otherwise a pending edit must close
    /// first. A cell inside a span is moved to the span owner, and both column and row changes need
    /// CanFocusRow to accept the column. RowColChange is raised only when something changed.
    /// </summary>
    internal override void SetCurrentCell(int row, int column, bool scroll = true)
    {
        if (filterActive)
        {
            base.SetCurrentCell(row, column, true);
            return;
        }

        if (!ExitEdit())
            return;

        int rowx, coly;
        if (!GetVisibleSpan(row, column, out rowx, out coly))
            row = rowx;
        int oldRowIndex = CurrentRow;
        int oldColIndex = CurrentColumn;
        bool changed = false;
        if (CurrentColumn != column && CanFocusRow(column))
        {

            changed = true;
            int oldColumn = CurrentColumn;
            CurrentColumn = column;
            InvalidateRow(column);
            InvalidateRow(oldColumn);
        }
        if (row != CurrentRow && CanFocusRow(column))
        {
            changed = true;
            bool empty = IsAddNewRow(row);
            int lvl = DisplayColumns2[column].m_dataCol.Level;
            HierarchyRow rw = Rows2[row] as HierarchyRow;
            if (rw != null)
            {
                // The row change is committed under a binding update. EndBindingUpdate runs only
                // if this call began it, so an update already in progress is not ended early. If
                // the commit is refused, the old row is restored and no event is raised, although
                // a column change already made stays.
                bool wasLocked = Grid.IsBindingUpdating;
                Grid.BeginBindingUpdate();
                try
                {
                    if (!Grid.CommitRowChange(rw.LevelValues, lvl))
                    {
                        CurrentRow = oldRowIndex;
                        return;
                    }
                }
                finally
                {
                    if (!wasLocked)
                        Grid.EndBindingUpdate();
                }
            }
            CurrentRow = row;
            if (empty)
                CurrentRow = RowCount2 - 1;
        }
        if (changed)
        {
            Grid.selectionTracker = null;
            InvalidateCells(oldRowIndex, CurrentRow, oldColIndex, CurrentColumn);
            // The previous row is reported as 0 when the filter bar had been active.
            RowColChangeEventArgs r = new RowColChangeEventArgs(!wasFilterActive ? oldRowIndex : 0, oldColIndex);
            Grid.RaiseRowColChange(r);
        }
    }

    /// <summary>
    /// The filter bar row can always be edited. An empty view and a blank hidden cell cannot, and
    /// other cells fall back to the base rules.
    /// </summary>
    internal override bool IsCurrentCellEditable()
    {
        if (filterActive) return true;

        if (Rows.Count == 0)
            return false;
        if (IsCellHidden(CurrentRow, CurrentColumn))
            return false;
        return base.IsCurrentCellEditable();
    }

    /// <summary>
    /// Reads through the grid by the row's path, so child rows get values from their own child
    /// record; a non-hierarchy row gives null.
    /// </summary>
    internal override object GetCellValue(int row, C1DisplayColumn column)
    {
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null)
            return Grid.GetData(rw.LevelValues, column.m_dataCol, -1);
        else
            return null;
    }

    /// <summary>
    /// Rows past the end give an empty string rather than an exception, so callers like GetRowKey
    /// and the painters can call ToString on the result.
    /// </summary>
    public override object GetData(int row, C1DisplayColumn column, int levelOffset = -1)
    {
        if (row >= Rows2.Count)
            return string.Empty;
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null)
            return base.GetData(row, rw.LevelValues, column);
        else
            return null;
    }

    internal object GetCellData(int row, C1DataColumn column)
    {
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null)
            return base.GetData(row, rw.LevelValues, DisplayColumns2[column]);
        else
            return null;
    }

    /// <summary>
    /// Writes by path. If the column is a parent relation, its child block one level down is
    /// rebuilt, since the new value can change which child records belong to the row.
    /// </summary>
    internal override bool SetCellValue(int row, C1DisplayColumn column, object value)
    {
        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null)
        {
            bool res = base.SetCellValues(rw.LevelValues, column, value);
            if (res && column.m_dataCol.RelationState == RelationState.Parent)
            {
                RefreshChildRow(new ChildViewBinding(rw, column.m_dataCol.Level + 1));
            }
            return res;
        }
        return false;
    }

    internal override int ColumnCount
    {
        get
        {
            return DisplayColumns2 == null ? 0 : DisplayColumns2.Count;
        }
    }

    internal override int RowCount2
    {
        get
        {
            return Rows2.Count;
        }
    }

    #endregion
    #endregion

    #region internalFilterBar

    /// <summary>
    /// For an open editor on a data row, base handling is skipped. The grid caches the cell value
    /// by path when update is set, and the editor's text and value are kept in selectionTracker. An
    /// empty value falls back to the text; a value of 5 shown as "5.00" stores both.
    /// </summary>
    internal override void CommitEdit(bool update = true)
    {
        if (!filterActive && IsEditing && Rows2.Count > CurrentRow)
        {
            HierarchyRow rw = Rows2[CurrentRow] as HierarchyRow;
            if (rw != null)
            {
                C1DataColumn c = DisplayColumns2[CursorPoint.X].m_dataCol;

                if (update)
                {
                    Grid.CacheCellValue(rw.LevelValues, c);
                }

                string col = ActiveEditor.Text;
                string val = ActiveEditor.C1EditorGetValue().ToString();
                if (val.Length < 1)
                    val = col;

                Grid.selectionTracker = new ColumnEditInfo(c, col, val);

                if (update)
                {
                    InvalidateRowRegion(CurrentRow);
                }
            }
            return;
        }
        base.CommitEdit(update);
    }
    #endregion

    /// <summary>
    /// A press on the expand glyph toggles the cell and skips the base mouse handling. The glyph
    /// area is the top-left corner of the spanned cell, one grid line taller than the glyph.
    /// </summary>
    internal override void HandleMouseDown(MouseEventArgs e)
    {
        int vcol, vrow;
        Point cell = new Point(e.X, e.Y);
        LastMouseLocation = cell;
        // hit test
        if (HitTestColumn(cell, out vcol) && TryGetRowAtPoint(cell, out vrow))
        {
            if (ShowExpandIcons && CanExpandCell(vrow, vcol))
            {
                Rectangle rx = ComputeCellRect(vrow, vcol);
                rx.Width = ExpandGlyphSize.Width;
                rx.Height = ExpandGlyphSize.Height + GridLineStyle.LineWidth;
                if (rx.Contains(cell))
                {
                    int overlap, rn;
                    // On the first visible row, a click inside a span whose owner has scrolled
                    // away is sent to the owner, which is scrolled into view first.
                    if (vrow == GetFirstVisibleRow() && !GetRowSpan(vrow, vcol, out rn, out overlap))
                    {
                        vrow = rn;
                        ScrollRowIntoView2(vrow);
                    }
                    ToggleExpansion(vrow, vcol);
                    return;
                }
            }
        }
        base.HandleMouseDown(e);
    }

    /// <summary>
    /// Swallows exactly one edit click after a toggle and returns false for it.
    /// </summary>
    internal override bool TryHandleEditClick(Point point)
    {
        if (!suppressNextEditClick)
        {
            return base.TryHandleEditClick(point);
        }
        suppressNextEditClick = false;
        return false;
    }

    /// <summary>
    /// Paints one cell over its whole span. A blank hidden cell only gets the grid background.
    /// Otherwise the cell gets its style background (skipped with the filter bar active), the glyph
    /// at its top-left, and either owner drawing or normal content in the remaining area. Dividers
    /// follow in both cases.
    /// </summary>
    internal override void DrawCell(PaintEventArgs e, int row, int column)
    {
        C1DisplayColumn rowCol = DisplayColumns2[column];
        if (rowCol != null && rowCol.Visible)
        {
            Rectangle cellRect = ComputeCellRect(row, column);
            if (e.ClipRectangle.IntersectsWith(cellRect))
            {
                // a parent-band column on an expanded row is drawn as an empty cell
                if (IsCellHidden(row, column))
                {
                    using (SolidBrush noBrush = new SolidBrush(Grid.BackColor))
                        e.Graphics.FillRectangle(noBrush, cellRect);
                }
                else
                {
                    Rectangle clipRect = cellRect;
                    bool error = HasColError(row, rowCol.DataColumn);
                    string val = GetData(row, rowCol).ToString();
                    Rectangle dataRect = GetCellBounds2(row, column);
                    C1.Win.GaldaTia.Style style = GetCellStyle(row, column, val, false);

                    if (!(IsFilterActive))
                    {
                        using (SolidBrush bbackBrush = new SolidBrush(style.BackColor))
                            e.Graphics.FillRectangle(bbackBrush, cellRect);
                    }

                    bool expanded;
                    if (ShowExpandIcons && CanExpandCellState(row, column, out expanded))
                    {
                        clipRect.Y += GridLineStyle.LineWidth;
                        clipRect.Width = ExpandGlyphSize.Width;
                        clipRect.Height = ExpandGlyphSize.Height;
                        DrawExpandIcon(e.Graphics, style, clipRect, !expanded);
                        dataRect.X += ExpandGlyphSize.Width;
                        dataRect.Width -= ExpandGlyphSize.Width;
                    }
                    if (rowCol.OwnerDraw)
                    {
                        int index = Grid.splitCollection.IndexOf(this);
                        OwnerDrawCellEventArgs ownerArgs = new OwnerDrawCellEventArgs(
                            e.Graphics, dataRect, index, row, column, val, style, rowCol);
                        Grid.RaiseOwnerDrawCell(ownerArgs);
                        // When the handler has drawn the cell, only dividers are added and the
                        // marquee check below is skipped.
                        if (ownerArgs.Handled)
                        {
                            DrawCellDividers(e, cellRect, rowCol);
                            return;
                        }
                    }

                    DrawCellContent(e.Graphics, style, dataRect, row, column, val, error);
                }
                DrawCellDividers(e, cellRect, rowCol);

                // The marquee is armed for the current row when it outlines the whole row, or for
                // the current cell.
                if (!this.IsEditing && row == this.CurrentRow)
                {
                    if (Marquee == MarqueeEnum.DottedRowBorder || column == this.CurrentColumn)
                    {
                        MarqueeActive = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Draws every shown row between the first and last visible ones, frozen columns clipped to the
    /// frozen area and the others to the data area. Selected columns are skipped. A failing cell is
    /// skipped so the rest of the rows still paint.
    /// </summary>
    internal override void ButtonPart(PaintEventArgs e)
    {
        int n = GetFirstVisibleColumn(false); // n: first unfrozen column
        if (n < 0 || Rows2.Count == 0)
            return;

        ClipDataRect(e);
        for (int i = GetFirstVisibleRow(); i <= GetLastVisibleRow(); i++)
        {
            if (!Rows2[i].IsShown)
                continue;
            if (FrozenColumnCount > -1) // there're frozen columns
            {
                e.Graphics.SetClip(FrozenRect);
                // Below the first visible row only cells at or below the row's depth are drawn,
                // because shallower columns belong to a parent cell already drawn over the span.
                // The first visible row draws all of them, since its span owner may be off screen.
                for (int j = 0; j <= FrozenColumnCount; j++)
                    if (i <= GetFirstVisibleRow() || IsCellInLevel(i, j))
                        if (!DisplayColumns2[j].SelectedFlag)
                            try
                            {
                                DrawCell(e, i, j);
                            }
                            catch
                            {
                            }
            }
            e.Graphics.SetClip(DataRect);
            for (int j = n; j <= GetLastVisibleColumn(false); j++)
                if (i <= GetFirstVisibleRow() || IsCellInLevel(i, j))
                    if (!DisplayColumns2[j].SelectedFlag)
                        try
                        {
                            DrawCell(e, i, j);
                        }
                        catch
                        {
                        }
        }
    }

    /// <summary>
    /// FirstRowCache holds the result; -1 means it must be recomputed. The first shown row whose
    /// extent contains the data area's top is chosen, or 0 if none does.
    /// </summary>
    internal override int GetFirstVisibleRow()
    {
        if (FirstRowCache != -1)
            return FirstRowCache;

        FirstRowCache = 0;
        for (int i = 0; i < RowCount2; i++)
        {
            if (Rows2[i].IsShown)
            {
                int top = GetRowTop(i);
                if (DataRect.Top >= top
                        && DataRect.Top < top + GetRowHeight(i))
                {
                    FirstRowCache = i;
                    break;
                }
            }
        }
        return FirstRowCache;
    }

    /// <summary>
    /// Cached in EditRowIndex, with -1 meaning recompute. Starting at the first visible row, each
    /// shown row becomes the candidate, and the scan stops at the row that crosses the data area's
    /// bottom. If none crosses it, the last shown row wins.
    /// </summary>
    internal override int GetLastVisibleRow()
    {
        if (EditRowIndex != -1)
            return EditRowIndex;

        EditRowIndex = GetFirstVisibleRow();
        for (int i = EditRowIndex; i < RowCount2; i++)
        {
            if (Rows2[i].IsShown)
            {
                EditRowIndex = i;
                int top = GetRowTop(i);
                if (top <= DataRect.Bottom
                        && top + GetRowHeight(i) >= DataRect.Bottom)
                {
                    EditRowIndex = i;
                    break;
                }
            }
        }
        return EditRowIndex;
    }
    /// <summary>
    /// Steps back over rows that are not shown and stops at row 0.
    /// </summary>
    internal override void MoveUp()
    {
        if (HandleDropDownKey(Keys.Up))
            return;
        int rw = CurrentRow;
        if (rw > 0)
        {
            do
            {
                rw--;
            } while (rw > 0 && !Rows2[rw].IsShown);
            if (rw >= 0 && Rows2[rw].IsShown)
            {
                HandleShiftSelection(rw, CurrentColumn);
                MoveToRow(rw, false);
            }
        }
    }
    /// <summary>
    /// Jumps past the whole span of the current cell before stepping. Example: owner row 3 spanning
    /// rows 4 and 5 (count 2): from row 3 or row 4 the cursor lands at row 5, then on the next
    /// shown row, 6.
    /// </summary>
    internal override void MoveDown()
    {
        if (HandleDropDownKey(Keys.Down))
            return;
        if (CurrentRow >= RowCount2 - 1)
            return;
        int rw = CurrentRow;
        int start, stop;
        if (GetRowSpan(rw, CurrentColumn, out stop, out start))
            rw += start;
        else
            rw = stop + start;
        do
        {
            rw++;
        } while (rw < RowCount2 && !Rows2[rw].IsShown);
        if (rw < RowCount2 && Rows2[rw].IsShown)
        {
            HandleShiftSelection(rw, CurrentColumn);
            MoveToRow(rw, false);
        }
    }

    /// <summary>
    /// Each MoveDown passes a whole span, so when paging does not move, this moves down at most two
    /// blocks.
    /// </summary>
    internal override void PageDown()
    {
        int rw = CurrentRow;
        base.PageDown();
        if (rw == CurrentRow)
        { // skip children rows
            MoveDown();
            MoveDown();
        }
    }
    /// <summary>
    /// Split bar layout, column resize and column drag can change which column of a level is the
    /// first visible one with width, so relation flags are recomputed after each.
    /// </summary>
    internal override void LayoutSplitBar()
    {
        base.LayoutSplitBar();
        UpdateRelationFlags();
    }
    internal override void CommitColumnResize()
    {
        base.CommitColumnResize();
        UpdateRelationFlags();
    }
    internal override void OnColumnDragMouseUp(object sender, MouseEventArgs e)
    {
        base.OnColumnDragMouseUp(sender, e);
        UpdateRelationFlags();
        RefreshLayout3();
    }

    /// <summary>
    /// Number of levels as reported by the grid's column count.
    /// </summary>
    internal int LevelCount
    {
        get
        {
            return Grid.GetColumnCount();
        }
    }

    #region auto filtration

    /// <summary>
    /// Stores the flag under level, then row key, overwriting any earlier value. Nothing is written
    /// while suppressRefresh is set.
    /// </summary>
    private void RecordExpandState(int parentlevel, string parentRow, bool isExpanded)
    {
        if (suppressRefresh)
        {
            return;
        }
        Dictionary<string, bool> dict = null;
        if (!expandStates.ContainsKey(parentlevel))
        {
            dict = new Dictionary<string, bool>();
            expandStates.Add(parentlevel, dict);
        }
        else
        {
            dict = expandStates[parentlevel];
        }
        if (dict.ContainsKey(parentRow))
        {
            dict[parentRow] = isExpanded;
        }
        else
        {
            dict.Add(parentRow, isExpanded);
        }
    }
    /// <summary>
    /// Builds a key from the row's content. The text of every display column is concatenated (null
    /// values add nothing), hashed with MD5 and written as 32 uppercase hex digits. Rows that show
    /// identical text share a key and so share one recorded state.
    /// </summary>
    private string GetRowKey(int row)
    {
        string prowinit = string.Empty;
        if (DisplayColumns2.Count > 0)
        {
            for (int i = 0; i < DisplayColumns2.Count; i++)
            {
                prowinit += GetData(row, DisplayColumns2[i])?.ToString();
            }
        }
        using (MD5 md5Hash = MD5.Create())
        {
            // Convert the input string to a byte array and compute the hash
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(prowinit));
            // Convert the byte array to a hexadecimal string
            prowinit = string.Empty;
            foreach (byte datat in data)
            {
                prowinit += datat.ToString("X2");
            }
        }
        return prowinit;
    }
    /// <summary>
    /// For each child level, saves a non-empty filter string unless clearClMemory is set, then
    /// clears that level's filter on every row. The child rows then show all records during the
    /// scan that follows.
    /// </summary>
    internal void CaptureFilterState(bool clearClMemory = false)
    {
        savedFilters.Clear();
        for (int lvl = 1; lvl <= LevelCount; lvl++)
        {
            if (!clearClMemory)
            {
                string filt = base.GetFilterStringAtLevel(lvl);
                if (filt != "")
                {
                    SavedValue saved = new SavedValue(lvl, filt);
                    if (saved.HasValue())
                    {
                        savedFilters.Add(saved);
                    }
                }
            }
            for (int r = 0; r < RowCount2; r++)
            {
                if (Rows2[r] is HierarchyRow rw)
                    Grid.ApplyChildFilter(rw.LevelValues, lvl, "");
            }
        }
    }
    /// <summary>
    /// Reapplies the first saved filter for each level to every current row, then empties the list.
    /// Rows inserted between capture and restore receive the filter too.
    /// </summary>
    internal void RestoreFilterState()
    {
        for (int lvl = 1; lvl <= LevelCount; lvl++)
        {
            string fil = "";
            foreach (SavedValue saved in savedFilters)
            {
                if (saved.SavedLevel == lvl)
                {
                    fil = saved.SavedText;
                    break;
                }
            }
            if (fil != "")
            {
                for (int r = 0; r < RowCount2; r++)
                {
                    if (Rows2[r] is HierarchyRow rw)
                        Grid.ApplyChildFilter(rw.LevelValues, lvl, fil);
                }
            }
        }
        savedFilters.Clear();

    }
    /// <summary>
    /// Replays recorded states. For each row and level, the relation cell must be expandable and
    /// owned by this row. An unknown key is stored as collapsed. A cell is toggled when its
    /// recorded expanded flag equals its current collapsed flag, so recorded true with the row
    /// collapsed expands it.
    /// </summary>
    internal void ApplyFilterStates()
    {
        bool phase2 = true;
        int r = 0;
        // The pass repeats while anything was toggled. r is not reset, so a repeat pass visits
        // only rows that now lie past where the previous pass ended.
        while (phase2)
        {
            phase2 = false;
            for (; r < RowCount2; r++)
            {
                bool p = true;
                for (int lvl = 1; lvl <= LevelCount; lvl++)
                {
                    int c = FindColumnIndexForLevel(lvl - 1);
                    if (c < 0)
                        continue;
                    if (CanExpandCellState(r, c, out p))
                    {
                        if (!IsCellInLevel(r, c))
                        {
                            continue;
                        }
                        bool def = false;
                        if (expandStates.ContainsKey(lvl))
                        {
                            var dict = expandStates[lvl];
                            string prow = GetRowKey(r);
                            if (!dict.ContainsKey(prow))
                                dict.Add(prow, def);

                            // Example: recorded false and the row currently expanded (p false)
                            // gives false == false, so the row collapses.
                            if (dict[prow] == p)
                            {
                                if (!def)
                                {
                                    ExpandCollapseRows(r, c, false);
                                    UpdateHoverCell(r, c);
                                    phase2 = true;
                                    // After a collapse the row's deeper child rows no longer
                                    // exist, so its remaining levels are skipped.
                                    if (!p)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Records every row's expanded flag for levels 0 to LevelCount under its content key, then
    /// marks the snapshot as taken.
    /// </summary>
    internal void SnapshotExpandStates()
    {
        for (int i = 0; i < RowCount2; i++)
        {
            if (Rows2[i] is HierarchyRow rw)
            {
                for (int j = 0; j <= LevelCount; j++)
                {
                    bool isExpanded = rw.IsExpandedAt(j);
                    RecordExpandState(j, GetRowKey(i), isExpanded);
                }
            }
        }
        relationsBuilt = true;
    }
    /// <summary>
    /// Makes every row visible, then hides each row that shows empty text in any column that has a
    /// filter expression and is not flagged NeedsRefresh.
    /// </summary>
    internal void ApplyVisibilityFilters()
    {
        int n = RowCount2;
        for (int i = 0; i < n; i++)
        {
            Rows2[i].Visible = true;
        }
        for (int j = 0; j < DisplayColumns2.Count; j++)
        {
            if (!string.IsNullOrEmpty(DisplayColumns2[j].GetFilterExpression()) && !DisplayColumns2[j].m_dataCol.NeedsRefresh)
            {
                for (int r = 0; r < RowCount2; r++)
                {
                    if (string.IsNullOrEmpty(GetData(r, DisplayColumns2[j]).ToString()))
                        Rows2[r].Visible = false;
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the view's expansion state with the scroll bar disabled and recording suspended.
    /// CollapseLevel opens every expandable level, and filters are captured and reapplied to the
    /// now complete row set. Recorded states are then replayed and empty filtered rows hidden. A
    /// current row past the end goes to 0.
    /// </summary>
    internal override void ResetTopBottomRow2(bool disableEdit = false, bool toggleErrorPrompt = false)
    {
        base.ResetTopBottomRow2(disableEdit, false);
        if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
            VScrollBar.ScrollBarControl.Enabled = false;
        suppressRefresh = true;
        for (int lvl = 0; lvl < LevelCount; lvl++)
        {
            CollapseLevel(lvl);
        }
        CaptureFilterState();
        RestoreFilterState();
        ApplyFilterStates();
        ApplyVisibilityFilters();
        if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
            VScrollBar.ScrollBarControl.Enabled = true;
        suppressRefresh = false;
        if (CurrentRow >= Rows.Count)
        {
            CurrentRow = 0;
        }
        RefreshLayout3();
    }
    #endregion

    /// <summary>
    /// Runs ExpandLevel on the sorted column's level before clearing the other sort marks.
    /// </summary>
    internal override void ClearSortDirectionsExcept(int column)
    {
        C1DataColumn dc = DisplayColumns2[column].m_dataCol;

        ExpandLevel(dc.Level);
        base.ClearSortDirectionsExcept(column);
    }
    /// <summary>
    /// Adding or removing rows this way has no effect in this view.
    /// </summary>
    internal override void AddOrRemoveRow(bool add)
    {
    }

    /// <summary>
    /// Level of the column if it is visible and a relation, otherwise -1.
    /// </summary>
    internal int GetBandLevel(int column) // -1 if a column is not relational
    {
        C1DisplayColumn b = DisplayColumns2[column];
        if (b.Visible && IsColumnRelation(column))
            return b.m_dataCol.Level;
        return -1;
    }

    /// <summary>
    /// Returns the first relation column whose level matches.
    /// </summary>
    internal int FindColumnIndexForLevel(int level) // -1 if no relational columns at the level
    {
        for (int i = 0; i < ColumnCount; i++)
        {
            C1DisplayColumn clCurrent = DisplayColumns2[i];
            if (IsColumnRelation(i) && level == clCurrent.m_dataCol.Level)
                return i;
        }
        return -1;
    }
    #region expand/collapse

    /// <summary>
    /// True when the current row's relation cell at the level can expand and is open.
    /// </summary>
    internal bool IsLevelExpanded(int level)
    {
        bool p;
        int rw = CurrentRow;
        int c = FindColumnIndexForLevel(level);
        return c >= 0 && CanExpandCellState(rw, c, out p) && !p;
    }

    /// <summary>
    /// Toggles, from startRow on, every row that is expanded at level + 1, which closes it, then
    /// lays out once. It returns false when the level has no relation column or there are no rows.
    /// </summary>
    internal bool ExpandLevelFrom(int level, int startRow)
    {
        int c = FindColumnIndexForLevel(level);
        if (c < 0 || RowCount2 == 0)
            return false;
        while (startRow < RowCount2)
        {
            HierarchyRow rw = Rows2[startRow] as HierarchyRow;
            if (rw != null && rw.IsExpandedAt(level + 1))
                ToggleExpansion(startRow, c, false);
            startRow++;
        }
        RefreshLayout3();
        return true;
    }

    internal bool ExpandLevel(int level)
    {
        return ExpandLevelFrom(level, 0);
    }

    /// <summary>
    /// Toggles, from startRow on, every row whose relation cell at the level can expand and is
    /// closed, which opens it. Inserted child rows are visited too but report open through their
    /// span owner. It lays out once at the end.
    /// </summary>
    internal bool CollapseLevelFrom(int level, int startRow)
    {
        bool p;
        int i = FindColumnIndexForLevel(level);
        if (i < 0 || RowCount2 == 0)
            return false;
        while (startRow < RowCount2)
        {
            if (CanExpandCellState(startRow, i, out p))
            {
                if (p)
                    ToggleExpansion(startRow, i, false);
            }
            startRow++;
        }
        RefreshLayout3();
        return true;
    }

    /// <summary>
    /// Opens the row's relation cell at the given level only if it is closed.
    /// </summary>
    public override void ExpandHierarchicalRow(int column, int row)
    {
        bool p;
        int c = FindColumnIndexForLevel(column);
        if (c < 0 || RowCount2 == 0)
            return;

        if (CanExpandCellState(row, c, out p))
        {
            if (p)
                ToggleExpansion(row, c, true);
        }
    }
    /// <summary>
    /// Closes the row only if it is expanded at the level below the given one.
    /// </summary>
    public override void CollapseHierarchicalRow(int column, int row)
    {
        int c = FindColumnIndexForLevel(column);
        if (c < 0 || RowCount2 == 0)
            return;

        HierarchyRow rw = Rows2[row] as HierarchyRow;
        if (rw != null && rw.IsExpandedAt(column + 1))
            ToggleExpansion(row, c, true);
    }

    internal bool CollapseLevel(int level)
    {
        return CollapseLevelFrom(level, 0);
    }

    #endregion

    /// <summary>
    /// A cell can take the cursor unless it lies in a column shallower than the row, such as a
    /// level-0 column on child row [3,1], or it is a blank hidden cell.
    /// </summary>
    internal override bool CanMoveBetween(int row, int column)
    {
        C1DisplayColumn col = DisplayColumns2[column];
        HierarchyRow rw = (HierarchyRow)Rows2[row];
        int lvl = col.m_dataCol.Level;

        if (lvl < Grid.GetColumnCount()) // hide parent
            if (rw.LevelValues[lvl + 1] != 0)
                return false;

        if (IsCellHidden(row, column))
            return false;

        return true;
    }

    /// <summary>
    /// Root rows use the base error check; child rows ask the grid by path and depth.
    /// </summary>
    protected internal override bool HasRowError(int view)
    {
        HierarchyRow s = (HierarchyRow)Rows2[view];
        if (s.MaxNonZeroLevel == 0)
            return base.HasRowError(view);
        return Grid.HasChildRowError(s.LevelValues, s.MaxNonZeroLevel);
    }

    /// <summary>
    /// Only root cells of root rows use the base check; everything else is looked up by path.
    /// </summary>
    protected internal override bool HasColError(int view, C1DataColumn c)
    {
        HierarchyRow s = (HierarchyRow)Rows2[view];
        if (s.MaxNonZeroLevel == 0 && c.Level == 0)
            return base.HasColError(view, c);
        return Grid.HasChildCellError(s.LevelValues, c);
    }

    /// <summary>
    /// Uses the larger of the grid's row index limit and CursorKind.
    /// </summary>
    internal override int GetRowCount()
    {
        return Math.Max(Grid.GetRowIndexLimit(), Grid.CursorKind());
    }

    /// <summary>
    /// One display row. Its path gives the root record index at position 0 and a child index at
    /// each deeper level, up to 8 levels. Depth is the last non-zero position, so a parent row also
    /// stands for its child 0.
    /// </summary>
    internal class HierarchyRow : ViewRow
    {
        /// <summary>
        /// Path entries; the getter hands out this same array, which ExpandCollapseRows and
        /// CollapseRowTree change in place.
        /// </summary>
        private int[] levelPath = new int[8];
        /// <summary>
        /// Per-level expanded flags, indexed by child level.
        /// </summary>
        private System.Collections.BitArray expandedFlags = new System.Collections.BitArray(8, false);
        private System.Collections.BitArray expandableFlags = new System.Collections.BitArray(8, false);

        internal HierarchyRow()
            : base()
        {
        }
        internal HierarchyRow(int rowIndex)
            : base()
        {
            levelPath[0] = rowIndex;
        }
        /// <summary>
        /// Clones all three arrays, so a copied row keeps its own path and flags.
        /// </summary>
        internal HierarchyRow(HierarchyRow source)
            : base(source)
        {
            levelPath = (int[])source.levelPath.Clone();
            expandedFlags = (System.Collections.BitArray)source.expandedFlags.Clone();
            expandableFlags = (System.Collections.BitArray)source.expandableFlags.Clone();
        }
        internal override ViewRow Clone()
        {
            return new HierarchyRow(this);
        }

        /// <summary>
        /// Position in its owning list, or -1 when it belongs to none.
        /// </summary>
        internal int RowIndex
        {
            get
            {
                if (RowList != null)
                    return RowList.IndexOfRow(this);
                return -1;
            }
        }
        /// <summary>
        /// Opening sets only the given level; closing clears that level and every deeper one.
        /// Closing at 1 clears levels 1 to 7.
        /// </summary>
        internal void SetExpandedFlag(int level, bool expanded)
        {
            if (expanded)
            {
                expandedFlags[level] = expanded;
                return;
            }
            for (int i = level; i < 8; i++)
                expandedFlags[i] = false;
        }

        internal void SetExpandedFlags(int level, bool expanded, bool expandable)
        {
            this.SetExpandedFlag(level, expanded);
            expandableFlags[level] = expandable;
        }

        internal bool IsExpandedAt(int level)
        {
            return expandedFlags[level];
        }

        internal bool IsExpandableAt(int level)
        {
            return expandableFlags[level];
        }

        internal bool IsRootRow()
        {
            return MaxNonZeroLevel == 0;
        }

        /// <summary>
        /// Sum of path entries from 0 through the level; [3,2,1] at level 1 gives 5.
        /// </summary>
        internal int SumLevelValues(int level)
        {
            int q = 0;
            for (int i = 0; i <= level; i++)
                q += levelPath[i];
            return q;
        }

        /// <summary>
        /// Highest position from 7 down to 1 holding a non-zero index, else 0: [3,0,2] gives 2 and
        /// [3,2] gives 1.
        /// </summary>
        internal int MaxNonZeroLevel
        {
            get
            {
                for (int i = 7; i > 0; i--)
                    if (levelPath[i] != 0)
                        return i;
                return 0;
            }
        }

        internal int[] LevelValues
        {
            get
            {
                return levelPath;
            }
            set
            {
                levelPath = value;
            }
        }

        internal string GetFormattedLevel(int level)
        {
            return Frame.JoinPath(levelPath, level);
        }
    }

    /// <summary>
    /// One saved filter: a level and its text. HasValue requires a non-negative level and non-empty
    /// text.
    /// </summary>
    private class SavedValue
    {
        internal int SavedLevel = -1;
        internal string SavedText = "";

        internal SavedValue(int level, string text)
        {
            this.SavedLevel = level;
            this.SavedText = text;
        }

        internal bool HasValue()
        {
            return SavedLevel >= 0 & SavedText != "";
        }

    }

    /// <summary>
    /// Value type, so each read from the table returns a copy; the row reference inside still
    /// points at the live row.
    /// </summary>
    internal struct ChildViewBinding
    {
        internal HierarchyRow Row;
        internal int Level;

        internal ChildViewBinding(HierarchyRow row, int level)
        {
            this.Row = row;
            this.Level = level;
        }
    }

    #region Data Filtration
    /// <summary>
    /// Collects filter values for a child-level column. First every level is opened with child
    /// filters cleared, and each non-empty display value goes into the all-values list; an empty
    /// one sets NeedsRefresh. Then filters are restored and the distinct list is filled from the
    /// filtered rows, where an empty value sets NeedsResort. Last, expansion states and visibility
    /// are restored.
    /// </summary>
    internal void BuildLevelFilterValues(C1DataColumn dcl, SortedList<object, string> _valuelistall, SortedList<object, string> _valuelistdistinct)
    {
        if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
            VScrollBar.ScrollBarControl.Enabled = false;

        dcl.NeedsRefresh = false;
        dcl.NeedsResort = false;
        if (!relationsBuilt)
        {
            SnapshotExpandStates();
        }
        suppressRefresh = true;
        CaptureFilterState();
        for (int i = 0; i < LevelCount; i++)
        {
            CollapseLevel(i);
        }
        int ct = RowCount2;
        for (int r = 0; r < ct; r++)
        {
            string val = Grid.GetDisplayData(r, dcl).ToString();
            if (val != "")
            {
                object cellVal = Grid.GetData(r, dcl);
                // A value is skipped when its raw value or its display text is already listed, so
                // two raw values shown alike appear once.
                if (!_valuelistall.ContainsKey(cellVal) && !_valuelistall.ContainsValue(val))
                {
                    _valuelistall.Add(cellVal, val);
                }
            }
            else
                dcl.NeedsRefresh = true;
        }
        RestoreFilterState();
        ct = RowCount2;
        for (int r = 0; r < ct; r++)
        {
            // Rows are made visible so the second pass reads every filtered row;
            // ApplyVisibilityFilters hides them again afterwards.
            Rows2[r].Visible = true;
            string val1 = Grid.GetDisplayData(r, dcl).ToString();
            if (val1 != "")
            {
                object cellVal = Grid.GetData(r, dcl);
                if (!_valuelistdistinct.ContainsKey(cellVal) && !_valuelistdistinct.ContainsValue(val1))
                {
                    _valuelistdistinct.Add(cellVal, val1);
                }
            }
            else
                dcl.NeedsResort = true;
        }
        ApplyFilterStates();
        ApplyVisibilityFilters();
        suppressRefresh = false;

        RefreshLayout3();

        if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
            VScrollBar.ScrollBarControl.Enabled = true;

    }
    #endregion

    #region Band filtration
    /// <summary>
    /// Same scan as BuildLevelFilterValues, but only the unfiltered pass runs, collecting distinct
    /// display strings into one list. It returns true when any row shows empty text, which also
    /// sets NeedsFooterUpdate.
    /// </summary>
    internal bool BuildLevelStringValues(C1DataColumn dcl, List<string> _valuelis)
    {
        bool dcls = false;

        if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
            VScrollBar.ScrollBarControl.Enabled = false;

        HierarchicalView temp = this;
        if (!temp.relationsBuilt)
        {
            temp.SnapshotExpandStates();
        }
        temp.suppressRefresh = true;
        temp.CaptureFilterState();
        for (int i = 0; i < temp.LevelCount; i++)
        {
            temp.CollapseLevel(i);
        }
        int ct = temp.RowCount2;
        dcl.NeedsFooterUpdate = false;
        dcl.NeedsRedraw = false;
        for (int r = 0; r < ct; r++)
        {
            string val = Grid.GetDisplayData(r, dcl).ToString();
            if (val != "")
            {
                if (!_valuelis.Contains(val))
                {
                    _valuelis.Add(val);
                }
            }
            else
            {
                dcls = true;
                if (val == string.Empty)
                    dcl.NeedsFooterUpdate = true;
                else
                    dcl.NeedsRedraw = true;
            }
        }
        temp.RestoreFilterState();
        temp.ApplyFilterStates();
        temp.ApplyVisibilityFilters();
        temp.suppressRefresh = false;
        temp.RefreshLayout3();

        if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
            VScrollBar.ScrollBarControl.Enabled = true;

        return dcls;

    }

    /// <summary>
    /// Without multi-select and with the filter bar on, values come directly from HasFilterValue.
    /// Otherwise filter events and layout are suspended and the bound position is saved; the
    /// finally block restores them on every exit, including the early return for child-level
    /// columns.
    /// </summary>
    internal override bool LoadFilterValues(C1DataColumn dcl, List<string> _valuelis)
    {
        bool result = false;
        if (!dcl.FilterMultiSelect && ((GaldaTia)Grid).FilterBar)
        {
            result = HasFilterValue(_valuelis, dcl);
            return result;
        }
        int cri = 0;
        Grid.DisableFilterEvents();
        try
        {
            Grid.SuspendLayout();
            if (Grid.boundRowSource != null)
                cri = Grid.boundRowSource.Position;
            Grid.suppressListChanged = true;
            if (dcl.Level > 0)
            {
                result = BuildLevelStringValues(dcl, _valuelis);
                return result;
            }
            HierarchicalView temp = this;
            if (!temp.relationsBuilt)
            {
                temp.SnapshotExpandStates();
            }
            if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
                VScrollBar.ScrollBarControl.Enabled = false;
            temp.suppressRefresh = true;
            // Saves each level's filter, root included, and clears the non-empty ones. The root
            // uses ApplyFilter; child levels are cleared row by row.
            string[] filters = new string[temp.LevelCount + 1];

            for (int i = 0; i <= temp.LevelCount; i++)
            {
                string filt = base.GetFilterStringAtLevel(i);
                filters[i] = filt;
                if (filt != "")
                {
                    if (i == 0)
                        Grid.ApplyFilter("");
                    else
                        for (int j = 0; j < RowCount2; j++)
                        {
                            if (Rows2[j] is HierarchyRow rw)
                                Grid.ApplyChildFilter(rw.LevelValues, i, "");
                        }
                }
            }

            // ExpandLevel closes every expanded level-0 row, so HasFilterValue reads root rows
            // only. CollapseLevel then reopens the expandable ones before the saved filters and
            // recorded states are put back.
            temp.ExpandLevel(0);
            result = HasFilterValue(_valuelis, dcl);
            temp.CollapseLevel(0);
            for (int i = 0; i <= temp.LevelCount; i++)
            {
                if (filters[i] != "")
                {
                    if (i == 0)
                        Grid.ApplyFilter(filters[i]);
                    else
                        for (int j = 0; j < RowCount2; j++)
                        {
                            if (Rows2[j] is HierarchyRow rw)
                                Grid.ApplyChildFilter(rw.LevelValues, i, filters[i]);
                        }
                }
            }
            temp.ApplyFilterStates();
            temp.ApplyVisibilityFilters();
            temp.suppressRefresh = false;
            if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
                VScrollBar.ScrollBarControl.Enabled = true;
            temp.RefreshLayout3();
        }
        finally
        {
            Grid.ResumeLayout();
            if (Grid.boundRowSource != null)
                Grid.boundRowSource.Position = cri;
            Grid.suppressListChanged = false;
            Grid.EnableFilterEvents();
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Fills both root-level value lists. Without multi-select and with the filter bar on, only the
    /// all-values list is filled and both flags are taken from it. Child-level columns go to
    /// BuildLevelFilterValues. The finally block restores layout, position and events on every
    /// exit.
    /// </summary>
    internal override void FillBasicFilterList(C1DataColumn dc, SortedList<object, string> _valuelistall, SortedList<object, string> _valuelistdistinct)
    {
        if (!dc.FilterMultiSelect)
        {
            if (((GaldaTia)Grid).FilterBar)
            {
                dc.NeedsRefresh = dc.NeedsResort = AddFilterValues(_valuelistall, dc, true, false);
                return;
            }
        }
        int cri = 0;
        Grid.DisableFilterEvents();
        try
        {
            Grid.SuspendLayout();
            if (Grid.boundRowSource != null)
                cri = Grid.boundRowSource.Position;
            Grid.suppressListChanged = true;
            if (dc.Level > 0)
            {
                BuildLevelFilterValues(dc, _valuelistall, _valuelistdistinct);
                return;
            }
            HierarchicalView temp = this;
            if (!temp.relationsBuilt)
            {
                temp.SnapshotExpandStates();
            }
            if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
                VScrollBar.ScrollBarControl.Enabled = false;
            temp.suppressRefresh = true;
            string[] filters = new string[temp.LevelCount + 1];

            for (int i = 0; i <= temp.LevelCount; i++)
            {
                string filt = base.GetFilterStringAtLevel(i);
                filters[i] = filt;
                if (filt != "")
                {
                    if (i == 0)
                        Grid.ApplyFilter("");
                    else
                        for (int j = 0; j < RowCount2; j++)
                        {
                            if (Rows2[j] is HierarchyRow rw)
                                Grid.ApplyChildFilter(rw.LevelValues, i, "");
                        }
                }
            }

            temp.ExpandLevel(0);
            // The all-values list is read while all filters are cleared and only root rows are
            // shown.
            dc.NeedsRefresh = AddFilterValues(_valuelistall, dc, false, false);
            temp.CollapseLevel(0);
            for (int i = 0; i <= temp.LevelCount; i++)
            {
                if (filters[i] != "")
                {
                    if (i == 0)
                        Grid.ApplyFilter(filters[i]);
                    else
                        for (int j = 0; j < RowCount2; j++)
                        {
                            if (Rows2[j] is HierarchyRow rw)
                                Grid.ApplyChildFilter(rw.LevelValues, i, filters[i]);
                        }
                }

            }
            // The distinct list is read after the saved filters are back, so it holds only values
            // that pass them.
            dc.NeedsResort = AddFilterValues(_valuelistdistinct, dc, false, true);
            temp.ApplyFilterStates();
            temp.ApplyVisibilityFilters();
            temp.suppressRefresh = false;
            if (VScrollBar != null && VScrollBar.ScrollBarControl.Created)
                VScrollBar.ScrollBarControl.Enabled = true;
            temp.RefreshLayout3();
        }
        finally
        {
            Grid.ResumeLayout();
            if (Grid.boundRowSource != null)
                Grid.boundRowSource.Position = cri;
            Grid.suppressListChanged = false;
            Grid.EnableFilterEvents();
        }
    }
}
