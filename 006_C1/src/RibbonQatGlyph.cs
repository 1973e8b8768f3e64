/*
 * Keeps track of the RibbonQat whose item is selected in the designer and paints
 * ImageUtil.GroupGlyph over the area given by GetQatGrip. ResolveQat updates a pending QAT and
 * calls MarkActivity on change. ApplyQat then swaps it in, recomputing the bounds and invalidating
 * the old and new rectangles.
 */
using System.Drawing;
using System.Windows.Forms.Design.Behavior;

using C1.Win.Ribbon;

internal class RibbonQatGlyph : Glyph
{
	private RibbonDesignHelper helper;
	private C1.Win.Ribbon.RibbonQat pendingQat;
	private C1.Win.Ribbon.RibbonQat currentQat;
	private System.Drawing.Rectangle bounds;

	/// <summary>
	/// Puts itself in the helper's GroupGlyph slot.
	/// </summary>
	public RibbonQatGlyph(RibbonDesignHelper helper) : base(null)
	{
		this.helper = helper;
		this.helper.GroupGlyph = this;
		bounds = System.Drawing.Rectangle.Empty;
	}

	internal C1.Win.Ribbon.RibbonQat Qat
	{
		get
		{
			return currentQat;
		}
	}

	public override System.Drawing.Rectangle Bounds
	{
		get { return bounds; }
	}

	internal void ResolveQat()
	{
		IRibbonItem owner = null;
		// The QAT may be the selected item's owner or its grandparent owner; otherwise pending
		// becomes null, so the cast is always valid.
		if (helper.SelectedItem != null && helper.DesignState == DesignStateKind.Item)
		{
			owner = helper.SelectedItem.Owner;
			if (owner != null && !(owner is RibbonQat))
			{
				owner = owner.Owner;
				if (!(owner is RibbonQat))
				{
					owner = null;
				}
			}
		}

		if (owner != pendingQat)
		{
			pendingQat = (RibbonQat)owner;
			helper.MarkActivity();
		}
	}

	internal void ApplyQat()
	{
		if (pendingQat != currentQat)
		{
			RibbonQat oldQat = currentQat;
			currentQat = pendingQat;
			// The old bounds must be invalidated while they still hold the previous rectangle.
			if (oldQat != null)
			{
				helper.InvalidateRect(bounds);
			}
			if (currentQat == null)
			{
				bounds = Rectangle.Empty;
			}
			else
			{
				bounds = helper.GetQatGrip(currentQat, true);
				helper.InvalidateRect(bounds);
			}
		}
	}
	public override void Paint(System.Windows.Forms.PaintEventArgs e)
	{
		if (helper.IsSuspended == false)
		{
			Rectangle glyphBounds = bounds;
			if (currentQat != null && glyphBounds.IntersectsWith(e.ClipRectangle))
			{
				e.Graphics.DrawImage(ImageUtil.GroupGlyph, glyphBounds);
			}
		}
	}

	/// <summary>
	/// A null cursor leaves all mouse input to other glyphs.
	/// </summary>
	public override System.Windows.Forms.Cursor GetHitTest(System.Drawing.Point p)
	{
		return null;
	}
}
