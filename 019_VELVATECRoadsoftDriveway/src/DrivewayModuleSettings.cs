/*
 * Holds the driveway module's settings: a default-values object for new driveway records, a
 * selection-mode flag, and twenty-nine booleans that switch individual driveway and culvert fields
 * on or off. Each setter stores the value only when it differs and then raises OnPropertyChanged
 * from the base class. The visibility setters also raise a shared dirty flag that callers read and
 * reset through DrivewaySettingsChanged. DrivewayDefaultSettings is built lazily on first read,
 * and on assignment its lookup objects are re-resolved from their stored IDs. checkSettingsUpdate
 * is a one-shot step that forces every visibility flag back to true and then marks the instance so
 * later calls do nothing.
 */
using System;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Driveway
{
    /// <summary>
    /// Marked serializable, so the private fields below, including the version marker and the dirty
    /// flag, are what a serializer that works on fields reads and writes.
    /// </summary>
    [Serializable]
    public class DrivewayModuleSettings : ModuleSettingsBase
    {
        /// <summary>
        /// Backing store for the defaults object; stays null until the property is read or
        /// assigned.
        /// </summary>
        private DrivewayDefaultSettings _DrivewayDefaultSettings;
        /// <summary>
        /// Defaults to true; unlike the visibility flags, changing it does not mark the
        /// field-visibility settings as changed.
        /// </summary>
        private bool _SimpleSelection = true;
        /// <summary>
        /// Start of the twenty-nine field-visibility flags; every one defaults to true, has a
        /// matching public property with the same setter pattern, and is reset to true by
        /// checkSettingsUpdate.
        /// </summary>
        private bool _ShowCityTwp = true;
        private bool _ShowReferenceIntersection = true;
        private bool _ShowReferenceDistance = true;
        private bool _ShowMilepoint = true;
        private bool _ShowGPSInformation = true;
        private bool _ShowAddress = true;
        private bool _ShowName = true;
        private bool _ShowParcel = true;
        private bool _ShowPermit = true;
        private bool _ShowSurfType = true;
        private bool _ShowSurfWidth = true;
        private bool _ShowSurfLength = true;
        private bool _ShowSlope = true;
        private bool _ShowTraffSep = true;
        private bool _ShowSightDistL = true;
        private bool _ShowSightDistR = true;
        private bool _ShowRadiusL = true;
        private bool _ShowRadiusR = true;
        private bool _ShowFlareL = true;
        private bool _ShowFlareR = true;
        private bool _ShowMultiUnit = true;
        private bool _ShowMemo = true;
        private bool _ShowCulvType = true;
        private bool _ShowEntranceStr = true;
        private bool _ShowExitStr = true;
        private bool _ShowCulvSize = true;
        private bool _ShowCulvLength = true;
        private bool _ShowCulvHazard = true;
        private bool _ShowCulvCond = true;

        /// <summary>
        /// Default values applied to new driveway records; the getter never returns null, because
        /// it builds a fallback object when none is set.
        /// </summary>
        public DrivewayDefaultSettings DrivewayDefaultSettings
        {
            get
            {
                // Lazy creation: the first read on an instance with no stored object builds one in
                // which every ID is 0 and every lookup object is GetByID(0). Numeric measures are
                // 0, length units are Feet, booleans are false, Memo is empty and Condition is
                // Unknown.
                if (_DrivewayDefaultSettings == null)
                {
                    _DrivewayDefaultSettings = new DrivewayDefaultSettings()
                    {
                        DriveType = Lookups.DriveTypeLookup.GetByID(0),
                        DriveTypeID = 0,
                        SurfaceType = DrivewaySurfaceTypeLookupValue.UndefinedValue,
                        SurfaceWidth = 0,
                        SurfaceLength = 0,
                        Slope = 0,
                        TrafficSeparator = false,
                        LeftSight = 0,
                        RightSight = 0,
                        LeftRadius = 0,
                        RightRadius = 0,
                        LeftFlare = 0,
                        RightFlare = 0,
                        LeftSightUnit = GlobalLengthUnit.Feet,
                        RightSightUnit = GlobalLengthUnit.Feet,
                        LeftRadiusUnit = GlobalLengthUnit.Feet,
                        RightRadiusUnit = GlobalLengthUnit.Feet,
                        LeftFlareUnit = GlobalLengthUnit.Feet,
                        RightFlareUnit = GlobalLengthUnit.Feet,
                        Memo = "",
                        MultiUnit = false,
                        CulvertType = Lookups.CulvertTypeLookup.GetByID(0),
                        CulvertTypeID = 0,
                        Entrance = Lookups.EndStructureLookup.GetByID(0),
                        EntranceID = 0,
                        Exit = Lookups.EndStructureLookup.GetByID(0),
                        ExitID = 0,
                        Size = 0,
                        SizeUnit = GlobalLengthUnit.Feet,
                        Length = 0,
                        LengthUnit = GlobalLengthUnit.Feet,
                        Hazard = false,
                        Condition = CulvertChannelWaterwayRatings.Unknown
                    };
                }
                // The same instance is returned on every read, so a caller that edits its members
                // changes the stored defaults directly, and no property-changed event is raised
                // for that.
                return _DrivewayDefaultSettings;
            }

            set
            {
                // Assigning a value that compares equal to the current object skips the lookup
                // refresh and the change event.
                if (_DrivewayDefaultSettings != value)
                {
                    _DrivewayDefaultSettings = value;
                    // The numeric IDs are what the lookup objects are rebuilt from, so callers
                    // must set the ID members before assigning. For example, an object with
                    // DriveTypeID 3 ends up with DriveType = DriveTypeLookup.GetByID(3), replacing
                    // whatever DriveType object it carried.
                    _DrivewayDefaultSettings.DriveType = Lookups.DriveTypeLookup.GetByID(_DrivewayDefaultSettings.DriveTypeID);
                    _DrivewayDefaultSettings.CulvertType = Lookups.CulvertTypeLookup.GetByID(_DrivewayDefaultSettings.CulvertTypeID);
                    // Entrance and Exit are resolved against the same end-structure lookup, each
                    // from its own ID.
                    _DrivewayDefaultSettings.Entrance = Lookups.EndStructureLookup.GetByID(_DrivewayDefaultSettings.EntranceID);
                    _DrivewayDefaultSettings.Exit = Lookups.EndStructureLookup.GetByID(_DrivewayDefaultSettings.ExitID);
                    // Raised only after all four lookup objects are resolved, so handlers that
                    // read the new defaults see resolved objects rather than the ones the value
                    // arrived with.
                    OnPropertyChanged("DrivewayDefaultSettings");
                }
            }
        }

        public bool SimpleSelection
        {
            get { return _SimpleSelection; }

            set
            {
                // The equality guard keeps repeated assignments of the same value from raising
                // events.
                if (_SimpleSelection != value)
                {
                    _SimpleSelection = value;
                    OnPropertyChanged("SimpleSelection");
                }
            }
        }

        /// <summary>
        /// Version marker read by checkSettingsUpdate. Field initializers run only when the
        /// constructor runs, so an instance produced by a serializer that skips constructors and
        /// lacks this field in its data holds false here.
        /// </summary>
        private bool _SettingsVersion_2019_3 = false;

        /// <summary>
        /// Each visibility property below follows this pattern: on a real change it stores the
        /// value, raises the event named after the property, and sets the shared dirty flag.
        /// </summary>
        public bool ShowCityTwp
        {
            get { return _ShowCityTwp; }

            set
            {
                if (_ShowCityTwp != value)
                {
                    _ShowCityTwp = value;
                    OnPropertyChanged("ShowCityTwp");
                    // This assignment and its counterparts in the other visibility setters are the
                    // only places in this class that set the dirty flag to true.
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowReferenceIntersection
        {
            get { return _ShowReferenceIntersection; }

            set
            {
                if (_ShowReferenceIntersection != value)
                {
                    _ShowReferenceIntersection = value;
                    OnPropertyChanged("ShowReferenceIntersection");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowReferenceDistance
        {
            get { return _ShowReferenceDistance; }

            set
            {
                if (_ShowReferenceDistance != value)
                {
                    _ShowReferenceDistance = value;
                    OnPropertyChanged("ShowReferenceDistance");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Like every other flag here, this starts true, so the field is shown until a setting
        /// turns it off.
        /// </summary>
        public bool ShowMilepoint
        {
            get { return _ShowMilepoint; }

            set
            {
                if (_ShowMilepoint != value)
                {
                    _ShowMilepoint = value;
                    OnPropertyChanged("ShowMilepoint");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowGPSInformation
        {
            get { return _ShowGPSInformation; }

            set
            {
                if (_ShowGPSInformation != value)
                {
                    _ShowGPSInformation = value;
                    OnPropertyChanged("ShowGPSInformation");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowAddress
        {
            get { return _ShowAddress; }

            set
            {
                if (_ShowAddress != value)
                {
                    _ShowAddress = value;
                    OnPropertyChanged("ShowAddress");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowName
        {
            get { return _ShowName; }

            set
            {
                if (_ShowName != value)
                {
                    _ShowName = value;
                    OnPropertyChanged("ShowName");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowParcel
        {
            get { return _ShowParcel; }

            set
            {
                if (_ShowParcel != value)
                {
                    _ShowParcel = value;
                    OnPropertyChanged("ShowParcel");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowPermit
        {
            get { return _ShowPermit; }

            set
            {
                if (_ShowPermit != value)
                {
                    _ShowPermit = value;
                    OnPropertyChanged("ShowPermit");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Surface-related flags; each toggles on its own, with no link to the matching values in
        /// DrivewayDefaultSettings.
        /// </summary>
        public bool ShowSurfType
        {
            get { return _ShowSurfType; }

            set
            {
                if (_ShowSurfType != value)
                {
                    _ShowSurfType = value;
                    OnPropertyChanged("ShowSurfType");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSurfWidth
        {
            get { return _ShowSurfWidth; }

            set
            {
                if (_ShowSurfWidth != value)
                {
                    _ShowSurfWidth = value;
                    OnPropertyChanged("ShowSurfWidth");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSurfLength
        {
            get { return _ShowSurfLength; }

            set
            {
                if (_ShowSurfLength != value)
                {
                    _ShowSurfLength = value;
                    OnPropertyChanged("ShowSurfLength");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSlope
        {
            get { return _ShowSlope; }

            set
            {
                if (_ShowSlope != value)
                {
                    _ShowSlope = value;
                    OnPropertyChanged("ShowSlope");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowTraffSep
        {
            get { return _ShowTraffSep; }

            set
            {
                if (_ShowTraffSep != value)
                {
                    _ShowTraffSep = value;
                    OnPropertyChanged("ShowTraffSep");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Left and right variants, here and for radius and flare, are separate flags, so one side
        /// can be hidden while the other stays visible.
        /// </summary>
        public bool ShowSightDistL
        {
            get { return _ShowSightDistL; }

            set
            {
                if (_ShowSightDistL != value)
                {
                    _ShowSightDistL = value;
                    OnPropertyChanged("ShowSightDistL");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSightDistR
        {
            get { return _ShowSightDistR; }

            set
            {
                if (_ShowSightDistR != value)
                {
                    _ShowSightDistR = value;
                    OnPropertyChanged("ShowSightDistR");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowRadiusL
        {
            get { return _ShowRadiusL; }

            set
            {
                if (_ShowRadiusL != value)
                {
                    _ShowRadiusL = value;
                    OnPropertyChanged("ShowRadiusL");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowRadiusR
        {
            get { return _ShowRadiusR; }

            set
            {
                if (_ShowRadiusR != value)
                {
                    _ShowRadiusR = value;
                    OnPropertyChanged("ShowRadiusR");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowFlareL
        {
            get { return _ShowFlareL; }

            set
            {
                if (_ShowFlareL != value)
                {
                    _ShowFlareL = value;
                    OnPropertyChanged("ShowFlareL");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowFlareR
        {
            get { return _ShowFlareR; }

            set
            {
                if (_ShowFlareR != value)
                {
                    _ShowFlareR = value;
                    OnPropertyChanged("ShowFlareR");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Hiding a field here has no effect on the MultiUnit default, which stays false in the
        /// lazily built defaults.
        /// </summary>
        public bool ShowMultiUnit
        {
            get { return _ShowMultiUnit; }

            set
            {
                if (_ShowMultiUnit != value)
                {
                    _ShowMultiUnit = value;
                    OnPropertyChanged("ShowMultiUnit");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowMemo
        {
            get { return _ShowMemo; }

            set
            {
                if (_ShowMemo != value)
                {
                    _ShowMemo = value;
                    OnPropertyChanged("ShowMemo");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Culvert-related flags, same pattern as above; each raises its own event and shares the
        /// one dirty flag with the driveway flags.
        /// </summary>
        public bool ShowCulvType
        {
            get { return _ShowCulvType; }

            set
            {
                if (_ShowCulvType != value)
                {
                    _ShowCulvType = value;
                    OnPropertyChanged("ShowCulvType");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowEntranceStr
        {
            get { return _ShowEntranceStr; }

            set
            {
                if (_ShowEntranceStr != value)
                {
                    _ShowEntranceStr = value;
                    OnPropertyChanged("ShowEntranceStr");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowExitStr
        {
            get { return _ShowExitStr; }

            set
            {
                if (_ShowExitStr != value)
                {
                    _ShowExitStr = value;
                    OnPropertyChanged("ShowExitStr");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowCulvSize
        {
            get { return _ShowCulvSize; }

            set
            {
                if (_ShowCulvSize != value)
                {
                    _ShowCulvSize = value;
                    OnPropertyChanged("ShowCulvSize");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowCulvLength
        {
            get { return _ShowCulvLength; }

            set
            {
                if (_ShowCulvLength != value)
                {
                    _ShowCulvLength = value;
                    OnPropertyChanged("ShowCulvLength");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowCulvHazard
        {
            get { return _ShowCulvHazard; }

            set
            {
                if (_ShowCulvHazard != value)
                {
                    _ShowCulvHazard = value;
                    OnPropertyChanged("ShowCulvHazard");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Last visibility flag; a new flag must also be added to the reset list in
        /// checkSettingsUpdate, or that method will leave it untouched.
        /// </summary>
        public bool ShowCulvCond
        {
            get { return _ShowCulvCond; }

            set
            {
                if (_ShowCulvCond != value)
                {
                    _ShowCulvCond = value;
                    OnPropertyChanged("ShowCulvCond");
                    _DwayFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Shared dirty flag for all twenty-nine visibility properties. It records that some change
        /// happened, not the net result: setting ShowMemo false and then true again leaves it true.
        /// </summary>
        private bool _DwayFieldVisibilitySettingsChanged = false;

        /// <summary>
        /// Exposes the dirty flag to callers, which can clear it by assigning false. The setter has
        /// no equality guard and raises no change event.
        /// </summary>
        public bool DrivewaySettingsChanged
        {
            get { return _DwayFieldVisibilitySettingsChanged; }
            set { _DwayFieldVisibilitySettingsChanged = value; }
        }

        /// <summary>
        /// One-time reset of every visibility flag to true, guarded by the version marker. It
        /// writes the backing fields directly, bypassing the setters, so it raises no
        /// property-changed events and does not set the dirty flag. Anything already bound to the
        /// old values is not notified. Example: with ShowMemo false and the marker false, a call
        /// leaves ShowMemo true and the marker true, and a second call changes nothing.
        /// </summary>
        public void checkSettingsUpdate()
        {
            if (!_SettingsVersion_2019_3)
            {
                // Overwrites any hidden-field choices the instance held before the marker was set;
                // flags that were already true are unaffected.
                _ShowCityTwp = true;
                _ShowReferenceIntersection = true;
                _ShowReferenceDistance = true;
                _ShowMilepoint = true;
                _ShowGPSInformation = true;
                _ShowAddress = true;
                _ShowName = true;
                _ShowParcel = true;
                _ShowPermit = true;
                _ShowSurfType = true;
                _ShowSurfWidth = true;
                _ShowSurfLength = true;
                _ShowSlope = true;
                _ShowTraffSep = true;
                _ShowSightDistL = true;
                _ShowSightDistR = true;
                _ShowRadiusL = true;
                _ShowRadiusR = true;
                _ShowFlareL = true;
                _ShowFlareR = true;
                _ShowMultiUnit = true;
                _ShowMemo = true;
                _ShowCulvType = true;
                _ShowEntranceStr = true;
                _ShowExitStr = true;
                _ShowCulvSize = true;
                _ShowCulvLength = true;
                _ShowCulvHazard = true;
                _ShowCulvCond = true;

                // Set last, so later calls skip the block. The field is private and only this
                // method assigns it, so the reset runs at most once per instance.
                _SettingsVersion_2019_3 = true;
            }
        }
    }
}
