/*
 * Defines renderers for the GaldaTia grid: six fixed color schemes that only feed constant colors
 * to a gradient base renderer, and a flat renderer that paints caption cells itself. Each gradient
 * scheme hands sixteen colors, a border style and an opaque border color to its base in one
 * positional call. Gold, Silver and Dark go through ExtendedColorScheme, which forwards the same
 * arguments and adds corner-image overrides. The classes share no state.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The arguments bind by position, so moving one line changes which base slot receives that color.
/// </summary>
internal class BlueColorScheme : GradientGridRenderer
{
  /// <summary>
  /// The last argument wraps an int literal whose top byte is 0x00, which Color.FromArgb(int) reads
  /// as zero alpha; the outer FromArgb(0xFF, color) keeps the red, green and blue and sets alpha to
  /// 255, so the border color is opaque. Every scheme below uses the same pattern.
  /// </summary>
  public BlueColorScheme()
    : base(Color.FromArgb(0xA9, 0xC4, 0xE9),
           Color.FromArgb(0xEF, 0xEF, 0xF7),

           Color.FromArgb(0xF6, 0xFA, 0xFB),
           Color.FromArgb(0xD5, 0xDD, 0xEA),

           Color.FromArgb(0xFF, 0xD5, 0x8D),
           Color.FromArgb(0xF4, 0x9A, 0x42),

           Color.FromArgb(0xF9, 0xD9, 0x9F),
           Color.FromArgb(0xF1, 0xC2, 0x63),

           Color.FromArgb(0xE7, 0xEF, 0xF7),
           Color.FromArgb(0xF7, 0xC3, 0x5A),
           Color.FromArgb(0xFF, 0xD7, 0x8C),

           Color.FromArgb(0xB0, 0xCF, 0xF7),
           Color.FromArgb(0x9E, 0xB6, 0xCE),

           Color.FromArgb(0xF2, 0x95, 0x35),
           Color.FromArgb(0xF9, 0xFA, 0xFB),
           Color.FromArgb(0xD7, 0xDA, 0xE2),

           BorderStyle.FixedSingle,
           Color.FromArgb(0xFF, Color.FromArgb(0x00B3C7E1)))
  {
  }
}

/// <summary>
/// Shares its first four colors and its twelfth color with DarkGrayColorScheme.
/// </summary>
internal class GrayColorScheme : GradientGridRenderer
{
  public GrayColorScheme()
    : base(Color.FromArgb(0xC6, 0xC6, 0xC6),
           Color.FromArgb(0xEF, 0xEF, 0xF7),

           Color.FromArgb(0xF1, 0xF3, 0xF3),
           Color.FromArgb(0xCA, 0xCB, 0xCC),

           Color.FromArgb(0xD7, 0xD7, 0xD7),
           Color.FromArgb(0xAA, 0xAA, 0xAA),

           Color.FromArgb(0xFF, 0xCC, 0x99),
           Color.FromArgb(0xFF, 0x9E, 0x6E),

           Color.FromArgb(0xE7, 0xE7, 0xE7),
           Color.FromArgb(0xEF, 0x8A, 0x4A),
           Color.FromArgb(0xF7, 0xC7, 0x94),

           Color.FromArgb(0xC6, 0xC6, 0xC6),
           Color.FromArgb(0xC8, 0xC9, 0xCA),

           Color.FromArgb(0xD4, 0x76, 0x3D),
           Color.FromArgb(0xFD, 0xFD, 0xFD),
           Color.FromArgb(0xEF, 0xEF, 0xEF),

           BorderStyle.FixedSingle,
           Color.FromArgb(0xFF, Color.FromArgb(0x00A4A4A4)))
  {
  }
}

/// <summary>
/// Takes Gray's first four colors and Blue's slots five to eight, ten, eleven and fourteen, with
/// darker values in fifteen and sixteen.
/// </summary>
internal class DarkGrayColorScheme : GradientGridRenderer
{
  public DarkGrayColorScheme()
    : base(Color.FromArgb(0xC6, 0xC6, 0xC6),
           Color.FromArgb(0xEF, 0xEF, 0xF7),

           Color.FromArgb(0xF1, 0xF3, 0xF3),
           Color.FromArgb(0xCA, 0xCB, 0xCC),

           Color.FromArgb(0xFF, 0xD5, 0x8D),
           Color.FromArgb(0xF4, 0x9A, 0x42),

           Color.FromArgb(0xF9, 0xD9, 0x9F),
           Color.FromArgb(0xF1, 0xC2, 0x63),

           Color.FromArgb(0xEF, 0xEF, 0xEF),
           Color.FromArgb(0xF7, 0xC3, 0x5A),
           Color.FromArgb(0xFF, 0xD7, 0x8C),

           Color.FromArgb(0xC6, 0xC6, 0xC6),
           Color.FromArgb(0xB6, 0xB6, 0xB6),

           Color.FromArgb(0xF2, 0x95, 0x35),
           Color.FromArgb(0x7D, 0x7D, 0x7D),
           Color.FromArgb(0x67, 0x67, 0x67),

           BorderStyle.FixedSingle,
           Color.FromArgb(0xFF, Color.FromArgb(0x00898989)))
  {
  }
}

internal class FlatGridRenderer : C1.Win.GaldaTia.GridRenderer
{
  bool isXP;
  public FlatGridRenderer()
  {
    // True only on Win32NT with a major version of 6 or more; for example, version 5.1 gives false
    // and 6.1 gives true.
    isXP = System.Environment.OSVersion.Platform == System.PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6;
  }

  /// <summary>
  /// Acts only on caption cells; for any other cell type it returns without painting or changing
  /// e.DrawCellFlags.
  /// </summary>
  public override void OnDrawCell(C1.Win.GaldaTia.BaseGrid.Frame frame,
    C1.Win.GaldaTia.OwnerDrawCellEventArgs e,
    C1.Win.GaldaTia.GridRenderer.CellType cellType,
    bool fireEvents = false)
  {
    if (cellType == C1.Win.GaldaTia.GridRenderer.CellType.Caption)
    {
      // Draw background in user-specified color
      if (e.Style.BackgroundImage == null)
      {
        // The cell is filled with the back color only when no background image is set, so an image
        // is never painted over; the using block disposes the brush.
        using (SolidBrush brush = new SolidBrush(e.Style.BackColor))
        {
          e.Graphics.FillRectangle(brush, e.CellRect);
          // Background is ORed in only after the fill, so it marks only the cells this method
          // actually filled.
          e.DrawCellFlags |= C1.Win.GaldaTia.Styles.DrawCellFlags.Background;
        }
      }

      // Border is added for every caption cell, with or without an image, and the OR keeps any
      // bits already set.
      e.DrawCellFlags |= C1.Win.GaldaTia.Styles.DrawCellFlags.Border;
    }
  }

  public override BorderStyle BorderStyle
  {
    get
    {
      return BorderStyle.FixedSingle;
    }
  }

  public override bool DrawBorder(Graphics g, Rectangle rect)
  {
    // Returns false on every call and draws nothing with g or rect.
    return false;
  }
}

/// <summary>
/// Forwards all its arguments unchanged; it differs from GradientGridRenderer only in the two
/// corner-image overrides, which Gold, Silver and Dark inherit, while the three schemes above use
/// the base's own values.
/// </summary>
internal class ExtendedColorScheme : GradientGridRenderer
{
  public ExtendedColorScheme(Color color1, Color color2,
                             Color color3, Color color4,
                             Color color5, Color color6,
                             Color color7, Color color8,
                             Color color9, Color color10, Color color11,
                             Color color12, Color color13,
                             Color color14, Color color15, Color color16,
                             BorderStyle borderStyle,
                             Color borderColor)
    : base(color1, color2, color3, color4, color5, color6, color7, color8,
           color9, color10, color11, color12, color13, color14, color15, color16,
           borderStyle, borderColor)
  {
  }

  protected override int GetCornerImageSize()
  {
    // A fixed 10, the same for every instance whatever colors it was given.
    return 10;
  }

  protected override int GetCornerImageOffset()
  {
    return 3;
  }
}

/// <summary>
/// Unlike every other scheme here, its second color is black; its third and fourth, tenth and
/// eleventh, and fifteenth and sixteenth colors are pairwise equal.
/// </summary>
internal class GoldColorScheme : ExtendedColorScheme
{
  public GoldColorScheme()
    : base(Color.FromArgb(0xDA, 0xE7, 0xF4),
           Color.FromArgb(0x00, 0x00, 0x00),

           Color.FromArgb(0xDA, 0xE7, 0xF5),
           Color.FromArgb(0xDA, 0xE7, 0xF5),

           Color.FromArgb(0xFF, 0xE0, 0x72),
           Color.FromArgb(0xFF, 0xF9, 0xDA),

           Color.FromArgb(0xFF, 0xD3, 0x59),
           Color.FromArgb(0xFF, 0xEC, 0x6F),

           Color.FromArgb(0xDA, 0xE7, 0xF4),
           Color.FromArgb(0xFF, 0xEB, 0x91),
           Color.FromArgb(0xFF, 0xEB, 0x91),

           Color.FromArgb(0xB0, 0xCF, 0xF7),
           Color.FromArgb(0x9E, 0xB6, 0xCE),

           Color.FromArgb(0xF2, 0x95, 0x35),
           Color.FromArgb(0xA9, 0xBA, 0xD4),
           Color.FromArgb(0xA9, 0xBA, 0xD4),

           BorderStyle.FixedSingle,
           Color.FromArgb(0xFF, Color.FromArgb(0x00B3C7D1)))
  {
  }
}

/// <summary>
/// Reuses Gray's slots nine to fourteen and its border color, with Gold's values for slots five to
/// eight.
/// </summary>
internal class SilverColorScheme : ExtendedColorScheme
{
  public SilverColorScheme()
    : base(Color.FromArgb(0xDF, 0xE3, 0xE8),
           Color.FromArgb(0xEF, 0xEF, 0xF7),

           Color.FromArgb(0xDF, 0xE3, 0xE8),
           Color.FromArgb(0xDF, 0xE3, 0xE8),

           Color.FromArgb(0xFF, 0xE0, 0x72),
           Color.FromArgb(0xFF, 0xF9, 0xDA),

           Color.FromArgb(0xFF, 0xD3, 0x59),
           Color.FromArgb(0xFF, 0xEC, 0x6F),

           Color.FromArgb(0xE7, 0xE7, 0xE7),
           Color.FromArgb(0xEF, 0x8A, 0x4A),
           Color.FromArgb(0xF7, 0xC7, 0x94),

           Color.FromArgb(0xC6, 0xC6, 0xC6),
           Color.FromArgb(0xC8, 0xC9, 0xCA),

           Color.FromArgb(0xD4, 0x76, 0x3D),
           Color.FromArgb(0xBD, 0xC2, 0xC7),
           Color.FromArgb(0xBD, 0xC2, 0xC7),

           BorderStyle.FixedSingle,
           Color.FromArgb(0xFF, Color.FromArgb(0x00A4A4A4)))
  {
  }
}

/// <summary>
/// Shares Gold's slots five to eight and ten; its first, third, fourth and ninth colors are
/// equal-channel grays, and its border color matches DarkGrayColorScheme's.
/// </summary>
internal class DarkColorScheme : ExtendedColorScheme
{
  public DarkColorScheme()
    : base(Color.FromArgb(0x80, 0x80, 0x80),
           Color.FromArgb(0xEF, 0xEF, 0xF7),

           Color.FromArgb(0x70, 0x70, 0x70),
           Color.FromArgb(0x70, 0x70, 0x70),

           Color.FromArgb(0xFF, 0xE0, 0x72),
           Color.FromArgb(0xFF, 0xF9, 0xDA),

           Color.FromArgb(0xFF, 0xD3, 0x59),
           Color.FromArgb(0xFF, 0xEC, 0x6F),

           Color.FromArgb(0x80, 0x80, 0x80),
           Color.FromArgb(0xFF, 0xEB, 0x91),
           Color.FromArgb(0xFF, 0xDC, 0x60),

           Color.FromArgb(0x44, 0x44, 0x44),
           Color.FromArgb(0x44, 0x44, 0x44),

           Color.FromArgb(0xC2, 0x8A, 0x2E),
           Color.FromArgb(0x48, 0x48, 0x48),
           Color.FromArgb(0x48, 0x48, 0x48),

           BorderStyle.FixedSingle,
           Color.FromArgb(0xFF, Color.FromArgb(0x00898989)))
  {
  }
}
