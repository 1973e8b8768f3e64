/*
 * Holds the culvert module's display options: one flag for the selection mode and a set of flags
 * that each switch a culvert field's visibility on or off. Every setter compares the new value
 * with the stored one, so assigning the current value does nothing. A real change stores the value
 * and raises OnPropertyChanged from ModuleSettingsBase with the property's name. Visibility
 * setters also set a shared changed marker, which callers read and reset through
 * CulvertSettingsChanged to learn whether any visibility flag changed since they last cleared it.
 */
using VELVATEC.Roadsoft;
using System;

using System.ComponentModel.Design;
using System.Diagnostics;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// The Serializable attribute lets runtime formatters persist every instance field, including
    /// the changed marker, so a restored object keeps whatever marker state it was saved with.
    /// </summary>
    [Serializable()]
    public class CulvertModuleSettings : ModuleSettingsBase
    {
        #region Fields

        /// <summary>
        /// Starts true; unlike the visibility flags, its setter never touches the changed marker.
        /// </summary>
        private bool _SimpleSelection = true;
        /// <summary>
        /// Shared marker that starts false. Any visibility setter that actually changes a value
        /// sets it to true, and only an assignment to CulvertSettingsChanged clears it. Nothing
        /// compares against earlier values, so turning a flag off and back on still leaves the
        /// marker true.
        /// </summary>
        private bool _CulvFieldVisibilitySettingsChanged = false;
        /// <summary>
        /// Every visibility field starts true, so a fresh instance reports every field as visible
        /// until one is turned off.
        /// </summary>
        private bool _ShowCityTwp = true;
        private bool _ShowReferenceIntersection = true;
        private bool _ShowReferenceDistance = true;
        private bool _ShowMilepoint = true;
        private bool _ShowInventoryID = true;
        private bool _ShowWaterway = true;
        private bool _ShowGPSInformation = true;
        private bool _ShowDescription = true;
        private bool _ShowMaterialType = true;
        /// <summary>
        /// Nullable, unlike its siblings: the ShowInstallDate getter treats a missing value as
        /// true, so null and true read the same from outside.
        /// </summary>
        private bool? _ShowInstallDate = true;
        private bool _ShowNumberOfCulverts = true;
        private bool _ShowShape = true;
        private bool _ShowEntranceStr = true;
        private bool _ShowExitStr = true;
        private bool _ShowSkewAngle = true;
        private bool _ShowLength = true;
        private bool _ShowSpan = true;
        private bool _ShowRise = true;
        private bool _ShowDepthOfCover = true;
        private bool _ShowHeight = true;
        private bool _ShowWidth = true;
        private bool _ShowRoadUpstream = true;
        private bool _ShowRoadDownstream = true;
        private bool _ShowInvertUpstream = true;
        private bool _ShowInvertDownstream = true;
        private bool _ShowWetlandProtAct = true;
        private bool _ShowInlandLakesAct = true;
        private bool _ShowMemo = true;
        private bool _ShowSchedMaint = true;
        private bool _ShowWallThickness = true;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Changes are announced through OnPropertyChanged but leave the changed marker alone, so
        /// CulvertSettingsChanged stays false if only this flag moves.
        /// </summary>
        public bool SimpleSelection
        {
            // DebuggerStepThrough makes the debugger step over this getter rather than into it;
            // the setters lack the attribute, so stepping still enters them.
            [DebuggerStepThrough]
            get { return _SimpleSelection; }
            set
            {
                // The inequality guard stops repeated assignments from raising events. For
                // example, assigning true while the field is already true returns with no
                // notification.
                if (_SimpleSelection != value)
                {
                    _SimpleSelection = value;
                    // The property name is passed as a string literal, so renaming the property
                    // means updating this text by hand, or the notification will carry the old
                    // name.
                    OnPropertyChanged("SimpleSelection");
                }
            }
        }

        public bool ShowCityTwp
        {
            [DebuggerStepThrough]
            get { return _ShowCityTwp; }
            set
            {
                if (_ShowCityTwp != value)
                {
                    _ShowCityTwp = value;
                    OnPropertyChanged("ShowCityTwp");
                    // The marker is set only after OnPropertyChanged returns. Anything that call
                    // runs synchronously therefore still reads CulvertSettingsChanged at its
                    // earlier value, which is false for the first change since a reset.
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowReferenceIntersection
        {
            [DebuggerStepThrough]
            get { return _ShowReferenceIntersection; }
            set
            {
                if (_ShowReferenceIntersection != value)
                {
                    _ShowReferenceIntersection = value;
                    OnPropertyChanged("ShowReferenceIntersection");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowReferenceDistance
        {
            [DebuggerStepThrough]
            get { return _ShowReferenceDistance; }
            set
            {
                if (_ShowReferenceDistance != value)
                {
                    _ShowReferenceDistance = value;
                    OnPropertyChanged("ShowReferenceDistance");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowMilepoint
        {
            [DebuggerStepThrough]
            get { return _ShowMilepoint; }
            set
            {
                if (_ShowMilepoint != value)
                {
                    _ShowMilepoint = value;
                    OnPropertyChanged("ShowMilepoint");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowInventoryID
        {
            [DebuggerStepThrough]
            get { return _ShowInventoryID; }
            set
            {
                if (_ShowInventoryID != value)
                {
                    _ShowInventoryID = value;
                    OnPropertyChanged("ShowInventoryID");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowWaterway
        {
            [DebuggerStepThrough]
            get { return _ShowWaterway; }
            set
            {
                if (_ShowWaterway != value)
                {
                    _ShowWaterway = value;
                    OnPropertyChanged("ShowWaterway");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowGPSInformation
        {
            [DebuggerStepThrough]
            get { return _ShowGPSInformation; }
            set
            {
                if (_ShowGPSInformation != value)
                {
                    _ShowGPSInformation = value;
                    OnPropertyChanged("ShowGPSInformation");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowDescription
        {
            [DebuggerStepThrough]
            get { return _ShowDescription; }
            set
            {
                if (_ShowDescription != value)
                {
                    _ShowDescription = value;
                    OnPropertyChanged("ShowDescription");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowMaterialType
        {
            [DebuggerStepThrough]
            get { return _ShowMaterialType; }
            set
            {
                if (_ShowMaterialType != value)
                {
                    _ShowMaterialType = value;
                    OnPropertyChanged("ShowMaterialType");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowInstallDate
        {
            [DebuggerStepThrough]
            get
            {
                // A null backing value is replaced with true on read, so this getter writes state.
                // It does so without raising OnPropertyChanged or setting the changed marker.
                if (!_ShowInstallDate.HasValue)
                    _ShowInstallDate = true;
                return _ShowInstallDate.Value;
            }
            set
            {
                // This compares a bool? with a bool. When the field is null, null != value is true
                // for either input. So assigning true to a null field counts as a change: it
                // raises the event and sets the marker, even though the getter already reported
                // true.
                if (_ShowInstallDate != value)
                {
                    _ShowInstallDate = value;
                    OnPropertyChanged("ShowInstallDate");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowNumberOfCulverts
        {
            [DebuggerStepThrough]
            get { return _ShowNumberOfCulverts; }
            set
            {
                if (_ShowNumberOfCulverts != value)
                {
                    _ShowNumberOfCulverts = value;
                    OnPropertyChanged("ShowNumberOfCulverts");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowShape
        {
            [DebuggerStepThrough]
            get { return _ShowShape; }
            set
            {
                if (_ShowShape != value)
                {
                    _ShowShape = value;
                    OnPropertyChanged("ShowShape");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowEntranceStr
        {
            [DebuggerStepThrough]
            get { return _ShowEntranceStr; }
            set
            {
                if (_ShowEntranceStr != value)
                {
                    _ShowEntranceStr = value;
                    OnPropertyChanged("ShowEntranceStr");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowExitStr
        {
            [DebuggerStepThrough]
            get { return _ShowExitStr; }
            set
            {
                if (_ShowExitStr != value)
                {
                    _ShowExitStr = value;
                    OnPropertyChanged("ShowExitStr");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSkewAngle
        {
            [DebuggerStepThrough]
            get { return _ShowSkewAngle; }
            set
            {
                if (_ShowSkewAngle != value)
                {
                    _ShowSkewAngle = value;
                    OnPropertyChanged("ShowSkewAngle");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowLength
        {
            [DebuggerStepThrough]
            get { return _ShowLength; }
            set
            {
                if (_ShowLength != value)
                {
                    _ShowLength = value;
                    OnPropertyChanged("ShowLength");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSpan
        {
            [DebuggerStepThrough]
            get { return _ShowSpan; }
            set
            {
                if (_ShowSpan != value)
                {
                    _ShowSpan = value;
                    OnPropertyChanged("ShowSpan");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowRise
        {
            [DebuggerStepThrough]
            get { return _ShowRise; }
            set
            {
                if (_ShowRise != value)
                {
                    _ShowRise = value;
                    OnPropertyChanged("ShowRise");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowDepthOfCover
        {
            [DebuggerStepThrough]
            get { return _ShowDepthOfCover; }
            set
            {
                if (_ShowDepthOfCover != value)
                {
                    _ShowDepthOfCover = value;
                    OnPropertyChanged("ShowDepthOfCover");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowHeight
        {
            [DebuggerStepThrough]
            get { return true; }
            set
            {
                if (_ShowHeight != value)
                {
                    _ShowHeight = value;
                    OnPropertyChanged("ShowHeight");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowWidth
        {
            [DebuggerStepThrough]
            get { return _ShowWidth; }
            set
            {
                if (_ShowWidth != value)
                {
                    _ShowWidth = value;
                    OnPropertyChanged("ShowWidth");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowRoadUpstream
        {
            [DebuggerStepThrough]
            get { return true; }
            set
            {
                if (_ShowRoadUpstream != value)
                {
                    _ShowRoadUpstream = value;
                    OnPropertyChanged("ShowRoadUpstream");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowRoadDownstream
        {
            [DebuggerStepThrough]
            get { return true; }
            set
            {
                if (_ShowRoadDownstream != value)
                {
                    _ShowRoadDownstream = value;
                    OnPropertyChanged("ShowRoadDownstream");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowInvertUpstream
        {
            [DebuggerStepThrough]
            get { return true; }
            set
            {
                if (_ShowInvertUpstream != value)
                {
                    _ShowInvertUpstream = value;
                    OnPropertyChanged("ShowInvertUpstream");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowInvertDownstream        
        {
            [DebuggerStepThrough]
            get { return true; }
            set
            {
                if (_ShowInvertDownstream != value)
                {
                    _ShowInvertDownstream = value;
                    OnPropertyChanged("ShowInvertDownstream");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// The marker does not record which flag changed, so code reacting to
        /// CulvertSettingsChanged learns only that at least one visibility flag moved since the
        /// last reset.
        /// </summary>
        public bool ShowWetlandProtAct
        {
            [DebuggerStepThrough]
            get { return _ShowWetlandProtAct; }
            set
            {
                if (_ShowWetlandProtAct != value)
                {
                    _ShowWetlandProtAct = value;
                    OnPropertyChanged("ShowWetlandProtAct");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }
        public bool ShowInlandLakesAct
        {
            [DebuggerStepThrough]
            get { return _ShowInlandLakesAct; }
            set
            {
                if (_ShowInlandLakesAct != value)
                {
                    _ShowInlandLakesAct = value;
                    OnPropertyChanged("ShowInlandLakesAct");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowMemo
        {
            [DebuggerStepThrough]
            get { return _ShowMemo; }
            set
            {
                if (_ShowMemo != value)
                {
                    _ShowMemo = value;
                    OnPropertyChanged("ShowMemo");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        public bool ShowSchedMaint
        {
            [DebuggerStepThrough]
            get { return _ShowSchedMaint; }
            set
            {
                if (_ShowSchedMaint != value)
                {
                    _ShowSchedMaint = value;
                    OnPropertyChanged("ShowSchedMaint");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }

        /// <summary>
        /// A new visibility flag follows the same shape as this one. It needs a backing field
        /// defaulting to true and a guarded setter that stores the value, calls OnPropertyChanged
        /// with the literal name, and then sets the marker.
        /// </summary>
        public bool ShowWallThickness
        {
            [DebuggerStepThrough]
            get { return _ShowWallThickness; }
            set
            {
                if (_ShowWallThickness != value)
                {
                    _ShowWallThickness = value;
                    OnPropertyChanged("ShowWallThickness");
                    _CulvFieldVisibilitySettingsChanged = true;
                }
            }
        }
        #endregion Properties


        /// <summary>
        /// Exposes the shared marker. No visibility setter ever clears it, so once set it stays
        /// true until a caller assigns false.
        /// </summary>
        public bool CulvertSettingsChanged
        {
            [DebuggerStepThrough]
            get { return _CulvFieldVisibilitySettingsChanged; }
            // Assignments here bypass the equality guard and raise no notification. Assigning true
            // by hand marks visibility as changed without any flag having moved.
            set { _CulvFieldVisibilitySettingsChanged = value; }
        }
    }
}
