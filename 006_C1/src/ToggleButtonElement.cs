/*
 * The inner button of an XRibbonToggleButton. It draws no checkbox image and forwards clicks,
 * checked changes, and pressed and hot state to its parent toggle. A left press taken while hot
 * sets _mouseDown; mouse moves then track whether the cursor is still over the element, and a left
 * release over it raises the click. When it turns hot, neighbouring buttons lose their hot state
 * so only one stays highlighted. Right-button presses and releases go to the parent's BeginPress
 * and CompleteClick.
 */
using C1.Framework;
using C1.Win.Ribbon;
using System.Windows.Forms;
using System.Drawing;

internal class ToggleButtonElement : CheckButtonElement
{
	#region Members
	/// <summary>
	/// Set by a left press taken while enabled and hot. It is cleared by a left release or by
	/// losing capture.
	/// </summary>
	bool _mouseDown = false;
	#endregion
	#region Overrides
	public override Image GetCheckboxImage(System.Windows.Forms.VisualStyles.CheckBoxState state)
	{
		return null;
	}
	protected override Image GetCheckboxImage()
	{
		return null;
	}
	/// <summary>
	/// Clicks are raised on the parent toggle button; if Parent is not an XRibbonToggleButton, the
	/// cast throws.
	/// </summary>
	protected override void OnClick()
	{
		((XRibbonToggleButton)Parent).RaiseClick();
	}
	protected override void OnCheckedChanged()
	{
		((XRibbonToggleButton)Parent).OnCheckedChanged();
	}
	public override void OnMouseLeaveHover(System.EventArgs e)
	{
		IsPressed = false;
	}
	public override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (_mouseDown)
		{
			var mouse = RibbonUtil.IsCursorOverElement(this);
			// Dragging off the element shows it unpressed and not hot, and dragging back restores
			// both.
			IsHot = IsPressed = mouse;
		}
	}
	protected override void OnStateChanged(ElementFlags oldFlags)
	{
		base.OnStateChanged(oldFlags);
		XRibbonToggleButton parent = (XRibbonToggleButton)Parent;
		// The parent is updated only when the pressed state actually changed, compared with the
		// old flag.
		if (IsPressed ^ ((oldFlags & ElementFlags.IsPressed) == ElementFlags.IsPressed))
		{
			parent.IsPressed = IsPressed;
			parent.OnPressedChanged();
		}
		if (IsHot ^ ((oldFlags & ElementFlags.IsMouseOver) == ElementFlags.IsMouseOver))
		{
			parent.IsHot = IsHot;
			parent.UpdateHotState();
			if (IsHot)
			{
				// When the parent toggle sits inside a CollapsibleGroup, siblings are taken from
				// the group's parent, so toggles in neighbouring groups are reached too.
				Element parentElement = parent.Parent;
				if (parentElement is CollapsibleGroup)
				{
					parentElement = parentElement.Parent;
				}
				// Every other button, drop-down, split-button part and toggle in sibling
				// collapsible groups loses its hot state.
				foreach (Element e in parentElement.Children)
				{
					if (e is XRibbonButton)
					{
						if (e != parent)
						{
							((XRibbonButton)e).InternalButton.IsHot = false;
						}
					}
					else if (e is XRibbonDropDownBase)
					{
						((XRibbonDropDownBase)e).DropDown.IsHot = false;
						if (e is XRibbonSplitButton)
						{
							((XRibbonSplitButton)e).SplitButton.IsHot = false;
						}
					}
					else if (e is CollapsibleGroup)
					{
						// The foreach casts each child to XRibbonToggleButton, so any other child
						// type in a collapsible group throws here.
						foreach (XRibbonToggleButton toggle in ((CollapsibleGroup)e).Children)
						{
							if (toggle != parent)
							{
								toggle.InternalButton.IsHot = false;
							}
						}
					}
				}
			}
		}
	}
	public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
	{
		XRibbonToggleButton parent = (XRibbonToggleButton)Parent;
		if (IsEnabled)
		{
			if (IsHot)
			{
				if (e.Button == MouseButtons.Left)
				{
					parent.FocusNativeTextBox();
					_mouseDown = true;
				}
				// Base handling runs only for an enabled, hot element, but a right press reaches
				// the parent whatever the enabled state.
				base.OnMouseDown(e);
			}
		}
		if (e.Button == MouseButtons.Right)
		{
			parent.BeginPress(e);
		}
	}
	public override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
	{
		if (!IsEnabled)
		{
			// A release on a disabled element marks its nearest enabled ancestor hot instead.
			var parent = RibbonUtil.GetEnabledParent(this);
			if (parent != null)
			{
				parent.IsHot = true;
			}
		}
		else if (IsHot && e.Button == MouseButtons.Left && _mouseDown)
		{
			// The click fires only if the cursor is still over the element at release; the pressed
			// state is cleared either way.
			var mouse = RibbonUtil.IsCursorOverElement(this);
			if (mouse)
			{
				OnClick();
			}
			IsPressed = false;
		}
		if (e.Button == MouseButtons.Left)
		{
			_mouseDown = false;
		}
		else if (e.Button == MouseButtons.Right)
		{
			((XRibbonElement)Parent).CompleteClick(e);
		}
	}
	/// <summary>
	/// Losing capture mid-press cancels it without a click.
	/// </summary>
	public override void OnMouseLostCapture(MouseEventArgs e)
	{
		if (_mouseDown)
		{
			IsPressed = false;
			_mouseDown = false;
		}
	}
	#endregion
}
