/*
 * Holds the serializable settings of the entity mirror report form: the report settings, aggregate
 * report settings kept one per AggregateEntityKey, and a string-keyed dictionary of custom
 * settings. The dictionary is not serialized itself. It is flattened into _CustomSettingsString
 * just before serialization and rebuilt from it after deserialization, so every reloaded value is
 * a string until GetCustomSetting converts it. For example, {A: 5, B: null} is stored as
 * "A$$$5%%%B$$$" and reloads as A = "5" and B = "".
 */
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.UserInterface;
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using VELVATEC.Roadsoft.Core.Reports;
using ColumnSetting = DALRINOR.Roadsoft.Shared.PCL.UserInterface.ColumnSetting;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    [System.Serializable]
    public class EntityMirrorReportFormSettings : ReportEngineSettings, ICTTSettings
    {
        public ReportSettings ReportSettings
        {
            get
            {
                // A null value falls back to ReportSettings.DefaultSettings and is stored, so the
                // getter never returns null.
                return _ReportSettings ??= ReportSettings.DefaultSettings;
            }
            set { _ReportSettings = value; }
        }
        private ReportSettings _ReportSettings = ReportSettings.DefaultSettings;

        private List<AggregateReportSettings> _AggregateReportSettings = new List<AggregateReportSettings>();

        private string _CustomSettingsString;

        [System.NonSerialized]
        private Dictionary<string, object> _CustomSettings = new Dictionary<string, object>();

        public EntityMirrorReportFormSettings()
        {
        }

        /// <summary>
        /// Removes the first entry with the same AggregateEntityKey and appends the new one, so an
        /// updated entry moves to the end of the list.
        /// </summary>
        public void AddOrUpdateAggregateReportSettings(AggregateReportSettings reportSettings)
        {
            var old = _AggregateReportSettings.FirstOrDefault(agr => agr.AggregateEntityKey == reportSettings.AggregateEntityKey);
            if (old != null)
            {
                _AggregateReportSettings.Remove(old);
            }
            _AggregateReportSettings.Add(reportSettings);
        }

        public bool GetAggregateReportSettings(string key, out AggregateReportSettings defaultReportSettings)
        {
            // A null list is replaced by an empty one before the lookup.
            if (_AggregateReportSettings == null)
            {
                _AggregateReportSettings = new List<AggregateReportSettings>();
            }

            AggregateReportSettings aggregateReportSettings = _AggregateReportSettings.FirstOrDefault(agr => agr.AggregateEntityKey == key);
            if (aggregateReportSettings == null)
            {
                defaultReportSettings = null;
                return false;
            }

            defaultReportSettings = aggregateReportSettings;
            return true;
        }


        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // A null value is written as an empty string after its key.
            _CustomSettingsString = string.Join("%%%", _CustomSettings.Select(kvp => kvp.Key + "$$$" + kvp.Value?.ToString()));
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Values come back as strings; GetCustomSetting converts them back to the requested
            // type. Empty pieces are dropped, and a key with no value gets an
            // empty string.
            var arrays = _CustomSettingsString.Split(new[] { "%%%" }, System.StringSplitOptions.RemoveEmptyEntries).Select(str => str.Split(new[] { "$$$" }, System.StringSplitOptions.RemoveEmptyEntries));
            _CustomSettings = new Dictionary<string, object>();
            foreach (var arr in arrays)
            {
                _CustomSettings.Add(arr[0], arr.Length > 1 ? arr[1] : string.Empty);
            }
        }

        /// <summary>
        /// Returns def when the key is absent.
        /// </summary>
        public T GetCustomSetting<T>(string key, T def)
        {
            object val = default(T);
            if (_CustomSettings.TryGetValue(key, out val))
            {
                // A value that is not a T (such as a string read back after reloading) is
                // converted; this throws if the conversion is not possible.
                if (val is T typed)
                {
                    return typed;
                }
                return (T)System.Convert.ChangeType(val, typeof(T));
            }

            return def;
        }

        /// <summary>
        /// An existing value for the key is replaced, so a repeated key never makes Add throw.
        /// </summary>
        public void SetCustomSetting<T>(string key, T value)
        {
            if (_CustomSettings.ContainsKey(key))
            {
                _CustomSettings.Remove(key);
            }
            _CustomSettings.Add(key, value);
        }
    }
}
