using System;
using System.Collections.Generic;
using C1.BarCode;
using Color = System.Drawing.Color;

/// <summary>
/// GS1-128 (UCC/EAN-128): Code 128 whose data begins with FNC1. Digit pairs go in code set C, the
/// rest in code set B (or A for control characters); the text's U+2000 is FNC1, as EncodeText maps
/// it. The symbol is 11 modules a character plus the 13-module stop and 10 modules of quiet zone on
/// either side.
/// </summary>
internal class Ean128Renderer : LinearRenderer
{
	private const int StartA = 103, StartB = 104, StartC = 105, CodeA = 101, CodeB = 100, CodeC = 99, Fnc1 = 102, Stop = 106;

	// Bar and space widths of the 107 Code 128 values, bar first; the stop has seven elements.
	private static readonly string[] Patterns =
	{
		"212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
		"221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
		"221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
		"212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
		"231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
		"231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
		"314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
		"112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
		"111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
		"214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
		"114131", "311141", "411131", "211412", "211214", "211232", "2331112",
	};

	private List<int> values;

	/// <summary>
	/// The one code set of plain Code 128 A, B or C (101, 100, 99); 0 switches sets as the data asks.
	/// </summary>
	public int CodeSet;

	/// <summary>
	/// Whether FNC1 follows the start character (GS1-128); plain Code 128 has none.
	/// </summary>
	public bool Gs1 = true;

	protected override void Validate()
	{
		base.Validate();
		values = Encode(encodedBytes, CodeSet, Gs1);
	}

	/// <summary>
	/// The symbol values: start, FNC1, data, check (sum of value times position, modulo 103), stop.
	/// </summary>
	internal static List<int> Encode(byte[] data)
	{
		return Encode(data, 0, true);
	}

	/// <summary>
	/// The symbol values in one code set (codeSet not 0) or switching sets, with or without the
	/// FNC1 of GS1-128 after the start.
	/// </summary>
	internal static List<int> Encode(byte[] data, int codeSet, bool gs1)
	{
		var result = new List<int>();
		int set = 0;
		int i = 0;
		Func<int, int> digitRun = at =>
		{
			int n = 0;
			while (at + n < data.Length && data[at + n] >= '0' && data[at + n] <= '9')
			{
				n++;
			}
			return n;
		};
		bool leadingFnc1 = gs1 && data.Length > 0 && data[0] == 0xF0;
		if (leadingFnc1)
		{
			i = 1;
		}
		while (i < data.Length)
		{
			int run = digitRun(i);
			int wanted;
			if (codeSet != 0)
			{
				wanted = codeSet;
			}
			else if (run >= 2 && (set == CodeC || run >= 4 || i + run == data.Length || result.Count == 0))
			{
				wanted = CodeC;
			}
			else if (data[i] == 0xF0 && set != 0)
			{
				wanted = set;
			}
			else if (data[i] < 32)
			{
				wanted = CodeA;
			}
			else
			{
				wanted = CodeB;
			}
			if (set != wanted)
			{
				if (set == 0)
				{
					result.Add(wanted == CodeA ? StartA : wanted == CodeB ? StartB : StartC);
					if (gs1)
					{
						result.Add(Fnc1);
					}
				}
				else
				{
					result.Add(wanted);
				}
				set = wanted;
			}
			if (data[i] == 0xF0)
			{
				result.Add(Fnc1);
				i++;
			}
			else if (set == CodeC && run < 2)
			{
				throw new BarCodeException("Code 128 C has no character for \"" + (char)data[i] + "\".");
			}
			else if (set == CodeC)
			{
				result.Add((data[i] - '0') * 10 + data[i + 1] - '0');
				i += 2;
			}
			else if (data[i] > 127 || (set == CodeB && data[i] < 32) || (set == CodeA && data[i] >= 96))
			{
				throw new BarCodeException("Code 128 has no character for byte " + data[i] + ".");
			}
			else
			{
				result.Add(set == CodeA ? (data[i] < 32 ? data[i] + 64 : data[i] - 32) : data[i] - 32);
				i++;
			}
		}
		if (result.Count == 0)
		{
			result.Add(StartC);
			if (gs1)
			{
				result.Add(Fnc1);
			}
		}
		int check = result[0];
		for (int k = 1; k < result.Count; k++)
		{
			check += result[k] * k;
		}
		result.Add(check % 103);
		result.Add(Stop);
		return result;
	}

	protected override double ModuleCount()
	{
		return (values.Count - 1) * 11 + 13 + 2 * QuietModules;
	}

	protected override C1.Win.Interop.Size CalculateSize()
	{
		baseWidth = ModuleCount() * ModuleSize;
		baseHeight = ModuleSize;
		if (Dpi != -1)
		{
			baseHeight = baseHeight * ScreenDpi / Dpi;
		}
		if (baseHeight < 1.0)
		{
			baseHeight = 1.0;
		}
		// An unset bar height is a quarter of the width, and at least 15 modules.
		if (ModuleRatio == -1.0)
		{
			ModuleRatio = Math.Max(baseWidth / 4, baseHeight * 15);
		}
		return new C1.Win.Interop.Size((int)baseWidth, (int)ModuleRatio);
	}

	protected override void DrawBars(IDrawingDevice device, Color color)
	{
		double x = QuietModules * ModuleSize;
		foreach (int value in values)
		{
			string pattern = Patterns[value];
			for (int k = 0; k < pattern.Length; k++)
			{
				double width = (pattern[k] - '0') * ModuleSize;
				if (k % 2 == 0)
				{
					DrawBar(device, color, x, 0, x + width, ModuleRatio);
				}
				x += width;
			}
		}
	}
}
