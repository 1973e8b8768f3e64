using System;
using System.Drawing;
using System.Globalization;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport.Legacy
{
	/// <summary>
	/// Reads the values of a report definition in the legacy XML format, where each property is a
	/// child element holding its value as text (booleans as -1/0 or true/false, colors as OLE color
	/// numbers or names, lengths in twips).
	/// </summary>
	internal static class Utils
	{
		static string Text(XmlNodeWrapperBase node, string name)
		{
			// A null node and a missing element both give null, and so the default.
			XmlNodeWrapperBase child = node == null ? null : node.SelectSingleNode(name);
			return child == null ? null : child.GetInnerText();
		}

		public static string ReadString(XmlNodeWrapperBase node, string name, string defaultValue)
		{
			return Text(node, name) ?? defaultValue;
		}

		public static object ReadTag(XmlNodeWrapperBase node, string name, object defaultValue)
		{
			return Text(node, name) ?? defaultValue;
		}

		public static double ReadDouble(XmlNodeWrapperBase node, string name, double defaultValue)
		{
			double value;
			string s = Text(node, name);
			// Parsed in the invariant culture, so "1.5" reads the same in every locale; unparsable
			// text gives the default.
			return s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static int ReadInt(XmlNodeWrapperBase node, string name, int defaultValue)
		{
			// Fractions truncate toward zero: "2.9" → 2, "-2.9" → -2.
			return (int)ReadDouble(node, name, defaultValue);
		}

		public static bool? ReadNullableBool(XmlNodeWrapperBase node, string name, bool? defaultValue)
		{
			string s = Text(node, name);
			if (s == null)
				return defaultValue;
			s = s.Trim();
			double d;
			// Any nonzero number is true, so the legacy -1 reads true. Other text goes to
			// bool.Parse, which throws on anything but true or false.
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return d != 0;
			return bool.Parse(s);
		}

		public static bool ReadBool(XmlNodeWrapperBase node, string name, bool defaultValue)
		{
			// Never null here: with a non-null default, every path returns a value.
			return ReadNullableBool(node, name, defaultValue).Value;
		}

		public static T ReadEnum<T>(XmlNodeWrapperBase node, string name, T defaultValue) where T : struct
		{
			string s = Text(node, name);
			// Names match case-insensitively; an unknown name throws.
			return s == null ? defaultValue : (T)Enum.Parse(typeof(T), s.Trim(), true);
		}

		public static Color ReadColor(XmlNodeWrapperBase node, string name, Color defaultValue)
		{
			string s = Text(node, name);
			if (s == null)
				return defaultValue;
			int ole;
			// An integer is an OLE color in BGR order (255 is red). Other text goes to FromHtml,
			// which takes names and #RRGGBB.
			return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out ole) ? ColorTranslator.FromOle(ole) : ColorTranslator.FromHtml(s);
		}

		public static void ReadFont(FontHolder font, XmlNodeWrapperBase node, string name)
		{
			// Unlike the other readers, this one needs a non-null node.
			XmlNodeWrapperBase child = node.SelectSingleNode(name);
			if (child != null)
				font.Init(child);
		}
	}
}
