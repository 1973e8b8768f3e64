namespace C1.Win.Localization
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// Looks up localized strings. A strings class keeps its ResourceManager (and optionally UICulture) in
    /// static properties; each string property passes its own getter and the built-in text, and the key is
    /// the property's name.
    /// </summary>
    internal static class StringsManager
    {
        public static string GetString(MethodBase method, string defaultValue)
        {
            if (method == null)
                return defaultValue;
            var name = method.Name.StartsWith("get_", StringComparison.Ordinal) ? method.Name.Substring(4) : method.Name;
            return GetString(method.DeclaringType, name, defaultValue);
        }

        public static string GetString(Type stringsClass, string key, string defaultValue)
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var rm = stringsClass?.GetProperty("ResourceManager", flags)?.GetValue(null, null) as ResourceManager;
            if (rm == null)
                return defaultValue;
            var culture = stringsClass.GetProperty("UICulture", flags)?.GetValue(null, null) as CultureInfo ?? CultureInfo.CurrentUICulture;
            try
            {
                return rm.GetString(key, culture) ?? defaultValue;
            }
            catch (MissingManifestResourceException)
            {
                return defaultValue;
            }
        }
    }

    /// <summary>
    /// A description looked up in a strings class by key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal class C1DescriptionAttribute : DescriptionAttribute
    {
        public C1DescriptionAttribute(Type stringsClass, string key, string description)
            : base(StringsManager.GetString(stringsClass, key, description))
        {
        }
    }

    /// <summary>
    /// A category looked up in a strings class by key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal class C1CategoryAttribute : CategoryAttribute
    {
        private readonly Type _stringsClass;

        public C1CategoryAttribute(Type stringsClass, string key)
            : base(key)
        {
            _stringsClass = stringsClass;
        }

        protected override string GetLocalizedString(string value)
        {
            return StringsManager.GetString(_stringsClass, value, value);
        }
    }

    /// <summary>
    /// Marks a strings class whose strings end users may localize.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal class EndUserLocalizeOptionsAttribute : Attribute
    {
    }
}
