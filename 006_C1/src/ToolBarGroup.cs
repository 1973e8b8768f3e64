/*
 * A toolbar group that accepts draggable items other than ToolBarGroups. Like CollapsibleGroup, it
 * can move children into a hidden overflow list and restore them in their original order. Its
 * style is a fresh Clone of the toolbar style, with vertical margins set per instance. TopMargin
 * and BottomMargin store logical values and, once a style exists, write device-unit margins into
 * it. ApplyStyle2 rebuilds the style on each call and sets the margins unless the group is
 * collapsed to a popup.
 */
using System.Collections.Generic;
using C1.Framework;
using System.Drawing;
using C1.Win.Ribbon;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Linq;
using System.Collections;
using System.Drawing.Imaging;
using System.Windows.Automation;

internal class ToolBarGroup : XRibbonElement
{
	#region Members
	/// <summary>
	/// Children moved out are inserted at the front, so the list keeps their original order for
	/// RestoreOverflowItems.
	/// </summary>
	private List<XRibbonElement> _hiddenElements;
	/// <summary>
	/// Both margins are in logical units and are converted to device units for the ribbon's DPI
	/// whenever written into Style.Margins.
	/// </summary>
	private int _topMargin = 5;
	private int _bottomMargin = 3;
	#endregion
	#region Constructor
	internal ToolBarGroup(IRibbonItem parent) : base(parent)
	{
		IsCompactHost = true;
		SetRefreshSuppressed(true, false);
		_hiddenElements = new List<XRibbonElement>();
	}
	#endregion
	#region Properties
	internal IEnumerable<XRibbonElement> GetOverflowItems()
	{
		return _hiddenElements.Where((x) => x.IsCompactQatItem);
	}
	internal void MoveChildrenToOverflow()
	{
		_hiddenElements.InsertRange(0, Children.Cast<XRibbonElement>());
		Children.Clear();
	}
	internal void MoveLastChildToOverflow()
	{
		// If the last child is not an XRibbonElement, the as cast yields null and nothing moves.
		XRibbonElement element = Children.Last as XRibbonElement;
		if (element != null)
		{
			Children.Remove(element);
			_hiddenElements.Insert(0, element);
		}
	}
	internal void RestoreOverflowItems()
	{
		if (_hiddenElements.Count > 0)
		{
			// Hidden elements are appended after any children still present.
			Children.AddRange(_hiddenElements);
			_hiddenElements.Clear();
		}
	}
	internal int TopMargin
	{
		get
		{
			return _topMargin;
		}
		set
		{
			_topMargin = value;
			// Before the first ApplyStyle2, Style is null, so only the field is stored and
			// ApplyStyle2 applies it later. Once a style exists, top and bottom are rebuilt
			// together from both fields, and left and right are kept.
			if (Style != null)
			{
				Thickness m = Style.Margins;
				Style.Margins = new Thickness(m.Left, ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_topMargin), m.Right, ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_bottomMargin));
				RefreshIfVisible();
			}
		}
	}
	internal int BottomMargin
	{
		get
		{
			return _bottomMargin;
		}
		set
		{
			_bottomMargin = value;
			// Same update as TopMargin, so both margins always stay in step with their fields.
			if (Style != null)
			{
				Thickness m = Style.Margins;
				Style.Margins = new Thickness(m.Left, ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_topMargin), m.Right, ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_bottomMargin));
				RefreshIfVisible();
			}
		}
	}
	#endregion
	#region Overrides
	internal override bool IsTrackBar
	{
		get
		{
			return true;
		}
	}
	public override bool CanAcceptDrop(XRibbonElement e)
	{
		// The check on ToolBarGroup keeps toolbar groups from nesting.
		return e.IsDraggable && !(e is ToolBarGroup);
	}
	/// <summary>
	/// In design mode the point is shifted into this element's coordinates and XRibbonElement
	/// children are tested last first, so later children win where they overlap.
	/// </summary>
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
		// Margin edits here and in the margin properties go to this cloned style object, not the
		// one returned by styleSet.
		Style = styleSet[XCommonStyles.ToolBar].Clone();
		// When collapsed to a popup, the cloned style's margins are kept. Otherwise left and right
		// become zero and top and bottom come from the fields.
		if (!IsCollapsedToPopup)
		{
			Style.Margins = new Thickness(0, ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_topMargin), 0, ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(_bottomMargin));
		}
		base.ApplyStyle2(styleSet);
	}
	protected override void OnStateChanged(ElementFlags oldFlags)
	{
		base.OnStateChanged(oldFlags);
		// UpdateHotState runs only when hover starts or ends, compared with the old mouse-over
		// flag.
		if (IsHot ^ ((oldFlags & ElementFlags.IsMouseOver) == ElementFlags.IsMouseOver))
		{
			UpdateHotState();
		}
	}
	#endregion
}
