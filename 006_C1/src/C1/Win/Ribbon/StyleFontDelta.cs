using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Text;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Describes how a certain text portion is to be drawn in a <see cref="RibbonStyle"/>.
  /// To access the properties of an instance of this interface, use the indexer on the 
  /// <see cref="RibbonStyle.FontSet"/> collection.
  /// </summary>
  public class StyleFontDelta
  {
    /// <summary>
    /// Holds relative font changes. Only settings whose bit is in _deltaMask are applied to a base
    /// font.
    /// </summary>
    RibbonStyle owner;
    /// <summary>
    /// The first base font seen is cached in the two composite fields. Fonts for any further base
    /// fonts go into this dictionary, which is created lazily.
    /// </summary>
    Dictionary<Font, Font> baseToComposite;
    Font compositeBaseFont;
    Font compositeBaseFontRef;
    Font _specificFont;

    #region Masks

    [Flags()]
    enum FontDeltaFlags
    {
      None = 0,
      /// <summary>
      /// Each bit marks a property that was explicitly set. Unset properties inherit from the base
      /// font.
      /// </summary>
      SpecificFont2 = 1 << 0,
      FamilyName2 = 1 << 1,
      Size2 = 1 << 2,
      SizeFactor2 = 1 << 3,
      SizeDelta2 = 1 << 4,
      MaxSize2 = 1 << 5,
      MinSize2 = 1 << 6,
      Bold2 = 1 << 7,
      Italic2 = 1 << 8,
      Strikeout2 = 1 << 9,
      Underline2 = 1 << 10,
    }

    #endregion

    #region FontFamily cache
    static FontFamily[] installedFamilies;

    /// <summary>
    /// The installed families are captured once per process, so fonts installed later are not found
    /// by FindFamily.
    /// </summary>
    static StyleFontDelta()
    {
      InstalledFontCollection coll = new InstalledFontCollection();
      installedFamilies = coll.Families;
      coll.Dispose();
    }

    private static FontFamily FindFamily(string name)
    {
      if (name.Length > 0) {
        for (int i = 0; i < installedFamilies.Length; i++)
          if (name.Equals(installedFamilies[i].GetName(0), StringComparison.OrdinalIgnoreCase))
            return installedFamilies[i];
      }
      return null;
    }
    #endregion

    #region Calculated fields

    /// <summary>
    /// NaN means "not set". These values are read only when their mask bits are set.
    /// </summary>
    float _sizeMin = float.NaN;
    float _sizeMax = float.NaN;
    float _sizeFactor = 1.0f;
    float _sizeDelta = 0.0f;

    #endregion

    FontStyle _specificFontStyle = FontStyle.Regular;

    /// <summary>
    /// Point size used when Size is set. The value 9 is also the reset default.
    /// </summary>
    float _ppuSize = 9;

    string _fontName = string.Empty;
    internal StyleFontDelta(RibbonStyle pSettings)
    {
      owner = pSettings;
    }
    internal bool IsEmpty()
    {
      return _deltaMask == FontDeltaFlags.None;
    }

    #region Properties

    /// <summary>
    /// Creates a <see cref="Font"/> that is based on an already existing <see cref="Font"/>
    /// but modified according to the settings in this <see cref="StyleFontDelta"/>.
    /// </summary>
    /// <param name="baseFont">
    /// The <see cref="Font"/> to use as base.
    /// </param>
    /// <returns>
    /// A new font that is based on <paramref name="baseFont"/> but modified according to the
    /// settings in this <see cref="StyleFontDelta"/>.
    /// </returns>
    public Font GetFont(Font baseFont)
    {
      if (_specificFont != null) return _specificFont;
      // With no delta, the base font is returned unchanged, so no new Font is created.
      if (baseFont == null || _deltaMask == FontDeltaFlags.None) return baseFont;

      // The fast path covers the usual case of a single base font per delta.
      if (baseFont.Equals(compositeBaseFontRef))
        return compositeBaseFont;

      // The dictionary is needed only once a second, different base font arrives.
      if (compositeBaseFontRef != null) {
        if (baseToComposite == null)
          baseToComposite = new Dictionary<Font, Font>();
        else {
          Font cachedValue;
          if (baseToComposite.TryGetValue(baseFont, out cachedValue))
            return cachedValue;
        }
      }
      FontFamily ff;
      // This flag is set only when the name matched an installed family, so ff is not null here.
      if (this.HasDelta(FontDeltaFlags.FamilyName2))
        ff = FindFamily(_fontName);
      else
        ff = baseFont.FontFamily;

      float size;
      // An explicit Size wins over factor, delta and clamps. Otherwise the base size is scaled,
      // offset, then clamped; for example, 9pt × 1.2 + 1 = 11.8, and with MaxSize 11 the result is
      // 11.
      if (this.HasDelta(FontDeltaFlags.Size2))
        size = _ppuSize;
      else {
        size = baseFont.SizeInPoints;
        if (this.HasDelta(FontDeltaFlags.SizeFactor2))
          size *= _sizeFactor;
        if (this.HasDelta(FontDeltaFlags.SizeDelta2))
          size += _sizeDelta;
        if (this.HasDelta(FontDeltaFlags.MinSize2))
          size = Math.Max(size, _sizeMin);
        else
          size = Math.Max(size, 0.1f);
        if (this.HasDelta(FontDeltaFlags.MaxSize2))
          size = Math.Min(size, _sizeMax);
        else
          size = Math.Min(size, 1000.0f);
      }

      FontStyle style = baseFont.Style;
      if (this.HasDelta(FontDeltaFlags.Bold2)) {
        // This replaces only the bold bit of the base style with the bold bit of this delta. Bits
        // not set in the delta keep the base font's value.
        style = style & ~FontStyle.Bold | _specificFontStyle & FontStyle.Bold;
      }
      if (this.HasDelta(FontDeltaFlags.Italic2)) {
        style = style & ~FontStyle.Italic | _specificFontStyle & FontStyle.Italic;
      }
      if (this.HasDelta(FontDeltaFlags.Strikeout2)) {
        style = style & ~FontStyle.Strikeout | _specificFontStyle & FontStyle.Strikeout;
      }
      if (this.HasDelta(FontDeltaFlags.Underline2)) {
        style = style & ~FontStyle.Underline | _specificFontStyle & FontStyle.Underline;
      }
      // Some families lack certain styles, and creating a Font with such a style would fail, so a
      // style the family has is chosen instead.
      if (!ff.IsStyleAvailable(style)) {
        style = FixStyle(ff, style);
      }

      Font ret = new Font(ff, size, style, GraphicsUnit.Point, 1, false);

      // The returned font is cached and shared. It is released only by dropping the cache, never
      // disposed here.
      if (compositeBaseFontRef != null) {
        baseToComposite.Add(baseFont, ret);
      } else {
        compositeBaseFontRef = baseFont;
        compositeBaseFont = ret;
      }
      return ret;
    }

    #region Public Properties

    /// <summary>
    /// Gets or sets the specific font to use. If this property contains a font, the
    /// other properties of the <see cref="StyleFontDelta"/> that create a <b>Font</b>
    /// object are ignored.
    /// </summary>
    public Font SpecificFont
    {
      get
      {
        return _specificFont;
      }
      set
      {
        Font old = _specificFont;
        // Equal fonts are ignored. Null clears the flag, so GetFont goes back to deriving from the
        // base font.
        if (old == null && value != null || old != null && !old.Equals(value)) {
          _specificFont = value;
          HasDelta(FontDeltaFlags.SpecificFont2, value != null);
          InternalApply();
        }
      }
    }

    /// <summary>
    /// Gets or sets the font name.
    /// </summary>
    public String FamilyName
    {
      get
      {
        return _fontName;
      }
      set
      {
        // Null is stored as empty. A name that matches no installed family is kept but clears the
        // flag, so it has no effect.
        if (value == null)
          value = string.Empty;
        if (!_fontName.Equals(value, StringComparison.OrdinalIgnoreCase)) {
          _fontName = value;
          HasDelta(FontDeltaFlags.FamilyName2, FindFamily(value) != null);
          InternalApply();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the font uses bold.
    /// </summary>
    public bool Bold
    {
      get
      {
        return (_specificFontStyle & FontStyle.Bold) == FontStyle.Bold;
      }
      set
      {
        // The first assignment always sets the flag, even when the value equals the default,
        // because the flag marks "explicitly chosen".
        if (!HasDelta(FontDeltaFlags.Bold2) || this.Bold != value) {
          if (value)
            _specificFontStyle |= FontStyle.Bold;
          else
            _specificFontStyle &= ~FontStyle.Bold;
          HasDelta(FontDeltaFlags.Bold2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets whether the font uses italics.
    /// </summary>
    public bool Italic
    {
      get
      {
        return (_specificFontStyle & FontStyle.Italic) == FontStyle.Italic;
      }
      set
      {
        if (!HasDelta(FontDeltaFlags.Italic2) || this.Italic != value) {
          if (value)
            _specificFontStyle |= FontStyle.Italic;
          else
            _specificFontStyle &= ~FontStyle.Italic;
          HasDelta(FontDeltaFlags.Italic2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets whether the font uses a line striked through text.
    /// </summary>
    public bool Strikeout
    {
      get
      {
        return (_specificFontStyle & FontStyle.Strikeout) == FontStyle.Strikeout;
      }
      set
      {
        if (!HasDelta(FontDeltaFlags.Strikeout2) || this.Strikeout != value) {
          if (value)
            _specificFontStyle |= FontStyle.Strikeout;
          else
            _specificFontStyle &= ~FontStyle.Strikeout;
          HasDelta(FontDeltaFlags.Strikeout2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets whether the font has underlined text.
    /// </summary>
    public bool Underline
    {
      get
      {
        return (_specificFontStyle & FontStyle.Underline) == FontStyle.Underline;
      }
      set
      {
        if (!HasDelta(FontDeltaFlags.Underline2) || this.Underline != value) {
          if (value)
            _specificFontStyle |= FontStyle.Underline;
          else
            _specificFontStyle &= ~FontStyle.Underline;
          HasDelta(FontDeltaFlags.Underline2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets the font size.
    /// </summary>
    public float Size
    {
      get
      {
        return _ppuSize;
      }
      set
      {
        // Values outside 0.1 to 1000, infinity and NaN are silently ignored.
        if (value < 0.1f || value > 1000.0f || float.IsInfinity(value) || float.IsNaN(value))
          return;
        if (!HasDelta(FontDeltaFlags.Size2) || _ppuSize != value) {
          _ppuSize = value;
          HasDelta(FontDeltaFlags.Size2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets the minimum value for the font size when calculated relative to another base font.
    /// If the resulting font would be smaller, it will be clipped to this value.
    /// This setting has only an effect if the <see cref="Size"/>
    /// has not been set to a specific value.
    /// </summary>
    public float MinSize
    {
      get
      {
        return _sizeMin;
      }
      set
      {
        if (float.IsNaN(value) || value < 0.1f || value > 1000.0f || float.IsInfinity(value)) {
          // Invalid value set, do nothing
          return;
        }
        if (!HasDelta(FontDeltaFlags.MinSize2) || this._sizeMin != value) {
          this._sizeMin = value;
          HasDelta(FontDeltaFlags.MinSize2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets the maximum value for the font size when calculated relative to another base font.
    /// If the resulting font would be larger, it will be clipped to this value.
    /// This setting has only an effect if the <see cref="Size"/>
    /// has not been set to a specific value.
    /// </summary>
    public float MaxSize
    {
      get
      {
        return _sizeMax;
      }
      set
      {
        if (float.IsNaN(value) || value < 0.1f || value > 1000.0f || float.IsInfinity(value)) {
          // Invalid value set, do nothing
          return;
        }
        if (!HasDelta(FontDeltaFlags.MaxSize2) || this._sizeMax != value) {
          this._sizeMax = value;
          HasDelta(FontDeltaFlags.MaxSize2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets the factor by which the font size is changed when calculated
    /// relative to another base font.
    /// This setting has only an effect if the size has not been set to a specific value.
    /// </summary>
    public float SizeFactor
    {
      get
      {
        return _sizeFactor;
      }
      set
      {
        // This is not range-checked. GetFont's clamps still bound the resulting size.
        if (!HasDelta(FontDeltaFlags.SizeFactor2) || this._sizeFactor != value) {
          this._sizeFactor = value;
          HasDelta(FontDeltaFlags.SizeFactor2, true);
          InternalApply();
        }
      }
    }
    /// <summary>
    /// Gets or sets the delta by which the font size is changed when calculated
    /// relative to another base font.
    /// This setting has only an effect if the size has not been set to a specific value.
    /// </summary>
    public float SizeDelta
    {
      get
      {
        return _sizeDelta;
      }
      set
      {
        if (!HasDelta(FontDeltaFlags.SizeDelta2) || this._sizeDelta != value) {
          this._sizeDelta = value;
          HasDelta(FontDeltaFlags.SizeDelta2, true);
          InternalApply();
        }
      }
    }
    #endregion
    #endregion

    /// <summary>
    /// Rescales absolute sizes by newDpi/oldDpi; for example, 96 to 144 gives a factor of 1.5, so
    /// 9pt becomes 13.5pt. SizeFactor is relative and left alone.
    /// </summary>
    internal void ScaleForDpi(int oldDpi, int newDpi)
    {
      // Cached composite fonts were built at the old DPI. The dictionary entries are cleared too.
      ClearFontCache();
      float scaleFactorFont = (float)newDpi / oldDpi;
      if (HasDelta(FontDeltaFlags.SpecificFont2))
      {
        // Assigning through the property raises Changed. The raw fields below are updated without
        // it.
        SpecificFont = new Font(
          SpecificFont.FontFamily, SpecificFont.Size * scaleFactorFont,
          SpecificFont.Style, SpecificFont.Unit, SpecificFont.GdiCharSet,
          SpecificFont.GdiVerticalFont);
      }
      if (HasDelta(FontDeltaFlags.Size2))
        _ppuSize *= scaleFactorFont;
      if (HasDelta(FontDeltaFlags.MaxSize2))
        _sizeMax *= scaleFactorFont;
      if (HasDelta(FontDeltaFlags.MinSize2))
        _sizeMin *= scaleFactorFont;
      if (HasDelta(FontDeltaFlags.SizeDelta2))
        _sizeDelta *= scaleFactorFont;
    }

    /// <summary>
    /// Restores all settings of this <see cref="StyleFontDelta"/> to their defaults.
    /// </summary>
    public void Reset()
    {
      // A delta with no settings is already at its defaults, so no Changed is raised.
      if (_deltaMask != FontDeltaFlags.None) {
        ClearFontCache();
        baseToComposite = null;
        _deltaMask = FontDeltaFlags.None;
        _specificFont = null;
        _fontName = string.Empty;
        _specificFontStyle = FontStyle.Regular;
        _ppuSize = 9;
        _sizeMin = float.NaN;
        _sizeMax = float.NaN;
        _sizeFactor = 1.0f;
        _sizeDelta = 0.0f;
        owner.Changed();
      }
    }

    private void ClearFontCache()
    {
      if (baseToComposite != null)
        baseToComposite.Clear();
      compositeBaseFont = null;
      compositeBaseFontRef = null;
    }
    /// <summary>
    /// Every setting change must drop the cached fonts before notifying the owner, or stale fonts
    /// would be returned.
    /// </summary>
    private void InternalApply()
    {
      ClearFontCache();
      owner.Changed();
    }
    #region DeltaMask Field and accessors

    /// <summary>
    /// Denotes which settings are actually used.
    /// </summary>
    FontDeltaFlags _deltaMask = FontDeltaFlags.None;

    /// <summary>
    /// Sets or retrives whether a certain setting from the delta mask is actually used.
    /// </summary>
    /// <param name="mask">
    /// The setting to set or retrieve as an actually used setting.
    /// </param>
    /// <param name="value">
    /// True: The setting is actually used, false: Otherwise.
    /// </param>
    private void HasDelta(FontDeltaFlags mask, bool value)
    {
      if (value)
        _deltaMask |= mask;
      else
        _deltaMask &= ~mask;
    }

    /// <summary>
    /// Returns whether a setting is actually used.
    /// </summary>
    /// <param name="mask">
    /// The setting.
    /// </param>
    /// <returns>
    /// True: The setting is actually used, false: Otherwise.
    /// </returns>
    private bool HasDelta(FontDeltaFlags mask)
    {
      // This is true only if every bit in the mask is set.
      return (_deltaMask & mask) == mask;
    }

    #endregion

    #region Style Fix Algorithm

    /// <summary>
    /// Finds a style the family supports. The base style is tried without bold and italic, then
    /// with italic, bold, and both. The bare Regular, Italic, Bold and Bold|Italic styles follow.
    /// If none is available, Bold|Italic is returned.
    /// </summary>
    private static FontStyle FixStyle(FontFamily ff, FontStyle style)
    {
      // Remove bold and italic settings
      style &= ~(FontStyle.Bold | FontStyle.Italic);
      if (!ff.IsStyleAvailable(style)) {
        // Most effective is to add italic
        style |= FontStyle.Italic;
        if (!ff.IsStyleAvailable(style)) {
          // second most effective is adding bold
          style &= ~FontStyle.Italic;
          style |= FontStyle.Bold;
          if (!ff.IsStyleAvailable(style)) {
            // Still no use, try italic again
            style |= FontStyle.Italic;
            if (!ff.IsStyleAvailable(style)) {
              style = FontStyle.Regular;
              if (!ff.IsStyleAvailable(style)) {
                style = FontStyle.Italic;
                if (!ff.IsStyleAvailable(style)) {
                  style = FontStyle.Bold;
                  if (!ff.IsStyleAvailable(style)) {
                    style = FontStyle.Italic | FontStyle.Bold;
                  }
                }
              }
            }
          }
        }
      }
      return style;
    }
    #endregion
  }
}
