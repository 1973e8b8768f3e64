using System;
using System.IO;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Reader of TrueType font data.
	/// </summary>
    public class DRAROVEL_FontReader : DRAROVEL_ObjectDisposable
    {
        internal Object fontReader;

        /// <summary>
        /// Create font reader based on face name and style.
        /// </summary>
        /// <param name="_facename">
        /// face name to be used for data (typicaly unique face name)
        /// </param>
        /// <param name="_bold">
        /// is bold font required
        /// </param>
        /// <param name="_italic">
        /// is italic font required
        /// </param>
        public DRAROVEL_FontReader(String _facename, Boolean _bold, Boolean _italic)
        {
            ModuleRuntime.Bootstrap.Initialize();
            fontReader = new RENNORIX.Internal.TTFFont(_facename, _bold, _italic);
        }

        /// <summary>
        /// Create font reader based on physical font object.
        /// </summary>
        /// <param name="_object">
        /// font object
        /// </param>
        internal DRAROVEL_FontReader(Object _object)
        {
            ModuleRuntime.Bootstrap.Initialize();
            // The as cast makes the field null when the object is not a TTFFont, and every later
            // member then fails on access.
            fontReader = _object as RENNORIX.Internal.TTFFont;
        }

        /// <summary>
		/// Destroy emmbeded objects.
		/// </summary>
        protected internal override void doDestroy()
        {
            // FreeObject takes the reference by ref and the result is stored back into the field,
            // so the field reflects the state FreeObject leaves it in.
            object obj = fontReader;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fontReader = obj;

            base.doDestroy();
        }

        /// <summary>
        /// Manually register custom font.
        /// Usually unnecessary, because DRAROVEL_FontReader search available
        /// fonts in Windows/Fonts directory.
        /// </summary>
        /// <param name="_str">
        /// path to font file
        /// </param>
        public static void RegisterFont(String _str)
        {
            // The first call builds the registry from the *.ttf files in the Windows fonts
            // folder; _str is then registered whenever it is not empty.
            if (__Global.FontAll == null)
            {
                __Global.FontAll = new LorlaRel.RTL.TList<RENNORIX.Internal.FontEntity>(); 
                String[] list = Directory.GetFiles(@"c:\Windows\Fonts", "*.ttf");
                if (list != null)
                    for (int i = 0; i < list.Length; i++)
                    {
                        String f = list[i];
                        try
                        {
                            RegisterFontInternal(f);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    
            }
            if (!String.IsNullOrEmpty(_str))
                RegisterFontInternal(_str);
        }

        /// <summary>
		/// Retrieve a font reader the most matching font
		/// in the database based on requested _char.
		/// Retrieved reader should be destroyed by caller.
		/// </summary>
		/// <param name="_font">
        /// font to be matched
        /// </param>
		/// <param name="_char">
        /// character to be matched
        /// </param>
        /// <returns>
        /// Matched font
        /// </returns>
		public static DRAROVEL_FontReader MatchCharacter(DRAROVEL_FontReader _font, char _char)
        {
            // When the requested font already contains the character, the same reader is returned,
            // so the caller must not destroy it as if it were a new one.
            if ((_font.fontReader as RENNORIX.Internal.TTFFont).CharPresent(_char))
                return _font;

            // cx holds the best score so far; starting at 0 means a candidate needs at least one
            // point to be kept, and null is returned when no registered font covers the character.
            int cx = 0;

            RENNORIX.Internal.TTFFont font = null;

            DRAROVEL_FontReader retFont = null;

            if (__Global.FontAll != null)
            {
                foreach (RENNORIX.Internal.FontEntity fe in __Global.FontAll)
                {
                    if (!__Global.MatchCharacter(fe, _char))
                        continue;
                    font = new RENNORIX.Internal.TTFFont();
                    // Each candidate is loaded from its file again, so this loop opens one file
                    // for every registered font that covers the character.
                    font.FontRegisterByName(fe.FilePath);

                    Int32 c = 0;

                    // One point when both fonts have no selection flags, or when they share one of
                    // the low six fsSelection bits, or else when the requested face name contains
                    // the candidate's face name; the chain stops at the first hit, so at most one
                    // point comes from this step.
                    ushort stys1 = font.OS2raw.fsSelection;
                    ushort stys2 = (_font.fontReader as RENNORIX.Internal.TTFFont).OS2raw.fsSelection;
                    if ((stys1 | stys2) == 0)
                        c++;
                    else if ((stys1 & stys2 & 1) > 0)
                        c++;
                    else if ((stys1 & stys2 & 2) > 0)
                        c++;
                    else if ((stys1 & stys2 & 4) > 0)
                        c++;
                    else if ((stys1 & stys2 & 8) > 0)
                        c++;
                    else if ((stys1 & stys2 & 16) > 0)
                        c++;
                    else if ((stys1 & stys2 & 32) > 0)
                        c++;
                    else if (LorlaRel.RTL.__Global.Pos((_font.fontReader as RENNORIX.Internal.TTFFont).Names.FaceName, font.Names.FaceName) >= 0)
                        c++;

                    // A zero family class on either side counts as a match; classes 11, 12 and 13
                    // are treated as one group, the same set the SanSerif property tests.
                    stys1 = font.OS2raw.sFamilyClass;
                    stys2 = (_font.fontReader as RENNORIX.Internal.TTFFont).OS2raw.sFamilyClass;
                    if ((stys1 == 0) || (stys2 == 0))
                        c++;
                    else
                        if (stys1 == stys2)
                        c++;
                    else
                        if (((stys1 == 11) || (stys1 == 12) || (stys1 == 13)) &&
                         ((stys2 == 11) || (stys2 == 12) || (stys2 == 13)))
                        c++;


                    // At most one point for fsFlags: either side zero or an exact match; the
                    // maximum total over the three steps is 3.
                    stys1 = font.OS2raw.fsFlags;
                    stys2 = (_font.fontReader as RENNORIX.Internal.TTFFont).OS2raw.fsFlags;
                    if ((stys1 == 0) || (stys2 == 0))
                        c++;
                    else
                        if (stys1 == stys2)
                        c++;


                    object obj;
                    // The earlier best reader is freed before the new candidate replaces it, so
                    // only the winning font stays alive; a losing candidate is freed at once;
                    // equal scores keep the earlier font.
                    if (c > cx)
                    {
                        cx = c;
                        obj = retFont;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        retFont = (DRAROVEL_FontReader)obj;
                        retFont = new DRAROVEL_FontReader((object)font);
                    } else
                    {
                        obj = font;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        font = (RENNORIX.Internal.TTFFont)obj;
                    }

                }
            }

            return retFont;
        }

        /// <summary>
        /// Retrieve the most matching font
        /// in the database based on arguments.
        /// </summary>
        /// <param name="_facename">
        /// face name to be used for data (typicaly unique face name)
        /// </param>
        /// <param name="_bold">
        /// is bold font required
        /// </param>
        /// <param name="_italic">
        /// is italic font required
        /// </param>
        /// <param name="_char">
        /// character which must be drawn by retrieved font
        /// </param>
        /// <returns>
        /// Matched font
        /// </returns>
        public static String MatchCharacter(String _facename, Boolean _bold,
                                            Boolean _italic, char _char)
        {
            RENNORIX.Internal.FontEntity q;
            int w, k;
            bool we;
            RENNORIX.Internal.FontEntity v;
            String @result = "";

            // LastFontEntity caches the most recently resolved requested style, so repeated calls
            // with the same face name and style skip the registry scan for the requested font.
            q = __Global.LastFontEntity;
            if ((@q.FirstFaceName == _facename) && (@q.IsBold == _bold) && (@q.IsItallic == _italic))
            {
                if (__Global.MatchCharacter(q, _char))
                {
                    @result = _facename;
                    return @result;
                }

            } else
            {
                // Calling RegisterFont with an empty path here only fills the registry from the
                // system fonts folder, since the registry is still null at this point.
                if (__Global.FontAll == null) RegisterFont("");

                we = false;
                if (__Global.FontAll != null)
                    foreach (RENNORIX.Internal.FontEntity _v1 in __Global.FontAll)
                    {
                        v = _v1;
                        if ((v.FirstFaceName != _facename) || (v.IsBold != _bold) || (v.IsItallic != _italic))
                            continue;
                        we = true;
                        if (__Global.MatchCharacter(v, _char))
                        {
                            @result = _facename;
                            return @result;
                        }
                        q = v;
                        __Global.LastFontEntity = v;

                        break;
                    }
                // When no registered entity has this face name, bold and italic combination, the
                // result is an empty string and no substitute is searched.
                if (!we)
                    return @result;
            }
            // Reached either after a cache hit whose font lacks the character, or after the loop
            // stored the requested entity in q; q is the style reference for the scoring below.
            k = 0;
            if (__Global.FontAll != null)
                foreach (RENNORIX.Internal.FontEntity _v2 in __Global.FontAll)
                {
                    v = _v2;
                    if (!__Global.MatchCharacter(v, _char))
                        continue;
                    // The score counts agreement in bold, italic and condensed with the requested
                    // entity, so 3 is the maximum and stops the search at once; on ties the
                    // earliest registered font wins.
                    w = 0;
                    if (v.IsBold == q.IsBold) w++;
                    if (v.IsItallic == q.IsItallic) w++;
                    if (v.IsCondensed == q.IsCondensed) w++;
                    if (w > k)
                    {
                        k = w;
                        @result = v.FirstFaceName;
                    }
                    if (w >= 3)
                        return @result;

                }

            return @result;
        }

        /// <inheritdoc/>
        public UInt16 GlyphIndex(char _char)
        {
            return (fontReader as RENNORIX.Internal.TTFFont).CharIndex(_char);
        }

        /// <inheritdoc/>
        public UInt16 GlyphWidth(UInt16 _index)
        {
            RENNORIX.Internal.TTFGlyph glyph = (fontReader as RENNORIX.Internal.TTFFont).GlyphItem(_index);
            // The advance width is scaled from font units to a 1000-unit em; for example 1229
            // units in a 2048-unit em gives 1229 / 2048 * 1000 = 600.
            return (UInt16)LorlaRel.RTL.__Global.RoundS(
                   (double)(uint)(fontReader as RENNORIX.Internal.TTFFont).HorizontalMetrics(_index).advanceWidth /
                   (double)glyph.unitsPerEm * 1000d);
        }

        /// <summary>Font facename.</summary>
        /// <value>
        /// Font facename.
        /// </value>
        public String FaceName
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                string _retval_ = (v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().FamilyName;
                return _retval_;
            }
            
        }

        /// <summary>Full text font name.</summary>
        /// <value>
        /// Full text font name.
        /// </value>
        public String FullFontName
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                string _retval_ = (v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().FullName;
                return _retval_;
            }
            
        }

        /// <summary>Ascent of the rectangle bounding
        /// the largest possible character in font.</summary>
        /// <value>
        /// Ascent of the rectangle bounding
        /// the largest possible character in font.
        /// </value>
        public uint Ascent
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                // Scaled to a 1000-unit em, as for the other metrics: an ascender of 1854 in a
                // 2048 em gives 905.
                uint _retval_ = (uint)LorlaRel.RTL.__Global.RoundS((double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().Ascender / (double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().unitsPerEm * 1000d);
                return _retval_;
            }
            
        }

        /// <summary>Descent of the rectangle bounding
        /// the largest possible character in font.</summary>
        /// <value>
        /// Descent of the rectangle bounding
        /// the largest possible character in font.
        /// </value>
        public uint Descent
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                // The descender is usually negative in the font data, so the cast to uint of a
                // negative rounded value wraps to a large number rather than giving a negative
                // descent.
                uint _retval_ = (uint)LorlaRel.RTL.__Global.RoundS((double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().Descender / (double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().unitsPerEm * 1000d);
                return _retval_;
            }
            
        }

        /// <summary>Height of a capital A above the baseline.
        /// </summary>
        /// <value>
        /// Height of a capital A above the baseline.
        /// </value>
        public uint CapHeight
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                UInt16 q;
                // The capital height is measured from the top of the glyph 'H', not 'A', scaled to
                // a 1000-unit em.
                q = v.GlyphIndex('H');
                RENNORIX.Internal.TTFGlyph glyph = (v.fontReader as RENNORIX.Internal.TTFFont).GlyphItem(q);
                uint _retval_ = (uint)LorlaRel.RTL.__Global.RoundS((double)glyph.Bounds.yMax /
                                                   (double)glyph.unitsPerEm * 1000d);

                return _retval_;
            }
            
        }

        /// <summary>The angle, in degrees counterclockwise from
        /// vertical for italic font.</summary>
        /// <value>
        /// The angle, in degrees counterclockwise from
        /// vertical for italic font.
        /// </value>
        public int ItalicAngle
        {
            get{
                DRAROVEL_FontReader v = this;
                return LorlaRel.RTL.__Global.RoundS((v.fontReader as RENNORIX.Internal.TTFFont).PostItem().ItalicAngle);

            }
        }

        /// <summary>The stem vertical width of the font.</summary>
        /// <value>
        /// The stem vertical width of the font.
        /// </value>
        public uint StemV
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                // This value is a constant 80 and is not read from the font.
                uint _retval_ = (uint)80;
                return _retval_;
            }
            
        }

        /// <summary>Minimum bounding box that contains
        /// all of the characters in the font.</summary>
        /// <value>
        /// Minimum bounding box that contains
        /// all of the characters in the font.
        /// </value>
        public Rectangle FontBBox
        {
            get {
                DRAROVEL_FontReader v = this;
                ushort _tmp_7_3;
                // Every box edge is divided by unitsPerEm and scaled to 1000, so for a 2048 em an
                // xMin of -1024 becomes -500.
                _tmp_7_3 = (ushort)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().unitsPerEm;
                // The four values are passed to Rect as left, top, right and bottom edges, not as
                // a position and a size.
                Rectangle _retval_ = LorlaRel.RTL.__Global.Rect((int)LorlaRel.RTL.__Global.RoundS(((double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().xMin / (double)(uint)_tmp_7_3) * 1000d),
                                         (int)LorlaRel.RTL.__Global.RoundS(((double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().yMin / (double)(uint)_tmp_7_3) * 1000d),
                                         (int)LorlaRel.RTL.__Global.RoundS(((double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().xMax / (double)(uint)_tmp_7_3) * 1000d),
                                         (int)LorlaRel.RTL.__Global.RoundS(((double)(v.fontReader as RENNORIX.Internal.TTFFont).HeadItem().yMax / (double)(uint)_tmp_7_3) * 1000d));

                return _retval_;
            }
            
        }



        /// <summary>Weight class of the font.</summary>
        /// <value>
        /// Weight class of the font.
        /// </value>
        public int Weight
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                int _retval_ = (v.fontReader as RENNORIX.Internal.TTFFont).OS2raw.usWeightClass;
                return _retval_;
            }
            
        }

        /// <summary>Is the font italic.</summary>
        /// <value>
        /// Is the font italic.
        /// </value>
        public Boolean Italic
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                Boolean _retval_ = (v.fontReader as RENNORIX.Internal.TTFFont).IsItalic;
                return _retval_;
            }
            
        }

        /// <summary>Is the font bold.</summary>
        /// <value>
        /// Is the font bold.
        /// </value>
        public Boolean Bold
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                Boolean _retval_ = (v.fontReader as RENNORIX.Internal.TTFFont).IsBold;
                return _retval_;
            }
            
        }

        /// <summary>Is the font monospaced.</summary>
        /// <value>
        /// Is the font monospaced.
        /// </value>
        public Boolean Monospaced
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                Boolean _retval_ = (v.fontReader as RENNORIX.Internal.TTFFont).IsMonospaced;
                return _retval_;
            }
            
        }

        /// <summary>Is the font sans serif.</summary>
        /// <value>
        /// Is the font sans serif.
        /// </value>
        public Boolean SanSerif
        {
            get {
                    
                DRAROVEL_FontReader v = this;
                Boolean _retval_;
                byte _tmp_25_10;
                _tmp_25_10 = (byte)(v.fontReader as RENNORIX.Internal.TTFFont).OS2raw.sFamilyClass;
                int _tmp_26_10;
                if (((_tmp_25_10 != 11) &&
                     (_tmp_25_10 != 12)) &&
                   (_tmp_25_10 != 13))
                    _tmp_26_10 = 0;
                else
                    _tmp_26_10 = 1;

                _retval_ = (_tmp_26_10 != 0);
                return _retval_;
            }
            
        }

        /// <summary>Can the font be embedded in a document. Possible
        /// values:
        /// <list type="bullet">
        /// <item>>0 - no limitations</item>
        /// <item>0- can be embedded only as read only</item>
        /// <item>-1 - cannot be embedded</item>
        /// </list>
        /// </summary>
        /// <value>
        /// Can the font be embedded in a document. See description for
        /// available values.
        /// </value>
        public int Embedable
        {
            get
            {

                DRAROVEL_FontReader v = this;
                // The OS/2 fsType bits are mapped to the documented values: installable or
                // editable gives 1, preview and print gives 0, restricted gives -1.
                int fsType = (v.fontReader as RENNORIX.Internal.TTFFont).OS2raw.fsType;
                int _retval_;
                if (((fsType & 8) != 0) || ((fsType & 14) == 0))
                    _retval_ = 1;
                else if ((fsType & 4) != 0)
                    _retval_ = 0;
                else
                    _retval_ = -1;
                return _retval_;
            }
        }

        /// <summary>
        /// Register a font file in the list of available fonts.
        /// </summary>
        /// <param name="_path">path to font file</param>
        internal static void RegisterFontInternal(String _path)
        {
            RENNORIX.Internal.TTFFont font = new RENNORIX.Internal.TTFFont();
            RENNORIX.Internal.FontEntity fe = new RENNORIX.Internal.FontEntity();
            try
            {
                font.FontRegisterByName(_path);
                fe.FilePath = _path;

                fe.FirstFaceName = font.HeadItem().FamilyName;
                fe.OverFaceName = font.HeadItem().FullName;
                fe.ItalicAngle = LorlaRel.RTL.__Global.RoundS(font.PostItem().ItalicAngle);
                fe.Weight = font.OS2raw.usWeightClass;
                // Italic is fsSelection bit 0 and bold is bit 5 (value 32); condensed is taken
                // from bit 9 of fsFlags.
                fe.IsItallic = (font.OS2raw.fsSelection & 1) != 0;
                fe.IsBold    = (font.OS2raw.fsSelection & 32) != 0;
                fe.IsCondensed = (font.OS2raw.fsFlags & 512) != 0;
                // The first range 1..255 is always added, so every registered font is treated as
                // covering those codes whatever its real coverage is.
                Array.Resize(ref fe.CharRangeArr, 1);
                fe.CharRangeArr[0].uStart = 1;
                fe.CharRangeArr[0].uEnd = 255;

                // coverage
                int i = 1;
                // Only one coverage source is used: the first list when present, otherwise the
                // second; with neither, the entity keeps only the 1..255 range.
                if (font.Coverageraw1 != null)
                {
                    int count = font.Coverageraw1.Length;
                    Array.Resize(ref fe.CharRangeArr, i + count);
                    for (int j = 0; j < count; j++)
                    {
                        fe.CharRangeArr[i].uStart = font.Coverageraw1[j].firstchar;
                        fe.CharRangeArr[i].uEnd = font.Coverageraw1[j].lastchar;
                        i++;
                    }
                }
                else
                if (font.Coverageraw2 != null)
                {
                    int count = font.Coverageraw2.Length;
                    Array.Resize(ref fe.CharRangeArr, i + count);
                    for (int j = 0; j < count; j++)
                    {
                        fe.CharRangeArr[i].uStart = font.Coverageraw2[j].startCode;
                        fe.CharRangeArr[i].uEnd = font.Coverageraw2[j].endCode;
                        i++;
                    }
                }
                // The entity is added only if all steps above succeed; an exception while reading
                // the file skips it, and the finally block still frees the font object.
                __Global.FontAll.Add(fe);

            } finally
            {
                object _object_ = font;
                LorlaRel.RTL.__Global.FreeObject(ref _object_);
                font = (RENNORIX.Internal.TTFFont)_object_;
               
            }
        }

        
    }
}
