using C1.Win.Interop;
using System;
using System.Linq;

/// <summary>
/// Check digit calculation.
/// </summary>
internal struct CheckDigit
{
    public const char EnQuad = '\u2000';
    public const char EmQuad = '\u2001';
    public const char ThreePerEmSpace = '\u2004';
    public const char FourPerEmSpace = '\u2005';

    /// <summary>Computes a modulo 10 check digit; the digits are weighted 3 and 1
    /// alternately from the right, the last digit by 3.</summary>
    /// <param name="digits">the digits to check</param>
    /// <returns>the check digit character</returns>
    public static char ComputeCheckDigit(string digits)
    {
        // Leading zeros add nothing to the sum, and the weighting is anchored at the last digit,
        // so "0012" is computed as "12": the 2 is weighted by 3 and the 1 by 1.
        digits = digits.TrimStart(new char[] { '0' });
        bool x = digits.Length % 2 == 1;
        int n = 0;
        foreach (var c in digits)
        {
            n += (x ? 3 : 1) * (c - '0');
            x = !x;
        }

        // For example "12": 1×1 + 2×3 = 7, and 10 − 7 gives check digit 3; a sum ending in 0 gives
        // 0.
        int i1 = n % 10;
        if (i1 != 0)
        {
            i1 = 10 - i1;
        }

        return (char)('0' + i1);
    }
}
