/*
 * Keeps a report font's settings together with what is needed to embed it: a set of Unicode blocks
 * found in the text, optional raw font bytes and an embed mode. ScanUnicodeBlocks grows the block
 * set from strings, and GetSystemFont finds and caches a matching system font. Serialize writes
 * either the stored bytes or a subset built from that system font, limited to the collected
 * blocks. Once a subset is built it is kept in Data and Embed becomes Auto, so later writes reuse
 * those bytes until Reset clears the bytes, the blocks, the cached font and the embed mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System;
using GrapeCity.Documents.Text;

using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;
using C1.Win.BeldaTor.Util;
using C1.Win.FlexReport.Serialization;
using C1.Win.FlexReport.Design;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// Defines a font format and an embedded font.
	/// </summary>
	[Editor(typeof(FontDataEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class FontData : FontHolder, IEmbeddedFont
	{
		#region fields

		/// <summary>
		/// Cached result of the system font lookup in GetSystemFont. It stays null until the first
		/// successful lookup, and Reset sets it back to null so the next call searches again.
		/// </summary>
		internal GrapeCity.Documents.Text.Font ResolvedFont;
		/// <summary>
		/// Unicode blocks that text drawn with this font uses. It decides which glyphs go into a
		/// subset built during Serialize. The constructor and each non-empty scan add Basic Latin
		/// and Latin-1 Supplement, but Reset empties it completely.
		/// </summary>
		private System.Collections.Generic.HashSet<GrapeCity.Documents.Text.UnicodeBlock> _blocks;
		private C1.Win.BeldaTor.Util.EmbeddedFontFormat _fmt;
		private FontEmbedType _embed;
		/// <summary>
		/// Raw font bytes, either assigned internally or filled by Serialize after it builds a
		/// subset. Serialize treats null and a zero-length array alike as no data.
		/// </summary>
		private byte[] _data;
		/// <summary>
		/// Lookup table shared by all instances and built on the first ScanUnicodeBlocks call. Each
		/// slot index is cast straight to UnicodeBlock, so the interval at index j must be the
		/// range of the enum value j.
		/// </summary>
		private static Utf32Interval[] s_blocks;
		#endregion

		#region object model

		/// <summary>
		/// Creates an instance not tied to any holder. It has no base font, embedding is off, and
		/// the block set holds only the two Latin blocks.
		/// </summary>
		internal FontData() : this(null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="FontData"/> class.
		/// </summary>
		/// <param name="font">The <see cref="FontHolder"/> wich will own this class.</param>
		/// <param name="embed">A <see cref="FontEmbedType"/> value that indicates whether font embedding is enabled.</param>
		internal FontData(FontHolder font, FontEmbedType embed = FontEmbedType.None)
			: base(null, font?.Font)
		{
			// Links the holder back to this object as its embedded font data, so the two refer to
			// each other from here on.
			if (font != null)
				font.EmbeddedFontData = this;

			// Seeds the set with Basic Latin and Latin-1 Supplement so that even a font that was
			// never scanned embeds the common Latin glyphs. ScanUnicodeBlocks skips any code up to
			// 0x00FF on the assumption that these two blocks are already present.
			_blocks = new System.Collections.Generic.HashSet<GrapeCity.Documents.Text.UnicodeBlock>();
			_blocks.Add(UnicodeBlock.Basic_Latin);
			_blocks.Add(UnicodeBlock.Latin_1_Supplement);

			// No format is known until one is assigned internally; nothing in this class changes
			// it afterwards, not even Reset.
			_fmt = EmbeddedFontFormat.None;
			_embed = embed;
		}

		/// <summary>
		/// Gets or sets a value that indicates whether font is embedded.
		/// </summary>
		public FontEmbedType Embed
		{
			// Serialize reads this together with the serializer's own EmbedFonts setting. Either
			// one being other than None is enough to start embedding.
			get { return _embed; }
			set { _embed = value; }
		}

		#endregion

		/// <summary>
		/// Returns the live set rather than a copy, so callers that add blocks change what the next
		/// Serialize puts into the subset.
		/// </summary>
		internal System.Collections.Generic.HashSet<GrapeCity.Documents.Text.UnicodeBlock> UnicodeBlockSet
		{
			get { return _blocks; }
		}

        /// <summary>
        /// Gets the font as a byte array if the font is imported, otherwise gets <c>null</c>.
        /// </summary>
		public byte[] Data
		{
			// Serialize sets this after building a subset, so on a later call it takes the branch
			// that writes stored bytes.
			get { return _data; }
			internal set { _data = value; }
		}

		/// <summary>
		/// Gets the specifications of that font's format if the font is imported, otherwise gets <c>EmbeddedFontFormat.None</c>.
		/// </summary>
		public EmbeddedFontFormat Format 
		{
			// Stays EmbeddedFontFormat.None unless it is set internally; Reset leaves it as it is.
			get { return _fmt; }
			internal set { _fmt = value; }
		}

		/// <summary>
		/// Writes the base font description only when this object is the root document's own Font.
		/// The embedding part runs whenever this object's Embed or the serializer's EmbedFonts is
		/// not None. In that case either the stored Data or a freshly built subset is written under
		/// FontFamilyName.
		/// </summary>
		internal override void Serialize(C1.Win.BeldaTor.Serialization.C1WriterBase writer)
		{
			// A writer whose serializer is not a C1ReportSerializer skips the base write entirely,
			// and only this object's own Embed setting can then turn on embedding.
			C1ReportSerializer ser = writer.Serializer as C1ReportSerializer;
			if (ser != null)
			{
				var doc = ser.RootObject;
				// Only the document-level font writes its base settings here, compared by
				// reference, so other FontData instances write only their embedded bytes.
				if (doc != null && doc.Font == this)
				{
					base.Serialize(writer);
				}
			}

			if (Embed != FontEmbedType.None || (ser != null && ser.EmbedFonts != FontEmbedType.None))
			{
				// Stored bytes are written as they are, with no new subset and no use of the block
				// set.
				if (Data != null && Data.Length != 0)
				{
					writer.WriteBytes(FontFamilyName, Data);
				}
				else
				{
					// With no stored bytes, a subset is built from the matching system font. If no
					// font is found, or the font does not allow embedding, nothing is written.
					var grFont = GetSystemFont();
					if (grFont != null && grFont.CanEmbed)
					{
						HashSet<ushort> codes = null;
						// Expands every collected block into its code points. For example, a set
						// holding Basic Latin and Latin-1 Supplement yields codes 0x0000 to
						// 0x00FF. An empty set leaves codes null.
						if (UnicodeBlockSet.Count > 0)
						{
							var cs = new Utf32CodeSet(UnicodeBlockSet.ToArray());
							codes = new HashSet<ushort>();
							foreach (var c in cs.ToHashSet())
							{
								// Each code point is cast to ushort before it goes into the glyph
								// set passed to the subsetter.
								codes.Add((ushort)c);
							}
						}
						// Builds the subset font with the basic, optional and cmap tables, keeping
						// only the glyphs for the collected codes.
						byte[] data = new FontWriter().GlyphsToArray(grFont, codes, FontSubsetFlags.BasicTables | FontSubsetFlags.OptionalTables | FontSubsetFlags.CmapTable);
						writer.WriteBytes(FontFamilyName, data);
						// Caching the subset and switching Embed to Auto means the next Serialize
						// writes these same bytes through the stored-data branch, even if the
						// serializer's EmbedFonts is None by then.
						Data = data;
						Embed = FontEmbedType.Auto;
					}
				}
			}
		}

		/// <summary>
		/// Returns the object to a blank embedding state. It disposes the held font, empties the
		/// block set without re-adding the Latin blocks, drops the stored bytes and clears the
		/// cached system font so it is looked up again.
		/// </summary>
		internal void Reset()
		{
			_embed = FontEmbedType.None;
			if (InternalFont != null)
			{
				// The held font is disposed before the reference is cleared, so it must not be in
				// use elsewhere once Reset runs.
				InternalFont.Dispose();
				InternalFont = null;
			}
			_blocks.Clear();
			_data = null;
			ResolvedFont = null;
		}

		/// <summary>
		/// Adds to the block set every Unicode block that a character of the string falls in. A
		/// null or empty string changes nothing, not even the two Latin blocks.
		/// </summary>
		internal void ScanUnicodeBlocks(string s)
		{
			if (string.IsNullOrEmpty(s))
				return;

			// Adds these two blocks again because Reset may have emptied the set, and the loop
			// below never looks up codes up to 0x00FF.
			_blocks.Add(UnicodeBlock.Basic_Latin);
			_blocks.Add(UnicodeBlock.Latin_1_Supplement);

			// Fills the shared table on first use. Slot 0 and some other indices are never
			// assigned here.
			if (s_blocks == null)
			{
				// The array gets one slot per UnicodeBlock name, so that enum values can be used
				// directly as indices.
				s_blocks = new Utf32Interval[Enum.GetNames(typeof(UnicodeBlock)).Length];
				s_blocks[1] = new Utf32Interval(0x0000, 0x007F); // C0 Controls and Basic Latin
				s_blocks[2] = new Utf32Interval(0x0080, 0x00FF); // C1 Controls and Latin-1 Supplement
				s_blocks[3] = new Utf32Interval(0x0100, 0x017F);
				s_blocks[4] = new Utf32Interval(0x0180, 0x024F);
				s_blocks[5] = new Utf32Interval(0x0250, 0x02AF);
				s_blocks[6] = new Utf32Interval(0x02B0, 0x02FF);
				s_blocks[7] = new Utf32Interval(0x0300, 0x036F);
				s_blocks[8] = new Utf32Interval(0x0370, 0x03FF);
				s_blocks[9] = new Utf32Interval(0x0400, 0x04FF);
				s_blocks[10] = new Utf32Interval(0x0500, 0x052F);
				s_blocks[11] = new Utf32Interval(0x0530, 0x058F);
				s_blocks[12] = new Utf32Interval(0x0590, 0x05FF);
				s_blocks[13] = new Utf32Interval(0x0600, 0x06FF);
				s_blocks[14] = new Utf32Interval(0x0700, 0x074F);
				s_blocks[15] = new Utf32Interval(0x0750, 0x077F);
				s_blocks[16] = new Utf32Interval(0x0780, 0x07BF);
				s_blocks[17] = new Utf32Interval(0x07C0, 0x07FF);
				s_blocks[18] = new Utf32Interval(0x0800, 0x083F);
				s_blocks[19] = new Utf32Interval(0x0840, 0x085F);
				s_blocks[20] = new Utf32Interval(0x0860, 0x086F);
				s_blocks[22] = new Utf32Interval(0x08A0, 0x08FF);
				s_blocks[23] = new Utf32Interval(0x0900, 0x097F);
				s_blocks[24] = new Utf32Interval(0x0980, 0x09FF);
				s_blocks[25] = new Utf32Interval(0x0A00, 0x0A7F);
				s_blocks[26] = new Utf32Interval(0x0A80, 0x0AFF);
				s_blocks[27] = new Utf32Interval(0x0B00, 0x0B7F);
				s_blocks[28] = new Utf32Interval(0x0B80, 0x0BFF);
				s_blocks[29] = new Utf32Interval(0x0C00, 0x0C7F);
				s_blocks[30] = new Utf32Interval(0x0C80, 0x0CFF);
				s_blocks[31] = new Utf32Interval(0x0D00, 0x0D7F);
				s_blocks[32] = new Utf32Interval(0x0D80, 0x0DFF);
				s_blocks[33] = new Utf32Interval(0x0E00, 0x0E7F);
				s_blocks[34] = new Utf32Interval(0x0E80, 0x0EFF);
				s_blocks[35] = new Utf32Interval(0x0F00, 0x0FFF);
				s_blocks[36] = new Utf32Interval(0x1000, 0x109F);
				s_blocks[37] = new Utf32Interval(0x10A0, 0x10FF);
				s_blocks[38] = new Utf32Interval(0x1100, 0x11FF);
				s_blocks[39] = new Utf32Interval(0x1200, 0x137F);
				s_blocks[40] = new Utf32Interval(0x1380, 0x139F);
				s_blocks[41] = new Utf32Interval(0x13A0, 0x13FF);
				s_blocks[42] = new Utf32Interval(0x1400, 0x167F);
				s_blocks[43] = new Utf32Interval(0x1680, 0x169F);
				s_blocks[44] = new Utf32Interval(0x16A0, 0x16FF);
				s_blocks[45] = new Utf32Interval(0x1700, 0x171F);
				s_blocks[46] = new Utf32Interval(0x1720, 0x173F);
				s_blocks[47] = new Utf32Interval(0x1740, 0x175F);
				s_blocks[48] = new Utf32Interval(0x1760, 0x177F);
				s_blocks[49] = new Utf32Interval(0x1780, 0x17FF);
				s_blocks[50] = new Utf32Interval(0x1800, 0x18AF);
				s_blocks[51] = new Utf32Interval(0x18B0, 0x18FF);
				s_blocks[52] = new Utf32Interval(0x1900, 0x194F);
				s_blocks[53] = new Utf32Interval(0x1950, 0x197F);
				s_blocks[54] = new Utf32Interval(0x1980, 0x19DF);
				s_blocks[55] = new Utf32Interval(0x19E0, 0x19FF);
				s_blocks[56] = new Utf32Interval(0x1A00, 0x1A1F);
				s_blocks[57] = new Utf32Interval(0x1A20, 0x1AAF);
				s_blocks[58] = new Utf32Interval(0x1AB0, 0x1AFF);
				s_blocks[59] = new Utf32Interval(0x1B00, 0x1B7F);
				s_blocks[60] = new Utf32Interval(0x1B80, 0x1BBF);
				s_blocks[61] = new Utf32Interval(0x1BC0, 0x1BFF);
				s_blocks[62] = new Utf32Interval(0x1C00, 0x1C4F);
				s_blocks[63] = new Utf32Interval(0x1C50, 0x1C7F);
				s_blocks[64] = new Utf32Interval(0x1C80, 0x1C8F);
				s_blocks[65] = new Utf32Interval(0x1C90, 0x1CBF);
				s_blocks[66] = new Utf32Interval(0x1CC0, 0x1CCF);
				s_blocks[67] = new Utf32Interval(0x1CD0, 0x1CFF);
				s_blocks[68] = new Utf32Interval(0x1D00, 0x1D7F);
				s_blocks[69] = new Utf32Interval(0x1D80, 0x1DBF);
				s_blocks[70] = new Utf32Interval(0x1DC0, 0x1DFF);
				s_blocks[71] = new Utf32Interval(0x1E00, 0x1EFF);
				s_blocks[72] = new Utf32Interval(0x1F00, 0x1FFF);
				s_blocks[73] = new Utf32Interval(0x2000, 0x206F);
				s_blocks[74] = new Utf32Interval(0x2070, 0x209F);
				s_blocks[75] = new Utf32Interval(0x20A0, 0x20CF);
				s_blocks[76] = new Utf32Interval(0x20D0, 0x20FF);
				s_blocks[77] = new Utf32Interval(0x2100, 0x214F);
				s_blocks[78] = new Utf32Interval(0x2150, 0x218F);
				s_blocks[79] = new Utf32Interval(0x2190, 0x21FF);
				s_blocks[80] = new Utf32Interval(0x2200, 0x22FF);
				s_blocks[81] = new Utf32Interval(0x2300, 0x23FF);
				s_blocks[82] = new Utf32Interval(0x2400, 0x243F);
				s_blocks[83] = new Utf32Interval(0x2440, 0x245F);
				s_blocks[84] = new Utf32Interval(0x2460, 0x24FF);
				s_blocks[85] = new Utf32Interval(0x2500, 0x257F);
				s_blocks[86] = new Utf32Interval(0x2580, 0x259F);
				s_blocks[87] = new Utf32Interval(0x25A0, 0x25FF);
				s_blocks[88] = new Utf32Interval(0x2600, 0x26FF);
				s_blocks[89] = new Utf32Interval(0x2700, 0x27BF);
				s_blocks[90] = new Utf32Interval(0x27C0, 0x27EF);
				s_blocks[91] = new Utf32Interval(0x27F0, 0x27FF);
				s_blocks[92] = new Utf32Interval(0x2800, 0x28FF);
				s_blocks[93] = new Utf32Interval(0x2900, 0x297F);
				s_blocks[94] = new Utf32Interval(0x2980, 0x29FF);
				s_blocks[95] = new Utf32Interval(0x2A00, 0x2AFF);
				s_blocks[96] = new Utf32Interval(0x2B00, 0x2BFF);
				s_blocks[97] = new Utf32Interval(0x2C00, 0x2C5F);
				s_blocks[98] = new Utf32Interval(0x2C60, 0x2C7F);
				s_blocks[99] = new Utf32Interval(0x2C80, 0x2CFF);
				s_blocks[100] = new Utf32Interval(0x2D00, 0x2D2F);
				s_blocks[101] = new Utf32Interval(0x2D30, 0x2D7F);
				s_blocks[102] = new Utf32Interval(0x2D80, 0x2DDF);
				s_blocks[103] = new Utf32Interval(0x2DE0, 0x2DFF);
				s_blocks[104] = new Utf32Interval(0x2E00, 0x2E7F);
				s_blocks[105] = new Utf32Interval(0x2E80, 0x2EFF);
				s_blocks[106] = new Utf32Interval(0x2F00, 0x2FDF);
				s_blocks[107] = new Utf32Interval(0x2FF0, 0x2FFF);
				s_blocks[108] = new Utf32Interval(0x3000, 0x303F);
				s_blocks[109] = new Utf32Interval(0x3040, 0x309F);
				s_blocks[110] = new Utf32Interval(0x30A0, 0x30FF);
				s_blocks[111] = new Utf32Interval(0x3100, 0x312F);
				s_blocks[112] = new Utf32Interval(0x3130, 0x318F);
				s_blocks[113] = new Utf32Interval(0x3190, 0x319F);
				s_blocks[114] = new Utf32Interval(0x31A0, 0x31BF);
				s_blocks[115] = new Utf32Interval(0x31C0, 0x31EF);
				s_blocks[116] = new Utf32Interval(0x31F0, 0x31FF);
				s_blocks[117] = new Utf32Interval(0x3200, 0x32FF);
				s_blocks[118] = new Utf32Interval(0x3300, 0x33FF);
				s_blocks[119] = new Utf32Interval(0x3400, 0x4DBF);
				s_blocks[120] = new Utf32Interval(0x4DC0, 0x4DFF);
				s_blocks[121] = new Utf32Interval(0x4E00, 0x9FFF);
				s_blocks[122] = new Utf32Interval(0xA000, 0xA48F);
				s_blocks[123] = new Utf32Interval(0xA490, 0xA4CF);
				s_blocks[124] = new Utf32Interval(0xA4D0, 0xA4FF);
				s_blocks[125] = new Utf32Interval(0xA500, 0xA63F);
				s_blocks[126] = new Utf32Interval(0xA640, 0xA69F);
				s_blocks[127] = new Utf32Interval(0xA6A0, 0xA6FF);
				s_blocks[128] = new Utf32Interval(0xA700, 0xA71F);
				s_blocks[129] = new Utf32Interval(0xA720, 0xA7FF);
				s_blocks[130] = new Utf32Interval(0xA800, 0xA82F);
				s_blocks[131] = new Utf32Interval(0xA830, 0xA83F);
				s_blocks[132] = new Utf32Interval(0xA840, 0xA87F);
				s_blocks[133] = new Utf32Interval(0xA880, 0xA8DF);
				s_blocks[134] = new Utf32Interval(0xA8E0, 0xA8FF);
				s_blocks[135] = new Utf32Interval(0xA900, 0xA92F);
				s_blocks[136] = new Utf32Interval(0xA930, 0xA95F);
				s_blocks[137] = new Utf32Interval(0xA960, 0xA97F);
				s_blocks[138] = new Utf32Interval(0xA980, 0xA9DF);
				s_blocks[139] = new Utf32Interval(0xA9E0, 0xA9FF);
				s_blocks[140] = new Utf32Interval(0xAA00, 0xAA5F);
				s_blocks[141] = new Utf32Interval(0xAA60, 0xAA7F);
				s_blocks[142] = new Utf32Interval(0xAA80, 0xAADF);
				s_blocks[143] = new Utf32Interval(0xAAE0, 0xAAFF);
				s_blocks[144] = new Utf32Interval(0xAB00, 0xAB2F);
				s_blocks[145] = new Utf32Interval(0xAB30, 0xAB6F);
				s_blocks[146] = new Utf32Interval(0xAB70, 0xABBF);
				s_blocks[147] = new Utf32Interval(0xABC0, 0xABFF);
				s_blocks[148] = new Utf32Interval(0xAC00, 0xD7AF);
				s_blocks[149] = new Utf32Interval(0xD7B0, 0xD7FF);
				s_blocks[150] = new Utf32Interval(0xD800, 0xDB7F);
				s_blocks[151] = new Utf32Interval(0xDB80, 0xDBFF);
				s_blocks[152] = new Utf32Interval(0xDC00, 0xDFFF);
				s_blocks[153] = new Utf32Interval(0xE000, 0xF8FF);
				s_blocks[154] = new Utf32Interval(0xF900, 0xFAFF);
				s_blocks[155] = new Utf32Interval(0xFB00, 0xFB4F);
				s_blocks[156] = new Utf32Interval(0xFB50, 0xFDFF);
				s_blocks[157] = new Utf32Interval(0xFE00, 0xFE0F);
				s_blocks[158] = new Utf32Interval(0xFE10, 0xFE1F);
				s_blocks[159] = new Utf32Interval(0xFE20, 0xFE2F);
				s_blocks[160] = new Utf32Interval(0xFE30, 0xFE4F);
				s_blocks[161] = new Utf32Interval(0xFE50, 0xFE6F);
				s_blocks[162] = new Utf32Interval(0xFE70, 0xFEFF);
				s_blocks[163] = new Utf32Interval(0xFF00, 0xFFEF);
				s_blocks[164] = new Utf32Interval(0xFFF0, 0xFFFF);
				s_blocks[165] = new Utf32Interval(0x10000, 0x1007F);
				s_blocks[166] = new Utf32Interval(0x10080, 0x100FF);
				s_blocks[167] = new Utf32Interval(0x10100, 0x1013F);
				s_blocks[168] = new Utf32Interval(0x10140, 0x1018F);
				s_blocks[169] = new Utf32Interval(0x10190, 0x101CF);
				s_blocks[170] = new Utf32Interval(0x101D0, 0x101FF);
				s_blocks[171] = new Utf32Interval(0x10280, 0x1029F);
				s_blocks[172] = new Utf32Interval(0x102A0, 0x102DF);
				s_blocks[173] = new Utf32Interval(0x102E0, 0x102FF);
				s_blocks[174] = new Utf32Interval(0x10300, 0x1032F);
				s_blocks[175] = new Utf32Interval(0x10330, 0x1034F);
				s_blocks[176] = new Utf32Interval(0x10350, 0x1037F);
				s_blocks[177] = new Utf32Interval(0x10380, 0x1039F);
				s_blocks[178] = new Utf32Interval(0x103A0, 0x103DF);
				s_blocks[179] = new Utf32Interval(0x10400, 0x1044F);
				s_blocks[180] = new Utf32Interval(0x10450, 0x1047F);
				s_blocks[181] = new Utf32Interval(0x10480, 0x104AF);
				s_blocks[182] = new Utf32Interval(0x104B0, 0x104FF);
				s_blocks[183] = new Utf32Interval(0x10500, 0x1052F);
				s_blocks[184] = new Utf32Interval(0x10530, 0x1056F);
				s_blocks[186] = new Utf32Interval(0x10600, 0x1077F);
				s_blocks[188] = new Utf32Interval(0x10800, 0x1083F);
				s_blocks[189] = new Utf32Interval(0x10840, 0x1085F);
				s_blocks[190] = new Utf32Interval(0x10860, 0x1087F);
				s_blocks[191] = new Utf32Interval(0x10880, 0x108AF);
				s_blocks[192] = new Utf32Interval(0x108E0, 0x108FF);
				s_blocks[193] = new Utf32Interval(0x10900, 0x1091F);
				s_blocks[194] = new Utf32Interval(0x10920, 0x1093F);
				s_blocks[195] = new Utf32Interval(0x10980, 0x1099F);
				s_blocks[196] = new Utf32Interval(0x109A0, 0x109FF);
				s_blocks[197] = new Utf32Interval(0x10A00, 0x10A5F);
				s_blocks[198] = new Utf32Interval(0x10A60, 0x10A7F);
				s_blocks[199] = new Utf32Interval(0x10A80, 0x10A9F);
				s_blocks[200] = new Utf32Interval(0x10AC0, 0x10AFF);
				s_blocks[201] = new Utf32Interval(0x10B00, 0x10B3F);
				s_blocks[202] = new Utf32Interval(0x10B40, 0x10B5F);
				s_blocks[203] = new Utf32Interval(0x10B60, 0x10B7F);
				s_blocks[204] = new Utf32Interval(0x10B80, 0x10BAF);
				s_blocks[205] = new Utf32Interval(0x10C00, 0x10C4F);
				s_blocks[206] = new Utf32Interval(0x10C80, 0x10CFF);
				s_blocks[207] = new Utf32Interval(0x10D00, 0x10D3F);
				s_blocks[208] = new Utf32Interval(0x10E60, 0x10E7F);
				s_blocks[209] = new Utf32Interval(0x10E80, 0x10EBF);
				s_blocks[211] = new Utf32Interval(0x10F00, 0x10F2F);
				s_blocks[212] = new Utf32Interval(0x10F30, 0x10F6F);
				s_blocks[214] = new Utf32Interval(0x10FB0, 0x10FDF);
				s_blocks[215] = new Utf32Interval(0x10FE0, 0x10FFF);
				s_blocks[216] = new Utf32Interval(0x11000, 0x1107F);
				s_blocks[217] = new Utf32Interval(0x11080, 0x110CF);
				s_blocks[218] = new Utf32Interval(0x110D0, 0x110FF);
				s_blocks[219] = new Utf32Interval(0x11100, 0x1114F);
				s_blocks[220] = new Utf32Interval(0x11150, 0x1117F);
				s_blocks[221] = new Utf32Interval(0x11180, 0x111DF);
				s_blocks[222] = new Utf32Interval(0x111E0, 0x111FF);
				s_blocks[223] = new Utf32Interval(0x11200, 0x1124F);
				s_blocks[224] = new Utf32Interval(0x11280, 0x112AF);
				s_blocks[225] = new Utf32Interval(0x112B0, 0x112FF);
				s_blocks[226] = new Utf32Interval(0x11300, 0x1137F);
				s_blocks[227] = new Utf32Interval(0x11400, 0x1147F);
				s_blocks[228] = new Utf32Interval(0x11480, 0x114DF);
				s_blocks[229] = new Utf32Interval(0x11580, 0x115FF);
				s_blocks[230] = new Utf32Interval(0x11600, 0x1165F);
				s_blocks[231] = new Utf32Interval(0x11660, 0x1167F);
				s_blocks[232] = new Utf32Interval(0x11680, 0x116CF);
				s_blocks[233] = new Utf32Interval(0x11700, 0x1173F);
				s_blocks[234] = new Utf32Interval(0x11800, 0x1184F);
				s_blocks[235] = new Utf32Interval(0x118A0, 0x118FF);
				s_blocks[236] = new Utf32Interval(0x11900, 0x1195F);
				s_blocks[237] = new Utf32Interval(0x119A0, 0x119FF);
				s_blocks[238] = new Utf32Interval(0x11A00, 0x11A4F);
				s_blocks[239] = new Utf32Interval(0x11A50, 0x11AAF);
				s_blocks[241] = new Utf32Interval(0x11AC0, 0x11AFF);
				s_blocks[243] = new Utf32Interval(0x11C00, 0x11C6F);
				s_blocks[244] = new Utf32Interval(0x11C70, 0x11CBF);
				s_blocks[245] = new Utf32Interval(0x11D00, 0x11D5F);
				s_blocks[246] = new Utf32Interval(0x11D60, 0x11DAF);
				s_blocks[247] = new Utf32Interval(0x11EE0, 0x11EFF);
				s_blocks[249] = new Utf32Interval(0x11FB0, 0x11FBF);
				s_blocks[250] = new Utf32Interval(0x11FC0, 0x11FFF);
				s_blocks[251] = new Utf32Interval(0x12000, 0x123FF);
				s_blocks[252] = new Utf32Interval(0x12400, 0x1247F);
				s_blocks[253] = new Utf32Interval(0x12480, 0x1254F);
				s_blocks[255] = new Utf32Interval(0x13000, 0x1342F);
				s_blocks[256] = new Utf32Interval(0x13430, 0x1343F);
				s_blocks[257] = new Utf32Interval(0x14400, 0x1467F);
				s_blocks[258] = new Utf32Interval(0x16800, 0x16A3F);
				s_blocks[259] = new Utf32Interval(0x16A40, 0x16A6F);
				s_blocks[261] = new Utf32Interval(0x16AD0, 0x16AFF);
				s_blocks[262] = new Utf32Interval(0x16B00, 0x16B8F);
				s_blocks[263] = new Utf32Interval(0x16E40, 0x16E9F);
				s_blocks[264] = new Utf32Interval(0x16F00, 0x16F9F);
				s_blocks[265] = new Utf32Interval(0x16FE0, 0x16FFF);
				s_blocks[266] = new Utf32Interval(0x17000, 0x187FF);
				s_blocks[267] = new Utf32Interval(0x18800, 0x18AFF);
				s_blocks[268] = new Utf32Interval(0x18B00, 0x18CFF);
				s_blocks[269] = new Utf32Interval(0x18D00, 0x18D8F);
				s_blocks[271] = new Utf32Interval(0x1B000, 0x1B0FF);
				s_blocks[272] = new Utf32Interval(0x1B100, 0x1B12F);
				s_blocks[273] = new Utf32Interval(0x1B130, 0x1B16F);
				s_blocks[274] = new Utf32Interval(0x1B170, 0x1B2FF);
				s_blocks[275] = new Utf32Interval(0x1BC00, 0x1BC9F);
				s_blocks[276] = new Utf32Interval(0x1BCA0, 0x1BCAF);
				s_blocks[278] = new Utf32Interval(0x1D000, 0x1D0FF);
				s_blocks[279] = new Utf32Interval(0x1D100, 0x1D1FF);
				s_blocks[280] = new Utf32Interval(0x1D200, 0x1D24F);
				s_blocks[282] = new Utf32Interval(0x1D2E0, 0x1D2FF);
				s_blocks[283] = new Utf32Interval(0x1D300, 0x1D35F);
				s_blocks[284] = new Utf32Interval(0x1D360, 0x1D37F);
				s_blocks[285] = new Utf32Interval(0x1D400, 0x1D7FF);
				s_blocks[286] = new Utf32Interval(0x1D800, 0x1DAAF);
				s_blocks[288] = new Utf32Interval(0x1E000, 0x1E02F);
				s_blocks[290] = new Utf32Interval(0x1E100, 0x1E14F);
				s_blocks[292] = new Utf32Interval(0x1E2C0, 0x1E2FF);
				s_blocks[295] = new Utf32Interval(0x1E800, 0x1E8DF);
				s_blocks[296] = new Utf32Interval(0x1E900, 0x1E95F);
				s_blocks[297] = new Utf32Interval(0x1EC70, 0x1ECBF);
				s_blocks[298] = new Utf32Interval(0x1ED00, 0x1ED4F);
				s_blocks[299] = new Utf32Interval(0x1EE00, 0x1EEFF);
				s_blocks[300] = new Utf32Interval(0x1F000, 0x1F02F);
				s_blocks[301] = new Utf32Interval(0x1F030, 0x1F09F);
				s_blocks[302] = new Utf32Interval(0x1F0A0, 0x1F0FF);
				s_blocks[303] = new Utf32Interval(0x1F100, 0x1F1FF);
				s_blocks[304] = new Utf32Interval(0x1F200, 0x1F2FF);
				s_blocks[305] = new Utf32Interval(0x1F300, 0x1F5FF);
				s_blocks[306] = new Utf32Interval(0x1F600, 0x1F64F);
				s_blocks[307] = new Utf32Interval(0x1F650, 0x1F67F);
				s_blocks[308] = new Utf32Interval(0x1F680, 0x1F6FF);
				s_blocks[309] = new Utf32Interval(0x1F700, 0x1F77F);
				s_blocks[310] = new Utf32Interval(0x1F780, 0x1F7FF);
				s_blocks[311] = new Utf32Interval(0x1F800, 0x1F8FF);
				s_blocks[312] = new Utf32Interval(0x1F900, 0x1F9FF);
				s_blocks[313] = new Utf32Interval(0x1FA00, 0x1FA6F);
				s_blocks[314] = new Utf32Interval(0x1FA70, 0x1FAFF);
				s_blocks[315] = new Utf32Interval(0x1FB00, 0x1FBFF);
				s_blocks[316] = new Utf32Interval(0x20000, 0x2A6DF);
				s_blocks[317] = new Utf32Interval(0x2A700, 0x2B73F);
				s_blocks[318] = new Utf32Interval(0x2B740, 0x2B81F);
				s_blocks[319] = new Utf32Interval(0x2B820, 0x2CEAF);
				s_blocks[320] = new Utf32Interval(0x2CEB0, 0x2EBEF);
				s_blocks[321] = new Utf32Interval(0x2F800, 0x2FA1F);
				s_blocks[322] = new Utf32Interval(0x30000, 0x3134F);
				s_blocks[324] = new Utf32Interval(0xE0000, 0xE007F);
				s_blocks[325] = new Utf32Interval(0xE0100, 0xE01EF);
				s_blocks[326] = new Utf32Interval(0xF0000, 0xFFFFF);
				s_blocks[327] = new Utf32Interval(0x100000, 0x10FFFF);
			}

			// Holds the interval of the last match. A run of characters from the same block is
			// then checked with a single range test, and no table scan is needed. It starts at the
			// Basic Latin range, which no code above 0x00FF can fall in.
			Utf32Interval prev = s_blocks[1];

			string str = s;
			// Walks UTF-16 code units one at a time, so each half of a surrogate pair is looked up
			// as its own code unit.
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				// Codes up to 0x00FF belong to Basic Latin or Latin-1 Supplement, which are
				// added above, so they are skipped without a lookup.
				if (c > 0x00FF)
				{
					// For example, in "Aé€" the first two characters are skipped. For '€'
					// (0x20AC), which lies outside prev, the scan finds 0x20A0..0x20CF at index
					// 75, adds block 75 and makes that interval prev.
					if (c < prev.FirstCode || c > prev.LastCode)
					{
						// The search starts at index 3 because indices 1 and 2 only cover codes up
						// to 0x00FF, which were filtered out above. It stops at the first interval
						// that contains the code.
						for (int j = 3; j < s_blocks.Length; j++)
						{
							if (c >= s_blocks[j].FirstCode && c <= s_blocks[j].LastCode)
							{
								// The HashSet ignores blocks that are already present, so repeated
								// scans of the same text leave the set the same.
								_blocks.Add((UnicodeBlock)j);
								prev = s_blocks[j];
								break;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Looks up an installed font family by Name with this object's Bold and Italic flags and
		/// caches the match in ResolvedFont. A failed lookup leaves the cache null, so the search
		/// runs again on every later call until one succeeds.
		/// </summary>
		internal GrapeCity.Documents.Text.Font GetSystemFont()
		{
			if (ResolvedFont == null)
			{
				var systemFonts = GrapeCity.Documents.Text.FontCollection.SystemFonts;
				ResolvedFont = systemFonts.FindFamilyName(Name, Bold, Italic);
			}

			return ResolvedFont;
		}
	}
}
