// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): reading and writing settings as XML attributes.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;

namespace C1.Framework
{
    /// <summary>
    /// Settings kept as attributes of the current element: Write leaves out a value equal to its default, Read gives
    /// the default back for a missing or unreadable attribute. Numbers use the invariant culture.
    /// </summary>
    public static class XmlUtil
    {
        private static string Attr(XmlNode node, string name) => node?.Attributes?[name]?.Value;

        public static string Read(XmlNode node, string name, string def) => Attr(node, name) ?? def;

        public static bool Read(XmlNode node, string name, bool def)
        {
            bool v;
            return bool.TryParse(Attr(node, name), out v) ? v : def;
        }

        public static int Read(XmlNode node, string name, int def)
        {
            int v;
            return int.TryParse(Attr(node, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : def;
        }

        public static double Read(XmlNode node, string name, double def)
        {
            double v;
            return double.TryParse(Attr(node, name), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : def;
        }

        public static Color Read(XmlNode node, string name, Color def)
        {
            string s = Attr(node, name);
            if (string.IsNullOrEmpty(s)) return def;
            try { return ColorTranslator.FromHtml(s); } catch (Exception) { return def; }
        }

        /// <summary>Reads an enumeration value by name.</summary>
        public static T Read<T>(XmlNode node, string name, T def) where T : struct
        {
            T v;
            return Enum.TryParse(Attr(node, name), out v) ? v : def;
        }

        /// <summary>Reads an image kept as base64 PNG; null when missing.</summary>
        public static Image ReadImage(XmlNode node, string name)
        {
            string s = Attr(node, name);
            if (string.IsNullOrEmpty(s)) return null;
            try
            {
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(s)))
                    return new Bitmap(Image.FromStream(ms));
            }
            catch (FormatException) { return null; }
            catch (ArgumentException) { return null; }
        }

        public static void Write(XmlWriter writer, string name, string value, string def)
        {
            if (value == null || value == def) return;
            // inside a start tag the value is an attribute; elsewhere (a document or element header) an element
            if (writer.WriteState == WriteState.Element) writer.WriteAttributeString(name, value);
            else writer.WriteElementString(name, value);
        }

        public static void Write(XmlWriter writer, string name, bool value, bool def)
        {
            if (value != def) writer.WriteAttributeString(name, value ? "true" : "false");
        }

        public static void Write(XmlWriter writer, string name, int value, int def)
        {
            if (value != def) writer.WriteAttributeString(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void Write(XmlWriter writer, string name, double value, double def)
        {
            if (value != def) writer.WriteAttributeString(name, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void Write(XmlWriter writer, string name, Color value, Color def)
        {
            if (value != def) writer.WriteAttributeString(name, ColorTranslator.ToHtml(value));
        }

        public static void Write<T>(XmlWriter writer, string name, T value, T def) where T : struct
        {
            if (!value.Equals(def)) writer.WriteAttributeString(name, value.ToString());
        }

        /// <summary>Writes an image as base64 PNG; nothing for null.</summary>
        public static void WriteImage(XmlWriter writer, string name, Image image)
        {
            if (image == null) return;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                writer.WriteAttributeString(name, Convert.ToBase64String(ms.ToArray()));
            }
        }
    }
}
