/*
 * Gathers static helpers used around document serialization. They convert colors, float arrays,
 * rectangles and points to and from culture-independent text, resolve types from plain or escaped
 * names across loaded assemblies, convert values between measurement units through inches, and
 * move data between zip entries, compressed streams and memory streams. Number text goes through
 * InvariantNumberFormat, and color text falls back to ColorTypeConverter; the static constructor
 * creates both before any member runs. Each ...ToString writer produces the format its matching
 * StringTo... parser expects. The extract and decompress helpers return streams rewound to the
 * start, but the compress helpers do not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using C1.TalreNex;
using C1.TalreNex.Serialization;
using C1.Zip;

internal static class ConversionHelpers
{
    #region アセンブリの専用性識別＆修正
    /// <summary>
    /// Returns false at once when the type's own assembly carries the product-info attribute.
    /// Otherwise it walks up the base-type chain and returns true as soon as any ancestor's
    /// assembly carries it. A true result therefore marks a type declared elsewhere that derives
    /// from a type in such an assembly.
    /// </summary>
    internal static bool IsFromProductAssembly(Type type)
    {
        if (ConversionHelpers.HasProductInfoAttribute(type.Assembly))
        {
            return false;
        }
        Type baseType = type;
        do
        {
            baseType = baseType.BaseType;
            if (ConversionHelpers.HasProductInfoAttribute(baseType.Assembly))
            {
                return true;
            }
        } while (baseType != typeof(object));
        return false;
    }

    /// <summary>
    /// Matches by the attribute class's simple name only, so an attribute named
    /// C1ProductInfoAttribute in any namespace or assembly counts; passing false means attributes
    /// are not searched through inheritance.
    /// </summary>
    internal static bool HasProductInfoAttribute(Assembly assembly)
    {
        foreach (object attribute in assembly.GetCustomAttributes(false))
        {
            if (attribute != null && attribute.GetType().Name == "C1ProductInfoAttribute")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Strips every leading '/' and '\' but keeps later separators: "//a\b" gives "a\b", and a
    /// string made only of slashes gives an empty string; null and empty input come back unchanged.
    /// </summary>
    internal static string TrimLeadingSlashes(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }
        int index = 0;
        while (index < path.Length && (path[index] == '/' || path[index] == '\\'))
        {
            index++;
        }
        return path.Substring(index);
    }
    #endregion

    #region 演算
    /// <summary>
    /// Treats values whose difference is within the tolerance, inclusive, as equal, and otherwise
    /// returns the sign of x - y: with tolerance 0.001, (1.0005, 1.0) gives 0 and (1.01, 1.0) gives
    /// 1.
    /// </summary>
    internal static int CompareWithTolerance(double x, double y, double tolerance)
    {
        if (Math.Abs(x - y) <= tolerance)
        {
            return 0;
        }
        return Math.Sign(x - y);
    }
    #endregion

    #region テーブル参照
    /// <summary>
    /// Indexes UnitScales by the enum's integer value, so the table order must follow the enum's
    /// declaration order; a value past the end of the table throws IndexOutOfRangeException.
    /// </summary>
    internal static double GetUnitScale(UnitTypeEnum unit)
    {
        return ConversionHelpers.UnitScales[(int)unit];
    }
    #endregion

    #region ストリーム関係
    /// <summary>
    /// The caller owns the returned stream, which ExtractZipEntry has already rewound so it can be
    /// read from the start.
    /// </summary>
    internal static MemoryStream ReadZipEntry(C1ZipEntry entry)
    {
        MemoryStream memoryStream = new MemoryStream();
        ConversionHelpers.ExtractZipEntry(entry, memoryStream);
        return memoryStream;
    }

    /// <summary>
    /// Appends the entry's data at the target's current position and then seeks to the very start,
    /// so any bytes the target already held are read back too; the target must be seekable. The
    /// entry reader is disposed here, but the target is not.
    /// </summary>
    internal static Stream ExtractZipEntry(C1ZipEntry entry, Stream target)
    {
        using (Stream stream = entry.OpenReader())
        {
            ConversionHelpers.CopyStream(stream, target);
        }
        target.Seek(0L, SeekOrigin.Begin);
        return target;
    }

    /// <summary>
    /// Reads the source from its current position through C1ZStreamReader into a new memory stream,
    /// then rewinds that result to position 0 for the caller.
    /// </summary>
    internal static MemoryStream DecompressZStream(MemoryStream source)
    {
        MemoryStream memoryStream = new MemoryStream();
        using (C1ZStreamReader reader = new C1ZStreamReader(source))
        {
            ConversionHelpers.CopyStream(reader, memoryStream);
        }
        memoryStream.Seek(0L, SeekOrigin.Begin);
        return memoryStream;
    }

    /// <summary>
    /// Compresses all of the source's content, from offset 0 up to Length, whatever its Position,
    /// by reading GetBuffer directly; GetBuffer throws if the source was built over a buffer that
    /// is not publicly visible.
    /// </summary>
    internal static void CompressStreamInto(MemoryStream target, MemoryStream source, CompressionLevelEnum level)
    {
        using (C1ZStreamWriter c1ZStreamWriter = new C1ZStreamWriter(target, level))
        {
            c1ZStreamWriter.Write(source.GetBuffer(), 0, (int)source.Length);
            c1ZStreamWriter.Flush();
        }
    }

    /// <summary>
    /// Unlike the extract helpers, this does not rewind the returned stream.
    /// </summary>
    internal static MemoryStream CompressToNewStream(MemoryStream source, CompressionLevelEnum level)
    {
        MemoryStream memoryStream = new MemoryStream();
        ConversionHelpers.CompressStreamInto(memoryStream, source, level);
        return memoryStream;
    }
    #endregion

    #region 矩形設定
    /// <summary>
    /// Cuts the horizontal band [x, x + width) and the vertical band [y, y + height) out of rect,
    /// as if the rest were pushed together. Parts that overlap a band are clipped or shortened, and
    /// a rect lying past a band moves back by the band's size. Returns false when rect lies wholly
    /// inside either band; by then the horizontal axis may already have been changed.
    /// </summary>
    internal static bool ExcludeRectangleRegion(ref Rectangle rect, int x, int width, int y, int height)
    {
        int right = x + width;
        int bottom = y + height;
        // Example on X with x = 30 and width = 20, a band of 30..50: rect 0..100 spans the band
        // and shrinks to width 80; rect 40..70 starts inside it and becomes 30..50; rect 60..70
        // lies past it and moves to 40..50; rect 0..20 ends before it and is unchanged.
        if (rect.Left < x)
        {
            if (rect.Right > x)
            {
                if (rect.Right <= right)
                {
                    rect.Width = x - rect.Left;
                }
                else
                {
                    rect.Width -= width;
                }
            }
        }
        else if (rect.Left < right)
        {
            if (rect.Right > right)
            {
                rect.Width = rect.Right - right;
                rect.X = x;
            }
            else
            {
                return false;
            }
        }
        else
        {
            rect.X -= width;
        }
        // The vertical axis follows the same four cases, with y and height in place of x and
        // width.
        if (rect.Top < y)
        {
            if (rect.Bottom > y)
            {
                if (rect.Bottom <= bottom)
                {
                    rect.Height = y - rect.Top;
                }
                else
                {
                    rect.Height -= height;
                }
            }
        }
        else if (rect.Top < bottom)
        {
            if (rect.Bottom > bottom)
            {
                rect.Height = rect.Bottom - bottom;
                rect.Y = y;
            }
            else
            {
                return false;
            }
        }
        else
        {
            rect.Y -= height;
        }
        return true;
    }
    #endregion

    #region 空文字対応
    internal static string ColorsToString(Color[] colors)
    {
        return ConversionHelpers.ColorsToStringWithContext(colors, null);
    }

    /// <summary>
    /// Writes the count first and then each color in ColorToString's A|R|G|B form, all separated by
    /// ';'. Opaque red and opaque blue give "2;1|1|0|0;1|0|0|1". Null stays null, and an empty
    /// array gives "0".
    /// </summary>
    internal static string ColorsToStringWithContext(Color[] colors, ITypeDescriptorContext context)
    {
        if (colors == null)
        {
            return null;
        }
        StringBuilder builder = new StringBuilder();
        builder.Append(colors.Length.ToString());
        for (int i = 0; i < colors.Length; i++)
        {
            builder.Append(';');
            builder.Append(ConversionHelpers.ColorToStringWithContext(colors[i], context));
        }
        return builder.ToString();
    }

    internal static Color[] StringToColors(string text)
    {
        return ConversionHelpers.StringToColorsWithContext(text, null);
    }

    /// <summary>
    /// Reads the count from the first ';' part and parses exactly that many parts after it, so
    /// extra parts are ignored and too few throw IndexOutOfRangeException. The count is parsed with
    /// int.Parse in the current culture, and null stays null.
    /// </summary>
    internal static Color[] StringToColorsWithContext(string text, ITypeDescriptorContext context)
    {
        if (text == null)
        {
            return null;
        }
        string[] parts = text.Split(new char[] { ';' });
        Color[] colors = new Color[int.Parse(parts[0])];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = ConversionHelpers.StringToColorWithContext(parts[i + 1], context);
        }
        return colors;
    }

    internal static string FloatsToString(float[] values)
    {
        return ConversionHelpers.FloatsToStringWithSeparator(values, ',');
    }

    /// <summary>
    /// Null and empty arrays both give null, so an empty array comes back from the parser as null.
    /// Otherwise the count leads: {1.5f, 2f} gives "2,1.5,2". The invariant '.' decimal separator
    /// leaves ',' free to act as the separator.
    /// </summary>
    internal static string FloatsToStringWithSeparator(float[] values, char separator)
    {
        if (values == null || values.Length == 0)
        {
            return null;
        }
        StringBuilder builder = new StringBuilder();
        builder.Append(values.Length.ToString());
        for (int i = 0; i < values.Length; i++)
        {
            builder.Append(separator);
            builder.Append(values[i].ToString(ConversionHelpers.InvariantNumberFormat));
        }
        return builder.ToString();
    }

    internal static float[] StringToFloats(string text)
    {
        return ConversionHelpers.StringToFloatsWithSeparator(text, ',');
    }

    /// <summary>
    /// Mirrors FloatsToStringWithSeparator: the first part is the count, and exactly that many
    /// parts after it are parsed. Null or empty text gives null, and fewer parts than the count
    /// throw IndexOutOfRangeException.
    /// </summary>
    internal static float[] StringToFloatsWithSeparator(string text, char separator)
    {
        if (text == null || text.Length == 0)
        {
            return null;
        }
        string[] parts = text.Split(new char[] { separator });
        float[] values = new float[int.Parse(parts[0])];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = float.Parse(parts[i + 1], ConversionHelpers.InvariantNumberFormat);
        }
        return values;
    }

    /// <summary>
    /// Two nulls are equal and one null is not; elements are compared with ==, so arrays that hold
    /// NaN never compare equal.
    /// </summary>
    internal static bool FloatArraysEqual(float[] first, float[] second)
    {
        if (first == null && second == null)
        {
            return true;
        }
        if (first == null || second == null)
        {
            return false;
        }
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Writes X,Y,Width,Height with the invariant '.' decimal separator, which is the format
    /// StringToRectangleF reads back.
    /// </summary>
    internal static string RectangleFToString(RectangleF rect)
    {
        return string.Format(ConversionHelpers.InvariantNumberFormat, "{0},{1},{2},{3}", new object[] { rect.X, rect.Y, rect.Width, rect.Height });
    }
    #endregion

    #region 数値型対応
    /// <summary>
    /// Accepts only boxed values of the listed integer and floating types and decimal; sbyte, char,
    /// bool and null give false.
    /// </summary>
    internal static bool IsNumericValue(object value)
    {
        return value is byte || value is int || value is short || value is int || value is long || value is uint || value is ushort || value is uint || value is ulong || value is decimal || value is float || value is double;
    }

    /// <summary>
    /// Unboxes by exact runtime type before widening, because unboxing a boxed value as a different
    /// numeric type would throw. Any type not listed, including null, ends in InvalidCastException.
    /// Large long, ulong or decimal values may lose precision as a double.
    /// </summary>
    internal static double ToDoubleValue(object value)
    {
        if (value is byte)
        {
            return (double)((byte)value);
        }
        if (value is int)
        {
            return (double)((int)value);
        }
        if (value is short)
        {
            return (double)((short)value);
        }
        if (value is int)
        {
            return (double)((int)value);
        }
        if (value is long)
        {
            return (double)((long)value);
        }
        if (value is uint)
        {
            return (double)((uint)value);
        }
        if (value is ushort)
        {
            return (double)((ushort)value);
        }
        if (value is uint)
        {
            return (double)((uint)value);
        }
        if (value is ulong)
        {
            return (double)((ulong)value);
        }
        if (value is decimal)
        {
            return (double)((decimal)value);
        }
        if (value is float)
        {
            return (double)((float)value);
        }
        if (value is double)
        {
            return (double)value;
        }
        throw new InvalidCastException();
    }
    #endregion

    #region 色情報のシリアライズ
    /// <summary>
    /// 色を文字列に変換する。
    /// </summary>
    internal static string ColorToString(Color color)
    {
        return ConversionHelpers.ColorToStringWithContext(color, null);
    }

    /// <summary>
    /// Writes each channel as a fraction of 255 in the invariant culture, ordered alpha, red,
    /// green, blue and joined with '|'. Opaque white gives "1|1|1|1", and a channel of 128 becomes
    /// about 0.502, which ParseColorWithContext scales and rounds back to 128.
    /// </summary>
    internal static string ColorToStringWithContext(Color color, ITypeDescriptorContext context)
    {
        return string.Format("{0}|{1}|{2}|{3}", new object[]
		{
			((double)color.A / 255.0).ToString(CultureInfo.InvariantCulture),
			((double)color.R / 255.0).ToString(CultureInfo.InvariantCulture),
			((double)color.G / 255.0).ToString(CultureInfo.InvariantCulture),
			((double)color.B / 255.0).ToString(CultureInfo.InvariantCulture)
		});
    }

    internal static void ParseColor(string text, out Color color)
    {
        ConversionHelpers.ParseColorWithContext(text, out color, null);
    }

    /// <summary>
    /// Tries the A|R|G|B fraction form first, scaling each part by 255 and rounding half away from
    /// zero; fractions outside 0..1 give channel values that Color.FromArgb rejects with
    /// ArgumentException. Other text goes to the Color type converter, first with the invariant
    /// culture and, if that throws, again with the current culture; a failure there propagates.
    /// Null text throws at Split.
    /// </summary>
    internal static void ParseColorWithContext(string text, out Color color, ITypeDescriptorContext context)
    {
        string[] parts = text.Split(new char[]
		{
			'|'
		});
        float alpha;
        float red;
        float green;
        float blue;
        if (parts.Length == 4 && float.TryParse(parts[0], NumberStyles.Any, CultureInfo.InvariantCulture, out alpha) && float.TryParse(parts[1], NumberStyles.Any, CultureInfo.InvariantCulture, out red) && float.TryParse(parts[2], NumberStyles.Any, CultureInfo.InvariantCulture, out green) && float.TryParse(parts[3], NumberStyles.Any, CultureInfo.InvariantCulture, out blue))
        {
            color = Color.FromArgb(ConversionHelpers.RoundSingleToInt(alpha * 255f), ConversionHelpers.RoundSingleToInt(red * 255f), ConversionHelpers.RoundSingleToInt(green * 255f), ConversionHelpers.RoundSingleToInt(blue * 255f));
            return;
        }
        try
        {
            color = (Color)ConversionHelpers.ColorTypeConverter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }
        catch
        {
            color = (Color)ConversionHelpers.ColorTypeConverter.ConvertFromString(text);
        }
    }

    internal static Color StringToColor(string text)
    {
        return ConversionHelpers.StringToColorWithContext(text, null);
    }

    internal static Color StringToColorWithContext(string text, ITypeDescriptorContext context)
    {
        Color result;
        ConversionHelpers.ParseColorWithContext(text, out result, context);
        return result;
    }
    #endregion

    #region 列挙型のシリアライズ
    /// <summary>
    /// Returns true when any bit of flag is set in value, not only when all are: value 0b0100 with
    /// flag 0b0110 gives true.
    /// </summary>
    internal static bool HasFlag(int value, int flag)
    {
        return (value & flag) != 0;
    }

    /// <summary>
    /// Setting ORs the flag bits in, and clearing ANDs with their complement, so other bits are
    /// left untouched.
    /// </summary>
    internal static void SetFlag(ref int value, int flag, bool set)
    {
        if (set)
        {
            value |= flag;
            return;
        }
        value &= ~flag;
    }

    internal static bool HasByteFlag(byte value, byte flag)
    {
        return (value & flag) != 0;
    }

    internal static void SetByteFlag(ref byte value, byte flag, bool set)
    {
        if (set)
        {
            value |= flag;
            return;
        }
        // The ~ operator promotes the byte to int, so the mask is cast back to byte before the
        // compound AND.
        value &= (byte)~flag;
    }
    #endregion

    #region RectangleF,PointFの文字列化
    /// <summary>
    /// Null gives RectangleF.Empty. Otherwise the first four ','-separated parts are parsed with
    /// the invariant '.' decimal separator; extra parts are ignored, and fewer than four throw
    /// IndexOutOfRangeException.
    /// </summary>
    internal static RectangleF StringToRectangleF(string text)
    {
        if (text == null)
        {
            return RectangleF.Empty;
        }
        string[] parts = text.Split(new char[] { ',' });
        return new RectangleF(float.Parse(parts[0], ConversionHelpers.InvariantNumberFormat), float.Parse(parts[1], ConversionHelpers.InvariantNumberFormat), float.Parse(parts[2], ConversionHelpers.InvariantNumberFormat), float.Parse(parts[3], ConversionHelpers.InvariantNumberFormat));
    }

    internal static string PointFToString(PointF point)
    {
        return string.Format(ConversionHelpers.InvariantNumberFormat, "{0},{1}", new object[] { point.X, point.Y });
    }

    /// <summary>
    /// Follows the same rules as StringToRectangleF with two parts: null gives PointF.Empty, and a
    /// missing part throws IndexOutOfRangeException.
    /// </summary>
    internal static PointF StringToPointF(string text)
    {
        if (text == null)
        {
            return PointF.Empty;
        }
        string[] parts = text.Split(new char[] { ',' });
        return new PointF(float.Parse(parts[0], ConversionHelpers.InvariantNumberFormat), float.Parse(parts[1], ConversionHelpers.InvariantNumberFormat));
    }
    #endregion

    #region 型の文字列化
    /// <summary>
    /// When the full name is not found in the assembly, retries with the text before the first
    /// comma. An assembly-qualified name such as "Ns.Type, SomeAssembly" is therefore looked up as
    /// "Ns.Type" in the given assembly, whichever assembly the name mentions.
    /// </summary>
    internal static Type GetTypeFromAssembly(Assembly assembly, string typeName)
    {
        Type result = assembly.GetType(typeName);
        if (result != null)
        {
            return result;
        }
        int commaIndex = typeName.IndexOf(',');
        if (commaIndex >= 0)
        {
            result = assembly.GetType(typeName.Substring(0, commaIndex));
        }
        return result;
    }

    /// <summary>
    /// Searches Type.GetType first, then the entry assembly, then every assembly loaded in the
    /// current AppDomain in GetAssemblies order, and returns the first match or null. The entry
    /// assembly is skipped when GetEntryAssembly returns null, as it can in some hosts.
    /// </summary>
    internal static Type GetTypeByName(string typeName)
    {
        Type type = Type.GetType(typeName);
        if (type != null)
        {
            return type;
        }
        Assembly entryAssembly = Assembly.GetEntryAssembly();
        if (entryAssembly != null)
        {
            type = ConversionHelpers.GetTypeFromAssembly(entryAssembly, typeName);
            if (type != null)
            {
                return type;
            }
        }
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            type = ConversionHelpers.GetTypeFromAssembly(assembly, typeName);
            if (type != null)
            {
                return type;
            }
        }
        return null;
    }

    #endregion

    #region 文字列配列関係
    /// <summary>
    /// Compares with string ==, which is ordinal and case-sensitive; a null value matches the first
    /// null entry, and -1 means no entry matched.
    /// </summary>
    internal static int IndexOfString(string[] values, string value)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] == value)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// NumberStyles.Any admits signs, surrounding whitespace, parentheses, group separators and
    /// currency symbols, so "1,000" parses to 1000.
    /// </summary>
    internal static bool TryParseInt(string text, out int result)
    {
        return int.TryParse(text, NumberStyles.Any, ConversionHelpers.InvariantNumberFormat, out result);
    }

    internal static bool TryParseDouble(string text, out double result)
    {
        return double.TryParse(text, NumberStyles.Any, ConversionHelpers.InvariantNumberFormat, out result);
    }
    #endregion

    #region Colorのシリアライズとシリアライズ可能かどうかの判定
    /// <summary>
    /// 色がデフォルト（空または透明）かどうか判定する。
    /// </summary>
    /// <param name="color">チェックしたい Color オブジェクト。</param>
    /// <returns>色がデフォルトの場合、true。</returns>
    public static bool IsEmptyColor(Color color)
    {
        // Compares ARGB values only, so any color with the same ARGB as Color.Empty or
        // Color.Transparent counts, whatever its name, while other colors with zero alpha do not.
        if (color.ToArgb() != Color.Empty.ToArgb())
        {
            return color.ToArgb() == Color.Transparent.ToArgb();
        }
        return true;
    }

    /// <summary>
    /// Compares ARGB values only, so unlike Color.Equals, a named color and an unnamed one with the
    /// same channels are equal here.
    /// </summary>
    public static bool AreColorsEqual(Color first, Color second)
    {
        return first.ToArgb() == second.ToArgb();
    }

    /// <summary>
    /// 色が白かどうか判定する。
    /// </summary>
    /// <param name="color">チェックしたい Color オブジェクト。</param>
    /// <returns>色が白の場合、true。</returns>
    public static bool IsWhiteColor(Color color)
    {
        return color.ToArgb() == Color.White.ToArgb();
    }

    /// <summary>
    /// 色が黒かどうか判定する。
    /// </summary>
    /// <param name="color">チェックしたい Color オブジェクト。</param>
    /// <returns>色が黒の場合、true。</returns>
    public static bool IsBlackColor(Color color)
    {
        return color.ToArgb() == Color.Black.ToArgb();
    }

    /// <summary>
    /// 色が透明かどうか判定する。
    /// </summary>
    /// <param name="color">チェックしたい Color オブジェクト。</param>
    /// <returns>色が透明の場合、true。</returns>
    public static bool IsTransparentColor(Color color)
    {
        return color.ToArgb() == Color.Transparent.ToArgb();
    }

    public static Color ToDisplayColor(Color color)
    {
        return color;
    }

    public static Color ToPrintColor(Color color)
    {
        return color;
    }
    #endregion

    #region 型名のエスケープ
    /// <summary>
    /// Replaces the characters that reflection type names treat as special with escape sequences:
    /// "Ns.Outer+Inner`1[[System.Int32]]" becomes "Ns.Outer..Inner-A-1-B--B-System.Int32-C--C-".
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string EscapeTypeName(string typeName)
    {
        return typeName.Replace("+", "..").Replace("`", "-A-").Replace("[", "-B-").Replace("]", "-C-").Replace(",", "-D-");
    }

    /// <summary>
    /// Reverses EscapeTypeName, handling ".." first. The round trip holds only when the original
    /// name contained none of the escape sequences, because any ".." or "-A-" already present is
    /// converted too.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string UnescapeTypeName(string typeName)
    {
        return typeName.Replace("..", "+").Replace("-A-", "`").Replace("-B-", "[").Replace("-C-", "]").Replace("-D-", ",");
    }

    /// <summary>
    /// Rebuilds generic types from reflection-style names such as
    /// "Ns.Pair`2[[System.String],[System.Int32]]". The part before the first '[' is resolved as
    /// the definition, each depth-0 bracketed argument up to the last ']' is resolved by a
    /// recursive call, and MakeGenericType joins them. Names without '[', and names where ']'
    /// directly follows the first '[', go straight to GetTypeByName. An unresolved piece or a
    /// MakeGenericType failure, such as a wrong argument count, gives null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static Type ResolveTypeName(string typeName)
    {
        int index = typeName.IndexOf('[');
        if (index == -1)
        {
            return ConversionHelpers.GetTypeByName(typeName);
        }
        if (index >= typeName.Length - 1)
        {
            return null;
        }
        if (typeName[index + 1] == ']')
        {
            return ConversionHelpers.GetTypeByName(typeName);
        }
        Type genericType = ConversionHelpers.GetTypeByName(typeName.Substring(0, index));
        if (genericType == null)
        {
            return null;
        }
        int lastBracket = typeName.LastIndexOf(']');
        if (lastBracket == -1)
        {
            return null;
        }
        int depth = 0;
        int argumentStart = 0;
        List<Type> typeArguments = new List<Type>();
        // depth counts the open brackets; argumentStart marks the '[' that opens the current
        // depth-0 argument, and the argument text passed on excludes that argument's outer
        // brackets.
        for (index++; index < lastBracket; index++)
        {
            if (typeName[index] == '[')
            {
                if (depth == 0)
                {
                    argumentStart = index;
                }
                depth++;
            }
            else if (typeName[index] == ']')
            {
                depth--;
                if (depth == 0)
                {
                    Type argumentType = ConversionHelpers.ResolveTypeName(typeName.Substring(argumentStart + 1, index - argumentStart - 1));
                    if (argumentType == null)
                    {
                        return null;
                    }
                    typeArguments.Add(argumentType);
                }
            }
        }
        try
        {
            return genericType.MakeGenericType(typeArguments.ToArray());
        }
        catch
        {
            return null;
        }
    }
    #endregion

    internal const double Scale0_000694 = 0.000694;

    internal const double Scale0_02 = 0.02;

    internal const double Scale0_01 = 0.01;

    internal const double Scale1_76E05 = 1.76e-05;

    internal const double Scale0_00018 = 0.00018;

    internal const double Scale6_94E06 = 6.94e-06;

    internal const double Scale0_0005 = 0.0005;

    /// <summary>
    /// GetUnitScale indexes this table by the enum's integer value, so the entries must stay in the
    /// same order as the UnitTypeEnum members.
    /// </summary>
    internal static double[] UnitScales = new double[] { 6.94e-06, 0.02, 6.94e-06, 0.00018, 4.16e-05, 0.000666, 0.0005, 0.01, 0.000694, 0.000521, 1.76e-05, 0.0005, 0.0005, 0.0005 };

    /// <summary>
    /// Fetched once in the static constructor and used by ParseColorWithContext when the text is
    /// not in the fraction form.
    /// </summary>
    internal static TypeConverter ColorTypeConverter;

    /// <summary>
    /// Keeps number text independent of the thread culture, so text written on one machine parses
    /// the same way on another.
    /// </summary>
    internal static NumberFormatInfo InvariantNumberFormat;

    internal static Type[] EmptyTypes = new Type[0];

    internal static object[] EmptyObjects = new object[0];

    public static readonly Color TransparentColor = Color.Transparent;

    public static readonly Color WhiteColor = Color.White;

    public static readonly Color BlackColor = Color.Black;

    #region C1PrintLocalConstants

    public const double MillimetersPerInch = 25.4;

    public const double DocumentUnitsPerInch = 300;

    public const double PointsPerInch = 72;

    public const double TwipsPerInch = 1440;

    public const double PicasPerInch = 6;

    public const double CentimetersPerInch = 2.54;

    public const double DisplayUnitsPerInch = 75;

    public const double PixelsPerInch = 96;

    public const float FloatMillimetersPerInch = 25.4f;

    public const float FloatDocumentUnitsPerInch = 300;

    public const float FloatPointsPerInch = 72;

    public const float FloatTwipsPerInch = 1440;

    public const float FloatPicasPerInch = 6;

    public const float FloatCentimetersPerInch = 2.54f;

    public const float FloatDisplayUnitsPerInch = 75;

    #endregion

    /// <summary>
    /// Runs before any member of the class is first used, so ColorTypeConverter and
    /// InvariantNumberFormat are ready for the parsers. The new NumberFormatInfo already has
    /// invariant defaults, and both decimal separators are also set to '.' explicitly.
    /// </summary>
    static ConversionHelpers()
    {
        ConversionHelpers.ColorTypeConverter = TypeDescriptor.GetConverter(typeof(Color));
        ConversionHelpers.InvariantNumberFormat = new NumberFormatInfo();
        ConversionHelpers.InvariantNumberFormat.NumberDecimalSeparator = ".";
        ConversionHelpers.InvariantNumberFormat.CurrencyDecimalSeparator = ".";
    }
    #region D_8BAC

    /// <summary>
    /// Compares by truncating each dimension into buckets of 10 units rather than by distance:
    /// widths 10 and 19.9 match, while 19.9 and 20.1 do not. Truncation toward zero puts everything
    /// from -9.9 to 9.9 in the same bucket.
    /// </summary>
    public static bool SizesApproximatelyEqual(SizeF first, SizeF second)
    {
        return (int)(first.Width / 10f) == (int)(second.Width / 10f) && (int)(first.Height / 10f) == (int)(second.Height / 10f);
    }

    /// <summary>
    /// Null gives false; otherwise the runtime type is tested, so derived document types count too.
    /// </summary>
    public static bool IsPrintDocumentObject(object value)
    {
        if (value == null)
        {
            return false;
        }
        return ConversionHelpers.IsPrintDocumentType(value.GetType());
    }

    public static C1PrintDocument AsPrintDocument(object value)
    {
        return value as C1PrintDocument;
    }

    /// <summary>
    /// True for C1PrintDocument and any type derived from it; a null type gives false.
    /// </summary>
    public static bool IsPrintDocumentType(Type type)
    {
        return typeof(C1PrintDocument).IsAssignableFrom(type);
    }

    /// <summary>
    /// Converts through inches: the value is divided by the source unit's count per inch and
    /// multiplied by the target's. 72 points to Mm gives 72 / 72 * 25.4 = 25.4. Pixel uses the DPI
    /// argument for its own side, so 96 pixels at 96 DPI converted to Document gives 300. Unit
    /// values not listed in either switch throw.
    /// </summary>
    public static double ConvertUnits(double value, UnitTypeEnum sourceUnit, UnitTypeEnum targetUnit, float sourceDpi, float targetDpi)
    {
        double inches = 0;
        switch (sourceUnit)
        {
            case UnitTypeEnum.Document:
                inches = value / 300;
                break;
            case UnitTypeEnum.Inch:
                inches = value;
                break;
            case UnitTypeEnum.InHs:
                inches = value / 100;
                break;
            case UnitTypeEnum.Mm:
                inches = value / 25.4;
                break;
            case UnitTypeEnum.Pica:
                inches = value / 6;
                break;
            case UnitTypeEnum.Pixel:
                inches = value / sourceDpi;
                break;
            case UnitTypeEnum.Point:
                inches = value / 72;
                break;
            case UnitTypeEnum.Twip:
                inches = value / 1440;
                break;
            case UnitTypeEnum.Display:
                inches = value / 75;
                break;
            case UnitTypeEnum.Cm:
                inches = value / 2.54;
                break;
            default:
                throw new Exception(string.Format("Unsupported unit of measurement: [{0}].", sourceUnit.ToString()));
        }
        switch (targetUnit)
        {
            case UnitTypeEnum.Document:
                return inches * 300;
            case UnitTypeEnum.Inch:
                return inches;
            case UnitTypeEnum.InHs:
                return inches * 100;
            case UnitTypeEnum.Mm:
                return inches * 25.4;
            case UnitTypeEnum.Pica:
                return inches * 6;
            case UnitTypeEnum.Pixel:
                return inches * targetDpi;
            case UnitTypeEnum.Point:
                return inches * 72;
            case UnitTypeEnum.Twip:
                return inches * 1440;
            case UnitTypeEnum.Display:
                return inches * 75;
            case UnitTypeEnum.Cm:
                return inches * 2.54;
            default:
                throw new Exception(string.Format("Unsupported unit of measurement: [{0}].", targetUnit.ToString()));
        }
    }
    /// <summary>
    /// Copies in 16 KB chunks from the source's current position to its end, writing at dest's
    /// current position; neither stream is flushed, rewound or disposed.
    /// </summary>
    internal static void CopyStream(Stream source, Stream dest)
    {
        byte[] buffer = new byte[16384];
        int count;
        while ((count = source.Read(buffer, 0, buffer.Length)) != 0)
        {
            dest.Write(buffer, 0, count);
        }
    }
    #endregion

    /// <summary>
    /// Rounds half away from zero by adding or subtracting 0.5 before truncating: 2.5 gives 3, -2.5
    /// gives -3, and 2.4 gives 2.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static int RoundSingleToInt(float value)
    {
        if (value > 0)
        {
            return (int)(value + 0.5f);
        }
        return (int)(value - 0.5f);
    }

    /// <summary>
    /// Rounds a double the same way RoundSingleToInt rounds a float.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static int RoundDoubleToInt(double value)
    {
        if (value > 0)
        {
            return (int)(value + 0.5);
        }
        return (int)(value - 0.5);
    }
}
