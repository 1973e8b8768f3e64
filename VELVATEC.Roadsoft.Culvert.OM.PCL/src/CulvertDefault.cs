using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// The values a new culvert starts with (dbo.CulvertDefault_Upsert); UseDefaults says whether they are applied.
    /// </summary>
    public class CulvertDefault : CulvertModelBase
    {
        /// <summary>
        /// Every property below hands SetField its own name through nameof, so a renamed property
        /// passes its new name with no string to update.
        /// </summary>
        private WaterwayLookupValue _Waterway;
        private MaterialType _Material;
        private MaterialSubtypeLookupValue _MaterialSubtype;
        private ShapeType _Shape;
        private short _SkewAngle;
        private short _NumberOfCulverts;
        private bool _IsInlandLakesAct;
        private bool _IsWetlandProtectionAct;
        private string _Description;
        private EndStructureLookupValue _EntranceStructure;
        private EndStructureLookupValue _ExitStructure;
        /// <summary>
        /// Each measurement has its own unit code (HeightUnit with Height and so on); nothing here
        /// converts between units or keeps a pair in step.
        /// </summary>
        private decimal _Height;
        private decimal _Width;
        private short _HeightUnit;
        private decimal _Length;
        private short _LengthUnit;
        private short _WidthUnit;
        private decimal _Span;
        private short _SpanUnit;
        private decimal _Rise;
        private short _RiseUnit;
        private decimal _DepthOfCover;
        private short _DepthOfCoverUnit;
        private bool _UseDefaults;

        public WaterwayLookupValue Waterway { get { return _Waterway; } set { SetField(ref _Waterway, value, nameof(Waterway)); } }
        public MaterialType Material { get { return _Material; } set { SetField(ref _Material, value, nameof(Material)); } }
        public MaterialSubtypeLookupValue MaterialSubtype { get { return _MaterialSubtype; } set { SetField(ref _MaterialSubtype, value, nameof(MaterialSubtype)); } }
        public ShapeType Shape { get { return _Shape; } set { SetField(ref _Shape, value, nameof(Shape)); } }
        public short SkewAngle { get { return _SkewAngle; } set { SetField(ref _SkewAngle, value, nameof(SkewAngle)); } }
        public short NumberOfCulverts { get { return _NumberOfCulverts; } set { SetField(ref _NumberOfCulverts, value, nameof(NumberOfCulverts)); } }
        public bool IsInlandLakesAct { get { return _IsInlandLakesAct; } set { SetField(ref _IsInlandLakesAct, value, nameof(IsInlandLakesAct)); } }
        public bool IsWetlandProtectionAct { get { return _IsWetlandProtectionAct; } set { SetField(ref _IsWetlandProtectionAct, value, nameof(IsWetlandProtectionAct)); } }
        /// <summary>
        /// Description is null, not empty, until something sets it.
        /// </summary>
        public string Description { get { return _Description; } set { SetField(ref _Description, value, nameof(Description)); } }
        public EndStructureLookupValue EntranceStructure { get { return _EntranceStructure; } set { SetField(ref _EntranceStructure, value, nameof(EntranceStructure)); } }
        public EndStructureLookupValue ExitStructure { get { return _ExitStructure; } set { SetField(ref _ExitStructure, value, nameof(ExitStructure)); } }
        public decimal Height { get { return _Height; } set { SetField(ref _Height, value, nameof(Height)); } }
        public decimal Width { get { return _Width; } set { SetField(ref _Width, value, nameof(Width)); } }
        public short HeightUnit { get { return _HeightUnit; } set { SetField(ref _HeightUnit, value, nameof(HeightUnit)); } }
        public decimal Length { get { return _Length; } set { SetField(ref _Length, value, nameof(Length)); } }
        public short LengthUnit { get { return _LengthUnit; } set { SetField(ref _LengthUnit, value, nameof(LengthUnit)); } }
        public short WidthUnit { get { return _WidthUnit; } set { SetField(ref _WidthUnit, value, nameof(WidthUnit)); } }
        public decimal Span { get { return _Span; } set { SetField(ref _Span, value, nameof(Span)); } }
        public short SpanUnit { get { return _SpanUnit; } set { SetField(ref _SpanUnit, value, nameof(SpanUnit)); } }
        public decimal Rise { get { return _Rise; } set { SetField(ref _Rise, value, nameof(Rise)); } }
        public short RiseUnit { get { return _RiseUnit; } set { SetField(ref _RiseUnit, value, nameof(RiseUnit)); } }
        public decimal DepthOfCover { get { return _DepthOfCover; } set { SetField(ref _DepthOfCover, value, nameof(DepthOfCover)); } }
        public short DepthOfCoverUnit { get { return _DepthOfCoverUnit; } set { SetField(ref _DepthOfCoverUnit, value, nameof(DepthOfCoverUnit)); } }
        /// <summary>
        /// UseDefaults is stored like the values it governs; nothing in this class reads it.
        /// </summary>
        public bool UseDefaults { get { return _UseDefaults; } set { SetField(ref _UseDefaults, value, nameof(UseDefaults)); } }

        // The numbers as the defaults form edits them (as the culvert's own); an empty text stores 0.
        public string NumberOfCulvertsString { get { return NumberToString(NumberOfCulverts); } set { NumberOfCulverts = (short)NumberFromString(value); } }
        /// <summary>
        /// Unlike the decimal forms below, this one and NumberOfCulvertsString cast the parsed
        /// number to short, so the value is narrowed before it is stored.
        /// </summary>
        public string SkewAngleString { get { return NumberToString(SkewAngle); } set { SkewAngle = (short)NumberFromString(value); } }
        /// <summary>
        /// Length, rise, width, span and depth of cover keep the parsed decimal as is; each setter
        /// goes through the numeric property, so SetField sees the change.
        /// </summary>
        public string LengthString { get { return NumberToString(Length); } set { Length = NumberFromString(value); } }
        public string RiseString { get { return NumberToString(Rise); } set { Rise = NumberFromString(value); } }
        public string WidthString { get { return NumberToString(Width); } set { Width = NumberFromString(value); } }
        public string SpanString { get { return NumberToString(Span); } set { Span = NumberFromString(value); } }
        public string DepthOfCoverString { get { return NumberToString(DepthOfCover); } set { DepthOfCover = NumberFromString(value); } }

        // Values the multi-edit form sets on many culverts at once (dbo.CULVERT's DateBuilt, OwnerCode,
        // CustodianCode, InspectionFrequency and NextInspectionYear); CulvertDefault_Upsert does not store them.
        private DateTime _DateBuilt;
        /// <summary>
        /// Owner and Custodian are plain LookupValue, while the culvert's own lookups above use
        /// more specific types.
        /// </summary>
        private LookupValue _Owner;
        private LookupValue _Custodian;
        private short _InspectionFrequency;
        private short _NextInspectionYear;

        /// <summary>
        /// Until set, DateBuilt holds default(DateTime) and the short fields hold 0.
        /// </summary>
        public DateTime DateBuilt { get { return _DateBuilt; } set { SetField(ref _DateBuilt, value, nameof(DateBuilt)); } }
        public LookupValue Owner { get { return _Owner; } set { SetField(ref _Owner, value, nameof(Owner)); } }
        public LookupValue Custodian { get { return _Custodian; } set { SetField(ref _Custodian, value, nameof(Custodian)); } }
        public short InspectionFrequency { get { return _InspectionFrequency; } set { SetField(ref _InspectionFrequency, value, nameof(InspectionFrequency)); } }
        public short NextInspectionYear { get { return _NextInspectionYear; } set { SetField(ref _NextInspectionYear, value, nameof(NextInspectionYear)); } }

        /// <summary>Stores the defaults through the culvert data access layer.</summary>
        public void Save()
        {
            // The object goes to the DAL as it stands; no value is checked here first, and nothing
            // here catches a failure from the DAL.
            DAL.OMDAL.CulvertDefault.Save(this);
        }
    }
}
