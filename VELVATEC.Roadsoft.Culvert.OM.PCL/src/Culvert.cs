using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One culvert as dbo.Culvert_Update stores it (codes of its lookups as lookup values).
    /// </summary>
    public class Culvert : CulvertModelBase
    {
        private int _ID;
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
        private short _InspectionFrequency;
        private short _NextInspectionYear;
        private bool _IsGPS;
        private decimal _Latitude;
        private decimal _Longitude;

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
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
        public short InspectionFrequency { get { return _InspectionFrequency; } set { SetField(ref _InspectionFrequency, value, nameof(InspectionFrequency)); } }
        public short NextInspectionYear { get { return _NextInspectionYear; } set { SetField(ref _NextInspectionYear, value, nameof(NextInspectionYear)); } }
        public bool IsGPS { get { return _IsGPS; } set { SetField(ref _IsGPS, value, nameof(IsGPS)); } }
        public decimal Latitude { get { return _Latitude; } set { SetField(ref _Latitude, value, nameof(Latitude)); } }
        public decimal Longitude { get { return _Longitude; } set { SetField(ref _Longitude, value, nameof(Longitude)); } }

        /// <summary>The culvert's scheduled maintenance (activity, month, year and material of the next work).</summary>
        public ScheduledMaintenance scheduledMaintenance { get; } = new ScheduledMaintenance();

        public Culvert()
        {
        }

        public Culvert(int id)
        {
            _ID = id;
        }

        /// <summary>Stores the culvert through the culvert data access layer.</summary>
        public void Save()
        {
            DAL.OMDAL.Culvert.Save(this);
        }
    }
}
