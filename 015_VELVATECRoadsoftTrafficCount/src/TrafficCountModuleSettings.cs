/*
 * Holds the traffic-count module's serializable user settings, built on ModuleSettingsBase, whose
 * OnPropertyChanged each mutator calls with the property's name. Setters notify only when the
 * value actually changes, so assigning the current value is silent. The duration and interval
 * getters treat zero as unset and substitute a default in place. The recent-import list is kept
 * most recent first and capped at eight trimmed, lower-cased paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using DALRINOR.Types;
using DALRINOR.Common.Extensions;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
    [Serializable]
    public class TrafficCountModuleSettings : ModuleSettingsBase
    {
        private bool _SimpleSelection = true;
        private bool _KeepOnTop = true;
        private List<string> _RecentTCImportPaths = new List<string>();
        private int _LastDuration = 2;
        /// <summary>
        /// Starts at 3, but a zero read through LastInterval is replaced with 5, not 3.
        /// </summary>
        private int _LastInterval = 3;

        #region Settings

        public bool SimpleSelection
        {
            get { return _SimpleSelection; }
            set
            {
                if (_SimpleSelection != value)
                {
                    _SimpleSelection = value;
                    OnPropertyChanged("SimpleSelection");
                }
            }
        }

        public bool KeepOnTop
        {
            get { return _KeepOnTop; }
            set
            {
                if (_KeepOnTop != value)
                {
                    _KeepOnTop = value;
                    OnPropertyChanged("KeepOnTop");
                }
            }
        }

        public int LastDuration
        {
            get
            {
                // Zero is rewritten to 2 inside the getter, without raising a change notification.
                if (_LastDuration == 0)
                {
                    _LastDuration = 2;
                }

                return _LastDuration;
            }
            set
            {
                if (_LastDuration != value)
                {
                    _LastDuration = value;
                    OnPropertyChanged("LastDuration");
                }
            }
        }

        public int LastInterval
        {
            get
            {
                if (_LastInterval == 0)
                {
                    _LastInterval = 5;
                }

                return _LastInterval;
            }
            set
            {
                if (_LastInterval != value)
                {
                    _LastInterval = value;
                    OnPropertyChanged("LastInterval");
                }
            }
        }

        #endregion

        #region Recent TC Import Paths for Filename Persistence

        /// <summary>
        /// Returns the live list, so edits made through it skip the normalization, the cap of eight
        /// and the notification.
        /// </summary>
        public List<string> RecentTCImportPaths
        {
            get { return _RecentTCImportPaths; }
        }

        internal void AddTCImportPathToRecent(string path)
        {
            if (string.IsNullOrEmpty(path.Trim()))
            {
                return;
            }

            // Lower-casing makes matching case-insensitive, so ' A.TXT ' and 'a.txt' become the
            // same entry.
            path = path.Trim().ToLower();

            // An existing entry is removed first, so re-adding it moves it to the front instead of
            // duplicating it.
            if(_RecentTCImportPaths.Contains(path))
            {
                _RecentTCImportPaths.Remove(path);
            }

            _RecentTCImportPaths.Insert(0, path);

            // At most one entry can exceed the cap per call: with eight entries and a new path the
            // count reaches nine, and the last, oldest entry is dropped.
            if ( _RecentTCImportPaths.Count > 8 )
            {
                _RecentTCImportPaths.RemoveAt( _RecentTCImportPaths.Count - 1 );
            }

            OnPropertyChanged( "RecentTCImportPaths" );
        }

        internal void RemoveTCImportPathFromRecent( string path )
        {
            if ( string.IsNullOrEmpty( path.Trim() ) )
            {
                return;
            }

            // Normalized the same way as in AddTCImportPathToRecent so stored entries match; the
            // notification fires only when an entry was actually removed.
            path = path.Trim().ToLower();

            if ( _RecentTCImportPaths.Remove( path ) )
            {
                OnPropertyChanged( "RecentTCImportPaths" );
            }
        }

        #endregion Recent TC Import Paths for Filename Persistence
    }
}
