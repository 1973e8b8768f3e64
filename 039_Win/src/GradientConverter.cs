/*
 * Converts gradient-related values to and from the invariant-culture text used in theme data, and
 * compares blends by content. Colours go through the framework Color type converter. Blends,
 * colour blends, points and point arrays use small list formats with ';' between entries. Each
 * TryParse method reads what the matching ToString method writes and returns false instead of
 * throwing on bad text. The class also maps between gradient modes and angles in degrees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text;

using C1.Win.C1Themes.Shared;

internal static class GradientConverter
{
    /// <summary>
    /// One shared converter serves every colour conversion. Invariant culture is passed on each
    /// call so the text does not vary with the user's locale.
    /// </summary>
    static readonly TypeConverter colorConverter = TypeDescriptor.GetConverter(typeof(Color));
    /// <summary>
    /// Maps only Color.Transparent to Color.Empty; every other colour, including other colours with
    /// zero alpha, comes back unchanged.
    /// </summary>
    public static Color EmptyIfTransparent(Color c1color)
    {
        if (c1color == Color.Transparent)
            return Color.Empty;
        return c1color;
    }
    /// <summary>
    /// Compares two blends by content, treating null blends and null arrays as length zero. A blend
    /// whose factor and position counts differ counts as malformed: two malformed blends compare
    /// equal, and a malformed one never equals a well-formed one. Otherwise the counts must match
    /// and each position and factor must be exactly equal, e.g. positions {0,1} with factors {0,1}
    /// equal another such blend but not one with factors {0,0.5}.
    /// </summary>
    public static bool BlendsEqual(Blend a, Blend b)
    {
        int factors1 = 0;
        int positions1 = 0;
        int factors2 = 0;
        int positions2 = 0;

        if (a != null)
        {
            if (a.Factors != null)
                factors1 = a.Factors.Length;
            if (a.Positions != null)
                positions1 = a.Positions.Length;
        }

        if (b != null)
        {
            if (b.Factors != null)
                factors2 = b.Factors.Length;
            if (b.Positions != null)
                positions2 = b.Positions.Length;
        }

        if (factors1 != positions1 && factors2 != positions2)
            return true;

        if (factors1 == positions1 && factors2 != positions2 || factors1 != positions1 && factors2 == positions2)
            return false;

        if (factors1 != factors2)
            return false;

        // Both blends are well formed with equal counts here, so indexing is in range. With zero
        // entries the loop is skipped, so two null blends compare equal.
        for (int i = 0; i < factors1; i++)
            if (a.Positions[i] != b.Positions[i] || a.Factors[i] != b.Factors[i])
                return false;
        return true;
    }
    /// <summary>
    /// Same rules as BlendsEqual, but colours compare by ARGB value, so Color.Red equals
    /// Color.FromArgb(255, 0, 0).
    /// </summary>
    public static bool ColorBlendsEqual(ColorBlend a, ColorBlend b)
    {
        int colors1 = 0;
        int positions1 = 0;
        int colors2 = 0;
        int positions2 = 0;

        if (a != null)
        {
            if (a.Colors != null)
                colors1 = a.Colors.Length;
            if (a.Positions != null)
                positions1 = a.Positions.Length;
        }

        if (b != null)
        {
            if (b.Colors != null)
                colors2 = b.Colors.Length;
            if (b.Positions != null)
                positions2 = b.Positions.Length;
        }

        if (colors1 != positions1 && colors2 != positions2)
            return true;

        if (colors1 == positions1 && colors2 != positions2 || colors1 != positions1 && colors2 == positions2)
            return false;

        if (colors1 != colors2)
            return false;

        for (int i = 0; i < colors1; i++)
            if (a.Positions[i] != b.Positions[i] || a.Colors[i].ToArgb() != b.Colors[i].ToArgb())
                return false;
        return true;
    }
    /// <summary>
    /// Maps Horizontal to 0 degrees, Vertical to 90, DiagonalUp to 135 and DiagonalDown to 45. Any
    /// other mode, None and Radial included, gives 0.
    /// </summary>
    public static float ToAngle(GradientMode gradientMode)
    {
        switch (gradientMode)
        {
            case GradientMode.Horizontal:
                return 0f;
            case GradientMode.Vertical:
                return 90f;
            case GradientMode.DiagonalUp:
                return 135f;
            case GradientMode.DiagonalDown:
                return 45f;
            default:
                return 0f;
        }
    }
    /// <summary>
    /// Inverse of ToAngle for the three non-zero angles, compared exactly. Any other angle, such as
    /// 30 or 90.5, falls back to Horizontal.
    /// </summary>
    public static GradientMode ToGradientMode(float angle)
    {
        if (angle == 90)
            return GradientMode.Vertical;
        if (angle == 135)
            return GradientMode.DiagonalUp;
        if (angle == 45)
            return GradientMode.DiagonalDown;
        return GradientMode.Horizontal;
    }
    /// <summary>
    /// Named colours come out as their names, e.g. "Red"; other colours come out as comma-separated
    /// components.
    /// </summary>
    public static string ColorToString(Color color)
    {
        return (string)colorConverter.ConvertTo(null, CultureInfo.InvariantCulture, color, typeof(string));
    }
    public static Color StringToColor(string text)
    {
        return (Color)colorConverter.ConvertFrom(null, CultureInfo.InvariantCulture, text);
    }
    /// <summary>
    /// Any exception from the converter is caught and reported as false, with color set to
    /// Color.Empty.
    /// </summary>
    public static bool TryParseColor(string text, out Color color)
    {
        try
        {
            color = StringToColor(text);
            return true;
        }
        catch
        {
            color = Color.Empty;
            return false;
        }
    }
    /// <summary>
    /// Writes lowercase literals. TryParseBool accepts only these exact strings, so "True" or "1"
    /// fails.
    /// </summary>
    public static string BoolToString(bool value)
    {
        return value ? "true" : "false";
    }
    public static bool TryParseBool(string s, out bool value)
    {
        switch (s)
        {
            case "true":
                value = true;
                return true;
            case "false":
                value = false;
                return true;
        }
        value = false;
        return false;
    }
    /// <summary>
    /// Writes position,factor pairs joined by ';', e.g. positions 0, 0.5, 1 with factors 0, 1, 0
    /// give "0,0;0.5,1;1,0". A null, empty or length-mismatched blend gives null, which is written
    /// as an empty line and reads back as no blend.
    /// </summary>
    public static string BlendToString(Blend blend)
    {
        if (blend == null)
            return null;
        if (blend.Positions.Length != blend.Factors.Length || blend.Positions.Length == 0)
            return null;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < blend.Positions.Length; i++)
        {
            builder.Append(blend.Positions[i].ToString(CultureInfo.InvariantCulture));
            builder.Append(",");
            builder.Append(blend.Factors[i].ToString(CultureInfo.InvariantCulture));
            if (i != blend.Positions.Length - 1)
                builder.Append(";");
        }
        return builder.ToString();
    }
    /// <summary>
    /// Null or empty text is a valid absent blend: the method returns true with blend null. The
    /// first comma in each ';' entry splits position from factor. Any unparsable number fails the
    /// whole parse and leaves blend null.
    /// </summary>
    public static bool TryParseBlend(string text, out Blend blend)
    {
        blend = null;
        if (string.IsNullOrEmpty(text))
            return true;
        var splitted1 = text.Split(new char[] { ';' });
        float[] positions = new float[splitted1.Length];
        float[] factors = new float[splitted1.Length];
        for (int i = 0; i < splitted1.Length; i++)
        {
            var s1 = splitted1[i];
            int index = s1.IndexOf(',');

            // Rejects an entry with no comma, a leading comma (",1") or a trailing one ("0,").
            if (index <= 0 || index == s1.Length - 1)
                return false;
            if (!float.TryParse(s1.Substring(0, index), NumberStyles.Any, CultureInfo.InvariantCulture, out positions[i]))
                return false;
            if (!float.TryParse(s1.Substring(index + 1), NumberStyles.Any, CultureInfo.InvariantCulture, out factors[i]))
                return false;
        }
        blend = new Blend();
        blend.Positions = positions;
        blend.Factors = factors;
        return true;
    }
    /// <summary>
    /// Uses '#' between position and colour because colour text can itself contain commas, e.g.
    /// "0#Red;1#255, 0, 0".
    /// </summary>
    public static string ColorBlendToString(ColorBlend colorBlend)
    {
        if (colorBlend == null)
            return null;
        if (colorBlend.Positions.Length != colorBlend.Colors.Length || colorBlend.Positions.Length == 0)
            return null;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < colorBlend.Positions.Length; i++)
        {
            builder.Append(colorBlend.Positions[i].ToString(CultureInfo.InvariantCulture));
            builder.Append("#");
            builder.Append(ColorToString(colorBlend.Colors[i]));
            if (i != colorBlend.Positions.Length - 1)
                builder.Append(";");
        }
        return builder.ToString();
    }
    /// <summary>
    /// Mirror of TryParseBlend. The first '#' in each entry splits position from colour, so a hex
    /// colour such as "1##FF0000" still parses.
    /// </summary>
    public static bool TryParseColorBlend(string text, out ColorBlend colorBlend)
    {
        colorBlend = null;
        if (string.IsNullOrEmpty(text))
            return true;
        var splitted1 = text.Split(new char[] { ';' });
        float[] positions = new float[splitted1.Length];
        Color[] colors = new Color[splitted1.Length];
        for (int i = 0; i < splitted1.Length; i++)
        {
            var s1 = splitted1[i];
            int index = s1.IndexOf('#');

            if (index <= 0 || index == s1.Length - 1)
                return false;
            if (!float.TryParse(s1.Substring(0, index), NumberStyles.Any, CultureInfo.InvariantCulture, out positions[i]))
                return false;
            if (!TryParseColor(s1.Substring(index + 1), out colors[i]))
                return false;
        }
        colorBlend = new ColorBlend();
        colorBlend.Positions = positions;
        colorBlend.Colors = colors;
        return true;
    }
    /// <summary>
    /// Writes one number when both coordinates match, e.g. (50, 50) as "50", and otherwise "10,20".
    /// TryParsePoint accepts both forms.
    /// </summary>
    public static string PointToString(Point p)
    {
        if (p.X == p.Y)
            return p.X.ToString(CultureInfo.InvariantCulture);
        else
            return string.Format("{0},{1}", p.X.ToString(CultureInfo.InvariantCulture), p.Y.ToString(CultureInfo.InvariantCulture));
    }
    /// <summary>
    /// Unlike the blend parsers, null or empty text fails here. A single value sets both
    /// coordinates; three or more comma-separated parts fail.
    /// </summary>
    public static bool TryParsePoint(string text, out Point p)
    {
        p = Point.Empty;
        if (string.IsNullOrEmpty(text))
            return false;
        var splitted = text.Split(new char[] { ',' });
        if (splitted.Length == 1)
        {
            int x;
            if (!int.TryParse(splitted[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x))
                return false;
            p.X = p.Y = x;
            return true;
        }
        else if (splitted.Length == 2)
        {
            int x;
            if (!int.TryParse(splitted[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x))
                return false;
            int y;
            if (!int.TryParse(splitted[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                return false;
            p.X = x;
            p.Y = y;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Float version of PointToString. Invariant culture keeps '.' as the decimal mark so the comma
    /// separator stays unambiguous, e.g. (0.5, 1) becomes "0.5,1".
    /// </summary>
    public static string PointFToString(PointF p)
    {
        if (p.X == p.Y)
            return p.X.ToString(CultureInfo.InvariantCulture);
        else
            return string.Format("{0},{1}", p.X.ToString(CultureInfo.InvariantCulture), p.Y.ToString(CultureInfo.InvariantCulture));
    }
    public static bool TryParsePointF(string text, out PointF p)
    {
        p = PointF.Empty;
        if (string.IsNullOrEmpty(text))
            return false;
        var splitted = text.Split(new char[] { ',' });
        if (splitted.Length == 1)
        {
            float x;
            if (!float.TryParse(splitted[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x))
                return false;
            p.X = p.Y = x;
            return true;
        }
        else if (splitted.Length == 2)
        {
            float x;
            if (!float.TryParse(splitted[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x))
                return false;
            float y;
            if (!float.TryParse(splitted[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                return false;
            p.X = x;
            p.Y = y;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Wraps the points in parentheses, e.g. (0, 1) and (2, 2) give "(0,1;2)". An empty array gives
    /// an empty string.
    /// </summary>
    public static string PointFArrayToString(PointF[] points)
    {
        if (points.Length == 0)
            return string.Empty;
        string[] serPoints = new string[points.Length];
        for (int i = 0; i < points.Length; i++)
            serPoints[i] = PointFToString(points[i]);
        return @"(" + string.Join(";", serPoints) + ")";
    }

    /// <summary>
    /// Requires the surrounding parentheses, and every ';' entry must parse as a point. Empty text
    /// and "()" both fail and leave points null.
    /// </summary>
    public static bool TryParsePointFArray(string text, out PointF[] points)
    {
        points = null;
        List<PointF> pointsList = new List<PointF>();
        if (string.IsNullOrEmpty(text))
            return false;

        if (text.First() != '(' || text.Last() != ')')
            return false;

        string[] pts = text.Substring(1, text.Length - 2).Split(new char[] { ';' });
        
        foreach (var point in pts)
        {
            PointF p;
            if (TryParsePointF(point, out p))
                pointsList.Add(p);
            else
                return false;
        }
        points = pointsList.ToArray();
        return true;
    }
}
