using System;

/// <summary>
/// Reads theme values from a theme object of any type through reflection, binding its methods by
/// name and parameter types (the members the chart's ThemeChanged calls).
/// </summary>
internal class ThemeReader
{
	private const System.Reflection.BindingFlags MethodFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
	private static readonly Type[] PathOnly = new Type[] { typeof(string) };

	private object _target;
	private System.Reflection.MethodInfo _HasValue;
	private System.Reflection.MethodInfo _GetBool;
	private System.Reflection.MethodInfo _GetInt;
	private System.Reflection.MethodInfo _GetColor;
	private System.Reflection.MethodInfo _GetFont;
	private System.Reflection.MethodInfo _GetEnumStr;

	public ThemeReader(object target)
	{
		_target = target;
		var type = target.GetType();
		_HasValue = type.GetMethod("HasValue", MethodFlags, null, PathOnly, null);
		_GetBool = type.GetMethod("GetBool", MethodFlags, null, PathOnly, null);
		_GetInt = type.GetMethod("GetInt", MethodFlags, null, PathOnly, null);
		_GetColor = type.GetMethod("GetColor", MethodFlags, null, PathOnly, null);
		_GetFont = type.GetMethod("GetFont", MethodFlags, null, PathOnly, null);
		_GetEnumStr = type.GetMethod("GetEnumStr", MethodFlags, null, PathOnly, null);
	}

	public bool HasValue(string path)
	{
		return (bool)_HasValue.Invoke(_target, new object[] { path });
	}

	public bool GetBool(string path)
	{
		return (bool)_GetBool.Invoke(_target, new object[] { path });
	}

	public int GetInt(string path)
	{
		return (int)_GetInt.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Color GetColor(string path)
	{
		return (System.Drawing.Color)_GetColor.Invoke(_target, new object[] { path });
	}

	public System.Drawing.Color GetColor(string path, System.Drawing.Color defaultValue)
	{
		return HasValue(path) ? GetColor(path) : defaultValue;
	}

	public System.Drawing.Font GetFont(string path)
	{
		return (System.Drawing.Font)_GetFont.Invoke(_target, new object[] { path });
	}

	/// <summary>
	/// The enum value named at path; an absent path or an unknown name gives the default.
	/// </summary>
	public T GetEnumProp<T>(string path, T defaultValue)
	{
		if (!HasValue(path))
			return defaultValue;
		try
		{
			return (T)Enum.Parse(typeof(T), (string)_GetEnumStr.Invoke(_target, new object[] { path }));
		}
		catch
		{
			return defaultValue;
		}
	}
}
