using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1Chart3DBase
{
	/// <summary>
	/// Implemented by controls that restyle themselves when a theme is applied.
	/// </summary>
	internal interface IThemeListener
	{
		void ThemeChanged(object theme);
	}

	/// <summary>
	/// Reads the settings of a theme by path ("C1Chart\Chart3D\Styles\..."). The theme is a
	/// dictionary from paths to values; a value may be stored typed or as its string form.
	/// </summary>
	internal class ThemeValues
	{
		private IDictionary _values;

		internal ThemeValues(object theme)
		{
			_values = theme as IDictionary ?? new Hashtable();
		}

		internal bool HasValue(string path)
		{
			return _values.Contains(path) && _values[path] != null;
		}

		private object Convert(string path, Type type)
		{
			object v = _values[path];
			if (v == null || type.IsInstanceOfType(v))
				return v;
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(v.ToString());
		}

		internal Color GetColor(string path)
		{
			return GetColor(path, Color.Empty);
		}

		internal Color GetColor(string path, Color defaultValue)
		{
			return HasValue(path) ? (Color)Convert(path, typeof(Color)) : defaultValue;
		}

		internal bool GetBool(string path)
		{
			return HasValue(path) && (bool)Convert(path, typeof(bool));
		}

		internal int GetInt(string path)
		{
			return HasValue(path) ? (int)Convert(path, typeof(int)) : 0;
		}

		internal Font GetFont(string path)
		{
			return HasValue(path) ? (Font)Convert(path, typeof(Font)) : null;
		}

		internal T GetEnum<T>(string path, T defaultValue)
		{
			return HasValue(path) ? (T)Convert(path, typeof(T)) : defaultValue;
		}
	}
}
