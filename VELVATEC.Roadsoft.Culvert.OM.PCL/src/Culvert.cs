using System;
using System.Data;
using System.Linq;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One culvert as dbo.Culvert_Select reads and dbo.Culvert_Update stores it (codes of its lookups
    /// as lookup values), at its location.
    /// </summary>
    public class Culvert : CulvertLocation
    {
        private string _UserCulvertNo;
        private WaterwayLookupValue _Waterway;
        private short _SkewAngle;
        private short _NumberOfCulverts;
        private DateTime _DateBuilt;
        private bool _IsInlandLakesAct;
        private bool _IsWetlandProtectionAct;
        private string _Description;
        private EndStructureLookupValue _EntranceStructure;
        private EndStructureLookupValue _ExitStructure;
        private string _Memo;
        private decimal _Height;
        private decimal _Width;
        private short _HeightUnit;
        private short _WidthUnit;
        private decimal _Length;
        private short _LengthUnit;
        private decimal _Span;
        private short _SpanUnit;
        private decimal _Rise;
        private short _RiseUnit;
        private decimal _DepthOfCover;
        private short _DepthOfCoverUnit;
        private decimal _UpstreamRoadSurfaceElevation;
        private decimal _DownstreamRoadSurfaceElevation;
        private decimal _UpstreamInvertElevation;
        private decimal _DownstreamInvertElevation;
        private short _ElevationUnit;
        private MaterialType _MaterialType;
        private MaterialSubtypeLookupValue _MaterialSubtype;
        private ShapeType _ShapeType;
        private ShapeLookupValue _Shape;
        private decimal _WallThickness;
        private short _WallThicknessUnit;
        private string _WallThicknessNote;
        private LookupValue _Owner;
        private LookupValue _Custodian;
        private CulvertTypeLookupValue _Type;
        private CulvertCustomFieldsAddOn _CustomFields;
        private short _InspectionFrequency;
        private short _NextInspectionYear;

        public string UserCulvertNo { get { return _UserCulvertNo; } set { SetField(ref _UserCulvertNo, value, nameof(UserCulvertNo)); } }
        public WaterwayLookupValue Waterway { get { return _Waterway; } set { SetField(ref _Waterway, value, nameof(Waterway)); } }
        public short SkewAngle { get { return _SkewAngle; } set { SetField(ref _SkewAngle, value, nameof(SkewAngle)); } }
        public short NumberOfCulverts { get { return _NumberOfCulverts; } set { SetField(ref _NumberOfCulverts, value, nameof(NumberOfCulverts)); } }
        public DateTime DateBuilt { get { return _DateBuilt; } set { SetField(ref _DateBuilt, value, nameof(DateBuilt)); } }
        public bool IsInlandLakesAct { get { return _IsInlandLakesAct; } set { SetField(ref _IsInlandLakesAct, value, nameof(IsInlandLakesAct)); } }
        public bool IsWetlandProtectionAct { get { return _IsWetlandProtectionAct; } set { SetField(ref _IsWetlandProtectionAct, value, nameof(IsWetlandProtectionAct)); } }
        public string Description { get { return _Description; } set { SetField(ref _Description, value, nameof(Description)); } }
        public EndStructureLookupValue EntranceStructure { get { return _EntranceStructure; } set { SetField(ref _EntranceStructure, value, nameof(EntranceStructure)); } }
        public EndStructureLookupValue ExitStructure { get { return _ExitStructure; } set { SetField(ref _ExitStructure, value, nameof(ExitStructure)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }
        public decimal Height { get { return _Height; } set { SetField(ref _Height, value, nameof(Height)); } }
        public decimal Width { get { return _Width; } set { SetField(ref _Width, value, nameof(Width)); } }
        /// <summary>
        /// Read from the SizeUnit column, not a column named HeightUnit.
        /// </summary>
        public short HeightUnit { get { return _HeightUnit; } set { SetField(ref _HeightUnit, value, nameof(HeightUnit)); } }
        public short WidthUnit { get { return _WidthUnit; } set { SetField(ref _WidthUnit, value, nameof(WidthUnit)); } }
        public decimal Length { get { return _Length; } set { SetField(ref _Length, value, nameof(Length)); } }
        public short LengthUnit { get { return _LengthUnit; } set { SetField(ref _LengthUnit, value, nameof(LengthUnit)); } }
        public decimal Span { get { return _Span; } set { SetField(ref _Span, value, nameof(Span)); } }
        public short SpanUnit { get { return _SpanUnit; } set { SetField(ref _SpanUnit, value, nameof(SpanUnit)); } }
        public decimal Rise { get { return _Rise; } set { SetField(ref _Rise, value, nameof(Rise)); } }
        public short RiseUnit { get { return _RiseUnit; } set { SetField(ref _RiseUnit, value, nameof(RiseUnit)); } }
        public decimal DepthOfCover { get { return _DepthOfCover; } set { SetField(ref _DepthOfCover, value, nameof(DepthOfCover)); } }
        public short DepthOfCoverUnit { get { return _DepthOfCoverUnit; } set { SetField(ref _DepthOfCoverUnit, value, nameof(DepthOfCoverUnit)); } }
        public decimal UpstreamRoadSurfaceElevation { get { return _UpstreamRoadSurfaceElevation; } set { SetField(ref _UpstreamRoadSurfaceElevation, value, nameof(UpstreamRoadSurfaceElevation)); } }
        public decimal DownstreamRoadSurfaceElevation { get { return _DownstreamRoadSurfaceElevation; } set { SetField(ref _DownstreamRoadSurfaceElevation, value, nameof(DownstreamRoadSurfaceElevation)); } }
        public decimal UpstreamInvertElevation { get { return _UpstreamInvertElevation; } set { SetField(ref _UpstreamInvertElevation, value, nameof(UpstreamInvertElevation)); } }
        public decimal DownstreamInvertElevation { get { return _DownstreamInvertElevation; } set { SetField(ref _DownstreamInvertElevation, value, nameof(DownstreamInvertElevation)); } }
        public short ElevationUnit { get { return _ElevationUnit; } set { SetField(ref _ElevationUnit, value, nameof(ElevationUnit)); } }
        public MaterialType MaterialType { get { return _MaterialType; } set { SetField(ref _MaterialType, value, nameof(MaterialType)); } }
        public MaterialSubtypeLookupValue MaterialSubtype { get { return _MaterialSubtype; } set { SetField(ref _MaterialSubtype, value, nameof(MaterialSubtype)); } }
        public ShapeType ShapeType { get { return _ShapeType; } set { SetField(ref _ShapeType, value, nameof(ShapeType)); } }
        public ShapeLookupValue Shape { get { return _Shape; } set { SetField(ref _Shape, value, nameof(Shape)); } }
        public decimal WallThickness { get { return _WallThickness; } set { SetField(ref _WallThickness, value, nameof(WallThickness)); } }
        public short WallThicknessUnit { get { return _WallThicknessUnit; } set { SetField(ref _WallThicknessUnit, value, nameof(WallThicknessUnit)); } }
        public string WallThicknessNote { get { return _WallThicknessNote; } set { SetField(ref _WallThicknessNote, value, nameof(WallThicknessNote)); } }
        public LookupValue Owner { get { return _Owner; } set { SetField(ref _Owner, value, nameof(Owner)); } }
        public LookupValue Custodian { get { return _Custodian; } set { SetField(ref _Custodian, value, nameof(Custodian)); } }
        /// <summary>The legacy culvert type (dbo.CULVERT.Type, a code of zlkCULV_Type).</summary>
        public CulvertTypeLookupValue Type { get { return _Type; } set { SetField(ref _Type, value, nameof(Type)); } }
        public short InspectionFrequency { get { return _InspectionFrequency; } set { SetField(ref _InspectionFrequency, value, nameof(InspectionFrequency)); } }
        public short NextInspectionYear { get { return _NextInspectionYear; } set { SetField(ref _NextInspectionYear, value, nameof(NextInspectionYear)); } }

        // The numbers as the culvert form edits them (with their units beside them); an empty text stores 0.
        public string NumberOfCulvertsString { get { return NumberToString(NumberOfCulverts); } set { NumberOfCulverts = (short)NumberFromString(value); } }
        /// <summary>
        /// NumberOfCulverts, SkewAngle, InspectionFrequency and NextInspectionYear are shorts, so
        /// their parsed numbers are cast down and must lie within -32768 to 32767.
        /// </summary>
        public string SkewAngleString { get { return NumberToString(SkewAngle); } set { SkewAngle = (short)NumberFromString(value); } }
        public string LengthString { get { return NumberToString(Length); } set { Length = NumberFromString(value); } }
        public string RiseString { get { return NumberToString(Rise); } set { Rise = NumberFromString(value); } }
        public string HeightString { get { return NumberToString(Height); } set { Height = NumberFromString(value); } }
        public string WidthString { get { return NumberToString(Width); } set { Width = NumberFromString(value); } }
        public string SpanString { get { return NumberToString(Span); } set { Span = NumberFromString(value); } }
        public string DepthOfCoverString { get { return NumberToString(DepthOfCover); } set { DepthOfCover = NumberFromString(value); } }
        public string WallThicknessString { get { return NumberToString(WallThickness); } set { WallThickness = NumberFromString(value); } }
        /// <summary>The invert elevations (the form checks these on save once it shows them).</summary>
        public string UpstreamElevationString { get { return NumberToString(UpstreamInvertElevation); } set { UpstreamInvertElevation = NumberFromString(value); } }
        public string DownstreamElevationString { get { return NumberToString(DownstreamInvertElevation); } set { DownstreamInvertElevation = NumberFromString(value); } }
        public string InspectionFrequencyString { get { return NumberToString(InspectionFrequency); } set { InspectionFrequency = (short)NumberFromString(value); } }
        public string NextInspectionYearString { get { return NumberToString(NextInspectionYear); } set { NextInspectionYear = (short)NumberFromString(value); } }

        /// <summary>
        /// The flag is kept apart from the value so a culvert with no inspections (null) is not
        /// queried again on every use.
        /// </summary>
        private Inspection _LatestInspection;
        private bool _LatestInspectionRead;

        /// <summary>The culvert's newest inspection (null without one), read once each time the culvert is read.</summary>
        private Inspection LatestInspection
        {
            get
            {
                if (!_LatestInspectionRead)
                {
                    // The first inspection is the newest only because InspectionList returns them
                    // newest first.
                    _LatestInspection = InspectionList.FirstOrDefault();
                    _LatestInspectionRead = true;
                }
                return _LatestInspection;
            }
        }

        /// <summary>The date of the newest inspection (empty without one).</summary>
        public DateTime? InspectionDateLatest { get { return LatestInspection?.InspectionDate; } }

        /// <summary>The culvert barrel rating of the newest inspection (empty without one).</summary>
        public InspectionRating? InspectionRatingLatest { get { return LatestInspection?.CulvertBarrel; } }

        /// <summary>The culvert's scheduled maintenance (activity, month, year and material of the next work).</summary>
        public ScheduledMaintenance scheduledMaintenance { get; } = new ScheduledMaintenance();

        /// <summary>
        /// Nothing is read. Undo treats an ID of 0 or less as a culvert not yet stored.
        /// </summary>
        public Culvert()
        {
        }

        /// <summary>Reads the culvert with this ID and its location.</summary>
        public Culvert(int id)
            : base(id)
        {
            ReadCulvert();
        }

        /// <summary>Reads the culvert with this ID and its location again (after its inspections changed).</summary>
        public void Load(int id)
        {
            // The ID must be set before either read, since both read by it. The location is read
            // before the culvert data, as in the constructor.
            ID = id;
            ReadLocation();
            ReadCulvert();
        }

        /// <summary>The coordinates of the culvert's entrance and exit (0 when unset).</summary>
        public decimal EntranceLatitude { get; set; }
        public decimal EntranceLongitude { get; set; }
        public decimal ExitLatitude { get; set; }
        public decimal ExitLongitude { get; set; }

        /// <summary>
        /// The coordinates of the culvert's entrance as "latitude, longitude" (as the bridge's Lat/Lon), or
        /// "none" when unset, as the culvert form reads it.
        /// </summary>
        public string LatLonEntranceString
        {
            get { return FormatLatLon(EntranceLatitude, EntranceLongitude); }
        }

        /// <summary>
        /// The coordinates of the culvert's exit as "latitude, longitude" (as the bridge's Lat/Lon), or "none"
        /// when unset, as the culvert form reads it.
        /// </summary>
        public string LatLonExitString
        {
            get { return FormatLatLon(ExitLatitude, ExitLongitude); }
        }

        /// <summary>The coordinates of the culvert's GPS location as "latitude, longitude", or "none" when unset.</summary>
        public string LatLonString
        {
            get { return FormatLatLon(Latitude, Longitude); }
        }

        private static string FormatLatLon(decimal latitude, decimal longitude)
        {
            // "none" only when both are 0. Latitude 0 with longitude -85.5 shows "0, -85.5". The
            // numbers are formatted in the current culture.
            return latitude == 0 && longitude == 0 ? "none" : string.Format("{0}, {1}", latitude, longitude);
        }

        /// <summary>The culvert's custom field values, read on first use.</summary>
        public CulvertCustomFieldsAddOn CustomFields
        {
            // A null result is not remembered, so the next use reads again. Undo sets the field to
            // null to force a fresh read.
            get { return _CustomFields ?? (_CustomFields = CulvertCustomFieldsApp.DBContext.CulvertCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }

        /// <summary>The culvert's inspections, newest first, read anew on each use.</summary>
        public System.Collections.Generic.IEnumerable<Inspection> InspectionList
        {
            // Every use runs a new query; LatestInspection keeps the first result until the next
            // read.
            get { return DAL.OMDAL.Inspection.LoadActivities(ID); }
        }

        /// <summary>
        /// Reads the columns of dbo.Culvert_Select (named as the parameters of dbo.Culvert_Update and
        /// the dbo.CULVERT columns the module's queries name).
        /// </summary>
        private void ReadCulvert()
        {
            using (DataTable dt = DAL.OMDAL.Culvert.GetCulvert(ID))
            {
                // Exactly one row is required. An unknown ID gives "0 rows returned …".
                if (dt.Rows.Count != 1)
                {
                    throw new CulvertOMException(dt.Rows.Count + " rows returned for culvert " + ID + " when 1 was expected.");
                }
                DataRow row = dt.Rows[0];
                // Cleared before the columns are read, so the newest inspection is looked up again
                // after a reload.
                _LatestInspectionRead = false;
                UserCulvertNo = row["UserCvrtNo"].ToValueOrDefault<string>();
                // Lookup values carry only the stored code; their display text is left empty here.
                Waterway = new WaterwayLookupValue(row["Waterway"].ToValueOrDefault<int>(), string.Empty);
                SkewAngle = row["SkewAngle"].ToValueOrDefault<short>();
                NumberOfCulverts = row["NumCulvs"].ToValueOrDefault<short>();
                DateBuilt = row["DateBuilt"].ToValueOrDefault<DateTime>();
                IsInlandLakesAct = row["fINLkesAct"].ToValueOrDefault<bool>();
                IsWetlandProtectionAct = row["fWetProAct"].ToValueOrDefault<bool>();
                Description = row["sDesc"].ToValueOrDefault<string>();
                EntranceStructure = new EndStructureLookupValue(row["EntrStruct"].ToValueOrDefault<int>(), string.Empty);
                ExitStructure = new EndStructureLookupValue(row["ExitStruct"].ToValueOrDefault<int>(), string.Empty);
                Memo = row["Memo"].ToValueOrDefault<string>();
                Height = row["Height"].ToValueOrDefault<decimal>();
                Width = row["Width"].ToValueOrDefault<decimal>();
                HeightUnit = row["SizeUnit"].ToValueOrDefault<short>();
                WidthUnit = row["WidthUnit"].ToValueOrDefault<short>();
                Length = row["Length"].ToValueOrDefault<decimal>();
                LengthUnit = row["LengthUnit"].ToValueOrDefault<short>();
                Span = row["Span"].ToValueOrDefault<decimal>();
                SpanUnit = row["SpanUnit"].ToValueOrDefault<short>();
                Rise = row["Rise"].ToValueOrDefault<decimal>();
                RiseUnit = row["RiseUnit"].ToValueOrDefault<short>();
                DepthOfCover = row["DepthCovr"].ToValueOrDefault<decimal>();
                DepthOfCoverUnit = row["CovrUnit"].ToValueOrDefault<short>();
                UpstreamRoadSurfaceElevation = row["UpRoadElev"].ToValueOrDefault<decimal>();
                DownstreamRoadSurfaceElevation = row["DnRoadElev"].ToValueOrDefault<decimal>();
                UpstreamInvertElevation = row["UpInvertElev"].ToValueOrDefault<decimal>();
                DownstreamInvertElevation = row["DnInvertElev"].ToValueOrDefault<decimal>();
                ElevationUnit = row["ElevUnit"].ToValueOrDefault<short>();
                scheduledMaintenance.Activity = new ActivityLookupValue(row["SMActivity"].ToValueOrDefault<int>(), string.Empty);
                scheduledMaintenance.Month = row["SMMonth"].ToValueOrDefault<short>();
                scheduledMaintenance.Year = row["SMYear"].ToValueOrDefault<short>();
                // The stored byte is cast to the enum unchecked; a code the enum does not name
                // stays as that number.
                scheduledMaintenance.MaterialType = (MaterialType)row["SMMaterialType"].ToValueOrDefault<byte>();
                scheduledMaintenance.MaterialSubtype = new MaterialSubtypeLookupValue(row["SMMaterialSubType"].ToValueOrDefault<int>(), string.Empty);
                MaterialType = (MaterialType)row["MaterialType"].ToValueOrDefault<byte>();
                MaterialSubtype = new MaterialSubtypeLookupValue(row["MaterialSubType"].ToValueOrDefault<int>(), string.Empty);
                ShapeType = (ShapeType)row["ShapeType"].ToValueOrDefault<byte>();
                Shape = new ShapeLookupValue(row["Shape"].ToValueOrDefault<int>(), string.Empty);
                Type = new CulvertTypeLookupValue(row["Type"].ToValueOrDefault<int>(), string.Empty);
                WallThickness = row["WallThickness"].ToValueOrDefault<decimal>();
                WallThicknessUnit = row["WallThicknessUnit"].ToValueOrDefault<short>();
                WallThicknessNote = row["WallThicknessNote"].ToValueOrDefault<string>();
                Owner = new LookupValue(row["OwnerCode"].ToValueOrDefault<int>(), string.Empty);
                Custodian = new LookupValue(row["CustodianCode"].ToValueOrDefault<int>(), string.Empty);
                InspectionFrequency = row["InspectionFrequency"].ToValueOrDefault<short>();
                NextInspectionYear = row["NextInspectionYear"].ToValueOrDefault<short>();
                // column names chosen (no file shows them): as Latitude/Longitude of the location, with the
                // Entr/Exit prefixes of EntrStruct/ExitStruct; a culvert row without them has no entrance or exit point
                if (row.Table.Columns.Contains("EntrLatitude"))
                {
                    EntranceLatitude = row["EntrLatitude"].ToValueOrDefault<decimal>();
                    EntranceLongitude = row["EntrLongitude"].ToValueOrDefault<decimal>();
                    ExitLatitude = row["ExitLatitude"].ToValueOrDefault<decimal>();
                    ExitLongitude = row["ExitLongitude"].ToValueOrDefault<decimal>();
                }
            }
            // Cleared last, so the setters above don't leave the fresh read counted as an edit.
            DataChanged = false;
        }

        /// <summary>
        /// Drops the edits since the culvert was read or saved: a stored culvert reads its location
        /// and data again; the custom field values are read again on their next use.
        /// </summary>
        public void Undo()
        {
            // An unsaved culvert keeps its current values; only the custom fields and the change
            // flag are reset.
            if (ID > 0)
            {
                ReadLocation();
                ReadCulvert();
            }
            // Dropped after the reads, so the next use of CustomFields reads the stored values.
            _CustomFields = null;
            DataChanged = false;
        }

        /// <summary>Stores the culvert through the culvert data access layer.</summary>
        public void Save()
        {
            DAL.OMDAL.Culvert.Save(this);
            // Cleared only once Save has returned; if Save throws, the culvert still counts as
            // changed.
            DataChanged = false;
        }
    }
}
