/*
 * Exposes an IAccessibleItem to accessibility clients as an AccessibleObject. Name, value, role,
 * state, default action and selection are passed through to the item, and bounds come from the
 * element's host view in screen coordinates. Parent walks up the element tree to the nearest
 * accessible ancestor that is neither a ToolBarGroup nor a CollapsibleGroup, falling back to the
 * host control. Children and hit testing use the item's ChildAccessibles list. Sibling navigation
 * uses the parent's list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

class FloatieAccessibleObject : AccessibleObject
{
	#region Fields
	protected IAccessibleItem owner;
	#endregion

	#region Constructors
	public FloatieAccessibleObject(IAccessibleItem item)
		: base()
	{
		owner = item;
	}
	#endregion

	#region Overrides
	public override string Name
	{
		get
		{
			return owner.Name;
		}
		// Setting the name has no effect; the name always comes from the item.
		set
		{
		}
	}

	public override string Value
	{
		get { return owner.Value; }
		set
		{
			owner.Value = value;
		}
	}

	public override AccessibleRole Role
	{
		get
		{
			return owner.AccessibilityRole;
		}
	}

	public override AccessibleStates State
	{
		get
		{
			return owner.AccessibilityStates;
		}
	}

	public override Rectangle Bounds
	{
		get
		{
			// Returns Rectangle.Empty when the element is hidden or has no host; otherwise the
			// element's bounds in the host are converted to screen coordinates.
			C1.Framework.Element el = owner.Element;
			if (el.IsVisible)
			{
				C1.Framework.XView ctl = (C1.Framework.XView)el.HostControl;
				if (ctl != null)
				{
					return ctl.RectangleToScreen(ctl.GetBounds(el));
				}
			}
			return Rectangle.Empty;
		}
	}

	public override AccessibleObject Parent
	{
		get
		{
			// Group containers are skipped, so their children report the next accessible ancestor
			// above them as parent.
			for (C1.Framework.Element parent = owner.Element.Parent; parent != null; parent = parent.Parent)
			{
				IAccessibleItem item = parent as IAccessibleItem;
				if (item != null && !(item is ToolBarGroup) && !(item is CollapsibleGroup))
				{
					return item.AccessibilityObject;
				}
			}
			Control ctl = owner.Element.HostControl;
			return (ctl != null) ? ctl.AccessibilityObject : null;
		}
	}

	public override string DefaultAction
	{
		get
		{
			return owner.HelpText;
		}
	}

	public override void DoDefaultAction()
	{
		owner.Invoke2();
	}

	public override AccessibleObject GetChild(int index)
	{
		// An out-of-range index or a null list gives null.
		ArrayList list = owner.ChildAccessibles;

		if (list != null && index >= 0 && index < list.Count)
			return ((IAccessibleItem)list[index]).AccessibilityObject;

		return null;
	}

	public override int GetChildCount()
	{
		ArrayList list = owner.ChildAccessibles;

		if (list == null)
			return 0;

		return list.Count;
	}

	/// <summary>
	/// Children are tested first, in list order, so a child's hit wins over this object; only then
	/// are this object's own bounds checked.
	/// </summary>
	public override AccessibleObject HitTest(int x, int y)
	{
		ArrayList items = owner.ChildAccessibles;
		if (items != null)
		{
			for (int i = 0; i < items.Count; i++)
			{
				AccessibleObject hit = ((IAccessibleItem)items[i]).AccessibilityObject.HitTest(x, y);
				if (hit != null)
					return hit;
			}
		}

		return (Bounds.Contains(x, y)) ? this : null;
	}

	/// <summary>
	/// First and last child come from the item's own list. Every other direction is treated as a
	/// sibling move in the parent's list, and any case that finds nothing returns null.
	/// </summary>
	public override AccessibleObject Navigate(AccessibleNavigation navdir)
	{
		if (navdir == AccessibleNavigation.FirstChild ||
			navdir == AccessibleNavigation.LastChild)
		{
			ArrayList items = owner.ChildAccessibles;
			if (items != null && items.Count > 0)
			{
				return (navdir == AccessibleNavigation.FirstChild) ?
					((IAccessibleItem)items[0]).AccessibilityObject :
					((IAccessibleItem)items[items.Count - 1]).AccessibilityObject;
			}
		}
		else
		{ // relative element
			ArrayList items = null;
			AccessibleObject parent = Parent;
			// Siblings come from a FloatieAccessibleObject parent's item or from a
			// FloatieAccessibleHost; any other parent type gives no siblings.
			if (parent is FloatieAccessibleObject)
			{
				items = ((FloatieAccessibleObject)parent).owner.ChildAccessibles;
			}
			else if (parent is FloatieAccessibleHost)
			{
				items = ((FloatieAccessibleHost)parent).GetChildAccessibles();
			}

			if (items != null)
			{
				// search current element
				int index = -1;
				// This object is found by reference, which works only if each item returns the
				// same AccessibilityObject instance on every call.
				for (int i = 0; i < items.Count; i++)
				{
					if (this == ((IAccessibleItem)items[i]).AccessibilityObject)
					{
						index = i;
						break;
					}
				}
				if (index >= 0)
				{
					// Previous, Left and Up go back one, and all other directions go forward. For
					// example, from index 2 of 5 they reach index 1 or 3, and going back from
					// index 0 returns null.
					if (navdir == AccessibleNavigation.Previous ||
						navdir == AccessibleNavigation.Left ||
						navdir == AccessibleNavigation.Up)
					{
						// previous
						if (index > 0)
							return ((IAccessibleItem)items[index - 1]).AccessibilityObject;
					}
					else
					{
						// next
						if (index < items.Count - 1)
							return ((IAccessibleItem)items[index + 1]).AccessibilityObject;
					}
				}
			}
		}

		return null;
	}

	public override void Select(AccessibleSelection flags)
	{
		// Allow clients to designate this item as the current selection.
		if ((flags & AccessibleSelection.TakeFocus) == AccessibleSelection.TakeFocus)
		{
			// TakeFocus selects the item itself and skips the base handling of any other flags.
			owner.Select();
			return;
		}
		base.Select(flags);
	}
	#endregion
}
