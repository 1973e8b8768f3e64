/*
 * Gives typed access to theme values held by an object of any type, by calling its methods through
 * reflection. The constructor looks up each method once, by name and exact parameter list, and
 * caches the MethodInfo. Each getter then invokes the cached method with a path string and casts
 * the boxed result. Overloads that take a default first ask HasValue and fetch only when it
 * returns true, so such a read makes two reflective calls. The format version comes from a public
 * static FormatVersion property when the target type has one.
 */
using System;
using System.Windows.Forms;

internal class ThemeReader
{
	/// <summary>
	/// Object whose methods are invoked, fixed for the reader's lifetime.
	/// </summary>
	private object _target;
	private Version _formatVersion;
	/// <summary>
	/// A field stays null when the target type has no matching method. Most wrappers invoke without
	/// a null check, so the target must define the methods they use. GetBrush, ApplyThemeToObject
	/// and ApplyThemeToControlTree fall back instead.
	/// </summary>
	private System.Reflection.MethodInfo _HasValue;
	private System.Reflection.MethodInfo _GetBool;
	private System.Reflection.MethodInfo _GetInt;
	private System.Reflection.MethodInfo _GetDouble;
	private System.Reflection.MethodInfo _GetColor;
	private System.Reflection.MethodInfo _GetFont;
	private System.Reflection.MethodInfo _GetMergedFont;
	private System.Reflection.MethodInfo _GetFont2;
	private System.Reflection.MethodInfo _GetImage;
	private System.Reflection.MethodInfo _GetC1Icon;
	private System.Reflection.MethodInfo _GetEnumStr;
	private System.Reflection.MethodInfo _GetBlend;
	private System.Reflection.MethodInfo _GetString;
	private System.Reflection.MethodInfo _GetPoint;
	private System.Reflection.MethodInfo _GetColorBlend;
	private System.Reflection.MethodInfo _GetBackgroundBrushStr;
	private System.Reflection.MethodInfo _ApplyThemeToObject;
	private System.Reflection.MethodInfo _ApplyThemeToControlTree;
	private System.Reflection.MethodInfo _IsEmpty;
	private System.Reflection.MethodInfo _IsTreeEmpty;
	private System.Reflection.MethodInfo _GetThickness;
	private System.Reflection.MethodInfo _GetCorners;
	private System.Reflection.MethodInfo _IsHidden;

	/// <summary>
	/// target must not be null, because GetType is called on it at once.
	/// </summary>
	public ThemeReader(object target)
	{
		_target = target;
		var type = _target.GetType();

		_HasValue = type.GetMethod("HasValue", MethodFlags, null, ParameterTypes1, null);
		_GetBool = type.GetMethod("GetBool", MethodFlags, null, ParameterTypes1, null);
		_GetInt = type.GetMethod("GetInt", MethodFlags, null, ParameterTypes1, null);
		_GetDouble = type.GetMethod("GetDouble", MethodFlags, null, ParameterTypes1, null);
		_GetColor = type.GetMethod("GetColor", MethodFlags, null, ParameterTypes1, null);
		_GetFont = type.GetMethod("GetFont", MethodFlags, null, ParameterTypes1, null);
		// GetMergedFont and the second GetFont take a string and a Font. ParameterTypes2 keeps
		// this GetFont apart from the string-only overload stored in _GetFont.
		_GetMergedFont = type.GetMethod("GetMergedFont", MethodFlags, null, ParameterTypes2, null);
		_GetFont2 = type.GetMethod("GetFont", MethodFlags, null, ParameterTypes2, null);
		_GetImage = type.GetMethod("GetImage", MethodFlags, null, ParameterTypes1, null);
		_GetC1Icon = type.GetMethod("GetC1Icon", MethodFlags, null, ParameterTypes1, null);
		_GetEnumStr = type.GetMethod("GetEnumStr", MethodFlags, null, ParameterTypes1, null);
		_GetBlend = type.GetMethod("GetBlend", MethodFlags, null, ParameterTypes1, null);
		_GetString = type.GetMethod("GetString", MethodFlags, null, ParameterTypes1, null);
		_GetPoint = type.GetMethod("GetPoint", MethodFlags, null, ParameterTypes1, null);
		_GetColorBlend = type.GetMethod("GetColorBlend", MethodFlags, null, ParameterTypes1, null);
		_GetBackgroundBrushStr = type.GetMethod("GetBackgroundBrushStr", MethodFlags, null, ParameterTypes1, null);
		_ApplyThemeToObject = type.GetMethod("ApplyThemeToObject", MethodFlags, null, ParameterTypes3, null);
		_ApplyThemeToControlTree = type.GetMethod("ApplyThemeToControlTree", MethodFlags, null, ParameterTypes4, null);
		_IsEmpty = type.GetMethod("IsEmpty", MethodFlags, null, ParameterTypes1, null);
		_IsTreeEmpty = type.GetMethod("IsTreeEmpty", MethodFlags, null, ParameterTypes1, null);
		_GetThickness = type.GetMethod("GetThickness", MethodFlags, null, ParameterTypes1, null);
		_GetCorners = type.GetMethod("GetCorners", MethodFlags, null, ParameterTypes1, null);
		_IsHidden = type.GetMethod("IsHidden", MethodFlags, null, ParameterTypes1, null);

		// Only a public static property is read. A missing one yields
		// FormatVersions.ParsedVersion10, and a value that is not a Version fails the cast.
		var pi = type.GetProperty("FormatVersion", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
		if (pi != null)
		{
			_formatVersion = ((Version)pi.GetValue(null, null));
		}
		else
		{
			_formatVersion = FormatVersions.ParsedVersion10;
		}
	}

	#region API
	public bool IsEmpty(string path)
	{
		// As with every Invoke in this class, an exception thrown inside the target arrives
		// wrapped in TargetInvocationException.
		return (bool)_IsEmpty.Invoke(_target, new object[] { path });
	}

	public bool IsTreeEmpty(string path)
	{
		return (bool)_IsTreeEmpty.Invoke(_target, new object[] { path });
	}

	public bool HasValue(string path)
	{
		return (bool)_HasValue.Invoke(_target, new object[] { path });
	}

	public object GetCorners(string path)
	{
		return _GetCorners.Invoke(_target, new object[] { path });
	}

	public object GetCornersWithDefault(string path, object defaultValue)
	{
		// The default is returned as is, without any call to the target's GetCorners.
		return HasValue(path) ? _GetCorners.Invoke(_target, new object[] { path }) : defaultValue;
	}

	public System.Windows.Forms.Padding GetThickness(string path)
	{
		// The unboxing cast requires the target to return exactly a Padding.
		return (System.Windows.Forms.Padding)_GetThickness.Invoke(_target, new object[] { path });
	}

	public System.Windows.Forms.Padding GetThickness(string path, System.Windows.Forms.Padding defaultValue)
	{
		return (HasValue(path) ? (System.Windows.Forms.Padding)_GetThickness.Invoke(_target, new object[] { path }) : defaultValue);
	}

	public bool GetBool(string path)
	{
		return (bool)_GetBool.Invoke(_target, new object[] { path });
	}

	public bool GetBool(string path, bool defaultValue)
	{
		// Example: when HasValue(path) is false, GetBool(path, true) returns true without calling
		// the target's GetBool.
		return HasValue(path) ? GetBool(path) : defaultValue;
	}

	public int GetInt(string path)
	{
		return (int)_GetInt.Invoke(_target, new object[] { path });
	}

	public int GetInt(string path, int defaultValue)
	{
		return HasValue(path) ? GetInt(path) : defaultValue;
	}

	public double GetDouble(string path)
	{
		return (double)_GetDouble.Invoke(_target, new object[] { path });
	}

	public double GetDouble(string path, double defaultValue)
	{
		return HasValue(path) ? GetDouble(path) : defaultValue;
	}

	public System.Drawing.Color GetColor(string path)
	{
		return (System.Drawing.Color)_GetColor.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Color GetColor(string path, System.Drawing.Color defaultValue)
	{
		return HasValue(path) ? GetColor(path) : defaultValue;
	}

	/// <summary>
	/// A present but Transparent or Empty color counts as missing, so the default replaces it.
	/// </summary>
	public System.Drawing.Color GetVisibleColor(string path, System.Drawing.Color defaultValue)
	{
		if (!HasValue(path))
		{
			return defaultValue;
		}
		var color = GetColor(path);
		if (color == System.Drawing.Color.Transparent || color == System.Drawing.Color.Empty)
		{
			return defaultValue;
		}
		return color;
	}

	public string GetEnumStr(string path)
	{
		return (string)_GetEnumStr.Invoke(_target, new object[] { path });
	}

	public string GetEnumStrWithDefault(string path, string defaultValue)
	{
		return HasValue(path) ? GetEnumStr(path) : defaultValue;
	}

	/// <summary>
	/// Enum.Parse is case sensitive. An unknown name, a null string, a non-enum T or an exception
	/// from the target all return defaultValue. Example: "Center" parses for an enum with a Center
	/// member, but "center" does not.
	/// </summary>
	public T GetEnum<T>(string path, T defaultValue)
	{
		if (!HasValue(path))
		{
			return defaultValue;
		}

		try
		{
			var name = (string)_GetEnumStr.Invoke(_target, new object[] { path });
			return (T)Enum.Parse(typeof(T), name);
		}
		catch
		{
			return defaultValue;
		}
	}

	public System.Drawing.Font GetFont(string path)
	{
		return (System.Drawing.Font)_GetFont.Invoke(_target, new object[] { path });
	}

	/// <summary>
	/// No HasValue check is made here. The default goes to the target's own two-argument GetFont,
	/// which decides when to use it.
	/// </summary>
	public System.Drawing.Font GetFont(string path, System.Drawing.Font defaultValue)
	{
		
		return (System.Drawing.Font)_GetFont2.Invoke(_target, new object[] { path, defaultValue });
	}
	/// <summary>
	/// Like the two-argument GetFont, this leaves the use of defaultValue to the target.
	/// </summary>
	public System.Drawing.Font GetMergedFont(string path, System.Drawing.Font defaultValue)
	{
		
		return (System.Drawing.Font)_GetMergedFont.Invoke(_target, new object[] { path, defaultValue });
	}

	public System.Drawing.Image GetImage(string path)
	{
		return (System.Drawing.Image)_GetImage.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Image GetImage(string path, System.Drawing.Image defaultValue)
	{
		return HasValue(path) ? GetImage(path) : defaultValue;
	}

	public object GetC1Icon(string path)
	{
		return _GetC1Icon.Invoke(_target, new object[] { path });
	}

	/// <summary>
	/// Icons come back as object, so callers cast them to the icon type they expect.
	/// </summary>
	public object GetC1Icon(string path, object defaultValue)
	{
		return HasValue(path) ? GetC1Icon(path) : defaultValue;
	}

	public System.Drawing.Drawing2D.Blend GetBlend(string path)
	{
		return (System.Drawing.Drawing2D.Blend)_GetBlend.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Drawing2D.Blend GetBlend(string path, System.Drawing.Drawing2D.Blend defaultValue)
	{
		return HasValue(path) ? (System.Drawing.Drawing2D.Blend)_GetBlend.Invoke(_target, new object[] { path }) : defaultValue;
	}

	public System.Drawing.Drawing2D.ColorBlend GetColorBlend(string path)
	{
		return (System.Drawing.Drawing2D.ColorBlend)_GetColorBlend.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Drawing2D.ColorBlend GetColorBlend(string path, System.Drawing.Drawing2D.ColorBlend defaultValue)
	{
		return HasValue(path) ? (System.Drawing.Drawing2D.ColorBlend)_GetColorBlend.Invoke(_target, new object[] { path }) : defaultValue;
	}

	public string GetString(string path)
	{
		return (string)_GetString.Invoke(_target, new object[] { path });
	}

	public string GetString(string path, string defaultValue)
	{
		return HasValue(path) ? GetString(path) : defaultValue;
	}

	public System.Drawing.Point GetPoint(string path)
	{
		return (System.Drawing.Point)_GetPoint.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Point GetPoint(string path, System.Drawing.Point defaultValue)
	{
		return HasValue(path) ? GetPoint(path) : defaultValue;
	}

	/// <summary>
	/// This does not call HasValue. A target without the method, a null or empty string, and text
	/// that TryParseBrush rejects all give defaultValue.
	/// </summary>
	public ThemeBrush GetBrush(string path, ThemeBrush defaultValue)
	{
		if (_GetBackgroundBrushStr == null)
		{
			return defaultValue;
		}

		var brushStr = (string)_GetBackgroundBrushStr.Invoke(_target, new object[] { path });
		if (string.IsNullOrEmpty(brushStr))
		{
			return defaultValue;
		}
		ThemeBrush brush;
		if (!ThemeBrush.TryParseBrush(brushStr, out brush))
		{
			return defaultValue;
		}

		return brush;
	}

	public bool IsHidden(string path)
	{
		return (bool)_IsHidden.Invoke(_target, new object[] { path });
	}

	/// <summary>
	/// Returns false when the target lacks the method; otherwise returns the target's own result.
	/// </summary>
	public bool ApplyThemeToObject(object obj)
	{
		if (_ApplyThemeToObject == null)
		{
			return false;
		}

		return (bool)_ApplyThemeToObject.Invoke(_target, new object[] { obj });
	}

	public void ApplyThemeToControlTree(Control root)
	{
		// The null predicate is passed on, and its meaning is left to the target.
		ApplyThemeToControlTree(root, null);
	}

	public void ApplyThemeToControlTree(Control root, Predicate<Control> applyThemeToSubTree)
	{
		if (_ApplyThemeToControlTree == null)
		{
			return;
		}

		_ApplyThemeToControlTree.Invoke(_target, new object[] { root, applyThemeToSubTree });
	}

	public Version FormatVersion { get { return _formatVersion; } }
	#endregion

	/// <summary>
	/// Matches instance methods of any visibility, but not static ones.
	/// </summary>
	private const System.Reflection.BindingFlags MethodFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
	/// <summary>
	/// GetMethod matches parameter types exactly against these arrays.
	/// </summary>
	private static readonly Type[] ParameterTypes1 = new Type[] { typeof(string) };
	private static readonly Type[] ParameterTypes2 = new Type[] { typeof(string), typeof(System.Drawing.Font) };
	private static readonly Type[] ParameterTypes3 = new Type[] { typeof(object) };
	private static readonly Type[] ParameterTypes4 = new Type[] { typeof(Control), typeof(Predicate<Control>) };
}
