// Stand-in for C1.Win.Localization of the vendor's C1.Win assembly: strings looked up in the ResourceManager
// that a strings class publishes, with the built-in English text when there is none.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace C1.Win.Localization
{
    public static class StringsManager
    {
        /// <summary>
        /// Looks up the string of a strings property: its key is the property's name, prefixed with the
        /// names of the nested classes below the outermost one ("Errors.BarNarrowMustBePositive").
        /// </summary>
        public static string GetString(MethodBase method, string defaultValue)
        {
            string key = method.Name.StartsWith("get_", StringComparison.Ordinal) ? method.Name.Substring(4) : method.Name;
            Type type = method.DeclaringType;
            while (type.DeclaringType != null)
            {
                key = type.Name + "." + key;
                type = type.DeclaringType;
            }
            return GetCustomString(type, key, defaultValue);
        }

        /// <summary>
        /// Looks up <paramref name="key"/> in the static ResourceManager property of
        /// <paramref name="stringsType"/>; a missing manager or key gives the default.
        /// </summary>
        public static string GetCustomString(Type stringsType, string key, string defaultValue)
        {
            PropertyInfo property = stringsType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            ResourceManager manager = property == null ? null : property.GetValue(null, null) as ResourceManager;
            if (manager == null)
            {
                return defaultValue;
            }
            try
            {
                return manager.GetString(key, CultureInfo.CurrentUICulture) ?? defaultValue;
            }
            catch (MissingManifestResourceException)
            {
                return defaultValue;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class C1DescriptionAttribute : DescriptionAttribute
    {
        private readonly Type stringsType;
        private readonly string key;
        private bool localized;

        public C1DescriptionAttribute(Type stringsType, string key, string description)
            : base(description)
        {
            this.stringsType = stringsType;
            this.key = key;
        }

        public override string Description
        {
            get
            {
                if (!localized)
                {
                    localized = true;
                    DescriptionValue = StringsManager.GetCustomString(stringsType, key, DescriptionValue);
                }
                return DescriptionValue;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class C1CategoryAttribute : CategoryAttribute
    {
        private readonly Type stringsType;
        private readonly string key;

        public C1CategoryAttribute(Type stringsType, string categoryName)
            : this(stringsType, categoryName, categoryName)
        {
        }

        public C1CategoryAttribute(Type stringsType, string key, string categoryName)
            : base(categoryName)
        {
            this.stringsType = stringsType;
            this.key = key;
        }

        protected override string GetLocalizedString(string value)
        {
            return StringsManager.GetCustomString(stringsType, key, value);
        }
    }
}
