/*
 * Keeps a shared set of named chart color palettes, keyed by ColorPaletteKind and built on first
 * use, and hands out colors from them. The first four entries of a palette are read through fixed
 * properties. NextColor walks the entries from index four upward, and when it reaches the end of
 * the array it asks GenerateNextColors to append blocks of six lighter variants, each made from
 * the color six places earlier through FromHsl. The cursor wraps back to four after index 39. Each
 * palette is a single static instance, so its cursor and any colors it generates are shared by
 * every caller of ForScheme, PaletteFor, ResetPalette and TryReserve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1Chart;

internal class ChartPalette
{
    // Number of minimum colors in a palette
    private const int c_MinColorNumber = 4;
    // Number of colors generated in one pass
    private const int c_GeneratedColors = 6;

    // Palette's name
    private string m_Name;
    // Color palette
    private Color[] m_Colors;
    // Palettes by kind
    private static Dictionary<ColorPaletteKind, ChartPalette> colorPalettes;
    // Index of a next color to use
    private int m_NextColorIndex = c_MinColorNumber;

    /// <summary>
    /// Stores the given array itself rather than a copy. GenerateNextColors needs at least ten
    /// entries to extend it, so a shorter palette can be read but never grown.
    /// </summary>
    public ChartPalette(string name, params Color[] colors)
    {
        m_Name = name;
        m_Colors = colors;
    }

    // Gets the palette's name.
    public string Name
    {
        get
        {
            return m_Name;
        }
    }

    // Gets the color palette.
    public Color[] Colors
    {
        get
        {
            // Returns the live internal array, so a caller's edits change the palette. After
            // GenerateNextColors replaces m_Colors, an array obtained earlier no longer shows the
            // added colors.
            return this.m_Colors;
        }
    }
    // Returns the first color in the palette.
    public Color FirstColor
    {
        get
        {
            // Positions 0 to 3 are never handed out by NextColor, which starts at index four. An
            // array shorter than the requested position throws IndexOutOfRangeException.
            return this.m_Colors[0];
        }
    }
    // Returns the second color in the palette.
    public Color SecondColor
    {
        get
        {
            return this.m_Colors[1];
        }
    }
    // Returns the third color in the palette.
    public Color ThirdColor
    {
        get
        {
            return this.m_Colors[2];
        }
    }
    // Returns the fourth color in the palette.
    public Color FourthColor
    {
        get
        {
            return this.m_Colors[3];
        }
    }

    // Returns the next color in the palette.
    public Color NextColor()
    {
        // When the cursor has reached the end of the array, request enough generated entries to
        // cover it. With ten colors and the cursor at 10, GenerateNextColors(7) is called; it
        // rounds up to one block of six and leaves sixteen colors.
        if (m_Colors.Length <= m_NextColorIndex)
            GenerateNextColors(m_NextColorIndex - c_MinColorNumber + 1);

        Color colorResult = this.m_Colors[m_NextColorIndex];
        m_NextColorIndex += 1;
        // The wrap limit is 6 * 6 + 4 = 40. After the color at index 39 is returned, the cursor
        // goes back to four and earlier colors are reused, even if TryReserve has made the array
        // longer.
        if (m_NextColorIndex >= 6 * c_GeneratedColors + c_MinColorNumber)
            m_NextColorIndex = c_MinColorNumber; // starts over

        return colorResult;
    }
    // Reset colors index to the first.
    public void ResetIndex()
    {
        // Only rewinds the cursor; colors generated so far stay in the array and are handed out
        // again.
        m_NextColorIndex = c_MinColorNumber;
    }

    // Generates more colors in the current palette (if possible).
    private bool GenerateNextColors(int swNum)
    {
        // New colors are taken from the last six existing ones, which must all lie after the first
        // four. A null palette or one with fewer than ten entries therefore returns false with the
        // array unchanged.
        if (m_Colors == null || m_Colors.Length < c_MinColorNumber + c_GeneratedColors)
            return false;

        // swNum counts the colors wanted beyond the first four; if the array already holds that
        // many, nothing is generated.
        int newLength = swNum + c_MinColorNumber;
        if (newLength <= m_Colors.Length)
            return true;

        // Round the request up to a multiple of six so that whole blocks are added: 7 becomes 12
        // and 13 becomes 18, giving arrays of 16 and 22 entries.
        swNum = (int)Math.Round(Math.Ceiling((double)swNum / c_GeneratedColors) * c_GeneratedColors);
        // Each of the last six existing colors seeds the slot six positions after it.
        int parentStart = m_Colors.Length - c_GeneratedColors;
        newLength = swNum + c_MinColorNumber;
        Color[] newColors = new Color[newLength];
        m_Colors.CopyTo(newColors, 0);

        // The loop bound drops by six because every step writes six slots ahead. When several
        // blocks are added, later steps read colors written earlier in the same loop, so each
        // block is a further lightened copy of the one before.
        newLength -= c_GeneratedColors;
        for (int i = parentStart; i < newLength; i++)
        {
            Color finalColor = newColors[i];
            float hue = finalColor.GetHue();
            float saw = finalColor.GetSaturation();
            // Hue and saturation are kept. Lightness is raised by 0.07, wrapped below 1, and
            // lifted by 0.25 if it is under 0.25: 0.50 becomes 0.57, while 0.96 becomes 0.03 and
            // then 0.28.
            float bw = (finalColor.GetBrightness() + 0.07f) % 1;
            if (bw < 0.25f)
                bw += 0.25f;
            // Color.GetBrightness gives HSL lightness from 0 to 1, the same scale as the l
            // argument of FromHsl.
            finalColor = FromHsl(hue, saw, bw);
            newColors[i + c_GeneratedColors] = finalColor;
        }
        // The field is swapped only after the new array is fully filled.
        m_Colors = newColors;

        return true;
    }

    #region Static

    // Resets color indexing in a palette.
    public static void ResetPalette( ColorGeneration colorGeneration)
    {
        // Custom and CopyCurrentToCustom have no built-in palette, so nothing is reset for them.
        // Other values are cast to ColorPaletteKind by their underlying number.
        if (colorGeneration != ColorGeneration.Custom && 
            colorGeneration != ColorGeneration.CopyCurrentToCustom)
            ChartPalette.ForScheme((ColorPaletteKind)colorGeneration).ResetIndex();
    }

    // Gets a required palette.
    public static ChartPalette PaletteFor(ColorGeneration colorGeneration)
    {
        // Returns null for the two custom modes, so callers must expect no palette. Any other
        // value maps to the ColorPaletteKind with the same underlying number.
        if (colorGeneration != ColorGeneration.Custom &&
                colorGeneration != ColorGeneration.CopyCurrentToCustom)
            return ChartPalette.ForScheme((ColorPaletteKind)colorGeneration);
        else
            return null;
    }

    // Returns a required color palette
    public static ChartPalette ForScheme(ColorPaletteKind paletteKind)
    {
        // The dictionary is built on first use by either ForScheme or TryReserve; later calls
        // return the same palette instances.
        if (colorPalettes == null)
            InitColorPalettes();
 
        // The indexer throws KeyNotFoundException for a kind not added in InitColorPalettes.
        return colorPalettes[paletteKind];
    }

    // Returns colors from a required color palette.
    public static Color[] GetColors(ColorPaletteKind paletteKind)
    {
        return ForScheme(paletteKind).Colors;
    }

    // Generates more colors in a required palette.
    public static bool TryReserve(ColorPaletteKind paletteKind, int swNum)
    {
        if (colorPalettes == null)
            InitColorPalettes();

        // A kind that is not in the dictionary throws here, as in ForScheme; the null test only
        // catches a stored null entry.
        ChartPalette palette = colorPalettes[paletteKind];
        if (palette == null)
            return false;

        // Grows the shared palette so that swNum colors exist beyond the first four. For example,
        // 20 on a ten-color palette rounds up to 24 and the array grows to 28 entries.
        return palette.GenerateNextColors(swNum);
    }

    // Initializes color palettes dictionary.
    private static void InitColorPalettes()
    {
        // Every palette gets exactly ten colors, the minimum GenerateNextColors accepts, so each
        // can be extended. All of them except CurrentPlatform, whose name is empty, start with
        // White and Black at positions zero and one.
        colorPalettes = new Dictionary<ColorPaletteKind, ChartPalette>();
        colorPalettes[ColorPaletteKind.CurrentPlatform] = new ChartPalette(String.Empty, Color.FromArgb(189, 0, 0),
                    Color.FromArgb(255, 0, 0), Color.FromArgb(255, 190, 0), Color.FromArgb(255, 255, 0),
                    Color.FromArgb(148, 215, 82), Color.FromArgb(0, 182, 82), Color.FromArgb(0, 182, 239),
                    Color.FromArgb(0, 117, 198), Color.FromArgb(0, 34, 99), Color.FromArgb(115, 53, 156));
        colorPalettes[ColorPaletteKind.Office] = new ChartPalette("Office", Color.White, Color.Black,
                    Color.FromArgb(21, 72, 123), Color.FromArgb(239, 239, 231), Color.FromArgb(74, 130, 189),
                    Color.FromArgb(198, 80, 74), Color.FromArgb(156, 186, 90), Color.FromArgb(132, 101, 165),
                    Color.FromArgb(74, 174, 198), Color.FromArgb(247, 150, 66));
        colorPalettes[ColorPaletteKind.Grayscale] = new ChartPalette("GrayScale", Color.White, Color.Black,
                    Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 255), Color.FromArgb(222, 222, 222),
                    Color.FromArgb(180, 180, 180), Color.FromArgb(150, 150, 150), Color.FromArgb(130, 130, 130),
                    Color.FromArgb(90, 90, 90), Color.FromArgb(75, 75, 75));
        colorPalettes[ColorPaletteKind.Apex] = new ChartPalette("Apex", Color.White, Color.Black,
                    Color.FromArgb(107, 101, 107), Color.FromArgb(206, 195, 214), Color.FromArgb(206, 186, 99),
                    Color.FromArgb(156, 178, 132), Color.FromArgb(107, 178, 206), Color.FromArgb(99, 134, 206),
                    Color.FromArgb(123, 105, 206), Color.FromArgb(165, 120, 189));
        colorPalettes[ColorPaletteKind.Aspect] = new ChartPalette("Aspect", Color.White, Color.Black,
                    Color.FromArgb(51, 46, 51), Color.FromArgb(231, 223, 214), Color.FromArgb(247, 125, 0),
                    Color.FromArgb(56, 39, 51), Color.FromArgb(21, 89, 123), Color.FromArgb(74, 134, 66),
                    Color.FromArgb(99, 72, 123), Color.FromArgb(198, 154, 90));
        colorPalettes[ColorPaletteKind.Civic] = new ChartPalette("Civic", Color.White, Color.Black,
                    Color.FromArgb(99, 105, 132), Color.FromArgb(198, 211, 214), Color.FromArgb(214, 96, 74),
                    Color.FromArgb(206, 182, 0), Color.FromArgb(40, 174, 173), Color.FromArgb(140, 120, 115),
                    Color.FromArgb(140, 178, 140), Color.FromArgb(14, 146, 74));
        colorPalettes[ColorPaletteKind.Concourse] = new ChartPalette("Concourse", Color.White, Color.Black,
                    Color.FromArgb(66, 68, 66), Color.FromArgb(222, 247, 255), Color.FromArgb(43, 162, 189),
                    Color.FromArgb(222, 28, 43), Color.FromArgb(239, 101, 21), Color.FromArgb(56, 96, 156),
                    Color.FromArgb(66, 72, 123), Color.FromArgb(123, 61, 74));
        colorPalettes[ColorPaletteKind.Equity] = new ChartPalette("Equity", Color.White, Color.Black,
                    Color.FromArgb(107, 101, 99), Color.FromArgb(239, 231, 222), Color.FromArgb(214, 72, 21),
                    Color.FromArgb(156, 43, 21), Color.FromArgb(165, 142, 107), Color.FromArgb(148, 96, 82),
                    Color.FromArgb(148, 134, 132), Color.FromArgb(132, 93, 90));
        colorPalettes[ColorPaletteKind.Flow] = new ChartPalette("Flow", Color.White, Color.Black,
                    Color.FromArgb(0, 96, 123), Color.FromArgb(222, 247, 255), Color.FromArgb(0, 109, 198),
                    Color.FromArgb(0, 158, 222), Color.FromArgb(0, 211, 222), Color.FromArgb(21, 207, 156),
                    Color.FromArgb(123, 203, 99), Color.FromArgb(165, 195, 74));
        colorPalettes[ColorPaletteKind.Foundry] = new ChartPalette("Foundry", Color.White, Color.Black,
                    Color.FromArgb(99, 105, 82), Color.FromArgb(239, 235, 222), Color.FromArgb(115, 162, 115),
                    Color.FromArgb(181, 207, 181), Color.FromArgb(173, 207, 214), Color.FromArgb(198, 190, 173),
                    Color.FromArgb(206, 199, 148), Color.FromArgb(239, 182, 181));
        colorPalettes[ColorPaletteKind.Median] = new ChartPalette("Median", Color.White, Color.Black,
                    Color.FromArgb(115, 93, 82), Color.FromArgb(239, 223, 198), Color.FromArgb(148, 182, 214),
                    Color.FromArgb(222, 130, 66), Color.FromArgb(165, 170, 132), Color.FromArgb(222, 178, 90),
                    Color.FromArgb(123, 166, 156), Color.FromArgb(148, 142, 140));
        colorPalettes[ColorPaletteKind.Metro] = new ChartPalette("Metro", Color.White, Color.Black,
                    Color.FromArgb(74, 89, 107), Color.FromArgb(214, 239, 255), Color.FromArgb(123, 211, 56),
                    Color.FromArgb(239, 21, 123), Color.FromArgb(255, 186, 0), Color.FromArgb(0, 174, 222),
                    Color.FromArgb(115, 138, 206), Color.FromArgb(21, 178, 156));
        colorPalettes[ColorPaletteKind.Module] = new ChartPalette("Module", Color.White, Color.Black,
                    Color.FromArgb(90, 96, 123), Color.FromArgb(214, 215, 214), Color.FromArgb(247, 174, 0),
                    Color.FromArgb(99, 182, 206), Color.FromArgb(231, 109, 123), Color.FromArgb(107, 182, 107),
                    Color.FromArgb(239, 134, 82), Color.FromArgb(198, 72, 66));
        colorPalettes[ColorPaletteKind.Opulent] = new ChartPalette("Opulent", Color.White, Color.Black,
                    Color.FromArgb(181, 61, 156), Color.FromArgb(247, 231, 239), Color.FromArgb(189, 61, 107),
                    Color.FromArgb(173, 101, 189), Color.FromArgb(222, 109, 51), Color.FromArgb(255, 182, 56),
                    Color.FromArgb(206, 109, 165), Color.FromArgb(255, 142, 56));
        colorPalettes[ColorPaletteKind.Oriel] = new ChartPalette("Oriel", Color.White, Color.Black,
                    Color.FromArgb(82, 93, 107), Color.FromArgb(255, 243, 156), Color.FromArgb(255, 134, 51),
                    Color.FromArgb(115, 154, 222), Color.FromArgb(181, 43, 21), Color.FromArgb(247, 207, 43),
                    Color.FromArgb(173, 186, 214), Color.FromArgb(115, 125, 132));
        colorPalettes[ColorPaletteKind.Origin] = new ChartPalette("Origin", Color.White, Color.Black,
                    Color.FromArgb(66, 68, 82), Color.FromArgb(222, 235, 239), Color.FromArgb(115, 125, 165),
                    Color.FromArgb(156, 186, 206), Color.FromArgb(214, 219, 123), Color.FromArgb(255, 219, 123),
                    Color.FromArgb(189, 134, 115), Color.FromArgb(140, 114, 107));
        colorPalettes[ColorPaletteKind.Paper] = new ChartPalette("Paper", Color.White, Color.Black,
                    Color.FromArgb(66, 76, 34), Color.FromArgb(255, 251, 206), Color.FromArgb(165, 182, 148),
                    Color.FromArgb(247, 166, 66), Color.FromArgb(231, 190, 43), Color.FromArgb(214, 146, 165),
                    Color.FromArgb(156, 134, 198), Color.FromArgb(132, 158, 198));
        colorPalettes[ColorPaletteKind.Solstice] = new ChartPalette("Solstice", Color.White, Color.Black,
                    Color.FromArgb(74, 34, 21), Color.FromArgb(231, 223, 206), Color.FromArgb(56, 146, 165),
                    Color.FromArgb(255, 186, 0), Color.FromArgb(198, 43, 43), Color.FromArgb(132, 170, 51),
                    Color.FromArgb(148, 66, 0), Color.FromArgb(66, 89, 140));
        colorPalettes[ColorPaletteKind.ColoredTechnic] = new ChartPalette("Technic", Color.White, Color.Black,
                    Color.FromArgb(56, 56, 56), Color.FromArgb(214, 211, 214), Color.FromArgb(107, 162, 181),
                    Color.FromArgb(206, 174, 0), Color.FromArgb(140, 138, 165), Color.FromArgb(115, 134, 99),
                    Color.FromArgb(156, 146, 115), Color.FromArgb(123, 134, 140));
        colorPalettes[ColorPaletteKind.Trek] = new ChartPalette("Trek", Color.White, Color.Black,
                    Color.FromArgb(74, 56, 51), Color.FromArgb(255, 239, 206), Color.FromArgb(247, 162, 43),
                    Color.FromArgb(165, 101, 74), Color.FromArgb(181, 138, 132), Color.FromArgb(198, 154, 107),
                    Color.FromArgb(165, 150, 115), Color.FromArgb(198, 117, 43));
        colorPalettes[ColorPaletteKind.Urban] = new ChartPalette("Urban", Color.White, Color.Black,
                    Color.FromArgb(66, 68, 82), Color.FromArgb(222, 223, 222), Color.FromArgb(82, 85, 140),
                    Color.FromArgb(66, 130, 132), Color.FromArgb(165, 76, 165), Color.FromArgb(198, 101, 43),
                    Color.FromArgb(140, 93, 56), Color.FromArgb(90, 146, 181));
        colorPalettes[ColorPaletteKind.Verve] = new ChartPalette("Verve", Color.White, Color.Black,
                    Color.FromArgb(99, 101, 99), Color.FromArgb(214, 211, 214), Color.FromArgb(255, 56, 140),
                    Color.FromArgb(231, 0, 90), Color.FromArgb(156, 0, 123), Color.FromArgb(107, 0, 123),
                    Color.FromArgb(0, 89, 214), Color.FromArgb(0, 53, 156));
    }

    // Converts hue (degrees), saturation and lightness to a color.
    public static Color FromHsl(double h, double s, double l)
    {
        // Lightness 0 is black whatever the hue. Saturation 0 gives a gray of 255 * l truncated,
        // so l = 0.5 yields (127, 127, 127).
        if (l == 0)
            return Color.Black;
        else if (s == 0)
            return Color.FromArgb((int)(255 * l), (int)(255 * l), (int)(255 * l));
        else
        {
            // Hue is turned from degrees into a fraction of a full turn. tmps and tmpm are the
            // upper and lower channel levels of the HSL formula.
            h /= 360;
            double tmps = (l <= 0.5) ? l * (1 + s) : l + s - l * s;
            double tmpm = 2 * l - tmps;
            // The red, green and blue channels sample the hue shifted by +1/3, 0 and -1/3.
            double[] tmpC = new double[] { h + 0.3333333333333333, h, h - 0.3333333333333333 };
            double[] rgb = new double[3];
            for (int i = 0; i < 3; i++)
            {
                // A single wrap step brings each shifted hue back into 0 to 1, which is enough
                // while h lies between 0 and 360.
                if (tmpC[i] < 0)
                    tmpC[i]++;
                if (tmpC[i] > 1)
                    tmpC[i]--;

                // Each channel follows a ramp: it rises over the first sixth, stays at tmps until
                // one half, falls until two thirds, then stays at tmpm. For h = 0, s = 1, l = 0.5,
                // tmps is 1 and tmpm is 0; red samples 1/3 and gets 255, green samples 0 and gets
                // 0, and blue wraps to 2/3 and gets 0, giving pure red.
                if (tmpC[i] * 6 < 1)
                    rgb[i] = tmpm + ((tmps - tmpm) * tmpC[i] * 6);
                else if (tmpC[i] * 2 < 1)
                    rgb[i] = tmps;
                else if (tmpC[i] * 3 < 2)
                    rgb[i] = tmpm + ((tmps - tmpm) * (0.6666666666666666 - tmpC[i]) * 6);
                else
                    rgb[i] = tmpm;
                // Math.Round uses banker's rounding by default, so exact halves go to the even
                // value.
                rgb[i] = Math.Round(255 * rgb[i]);
            }
            return Color.FromArgb((int)rgb[0], (int)rgb[1], (int)rgb[2]);
        }
    }

    #endregion

}
