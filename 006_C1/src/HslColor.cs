/*
 * Holds a color as hue, saturation and lightness floats. The Color constructor yields each in
 * 0..1, with hue divided by 360. ToColor converts back to RGB. Lighten and Darken return new
 * values that shift only the lightness.
 */
using System;
using System.Drawing;

internal struct HslColor
{
    #region HSL

    private float _hue;
    private float _saturation;
    private float _lightness;

    private const float
        ONETHIRD = 0.33333334f,
        TWOTHIRDS = 0.6666667f,
        ONESIXTH = 0.16666667f;

    #endregion

    public HslColor(float hue, float saturation, float lightness)
    {
        _hue = hue;
        _saturation = saturation;
        _lightness = lightness;
    }

    public HslColor(Color color)
    {
        int red = color.R;
        int green = color.G;
        int blue = color.B;

        int min = red < green ? (red < blue ? red : blue) : (green < blue ? green : blue);
        int max = red > green ? (red > blue ? red : blue) : (green > blue ? green : blue);

        _hue = 0f;
        // A gray has no hue, so it gets 240° (2/3 after scaling) with zero saturation.
        if (max == min)
            _hue = 240f;
        else if (max == red)
        {
            // A negative result wraps past 360. For (255, 0, 128): 60 × −128 / 255 ≈ −30.1, plus
            // 360 gives ≈ 329.9°.
            _hue = 60f * (green - blue) / (max - min);
            if (green < blue)
                _hue += 360f;
        }
        else if (max == green)
            _hue = 60f * (blue - red) / (max - min) + 120f;
        else if (max == blue)
            _hue = 60f * (red - green) / (max - min) + 240f;

        // Lightness is the mean of min and max over 255; for example min 0 and max 255 give 0.5.
        _lightness = (min + max) / 510f;

        if (max == min)
            _saturation = 0f;
        else if (_lightness <= 0.5f)
            _saturation = (float)(max - min) / (float)(max + min);
        else
            _saturation = (float)(max - min) / (float)(510 - max - min);

        _hue /= 360f;
    }

    public int HueByte
    {
        get { return Convert.ToInt32(_hue * 255f); }
    }

    public int SaturationByte
    {
        get { return Convert.ToInt32(_saturation * 255f); }
    }

    public int LightnessByte
    {
        get { return Convert.ToInt32(_lightness * 255f); }
    }

	public HslColor Lighten(int factor)
	{
		float res = _lightness;
		// A positive factor moves lightness toward 1 by that percent, and a negative one moves it
		// toward 0. With 0.4, factor 50 gives 0.7 and −50 gives 0.2. The result is not clamped.
		if(factor < 0)
			res += res * factor * 0.01f;
		else
			res += (1f - res) * factor * 0.01f;
		return new HslColor(_hue, _saturation, res);
	}

	public HslColor Darken(int factor)
	{
		float res = _lightness;
		// This mirrors Lighten. With 0.4, factor 50 gives 0.2 and −50 gives 0.7.
		if(factor < 0)
			res -= (1f - res) * factor * 0.01f;
		else
			res -= res * factor * 0.01f;
		return new HslColor(_hue, _saturation, res);
	}

    public Color ToColor()
    {
        float magic2 = _lightness < 0.5f
            ? _lightness * (_saturation + 1f)
            : _lightness + _saturation - _lightness * _saturation;
        float magic1 = _lightness + _lightness - magic2;

        // Red samples the hue a third ahead and blue a third behind, each wrapped into 0..1.
        float red = _hue + ONETHIRD;
        if (red > 1f)
            red--;
        float green = _hue;
        float blue = _hue - ONETHIRD;
        if (blue < 0f)
            blue++;

        red = calcHslValue(magic1, magic2, red);
        green = calcHslValue(magic1, magic2, green);
        blue = calcHslValue(magic1, magic2, blue);

        return Color.FromArgb(Convert.ToInt32(red * 255f), Convert.ToInt32(green * 255f), Convert.ToInt32(blue * 255f));
    }

    static float calcHslValue(float m1, float m2, float huePortion)
    {
        // This is piecewise linear in the hue offset: it ramps up to m2 by 1/6, holds m2 until
        // 1/2, ramps down to m1 by 2/3, then stays at m1.
        if (huePortion < ONESIXTH)
            return (m2 - m1) * huePortion * 6f + m1;
        if (huePortion < 0.5f)
            return m2;
        if (huePortion < TWOTHIRDS)
            return (m2 - m1) * (TWOTHIRDS - huePortion) * 6f + m1;
        return m1;
    }
}
