using System.Text;
using C1.BarCode;

/// <summary>
/// Code 93 and its full ASCII form: characters of nine modules (three bars, three spaces), the two
/// modulo 47 check characters C and K, between '*' start and stop characters and a closing bar.
/// The full ASCII form writes the other bytes as one of four shift characters before a capital.
/// The character patterns are the standard's table as the open library ZXing.Net holds it
/// (Code93Reader, Apache-2.0).
/// </summary>
internal class Code93Renderer : WidthsRenderer
{
	// The 43 characters, then the shifts ($), (%), (/) and (+) written as a, b, c and d.
	private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%abcd";

	// Nine modules a character from the left, a set bit dark.
	private static readonly int[] Patterns =
	{
		0x114, 0x148, 0x144, 0x142, 0x128, 0x124, 0x122, 0x150, 0x112, 0x10A,
		0x1A8, 0x1A4, 0x1A2, 0x194, 0x192, 0x18A, 0x168, 0x164, 0x162, 0x134,
		0x11A, 0x158, 0x14C, 0x146, 0x12C, 0x116, 0x1B4, 0x1B2, 0x1AC, 0x1A6,
		0x196, 0x19A, 0x16C, 0x166, 0x136, 0x13A, 0x12E, 0x1D4, 0x1D2, 0x1CA,
		0x16E, 0x176, 0x1AE, 0x126, 0x1DA, 0x1D6, 0x132,
	};
	private const int StartStop = 0x15E;

	/// <summary>Whether bytes outside the 43 characters are written with shifts.</summary>
	public bool FullAscii;

	private void AddCharacter(int pattern)
	{
		for (int k = 8; k >= 0; k--)
		{
			Add((pattern >> k & 1) != 0, 1);
		}
	}

	private static string Extended(byte b)
	{
		char c = (char)b;
		if (b > 127)
		{
			throw new BarCodeException("Code 93 has no character for byte " + b + ".");
		}
		if (b == 0)
		{
			return "bU";
		}
		if (b <= 26)
		{
			return "a" + (char)('A' + b - 1);
		}
		if (b <= 31)
		{
			return "b" + (char)('A' + b - 27);
		}
		if (c == ' ' || c == '$' || c == '%' || c == '+')
		{
			return c.ToString();
		}
		if (c <= ',')
		{
			return "c" + (char)('A' + c - '!');
		}
		if (c <= '9')
		{
			return c.ToString();
		}
		if (c == ':')
		{
			return "cZ";
		}
		if (c <= '?')
		{
			return "b" + (char)('F' + c - ';');
		}
		if (c == '@')
		{
			return "bV";
		}
		if (c <= 'Z')
		{
			return c.ToString();
		}
		if (c <= '_')
		{
			return "b" + (char)('K' + c - '[');
		}
		if (c == '`')
		{
			return "bW";
		}
		if (c <= 'z')
		{
			return "d" + (char)('A' + c - 'a');
		}
		return "b" + (char)('P' + c - '{');
	}

	private static int Check(System.Collections.Generic.List<int> values, int maxWeight)
	{
		int sum = 0;
		for (int i = 0; i < values.Count; i++)
		{
			sum += values[values.Count - 1 - i] * (i % maxWeight + 1);
		}
		return sum % 47;
	}

	protected override void Encode()
	{
		var text = new StringBuilder();
		foreach (byte b in encodedBytes)
		{
			if (FullAscii)
			{
				text.Append(Extended(b));
			}
			else if (b > 'Z' || Alphabet.IndexOf((char)b) < 0 || Alphabet.IndexOf((char)b) > 42)
			{
				throw new BarCodeException("Code 93 has no character for \"" + (char)b + "\".");
			}
			else
			{
				text.Append((char)b);
			}
		}
		var values = new System.Collections.Generic.List<int>();
		foreach (char c in text.ToString())
		{
			values.Add(Alphabet.IndexOf(c));
		}
		values.Add(Check(values, 20));
		values.Add(Check(values, 15));
		AddCharacter(StartStop);
		foreach (int value in values)
		{
			AddCharacter(Patterns[value]);
		}
		AddCharacter(StartStop);
		Add(true, 1);
	}
}
