using System.Collections.Generic;
using System.Drawing;

// Colour settings of the theme palette (ThemePalette), one class per kind of element; the palette
// loads them in its Load...Theme methods and the renderers read them.

internal class GeneralSettings
{
}

internal class BaseStyleSettings
{
}

internal class MenuItemStyleSettings
{
}

/// <summary>
/// Header colours. Every gradient field starts as its own empty ColorGradient, so renderers never
/// meet a null. Plain Color fields stay Color.Empty until a theme sets them.
/// </summary>
internal class HeaderStyleSettings
{
    public ColorGradient BackGradient = new ColorGradient();
    public ColorGradient BorderGradient = new ColorGradient();
    public ColorGradient HotGradient = new ColorGradient();
    public ColorGradient PressedGradient = new ColorGradient();
    public ColorGradient SortArrowGradient = new ColorGradient();
    public Color GridLineColor;
    public Color TextColor;
}

internal class ControlStyleSettings
{
    public Color BackColor;
    public Color DisabledBackColor;
    public Color HighlightColor;
    public Color HotBackColor;
    public Color ShadowColor;
    public ColorGradient BackGradient = new ColorGradient();
    public ColorGradient BorderGradient = new ColorGradient();
    public ColorGradient DisabledGradient = new ColorGradient();
    public ColorGradient FocusGradient = new ColorGradient();
    public ColorGradient HotGradient = new ColorGradient();
    public ColorGradient PressedGradient = new ColorGradient();
    /// <summary>
    /// Both stop lists start empty. A theme that defines no stops leaves them with zero entries.
    /// </summary>
    public List<ColorStop> ButtonStops = new List<ColorStop>();
    public List<ColorStop> PressedButtonStops = new List<ColorStop>();
}

internal class ToolStripItemSettings
{
    public Color BorderColor;
    public Color HighlightColor;
    public ColorGradient BorderGradient = new ColorGradient();
    public ColorGradient BottomGlow = new ColorGradient();
    public ColorGradient BottomGradient = new ColorGradient();
    public ColorGradient InnerBorderGradient = new ColorGradient();
    public ColorGradient InnerGradient = new ColorGradient();
    public ColorGradient TopGlow = new ColorGradient();
    public ColorGradient TopGradient = new ColorGradient();
}

/// <summary>
/// One ToolStripItemSettings per item state. Each is a separate instance, so changing one state
/// never changes another.
/// </summary>
internal class ToolStripStyleSettings
{
    public ToolStripItemSettings NormalItem = new ToolStripItemSettings();
    public ToolStripItemSettings HotItem = new ToolStripItemSettings();
    public ToolStripItemSettings PressedItem = new ToolStripItemSettings();
}

internal class DropDownButtonSettings
{
    public ColorGradient BackGradient = new ColorGradient();
    public ColorGradient BorderGradient = new ColorGradient();
    public Color HighlightColor;
    public Color InnerBorderColor;
    public Color ShadowColor;
}

internal class DropDownStyleSettings
{
    public DropDownButtonSettings NormalButton = new DropDownButtonSettings();
    public DropDownButtonSettings HotButton = new DropDownButtonSettings();
    public DropDownButtonSettings PressedButton = new DropDownButtonSettings();
}

internal class CheckBoxStateSettings
{
    public ColorGradient BackGradient = new ColorGradient();
    public ColorGradient BorderGradient = new ColorGradient();
    public Color BorderColor;
    public Color InnerColor;
    public Color TextColor;
}

internal class CheckBoxStyleSettings
{
    public CheckBoxStateSettings Normal = new CheckBoxStateSettings();
    public CheckBoxStateSettings Hot = new CheckBoxStateSettings();
    public CheckBoxStateSettings Pressed = new CheckBoxStateSettings();
    public ColorGradient CheckGradient = new ColorGradient();
    public ColorGradient CheckBorderGradient = new ColorGradient();
    public Color CheckMarkColor;
}

/// <summary>
/// A solid theme brush read from a theme's brush string (a colour name or #RRGGBB / #AARRGGBB).
/// </summary>
internal class ThemeStyle
{
    public Color Color;

    /// <summary>
    /// Returns false, with style null, for anything ColorTranslator.FromHtml cannot read. A null
    /// string also ends here: s.Trim() throws and the catch turns that into false.
    /// </summary>
    public static bool TryParse(string s, out ThemeStyle style)
    {
        style = null;
        try
        {
            Color c = ColorTranslator.FromHtml(s.Trim());
            // An empty Color counts as a failure, so a returned style always carries a non-empty
            // colour.
            if (c.IsEmpty)
                return false;
            style = new ThemeStyle { Color = c };
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
