using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Reads theme values by path ("C1Chart\C1RangeSlider\Styles\...") from a theme object handed in by
/// the theme framework, calling its methods through reflection, and applies the theme to objects.
/// A theme that lacks a method gives the caller's default (or, for ApplyThemeToObject, changes nothing).
/// </summary>
internal class ButtonThemeApplier
{
    static readonly Type[] _stringParam = new Type[] { typeof(string) };
    const BindingFlags _flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

    readonly object _theme;
    readonly Type _type;

    public ButtonThemeApplier(object theme)
    {
        _theme = theme;
        _type = theme.GetType();
    }

    object Call(string name, Type[] types, params object[] args)
    {
        var mi = _type.GetMethod(name, _flags, null, types, null);
        return mi == null ? null : mi.Invoke(_theme, args);
    }

    public bool HasValue(string path)
    {
        var v = Call("HasValue", _stringParam, path);
        return v is bool && (bool)v;
    }

    T Get<T>(string getter, string path, T defaultValue)
    {
        if (!HasValue(path))
        {
            return defaultValue;
        }
        var v = Call(getter, _stringParam, path);
        return v is T ? (T)v : defaultValue;
    }

    public Color GetColor(string path, Color defaultValue)
    {
        return Get("GetColor", path, defaultValue);
    }

    public int GetInt(string path, int defaultValue)
    {
        return Get("GetInt", path, defaultValue);
    }

    public Padding GetThickness(string path, Padding defaultValue)
    {
        return Get("GetThickness", path, defaultValue);
    }

    public double GetDouble(string path, double defaultValue)
    {
        return Get("GetDouble", path, defaultValue);
    }

    public bool GetBool(string path, bool defaultValue)
    {
        return Get("GetBool", path, defaultValue);
    }

    public Font GetFont(string path, Font defaultValue)
    {
        return Get("GetFont", path, defaultValue);
    }

    /// <summary>
    /// An enum value stored in the theme as text (its name).
    /// </summary>
    public T GetEnum<T>(string path, T defaultValue) where T : struct
    {
        var s = Get<string>("GetString", path, null);
        T v;
        return s != null && Enum.TryParse(s, out v) ? v : defaultValue;
    }

    public void ApplyThemeToObject(object obj)
    {
        Call("ApplyThemeToObject", new Type[] { typeof(object) }, obj);
    }
}
