/*
 * Clickable panel inside a ComboOptionElement. It runs the option's click on a left-button release
 * and copies its own hot and pressed state changes to that element. A mouse entry within 1,500,000
 * ticks (150 ms) of the combo box's LastInputTime is ignored, so a row that slides under a still
 * pointer, for example while the list is moved with keys, does not become hot.
 */
using System;
using System.Windows.Forms;

using C1.Framework;

internal class OptionButton : InputComponentPanel
{
	internal OptionButton(ComboOptionElement optElement)
		: base(optElement.InputComponent)
	{
		this.parent = optElement;
	}

	internal ComboOptionElement OptionElement
	{
		get
		{
			return this.parent;
		}
	}

	protected override void ExecuteAction()
	{
		if (this.IsClickable())
		{
			this.parent.OnClick();
		}
	}

	public override void OnMouseUp(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			this.ExecuteAction();
			base.IsPressed = false;
		}
	}

	public override void OnMouseEnter(EventArgs e)
	{
		ComboBoxInputElement comboBox = this.parent.OwnerDropDownState;
		if (comboBox != null)
		{
			if (DateTime.UtcNow.Ticks - comboBox.LastInputTime < 1500000L)
			{
				return;
			}
		}
		base.OnMouseEnter(e);
	}

	protected override void OnStateChanged(Element.ElementFlags oldState)
	{
		base.OnStateChanged(oldState);
		if (this.parent != null)
		{
			if (base.IsPressed != ((oldState & Element.ElementFlags.Pressed) == Element.ElementFlags.Pressed))
			{
				this.parent.IsPressed = base.IsPressed;
				this.parent.OnPressedChanged();
			}
			if (base.IsHot != ((oldState & Element.ElementFlags.Hot) == Element.ElementFlags.Hot))
			{
				this.parent.IsHot = base.IsHot;
				this.parent.OnHotChanged();
			}
		}
	}

	private ComboOptionElement parent;
}
