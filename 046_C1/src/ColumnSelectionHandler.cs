/// <summary>
/// Maintains a grid's column selection from clicks, reading the keyboard modifiers at call time:
/// Shift extends a range from an anchor column, Control adds an unselected column, and a plain
/// click replaces the selection. The anchor is the column that started a selection and is cleared
/// along with it. The selected collection is shared with the caller and changed in place.
/// </summary>
internal class ColumnSelectionHandler
{
    private C1.Win.GaldaTia.C1DataColumn anchorColumn;

    private C1.Win.GaldaTia.SelectedColumnCollection selectedColumns;

    private C1.Win.GaldaTia.BaseGrid.View view;

    internal ColumnSelectionHandler(C1.Win.GaldaTia.BaseGrid.View view, C1.Win.GaldaTia.SelectedColumnCollection selectedColumns)
    {
        this.view = view;
        this.selectedColumns = selectedColumns;
    }

    internal void SelectColumn(int index)
    {
        System.Windows.Forms.Keys modifiers = System.Windows.Forms.Control.ModifierKeys;
        if ((modifiers & System.Windows.Forms.Keys.Shift) != 0)
        {
            this.SelectColumnRange(index);
        }
        else if ((modifiers & System.Windows.Forms.Keys.Control) != 0)
        {
            if (!view.DisplayColumns2[index].m_dataCol.selected)
            {
                this.ToggleColumn(index);
            }
        }
        else
        {
            this.ClearSelection();
            this.ToggleColumn(index);
        }
    }

    internal void SelectColumnRange(int index)
    {
        C1.Win.GaldaTia.C1DisplayColumn column;
        if (anchorColumn == null)
        {
            column = view.DisplayColumns2[index];
            anchorColumn = column.m_dataCol;
            column.m_dataCol.selected = true;
            selectedColumns.Add(column.m_dataCol);
            view.InvalidateColumn(index);
        }
        else
        {
            // If the anchor is no longer among the display columns, the loop finds nothing and the
            // range starts from index 0.
            int anchorIndex = 0;
            for (int i = 0; i < view.DisplayColumns2.Count; i++)
            {
                if ((object)anchorColumn == view.DisplayColumns2[i].m_dataCol)
                {
                    anchorIndex = i;
                    break;
                }
            }
            selectedColumns.Clear();
            int first = System.Math.Min(index, anchorIndex);
            int last = System.Math.Max(index, anchorIndex);
            // Both ends are included: with the anchor at 2, a click at 5 selects display columns
            // 2, 3, 4 and 5, and a click at 1 selects 1 and 2.
            for (int i = first; i <= last; i++)
            {
                selectedColumns.Add(view.DisplayColumns2[i].m_dataCol);
            }
        }
    }

    internal void ToggleColumn(int index)
    {
        // Nothing is removed here: a column already in the selection stays, and the first column
        // added to an empty selection becomes the anchor.
        if (selectedColumns.Count > 0)
        {
            C1.Win.GaldaTia.C1DisplayColumn column = view.DisplayColumns2[index];
            if (selectedColumns.IndexOf(column.m_dataCol) == -1)
            {
                selectedColumns.Add(column.m_dataCol);
            }
        }
        else
        {
            C1.Win.GaldaTia.C1DisplayColumn column = view.DisplayColumns2[index];
            anchorColumn = column.m_dataCol;
            selectedColumns.Add(column.m_dataCol);
        }
    }

    internal void ClearSelection()
    {
        anchorColumn = null;
        selectedColumns.Clear();
    }
}
