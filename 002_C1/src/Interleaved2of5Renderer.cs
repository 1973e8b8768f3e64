using C1.BarCode;

/// <summary>
/// Interleaved 2 of 5: digits in pairs, the first of a pair in the five bars and the second in the
/// five spaces between them, two of each five wide; a narrow start of two bars and two spaces,
/// and a stop of a wide bar, a narrow space and a narrow bar. The optional check digit is the
/// modulo 10 one of EAN. The digit count with it must be even (the control puts a 0 before an odd
/// count). The digit patterns are the standard's table as the open library ZXing.Net holds it
/// (ITFReader, Apache-2.0).
/// </summary>
internal class Interleaved2of5Renderer : WidthsRenderer
{
	// Five elements a digit, a one wide.
	private static readonly string[] Patterns = { "00110", "10001", "01001", "11000", "00101", "10100", "01100", "00011", "10010", "01010" };

	/// <summary>How many times a narrow element a wide one is.</summary>
	public double WideToNarrowRatio = 2;

	protected override void Encode()
	{
		string digits = Digits("Interleaved 2 of 5");
		if (WithCheckDigit)
		{
			digits += Mod10(digits);
		}
		if (digits.Length % 2 != 0)
		{
			throw new BarCodeException("Interleaved 2 of 5 takes an even number of digits.");
		}
		for (int k = 0; k < 4; k++)
		{
			Add(k % 2 == 0, 1);
		}
		for (int i = 0; i < digits.Length; i += 2)
		{
			string bars = Patterns[digits[i] - '0'], spaces = Patterns[digits[i + 1] - '0'];
			for (int k = 0; k < 5; k++)
			{
				Add(true, bars[k] == '1' ? WideToNarrowRatio : 1);
				Add(false, spaces[k] == '1' ? WideToNarrowRatio : 1);
			}
		}
		Add(true, WideToNarrowRatio);
		Add(false, 1);
		Add(true, 1);
	}
}
