using System;
using System.Collections.Generic;
using DALRINOR.Common.WinForms.Interfaces;
using VELVATEC.Roadsoft.Core.Plugins.ImportMenu;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    /// <summary>
    /// This stores settings specific to the core menus plugin, which is a table separate from the core plugin settings.
    /// </summary>
    [Serializable]
    public class CoreMenusPluginSettings : ModuleSettingsBase
    {
        /// <summary>
        /// Recent lists are kept lower-cased and trimmed, newest first, with at most five entries.
        /// </summary>
        private bool _FeatureTogglingEnabled = false;
        private List<string> _RecentLDCImportPaths;
        private List<string> _RecentRoadsoftImportFiles;

        public CoreMenusPluginSettings()
        {
            this._RecentLDCImportPaths = new List<string>();
            this._RecentRoadsoftImportFiles = new List<string>();
        }

        [XmlIgnore, Browsable(false)]
        public bool FeatureTogglingEnabled
        {
            get 
            {
                // The getter also returns true when the Windows user domain name contains that
                // text, whatever the stored value is.
                return System.Environment.UserDomainName.Contains("ALMENIX") || _FeatureTogglingEnabled; 
            }
            set
            {
                this._FeatureTogglingEnabled = value;
            }
        }

        [Browsable(false)]
        public List<string> RecentLDCImportPaths
        {
            get 
            {
                return this._RecentLDCImportPaths;
            }
        }

        [Browsable(false)]
        public List<string> RecentRoadsoftImportFiles
        {
            get 
            {
                return this._RecentRoadsoftImportFiles;
            }
        }

        /// <summary>
        /// A null path throws on Trim, and blank input is ignored. Paths are lower-cased, so "C:\A"
        /// and "c:\a " count as one entry; adding an existing path moves it to the front.
        /// </summary>
        internal void AddLDCImportPathToRecent(string path)
        {
            if (string.IsNullOrEmpty(path.Trim()))
            {
                return;
            }
            path = path.Trim().ToLower();
            
            //first, remove any instances of the path in the current list, then
            //insert it into the first position
            if (this._RecentLDCImportPaths.Contains(path))
            {
                this._RecentLDCImportPaths.Remove(path);
            }

            this._RecentLDCImportPaths.Insert(0, path);

            // keep only the last five items in the list, and remove the last one in there
            // if the list contains more than five items
            if (this._RecentLDCImportPaths.Count > 5)
            {
                // Only one item is added per call, so dropping a single tail item keeps the count
                // at five. For example, a sixth new path pushes out the oldest.
                this._RecentLDCImportPaths.RemoveAt(this._RecentLDCImportPaths.Count - 1);
            }

            this.OnPropertyChanged("RecentLDCImportPaths");
        }

        /// <summary>
        /// Same rules as the LDC list: trimmed and lower-cased, no duplicates, newest first, at
        /// most five.
        /// </summary>
        internal void AddRoadsoftImportFileToRecent(string file)
        {
            if (string.IsNullOrEmpty(file.Trim()))
            {
                return;
            }
            file = file.Trim().ToLower();

            //first, remove any instances of the path in the current list, then
            //insert it into the first position
            if (this._RecentRoadsoftImportFiles.Contains(file))
            {
                this._RecentRoadsoftImportFiles.Remove(file);
            }

            this._RecentRoadsoftImportFiles.Insert(0, file);

            // keep only the last five items in the list, and remove the last one in there
            // if the list contains more than five items
            if (this._RecentRoadsoftImportFiles.Count > 5)
            {
                this._RecentRoadsoftImportFiles.RemoveAt(this._RecentRoadsoftImportFiles.Count - 1);
            }

            this.OnPropertyChanged("RecentRoadsoftImportFiles");
        }

        /// <summary>
        /// Normalises the same way as the add methods, so a mixed-case path still matches.
        /// PropertyChanged is raised only when something was removed.
        /// </summary>
        internal void RemoveLDCImportPathFromRecent(string path)
        {
            if (string.IsNullOrEmpty(path.Trim()))
            {
                return;
            }

            if (this._RecentLDCImportPaths.Remove(path.Trim().ToLower()))
            {
                this.OnPropertyChanged("RecentLDCImportPaths");
            }
        }

        /// <summary>
        /// Matches entries the same way as the add method. Nothing is raised when the file is not
        /// in the list.
        /// </summary>
        internal void RemoveRoadsoftImportFileFromRecent(string file)
        {
            if (string.IsNullOrEmpty(file.Trim()))
            {
                return;
            }

            if (this._RecentRoadsoftImportFiles.Remove(file.Trim().ToLower()))
            {
                this.OnPropertyChanged("RecentRoadsoftImportFiles");
            }
        }

        /// <summary>
        /// Deserialization can skip the constructor and leave the lists null, so they are created
        /// here to keep the add and remove methods working.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            if (this._RecentLDCImportPaths == null)
            {
                this._RecentLDCImportPaths = new List<string>();
            }
            if (this._RecentRoadsoftImportFiles == null)
            {
                this._RecentRoadsoftImportFiles = new List<string>();
            }
        }
    }
}
