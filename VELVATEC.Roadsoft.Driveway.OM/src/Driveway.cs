using System.Data;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Driveway.OM
{
    /// <summary>
    /// One driveway (dbo.Driveway): its location plus the inventory of the drive, its sight
    /// distances, radii and flares, and the culvert under it. The columns are read under the names
    /// the DW_Insert_driveway parameters give them (PRNo, MP, RefMiles, PtID, FWSegID, bGPS, Lat,
    /// Long, RSside, Address and sDesc are the columns GetDrivewayLocation reads).
    /// </summary>
    public class Driveway : DrivewayLocation
    {
        /// <summary>
        /// Each length is a short with its own GlobalLengthUnit field, and the number only has
        /// meaning with that unit, e.g. LeftSight with LeftSightUnit.
        /// </summary>
        private DriveTypeLookupValue _DriveType;
        private short _SideOfStreet;
        private DrivewaySurfaceTypeLookupValue _SurfaceType;
        private short _SurfaceWidth;
        private GlobalLengthUnit _SurfaceWidthUnit;
        private short _SurfaceLength;
        private GlobalLengthUnit _SurfaceLengthUnit;
        private bool _TrafficSeparator;
        private bool _MultiUnit;
        private short _Slope;
        private short _LeftSight;
        private GlobalLengthUnit _LeftSightUnit;
        private short _RightSight;
        private GlobalLengthUnit _RightSightUnit;
        private short _LeftRadius;
        private GlobalLengthUnit _LeftRadiusUnit;
        private short _RightRadius;
        private GlobalLengthUnit _RightRadiusUnit;
        private short _LeftFlare;
        private GlobalLengthUnit _LeftFlareUnit;
        private short _RightFlare;
        private GlobalLengthUnit _RightFlareUnit;
        private string _PermitNumber;
        private string _ParcelNumber;
        private string _Memo;

        /// <summary>The culvert under the driveway; null for a new driveway without one.</summary>
        public Culvert culvert;
        /// <summary>
        /// Null until CustomFields is first read or set.
        /// </summary>
        private DrivewayCustomFieldsAddOn _CustomFields;

        /// <summary>The driveway's custom field values, read on first use (as the culvert's).</summary>
        public DrivewayCustomFieldsAddOn CustomFields
        {
            // Read by the ID current at first use, then kept. A read while ID is still 0 caches
            // the values for ID 0, and a later Save that assigns the new ID does not reload them.
            // A null result is not cached, so the next get reads again.
            get { return _CustomFields ?? (_CustomFields = DrivewayCustomFieldsApp.DBContext.DrivewayCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }

        /// <summary>Reads the driveway with this ID, its location and its culvert.</summary>
        public Driveway(int id)
            : base(id)
        {
            using (DataTable dt = DAL.OMDAL.Driveway.GetDriveway(id))
            {
                // Both a missing driveway (0 rows) and a duplicated ID (2 or more rows) throw, so
                // a half-filled driveway is never returned.
                if (dt.Rows.Count != 1)
                {
                    throw new DataException(dt.Rows.Count + " rows returned for driveway " + id + " when 1 was expected.");
                }
                DataRow row = dt.Rows[0];
                // Lookups keep only the stored key; their display text is left empty here.
                _DriveType = new DriveTypeLookupValue(row["DriveType"].ToValueOrDefault<int>(), string.Empty);
                _SideOfStreet = row["SideOfSt"].ToValueOrDefault<short>();
                _SurfaceType = new DrivewaySurfaceTypeLookupValue(row["SurfType"].ToValueOrDefault<int>(), string.Empty);
                _SurfaceWidth = row["SurfWidth"].ToValueOrDefault<short>();
                // The cast to GlobalLengthUnit does not check that the number is a defined member,
                // so an unknown stored unit passes through as it is.
                _SurfaceWidthUnit = (GlobalLengthUnit)row["SurfaceWidthUnit"].ToValueOrDefault<int>();
                _SurfaceLength = row["SurfLength"].ToValueOrDefault<short>();
                _SurfaceLengthUnit = (GlobalLengthUnit)row["SurfaceLengthUnit"].ToValueOrDefault<int>();
                _TrafficSeparator = row["TrafficSep"].ToValueOrDefault<bool>();
                _MultiUnit = row["MultiUnit"].ToValueOrDefault<bool>();
                _Slope = row["Slope"].ToValueOrDefault<short>();
                _LeftSight = row["LeftSight"].ToValueOrDefault<short>();
                _LeftSightUnit = (GlobalLengthUnit)row["LeftSightUnit"].ToValueOrDefault<int>();
                _RightSight = row["RightSight"].ToValueOrDefault<short>();
                _RightSightUnit = (GlobalLengthUnit)row["RightSightUnit"].ToValueOrDefault<int>();
                _LeftRadius = row["LeftRadius"].ToValueOrDefault<short>();
                _LeftRadiusUnit = (GlobalLengthUnit)row["LeftRadiusUnit"].ToValueOrDefault<int>();
                _RightRadius = row["RightRadius"].ToValueOrDefault<short>();
                _RightRadiusUnit = (GlobalLengthUnit)row["RightRadiusUnit"].ToValueOrDefault<int>();
                _LeftFlare = row["LeftFlare"].ToValueOrDefault<short>();
                _LeftFlareUnit = (GlobalLengthUnit)row["LeftFlareUnit"].ToValueOrDefault<int>();
                _RightFlare = row["RightFlare"].ToValueOrDefault<short>();
                _RightFlareUnit = (GlobalLengthUnit)row["RightFlareUnit"].ToValueOrDefault<int>();
                _PermitNumber = row["PermitNum"].ToValueOrDefault<string>();
                _ParcelNumber = row["ParcelNum"].ToValueOrDefault<string>();
                _Memo = row["Memo"].ToValueOrDefault<string>();
                // Every stored driveway gets a culvert object, so the property grid always finds one.
                culvert = new Culvert(
                    (CulvertChannelWaterwayRatings)row["CulvCond"].ToValueOrDefault<short>(),
                    new EndStructureLookupValue(row["CulvEntr"].ToValueOrDefault<int>(), string.Empty),
                    new EndStructureLookupValue(row["CulvExit"].ToValueOrDefault<int>(), string.Empty),
                    row["Hazard"].ToValueOrDefault<bool>(),
                    row["CulvLength"].ToValueOrDefault<short>(),
                    row["CulvSize"].ToValueOrDefault<short>(),
                    new CulvertTypeLookupValue(row["CulvType"].ToValueOrDefault<int>(), string.Empty),
                    (GlobalLengthUnit)row["LengthUnit"].ToValueOrDefault<int>(),
                    (GlobalLengthUnit)row["SizeUnit"].ToValueOrDefault<int>());
            }
            // Cleared last, so the driveway just read counts as unchanged, whatever the base
            // constructor or the reads above set.
            DataChanged = false;
        }

        /// <summary>A new driveway at a route location, not yet saved (ID 0).</summary>
        public Driveway(int prno, decimal milepoint, decimal referenceMiles, string ptID, int fwSegID, short rsSide, bool isGPS, decimal latitude, decimal longitude)
        {
            // ID stays 0, so Save inserts this driveway. culvert stays null and the inventory
            // fields keep their defaults.
            PRNo = prno;
            Milepoint = milepoint;
            ReferenceMiles = referenceMiles;
            PtID = ptID;
            FrameworkSegmentID = fwSegID;
            // The short is cast to SideOfStreetOffset unchecked, so any number is kept as it is.
            RSside = (SideOfStreetOffset)rsSide;
            IsGPS = isGPS;
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>Reads the driveway at this location.</summary>
        public Driveway(DrivewayLocation location)
            : this(location.ID)
        {
        }

        /// <summary>Stores a new driveway (and takes its new ID) or updates a stored one.</summary>
        public void Save()
        {
            // A zero or negative ID means the driveway is not yet stored: it is inserted and takes
            // the ID the insert returns. Any positive ID is updated in place.
            if (ID <= 0)
                ID = DAL.OMDAL.Driveway.Insert(this);
            else
                DAL.OMDAL.Driveway.Update(this);
            // Skipped when the insert or update throws, so a failed save leaves DataChanged as it
            // was.
            DataChanged = false;
        }

        public DriveTypeLookupValue DriveType { get { return _DriveType; } set { SetField(ref _DriveType, value, nameof(DriveType)); } }
        public short SideOfStreet { get { return _SideOfStreet; } set { SetField(ref _SideOfStreet, value, nameof(SideOfStreet)); } }
        public DrivewaySurfaceTypeLookupValue SurfaceType { get { return _SurfaceType; } set { SetField(ref _SurfaceType, value, nameof(SurfaceType)); } }
        public short SurfaceWidth { get { return _SurfaceWidth; } set { SetField(ref _SurfaceWidth, value, nameof(SurfaceWidth)); } }
        public GlobalLengthUnit SurfaceWidthUnit { get { return _SurfaceWidthUnit; } set { SetField(ref _SurfaceWidthUnit, value, nameof(SurfaceWidthUnit)); } }
        public short SurfaceLength { get { return _SurfaceLength; } set { SetField(ref _SurfaceLength, value, nameof(SurfaceLength)); } }
        public GlobalLengthUnit SurfaceLengthUnit { get { return _SurfaceLengthUnit; } set { SetField(ref _SurfaceLengthUnit, value, nameof(SurfaceLengthUnit)); } }
        public bool TrafficSeparator { get { return _TrafficSeparator; } set { SetField(ref _TrafficSeparator, value, nameof(TrafficSeparator)); } }
        public bool MultiUnit { get { return _MultiUnit; } set { SetField(ref _MultiUnit, value, nameof(MultiUnit)); } }
        public short Slope { get { return _Slope; } set { SetField(ref _Slope, value, nameof(Slope)); } }
        public short LeftSight { get { return _LeftSight; } set { SetField(ref _LeftSight, value, nameof(LeftSight)); } }
        public GlobalLengthUnit LeftSightUnit { get { return _LeftSightUnit; } set { SetField(ref _LeftSightUnit, value, nameof(LeftSightUnit)); } }
        public short RightSight { get { return _RightSight; } set { SetField(ref _RightSight, value, nameof(RightSight)); } }
        public GlobalLengthUnit RightSightUnit { get { return _RightSightUnit; } set { SetField(ref _RightSightUnit, value, nameof(RightSightUnit)); } }
        public short LeftRadius { get { return _LeftRadius; } set { SetField(ref _LeftRadius, value, nameof(LeftRadius)); } }
        public GlobalLengthUnit LeftRadiusUnit { get { return _LeftRadiusUnit; } set { SetField(ref _LeftRadiusUnit, value, nameof(LeftRadiusUnit)); } }
        public short RightRadius { get { return _RightRadius; } set { SetField(ref _RightRadius, value, nameof(RightRadius)); } }
        public GlobalLengthUnit RightRadiusUnit { get { return _RightRadiusUnit; } set { SetField(ref _RightRadiusUnit, value, nameof(RightRadiusUnit)); } }
        public short LeftFlare { get { return _LeftFlare; } set { SetField(ref _LeftFlare, value, nameof(LeftFlare)); } }
        public GlobalLengthUnit LeftFlareUnit { get { return _LeftFlareUnit; } set { SetField(ref _LeftFlareUnit, value, nameof(LeftFlareUnit)); } }
        public short RightFlare { get { return _RightFlare; } set { SetField(ref _RightFlare, value, nameof(RightFlare)); } }
        public GlobalLengthUnit RightFlareUnit { get { return _RightFlareUnit; } set { SetField(ref _RightFlareUnit, value, nameof(RightFlareUnit)); } }
        public string PermitNumber { get { return _PermitNumber; } set { SetField(ref _PermitNumber, value, nameof(PermitNumber)); } }
        public string ParcelNumber { get { return _ParcelNumber; } set { SetField(ref _ParcelNumber, value, nameof(ParcelNumber)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }

        // The numbers as the driveway form edits them (with their units beside them), as the culvert's LengthString.
        public string SurfaceWidthString { get { return SurfaceWidth.ToString(); } set { SurfaceWidth = ShortOrCurrent(value, SurfaceWidth); } }
        /// <summary>
        /// Each setter goes through ShortOrCurrent, so text that does not parse leaves the stored
        /// number unchanged instead of zeroing it.
        /// </summary>
        public string SurfaceLengthString { get { return SurfaceLength.ToString(); } set { SurfaceLength = ShortOrCurrent(value, SurfaceLength); } }
        public string SlopeString { get { return Slope.ToString(); } set { Slope = ShortOrCurrent(value, Slope); } }
        public string LeftSightString { get { return LeftSight.ToString(); } set { LeftSight = ShortOrCurrent(value, LeftSight); } }
        public string RightSightString { get { return RightSight.ToString(); } set { RightSight = ShortOrCurrent(value, RightSight); } }
        public string LeftRadiusString { get { return LeftRadius.ToString(); } set { LeftRadius = ShortOrCurrent(value, LeftRadius); } }
        public string RightRadiusString { get { return RightRadius.ToString(); } set { RightRadius = ShortOrCurrent(value, RightRadius); } }
        public string LeftFlareString { get { return LeftFlare.ToString(); } set { LeftFlare = ShortOrCurrent(value, LeftFlare); } }
        public string RightFlareString { get { return RightFlare.ToString(); } set { RightFlare = ShortOrCurrent(value, RightFlare); } }

        /// <summary>The whole number the text stands for; text that is no whole number leaves the current value.</summary>
        internal static short ShortOrCurrent(string value, short current)
        {
            short temp;
            // short.TryParse rejects null, empty text, fractions and values outside -32768..32767.
            // For example, "12" gives 12, while "12.5" and "40000" keep current.
            return short.TryParse(value, out temp) ? temp : current;
        }
    }
}
