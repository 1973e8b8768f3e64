/*
 * Holds a user's default values for new driveway records and copies them onto a driveway in Apply.
 * Numeric measurements use 0 as "no default", so Apply copies a value and its unit only when the
 * value is positive. The two booleans have no such sentinel, so each carries a changed flag that
 * decides whether it is copied. Lookup objects sit in NonSerialized fields while their integer IDs
 * are serialized, and Apply resolves drive type and culvert parts from those IDs through Lookups.
 * The string properties let text input set the short values and ignore text that does not parse.
 */
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Driveway.OM;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Driveway
{
    /// <summary>
    /// Only the ID, numeric, unit, memo and flag fields are persisted; the lookup-object fields are
    /// NonSerialized and come back null after deserialization, which is why Apply reads most
    /// lookups back by ID.
    /// </summary>
    [Serializable]
    public class DrivewayDefaultSettings : ModuleSettingsBase
    {
        #region Fields

        #region Private Fields

        /// <summary>
        /// The ID is the persisted half of this pair; the DriveType setter keeps it in step, but
        /// setting DriveTypeID alone does not update _DriveType.
        /// </summary>
        private int _DriveTypeID;
        [NonSerialized] private DriveTypeLookupValue _DriveType;

        /// <summary>
        /// Kept in step by the SurfaceType setter, but Apply reads the lookup object rather than
        /// this ID.
        /// </summary>
        private int _SurfaceTypeID;
        [NonSerialized] private DrivewaySurfaceTypeLookupValue _SurfaceType;

        /// <summary>
        /// These shorts hold 0 when no default is set; Apply copies each one only when it is
        /// positive, together with its matching unit field.
        /// </summary>
        private short _SurfaceWidth;
        private short _SurfaceLength;
        /// <summary>
        /// Slope has no unit field and is applied alone when positive.
        /// </summary>
        private short _Slope;
        /// <summary>
        /// The setter raises _TrafficSeparatorChanged on any real change, and nothing here clears
        /// it. Once the value has been toggled, even back to its start value, Apply keeps writing
        /// it: false then true then false leaves the flag set, and Apply writes false.
        /// </summary>
        private bool _TrafficSeparator;
        private bool _TrafficSeparatorChanged;

        private short _LeftSight;
        private short _RightSight;
        private short _LeftRadius;
        private short _RightRadius;
        private short _LeftFlare;
        private short _RightFlare;

        /// <summary>
        /// Each unit is copied only together with a positive value, so a unit set while its value
        /// is 0 is not applied.
        /// </summary>
        private GlobalLengthUnit _SurfaceWidthUnit;
        private GlobalLengthUnit _SurfaceLengthUnit;
        private GlobalLengthUnit _LeftSightUnit;
        private GlobalLengthUnit _RightSightUnit;
        private GlobalLengthUnit _LeftRadiusUnit;
        private GlobalLengthUnit _RightRadiusUnit;
        private GlobalLengthUnit _LeftFlareUnit;
        private GlobalLengthUnit _RightFlareUnit;
        private string _Memo;
        /// <summary>
        /// Same pattern as TrafficSeparator: _MultiUnitChanged decides whether Apply copies
        /// MultiUnit at all.
        /// </summary>
        private bool _MultiUnit;
        private bool _MultiUnitChanged;

        /// <summary>
        /// Culvert defaults. Apply builds a new Culvert from all of them only when _CulvertTypeID
        /// is positive, and it resolves the type, entrance and exit from the IDs rather than from
        /// these objects.
        /// </summary>
        [NonSerialized] private CulvertTypeLookupValue _CulvertType;
        [NonSerialized] private EndStructureLookupValue _Entrance;
        [NonSerialized] private EndStructureLookupValue _Exit;
        private int _CulvertTypeID;
        private int _EntranceID;
        private int _ExitID;
        /// <summary>
        /// Unlike the driveway measurements, _Size and _Length are passed to the Culvert as they
        /// are, including 0.
        /// </summary>
        private short _Size;
        private short _Length;
        private bool _Hazard;
        private GlobalLengthUnit _SizeUnit;
        private GlobalLengthUnit _LengthUnit;
        private CulvertChannelWaterwayRatings _Condition;

        /// <summary>
        /// The one setting in this class that raises OnPropertyChanged; Apply does not read it.
        /// </summary>
        private bool _UseDrivewayDefaults;
        #endregion

        #endregion

        #region Properties

        #region Public Properties

        public DriveTypeLookupValue DriveType
        {
            get => _DriveType;
            set
            {
                // Assigning a lookup also writes its ID through DriveTypeID so the persisted ID
                // matches. The value must not be null, since its ID is read.
                if (_DriveType != value)
                {
                    _DriveType = value;
                    DriveTypeID = _DriveType.ID;
                }
            }
        }
        /// <summary>
        /// Apply looks the drive type up by this ID, so this is the value that takes effect even if
        /// _DriveType is stale or null.
        /// </summary>
        public int DriveTypeID
        {
            get => _DriveTypeID;
            set
            {
                if (_DriveTypeID != value)
                {
                    _DriveTypeID = value;
                }
            }
        }

        public DrivewaySurfaceTypeLookupValue SurfaceType
        {
            get => _SurfaceType;
            set
            {
                if (_SurfaceType != value)
                {
                    _SurfaceType = value;
                    // Stores the ID as well, although Apply copies the SurfaceType object itself.
                    SurfaceTypeID = _SurfaceType.ID;
                }
            }
        }
        public int SurfaceTypeID
        {
            get => _SurfaceTypeID;
            set
            {
                if (_SurfaceTypeID != value)
                {
                    _SurfaceTypeID = value;
                }
            }
        }

        
        public short SurfaceWidth
        {
            get => _SurfaceWidth;
            set
            {
                if (_SurfaceWidth != value)
                {
                    _SurfaceWidth = value;
                }
            }
        }
        public GlobalLengthUnit SurfaceWidthUnit
        {
            get => _SurfaceWidthUnit;
            set
            {
                if (_SurfaceWidthUnit != value)
                {
                    _SurfaceWidthUnit = value;
                }
            }
        }
        /// <summary>
        /// Parses text into the width. Text that short.TryParse rejects, such as "abc" or "40000"
        /// (above 32767), returns early and leaves the old value.
        /// </summary>
        public string SurfaceWidthString
        {
            get => _SurfaceWidth.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                _SurfaceWidth = temp;
            }
        }


        public short SurfaceLength
        {
            get => _SurfaceLength;
            set
            {
                if (_SurfaceLength != value)
                {
                    _SurfaceLength = value;
                }
            }
        }
        public GlobalLengthUnit SurfaceLengthUnit
        {
            get => _SurfaceLengthUnit;
            set
            {
                if (_SurfaceLengthUnit != value)
                {
                    _SurfaceLengthUnit = value;
                }
            }
        }
        /// <summary>
        /// Same parse-or-ignore rule as SurfaceWidthString. For example, "-5" parses and stores -5,
        /// which Apply then skips because it is not positive.
        /// </summary>
        public string SurfaceLengthString
        {
            get => SurfaceLength.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                SurfaceLength = temp;
            }
        }


        public short Slope
        {
            get => _Slope;
            set
            {
                if (_Slope != value)
                {
                    _Slope = value;
                }
            }
        }
        /// <summary>
        /// A parsed slope of 0 or less is stored but never applied.
        /// </summary>
        public string SlopeString
        {
            get => Slope.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                Slope = temp;
            }
        }


        public bool TrafficSeparator
        {
            get => _TrafficSeparator;
            set
            {
                if (_TrafficSeparator != value)
                {
                    _TrafficSeparator = value;
                    // Marks the value as user-set so Apply copies it even when it is false.
                    _TrafficSeparatorChanged = true;
                }
            }
        }

        public short LeftSight
        {
            get => _LeftSight;
            set
            {
                if (_LeftSight != value)
                {
                    _LeftSight = value;
                }
            }
        }
        public GlobalLengthUnit LeftSightUnit
        {
            get => _LeftSightUnit;
            set
            {
                if (_LeftSightUnit != value)
                {
                    _LeftSightUnit = value;
                }
            }
        }
        /// <summary>
        /// As with the other text properties, a failed parse returns without touching LeftSight.
        /// </summary>
        public string LeftSightString
        {
            get => LeftSight.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                LeftSight = temp;
            }
        }

        public short RightSight
        {
            get => _RightSight;
            set
            {
                if (_RightSight != value)
                {
                    _RightSight = value;
                }
            }
        }
        public GlobalLengthUnit RightSightUnit
        {
            get => _RightSightUnit;
            set
            {
                if (_RightSightUnit != value)
                {
                    _RightSightUnit = value;
                }
            }
        }
        public string RightSightString
        {
            get => RightSight.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                RightSight = temp;
            }
        }

        public short LeftRadius
        {
            get => _LeftRadius;
            set
            {
                if (_LeftRadius != value)
                {
                    _LeftRadius = value;
                }
            }
        }
        public GlobalLengthUnit LeftRadiusUnit
        {
            get => _LeftRadiusUnit;
            set
            {
                if (_LeftRadiusUnit != value)
                {
                    _LeftRadiusUnit = value;
                }
            }
        }
        public string LeftRadiusString
        {
            get => LeftRadius.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                LeftRadius = temp;
            }
        }

        public short RightRadius
        {
            get => _RightRadius;
            set
            {
                if (_RightRadius != value)
                {
                    _RightRadius = value;
                }
            }
        }
        public GlobalLengthUnit RightRadiusUnit
        {
            get => _RightRadiusUnit;
            set
            {
                if (_RightRadiusUnit != value)
                {
                    _RightRadiusUnit = value;
                }
            }
        }
        public string RightRadiusString
        {
            get => RightRadius.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                RightRadius = temp;
            }
        }

        public short LeftFlare
        {
            get => _LeftFlare;
            set
            {
                if (_LeftFlare != value)
                {
                    _LeftFlare = value;
                }
            }
        }
        public GlobalLengthUnit LeftFlareUnit
        {
            get => _LeftFlareUnit;
            set
            {
                if (_LeftFlareUnit != value)
                {
                    _LeftFlareUnit = value;
                }
            }
        }
        public string LeftFlareString
        {
            get => LeftFlare.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                LeftFlare = temp;
            }
        }

        public short RightFlare
        {
            get => _RightFlare;
            set
            {
                if (_RightFlare != value)
                {
                    _RightFlare = value;
                }
            }
        }
        public GlobalLengthUnit RightFlareUnit
        {
            get => _RightFlareUnit;
            set
            {
                if (_RightFlareUnit != value)
                {
                    _RightFlareUnit = value;
                }
            }
        }
        public string RightFlareString
        {
            get => RightFlare.ToString();
            set
            {
                short temp;
                if (!short.TryParse(value, out temp)) return;
                RightFlare = temp;
            }
        }

        public bool MultiUnit
        {
            get => _MultiUnit;
            set
            {
                if (_MultiUnit != value)
                {
                    _MultiUnit = value;
                    // Marks MultiUnit as user-set; the flag stays set for the life of the object
                    // and is serialized with it.
                    _MultiUnitChanged = true;
                }
            }
        }

        public string Memo
        {
            get => _Memo;
            set
            {
                // The memo is applied only when it is non-empty, so setting it to null or "" means
                // "no default memo".
                if (_Memo != value)
                {
                    _Memo = value;
                }
            }
        }


        public CulvertTypeLookupValue CulvertType
        {
            get => _CulvertType;
            set
            {
                if (_CulvertType != value)
                {
                    _CulvertType = value;
                    // Keeps the persisted CulvertTypeID in step; that ID both gates and drives
                    // culvert creation in Apply.
                    CulvertTypeID = _CulvertType.ID;
                }
            }
        }

        /// <summary>
        /// A positive value here makes Apply replace the driveway's culvert; 0 leaves the existing
        /// culvert alone.
        /// </summary>
        public int CulvertTypeID
        {
            get => _CulvertTypeID;
            set
            {
                if (_CulvertTypeID != value)
                {
                    _CulvertTypeID = value;
                }
            }
        }

        public EndStructureLookupValue Entrance
        {
            get => _Entrance;
            set
            {
                if (_Entrance != value)
                {
                    _Entrance = value;
                    // Entrance and Exit share the EndStructureLookupValue type, and Apply resolves
                    // both IDs through EndStructureLookup.
                    EntranceID = _Entrance.ID;
                }
            }
        }
        public int EntranceID
        {
            get => _EntranceID;
            set
            {
                if (_EntranceID != value)
                {
                    _EntranceID = value;
                }
            }
        }

        public EndStructureLookupValue Exit
        {
            get => _Exit;
            set
            {
                if (_Exit != value)
                {
                    _Exit = value;
                    ExitID = _Exit.ID;
                }
            }
        }
        public int ExitID
        {
            get => _ExitID;
            set
            {
                if (_ExitID != value)
                {
                    _ExitID = value;
                }
            }
        }


        public short Size
        {
            get => _Size;
            set
            {
                if (_Size != value)
                {
                    _Size = value;
                }
            }
        }

        public GlobalLengthUnit SizeUnit
        {
            get => _SizeUnit;
            set
            {
                if (_SizeUnit != value)
                {
                    _SizeUnit = value;
                }
            }
        }

        public short Length
        {
            get => _Length;
            set
            {
                if (_Length != value)
                {
                    _Length = value;
                }
            }
        }

        public GlobalLengthUnit LengthUnit
        {
            get => _LengthUnit;
            set
            {
                if (_LengthUnit != value)
                {
                    _LengthUnit = value;
                }
            }
        }
        public bool Hazard
        {
            get => _Hazard;
            set
            {
                if (_Hazard != value)
                {
                    _Hazard = value;
                }
            }
        }

        public CulvertChannelWaterwayRatings Condition
        {
            get => _Condition;
            set
            {
                if (_Condition != value)
                {
                    _Condition = value;
                }
            }
        }

        public bool UseDrivewayDefaults
        {
            get => _UseDrivewayDefaults;
            set
            {
                if (_UseDrivewayDefaults != value)
                {
                    _UseDrivewayDefaults = value;
                    // The name string must match the property name, or listeners bound to
                    // UseDrivewayDefaults will not see the change.
                    OnPropertyChanged( "UseDrivewayDefaults" );
                }
            }
        }

        #endregion

        #region Internal Properties

        #endregion

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Copies each default that is set onto driveway and leaves fields with unset defaults
        /// untouched. appendMemo chooses between adding the default memo after the existing one and
        /// replacing it.
        /// </summary>
        public void Apply( OM.Driveway driveway, bool appendMemo = true)
        {
            // The drive type is fetched again from the lookup by ID, because _DriveType is not
            // persisted; an ID of 0 or less means no default.
            if (DriveTypeID > 0) driveway.DriveType = Lookups.DriveTypeLookup.GetByID( DriveTypeID );
            // The surface type is read from the lookup field, not from its ID. After
            // deserialization that field is null, so a null field is skipped like UndefinedValue.
            if (SurfaceType != null && SurfaceType != DrivewaySurfaceTypeLookupValue.UndefinedValue) driveway.SurfaceType = SurfaceType;

            // Example: a SurfaceWidth of 24 copies 24 and SurfaceWidthUnit, while a SurfaceWidth
            // of 0 leaves both the driveway's width and its unit as they were.
            if (SurfaceWidth > 0)
            {
                driveway.SurfaceWidth = SurfaceWidth;
                driveway.SurfaceWidthUnit = SurfaceWidthUnit;
            }

            if (SurfaceLength > 0)
            {
                driveway.SurfaceLengthUnit = SurfaceLengthUnit;
                driveway.SurfaceLength = SurfaceLength;
            }

            // Negative slopes are skipped as well, so only positive slope defaults reach the
            // driveway.
            if (Slope > 0) driveway.Slope = Slope;

            // Gated by the change flag rather than the value, so a default of false can still
            // overwrite a true on the driveway.
            if (_TrafficSeparatorChanged) driveway.TrafficSeparator = TrafficSeparator;

            if (LeftSight > 0)
            {
                driveway.LeftSight = LeftSight;
                driveway.LeftSightUnit = LeftSightUnit;
            }

            if (RightSight > 0)
            {
                driveway.RightSight = RightSight;
                driveway.RightSightUnit = RightSightUnit;
            }

            if (LeftRadius > 0)
            {
                driveway.LeftRadius = LeftRadius;
                driveway.LeftRadiusUnit = LeftRadiusUnit;
            }

            if (RightRadius > 0)
            {
                driveway.RightRadius = RightRadius;
                driveway.RightRadiusUnit = RightRadiusUnit;
            }

            if (LeftFlare > 0)
            {
                driveway.LeftFlare = LeftFlare;
                driveway.LeftFlareUnit = LeftFlareUnit;
            }

            if (RightFlare > 0)
            {
                driveway.RightFlare = RightFlare;
                driveway.RightFlareUnit = RightFlareUnit;
            }

            // Same flag gating as TrafficSeparator, for the same reason.
            if (_MultiUnitChanged) driveway.MultiUnit = MultiUnit;

            if (!Memo.IsNullOrEmpty())
            {
                if (!appendMemo)
                {
                    // Replace mode overwrites whatever memo the driveway already had.
                    driveway.Memo = Memo;
                }
                else
                {
                    // A newline is added only between two non-empty memos. Existing "A" and
                    // default "B" give "A", a newline, then "B"; an empty existing memo gives just
                    // "B".
                    if (!driveway.Memo.IsNullOrEmpty())
                        driveway.Memo += Environment.NewLine;

                    driveway.Memo += Memo;
                }
            }

            // Replaces any existing culvert with one built from every culvert default. The
            // entrance and exit IDs are looked up even when they are 0.
            if (CulvertTypeID > 0)
                driveway.culvert = new Culvert( Condition, Lookups.EndStructureLookup.GetByID( EntranceID ), Lookups.EndStructureLookup.GetByID( ExitID ), Hazard, Length, Size, Lookups.CulvertTypeLookup.GetByID( CulvertTypeID ), LengthUnit, SizeUnit );
        }

        #endregion

        #region Internal Methods

        #endregion

        #region Private Methods

        #endregion

        #endregion
    }
}
