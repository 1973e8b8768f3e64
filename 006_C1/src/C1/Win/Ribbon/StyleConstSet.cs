using System;
using C1.Framework;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Provides access to the integer constants of a <see cref="RibbonStyle"/>.
  /// To change the settings for a style, access the style's 
  /// <see cref="RibbonStyle.ConstSet"/> property. For more information, 
  /// see <see cref="RibbonStyle.ConstSet"/>.
  /// </summary>
  public class StyleConstSet
  {
    static StyleConstSet() {
      styleConstNames = Enum.GetNames(typeof(StyleConst));
      styleConstCount = styleConstNames.Length;
    }

    #region Indexing
    static string[] styleConstNames;
    static int styleConstCount;

    /// <summary>
    /// Looks up a constant by name, ignoring case. Slot 0 is never matched, and a miss yields 0.
    /// </summary>
    static bool FindName(string name, out int index) {
      if (!string.IsNullOrEmpty(name)) {
        for (int i = 1; i < styleConstCount; i++) {
          if (name.Equals(styleConstNames[i], StringComparison.OrdinalIgnoreCase)) {
            index = i;
            return true;
          }
        }
      }
      index = 0;
      return false;
    }
    #endregion

    RibbonStyle owner;
    int[] values;

    internal StyleConstSet(RibbonStyle owner) {
      this.owner = owner;
      values = new int[styleConstCount];
    }

    /// <summary>
    /// Sets or gets the value of the specified constant in the style.
    /// </summary>
    public int this[StyleConst styleConst]
    {
      get
      {
        return values[(int)styleConst];
      }
      set
      {
        int index = (int)styleConst;
        // Negative values are clamped to 0, so constants are never negative; for example, setting
        // -5 stores 0.
        if (value < 0) value = 0;
        // Slot 0 is never written, and an unchanged value raises no Changed.
        if (values[index] != value && index > 0) {
          values[index] = value;
          this.owner.Changed();
        }
      }
    }

    /// <summary>
    /// Sets every constant to 0 without raising Changed.
    /// </summary>
    internal void Reset() {
      Array.Clear(values, 0, styleConstCount);
    }
  }
}
