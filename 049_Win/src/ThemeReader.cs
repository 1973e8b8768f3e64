/*
 * Wraps any theme object and calls its methods through reflection, non-public instance ones
 * included, so theme values can be read by string path. The constructor looks up each method once
 * by name and exact parameter list and caches the MethodInfo. Each accessor then invokes the
 * cached method on the stored instance and casts the result. Most getters come in pairs: a strict
 * form that returns whatever the theme returns, and a default-taking form that first asks
 * HasValue. The format version is read once from a static property of the theme type.
 */
#region Namespaces

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

#endregion

/// <summary>
/// Exposes the methods of a theme source object to an internal assembly.
/// </summary>
/// <remarks>
/// This class is needed to extend <see cref="System.Type.GetMethod"/> methods which
/// has the <see cref="System.Reflection.MethodAttributes.Assembly"/> access flags.
/// </remarks>
internal class ThemeReader
{
    /// <summary>
    /// The wrapped theme; every cached invoker runs against this instance.
    /// </summary>
    private object _instance;
    private Version _formatVersion;
    private MethodInfo _hasValueInvoker;
    private MethodInfo _getBoolInvoker;
    private MethodInfo _getIntInvoker;
    private MethodInfo _getDoubleInvoker;
    private MethodInfo _getColorInvoker;
    private MethodInfo GetFontInvoker;
    private MethodInfo GetMergedFontInvoker;
    private MethodInfo GetFontInvoker2;
    private MethodInfo _getImageInvoker;
    private MethodInfo _getC1IconInvoker;
    private MethodInfo _getEnumStrInvoker;
    private MethodInfo _getBlendInvoker;
    private MethodInfo _getColorBlendInvoker;
    private MethodInfo _getStringInvoker;
    private MethodInfo _getPointInvoker;
    private MethodInfo _getBackgroundBrushInvoker;
    private MethodInfo _applyThemeToObjectInvoker;
    private MethodInfo _applyThemeToControlTreeInvoker;
    private MethodInfo _isEmptyInvoker;
    private MethodInfo _isTreeEmptyInvoker;
    private MethodInfo _getThicknessInvoker;
    private MethodInfo _getCornersInvoker;
    private MethodInfo _isHiddenInvoker;

    /// <summary>
    /// Shared parameter list for lookups that take a single path string; GetMethod matches only
    /// overloads with exactly this signature.
    /// </summary>
    private static readonly Type[] args = new Type[] { typeof(string) };

    public ThemeReader(object theme)
    {
        _instance = theme;

        // hack to extend accsess of c1source methods which have 'assembly' access:
        Type t = _instance.GetType();
        // GetMethod returns null when no method with this name and signature exists. Only
        // GetBackgroundBrush, ApplyThemeToObject and ApplyThemeToControlTree check their invoker
        // for null before use.
        _hasValueInvoker = t.GetMethod("HasValue", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getBoolInvoker = t.GetMethod("GetBool", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getIntInvoker = t.GetMethod("GetInt", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getDoubleInvoker = t.GetMethod("GetDouble", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getColorInvoker = t.GetMethod("GetColor", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        GetFontInvoker = t.GetMethod("GetFont", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        // The two-parameter lookups pick the (string, Font) overloads; the single-string GetFont
        // above is a separate overload cached in GetFontInvoker.
        GetMergedFontInvoker = t.GetMethod("GetMergedFont", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string), typeof(Font) }, null);
        GetFontInvoker2 = t.GetMethod("GetFont", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string), typeof(Font) }, null);
        _getImageInvoker = t.GetMethod("GetImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getC1IconInvoker = t.GetMethod("GetC1Icon", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getEnumStrInvoker = t.GetMethod("GetEnumStr", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getBlendInvoker = t.GetMethod("GetBlend", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getStringInvoker = t.GetMethod("GetString", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getPointInvoker = t.GetMethod("GetPoint", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getColorBlendInvoker = t.GetMethod("GetColorBlend", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        // The theme method returns the brush as text, which GetBackgroundBrush parses into a
        // ThemeBrush.
        _getBackgroundBrushInvoker = t.GetMethod("GetBackgroundBrushStr", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _applyThemeToObjectInvoker = t.GetMethod("ApplyThemeToObject", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(object) }, null);
        // Matched only when the theme declares exactly (Control, Predicate<Control>).
        _applyThemeToControlTreeInvoker = t.GetMethod("ApplyThemeToControlTree", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(Control), typeof(Predicate<Control>) }, null);
        _isEmptyInvoker = t.GetMethod("IsEmpty", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _isTreeEmptyInvoker = t.GetMethod("IsTreeEmpty", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getThicknessInvoker = t.GetMethod("GetThickness", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _getCornersInvoker = t.GetMethod("GetCorners", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        _isHiddenInvoker = t.GetMethod("IsHidden", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);

        // Only a public static property is looked up. When the theme type has none, the version
        // falls back to ThemeFormat.THEME_FORMAT_1_0, and a property of another type would fail
        // the cast to Version.
        PropertyInfo prop = t.GetProperty("FormatVersion", BindingFlags.Static | BindingFlags.Public);
        if (prop != null)
            _formatVersion = (Version)prop.GetValue(null, null);
        else
            _formatVersion = ThemeFormat.THEME_FORMAT_1_0;
    }

    public bool IsEmpty(string path)
    {
        // Exceptions raised inside the theme method reach callers wrapped in
        // TargetInvocationException, as with every Invoke in this class.
        return (bool)_isEmptyInvoker.Invoke(_instance, new object[] { path });
    }

    public bool IsTreeEmpty(string path)
    {
        return (bool)_isTreeEmptyInvoker.Invoke(_instance, new object[] { path });
    }


    /// <summary>
    /// Most default-taking overloads call this first; a false answer returns the caller's default
    /// without invoking the getter.
    /// </summary>
    public bool HasValue(string path)
    {
        return (bool)_hasValueInvoker.Invoke(_instance, new object[] { path });
    }

    public object GetCorners(string path)
    {
        // Returned uncast, so callers handle the corner type themselves.
        return _getCornersInvoker.Invoke(_instance, new object[] { path });
    }

    public object GetCornersOrDefault(string path, object defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return _getCornersInvoker.Invoke(_instance, new object[] { path });
    }

    public Padding GetThickness(string path)
    {
        return (Padding)_getThicknessInvoker.Invoke(_instance, new object[] { path });
    }

    public Padding GetThickness(string path, Padding defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return (Padding)_getThicknessInvoker.Invoke(_instance, new object[] { path });
    }

    public bool GetBool(string path)
    {
        return (bool)_getBoolInvoker.Invoke(_instance, new object[] { path });
    }

    public bool GetBool(string path, bool defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetBool(path);
    }

    public int GetInt(string path)
    {
        return (int)_getIntInvoker.Invoke(_instance, new object[] { path });
    }

    public int GetInt(string path, int defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetInt(path);
    }

    public double GetDouble(string path)
    {
        return (double)_getDoubleInvoker.Invoke(_instance, new object[] { path });
    }

    public double GetDouble(string path, double defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetDouble(path);
    }

    public Color GetColor(string path)
    {
        return (Color)_getColorInvoker.Invoke(_instance, new object[] { path });
    }

    public Color GetColor(string path, Color defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetColor(path);
    }

    public Color GetColorIfSet(string path, Color defaultValue)
    {
        if (!this.HasValue(path))
            return defaultValue;

        Color result = GetColor(path);
        // Unlike GetColor with a default, a value that is set but equals Color.Transparent or
        // Color.Empty also yields the default. Color equality compares the stored name as well as
        // ARGB, so a color built with FromArgb(0, 255, 255, 255) is not equal to Transparent and
        // is returned as is.
        if (result == Color.Transparent || result == Color.Empty)
            return defaultValue;
        else
            return result;
    }

    public string GetEnumString(string path)
    {
        return (string)_getEnumStrInvoker.Invoke(_instance, new object[] { path });
    }

    public string GetEnumStringOrDefault(string path, string defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetEnumString(path);
    }

    public T GetEnum<T>(string path, T defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        // Parses the theme's enum text with Enum.Parse, which is case-sensitive and also accepts
        // numeric text. Any failure, whether a null string, an unknown name or an exception from
        // the theme call, returns the default.
        try
        {
            string val = (string)_getEnumStrInvoker.Invoke(_instance, new object[] { path });
            return (T)Enum.Parse(typeof(T), val);
        }
        catch
        {
            return defaultValue;
        }
    }

    public Font GetFont(string path)
    {
        return (Font)GetFontInvoker.Invoke(_instance, new object[] { path });
    }

    /// <summary>
    /// No HasValue check here: both the path and the default go to the theme's (string, Font)
    /// overload, which decides when to use the default.
    /// </summary>
    public Font GetFont(string path, Font defaultValue)
    {
        return (Font)GetFontInvoker2.Invoke(_instance, new object[] { path, defaultValue });
    }

    /// <summary>
    /// Both arguments go straight to the theme's GetMergedFont, which produces the result with no
    /// check in this wrapper.
    /// </summary>
    public Font GetMergedFont(string path, Font defaultValue)
    {
        return (Font)GetMergedFontInvoker.Invoke(_instance, new object[] { path, defaultValue });
    }

    public Image GetImage(string path)
    {
        return (Image)_getImageInvoker.Invoke(_instance, new object[] { path });
    }

    public Image GetImage(string path, Image defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetImage(path);
    }

    public object GetC1Icon(string path)
    {
        return _getC1IconInvoker.Invoke(_instance, new object[] { path });
    }

    public object GetC1Icon(string path, object defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetC1Icon(path);
    }

    public Blend GetBlend(string path)
    {
        return (Blend)_getBlendInvoker.Invoke(_instance, new object[] { path });
    }

    public Blend GetBlend(string path, Blend defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return (Blend)_getBlendInvoker.Invoke(_instance, new object[] { path });
    }

    public ColorBlend GetColorBlend(string path)
    {
        return (ColorBlend)_getColorBlendInvoker.Invoke(_instance, new object[] { path });
    }

    public ColorBlend GetColorBlend(string path, ColorBlend defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return (ColorBlend)_getColorBlendInvoker.Invoke(_instance, new object[] { path });
    }

    public string GetString(string path)
    {
        return (string)_getStringInvoker.Invoke(_instance, new object[] { path });
    }

    public string GetString(string path, string defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetString(path);
    }

    public Point GetPoint(string path)
    {
        return (Point)_getPointInvoker.Invoke(_instance, new object[] { path });
    }

    public Point GetPoint(string path, Point defaultValue)
    {
        if (!HasValue(path))
            return defaultValue;

        return GetPoint(path);
    }

    /// <summary>
    /// Returns a <see cref="ThemeBrush"/> instance that was defined in theme.
    /// </summary>
    /// <param name="path">A path that is used to find the object of interest.</param>
    /// <param name="defaultValue">The default value to return if the path have no value defined.</param>
    /// <returns>The value associated with the specified path. If the path does not exist or its value is null, it returns the default value.</returns>
    public ThemeBrush GetBackgroundBrush(string path, ThemeBrush defaultValue)
    {
        // Returns the default instead of throwing when the theme type has no
        // GetBackgroundBrushStr(string) method.
        if (_getBackgroundBrushInvoker == null)
            return defaultValue;

        string str = (string)_getBackgroundBrushInvoker.Invoke(_instance, new object[] { path });
        // Null or empty text and text that ThemeBrush.TryParse rejects both yield the default;
        // this method never calls HasValue.
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        ThemeBrush brush;
        if (!ThemeBrush.TryParse(str, out brush))
            return defaultValue;

        return brush;
    }

    public bool IsHidden(string path)
    {
        return (bool)_isHiddenInvoker.Invoke(_instance, new object[] { path });
    }

    public bool ApplyThemeToObject(object obj)
    {
        // Returns false when the theme has no ApplyThemeToObject(object) method; otherwise the
        // theme's own bool result is passed back.
        if (this._applyThemeToObjectInvoker == null)
            return false;

        return (bool)_applyThemeToObjectInvoker.Invoke(_instance, new object[] { obj });
    }

    public void ApplyThemeToControlTree(Control root)
    {
        // Passes a null predicate, leaving its meaning to the theme method.
        this.ApplyThemeToControlTree(root, null);
    }

    public void ApplyThemeToControlTree(Control root, Predicate<Control> applyThemeToSubTree)
    {
        // Does nothing when the theme lacks the (Control, Predicate<Control>) method.
        if (this._applyThemeToControlTreeInvoker == null)
            return;

        this._applyThemeToControlTreeInvoker.Invoke(_instance, new object[] { root, applyThemeToSubTree });
    }

    /// <summary>
    /// Fixed at construction, either from the theme type's static FormatVersion property or from
    /// the 1.0 fallback.
    /// </summary>
    public Version FormatVersion
    {
        get
        {
            return this._formatVersion;
        }
    }
}
