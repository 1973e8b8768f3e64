/*
 * Exposes the grid's group-by area to accessibility clients as a pane under the grid's accessible
 * object. Its bounds and name come from the grid it reaches through that owner.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia;

internal class GroupBarAccessible : AccessibleObject
{
	internal GridAccessibleObject Owner;

	internal GroupBarAccessible(GridAccessibleObject owner)
	{
		Owner = owner;
	}

	internal GaldaTia Grid
	{
		get
		{
			return Owner.Grid;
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
			return AccessibleRole.Pane;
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
			// The group-by rectangle is in grid client coordinates and is converted to screen
			// coordinates before it is returned.
			Rectangle rect = Grid.GetGroupByRect();
			return Grid.RectangleToScreen(rect);
		}
	}

	public override string Name
	{
		get
		{
			return "Group Bar of " + Grid.Name;
		}
	}
}
