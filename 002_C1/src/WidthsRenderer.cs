using System;
using System.Collections.Generic;
using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// A linear symbol as a row of bars and spaces measured in modules: the symbologies below fill in
/// the row from the text, and this class measures it in modules and draws its bars.
/// </summary>
internal abstract class WidthsRenderer : LinearRenderer
{
	private readonly List<double> widths = new List<double>();
	private bool lastDark;

	/// <summary>Fills the row from the encoded bytes.</summary>
	protected abstract void Encode();

	protected override void Validate()
	{
		base.Validate();
		widths.Clear();
		Encode();
	}

	/// <summary>
	/// Adds an element; one of the same colour as the last makes that one wider. The row starts
	/// with a bar.
	/// </summary>
	protected void Add(bool dark, double width)
	{
		if (widths.Count > 0 && dark == lastDark)
		{
			widths[widths.Count - 1] += width;
		}
		else if (widths.Count > 0 || dark)
		{
			widths.Add(width);
			lastDark = dark;
		}
	}

	/// <summary>Adds one module a character, '1' dark and '0' light.</summary>
	protected void AddModules(string modules)
	{
		foreach (char c in modules)
		{
			Add(c == '1', 1);
		}
	}

	/// <summary>Only digits, as many as one of the counts given.</summary>
	protected string Digits(string symbology, params int[] counts)
	{
		foreach (byte b in encodedBytes)
		{
			if (b < '0' || b > '9')
			{
				throw new BarCodeException(symbology + " takes digits only.");
			}
		}
		if (counts.Length > 0 && Array.IndexOf(counts, encodedBytes.Length) < 0)
		{
			throw new BarCodeException(symbology + " takes " + string.Join(" or ", Array.ConvertAll(counts, n => n.ToString())) + " digits.");
		}
		return System.Text.Encoding.ASCII.GetString(encodedBytes);
	}

	/// <summary>
	/// The modulo 10 check digit of EAN, UPC and Interleaved 2 of 5: weight 3 on the last digit
	/// and every second one before it, weight 1 on the others.
	/// </summary>
	protected static char Mod10(string digits)
	{
		int sum = 0;
		for (int i = 0; i < digits.Length; i++)
		{
			sum += (digits[digits.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
		}
		return (char)('0' + (10 - sum % 10) % 10);
	}

	protected override double ModuleCount()
	{
		double count = 2 * QuietModules;
		foreach (double width in widths)
		{
			count += width;
		}
		return count;
	}

	protected override void DrawBars(IDrawingDevice device, Color color)
	{
		double x = QuietModules * ModuleSize;
		for (int k = 0; k < widths.Count; k++)
		{
			double width = widths[k] * ModuleSize;
			if (k % 2 == 0)
			{
				DrawBar(device, color, x, 0, x + width, ModuleRatio);
			}
			x += width;
		}
	}
}
