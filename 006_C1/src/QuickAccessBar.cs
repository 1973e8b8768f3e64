/*
 * A bar that cannot be dragged itself and accepts any draggable element except a ToolBarGroup. It
 * styles itself as the top toolbar with a DPI-scaled fixed height, and in design mode it does its
 * own child hit testing.
 */
using C1.Win.Ribbon;
using C1.Framework;
using System.Drawing;

internal class QuickAccessBar : XRibbonElement
{
	#region Constructors
	internal QuickAccessBar(IRibbonItem qat)
		: base(qat)
	{
	}
	#endregion
	#region Overrides
	public override bool IsDraggable
	{
		get
		{
			return false;
		}
	}
	/// <summary>
	/// ToolBarGroups are refused, so they cannot be dropped onto this bar.
	/// </summary>
	public override bool CanAcceptDrop(XRibbonElement element)
	{
		return element.IsDraggable && !(element is ToolBarGroup);
	}
	public override Element HitTest(Point p)
	{
		if (!IsInDesignMode())
		{
			return base.HitTest(p);
		}
		if (!Visible)
		{
			return null;
		}
		p.Offset(-Bounds.X, -Bounds.Y);
		for (int i = Children.Count - 1; i >= 0; i--)
		{
			Element c = Children[i];
			if (c is XRibbonElement)
			{
				Element r = c.HitTest(p);
				if (r != null)
				{
					return r;
				}
			}
		}
		return null;
	}
	internal override void ApplyStyle2(XStyleSet styleSet)
	{
		Style = styleSet[XRibbonStyles.TopToolBar];
		// The QAT item height constant is converted from logical to device units for the ribbon's
		// DPI; Style and Height are both set before the base call.
		Height = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(styleSet.RibbonStyle.ConstSet[StyleConst.QatItemHeight]);
		base.ApplyStyle2(styleSet);
	}
	protected override void OnStateChanged(ElementFlags oldFlags)
	{
		base.OnStateChanged(oldFlags);
		if (IsHot ^ ((oldFlags & ElementFlags.IsMouseOver) == ElementFlags.IsMouseOver))
		{
			UpdateHotState();
		}
	}
	#endregion
	/// <summary>
	/// True only when the bar is visible and has at least one child.
	/// </summary>
	internal bool Clicked
	{
		get
		{
			return Visible && Children.Count > 0;
		}
	}
}
