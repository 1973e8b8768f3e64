/*
 * Reads a byte table from an embedded manifest resource once, in the static constructor, and
 * returns UTF-16 strings stored in it at given byte offsets. Each string has a length prefix of
 * one, two or four bytes. Y interns the strings it returns, so equal strings come back as the same
 * instance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace A
{
    internal sealed class EP
    {
        /// <summary>
        /// Filled by the static constructor before any call to Y, and shared by all of those calls.
        /// </summary>
        internal static readonly byte[] h;
        internal readonly int i;
        static EP()
        {
            if (h == null)
            {
                // The resource name is kept as Base64 and turned into UTF-8 text before the
                // lookup.
                string resourceName = "IXJjX3BhcmNvdXJzcGxhbmVyJA==";
                byte[] bytes1 = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(bytes1, 0, bytes1.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // The whole resource stream goes through ResourceStreamDecoder.Decode, and the
                // resulting array is all that Y reads from.
                h = ResourceStreamDecoder.Decode(97L, manifestResourceStream);
            }
        }
        public EP()
        {
        }
        /// <summary>
        /// The offset points at a length prefix. A clear top bit means one byte holding 0–127. Top
        /// bits 10 mean two bytes with 14 bits of length. Top bits 11 mean four bytes with 30 bits.
        /// For example, bytes 0x81 0x02 give ((0x81 &amp; ~0x80) &lt;&lt; 8) | 0x02 = 258, which is
        /// read as 258 bytes, or 129 UTF-16 characters.
        /// </summary>
        internal static string Y(int offset)
        {
            int length = 0;
            if ((h[offset] & 128) == 0)
            {
                length = h[offset];
                ++offset;
            }
            else if ((h[offset] & 64) == 0)
            {
                length = (h[offset] & -129) << 8;
                length |= h[offset + 1];
                offset += 2;
            }
            else
            {
                length = (h[offset] & -193) << 24;
                length |= (h[offset + 1] << 16);
                length |= (h[offset + 2] << 8);
                length |= h[offset + 3];
                offset += 4;
            }
            // A zero length returns Empty without reading any bytes after the prefix.
            if (length < 1)
            {
                return string.Empty;
            }
            string @string = System.Text.Encoding.Unicode.GetString(h, offset, length);
            return string.Intern(@string);
        }
    }
}
