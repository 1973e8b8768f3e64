using System;
using System.Collections.Generic;
using System.Drawing;
using C1.BarCode;

/// <summary>
/// GS1 DataBar Expanded Stacked (ISO/IEC 24724). The text (element strings, FNC1 as U+2000) is
/// encoded as the linkage flag, the encodation method ("1" for a leading AI 01, else "00"), the
/// variable length field and the general purpose field, padded to whole 12-bit symbol characters;
/// a mod-211 check character leads them, and each pair of characters shares a finder pattern. The
/// characters are stacked in rows of an even number of segments, the fewest that keep to RowCount
/// rows, with the separator rows between them. The character groups, finder patterns, finder
/// sequences and check weights are the standard's tables, as the BWIPP library (bwip-js, MIT)
/// holds them.
/// </summary>
internal class RssExpandedStackedRenderer : BarCodeRenderer
{
    /// <summary>
    /// FNC1 is held as -1 so it can never equal a character of the text.
    /// </summary>
    private const int Fnc1 = -1;

    /// <summary>Per group: largest value, group base, odd and even modules, odd and even widest element, odd and even combinations.</summary>
    private static readonly int[,] Groups =
    {
        { 347, 0, 12, 5, 7, 2, 87, 4 },
        { 1387, 348, 10, 7, 5, 4, 52, 20 },
        { 2947, 1388, 8, 9, 4, 5, 30, 52 },
        { 3987, 2948, 6, 11, 3, 6, 10, 104 },
        { 4191, 3988, 4, 13, 1, 8, 1, 204 },
    };

    /// <summary>The finder patterns A1, A2, B1, B2, ... F2 (A2 and the others of 2 reversed).</summary>
    private static readonly int[,] Finders =
    {
        { 1, 8, 4, 1, 1 }, { 1, 1, 4, 8, 1 }, { 3, 6, 4, 1, 1 }, { 1, 1, 4, 6, 3 },
        { 3, 4, 6, 1, 1 }, { 1, 1, 6, 4, 3 }, { 3, 2, 8, 1, 1 }, { 1, 1, 8, 2, 3 },
        { 2, 6, 5, 1, 1 }, { 1, 1, 5, 6, 2 }, { 2, 2, 9, 1, 1 }, { 1, 1, 9, 2, 2 },
    };

    /// <summary>The finder sequences by the number of finders less two.</summary>
    private static readonly int[][] Sequences =
    {
        new[] { 0, 1 }, new[] { 0, 3, 2 }, new[] { 0, 5, 2, 7 }, new[] { 0, 9, 2, 7, 4 },
        new[] { 0, 9, 2, 7, 6, 11 }, new[] { 0, 9, 2, 7, 8, 11, 10 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 },
        new[] { 0, 1, 2, 3, 4, 5, 6, 9, 8 }, new[] { 0, 1, 2, 3, 4, 5, 6, 9, 10, 11 },
        new[] { 0, 1, 2, 3, 4, 7, 6, 9, 8, 11, 10 },
    };

    /// <summary>The check weights of the characters left and right of each finder (A1 left is the check character).</summary>
    private static readonly int[] Weights =
    {
        -1, -1, -1, -1, -1, -1, -1, -1, 77, 96, 32, 81, 27, 9, 3, 1,
        20, 60, 180, 118, 143, 7, 21, 63, 205, 209, 140, 117, 39, 13, 145, 189,
        193, 157, 49, 147, 19, 57, 171, 91, 132, 44, 85, 169, 197, 136, 186, 62,
        185, 133, 188, 142, 4, 12, 36, 108, 50, 87, 29, 80, 97, 173, 128, 113,
        150, 28, 84, 41, 123, 158, 52, 156, 166, 196, 206, 139, 187, 203, 138, 46,
        76, 17, 51, 153, 37, 111, 122, 155, 146, 119, 110, 107, 106, 176, 129, 43,
        16, 48, 144, 10, 30, 90, 59, 177, 164, 125, 112, 178, 200, 137, 116, 109,
        70, 210, 208, 202, 184, 130, 179, 115, 190, 204, 68, 93, 31, 151, 191, 134,
        148, 22, 66, 198, 172, 94, 71, 2, 40, 154, 192, 64, 162, 54, 18, 6,
        120, 149, 25, 75, 14, 42, 126, 167, 175, 199, 207, 69, 23, 78, 26, 79,
        103, 98, 83, 38, 114, 131, 182, 124, 159, 53, 88, 170, 127, 183, 61, 161,
        55, 165, 73, 8, 24, 72, 5, 15, 89, 100, 174, 58, 160, 194, 135, 45,
    };

    /// <summary>The number of rows the symbol may take (1 to 11).</summary>
    public int RowCount = 2;

    /// <summary>The symbol: data rows of 34 modules' height and separator rows of one.</summary>
    internal bool[][] Pattern;
    /// <summary>
    /// One entry per row of Pattern; true rows are drawn one module high, the others at the data
    /// row height.
    /// </summary>
    internal bool[] IsSeparator;

    public override bool HasHumanText
    {
        get { return true; }
    }

    protected override string TransformText(string s)
    {
        // A line break is the FNC1 separator: CR is dropped and LF becomes U+2000, so "\r\n"
        // yields one FNC1.
        return string.IsNullOrEmpty(s) ? s : s.Replace("\r", "").Replace('\n', '\u2000');
    }

    protected override void Validate()
    {
        base.Validate();
        string text = TransformText(Text);
        // The padding in Encode depends on the segment count, so each even width from 2 to 22
        // segments is encoded anew until the rows fit. 22 is taken even when it does not fit, and
        // a RowCount below 1 counts as 1.
        for (int segments = 2; segments <= 22; segments += 2)
        {
            List<int> characters = Encode(text, segments);
            // Adds the check character, which Layout puts in front.
            int total = characters.Count + 1;
            if ((total + segments - 1) / segments <= Math.Max(1, RowCount) || segments == 22)
            {
                // At any width, more than 22 characters is too long.
                if (total > 22)
                {
                    throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
                }
                Layout(characters, segments);
                return;
            }
        }
    }

    // The bits of the data characters: linkage flag, method, variable length field, compressed
    // GTIN, general purpose field and pad.
    private List<int> Encode(string text, int segments)
    {
        var bits = new List<int>();
        Action<int, int> put = (value, count) =>
        {
            for (int i = count - 1; i >= 0; i--)
            {
                bits.Add((value >> i) & 1);
            }
        };
        var field = new List<int>();
        foreach (char c in text)
        {
            field.Add(c == '\u2000' ? Fnc1 : c);
        }
        // Linkage flag: 1 only when a composite component is set.
        put(CompositeType != GS1CompositeType.None ? 1 : 0, 1);
        // Method "1" needs AI 01 followed by 14 digits.
        bool gtin = text.Length >= 16 && text.StartsWith("01");
        for (int i = 2; gtin && i < 16; i++)
        {
            gtin = char.IsDigit(text[i]);
        }
        int vlf;
        if (gtin)
        {
            put(1, 1);
            // vlf marks the two bits reserved for the variable length field, filled in once the
            // padded size is known.
            vlf = bits.Count;
            put(0, 2);
            // The first digit takes 4 bits and the next twelve take 10 bits per three. The
            // fourteenth digit, the GTIN check digit, is not encoded.
            put(text[2] - '0', 4);
            for (int i = 3; i < 15; i += 3)
            {
                put(int.Parse(text.Substring(i, 3)), 10);
            }
            // Drops the AI 01 element string and the FNC1 that ends it, if there is one.
            field.RemoveRange(0, Math.Min(field.Count, text.Length > 16 && text[16] == '\u2000' ? 17 : 16));
        }
        else
        {
            put(0, 2);
            vlf = bits.Count;
            put(0, 2);
        }
        bool numeric = GeneralPurpose(field, bits, segments);

        // Counts the check character's 12 bits so that Remaining sizes the whole symbol.
        int count = bits.Count + 12;
        int pad = Remaining(count, segments);
        int characters = (count + pad) / 12;
        // Variable length field: the parity of the character count, then 1 above 14 characters.
        // Example: 17 characters give 1, 1.
        bits[vlf] = characters % 2;
        bits[vlf + 1] = characters <= 14 ? 0 : 1;
        var padding = new List<int>();
        // A field ending in numeric mode first latches to alphanumeric (0000), then repeats the
        // 00100 pad, cut to exactly pad bits.
        if (numeric && pad > 0)
        {
            padding.AddRange(new[] { 0, 0, 0, 0 });
        }
        while (padding.Count < pad)
        {
            padding.AddRange(new[] { 0, 0, 1, 0, 0 });
        }
        bits.AddRange(padding.GetRange(0, pad));

        var result = new List<int>();
        // Here bits.Count plus the check character's 12 is a multiple of 12, so every slice is
        // whole; bits are read most significant first.
        for (int i = 0; i < bits.Count; i += 12)
        {
            int value = 0;
            for (int j = 0; j < 12; j++)
            {
                value = value * 2 + bits[i + j];
            }
            result.Add(value);
        }
        return result;
    }

    // The bits up to the next valid size: whole characters, at least four with the check character
    // and at least two on the last row.
    private static int Remaining(int count, int segments)
    {
        // At least 48 bits (four characters), rounded up to whole characters. One more is added
        // when the last row would hold a single character. Example: 50 bits → 60, 5 characters, 5
        // % 4 = 1 → 72, so 22 are returned.
        int size = Math.Max(48, (count + 11) / 12 * 12);
        if (size / 12 % segments == 1)
        {
            size += 12;
        }
        return size - count;
    }

    private static bool IsDigit(int c)
    {
        return c >= '0' && c <= '9';
    }

    private static bool IsAlphanumeric(int c)
    {
        return IsDigit(c) || c == Fnc1 || c >= 'A' && c <= 'Z' || c == '*' || c >= ',' && c <= '/';
    }

    private static bool IsIso646(int c)
    {
        return IsAlphanumeric(c) || c >= 'a' && c <= 'z' || c == '!' || c == '"' || c >= '%' && c <= '/'
            || c >= ':' && c <= '?' || c == '_' || c == ' ';
    }

    // Numeric, alphanumeric and ISO 646 encodation of the general purpose field; true when it
    // ends in numeric mode.
    private static bool GeneralPurpose(List<int> field, List<int> bits, int segments)
    {
        int n = field.Count;
        // numericRuns[i] is the number of characters from i taken by consecutive digit/FNC1 pairs.
        // alphaRuns[i] is the alphanumeric run from i. nextIso[i] is the distance to the next
        // character only ISO 646 can hold, with 9999 for none.
        var numericRuns = new int[n + 2];
        var alphaRuns = new int[n + 1];
        var nextIso = new int[n + 1];
        // A last lone digit is paired with '0' in the scan below; this -1 makes its run 1, not 2.
        numericRuns[n + 1] = -1;
        nextIso[n] = 9999;
        for (int i = n - 1; i >= 0; i--)
        {
            int c = field[i], d = i < n - 1 ? field[i + 1] : '0';
            bool pair = (IsDigit(c) || c == Fnc1) && (IsDigit(d) || d == Fnc1) && !(c == Fnc1 && d == Fnc1);
            numericRuns[i] = pair ? numericRuns[i + 2] + 2 : 0;
            alphaRuns[i] = IsAlphanumeric(c) ? alphaRuns[i + 1] + 1 : 0;
            nextIso[i] = IsIso646(c) && !IsAlphanumeric(c) ? 0 : nextIso[i + 1] + 1;
        }

        Action<int, int> put = (value, count) =>
        {
            for (int b = count - 1; b >= 0; b--)
            {
                bits.Add((value >> b) & 1);
            }
        };
        Func<int, int> digit = c => c == Fnc1 ? 10 : c - '0';
        int mode = 0; // 0 numeric, 1 alphanumeric, 2 ISO 646
        int p = 0;
        while (p < n)
        {
            int c = field[p];
            if (!IsIso646(c))
            {
                // Any character outside the ISO 646 subset fails the whole encoding.
                throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
            }
            if (mode == 0)
            {
                if (p <= n - 2)
                {
                    int d = field[p + 1];
                    if ((IsDigit(c) || c == Fnc1) && (IsDigit(d) || d == Fnc1) && !(c == Fnc1 && d == Fnc1))
                    {
                        // A pair takes 7 bits as 11 × first + second + 8, with FNC1 worth 10.
                        // Example: "12" → 21.
                        put(digit(c) * 11 + digit(d) + 8, 7);
                        p += 2;
                    }
                    else
                    {
                        // 0000 latches from numeric to alphanumeric.
                        put(0, 4);
                        mode = 1;
                    }
                }
                else if (!IsDigit(c))
                {
                    put(0, 4);
                    mode = 1;
                }
                else
                {
                    // A last digit with 4 to 6 bits left before the next size goes alone as digit
                    // + 1 in 4 bits, shifted to fill them. Example: rem 5, digit 7 → 8 << 1 = 16
                    // in 5 bits. Otherwise it is paired with FNC1.
                    int rem = Remaining(bits.Count + 12, segments);
                    if (rem >= 4 && rem <= 6)
                    {
                        put((c - '0' + 1) << (rem - 4), rem);
                    }
                    else
                    {
                        put(digit(c) * 11 + 10 + 8, 7);
                    }
                    p++;
                }
            }
            else if (c == Fnc1)
            {
                // FNC1 in alphanumeric or ISO 646 mode is 01111 and returns to numeric mode.
                put(15, 5);
                mode = 0;
                p++;
            }
            else if (mode == 1)
            {
                if (!IsAlphanumeric(c))
                {
                    // 00100 latches from alphanumeric to ISO 646.
                    put(4, 5);
                    mode = 2;
                }
                else if (numericRuns[p] >= 6 || numericRuns[p] >= 4 && p + numericRuns[p] == n)
                {
                    // Back to numeric (000) only for at least six digits, or at least four that
                    // run to the end.
                    put(0, 3);
                    mode = 0;
                }
                else
                {
                    // '0' → 5 in 5 bits, 'A' → 32 and ',' → 59 in 6 bits.
                    if (IsDigit(c)) put(c - 43, 5);
                    else if (c >= 'A' && c <= 'Z') put(c - 33, 6);
                    else if (c == '*') put(58, 6);
                    else put(c + 15, 6);
                    p++;
                }
            }
            else
            {
                // ISO 646 mode is left only when no ISO-only character comes within the next 10:
                // for numeric, at least four digits must follow; for alphanumeric, at least five
                // characters.
                if (numericRuns[p] >= 4 && nextIso[p] >= 10)
                {
                    put(0, 3);
                    mode = 0;
                }
                else if (alphaRuns[p] >= 5 && nextIso[p] >= 10)
                {
                    put(4, 5);
                    mode = 1;
                }
                else
                {
                    // 'A' → 64 and 'a' → 90 in 7 bits; punctuation takes 8 bits from 232.
                    if (IsDigit(c)) put(c - 43, 5);
                    else if (c >= 'A' && c <= 'Z') put(c - 1, 7);
                    else if (c >= 'a' && c <= 'z') put(c - 7, 7);
                    else if (c == '!') put(232, 8);
                    else if (c == '"') put(233, 8);
                    else if (c >= '%' && c <= '/') put(c + 197, 8);
                    else if (c >= ':' && c <= '?') put(c + 187, 8);
                    else if (c == '_') put(251, 8);
                    else put(252, 8);
                    p++;
                }
            }
        }
        // When this is true, the padding in Encode starts with a latch.
        return mode == 0;
    }

    // The eight element widths of a character value: odd and even elements interleaved, or in
    // reverse for a character right of its finder.
    private static int[] Widths(int value, bool reversed)
    {
        // Groups are ordered by largest value, so the first group whose largest value is not below
        // the value holds it.
        int g = 0;
        while (value > Groups[g, 0])
        {
            g++;
        }
        // The offset within the group splits into an odd index (quotient) and an even index
        // (remainder) by the even combinations. Example: 100 in the first group → odd 25, even 0.
        int[] odd = Rss14Omnidirectional.GetElementWidths((value - Groups[g, 1]) / Groups[g, 7], Groups[g, 2], 4, Groups[g, 4], false);
        int[] even = Rss14Omnidirectional.GetElementWidths((value - Groups[g, 1]) % Groups[g, 7], Groups[g, 3], 4, Groups[g, 5], true);
        var widths = new int[8];
        for (int j = 0; j < 4; j++)
        {
            // A character right of a finder is read right to left, so its widths run reversed.
            if (reversed)
            {
                widths[7 - 2 * j] = odd[j];
                widths[6 - 2 * j] = even[j];
            }
            else
            {
                widths[2 * j] = odd[j];
                widths[2 * j + 1] = even[j];
            }
        }
        return widths;
    }

    private void Layout(List<int> data, int segments)
    {
        // With the check character there are data.Count + 1 characters and one finder per two.
        // Example: 5 data characters need 3 finders, Sequences[1].
        int[] sequence = Sequences[(data.Count - 2) / 2];
        // Slot 0 holds the place of the check character, which is computed after the others.
        var characters = new List<int[]> { null };
        // w starts at 8 because the check character's own eight weights are not used.
        int checksum = 0, w = 8;
        var weights = new List<int>();
        foreach (int s in sequence)
        {
            for (int i = 0; i < 16; i++)
            {
                weights.Add(Weights[s * 16 + i]);
            }
        }
        for (int x = 0; x < data.Count; x++)
        {
            // data[x] lands at position x + 1, so an even x sits right of a finder and is
            // reversed.
            int[] widths = Widths(data[x], x % 2 == 0);
            characters.Add(widths);
            foreach (int element in widths)
            {
                checksum += element * weights[w++];
            }
        }
        // The check value folds in the character count: checksum mod 211 plus 211 × (characters −
        // 4). Example: 7 characters and checksum 500 → 78 + 633 = 711.
        characters[0] = Widths(checksum % 211 + (data.Count - 3) * 211, false);

        int count = characters.Count, rowCount = (count + segments - 1) / segments;
        var rows = new List<List<bool>>();
        var separators = new List<bool[]>();
        int firstElements = 0;
        for (int r = 0; r < rowCount; r++)
        {
            var elements = new List<int>();
            // A zero-width first element flips the color of every following element in this row.
            if (segments % 4 != 0 && r % 2 == 1)
            {
                elements.Add(0);
            }
            elements.Add(1);
            elements.Add(1);
            for (int i = 0; i < segments && r * segments + i < count; i++)
            {
                int pos = r * segments + i;
                elements.AddRange(characters[pos]);
                // A finder follows each character at an even position.
                for (int f = 0; pos % 2 == 0 && f < 5; f++)
                {
                    elements.Add(Finders[sequence[pos / 2], f]);
                }
            }
            elements.Add(1);
            elements.Add(1);
            if (r == 0)
            {
                firstElements = elements.Count;
            }
            var row = new List<bool>();
            for (int i = 0; i < elements.Count; i++)
            {
                for (int k = 0; k < elements[i]; k++)
                {
                    // Even elements are light and odd ones dark, counting from the left guard.
                    row.Add(i % 2 == 1);
                }
            }
            // The separator inverts the row, and alternates under the finders' light modules.
            var sep = new bool[row.Count];
            for (int i = 0; i < row.Count; i++)
            {
                sep[i] = !row[i];
            }
            var finders = new List<int>();
            // Finders are 15 modules wide and start 49 modules apart from module 19 (the 2-module
            // guard plus one 17-module character). Only finders that fit in this row count.
            for (int start = 19; start <= row.Count - 13; start += 98) finders.Add(start);
            for (int start = 68; start <= row.Count - 13; start += 98) finders.Add(start);
            foreach (int start in finders)
            {
                for (int i = start; i <= start + 14; i++)
                {
                    // Under a light module, the separator is dark if the row module before is dark
                    // or the separator module before is light.
                    sep[i] = !row[i] && (row[i - 1] || !sep[i - 1]);
                }
            }
            // The separator's four modules at each end stay light.
            for (int i = 0; i < 4; i++)
            {
                sep[i] = sep[row.Count - 1 - i] = false;
            }
            var sepList = new List<bool>(sep);
            // With a multiple of four segments, every second row runs right to left. A short last
            // row with an odd number of finders instead moves right by one module.
            if (segments % 4 == 0 && r % 2 == 1)
            {
                if (elements.Count != firstElements && finders.Count % 2 == 1)
                {
                    row.Insert(0, false);
                    sepList.Insert(0, false);
                }
                else
                {
                    row.Reverse();
                    sepList.Reverse();
                }
            }
            rows.Add(row);
            separators.Add(sepList.ToArray());
        }

        // All rows take the first row's width; a shorter row is filled with light modules on the
        // right.
        int width = rows[0].Count;
        var lines = new List<bool[]>();
        var separatorRows = new List<bool>();
        for (int r = 0; r < rowCount; r++)
        {
            bool[] sep = new bool[width];
            Array.Copy(separators[r], sep, Math.Min(width, separators[r].Length));
            bool[] line = new bool[width];
            rows[r].CopyTo(0, line, 0, Math.Min(width, rows[r].Count));
            if (r != 0)
            {
                lines.Add(sep);
                separatorRows.Add(true);
            }
            lines.Add(line);
            separatorRows.Add(false);
            // Between two data rows come the upper row's separator, an alternating row with four
            // light modules at each end, and the lower row's separator.
            if (r != rowCount - 1)
            {
                lines.Add(sep);
                separatorRows.Add(true);
                var middle = new bool[width];
                for (int i = 4; i < width - 4; i++)
                {
                    middle[i] = i % 2 == 1;
                }
                lines.Add(middle);
                separatorRows.Add(true);
            }
        }
        Pattern = lines.ToArray();
        IsSeparator = separatorRows.ToArray();
    }

    protected override C1.Win.Interop.Size CalculateSize()
    {
        // Separator rows are one module high in screen pixels, never under 1.
        baseHeight = ModuleSize;
        if (Dpi != -1)
        {
            baseHeight = baseHeight * ScreenDpi / Dpi;
        }
        if (baseHeight < 1.0)
        {
            baseHeight = 1.0;
        }
        // ModuleRatio is the data row height. It is raised here to 34 module heights, and the
        // raised value stays for later calls.
        if (ModuleRatio < baseHeight * 34.0)
        {
            ModuleRatio = baseHeight * 34.0;
        }
        double height = 0;
        foreach (bool separator in IsSeparator)
        {
            height += separator ? baseHeight : ModuleRatio;
        }
        // Width is the column count × ModuleSize, without the Dpi scaling.
        return new C1.Win.Interop.Size((int)(Pattern[0].Length * ModuleSize), (int)height);
    }

    protected override void DrawModules(IDrawingDevice device, Color color)
    {
        double y = 0;
        for (int r = 0; r < Pattern.Length; r++)
        {
            double height = IsSeparator[r] ? baseHeight : ModuleRatio;
            for (int x = 0; x < Pattern[r].Length; x++)
            {
                if (Pattern[r][x])
                {
                    // Each dark module is drawn as its own rectangle, with the same row heights as
                    // CalculateSize.
                    DrawBar(device, color, x * ModuleSize, y, (x + 1) * ModuleSize, y + height);
                }
            }
            y += height;
        }
    }
}
