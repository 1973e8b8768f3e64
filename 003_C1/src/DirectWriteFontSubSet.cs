/*
 * Builds and caches font subsets from a DirectWrite font face, reading OpenType tables by their
 * four-character names. CreateFromFontFace looks up a shared cache keyed on the face's metrics and
 * native pointer, and on a miss it constructs a subset, loads its tables and stores it. Load
 * copies a fixed list of tables into a per-instance byte cache before calling Init. Without
 * glyphs, only the basic tables are copied and the face reference is dropped. GetFontTableStream
 * serves cached bytes first, and falls back to querying the face only when glyphs are included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using C1.Util;
using C1.Util.DX;
using C1.Util.DX.DirectWrite;

internal class DirectWriteFontSubSet : FontSubSet
{
    private FontFace fontFace;
    /// <summary>
    /// Table bytes keyed by table name; a null value records that the face had no such table or it
    /// was empty.
    /// </summary>
    private Dictionary<string, byte[]> tableCache;
    private bool includeGlyphs;
    /// <summary>
    /// Shared by all instances and read or written only inside the lock on typeof(FontSubSet) in
    /// CreateFromFontFace.
    /// </summary>
    private static Dictionary<string, FontSubSet> subSetCache = new Dictionary<string, FontSubSet>();

    private static readonly string[] basicTableNames = new string[] { "OS/2", "head", "hhea", "post", "name" };

    protected DirectWriteFontSubSet(FontFace fontFace)
    {
        tableCache = new Dictionary<string, byte[]>();
        this.fontFace = fontFace;
    }

    protected override void Init()
    {
        base.Init();
        this.FontKey = new FontKey(base.FontFamilyName, base.CoreFontBold, base.CoreFontItalic);
    }

    public static FontSubSet CreateFromFontFace(FontFace fontFace, bool includeGlyphs)
    {
        if (fontFace == null || fontFace.IsDisposed)
        {
            throw new ArgumentNullException("fontFace");
        }

        FontMetrics metrics = fontFace.Metrics;
        StringBuilder text = new StringBuilder(50);
        text.AppendFormat("{0:x4}", metrics.Ascent);
        text.AppendFormat("{0:x4}", metrics.CapHeight);
        text.AppendFormat("{0:x4}", metrics.Descent);
        text.AppendFormat("{0:x4}", metrics.DesignUnitsPerEm);
        text.AppendFormat("{0:x4}", metrics.LineGap);
        text.AppendFormat("{0:x4}", metrics.StrikethroughPosition);
        text.AppendFormat("{0:x4}", metrics.StrikethroughThickness);
        text.AppendFormat("{0:x4}", metrics.UnderlinePosition);
        text.AppendFormat("{0:x4}", metrics.UnderlineThickness);
        text.AppendFormat("{0:x4}", metrics.XHeight);
        text.AppendFormat("{0:x8}", ((IntPtr)fontFace.NativePointer).ToInt64());
        if (!includeGlyphs)
        {
            text.Append("NG");
        }

        // Each metric is appended as hex, e.g. DesignUnitsPerEm 2048 becomes "0800", then the
        // native pointer, plus "NG" without glyphs, so one face gets separate entries with and
        // without glyphs.
        string key = text.ToString();
        // Holding the lock across lookup, load and add means concurrent callers with the same key
        // receive the same instance.
        lock (typeof(FontSubSet))
        {
            if (subSetCache.ContainsKey(key))
            {
                return subSetCache[key];
            }

            DirectWriteFontSubSet subSet = new DirectWriteFontSubSet(fontFace);
            subSet.Load(includeGlyphs);
            // Only glyph-bearing subsets are registered through SetFontSubSet; glyphless ones are
            // reachable only through this cache.
            if (includeGlyphs)
            {
                FontSubSet.SetFontSubSet(subSet);
            }

            subSetCache.Add(key, subSet);
            return subSet;
        }
    }

    /// <summary>
    /// Cached tables yield a fresh MemoryStream on each call, so callers can dispose their stream
    /// independently; tables read directly from the face are not added to the cache.
    /// </summary>
    public override Stream GetFontTableStream(string tableName)
    {
        if (tableCache.ContainsKey(tableName))
        {
            byte[] array = tableCache[tableName];
            return array == null ? null : new MemoryStream(array);
        }

        IntPtr context = IntPtr.Zero;
        DataPointer fontData = default(DataPointer);
        if (includeGlyphs)
        {
            if (fontFace == null || fontFace.IsDisposed)
            {
                return null;
            }

            if (fontFace.TryGetFontTable(ToTableTag(tableName), ref fontData, ref context) && fontData.Size > 0)
            {
                return fontData.ToDataStream();
            }
        }

        return null;
    }

    private void Load(bool includeGlyphs)
    {
        this.includeGlyphs = includeGlyphs;
        // Glyphless subsets keep only the basic tables, while glyph-bearing ones take the
        // FontBuilder table list.
        foreach (string key in ((!includeGlyphs) ? basicTableNames : FontBuilder.s_tableNamesCMap))
        {
            tableCache.Add(key, ReadTable(key));
        }

        Init();
        // Cleared after Init when glyphs are not kept, so the face is no longer referenced by this subset.
        if (!includeGlyphs)
        {
            fontFace = null;
        }
    }

    /// <summary>
    /// Returns null when the face lacks the table or reports it with zero size.
    /// </summary>
    private byte[] ReadTable(string tableName)
    {
        IntPtr context = IntPtr.Zero;
        DataPointer fontData = default(DataPointer);
        Stream stream = null;
        if (fontFace.TryGetFontTable(ToTableTag(tableName), ref fontData, ref context) && fontData.Size > 0)
        {
            stream = fontData.ToDataStream();
        }

        if (stream == null)
        {
            return null;
        }

        using (stream)
        {
            using (new FontSubSet.BigEndianBinaryReader(stream))
            {
                byte[] array = new byte[stream.Length];
                stream.Read(array, 0, array.Length);
                return array;
            }
        }
    }

    /// <summary>
    /// The first character lands in the low byte, e.g. "head" gives 0x64616568; any name not
    /// exactly four characters long throws ArgumentException.
    /// </summary>
    internal static int ToTableTag(string tableName)
    {
        if (tableName.Length != 4)
        {
            throw new ArgumentException();
        }

        return MakeTag(tableName[0], tableName[1], tableName[2], tableName[3]);
    }

    internal static int MakeTag(char a, char b, char c, char d)
    {
        return d << 24 | c << 16 | b << 8 | a;
    }
}
