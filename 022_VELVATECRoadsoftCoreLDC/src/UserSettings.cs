using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;

namespace VELVATEC.Roadsoft.Core.LDC
{
    /// <summary>
    /// Holds the add-on's user preferences; Load always returns an instance, falling back to empty
    /// lists when no file can be read.
    /// </summary>
    [Serializable]
    public class UserSettings
    {
        /// <summary>The path where the settings file should be saved.</summary>
        [NonSerialized]
        private static string _SettingsFile;

        /// <summary>The path where settings used to be saved to.</summary>
        [NonSerialized]
        private static string _SettingsFileLegacy;

        private BindingList<string> _RecentExportPaths;
        private BindingList<string> _RecentImportPaths;

        /// <summary>
        /// Precedence: when the legacy file exists it wins and the new file is not read at all,
        /// even if one is already present.
        /// </summary>
        public static UserSettings Load()
        {
            object settings = null;

            // If the settings file is in the legacy format, load the legacy settings, save to the new format and delete
            // the old file.
            if (File.Exists(SettingsFileLegacy))
            {
                // A failed legacy read leaves settings null, so the old file is still deleted
                // below and fresh defaults are returned.
                try { settings = PortableUtils.LoadSavedSettings(SettingsFileLegacy); }
                catch (Exception) { }

                // When we converted we saved it to the new format in the new location
                if (settings != null)
                {
                    // Saving happens before the delete; if this save throws, the exception leaves
                    // Load and the legacy file stays for the next run.
                    PortableUtils.SaveSettingsToXmlFile(settings, SettingsFile);
                }

                // delete the file in the old location (less confusion)
                try { File.Delete(SettingsFileLegacy); }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") deleting legacy settings file: "+ex.ToString(), "UserSettings");
                }

            }
            // otherwise it in the new format and at the new location
            else
            {
                // Any read failure, including a missing file, leaves settings null and yields
                // defaults instead of an exception.
                try { settings = PortableUtils.LoadSavedXmlSettings(SettingsFile, typeof(UserSettings)); }
                catch (Exception) { }
            }

            // return the loaded settings (or new settings if the load failed or the files didn't exist)
            return (settings == null) ? new UserSettings() : (UserSettings)settings;
        }

        /// <summary>
        /// Path where new settings should be saved.
        /// </summary>
        private static string SettingsFile
        {
            [DebuggerStepThrough]
            get
            {
                // Built once from the local app data folder and cached; later changes to that
                // folder are not seen.
                if (string.IsNullOrEmpty(_SettingsFile))
                    _SettingsFile = Path.Combine(CoreUtils.LocalAppDataPath, "Core.LDC.Settings.xml");
                return _SettingsFile;
            }
        }

        /// <summary>Path where settings used to be saved to.</summary>
        [XmlIgnore]
        private static string SettingsFileLegacy
        {
            [DebuggerStepThrough]
            get
            {
                if (string.IsNullOrEmpty(_SettingsFileLegacy))
                    _SettingsFileLegacy = Path.Combine(CoreUtils.LocalAppDataPath, "Core.LDC.Settings.dat");
                return _SettingsFileLegacy;
            }
        }

        public string LastLDCCloudDownloadPath { get; set; }

        /// <summary>
        /// Empty or null entries are removed on every read, so the list returned never holds
        /// blanks.
        /// </summary>
        public BindingList<string> RecentExportPaths
        {
            get
            {
                foreach (string path in _RecentExportPaths.ToList())
                {
                    if (string.IsNullOrEmpty(path))
                        _RecentExportPaths.Remove(path);
                }

                return _RecentExportPaths;
            }
        }

        public BindingList<string> RecentImportPaths
        {
            get { return _RecentImportPaths; }
        }

        /// <summary>
        /// Private constructor keeps creation to Load or the XML loader in PortableUtils.
        /// </summary>
        private UserSettings()
        {
            _RecentExportPaths = new BindingList<string>();
            _RecentImportPaths = new BindingList<string>();
        }

        public void AddRecentExportPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;

            // Empty here means no match; entries that are themselves empty never count as a match.
            var temp = string.Empty;

            foreach (var p in _RecentExportPaths)
            {
                // Case-insensitive match, so "C:\Data" replaces "c:\data" and moves it to the
                // front with the new casing.
                if (p != null && p.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    temp = p;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(temp))
                _RecentExportPaths.Remove(temp);

            // truncate...
            if (_RecentExportPaths.Count() > 5)
                _RecentExportPaths.Remove(_RecentExportPaths.Last());

            _RecentExportPaths.Insert(0, path);
        }

        /// <summary>
        /// Unlike the export version, there is no empty-path check, so null or empty paths can be
        /// stored at the front.
        /// </summary>
        public void AddRecentImportPath(string path)
        {
            string temp = string.Empty;

            foreach (var p in _RecentImportPaths)
            {
                if (p != null && p.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    temp = p;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(temp))
                _RecentImportPaths.Remove(temp);

            // truncate...
            if (_RecentImportPaths.Count() > 5)
                _RecentImportPaths.Remove(_RecentImportPaths.Last());

            _RecentImportPaths.Insert(0, path);
        }

        public void Save()
        {
            PortableUtils.SaveSettingsToXmlFile(this, SettingsFile);
        }
    }
}
