/*
 * Exposes footer cells, and the footer's row-header cell at column -1, to accessibility clients,
 * reusing the base class's owner, indices and direction remapping. It reports a ColumnHeader role
 * with default state, and its screen bounds come from the footer cell rectangle or the whole row.
 * Navigation treats the footer as the last row: Down yields nothing, Up goes to the last visible
 * data row, and Left and Right step through visible columns. Selection and the default action do
 * nothing.
 */
using System.Drawing;
using System.Windows.Forms;

internal class GridFooterAccessible : GridRowAccessible
{
  internal GridFooterAccessible(RowAccessible row, int row_index, int col_index)
  : base(row, row_index, col_index)
  {
  }

  public override AccessibleRole Role
  {
    get
    {
      return AccessibleRole.ColumnHeader;
    }
  }

  public override AccessibleStates State
  {
    get
    {
      return AccessibleStates.Default;
    }
  }

  public override Rectangle Bounds
  {
    get
    {
      Rectangle bounds;

      // A negative column index means the footer's row-header cell, so the whole row's bounds are
      // used.
      if (ColumnIndex < 0)
      {
        bounds = GridView.GetRowBounds(RowIndex);
      }
      else
      {
        bounds = GridView.GetFooterCellRect(ColumnIndex);
      }

      // View rectangles are converted to screen coordinates through the grid control.
      return Grid.RectangleToScreen(bounds);
    }
  }

  public override string Name
  {
    get
    {
      if (ColumnIndex < 0)
      {
        return "Footer Row";
      }
      else
      {
        // A column named Price gives "Price[Column Footer]", with no separating space.
        return GridView.DisplayColumns2[ColumnIndex].Name +
               "[Column Footer]";
      }
    }
  }

  public override string Value
  {
    get
    {
      return this.Name;
    }
  }

  public override string DefaultAction
  {
    get
    {
      return null;
    }
  }

  public override void DoDefaultAction()
  {
    return;
  }

  public override AccessibleObject Navigate(AccessibleNavigation dir)
  {
    // In Form view, horizontal moves are refused before NormalizeNavigation could remap them to Up
    // or Down.
    if (Grid.DataView == C1.Win.GaldaTia.DataViewEnum.Form &&
        (dir == AccessibleNavigation.Left ||
        dir == AccessibleNavigation.Right))
    {
      return null;
    }

    dir = NormalizeNavigation(dir);

    int row = RowIndex;
    int col = ColumnIndex;

    switch (dir)
    {
      case AccessibleNavigation.Down:
        return null;

      case AccessibleNavigation.Up:
        // The backward search starts at the last row index, so hidden rows at the end are skipped.
        row = GridView.FindPrevVisibleRow(GridView.RowCount2 - 1);
        return Owner.ownerAccessible.GetCellAccessible(row, col);

      case AccessibleNavigation.Right:
      case AccessibleNavigation.Next:
        col++;
        col = GridView.FindFirstVisibleColumn(col);
        // With no visible column further right, navigation falls back to the header cell at -1.
        if (col == -1)
        {
          return Owner.ownerAccessible.GetCellAccessible(row, -1);
        }
        return Owner.ownerAccessible.GetCellAccessible(row, col);

      case AccessibleNavigation.Left:
      case AccessibleNavigation.Previous:
        // Already on the row header, so nothing lies further left.
        if (col == -1)
        {
          return null;
        }

        col--;
        col = GridView.FindPrevVisibleColumn(col);
        return Owner.ownerAccessible.GetCellAccessible(row, col);
    }

    return null;
  }

  public override void Select(AccessibleSelection flags)
  {
  }
}
