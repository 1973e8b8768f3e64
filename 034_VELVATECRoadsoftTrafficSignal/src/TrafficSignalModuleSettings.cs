/*
 * Holds serializable on/off switches that control which traffic signal fields are shown, built on
 * the core module settings base; every switch starts as true. Each setter ignores an assignment
 * equal to the current value. On a real change it raises the base property-changed notification
 * with the property's name and, for every switch except ShowDateIntoOpr, sets a shared private
 * flag recording that field visibility changed. checkSettingsUpdate is a one-shot reset: while its
 * marker field is false, it writes true into every switch field directly and then sets the marker,
 * so later calls do nothing.
 */
using System;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    /// <summary>
    /// Marking the class serializable lets its private backing fields, including the reset marker,
    /// be carried when the settings object is serialized.
    /// </summary>
    [Serializable]
    public class TrafficSignalModuleSettings : VELVATEC.Roadsoft.Core.ModuleSettingsBase
    {
        /// <summary>
        /// Backing field for ShowCityTwp; it holds true until a setter assigns otherwise, and
        /// checkSettingsUpdate can force it back to true.
        /// </summary>
        private bool _ShowCityTwp = true;
        public bool ShowCityTwp
        {
            // DebuggerStepThrough makes the debugger step over this trivial read, while the setter
            // below can still be stepped into.
            [DebuggerStepThrough]
            get { return _ShowCityTwp; }
            set
            {
                // The equality guard stops repeated assignments from notifying: setting false
                // twice in a row raises one notification, not two.
                if (_ShowCityTwp != value)
                {
                    _ShowCityTwp = value;
                    base.OnPropertyChanged("ShowCityTwp");
                    // Marks that some visibility switch changed. Nothing in this class clears the
                    // mark, so it stays true even after the value is set back.
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Follows the same guarded pattern as ShowCityTwp: compare, store, notify by name, then
        /// mark visibility as changed.
        /// </summary>
        private bool _ShowReferenceIntersection = true;
        public bool ShowReferenceIntersection
        {
            [DebuggerStepThrough]
            get { return _ShowReferenceIntersection;  }
            set
            {
                if (_ShowReferenceIntersection != value)
                {
                    _ShowReferenceIntersection = value;
                    // The notification name is a hand-written string, so renaming the property
                    // means updating this literal to keep them matching.
                    base.OnPropertyChanged("ShowReferenceIntersection");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Defaults to true and is reset with the other switches in checkSettingsUpdate.
        /// </summary>
        private bool _ShowReferenceDistance = true;
        public bool ShowReferenceDistance
        {
            [DebuggerStepThrough]
            get { return _ShowReferenceDistance; }
            set
            {
                if (_ShowReferenceDistance != value)
                {
                    _ShowReferenceDistance = value;
                    base.OnPropertyChanged("ShowReferenceDistance");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Example: with ShowMilepoint true, assigning false stores false, raises "ShowMilepoint"
        /// and sets the visibility flag. Assigning false again stops at the guard and changes
        /// nothing.
        /// </summary>
        private bool _ShowMilepoint = true;
        public bool ShowMilepoint
        {
            [DebuggerStepThrough]
            get { return _ShowMilepoint; }
            set
            {
                if (_ShowMilepoint != value)
                {
                    _ShowMilepoint = value;
                    base.OnPropertyChanged("ShowMilepoint");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Its setter stores the value before notifying, so a handler that reads ShowGeometry
        /// during the notification sees the new value.
        /// </summary>
        private bool _ShowGeometry = true;
        public bool ShowGeometry
        {
            [DebuggerStepThrough]
            get { return _ShowGeometry; }
            set
            {
                if (_ShowGeometry != value)
                {
                    _ShowGeometry = value;
                    base.OnPropertyChanged("ShowGeometry");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same guarded setter; only an actual change from the stored value notifies or marks the
        /// flag.
        /// </summary>
        private bool _ShowAgencyID = true;
        public bool ShowAgencyID
        {
            [DebuggerStepThrough]
            get { return _ShowAgencyID; }
            set
            {
                if (_ShowAgencyID != value)
                {
                    _ShowAgencyID = value;
                    base.OnPropertyChanged("ShowAgencyID");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Writing the backing field directly, as checkSettingsUpdate does, bypasses this setter's
        /// notification and flag.
        /// </summary>
        private bool _ShowLocDescription = true;
        public bool ShowLocDescription
        {
            [DebuggerStepThrough]
            get { return _ShowLocDescription; }
            set
            {
                if (_ShowLocDescription != value)
                {
                    _ShowLocDescription = value;
                    base.OnPropertyChanged("ShowLocDescription");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// A plain bool backing field, so it never holds null, unlike the one behind
        /// ShowDateIntoOpr.
        /// </summary>
        private bool _ShowGPSInformation = true;
        public bool ShowGPSInformation
        {
            [DebuggerStepThrough]
            get { return _ShowGPSInformation; }
            set
            {
                if (_ShowGPSInformation != value)
                {
                    _ShowGPSInformation = value;
                    base.OnPropertyChanged("ShowGPSInformation");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same compare, store, notify and flag sequence as the other visibility switches.
        /// </summary>
        private bool _ShowIntMeterNumber = true;
        public bool ShowIntMeterNumber
        {
            [DebuggerStepThrough]
            get { return _ShowIntMeterNumber; }
            set
            {
                if (_ShowIntMeterNumber != value)
                {
                    _ShowIntMeterNumber = value;
                    base.OnPropertyChanged("ShowIntMeterNumber");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Defaults to true on a new instance and is forced to true again by the one-time reset.
        /// </summary>
        private bool _ShowBatteryBackup = true;
        public bool ShowBatteryBackup
        {
            [DebuggerStepThrough]
            get { return _ShowBatteryBackup; }
            set
            {
                if (_ShowBatteryBackup != value)
                {
                    _ShowBatteryBackup = value;
                    base.OnPropertyChanged("ShowBatteryBackup");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Toggling from true to false and back to true raises two notifications and leaves the
        /// visibility flag set.
        /// </summary>
        private bool _ShowBillableKWH = true;
        public bool ShowBillableKWH
        {
            [DebuggerStepThrough]
            get { return _ShowBillableKWH; }
            set
            {
                if (_ShowBillableKWH != value)
                {
                    _ShowBillableKWH = value;
                    base.OnPropertyChanged("ShowBillableKWH");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// The guard compares plain bools, so both assignments in a true-false-true sequence count
        /// as changes.
        /// </summary>
        private bool _ShowBillableRate = true;
        public bool ShowBillableRate
        {
            [DebuggerStepThrough]
            get { return _ShowBillableRate; }
            set
            {
                if (_ShowBillableRate != value)
                {
                    _ShowBillableRate = value;
                    base.OnPropertyChanged("ShowBillableRate");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same guarded pattern; the property name passed to the notification must match the
        /// property exactly.
        /// </summary>
        private bool _ShowMaintainedBy = true;
        public bool ShowMaintainedBy
        {
            [DebuggerStepThrough]
            get { return _ShowMaintainedBy; }
            set
            {
                if (_ShowMaintainedBy != value)
                {
                    _ShowMaintainedBy = value;
                    base.OnPropertyChanged("ShowMaintainedBy");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Backing field that is also written by checkSettingsUpdate without going through this
        /// setter.
        /// </summary>
        private bool _ShowCommCabinet = true;
        public bool ShowCommCabinet
        {
            [DebuggerStepThrough]
            get { return _ShowCommCabinet; }
            set
            {
                if (_ShowCommCabinet != value)
                {
                    _ShowCommCabinet = value;
                    base.OnPropertyChanged("ShowCommCabinet");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// A change both notifies and sets the shared flag, and the notification is raised first.
        /// </summary>
        private bool _ShowFlashMode = true;
        public bool ShowFlashMode
        {
            [DebuggerStepThrough]
            get { return _ShowFlashMode; }
            set
            {
                if (_ShowFlashMode != value)
                {
                    _ShowFlashMode = value;
                    base.OnPropertyChanged("ShowFlashMode");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same guarded setter as the other switches; an equal value is ignored.
        /// </summary>
        private bool _ShowUtilCo = true;
        public bool ShowUtilCo
        {
            [DebuggerStepThrough]
            get { return _ShowUtilCo; }
            set
            {
                if (_ShowUtilCo != value)
                {
                    _ShowUtilCo = value;
                    base.OnPropertyChanged("ShowUtilCo");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Defaults to true and is included in the one-time reset.
        /// </summary>
        private bool _ShowLocationMemo = true;
        public bool ShowLocationMemo
        {
            [DebuggerStepThrough]
            get { return _ShowLocationMemo; }
            set
            {
                if (_ShowLocationMemo != value)
                {
                    _ShowLocationMemo = value;
                    base.OnPropertyChanged("ShowLocationMemo");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same compare, store, notify and flag sequence.
        /// </summary>
        private bool _ShowAge = true;
        public bool ShowAge
        {
            [DebuggerStepThrough]
            get { return _ShowAge; }
            set
            {
                if (_ShowAge != value)
                {
                    _ShowAge = value;
                    base.OnPropertyChanged("ShowAge");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Unlike the other backing fields, this one is nullable, and the getter treats a null
        /// value as true.
        /// </summary>
        private bool? _ShowDateIntoOpr = true;
        public bool ShowDateIntoOpr
        {
            [DebuggerStepThrough]
            get
            {
                // A null is replaced by true and written back, so the first read itself changes
                // the field; later reads find a value already present.
                if (!_ShowDateIntoOpr.HasValue)
                    _ShowDateIntoOpr = true;
                return _ShowDateIntoOpr.Value;
            }
            set
            {
                // This compares a bool? with a bool. While the field is null, null != value is
                // true for both true and false, so any assignment is stored and notified.
                if (_ShowDateIntoOpr != value)
                {
                    _ShowDateIntoOpr = value;
                    // Only the property-changed notification is raised here; this setter never
                    // sets the shared visibility flag.
                    base.OnPropertyChanged("ShowDateIntoOpr");
                }
            }
        }

        /// <summary>
        /// Same guarded pattern as the location switches, and it also sets the shared flag on
        /// change.
        /// </summary>
        private bool _ShowLens = true;
        public bool ShowLens
        {
            [DebuggerStepThrough]
            get { return _ShowLens; }
            set
            {
                if (_ShowLens != value)
                {
                    _ShowLens = value;
                    base.OnPropertyChanged("ShowLens");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Defaults to true and is forced back to true by the reset.
        /// </summary>
        private bool _ShowDirectionFaces = true;
        public bool ShowDirectionFaces
        {
            [DebuggerStepThrough]
            get { return _ShowDirectionFaces; }
            set
            {
                if (_ShowDirectionFaces != value)
                {
                    _ShowDirectionFaces = value;
                    base.OnPropertyChanged("ShowDirectionFaces");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same compare, store, notify and flag sequence.
        /// </summary>
        private bool _ShowSignalMeterNumber = true;
        public bool ShowSignalMeterNumber
        {
            [DebuggerStepThrough]
            get { return _ShowSignalMeterNumber; }
            set
            {
                if (_ShowSignalMeterNumber != value)
                {
                    _ShowSignalMeterNumber = value;
                    base.OnPropertyChanged("ShowSignalMeterNumber");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// An equal assignment is ignored; a differing one notifies and marks the flag.
        /// </summary>
        private bool _ShowModelNumber = true;
        public bool ShowModelNumber
        {
            [DebuggerStepThrough]
            get { return _ShowModelNumber; }
            set
            {
                if (_ShowModelNumber != value)
                {
                    _ShowModelNumber = value;
                    base.OnPropertyChanged("ShowModelNumber");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same guarded setter; the backing field is also written directly during the reset.
        /// </summary>
        private bool _ShowManufacturer = true;
        public bool ShowManufacturer
        {
            [DebuggerStepThrough]
            get { return _ShowManufacturer; }
            set
            {
                if (_ShowManufacturer != value)
                {
                    _ShowManufacturer = value;
                    base.OnPropertyChanged("ShowManufacturer");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Same compare, store, notify and flag sequence.
        /// </summary>
        private bool _ShowTraffCtlOrdNumber = true;
        public bool ShowTraffCtlOrdNumber
        {
            [DebuggerStepThrough]
            get { return _ShowTraffCtlOrdNumber; }
            set
            {
                if (_ShowTraffCtlOrdNumber != value)
                {
                    _ShowTraffCtlOrdNumber = value;
                    base.OnPropertyChanged("ShowTraffCtlOrdNumber");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// The last switch in the class; it is reset like the others.
        /// </summary>
        private bool _ShowSignalMemo = true;
        public bool ShowSignalMemo
        {
            [DebuggerStepThrough]
            get { return _ShowSignalMemo; }
            set
            {
                if (_ShowSignalMemo != value)
                {
                    _ShowSignalMemo = value;
                    base.OnPropertyChanged("ShowSignalMemo");
                    _SignalFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// Marker for the one-time reset. It is false on a new instance, so the first call to
        /// checkSettingsUpdate on that instance resets all switches.
        /// </summary>
        private bool _SettingsVersion_2019_3 = false;
        /// <summary>
        /// Set by every visibility setter except ShowDateIntoOpr when the value actually changes;
        /// nothing in this class reads or clears it.
        /// </summary>
        private bool _SignalFieldVisibilitySettingsChanged = false;
        /// <summary>
        /// On the first call while the marker is false, it sets all 26 switches to true and then
        /// sets the marker; any later call returns immediately.
        /// </summary>
        public void checkSettingsUpdate()
        {
            // The reset writes the fields directly instead of going through the properties, so it
            // raises no property-changed notifications and leaves the visibility flag as it was.
            if (!_SettingsVersion_2019_3)
            {
                _ShowCityTwp = true;
                _ShowReferenceIntersection = true;
                _ShowReferenceDistance = true;
                _ShowMilepoint = true;
                _ShowGeometry = true;
                _ShowAgencyID = true;
                _ShowLocDescription = true;
                _ShowGPSInformation = true;
                _ShowIntMeterNumber = true;
                _ShowBatteryBackup = true;
                _ShowBillableKWH = true;
                _ShowBillableRate = true;
                _ShowMaintainedBy = true;
                _ShowCommCabinet = true;
                _ShowFlashMode = true;
                _ShowUtilCo = true;
                _ShowLocationMemo = true;
                _ShowAge = true;
                // Assigning true here also replaces any null held by the nullable field.
                _ShowDateIntoOpr = true;
                _ShowLens = true;
                _ShowDirectionFaces = true;
                _ShowSignalMeterNumber = true;
                _ShowModelNumber = true;
                _ShowManufacturer = true;
                _ShowTraffCtlOrdNumber = true;
                _ShowSignalMemo = true;
                // The marker is set last, so every later call skips the reset while the marker
                // stays true.
                _SettingsVersion_2019_3 = true;
            }
        }
    }
}
