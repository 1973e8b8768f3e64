/*
 * Implements the clickable main part of a ribbon split button, passing its hover, press and click
 * states to the owning XRibbonSplitButton and exposing it to accessibility clients. The mouse
 * handlers use _mouseDown to track a left press that began on the element. A click fires only if
 * that press is released with the cursor still over the element. Right-button presses and releases
 * are sent to the owner's BeginPress and CompleteClick instead. OnStateChanged copies Hot and
 * Pressed changes onto the owner and clears hover on the owner's sibling items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Automation.Provider;
using System.Windows.Automation;
using C1.Framework;
using C1.Win.Ribbon;

internal class SplitButtonElement : ButtonElement, IAccessibleItem
{
	private XRibbonSplitButton _owner;
	private FloatieAccessibleObject _accObject;
	/// <summary>
	/// Set by a left press on an enabled, hot element and cleared by any left release or lost
	/// capture; OnMouseUp and OnMouseMove act on a press only while it is set.
	/// </summary>
	private bool _mouseDown = false;
	private bool _isDropDownShowing = false;

	internal SplitButtonElement(XRibbonSplitButton owner)
	{
		_owner = owner;
	}


	#region IAccessibleItem Members

	Element IAccessibleItem.Element
	{
		get
		{
			return this;
		}
	}

	AccessibleObject IAccessibleItem.AccessibilityObject
	{
		get
		{
			if (_accObject == null)
				_accObject = new FloatieAccessibleObject(this);
			return _accObject;
		}
	}

	AccessibleRole IAccessibleItem.AccessibilityRole
	{
		get
		{
			return AccessibleRole.SplitButton;
		}
	}

	string IAccessibleItem.Name
	{
		get
		{
			return ((IAccessibleItem)_owner).Name;
		}
	}

	string IAccessibleItem.Value
	{
		get
		{
			return string.Empty;
		}
		set
		{
			//do nothing
		}
	}

	AccessibleStates IAccessibleItem.AccessibilityStates
	{
		get
		{
			return ((IAccessibleItem)_owner).AccessibilityStates;
		}
	}

	ArrayList IAccessibleItem.ChildAccessibles
	{
		get
		{
			return null;
		}
	}

	string IAccessibleItem.HelpText
	{
		get
		{
			return "Press";
		}
	}

	void IAccessibleItem.Invoke2()
	{
		// Accessibility invoke does nothing while the element is disabled or hidden.
		if (IsEnabled && IsVisible)
		{
			PerformClick();
		}
	}

	void IAccessibleItem.Select()
	{
		//nop
	}

	#endregion

	internal bool MouseDown
	{
		get
		{
			return _mouseDown;
		}
	}

	internal bool Highlighted
	{
		get
		{
			return _isDropDownShowing;
		}
		set
		{
			// The owner is invalidated only when the value actually changes, so repeated sets with
			// the same value cause no repaint.
			if (value != _isDropDownShowing)
			{
				_isDropDownShowing = value;
				_owner.Invalidate();
			}
		}
	}


	/// <summary>
	/// Click event handler.
	/// </summary>
	protected override void OnClick()
	{
		_owner.RaiseClick();
	}

	/// <summary>
	/// State changed event handler.
	/// </summary>
	/// <param name="oldState"></param>
	protected override void OnStateChanged(ElementFlags oldState)
	{
		base.OnStateChanged(oldState);

		// A detached element gets only the base state handling, and the owner and siblings are
		// left untouched.
		if (this.Parent == null)
			return;

		//Hot == true
		if ((this.IsHot && (((int) oldState) & (int) ElementFlags.Hot) != (int) ElementFlags.Hot ) ||
			(!this.IsHot && (((int) oldState) & (int) ElementFlags.Hot) == (int) ElementFlags.Hot ) )
		{
			// This branch runs when the Hot bit of oldState differs from IsHot. For example,
			// oldState without Hot and IsHot now true lands here. A Pressed change is examined
			// only when Hot did not change.
			if (this.IsHot)
				_owner.IsHot = true;
			else
			{
				// Leaving the main part keeps the owner hot while its dropdown part is still hot,
				// so moving between the two halves keeps the button highlighted.
				if ( ! _owner.DropDown.IsHot ) 
					_owner.IsHot = false;
			}

			_owner.UpdateHotState();

			if (this.IsHot)
			{
				// Clears hover on the other items in the owner's parent so only this item shows as
				// hot; the owner itself is skipped by the ele != _owner check.
				foreach (Element ele in _owner.Parent.Children)
				{
					if (ele is XRibbonButton)
						((XRibbonButton)ele).InternalButton.IsHot = false;
					else if (ele is XRibbonDropDownBase)
					{
						if (ele != _owner)
						{
							((XRibbonDropDownBase)ele).DropDown.IsHot = false;
							if (ele is XRibbonSplitButton)
								((XRibbonSplitButton)ele).SplitButton.IsHot = false;
						}
					}
					else if (ele is CollapsibleGroup)
					{
						foreach (XRibbonToggleButton toggleButton in ((CollapsibleGroup)ele).Children)
							toggleButton.InternalButton.IsHot = false;
					}
				}
			}
		}
		//Pressed == true
		else if ((this.IsPressed && (((int) oldState) & (int)ElementFlags.Pressed) != (int)ElementFlags.Pressed ) ||
			(!this.IsPressed && (((int) oldState) & (int)ElementFlags.Pressed) == (int)ElementFlags.Pressed ) )
		{
			// Copy the press onto the owner before notifying it, so OnPressedChanged sees the new
			// value.
			_owner.IsPressed = this.IsPressed;
			_owner.OnPressedChanged();
		}
	}

	/// <summary>
	/// MouseDown event handler.
	/// </summary>
	/// <param name="e"></param>
	public override void OnMouseDown(MouseEventArgs e)
	{
		//1.  if the item is enabled then delegate to default behavior

		if (this.IsEnabled && this.IsHot)
		{
			if (e.Button == MouseButtons.Left)
			{
				_owner.FocusNativeTextBox();
				_mouseDown = true;
			}

			// Base press handling runs only for enabled, hot elements, but a right press still
			// reaches BeginPress below regardless of those checks.
			base.OnMouseDown(e);
		}

		//2. show context menu
		if (e.Button == MouseButtons.Right)
			_owner.BeginPress(e);
	}

	/// <summary>
	/// MouseUp event handler.
	/// </summary>
	/// <param name="e"></param>
	public override void OnMouseUp(MouseEventArgs e)
	{
		// if the item is disabled then set Hot to parent element and return
		// otherwise delegate to the default behavior
		if (!this.IsEnabled)
		{
			// A disabled element passes hover to the nearest enabled ancestor; if none is found,
			// nothing becomes hot.
			Element parent = RibbonUtil.GetEnabledParent(this);

			if (parent != null)
				parent.IsHot = true;
		}
		else
		{
			if (this.IsHot && this.IsPressed && e.Button == MouseButtons.Left && _mouseDown)
			{
				// Releasing outside the element cancels the click, but the pressed state is still
				// cleared.
				if (RibbonUtil.IsCursorOverElement(this))
					this.OnClick();	

				this.IsPressed = false;
			}
		}

		if (e.Button == MouseButtons.Left)
		{
			// Every left release resets the press, and the return means only right releases reach
			// CompleteClick.
			_mouseDown = false;
			return;
		}

		if (e.Button == MouseButtons.Right)
			_owner.CompleteClick(e);
	}

	/// <summary>
	/// MouseLostCapture event handler.
	/// </summary>
	/// <param name="e"></param>
	public override void OnMouseLostCapture(MouseEventArgs e)
	{
		// Losing capture during a press clears the pressed look without clicking.
		if (this.IsPressed && _mouseDown)
			this.IsPressed = false;
		_mouseDown = false;
	}

	/// <summary>
	/// MouseMove event handler.
	/// </summary>
	/// <param name="evt"></param>
	public override void OnMouseMove(MouseEventArgs evt)
	{
		base.OnMouseMove (evt);
		if (_mouseDown)
		{
			bool base_isinbounds = RibbonUtil.IsCursorOverElement(this);
			// While a left press is held, hot and pressed follow the cursor: moving off clears
			// both, and moving back sets both again.
			this.IsHot = this.IsPressed = base_isinbounds;

		}
	}

	/// <summary>
	/// MouseLeaveHover event handler.
	/// </summary>
	/// <param name="e"></param>
	public override void OnMouseLeaveHover(EventArgs e)
	{
		this.IsPressed = false;
	}

	/// <summary>
	/// OnLostFocus event handler.
	/// </summary>
	/// <param name="e"></param>
	public override void OnLostFocus(EventArgs e)
	{
		this.RaiseLostFocus(e);
		this.IsHot = false;
	}

	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override string UiaName
	{
		get
		{
			// Falls back to the ribbon item's Name when the base name is null or empty.
			if ( String.IsNullOrEmpty(base.UiaName) )
				return _owner.RibbonItem.Name;

			return base.UiaName;
		}
	}		
}
