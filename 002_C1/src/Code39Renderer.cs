using System.Text;
using C1.BarCode;

/// <summary>
/// Code 39 in its full ASCII (extended) form, the control's default symbology: each byte becomes
/// one or two of the 43 Code 39 characters ('$', '%', '/' or '+' before a letter for the others),
/// with the optional modulo 43 check character, between '*' start and stop characters. A
/// character is five bars and four spaces, three of them wide; characters are one narrow space
/// apart, with ten narrow modules of quiet zone on either side. The character patterns are the
/// standard's table as the open library ZXing.Net holds it (Code39Reader, Apache-2.0).
/// </summary>
internal class Code39Renderer : WidthsRenderer
{
	private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

	// Nine elements a character, bar first; a set bit (from the left) is wide.
	private static readonly int[] Patterns =
	{
		0x034, 0x121, 0x061, 0x160, 0x031, 0x130, 0x070, 0x025, 0x124, 0x064,
		0x109, 0x049, 0x148, 0x019, 0x118, 0x058, 0x00D, 0x10C, 0x04C, 0x01C,
		0x103, 0x043, 0x142, 0x013, 0x112, 0x052, 0x007, 0x106, 0x046, 0x016,
		0x181, 0x0C1, 0x1C0, 0x091, 0x190, 0x0D0, 0x085, 0x184, 0x0C4, 0x0A8,
		0x0A2, 0x08A, 0x02A,
	};
	private const int StartStop = 0x094;

	/// <summary>How many times a narrow element a wide one is.</summary>
	public double WideToNarrowRatio = 2;

	protected override void Encode()
	{
		var text = new StringBuilder();
		foreach (byte b in encodedBytes)
		{
			text.Append(Extended(b));
		}
		AddCharacter(StartStop);
		int sum = 0;
		foreach (char c in text.ToString())
		{
			int value = Alphabet.IndexOf(c);
			sum += value;
			AddCharacter(Patterns[value]);
		}
		if (WithCheckDigit)
		{
			AddCharacter(Patterns[sum % 43]);
		}
		AddCharacter(StartStop);
	}

	/// <summary>
	/// A character's nine elements, one narrow space after the character before it.
	/// </summary>
	private void AddCharacter(int pattern)
	{
		Add(false, 1);
		for (int k = 0; k < 9; k++)
		{
			Add(k % 2 == 0, ((pattern >> (8 - k)) & 1) != 0 ? WideToNarrowRatio : 1);
		}
	}

	/// <summary>
	/// The Code 39 characters of one byte in the full ASCII table: digits, capitals, space, '-' and
	/// '.' stand for themselves.
	/// </summary>
	private static string Extended(byte b)
	{
		char c = (char)b;
		if (b > 127)
		{
			throw new BarCodeException("Code 39 has no character for byte " + b + ".");
		}
		if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || c == ' ' || c == '-' || c == '.')
		{
			return c.ToString();
		}
		if (b == 0)
		{
			return "%U";
		}
		if (b <= 26)
		{
			return "$" + (char)('A' + b - 1);
		}
		if (b <= 31)
		{
			return "%" + (char)('A' + b - 27);
		}
		if (b <= 44)
		{
			return "/" + (char)('A' + b - 33);
		}
		if (c == '/')
		{
			return "/O";
		}
		if (c == ':')
		{
			return "/Z";
		}
		if (b <= 63)
		{
			return "%" + (char)('F' + b - 59);
		}
		if (c == '@')
		{
			return "%V";
		}
		if (b <= 95)
		{
			return "%" + (char)('K' + b - 91);
		}
		if (c == '`')
		{
			return "%W";
		}
		if (b <= 122)
		{
			return "+" + (char)(c - 32);
		}
		return "%" + (char)('P' + b - 123);
	}
}
