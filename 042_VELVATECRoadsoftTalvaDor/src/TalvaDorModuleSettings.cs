/*
 * Serializable per-user settings for the module, stored with user data through the Core module's
 * settings base. Nested settings objects are created lazily in their getters. Their setters move
 * the PropertyChanged subscription from the old object to the new one, and OnDeserialized
 * re-subscribes after loading. Changes in the three submission form settings objects are forwarded
 * at once under the child's property name. Report engine changes are coalesced into one
 * "ReportEngineSettings" notification. The recent import path list is kept most-recent-first,
 * lowercased and capped at five entries.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using DALRINOR.Common;
using System.Diagnostics;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Core;
#endregion

namespace VELVATEC.Roadsoft.TalvaDor
{
    // Settings for the module are serialized and stored with the user data (through the Core module).
    [Serializable]
    public class TalvaDorModuleSettings : ModuleSettingsBase
    {
        #region Fields
        private DateTime _ExportBeginDate;
        /// <summary>
        /// Created inline and only ever replaced by deserialization. Entries are trimmed and
        /// lowercased, newest first, with at most five.
        /// </summary>
        private List<string> _RecentLDCImportPaths = new List<string>();
        private SubmissionFormSettings _MIRELocalFormSettings;
        private SubmissionFormSettings _MIREMDOTFormSettings;
        private SubmissionFormSettings _MIREExportFormSettings;
		private ReportEngineSettings _ReportEngineSettings;
        private string _JurisdctionName;
        private DALRINOR.Roadsoft.Shared.PCL.FWJurisdictionType _JurisdictionType;
        /// <summary>
        /// Among the plain value properties, only this counter raises a change notification when
        /// set.
        /// </summary>
        private int _MigrationFW15CancelCount;
        private bool _DoNotShowRALLANEXTreatmentClassMappingForm;
        private DateTime _DoNotShowMappingDate;
        #endregion

        #region Properties
        /// <summary>
        /// The setter only stores the value; no change notification is raised.
        /// </summary>
        public bool DoNotShowRALLANEXTreatmentClassMappingForm
        {
            get { return _DoNotShowRALLANEXTreatmentClassMappingForm; }
            set
            {
                if (_DoNotShowRALLANEXTreatmentClassMappingForm != value)
                {
                    _DoNotShowRALLANEXTreatmentClassMappingForm = value;
                }
            }
        }
        public DateTime DoNotShowMappingDate
        {
            get { return _DoNotShowMappingDate; }
            set
            {
                if (_DoNotShowMappingDate != value)
                {
                    _DoNotShowMappingDate = value;
                }
            }
        }
        public DateTime ExportBeginDate
        {
            get
            {
                return _ExportBeginDate;
            }
            set
            {
                if (_ExportBeginDate != value)
                {
                    _ExportBeginDate = value;
                }
            }
        }

        /// <summary>
        /// Returns the live list, so edits made directly through it raise no notification; the Add
        /// and Remove methods below do raise one.
        /// </summary>
        public List<String> RecentLDCImportPaths
        {
            get { return _RecentLDCImportPaths; }
        }

        public String JurisdictionName
        {
            get { return _JurisdctionName; }
            set { if (_JurisdctionName != value) _JurisdctionName = value; }
        }
        public DALRINOR.Roadsoft.Shared.PCL.FWJurisdictionType JurisdictionType
        {
            get { return _JurisdictionType; }
            set { if (_JurisdictionType != value) _JurisdictionType = value; }
        }
        public int MigrationFW15CancelCount
        {
            get { return _MigrationFW15CancelCount; }
            set
            {
                if (_MigrationFW15CancelCount != value)
                {
                    _MigrationFW15CancelCount = value;
                    OnPropertyChanged("MigrationFW15CancelCount");
                }
            }
        }
        /// <summary>
        /// The getter assigns through the property rather than the field, so a lazily created
        /// object is subscribed just like one set from outside.
        /// </summary>
        public SubmissionFormSettings MIREExportFormSettings
        {
            get
            {
                if (_MIREExportFormSettings == null)
                    MIREExportFormSettings = new SubmissionFormSettings();
                return _MIREExportFormSettings;
            }
            set
            {
                if (_MIREExportFormSettings != value)
                {
                    // The handler is detached before the reference is replaced, so a discarded
                    // object no longer forwards its changes through this settings object.
                    if (_MIREExportFormSettings != null)
                        _MIREExportFormSettings.PropertyChanged -= _MIREFormSettings_PropertyChanged;

                    _MIREExportFormSettings = value;
                    if (_MIREExportFormSettings != null)
                        _MIREExportFormSettings.PropertyChanged += _MIREFormSettings_PropertyChanged;
                }
            }
        }
        public SubmissionFormSettings MIRELocalFormSettings
        {
            get
            {
                if (_MIRELocalFormSettings == null)
                    MIRELocalFormSettings = new SubmissionFormSettings();
                return _MIRELocalFormSettings;
            }
            set
            {
                if (_MIRELocalFormSettings != value)
                {
                    if (_MIRELocalFormSettings != null)
                        _MIRELocalFormSettings.PropertyChanged -= _MIREFormSettings_PropertyChanged;

                    _MIRELocalFormSettings = value;
                    if (_MIRELocalFormSettings != null)
                        _MIRELocalFormSettings.PropertyChanged += _MIREFormSettings_PropertyChanged;
                }
            }
        }
        public SubmissionFormSettings MIREMDOTFormSettings
        {
            get
            {
                if (_MIREMDOTFormSettings == null)
                    MIREMDOTFormSettings = new SubmissionFormSettings();
                return _MIREMDOTFormSettings;
            }
            set
            {
                if (_MIREMDOTFormSettings != value)
                {
                    if (_MIREMDOTFormSettings != null)
                        _MIREMDOTFormSettings.PropertyChanged -= _MIREFormSettings_PropertyChanged;

                    _MIREMDOTFormSettings = value;
                    if (_MIREMDOTFormSettings != null)
                        _MIREMDOTFormSettings.PropertyChanged += _MIREFormSettings_PropertyChanged;
                }
            }
        }

		public ReportEngineSettings ReportEngineSettings
		{
			get
			{
				if ( _ReportEngineSettings == null )
					ReportEngineSettings = new ReportEngineSettings();
				return _ReportEngineSettings;
			}
			set
			{
				if ( _ReportEngineSettings != value )
				{
					if ( _ReportEngineSettings != null )
						_ReportEngineSettings.PropertyChanged -= _ReportEngineSettings_PropertyChanged;

					_ReportEngineSettings = value;
					if ( _ReportEngineSettings != null )
						_ReportEngineSettings.PropertyChanged += _ReportEngineSettings_PropertyChanged;
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Bursts of changes are coalesced. A delayed action is registered under this key only when
		/// DelayedEventHandler reports none pending, and that action then raises a single
		/// "ReportEngineSettings" notification.
		/// </summary>
		void _ReportEngineSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string delayEventHandle = "_ReportEngineSettings_PropertyChanged";
            if ( !DelayedEventHandler.DelayedEvent( this, delayEventHandle ) )
            {
                DelayedEventHandler.DelayedEvent(this, delayEventHandle, System.Threading.SynchronizationContext.Current, 500,
                new Action(delegate()
                {
                    OnPropertyChanged( "ReportEngineSettings" );
                }));
            }
        }
        void _ReportFormSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
        }
        //Applies subscriptions that could not be deserialized
        [OnDeserialized()]
        void OnDeserialized(StreamingContext contextIsUseless)
        {
            // The fields are used rather than the properties, so members that are still null stay
            // null until first read; the getter then creates and subscribes them.
            if (_ReportEngineSettings != null)
                _ReportEngineSettings.PropertyChanged += _ReportEngineSettings_PropertyChanged;
            if (_MIRELocalFormSettings != null)
                _MIRELocalFormSettings.PropertyChanged += _MIREFormSettings_PropertyChanged;
            if (_MIREMDOTFormSettings != null)
                _MIREMDOTFormSettings.PropertyChanged += _MIREFormSettings_PropertyChanged;
            if (_MIREExportFormSettings != null)
                _MIREExportFormSettings.PropertyChanged += _MIREFormSettings_PropertyChanged;
        }
        /// <summary>
        /// The child's property name is passed on unchanged, so listeners cannot tell which of the
        /// three form settings objects changed.
        /// </summary>
        private void _MIREFormSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        protected override void Dispose(bool disposing)
        {

            // Assigning through the property detaches the handler before the reference is dropped.
            // Any exception is traced and swallowed so base.Dispose still runs.
            try { if (_MIRELocalFormSettings != null) MIRELocalFormSettings = null; }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting MIRELocalFormSettings = null: " + ex.ToString(), this.GetType().Name );
            }

            // The field is cleared directly, and exceptions are traced and swallowed the same way.
            try { if (_MIREMDOTFormSettings != null) _MIREMDOTFormSettings = null; }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting _MIREMDOTFormSettings = null: " + ex.ToString(), this.GetType().Name);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a path to the most recently used LDC import path list.
        /// </summary>
        /// <param name="path"></param>
        internal void AddLDCImportPathToRecent(string path)
        {
            // Trim throws on a null path, while empty or whitespace-only paths are ignored. For
            // example, with [a,b,c,d,e], adding "C " moves "c" to the front to give [c,a,b,d,e];
            // adding "f" then gives six entries, so the last is dropped to leave [f,c,a,b,d].
            if (String.IsNullOrEmpty(path.Trim()))
            {
                return;
            }
            // Lowercasing makes duplicate detection ignore case, and it also means the stored form
            // is always lowercase.
            path = path.Trim().ToLower();
            if (_RecentLDCImportPaths.Contains(path))
            {
                _RecentLDCImportPaths.Remove(path);
            }
            _RecentLDCImportPaths.Insert(0, path);
            // Each call adds at most one entry, so removing one entry is enough to keep the cap of
            // five.
            if (_RecentLDCImportPaths.Count > 5)
            {
                _RecentLDCImportPaths.RemoveAt(_RecentLDCImportPaths.Count - 1);
            }
            OnPropertyChanged("RecentLDCImportPaths");
        }

        /// <summary>
        /// Removes a path from the most recently used LDC import path list.
        /// </summary>
        /// <param name="path"></param>
        internal void RemoveLDCImportPathFromRecent(string path)
        {
            // The path is normalized the same way as in AddLDCImportPathToRecent so that "C:\X "
            // matches a stored "c:\x". Remove returns false when the path is absent, so a
            // notification is raised only when the list changed.
            if (String.IsNullOrEmpty(path.Trim()))
            {
                return;
            }
            path = path.Trim().ToLower();
            if (_RecentLDCImportPaths.Remove(path))
            {
                OnPropertyChanged("RecentLDCImportPaths");
            }
        }
		#endregion
	}
}
