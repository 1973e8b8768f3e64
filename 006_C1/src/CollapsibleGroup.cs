/*
 * Hosts ribbon child elements and can move some of them into a private hidden list, then put them
 * back in their original order. Children taken from the end are inserted at the front of the
 * hidden list, so repeated moves keep the order the children had. RestoreOverflowItems appends
 * them after whatever children remain. In design mode, hit testing walks the children by hand.
 * Orientation and style depend on whether the group sits in a menu or on a toolbar-like host.
 */
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using C1.Win.Ribbon;
using System.Drawing;
using System.Collections;
using C1.Framework;
using C1.Win.Ribbon.Design;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Automation;

internal class CollapsibleGroup : XRibbonElement
{
	#region Members
	/// <summary>
	/// Holds children removed by the overflow methods, in their original relative order, until
	/// RestoreOverflowItems empties it.
	/// </summary>
	private List<XRibbonElement> _hiddenElements;
	private bool _isCollapsed = false;
	#endregion
	#region Constructor
	internal CollapsibleGroup(IRibbonItem parent)
		: base(parent)
	{
		// Groups start collapsed, overriding the field initializer above.
		_isCollapsed = true;
		IsCompactHost = true;
		SetRefreshSuppressed(true, false);
		_hiddenElements = new List<XRibbonElement>();
	}
	#endregion
	#region Properties
	internal bool IsCollapsed
	{
		get
		{
			return _isCollapsed;
		}
		set
		{
			_isCollapsed = value;
		}
	}
	#endregion
	#region Internal methods
	/// <summary>
	/// The Where query is lazy, so it reflects the hidden list when it is enumerated, not when this
	/// method is called.
	/// </summary>
	internal IEnumerable<XRibbonElement> GetOverflowItems()
	{
		return _hiddenElements.Where((x) => x.IsCompactQatItem);
	}
	internal void MoveChildrenToOverflow()
	{
		// Inserting at index 0 keeps elements hidden by earlier calls after these children.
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
			// Example: with children A,B,C, two calls hide C then B, giving a hidden list of B,C,
			// so a restore yields A,B,C again.
			_hiddenElements.Insert(0, element);
		}
	}
	internal void RestoreOverflowItems()
	{
		if (_hiddenElements.Count > 0)
		{
			Children.AddRange(_hiddenElements);
			_hiddenElements.Clear();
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
		return e is XRibbonToggleButton;
	}
	/// <summary>
	/// Outside design mode the base hit test is used. In design mode the point is shifted into this
	/// element's coordinates and only XRibbonElement children are tested, last child first, so
	/// later children win where they overlap.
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
		base.ApplyStyle2(styleSet);
		// Menu hosts stack children vertically. Toolbar, bar-host or popup placement lays them out
		// horizontally. Anywhere else the base style stays.
		if (IsInMenuContext || IsInApplicationMenu || IsInsideApplicationPanel)
		{
			Orientation = Orientation.Vertical;
			Style = styleSet[XCommonStyles.DropDownToggleGroup];
		}
		else if (IsInToolBar || IsInBarHost || IsCollapsedToPopup)
		{
			Orientation = Orientation.Horizontal;
			Style = styleSet[XCommonStyles.SpreadContents];
		}
	}
	protected override void OnStateChanged(ElementFlags oldFlags)
	{
		base.OnStateChanged(oldFlags);
		// The XOR is true only when IsHot differs from the old mouse-over flag, so UpdateHotState
		// runs only when hover starts or ends.
		if (IsHot ^ ((oldFlags & ElementFlags.IsMouseOver) == ElementFlags.IsMouseOver))
		{
			UpdateHotState();
		}
	}
	#endregion
}
