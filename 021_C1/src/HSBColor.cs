using System;
using System.Drawing;

/// <summary>
/// Builds colours from the hue, saturation and brightness that Color.GetHue, GetSaturation and
/// GetBrightness return (the HSL model).
/// </summary>
internal static class HSBColor
{
	/// <summary>
	/// Hue in degrees (any value, taken round the circle); saturation and brightness from 0 to 1.
	/// </summary>
	internal static Color HsbColor(double hue, double saturation, double brightness)
	{
		hue = hue % 360.0;
		if (hue < 0)
			hue += 360.0;
		ColorMath.HslColor hsl = new ColorMath.HslColor();
		hsl.Hue = hue / 360.0;
		hsl.Saturation = saturation;
		hsl.Luminance = brightness;
		return ColorMath.ToColor(hsl);
	}
}
