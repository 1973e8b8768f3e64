using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

// Backgrounds of grid styles read from a theme. A theme hands a background as text: lines
// separated by '\r', the first naming the brush kind (the same format the ribbon's theme reader
// parses); this assembly keeps its own reader of it.

internal class SolidBackground
{
	public Color Color;
}

internal class LinearGradientBackground
{
	public bool GammaCorrection;
	public float Type;
	public Color StartColor;
	public Color EndColor;
}

internal class MultiColorGradientBackground
{
	public bool GammaCorrection;
	public float Type;
	public ColorBlend GradientStops;
}

/// <summary>
/// A two-color radial theme brush; a grid cell takes its start color.
/// </summary>
internal class ColorBackground
{
	public Color Color;
}

/// <summary>
/// A multi-color radial theme brush; a grid cell takes its first color.
/// </summary>
internal class PatternBackground
{
	public ColorBlend GradientStops;
}

internal static class StyleValueLoader
{
	private static readonly ColorConverter colorConverter = new ColorConverter();

	/// <summary>
	/// Returns the background stored under path, or defaultValue when the theme has none or its
	/// text does not parse.
	/// </summary>
	internal static object GetValue(ThemeReader reader, string path, object defaultValue)
	{
		string text = reader.GetBackgroundBrushString(path);
		if (string.IsNullOrEmpty(text))
			return defaultValue;
		object value = Parse(text.Split('\r'));
		return value ?? defaultValue;
	}

	private static object Parse(string[] lines)
	{
		bool gamma;
		float angle;
		Color start, end;
		ColorBlend blend;
		switch (lines[0])
		{
			case "ThemeSolidBrush":
				if (lines.Length > 1 && TryParseColor(lines[1], out start))
					return new SolidBackground { Color = start };
				return null;
			case "ThemeTwoColorLinearBrush":
			case "ThemeTwoColorRadialBrush":
				if (lines.Length < 5 || !TryParseBase(lines, out gamma, out angle)
					|| !TryParseColor(lines[3], out start) || !TryParseColor(lines[4], out end))
					return null;
				if (lines[0] == "ThemeTwoColorRadialBrush")
					return new ColorBackground { Color = start };
				return new LinearGradientBackground { GammaCorrection = gamma, Type = angle, StartColor = start, EndColor = end };
			case "ThemeMultiColorLinearBrush":
			case "ThemeMultiColorRadialBrush":
				if (lines.Length < 4 || !TryParseBase(lines, out gamma, out angle)
					|| !TryParseColorBlend(lines[3], out blend) || blend == null)
					return null;
				if (lines[0] == "ThemeMultiColorRadialBrush")
					return new PatternBackground { GradientStops = blend };
				return new MultiColorGradientBackground { GammaCorrection = gamma, Type = angle, GradientStops = blend };
		}
		return null;
	}

	// Gradient brushes start with the gamma flag ("true"/"false") and the angle.
	private static bool TryParseBase(string[] lines, out bool gamma, out float angle)
	{
		angle = 0;
		gamma = lines[1] == "true";
		if (!gamma && lines[1] != "false")
			return false;
		return float.TryParse(lines[2], NumberStyles.Any, CultureInfo.InvariantCulture, out angle);
	}

	private static bool TryParseColor(string s, out Color color)
	{
		try
		{
			color = (Color)colorConverter.ConvertFrom(null, CultureInfo.InvariantCulture, s);
			return true;
		}
		catch (Exception)
		{
			color = Color.Empty;
			return false;
		}
	}

	// "position#color;position#color..."
	private static bool TryParseColorBlend(string s, out ColorBlend blend)
	{
		blend = null;
		if (string.IsNullOrEmpty(s))
			return true;
		string[] stops = s.Split(';');
		float[] positions = new float[stops.Length];
		Color[] colors = new Color[stops.Length];
		for (int i = 0; i < stops.Length; i++)
		{
			int mark = stops[i].IndexOf('#');
			if (mark <= 0 || mark == stops[i].Length - 1)
				return false;
			if (!float.TryParse(stops[i].Substring(0, mark), NumberStyles.Any, CultureInfo.InvariantCulture, out positions[i]))
				return false;
			if (!TryParseColor(stops[i].Substring(mark + 1), out colors[i]))
				return false;
		}
		blend = new ColorBlend { Positions = positions, Colors = colors };
		return true;
	}
}
