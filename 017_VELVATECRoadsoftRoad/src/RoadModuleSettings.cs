/*
 * Holds the road module's persisted user settings: project search form defaults, a history-map
 * settings object and a surface-condition trend settings object, each a serializable
 * ModuleSettingsBase. The two child settings objects are created lazily through their own setters,
 * which move a PropertyChanged subscription from the old child to the new one. A change inside a
 * child is passed on as a change of the parent property after a 500 ms delay. After binary
 * deserialization, OnDeserialized restores those subscriptions, because fields are filled without
 * the setters running.
 */
using System;
using System.Drawing;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.Classes.NonUIClasses;
using System.ComponentModel;
using System.Threading;
using DALRINOR.Common;

namespace VELVATEC.Roadsoft.Road
{
	[Serializable]
	public class RoadModuleSettings : ModuleSettingsBase
	{
		
		private ProjectFormsSettings _ProjectFormsSettings;
		public ProjectFormsSettings ProjectFormsSettings 
		{
			get {
				if (_ProjectFormsSettings == null) {
					// The first read builds the defaults: every search filter is off, both date
					// ranges span only today, and -1 stands in for "no treatment" and "no activity
					// type".
					_ProjectFormsSettings = new ProjectFormsSettings() {
						ProjectSearchForm_Status = ProjectStatus.Approved,
						ProjectSearchForm_Status_OnOff = false,
						ProjectSearchForm_SurfaceSubtype = SurfaceSubtype.UndefinedValue.ID,
						ProjectSearchForm_SurfaceSubtype_OnOff = false,
						ProjectSearchForm_Treatment = -1,
						ProjectSearchForm_Treatment_OnOff = false,
						ProjectSearchForm_RMaintActivityType = -1,
						ProjectSearchForm_RMaintActivityType_OnOff = false,
						ProjectSearchForm_StartDateTo = DateTime.Today,
						ProjectSearchForm_StartDateFrom = DateTime.Today,
						ProjectSearchForm_StartDate_OnOff = false,
						ProjectSearchForm_FinishDateTo = DateTime.Today,
						ProjectSearchForm_FinishDateFrom = DateTime.Today,
						ProjectSearchForm_FinishDate_OnOff = false
					};
				}
				return _ProjectFormsSettings;
			}
			set {
				// Compares references, so assigning a different instance with equal contents still
				// raises the change.
				if (_ProjectFormsSettings != value) {
					_ProjectFormsSettings = value;
					OnPropertyChanged("ProjectFormsSettings");
				}
			}
		}


		/// <summary>
		/// Unlike the other settings, this one is never created lazily and may be read as null.
		/// </summary>
		private StrategyModuleSettings _StrategyModuleSettings = null;
		[Obsolete]
		public StrategyModuleSettings StrategyModuleSettings {
			get { return _StrategyModuleSettings; }
			set {
				if (_StrategyModuleSettings != value) {
					_StrategyModuleSettings = value;
					OnPropertyChanged("StrategyModuleSettings");
				}
			}
		}

        private RoadHistoryMapFormSettings _RoadHistoryMapFormSettings = null;
        public RoadHistoryMapFormSettings RoadHistoryMapFormSettings
        {
            get 
            {
                if (_RoadHistoryMapFormSettings == null)
                {
                    // Assigns through the setter rather than the field, so the new object also
                    // gets the PropertyChanged subscription.
                    this.RoadHistoryMapFormSettings = new RoadHistoryMapFormSettings();
                }
                return _RoadHistoryMapFormSettings; 
            }
            set
            {
                if (_RoadHistoryMapFormSettings != value)
                {
                    // Unhooks the outgoing object first, so its later edits no longer mark this
                    // parent as changed. The setter itself raises no change notification.
                    if (_RoadHistoryMapFormSettings != null)
                    {
                        _RoadHistoryMapFormSettings.PropertyChanged -= _RoadHistoryMapFormSettings_PropertyChanged;
                    }
                    _RoadHistoryMapFormSettings = value;
                    if (_RoadHistoryMapFormSettings != null)
                    {
                        _RoadHistoryMapFormSettings.PropertyChanged += _RoadHistoryMapFormSettings_PropertyChanged;
                    }
                }
            }
        }

        private void _RoadHistoryMapFormSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string delayedEventKey = "_RoadHistoryMapFormSettings_PropertyChanged";
            // The two-argument call is checked first with the same key as the scheduling call
            // below. When it returns true, this change schedules nothing new.
            if (DelayedEventHandler.DelayedEvent(this, delayedEventKey))
            {
                return;
            }
            // Raises the parent change 500 ms later on the synchronization context of the thread
            // that saw the child change. The name passed is the parent property's name, not the
            // child's.
            DelayedEventHandler.DelayedEvent(this, delayedEventKey, System.Threading.SynchronizationContext.Current, 500, delegate
            {
                OnPropertyChanged("RoadHistoryMapFormSettings");
            });
        }

		private SurfaceConditionTrendFormSettings _SurfaceConditionTrendFormSettings = null;
		public SurfaceConditionTrendFormSettings SurfaceConditionTrendSettings {
			get {
				if (_SurfaceConditionTrendFormSettings == null) {
					// Lazy creation goes through the setter so the trend settings are hooked, as
					// with the history map settings.
					this.SurfaceConditionTrendSettings = new SurfaceConditionTrendFormSettings();
				}
				return _SurfaceConditionTrendFormSettings;
			}
			set {
				if (_SurfaceConditionTrendFormSettings != value) {
					if (_SurfaceConditionTrendFormSettings != null) {
						_SurfaceConditionTrendFormSettings.PropertyChanged -= _SurfaceConditionTrendFormSettings_PropertyChanged;
					}
					_SurfaceConditionTrendFormSettings = value;
					if (_SurfaceConditionTrendFormSettings != null) {
						_SurfaceConditionTrendFormSettings.PropertyChanged += _SurfaceConditionTrendFormSettings_PropertyChanged;
					}
				}
			}
		}

		private void _SurfaceConditionTrendFormSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			string delayedEventKey = "_SurfaceConditionTrendFormSettings_PropertyChanged";
			if (DelayedEventHandler.DelayedEvent(this, delayedEventKey)) {
				return;
			}
            DelayedEventHandler.DelayedEvent(this, delayedEventKey, System.Threading.SynchronizationContext.Current, 500, delegate {
                // The reported name is the property name "SurfaceConditionTrendSettings", which
                // differs from the backing field's type-based name. Listeners must match on this
                // string.
                OnPropertyChanged("SurfaceConditionTrendSettings");
            });
		}

        /// <summary>
        /// Deserialization fills the backing fields directly and skips the setters, so without
        /// these lines edits to a restored child would never reach the parent. Each subscription is
        /// added only when its child was present in the stored data.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext contextIsUseless)
        {
            if (_SurfaceConditionTrendFormSettings != null)
            {
                _SurfaceConditionTrendFormSettings.PropertyChanged += _SurfaceConditionTrendFormSettings_PropertyChanged;
            }
            if (_RoadHistoryMapFormSettings != null)
            {
                _RoadHistoryMapFormSettings.PropertyChanged += _RoadHistoryMapFormSettings_PropertyChanged;
            }
        }
	}

	/// <summary>
	/// Options for the road history map view. Each property that raises PropertyChanged feeds the
	/// parent's delayed change through the handler hooked up by RoadModuleSettings.
	/// </summary>
	[Serializable]
	public class RoadHistoryMapFormSettings : ModuleSettingsBase
    {
        private Color _BackgroundColor;
        public Color BackgroundColor
        {
			get
            {
				return _BackgroundColor;
			}
			set
            {
				if (value != _BackgroundColor)
                {
					_BackgroundColor = value;
					OnPropertyChanged("BackgroundColor");
				}
			}
		}
        private DateTime _HistoricalDate;
        public DateTime HistoricalDate
        {
            get { return _HistoricalDate; }
            set
            {
                if (value != _HistoricalDate)
                {
                    _HistoricalDate = value;
                    OnPropertyChanged("HistoricalDate");
                }
            }
        }

        /// <summary>
        /// This setter raises no PropertyChanged, so changing only FilterID, or FilterName below,
        /// does not mark the parent settings as changed.
        /// </summary>
        private short _FilterID;
        public short FilterID
        {
            get { return _FilterID; }
            set
            {
                if (_FilterID != value)
                {
                    _FilterID = value;
                }
            }
        }


        private string _FilterName;
        public string FilterName
        {
            get
            {
                return _FilterName;
            }
            set
            {
                if (_FilterName != value)
                {
                    _FilterName = value;
                }
            }
        }
        /// <summary>
        /// The comparison is by array reference. Replacing an element inside the same array raises
        /// no change notification.
        /// </summary>
        private Color[] _PaserColors;
        public Color[] PaserColors
        {
            get { return _PaserColors; }
            set
            {
                if (value != _PaserColors)
                {
                    _PaserColors = value;
                    OnPropertyChanged("PaserColors");
                }
            }
        }
    }


	/// <summary>
	/// Options for the surface condition trend view. Its notifications reach RoadModuleSettings as
	/// a delayed SurfaceConditionTrendSettings change.
	/// </summary>
	[Serializable]
	public class SurfaceConditionTrendFormSettings : ModuleSettingsBase
	{
		private bool _UseOnlyActualRatings;
		public bool UseOnlyActualRatings
        {
			get
            {
				return _UseOnlyActualRatings;
			}
			set
            {
				if (value != _UseOnlyActualRatings)
                {
					_UseOnlyActualRatings = value;
					OnPropertyChanged("UseOnlyActualRatings");
				}
			}
		}

		private bool _IncludeInBetweenYears;
		public bool IncludeInBetweenYears
        {
			get {
				return _IncludeInBetweenYears;
			}
			set {
				if (value != _IncludeInBetweenYears) {
					_IncludeInBetweenYears = value;
					OnPropertyChanged("IncludeInBetweenYears");
				}
			}
		}

		/// <summary>
		/// No check keeps YearFrom at or below YearTo, and either year can be set to any int.
		/// </summary>
		private int _YearFrom;
		public int YearFrom
        {
			get {
				return _YearFrom;
			}
			set {
				if (value != _YearFrom) {
					_YearFrom = value;
					OnPropertyChanged("YearFrom");
				}
			}
		}

		private int _YearTo;
		public int YearTo
        {
			get {
				return _YearTo;
			}
			set {
				if (value != _YearTo) {
					_YearTo = value;
					OnPropertyChanged("YearTo");
				}
			}
		}

        /// <summary>
        /// As in the history map settings, FilterID and FilterName change without raising
        /// PropertyChanged.
        /// </summary>
        private short _FilterID;
        public short FilterID
        {
            get { return _FilterID; }
            set
            {
                if (_FilterID != value)
                {
                    _FilterID = value;
                }
            }
        }


        private string _FilterName;
        public string FilterName
        {
            get
            {
                return _FilterName;
            }
            set
            {
                if (_FilterName != value)
                {
                    _FilterName = value;
                }
            }
        }
    }
}
