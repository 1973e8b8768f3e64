using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using C1.Win.GaldaTia;


/// <summary>
/// Provides access to accessibility information about the grid. 
/// </summary>
internal class GridAccessibleObject : Control.ControlAccessibleObject
{
	public GridAccessibleObject(GaldaTia grid)
		: base(grid)
	{
	}

	internal GaldaTia Grid
	{
		// Null when the owner is not a GaldaTia.
		get { return Owner as GaldaTia; }
	}

	/// <summary>
	/// Gets a value indicating if the group-by area is shown.
	/// </summary>
	internal bool ShowsGroupByArea
	{
		get
		{
			if (Grid.DataView != DataViewEnum.GroupBy)
			{
				return false;
			}
			if (!Grid.GroupByAreaVisible)
			{
				return false;
			}
			return true;
		}
	}

	public override int GetChildCount()
	{
		// The group-by area, when shown, is child 0 and the splits follow it.
		return Grid.splitCollection.Count + (ShowsGroupByArea ? 1 : 0);
	}

	public override AccessibleObject GetChild(int index)
	{
		if(index < 0)
		{
			return null;
		}
		if (ShowsGroupByArea)
		{
			if (index == 0)
			{
				return new GroupBarAccessible(this);
			}
			// Moves past the group bar so split indexes start at 0 again.
			index--;
		}
		C1.Win.GaldaTia.BaseGrid.View view = Grid.splitCollection[index];
		return new ViewAccessible(this, view);

	}

	/// <summary>
	/// Retrieves the accessibility object for the visible child at the specific coordinates.
	/// </summary>
	/// <param name="x">The horizontal screen coordinate, in pixels</param>
	/// <param name="y">The vertical screen coordinate, in pixels</param>
	/// <returns>An accessibility object.</returns>
	public override AccessibleObject HitTest(int x, int y)
	{
		System.Drawing.Point point = new System.Drawing.Point(x, y);
		// Screen coordinates are turned into client coordinates for the area tests, while the
		// child HitTest still gets the screen values.
		point = Grid.PointToClient(point);
		if (ShowsGroupByArea)
		{
			if (Grid.FilterBarArea.Contains(point))
			{
				return new GroupBarAccessible(this);
			}
		}
		C1.Win.GaldaTia.BaseGrid.View view = Grid.viewManager.ViewAtPoint(point);
		if (view != null)
		{
			return new ViewAccessible(this, view).HitTest(x, y);
		}
		return base.HitTest(x, y);
	}

	public override AccessibleObject GetFocused()
	{
		if (Grid.Focused)
		{
            C1.Win.GaldaTia.BaseGrid.View view = Grid.viewManager.ActiveView;
			if (view != null)
			{
				return new ViewAccessible(this, view);
			}
		}
		// Returns null when the grid has no focus, or when no view is current.
		return null;
	}

	public override AccessibleObject GetSelected()
	{
		return GetFocused();
	}

	public override AccessibleObject Navigate(AccessibleNavigation navdir)
	{
		// Only first and last child are handled; both skip the group bar, and any other direction
		// returns null.
		if (Grid.splitCollection.Count > 0)
		{
			switch (navdir)
			{
				case AccessibleNavigation.FirstChild:
					return new ViewAccessible(this, Grid.splitCollection[0]);
				case AccessibleNavigation.LastChild:
					return new ViewAccessible(this, Grid.splitCollection[Grid.splitCollection.Count - 1]);
			}
		}
		return null;
	}
}
