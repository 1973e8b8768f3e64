/*
 * Builds the lower levels of the list control's accessibility tree: a pane object per split, a row
 * object per header, footer or data row, and a leaf object per cell. Each object is created on
 * demand with its parent object and integer indexes, and reaches the live view through that parent
 * chain, so nothing is cached and every answer follows the current layout. Rows use -1 for the
 * column header and -2 for the column footer, and cells use column -1 for the record selector.
 * Incoming points are screen coordinates turned into client coordinates with PointToClient, and
 * bounds go back out through RectangleToScreen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

using C1.Win.CybeLor;
using ListBase = C1.Win.CybeLor.ListBase;

/// <summary>
/// Accessible pane for one split view; its children are the header row, the footer row and the data
/// rows, in that order.
/// </summary>
internal class ViewAccessibility : AccessibleObject
{
    internal ListAccessibility owner;
    internal ListBase.View view;

    internal ViewAccessibility(ListAccessibility owner, ListBase.View view)
    {
        this.owner = owner;
        this.view = view;
    }

    internal CybeLor OwnerList
    {
        // The host is cast with as, so this is null when the view's host is not a CybeLor.
        get { return view.Host as CybeLor; }
    }

    internal ListBase.View CurrentView
    {
        get { return this.view; }
    }

    public override AccessibleObject Parent
    {
        get { return owner; }
    }

    public override AccessibleRole Role
    {
        get { return AccessibleRole.Pane; }
    }

    public override AccessibleStates State
    {
        get
        {
            AccessibleStates rv = AccessibleStates.Default;

            // Focusable and Selectable are reported only when the view's ShowRowDividers flag is
            // set; the up and down neighbour searches below test the same flag.
            if (view.ShowRowDividers)
                rv |= AccessibleStates.Focusable | AccessibleStates.Selectable;

            if (this.view == OwnerList.Layout.FocusedView)
                rv |= AccessibleStates.Selected;
            
            return rv;
        }
    }

    public override Rectangle Bounds
    {
        get
        {
            // ClientRect is in control client coordinates, so it is converted to screen
            // coordinates as accessibility clients expect.
            Rectangle r = view.ClientRect;

            return OwnerList.RectangleToScreen(r);
        }
    }

    public override string Name
    {
        get
        {
            return view.Note;
        }
    }

    public override string Value
    {
        get { return Name; }
    }

    private ListBase.View GetNextView()
    {
        // Sets IsTabAdvancing while asking for the neighbouring pane, then restores the old value,
        // so the flag is changed only for this one call.
        bool oldc = OwnerList.IsTabAdvancing;
        OwnerList.IsTabAdvancing = true;
        ListBase.View NextSplit = OwnerList.Layout.NextView(view);
        OwnerList.IsTabAdvancing = oldc;

        // A layout that hands back this same pane (for example when it is the only one) is treated
        // as having no neighbour, so Navigate returns null instead of a copy of itself.
        if (NextSplit == null || NextSplit == this.view)
            return null;

        return NextSplit;
    }

    private ListBase.View GetPreviousView()
    {
        // Uses the same save, set and restore of IsTabAdvancing as GetNextView.
        bool oldc = OwnerList.IsTabAdvancing;
        OwnerList.IsTabAdvancing = true;
        ListBase.View NextSplit = OwnerList.Layout.PreviousView(view);
        OwnerList.IsTabAdvancing = oldc;

        if (NextSplit == null || NextSplit == this.view)
            return null;

        return NextSplit;
    }

    private ListBase.View GetViewAbove()
    {
        // Scans the rowCount by colCount split grid for this view and looks one grid row up in the
        // same column; a view at [1,2] checks [0,2]. The neighbour is returned only when its
        // ShowRowDividers is set, and a view in row 0 or not found in the grid gives null.
        for (int r = 0; r < OwnerList.Splits.rowCount; r++)
            for (int c = 0; c < OwnerList.Splits.colCount; c++)
            {
                if (this.view == OwnerList.Splits[r, c])
                {
                    if (r == 0)
                        return null;

                    if (OwnerList.Splits[r-1, c].ShowRowDividers)
                        return OwnerList.Splits[r-1, c];

                    return null;
                }
            }
    
        return null;
    }

    private ListBase.View GetViewBelow()
    {
        for (int r = 0; r < OwnerList.Splits.rowCount; r++)
            for (int c = 0; c < OwnerList.Splits.colCount; c++)
            {
                if (this.view == OwnerList.Splits[r, c])
                {
                    // The bottom grid row has no view below it; otherwise the view at [r+1, c] is
                    // returned under the same ShowRowDividers rule as GetViewAbove.
                    if (r == OwnerList.Splits.rowCount - 1)
                        return null;

                    if (OwnerList.Splits[r+1, c].ShowRowDividers)
                        return OwnerList.Splits[r+1, c];

                    return null;
                }
            }
    
        return null;
    }

    internal ItemAccessibility GetRowObject(int AccID)
    {
        // Maps an id to a row object: -1 is the header and -2 the footer, each only while shown,
        // and 0 to Rows.Count-1 are data rows. Anything else, including a hidden header or footer,
        // gives null. Unlike HasHeaderRow, this does not check VisibleColumnCount.
        if (AccID == -1 && CurrentView.ShowColumnHeaders)
            return new ItemAccessibility(this, -1);
        if (AccID == -2 && CurrentView.ShowColumnFooters)
            return new ItemAccessibility(this, -2);
        if (AccID >= 0 && AccID < CurrentView.Rows.Count)
            return new ItemAccessibility(this, AccID);

        return null;
    }

    internal CellAccessibility GetCellObject(int Row, int Col)
    {
        // Returns null when either the row id or the column index is out of range, since GetCell
        // applies its own column checks.
        ItemAccessibility obj = GetRowObject(Row);
        if (obj != null)
            return obj.GetCell(Col);

        return null;
    }

    private bool HasHeaderRow
    {
        get
        {
            // A header counts as a child only when it is shown and at least one column is visible;
            // GetChildCount, GetChild and HitTest all depend on this same test.
            return (CurrentView.ShowColumnHeaders && CurrentView.VisibleColumnCount > 0);
        }
    }

    private bool HasFooterRow
    {
        get
        {
            return (CurrentView.ShowColumnFooters && CurrentView.VisibleColumnCount > 0);
        }
    }

    public override int GetChildCount()
    {
        // With a header, a footer and 10 data rows this gives 12.
        int r = (HasHeaderRow ? 1 : 0) + (HasFooterRow ? 1 : 0) + CurrentView.Rows.Count;
        
        return r;
    }

    public override AccessibleObject GetChild(int index)
    {
        // Child order is header, footer, then data rows. With both present, index 0 is the header,
        // 1 is the footer and 5 becomes data row 3 after the two decrements. With only a header,
        // index 1 becomes data row 0.
        if (index == 0)
        {
            if (HasHeaderRow)
                return new ItemAccessibility(this, -1);
            else if (HasFooterRow)
                return new ItemAccessibility(this, -2);
        }
        else if (index == 1 && HasHeaderRow && HasFooterRow)
            return new ItemAccessibility(this, -2);

        // Shifts past however many of the header and footer precede the data rows, so the
        // remaining index is a Rows position.
        if (HasHeaderRow) 
            index--;

        if (HasFooterRow)
            index--;
        
        if (index >= 0 && index < CurrentView.Rows.Count)
            return new ItemAccessibility(this, index);

        return null;
    }

    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x, y);
        pt = OwnerList.PointToClient(pt);

        AccessibleObject acc = null;
        // cnt counts the header and footer children ahead of the data rows, so a hit on data row
        // ri maps to child ri + cnt, matching GetChild's order.
        int cnt = 0;
        if (HasHeaderRow)
        {
            if (view.HeaderArea.Contains(pt) )
                acc = GetChild(cnt);

            cnt++;
        }

        if (HasFooterRow)
        {
            if (acc == null && view.FooterArea.Contains(pt) )
                acc = GetChild(cnt);
            
            cnt++;
        }
      
        // Data rows are tested only when neither the header area nor the footer area took the
        // point.
        if (acc == null)
        {
            int ri = -1;

            // HitTestRow reports the row through ri; a negative ri is treated as no row, and a
            // point on no child falls back to the pane itself.
            if (view.HitTestRow(pt, out ri) && ri >= 0)
                acc = GetChild(ri + cnt);
        }

        if (acc != null)
            return acc;

        return this;
    }

    public override AccessibleObject Navigate(AccessibleNavigation navigationDirection)
    {
        ListBase.View v = null;

        // Up and Down move through the split grid, while Left/Right and Previous/Next follow the
        // layout's tab order. Every neighbour is wrapped in a new ViewAccessibility under the same
        // root.
        switch (navigationDirection)
        {
            case AccessibleNavigation.Down:
                v = GetViewBelow();
                if (v != null)
                    return new ViewAccessibility(owner, v);
                break;

            case AccessibleNavigation.Up:
                v = GetViewAbove();
                if (v != null)
                    return new ViewAccessibility(owner, v);
                break;

            case AccessibleNavigation.Right:
            case AccessibleNavigation.Next:
                v = GetNextView();
                if (v != null)
                    return new ViewAccessibility(owner, v);
                break;

            case AccessibleNavigation.Left:
            case AccessibleNavigation.Previous:
                v = GetPreviousView();
                if (v != null)
                    return new ViewAccessibility(owner, v);
                break;
            
            
            case AccessibleNavigation.FirstChild:
                // GetChild(0) yields null when there are no header, footer or data rows.
                return GetChild(0);

            case AccessibleNavigation.LastChild:
                if (GetChildCount() > 0)
                    return GetChild(GetChildCount() - 1);
    
                break;
        }

        return null;
    }

    public override void Select(AccessibleSelection flags)
    {
        // The flags are tested in order, so a later test wins. RemoveSelection clears the focused
        // view, but combined with TakeSelection or TakeFocus it still ends with this view focused.
        if ((flags & AccessibleSelection.AddSelection) != 0 ||
            (flags & AccessibleSelection.ExtendSelection) != 0)
            OwnerList.Layout.ChangeFocusedView(view);

        if ((flags & AccessibleSelection.RemoveSelection) != 0 )
            OwnerList.Layout.ChangeFocusedView(null);
        
        if ((flags & AccessibleSelection.TakeSelection) != 0 ||
            (flags & AccessibleSelection.TakeFocus) != 0 )
            OwnerList.Layout.ChangeFocusedView(view);       
    }
}

/// <summary>
/// Accessible row inside a pane: index -1 is the column header row, -2 the column footer row, and
/// any other value is a position in CurrentView.Rows.
/// </summary>
internal class ItemAccessibility : AccessibleObject
{
    internal ViewAccessibility parentView;
    internal int index;

    internal ItemAccessibility(ViewAccessibility owner, int Row)
    {
        this.parentView = owner;
        this.index = Row;
    }

    internal CybeLor OwnerList
    {
        get { return this.parentView.OwnerList; }
    }

    internal ListBase.View CurrentView
    {
        get { return this.parentView.CurrentView; }
    }

    public override AccessibleObject Parent
    {
        get { return this.parentView; }
    }

    public override AccessibleRole Role
    {
        get { return AccessibleRole.ListItem; }
    }

    public override AccessibleStates State
    {
        get
        {
            AccessibleStates rv = AccessibleStates.Default;

            // Header and footer rows report only the default state because they have no entry in
            // Rows.
            if (this.index < 0)
                return rv;

            rv |= AccessibleStates.Selectable;

            // A Pinned row is reported as Selected and a row that is not Visible as Invisible.
            SplitItemState item = this.CurrentView.Rows[this.index];
            
            if (item.Pinned)
                rv |= AccessibleStates.Selected;

            if (!(item.Visible))
                rv |= AccessibleStates.Invisible;

            return rv;
        }
    }

    internal CellAccessibility GetCell(int Col)
    {
        // Column -1 stands for the record selector and is returned only while the selector is
        // shown; the row's own index is passed through as the cell's row.
        if (Col < 0 && CurrentView.ShowRecordSelector)
            return new CellAccessibility(this, this.index, -1);
        if (Col >= 0 && Col < CurrentView.DisplayColumns2.Count)
            return new CellAccessibility(this, this.index, Col);

        return null;
    }

    public override int GetChildCount()
    {
        // Counts every entry in DisplayColumns2, hidden ones included; CellAccessibility marks
        // hidden columns through its State.
        return ((CurrentView.ShowRecordSelector) ? 1 : 0) + (CurrentView.DisplayColumns2.Count);
    }

    public override AccessibleObject GetChild(int index)
    {
        // With the record selector shown, child 0 is the selector and child 3 is display column 2.
        if (index == 0 && CurrentView.ShowRecordSelector)
            return new CellAccessibility(this, this.index, -1);

        if (CurrentView.ShowRecordSelector)
            index--;

        if (index >= 0 && index < CurrentView.DisplayColumns2.Count)
            return new CellAccessibility(this, this.index, index);

        return null;
    }

    public override Rectangle Bounds
    {
        get
        {
            Rectangle r = Rectangle.Empty;

            if (this.index == -1)
            {
                // Header and footer areas start right of the record selector. With a HeaderArea at
                // X=20, Width=200 and a selector 20 wide, the rectangle becomes X=0, Width=220 so
                // it covers the selector cell too.
                r = this.CurrentView.HeaderArea;

                if (CurrentView.ShowRecordSelector)
                {
                    r.Width += CurrentView.RecordSelectorWidth;
                    r.Offset(-CurrentView.RecordSelectorWidth, 0);
                }
            }
            else if (this.index == -2)
            {
                r = this.CurrentView.FooterArea;

                if (CurrentView.ShowRecordSelector)
                {
                    r.Width += CurrentView.RecordSelectorWidth;
                    r.Offset(-CurrentView.RecordSelectorWidth, 0);
                }             
            }
            else if (this.index >= 0 && this.index < this.CurrentView.Rows.Count && this.CurrentView.Rows[this.index].Visible)
            {
                // A visible data row takes its top and height from the view and spans from
                // ClientBounds.Left to the right edge of DataArea. An out-of-range or invisible
                // row keeps Rectangle.Empty.
                r = this.CurrentView.DataArea;
                                
                r.Y = this.CurrentView.GetRowTop(this.index);
                r.Height = this.CurrentView.GetRowHeight(this.index);
                r.X = this.CurrentView.ClientBounds.Left;
                r.Width = this.CurrentView.DataArea.Right - r.X;
            }

            return this.OwnerList.RectangleToScreen(r);
        }
    }

    public override string Name
    {
        get
        {
            if (this.index == -1)
                return "Column Header Row";
            
            if (this.index == -2)
                return "Column Footer Row";

            return string.Format("Item{0}", this.index);
        }
    }

    public override string Value
    {
        get
        {
            if (this.index == -1)
                return "Column Header Row";
            
            if (this.index == -2)
                return "Column Footer Row";

            // A data row's value is the item text from the control itself, reached through the
            // CybeLorBase cast rather than through the view.
            return ((ListBase.CybeLorBase)this.OwnerList).GetItemTextAt(this.index);
        }
    }

    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x, y);
        pt = this.OwnerList.PointToClient(pt);

        // Only the header and footer rows resolve a point to a cell. A column found at i becomes
        // child i+1 when the record selector occupies child 0, and data rows return themselves.
        if (this.index == -1)
        {
            int i = CurrentView.GetHeaderColumnAt(pt);
            if (i >= 0)
                return GetChild(i + ((CurrentView.ShowRecordSelector) ? 1 : 0));
            else if (CurrentView.ShowRecordSelector)
            {
                if (x >= 0 && x < CurrentView.RecordSelectorWidth)
                    return GetChild(0);
            }
        }
        else if (this.index == -2)
        {
            int i = CurrentView.GetFooterColumnAt(pt);
            if (i >= 0)
                return GetChild(i + ((CurrentView.ShowRecordSelector) ? 1 : 0));
            else if (CurrentView.ShowRecordSelector)
            {
                if (x >= 0 && x < CurrentView.RecordSelectorWidth)
                    return GetChild(0);
            }
        }

        return this;
    }

    public override AccessibleObject Navigate(AccessibleNavigation navigationDirection)
    {
        int ac = GetChildCount();
        // A row with no cells, meaning no record selector and no display columns, answers null for
        // every direction.
        if (ac <= 0)
            return null;

        int AccID = this.index;

        switch (navigationDirection)
        {
            case AccessibleNavigation.FirstChild:
                return GetChild(0);

            case AccessibleNavigation.LastChild:
                return GetChild(ac - 1);

            case AccessibleNavigation.Left:
            case AccessibleNavigation.Right:
                return null;

            case AccessibleNavigation.Down:
            case AccessibleNavigation.Next:
                // Down and Next from the footer have nowhere to go. From the header, -1 + 1 = 0,
                // so the search for a visible row starts at row 0.
                if (AccID == -2)
                    return null;

                AccID += 1;
                AccID = CurrentView.FirstVisibleRowFrom(AccID);

                // When no visible row remains below, the move lands on the footer, which
                // GetRowObject returns only while footers are shown.
                if (AccID == -1)
                    return parentView.GetRowObject(-2);

                return parentView.GetRowObject(AccID);

            case AccessibleNavigation.Up:
            case AccessibleNavigation.Previous:
                if (AccID == -1)
                    return null;

                // Moving up from the footer goes to the last visible data row. Otherwise the index
                // steps back by one, and from row 0 the result -1 maps to the header when headers
                // are shown.
                if (AccID == -2)
                    AccID = CurrentView.LastVisibleRowFrom(CurrentView.RowCount - 1);
                else
                    AccID -= 1;

                return parentView.GetRowObject(AccID);
           
            default:
                return this;
        }                      
    }

    public override void Select(AccessibleSelection flags)
    {
        // Header and footer rows cannot be selected, so every flag is ignored for them.
        if (this.index == -1 || this.index == -2)
            return;
        
        // Any existing row selection is cleared before SelectedIndex is set, so RemoveSelection
        // combined with TakeSelection leaves only this row selected by these steps.
        if ((flags & AccessibleSelection.RemoveSelection) != 0 )
            this.OwnerList.SelectedRows.ClearSilently(true);

        if ((flags & AccessibleSelection.AddSelection) != 0 ||
            (flags & AccessibleSelection.ExtendSelection) != 0 || 
            (flags & AccessibleSelection.TakeSelection) != 0) 
            this.OwnerList.SelectedIndex = this.index;
    }

    public override string  DefaultAction
    {
        get
        {
            if (this.index == -1 || this.index == -2)
                return null;
            
            return "Press to select the item";
        }
    }

    public override void DoDefaultAction()
    {
        if (this.index == -1 || this.index == -2)
            return;
    
        this.OwnerList.SelectedIndex = this.index;
    }
}

/// <summary>
/// Accessible leaf for one cell: row -1 or -2 is a header or footer cell, and column -1 is the
/// record selector cell of that row.
/// </summary>
internal class CellAccessibility : AccessibleObject
{
    internal ItemAccessibility parent;
    internal int row;
    internal int column;

    internal CellAccessibility(ItemAccessibility owner, int hrow, int dcolx)
    {
        this.parent = owner;
        this.row = hrow;
        this.column = dcolx;
    }

    internal CybeLor OwnerList
    {
        get { return this.parent.OwnerList; }
    }

    internal ListBase.View CurrentView
    {
        get { return this.parent.CurrentView; }
    }

    public override AccessibleObject Parent
    {
        get { return this.parent; }
    }

    public override AccessibleRole Role
    {
        get
        {
            // The row is checked first, so the record selector cell in the header row reports
            // ColumnHeader rather than RowHeader.
            if (this.row < 0)
            {
                return AccessibleRole.ColumnHeader;
            }

            if (this.column < 0)
            {
                return AccessibleRole.RowHeader;
            }

            return AccessibleRole.Cell;
        }
    }

    public override AccessibleStates State
    {
        get
        {
            // Every cell is reported ReadOnly. Selectable is added only for header cells of real
            // columns while column resizing is turned off.
            AccessibleStates rv = AccessibleStates.ReadOnly;

            if (IsSelectableHeader)
                rv |= AccessibleStates.Selectable;

            // A hidden display column gets bit 0x8000 (the AccessibleStates.Invisible flag) added
            // through an int cast, so a hidden selectable header reports ReadOnly, Selectable and
            // Invisible together.
            if (this.column >= 0 && this.column < this.CurrentView.DisplayColumns2.Count && !this.CurrentView.DisplayColumns2[this.column].Visible)
            {
                int i = 0x8000 | (int) rv;
                rv = (AccessibleStates) i;
                return (AccessibleStates)i;
            }
            return rv;
        }
    }

    public override Rectangle Bounds
    {
        get
        {
            Rectangle r = Rectangle.Empty;

            // record selector?
            if (this.column < 0)
            {
                r = this.CurrentView.getRecordSelectorRect(this.row);
            }
            else if (this.row == -1)
            {
                r = this.CurrentView.GetHeaderRect(this.column);
            }
            else if (this.row == -2)
            {
                r = this.CurrentView.getColumnFooterRect(this.column);
            }
            else
            {
                r = this.CurrentView.GetCellRectForDraw(this.row, this.column);
            }

            return this.OwnerList.RectangleToScreen(r);
        }
    }

    public override string Name
    {
        get
        {
            if (this.column < 0)
            {
                // record selector?
                if (this.row == -1)
                    return "Top Left Corner";

                if (this.row == -2)
                    return "Footer Row";

                return string.Format("Item{0}", this.row);
            }

            // A data cell's name joins the column name and the row, so column "Price" at row 4
            // gives "Price Item4".
            C1DisplayColumn col = this.CurrentView.DisplayColumns2[this.column];

            if (this.row == -1)
                return col.Name + "[Column Header]";

            if (this.row == -2)
                return col.Name + "[Column Footer]";

            return col.Name + string.Format(" Item{0}", this.row);
        }
    }

    public override string Value
    {
        get
        {
            if (this.column < 0)
            {
                // record selector?
                if (this.row == -1)
                    return "Top Left Corner";

                if (this.row == -2)
                    return "Footer Row";

                return string.Format("Item{0}", this.row);
            }

            C1DisplayColumn col = this.CurrentView.DisplayColumns2[this.column];

            if (this.row == -1)
                return col.Name + "[Column Header]";

            if (this.row == -2)
                return col.Name + "[Column Footer]";

            // Unlike Name, a data cell's value is the view's text for that row and column object.
            return this.CurrentView.GetCellText(this.row, col).ToString();
        }
    }

    public override int GetChildCount()
    {
        // Cells are leaves with no children.
        return 0;
    }

    private bool IsSelectableHeader
    {
        // Selectable only for a header cell inside the DisplayColumns2 range while
        // AllowColumnResize is false.
        get { return this.row == -1 && this.column >= 0 && this.column < this.CurrentView.DisplayColumns2.Count && !this.CurrentView.AllowColumnResize; }
    }

    public override string DefaultAction
    {
        get
        {
            if (this.column < 0)
                return null;
            
            if (this.row == -1)
            {
                // is this column sortable, we treat this here as an expandable thing...
                if (!this.OwnerList.IsSortSupported())
                    return null;
                
                return "Press to sort column";
            }

            return null;
        }
    }

    public override void DoDefaultAction()
    {
        if (this.column < 0)
            return;
        
        if (this.row == -1)
        {
            // is this column sortable, we treat this here as an expandable thing...
            if (!this.OwnerList.IsSortSupported())
                return;

            // Sorting runs only when the column is bound to a non-empty DataField; otherwise the
            // action does nothing.
            if (this.CurrentView.DisplayColumns2[this.column].DataColumn.DataField.Length > 0)
                this.CurrentView.SortColumnOnClick(this.column);
        }
    }

    public override AccessibleObject Navigate(AccessibleNavigation navigationDirection)
    {
        int hrow = this.row;
        int dcol = this.column;

        switch (navigationDirection)
        {
            case AccessibleNavigation.Down:
                // Down from the footer stops. Otherwise the search for a visible row starts one
                // row lower, so the header (-1) moves to row 0. When no visible row is found, the
                // move goes to the footer cell of the same column.
                if (hrow == -2)
                    return null;
                hrow += 1;
                hrow = this.CurrentView.FirstVisibleRowFrom(hrow);
                if (hrow == -1)
                    return this.parent.parentView.GetCellObject(-2, dcol);

                return this.parent.parentView.GetCellObject(hrow, dcol);

            case AccessibleNavigation.Up:
                if (hrow == -1)
                    return null;
                // Up from the footer jumps to the last visible data row. Any other row steps back
                // by one, so row 0 goes to the header cell (-1) of the same column.
                if (hrow == -2)
                    hrow = this.CurrentView.LastVisibleRowFrom(this.CurrentView.RowCount - 1);
                else
                    hrow -= 1;
                return this.parent.parentView.GetCellObject(hrow, dcol);

            case AccessibleNavigation.Left:
            case AccessibleNavigation.Previous:
                // The record selector column has no cell to its left. Otherwise the result of
                // LastVisibleColumnFrom is reduced by one, and a result of -1 lands on the record
                // selector cell, which is null when the selector is hidden.
                if (dcol == -1)
                    return null;
                dcol = this.CurrentView.LastVisibleColumnFrom(dcol);
                dcol -= 1;
                return this.parent.parentView.GetCellObject(hrow, dcol);

            case AccessibleNavigation.Right:
            case AccessibleNavigation.Next:
                // Searches for the first visible column from the next index; column 2 searches
                // from 3. When none is found, the move wraps to the record selector cell of the
                // same row.
                dcol += 1;
                dcol = this.CurrentView.FirstVisibleColumn(dcol);
                if (dcol == -1)
                    return this.parent.parentView.GetCellObject(hrow, -1);
                return this.parent.parentView.GetCellObject(hrow, dcol);

            default:
                return null;
        }
    }
}
