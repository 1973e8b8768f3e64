/*
 * Copies theme values from a ButtonThemeApplier into a chart's own defaults and sub-styles, and
 * restores the built-in defaults. For each property it records whether the user has set it, writes
 * the theme value or built-in default into the default or backing field, and calls the matching
 * Reset method only when the user had not set it. Theme keys are a path prefix plus the property
 * name, such as ChartStylePath + "Font". The base class covers font, colors, palette and the plot,
 * selection, header, footer and legend styles. The derived class adds the X and Y axis styles.
 * Each apply or reset is bracketed by BeginUpdate and EndUpdate.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Chart;

// Code sharing between C1FlexPie and C1FlexChart
#region Style operations
internal class StyleSerializerBase
{
    #region Constants
    /// <summary>
    /// Backslash-separated prefixes for theme keys. A property name such as "StrokeColor" is
    /// appended to form the full key.
    /// </summary>
    protected const string RootPath = "C1Chart\\FlexChart\\";

    protected const string StylesPath = "C1Chart\\FlexChart\\Styles\\";
    protected const string ChartStylePath = "C1Chart\\FlexChart\\Styles\\Chart\\";
    protected const string PlotStylePath = "C1Chart\\FlexChart\\Styles\\Plot\\";
    protected const string SelectionStylePath = "C1Chart\\FlexChart\\Styles\\Selection\\";
    protected const string SelectionStyleFallbackPath = "C1Chart\\FlexChart\\Styles\\Selection\\";
    protected const string SelectionBorderStylePath = "C1Chart\\FlexChart\\Styles\\Selection\\Border\\";
    protected const string HeaderStylePath = "C1Chart\\FlexChart\\Styles\\Header\\";
    protected const string HeaderBorderStylePath = "C1Chart\\FlexChart\\Styles\\Header\\Border\\";
    protected const string FooterStylePath = "C1Chart\\FlexChart\\Styles\\Footer\\";
    protected const string FooterBorderStylePath = "C1Chart\\FlexChart\\Styles\\Footer\\Border\\";
    protected const string LegendStylePath = "C1Chart\\FlexChart\\Styles\\Legend\\";
    protected const string LegendBorderStylePath = "C1Chart\\FlexChart\\Styles\\Legend\\Border\\";
    #endregion

    #region Apply/Reset operations
    internal void ApplyFlexChartBaseStyles(ButtonThemeApplier coll, FlexChartBase owner)
    {
        owner.BeginUpdate();
        // The check is captured before the default is replaced, so it describes the state before
        // the theme is applied.
        bool hasSerializedFont = owner.ShouldSerializeFont();
        // A missing key gives a null default font, and the color lookups below fall back to
        // Color.Empty.
        owner.defaultFont = coll.GetFont(ChartStylePath + "Font", null);
        if (!hasSerializedFont) owner.Font = owner.defaultFont;

        bool hasSerializedBackColor = owner.ShouldSerializeBackColor();
        owner.defaultBackColor = coll.GetColor(ChartStylePath + "BackColor", Color.Empty);
        if (!hasSerializedBackColor) owner.BackColor = owner.defaultBackColor;

        bool hasSerializedForeColor = owner.ShouldSerializeForeColor();
        owner.defaultForeColor = coll.GetColor(ChartStylePath + "ForeColor", Color.Empty);
        if (!hasSerializedForeColor) owner.ForeColor = owner.defaultForeColor;

        bool hasSerializedPalette = owner.ShouldSerializePalette();
        // Without a theme palette the default is Palette.Standard.
        owner.DefaultPalette = coll.GetEnum<C1.Chart.Palette>(ChartStylePath + "Palette", C1.Chart.Palette.Standard);
        if (!hasSerializedPalette) owner.ResetPalette();


        LoadChartStyle(coll, owner.PlotStyle, PlotStylePath);
        LoadChartStyle(coll, owner.SelectionStyle, SelectionStylePath);
        // The header loads from its own theme keys.
        LoadChartStyle(coll, owner.Header.Style, HeaderStylePath);
        LoadChartStyle(coll, owner.Header.BorderStyle, HeaderBorderStylePath);
        LoadChartStyle(coll, owner.Footer.Style, FooterStylePath);
        LoadChartStyle(coll, owner.Footer.BorderStyle, FooterBorderStylePath);
        LoadChartStyle(coll, owner.Legend.Style, LegendStylePath);
        LoadChartStyle(coll, owner.Legend.BorderStyle, LegendBorderStylePath);

        owner.EndUpdate();
    }
    /// <summary>
    /// Theme values go into the style's backing fields, with the ChartStyle defaults as fallbacks.
    /// Each ShouldSerialize check runs before its field is overwritten.
    /// </summary>
    protected static void LoadChartStyle(ButtonThemeApplier coll, ChartStyle style, string prefix)
    {
        bool hasSerializedStrokeColor = style.ShouldSerializeStrokeColor();
        style._stroke = coll.GetColor(prefix + "StrokeColor", ChartStyle.DefaultStroke);
        if (!hasSerializedStrokeColor) style.ResetStrokeColor();

        bool hasSerializedFillColor = style.ShouldSerializeFillColor();
        style._fill = coll.GetColor(prefix + "FillColor", ChartStyle.DefaultFill);
        if (!hasSerializedFillColor) style.ResetFillColor();

        bool hasSerializedStrokeWidth = style.ShouldSerializeStrokeWidth();
        style._strokeWidth = (float)coll.GetDouble(prefix + "StrokeWidth", ChartStyle.DefaultStrokeWidth);
        if (!hasSerializedStrokeWidth) style.ResetStrokeWidth();

        bool hasSerializedVerticalText = style.ShouldSerializeVerticalText();
        style._verticalText = coll.GetBool(prefix + "VerticalText", ChartStyle.DefaultVerticalText);
        if (!hasSerializedVerticalText) style.ResetVerticalText();

        bool hasSerializedFont = style.ShouldSerializeFont();
        style._font = coll.GetFont(prefix + "Font", ChartStyle.DefaultFont);
        if (!hasSerializedFont) style.ResetFont();
    }

    internal void ResetFlexChartBaseStyles(FlexChartBase owner)
    {
        owner.BeginUpdate();
        // Only properties the user did not set are reset, and the stored theme defaults are
        // cleared afterward.
        if (!owner.ShouldSerializeFont()) owner.ResetFont();
        owner.defaultFont = null;

        if (!owner.ShouldSerializeBackColor()) owner.ResetBackColor();
        owner.defaultBackColor = Color.Empty;

        if (!owner.ShouldSerializeForeColor()) owner.ResetForeColor();
        owner.defaultForeColor = Color.Empty;

        // A user-set palette keeps both its value and the current default palette.
        if (!owner.ShouldSerializePalette()) { owner.DefaultPalette = C1.Chart.Palette.Standard; owner.ResetPalette(); }

        ResetChartStyle(owner.PlotStyle);

        ResetChartStyle(owner.SelectionStyle);

        ResetChartStyle(owner.Header.Style);
        ResetChartStyle(owner.Header.BorderStyle);

        ResetChartStyle(owner.Footer.Style);
        ResetChartStyle(owner.Footer.BorderStyle);


        ResetChartStyle(owner.Legend.Style);
        ResetChartStyle(owner.Legend.BorderStyle);

        owner.EndUpdate();
    }

    protected static void ResetChartStyle(ChartStyle style)
    {
        // Each property the user did not set gets its built-in ChartStyle default written back
        // before its Reset call.
        if (!style.ShouldSerializeStrokeColor()) { style._stroke = ChartStyle.DefaultStroke; style.ResetStrokeColor(); }

        if (!style.ShouldSerializeFillColor()) { style._fill = ChartStyle.DefaultFill; style.ResetFillColor(); }

        if (!style.ShouldSerializeStrokeWidth()) { style._strokeWidth = ChartStyle.DefaultStrokeWidth; style.ResetStrokeWidth(); }

        if (!style.ShouldSerializeVerticalText()) { style._verticalText = ChartStyle.DefaultVerticalText; style.ResetVerticalText(); }

        if (!style.ShouldSerializeFont()) { style._font = ChartStyle.DefaultFont; style.ResetFont(); }
    }
    #endregion
}
#endregion

#region Axis style operations
/// <summary>
/// Axis keys add a sub-path to the axis prefix. Example: the X axis title stroke color is read from
/// axisX + "Title\\" + "StrokeColor".
/// </summary>
internal class FlexChartStyleSerializer : StyleSerializerBase
{
    #region Constants
    private const string axisX = "C1Chart\\FlexChart\\Styles\\AxisX\\";
    private const string axisY = "C1Chart\\FlexChart\\Styles\\AxisY\\";

    private const string baseStyle = "Base\\";
    private const string group = "Group\\";
    private const string title = "Title\\";
    private const string majorGrid = "MajorGrid\\";
    private const string minorGrid = "MinorGrid\\";
    #endregion

    internal void ApplyFlexChartStyles(ButtonThemeApplier coll, FlexChart owner)
    {
        owner.BeginUpdate();
        // The base call brackets its own update inside this one before the axes are loaded.
        base.ApplyFlexChartBaseStyles(coll, owner);
        LoadAxisStyle(coll, owner.AxisX, axisX);
        LoadAxisStyle(coll, owner.AxisY, axisY);
        owner.EndUpdate();
    }

    private static void LoadAxisStyle(ButtonThemeApplier coll, Axis axis, string prefix)
    {
        //line
        bool hasSerializedTickLength = axis.ShouldSerializeTickLength();
        // A missing key falls back to Axis.DefaultTickLength, and a tick length the user set is
        // kept.
        axis._tickLength = coll.GetInt(prefix + "TickLength", Axis.DefaultTickLength);
        if (!hasSerializedTickLength) axis.ResetTickLength();

        //style
        LoadChartStyle(coll, axis.Style, prefix + baseStyle);

        //group
        LoadChartStyle(coll, axis.GroupStyle, prefix + group);

        //title
        LoadChartStyle(coll, axis.TitleStyle, prefix + title);

        //grid
        LoadChartStyle(coll, axis.MajorGridStyle, prefix + majorGrid);
        LoadChartStyle(coll, axis.MinorGridStyle, prefix + minorGrid);

    }

    internal void ResetFlexChartStyles(FlexChart owner)
    {
        owner.BeginUpdate();
        // This runs the base reset first, then restores the axis tick lengths and sub-styles.
        base.ResetFlexChartBaseStyles(owner);
        ResetAxisStyle(owner.AxisX);
        ResetAxisStyle(owner.AxisY);
        owner.EndUpdate();
    }

    private static void ResetAxisStyle(Axis axis)
    {
        //line
        if (!axis.ShouldSerializeTickLength()) { axis._tickLength = Axis.DefaultTickLength; axis.ResetTickLength(); }

        //style
        ResetChartStyle(axis.Style);
        ResetChartStyle(axis.GroupStyle);

        //title
        ResetChartStyle(axis.TitleStyle);

        //grid
        ResetChartStyle(axis.MajorGridStyle);
        ResetChartStyle(axis.MinorGridStyle);


    }

}
#endregion
