/*
 * Editor control that holds one border's color, line style, thickness and four corner radii,
 * loaded from a Style and written back through ApplyTo. A click opens a modal BorderPickerForm
 * seeded with these values, then reads the picker's results back and refreshes the caption. Set
 * Style first so the values and limits are loaded, let the user click, then call ApplyTo to push
 * the edits into a target style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

internal class BorderEditor : EditorBase
{
	#region Fields
	private Color _color;
	private BorderStyleEnum _style;
	private int _thickness;
	/// <summary>
	/// Corner radii in the order left-top, right-top, right-bottom, left-bottom; the picker keeps
	/// the same order in udR0 to udR3.
	/// </summary>
	private int _r0;
	private int _r1;
	private int _r2;
	private int _r3;
	/// <summary>
	/// Stays -1 until Style is set; the picker ignores limits that are not positive and keeps its
	/// own.
	/// </summary>
	private int _maxThickness = -1;
	private int _maxRounding = -1;
	#endregion

	#region ctor
	public BorderEditor()
	{
	}
	#endregion ctor

	#region Public
	// update the captions and the shown border, restore the color
	public Style Style
	{
		set
		{
			this._color = value.Border.Color;
			this._style = value.Border.BorderStyle;
			this._thickness = value.Border.Thickness;
			this._r0 = value.Border.Rounding.LeftTop;
			this._r1 = value.Border.Rounding.RightTop;
			this._r2 = value.Border.Rounding.RightBottom;
			this._r3 = value.Border.Rounding.LeftBottom;
			
			this._maxThickness = value.Border.MaxThickness;
			this._maxRounding = value.Border.MaxRounding;
			Text = Localizer.GetString("Border: ") + _style.ToString();
		}
	}

	// set back the properties into a border style
	public void ApplyTo(Style style)
	{
		// Each property is assigned only when it differs, so the target's unchanged parts are not
		// set again.
		if (style.Border.Color != this._color) style.Border.Color = this._color;
		if (style.Border.BorderStyle != this._style) style.Border.BorderStyle = this._style;
		if (style.Border.Thickness != this._thickness) style.Border.Thickness = this._thickness;
		if (style.Border.Rounding.LeftTop != this._r0) style.Border.Rounding.LeftTop = this._r0;
		if (style.Border.Rounding.RightTop != this._r1) style.Border.Rounding.RightTop = this._r1;
		if (style.Border.Rounding.RightBottom != this._r2) style.Border.Rounding.RightBottom = this._r2;
		if (style.Border.Rounding.LeftBottom != this._r3) style.Border.Rounding.LeftBottom = this._r3;
	}
	#endregion Public

	#region Protected
	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
	}

	protected override void OnClick(EventArgs e)
	{
		// dropDownOpen stays true while the modal picker is shown.
		dropDownOpen = true;
		
		// launch border picker
		BorderPickerForm form = new BorderPickerForm(this);
		// Limits go in before the values because each value setter clamps to the control's current
		// Maximum; with the default radius limit of 20, a radius of 30 would otherwise be cut to
		// 20.
		form.SetMaximums(this._maxThickness, this._maxRounding);
		form.BorderColor=this._color;
		form.LineStyle=this._style;
		form.Thickness=this._thickness;
		form.LeftTop=this._r0;
		form.RightTop=this._r1;
		form.RightBottom=this._r2;
		form.LeftBottom=this._r3;
		form.ShowPicker();
		
		// update the captions and the shown border
		this._color = form.BorderColor;
		this._style = form.LineStyle;
		this._thickness = form.Thickness;
		this._r0 = form.LeftTop;
		this._r1 = form.RightTop;
		this._r2 = form.RightBottom;
		this._r3 = form.LeftBottom;
		Text = Localizer.GetString("Border: ") + _style.ToString();
		
		// done
		base.OnClick(e);
		dropDownOpen = false;
	}
	#endregion Protected
}
