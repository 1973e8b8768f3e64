/*
 * Caches a System.Drawing brush built from a ThemeBrush description, and reads such descriptions
 * from theme data. Callers assign Settings (or ForeignBrush) and then call GetBrush with the paint
 * bounds. The cache rebuilds only after it has been invalidated, or when a gradient is asked for
 * with different bounds, because a gradient depends on its rectangle. Brushes the cache creates
 * are disposed when they are replaced and on Dispose or finalization; a brush supplied through
 * ForeignBrush is handed back but never disposed here. The static Read methods pick the legacy key
 * layout or the background-brush reader according to the reader's format version.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using C1.Win.C1Themes.Shared;

internal class GradientBrushCache : IDisposable
{
    private const string BackColorKey = "BackColor";
    private const string GradientModeKey = "GradientMode";
    private const string BackColor2Key = "BackColor2";
    private const string BlendKey = "Blend";
    private const string InterpolationColorsKey = "InterpolationColors";
    private const string GradientCenterKey = "GradientCenter";
    private const string GammaCorrectionKey = "GammaCorrection";
    private const string BackImageKey = "BackImage";
    private const string BackImageAlignmentKey = "BackImageAlignment";
    private const string BackImageScalingKey = "BackImageScaling";

    /// <summary>
    /// The description the brush is built from. When it is null, GetBrush returns whatever m_brush
    /// holds: nothing, or a foreign brush.
    /// </summary>
    private ThemeBrush m_settings;
    private Rectangle m_bounds;
    private Brush m_brush;
    /// <summary>
    /// True once m_brush matches m_settings; assigning new non-null settings clears it so the next
    /// GetBrush builds a brush.
    /// </summary>
    private bool m_valid;
    /// <summary>
    /// True when m_brush belongs to the caller and must not be disposed by this cache.
    /// </summary>
    private bool m_foreign;

    ~GradientBrushCache()
    {
        this.ReleaseBrush();
    }
    /// <summary>
    /// Disposes the brush only if this cache created it. For a foreign brush it just drops the
    /// reference and clears the flag, so later brushes are owned again.
    /// </summary>
    private void ReleaseBrush()
    {
        if (m_brush != null)
        {
            if (!m_foreign)
                m_brush.Dispose();
            else
                m_foreign = false;
            m_brush = null;
        }
    }
    public void Dispose()
    {
        this.ReleaseBrush();
    }
    /// <summary>
    /// Example: solid settings build one brush on the first call and reuse it for any later bounds.
    /// A gradient built for 0,0,100,20 is disposed and rebuilt when 0,0,120,20 is asked for.
    /// </summary>
    public Brush GetBrush(Rectangle bounds)
    {
        if (m_valid)
        {
            if (m_settings == null || !m_settings.IsGradient() || m_bounds == bounds)
                return m_brush;
        }
        this.ReleaseBrush();
        if (m_settings == null)
            m_brush = null;
        else
            m_brush = m_settings.CreateBrush(bounds);
        m_bounds = bounds;
        m_valid = true;
        return m_brush;
    }
    public Brush GetBrushAt(int x, int y, int width, int height)
    {
        return this.GetBrush(new Rectangle(x, y, width, height));
    }
    public ThemeBrush Settings
    {
        get { return m_settings; }
        // Assigning an equal description does nothing and keeps the built brush. A different one
        // releases the current brush and leaves the cache invalid, so the next GetBrush builds
        // anew. Null is the exception: it counts as valid with no brush.
        set
        {
            if (ThemeBrush.AreEqual(m_settings, value))
                return;
            this.ReleaseBrush();
            m_settings = value;
            m_valid = m_settings == null;
            m_foreign = false;
        }
    }
    /// <summary>
    /// Returns the caller-supplied brush, or null when the cached brush was built here.
    /// </summary>
    public Brush ForeignBrush
    {
        get
        {
            if (m_foreign)
                return m_brush;
            return null;
        }
        set
        {
            if (value == null)
                throw new ArgumentNullException("Foreign brush cannot be null");
            // Going through the Settings setter clears any description, so GetBrush will not
            // rebuild over the foreign brush. From then on it is returned for every bounds until
            // Settings is assigned again.
            this.Settings = null;
            m_brush = value;
            m_foreign = true;
            m_valid = true;
        }
    }
    /// <summary>
    /// Fallback for non-gradient data. BackColor wins; otherwise the first interpolation colour is
    /// used, e.g. [Red, Blue] gives solid Red. An empty or missing list gives null.
    /// </summary>
    private static ThemeBrush ReadSolidBrush(ThemeValueReader reader, string path)
    {
        if (reader.HasValue(path + BackColorKey))
            return new ThemeSolidBrush() { Color = reader.GetColor(path + BackColorKey) };
        if (reader.HasValue(path + InterpolationColorsKey))
        {
            ColorBlend colors = reader.GetColorBlend(path + InterpolationColorsKey);
            if (colors != null && colors.Colors.Length != 0)
                return new ThemeSolidBrush() { Color = colors.Colors[0] };
            return null;
        }
        return null;
    }
    /// <summary>
    /// Reads the pre-1.1 layout, where one brush is spread over sibling keys under path. A hidden
    /// or None GradientMode means a solid brush. Otherwise visible interpolation colours take
    /// precedence, then a BackColor/BackColor2 pair, then the first and last interpolation colours;
    /// with none of these the result is null.
    /// </summary>
    private static ThemeBrush ReadLegacyBrush(ThemeValueReader reader, string path)
    {
        // Key names are appended directly to the path, so it must end in a backslash.
        if (!path.EndsWith("\\"))
            path += "\\";
        if (reader.IsHidden(path + GradientModeKey))
            return ReadSolidBrush(reader, path);
        GradientMode mode = reader.GetEnum<GradientMode>(path + GradientModeKey, GradientMode.None);
        if (mode == GradientMode.None)
            return ReadSolidBrush(reader, path);
        Blend blend;
        Color color1, color2;
        ColorBlend colors = reader.GetColorBlend(path + InterpolationColorsKey, (ColorBlend)null);
        bool gammaCorrection;
        float angle;
        // Radial mode becomes a path gradient; every other mode becomes a linear gradient at the
        // angle given by GradientConverter.ToAngle.
        if (mode == GradientMode.Radial)
        {
            Point center;
            if (colors != null && !reader.IsHidden(path + InterpolationColorsKey))
            {
                // The centre defaults to 50,50 when the key is absent.
                center = reader.GetPoint(path + GradientCenterKey, new Point(50, 50));
                PathGradientInterpolationBrush interpolationBrush = new PathGradientInterpolationBrush() { Center = colors };
                ((ThemePathGradientBrush)interpolationBrush).Center = center;
                return interpolationBrush;
            }
            if (reader.HasValue(path + BackColorKey) && reader.HasValue(path + BackColor2Key))
            {
                color1 = reader.GetColor(path + BackColorKey);
                color2 = reader.GetColor(path + BackColor2Key);
            }
            else
            {
                if (colors == null)
                    return null;
                // Example: interpolation colours Red, Green, Blue give Red at the centre and Blue
                // around it; Green is dropped.
                color1 = colors.Colors[0];
                color2 = colors.Colors[colors.Colors.Length - 1];
            }
            blend = reader.GetBlend(path + BlendKey, (Blend)null);
            center = reader.GetPoint(path + GradientCenterKey, new Point(50, 50));
            PathGradientBlendBrush blendBrush = new PathGradientBlendBrush() { Center = color1, SurroundColor = color2 };
            ((ThemePathGradientBrush)blendBrush).Center = center;
            blendBrush.Blend = blend;
            return blendBrush;
        }
        if (colors != null && !reader.IsHidden(path + InterpolationColorsKey))
        {
            angle = GradientConverter.ToAngle(mode);
            // Gamma correction defaults to on when the key is absent.
            gammaCorrection = reader.GetBool(path + GammaCorrectionKey, true);
            ThemeMultiColorLinearBrush multiColorBrush = new ThemeMultiColorLinearBrush() { Angle = angle };
            ((ThemeLinearGradientBrush)multiColorBrush).GammaCorrection = gammaCorrection;
            multiColorBrush.GammaCorrection = colors;
            return multiColorBrush;
        }
        if (reader.HasValue(path + BackColorKey) && reader.HasValue(path + BackColor2Key))
        {
            color1 = reader.GetColor(path + BackColorKey);
            color2 = reader.GetColor(path + BackColor2Key);
        }
        else
        {
            if (colors == null)
                return null;
            color1 = colors.Colors[0];
            color2 = colors.Colors[colors.Colors.Length - 1];
        }
        blend = reader.GetBlend(path + BlendKey, (Blend)null);
        angle = GradientConverter.ToAngle(mode);
        gammaCorrection = reader.GetBool(path + GammaCorrectionKey, true);
        ThemeTwoColorLinearBrush twoColorBrush = new ThemeTwoColorLinearBrush();
        ((ThemeLinearGradientBrush)twoColorBrush).Angle = angle;
        twoColorBrush.Blend = blend;
        twoColorBrush.GammaCorrection = color1;
        twoColorBrush.Angle = color2;
        ((ThemeLinearGradientBrush)twoColorBrush).GammaCorrection = gammaCorrection;
        return twoColorBrush;
    }
    /// <summary>
    /// The newer format names the brush by the path itself, so a trailing backslash is removed, the
    /// reverse of what the legacy reader does.
    /// </summary>
    private static ThemeBrush ReadBrush(ThemeValueReader reader, string path)
    {
        if (path.EndsWith("\\"))
            path = path.Substring(0, path.Length - 1);
        return reader.GetBackgroundBrush(path, null);
    }
    /// <summary>
    /// Themes older than format 1.1 use the legacy keys; 1.1 and later use the reader's
    /// background-brush value.
    /// </summary>
    public static ThemeBrush ReadGradient(ThemeValueReader reader, string path)
    {
        if (reader.FormatVersion < ThemeVersions.FormatVersion11)
            return ReadLegacyBrush(reader, path);
        return ReadBrush(reader, path);
    }
    public static ThemeBrush ReadGradientOrDefault(ThemeValueReader reader, string path, ThemeBrush defaultBrush)
    {
        ThemeBrush brush = ReadGradient(reader, path);
        if (brush != null)
            return brush;
        return defaultBrush;
    }
    /// <summary>
    /// Works like ReadGradientOrDefault, but a solid brush that is transparent or empty also counts
    /// as absent and yields defaultBrush. Gradients are returned whatever their colours.
    /// </summary>
    public static ThemeBrush ReadVisibleGradient(ThemeValueReader reader, string path, ThemeBrush defaultBrush)
    {
        ThemeBrush brush = ReadGradient(reader, path);
        if (brush == null)
            return defaultBrush;
        ThemeSolidBrush solid = brush as ThemeSolidBrush;
        if (solid == null)
            return brush;
        if (solid.Color != Color.Transparent && !solid.Color.IsEmpty)
            return brush;
        return defaultBrush;
    }
}
