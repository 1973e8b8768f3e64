/*
 * Presents a progress bar inside an input panel by wrapping a single inner progress-bar element
 * that holds the value, range and size. Value, Minimum and Maximum pass through to that element,
 * and their setters keep Minimum ≤ Value ≤ Maximum as the range changes. The owner is told
 * whenever the value changes. Two ApplyStyles overloads style the outer element, the inner bar and
 * its filled part from one of two style sources. A change in the enabled state triggers a theme
 * reapply so the disabled brushes take effect. Clicks on the bar are forwarded to the owning
 * component.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class ProgressBarInputElement : XInputElement
{
	#region Element & event handlers

	/// <summary>
	/// Inner bar that stores Value, Minimum and Maximum. It is created in Initialize and stays null
	/// before that.
	/// </summary>
	private ProgressBarElement _xpb;
	/// <summary>
	/// Backing value for StepSize, starting at 10. It is not tied to the inner bar's range.
	/// </summary>
	private int _smallChange = 10;

	internal ProgressBarInputElement(InputProgressBar owner)
		: base(owner)
	{
	}

	protected override void Initialize()
	{
		base.Initialize();
		this.Focusable = false;
		// The range starts at 0–100 with the value at 0. Maximum is set before Minimum, so the new
		// range never passes through an inverted state.
		_xpb = new ProgressBarClickArea(this);
		_xpb.Maximum = 100;
		_xpb.Minimum = 0;
		_xpb.Value = 0;
		this.Children.Add(_xpb);
	}

	private new InputProgressBar Owner
	{
		get { return (InputProgressBar)InputComponent; }
	}

	internal int Value
	{
		get { return _xpb.Value; }
		set
		{
			// Assigning the current value does nothing, so the owner is not notified without a
			// real change.
			if (_xpb.Value != value)
			{
				// Check constraints
				if (value < _xpb.Minimum)
					InputUtil.ConstraintGE(value, _xpb.Minimum, "InputProgressBar.Value");
				if (value > _xpb.Maximum)
					InputUtil.ConstraintLE(value, _xpb.Maximum, "InputProgressBar.Value");

				// Change value
				_xpb.Value = value;
				// The owner is notified only after the inner bar holds the new value.
				Owner.OnValueChanged();
			}
		}
	}

	internal int Minimum
	{
		get { return _xpb.Minimum; }
		// Raising the minimum above the maximum first lifts the maximum, then clamps the value up
		// through the Value setter. For example, with range 0–100 and value 50, setting 150 makes
		// Maximum 150, Minimum 150 and Value 150.
		set
		{
			if (_xpb.Minimum != value)
			{
				// Adjust other values
				if (_xpb.Maximum < value)
					Maximum = value;

				// Change min
				_xpb.Minimum = value;

				// Adjust value
				if (_xpb.Value < value)
					Value = value;
			}
		}
	}

	internal int Maximum
	{
		get { return _xpb.Maximum; }
		// Lowering the maximum below the minimum first drops the minimum, then clamps the value
		// down. For example, with range 20–100 and value 30, setting 10 makes Minimum 10, Maximum
		// 10 and Value 10, which notifies the owner.
		set
		{
			if (_xpb.Maximum != value)
			{
				// Adjust other values
				if (_xpb.Minimum > value)
					Minimum = value;

				// Change max
				_xpb.Maximum = value;

				// Adjust value
				if (_xpb.Value > value)
					Value = value;
			}
		}
	}

	internal int StepSize
	{
		get { return _smallChange; }
		set { _smallChange = value; }
	}

	internal override int ElementHeight
	{
		// A result of -1 means the bar sizes itself automatically rather than using a fixed
		// height.
		get { return _xpb.AutoHeight ? -1 : _xpb.Height; }
		set { _xpb.Height = value; }
	}

	internal override int ElementWidth
	{
		get { return _xpb.AutoWidth ? -1 : _xpb.Width; }
		set { _xpb.Width = value; }
	}

	internal override Element LayoutElement
	{
		get { return _xpb; }
	}

	/// <summary>
	/// Returns true only for the two progress-bar style names it fills in. Any other name returns
	/// false.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element e)
	{
		InputStyle ist = ((InputPanelStyles)style.Owner).InputStyle;
		StyleColorSet cs = ist.ColorSet;

		switch (style.Name)
		{
			#region ProgressBarInner

			case "ProgressBarInner":
				style.Border = new Thickness(1);
				if (IsEnabled)
				{
					style.BorderBrush = cs.GetBrush(StyleColor.ProgressBarBorder);
					style.BackBrushProvider = cs.GetBrushProvider(StyleColor.BoxBackground);
				}
				else
				{
					style.BorderBrush = cs.GetBrush(StyleColor.ProgressBarDisabledBorder);
					style.BackBrushProvider = cs.GetBrushProvider(StyleColor.BoxDisabledBackground);
				}
				return true;

			#endregion

			#region ProgressBarProgress

			case "ProgressBarProgress":
				if (IsEnabled)
					style.BackBrushProvider = ist.BrushSet
						.GetBrushProvider(StyleBrush.ProgressBar);
				else
					style.BackBrushProvider = ist.BrushSet
						.GetBrushProvider(StyleBrush.ProgressBarDisabled);
				return true;

			#endregion

			default:
				return false;
		}
	}

	#endregion

	#region Styles & Appearance

	internal override void ApplyStyles(InputPanelStyles ass)
	{
		ApplyComponentSize();

		InputStyle ist = ass.InputStyle;
		InputStyleAdapter xsm = InputComponent.Style;

		Style = xsm.ApplyElementStyle(this, ass[XElementStyles.ProgressBarOuter]);
		_xpb.Style = ass[XElementStyles.ProgressBarInner];
		_xpb.ProgressStyle = ass[XElementStyles.ProgressBarProgress];
	}

	internal override void ApplyStyles(StyleHost.StyleSet iss)
	{
		ApplyComponentSize();

		InputStyleAdapter xsm = InputComponent.Style;

		Style = xsm.ApplyToAllStates(iss[CoreStyles.ProgressBar]);
		GetPaddedStyle();
		_xpb.Style = iss[CoreStyles.ProgressBarElement];
		_xpb.ProgressStyle = iss[CoreStyles.ProgressBarProgress];
		// This style source is not switched by state on its own, so the disabled variants are
		// assigned explicitly.
		if (!IsEnabled)
		{
			// Force using disabled style
			_xpb.Style = _xpb.Style.Disabled;
			_xpb.ProgressStyle = _xpb.ProgressStyle.Disabled;
		}
	}

	protected override void OnStateChanged(ElementFlags flags)
	{
		// The enabled bit in flags is compared with the current Enabled value, and the theme is
		// reapplied only when they differ.
		if (_xpb != null && Enabled != ((flags & ElementFlags.DPEnabled) == ElementFlags.DPEnabled))
		{
			// Re-theme when "Enabled" flag changed
			ReapplyTheme();
		}
		base.OnStateChanged(flags);
	}

	#endregion

	#region Clickable progress bar

	/// <summary>
	/// Makes the inner bar hit-testable so that clicks on it reach this element instead of passing
	/// through.
	/// </summary>
	private class ProgressBarClickArea : ProgressBarElement
	{
		private ProgressBarInputElement _x;

		internal ProgressBarClickArea(ProgressBarInputElement x)
		{
			_x = x;
			HitTestable = true;
		}

		public override void OnClick(EventArgs e)
		{
			// Forwards the click to the owning component as a click event.
			_x.InputComponent.RaiseClick(true);
		}
	}

	#endregion
}
