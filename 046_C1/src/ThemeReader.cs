/*
 * Wraps a theme object known only at run time, looking up its reader methods once by name and
 * parameter types and then forwarding each typed getter to the matching method through reflection,
 * with the path as argument. Most getters have an overload that first asks HasValue and returns
 * the caller's default when the path holds no value, so the theme is called twice when a value
 * exists. Methods not found stay null, and only GetBackgroundBrushString, GetStyle,
 * ApplyThemeToObject and ApplyThemeToControlTree check for that. The format version comes from a
 * static FormatVersion property on the theme type, or a default when there is none.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;

/// <summary>
/// Provides access to theme data (ColorProfiles).
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "<Pending>")]
internal class ThemeReader
{
	#region ** Fields

	/// <summary>
	/// Shared parameter list for every lookup of a method taking a single string.
	/// </summary>
	static Type[] _stringParam = new Type[] { typeof(string) };

	/// <summary>
	/// The wrapped theme; every Invoke in this class targets it.
	/// </summary>
	object _ct;
	Version _fv;
	MethodInfo _hasValueMethod;
	MethodInfo _getBoolMethod;
	MethodInfo _getIntMethod;
	MethodInfo _getDoubleMethod;
	MethodInfo _getColorMethod;
	MethodInfo _getFontMethod;
	MethodInfo _getMergedFontMethod;
	MethodInfo _getFontWithDefaultMethod;
	MethodInfo _getImageMethod;
	MethodInfo _getIconMethod;
	MethodInfo _getEnumStrMethod;
	MethodInfo _getBlendMethod;
	MethodInfo _getColorBlendMethod;
	MethodInfo _getStringMethod;
	MethodInfo _getPointMethod;
	MethodInfo _getBackgroundBrushStrMethod;
	MethodInfo _applyThemeToObjectMethod;
	MethodInfo _applyThemeToControlTreeMethod;
	MethodInfo _isEmptyMethod;
	MethodInfo _isTreeEmptyMethod;
	MethodInfo _getThicknessMethod;
	MethodInfo _getCornersMethod;
	MethodInfo _isHiddenMethod;

	#endregion

	#region ** ctor

	public ThemeReader(object orig)
	{
		_ct = orig;
		var tt = _ct.GetType();

		// Lookups accept public and non-public instance methods but need an exact parameter match;
		// a method missing from the theme type leaves its field null.
		_hasValueMethod = tt.GetMethod("HasValue", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getBoolMethod = tt.GetMethod("GetBool", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getIntMethod = tt.GetMethod("GetInt", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getDoubleMethod = tt.GetMethod("GetDouble", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getColorMethod = tt.GetMethod("GetColor", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getFontMethod = tt.GetMethod("GetFont", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getMergedFontMethod = tt.GetMethod("GetMergedFont", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(Font) }, null);
		// Same method name as _getFontMethod, told apart by the second Font parameter.
		_getFontWithDefaultMethod = tt.GetMethod("GetFont", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(Font) }, null);
		_getImageMethod = tt.GetMethod("GetImage", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getIconMethod = tt.GetMethod("GetC1Icon", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getEnumStrMethod = tt.GetMethod("GetEnumStr", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getBlendMethod = tt.GetMethod("GetBlend", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getStringMethod = tt.GetMethod("GetString", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getPointMethod = tt.GetMethod("GetPoint", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getColorBlendMethod = tt.GetMethod("GetColorBlend", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getBackgroundBrushStrMethod = tt.GetMethod("GetBackgroundBrushStr", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_applyThemeToObjectMethod = tt.GetMethod("ApplyThemeToObject", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(object) }, null);
		_applyThemeToControlTreeMethod = tt.GetMethod("ApplyThemeToControlTree", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[] { typeof(Control), typeof(Predicate<Control>) }, null);
		_isEmptyMethod = tt.GetMethod("IsEmpty", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_isTreeEmptyMethod = tt.GetMethod("IsTreeEmpty", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getThicknessMethod = tt.GetMethod("GetThickness", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_getCornersMethod = tt.GetMethod("GetCorners", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);
		_isHiddenMethod = tt.GetMethod("IsHidden", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, _stringParam, null);

		// Read as a static property with no instance; when the type has none,
		// DefaultThemeInfo.DefaultVersion is used.
		var pi = tt.GetProperty("FormatVersion", BindingFlags.Public | BindingFlags.Static);
		_fv = pi != null ? (Version)pi.GetValue(null, null) : DefaultThemeInfo.DefaultVersion;
	}

	#endregion

	#region ** properties and methods

	public bool IsEmpty(string path)
	{
		// The result is unboxed straight to bool, so the theme method must return bool.
		return (bool)_isEmptyMethod.Invoke(_ct, new object[] { path });
	}

	public bool IsTreeEmpty(string path)
	{
		return (bool)_isTreeEmptyMethod.Invoke(_ct, new object[] { path });
	}

	public bool HasValue(string path)
	{
		return (bool)_hasValueMethod.Invoke(_ct, new object[] { path });
	}

	public object GetCorners(string path)
	{
		return _getCornersMethod.Invoke(_ct, new object[] { path });
	}

	/// <summary>
	/// Returned as object; callers cast it to the corner type they expect.
	/// </summary>
	public object GetCornersWithDefault(string path, object defaultValue)
	{
		return HasValue(path)
			? _getCornersMethod.Invoke(_ct, new object[] { path })
			: defaultValue;
	}

	public Padding GetThickness(string path)
	{
		return (Padding)_getThicknessMethod.Invoke(_ct, new object[] { path });
	}

	public Padding GetThickness(string path, Padding defaultValue)
	{
		return HasValue(path)
			? (Padding)_getThicknessMethod.Invoke(_ct, new object[] { path })
			: defaultValue;
	}

	public bool GetBool(string path)
	{
		return (bool)_getBoolMethod.Invoke(_ct, new object[] { path });
	}

	/// <summary>
	/// HasValue guards the lookup so the theme reader is only reached for paths that hold a value;
	/// the same pattern serves the other two-argument getters except the font ones.
	/// </summary>
	public bool GetBool(string path, bool defaultValue)
	{
		return HasValue(path)
			? GetBool(path)
			: defaultValue;
	}

	public int GetInt(string path)
	{
		return (int)_getIntMethod.Invoke(_ct, new object[] { path });
	}

	public int GetInt(string path, int defaultValue)
	{
		return HasValue(path)
			? GetInt(path)
			: defaultValue;
	}

	public double GetDouble(string path)
	{
		return (double)_getDoubleMethod.Invoke(_ct, new object[] { path });
	}

	public double GetDouble(string path, double defaultValue)
	{
		return HasValue(path)
			? GetDouble(path)
			: defaultValue;
	}

	public Color GetColor(string path)
	{
		return (Color)_getColorMethod.Invoke(_ct, new object[] { path });
	}

	public Color GetColor(string path, Color defaultValue)
	{
		return HasValue(path)
			? GetColor(path)
			: defaultValue;
	}

	/// <summary>
	/// Unlike GetColor with a default, a stored Transparent or Empty colour also counts as missing:
	/// a theme value of Transparent with default Black yields Black.
	/// </summary>
	public Color GetColor2(string path, Color defaultValue)
	{
		if (!HasValue(path))
			return defaultValue;

		var c = GetColor(path);
		if (c == Color.Transparent || c == Color.Empty)
			return defaultValue;

		return c;
	}

	public string GetEnumString(string path)
	{
		return (string)_getEnumStrMethod.Invoke(_ct, new object[] { path });
	}

	public string GetEnumStringWithDefault(string path, string defaultValue)
	{
		return HasValue(path)
			? GetEnumString(path)
			: defaultValue;
	}

	/// <summary>
	/// The theme's enum text is parsed by name into T with Enum.Parse, which is case-sensitive; a
	/// missing path, a name T lacks, or a failing theme call all give defaultValue.
	/// </summary>
	public T GetEnum<T>(string path, T defaultValue)
	{
		if (!HasValue(path))
			return defaultValue;

		try
		{
			var enumVal = (string)_getEnumStrMethod.Invoke(_ct, new object[] { path });
			return (T)Enum.Parse(typeof(T), enumVal);
		}
		catch
		{
			return defaultValue;
		}
	}

	public Font GetFont(string path)
	{
		return (Font)_getFontMethod.Invoke(_ct, new object[] { path });
	}

	/// <summary>
	/// The default is handed to the theme's own two-argument GetFont instead of being checked here
	/// with HasValue.
	/// </summary>
	public Font GetFont(string path, Font defaultValue)
	{
		return (Font)_getFontWithDefaultMethod.Invoke(_ct, new object[] { path, defaultValue });
	}

	/// <summary>
	/// Merging is left entirely to the theme method; this wrapper only passes path and default
	/// through.
	/// </summary>
	public Font GetMergedFont(string path, Font defaultValue)
	{
		return (Font)_getMergedFontMethod.Invoke(_ct, new object[] { path, defaultValue });
	}

	public Image GetImage(string path)
	{
		return (Image)_getImageMethod.Invoke(_ct, new object[] { path });
	}

	public Image GetImage(string path, Image defaultValue)
	{
		return HasValue(path)
			? GetImage(path)
			: defaultValue;
	}

	/// <summary>
	/// Returned as object, so callers cast it to the icon type themselves.
	/// </summary>
	public object GetC1Icon(string path)
	{
		return _getIconMethod.Invoke(_ct, new object[] { path });
	}

	public object GetC1Icon(string path, object defaultValue)
	{
		return HasValue(path)
			? GetC1Icon(path)
			: defaultValue;
	}

	public Blend GetBlend(string path)
	{
		return (Blend)_getBlendMethod.Invoke(_ct, new object[] { path });
	}

	public Blend GetBlend(string path, Blend defaultValue)
	{
		return HasValue(path)
			? (Blend)_getBlendMethod.Invoke(_ct, new object[] { path })
			: defaultValue;
	}

	public ColorBlend GetColorBlend(string path)
	{
		return (ColorBlend)_getColorBlendMethod.Invoke(_ct, new object[] { path });
	}

	public ColorBlend GetColorBlend(string path, ColorBlend defaultValue)
	{
		return HasValue(path)
			? (ColorBlend)_getColorBlendMethod.Invoke(_ct, new object[] { path })
			: defaultValue;
	}

	public string GetString(string path)
	{
		return (string)_getStringMethod.Invoke(_ct, new object[] { path });
	}

	public string GetString(string path, string defaultValue)
	{
		return HasValue(path)
			? GetString(path)
			: defaultValue;
	}

	public Point GetPoint(string path)
	{
		return (Point)_getPointMethod.Invoke(_ct, new object[] { path });
	}

	public Point GetPoint(string path, Point defaultValue)
	{
		return HasValue(path)
			? GetPoint(path)
			: defaultValue;
	}

	/// <summary>
	/// Null or empty brush strings and strings ThemeStyle.TryParse rejects all yield the default.
	/// </summary>
	/// <summary>
	/// The theme's background text for path, or null when the theme cannot give one.
	/// </summary>
	public string GetBackgroundBrushString(string path)
	{
		// A theme type without GetBackgroundBrushStr yields null instead of an exception.
		if (_getBackgroundBrushStrMethod == null)
			return null;
		return (string)_getBackgroundBrushStrMethod.Invoke(_ct, new object[] { path });
	}

	public ThemeStyle GetStyle(string path, ThemeStyle defaultValue)
	{
		if (_getBackgroundBrushStrMethod == null)
			return defaultValue;

		// Same lookup as GetBackgroundBrushString, but the text is then turned into a ThemeStyle
		// here.
		var s = (string)_getBackgroundBrushStrMethod.Invoke(_ct, new object[] { path });
		if (string.IsNullOrEmpty(s))
			return defaultValue;

		ThemeStyle res;
		if (!ThemeStyle.TryParse(s, out res))
			return defaultValue;

		return res;
	}

	public bool IsHidden(string path)
	{
		return (bool)_isHiddenMethod.Invoke(_ct, new object[] { path });
	}

	public bool ApplyThemeToObject(object obj)
	{
		// False when the theme type has no ApplyThemeToObject; otherwise the theme method's own
		// answer.
		if (_applyThemeToObjectMethod == null)
			return false;

		return (bool)_applyThemeToObjectMethod.Invoke(_ct, new object[] { obj });
	}

	public void ApplyThemeToControlTree(Control root)
	{
		// A null predicate is passed unchanged to the theme method.
		ApplyThemeToControlTree(root, null);
	}

	public void ApplyThemeToControlTree(Control root, Predicate<Control> applyThemeToSubTree)
	{
		// Does nothing when the theme type lacks the method.
		if (_applyThemeToControlTreeMethod != null)
			_applyThemeToControlTreeMethod.Invoke(_ct, new object[] { root, applyThemeToSubTree });
	}

	/// <summary>
	/// Fixed at construction: the theme type's static FormatVersion or the default.
	/// </summary>
	public Version FormatVersion { get { return _fv; } }

	#endregion
}
