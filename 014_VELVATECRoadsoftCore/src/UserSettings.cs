/*
 * Holds per-user preferences and persists them as XML in Core.Settings.xml under the local
 * application data folder. The preferences are contact details, recent import and export folders,
 * and the work order manager form's filters, sort and column layout. Outside the class, Load is
 * the only way to get an instance, because the constructor is private. Load first converts and
 * removes a legacy Core.Settings.dat file if one exists, then reads the XML and falls back to
 * defaults when nothing usable is found. Properties raise no change notification, and Save writes
 * the whole object after a short delay, so a burst of calls gives one write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;

using DALRINOR.Common;
using DALRINOR.Common.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The XmlIgnore attributes below keep members out of the XML form, which is the form Load and
    /// Save read and write.
    /// </summary>
    [Serializable]
    public class UserSettings
    {
        #region Fields

        /// <summary>
        /// Both path fields are static and are filled lazily by their getters, so every instance
        /// reads and writes the same two files.
        /// </summary>
        [NonSerialized]
        private static string _SettingsFile;
        [NonSerialized]
        private static string _SettingsFileLegacy;

        #region Backing fields for public properties

        private bool _AnimalCrashesVisible;
        private string _EmailAddress;
        /// <summary>
        /// The recent-path lists are the only fields the constructor creates. Every other reference
        /// field, such as the sort list and the column maps, starts null on a fresh instance.
        /// </summary>
        private BindingList<string> _RecentExportPaths;
        private BindingList<string> _RecentImportPaths;
        private string _UserAgency;
        private string _UserName;
        /// <summary>
        /// Date fields start as DateTime.MinValue on a fresh instance. Their getters below replace
        /// any value before 1900 with today's date.
        /// </summary>
        private DateTime _WorkOrderManagerForm_EnteredDateFrom;
        private DateTime _WorkOrderManagerForm_EnteredDateTo;
        private bool _WorkOrderManagerForm_EnteredDateFrom_OnOff;
        private bool _WorkOrderManagerForm_EnteredDateTo_OnOff;
        private DateTime _WorkOrderManagerForm_CompletedDateFrom;
        private DateTime _WorkOrderManagerForm_CompletedDateTo;
        private bool _WorkOrderManagerForm_CompletedDateFrom_OnOff;
        private bool _WorkOrderManagerForm_CompletedDateTo_OnOff;
        private bool _WorkOrderManagerForm_StatusOpen;
        private bool _WorkOrderManagerForm_StatusOnHold;
        private bool _WorkOrderManagerForm_StatusCompleted;
        private bool _WorkOrderManagerForm_PriorityNormal;
        private bool _WorkOrderManagerForm_PriorityUrgent;
        private bool _WorkOrderManagerForm_PriorityHigh;
        private bool _WorkOrderManagerForm_PriorityLow;
        private bool _WorkOrderManagerForm_WorkOrderNumber_OnOff;
        private string _WorkOrderManagerForm_WorkOrderNumber;
        private bool _WorkOrderManagerForm_AssignedTo_OnOff;
        private string _WorkOrderManagerForm_AssignedTo;
        private bool _WorkOrderManagerForm_AuthorizedBy_OnOff;
        private string _WorkOrderManagerForm_AuthorizedBy;
        private List<string> _WorkOrderManagerForm_Sort;
        /// <summary>
        /// Column order and width are each exposed twice: a SerializableDictionary property that
        /// goes into the XML, and an XmlIgnore Dictionary property over the same field.
        /// </summary>
        private SerializableDictionary<string, int> _WorkOrderManagerForm_ColumnOrder;
        private SerializableDictionary<string, int> _WorkOrderManagerForm_ColumnWidth;
        private bool _WorkOrderManagerForm_SignsOrSupports_OnOff;
        private int _WorkOrderManagerForm_SignsOrSupports;

        #endregion

        #endregion

        #region Static methods

        /// <summary>
        /// Returns an unmodifiable instance of <see cref="UserSettings"/>, from the data contained in the settings file.
        /// </summary>
        /// <returns></returns>
        public static UserSettings Load()
        {
            #region 2026.0 Issue #272:  Convert from Binary to Xml settings file save/load - Cleanup legacy settings file

            // Holds the legacy object first and is then reused for the XML read.
            object settings = null;
            // Migration runs only while the .dat file exists. The file is deleted at the end of
            // this block, so later loads go straight to the XML read.
            if (File.Exists(UserSettings.SettingsFileLegacy))
            {
                try
                {
                    // A legacy file that cannot be read leaves settings null. The exception is
                    // dropped, and the block moves on to deleting the file.
                    settings = PortableUtils.LoadSavedSettings(UserSettings.SettingsFileLegacy);
                }
                catch (Exception) { }

                if (settings != null)
                {
                    try
                    {
                        // The legacy object is written out as the XML settings file. A failure
                        // here is only traced.
                        PortableUtils.SaveSettingsToXmlFile(settings, UserSettings.SettingsFile);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") saving legacy settings to xml file: " + ex.ToString(), MethodInfo.GetCurrentMethod().DeclaringType.Name);
                    }
                }

                try
                {
                    // The legacy file is deleted whether or not it could be read or converted, so
                    // a .dat file that cannot be read is discarded, not retried.
                    File.Delete(UserSettings.SettingsFileLegacy);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") deleting legacy settings file: " + ex.ToString(), MethodInfo.GetCurrentMethod().DeclaringType.Name);
                }
            }

            #endregion

            try
            {
                // On success this replaces settings with the object read from XML. If the read
                // throws, settings keeps whatever the legacy step produced, and that object is
                // what the cast below is applied to.
                settings = PortableUtils.LoadSavedXmlSettings(UserSettings.SettingsFile, typeof(UserSettings));
            }
            catch (Exception) { }

            // Null means no usable file was found, for example on a first run with neither file
            // present. A default instance with empty recent-path lists is returned, and nothing is
            // written until Save.
            if (settings == null)
            {
                return new UserSettings();
            }

            return (UserSettings)settings;
        }

        #region Private static properties

        [XmlIgnore()]
        private static string SettingsFile
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Built on first use by combining the local application data path with the file
                // name. Later calls return the cached string.
                if (String.IsNullOrEmpty(_SettingsFile))
                {
                    _SettingsFile = System.IO.Path.Combine(CoreUtils.LocalAppDataPath, "Core.Settings.xml");
                }
                return _SettingsFile;
            }
        }

        [XmlIgnore()]
        private static string SettingsFileLegacy
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // Uses the same lazy pattern as SettingsFile, for the .dat file that Load converts
                // and deletes.
                if (String.IsNullOrEmpty(_SettingsFileLegacy))
                {
                    _SettingsFileLegacy = System.IO.Path.Combine(CoreUtils.LocalAppDataPath, "Core.Settings.dat");
                }
                return _SettingsFileLegacy;
            }
        }

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the visibility of the animal crashes with the FormCrashFilters.
        /// </summary>
        public bool AnimalCrashesVisible
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _AnimalCrashesVisible;
            }
            set
            {
                // Assigning only on change has no further effect: no event is raised and nothing
                // is saved, so callers must call Save themselves. The same holds for every setter
                // in this class.
                if (_AnimalCrashesVisible != value)
                {
                    _AnimalCrashesVisible = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the E-Mail address of the user.
        /// </summary>
        public string EmailAddress
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _EmailAddress;
            }
            set
            {
                if (_EmailAddress != value)
                {
                    _EmailAddress = value;
                }
            }
        }

        /// <summary>
        /// Gets the recent export paths.
        /// </summary>
        public BindingList<string> RecentExportPaths
        {
            get
            {
                // Get-only. Callers change the list through AddRecentExportPath or directly on the
                // returned BindingList, which is the same object this instance keeps.
                return _RecentExportPaths;
            }
        }

        /// <summary>
        /// Gets the recent import paths.
        /// </summary>
        public BindingList<string> RecentImportPaths
        {
            get
            {
                // Like RecentExportPaths, this returns the live list, not a copy.
                return _RecentImportPaths;
            }
        }

        /// <summary>
        /// Gets or sets the User Agency.
        /// </summary>
        public string UserAgency
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _UserAgency;
            }
            set
            {
                if (_UserAgency != value)
                {
                    _UserAgency = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the User Name.
        /// </summary>
        public string UserName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _UserName;
            }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserSettings"/> class.
        /// </summary>
        private UserSettings()
        {
            // Only these two lists are created here, so the Add methods can run on a fresh
            // instance without null checks.
            _RecentExportPaths = new BindingList<string>();
            _RecentImportPaths = new BindingList<string>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds the given path to the recent export paths.
        /// </summary>
        public void AddRecentExportPath(string path)
        {
            // Empty means no match. The loop records an existing entry that equals path ignoring
            // case, for example C:\Data matching c:\data.
            string removeItem = String.Empty;
            foreach (string item in _RecentExportPaths)
            {
                if (item.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    removeItem = item;
                    break;
                }
            }
            // Removing the old entry before inserting moves a repeated path to the front instead
            // of listing it twice. The entry keeps the casing of the new call.
            if (!String.IsNullOrEmpty(removeItem))
            {
                _RecentExportPaths.Remove(removeItem);
            }
            // The trim runs before the insert and only when more than five entries remain, so the
            // list settles at six. With six entries and a new path, the last is dropped and the
            // insert brings the count back to six; with five, nothing is dropped and it grows to
            // six.
            if (_RecentExportPaths.Count() > 5)
            {
                _RecentExportPaths.Remove(_RecentExportPaths.Last());
            }
            // Index 0 always holds the most recently added path.
            _RecentExportPaths.Insert(0, path);
        }

        /// <summary>
        /// Adds the given path to the recent import paths.
        /// </summary>
        public void AddRecentImportPath(string path)
        {
            // Follows the same steps as AddRecentExportPath on the import list: case-insensitive
            // removal of an existing match, trim, then insert at the front.
            string removeItem = String.Empty;
            foreach (string item in _RecentImportPaths)
            {
                if (item.Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    removeItem = item;
                    break;
                }
            }
            if (!String.IsNullOrEmpty(removeItem))
            {
                _RecentImportPaths.Remove(removeItem);
            }
            // As with exports, the import list stops growing at six entries.
            if (_RecentImportPaths.Count() > 5)
            {
                _RecentImportPaths.Remove(_RecentImportPaths.Last());
            }
            _RecentImportPaths.Insert(0, path);
        }

        /// <summary>
        /// Saves the current instance of <see cref="UserSettings"/> to the settings file.
        /// </summary>
        public void Save()
        {
            // Name under which DelayedEventHandler tracks this object's pending save.
            const string delayedMethodName = "UserSettings.Save";
            // The 500 ms timer is registered only when this two-argument check returns false.
            // Otherwise the call adds nothing.
            if (!DelayedEventHandler.DelayedEvent(this, delayedMethodName))
            {
                // Start a timer to fire after 500ms and collapse other calls to Save during that time
                DelayedEventHandler.DelayedEvent(this, delayedMethodName, SynchronizationContext.Current, 500, new Action(() =>
                {
                    // The lambda captures this, so the file gets the object's state when the timer
                    // fires, not when Save was called; changes made in between are written too.
                    // The current SynchronizationContext is passed along and is null on threads
                    // that have none.
                    PortableUtils.SaveSettingsToXmlFile(this, UserSettings.SettingsFile);
                }));
            }
        }

        #endregion
        /// <summary>
        /// The From and To dates of both the Entered and the Completed filters follow one rule: a
        /// stored value before 1 Jan 1900 is replaced with today's date, and the getter writes that
        /// date back to the field. On a fresh instance the field is DateTime.MinValue, so the first
        /// read returns DateTime.Today and a later Save stores it.
        /// </summary>
        public DateTime WorkOrderManagerForm_EnteredDateFrom
        {
            get 
            {
                // The cutoff catches DateTime.MinValue (year 1) and any other very early date. A
                // value of exactly 1900-01-01 passes unchanged.
                DateTime dtTestDate = new DateTime(1900, 1, 1);
                if (_WorkOrderManagerForm_EnteredDateFrom < dtTestDate)
                {
                    // DateTime.Today is midnight local time, so the replaced value carries no time
                    // of day.
                    _WorkOrderManagerForm_EnteredDateFrom = DateTime.Today;
                }
                return _WorkOrderManagerForm_EnteredDateFrom; 
            }
            set 
            { 
                // Values before 1900 are accepted here and are replaced only on the next read.
                if (value != _WorkOrderManagerForm_EnteredDateFrom)
                {
                    _WorkOrderManagerForm_EnteredDateFrom = value;
                }
            }
        }
        /// <summary>
        /// Follows the same rule as EnteredDateFrom. Nothing checks that the To date falls after
        /// the From date.
        /// </summary>
        public DateTime WorkOrderManagerForm_EnteredDateTo
        {
            get 
            {
                DateTime dtTestDate = new DateTime(1900, 1, 1);
                if (_WorkOrderManagerForm_EnteredDateTo < dtTestDate)
                {
                    _WorkOrderManagerForm_EnteredDateTo = DateTime.Today;
                }
                return _WorkOrderManagerForm_EnteredDateTo; 
            }
            set 
            { 
                if (value != _WorkOrderManagerForm_EnteredDateTo)
                {
                    _WorkOrderManagerForm_EnteredDateTo = value;
                }
            }
        }
        /// <summary>
        /// Only the flag is stored. The date getters return a value whether the flag is on or off.
        /// </summary>
        public bool WorkOrderManagerForm_EnteredDateFrom_OnOff
        {
            get { return _WorkOrderManagerForm_EnteredDateFrom_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_EnteredDateFrom_OnOff)
                {
                    _WorkOrderManagerForm_EnteredDateFrom_OnOff = value;
                }
            }
        }
        public bool WorkOrderManagerForm_EnteredDateTo_OnOff
        {
            get { return _WorkOrderManagerForm_EnteredDateTo_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_EnteredDateTo_OnOff)
                {
                    _WorkOrderManagerForm_EnteredDateTo_OnOff = value;
                }
            }
        }
        /// <summary>
        /// Uses the same pre-1900 replacement as the entered dates.
        /// </summary>
        public DateTime WorkOrderManagerForm_CompletedDateFrom
        {
            get 
            {
                DateTime dtTestDate = new DateTime(1900, 1, 1);
                if (_WorkOrderManagerForm_CompletedDateFrom < dtTestDate)
                {
                    _WorkOrderManagerForm_CompletedDateFrom = DateTime.Today;
                }
                return _WorkOrderManagerForm_CompletedDateFrom; 
            }
            set 
            { 
                if (value != _WorkOrderManagerForm_CompletedDateFrom)
                {
                    _WorkOrderManagerForm_CompletedDateFrom = value;
                }
            }
        }
        /// <summary>
        /// Uses the same pre-1900 replacement, so reading this property can change the stored
        /// field.
        /// </summary>
        public DateTime WorkOrderManagerForm_CompletedDateTo
        {
            get 
            {
                DateTime dtTestDate = new DateTime(1900, 1, 1);
                if (_WorkOrderManagerForm_CompletedDateTo < dtTestDate)
                {
                    _WorkOrderManagerForm_CompletedDateTo = DateTime.Today;
                }
                return _WorkOrderManagerForm_CompletedDateTo; 
            }
            set 
            { 
                if (value != _WorkOrderManagerForm_CompletedDateTo)
                {
                    _WorkOrderManagerForm_CompletedDateTo = value;
                }
            }
        }
        public bool WorkOrderManagerForm_CompletedDateFrom_OnOff
        {
            get { return _WorkOrderManagerForm_CompletedDateFrom_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_CompletedDateFrom_OnOff)
                {
                    _WorkOrderManagerForm_CompletedDateFrom_OnOff = value;
                }
            }
        }
        public bool WorkOrderManagerForm_CompletedDateTo_OnOff
        {
            get { return _WorkOrderManagerForm_CompletedDateTo_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_CompletedDateTo_OnOff)
                {
                    _WorkOrderManagerForm_CompletedDateTo_OnOff = value;
                }
            }
        }

        /// <summary>
        /// Status and priority flags all default to false on a fresh instance, so none is set until
        /// a caller sets it.
        /// </summary>
        public bool WorkOrderManagerForm_StatusOpen
        {
            get { return _WorkOrderManagerForm_StatusOpen; }
            set
            {
                if (value != _WorkOrderManagerForm_StatusOpen)
                {
                    _WorkOrderManagerForm_StatusOpen = value;
                }
            }
        }
        public bool WorkOrderManagerForm_StatusOnHold
        {
            get { return _WorkOrderManagerForm_StatusOnHold; }
            set
            {
                if (value != _WorkOrderManagerForm_StatusOnHold)
                {
                    _WorkOrderManagerForm_StatusOnHold = value;
                }
            }
        }
        /// <summary>
        /// The serialized form of the column-order map. It starts null, so readers must handle a
        /// missing map.
        /// </summary>
        public SerializableDictionary<string, int> WorkOrderManagerFormColumnOrder
        {
            get { return _WorkOrderManagerForm_ColumnOrder; }
            set
            {
                if (value != _WorkOrderManagerForm_ColumnOrder)
                {
                    _WorkOrderManagerForm_ColumnOrder = value;
                }
            }
        }

        /// <summary>
        /// XmlIgnore keeps this view out of the XML, so the map is written only once. The setter
        /// casts, so the value must be a SerializableDictionary or null; a plain Dictionary throws
        /// InvalidCastException.
        /// </summary>
        [XmlIgnore()]
        public Dictionary<string, int> WorkOrderManagerForm_ColumnOrder
        {
            get { return _WorkOrderManagerForm_ColumnOrder; }
            set
            {
                if (value != _WorkOrderManagerForm_ColumnOrder)
                {
                    _WorkOrderManagerForm_ColumnOrder = (SerializableDictionary<string, int>)value;
                }
            }
        }

        /// <summary>
        /// The serialized form of the column-width map, sharing its field with the XmlIgnore
        /// property below.
        /// </summary>
        public SerializableDictionary<string, int> WorkOrderManagerFormColumnWidth
        {
            get { return _WorkOrderManagerForm_ColumnWidth; }
            set
            {
                if (value != _WorkOrderManagerForm_ColumnWidth)
                {
                    _WorkOrderManagerForm_ColumnWidth = value;
                }
            }
        }

        /// <summary>
        /// Follows the same cast rule as WorkOrderManagerForm_ColumnOrder: only a
        /// SerializableDictionary or null can be assigned.
        /// </summary>
        [XmlIgnore()]
        public Dictionary<string, int> WorkOrderManagerForm_ColumnWidth
        {
            get { return _WorkOrderManagerForm_ColumnWidth; }
            set
            {
                if (value != _WorkOrderManagerForm_ColumnWidth)
                {
                    _WorkOrderManagerForm_ColumnWidth = (SerializableDictionary<string, int>)value;
                }
            }
        }
        public bool WorkOrderManagerForm_StatusCompleted
        {
            get { return _WorkOrderManagerForm_StatusCompleted; }
            set
            {
                if (value != _WorkOrderManagerForm_StatusCompleted)
                {
                    _WorkOrderManagerForm_StatusCompleted = value;
                }
            }
        }

        /// <summary>
        /// The four priority flags are independent booleans; any combination, including all or
        /// none, can be stored.
        /// </summary>
        public bool WorkOrderManagerForm_PriorityNormal
        {
            get { return _WorkOrderManagerForm_PriorityNormal; }
            set
            {
                if (value != _WorkOrderManagerForm_PriorityNormal)
                {
                    _WorkOrderManagerForm_PriorityNormal = value;
                }
            }
        }
        public bool WorkOrderManagerForm_PriorityUrgent
        {
            get { return _WorkOrderManagerForm_PriorityUrgent; }
            set
            {
                if (value != _WorkOrderManagerForm_PriorityUrgent)
                {
                    _WorkOrderManagerForm_PriorityUrgent = value;
                }
            }
        }
        public bool WorkOrderManagerForm_PriorityHigh
        {
            get { return _WorkOrderManagerForm_PriorityHigh; }
            set
            {
                if (value != _WorkOrderManagerForm_PriorityHigh)
                {
                    _WorkOrderManagerForm_PriorityHigh = value;
                }
            }
        }
        public bool WorkOrderManagerForm_PriorityLow
        {
            get { return _WorkOrderManagerForm_PriorityLow; }
            set
            {
                if (value != _WorkOrderManagerForm_PriorityLow)
                {
                    _WorkOrderManagerForm_PriorityLow = value;
                }
            }
        }
        /// <summary>
        /// Null on a fresh instance. The text is stored as given, with no trimming and no link to
        /// its OnOff flag.
        /// </summary>
        public string WorkOrderManagerForm_WorkOrderNumber
        {
            get { return _WorkOrderManagerForm_WorkOrderNumber; }
            set
            {
                if (value != _WorkOrderManagerForm_WorkOrderNumber)
                {
                    _WorkOrderManagerForm_WorkOrderNumber = value;
                }
            }
        }
        public bool WorkOrderManagerForm_WorkOrderNumber_OnOff
        {
            get { return _WorkOrderManagerForm_WorkOrderNumber_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_WorkOrderNumber_OnOff)
                {
                    _WorkOrderManagerForm_WorkOrderNumber_OnOff = value;
                }
            }
        }
        /// <summary>
        /// Like WorkOrderNumber, this is stored as given and is null until set.
        /// </summary>
        public string WorkOrderManagerForm_AssignedTo
        {
            get { return _WorkOrderManagerForm_AssignedTo; }
            set
            {
                if (value != _WorkOrderManagerForm_AssignedTo)
                {
                    _WorkOrderManagerForm_AssignedTo = value;
                }
            }
        }
        public bool WorkOrderManagerForm_AssignedTo_OnOff
        {
            get { return _WorkOrderManagerForm_AssignedTo_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_AssignedTo_OnOff)
                {
                    _WorkOrderManagerForm_AssignedTo_OnOff = value;
                }
            }
        }
        public string WorkOrderManagerForm_AuthorizedBy
        {
            get { return _WorkOrderManagerForm_AuthorizedBy; }
            set
            {
                if (value != _WorkOrderManagerForm_AuthorizedBy)
                {
                    _WorkOrderManagerForm_AuthorizedBy = value;
                }
            }
        }
        public bool WorkOrderManagerForm_AuthorizedBy_OnOff
        {
            get { return _WorkOrderManagerForm_AuthorizedBy_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_AuthorizedBy_OnOff)
                {
                    _WorkOrderManagerForm_AuthorizedBy_OnOff = value;
                }
            }
        }
        /// <summary>
        /// The list passed in is kept, not copied. Later changes the caller makes to it show up
        /// here and in the next Save. Null on a fresh instance.
        /// </summary>
        public List<string> WorkOrderManagerForm_Sort
        {
            get { return _WorkOrderManagerForm_Sort; }
            set
            {
                if (value != _WorkOrderManagerForm_Sort)
                {
                    _WorkOrderManagerForm_Sort = value;
                }
            }
        }
        public bool WorkOrderManagerForm_SignsOrSupports_OnOff
        {
            get { return _WorkOrderManagerForm_SignsOrSupports_OnOff; }
            set
            {
                if (value != _WorkOrderManagerForm_SignsOrSupports_OnOff)
                {
                    _WorkOrderManagerForm_SignsOrSupports_OnOff = value;
                }
            }
        }
        /// <summary>
        /// Defaults to 0 on a fresh instance and is stored with no range check.
        /// </summary>
        public int WorkOrderManagerForm_SignsOrSupports
        {
            get { return _WorkOrderManagerForm_SignsOrSupports; }
            set
            {
                if (value != _WorkOrderManagerForm_SignsOrSupports)
                {
                    _WorkOrderManagerForm_SignsOrSupports = value;
                }
            }
        }
    }
}
