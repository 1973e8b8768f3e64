/*
 * Holds, per StyleBrush value, one of three brush sources for a ribbon style: an explicit color, a
 * caller-supplied brush, or a ThemeBrush description, plus a cache of realized brushes. The
 * setters replace the slot's other settings, dispose any cached brush and notify the owning
 * RibbonStyle through Changed. BrushProvider objects read the slots lazily through the internal
 * accessors. They create and cache a brush on first use, except for gradient theme brushes, which
 * are built on each call for the requested rectangle.
 */
using System;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Provides access to the brushes of a <see cref="RibbonStyle"/>.
  /// To change the settings for a style, access the style's <see cref="RibbonStyle.BrushSet"/> property.
  /// For more information, see <see cref="RibbonStyle.BrushSet"/>.
  /// </summary>
  public class StyleBrushSet
  {
    static StyleBrushSet() {
      styleBrushNames = Enum.GetNames(typeof(StyleBrush));
      styleBrushCount = styleBrushNames.Length;
    }

    #region Indexing
    static string[] styleBrushNames;
    static int styleBrushCount;

    /// <summary>
    /// Matches names case-insensitively starting at position 1, so the first enum name never
    /// matches; a miss or an empty name yields index 0 and false.
    /// </summary>
    static bool FindName(string name, out int index) {
      if (!string.IsNullOrEmpty(name)) {
        for (int i = 1; i < styleBrushCount; i++) {
          if (name.Equals(styleBrushNames[i], StringComparison.OrdinalIgnoreCase)) {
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
    ThemeBrush[] brushInfos;
    /// <summary>
    /// Brushes cached here are disposed when SetColor, SetBrush, SetSource or Reset replaces the
    /// slot.
    /// </summary>
    Brush[] brushes;

    internal StyleBrushSet(RibbonStyle parent) {
      owner = parent;
      colors = new Color[styleBrushCount];
      brushInfos = new ThemeBrush[styleBrushCount];
      brushes = new Brush[styleBrushCount];
    }

    internal IBrushProvider CreateProvider(StyleBrush index) {
      return new BrushProvider(this, index);
    }
    internal IBrushProvider CreateProvider(StyleBrush index, Rectangle layoutRect) {
      return new BrushProvider(this, index, layoutRect);
    }

    /// <summary>
    /// Sets the <see cref="Color"/> of the specified style brush.
    /// </summary>
    public void SetColor(StyleBrush styleBrush, Color color) {
      int index = (int)styleBrush;
      // Index 0 is never written, and an unchanged color returns early without disposing the
      // cached brush or raising Changed.
      if (colors[index] != color && index > 0) {
        colors[index] = color;
        // Clearing the theme source and the cached brush makes the provider rebuild a SolidBrush
        // from the new color on next use.
        brushInfos[index] = null;
        Brush br = brushes[index];
        if (br != null) {
          brushes[index] = null;
          br.Dispose();
        }
        owner.Changed();
      }
    }

    /// <summary>
    /// Gets the <see cref="Color"/> of the specified style brush.
    /// </summary>
    public Color GetColor(StyleBrush styleBrush) {
      return colors[(int)styleBrush];
    }

    /// <summary>
    /// Sets the <see cref="Brush"/> of the specified style brush. 
    /// If the brush is a <see cref="SolidBrush"/>, its <b>Color</b> is also saved.
    /// </summary>
    public void SetBrush(StyleBrush styleBrush, Brush brush) {
      int index = (int)styleBrush;
      Brush old;
      // The passed brush becomes the cached brush and is disposed by this set when the slot is
      // next replaced or reset.
      if ((old = brushes[index]) != brush && index > 0) {
        var asSolid = brush as SolidBrush;
        // A non-solid brush leaves the color empty, so GetColor reports Color.Empty for that slot.
        colors[index] = asSolid != null ? asSolid.Color : Color.Empty;
        brushInfos[index] = null;
        brushes[index] = brush;
        if (old != null)
          old.Dispose();
        owner.Changed();
      }
    }

    internal void SetSource(StyleBrush styleBrush, ThemeBrush source) {
      int index = (int)styleBrush;
      // Unlike SetColor and SetBrush, no index 0 check is made here; emptying the color lets the
      // provider fall through to this source.
      if (!ThemeBrush.AreEqual(brushInfos[index], source)) {
        colors[index] = Color.Empty;
        Brush old;
        if ((old = brushes[index]) != null) {
          brushes[index] = null;
          old.Dispose();
        }
        brushInfos[index] = source;
        owner.Changed();
      }
    }

    internal Color GetColor(int index) {
      return colors[index];
    }
    internal ThemeBrush GetSource(int index) {
      return brushInfos[index];
    }
    internal Brush GetBrushAt(int index) {
      return brushes[index];
    }
    internal void SetBrushAt(int index, Brush value) {
      brushes[index] = value;
    }

    /// <summary>
    /// Clears every slot from 1 upward without calling owner.Changed.
    /// </summary>
    internal void Reset() {
      for (int i = 1; i < styleBrushCount; i++) {
        colors[i] = Color.Empty;

        brushInfos[i] = null;

        Brush brush = brushes[i];
        if (brush != null) {
          brushes[i] = null;
          brush.Dispose();
        }
      }
    }

    #region IBrushProvider

    private class BrushProvider : IBrushProvider
    {
      StyleBrushSet owner;
      Rectangle layoutRect;
      int index;

      internal BrushProvider(StyleBrushSet owner, StyleBrush styleBrushIndex) {
        this.owner = owner;
        this.index = (int)styleBrushIndex;
      }

      internal BrushProvider(StyleBrushSet owner, StyleBrush styleBrushIndex, Rectangle layoutRect) {
        this.owner = owner;
        this.index = (int)styleBrushIndex;
        this.layoutRect = layoutRect;
      }

      #region IBrushProvider Members

      /// <summary>
      /// True only for gradient sources, because GetBrush builds those per call and does not cache
      /// them; all other brushes stay owned by the set.
      /// </summary>
      public bool DisposeBrushAfterUse
      {
        get
        {
          ThemeBrush info = owner.GetSource(index);
          return (info != null && info.IsGradient());
        }
      }

      public Brush GetBrush(Rectangle rect)
      {

        // Lookup order is the cached brush, then the color (a SolidBrush created and cached), then
        // the theme source; null is returned when none is set.
        Brush br = owner.GetBrushAt(index);
        if (br != null) {
          return br;
        }

        Color color = owner.GetColor(index);
        if (!color.IsEmpty) {
          br = new SolidBrush(color);
          owner.SetBrushAt(index, br);
          return br;
        }

        ThemeBrush info = owner.GetSource(index);
        if (info != null) {
          if (!info.IsGradient()) {
            br = info.CreateBrush(Rectangle.Empty);
            owner.SetBrushAt(index, br);
            return br;
          } else {
            // A provider created with a layout rectangle of positive width sizes the gradient to
            // it instead of the paint rectangle; the result is grown one pixel on each side, e.g.
            // (10,10,100,20) becomes (9,9,102,22).
            Rectangle layoutRect = this.layoutRect;
            if (layoutRect.Width > 0)
              rect = layoutRect;
            rect.Inflate(1, 1);
            return info.CreateBrush(rect);
          }
        }
        return null;
      }

      public Color GetBrushColor()
      {
        // Prefers the explicit color, then the color of a solid theme source; gradient or absent
        // sources give Color.Empty.
        Color color = owner.GetColor(index);
        if (!color.IsEmpty) {
          return color;
        }
        ThemeSolidBrush solidBrush = owner.GetSource(index) as ThemeSolidBrush;
        if (solidBrush != null) {
          return solidBrush.Color;
        } else {
          return Color.Empty;
        }
      }

      #endregion
    }

    #endregion

  }
}
