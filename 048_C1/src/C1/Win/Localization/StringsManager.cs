using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace C1.Win.Localization
{
	/// <summary>
	/// Looks up localized texts for the Strings / DesignStrings classes of this assembly.
	/// A strings class exposes a static settable ResourceManager (null: the English defaults are used)
	/// and a static UICulture; nested classes of it prefix their keys with their names ("Outer.Name").
	/// </summary>
	internal static class StringsManager
	{
		/// <summary>Outermost declaring type of a nested strings class (the one that holds ResourceManager).</summary>
		private static Type RootType(Type t)
		{
			while (t.DeclaringType != null)
				t = t.DeclaringType;
			return t;
		}

		/// <summary>Key of a member: names of the nested classes below the strings class, then the member name.</summary>
		private static string KeyOf(Type t, string name)
		{
			string key = name;
			for (; t != null && t.DeclaringType != null; t = t.DeclaringType)
				key = t.Name + "." + key;
			return key;
		}

		private static object GetStatic(Type t, string name)
		{
			PropertyInfo pi = t.GetProperty(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			return pi == null ? null : pi.GetValue(null, null);
		}

		/// <summary>Returns the resource text stored under key for the strings class, or null.</summary>
		private static string Lookup(Type stringsType, string key)
		{
			Type root = RootType(stringsType);
			ResourceManager rm = GetStatic(root, "ResourceManager") as ResourceManager;
			if (rm == null || key == null)
				return null;
			CultureInfo ci = GetStatic(root, "UICulture") as CultureInfo ?? CultureInfo.CurrentUICulture;
			try
			{
				return rm.GetString(key, ci);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the text of the string property whose getter is method, or defaultValue if no resource holds it.
		/// </summary>
		public static string GetString(MethodBase method, string defaultValue)
		{
			string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
			return Lookup(method.DeclaringType, KeyOf(method.DeclaringType, name)) ?? defaultValue;
		}

		/// <summary>Returns the text stored under key for the strings class, or defaultValue.</summary>
		public static string GetString(Type stringsType, string key, string defaultValue)
		{
			return Lookup(stringsType, key) ?? defaultValue;
		}

		/// <summary>Returns a text that is not a property of the strings class (looked up by key), or defaultValue.</summary>
		public static string GetCustomString(Type stringsType, string key, string defaultValue)
		{
			return Lookup(stringsType, key) ?? defaultValue;
		}

		/// <summary>
		/// Sets the Text of control and of its children from the resources stored under
		/// "FormType.ControlName"; controls without a resource keep their text.
		/// </summary>
		public static void LocalizeControl(Type stringsType, Control control, Type formType)
		{
			string prefix = formType.Name + ".";
			string text = Lookup(stringsType, prefix + (control is Form || control is UserControl ? "Text" : control.Name));
			if (text != null)
				control.Text = text;
			foreach (Control c in control.Controls)
				LocalizeChild(stringsType, c, prefix);
		}

		private static void LocalizeChild(Type stringsType, Control control, string prefix)
		{
			if (!string.IsNullOrEmpty(control.Name))
			{
				string text = Lookup(stringsType, prefix + control.Name);
				if (text != null)
					control.Text = text;
			}
			foreach (Control c in control.Controls)
				LocalizeChild(stringsType, c, prefix);
		}
	}

	/// <summary>
	/// DescriptionAttribute whose text is looked up in a strings class, with a fallback text.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1DescriptionAttribute : DescriptionAttribute
	{
		private readonly Type _stringsType;
		private readonly string _key;
		private bool _localized;

		public C1DescriptionAttribute(Type stringsType, string key, string description)
			: base(description)
		{
			_stringsType = stringsType;
			_key = key;
		}

		public override string Description
		{
			get
			{
				if (!_localized)
				{
					_localized = true;
					DescriptionValue = StringsManager.GetString(_stringsType, _key, base.Description);
				}
				return base.Description;
			}
		}
	}

	/// <summary>
	/// CategoryAttribute whose name is looked up in a strings class, with a fallback name.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1CategoryAttribute : CategoryAttribute
	{
		private readonly Type _stringsType;
		private readonly string _key;

		public C1CategoryAttribute(Type stringsType, string categoryName)
			: this(stringsType, categoryName, categoryName)
		{
		}

		public C1CategoryAttribute(Type stringsType, string key, string categoryName)
			: base(categoryName)
		{
			_stringsType = stringsType;
			_key = key;
		}

		protected override string GetLocalizedString(string value)
		{
			return StringsManager.GetString(_stringsType, _key, null) ?? base.GetLocalizedString(value);
		}
	}
}
