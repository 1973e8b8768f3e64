using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    /// The saved settings of one docked window: its custom values by key.
    /// </summary>
    [DataContract]
    public class BindingDockContentSettings
    {
        [DataMember]
        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// One window's settings in the form a settings file stores them: the window's key and its
    /// settings.
    /// </summary>
    [DataContract]
    public class DictionaryHelper
    {
        public DictionaryHelper() { }

        public DictionaryHelper(string key, BindingDockContentSettings value)
        {
            Key = key;
            Value = value;
        }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public BindingDockContentSettings Value { get; set; }
    }

    /// <summary>
    /// Keeps the custom settings of a module's settings object: the values by key (primitive types
    /// and strings, as ICTTSettings takes them) and the settings of each of its windows. For the
    /// file, the values become one line each (key, type and value split by tabs, the value in the
    /// invariant culture) and the windows a list of DictionaryHelper.
    /// </summary>
    public static class CustomSettingsHelper
    {
        private const char Separator = '\t';

        /// <summary>The value stored under the key, converted to T; def when the key holds none.</summary>
        public static T GetCustomSetting<T>(string key, T def, Dictionary<string, object> customSettings, Dictionary<string, BindingDockContentSettings> formSettings)
        {
            object value;
            if (key == null || customSettings == null || !customSettings.TryGetValue(key, out value) || value == null)
            {
                return def;
            }

            if (value is T)
            {
                return (T)value;
            }

            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static void SetCustomSetting<T>(string key, T value, Dictionary<string, object> customSettings, Dictionary<string, BindingDockContentSettings> formSettings)
        {
            customSettings[key] = value;
        }

        /// <summary>
        /// Builds the working dictionaries from what a settings file held.
        /// </summary>
        public static void OnDeserialized(string customSettingsString, List<DictionaryHelper> serializableFormSettings,
            out Dictionary<string, object> customSettings, out Dictionary<string, BindingDockContentSettings> formSettings)
        {
            customSettings = new Dictionary<string, object>();
            formSettings = new Dictionary<string, BindingDockContentSettings>();

            if (!string.IsNullOrEmpty(customSettingsString))
            {
                foreach (var line in customSettingsString.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = line.Split(new[] { Separator }, 3);
                    if (parts.Length < 3)
                    {
                        continue;
                    }

                    var type = Type.GetType(parts[1], false);
                    customSettings[Unescape(parts[0])] = type == null || type == typeof(string)
                        ? Unescape(parts[2])
                        : Convert.ChangeType(parts[2], type, CultureInfo.InvariantCulture);
                }
            }

            if (serializableFormSettings != null)
            {
                foreach (var helper in serializableFormSettings)
                {
                    if (helper?.Key != null)
                    {
                        formSettings[helper.Key] = helper.Value ?? new BindingDockContentSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the working dictionaries into what a settings file holds.
        /// </summary>
        public static void OnSerializing(Dictionary<string, object> customSettings, Dictionary<string, BindingDockContentSettings> formSettings,
            out string customSettingsString, out List<DictionaryHelper> serializableFormSettings)
        {
            var text = new StringBuilder();
            if (customSettings != null)
            {
                foreach (var pair in customSettings)
                {
                    if (pair.Value == null)
                    {
                        continue;
                    }

                    text.Append(Escape(pair.Key)).Append(Separator)
                        .Append(pair.Value.GetType().FullName).Append(Separator)
                        .Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)))
                        .Append('\n');
                }
            }

            customSettingsString = text.ToString();

            serializableFormSettings = new List<DictionaryHelper>();
            if (formSettings != null)
            {
                foreach (var pair in formSettings)
                {
                    serializableFormSettings.Add(new DictionaryHelper(pair.Key, pair.Value));
                }
            }
        }

        private static string Escape(string text) =>
            (text ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        private static string Unescape(string text)
        {
            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    switch (text[i])
                    {
                        case 't': result.Append('\t'); break;
                        case 'r': result.Append('\r'); break;
                        case 'n': result.Append('\n'); break;
                        default: result.Append(text[i]); break;
                    }
                }
                else
                {
                    result.Append(text[i]);
                }
            }

            return result.ToString();
        }
    }
}
