/*
 * Holds the per-slot appearance settings of an InputStyle: brushes, colors, integer constants,
 * flags, font overrides and glyph images. Each kind lives in its own set class, whose arrays are
 * indexed by the int value of a matching enum and sized by that enum's name count. The public
 * setters of the brush, color, constant, flag and glyph sets ignore slot 0 and unchanged values. A
 * real change replaces and disposes any cached GDI+ object for the slot, then calls the owner's
 * RaiseStyleChanged. Renderers read through lazily built caches: brush providers, fonts derived
 * from a base font, and recolored glyph bitmaps.
 */
namespace C1.Win.BrataRel
{
    /// <summary>
    /// Keeps, per StyleBrush slot, at most one of three fill descriptions: a plain color, a
    /// StyleBrushSource, or a brush handed in directly. Every setter clears the other two and drops
    /// the cached brush, so a slot never mixes them.
    /// </summary>
    public class StyleBrushSet
    {
        private static string[] _names;
        /// <summary>
        /// Number of StyleBrush names. It sizes the three parallel arrays, so every enum value cast
        /// to int and used as an index must be below it.
        /// </summary>
        private static int _count;
        private InputStyle _owner;
        private System.Drawing.Color[] _colors;
        private StyleBrushSource[] _sources;
        /// <summary>
        /// Brush cache owned by the set. Whatever is stored here is disposed when the slot changes
        /// or is reset.
        /// </summary>
        private System.Drawing.Brush[] _brushes;

        /// <summary>
        /// Runs once before first use, so all instances size their arrays from the same count.
        /// </summary>
        static StyleBrushSet()
        {
            _names = System.Enum.GetNames(typeof(StyleBrush));
            _count = _names.Length;
        }

        internal StyleBrushSet(InputStyle owner)
        {
            _owner = owner;
            _colors = new System.Drawing.Color[_count];
            _sources = new StyleBrushSource[_count];
            _brushes = new System.Drawing.Brush[_count];
        }

        /// <summary>
        /// The provider stores only the set and the index and reads the slot on each call. Later
        /// changes to the set are therefore seen by providers handed out earlier.
        /// </summary>
        internal C1.Framework.IBrushProvider GetBrushProvider(StyleBrush styleBrush)
        {
            return new BrushProvider(this, styleBrush);
        }

        /// <summary>
        /// The stored bounds are used in place of the bounds passed to GetBrush, but only when
        /// their width is positive and only for size-dependent sources.
        /// </summary>
        internal C1.Framework.IBrushProvider GetClippedBrushProvider(StyleBrush styleBrush, System.Drawing.Rectangle bounds)
        {
            return new BrushProvider(this, styleBrush, bounds);
        }

        /// <summary>
        /// Slot 0 and an equal color are ignored and raise no event. Otherwise the source is
        /// cleared and the cached brush is disposed, so the next GetBrush builds a fresh SolidBrush
        /// from the new color.
        /// </summary>
        public void SetColor(StyleBrush styleBrush, System.Drawing.Color color)
        {
            int index = (int)styleBrush;
            if (_colors[index] != color && index > 0)
            {
                _colors[index] = color;
                _sources[index] = null;
                System.Drawing.Brush oldBrush = _brushes[index];
                if (oldBrush != null)
                {
                    _brushes[index] = null;
                    oldBrush.Dispose();
                }
                _owner.RaiseStyleChanged();
            }
        }

        /// <summary>
        /// Compares by reference, so passing the instance already stored does nothing. The set
        /// takes over the new brush as its cache and disposes it when the slot next changes. A
        /// SolidBrush also records its color for GetBrushColor; other brush types and null leave
        /// the color Empty.
        /// </summary>
        public void SetBrush(StyleBrush styleBrush, System.Drawing.Brush brush)
        {
            int index = (int)styleBrush;
            System.Drawing.Brush oldBrush = _brushes[index];
            if ((object)oldBrush != (object)brush && index > 0)
            {
                System.Drawing.SolidBrush solidBrush = brush as System.Drawing.SolidBrush;
                _colors[index] = solidBrush != null ? solidBrush.Color : System.Drawing.Color.Empty;
                _sources[index] = null;
                _brushes[index] = brush;
                if (oldBrush != null)
                {
                    oldBrush.Dispose();
                }
                _owner.RaiseStyleChanged();
            }
        }

        /// <summary>
        /// Skips the update when StyleBrushSource.AreEqual reports the same source. Otherwise the
        /// color is cleared and the cached brush disposed before the source is stored, so providers
        /// build from the source next time.
        /// </summary>
        internal void SetSource(StyleBrush styleBrush, StyleBrushSource source)
        {
            int index = (int)styleBrush;
            if (!StyleBrushSource.AreEqual(_sources[index], source))
            {
                _colors[index] = System.Drawing.Color.Empty;
                System.Drawing.Brush oldBrush = _brushes[index];
                if (oldBrush != null)
                {
                    _brushes[index] = null;
                    oldBrush.Dispose();
                }
                _sources[index] = source;
                _owner.RaiseStyleChanged();
            }
        }

        internal System.Drawing.Color GetColor(int index)
        {
            return _colors[index];
        }

        internal StyleBrushSource GetSource(int index)
        {
            return _sources[index];
        }

        internal System.Drawing.Brush GetCachedBrush(int index)
        {
            return _brushes[index];
        }

        /// <summary>
        /// Overwrites without disposing; the only caller in the shown code, GetBrush, calls it
        /// after finding the slot's cache empty.
        /// </summary>
        internal void CacheBrush(int index, System.Drawing.Brush brush)
        {
            _brushes[index] = brush;
        }

        /// <summary>
        /// Slot 0 is left untouched and no change event is raised; the caller decides whether to
        /// notify.
        /// </summary>
        internal void ResetBrushes()
        {
            for (int index = 1; index < _count; index++)
            {
                _colors[index] = System.Drawing.Color.Empty;
                _sources[index] = null;
                System.Drawing.Brush oldBrush = _brushes[index];
                if (oldBrush != null)
                {
                    _brushes[index] = null;
                    oldBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Adapts one slot of a StyleBrushSet to IBrushProvider. It holds no brush of its own.
        /// </summary>
        private class BrushProvider : C1.Framework.IBrushProvider
        {
            private StyleBrushSet _set;
            private System.Drawing.Rectangle _bounds;
            private int _index;

            internal BrushProvider(StyleBrushSet set, StyleBrush styleBrush)
            {
                _set = set;
                _index = (int)styleBrush;
            }

            internal BrushProvider(StyleBrushSet set, StyleBrush styleBrush, System.Drawing.Rectangle bounds)
            {
                _set = set;
                _index = (int)styleBrush;
                _bounds = bounds;
            }

            /// <summary>
            /// True exactly when GetBrush would build an uncached brush from a size-dependent
            /// source. Cached brushes belong to the set and must not be disposed by the caller.
            /// </summary>
            public bool DisposeBrushAfterUse
            {
                get
                {
                    StyleBrushSource source = _set.GetSource(_index);
                    return source != null && source.IsSizeDependent();
                }
            }

            /// <summary>
            /// Lookup order: cached brush, then color (a new SolidBrush, cached), then source. A
            /// source that is not size-dependent is built once with empty bounds and cached. A
            /// size-dependent source gets a new brush for these bounds on every call, uncached.
            /// </summary>
            public System.Drawing.Brush GetBrush(System.Drawing.Rectangle bounds)
            {
                System.Drawing.Brush brush = _set.GetCachedBrush(_index);
                if (brush != null)
                {
                    return brush;
                }
                System.Drawing.Color color = _set.GetColor(_index);
                if (!color.IsEmpty)
                {
                    brush = new System.Drawing.SolidBrush(color);
                    _set.CacheBrush(_index, brush);
                    return brush;
                }
                StyleBrushSource source = _set.GetSource(_index);
                if (source != null)
                {
                    if (!source.IsSizeDependent())
                    {
                        brush = source.CreateBrush(System.Drawing.Rectangle.Empty);
                        _set.CacheBrush(_index, brush);
                        return brush;
                    }
                    // A provider built without bounds has a default Rectangle of width 0, so it
                    // falls back to the caller's bounds.
                    if (_bounds.Width > 0)
                    {
                        bounds = _bounds;
                    }
                    // Grows the area by one pixel on each side, e.g. (10,10,20,5) becomes
                    // (9,9,22,7). Rectangle is a struct, so the caller's value is not changed.
                    bounds.Inflate(1, 1);
                    return source.CreateBrush(bounds);
                }
                // Reached when the slot has no brush, no color and no source.
                return null;
            }

            /// <summary>
            /// Reports only a solid color: the slot's own color, else the color of a
            /// StyleColorSource. Any other source, or a non-solid brush set directly, yields
            /// Color.Empty.
            /// </summary>
            public System.Drawing.Color GetBrushColor()
            {
                System.Drawing.Color color = _set.GetColor(_index);
                if (!color.IsEmpty)
                {
                    return color;
                }
                StyleColorSource colorSource = _set.GetSource(_index) as StyleColorSource;
                if (colorSource != null)
                {
                    return colorSource.Color;
                }
                return System.Drawing.Color.Empty;
            }
        }
    }
    /// <summary>
    /// Stores one color per StyleColor slot and lazily creates one SolidBrush per slot, which the
    /// set owns.
    /// </summary>
    public class StyleColorSet
    {
        private static string[] _names;
        private static int _count;
        private InputStyle _owner;
        private System.Drawing.Color[] _colors;
        private System.Drawing.Brush[] _brushes;

        static StyleColorSet()
        {
            _names = System.Enum.GetNames(typeof(StyleColor));
            _count = _names.Length;
        }

        internal StyleColorSet(InputStyle owner)
        {
            _owner = owner;
            _colors = new System.Drawing.Color[_count];
            _brushes = new System.Drawing.Brush[_count];
        }

        public System.Drawing.Color this[StyleColor styleColor]
        {
            get { return _colors[(int)styleColor]; }
            // Slot 0 and equal values are ignored. Disposing the cached brush makes GetBrush build
            // a new one in the new color.
            set
            {
                int index = (int)styleColor;
                if (_colors[index] != value && index > 0)
                {
                    _colors[index] = value;
                    System.Drawing.Brush oldBrush = _brushes[index];
                    if (oldBrush != null)
                    {
                        _brushes[index] = null;
                        oldBrush.Dispose();
                    }
                    _owner.RaiseStyleChanged();
                }
            }
        }

        /// <summary>
        /// Builds the brush on first request and caches it. An empty color returns null without
        /// caching, so a later call retries once a color is set. Callers must not dispose the
        /// result.
        /// </summary>
        public System.Drawing.Brush GetBrush(StyleColor styleColor)
        {
            int index = (int)styleColor;
            System.Drawing.Brush brush = _brushes[index];
            if (brush == null)
            {
                System.Drawing.Color color = _colors[index];
                if (!color.IsEmpty)
                {
                    brush = new System.Drawing.SolidBrush(color);
                    _brushes[index] = brush;
                }
            }
            return brush;
        }

        internal C1.Framework.IBrushProvider GetBrushProvider(StyleColor styleColor)
        {
            return new ColorBrushProvider(this, styleColor);
        }

        /// <summary>
        /// Slot 0 is kept and no change event is raised.
        /// </summary>
        internal void ResetColors()
        {
            for (int index = 1; index < _count; index++)
            {
                _colors[index] = System.Drawing.Color.Empty;
                System.Drawing.Brush oldBrush = _brushes[index];
                if (oldBrush != null)
                {
                    _brushes[index] = null;
                    oldBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Forwards to the owning set. Bounds are ignored and DisposeBrushAfterUse is false because
        /// the brush is always the set's cached instance.
        /// </summary>
        private class ColorBrushProvider : C1.Framework.IBrushProvider
        {
            private StyleColorSet _set;
            private StyleColor _styleColor;

            internal ColorBrushProvider(StyleColorSet set, StyleColor styleColor)
            {
                _set = set;
                _styleColor = styleColor;
            }

            public bool DisposeBrushAfterUse
            {
                get { return false; }
            }

            public System.Drawing.Brush GetBrush(System.Drawing.Rectangle bounds)
            {
                return _set.GetBrush(_styleColor);
            }

            public System.Drawing.Color GetBrushColor()
            {
                return _set[_styleColor];
            }
        }
    }
    /// <summary>
    /// Stores one non-negative integer per StyleConst slot.
    /// </summary>
    public class StyleConstSet
    {
        private static string[] _names;
        private static int _count;
        private InputStyle _owner;
        private int[] _values;

        static StyleConstSet()
        {
            _names = System.Enum.GetNames(typeof(StyleConst));
            _count = _names.Length;
        }

        internal StyleConstSet(InputStyle owner)
        {
            _owner = owner;
            _values = new int[_count];
        }

        public int this[StyleConst styleConst]
        {
            get { return _values[(int)styleConst]; }
            set
            {
                int index = (int)styleConst;
                // Negatives are clamped to 0 before the comparison, so setting -5 on a slot
                // holding 0 changes nothing and raises no event.
                if (value < 0)
                {
                    value = 0;
                }
                if (_values[index] != value && index > 0)
                {
                    _values[index] = value;
                    _owner.RaiseStyleChanged();
                }
            }
        }

        /// <summary>
        /// Zeroes every slot, slot 0 included, without raising an event.
        /// </summary>
        internal void ClearValues()
        {
            System.Array.Clear(_values, 0, _count);
        }
    }
    /// <summary>
    /// Stores one boolean per StyleFlag slot in a BitArray. The setter ignores slot 0 and unchanged
    /// values.
    /// </summary>
    public class StyleFlagSet
    {
        private static string[] _names;
        private static int _count;
        private InputStyle _owner;
        private System.Collections.BitArray _flags;

        static StyleFlagSet()
        {
            _names = System.Enum.GetNames(typeof(StyleFlag));
            _count = _names.Length;
        }

        internal StyleFlagSet(InputStyle owner)
        {
            _owner = owner;
            _flags = new System.Collections.BitArray(_count, false);
        }

        public bool this[StyleFlag styleFlag]
        {
            get { return _flags[(int)styleFlag]; }
            set
            {
                int index = (int)styleFlag;
                if (_flags[index] != value && index > 0)
                {
                    _flags[index] = value;
                    _owner.RaiseStyleChanged();
                }
            }
        }

        /// <summary>
        /// Clears every bit, slot 0 included, without raising an event.
        /// </summary>
        internal void ClearAll()
        {
            _flags.SetAll(false);
        }
    }
    /// <summary>
    /// Creates one StyleFontDelta per StyleFont name up front, slot 0 included, so the indexer
    /// never returns null. Changes go through the delta itself, which notifies the owner.
    /// </summary>
    public class StyleFontSet
    {
        private static string[] _names;
        private static int _count;
        private StyleFontDelta[] _deltas;

        static StyleFontSet()
        {
            _names = System.Enum.GetNames(typeof(StyleFont));
            _count = _names.Length;
        }

        internal StyleFontSet(InputStyle owner)
        {
            _deltas = new StyleFontDelta[_count];
            for (int index = 0; index < _count; index++)
            {
                _deltas[index] = new StyleFontDelta(owner);
            }
        }

        public StyleFontDelta this[StyleFont styleFont] { get { return _deltas[(int)styleFont]; } }

        /// <summary>
        /// Drops only the derived fonts; the settings stay and no event is raised.
        /// </summary>
        internal void ClearFontCaches()
        {
            for (int index = 0; index < _count; index++)
            {
                _deltas[index].ClearFontCache();
            }
        }

        /// <summary>
        /// Each delta that had overrides raises its own change event, so one call can notify the
        /// owner several times.
        /// </summary>
        internal void ResetDeltas()
        {
            for (int index = 0; index < _count; index++)
            {
                _deltas[index].Reset();
            }
        }
    }
    /// <summary>
    /// Describes how to derive a font from a base font. Each setter stores a value and marks a
    /// FontChange bit, and GetFont applies only the marked values.
    /// </summary>
    public class StyleFontDelta
    {
        private InputStyle _owner;
        /// <summary>
        /// Fonts derived from base fonts other than the first one seen, keyed by base font. The
        /// dictionary is created on the first such miss.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Drawing.Font, System.Drawing.Font> _fontCache;
        private System.Drawing.Font _cachedBaseFont;
        /// <summary>
        /// Together with _cachedBaseFont, a single-entry cache for the first base font. When
        /// SpecificFont is set, it holds the possibly zoomed specific font.
        /// </summary>
        private System.Drawing.Font _cachedFont;
        /// <summary>
        /// Bits naming the properties that override the base font. Properties whose bit is clear
        /// are ignored by GetFont, whatever their value.
        /// </summary>
        private FontChange _changes;
        private System.Drawing.Font _specificFont;
        private System.Drawing.FontStyle _style;
        private float _sizeDelta;
        /// <summary>
        /// Read once per process by the static constructor, so fonts installed afterwards are not
        /// found.
        /// </summary>
        private static System.Drawing.FontFamily[] _families;

        static StyleFontDelta()
        {
            System.Drawing.Text.InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();
            _families = installedFonts.Families;
            installedFonts.Dispose();
        }

        /// <summary>
        /// Linear, case-insensitive search on each family's GetName(0). An empty name or no match
        /// returns null.
        /// </summary>
        private static System.Drawing.FontFamily FindFamily(string familyName)
        {
            if (familyName.Length > 0)
            {
                for (int index = 0; index < _families.Length; index++)
                {
                    if (familyName.Equals(_families[index].GetName(0), System.StringComparison.OrdinalIgnoreCase))
                    {
                        return _families[index];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// These defaults are also restored by Reset. A NaN min or max is never read while its
        /// FontChange bit is clear.
        /// </summary>
        private string _familyName = string.Empty;
        private float _size = 9f;
        private float _minSize = float.NaN;
        private float _maxSize = float.NaN;
        private float _sizeFactor = 1f;

        internal StyleFontDelta(InputStyle owner)
        {
            _owner = owner;
        }

        internal bool IsEmpty()
        {
            return _changes == FontChange.None;
        }

        public System.Drawing.Font SpecificFont
        {
            get { return _specificFont; }
            // When a specific font is set, GetFont returns it, scaled by the zoom factor if
            // needed, and ignores the base font and every other override. Assigning null clears
            // the bit.
            set
            {
                System.Drawing.Font oldFont = _specificFont;
                if (oldFont == null && value != null || oldFont != null && !oldFont.Equals(value))
                {
                    _specificFont = value;
                    SetChange(FontChange.SpecificFont2, value != null);
                    OnChanged();
                }
            }
        }
        public string FamilyName
        {
            get { return _familyName; }
            // Null becomes empty, and the comparison ignores case, so changing only the case does
            // nothing. The bit is set only when the family is installed; an unknown name is stored
            // but GetFont keeps the base family.
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (!_familyName.Equals(value, System.StringComparison.OrdinalIgnoreCase))
                {
                    _familyName = value;
                    SetChange(FontChange.FamilyName2, FindFamily(value) != null);
                    OnChanged();
                }
            }
        }
        public bool Bold
        {
            get { return (_style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold; }
            // The first assignment always counts, and the bit is set even for false. Setting Bold
            // = false therefore forces a regular weight on a bold base font, while leaving Bold
            // unset inherits the base weight. Italic, Strikeout and Underline follow the same
            // pattern.
            set
            {
                if (!HasChange(FontChange.Bold2) || Bold != value)
                {
                    if (value)
                    {
                        _style |= System.Drawing.FontStyle.Bold;
                    }
                    else
                    {
                        _style &= ~System.Drawing.FontStyle.Bold;
                    }
                    SetChange(FontChange.Bold2, true);
                    OnChanged();
                }
            }
        }
        public bool Italic
        {
            get { return (_style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic; }
            set
            {
                if (!HasChange(FontChange.Italic2) || Italic != value)
                {
                    if (value)
                    {
                        _style |= System.Drawing.FontStyle.Italic;
                    }
                    else
                    {
                        _style &= ~System.Drawing.FontStyle.Italic;
                    }
                    SetChange(FontChange.Italic2, true);
                    OnChanged();
                }
            }
        }
        public bool Strikeout
        {
            get { return (_style & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout; }
            set
            {
                if (!HasChange(FontChange.Strikeout2) || Strikeout != value)
                {
                    if (value)
                    {
                        _style |= System.Drawing.FontStyle.Strikeout;
                    }
                    else
                    {
                        _style &= ~System.Drawing.FontStyle.Strikeout;
                    }
                    SetChange(FontChange.Strikeout2, true);
                    OnChanged();
                }
            }
        }
        public bool Underline
        {
            get { return (_style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline; }
            set
            {
                if (!HasChange(FontChange.Underline2) || Underline != value)
                {
                    if (value)
                    {
                        _style |= System.Drawing.FontStyle.Underline;
                    }
                    else
                    {
                        _style &= ~System.Drawing.FontStyle.Underline;
                    }
                    SetChange(FontChange.Underline2, true);
                    OnChanged();
                }
            }
        }
        public float Size
        {
            get { return _size; }
            // Values outside 0.1 to 1000, NaN and infinity are ignored silently, leaving the
            // previous value and bit. Once set, an absolute size makes GetFont skip SizeFactor,
            // SizeDelta, MinSize and MaxSize.
            set
            {
                if (value < 0.1f || value > 1000f || float.IsInfinity(value) || float.IsNaN(value))
                {
                    return;
                }
                if (!HasChange(FontChange.Size2) || _size != value)
                {
                    _size = value;
                    SetChange(FontChange.Size2, true);
                    OnChanged();
                }
            }
        }
        public float MinSize
        {
            get { return _minSize; }
            // Same range check as Size. The lower bound is used only while Size is unset.
            set
            {
                if (float.IsNaN(value) || value < 0.1f || value > 1000f || float.IsInfinity(value))
                {
                    return;
                }
                if (!HasChange(FontChange.MinSize2) || _minSize != value)
                {
                    _minSize = value;
                    SetChange(FontChange.MinSize2, true);
                    OnChanged();
                }
            }
        }
        public float MaxSize
        {
            get { return _maxSize; }
            // Same range check as Size. It is applied after MinSize, so when MinSize exceeds
            // MaxSize the result equals MaxSize.
            set
            {
                if (float.IsNaN(value) || value < 0.1f || value > 1000f || float.IsInfinity(value))
                {
                    return;
                }
                if (!HasChange(FontChange.MaxSize2) || _maxSize != value)
                {
                    _maxSize = value;
                    SetChange(FontChange.MaxSize2, true);
                    OnChanged();
                }
            }
        }
        public float SizeFactor
        {
            get { return _sizeFactor; }
            // Not range-checked. It multiplies the base font's point size before SizeDelta and
            // clamping.
            set
            {
                if (!HasChange(FontChange.SizeFactor2) || _sizeFactor != value)
                {
                    _sizeFactor = value;
                    SetChange(FontChange.SizeFactor2, true);
                    OnChanged();
                }
            }
        }
        public float SizeDelta
        {
            get { return _sizeDelta; }
            // Not range-checked. The points are added after SizeFactor and are scaled by the zoom
            // factor.
            set
            {
                if (!HasChange(FontChange.SizeDelta2) || _sizeDelta != value)
                {
                    _sizeDelta = value;
                    SetChange(FontChange.SizeDelta2, true);
                    OnChanged();
                }
            }
        }
        /// <summary>
        /// With SpecificFont set, returns the cached or newly scaled specific font. Otherwise it
        /// builds family, size and style from the base font plus the marked overrides, then caches
        /// the result. The zoom factor is not part of any cache key, so a later call with a
        /// different zoom returns the earlier font until ClearFontCache runs.
        /// </summary>
        public System.Drawing.Font GetFont(System.Drawing.Font baseFont, float fontZoomFactor = 1f)
        {
            System.Drawing.Font font;
            if (_specificFont != null)
            {
                if (_cachedFont != null)
                {
                    return _cachedFont;
                }
                font = _specificFont;
                // A zoom within 1e-5 of 1 reuses the specific font instance itself.
                if (System.Math.Abs(fontZoomFactor - 1f) > 1e-05f)
                {
                    font = new System.Drawing.Font(font.FontFamily, Scale(font.Size, fontZoomFactor), font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
                }
                _cachedFont = font;
                return font;
            }
            // With no overrides and a zoom of exactly 1, the base font instance itself is
            // returned; a null base returns null.
            if (baseFont == null || _changes == FontChange.None && fontZoomFactor == 1f)
            {
                return baseFont;
            }
            // Font.Equals compares by value, so an equal but distinct base font also hits this
            // single-entry cache.
            if (baseFont.Equals(_cachedBaseFont))
            {
                return _cachedFont;
            }
            if (_cachedBaseFont != null)
            {
                if (_fontCache == null)
                {
                    _fontCache = new System.Collections.Generic.Dictionary<System.Drawing.Font, System.Drawing.Font>();
                }
                else if (_fontCache.TryGetValue(baseFont, out font))
                {
                    return font;
                }
            }

            System.Drawing.FontFamily family;
            if (HasChange(FontChange.FamilyName2))
            {
                // Not null here, because FamilyName sets this bit only after FindFamily found the
                // family.
                family = FindFamily(_familyName);
            }
            else
            {
                family = baseFont.FontFamily;
            }

            float size;
            if (HasChange(FontChange.Size2))
            {
                size = Scale(_size, fontZoomFactor);
            }
            else
            {
                // Example: base 10 pt, SizeFactor 1.5, SizeDelta 2, zoom 1.25 gives 10 × 1.5 +
                // Scale(2, 1.25) = 15 + 2.5 = 17.5. A MaxSize of 12 scales to 15 and clamps the
                // result to 15.
                size = baseFont.SizeInPoints;
                if (HasChange(FontChange.SizeFactor2))
                {
                    size *= _sizeFactor;
                }
                if (HasChange(FontChange.SizeDelta2))
                {
                    size += Scale(_sizeDelta, fontZoomFactor);
                }
                if (HasChange(FontChange.MinSize2))
                {
                    float minSize = Scale(_minSize, fontZoomFactor);
                    if (size < minSize)
                    {
                        size = minSize;
                    }
                }
                else if (size < 0.1f)
                {
                    size = 0.1f;
                }
                if (HasChange(FontChange.MaxSize2))
                {
                    float maxSize = Scale(_maxSize, fontZoomFactor);
                    if (size > maxSize)
                    {
                        size = maxSize;
                    }
                }
                else if (size > 1000f)
                {
                    size = 1000f;
                }
            }

            // Starts from the base style and replaces only the marked bits. An unmarked Underline
            // keeps the base font's underline.
            System.Drawing.FontStyle style = baseFont.Style;
            if (HasChange(FontChange.Bold2))
            {
                style &= ~System.Drawing.FontStyle.Bold;
                style |= _style & System.Drawing.FontStyle.Bold;
            }
            if (HasChange(FontChange.Italic2))
            {
                style &= ~System.Drawing.FontStyle.Italic;
                style |= _style & System.Drawing.FontStyle.Italic;
            }
            if (HasChange(FontChange.Strikeout2))
            {
                style &= ~System.Drawing.FontStyle.Strikeout;
                style |= _style & System.Drawing.FontStyle.Strikeout;
            }
            if (HasChange(FontChange.Underline2))
            {
                style &= ~System.Drawing.FontStyle.Underline;
                style |= _style & System.Drawing.FontStyle.Underline;
            }
            // Some families lack certain styles, so the style is replaced by one the family
            // offers.
            if (!family.IsStyleAvailable(style))
            {
                style = GetAvailableStyle(family, style);
            }

            // Built in points because the size above is in points, whether it came from
            // SizeInPoints or from the stored values.
            font = new System.Drawing.Font(family, size, style, System.Drawing.GraphicsUnit.Point, (byte)1, false);
            // The first base font fills the single slot; later ones go into the dictionary, which
            // the lookup above has already created.
            if (_cachedBaseFont != null)
            {
                _fontCache.Add(baseFont, font);
            }
            else
            {
                _cachedBaseFont = baseFont;
                _cachedFont = font;
            }
            return font;
        }
        /// <summary>
        /// Drops the references only; the fonts are not disposed here. Called by every setter
        /// through OnChanged.
        /// </summary>
        public void ClearFontCache()
        {
            if (_fontCache != null)
            {
                _fontCache.Clear();
            }
            _cachedBaseFont = null;
            _cachedFont = null;
        }
        /// <summary>
        /// Caches are always cleared. The settings are restored and the owner is notified only when
        /// some override bit is set.
        /// </summary>
        public void Reset()
        {
            ClearFontCache();
            if (_changes != FontChange.None)
            {
                _fontCache = null;
                _changes = FontChange.None;
                _specificFont = null;
                _familyName = string.Empty;
                _style = System.Drawing.FontStyle.Regular;
                _size = 9f;
                _minSize = float.NaN;
                _maxSize = float.NaN;
                _sizeFactor = 1f;
                _sizeDelta = 0f;
                _owner.RaiseStyleChanged();
            }
        }

        private void SetChange(FontChange change, bool isSet)
        {
            if (isSet)
            {
                _changes |= change;
                return;
            }
            _changes &= ~change;
        }

        private bool HasChange(FontChange change)
        {
            return (_changes & change) == change;
        }

        /// <summary>
        /// Clears the caches before notifying, so handlers that call GetFont get a font built from
        /// the new settings.
        /// </summary>
        private void OnChanged()
        {
            ClearFontCache();
            _owner.RaiseStyleChanged();
        }

        /// <summary>
        /// Rounds the product to three decimals, e.g. Scale(9, 1.1111) gives 9.9999, and 9999.9
        /// rounds to 10000, so the result is 10.
        /// </summary>
        private static float Scale(float value, float factor)
        {
            return (float)(System.Math.Round(value * factor * 1000d) / 1000d);
        }

        /// <summary>
        /// Keeps Underline and Strikeout while trying regular, italic, bold and bold italic. It
        /// then drops them and tries Regular, Italic and Bold alone, finally returning Bold |
        /// Italic without checking.
        /// </summary>
        private static System.Drawing.FontStyle GetAvailableStyle(System.Drawing.FontFamily family, System.Drawing.FontStyle style)
        {
            style &= ~(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            if (!family.IsStyleAvailable(style))
            {
                style |= System.Drawing.FontStyle.Italic;
                if (!family.IsStyleAvailable(style))
                {
                    style &= ~System.Drawing.FontStyle.Italic;
                    style |= System.Drawing.FontStyle.Bold;
                    if (!family.IsStyleAvailable(style))
                    {
                        style |= System.Drawing.FontStyle.Italic;
                        if (!family.IsStyleAvailable(style))
                        {
                            style = System.Drawing.FontStyle.Regular;
                            if (!family.IsStyleAvailable(style))
                            {
                                style = System.Drawing.FontStyle.Italic;
                                if (!family.IsStyleAvailable(style))
                                {
                                    style = System.Drawing.FontStyle.Bold;
                                    if (!family.IsStyleAvailable(style))
                                    {
                                        style |= System.Drawing.FontStyle.Italic;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return style;
        }

        /// <summary>
        /// One bit per overridable property. None means GetFont can return the base font unchanged.
        /// </summary>
        [System.Flags]
        private enum FontChange
        {
            None = 0,
            SpecificFont2 = 1,
            FamilyName2 = 2,
            Size2 = 4,
            SizeFactor2 = 8,
            SizeDelta2 = 16,
            MaxSize2 = 32,
            MinSize2 = 64,
            Bold2 = 128,
            Italic2 = 256,
            Strikeout2 = 512,
            Underline2 = 1024,
        }
    }
    /// <summary>
    /// Holds one glyph image per StyleGlyph slot and produces recolored copies. A per-glyph alpha
    /// mask is built from the image, and each color and orientation of a glyph is cached as its own
    /// bitmap.
    /// </summary>
    public class StyleGlyphSet
    {
        private static string[] _names;
        private static int _count;
        private InputStyle _owner;
        private System.Drawing.Image[] _images;
        /// <summary>
        /// Marks images the set must dispose when they are replaced or cleared.
        /// </summary>
        private System.Collections.BitArray _owned;
        /// <summary>
        /// Per-glyph pixel arrays whose top byte is the alpha to use. Dropped when the image
        /// changes and rebuilt when the requested orientation changes.
        /// </summary>
        private int[][] _masks;
        /// <summary>
        /// Orientation the cached mask was built for; only one orientation is kept per glyph.
        /// </summary>
        private System.Collections.BitArray _maskFlipped;
        private System.Drawing.Size[] _maskSizes;

        static StyleGlyphSet()
        {
            _names = System.Enum.GetNames(typeof(StyleGlyph));
            _count = _names.Length;
        }

        /// <summary>
        /// Recolored bitmaps keyed by glyph index, RGB color and flip, all owned by the set.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, System.Drawing.Image> _coloredImages = new System.Collections.Generic.Dictionary<int, System.Drawing.Image>();

        internal StyleGlyphSet(InputStyle owner)
        {
            _owner = owner;
            _images = new System.Drawing.Image[_count];
            _owned = new System.Collections.BitArray(_count, false);
            _masks = new int[_count][];
            _maskFlipped = new System.Collections.BitArray(_count, false);
            _maskSizes = new System.Drawing.Size[_count];
        }

        public System.Drawing.Image this[StyleGlyph styleGlyph] { get { return _images[(int)styleGlyph]; } }

        /// <summary>
        /// Slot 0 is ignored. Ownership is updated even when the same image is passed again, so a
        /// caller can hand over or take back ownership of the current image without an event.
        /// </summary>
        public void Update(StyleGlyph styleGlyph, System.Drawing.Image img, bool owns)
        {
            int index = (int)styleGlyph;
            if (index > 0)
            {
                System.Drawing.Image oldImage = _images[index];
                bool ownedOld = _owned[index];
                _owned[index] = owns && img != null;
                if ((object)oldImage != (object)img)
                {
                    _images[index] = img;
                    // Keys for every glyph share this dictionary, so all recolored images are
                    // disposed, not just this glyph's.
                    if (_coloredImages.Count > 0)
                    {
                        ClearColoredImages();
                    }
                    _masks[index] = null;
                    if (ownedOld)
                    {
                        oldImage.Dispose();
                    }
                    _owner.RaiseStyleChanged();
                }
            }
        }

        /// <summary>
        /// Key example: glyph 3 with red 0xFF0000 gives 0x03FF0000; with flipRtl it is negated to
        /// -0x03FF0000, so both orientations are cached separately. The alpha of the input color is
        /// masked off and never used.
        /// </summary>
        public System.Drawing.Image GetColored(StyleGlyph styleGlyph, System.Drawing.Color foreColor, bool flipRtl)
        {
            int index = (int)styleGlyph;
            int rgb = foreColor.ToArgb() & 0x00FFFFFF;
            int key = index << 24 | rgb;
            if (flipRtl)
            {
                key = -key;
            }
            System.Drawing.Image image;
            if (!_coloredImages.TryGetValue(key, out image))
            {
                image = _images[index];
                if (image != null)
                {
                    int[] mask = _masks[index];
                    // Asking for the other orientation rebuilds the mask from the image, replacing
                    // the cached one.
                    if (mask == null || _maskFlipped[index] != flipRtl)
                    {
                        int width = image.Width;
                        int height = image.Height;
                        _maskSizes[index] = new System.Drawing.Size(width, height);
                        mask = CreateMask(image, width, height, flipRtl);
                        _masks[index] = mask;
                        _maskFlipped[index] = flipRtl;
                    }
                    // Only a built image is cached; a glyph with no image returns null and is
                    // looked up again next time.
                    image = CreateColoredImage(mask, rgb, _maskSizes[index]);
                    _coloredImages.Add(key, image);
                }
            }
            return image;
        }

        /// <summary>
        /// Prefers the size recorded with the mask, which is the size actually used for colored
        /// images.
        /// </summary>
        public System.Drawing.Size GetSize(StyleGlyph styleGlyph)
        {
            int index = (int)styleGlyph;
            if (_masks[index] != null)
            {
                return _maskSizes[index];
            }
            System.Drawing.Image image = _images[index];
            if (image != null)
            {
                return image.Size;
            }
            return System.Drawing.Size.Empty;
        }

        /// <summary>
        /// Disposes recolored images and owned glyph images and clears ownership for every slot. No
        /// change event is raised.
        /// </summary>
        internal void ClearAll()
        {
            if (_coloredImages.Count > 0)
            {
                ClearColoredImages();
            }
            for (int index = 1; index < _count; index++)
            {
                _masks[index] = null;
                System.Drawing.Image image = _images[index];
                _images[index] = null;
                if (_owned[index])
                {
                    image.Dispose();
                }
            }
            _owned.SetAll(false);
        }

        /// <summary>
        /// Disposes each cached bitmap before emptying the dictionary.
        /// </summary>
        private void ClearColoredImages()
        {
            foreach (System.Collections.Generic.KeyValuePair<int, System.Drawing.Image> entry in _coloredImages)
            {
                if (entry.Value != null)
                {
                    entry.Value.Dispose();
                }
            }
            _coloredImages.Clear();
        }

        /// <summary>
        /// Draws the image onto a fresh 32-bit ARGB bitmap so any source format yields raw ARGB
        /// ints, optionally mirrors it horizontally, then converts each pixel to a mask value.
        /// </summary>
        private static int[] CreateMask(System.Drawing.Image image, int width, int height, bool flip)
        {
            int length = width * height;
            int[] pixels = new int[length];
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Imaging.BitmapData data;
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                graphics.DrawImage(image, 0, 0, width, height);
            }
            if (flip)
            {
                bitmap.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
            }
            data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, length);
            bitmap.UnlockBits(data);
            bitmap.Dispose();
            for (int i = 0; i < length; i++)
            {
                // Inverting and shifting left by 8 moves the inverted red channel into the alpha
                // byte. For example, 0xFF404040 becomes 0x00BFBFBF, then 0xBFBFBF00, giving alpha
                // 0xBF. Only red decides the alpha: black becomes opaque and white transparent.
                pixels[i] = ~pixels[i] << 8;
            }
            return pixels;
        }

        /// <summary>
        /// Writes into the cached mask in place. This leaves the mask usable for other colors,
        /// because only its top byte is read again and that byte is kept.
        /// </summary>
        private static System.Drawing.Image CreateColoredImage(int[] mask, int rgb, System.Drawing.Size size)
        {
            int length = size.Width * size.Height;
            System.Drawing.Imaging.BitmapData data;
            for (int i = 0; i < length; i++)
            {
                // Keeps the mask's alpha and sets the color, e.g. 0xBFBFBF00 with blue 0x0000FF
                // gives 0xBF0000FF.
                mask[i] = mask[i] & unchecked((int)0xFF000000) | rgb;
            }
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, size.Width, size.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Runtime.InteropServices.Marshal.Copy(mask, 0, data.Scan0, length);
            bitmap.UnlockBits(data);
            // The bitmap is stored in the colored-image cache by GetColored and is disposed when
            // that cache is cleared.
            return bitmap;
        }
    }


}
