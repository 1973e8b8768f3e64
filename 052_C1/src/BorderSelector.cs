/*
 * Button-like control that keeps its own copy of a chart Style's border settings, shows the border
 * style in its text, and lets the user edit that copy through BorderPickerForm. Assigning Style
 * loads color, style, thickness, four corner radii and two limits; OnClick seeds the dialog with
 * them, shows it and reads the values back; ApplyTo writes the copy onto a Style. Changes reach a
 * Style only through ApplyTo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart3D;

internal class BorderSelector : BorderControlBase {
	private Color _borderColor;	
	private BorderStyleEnum _borderStyle;
	private int _thickness;
	private int _r0,_r1,_r2,_r3;
	/// <summary>
	/// Stays -1 until Style is assigned; SetMaximums ignores values of zero or less, so the
	/// dialog's own maximums then apply.
	/// </summary>
	private int _hRoundMax = -1;
	private int _vRoundMax = -1;

	public BorderSelector() {
	}

	public C1.Win.C1Chart3D.Style Style {
		set {
			this._borderColor = value.Border.Color;
			this._borderStyle = value.Border.BorderStyle;
			this._thickness = value.Border.Thickness;
			this._r0 = value.Border.Rounding.LeftTop;
			this._r1 = value.Border.Rounding.RightTop;
			this._r2 = value.Border.Rounding.RightBottom;
			this._r3 = value.Border.Rounding.LeftBottom;
			// These limits come from the style's ChartStyle border and later cap the dialog's
			// thickness and radius spinners.
			this._hRoundMax = value.Border.ChartStyle.Border.ThicknessLimit;
			this._vRoundMax = value.Border.ChartStyle.Border.RadiusLimit;
			this.Text = Localizer.GetString("Border: ") + this._borderStyle.ToString();
		}		
	}

	public void ApplyTo(C1.Win.C1Chart3D.Style Style) {
		// Each property is assigned only when it differs, so unchanged values are never written to
		// the style.
		if (Style.Border.Color != this._borderColor)
			Style.Border.Color = _borderColor;
		if (Style.Border.BorderStyle != this._borderStyle)
			Style.Border.BorderStyle = _borderStyle;
		if (Style.Border.Thickness != this._thickness)
			Style.Border.Thickness = _thickness;
		if (Style.Border.Rounding.LeftTop != _r0)
			Style.Border.Rounding.LeftTop = _r0;
		if (Style.Border.Rounding.RightTop != _r1)
			Style.Border.Rounding.RightTop = _r1;
		if (Style.Border.Rounding.RightBottom != _r2)
			Style.Border.Rounding.RightBottom = _r2;
		if (Style.Border.Rounding.LeftBottom != _r3)
			Style.Border.Rounding.LeftBottom = _r3;
	}
	
	protected override void OnPaint(PaintEventArgs pe) {
		base.OnPaint(pe);
	}
	
	protected override void OnClick(EventArgs e) {
		// isPressed stays true while the dialog is open and is cleared only after the base Click
		// handlers have run.
		this.isPressed = true;
		BorderPickerForm BPForm = new BorderPickerForm(this);
		// Limits go in first so the setters below clamp to them; a stored radius of 30 with a
		// limit of 8 comes back as 8.
		BPForm.SetMaximums(_hRoundMax,_vRoundMax);
		BPForm.SelectedColor = this._borderColor;
		BPForm.SelectedBorderStyle = this._borderStyle;
		BPForm.Thickness = this._thickness;
		BPForm.RoundingLeftTop = this._r0;
		BPForm.RoundingRightTop = this._r1;
		BPForm.RoundingRightBottom = this._r2;
		// BorderFactory carries the fourth corner, the one ApplyTo writes as LeftBottom.
		BPForm.BorderFactory = this._r3;
		BPForm.ShowDialog();
		// Values are read back however the dialog closed; with shared rounding on, all four radii
		// return the left-top value.
		this._borderColor = BPForm.SelectedColor;
		this._borderStyle = BPForm.SelectedBorderStyle;
		this._r0 = BPForm.RoundingLeftTop;
		this._r1 = BPForm.RoundingRightTop;
		this._r2 = BPForm.RoundingRightBottom;
		this._r3 = BPForm.BorderFactory;
		this._thickness = BPForm.Thickness;
		this.Text = Localizer.GetString("Border: ") + this._borderStyle.ToString();
		base.OnClick(e);
		this.isPressed = false;
	}
}
