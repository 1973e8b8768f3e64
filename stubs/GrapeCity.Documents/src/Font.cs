// Stand-in for the fonts of the GrapeCity.Documents engine: a TrueType/OpenType font file read for its family
// name, style and embedding permission; the installed fonts searched by family; and a writer that hands out the
// font's bytes (this stand-in embeds the whole font file, it does not subset the glyphs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GrapeCity.Documents.Text
{
    public class Font
    {
        internal Font(byte[] data)
        {
            Data = data;
            int name = FindTable("name"), head = FindTable("head"), os2 = FindTable("OS/2");
            if (head >= 0)
            {
                int macStyle = ReadUInt16(head + 44);
                Bold = (macStyle & 1) != 0;
                Italic = (macStyle & 2) != 0;
            }
            // fsType bit 1: restricted licence embedding, the font may not be embedded
            CanEmbed = os2 < 0 || (ReadUInt16(os2 + 8) & 0x0002) == 0;
            if (name >= 0)
                FamilyName = ReadFamilyName(name);
        }

        internal byte[] Data { get; }

        public string FamilyName { get; }

        public bool Bold { get; }

        public bool Italic { get; }

        public bool CanEmbed { get; }

        int ReadUInt16(int offset)
        {
            return offset + 1 < Data.Length ? (Data[offset] << 8) | Data[offset + 1] : 0;
        }

        int ReadInt32(int offset)
        {
            return (ReadUInt16(offset) << 16) | ReadUInt16(offset + 2);
        }

        int FindTable(string tag)
        {
            int count = ReadUInt16(4);
            for (int i = 0; i < count; i++)
            {
                int rec = 12 + 16 * i;
                if (rec + 16 > Data.Length)
                    break;
                if (Encoding.ASCII.GetString(Data, rec, 4) == tag)
                    return ReadInt32(rec + 8);
            }
            return -1;
        }

        // name ID 1 (family): the Windows Unicode record if there is one, else the Macintosh Roman one
        string ReadFamilyName(int table)
        {
            int count = ReadUInt16(table + 2), strings = table + ReadUInt16(table + 4);
            string mac = null;
            for (int i = 0; i < count; i++)
            {
                int rec = table + 6 + 12 * i;
                int platform = ReadUInt16(rec), nameId = ReadUInt16(rec + 6);
                int length = ReadUInt16(rec + 8), offset = strings + ReadUInt16(rec + 10);
                if (nameId != 1 || offset + length > Data.Length)
                    continue;
                if (platform == 3)
                    return Encoding.BigEndianUnicode.GetString(Data, offset, length);
                if (platform == 1)
                    mac = Encoding.ASCII.GetString(Data, offset, length);
            }
            return mac;
        }
    }

    public class FontCollection
    {
        static FontCollection s_systemFonts;
        readonly List<string> _files = new List<string>();

        /// <summary>
        /// Gets the fonts installed on this machine (the fonts folder on Windows, the usual font folders elsewhere).
        /// </summary>
        public static FontCollection SystemFonts
        {
            get
            {
                if (s_systemFonts == null)
                {
                    var fonts = new FontCollection();
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    foreach (string dir in new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts", Path.Combine(home, ".fonts") })
                        if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                            foreach (string file in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
                            {
                                string ext = Path.GetExtension(file).ToLowerInvariant();
                                if (ext == ".ttf" || ext == ".otf")
                                    fonts._files.Add(file);
                            }
                    s_systemFonts = fonts;
                }
                return s_systemFonts;
            }
        }

        /// <summary>
        /// Finds the font of the family with the style, or null.
        /// </summary>
        public Font FindFamilyName(string familyName, bool bold, bool italic)
        {
            foreach (string file in _files)
            {
                Font font;
                try
                {
                    font = new Font(File.ReadAllBytes(file));
                }
                catch (IOException)
                {
                    continue;
                }
                if (string.Equals(font.FamilyName, familyName, StringComparison.OrdinalIgnoreCase) && font.Bold == bold && font.Italic == italic)
                    return font;
            }
            return null;
        }
    }

    [Flags]
    public enum FontSubsetFlags
    {
        None = 0,
        BasicTables = 1,
        OptionalTables = 2,
        CmapTable = 4,
    }

    public class FontWriter
    {
        /// <summary>
        /// Gets the font file holding the glyphs of the codes; this stand-in hands out the whole font.
        /// </summary>
        public byte[] GlyphsToArray(Font font, HashSet<ushort> codes, FontSubsetFlags flags)
        {
            return (byte[])font.Data.Clone();
        }
    }
}
