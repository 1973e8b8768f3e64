/*
 * Accessibility object for one data cell, or for the row header when ColumnIndex is negative. It
 * is owned by a RowAccessible, which supplies the grid and view and is asked for sibling objects.
 * Role, State, Bounds, Name and Value each branch on that negative index, and a cell reports
 * Selected only when its view is active and ready and this is its current cell. Navigation first
 * remaps directions for Form and Inverted layouts, then moves between rows or visible columns and
 * asks the owner's ownerAccessible for the target. Select and DoDefaultAction turn accessibility
 * requests into selection and current-cell changes on the view, and header requests go to the
 * owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia;

internal class GridRowAccessible : AccessibleObject
{
  /// <summary>
  /// Parent object, source of Grid and GridView, and the route for sibling lookups through
  /// ownerAccessible.
  /// </summary>
  internal RowAccessible Owner;
  internal int RowIndex;
  /// <summary>
  /// Negative for the row header; otherwise an index into DisplayColumns2.
  /// </summary>
  internal int ColumnIndex;

  internal GridRowAccessible(RowAccessible owner, int row_index, int col_index)
  {
    Owner = owner;
    RowIndex = row_index;
    ColumnIndex = col_index;
  }

  internal GaldaTia Grid
  {
    get
    {
      return Owner.Grid;
    }
  }
  internal C1.Win.GaldaTia.BaseGrid.View GridView
  {
    get
    {
      return Owner.View;
    }
  }

  public override AccessibleObject Parent
  {
    get
    {
      return Owner;
    }
  }

  public override AccessibleRole Role
  {
    get
    {
      if (ColumnIndex < 0)
      {
        return AccessibleRole.RowHeader;
      }
      else
      {
        return AccessibleRole.Cell;
      }
    }
  }

  public override AccessibleStates State
  {
    get
    {
      if (ColumnIndex < 0)
      {
        return AccessibleStates.Selectable;
      }

      AccessibleStates ret = AccessibleStates.Default;
      // A hidden column reports only Invisible, without Focusable or Selectable.
      if (!GridView.DisplayColumns2[ColumnIndex].Visible)
      {
        ret = ret | AccessibleStates.Invisible;
        return ret;
      }
      ret |= AccessibleStates.Focusable | AccessibleStates.Selectable;

      // The cell counts as selected only in the grid's active view, so the same cell position in
      // another view is not reported as selected.
      if (GridView.IsHostReady &&
          Grid.viewManager.ActiveView == GridView &&
          RowIndex == GridView.CurrentRow &&
          ColumnIndex == GridView.CurrentColumn)
      {
        ret = ret | AccessibleStates.Selected;
      }

      return ret;
    }
  }

  public override Rectangle Bounds
  {
    get
    {
      Rectangle bounds = Rectangle.Empty;
      if (ColumnIndex < 0)
      {
        bounds = GridView.GetRowBounds(RowIndex);
      }
      else
      {
        bounds = GridView.GetCellArea(RowIndex, ColumnIndex);
      }

      return Grid.RectangleToScreen(bounds);
    }
  }

  public override string Name
  {
    get
    {
      if (ColumnIndex < 0)
      {
        return string.Format("Row{0}", RowIndex);
      }
      else
      {
        return GridView.DisplayColumns2[ColumnIndex].Name +
            string.Format(" Row{0}", RowIndex);
      }
    }
  }

  public override string Value
  {
    get
    {
      if (ColumnIndex < 0)
      {
        return string.Format("Row{0}", RowIndex);
      }
      else
      {
        C1DisplayColumn c = GridView.DisplayColumns2[ColumnIndex];
        // The value text is the ToString of the data for this row and display column.
        return GridView.GetData(RowIndex, c, -1).ToString();
      }
    }
  }

  public override string DefaultAction
  {
    get
    {
      if (ColumnIndex < 0)
      {
        if (RowIndex == -1)
        {
          return null;
        }
        // The header's default action is offered only when AllowColumnResize is set, the same
        // check DoDefaultAction makes.
        if (!GridView.AllowColumnResize)
        {
          return null;
        }
        return "Press to select row";
      }
      else
      {
        return "Edit";
      }
    }
  }

  public override void DoDefaultAction()
  {
    if (ColumnIndex < 0)
    {
      if (!GridView.AllowColumnResize)
      {
        return;
      }
      Owner.Select(AccessibleSelection.TakeSelection);
      return;
    }
    else
    {
      // Clears the prior selection, makes this the current cell, and then passes Char.MinValue to
      // HandleKeyPress as the step behind the "Edit" action.
      GridView.RefreshSelectionState();
      GridView.SetCurrentCell(RowIndex, ColumnIndex);
      GridView.HandleKeyPress(Char.MinValue, false, true);
    }
  }

  protected AccessibleNavigation NormalizeNavigation(AccessibleNavigation navDir)
  {
    // Down and Next become Right, Up and Previous become Left, Left becomes Up and Right becomes
    // Down; for example, Down in Inverted moves to the next column.
    if (Grid.DataView == DataViewEnum.Form || Grid.DataView == DataViewEnum.Inverted)
    {
      switch (navDir)
      {
        case AccessibleNavigation.Down:
        case AccessibleNavigation.Next:
          navDir = AccessibleNavigation.Right;
          break;

        case AccessibleNavigation.Up:
        case AccessibleNavigation.Previous:
          navDir = AccessibleNavigation.Left;
          break;

        case AccessibleNavigation.Left:
          navDir = AccessibleNavigation.Up;
          break;

        case AccessibleNavigation.Right:
          navDir = AccessibleNavigation.Down;
          break;
      }
    }
    return navDir;
  }

  public override AccessibleObject Navigate(AccessibleNavigation dir)
  {
    if (Grid.DataView == DataViewEnum.Form &&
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
        row++;
        // Down searches for a visible row from row+1, while Up only decrements without any
        // visibility search.
        row = GridView.FindFirstVisibleRow(row);
        return Owner.ownerAccessible.GetCellAccessible(row, col);

      case AccessibleNavigation.Up:
        row--;
        return Owner.ownerAccessible.GetCellAccessible(row, col);

      case AccessibleNavigation.Left:
      case AccessibleNavigation.Previous:
        if (col == -1)
        {
          return null;
        }
        col--;
        col = GridView.FindPrevVisibleColumn(col);
        return Owner.ownerAccessible.GetCellAccessible(row, col);

      case AccessibleNavigation.Right:
      case AccessibleNavigation.Next:
        col++;
        col = GridView.FindFirstVisibleColumn(col);
        if (col == -1)
        {
          return Owner.ownerAccessible.GetCellAccessible(row, -1);
        }
        return Owner.ownerAccessible.GetCellAccessible(row, col);
    }

    return null;
  }

  public override void Select(AccessibleSelection flags)
  {
    // deal with row header
    if (ColumnIndex < 0)
    {
      Owner.Select(flags);
      return;
    }

    // The flags can combine, and each branch runs in turn: remove, add or extend, take, then
    // focus.
    if ((flags & AccessibleSelection.RemoveSelection) != 0)
    {
      GridView.RefreshSelectionState();
    }

    if ((flags & AccessibleSelection.AddSelection) != 0 ||
        (flags & AccessibleSelection.ExtendSelection) != 0)
    {
      GridView.SaveSelectionState(false);
      // The cell's current highlight state decides the value passed to ApplySelectionChange.
      bool selected = GridView.ShouldHighlightCell(RowIndex, ColumnIndex);
      GridView.ApplySelectionChange(selected, false, true);
    }

    if ((flags & AccessibleSelection.TakeSelection) != 0 ||
        (flags & AccessibleSelection.TakeFocus) != 0)
    {
      GridView.RefreshSelectionState();
      GridView.SetCurrentCell(RowIndex, ColumnIndex);
    }

    if ((flags & AccessibleSelection.TakeFocus) != 0)
    {
      // TakeFocus also makes this view the grid's active view.
      Grid.viewManager.SetActiveView(GridView);

      return;
    }

    return;
  }
}
