/*
 * Holds a print template definition plus ten sparse, 1-based arrays of per-slot settings: viewers,
 * extents, scales, colour flags, names, legends, scale controls, north arrows, texts and graphics.
 * These arrays are filled by index and read back with defaults. Every indexed setter grows its
 * array to index + 1 on demand and leaves slot 0 unused, so each count property reports Length −
 * 1. The template source is a path, a stream or raw text, and each route ends in the TemplateText
 * setter, which forgets the other two; the path or stream must therefore be stored after the text.
 * Graphics are freed on replacement and on Reset only when the instance owns them. MakeCopy turns
 * ownership off because its copy shares viewer and graphic objects while cloning the printable
 * controls, and SaveCopy later passes those clones to FreeCopy on the matching source controls.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;
    using System.Runtime.CompilerServices;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    ///  Template for printing.
    /// </summary>
    public class DRAROVEL_TemplatePrint : DRAROVEL_ObjectDisposable
    {
        #region internal fields

        /// <summary>
        /// Path last given to TemplatePath; emptied whenever text is assigned directly or through
        /// the stream setter.
        /// </summary>
        internal string FTemplatePath;
        /// <summary>
        /// Stream last given to TemplateStream; null again after a direct text assignment or a path
        /// assignment.
        /// </summary>
        internal Stream FTemplateStream;
        /// <summary>
        /// Loaded template definition, the one source field that every source setter fills.
        /// </summary>
        internal string FTemplateText;
        /// <summary>
        /// The arrays from here on are 1-based: no getter returns slot 0, and a setter with index n
        /// grows the array to n + 1 elements. Skipped slots keep the element type's default, except
        /// the colour flags, which are filled with true.
        /// </summary>
        internal IGIS_Viewer[] FViewers;
        internal DRAROVEL_Extent[] FViewerExtents;
        /// <summary>
        /// Scale per viewer slot; the getter returns 0 for any slot below 1 or past the end.
        /// </summary>
        internal double[] FViewerScales;
        /// <summary>
        /// Colour flag per viewer slot; unset slots read as true, both past the end and in gaps.
        /// </summary>
        internal bool[] FUseViewerColors;
        internal string[] FViewerNames;
        internal IGIS_PrintableControl[] FLegends;
        internal IGIS_PrintableControl[] FScales;
        internal IGIS_PrintableControl[] FNorthArrows;
        internal string[] FTexts;
        /// <summary>
        /// Graphic per slot; an object is freed on replacement or reset only when FOwnsGraphics is
        /// set.
        /// </summary>
        internal DRAROVEL_TemplateGraphic[] FGraphics;
        /// <summary>
        /// True for the default constructor. MakeCopy builds its copy with false, so the copy never
        /// frees graphic objects it shares with the source.
        /// </summary>
        internal bool FOwnsGraphics;
        #endregion

        #region Constructors

        /// <summary>
        /// Initialize DRAROVEL_TemplatePrint.
        /// </summary>
        public DRAROVEL_TemplatePrint(
        )
        : this(
          true
         )
        {
            // The chained constructor has already emptied the arrays and set ownership to true, so
            // a default instance frees its graphics on Reset and on destroy.
            LorlaRel.RENNORIX.RENNORIXUtils.GlobalInitialize();
        }

        /// <summary>
        /// Initialize DRAROVEL_TemplatePrint.
        /// </summary>
        /// <param name="_ownsGraphics">
        /// if True, then on Clear call graphics array items will be disposed
        /// </param>
        public DRAROVEL_TemplatePrint(
            bool _ownsGraphics
        )
            : base()
        {
            LorlaRel.RENNORIX.RENNORIXUtils.GlobalInitialize();
            // Replaces null arrays with empty ones, so counts and Length checks start from zero
            // instead of relying only on the null guards.
            clearArrays();
            FOwnsGraphics = _ownsGraphics;
        }

        /// <summary>
        /// Leaves each field as an empty array, whether it was null or held elements. Nothing is
        /// freed here, so owned graphics must be released before this runs, as Reset does.
        /// </summary>
        internal void clearArrays(
        )
        {
            System.Array.Resize<IGIS_Viewer>(ref FViewers, 0);
            System.Array.Resize<DRAROVEL_Extent>(ref FViewerExtents, 0);
            System.Array.Resize<Double>(ref FViewerScales, 0);
            System.Array.Resize<bool>(ref FUseViewerColors, 0);
            System.Array.Resize<String>(ref FViewerNames, 0);
            System.Array.Resize<IGIS_PrintableControl>(ref FLegends, 0);
            System.Array.Resize<IGIS_PrintableControl>(ref FScales, 0);
            System.Array.Resize<IGIS_PrintableControl>(ref FNorthArrows, 0);
            System.Array.Resize<string>(ref FTexts, 0);
            System.Array.Resize<DRAROVEL_TemplateGraphic>(ref FGraphics, 0);
        }

        #endregion
        #region Public

        /// <summary>
        /// Reset all parameters to default state.
        /// </summary>
        public void Reset()
        {
            // Owned graphics are released first through set_Graphic, which frees the object
            // already in a slot before storing null. Clearing the arrays alone would drop the
            // references without freeing them.
            if (FOwnsGraphics)
            {
                // GraphicCount is Length − 1, so the loop visits slots 1 to n and never slot 0.
                for (int i = 1; i <= GraphicCount; i++)
                    set_Graphic(i, null);
            }
            clearArrays();
        }

        /// <summary>
        /// Return an exact copy of the template.
        /// </summary>
        /// <returns>
        /// Copy.
        /// </returns>
        public DRAROVEL_TemplatePrint MakeCopy(
        )
        {
            int i;
            // The copy does not own its graphics because the graphic objects copied below are the
            // same references held by this template. Its Reset or destroy therefore leaves them
            // for this template to free.
            DRAROVEL_TemplatePrint _result = new DRAROVEL_TemplatePrint(false);
            // Only one template source is carried over, checked in the order path, stream, text.
            // Assigning the path re-reads the file rather than copying the current text, so the
            // copy reflects the file as it is now.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(TemplatePath))
            {
                _result.TemplatePath = TemplatePath;
            }
            else if (TemplateStream != null)
            {
                // The same stream object is shared. The already loaded text is copied as is, and
                // the stream is stored after it because the text setter clears it.
                _result.TemplateText = TemplateText;
                _result.FTemplateStream = TemplateStream;
            }
            else
            {
                // With neither a path nor a stream, the text alone is copied, and the copy's path
                // and stream stay empty.
                _result.TemplateText = TemplateText;
            }

            // Each loop runs from 1 to Length − 1, copying every stored slot including empty ones.
            // The copy's arrays therefore reach the same length and report the same counts.
            for (i = 1; i <= FViewers.Length - 1; i++)
            {
                // Viewers are shared by reference, not duplicated.
                _result[i] = FViewers[i];
            }
            // The copy's setters receive ascending indices, so each call grows the array by one
            // slot and no gap is ever created.
            for (i = 1; i <= FViewerExtents.Length - 1; i++)
            {
                _result.set_GIS_ViewerExtent(i, FViewerExtents[i]); 
            }
            for (i = 1; i <= FViewerScales.Length - 1; i++)
            {
                _result.set_GIS_ViewerScale(i, FViewerScales[i]);
            }
            // Flags are copied one by one from slot 1 upward. The copy's setter finds no gap to
            // fill, so every stored value, including earlier true fillers, carries over unchanged.
            for (i = 1; i <= FUseViewerColors.Length - 1; i++)
            {
                _result.set_GIS_UseViewerColor(i, FUseViewerColors[i]);
            }
            for (i = 1; i <= FViewerNames.Length - 1; i++)
            {
                _result.set_GIS_ViewerName(i, FViewerNames[i]);
            }
            // Legends, scales and north arrows are cloned with CreateCopy, so the two templates
            // hold distinct control objects. SaveCopy is the call that later pairs each clone with
            // its source.
            for (i = 1; i <= FLegends.Length - 1; i++)
            {
                if (FLegends[i] != null)
                {
                    _result.set_GIS_Legend(i, FLegends[i].CreateCopy());
                }
                else
                {
                    // A null slot is still written so the copy's array length and count match the
                    // source.
                    _result.set_GIS_Legend(i, null);
                }
            }
            for (i = 1; i <= FScales.Length - 1; i++)
            {
                if (FScales[i] != null)
                {
                    _result.set_GIS_Scale(i, FScales[i].CreateCopy());
                }
                else
                {
                    _result.set_GIS_Scale(i, null);
                }
            }
            for (i = 1; i <= FNorthArrows.Length - 1; i++)
            {
                if (FNorthArrows[i] != null)
                {
                    _result.set_GIS_NorthArrow(i, FNorthArrows[i].CreateCopy());
                }
                else
                {
                    _result.set_GIS_NorthArrow(i, null);
                }
            }
            // Texts are strings, so copying the reference is enough.
            for (i = 1; i <= FTexts.Length - 1; i++)
            {
                _result.set_Text(i, FTexts[i]);
            }
            // Both branches store the same graphic reference. Graphics are shared, which is why
            // the copy was created without ownership.
            for (i = 1; i <= FGraphics.Length - 1; i++)
            {
                if (FGraphics[i] != null)
                {
                    _result.set_Graphic(i, FGraphics[i]);
                }
                else
                {
                    _result.set_Graphic(i, null);
                }
            }
            return _result;
        }

        /// <summary>
        /// Recreate copy of existing printable controls
        /// </summary>
        /// <param name="_copy">
        /// copy of LorlaRel_TemplatePrint to be refreshed
        /// </param>
        public void SaveCopy(
               DRAROVEL_TemplatePrint _copy                // copy of template to be refreshed
           )
        {
            // For each non-null control in this template, the control at the same index in _copy
            // is passed to its FreeCopy. The copy's getter returns null when _copy has no such
            // slot. Only the legend, scale and north-arrow arrays are visited; viewers, texts and
            // graphics are left alone.
            for (int i = 1; i <= GIS_LegendCount; i++)
            {
                if (get_GIS_Legend(i) != null)
                    get_GIS_Legend(i).FreeCopy(_copy.get_GIS_Legend(i));
            }
            // Same pairing for scale controls, by matching index.
            for (int i = 1; i <= GIS_ScaleCount; i++)
            {
                if (get_GIS_Scale(i) != null)
                    get_GIS_Scale(i).FreeCopy(_copy.get_GIS_Scale(i));
            }
            // Same pairing for north-arrow controls, by matching index.
            for (int i = 1; i <= GIS_NorthArrowCount; i++)
            {
                if (get_GIS_NorthArrow(i) != null)
                    get_GIS_NorthArrow(i).FreeCopy(_copy.get_GIS_NorthArrow(i));
            }
        }

        /// <summary>
        /// Checks special fields in template:
        /// <example>
        /// now, scale1, project1
        /// </example>
        /// </summary>
        /// <param name="_name">
        /// field name
        /// </param>
        /// <returns>
        /// field value
        /// </returns>
        public Object GetField(
           string _name              // printed option
       )
        {
            // _r carries the lower-cased name into checkField by reference.
            T_FieldInfo _r = new T_FieldInfo();
            int _i = 0;

            // Lower-casing makes matching case-insensitive: "Scale2" and "SCALE2" both become
            // "scale2".
            _r.name = LorlaRel.RTL.__Global.LowerCase(_name);

            // "now" must match exactly, and the current date-time is returned as an object, not
            // formatted text.
            if (_r.name == "now")
                return LorlaRel.RTL.__Global.Now();
            else if (checkField(ref _r, "scale", ref _i))
            {
                // Example: "scale2" passes checkField with index 2, so viewer slot 2's ScaleAsText
                // is returned. An unset slot, slot 0 or a slot past the end gives an empty string.
                if (this[_i] != null)
                    return this[_i].ScaleAsText;
                else
                    return "";
            }
            else if (checkField(ref _r, "project", ref _i))
            {
                // "project3" resolves to viewer slot 3's ProjectName in the same way. "scale" is
                // tested first, so a name starting with "scale" never reaches this branch.
                if (this[_i] != null)
                    return this[_i].ProjectName;
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// Holder for the lower-cased field name, passed by reference to checkField.
        /// </summary>
        internal struct T_FieldInfo
        {
            public string name;
        };

        /// <summary>
        /// Reports whether the name starts with _prefix and, if so, parses the remainder as the
        /// slot number. _index is left unchanged when the prefix does not match.
        /// </summary>
        internal static bool checkField(ref T_FieldInfo _r, String _prefix, ref int _index)
        {
            bool _result;

            // Pos gives the 1-based position of the prefix in the name, so 1 means the name begins
            // with it. A prefix found later, as in "myscale1", does not match.
            if (LorlaRel.RTL.__Global.Pos(_prefix, _r.name) == 1)
                _result = true;
            else
                _result = false;

            if (_result)
            {
                try
                {
                    // Copy is 1-based. For "scale12" it starts at position 6 and takes 7 − 5 = 2
                    // characters, giving "12" and index 12.
                    _index = LorlaRel.RTL.__Global.StrToInt(LorlaRel.RTL.__Global.Copy(_r.name, _prefix.Length + 1, _r.name.Length - _prefix.Length));
                }
                catch (Exception)
                {
                    // If the conversion throws, as for a suffix like "bar" in "scalebar", the
                    // index becomes 0. No getter returns a value for slot 0, so GetField yields an
                    // empty string while still reporting a prefix match.
                    _index = 0;
                }
            }
            return _result;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Path to the template. If set, TemplateText will be updated automatically.
        /// </summary>
        public String TemplatePath
        {
            get
            {
                return FTemplatePath;
            }
            set
            {
                fset_TemplatePath(value);
            }
        }
        protected internal void fset_TemplatePath(
               String _value            // value to be set
           )
        {
            // A non-empty path is read at once into TemplateText; an empty value sets the text to
            // empty instead of reading anything.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_value))
            {
                LorlaRel.RTL.TStringList _sl = new LorlaRel.RTL.TStringList();
                try
                {

                    // Files whose extension, as returned by GetFileExt, equals ".ttktemplate"
                    // exactly are read as UTF-8. Any other extension uses LoadFromFile without an
                    // explicit encoding.
                    if (__Global.GetFileExt(_value) == ".ttktemplate")
                    {
                        _sl.LoadFromFile(_value, Encoding.UTF8);
                    }
                    else
                    {
                        _sl.LoadFromFile(_value);
                    }
                    // The loaded lines are taken back as one string and pass through the text
                    // setter, which clears both source fields.
                    TemplateText = _sl.Text;
                }
                finally
                {
                    // The string list is freed even if loading throws. In that case the exception
                    // propagates before the text or path is assigned, so both keep their old
                    // values.
                    object __temp_object1 = _sl;
                    LorlaRel.RTL.__Global.FreeObject(ref __temp_object1);
                    _sl = (LorlaRel.RTL.TStringList)__temp_object1;
                }
            }
            else
                TemplateText = "";
            // Stored after the text assignment because the text setter would otherwise erase it.
            // An empty value is stored as given.
            FTemplatePath = _value;

        }
        /// <summary>
        /// Stream from which the template was loaded. If set, TemplateText will be updated automatically.
        /// </summary>
        public Stream TemplateStream
        {
            get
            {
                return FTemplateStream;
            }
            set
            {
                fset_TemplateStream(value);
            }
        }
        protected internal void fset_TemplateStream(
               Stream _value           // value to be set
           )
        {
            LorlaRel.RTL.TStringList _sl = new LorlaRel.RTL.TStringList();
            try
            {
                // The stream is always read as UTF-8, unlike the path setter, which chooses by
                // extension.
                _sl.LoadFromStream(_value, Encoding.UTF8);
                TemplateText = _sl.Text;
            }
            finally
            {
                // The string list is released whether or not reading succeeds. The stream itself
                // is not disposed here.
                object __temp_object1 = _sl;
                LorlaRel.RTL.__Global.FreeObject(ref __temp_object1);
                _sl = (LorlaRel.RTL.TStringList)__temp_object1;
            }
            // Stored after TemplateText because that setter nulls FTemplateStream. Only a
            // reference is kept; this code does not close or dispose the stream.
            FTemplateStream = _value;

        }
        /// <summary>
        /// Template definition string.
        /// </summary>
        public String TemplateText
        {
            get
            {
                return FTemplateText;
            }
            set
            {
                fset_TemplateText(value);
            }
        }
        protected internal void fset_TemplateText(
               String _value            // value to be set
           )
        {
            // Assigning text directly forgets the path and stream, so TemplatePath and
            // TemplateStream report only a source that produced the current text. The path and
            // stream setters restore their own value after calling here.
            FTemplatePath = "";
            FTemplateStream = null;
            FTemplateText = _value;

        }

        #endregion

        #region Public Arrays

        #region GIS_Viewer
        /// <summary>
        /// Indexed GIS_Viewer (the main map graphics). If not given then whole control area is applied.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter/Setter object
        /// </returns>
        [System.Runtime.CompilerServices.IndexerNameAttribute("GIS_Viewer")]
        public IGIS_Viewer this[int _idx]
        {
            get
            {
                // Reading a slot below 1 or past GIS_ViewerCount returns null rather than
                // throwing.
                return fget_GIS_Viewer(_idx);
            }
            set
            {
                // Writing past the end grows the array. The IndexerName attribute exposes this
                // indexer under the name GIS_Viewer to other .NET languages.
                fset_GIS_Viewer(
                  _idx,
                  value
                );
            }
        }
        #endregion

        #region GIS_ViewerExtent
        /// <summary>
        /// Indexed GIS_ViewerExtent (visible map extent). If not given then whole map extent is applied.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public DRAROVEL_Extent get_GIS_ViewerExtent(
               int _idx
           )
        {
            // A slot below 1 or past the end returns the whole-world extent. A gap inside the
            // array returns whatever default value the resize left there.
            return fget_GIS_ViewerExtent(_idx);
        }

        /// <summary>
        /// Indexed GIS_ViewerExtent (visible map extent). If not given then whole map extent is applied.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_ViewerExtent(
               int _idx,
               DRAROVEL_Extent value
        )
        {
            fset_GIS_ViewerExtent(
              _idx,
              value
            );
        }
        #endregion

        #region GIS_ViewerScale
        /// <summary>
        /// Indexed viewer scale. If not given then global scale is applied.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public double get_GIS_ViewerScale(
               int _idx
           )
        {
            // Returns 0 for a slot below 1 or past the end.
            return fget_GIS_ViewerScale(_idx);
        }

        /// <summary>
        /// Indexed viewer scale. If not given then global scale is applied.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_ViewerScale(
               int _idx,
               double value
        )
        {
            fset_GIS_ViewerScale(
              _idx,
              value
            );
        }
        #endregion

        #region GIS_UseViewerColor
        /// <summary>
        /// Indexed GIS_UseViewerColor. If false then transparent colors of viewer will not be drawn.
        /// Default state is true
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public bool get_GIS_UseViewerColor(
               int _idx
           )
        {
            // Unwritten slots read as true, both past the end and in gaps, because the setter
            // fills skipped slots with true.
            return fget_GIS_UseViewerColor(_idx);
        }

        /// <summary>
        /// Indexed GIS_UseViewerColor. If false then transparent colors of viewer will not be drawn.
        /// Default state is true
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_UseViewerColor(
               int _idx,
               bool value
        )
        {
            fset_GIS_UseViewerColor(
              _idx,
              value
            );
        }
        #endregion

        #region GIS_ViewerName
        /// <summary>
        /// Indexed GIS_ViewerName. Assigned GIS_Viewer with matching name will be replaced with eqivalent
        /// GIS_Viewer (with its associated layers) from this template.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public String get_GIS_ViewerName(
               int _idx
           )
        {
            // Past the end this returns an empty string, while a gap inside the array returns
            // null, the default for string elements.
            return fget_GIS_ViewerName(_idx);
        }

        /// <summary>
        /// Indexed GIS_ViewerName. Assigned GIS_Viewer with matching name will be replaced with eqivalent
        /// GIS_Viewer (with its associated layers) from this template.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_ViewerName(
               int _idx,
               String value
        )
        {
            fset_GIS_ViewerName(
              _idx,
              value
            );
        }
        #endregion


        #region GIS_Legend
        /// <summary>
        /// Indexed array of GIS_Legend
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public IGIS_PrintableControl get_GIS_Legend(
               int _idx
           )
        {
            // Returns null for a slot below 1 or past the end.
            return fget_GIS_Legend(_idx);
        }

        /// <summary>
        /// Indexed array of GIS_Legend
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_Legend(
               int _idx,
               LorlaRel.RENNORIX.IGIS_PrintableControl value
        )
        {
            fset_GIS_Legend(
              _idx,
              value
            );
        }
        #endregion

        #region GIS_Scale
        /// <summary>
        /// Indexed array of GIS_Scale
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public IGIS_PrintableControl get_GIS_Scale(
               int _idx
           )
        {
            return fget_GIS_Scale(_idx);
        }

        /// <summary>
        /// Indexed array of GIS_Scale
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_Scale(
               int _idx,
               LorlaRel.RENNORIX.IGIS_PrintableControl value
        )
        {
            fset_GIS_Scale(
              _idx,
              value
            );
        }
        #endregion

        #region GIS_NorthArrow
        /// <summary>
        /// Indexed array of GIS_NorthArrow
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public IGIS_PrintableControl get_GIS_NorthArrow(
               int _idx
           )
        {
            return fget_GIS_NorthArrow(_idx);
        }

        /// <summary>
        /// Indexed array of GIS_NorthArrow
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_GIS_NorthArrow(
               int _idx,
               LorlaRel.RENNORIX.IGIS_PrintableControl value
        )
        {
            fset_GIS_NorthArrow(
              _idx,
              value
            );
        }
        #endregion

        #region Text
        /// <summary>
        /// Indexed array of text.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public String get_Text(
               int _idx
           )
        {
            // Returns an empty string past the end; a gap inside the array returns null.
            return fget_Text(_idx);
        }

        /// <summary>
        /// Indexed array of text.
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_Text(
               int _idx,
               String value
        )
        {
            fset_Text(
              _idx,
              value
            );
        }
        #endregion

        #region Graphic
        /// <summary>
        /// Indexed array of GIS_TemplateGraphic
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Getter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public DRAROVEL_TemplateGraphic get_Graphic(
               int _idx
           )
        {
            // Returns null for a slot below 1 or past the end.
            return fget_Graphic(_idx);
        }

        /// <summary>
        /// Indexed array of GIS_TemplateGraphic
        /// </summary>
        /// <param name="_idx">
        /// </param>
        /// <returns>
        /// Setter object
        /// </returns>
        [System.Runtime.CompilerServices.SpecialName]
        public void set_Graphic(
               int _idx,
               LorlaRel.RENNORIX.DRAROVEL_TemplateGraphic value
        )
        {
            // Replacing a graphic frees the previous one first when this template owns its
            // graphics.
            fset_Graphic(
              _idx,
              value
            );
        }
        #endregion
        #endregion

        #region Public Arrays Properties

        /// <summary>
        /// Count of GIS_Viewer.
        /// </summary>
        public int GIS_ViewerCount
        {
            get
            {
                return fget_GIS_ViewerCount();
            }
        }
        protected internal int fget_GIS_ViewerCount(
        )
        {
            // The count excludes unused slot 0, so it equals the highest index ever written, not
            // the number of non-null entries. A null or empty array gives 0.
            int _length = FViewers == null ? 0 : FViewers.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_ViewerExtent.
        /// </summary>
        public int GIS_ViewerExtentCount
        {
            get
            {
                return fget_GIS_ViewerExtentCount();
            }
        }
        protected internal int fget_GIS_ViewerExtentCount(
        )
        {
            int _length = FViewerExtents == null ? 0 : FViewerExtents.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_ViewerScale.
        /// </summary>
        public int GIS_ViewerScaleCount
        {
            get
            {
                return fget_GIS_ViewerScaleCount();
            }
        }
        protected internal int fget_GIS_ViewerScaleCount(
        )
        {
            int _length = FViewerScales == null ? 0 : FViewerScales.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_UseViewerColor.
        /// </summary>
        public int GIS_UseViewerColorCount
        {
            get
            {
                return fget_GIS_UseViewerColorCount();
            }
        }
        protected internal int fget_GIS_UseViewerColorCount(
        )
        {
            int _length = FUseViewerColors == null ? 0 : FUseViewerColors.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_ViewerName.
        /// </summary>
        public int GIS_ViewerNameCount
        {
            get
            {
                return fget_GIS_ViewerNameCount();
            }
        }
        protected internal int fget_GIS_ViewerNameCount(
        )
        {
            int _length = FViewerNames == null ? 0 : FViewerNames.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_Legend.
        /// </summary>
        public int GIS_LegendCount
        {
            get
            {
                return fget_GIS_LegendCount();
            }
        }
        protected internal int fget_GIS_LegendCount(
        )
        {
            int _length = FLegends == null ? 0 : FLegends.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_Scale.
        /// </summary>
        public int GIS_ScaleCount
        {
            get
            {
                return fget_GIS_ScaleCount();
            }
        }
        protected internal int fget_GIS_ScaleCount(
        )
        {
            int _length = FScales == null ? 0 : FScales.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of GIS_NorthArrow.
        /// </summary>
        public int GIS_NorthArrowCount
        {
            get
            {
                return fget_GIS_NorthArrowCount();
            }
        }
        protected internal int fget_GIS_NorthArrowCount(
        )
        {
            int _length = FNorthArrows == null ? 0 : FNorthArrows.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of Text.
        /// </summary>
        public int TextCount
        {
            get
            {
                return fget_TextCount();
            }
        }
        protected internal int fget_TextCount(
        )
        {
            int _length = FTexts == null ? 0 : FTexts.Length;
            // Example: set_Text(3, ...) on an empty template makes Length 4 and the count 3, even
            // though slots 1 and 2 were never set.
            return _length > 0 ? (_length - 1) : 0;

        }
        /// <summary>
        /// Count of Graphic.
        /// </summary>
        public int GraphicCount
        {
            get
            {
                return fget_GraphicCount();
            }
        }
        protected internal int fget_GraphicCount(
        )
        {
            int _length = FGraphics == null ? 0 : FGraphics.Length;
            return _length > 0 ? (_length - 1) : 0;

        }
        #endregion

        #region internal fields

        protected internal IGIS_Viewer fget_GIS_Viewer(int _idx)
        {
            IGIS_Viewer _result = null;

            // The null guard keeps reads working before any array exists. Index 0 and negative
            // values fall through to null.
            if ((_idx >= 1) && (_idx < (FViewers == null ? 0 : FViewers.Length)))
                _result = FViewers[_idx];
            return _result;
        }

        protected internal void fset_GIS_Viewer(int _idx, IGIS_Viewer _value)
        {
            // Growing to _idx + 1 makes _idx the last valid slot. Array.Resize keeps existing
            // entries and leaves new ones at null.
            if (_idx >= (FViewers == null ? 0 : FViewers.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<IGIS_Viewer>(ref FViewers, _resizeValue);
            }

            // Index 0 is accepted and stored, but no getter, count or copy loop ever reads it
            // back.
            FViewers[_idx] = _value;

        }

        protected internal DRAROVEL_Extent fget_GIS_ViewerExtent(int _idx)
        {
            // The whole-world extent is the default for slots below 1 or past the end.
            DRAROVEL_Extent _result = __Global.GisWholeWorld();

            if ((_idx >= 1) && (_idx < (FViewerExtents == null ? 0 : FViewerExtents.Length)))
                _result = FViewerExtents[_idx];
            return _result;
        }

        protected internal void fset_GIS_ViewerExtent(int _idx, DRAROVEL_Extent _value)
        {
            if (_idx >= (FViewerExtents == null ? 0 : FViewerExtents.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<DRAROVEL_Extent>(ref FViewerExtents, _resizeValue);
            }

            FViewerExtents[_idx] = _value;
        }
        protected internal Double fget_GIS_ViewerScale(int _idx)
        {
            double _result = 0;

            if ((_idx >= 1) && (_idx < (FViewerScales == null ? 0 : FViewerScales.Length)))
                _result = FViewerScales[_idx];
            return _result;
        }

        protected internal void fset_GIS_ViewerScale(int _idx, double _value)
        {
            if (_idx >= (FViewerScales == null ? 0 : FViewerScales.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<Double>(ref FViewerScales, _resizeValue);
            }

            FViewerScales[_idx] = _value;
        }
        protected internal bool fget_GIS_UseViewerColor(int _idx)
        {
            bool _result = true;

            if ((_idx >= 1) && (_idx < (FUseViewerColors == null ? 0 : FUseViewerColors.Length)))
                _result = FUseViewerColors[_idx];
            return _result;
        }

        protected internal void fset_GIS_UseViewerColor(int _idx, bool _value)
        {
            // _j is the length before growing, which is the first slot that Array.Resize adds with
            // the value false.
            int _j = FUseViewerColors == null ? 0 : FUseViewerColors.Length;
            if (_idx >= (FUseViewerColors == null ? 0 : FUseViewerColors.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<bool>(ref FUseViewerColors, _resizeValue);
            }
            {
                // Fills each newly added slot from the old length up to _idx − 1 with true, so
                // gaps match the getter's default. Example: on an empty array, setting slot 3 to
                // false resizes to 4. The do-while then writes true to slots 0, 1 and 2, stopping
                // when _d2 equals _d1, and slot 3 receives false below.
                int _d1 = _idx - 1;
                int _d2 = _j;
                // When _idx is inside the old array or just past its end, _d2 already exceeds _d1,
                // so nothing is filled and existing flags are never overwritten.
                if (_d2 <= _d1)
                    do
                        FUseViewerColors[_d2] = true;
                    while (_d2++ != _d1);
            }

            FUseViewerColors[_idx] = _value;
        }
        protected internal String fget_GIS_ViewerName(int _idx)
        {
            string _result = "";

            if ((_idx >= 1) && (_idx < (FViewerNames == null ? 0 : FViewerNames.Length)))
                _result = FViewerNames[_idx];
            return _result;
        }

        protected internal void fset_GIS_ViewerName(int _idx, String _value)
        {
            if (_idx >= (FViewerNames == null ? 0 : FViewerNames.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<String>(ref FViewerNames, _resizeValue);
            }

            FViewerNames[_idx] = _value;
        }
        protected internal IGIS_PrintableControl fget_GIS_Legend(int _idx)
        {
            // Returns null for a slot below 1 or past the end.
            IGIS_PrintableControl _result = null;

            if ((_idx >= 1) && (_idx < (FLegends == null ? 0 : FLegends.Length)))
                _result = FLegends[_idx];
            return _result;
        }

        protected internal void fset_GIS_Legend(int _idx, IGIS_PrintableControl _value)
        {
            if (_idx >= (FLegends == null ? 0 : FLegends.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<IGIS_PrintableControl>(ref FLegends, _resizeValue);
            }

            FLegends[_idx] = _value;
        }
        protected internal IGIS_PrintableControl fget_GIS_Scale(int _idx)
        {
            IGIS_PrintableControl _result = null;

            if ((_idx >= 1) && (_idx < (FScales == null ? 0 : FScales.Length)))
                _result = FScales[_idx];
            return _result;
        }

        protected internal void fset_GIS_Scale(int _idx, IGIS_PrintableControl _value)
        {
            if (_idx >= (FScales == null ? 0 : FScales.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<IGIS_PrintableControl>(ref FScales, _resizeValue);
            }

            FScales[_idx] = _value;
        }
        protected internal IGIS_PrintableControl fget_GIS_NorthArrow(int _idx)
        {
            IGIS_PrintableControl _result = null;

            if ((_idx >= 1) && (_idx < (FNorthArrows == null ? 0 : FNorthArrows.Length)))
                _result = FNorthArrows[_idx];
            return _result;
        }

        protected internal void fset_GIS_NorthArrow(int _idx, IGIS_PrintableControl _value)
        {
            if (_idx >= (FNorthArrows == null ? 0 : FNorthArrows.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<IGIS_PrintableControl>(ref FNorthArrows, _resizeValue);
            }

            FNorthArrows[_idx] = _value;
        }
        protected internal String fget_Text(int _idx)
        {
            string _result = "";

            if ((_idx >= 1) && (_idx < (FTexts == null ? 0 : FTexts.Length)))
                _result = FTexts[_idx];
            return _result;
        }

        protected internal void fset_Text(int _idx, String _value)
        {
            if (_idx >= (FTexts == null ? 0 : FTexts.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<String>(ref FTexts, _resizeValue);
            }

            FTexts[_idx] = _value;
        }
        protected internal DRAROVEL_TemplateGraphic fget_Graphic(int _idx)
        {
            DRAROVEL_TemplateGraphic _result = null;

            if ((_idx >= 1) && (_idx < (FGraphics == null ? 0 : FGraphics.Length)))
                _result = FGraphics[_idx];
            return _result;
        }

        protected internal void fset_Graphic(int _idx, DRAROVEL_TemplateGraphic _value)
        {
            // With ownership on, a non-null graphic already in slot 1 to n is freed before being
            // replaced. The value returned through FreeObject's ref parameter is written back to
            // the slot, then overwritten below.
            if (FOwnsGraphics && (_idx > 0) && (_idx < (FGraphics == null ? 0 : FGraphics.Length)) && (FGraphics[_idx] != null))
            {
                object __temp_object3 = FGraphics[_idx];
                LorlaRel.RTL.__Global.FreeObject(ref __temp_object3);
                FGraphics[_idx] = (LorlaRel.RENNORIX.DRAROVEL_TemplateGraphic)__temp_object3;
            }
            // Growth happens after the free step, so a slot created by this resize is never freed.
            if (_idx >= (FGraphics == null ? 0 : FGraphics.Length))
            {
                int _resizeValue = _idx + 1;
                System.Array.Resize<DRAROVEL_TemplateGraphic>(ref FGraphics, _resizeValue);
            }

            // Index 0 is stored but never freed, because the free step requires _idx > 0.
            FGraphics[_idx] = _value;
        }

        /// <summary>
        /// Free all resources.
        /// </summary>
        protected internal override void doDestroy()
        {
            // Reset frees owned graphics and empties every array before the base class tears down.
            // A non-owning copy only drops its references.
            DRAROVEL_TemplatePrint self = this;
            self.Reset();
            base.doDestroy();
        }
        #endregion

    }
}

//==================================== END OF FILE ====================================
