/*
 * Applies click-style selection to a grid's selected row collection. Shift or the extend flag
 * selects a range from an anchor row, Control toggles a single row, and a plain call replaces the
 * selection with one row.
 */
using System;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.BaseGrid;
using System.Windows.Forms;
using View = C1.Win.GaldaTia.BaseGrid.View;

internal class RowSelectionHandler
{
	internal RowSelectionHandler(View view, SelectedRowCollection selectedRows)
	{
		this.view = view;
		this.selectedRows = selectedRows;
	}

	internal void SelectRow(int row, bool extend = false)
	{
		
		// Modifier keys are read at call time, and Shift takes precedence over Control.
		Keys modifierKeys = Control.ModifierKeys;
		if ((modifierKeys & Keys.Shift) != Keys.None || extend)
		{
			this.SelectRange(row);
			return;
		}
		if ((modifierKeys & Keys.Control) != Keys.None)
		{
			if (this.selectedRows.IndexOf(row) == -1)
			{
				this.AddRow(row);
				return;
			}
			this.RemoveRow(row);
			return;
		}
		else
		{
			this.ClearSelection();
			this.AddRow(row);
		}
	}

	private void SelectRange(int row)
	{
		// With no anchor, the row becomes the anchor and is added without clearing the other
		// selected rows.
		if (this.anchorRow == -1)
		{
			this.anchorRow = row;
			this.selectedRows.Add(row);
			return;
		}
		this.selectedRows.ClearCore(false);
		int num = Math.Min(row, this.anchorRow);
		int num2 = Math.Max(row, this.anchorRow);
		for (int i = num; i <= num2; i++)
		{
			this.selectedRows.Add(i);
		}
	}

	internal void AddRow(int row)
	{
		// The anchor is set only when this row starts an empty selection, and duplicate rows are
		// not added.
		if (this.selectedRows.Count > 0)
		{
			if (this.selectedRows.IndexOf(row) == -1)
			{
				this.selectedRows.Add(row);
			}
			return;
		}
		this.anchorRow = row;
		this.selectedRows.Add(row);
	}

	internal void RemoveRow(int row)
	{
		int num = this.selectedRows.IndexOf(row);
		if (num != -1)
		{
			this.selectedRows.RemoveAt(num);
		}
	}

	internal void ClearSelection()
	{
		this.ResetAnchor();
		this.selectedRows.ClearCore(false);
	}

	internal void ResetAnchor()
	{
		this.anchorRow = -1;
	}

	private SelectedRowCollection selectedRows;

	private View view;

	private int anchorRow = -1;
}
