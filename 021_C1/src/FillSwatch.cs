/*
 * A control that holds one fill (two colors, a hatch style, a gradient style and an opaque flag),
 * paints a preview of it and lets the user change it through FillPickerForm. The values come in
 * from a chart Style through ChartStyle and go back out through ApplyToStyle. A click opens the
 * picker with the current values and copies its results back once ShowFillPicker returns. While
 * the picker is open, its color-button handler writes into this control's public properties, so
 * the preview follows the edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using System.Drawing.Drawing2D;

#region ** FillSwatch
class FillSwatch : EditorBase
{
	private Color _color = Color.Red;
	private Color _colorb = Color.Red;
	private HatchStyleEnum _hatchStyle = HatchStyleEnum.None;
	private GradientStyleEnum _gradientStyle = GradientStyleEnum.None;
	private bool _opaque = true;
	/// <summary>
	/// Only read in OnClick: when set, the picker's opaque box is hidden, and a Texture fill
	/// unchecks all three fill-kind radios.
	/// </summary>
	private FillStyle _fillStyle;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public Color Color1
	{
		get { return _color; }
		set
		{
			_color = value;
		}
	}
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public Color Color2
	{
		get { return _colorb; }
		set
		{
			_colorb = value;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public GradientStyleEnum GradientStyle
	{
		get { return _gradientStyle; }
		set
		{
			_gradientStyle = value;
		}
	}
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public HatchStyleEnum HatchStyle
	{
		get { return _hatchStyle; }
		set
		{			
			_hatchStyle = value;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public bool Opaque
	{
		// The setter also switches the control's caption between the localized "Fill" and "No
		// fill" texts.
		get { return _opaque; }
		set 
		{ 
			_opaque = value;
			if (_opaque)
				Text = Localizer.GetString("Fill");
			else
				Text = Localizer.GetString("No fill");
		}
	}

	public FillStyle FillSettings
	{
		get { return _fillStyle; }
		set { _fillStyle = value; }
	}

	public Style ChartStyle
	{
		set
		{
			_color = value.BackColor;
			_colorb = value.BackColor2;
			_hatchStyle = value.HatchStyle;
			_gradientStyle = value.GradientStyle;
			// Assigned through the property, not the field, so the caption follows the loaded
			// style.
			Opaque = value.Opaque;
			Invalidate();
		}
	}
	/// <summary>
	/// Copies the fill onto s, assigning only the properties whose values differ from what s
	/// already holds.
	/// </summary>
	public void ApplyToStyle(Style s)
	{
		if ( s.BackColor != _color)
			s.BackColor = _color;
		if ( s.BackColor2 != _colorb)
			s.BackColor2 = _colorb;
		if ( s.HatchStyle != _hatchStyle)
			s.HatchStyle = _hatchStyle;
		if ( s.GradientStyle != _gradientStyle )
			s.GradientStyle = _gradientStyle;
		if ( s.Opaque != _opaque )
			s.Opaque = _opaque;
	}
	#region ** rendering
	protected override void OnPaint(PaintEventArgs pe)
	{
		base.OnPaint (pe);

		if (_opaque)
		{
			// A 30-pixel-wide strip inset 5 pixels top and bottom, with its left edge 53 pixels
			// from the right side; for a 100x24 client area it is (47, 5, 30, 14).
			Rectangle bounds = new Rectangle(ClientRectangle.Right - 53, ClientRectangle.Top + 5, 30, ClientRectangle.Height - 10 );
			Brush b = null;

			// A gradient wins over a hatch; if neither is set, or no gradient brush comes back, a
			// solid Color1 brush is used.
			if (_gradientStyle != GradientStyleEnum.None)
			{
				b = ChartMath.CreateGradientBrush(Color1, this.Color2, bounds, (C1.Win.C1Themes.Shared.C1MapGradientStyle)_gradientStyle);
			}
			else if (_hatchStyle != HatchStyleEnum.None)
			{
				// Hatch lines use the second color over a Color1 background, the same order the
				// picker uses for its previews.
				b = new System.Drawing.Drawing2D.HatchBrush((System.Drawing.Drawing2D.HatchStyle)_hatchStyle, _colorb, Color1);
			}
			
			if (b == null) b = new SolidBrush(Color1);
			pe.Graphics.FillRectangle(b, bounds);
			if (b != null) b.Dispose();
		}
	}
	#endregion

	#region ** event handlers
	protected override void OnClick(EventArgs e)
	{
		// dropDownOpen stays true while the picker is open and is cleared after the results are
		// copied back.
		dropDownOpen = true;
		// The picker is given this control so its color-button handler can push live changes back
		// into this swatch.
		FillPickerForm cb = new FillPickerForm(this);
		cb.FillColor1 = _color;
		cb.FillColor2 = _colorb;
		cb.PatternStyle = _hatchStyle;
		cb.GradientStyle = _gradientStyle;
		cb.IsOpaque = _opaque;
		if (_fillStyle != null)
		{
			cb.opaqueCheck.Visible = false;

			if (_fillStyle.FillType == FillTypeEnum.Texture)
			{
				cb.gradientRadio.Checked = false;
				cb.patternRadio.Checked = false;
				cb.simpleRadio.Checked = false;
			}
		}
		cb.ShowFillPicker();
		_color = cb.FillColor1;
		_colorb = cb.FillColor2;
		_hatchStyle = cb.PatternStyle;
		_gradientStyle = cb.GradientStyle;
		// Set through the property so the caption is refreshed along with the other values.
		Opaque = cb.IsOpaque;
		// Raised only after the new values are stored, so Click handlers see the result of the
		// pick.
		base.OnClick(e);
		Invalidate();
		dropDownOpen = false;
	}
	#endregion
}
#endregion
