/*
 * Tracks a rectangular selection from a fixed anchor cell as the current row and column move,
 * rebuilding the frame's selected rows and columns to span from anchor to current. The first
 * update sets each anchor, and later updates rebuild only when the position changed; Reset must be
 * called before a new anchor can be set. Every update sets the frame's selectionHandled flag,
 * which Reset clears.
 */
using System;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.BaseGrid;

internal class RangeSelectionTracker
{
	internal RangeSelectionTracker(Frame frame)
	{
		this.frame = frame;
	}

	/// <summary>
	/// Returns true when either the row range or the column range was rebuilt.
	/// </summary>
	internal bool UpdateSelection(View view, int row, int column)
	{
		bool result = false;
		this.frame.selectionHandled = true;
		if (this.anchorRow == -1)
		{
			this.anchorRow = row;
		}
		if (this.lastRow != row)
		{
			this.lastRow = row;
			this.SelectRowRange(row);
			result = true;
		}
		if (this.anchorColumn == null)
		{
			this.anchorColumn = view.DisplayColumns2[column].m_dataCol;
		}
		if (this.lastColumn != view.DisplayColumns2[column].m_dataCol)
		{
			this.lastColumn = view.DisplayColumns2[column].m_dataCol;
			this.SelectColumnRange(view, column);
			result = true;
		}
		this.frame.selectionHandled = true;
		return result;
	}

	internal void UpdateRows(View view, int row)
	{
		this.frame.selectionHandled = true;
		if (this.anchorRow == -1)
		{
			this.anchorRow = row;
		}
		if (this.lastRow != row)
		{
			this.lastRow = row;
			this.SelectRowRange(row);
		}
	}

	internal void UpdateColumns(View view, int column)
	{
		this.frame.selectionHandled = true;
		if (this.anchorColumn == null)
		{
			this.anchorColumn = view.DisplayColumns2[column].m_dataCol;
		}
		if (this.lastColumn != view.DisplayColumns2[column].m_dataCol)
		{
			this.lastColumn = view.DisplayColumns2[column].m_dataCol;
			this.SelectColumnRange(view, column);
		}
	}

	internal bool IsEmpty
	{
		get
		{
			return this.anchorRow == -1 || this.anchorColumn == null;
		}
	}

	internal void Reset()
	{
		this.anchorRow = (this.lastRow = -1);
		this.anchorColumn = (this.lastColumn = null);
		this.frame.selectionHandled = false;
	}

	/// <summary>
	/// Example: anchor 5 and current 2 clear the rows, then select 2, 3, 4 and 5.
	/// </summary>
	private void SelectRowRange(int row)
	{
		int num = Math.Min(this.anchorRow, row);
		int num2 = Math.Max(this.anchorRow, row);
		this.frame.selectedRows.ClearCore(false);
		for (int i = num; i <= num2; i++)
		{
			this.frame.selectedRows.Add(i);
			this.frame.selectionHandled = true;
		}
		this.frame.Invalidate();
	}

	/// <summary>
	/// The anchor's current display index is found by searching for its data column; if that column
	/// is no longer displayed, the range collapses to the given column. Example: anchor at index 4
	/// and current at 1 select the visible columns 1 through 4.
	/// </summary>
	private void SelectColumnRange(View view, int column)
	{
		int count = view.DisplayColumns2.Count;
		int num = column;
		for (int i = 0; i < count; i++)
		{
			if (this.anchorColumn == view.DisplayColumns2[i].m_dataCol)
			{
				num = i;
				break;
			}
		}
		int num2 = Math.Min(num, column);
		int num3 = Math.Max(num, column);
		this.frame.selectedColumns.DeselectAll();
		for (int j = num2; j <= num3; j++)
		{
			// Hidden columns are skipped in the range.
			if (view.DisplayColumns2[j].Visible)
			{
				this.frame.selectedColumns.AddSelected(view.DisplayColumns2[j].m_dataCol);
				this.frame.selectionHandled = true;
			}
		}
		this.frame.Invalidate();
	}

	private Frame frame;

	private C1DataColumn anchorColumn;

	private C1DataColumn lastColumn;

	private int anchorRow = -1;

	private int lastRow = -1;
}
