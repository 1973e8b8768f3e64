/*
 * Finds the RibbonConfigToolBar that holds the designer's selected item and marks its grip with
 * ImageUtil.GroupGlyph. The work is split in two steps: ResolveConfigToolBar stores a pending
 * toolbar and calls MarkActivity only when that toolbar differs, and ApplyConfigToolBar commits
 * it, resizing and invalidating the glyph area. Painting uses only the committed toolbar and
 * bounds.
 */
using System.Drawing;
using System.Windows.Forms.Design.Behavior;

using C1.Win.Ribbon;

internal class RibbonConfigToolBarGlyph : Glyph
{
	private RibbonDesignHelper helper;
	private C1.Win.Ribbon.RibbonConfigToolBar pendingToolBar;
	private C1.Win.Ribbon.RibbonConfigToolBar currentToolBar;
	private System.Drawing.Rectangle bounds;

	/// <summary>
	/// Stores itself in the helper's ToolBarGlyph property; bounds start empty.
	/// </summary>
	public RibbonConfigToolBarGlyph(RibbonDesignHelper helper) : base(null)
	{
		this.helper = helper;
		this.helper.ToolBarGlyph = this;
		bounds = System.Drawing.Rectangle.Empty;
	}

	internal C1.Win.Ribbon.RibbonConfigToolBar ConfigToolBar
	{
		get
		{
			return currentToolBar;
		}
	}

	public override System.Drawing.Rectangle Bounds
	{
		get { return bounds; }
	}

	internal void ResolveConfigToolBar()
	{
		IRibbonItem owner = null;
		// The selected item's owner, or that owner's owner, must be a RibbonConfigToolBar. In
		// every other case, including a non-Item design state, the pending value becomes null.
		if (helper.SelectedItem != null && helper.DesignState == DesignStateKind.Item)
		{
			owner = helper.SelectedItem.Owner;
			if (owner != null && !(owner is RibbonConfigToolBar))
			{
				owner = owner.Owner;
				if (!(owner is RibbonConfigToolBar))
				{
					owner = null;
				}
			}
		}

		if (owner != pendingToolBar)
		{
			pendingToolBar = (RibbonConfigToolBar)owner;
			helper.MarkActivity();
		}
	}

	internal void ApplyConfigToolBar()
	{
		if (pendingToolBar != currentToolBar)
		{
			RibbonConfigToolBar oldToolBar = currentToolBar;
			currentToolBar = pendingToolBar;
			// The area of the previous toolbar is repainted before bounds changes; without this
			// its glyph would remain visible.
			if (oldToolBar != null)
			{
				helper.InvalidateRect(bounds);
			}
			if (currentToolBar == null)
			{
				bounds = Rectangle.Empty;
			}
			else
			{
				bounds = helper.GetConfigToolBarGrip(currentToolBar, true);
				helper.InvalidateRect(bounds);
			}
		}
	}
	public override void Paint(System.Windows.Forms.PaintEventArgs e)
	{
		// Nothing is drawn while the helper is suspended or when the glyph area is outside the
		// clip rectangle.
		if (helper.IsSuspended == false)
		{
			Rectangle glyphBounds = bounds;
			if (currentToolBar != null && glyphBounds.IntersectsWith(e.ClipRectangle))
			{
				e.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphBounds);
			}
		}
	}

	public override System.Windows.Forms.Cursor GetHitTest(System.Drawing.Point p)
	{
		return null;
	}
}
