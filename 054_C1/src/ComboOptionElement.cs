/*
 * Builds one option row of a combo box drop-down: an OptionButton that holds a row panel with a
 * text element. The element takes its look from either style path, and it passes clicks on to its
 * InputOption. ApplyStyles sets IsClickPending, which UpdateInnerTextColor reads: the fore brush
 * is copied only after themed styling. OptionButton reports its hot and pressed state back to this
 * element.
 */
using C1.Framework;
using C1.Win.BrataRel;

internal class ComboOptionElement : XInputElement
{
	internal ComboOptionElement(InputOption component)
		: base(component)
	{
	}

	/// <summary>
	/// The element itself cannot take focus. The visible tree, built here, is inner button, then
	/// row cell, then text.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		base.Focusable = false;
		this.inner = new OptionButton(this);
		this.innerCell = new RowPanel();
		this.text = new TextElement();
		this.text.Text = string.Empty;
		this.inner.Children.Add(this.innerCell);
		this.innerCell.Children.Add(this.text);
		this.Children.Add(this.inner);
	}

	internal string OptionText
	{
		get
		{
			return this.text.Text;
		}
		set
		{
			this.text.Text = value;
		}
	}

	/// <summary>
	/// Null when the option's owner is not an InputComboBox.
	/// </summary>
	internal ComboBoxInputElement OwnerDropDownState
	{
		get
		{
			InputComboBox inputComboBox = base.InputComponent.Owner as InputComboBox;
			if (inputComboBox != null)
			{
				return inputComboBox.ComboElement;
			}
			return null;
		}
	}

	protected override bool UpdateStyle(DynamicStyle ds, Element te)
	{
		InputStyle inputStyle = ((InputPanelStyles)ds.Owner).InputStyle;
		StyleColorSet colorSet = inputStyle.ColorSet;
		string text = ds.Name;
		// Hot highlighting follows the inner button's state. When it is not hot, the base style
		// stays unchanged.
		if (text == "OptionElement")
		{
			if (this.inner.IsHot)
			{
				ds.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.MenuHot);
			}
			return true;
		}
		if (text != "OptionText")
		{
			return false;
		}
		// Priority is disabled, then hot, then normal. The hot and normal colors go through the
		// component's ResolveForeColor, while the disabled color does not.
		if (!base.IsEnabled)
		{
			ds.ForeColor = colorSet[StyleColor.MenuDisabledText];
			return true;
		}
		if (base.IsHot)
		{
			ds.ForeColor = InputComponent.Style.ResolveForeColor(colorSet[StyleColor.MenuHotText]);
			return true;
		}
		ds.ForeColor = InputComponent.Style.ResolveForeColor(colorSet[StyleColor.MenuText]);
		return true;
	}

	internal override void ApplyStyles(InputPanelStyles styles)
	{
		if (!this.IsClickPending)
		{
			this.IsClickPending = true;
		}
		this.ApplyComponentSize();
		InputStyleAdapter styleAdapter = InputComponent.Style;

		base.Style = styles[XCoreStyles.DropDownItem];
		this.inner.Style = styles[XElementStyles.OptionElement];
		this.innerCell.Style = styles[XCoreStyles.TextCell];
		this.text.Style = styleAdapter.ApplyFontOverrides(styles[XElementStyles.OptionText], false);
	}

	internal override void ApplyStyles(StyleHost.StyleSet styles)
	{
		if (this.IsClickPending)
		{
			this.IsClickPending = false;
		}
		this.ApplyComponentSize();
		InputStyleAdapter styleAdapter = InputComponent.Style;

		base.Style = styleAdapter.ApplyToAllStates(styles[ComboBoxStyles.OptionOuter]);
		this.inner.Style = styles[ComboBoxStyles.OptionElement];
		this.innerCell.Style = styles[ComboBoxStyles.OptionTextCell];
		this.text.Style = styleAdapter.ApplyToAllStates(styles[ComboBoxStyles.OptionText]);
		this.UpdateInnerTextColor();
	}

	internal override void OnHotChanged()
	{
		base.OnHotChanged();
		this.UpdateInnerTextColor();
	}

	/// <summary>
	/// A read-only combo skips the base click handling, but the option's Click event is raised in
	/// every case.
	/// </summary>
	internal override void OnClick()
	{
		if (!this.OwnerDropDownState.ReadOnly)
		{
			base.OnClick();
		}
		this.OptionComponent.RaiseClick(true);
	}

	private InputOption OptionComponent
	{
		get
		{
			return (InputOption)base.InputComponent;
		}
	}

	/// <summary>
	/// Sets hover state while InMouseMove is forced to true on the host popup. The popup's
	/// previous value is restored afterwards, so a programmatic hover change cannot leave the flag
	/// set.
	/// </summary>
	internal void SetHot(bool hot)
	{
		bool flag = false;
		if (this.HostPopup != null)
		{
			flag = this.HostPopup.InMouseMove;
			this.HostPopup.InMouseMove = true;
		}
		// Clearing hot also clears pressed, so a row that loses its highlight cannot stay drawn as
		// pressed.
		if (hot)
		{
			this.inner.IsHot = true;
		}
		else
		{
			this.inner.IsPressed = false;
			this.inner.IsHot = false;
		}
		if (this.HostPopup != null)
		{
			this.HostPopup.InMouseMove = flag;
		}
	}

	/// <summary>
	/// Themed path only. The text gets the inner style's hot or normal fore brush, and only when
	/// the two brushes differ.
	/// </summary>
	private void UpdateInnerTextColor()
	{
		if (!this.IsClickPending)
		{
			Style style = this.inner.Style;
			if (style != null && style.Hot != null && style.ForeBrush != style.Hot.ForeBrush)
			{
				this.text.Style.ForeBrush = (base.IsHot ? style.Hot.ForeBrush : style.ForeBrush);
			}
		}
	}

	private OptionButton inner;

	private RowPanel innerCell;

	private TextElement text;
}
