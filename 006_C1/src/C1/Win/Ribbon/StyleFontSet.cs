using System;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Provides access to the fonts of a <see cref="RibbonStyle"/>.
  /// To change the settings for a style, access the style's 
  /// <see cref="RibbonStyle.FontSet"/> property. For more information, 
  /// see <see cref="RibbonStyle.FontSet"/>.
  /// </summary>
  public class StyleFontSet
  {
    static StyleFontSet() {
      styleFontNames = Enum.GetNames(typeof(StyleFont));
      styleFontCount = styleFontNames.Length;
    }

    #region Indexing
    static string[] styleFontNames;
    static int styleFontCount;

    /// <summary>
    /// Looks up a font slot by name, ignoring case. Slot 0 is never matched, and a miss yields 0.
    /// </summary>
    static bool FindName(string name, out int index)
    {
      if (!string.IsNullOrEmpty(name)) {
        for (int i = 1; i < styleFontCount; i++) {
          if (name.Equals(styleFontNames[i], StringComparison.OrdinalIgnoreCase)) {
            index = i;
            return true;
          }
        }
      }
      index = 0;
      return false;
    }
    #endregion

    private StyleFontDelta[] fonts;

    internal StyleFontSet(RibbonStyle owner)
    {
      // Unlike the other sets, slot 0 also gets a delta object, so the indexer never returns null
      // for any defined value.
      this.fonts = new StyleFontDelta[styleFontCount];
      for (int i = 0; i < styleFontCount; i++)
        this.fonts[i] = new StyleFontDelta(owner);
    }

    /// <summary>
    /// Returns an object that describes how a certain kind of text is to be drawn.
    /// </summary>
    public StyleFontDelta this[StyleFont styleFont]
    {
      get
      {
        // This returns the live delta; its setters raise Changed on the owning style.
        return this.fonts[(int)styleFont];
      }
    }

    internal void Reset2()
    {
      // Each delta raises Changed itself, and only if it had any setting.
      for (int i = 0; i < styleFontCount; i++)
        this.fonts[i].Reset();
    }
  }
}
