using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Win.Ribbon;

#region RibbonGroupDragHandler

/// <summary>
/// Designer class for dropping items into a ribbon group.
/// </summary>
internal class RibbonGroupDragHandler : RibbonGroupDesignerBase
{
	private Point mousePosition;

	internal RibbonGroupDragHandler(RibbonGroup g)
		: base(g)
	{
	}

	/// <summary>
	/// True if the group is selected and the cursor is over its content, false otherwise.
	/// </summary>
	/// <returns></returns>
	internal override bool IsInsideOwner()
	{
		XRibbonGroup g = group.XRibbonGroup;
		bool bMovable =
			(object.ReferenceEquals(behavior.SelectedItem, group) &&
			behavior.ContainsItem(group) &&
			!behavior.IsCursorOverAnyGlyph() &&
			!(behavior.ResolveElement(g) is XRibbonGroupButton)
			&& behavior.IsCursorOverElement(g.ContentPanel));
		return bMovable;
	}

	/// <summary>
	/// Remember start location of drag drop.
	/// </summary>
	/// <returns></returns>
	internal override Point GetFloatiePosition()
	{
		mousePosition = Cursor.Position;
		Point res = new Point(this.mousePosition.X, this.mousePosition.Y);
		return res;
	}

	/// <summary>
	/// Insert the item at the pointer location, work out item location
	/// by taking location of click point in relation to previous item locations.
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	internal override bool AddItemToGroup(RibbonItem target)
	{
		// mousePosition is the screen point captured by GetFloatiePosition, so that must run
		// before this; it is converted to design view client coordinates here.
		Point clickPoint = ((Control)behavior.DesignView).PointToClient(mousePosition);
		
		RibbonItemCollection groups;
		Rectangle d = group.XRibbonGroup.ContentPanel.GetBounds(behavior.DesignView.Element);
		// Make the click relative to the group's content panel, the same space as the item bounds
		// compared below.
		int clickX = clickPoint.X - d.X;
		int clickY = clickPoint.Y - d.Y;

		groups = group.Items;
		// -1 means "insert at the front" when no item lies left of or above the click.
		int track = -1;
		for (int i = 0; i < groups.Count; i++)
		{
			Rectangle bounds = groups[i].XRibbonElement.Bounds;
			
			// An item counts as before the click if it starts at or left of it and either ends
			// left of it or ends above it; the last such index wins.
			if (bounds.X <= clickX)
			{
			if (bounds.Right < clickX || 
				bounds.Bottom < clickY)
			{
			track = i;
			}
			}
		}

		// In the simplified layout, when the next item extends past the panel width and past the
		// click, the slot moves back one, unless it is already at the front (track -1).
		if(group.XRibbonGroup.IsSimplifiedTabLayout && groups.Count > track + 1)
		{
			Rectangle r = groups[track + 1].XRibbonElement.Bounds;
			if(r.Right > d.Width && r.Right > clickX && track >= 0)
			{
				track--;
			}
		}
		// Insert after the last item found before the click; e.g. track 2 inserts at index 3.
		return InsertIntoCollection(track + 1, target);
	}

	/// <summary>
	/// Makes the change noted by the arguments, notifying the designer.
	/// </summary>
	/// <param name="colIndex"></param>
	/// <param name="target"></param>
	/// <returns></returns>
	private bool InsertIntoCollection(int colIndex, RibbonItem target)
	{
		// Initialized against the group's items before the change notification, so the item is set
		// up even if the change is refused.
		target.InitializeNew(group.Items);

		// If the designer refuses the change, nothing is inserted and false is returned.
		if (!behavior.NotifyChanging(group, itemsDescriptor))
			return false;

		group.Items.Insert(colIndex, target);
		behavior.NotifyChanged(group, itemsDescriptor);
		return true;
	}
}

#endregion
