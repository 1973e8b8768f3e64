/*
 * Turns a numeric payload of up to 14 digits into 42 alternating space and bar widths, then draws
 * them as a single-row symbol. Validate normalises the text and splits the number into four
 * values. Each value is encoded by EncodeDataCharacter, which picks a parameter table and calls
 * GetElementWidths, and the results fill secondaryBytes together with two finder patterns chosen
 * from the weighted checksum. CalculateSize and DrawBars use the ModuleSize that FitModuleWidth
 * sets and the widths Validate stored, so Validate must run before drawing. Subclasses reuse
 * Validate and the width array but size and lay it out differently.
 */
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using C1.BarCode;

internal class Rss14Omnidirectional : BarCodeRenderer
{
    /// <summary>
    /// Set by Validate once the 14 digits are known; while it is null, DisplayText falls back to
    /// the base text.
    /// </summary>
    string humanReadableText;
    /// <summary>
    /// Writes one data character as eight widths at offset and returns its weighted share of the
    /// checksum. The value, minus the start of its table's range, is split by Modulus: inner
    /// characters take the remainder as odd and the quotient as even, outer ones the reverse.
    /// Example: outer value 200 selects the second wide table (range 161 to 960), leaving 39, so
    /// odd is 39 / 10 = 3 and even is 39 % 10 = 9.
    /// </summary>
    int EncodeDataCharacter(byte[] widths, int offset, int value, bool inside, bool leftToRight, int position)
    {
        // SelectTable stores the range start in the shared table's ValueOffset, which the next
        // lines read back; it returns null past the last MaxValue, 2840 wide or 1596 narrow.
        OmniCodeTable table = OmniCodeTable.SelectTable((short)value, inside ? OmniCodeTable.NarrowTables : OmniCodeTable.WideTables);
        int oddValue = value - table.ValueOffset;
        oddValue = (inside ? (oddValue % table.Modulus) : (oddValue / table.Modulus));
        int evenValue = value - table.ValueOffset;
        evenValue = (inside ? (evenValue / table.Modulus) : (evenValue % table.Modulus));
        // Each group of four widths sums to its table's group base; the noNarrow flag is opposite
        // for the odd and even groups of the same character.
        int[] oddWidths = GetElementWidths(oddValue, table.OddGroupBase, 4, table.OddGroupSize, !inside);
        int[] evenWidths = GetElementWidths(evenValue, table.EvenGroupBase, 4, table.EvenGroupSize, inside);
        int checksum = 0;
        int weightRow = position - 1;
        int weightIndex = 0;
        // Widths are interleaved odd, even; with leftToRight false the pairs are written from the
        // last back, even first, so the character is mirrored. The checksum always walks odd[i]
        // then even[i], so it does not depend on direction.
        for (int i = 0; i < 4; i++)
        {
            if (leftToRight)
            {
                widths[offset++] = (byte)oddWidths[i];
                widths[offset++] = (byte)evenWidths[i];
            }
            else
            {
                widths[offset++] = (byte)evenWidths[3 - i];
                widths[offset++] = (byte)oddWidths[3 - i];
            }
            // The weight row is position minus 1; odd widths use even columns and even widths use
            // odd columns.
            checksum += oddWidths[i] * ChecksumWeights[weightRow, weightIndex++];
            checksum += evenWidths[i] * ChecksumWeights[weightRow, weightIndex++];
        }
        return checksum;
    }
    /// <summary>
    /// Copies one five-width row of FinderPatterns at offset, reversed when leftToRight is false;
    /// pattern must be 0 to 8.
    /// </summary>
    void WriteFinderPattern(byte[] widths, int offset, int pattern, bool leftToRight)
    {
        for (int i = 0; i < 5; i++)
        {
            widths[offset++] = FinderPatterns[pattern, leftToRight ? i : 4 - i];
        }
    }
    /// <summary>
    /// Normalises the decoded text to exactly 14 digits, stores the 42 widths in secondaryBytes and
    /// builds the display text; input it rejects raises BarCodeException with BadValue or
    /// TooBigValue.
    /// </summary>
    protected override void Validate()
    {
        base.Validate();
        string stringData = this.Encoding.GetString(encodedBytes);
        Match match = null;
        // Prefixed form: the first digit (0 or 1) is kept, the following 1 is dropped, and the
        // result is cut to 14 characters, so a 14-digit tail loses its last digit. Example:
        // "0112345678901234" becomes "01234567890123".
        if ((match = Regex.Match(stringData, "^([01])1([0-9]{13,14})$")).Success)
        {
            stringData = match.Groups[1].Value + match.Groups[2].Value;
            if (stringData.Length > 14)
            {
                stringData = stringData.Substring(0, 14);
            }
        }
        else if (Regex.IsMatch(stringData, "^[0-9]+$"))
        {
            // Plain digits: more than 14 are rejected, shorter input is left-padded to 14 (for
            // example "12345" becomes "00000000012345"), and the leading digit must still be 0 or
            // 1.
            if (stringData.Length > 14)
            {
                throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
            }
            stringData = "00000000000000" + stringData;
            stringData = stringData.Substring(stringData.Length - 14);
            if (stringData[0] != '0' && stringData[0] != '1')
            {
                throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
            }
        }
        else
        {
            throw new BarCodeException(BarCodeException.EnumErrorCode.BadValue);
        }
        // Layout: left outer 0 to 7, left finder 8 to 12, left inner 13 to 20, right inner 21 to
        // 28, right finder 29 to 33, right outer 34 to 41.
        secondaryBytes = new byte[42];
        long value = long.Parse(stringData);
        // Without the composite flag the largest accepted value, 19999999999999, is below 4537077
        // squared (about 2.06 × 10^13). Adding 10^13 can pass that limit, so it is checked only
        // here.
        if (IsComposite)
        {
            value += 10000000000000L;
            if (value >= 4537077L * 4537077L)
            {
                throw new BarCodeException(BarCodeException.EnumErrorCode.TooBigValue);
            }
        }
        // 4537077 is 1597 × 2841, so each half yields an outer value of 0 to 2840 and an inner
        // value of 0 to 1596, the top MaxValue of WideTables and NarrowTables. Example: 12345678
        // gives leftPair 2 and rightPair 3271524, which splits into outer 2048 and inner 868.
        int leftPair = (int)(value / 4537077L);
        int rightPair = (int)(value % 4537077L);
        int leftOuter = leftPair / 1597;
        int leftInner = leftPair % 1597;
        int rightOuter = rightPair / 1597;
        int rightInner = rightPair % 1597;
        // Weight rows follow position: 1 left outer, 2 left inner, 3 right outer, 4 right inner,
        // whatever their offset. Inner characters use the narrow tables, and the left inner and
        // right outer are written mirrored.
        int checksum = (0 + EncodeDataCharacter(secondaryBytes, 0, leftOuter, false, true, 1) + EncodeDataCharacter(secondaryBytes, 13, leftInner, true, false, 2) + EncodeDataCharacter(secondaryBytes, 34, rightOuter, false, false, 3) + EncodeDataCharacter(secondaryBytes, 21, rightInner, true, true, 4)) % 79;
        // Skipping 8 and 72 maps the 0 to 78 remainder onto 0 to 80 without those two values, so
        // checksum / 9 and checksum % 9 both index FinderPatterns rows 0 to 8. Example: 40 becomes
        // 41, giving patterns 4 and 5; 75 becomes 77, giving 8 and 5.
        if (checksum >= 8)
        {
            checksum++;
        }
        if (checksum >= 72)
        {
            checksum++;
        }
        WriteFinderPattern(secondaryBytes, 8, checksum / 9, true);
        WriteFinderPattern(secondaryBytes, 29, checksum % 9, false);
        if (!string.IsNullOrEmpty(stringData))
        {
            // The first digit and a 1 go in parentheses, followed by the other 13 digits and the
            // digit from CheckDigit.ComputeCheckDigit; "00000000012345" gives "(01)0000000012345"
            // plus that digit.
            this.humanReadableText = "(" + stringData[0].ToString() + "1)" + stringData.Substring(1) + CheckDigit.ComputeCheckDigit(stringData).ToString();
        }
    }
    public override string DisplayText
    {
        get
        {
            return this.humanReadableText ?? base.DisplayText;
        }
    }

    /// <summary>
    /// Private and not virtual, so the FitModuleWidth and CalculateSize defined here always see 96
    /// modules, or 101 when CompositeType is nonzero; a subclass with another count must override
    /// both methods next to its own GetModuleCount.
    /// </summary>
    private double GetModuleCount()
    {
        return (int)CompositeType == 0 ? 96 : 101;
    }
    /// <summary>
    /// Starts at a module size of 250, adjusted by ApplyResolution when Dpi is set, and widens it
    /// to fill RequestedSize.Width unless that is -1; the result never drops below that starting
    /// size. Example: 48000 over 96 modules gives 500, while 9600 gives 100 and is raised back to
    /// the floor.
    /// </summary>
    protected override void FitModuleWidth()
    {
        double moduleCount = (double)GetModuleCount();
        ModuleSize = 250.0;
        if (Dpi != -1)
        {
            ApplyResolution();
        }
        double moduleWidth;
        double requestedWidth = RequestedSize.Width;
        // A negative width other than -1 becomes 0, which the floor below then replaces.
        if (requestedWidth < 0.0)
        {
            requestedWidth = 0.0;
        }
        moduleWidth = ((!(RequestedSize.Width != -1.0)) ? ModuleSize : (requestedWidth * 10.0 / moduleCount / 10.0));
        if (moduleWidth < ModuleSize)
        {
            moduleWidth = ModuleSize;
        }
        ModuleSize = moduleWidth;
    }
    /// <summary>
    /// Width is the module count times ModuleSize. Height is ModuleRatio, which defaults to 33 base
    /// heights when it is -1 and is kept at least 10, each one more when composite. baseHeight is
    /// ModuleSize rescaled by ScreenDpi / Dpi when Dpi is set, and never below 1. Example without
    /// Dpi or composite at 250: 24000 by 8250.
    /// </summary>
    protected override C1.Win.Interop.Size CalculateSize()
    {
        double height;
        double moduleCount = (double)GetModuleCount();
        int compositeRows = (int)CompositeType != 0 ? 1 : 0;
        baseWidth = moduleCount * ModuleSize;
        double width = baseWidth;
        baseHeight = ModuleSize;
        if (Dpi != -1)
        {
            baseHeight = baseHeight * ScreenDpi / Dpi;
        }
        if (baseHeight < 1.0)
        {
            baseHeight = 1.0;
        }
        if (ModuleRatio == -1.0)
        {
            ModuleRatio = baseHeight * (double)(33 + compositeRows);
        }
        if (ModuleRatio < baseHeight * (double)(10 + compositeRows))
        {
            ModuleRatio = baseHeight * (double)(10 + compositeRows);
        }
        height = ModuleRatio;
        return new C1.Win.Interop.Size((double)(int)width, (double)(int)height);
    }
    /// <summary>
    /// Draws a guard bar one module in, the 42 elements starting with a space, then a closing guard
    /// bar one module past the last element. Bars run the full ModuleRatio height. When composite,
    /// everything moves right by five modules and down by the top offset, and spaces draw the
    /// separator row above through DrawModule.
    /// </summary>
    protected override void DrawBars(IDrawingDevice device, Color color)
    {
        double barHeight = ModuleRatio;
        double originX = 0.0;
        double offsetX = ((int)CompositeType == 0) ? 0.0 : (ModuleSize * 5.0);
        double top = ((int)CompositeType == 0) ? 0.0 : PercentOf(ModuleSize);
        double x = ModuleSize;
        DrawBar(device, color, originX + x + offsetX, top, originX + x + PercentOf(ModuleSize) + offsetX, barHeight);
        x += ModuleSize;
        bool isBar = false;
        // totalModules and moduleIndex give DrawModule each element's module position within all
        // 42 elements.
        int totalModules = secondaryBytes.Sum((byte module) => (int)module);
        int moduleIndex = 0;
        int i = 0, length = secondaryBytes.Length;
        while (i < length)
        {
            byte elementWidth = secondaryBytes[i];
            if (isBar)
            {
                DrawBar(device, color, originX + x + offsetX, top, originX + x + PercentOf(ModuleSize * (double)(int)elementWidth) + offsetX, barHeight);
            }
            else if ((int)CompositeType != 0)
            {
                double separatorX = x;
                bool drawModule = true;
                int leadingModules = 2;
                int trailingModules = 2;
                // isBar starts false and flips per element, so only even indexes reach here; among
                // the finder elements that means 8, 10, 12, 30 and 32, whose separator modules
                // alternate on and off one at a time, starting on. Other spaces go to DrawModule
                // as one run of their full width.
                if (i >= 8 && i < 13 || i >= 29 && i < 33)
                {
                    for (int j = 0; j < elementWidth; j++)
                    {
                        if (drawModule)
                        {
                            DrawModule(device, color, originX + separatorX + offsetX, top - PercentOf(ModuleSize), originX + separatorX + PercentOf(ModuleSize) + offsetX, top, totalModules, moduleIndex + j, 1, leadingModules, trailingModules);
                        }
                        drawModule = !drawModule;
                        separatorX += PercentOf(ModuleSize);
                    }
                }
                else
                {
                    DrawModule(device, color, originX + x + offsetX, top - PercentOf(ModuleSize), originX + x + PercentOf(ModuleSize * (double)(int)elementWidth) + offsetX, top, totalModules, moduleIndex, (int)elementWidth, leadingModules, trailingModules);
                }
            }
            x += ModuleSize * (double)(int)elementWidth;
            moduleIndex += (int)elementWidth;
            isBar = !isBar;
            i++;
        }
        x += ModuleSize;
        DrawBar(device, color, originX + x + offsetX, top, originX + x + PercentOf(ModuleSize) + offsetX, barHeight);
    }
    /// <summary>
    /// Binomial coefficient C(n, r): multiplies from n down past the larger of r and n minus r,
    /// dividing by 1, 2 and so on along the way. Each division is exact because a product of k
    /// consecutive integers is divisible by k factorial. Example: C(5, 2) runs 5 / 1 = 5, then 5 ×
    /// 4 / 2 = 10; with r = 0 nothing runs and 1 is returned.
    /// </summary>
    static int Combinations(int n, int r)
    {
        int i;
        int maxDenominator, divisor, minDenominator;
        if (n - r > r)
        {
            minDenominator = r;
            maxDenominator = n - r;
        }
        else
        {
            minDenominator = n - r;
            maxDenominator = r;
        }
        int result = 1;
        divisor = 1;
        for (i = n; i > maxDenominator; i--)
        {
            result *= i;
            if (divisor <= minDenominator)
            {
                result /= divisor;
                divisor++;
            }
        }
        while (divisor <= minDenominator)
        {
            result /= divisor;
            divisor++;
        }
        return result;
    }
    /// <summary>
    /// Splits modules into elements widths, each at least 1 and at most maxWidth, the last taking
    /// the remainder, and picks the value-th such pattern. For each element but the last it tries
    /// widths 1, 2 and up, subtracting the number of patterns that begin with that width until
    /// value would go negative. When noNarrow is false, patterns with no width-1 element are not
    /// counted.
    /// </summary>
    internal static int[] GetElementWidths(int value, int modules, int elements, int maxWidth, bool noNarrow)
    {
        int[] widths = new int[elements];
        int bar, elementWidth, subValue, width;
        int narrowMask = 0;
        for (bar = 0; bar < elements - 1; bar++)
        {
            elementWidth = 1;
            // narrowMask keeps a bit for each element still at width 1; it is 0 only when every
            // earlier element and the current one are wider than 1.
            narrowMask |= 1 << bar;
            while (true)
            {
                subValue = Combinations(modules - elementWidth - 1, elements - bar - 2);
                if (!noNarrow && narrowMask == 0 && modules - elementWidth - (elements - bar - 1) >= elements - bar - 1)
                {
                    subValue -= Combinations(modules - elementWidth - (elements - bar), elements - bar - 2);
                }
                // Removes patterns in which a later element would exceed maxWidth; with one
                // element left, that is only the case where it would take more than maxWidth.
                if (elements - bar - 1 > 1)
                {
                    int lessValue = 0;
                    for (width = modules - elementWidth - (elements - bar - 2); width > maxWidth; width--)
                    {
                        lessValue += Combinations(modules - elementWidth - width - 1, elements - bar - 3);
                    }
                    subValue -= lessValue * (elements - 1 - bar);
                }
                else if (modules - elementWidth > maxWidth)
                {
                    subValue--;
                }
                value -= subValue;
                if (value < 0)
                {
                    break;
                }
                elementWidth++;
                narrowMask &= ~(1 << bar);
            }
            // Undoes the subtraction that made value negative, so value becomes the rank among
            // patterns that begin with the chosen width.
            value += subValue;
            modules -= elementWidth;
            widths[bar] = elementWidth;
        }
        // After the loop bar equals elements minus 1, and that last element takes whatever modules
        // remain.
        widths[bar] = modules;
        return widths;
    }
    /// <summary>
    /// One row of eight weights for each character position, read by EncodeDataCharacter.
    /// </summary>
    static int[,] ChecksumWeights = new int[,]
    {
        {
            1,
            3,
            9,
            27,
            2,
            6,
            18,
            54
        },
        {
            4,
            12,
            36,
            29,
            8,
            24,
            72,
            58
        },
        {
            16,
            48,
            65,
            37,
            32,
            17,
            51,
            74
        },
        {
            64,
            34,
            23,
            69,
            49,
            68,
            46,
            59
        }
    };
    /// <summary>
    /// Nine rows of five widths; Validate picks one row for each finder from the checksum.
    /// </summary>
    static byte[,] FinderPatterns = new byte[,]
    {
    {
            3,
            8,
            2,
            1,
            1
        },
        {
            3,
            5,
            5,
            1,
            1
        },
        {
            3,
            3,
            7,
            1,
            1
        },
        {
            3,
            1,
            9,
            1,
            1
        },
        {
            2,
            7,
            4,
            1,
            1
        },
        {
            2,
            5,
            6,
            1,
            1
        },
        {
            2,
            3,
            8,
            1,
            1
        },
        {
            1,
            5,
            7,
            1,
            1
        },
        {
            1,
            3,
            9,
            1,
            1
        }
    };
    /// <summary>
    /// Parameters for one range of character values: MaxValue ends the range, Modulus splits the
    /// value into odd and even parts, and the group bases and sizes become the modules and maxWidth
    /// passed to GetElementWidths.
    /// </summary>
    class OmniCodeTable
    {
        public OmniCodeTable(short maxValue, short modulus, short oddGroupBase, short evenGroupBase, short oddGroupSize, short evenGroupSize)
        {
            MaxValue = maxValue;
            this.Modulus = modulus;
            this.OddGroupBase = oddGroupBase;
            this.OddGroupSize = oddGroupSize;
            this.EvenGroupBase = evenGroupBase;
            this.EvenGroupSize = evenGroupSize;
        }
        /// <summary>
        /// Returns the first table whose MaxValue is at least value; the arrays are in ascending
        /// order, so each range starts just above the previous MaxValue.
        /// </summary>
        public static OmniCodeTable SelectTable(short value, OmniCodeTable[] tables)
        {
            short offset = 0;
            foreach (OmniCodeTable table in tables)
            {
                if (value <= table.MaxValue)
                {
                    table.ValueOffset = offset;
                    return table;
                }
                offset = (short)(table.MaxValue + 1);
            }
            return null;
        }
        public short MaxValue;
        /// <summary>
        /// Written by SelectTable on the shared static instance rather than set by the constructor.
        /// </summary>
        public short ValueOffset;
        public short Modulus;
        public short OddGroupBase;
        public short OddGroupSize;
        public short EvenGroupBase;
        public short EvenGroupSize;

        /// <summary>
        /// Outer characters: five ranges covering 0 to 2840.
        /// </summary>
        public static OmniCodeTable[] WideTables = new OmniCodeTable[]
        {
            new OmniCodeTable(160, 1, 12, 4, 8, 1),
            new OmniCodeTable(960, 10, 10, 6, 6, 3),
            new OmniCodeTable(2014, 34, 8, 8, 4, 5),
            new OmniCodeTable(2714, 70, 6, 10, 3, 6),
            new OmniCodeTable(2840, 126, 4, 12, 1, 8)
        };
        /// <summary>
        /// Inner characters: four ranges covering 0 to 1596.
        /// </summary>
        public static OmniCodeTable[] NarrowTables = new OmniCodeTable[]
        {
            new OmniCodeTable(335, 4, 5, 10, 2, 7),
            new OmniCodeTable(1035, 20, 7, 8, 4, 5),
            new OmniCodeTable(1515, 48, 9, 6, 6, 3),
            new OmniCodeTable(1596, 81, 11, 4, 8, 1)
        };
    }
}
