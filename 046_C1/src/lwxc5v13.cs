/*
 * Describes a grid view's rows and cells to accessibility clients. Column header, filter bar and
 * footer rows reuse RowAccessible with row indexes -1, -2 and -3. A row's children are an optional
 * leading cell at column -1, present when AllowRowSizing2 is set, followed by one cell per display
 * column, so child indexes shift by one in that case. Hit tests convert screen points to grid
 * client points, and navigation asks the owning ViewAccessible for neighbouring rows or cells. In
 * Form and Inverted data views rows run across the screen, which changes both bounds and
 * directions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.GaldaTia;

using BaseGrid = C1.Win.GaldaTia.BaseGrid;

internal class ColumnHeaderRowAccessible : RowAccessible
{
	internal ColumnHeaderRowAccessible(ViewAccessible parent, int rowIndex) : base(parent, rowIndex)
	{
	}

	public override string Name
	{
		get
		{
			return "Column Header Row";
		}
	}

	public override Rectangle Bounds
	{
		get
		{
			Rectangle rect;

            // With AllowRowSizing2, the header is grown by one row height and moved up by the same
            // amount, so its bottom edge stays put and the band above it is included.
            if (Grid.DataView == DataViewEnum.Inverted || Grid.DataView == DataViewEnum.Form)
            {
                rect = View.HeaderBounds;
                if (View.AllowRowSizing2)
                {
                    rect.Height += View.RowHeight;
                    rect.Offset(0, -View.RowHeight);
                }
                return Grid.RectangleToScreen(rect);
            }
            else
            {
                // Otherwise the header is widened to the left by RightToLeftOffset; a header at x
                // 50, width 200 with an offset of 30 becomes x 20, width 230.
                rect = View.HeaderBounds;
                if (View.AllowRowSizing2)
                {
                    rect.Width += View.RightToLeftOffset;
                    rect.Offset(-View.RightToLeftOffset, 0);
                }
                return Grid.RectangleToScreen(rect);
            }
		}
    }


    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x,y);
        pt = Grid.PointToClient(pt);
        // A column found at the point is shifted past the leading cell when AllowRowSizing2 adds
        // one, and an x within the first RightToLeftOffset pixels maps to that leading cell.
        int index = View.GetColumnAtPoint2(pt);
        
        if (index >=0 )
            return GetChild(index + (View.AllowRowSizing2 ? 1 : 0));
        else if (View.AllowRowSizing2 && x >= 0 && x < View.RightToLeftOffset)
            return GetChild(0);
        else 
        return null;
    }

    public override AccessibleObject Navigate(AccessibleNavigation direction)
    {
        return base.Navigate(direction);
    }

    /// <summary>
    /// Header rows ignore selection requests.
    /// </summary>
    public override void Select(AccessibleSelection flags)
    {
    }

    public override AccessibleObject GetChild(int index)
    {
        // With AllowRowSizing2, child 0 is the leading cell at column -1 and child 3 is display
        // column 2; without it, children map straight to display columns.
        if (index == 0 && View.AllowRowSizing2)
            return new ColumnHeaderCellAccessible(this, RowIndex, -1);
        if (View.AllowRowSizing2)
            index--;
            
        if (index >= 0 && index < View.DisplayColumns2.Count)
            return new ColumnHeaderCellAccessible(this, RowIndex, index);

        return null;
    }
}

internal class FilterBarRowAccessible : RowAccessible
{
    internal FilterBarRowAccessible(ViewAccessible parent, int rowIndex) : base(parent, rowIndex)
	{
	}

	public override string Name
	{
		get
		{
			return "Filter Bar Row";
		}
	}

	public override Rectangle Bounds
	{
		get
		{
            Rectangle rect = Rectangle.Empty ;
            // Only the Normal data view has a filter bar area; it is taken from the Split and
            // grown upward by one row height when AllowRowSizing2 is set.
            if (Grid.DataView == DataViewEnum.Normal)
            {
                rect = ownerAccessible.GetSplitBounds();
                if (View.AllowRowSizing2)
                {
                    rect.Height += View.RowHeight;
                    rect.Offset(0, -View.RowHeight);
                }
                return Grid.RectangleToScreen(rect);
            }
            // Other views convert an empty rectangle, which gives zero size at the grid's client
            // origin in screen coordinates.
            return Grid.RectangleToScreen(rect);

        }
    }
    
    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x,y);
        pt = Grid.PointToClient(pt);
        // Uses the same mapping as the header row: the index is shifted past the leading cell, and
        // the leading strip of RightToLeftOffset pixels hits child 0.
        int index = View.GetRowIndexAtPoint(pt);
        if (index >= 0)
            return GetChild(index + (View.AllowRowSizing2 ? 1 : 0));
        else if (View.AllowRowSizing2 && x >= 0 && x < View.RightToLeftOffset)
            return GetChild(0);
        else 
        return null;
    }

    public override AccessibleObject Navigate(AccessibleNavigation direction)
    {
        return base.Navigate(direction);
    }

    /// <summary>
    /// The filter bar row ignores selection requests.
    /// </summary>
    public override void Select(AccessibleSelection flags)
    {
    }

    public override AccessibleObject GetChild(int index)
    {
        // Children follow the header row's layout but are built as FilterCellAccessible objects.
        if (index == 0 && View.AllowRowSizing2)
            return new FilterCellAccessible(this, RowIndex, -1);
        if (View.AllowRowSizing2)
            index--;

        if (index >= 0 && index < View.DisplayColumns2.Count)
            return new FilterCellAccessible(this, RowIndex, index);

        return null;
    }
}

internal class ColumnFooterRowAccessible : RowAccessible
{
    internal ColumnFooterRowAccessible(ViewAccessible parent, int rowIndex) : base(parent, rowIndex)
	{
	}

	public override string Name
	{
		get
		{
			return "Column Footer Row";
		}
    }


	public override Rectangle Bounds
	{
		get
		{
			Rectangle rect = Rectangle.Empty;
			// Bounds follow the header row's rule applied to FooterRect: grown upward by a row
			// height in Inverted and Form views, widened left by RightToLeftOffset otherwise, and
			// in both cases only with AllowRowSizing2.
			if ((Grid.DataView == DataViewEnum.Inverted) || (Grid.DataView == DataViewEnum.Form))
			{
                rect = View.FooterRect;
                if (View.AllowRowSizing2)
                {
                    rect.Height += View.RowHeight;
                    rect.Offset(0,-View.RowHeight);
                }
				return Grid.RectangleToScreen(rect);
			}
			else
			{
                rect = View.FooterRect;
                if (View.AllowRowSizing2)
                {
                    rect.Width += View.RightToLeftOffset;
                    rect.Offset(-View.RightToLeftOffset, 0);
                }
				return Grid.RectangleToScreen(rect);
			}
		}
    }
    
    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x,y);
        pt = Grid.PointToClient(pt);
        // Columns are found with GetPrintColumnAtPoint, then shifted past the leading cell as in
        // the other special rows.
        int index = View.GetPrintColumnAtPoint(pt);
        
        if (index >=0 )
            return GetChild(index + (View.AllowRowSizing2 ? 1 : 0));
        else if (View.AllowRowSizing2 && x >= 0 && x < View.RightToLeftOffset)
            return GetChild(0);
        else 
        return null;
    }

    public override AccessibleObject Navigate(AccessibleNavigation direction)
    {
        return base.Navigate(direction);
    }

    /// <summary>
    /// The footer row ignores selection requests.
    /// </summary>
    public override void Select(AccessibleSelection flags)
    {
    }

    public override AccessibleObject GetChild(int index)
    {
        // Children are GridFooterAccessible objects, with the same leading-cell offset.
        if (index == 0 && View.AllowRowSizing2)
            return new GridFooterAccessible(this, RowIndex, -1);
        if (View.AllowRowSizing2)
            index--;
            
        if (index >= 0 && index < View.DisplayColumns2.Count)
            return new GridFooterAccessible(this, RowIndex, index);

        return null;
    }
}

internal class RowAccessible : AccessibleObject
{
	/// <summary>
	/// Index into the view's Rows2 for data rows; -1, -2 and -3 mark the header, filter bar and
	/// footer rows that ViewAccessible builds.
	/// </summary>
	internal int RowIndex;
    /// <summary>
    /// The owning pane; Grid, View and Parent are read through it, and navigation asks it for
    /// neighbouring rows.
    /// </summary>
    internal ViewAccessible ownerAccessible; 

	// Constructor that takes the owning view object and the row index.
	internal RowAccessible(ViewAccessible parent, int rowIndex)
	{
		this.ownerAccessible = parent;
		this.RowIndex = rowIndex;
	}

    internal GaldaTia Grid
    {
        get
        {
            return ownerAccessible.Grid;
        }
    }

    internal BaseGrid.View View
    {
        get
        {
            return ownerAccessible.View;
        }
	}

	public override AccessibleObject Parent
	{
        get
        {
            return ownerAccessible;
        }
    }

	public override AccessibleRole Role
	{
		get
		{
			return AccessibleRole.Row;
		}
	}

	public override AccessibleStates State
	{
		get
		{
			AccessibleStates state = AccessibleStates.Default;

			// Every row reports Focusable and Selectable; only data rows add Selected and
			// Invisible from the view's row object.
			state |= AccessibleStates.Focusable | AccessibleStates.Selectable;

			if (RowIndex >= 0)
			{
                BaseGrid.ViewRow row = View.Rows2[RowIndex];
				if (row.Selected)
					state |= AccessibleStates.Selected;
				if (! row.Visible)
					state |= AccessibleStates.Invisible;
			}

			return state;
		}
    }

    public override AccessibleObject GetFocused()
    {
        // Gives the cell for the view's current column, and only while the grid has focus.
        if (Grid.Focused)
            return GetCellAccessible(View.CurrentColumn);
        return null;
    }

    public override AccessibleObject GetSelected()
    {
        return GetFocused();
    }

    internal GridRowAccessible GetCellAccessible(int colIndex)
    {
        // A negative column maps to the leading cell only when AllowRowSizing2 is set; other
        // out-of-range columns give null.
        if (colIndex < 0 && View.AllowRowSizing2)
            return new GridRowAccessible(this, RowIndex, -1);
        else if (colIndex >= 0 && colIndex < View.DisplayColumns2.Count)
            return new GridRowAccessible(this, RowIndex, colIndex);
        else 
        return null;
    }             

    public override int GetChildCount()
	{
		// One child per display column, plus the leading cell; 5 display columns with
		// AllowRowSizing2 give 6.
		return (View.AllowRowSizing2 ? 1 : 0) + View.DisplayColumns2.Count;
	}

	public override AccessibleObject GetChild(int index)
	{
		if (index == 0 && View.AllowRowSizing2)
			return new GridRowAccessible(this, RowIndex,-1);
        if (View.AllowRowSizing2)
            index --;
		if( index >= 0 && index < View.DisplayColumns2.Count)
			return new GridRowAccessible(this, RowIndex, index);

		return null;
	}

	public override Rectangle Bounds
	{
        get
        {
            Rectangle rect = Rectangle.Empty;

            // In Inverted and Form views a record is drawn as a column. Its X comes from
            // GetRowOffset and its width from the split or column-header view's column width, and
            // it spans from the client top to the bottom of the data area.
            if (Grid.DataView == DataViewEnum.Inverted || Grid.DataView == DataViewEnum.Form )
            {
                if (RowIndex >= 0 && RowIndex < View.Rows2.Count)
                {
                    SplitView style = View as SplitView;
                    ColumnHeaderView styleR = View as ColumnHeaderView;

                    // Views of neither type return an empty rectangle without the screen
                    // conversion.
                    if (style == null && styleR == null)
                        return rect;

                    if (View.Rows2[RowIndex].Visible)
                    {
                        rect = View.DataRect;
                        rect.X = View.GetRowOffset(RowIndex);
                        rect.Width = (style != null ? style.GetColumnWidth2(RowIndex) : styleR.GetColumnWidth2(RowIndex));
                        rect.Y = View.ClientBounds.Top;
                        rect.Height = View.DataRect.Bottom - rect.Y;
                    }
                }
                return Grid.RectangleToScreen(rect);
            }
            else
            {
                // In the normal layout the row takes its top and height from the view and spans
                // from the client left edge to the right of the data area. Hidden or out-of-range
                // rows give an empty rectangle converted to screen coordinates.
                if (RowIndex >= 0 && RowIndex < View.Rows2.Count)
                {
                    if (View.Rows2[RowIndex].Visible)
                    {
                        rect = View.DataRect;
                        rect.Y = View.GetRowTop(RowIndex);
                        rect.Height = View.GetRowHeight(RowIndex);
                        rect.X = View.ClientBounds.Left;
                        rect.Width = View.DataRect.Right - rect.X;
                    }
                }
                return Grid.RectangleToScreen(rect);
            }
        }
    }

    public override string Name
	{
		get
		{
			// Row 3 is named Row3; the special row classes override this.
			return string.Format("Row{0}", RowIndex);
		}
	}

    public override string Value
    {
        get
        {
            return this.Name;
        }
	}


	public override AccessibleObject HitTest(int x, int y)
	{
		Point pt = new Point(x,y);
		pt = Grid.PointToClient(pt);
		
        if (RowIndex >= 0 && RowIndex < View.Rows2.Count)
		{
            int irow = -1;
            int icol = -1;

            // A cell under the point gives its column, shifted past the leading cell if there is
            // one; a point inside the row bounds but on no cell gives child 0.
            if (View.TryGetCellAt(pt, out irow, out icol))
                return GetChild(icol + (View.AllowRowSizing2 ? 1 : 0));
            else if (View.GetRowBounds(RowIndex).Contains(pt))
                return GetChild(0);
		}
		return null;
	}
		
	public override AccessibleObject Navigate(AccessibleNavigation direction)
	{
		// A row with no children returns null for every direction, including moves to other rows.
		int nChildren = GetChildCount();
		if (nChildren <= 0)
			return null;

        // Form and Inverted views lay rows out horizontally, so directions are rotated: Down
        // becomes Right, Up becomes Left, Left and Previous become Up, and Right and Next become
        // Down.
        if (Grid.DataView == DataViewEnum.Form || Grid.DataView == DataViewEnum.Inverted)
        {
            switch (direction)
            {
                case AccessibleNavigation.Down:
                    direction = AccessibleNavigation.Right;
                    break;

                case AccessibleNavigation.Up:
                    direction = AccessibleNavigation.Left;
                    break;

                case AccessibleNavigation.Left:
                case AccessibleNavigation.Previous:
                    direction = AccessibleNavigation.Up;
                    break;

                case AccessibleNavigation.Right:
                case AccessibleNavigation.Next:
                    direction = AccessibleNavigation.Down;
                    break;
            }
        }

        int row = RowIndex;
		// Left and Right have no case below and return this row, so they never move; after the
		// rotation, that is what happens to Down and Up in Form and Inverted views.
		switch (direction)
		{
			case AccessibleNavigation.FirstChild:
                return GetChild(0);

			case AccessibleNavigation.LastChild:
                return GetChild(nChildren - 1);

            case AccessibleNavigation.Down:
            case AccessibleNavigation.Next:
                // The footer is last, so nothing lies below it. From any other row the search
                // starts one index further on. When FindFirstVisibleRow returns -1, the next stop
                // is the footer, which GetRowAccessible gives only if the view has one.
                if (row == -3)
                    return null;
                    
                row ++;
                row = View.FindFirstVisibleRow(row);
                    
				if (row == -1)
					return ownerAccessible.GetRowAccessible(-3);

				return ownerAccessible.GetRowAccessible(row);

			case AccessibleNavigation.Up:
            case AccessibleNavigation.Previous:
				// The header is first, so nothing lies above it. From the footer the last visible
				// data row is found; otherwise the index just drops by one, so data row 0 goes up
				// to -1, the header.
				if (row == -1)
					return null;

                if (row == -3)
                    row = View.FindPrevVisibleRow(View.RowCount2 - 1);
                else 
                    row --;

                return ownerAccessible.GetRowAccessible(row);

			default:
				return this;
		}
	}

	public override void Select(AccessibleSelection flags)
	{
		// Removal runs before adding, so a request carrying both Remove and Add leaves the row
		// selected.
		if( (flags & AccessibleSelection.RemoveSelection) != 0)
		{
			View.ColumnSelection.RemoveRow(RowIndex);
		}

		if( (flags & AccessibleSelection.AddSelection) != 0 ||
			(flags & AccessibleSelection.ExtendSelection) != 0)
		{
			View.ColumnSelection.AddRow(RowIndex); 
		}

		if( (flags & AccessibleSelection.TakeSelection) != 0 ||
			(flags & AccessibleSelection.TakeFocus) != 0)
		{
			// TakeSelection and TakeFocus refresh the view's selection state first, then add this
			// row.
			View.RefreshSelectionState();
			View.ColumnSelection.AddRow(RowIndex); 
		}

		if( (flags & AccessibleSelection.TakeFocus) != 0)
		{
            // Focus moves the current cell only if this view could be made the current split; the
            // column stays the view's current column.
            if (!Grid.viewManager.SetCurrentSplit(View))
                return;
			View.SetCurrentCell(RowIndex, View.CurrentColumn);
		}
	}
}

internal class ColumnHeaderCellAccessible : GridRowAccessible
{
    internal ColumnHeaderCellAccessible(RowAccessible row, int rowIndex, int colIndex) : base(row, rowIndex, colIndex)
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
            // The leading cell is not selectable; column header cells are.
            if (ColumnIndex < 0)
                return AccessibleStates.Default;
            else 
                return AccessibleStates.Selectable;
        }
	}

    public override Rectangle Bounds
    {
        get
        {
            Rectangle rect = Rectangle.Empty;

            // The leading cell uses the view's bounds for this cell's row index; column cells use
            // their header cell rectangle.
            if (ColumnIndex < 0)
                rect = GridView.GetRowBounds(RowIndex);
            else 
                rect = GridView.GetHeaderCellRect(ColumnIndex);

            return Grid.RectangleToScreen(rect);
        }
    }

    public override string Name
    {
        get
        {
            if (ColumnIndex < 0)
                return "Top Left Header Cell";
            else
                return GridView.DisplayColumns2[ColumnIndex].Name + "[Column Header]";
        }
    }

    public override string Value
    {
        get
        {
            return Name;
        }
    }

    public override string DefaultAction
    {
        get 
        {
            // The sort action is offered only for real columns while sorting is enabled.
            // DoDefaultAction repeats these checks and also skips columns whose data field is
            // empty.
            if (ColumnIndex < 0)
                return null;
            if (!Grid.sortEnabled)
                return null;
            return "Press to sort column";
        }
    }

    public override void DoDefaultAction()
    {
        if (ColumnIndex < 0)
            return;
        if (!Grid.sortEnabled)
            return;
        if (GridView.DisplayColumns2[ColumnIndex].DataColumn.DataField.Length > 0)
            GridView.SortByColumn(ColumnIndex);
    }

    public override AccessibleObject Navigate(AccessibleNavigation direction)
    {
        // In Form view, header cells do not move left or right; this check runs before
        // NormalizeNavigation.
        if (Grid.DataView == DataViewEnum.Form && (direction == AccessibleNavigation.Left || direction == AccessibleNavigation.Right))
            return null;

        direction = NormalizeNavigation(direction);

        int row = this.RowIndex;
        int col = this.ColumnIndex;

        switch (direction)
        {
            // Down goes to the same column in the filter bar row, which is null when that row does
            // not exist; Up is null because the header is the top row.
            case AccessibleNavigation.Down:
                return Owner.ownerAccessible.GetCellAccessible(-2, col);
            case AccessibleNavigation.Up:
                return null;

            case AccessibleNavigation.Left:
            case AccessibleNavigation.Previous:
                // The leading cell has nothing to its left; other cells move to the nearest
                // visible column before them.
                if (col == -1)
                    return null;
                col--;
                col = GridView.FindPrevVisibleColumn(col);
                return Owner.ownerAccessible.GetCellAccessible(row, col);

            case AccessibleNavigation.Right:
            case AccessibleNavigation.Next:
                col++;
                col = GridView.FindFirstVisibleColumn(col);
                // Past the last visible column, Right wraps to the leading cell at -1, which
                // exists only with AllowRowSizing2.
                if (col == -1)
                    return Owner.ownerAccessible.GetCellAccessible(row, -1);
                return Owner.ownerAccessible.GetCellAccessible(row, col);

            default:
                return null;
        }
    }

	public override void Select(AccessibleSelection flags)
	{
        // Only the leading cell acts on selection, by passing the flags to Owner; column header
        // cells ignore them.
        if (ColumnIndex < 0)
        {
		    Owner.Select(flags);
            return;
        }
    }
}

internal class FilterCellAccessible : GridRowAccessible
{
    internal FilterCellAccessible(RowAccessible row, int rowIndex, int colIndex) : base(row, rowIndex, colIndex)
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
            // The leading cell reports only Default; a column cell is Invisible or Focusable
            // depending on its display column.
            if (ColumnIndex < 0)
                return AccessibleStates.Default;

            AccessibleStates state = AccessibleStates.Default;

            if (! GridView.DisplayColumns2[ColumnIndex].Visible)
                state |= AccessibleStates.Invisible;
            else
                state |= AccessibleStates.Focusable;

            return state;
        }
    }
    internal Rectangle GetFilterRectangle(int colIndex)
    {
		// Filter rectangles exist only on a Split; other views give an empty rectangle.
		Split tempvar = GridView as Split;
		if (tempvar != null)
            return tempvar.getFilterRect(colIndex);
		return Rectangle.Empty;
    }

    public override Rectangle Bounds
    {
        get
        {
            Rectangle rect = Rectangle.Empty;

            if (ColumnIndex < 0)
                rect = GridView.GetRowBounds(RowIndex);
            else
                rect = GetFilterRectangle(ColumnIndex);

            return Grid.RectangleToScreen(rect);
        }
    }

    public override string Name
    {
        get
        {
            if (ColumnIndex < 0)
                return "Top Left Filter Cell";
            else
                return GridView.DisplayColumns2[ColumnIndex].Name + "[Filter Cell]";
        }
    }

    public override string Value
    {
        get
        {
            // A column filter cell's value is its current filter expression rather than its name.
            if (ColumnIndex < 0)
                return "Top Left Filter Cell";
            else
                return GridView.DisplayColumns2[ColumnIndex].GetFilterExpression();
        }
    }

    public override string DefaultAction
    {
        get 
        {
            // The edit action is advertised only for real columns while filtering is allowed.
            if (ColumnIndex < 0)
                return null;
            if (!Grid.AllowFilter)
                return null;
            return "Press to edit column filter";
        }
    }

    public override void DoDefaultAction()
    {
        if (ColumnIndex < 0)
            return;
        // Editing starts only on a Split. The selection state is refreshed and cleared; then, for
        // a column without a filter button, the column is selected, FilterActive is set, and only
        // after that a key press is handed to the view.
        Split tempvar = GridView as Split;
        if (tempvar != null)
        {
            GridView.RefreshSelectionState();
            GridView.CellNavigator.ClearSelection();
            if (! GridView.DisplayColumns2[ColumnIndex].FilterButton)
            {
                GridView.SelectColumn(ColumnIndex, true);
                tempvar.FilterActive = true;
                GridView.HandleKeyPress('\0', false, true);
            }
        }
    }

    public override AccessibleObject Navigate(AccessibleNavigation direction)
    {
        // Form view blocks left and right moves before NormalizeNavigation, as the header cells
        // do.
        if ((Grid.DataView == DataViewEnum.Form && (direction == AccessibleNavigation.Left || direction == AccessibleNavigation.Right)))
            return null;

        direction = NormalizeNavigation(direction);

        int row = this.RowIndex;
        int col = this.ColumnIndex;
        switch (direction)
        {
            // Down steps to the next row index and lets FindFirstVisibleRow pick a visible row; Up
            // steps back one index with no visibility check. In both cases Owner's pane builds the
            // cell, or gives null if the row or column is invalid.
            case AccessibleNavigation.Down:
                row ++;
                row = GridView.FindFirstVisibleRow(row);
                return Owner.ownerAccessible.GetCellAccessible(row, col);
            case AccessibleNavigation.Up:
                row --;
                return Owner.ownerAccessible.GetCellAccessible(row, col);

            case AccessibleNavigation.Left:
            case AccessibleNavigation.Previous:
                // Left and Right keep the row and move to the nearest visible column in that
                // direction.
                col --;
                col = GridView.FindPrevVisibleColumn(col);
                return Owner.ownerAccessible.GetCellAccessible(row, col);

            case AccessibleNavigation.Right:
            case AccessibleNavigation.Next:
                col ++;
                col = GridView.FindFirstVisibleColumn(col);
                return Owner.ownerAccessible.GetCellAccessible(row, col);

            default:
                return null;
        }
    }

    public override void Select(AccessibleSelection flags)
    {
        // As with header cells, only the leading cell passes selection on to Owner; column filter
        // cells ignore it.
        if (ColumnIndex < 0)
        {
            Owner.Select(flags);
            return;
        }

    }
}
