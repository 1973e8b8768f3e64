/*
 * Tracks which RibbonBottomToolBar, if any, owns the designer's selected item, and draws
 * ImageUtil.GroupGlyph over that toolbar's grip rectangle. ResolveBottomToolBar works out a
 * pending toolbar from the helper's selection and calls MarkActivity when it changes.
 * ApplyBottomToolBar later makes that pending toolbar current, recomputes the bounds and
 * invalidates both the old and new areas. Paint and Bounds read only the current state, so a
 * change shows only after Apply runs.
 */
using System.Drawing;
using System.Windows.Forms.Design.Behavior;

using C1.Win.Ribbon;

internal class RibbonBottomToolBarGlyph : Glyph
{
	private RibbonDesignHelper helper;
	private C1.Win.Ribbon.RibbonBottomToolBar pendingToolBar;
	private C1.Win.Ribbon.RibbonBottomToolBar currentToolBar;
	private System.Drawing.Rectangle bounds;

	/// <summary>
	/// Registers itself as the helper's ContainerGlyph; bounds stay empty until a toolbar is
	/// applied.
	/// </summary>
	public RibbonBottomToolBarGlyph(RibbonDesignHelper helper) : base(null)
	{
		this.helper = helper;
		this.helper.ContainerGlyph = this;
		bounds = System.Drawing.Rectangle.Empty;
	}

	internal C1.Win.Ribbon.RibbonBottomToolBar BottomToolBar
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

	internal void ResolveBottomToolBar()
	{
		IRibbonItem owner = null;
		// Only the direct owner or the owner's owner counts. A deeper owner, or any design state
		// other than Item, gives null, which is why the cast below always holds.
		if (helper.SelectedItem != null && helper.DesignState == DesignStateKind.Item)
		{
			owner = helper.SelectedItem.Owner;
			if (owner != null && !(owner is RibbonBottomToolBar))
			{
				owner = owner.Owner;
				if (!(owner is RibbonBottomToolBar))
				{
					owner = null;
				}
			}
		}

		if (owner != pendingToolBar)
		{
			pendingToolBar = (RibbonBottomToolBar)owner;
			helper.MarkActivity();
		}
	}

	internal void ApplyBottomToolBar()
	{
		if (pendingToolBar != currentToolBar)
		{
			RibbonBottomToolBar oldToolBar = currentToolBar;
			currentToolBar = pendingToolBar;
			// The old rectangle is invalidated before bounds is overwritten, otherwise the
			// previous image would stay on screen.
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
				bounds = helper.GetBottomToolBarGrip(currentToolBar, true);
				helper.InvalidateRect(bounds);
			}
		}
	}
	public override void Paint(System.Windows.Forms.PaintEventArgs e)
	{
		if (helper.IsSuspended == false)
		{
			Rectangle glyphBounds = bounds;
			if (currentToolBar != null && glyphBounds.IntersectsWith(e.ClipRectangle))
			{
				e.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphBounds);
			}
		}
	}

	/// <summary>
	/// Returning null means the glyph never claims the pointer, so it only paints.
	/// </summary>
	public override System.Windows.Forms.Cursor GetHitTest(System.Drawing.Point p)
	{
		return null;
	}
}
