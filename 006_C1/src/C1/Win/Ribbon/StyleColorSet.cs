/*
 * Stores one Color per StyleColor value for a ribbon style and lazily turns each into a cached
 * SolidBrush. Setting a color disposes that slot's cached brush and notifies the owning
 * RibbonStyle. ColorBrushProvider hands out these cached brushes for painting.
 */
using System;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Provides access to the colors and brushes of a <see cref="RibbonStyle"/>.
  /// To change the settings for a style, access the style's <see cref="RibbonStyle.ColorSet"/> property.
  /// For more information, see <see cref="RibbonStyle.ColorSet"/>.
  /// </summary>
  public class StyleColorSet
  {
    static StyleColorSet() {
      styleColorNames = Enum.GetNames(typeof(StyleColor));
      styleColorCount = styleColorNames.Length;
    }

    #region Indexing
    static string[] styleColorNames;
    static int styleColorCount;

    /// <summary>
    /// Same lookup as the other style sets: it is case-insensitive, skips position 0 and returns
    /// index 0 on a miss.
    /// </summary>
    static bool FindName(string name, out int index) {
      if (!string.IsNullOrEmpty(name)) {
        for (int i = 1; i < styleColorCount; i++) {
          if (name.Equals(styleColorNames[i], StringComparison.OrdinalIgnoreCase)) {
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
    Color[] colors;
    Brush[] brushes;

    internal StyleColorSet(RibbonStyle parent) {
      owner = parent;
      colors = new Color[styleColorCount];
      brushes = new Brush[styleColorCount];
    }

    /// <summary>
    /// Sets or returns the color of a specified element of the style.
    /// </summary>
    public Color this[StyleColor styleColor]
    {
      get
      {
        return colors[(int)styleColor];
      }
      set
      {
        int index = (int)styleColor;
        // Index 0 is never stored, and an equal color skips the dispose and the Changed
        // notification.
        if (colors[index] != value && index > 0) {
          colors[index] = value;
          Brush br = brushes[index];
          if (br != null) {
            brushes[index] = null;
            br.Dispose();
          }
          owner.Changed();
        }
      }
    }

    /// <summary>
    /// Returns a brush for a specified element of the style.
    /// </summary>
    public Brush GetBrush(StyleColor styleColor)
    {
      int index = (int)styleColor;
      Brush br = brushes[index];
      // The brush is created only on first request and reused until the color changes; an empty
      // color yields null.
      if (br == null) {
        Color color = colors[index];
        if (!color.IsEmpty) {
          br = new SolidBrush(color);
          brushes[index] = br;
        }
      }
      return br;
    }

    #region IBrushProvider

    internal IBrushProvider CreateProvider(StyleColor styleColorIndex) {
      return new ColorBrushProvider(this, styleColorIndex);
    }

    private class ColorBrushProvider : IBrushProvider
    {
      StyleColorSet owner;
      StyleColor styleColorIndex;

      internal ColorBrushProvider(StyleColorSet owner, StyleColor styleColorIndex) {
        this.owner = owner;
        this.styleColorIndex = styleColorIndex;
      }

      #region IBrushProvider Members

      public bool DisposeBrushAfterUse
      {
        // The brush comes from the set's cache and is disposed by the set when the color changes
        // or is reset, so callers must not dispose it.
        get { return false; }
      }

      public Brush GetBrush(Rectangle rect)
      {
        return owner.GetBrush(styleColorIndex);
      }
      
      public Color GetBrushColor()
      {
        return owner[styleColorIndex];
      }

      #endregion
    }

    #endregion

    /// <summary>
    /// Array.Clear empties every color including slot 0, while cached brushes are disposed from
    /// slot 1 up; owner.Changed is not raised here.
    /// </summary>
    internal void ResetColors() {
      Array.Clear(colors, 0, styleColorCount);
      for (int i = 1; i < styleColorCount; i++) {
        Brush brush = brushes[i];
        if (brush != null) {
          brushes[i] = null;
          brush.Dispose();
        }
      }
    }
  }
}
