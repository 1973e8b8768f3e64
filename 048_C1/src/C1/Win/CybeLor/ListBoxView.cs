/*
 * Turns arrow, page and space keys, clicks and mouse moves into row selection for a CybeLor list
 * view, following the host's SelectionMode (One, MultiSimple, MultiExtended or CheckBox). The key
 * and click entry points work out a target row and pass it to HandleMultiSelectOne,
 * HandleMultiExtended or HandleMultiCheckBox. Those change the selection through the host's
 * SelectedIndex, the Selector and the SelectRange and SelectAll helpers. The state they share is
 * the Shift anchor _shiftStart, CurrentRow and the host's selected indices, and the handlers read
 * Control.ModifierKeys when they run rather than taking it from event arguments. In CheckBox mode
 * the arrow and page keys only move the current row and repaint it, while Space and clicks toggle
 * selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using System.Xml.Serialization;

namespace C1.Win.CybeLor
{
    internal class ListBoxView : ListViewBase
    {
    /// <summary>
    /// Anchor row of a Shift-extended selection, where -1 means no anchor. Plain moves, Ctrl
    /// toggles and checkbox toggles reset it, and HandleMultiExtended sets it on the first Shift
    /// move.
    /// </summary>
    private int _shiftStart = -1;

    #region Constructors

    internal ListBoxView() : base()
    {
    }

    internal ListBoxView(C1.Win.CybeLor.ListBase.Frame f) : base(f)
    {
    }

    internal ListBoxView(C1.Win.CybeLor.ListBase.View other) : base(other)
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Forwards to the base property unchanged and only adds the designer visibility attribute.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    internal override Rectangle ClientRect 
    {
        get 
        {
            return base.ClientRect;
        }
        set 
        {
            base.ClientRect = value;
        }
    }

    /// <summary>
    /// Exposes DisplayColumns2 so the designer serializes the column collection by content, with
    /// C1DisplayColumn as its element type.
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content),
    CollectionElementType(typeof(C1DisplayColumn))]
    internal override C1DisplayColumnCollection internalCols 
    {
            get 
            {
                return DisplayColumns2;
            }
            set 
            {
                DisplayColumns2 = value;
            }
    }

    #endregion

    #region Key handling

    /// <summary>
    /// Space toggles the current row's selection only in CheckBox mode, and does nothing when there
    /// is no current row.
    /// </summary>
    internal void HandleKeySpace()
    {
        if (CurrentRow < 0)
            return;
        CybeLor l = (CybeLor)Host;

        if (l.SelectionMode == SelectionModeEnum.CheckBox) 
            ToggleSelect(CurrentRow);
    }

    /// <summary>
    /// With an anchor set, row 0 may go on, because a Shift move can shrink a range from its far
    /// edge. Without an anchor, row 0 or no current row has nowhere to go up to.
    /// </summary>
    internal void HandleKeyUp()
    {
        if (_shiftStart != -1)
        {
            if (CurrentRow < 0)
                return;
        }
        else
        {
            if (CurrentRow <= 0)
                return;
        }
        CybeLor l = (CybeLor)Host;
        int newRow = CurrentRow, top = newRow, bottom = newRow, curRect = newRow;
        Keys keys = Control.ModifierKeys;   // grab modifiers

        switch (l.SelectionMode)
        {
            case SelectionModeEnum.One:
                HandleMultiSelectOne(CurrentRow - 1);
                break;
            case SelectionModeEnum.MultiExtended:
                if ((keys & Keys.Shift) != 0)
                {
                    // The edge that moves is the one away from the anchor. With anchor 5 and rows
                    // 5..8 selected (top 5, bottom 8), 5 > 5 fails and 5 <= 8 holds, so newRow is
                    // 8 and the range becomes 5..7. With rows 2..5 selected, newRow is 2 and the
                    // range becomes 1..5.
                    bottom = FindBottomSel();
                    top = FindTopSel();
                    if (_shiftStart != -1)
                    {
                        if (_shiftStart > top)
                            newRow = top;
                        else if (_shiftStart <= bottom)
                            newRow = bottom;
                    }
                    if (newRow <= 0)
                        break;
                    HandleMultiExtended(newRow - 1);
                    CurrentRow = newRow;
                }
                else
                {
                    // A move without Shift drops the anchor, so the next Shift move starts a fresh
                    // range from the selected index.
                    _shiftStart = -1;
                    HandleMultiSelectOne(newRow - 1);
                }
                break;
            case SelectionModeEnum.CheckBox:
                // CheckBox mode only moves the focus row, clamped at 0, and leaves selection
                // alone. Both the old and the new row are invalidated so the focus mark is
                // repainted.
                newRow = Math.Max(CurrentRow - 1, 0);
                if (newRow != CurrentRow)
                {
                    CurrentRow = newRow;
                    EnsureRowVisible(newRow);
                    InvalidateRow(curRect);
                    InvalidateRow(newRow);
                }
                break;
        }
    }

    internal void HandleKeyDown()
    {
        int itemCount = ((CybeLor)Host).GetRowCount();
        // With no selected index the current row is reset to -1, so Down lands on row 0.
        if (((CybeLor)Host).SelectedIndex < 0)
            CurrentRow = -1;
        if (_shiftStart != -1)
        {
            if (CurrentRow > itemCount - 1)
                return;
        }
        else
        {
            // Without an anchor the last row has nowhere to go down to. With an anchor the check
            // is looser, so a range can still shrink from its far edge.
            if (CurrentRow >= itemCount - 1)
                return;
        }
        if (CurrentRow < 0)
            CurrentRow = -1;
        int newRow = CurrentRow, top = newRow, bottom = newRow, curRect = newRow;
        Keys keys = Control.ModifierKeys;   // grab modifiers
        CybeLor l = (CybeLor)Host;

        switch (l.SelectionMode)
        {
            case SelectionModeEnum.One:
                HandleMultiSelectOne(CurrentRow + 1);
                break;
            case SelectionModeEnum.MultiExtended:
                if ((keys & Keys.Shift) != 0)
                {
                    bottom = FindBottomSel();
                    top = FindTopSel();
                    if (_shiftStart != -1)
                    {
                        if (_shiftStart > top)
                            newRow = top;
                        else if (_shiftStart <= bottom)
                            newRow = bottom;
                    }
                    // Stops at the last row. Otherwise the range from the anchor grows or shrinks
                    // by one at the moving edge, as in HandleKeyUp.
                    if (newRow >= itemCount - 1)
                        break;
                    HandleMultiExtended(newRow + 1);
                    CurrentRow = newRow;
                }
                else
                {
                    _shiftStart = -1;
                    HandleMultiSelectOne(newRow + 1);
                }
                break;
            case SelectionModeEnum.CheckBox:
                // Clamped to the last row. With itemCount 10 and CurrentRow 9, newRow stays 9 and
                // nothing is repainted.
                newRow = Math.Min(CurrentRow + 1, itemCount - 1);
                if (newRow != CurrentRow)
                {
                    CurrentRow = newRow;
                    EnsureRowVisible(newRow);
                    InvalidateRow(curRect);
                    InvalidateRow(newRow);
                }
                break;
        }
    }

    internal void HandleKeyPageDown()
    {
        int itemCount = ((CybeLor)Host).GetRowCount();
        CybeLor l = (CybeLor)Host;
        int oldRow = CurrentRow;

        if (l.SelectedIndex < 0)
            CurrentRow = -1;

        if (CurrentRow >= itemCount - 1)
            return;

        if (CurrentRow < 0)
            CurrentRow = -1;

        int bottom, top;
        // While extending from an anchor, first scrolls so the moving edge of the range is in
        // view, and the visible bottom row is measured from there.
        if (l.SelectionMode == SelectionModeEnum.MultiExtended && _shiftStart != -1)
        {
            bottom = FindBottomSel();
            top = FindTopSel();
            if (_shiftStart > top)
                ScrollToRowIndex(top);
            else if (_shiftStart < bottom)
                ScrollToRowIndex(bottom);
        }

        // The target is the last fully visible row. A partially visible bottom row is skipped by
        // stepping back one.
        int newRow = GetBottomRow();
        if (partialRow(newRow)) 
            newRow--;
        // If the current row is already that bottom row, the view is scrolled to it and the bottom
        // row measured again. If it still matches, the list cannot page further.
        if (CurrentRow == newRow)
        {
            // verify that we really are at the bottom, otherwise set it to the last visible row
            ScrollToRowIndex(newRow);
            newRow = GetBottomRow();
            if (partialRow(newRow))
                newRow--;
            if (CurrentRow == newRow)
                return;
        }

        Keys keys = Control.ModifierKeys;   // grab modifiers
        switch (l.SelectionMode)
        {
            case SelectionModeEnum.One:
                HandleMultiSelectOne(newRow);
                break;
            case SelectionModeEnum.MultiSimple:
                HandleMultiSimple(newRow);
                break;

            case SelectionModeEnum.MultiExtended:
                if ((keys & Keys.Shift) != 0)
                {
                    HandleMultiExtended(newRow);
                }
                else
                {
                    _shiftStart = -1;
                    HandleMultiSelectOne(newRow);
                }
                break;
            case SelectionModeEnum.CheckBox:
                if (newRow != oldRow)
                {
                    CurrentRow = newRow;
                    EnsureRowVisible(newRow);
                    InvalidateRow(oldRow);
                    InvalidateRow(newRow);
                }
                break;
        }
    }

    /// <summary>
    /// Scrolls so that row sits at the bottom of the view. If that leaves the top row partly shown,
    /// the top row is scrolled fully into view.
    /// </summary>
    private void SetBottomRow(int row)
    {
        adjustBottomRow(row);
        int top = GetTopRow();
        if (partialRow(top)) 
            EnsureRowVisible(top);
    }

    /// <summary>
    /// Page up needs a current row. The target is the top visible row after any scrolling.
    /// </summary>
    internal void HandleKeyPageUp()
    {
        if (CurrentRow < 0)
            return;
        CybeLor l = (CybeLor)Host;

        int oldRow = CurrentRow;
        int top, bottom;
        // As in page down, while extending from an anchor the moving edge of the range is first
        // brought to the bottom of the view.
        if (l.SelectionMode == SelectionModeEnum.MultiExtended && _shiftStart != -1)
        {
            bottom = FindBottomSel();
            top = FindTopSel();
            if (_shiftStart > top)
                SetBottomRow(top);
            else if (_shiftStart < bottom)
                SetBottomRow(bottom);
        }

        top = GetTopRow();
        int newRow = CurrentRow;
        // When the current row is already the top visible row, the view scrolls so that row
        // becomes the bottom. The new top is the target, and if the top did not change the list is
        // already at its start.
        if (newRow == top && top > 0)
        {
            SetBottomRow(top);      // if already at the top, then try to move up
            top = GetTopRow();
            if (newRow == top) 
                return;
        }
        newRow = top;

        Keys keys = Control.ModifierKeys;   // grab modifiers
        switch (l.SelectionMode)
        {
            case SelectionModeEnum.One:
                HandleMultiSelectOne(newRow);
                break;
            case SelectionModeEnum.MultiSimple:
                HandleMultiSimple(newRow);
                break;

            case SelectionModeEnum.MultiExtended:
                if ((keys & Keys.Shift) != 0)
                {
                    HandleMultiExtended(newRow);
                }
                else
                {
                    _shiftStart = -1;
                    HandleMultiSelectOne(newRow);
                }
                break;
            case SelectionModeEnum.CheckBox:
                if (newRow != oldRow)
                {
                    CurrentRow = newRow;
                    EnsureRowVisible(newRow);
                    InvalidateRow(oldRow);
                    InvalidateRow(newRow);
                }
                break;
        }
    }

    internal void HandleMultiSelectOne(int newRow)
    {
        CybeLor l = Host as CybeLor;

        // Clears and reselects only when the row is not already the single selected index.
        // Repeating the same move raises no selection change.
        if (l.SelectedIndex != newRow || !(Host.SelectedRows.Contains(newRow)))
        {
            Selector.ClearSelection();
            l.SelectedIndex = newRow;
        }
    }

    internal void HandleMultiExtended(int newRow)
    {
        CybeLor l = Host as CybeLor;
        Keys keys = Control.ModifierKeys;   // grab modifiers

        // Ctrl toggles the row as a checkbox click would and drops the anchor.
        if ((keys & Keys.Control) != 0)
        {
            _shiftStart = -1;
            HandleMultiCheckBox(newRow);
        }
        else if ((keys & Keys.Shift) != 0)
        {
            // On the first Shift move the anchor is the current selected index, or the target row
            // when nothing is selected. SelectRange then replaces the selection with the inclusive
            // range from anchor to target.
            if (_shiftStart == -1)
            {
                _shiftStart = l.SelectedIndex;        // SelectedIndex have set the anchor row
                if (_shiftStart == -1)
                    _shiftStart = newRow;
            }
            SelectRange(_shiftStart, newRow);
            l.TrySetCurrentRow(newRow);
        }
        else
        {
            _shiftStart = -1;
            l.SelectedIndex = newRow;
        }
    }

    internal void HandleMultiSimple(int newRow)
    {
        HandleMultiCheckBox(newRow);
    }

    internal void HandleMultiCheckBox(int newRow)
    {
        CybeLor l = Host as CybeLor;

        Keys keys = Control.ModifierKeys;   // grab modifiers
        // A negative row is the header. Its checkbox selects all rows from the Normal state,
        // clears all rows from the Checked state, and selects all rows from any other state. A
        // cancelled OnSelectionChanging stops it before anything changes.
        if (newRow < 0)   // header row
        {
            if (!l.ShowHeaderCheckBox)
                return;
            if (!l.OnSelectionChanging())   // event got cancelled
                return;
            int count = l.SelectedIndices.Count;
            ButtonState state = GetHeaderCheckState();
            if (state == ButtonState.Normal)
                SelectAll();
            else if (state == ButtonState.Checked)
            {
                UnSelectAll();
            }
            else
                SelectAll();
            l.OnSelectionChanged(EventArgs.Empty);
            InvalidateRecordSelector(-1);
            return;
        }
        _shiftStart = -1;
        // Deselecting runs inside BeginUpdate/EndUpdate and only goes ahead if the current row can
        // move to it.
        if (l.IsRowSelected(newRow))
        {
            l.BeginUpdate();
            if (l.TrySetCurrentRow(newRow))
            {
                l.RemoveSelectedRow(newRow);
                // If the removed row is still the selected index, the current row moves to the
                // last remaining selected index, or to -1 when none remain.
                if (l.SelectedIndex == newRow)
                {
                    if (l.SelectedIndices.Count > 0)
                        CurrentRow = l.SelectedIndices[l.SelectedIndices.Count - 1];
                    else
                        CurrentRow = -1;
                }
                l.OnSelectionChanged(EventArgs.Empty);
            }
            l.EndUpdate();
        }
        else
        {
            // Rows that are not selected are selected through SelectedIndex.
            l.SelectedIndex = newRow;
        }
        // Repaints the header checkbox so it shows the new all, none or partial state.
        if (l.ShowHeaderCheckBox)
        {
            InvalidateRecordSelector(-1);
        }
    }

    /// <summary>
    /// Returns the largest selected index, or -1 when nothing is selected. With selected rows {3,
    /// 7} it returns 7.
    /// </summary>
    internal int FindBottomSel()
    {
        CybeLor c1l = Host as CybeLor;
        int itemCount = c1l.GetRowCount();
        int bottom = -1;
        foreach (int row in c1l.SelectedIndices)
        {
            if (row >= bottom)
                bottom = row;
        }
        return bottom;
    }

    /// <summary>
    /// Returns the smallest selected index. The row count is a start value above any index, and it
    /// maps back to -1 when nothing is selected. With {3, 7} it returns 3.
    /// </summary>
    internal int FindTopSel()
    {
        CybeLor c1l = Host as CybeLor;
        int itemCount = c1l.GetRowCount();
        int top = itemCount;
        foreach (int row in c1l.SelectedIndices)
        {
            if (row <= top)
                top = row;
        }
        if (top == c1l.GetRowCount())
            top = -1;
        return top;
    }

    /// <summary>
    /// Returns early unless both AllowRowResize and ShowRowDividers are true.
    /// </summary>
    internal void OnListKeyDown(KeyEventArgs e)
    {
        if (!AllowRowResize)
            return;

        if (!ShowRowDividers)
            return;

        Keys keyMod = e.KeyData;
        Keys keyData;
        // Modifier bits are stripped so that Shift+Up still reaches HandleKeyUp. The handlers read
        // the modifiers themselves from Control.ModifierKeys.
        keyData = (keyMod & ~(Keys.Shift | Keys.Control | Keys.Alt));

        switch (keyData)
        {
            case Keys.Up:
                HandleKeyUp();
                break;
            case Keys.Down:
                HandleKeyDown();
                break;

            case Keys.Next:
                HandleKeyPageDown();
                break;
            case Keys.Prior:
                HandleKeyPageUp();
                break;
            case Keys.Space:
                HandleKeySpace();
                break;
            case Keys.End:
            case Keys.Home:
            case Keys.Left:
            case Keys.Right:
                break;
            default:
                break;
        }
    }
#endregion

    #region OnEvents

    internal void OnListClick(Point p, int row, int col)
    {

        if (!AllowRowResize)
            return;

        // Clicks past the last row or column are ignored. Negative indices go through, so a header
        // click (row < 0) reaches the header checkbox logic in HandleMultiCheckBox.
        if (row > RowCount - 1 || col > ColumnCount - 1)
            return;

        // At design time a click on a cell selects its column.
        if (Host.IsDesignTimeLayout())
        {
            if (row < 0 || col < 0)
                return;
            HandleColumnHeaderClick(col);
            return;
        }


        CybeLor c1l = (CybeLor)Host;
        // Any pending incremental search is cancelled before the click changes the selection.
        ColumnSorter.CancelIncrementalSearch();

        switch (c1l.SelectionMode)
        {
            case SelectionModeEnum.One:
                HandleMultiSelectOne(row);
                break;
            case SelectionModeEnum.MultiSimple:
                HandleMultiSimple(row);
                break;
            case SelectionModeEnum.MultiExtended:
                HandleMultiExtended(row);
                break;
            case SelectionModeEnum.CheckBox:
                HandleMultiCheckBox(row);
                break;
        }
    }

#endregion

    #region Helper methods

        /// <summary>
        /// Flips one row's selection directly through the Selector, repaints the header checkbox if
        /// it is shown, then makes the row current and refreshes the bindings.
        /// </summary>
        private void ToggleSelect(int row)
        {

            if (IsRowSelected(row))
            {
                Selector.RemoveFromSelection(row);
            }
            else
            {
                Selector.AddToSelection(row);
            }
        if (Host.ShowHeaderCheckBox)
        {
            InvalidateRecordSelector(-1);
        }
        CybeLor listControl = Host as CybeLor;
            listControl.TrySetCurrentRow(row);
            listControl.RefreshBindings();
        }

    private void SelectAll()
    {
        
        // An empty list selects nothing. Otherwise every row from 0 to Rows.Count - 1 is selected
        // through SelectRange.
        int count = Rows.Count;
        if (count > 0)
            SelectRange(0, count - 1);
    }

    private void UnSelectAll()
    {
        Selector.ClearSelection();
    }

    /// <summary>
    /// The order of the arguments does not matter. SelectRange(5, 2) swaps them, clears the current
    /// selection and selects rows 2 to 5 inclusive.
    /// </summary>
    private void SelectRange(int oldRow, int newRow)
    {
        if (newRow < oldRow)
        {
            int temp = oldRow;
            oldRow = newRow;
            newRow = temp;
        }
        Selector.ClearSelection();
        for (int i = oldRow; i <= newRow; i++)
        {
            Selector.AddToSelection(i);
        }
    }

    #endregion

    #region overrides

    // return true if pt is over either scrollbar (active or not) 
    internal bool OverScrollBars(Point pt)
    {
        if (VerticalScrollBar.Visible)
        {
            // Each hit rectangle is built from the bar's location, using ScrollBarHeight for the
            // vertical bar and BarWidth for the horizontal bar.
            Rectangle rect = new Rectangle(VerticalScrollBar.Location, new Size(VerticalScrollBar.Width, VerticalScrollBar.ScrollBarHeight));
            if (rect.Contains(pt))
                return true;
        }
        if (HorizontalScrollBar.Visible)
        {
            Rectangle rect = new Rectangle(HorizontalScrollBar.Location, new Size(HorizontalScrollBar.BarWidth, HorizontalScrollBar.Height));
            if (rect.Contains(pt))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the row reported by HitTestRow, or -1 when a non-scroll drag is running or the point
    /// is outside the client area.
    /// </summary>
    internal int HandleMouseMove(Point p, bool isRowTracking)
    {
        // we're doing a scroll (usually a drag), so ignore
        if (DragState != DragMode.None && DragState != DragMode.VScrollDragging)
            return -1;

        if (!GetClientRect().Contains(p))
            return -1;

        int row = -1;

        bool onCheckbox = HitTestRow(p, out row);
        // A hit on a row either selects that row, in the owner-control tracking case, or
        // highlights it, and ends any scroll drag.
        if (row >= 0 & onCheckbox)
        {
            // In a combo's drop-down list (its host has an owner control) the row under the
            // pointer becomes the selected row.
            if (Host.OwnerControl != null)
            {
                // handle tracking mode
                if (isRowTracking)
                {
                    Selector.ClearSelection();
                    Selector.AddToSelection(row);
                    InvalidateRow(CurrentRow);
                }
            }
            else
                SetHighlightRow(row);
            StopDrag();
        }
        else
        {
            // Off any row the highlight is cleared, and holding the left button starts a vertical
            // scroll drag.
            ClearHighlightRow();
            if ((Control.MouseButtons & MouseButtons.Left) != 0)
                StartDrag(DragMode.VScrollDragging);
        }

        return row;
    }

    /// <summary>
    /// A single-selection key path: every arrow move replaces the selection with exactly one row.
    /// </summary>
    internal void HandleKeyDown(KeyEventArgs e)
    {
        Keys keyData = e.KeyData;
        keyData = (keyData & ~(Keys.Shift | Keys.Control | Keys.Alt));
        int curRow = CurrentRow;
        if (curRow < 0)
            curRow = -1;
        C1.Win.CybeLor.ListBase.CybeLorBase listControl = (C1.Win.CybeLor.ListBase.CybeLorBase)Host;
        int nRows = RowCount;
        int row = -1;

        switch (keyData)
        {
            case Keys.Up:
                // Row 0 and no current row (-1) both block Up. A listener can cancel the move
                // through OnSelectionChanging before the selection is touched.
                if (curRow < 1)
                    return;
                row = curRow - 1;
                if (!listControl.OnSelectionChanging())
                    return;

                listControl.RefreshBindings();
                Selector.ClearSelection();
                Selector.AddToSelection(row);
                break;
            case Keys.Down:
                // The last row blocks Down. From -1 the move goes to row 0.
                if ((curRow >= nRows - 1))
                    return;
                row = curRow + 1;
                if (!listControl.OnSelectionChanging())
                    return;

                listControl.RefreshBindings();
                Selector.ClearSelection();
                Selector.AddToSelection(row);
                    break;
            case Keys.Next:
                // Paging moves CurrentRow through keyPgDown or keyPgUp, then SelectedIndex is set
                // to the new current row.
                keyPgDown(false);
                listControl.SelectedIndex = CurrentRow;
                break;
            case Keys.Prior:
                keyPgUp(false);
                listControl.SelectedIndex = CurrentRow;
                break;
        }
    }
#endregion
}
}
