/*
 * Shows a separator line as one inner row panel inside a non-focusable element. The element is
 * styled in one of two ways depending on IsTransientPopupActive. In popup mode it uses menu item
 * separator styling with a fixed height and a width of -1. Otherwise it uses the inline separator
 * style. Clicks are forwarded to the owning component.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class SeparatorElement : XInputElement
{
	#region Element & event handlers

	private RowPanel _xe;

	internal SeparatorElement(InputSeparator owner)
		: base(owner)
	{
	}

	protected override void Initialize()
	{
		base.Initialize();
		// The separator never takes focus.
		this.Focusable = false;
		_xe = new RowPanel();
		Children.Add(_xe);
	}

	internal override int ElementHeight
	{
		// A result of -1 means the inner panel sizes itself automatically.
		get { return _xe.AutoHeight ? -1 : _xe.Height; }
		set { _xe.Height = value; }
	}

	internal override int ElementWidth
	{
		get { return _xe.AutoWidth ? -1 : _xe.Width; }
		set { _xe.Width = value; }
	}

	internal override Element LayoutElement
	{
		get { return _xe; }
	}

	#endregion

	#region Styles & Appearance

	internal override void ApplyStyles(InputPanelStyles ass)
	{
		ApplyComponentSize();

		InputStyle ist = ass.InputStyle;
		InputStyleAdapter xsm = InputComponent.Style;

		if (IsTransientPopupActive)
		{
			Style = ass[XCoreStyles.SpreadContents];
			_xe.Style = ass[XMenuStyles.ItemSeparator];
			// In popup mode the height is fixed at 3, scaled by the panel zoom.
			Height = ass.ApplyZoom(3);
			Width = -1;
		}
		else
		{
			Style = xsm.ApplyElementStyle(this, ass[XCoreStyles.MiddleAlignedContents]);
			_xe.Style = ass[XElementStyles.InputSeparator];
		}
	}

	internal override void ApplyStyles(StyleHost.StyleSet iss)
	{
		ApplyComponentSize();

		InputStyleAdapter xsm = InputComponent.Style;

		if (IsTransientPopupActive)
		{
			Style = iss[CoreStyles.OuterElement];
			_xe.Style = iss[MenuStyles.ItemSeparator];
			// In this style source, the popup height comes from the separator's back image height.
			Height = _xe.Style.BackImage.Height;
			Width = -1;
		}
		else
		{
			Style = xsm.ApplyToAllStates(iss[CoreStyles.CenterAlignedElement]);
			_xe.Style = iss[CoreStyles.InputSeparator];
			GetPaddedStyle();
		}
	}

	#endregion

	#region Click handling

	public override void OnClick(EventArgs e)
	{
		// Clicking the separator raises the component's click event.
		InputComponent.RaiseClick(true);
	}

	#endregion
}
