using C1.BarCode;

/// <summary>
/// EAN-8, UPC-A, UPC-E and the 2- and 5-digit add-ons of EAN and UPC: digits of seven modules in
/// the odd (L), even (G) or right-hand (R) sets between guard patterns. EAN-8 and UPC-A take their
/// digits without the check digit (it is added) or with it (it is checked); UPC-E takes its six
/// digits, optionally after the number system 0 or 1 and before the check digit of the UPC-A
/// number it stands for. The digit sets and the parity tables of UPC-E and the 5-digit add-on are
/// the standard's tables as the open library ZXing.Net holds them (UPCEANReader, UPCEReader,
/// UPCEANExtension5Support; Apache-2.0).
/// </summary>
internal class EanUpcRenderer : WidthsRenderer
{
	internal enum Kind
	{
		Ean8,
		UpcA,
		UpcE,
		AddOn2,
		AddOn5,
	}

	private static readonly string[] L = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
	// UPC-E parity for number system 0 by check digit, a set bit an even (G) digit; number system 1 is the complement.
	private static readonly int[] UpcEParity = { 0x38, 0x34, 0x32, 0x31, 0x2C, 0x26, 0x23, 0x2A, 0x29, 0x25 };
	// 5-digit add-on parity by its check value, a set bit an even (G) digit.
	private static readonly int[] AddOn5Parity = { 0x18, 0x14, 0x12, 0x11, 0x0C, 0x06, 0x03, 0x0A, 0x09, 0x05 };

	public Kind Symbology;

	private string displayText;

	public override string DisplayText
	{
		get { return displayText ?? base.DisplayText; }
	}

	private static string Odd(char digit)
	{
		return L[digit - '0'];
	}

	private static string Right(char digit)
	{
		return Odd(digit).Replace('0', 'x').Replace('1', '0').Replace('x', '1');
	}

	private static string Even(char digit)
	{
		char[] modules = Right(digit).ToCharArray();
		System.Array.Reverse(modules);
		return new string(modules);
	}

	/// <summary>The digits with their check digit, added or checked.</summary>
	private string Checked(string symbology, string digits, int count)
	{
		if (digits.Length == count)
		{
			return digits + Mod10(digits);
		}
		char check = Mod10(digits.Substring(0, count));
		if (digits[count] != check)
		{
			throw new BarCodeException("The check digit of this " + symbology + " number is " + check + ".");
		}
		return digits;
	}

	/// <summary>The UPC-A number that six UPC-E digits stand for, without its check digit.</summary>
	private static string ExpandUpcE(char system, string d)
	{
		switch (d[5])
		{
			case '0':
			case '1':
			case '2':
				return system + d.Substring(0, 2) + d[5] + "0000" + d.Substring(2, 3);
			case '3':
				return system + d.Substring(0, 3) + "00000" + d.Substring(3, 2);
			case '4':
				return system + d.Substring(0, 4) + "00000" + d[4];
			default:
				return system + d.Substring(0, 5) + "0000" + d[5];
		}
	}

	protected override void Encode()
	{
		string digits;
		switch (Symbology)
		{
			case Kind.Ean8:
				digits = Checked("EAN-8", Digits("EAN-8", 7, 8), 7);
				QuietModules = 7;
				AddModules("101");
				for (int i = 0; i < 4; i++)
				{
					AddModules(Odd(digits[i]));
				}
				AddModules("01010");
				for (int i = 4; i < 8; i++)
				{
					AddModules(Right(digits[i]));
				}
				AddModules("101");
				break;
			case Kind.UpcA:
				digits = Checked("UPC-A", Digits("UPC-A", 11, 12), 11);
				QuietModules = 9;
				AddModules("101");
				for (int i = 0; i < 6; i++)
				{
					AddModules(Odd(digits[i]));
				}
				AddModules("01010");
				for (int i = 6; i < 12; i++)
				{
					AddModules(Right(digits[i]));
				}
				AddModules("101");
				break;
			case Kind.UpcE:
				digits = Digits("UPC-E", 6, 7, 8);
				if (digits.Length == 6)
				{
					digits = "0" + digits;
				}
				if (digits[0] != '0' && digits[0] != '1')
				{
					throw new BarCodeException("The number system of UPC-E is 0 or 1.");
				}
				char check = Mod10(ExpandUpcE(digits[0], digits.Substring(1, 6)));
				if (digits.Length == 8 && digits[7] != check)
				{
					throw new BarCodeException("The check digit of this UPC-E number is " + check + ".");
				}
				digits = digits.Substring(0, 7) + check;
				int parity = UpcEParity[check - '0'] ^ (digits[0] == '1' ? 0x3F : 0);
				QuietModules = 9;
				AddModules("101");
				for (int i = 0; i < 6; i++)
				{
					AddModules((parity >> (5 - i) & 1) != 0 ? Even(digits[i + 1]) : Odd(digits[i + 1]));
				}
				AddModules("010101");
				break;
			default:
				bool five = Symbology == Kind.AddOn5;
				digits = Digits("The add-on", five ? 5 : 2);
				int set = five
					? AddOn5Parity[(3 * (digits[0] + digits[2] + digits[4] - 3 * '0') + 9 * (digits[1] + digits[3] - 2 * '0')) % 10]
					: int.Parse(digits) % 4;
				QuietModules = 5;
				AddModules("1011");
				for (int i = 0; i < digits.Length; i++)
				{
					if (i > 0)
					{
						AddModules("01");
					}
					AddModules((set >> (digits.Length - 1 - i) & 1) != 0 ? Even(digits[i]) : Odd(digits[i]));
				}
				break;
		}
		displayText = digits;
	}
}
