/*
 * Represents one grid view, a split, as an accessible pane. Its children are the visible column
 * header, filter bar and footer rows, followed by every data row. GetChild and GetRowAccessible
 * map child indexes onto the row indexes -1, -2 and -3 used for those special rows, and HitTest
 * counts in the same order so the two agree. Moving to a neighbouring pane walks the grid's split
 * collection and view manager, and Select changes which split is current. Row and pane objects are
 * built fresh on each call rather than cached.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.GaldaTia;
using BaseGrid = C1.Win.GaldaTia.BaseGrid;

internal class ViewAccessible : AccessibleObject
{
	/// <summary>
	/// Grid-level accessible object, returned as Parent and handed to any sibling ViewAccessible
	/// that Navigate creates.
	/// </summary>
	internal GridAccessibleObject Owner;
	/// <summary>
	/// The view this object describes; bounds, state, name and children are all read through it.
	/// </summary>
	internal BaseGrid.View View;

	internal ViewAccessible(GridAccessibleObject gridAccessible, BaseGrid.View view)
	{
		Owner = gridAccessible;
		View = view;
	}

	internal GaldaTia Grid
	{
		get
		{
			// The as cast yields null if the view's grid is not a GaldaTia.
			return View.Grid as GaldaTia;
		}
	}

    internal BaseGrid.View CurrentView
    {
        get
        {
            return View;
        }
	}

	public override AccessibleObject Parent
	{
        get
        {
            return Owner;
        }
	}

	public override AccessibleObject GetFocused()
	{
		// Only a focused grid reports a focused child: the row object for the view's current row,
		// or null when GetRowAccessible rejects that index.
		if (Grid.Focused)
			return GetRowAccessible(CurrentView.CurrentRow);
		return null;
	}

	public override AccessibleObject GetSelected()
	{
		// Selection is reported as the same object as focus, the current row.
		return GetFocused();
	}

	public override AccessibleRole Role
	{
		get
		{
			return AccessibleRole.Pane;
		}
	}

	public override AccessibleStates State
	{
		get
		{
			AccessibleStates state = AccessibleStates.Default;
			// An inactive view reports only Default; an active one is focusable and selectable,
			// and the view manager's active view is also marked Selected.
			if (View.IsActive)
				state |= AccessibleStates.Focusable | AccessibleStates.Selectable;

            // Casting to object makes this a reference comparison with the active view.
            if ((object)View == Grid.viewManager.ActiveView)
				state |= AccessibleStates.Selected;

			return state;
		}
	}

	public override Rectangle Bounds
	{
		get
		{
			Rectangle rect = View.ClientRect;
			return Grid.RectangleToScreen(rect);
		}
	}

	public override string Name
	{
		get
		{
			// Name falls back in order: PendingFormat, then DefaultCaption, then the view's
			// position in the split collection, then an empty string.
			if (!string.IsNullOrEmpty(View.PendingFormat))
				return View.PendingFormat;

			if (!string.IsNullOrEmpty(View.DefaultCaption))
				return View.DefaultCaption;

			// The outer loop walks columns and the inner one rows, but the text lists the row
			// first; a view in row 1, column 0 is named Split[1,0].
			for (int j = 0; j < Grid.splitCollection.colTotal; j++)
				for (int k = 0; k < Grid.splitCollection.rowTotal; k++)
					if (View == Grid.splitCollection[k, j])
						return string.Format("Split[{0},{1}]", k, j);
			return string.Empty;
		}
	}

	public override string Value
	{
		get
		{
			// Value mirrors Name, so accessibility clients get the same text from either.
			return Name;
		}
	}

	private BaseGrid.View NextSplit
	{
		get
		{
			// FindNextNavigableView is called with tabAcrossSplits set, and the previous flag is restored
			// afterwards. Changing this order would leave the flag altered for the rest of the
			// grid.
			bool oldFlag = Grid.tabAcrossSplits;
			Grid.tabAcrossSplits = true;
			BaseGrid.View view = Grid.viewManager.FindNextNavigableView(View);
			Grid.tabAcrossSplits = oldFlag;

			// Finding nothing, or wrapping back to this same view, counts as having no next split.
			if (view == null || view == View)
				return null;

			return view;
		}
    }

	private BaseGrid.View PrevSplit
	{
		get
		{
			bool oldFlag = Grid.tabAcrossSplits;
			Grid.tabAcrossSplits = true;
			BaseGrid.View view = Grid.viewManager.FindPreviousNavigableView(View);
			Grid.tabAcrossSplits = oldFlag;

			// Same rule as NextSplit: null or this view means there is no previous split.
			if (view == null || view == View)
				return null;

			return view;
		}
	}

    private BaseGrid.View SplitAbove
    {
        get
        {
            // Finds this view in the split grid, then looks one row up in the same column; the
            // first row, an inactive neighbour or a view not in the collection each give null.
            for (int j = 0; j < Grid.splitCollection.rowTotal; j++)
                for (int k = 0; k < Grid.splitCollection.colTotal; k++)
                    if (View == Grid.splitCollection[j,k])
                    {
                        if (j == 0)return null;
                        if (Grid.splitCollection[j-1,k].IsActive)
                            return Grid.splitCollection[j-1,k];
                        else 
                            return null;
                    }
            return null;
        }
    }

    private BaseGrid.View SplitBelow
    {
        get
        {
            for (int j = 0; j < Grid.splitCollection.rowTotal; j++)
                for (int k = 0; k < Grid.splitCollection.colTotal; k++)
                    if (View == Grid.splitCollection[j,k])
                    {
                        // The last row has no split below; otherwise the split in the next row of
                        // the same column is returned only if it is active.
                        if (j==Grid.splitCollection.rowTotal-1)return null ; 
                        if (Grid.splitCollection[j+1,k].IsActive)
                            return Grid.splitCollection[j+1,k];
                        else 
                            return null;
                    }
            return null;
        }
    }

    internal RowAccessible GetRowAccessible(int index)
    {
        // Negative indexes are sentinels: -3 footer, -2 filter bar, -1 column header, each built
        // only when the view's matching flag is set. Indexes from 0 up to Rows2.Count are data
        // rows, and anything else gives null.
        if (index == -3 && CurrentView.HasFooter)
            return new ColumnFooterRowAccessible(this, -3);
        else if (index == -2 && CurrentView.AllowColumnSizing)
            return new FilterBarRowAccessible(this, -2);
        else if (index == -1 && CurrentView.HasColumnHeaders)
            return new ColumnHeaderRowAccessible(this, -1);
        else if (index >= 0 && index < CurrentView.Rows2.Count)
            return new RowAccessible(this, index);

        return null;
    }

    internal GridRowAccessible GetCellAccessible(int row, int col)
    {
        // Cells are reached through their row, so an invalid row index gives null before the
        // column is looked at.
        RowAccessible rowAcc = GetRowAccessible(row);

        if (rowAcc != null)
            return rowAcc.GetCellAccessible(col);

        return null;
    }

	private bool HeaderRowVisible
	{
		get
		{
            // The Form data view shows none of the three special rows; otherwise each one needs
            // its flag and at least one visible column.
            if (Grid.DataView == DataViewEnum.Form)
				return false;
            return CurrentView.HasColumnHeaders && CurrentView.VisibleColumnCount2 > 0;
		}
	}

	private bool FooterRowVisible
	{
		get
		{
            if (Grid.DataView == DataViewEnum.Form)
				return false;
			return CurrentView.HasFooter && CurrentView.VisibleColumnCount2 > 0;
		}
    }

	private bool FilterBarRowVisible
	{
		get
		{
            if (Grid.DataView == DataViewEnum.Form)
				return false;
            return CurrentView.AllowColumnSizing && CurrentView.VisibleColumnCount2 > 0;
		}
	}

	public override int GetChildCount()
	{
        // Counts the visible special rows plus every data row; with the header and footer shown
        // and 10 data rows, this is 12.
        return (HeaderRowVisible ? 1 : 0) + (FooterRowVisible ? 1 : 0) + (FilterBarRowVisible ? 1 : 0) + CurrentView.Rows2.Count;
	}

    public override AccessibleObject GetChild(int index)
    {
        // Children are ordered header, filter bar, footer, then data rows, and the first slots go
        // to whichever special rows are visible. So index 0 is the header if shown, otherwise the
        // filter bar, otherwise the footer.
        if (index == 0)
        {
            if (HeaderRowVisible)
                return new ColumnHeaderRowAccessible(this, -1);
            else if (FilterBarRowVisible)
                return new FilterBarRowAccessible(this, -2);
            else if (FooterRowVisible)
                return new ColumnFooterRowAccessible(this, -3);
        }
        // Index 1 is the filter bar only when the header took index 0; otherwise it is the footer,
        // if some special row came before it.
        if (index == 1 && HeaderRowVisible && FilterBarRowVisible)
            return new FilterBarRowAccessible(this, -2);
        if (index == 1 && (HeaderRowVisible || FilterBarRowVisible) && FooterRowVisible)
            return new ColumnFooterRowAccessible(this, -3);

        // Index 2 is a special row only when all three special rows are visible.
        if (index == 2 && HeaderRowVisible && FilterBarRowVisible && FooterRowVisible)
            return new ColumnFooterRowAccessible(this, -3);

        // Subtracting one per visible special row turns the child index into a data row index;
        // with all three shown, child 5 is data row 2.
        if (HeaderRowVisible)
            index--;
        if (FilterBarRowVisible)
            index--;
        if (FooterRowVisible)
            index--;

        if (index >= 0 && index < CurrentView.Rows2.Count)
            return new RowAccessible(this, index);

        return null;
    }

    internal Rectangle GetSplitBounds()
    {
		// Only a Split carries a filter bar rectangle; other views report an empty one, which
		// contains no point.
		Split tempvar = View as Split;
		if (tempvar != null)
            return tempvar.filterBarRect;
		return Rectangle.Empty;
    }

    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x,y);
        // Callers pass screen coordinates, but the view rectangles are in grid client coordinates,
        // so the point is converted once here.
        pt = Grid.PointToClient(pt);
        AccessibleObject hit = null;
        // i counts the visible special rows in GetChild's order, so it both indexes a special row
        // that is hit and offsets the data rows.
        int i = 0;
        if (HeaderRowVisible)
        {
            if (View.HeaderBounds.Contains(pt))
                hit = GetChild(i);
            i++;
        }
        if (FilterBarRowVisible)
        {
            if (hit == null)
                if (GetSplitBounds().Contains(pt))
                    hit = GetChild(i);
            i++;
        }
        if (FooterRowVisible)
        {
            if (hit == null)
                if (View.FooterRect.Contains(pt))
                    hit = GetChild(i);
            i++;
        }

        // A hit on data row 4, with the header and footer visible, maps to child 6.
        if (hit == null)
        {
            int irow = -1;

            if (View.TryGetRowAtPoint(pt, out irow) && irow >= 0) 
                hit = GetChild(irow + i);
        }

        // The hit row resolves the original screen point further; if that returns null, this pane
        // is returned rather than the row.
        if (hit != null)
            hit = hit.HitTest(x,y);

        if (hit != null)
            return hit;

        return this;
    }

    public override AccessibleObject Navigate(AccessibleNavigation direction)
    {
        BaseGrid.View newSplit ;
        // Up and Down move within a column of the split grid, while Left/Right and Previous/Next
        // follow the view manager's order across splits. Each neighbour found is wrapped in a new
        // ViewAccessible that shares this owner.
        switch (direction)
        {
            case AccessibleNavigation.Down:
                newSplit = SplitBelow;
                if(newSplit != null) 
                    return new ViewAccessible(Owner,newSplit);
                break;
            case AccessibleNavigation.Up:
                newSplit = SplitAbove;
                if(newSplit != null) 
                    return new ViewAccessible(Owner,newSplit);
                break;
            case AccessibleNavigation.Right:
            case AccessibleNavigation.Next:
                newSplit = NextSplit;
                if(newSplit != null) 
                    return new ViewAccessible(Owner,newSplit);
                break;
            case AccessibleNavigation.Left:
            case AccessibleNavigation.Previous:
                newSplit = PrevSplit;
                if(newSplit != null) 
                    return new ViewAccessible(Owner,newSplit);
                break;
            case AccessibleNavigation.FirstChild:
                // FirstChild goes straight to GetChild(0), which is null when the pane has no
                // children; LastChild checks the count first.
                return GetChild(0);
            case AccessibleNavigation.LastChild:
                if (this.GetChildCount() > 0)
                    return this.GetChild(GetChildCount() - 1);
                break;
        }

        return null;
    }

    public override void Select(AccessibleSelection flags)
    {
        // Remove is processed after Add; it cannot leave the grid without a current split, so with
        // both flags the view added stays current.
        if ((flags & AccessibleSelection.AddSelection) != 0 || (flags & AccessibleSelection.ExtendSelection) != 0)
        {
            Grid.viewManager.SetCurrentSplit(View);
        }

        if ((flags & AccessibleSelection.RemoveSelection) != 0)
        {
            Grid.viewManager.SetCurrentSplit(null);
        }

        // This is handled last, so TakeSelection or TakeFocus makes this view current even when
        // RemoveSelection was also set.
        if ((flags & AccessibleSelection.TakeSelection) != 0 || (flags & AccessibleSelection.TakeFocus) != 0)
        {
            Grid.viewManager.SetCurrentSplit(View);
        }
    }
}
