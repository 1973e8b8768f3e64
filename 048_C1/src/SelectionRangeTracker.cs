/*
 * Tracks ranges of selected rows and columns in a Frame, and separately handles modifier-key row
 * selection on a SelectedRowCollection. SelectionRangeTracker keeps the first row and column
 * reached as anchors and the latest as the moving end. Whenever the end changes, it clears and
 * refills the frame's SelectedRows or SelectedColumns with the whole span between anchor and end,
 * then invalidates the frame. Reset drops both anchors and the stored-selection flag.
 * RowSelectionHandler keeps its own anchor row: a plain click replaces the selection, Control adds
 * a row, and Shift fills the span from the anchor.
 */
using System;
using C1.Win.CybeLor;
using C1.Win.CybeLor.ListBase;

class SelectionRangeTracker
{
    /// <summary>
    /// iMin is the anchor row and iMax the last row reached; -1 in both means no row has been
    /// touched yet.
    /// </summary>
    int iMin = -1;
    int iMax = -1;

    /// <summary>
    /// Columns are remembered by their data column source rather than by display index, so
    /// UpdateColumns finds the anchor's current position by searching for that reference.
    /// </summary>
    C1DataColumn cFirst = null;
    C1DataColumn cLast = null;

    Frame _frame;
    internal SelectionRangeTracker(Frame frame)
    {
        _frame = frame;
    }

    internal void ExtendSelection(View view, int row, int col)
    {
        _frame.IsSelectionStored = true;
        // Only the first call sets the anchor; later calls move the end, and the selection is
        // rebuilt only when the end row actually changes.
        if (iMin == -1) iMin = row;
        if (iMax != row)
        {
            iMax = row;
            UpdateRows(row);
        }
        if (cFirst == null)
        {
            cFirst = view.DisplayColumns2[col].dataColumnSource;
        }
        if (!ReferenceEquals(cLast, view.DisplayColumns2[col].dataColumnSource))
        {
            cLast = view.DisplayColumns2[col].dataColumnSource;
            UpdateColumns(view, col);
        }
    }

    internal void ExtendRowSelection(View view, int belowRow)
    {
        _frame.IsSelectionStored = true;
        if (iMin == -1) iMin = belowRow;
        if (iMax != belowRow)
        {
            iMax = belowRow;
            UpdateRows(belowRow);
        }
    }


    internal void ExtendColumnSelection(View view, int belowCol)
    {
        _frame.IsSelectionStored = true;
        if (cFirst == null)
        {
            cFirst = view.DisplayColumns2[belowCol].dataColumnSource;
        }
        if (!ReferenceEquals(cLast, view.DisplayColumns2[belowCol].dataColumnSource))
        {
            cLast = view.DisplayColumns2[belowCol].dataColumnSource;
            UpdateColumns(view, belowCol);
        }
    }

    internal bool IsEmpty
    {
        get
        {
            // Still reports empty after row-only or column-only extensions, because both a row
            // anchor and a column anchor are needed.
            return iMin == -1 || cFirst == null;
        }
    }

    internal void Reset()
    {
        iMin = iMax = -1;
        cFirst = cLast = null;
        _frame.IsSelectionStored = false;
    }

    void UpdateRows(int to)
    {
        int notUsedMinusOneIsValid = this.iMin;
        // Example: anchor 5 and to 2 give iL 2 and iR 5, so rows 2, 3, 4 and 5 are added in
        // ascending order after the clear.
        int iL = Math.Min(notUsedMinusOneIsValid, to);
        int iR = Math.Max(notUsedMinusOneIsValid, to);
        _frame.SelectedRows.Clear();
        for (int i = iL; i <= iR; i++)
        {
            _frame.SelectedRows.Add(i);
        }
        _frame.Invalidate();
    }

    private void UpdateColumns(View view, int to)
    {
        int nCols = view.DisplayColumns2.Count;
        // If the anchor column is no longer among the display columns, from stays equal to to and
        // only that one column is selected.
        int from = to;
        int i;
        // Find out the index of the first column
        for (i = 0; i < nCols; i++)
        {
            if (ReferenceEquals(cFirst, view.DisplayColumns2[i].dataColumnSource))
            {
                from = i;
                break;
            }
        }

        int iLeft = Math.Min(from, to);
        int iRight = Math.Max(from, to);

        _frame.SelectedColumns.Clear();
        for (i = iLeft; i <= iRight; i++)
        {
            _frame.SelectedColumns.Add(view.DisplayColumns2[i].dataColumnSource);
        }
        _frame.Invalidate();
    }
}

class RowSelectionHandler
{
    int _anchor = -1;
    SelectedRowCollection _rows = null;
    View _view = null;

    internal RowSelectionHandler(View view, SelectedRowCollection rows)
    {
        _view = view;
        _rows = rows;
    }
    /// <summary>
    /// Selects a row depending on the pressed modifier keys.
    /// </summary>
    /// <param name="row">Row index.</param>
    internal void SelectWithModifiers(int row)
    {
        System.Windows.Forms.Keys k = System.Windows.Forms.Control.ModifierKeys;

        if ((k & System.Windows.Forms.Keys.Shift) != 0)
        {
            SelectRow(row);
        }
        else if ((k & System.Windows.Forms.Keys.Control) != 0)
        {
            // Control only adds a row that is not yet selected; it never toggles an already
            // selected row off.
            if (_rows.IndexOf(row) == -1)
            {
                AddToSelection(row);
            }
        }
        else
        {
            ClearSelection();
            AddToSelection(row);
        }
    }
    /// <summary>
    /// Selects the range between the anchor row and the given row.
    /// </summary>
    /// <param name="r">Row index.</param>
    void SelectRow(int r)
    {
        // Without an anchor, Shift selects just this row and makes it the anchor, adding it
        // without clearing earlier rows.
        if (_anchor == -1)
        {
            _anchor = r;
            _rows.Add(r);
        }
        else
        {
            _rows.Clear();
            int iL = Math.Min(r, _anchor);
            int iR = Math.Max(r, _anchor);
            for (int i = iL; i <= iR; i++)
            {
                _rows.Add(i);
            }
        }
    }
    /// <summary>
    /// Adds a row to the selection.
    /// </summary>
    /// <param name="r">Row index.</param>
    internal void AddToSelection(int r)
    {
        if (_rows.Count > 0)
        {
            if (_rows.IndexOf(r) == -1)
            {
                _rows.Add(r);
            }
        }
        else
        {
            // Only a row added to an empty selection becomes the anchor; later additions leave the
            // anchor unchanged.
            _anchor = r;
            _rows.Add(r);
        }
    }
    /// <summary>
    /// Removes a row from the selection.
    /// </summary>
    /// <param name="r">Row index.</param>
    internal void RemoveFromSelection(int r)
    {
        int p = _rows.IndexOf(r);
        if ((p) != -1)
        {
            _rows.RemoveAt(p);
        }
    }
    /// <summary>
    /// Clears the selection and the anchor row.
    /// </summary>
    internal void ClearSelection()
    {
        _anchor = -1;
        _rows.Clear();
    }
}
