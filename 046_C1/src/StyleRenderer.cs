/*
 * Paints theme elements from a ThemePalette, using PaintHelper for the drawing. State frames and
 * colours are looked up in PanelTable by StyleFlags, and buttons and glyphs in SchemeTable by
 * OptionFlags. Changing Stage reloads the palette's blue, silver or graphite theme. A lookup that
 * does not yield the expected set type draws nothing or returns Color.Empty.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

internal class StyleRenderer
{
	private ThemePalette palette = new ThemePalette();

	/// <summary>
	/// No theme loader runs from this initialiser, and setting Stage to Graphite while it is still
	/// Graphite does nothing.
	/// </summary>
	private ViewState stage = ViewState.Graphite;

	public ThemePalette Registry
	{
		get
		{
			return palette;
		}
		// Replacing the palette does not apply the current Stage to it.
		set
		{
			palette = value;
		}
	}

	public ViewState Stage
	{
		get
		{
			return stage;
		}
		set
		{
			if (value != stage)
			{
				stage = value;
				ApplyStage();
			}
		}
	}

    /// <summary>
    /// Values other than the three named ones leave the palette as it is.
    /// </summary>
    private void ApplyStage()
    {
        switch (stage)
        {
            case ViewState.Blue:
                Registry.LoadBlueTheme();
                break;
            case ViewState.Silver:
                Registry.LoadSilverTheme();
                break;
            case ViewState.Graphite:
                Registry.LoadGraphiteTheme();
                break;
        }
    }

    public void PaintState(Graphics a, Rectangle b, StyleFlags c)
    {
        if (!(Registry.PanelTable[c] is ColorSet colorSet))
        {
            return;
        }

        PaintHelper.DrawFlatBorder(a, b, colorSet);
    }

    public Color GetStateColor(StyleFlags a)
    {
        if (!(Registry.PanelTable[a] is ColorSet colorSet))
        {
            return Color.Empty;
        }

        return colorSet.LightColor;
    }

    /// <summary>
    /// Draws the button with radius 0, which gives square borders, then the glyph through
    /// PaintElementGlyph with c true.
    /// </summary>
    public void PaintElement(Graphics a, Rectangle b, OptionFlags c)
    {
        if (!(palette.SchemeTable[c] is ThemeGradientSet gradientSet))
        {
            return;
        }

        PaintHelper.DrawButton(a, b, 0, gradientSet);
        PaintElementGlyph(a, b, true, c);
    }

    /// <summary>
    /// Uses corner radius 3.
    /// </summary>
    public void PaintElementDefault(Graphics a, Rectangle b, OptionFlags c)
    {
        PaintElementWithMode(a, b, 3, c);
    }

    public void PaintElementWithMode(Graphics a, Rectangle b, int c, OptionFlags d)
    {
        if (!(palette.SchemeTable[d] is ThemeGradientSet gradientSet))
        {
            return;
        }

        PaintHelper.DrawButton(a, b, c, gradientSet);
    }

    /// <summary>
    /// c true paints DrawUpArrow and false paints DrawDownArrow; both calls pass true, so the
    /// DisabledColor pixels are always added.
    /// </summary>
    public void PaintElementGlyph(Graphics a, Rectangle b, bool c, OptionFlags d)
    {
        if (!(palette.SchemeTable[d] is ThemeGradientSet gradientSet))
        {
            return;
        }

        if (c)
        {
            PaintHelper.DrawUpArrow(a, b, true, gradientSet);
        }
        else
        {
            PaintHelper.DrawDownArrow(a, b, true, gradientSet);
        }
    }
}
