using System;
using System.Collections.Generic;
using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// The height-modulated postal codes. PostNet: each digit five bars of weights 7, 4, 2, 1 and 0,
/// two of them full and the others half height, between full frame bars, with the optional check
/// digit that brings the digit sum to a multiple of ten. RM4SCC (Royal Mail 4-state): each of the
/// 36 characters four bars, two with an ascender and two with a descender (the character's row
/// and column in the 6 x 6 table of 0-9 and A-Z), between an ascender start bar and a full stop
/// bar, with the check character of the row sums and column sums modulo 6. The tables are the
/// postal services' published ones (USPS and Royal Mail).
/// </summary>
internal class PostalRenderer : LinearRenderer
{
	internal enum Kind
	{
		PostNet,
		Rm4scc,
	}

	private const string Rm4sccCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	// The bars of a row or column number 1-6 that carry an ascender or a descender, the first bar the
	// highest bit.
	private static readonly int[] Rm4sccBars = { 0x3, 0x5, 0x6, 0x9, 0xA, 0xC };
	private const double Space = 1.2;

	public Kind Symbology;

	// Each bar's top and bottom, 0 the top of the symbol and 1 its bottom.
	private readonly List<double[]> bars = new List<double[]>();

	protected override void Validate()
	{
		base.Validate();
		bars.Clear();
		string text = System.Text.Encoding.ASCII.GetString(encodedBytes).ToUpperInvariant();
		if (Symbology == Kind.PostNet)
		{
			int sum = 0;
			bars.Add(new[] { 0.0, 1.0 });
			foreach (char c in text)
			{
				if (c < '0' || c > '9')
				{
					throw new BarCodeException("PostNet takes digits only.");
				}
				sum += c - '0';
				AddPostNetDigit(c - '0');
			}
			if (WithCheckDigit)
			{
				AddPostNetDigit((10 - sum % 10) % 10);
			}
			bars.Add(new[] { 0.0, 1.0 });
		}
		else
		{
			int rows = 0, columns = 0;
			bars.Add(new[] { 0.0, 2 / 3.0 });
			foreach (char c in text)
			{
				int value = Rm4sccCharacters.IndexOf(c);
				if (value < 0)
				{
					throw new BarCodeException("RM4SCC has no character for \"" + c + "\".");
				}
				rows += value / 6 + 1;
				columns += value % 6 + 1;
				AddRm4sccCharacter(value / 6, value % 6);
			}
			AddRm4sccCharacter((rows + 5) % 6, (columns + 5) % 6);
			bars.Add(new[] { 0.0, 1.0 });
		}
	}

	private void AddPostNetDigit(int digit)
	{
		// The two full bars of a digit: their weights (7, 4, 2, 1, 0) add up to it, to 11 for 0.
		string[] full = { "11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100" };
		foreach (char bar in full[digit])
		{
			bars.Add(new[] { bar == '1' ? 0.0 : 0.6, 1.0 });
		}
	}

	private void AddRm4sccCharacter(int row, int column)
	{
		for (int k = 0; k < 4; k++)
		{
			bool ascender = (Rm4sccBars[row] >> (3 - k) & 1) != 0, descender = (Rm4sccBars[column] >> (3 - k) & 1) != 0;
			bars.Add(new[] { ascender ? 0.0 : 1 / 3.0, descender ? 1.0 : 2 / 3.0 });
		}
	}

	protected override double ModuleCount()
	{
		return bars.Count + (bars.Count - 1) * Space + 2 * QuietModules;
	}

	/// <summary>Eight bar widths.</summary>
	protected override double DefaultBarHeight()
	{
		return ModuleSize * 8;
	}

	protected override void DrawBars(IDrawingDevice device, Color color)
	{
		double x = QuietModules * ModuleSize;
		foreach (double[] bar in bars)
		{
			DrawBar(device, color, x, bar[0] * ModuleRatio, x + ModuleSize, bar[1] * ModuleRatio);
			x += (1 + Space) * ModuleSize;
		}
	}
}
