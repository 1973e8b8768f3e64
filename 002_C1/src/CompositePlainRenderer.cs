using System.Text.RegularExpressions;
using C1.BarCode;

/// <summary>
/// GS1 DataBar Limited (ISO/IEC 24724): the GTIN (indicator digit 0 or 1, without its check
/// digit; a composite adds the linkage value 2 015 133 531 096) split by 2 013 571 into two data
/// characters of seven odd and seven even elements, with the mod-89 check character between them,
/// guards at both ends. Taken, by elimination, for the composite-capable DataBar kinds that
/// CompositeBarCodeGroup builds and no other class does (Limited and Expanded). The character
/// groups, check weights and check sequence are the standard's tables, as the BWIPP library
/// (bwip-js, MIT) holds them. Drawn as the one row of its base.
/// </summary>
internal class CompositePlainRenderer : RssExpandedStackedRenderer
{
    /// <summary>Per group: largest value, group base, odd and even modules, odd and even widest element, odd and even combinations.</summary>
    private static readonly int[,] Groups =
    {
        { 183063, 0, 17, 9, 6, 3, 6538, 28 },
        { 820063, 183064, 13, 13, 5, 4, 875, 728 },
        { 1000775, 820064, 9, 17, 3, 6, 28, 6454 },
        { 1491020, 1000776, 15, 11, 5, 4, 2415, 203 },
        { 1979844, 1491021, 11, 15, 4, 5, 203, 2408 },
        { 1996938, 1979845, 19, 7, 8, 1, 17094, 1 },
        { 2013570, 1996939, 7, 19, 1, 8, 1, 16632 },
    };

    private static readonly int[] Weights =
    {
        1, 3, 9, 27, 81, 65, 17, 51, 64, 14, 42, 37, 22, 66,
        20, 60, 2, 6, 18, 54, 73, 41, 34, 13, 39, 28, 84, 74,
    };

    /// <summary>The check character's sequence number of each checksum 0 to 88.</summary>
    private static readonly int[] CheckSequence =
    {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25,
        26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 45, 52, 57, 63, 64, 65,
        66, 73, 74, 75, 76, 77, 78, 79, 82, 126, 127, 128, 129, 130, 132, 141, 142, 143, 144, 145, 146,
        210, 211, 212, 213, 214, 215, 216, 217, 220, 316, 317, 318, 319, 320, 322, 323, 326, 337,
    };

    protected override void Validate()
    {
        if (encodedBytes == null || encodedBytes.Length == 0)
        {
            throw new BarCodeException(BarCodeException.EnumErrorCode.NotHaveValue);
        }
        if (CompositeType != GS1CompositeType.None)
        {
            IsComposite = true;
        }
        // "01" and 14 digits (the check digit is not encoded), or the GTIN's 13 or 14 digits.
        Match match = Regex.Match(Text, "^(?:01)?([01][0-9]{12})[0-9]?$");
        if (!match.Success || Text.Length != 13 && Text.Length != 14 && Text.Length != 16)
        {
            throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
        }
        long value = long.Parse(match.Groups[1].Value) + (IsComposite ? 2015133531096L : 0);
        int[] left = Widths((int)(value / 2013571));
        int[] right = Widths((int)(value % 2013571));
        int checksum = 0;
        for (int i = 0; i < 14; i++)
        {
            checksum += left[i] * Weights[i] + right[i] * Weights[14 + i];
        }
        int sequence = CheckSequence[checksum % 89];
        int[] odd = Rss14Omnidirectional.GetElementWidths(sequence / 21, 8, 6, 3, true);
        int[] even = Rss14Omnidirectional.GetElementWidths(sequence % 21, 8, 6, 3, true);
        var elements = new System.Collections.Generic.List<int> { 1, 1 };
        elements.AddRange(left);
        for (int i = 0; i < 6; i++)
        {
            elements.Add(odd[i]);
            elements.Add(even[i]);
        }
        elements.AddRange(new[] { 1, 1 });
        elements.AddRange(right);
        elements.AddRange(new[] { 1, 1 });
        var row = new System.Collections.Generic.List<bool>();
        for (int i = 0; i < elements.Count; i++)
        {
            row.AddRange(System.Linq.Enumerable.Repeat(i % 2 == 1, elements[i]));
        }
        Pattern = new[] { row.ToArray() };
        IsSeparator = new[] { false };
    }

    // The fourteen element widths of a character value, odd and even interleaved.
    private static int[] Widths(int value)
    {
        int g = 0;
        while (value > Groups[g, 0])
        {
            g++;
        }
        int[] odd = Rss14Omnidirectional.GetElementWidths((value - Groups[g, 1]) / Groups[g, 7], Groups[g, 2], 7, Groups[g, 4], true);
        int[] even = Rss14Omnidirectional.GetElementWidths((value - Groups[g, 1]) % Groups[g, 7], Groups[g, 3], 7, Groups[g, 5], false);
        var widths = new int[14];
        for (int i = 0; i < 7; i++)
        {
            widths[2 * i] = odd[i];
            widths[2 * i + 1] = even[i];
        }
        return widths;
    }
}
