using C1.BarCode;

/// <summary>
/// MSI (modified Plessey): each digit as four bits from the most significant, a one bit a wide bar
/// and a narrow space (modules "110"), a zero bit a narrow bar and a wide space ("100"), between
/// the start "110" and the stop "1001", with the optional modulo 10 (Luhn) check digit, as the
/// open library ZXing.Net reads it (MSIReader, Apache-2.0).
/// </summary>
internal class MsiRenderer : WidthsRenderer
{
	protected override void Encode()
	{
		string digits = Digits("MSI");
		if (digits.Length == 0)
		{
			throw new BarCodeException("MSI takes digits only.");
		}
		if (WithCheckDigit)
		{
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				int d = digits[digits.Length - 1 - i] - '0';
				sum += i % 2 == 0 ? (d * 2) / 10 + (d * 2) % 10 : d;
			}
			digits += (char)('0' + (10 - sum % 10) % 10);
		}
		AddModules("110");
		foreach (char c in digits)
		{
			for (int bit = 3; bit >= 0; bit--)
			{
				AddModules(((c - '0') >> bit & 1) != 0 ? "110" : "100");
			}
		}
		AddModules("1001");
	}
}
