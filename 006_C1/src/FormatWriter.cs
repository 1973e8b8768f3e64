#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Win.C1Themes.Shared;

#endregion

#region FormatVersions

/// <summary>
/// Provides constants used during format negotiation.
/// </summary>
internal static class FormatVersions
{
	/// <summary>
	/// Holds the version string "4.5".
	/// </summary>
	internal const string Version45 = "4.5";
	/// <summary>
	/// Holds the build string "4.5.20133.12".
	/// </summary>
	internal const string Version45Build20133 = "4.5.20133.12";
	/// <summary>
	/// Holds the format version string "1.0".
	/// </summary>
	internal const string Version10 = "1.0";
	/// <summary>
	/// Holds the combined string "1.0 4.5.20133.12".
	/// </summary>
	internal const string Combined10And45Build20133 = Version10 + " " + Version45Build20133;

	/// <summary>
	/// Holds the build string "4.5.20141.20".
	/// </summary>
	internal const string Version45Build20141 = "4.5.20141.20";
	/// <summary>
	/// Holds the format version string "1.1".
	/// </summary>
	internal const string Version11 = "1.1";
	/// <summary>
	/// Holds the combined string "1.1 4.5.20141.20".
	/// </summary>
	internal const string Combined11And45Build20141 = Version11 + " " + Version45Build20141;

	/// <summary>
	/// Holds the build string "4.5.20141.30".
	/// </summary>
	internal const string Version45Build20141Rev30 = "4.5.20141.30";
	/// <summary>
	/// Holds the format version string "1.1.1".
	/// </summary>
	internal const string Version111 = "1.1.1";
	/// <summary>
	/// Holds the combined string "1.1.1 4.5.20141.30".
	/// </summary>
	internal const string Combined111And45Build20141Rev30 = Version111 + " " + Version45Build20141Rev30;

	/// <summary>
	/// Holds the build string "4.5.20202.429".
	/// </summary>
	internal const string Version45Build20202 = "4.5.20202.429";
	/// <summary>
	/// Holds the format version string "1.1.2".
	/// </summary>
	internal const string Version112 = "1.1.2";
	/// <summary>
	/// Holds the combined string "1.1.2 4.5.20202.429".
	/// </summary>
	internal const string Combined112And45Build20202 = Version112 + " " + Version45Build20202;

	/// <summary>
	/// Holds the latest build string "4.5.20202.429".
	/// </summary>
	internal const string Version45Latest = "4.5.20202.429";
	/// <summary>
	/// Holds the format version string "1.1.3".
	/// </summary>
	internal const string Version113 = "1.1.3";
	/// <summary>
	/// Holds the combined string "1.1.3 4.5.20202.429".
	/// </summary>
	internal const string Combined113And45Build20202 = Version113 + " " + Version45Latest;

	/// <summary>
	/// Holds the format version 1.0
	/// </summary>
	internal static readonly Version ParsedVersion10 = new Version("1.0");
	/// <summary>
	/// Holds the format version 1.1
	/// </summary>
	internal static readonly Version ParsedVersion11 = new Version("1.1");
	/// <summary>
	/// Holds the format version 1.1.1
	/// </summary>
	internal static readonly Version ParsedVersion111 = new Version("1.1.1");
	/// <summary>
	/// Holds the format version 1.1.2
	/// </summary>
	internal static readonly Version ParsedVersion112 = new Version("1.1.2");
	/// <summary>
	/// Holds the format version 1.1.3
	/// </summary>
	internal static readonly Version ParsedVersion113 = new Version("1.1.3");
}

#endregion

#region GradientConverter

/// <summary>
/// Provides utilities for writing and reading of color and gradient settings into or from one string.
/// Also holds encoding delimiters.
/// </summary>
internal static class GradientConverter
{
	#region Methods

	private static TypeConverter colorConverter;
	
	#region Static

	static GradientConverter()
	{
		colorConverter = TypeDescriptor.GetConverter(typeof(Color));
	}

	#region Util
	
	/// <summary>
	/// Replaces the specified color with Color.Empty if it is Transparent, otherwise, returns the color.
	/// </summary>
	/// <param name="color"></param>
	/// <returns></returns>
	public static Color NormalizeColor(Color color)
	{
		if (color == Color.Transparent)
			return Color.Empty;
		return color;
	}

	/// <summary>
	/// Returs true if blends are equal, else false.
	/// </summary>
	/// <param name="b1"></param>
	/// <param name="b2"></param>
	/// <returns></returns>
	public static bool BlendsEqual(Blend b1, Blend b2)
	{
		// The names are crossed: c counts factors and f counts positions. A blend is valid when
		// both counts match.
		int c1 = 0, f1 = 0, c2 = 0, f2 = 0;
		if (b1 != null)
		{
			if (b1.Factors != null)
				c1 = b1.Factors.Length;
			if (b1.Positions != null)
				f1 = b1.Positions.Length;
		}
		if (b2 != null)
		{
			if (b2.Factors != null)
				c2 = b2.Factors.Length;
			if (b2.Positions != null)
				f2 = b2.Positions.Length;
		}
		// Two invalid blends count as equal. So do null and an empty blend, because both have 0
		// and 0 counts.
		if ((c1 != f1) && (c2 != f2))
			return true;
		// .(c1 == f1 && c2 != f2) || (c1 != f1 && c2 == f2)
		if ((c1 != f1 && c2 == f2) || (c1 == f1 && c2 != f2))
			return false;
		// .c1==c2
		if (c1 != c2)
			return false;
		// Each pair is compared in order, so the same stops listed in a different order count as
		// not equal.
		for (int i = 0; i < c1; i++)
			if (b1.Positions[i] != b2.Positions[i] || b1.Factors[i] != b2.Factors[i])
				return false;
		return true;
	}

	/// <summary>
	/// Returs true if color blends are equal, else false.
	/// </summary>
	/// <param name="b1"></param>
	/// <param name="b2"></param>
	/// <returns></returns>
	public static bool ColorBlendsEqual(ColorBlend b1, ColorBlend b2)
	{
		int c1 = 0, f1 = 0, c2 = 0, f2 = 0;
		if (b1 != null)
		{
			if (b1.Colors != null)
				c1 = b1.Colors.Length;
			if (b1.Positions != null)
				f1 = b1.Positions.Length;
		}
		if (b2 != null)
		{
			if (b2.Colors != null)
				c2 = b2.Colors.Length;
			if (b2.Positions != null)
				f2 = b2.Positions.Length;
		}
		// Same rules as BlendsEqual. Colors are compared by ARGB value.
		if ((c1 != f1) && (c2 != f2))
			return true;
		// .(c1 == f1 && c2 != f2) || (c1 != f1 && c2 == f2)
		if ((c1 != f1 && c2 == f2) || (c1 == f1 && c2 != f2))
			return false;
		// .c1==c2
		if (c1 != c2)
			return false;
		for (int i = 0; i < c1; i++)
			if (b1.Positions[i] != b2.Positions[i] || b1.Colors[i].ToArgb() != b2.Colors[i].ToArgb())
				return false;
		return true;
	}
	#endregion

	#region Gradient

	/// <summary>
	/// Converts gradient mode to angle.
	/// </summary>
	/// <param name="mode"></param>
	/// <returns></returns>
	public static float GradientModeToAngle(GradientMode mode)
	{
		switch (mode)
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
	/// Converts angle to gradient mode.
	/// </summary>
	/// <param name="angle"></param>
	/// <returns></returns>
	public static GradientMode AngleToGradientMode(float angle)
	{
		// Only the exact angles 90, 135 and 45 map back to a mode. Any other angle maps to
		// Horizontal.
		if (angle == 90)
			return GradientMode.Vertical;
		if (angle == 135)
			return GradientMode.DiagonalUp;
		if (angle == 45)
			return GradientMode.DiagonalDown;
		return GradientMode.Horizontal;
	}

	#endregion

	#region Color

	/// <summary>
	/// Converts the color to string.
	/// </summary>
	/// <param name="color"></param>
	/// <returns></returns>
	public static string ColorToString(Color color)
	{
		// The invariant culture keeps the text the same on every machine, so a color saved on one
		// machine parses on another.
		return (string) colorConverter.ConvertTo(null, CultureInfo.InvariantCulture, color, typeof (string));
	}

	/// <summary>
	/// Converts the specified string into color.
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static Color StringToColor(string value)
	{
		return (Color) colorConverter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
	}

	/// <summary>
	/// Converts the string into color. Returns false if conversion failed.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="color"></param>
	/// <returns></returns>
	public static bool TryParseColor(string s, out Color color)
	{
		// Any exception from the converter is turned into false, with Color.Empty as the output.
		try
		{
			color = StringToColor(s);
			return true;
		}
		catch
		{
			color = Color.Empty;
			return false;
		}
	}

	#endregion

	#region Boolean

	/// <summary>
	/// Converts the specified bool value into string.
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static string BoolToString(bool value)
	{
		return value ? "true" : "false";
	}

	/// <summary>
	/// Converts the specified string into bool.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public static bool TryParseBool(string s, out bool value)
	{
		// Only the lowercase forms that BoolToString writes are accepted. "True" fails.
		switch (s)
		{
			case "true":
				value = true;
				return true;
			case "false":
				value = false;
				return true;
			default:
				value = false;
				return false;
		}
	}

	#endregion

	#region Blend

	/// <summary>
	/// Converts the specified blend into string.
	/// </summary>
	/// <param name="blend"></param>
	/// <returns></returns>
	public static string BlendToString(Blend blend)
	{
		if (blend == null)
			return null;
		// A mismatched or empty blend is written as null, which reads back as a null blend.
		if (blend.Positions.Length != blend.Factors.Length || blend.Positions.Length == 0)
			return null;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < blend.Positions.Length; i++)
		{
			sb.Append(blend.Positions[i].ToString(CultureInfo.InvariantCulture));
			// Each stop is written as "position,factor" and stops are joined with ';'. For
			// example: "0,0;0.5,1;1,1".
			sb.Append(BlendFactor);
			sb.Append(blend.Factors[i].ToString(CultureInfo.InvariantCulture));
			if (i != blend.Positions.Length - 1)
				sb.Append(ColorBlendDelimiter);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Converts the specified string to blend. Returns false if conversion falied.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="b"></param>
	/// <returns></returns>
	public static bool TryParseBlend(string s, out Blend b)
	{
		b = null;
		// An empty string is a valid encoding of "no blend" and returns true with null.
		if (String.IsNullOrEmpty(s))
			return true;
		string[] positions = s.Split(BlendFactorDelimiter);
		float[] f1 = new float[positions.Length], f2 = new float[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			int delimPos = positions[i].IndexOf(BlendFactor);
			// The comma must have text on both sides. ",1" and "0," are rejected.
			if (delimPos <= 0 || delimPos == positions[i].Length - 1)
				return false;
			if (!float.TryParse(positions[i].Substring(0, delimPos), NumberStyles.Any,
				CultureInfo.InvariantCulture, out f1[i]))
				return false;
			if (!float.TryParse(positions[i].Substring(delimPos + 1), NumberStyles.Any,
				CultureInfo.InvariantCulture, out f2[i]))
				return false;
		}
		b = new Blend();
		b.Positions = f1;
		b.Factors = f2;
		return true;
	}

	#endregion

	#region ColorBlend

	/// <summary>
	/// Converts the specified color blend into string.
	/// </summary>
	/// <param name="colorBlend"></param>
	/// <returns></returns>
	public static string ColorBlendToString(ColorBlend colorBlend)
	{
		if (colorBlend == null)
			return null;
		// A mismatched or empty color blend is written as null.
		if (colorBlend.Positions.Length != colorBlend.Colors.Length || colorBlend.Positions.Length == 0)
			return null;
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < colorBlend.Positions.Length; i++)
		{
			sb.Append(colorBlend.Positions[i].ToString(CultureInfo.InvariantCulture));
			// Each stop is written as "position#color", for example "0#White;1#Black".
			sb.Append(ColorBlendFactor);
			sb.Append(GradientConverter.ColorToString(colorBlend.Colors[i]));
			if (i != colorBlend.Positions.Length - 1)
				sb.Append(ColorBlendDelimiter);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Converts the specified string to color blend. Returs false if conversion failed.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="colorBlend"></param>
	/// <returns></returns>
	public static bool TryParseColorBlend(string s, out ColorBlend colorBlend)
	{
		colorBlend = null;
		if (String.IsNullOrEmpty(s))
			return true;
		string[] positions = s.Split(ColorBlendFactorDelimiter);
		float[] f1 = new float[positions.Length];
		Color[] c1 = new Color[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			int delimPos = positions[i].IndexOf(ColorBlendFactor);
			// The '#' must have text on both sides.
			if (delimPos <= 0 || delimPos == positions[i].Length - 1)
				return false;
			if (!float.TryParse(positions[i].Substring(0, delimPos), NumberStyles.Any,
				CultureInfo.InvariantCulture, out f1[i]))
				return false;
			if (!GradientConverter.TryParseColor(positions[i].Substring(delimPos + 1), out c1[i]))
				return false;
		}
		colorBlend = new ColorBlend();
		colorBlend.Positions = f1;
		colorBlend.Colors = c1;
		return true;
	}

	#endregion

	#region Point

	/// <summary>
	/// Converts the specified point to string.
	/// </summary>
	/// <param name="punkt"></param>
	/// <returns></returns>
	public static string PointToString(Point punkt)
	{
		// Equal coordinates are written as a single number, and TryParsePoint expands that back to
		// both X and Y.
		if (punkt.X == punkt.Y)
			return punkt.X.ToString(CultureInfo.InvariantCulture);
		return String.Format("{0},{1}", punkt.X.ToString(CultureInfo.InvariantCulture),
			punkt.Y.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Converts the specified string to point, returs false if conversion failed.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="punkt"></param>
	/// <returns></returns>
	public static bool TryParsePoint(string s, out Point punkt)
	{
		punkt = Point.Empty;
		if (String.IsNullOrEmpty(s))
			return false;
		// More than one comma gives more than two parts, which is rejected below.
		string[] auswertung = s.Split(NumberDelimiters);

		if (auswertung.Length == 1)
		{
			int n;
			if (!Int32.TryParse(auswertung[0], NumberStyles.Any, CultureInfo.InvariantCulture, out n))
				return false;
			punkt.X = punkt.Y = n;
			return true;
		}

		if (auswertung.Length != 2)
			return false;
		int x, y;
		if (!Int32.TryParse(auswertung[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x))
			return false;
		if (!Int32.TryParse(auswertung[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y))
			return false;
		punkt.X = x;
		punkt.Y = y;
		return true;
	}

	#endregion

	#region PointF

	/// <summary>
	/// Converts the specified PointF to string.
	/// </summary>
	/// <param name="punkt"></param>
	/// <returns></returns>
	public static string PointFToString(PointF punkt)
	{
		if (punkt.X == punkt.Y)
			return punkt.X.ToString(CultureInfo.InvariantCulture);
		return String.Format("{0},{1}", punkt.X.ToString(CultureInfo.InvariantCulture),
			punkt.Y.ToString(CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Converts the specified string to PointF, returs false if conversion failed.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="punkt"></param>
	/// <returns></returns>
	public static bool TryParsePointF(string s, out PointF punkt)
	{
		punkt = PointF.Empty;
		if (String.IsNullOrEmpty(s))
			return false;
		string[] auswertung = s.Split(NumberDelimiters);

		if (auswertung.Length == 1)
		{
			float n;
			if (!Single.TryParse(auswertung[0], NumberStyles.Any, CultureInfo.InvariantCulture, out n))
				return false;
			punkt.X = punkt.Y = n;
			return true;
		}

		if (auswertung.Length != 2)
			return false;
		float x, y;
		if (!Single.TryParse(auswertung[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x))
			return false;
		if (!Single.TryParse(auswertung[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y))
			return false;
		punkt.X = x;
		punkt.Y = y;
		return true;
	}

	/// <summary>
	/// Converts the specified array of PointF objects into a string.
	/// </summary>
	/// <param name="points"></param>
	/// <returns></returns>
	public static string PointFArrayToString(PointF[] points)
	{
		if (points.Length == 0)
			return string.Empty;
		string[] s = new string[points.Length];
		for (int i = 0; i < points.Length; i++)
			s[i] = GradientConverter.PointFToString(points[i]);
		return PointArrayStart + String.Join(PointDelimiter.ToString(), s) + PointArrayEnd;
	}

	/// <summary>
	/// Converts the specified string into array of PointF objects.
	/// </summary>
	/// <param name="s"></param>
	/// <param name="points"></param>
	/// <returns></returns>
	public static bool TryParsePointFArray(string s, out PointF[] points)
	{
		points = null;
		List<PointF> list = new List<PointF>();
		if (String.IsNullOrEmpty(s))
			return false;
		// The text must be wrapped in parentheses, for example "(1,2;3)" gives (1,2) and (3,3).
		if (s.First() != PointArrayStart || s.Last() != PointArrayEnd)
			return false;
		// "()" splits to one empty item, which TryParsePointF rejects, so an empty array never
		// parses back.
		string[] split = s.Substring(1, s.Length - 2).Split(PointDelimiter);
		foreach(string val in split)
		{
			PointF point;
			if (TryParsePointF(val, out point))
				list.Add(point);
			else 
				return false;
		}
		points = list.ToArray();
		return true;
	}

	#endregion

	#endregion

	#region Constans

	private const char BlendFactor = ',';
	/// <summary>
	/// The same ';' separates stops in both blend formats. Positions use ',' and colors use '#', so
	/// those delimiters must not clash.
	/// </summary>
	private const char BlendFactorDelimiter = ';';
	private const char ColorBlendFactor = '#';
	private const char ColorBlendDelimiter = ';';
	private const char ColorBlendFactorDelimiter = ';';
	private static readonly char[] NumberDelimiters = new char[] { ',' };
	private const char PointArrayStart = '(';
	private const char PointArrayEnd = ')';
	private const char PointDelimiter = ';';

	#endregion

	#endregion
}

#endregion

#region SettingsTextBuffer

/// <summary>
/// Provides an enumerator for members of one string. Returns substrings terminated by carriage return characters.
/// </summary>
internal class SettingsTextBuffer
{
	#region Fields

	/// <summary>
	/// Fields are separated by carriage return, so no serialized value may contain '\r'.
	/// </summary>
	private const char Delimiter = '\r';

	private StringBuilder sb;
	private string val;
	/// <summary>
	/// Starts at -1 so that the first ReadLine begins at index 0.
	/// </summary>
	private int pos = -1;
	/// <summary>
	/// True once a field has been added, so that every later field gets a separator.
	/// </summary>
	private bool added;

	#endregion

	#region Methods

	/// <summary>
	/// Initializes a new instance of SettingsTextBuffer class.
	/// </summary>
	public SettingsTextBuffer()
	{
		sb = new StringBuilder();
	}

	/// <summary>
	/// Initializes a new instance of SettingsTextBuffer class for the specified string. Spezified string is terminated by carriage return
	/// characters.
	/// </summary>
	/// <param name="source"></param>
	public SettingsTextBuffer(string source)
	{
		sb = new StringBuilder(source);
	}

	/// <summary>
	/// Returns the string representation of this formatter.
	/// </summary>
	/// <returns></returns>
	public string GetText()
	{
		return sb.ToString();
	}

	/// <summary>
	/// Adds the substring, separated by a carriage return character, to the end of this
	/// formatter.
	/// </summary>
	/// <param name="s"></param>
	public void Add(string s)
	{
		// The separator is added after existing text or after an earlier field, so a first value
		// of null or empty still keeps its place.
		if (sb.Length > 0 || added)
			sb.Append(Delimiter);
		if (s != null)
			sb.Append(s);
		added = true;
	}

	/// <summary>
	/// Advances the enumerator to the next substring of this formatter, terminated by carriage return
	/// characters. Returns true if the enumerator successfully advanced to the next substring, false if the
	/// enumerator has passed the end of the string.
	/// </summary>
	/// <returns></returns>
	public bool ReadLine()
	{
		// pos at the length means the last field is done. ReadLine on an empty buffer still
		// returns one empty line first.
		if (pos >= sb.Length)
		{
			val = null;
			return false;
		}
		pos++;
		int start = pos;
		while (pos < sb.Length && sb[pos] != Delimiter)
			pos++;
		// Two adjacent separators yield an empty string and not null.
		if (start == pos)
			val = String.Empty;
		else
			val = sb.ToString(start, pos - start);
		return true;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets current value of the enumerator as string.
	/// </summary>
	public string CurrentLine
	{
		get
		{
			return val;
		}
	}

	#endregion
}

#endregion

#region VelteNorLinks

/// <summary>
/// Contains product web links.
/// </summary>
internal static class VelteNorLinks
{
	#region Urls

	public static string GetStartedUrl
	{
		get
		{
			return "https://docs.vendor.example/get-started/";
		}
	}

	public static string GetStartedUrlAlternate
	{
		get
		{
			return "https://docs.vendor.example/get-started/";
		}
	}

	public static string PricingUrl
	{
		get
		{
			return "http://docs.vendor.example/pricing";
		}
	}

	public static string OnlineLicenseUrl
	{
		get
		{
			return "http://docs.vendor.example/docs/license/online-license/overview.html";
		}
	}

	public static string FaqUrl
	{
		get
		{
			return "https://docs.vendor.example/sales/faq/";
		}
	}

	#endregion
}

#endregion

#region ProductInfo2

/// <summary>
/// Provides product information for this library.
/// </summary>
internal class ProductInfo2 : ProductBase
{
	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="ProductInfo2"/> class.
	/// </summary>
	public ProductInfo2()
		: base()
	{
	}

	#endregion

	#region Overrides

	/// <summary>
	/// Gets the product identifier.
	/// </summary>
	public override Guid ProductId
	{
		get
		{
			return Guid.Empty;
		}
	}

	/// <summary>
	/// Gets the product name.
	/// </summary>
	public override string ProductName
	{
		get
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Gets the build version of this library.
	/// </summary>
	public override System.Version Version
	{
		get
		{
			return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
		}
	}

	/// <summary>
	/// Gets additional product information.
	/// </summary>
	public virtual string ExtraInfo
	{
		get
		{
			return null;
		}
	}

	#endregion
}

#endregion
