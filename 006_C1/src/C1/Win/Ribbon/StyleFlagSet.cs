using System;
using System.Collections;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Provides access to the boolean flags of a <see cref="RibbonStyle"/>.
  /// To change the settings for a style, access the style's <see cref="RibbonStyle.FlagSet"/> property.
  /// For more information, see <see cref="RibbonStyle.FlagSet"/>.
  /// </summary>
  public class StyleFlagSet
  {
    static StyleFlagSet() {
      styleFlagNames = Enum.GetNames(typeof(StyleFlag));
      styleFlagCount = styleFlagNames.Length;
    }

    #region Indexing
    static string[] styleFlagNames;
    static int styleFlagCount;

    /// <summary>
    /// Looks up a flag by name, ignoring case. Slot 0 is never matched, and a miss yields 0.
    /// </summary>
    static bool FindName(string name, out int index) {
      if (!string.IsNullOrEmpty(name)) {
        for (int i = 1; i < styleFlagCount; i++) {
          if (name.Equals(styleFlagNames[i], StringComparison.OrdinalIgnoreCase)) {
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
    BitArray flags;

    internal StyleFlagSet(RibbonStyle owner) {
      this.owner = owner;
      flags = new BitArray(styleFlagCount, false);
    }

    /// <summary>
    /// Sets or gets the value of the specified flag in the style.
    /// </summary>
    public bool this[StyleFlag styleFlag]
    {
      get
      {
        return flags[(int)styleFlag];
      }
      set
      {
        int index = (int)styleFlag;
        // Slot 0 stays false, and only a real change raises Changed.
        if (flags[index] != value && index > 0) {
          flags[index] = value;
          this.owner.Changed();
        }
      }
    }

    /// <summary>
    /// Turns every flag off without raising Changed.
    /// </summary>
    internal void Reset() {
      flags.SetAll(false);
    }
  }
}
