/*
 * Loads a numeric constant table from a second embedded resource in the same way EP loads its
 * string table, then reads values out of it by byte offset. The typed readers use BitConverter, so
 * values follow the machine's byte order. Callers step through the offsets by value size: ints sit
 * 4 bytes apart (51308, 51312, 51316), and doubles are read as 8 bytes.
 */
using System;
using System.IO;
using System.Reflection;

namespace A
{
    internal sealed class XP
    {
        /// <summary>
        /// Filled once by the static constructor and shared by every reader below.
        /// </summary>
        internal static readonly byte[] f;
        internal readonly int g;
        internal readonly int P;
        static XP()
        {
            if (f == null)
            {
                string resourceName = "IXJjX3BhcmNvdXJzcGxhbmVyJQ==";
                byte[] bytes1 = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(bytes1, 0, bytes1.Length);
                Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                f = ResourceStreamDecoder.Decode(97L, manifestResourceStream);
            }
        }
        public XP()
        {
        }
        /// <summary>
        /// Reads the four bytes starting at the offset; offset 51308 reads bytes 51308 through
        /// 51311.
        /// </summary>
        internal static int Y(int offset)
        {
            return BitConverter.ToInt32(f, offset);
        }
        internal static long bhe(int offset)
        {
            return BitConverter.ToInt64(f, offset);
        }
        internal static float bhf(int offset)
        {
            return BitConverter.ToSingle(f, offset);
        }
        internal static double bhg(int offset)
        {
            return BitConverter.ToDouble(f, offset);
        }
        /// <summary>
        /// Uses the same length prefix as EP.Y. The length counts bytes, not elements, and copying
        /// always starts at index 0 of the destination. For example, a length of 12 fills three
        /// ints. Buffer.BlockCopy requires a primitive-type array with at least that many bytes,
        /// and throws otherwise.
        /// </summary>
        internal static void Y(Array destination, int offset)
        {
            int length = 0;
            if ((f[offset] & 128) == 0)
            {
                length = f[offset];
                ++offset;
            }
            else if ((f[offset] & 64) == 0)
            {
                length = (f[offset] & -129) << 8;
                length |= f[offset + 1];
                offset += 2;
            }
            else
            {
                length = (f[offset] & -193) << 24;
                length |= f[offset + 1] << 16;
                length |= f[offset + 2] << 8;
                length |= f[offset + 3];
                offset += 4;
            }
            // A zero length leaves the destination unchanged.
            if (length < 1)
            {
                return;
            }
            Buffer.BlockCopy(f, offset, destination, 0, length);
        }
    }
}
