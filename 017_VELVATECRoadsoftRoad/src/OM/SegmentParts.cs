using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The place of a segment on the framework: route (PR number and name), mileposts, framework segment,
    /// shape UID and control section (columns of dbo.ROAD_Segment).
    /// </summary>
    public class SegmentInfo
    {
        /// <summary>
        /// The values are kept as given; nothing checks that BMP is not past EMP or that CSBmp is
        /// not past CSEmp.
        /// </summary>
        public SegmentInfo(int segmentID, int frameworkSegmentID, int prNo, decimal bmp, decimal emp, string prName, int uid, bool selected,
                           int controlSection, decimal csBmp, decimal csEmp, string userInventoryID)
        {
            SegmentID = segmentID;
            FrameworkSegmentID = frameworkSegmentID;
            PRNo = prNo;
            BMP = bmp;
            EMP = emp;
            PRName = prName;
            UID = uid;
            Selected = selected;
            ControlSection = controlSection;
            CSBmp = csBmp;
            CSEmp = csEmp;
            UserInventoryID = userInventoryID;
        }

        /// <summary>
        /// Everything but Selected is fixed at construction. Another identity needs a new
        /// SegmentInfo, assigned through Segment.SegmentInfo so that the segment's own copies
        /// follow.
        /// </summary>
        public int SegmentID { get; private set; }
        public int FrameworkSegmentID { get; private set; }
        public int PRNo { get; private set; }
        public decimal BMP { get; private set; }
        public decimal EMP { get; private set; }
        public string PRName { get; private set; }
        public int UID { get; private set; }
        /// <summary>
        /// This is the one value writable after construction. Segment.Selected writes it and then
        /// raises its selection event.
        /// </summary>
        public bool Selected { get; set; }
        public int ControlSection { get; private set; }
        public decimal CSBmp { get; private set; }
        public decimal CSEmp { get; private set; }
        public string UserInventoryID { get; private set; }
    }

    /// <summary>
    /// The PASER rating of a paved segment (column CurrRating; treatments reset to it). Only the names the
    /// callers use stand here; their codes stand in no file and are chosen: 0 for no rating, 10 the top of
    /// the PASER scale for Excellent.
    /// </summary>
    public enum PavementPaserRatings
    {
        NoRating = 0,       // chosen code
        Excellent = 10      // chosen code
    }

    /// <summary>
    /// One side's curb and gutter: type, rating and its year, configuration, year built and reveal. The lookup
    /// values are taken from their lookups when read (as <see cref="Shoulder"/> does); a code a lookup lacks
    /// reads as a value with that code and no description. Setting a value notifies the change.
    /// </summary>
    public class CurbGutter : INotifyPropertyChanged
    {
        /// <summary>
        /// Only the codes are kept. The lookup values are rebuilt on every read, so two reads can
        /// return different instances.
        /// </summary>
        private int _TypeID;
        private byte _Rating;
        private short _RatingYear;
        private int _ConfigurationID;
        private short _YearBuilt;
        private int _RevealID;

        /// <summary>
        /// The fields are written directly, so construction notifies nothing. Type and rating come
        /// as bytes and the rest as shorts, widened to the field types.
        /// </summary>
        public CurbGutter(byte typeID, byte rating, short ratingYear, short configurationID, short yearBuilt, short revealID)
        {
            _TypeID = typeID;
            _Rating = rating;
            _RatingYear = ratingYear;
            _ConfigurationID = configurationID;
            _YearBuilt = yearBuilt;
            _RevealID = revealID;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public CurbGutterTypeLookupValue Type
        {
            // A code the lookup lacks reads as a new value with that code and an empty
            // description, never as null.
            get { return Lookups.CurbGutterTypeLookup.GetByID(_TypeID) ?? new CurbGutterTypeLookupValue(_TypeID, string.Empty); }
            // Setting null stores code 0. The comparison is on the code, so assigning another
            // lookup object with the same ID notifies nothing.
            set { Set(ref _TypeID, value == null ? 0 : value.ID, nameof(Type)); }
        }

        public byte Rating { get { return _Rating; } set { Set(ref _Rating, value, nameof(Rating)); } }
        public short RatingYear { get { return _RatingYear; } set { Set(ref _RatingYear, value, nameof(RatingYear)); } }

        /// <summary>The rating year as the multi-edit grid edits it: blank for none (0); set through <see cref="RatingYear"/>.</summary>
        public string RatingYearString
        {
            // A year of 0 shows as blank, so it cannot be told apart from no year.
            get { return _RatingYear == 0 ? string.Empty : _RatingYear.ToString(); }
            // Blank or whitespace gives 0. short.Parse throws FormatException for non-numeric text
            // and OverflowException outside -32768..32767 (for example "40000"), and the year then
            // stays as it was.
            set { RatingYear = string.IsNullOrWhiteSpace(value) ? (short)0 : short.Parse(value); }
        }

        public CurbGutterConfigurationLookupValue Configuration
        {
            get { return Lookups.CurbGutterConfigurationLookup.GetByID(_ConfigurationID) ?? new CurbGutterConfigurationLookupValue(_ConfigurationID, string.Empty); }
            set { Set(ref _ConfigurationID, value == null ? 0 : value.ID, nameof(Configuration)); }
        }

        public short YearBuilt { get { return _YearBuilt; } set { Set(ref _YearBuilt, value, nameof(YearBuilt)); } }

        /// <summary>The year built as the multi-edit grid edits it: blank for none (0); set through <see cref="YearBuilt"/>.</summary>
        public string YearBuiltString
        {
            get { return _YearBuilt == 0 ? string.Empty : _YearBuilt.ToString(); }
            // The same parsing rules as RatingYearString apply.
            set { YearBuilt = string.IsNullOrWhiteSpace(value) ? (short)0 : short.Parse(value); }
        }

        public CurbGutterRevealLookupValue Reveal
        {
            get { return Lookups.CurbGutterRevealLookup.GetByID(_RevealID) ?? new CurbGutterRevealLookupValue(_RevealID, string.Empty); }
            set { Set(ref _RevealID, value == null ? 0 : value.ID, nameof(Reveal)); }
        }

        /// <summary>Sets the values of the target to those of the source, through its setters (so it notifies each change).</summary>
        public static void CopyValues(CurbGutter source, CurbGutter target)
        {
            // The lookup values are read from the source, so a code missing from its lookup is
            // still copied as that code. A null source or target throws NullReferenceException.
            target.Type = source.Type;
            target.Rating = source.Rating;
            target.RatingYear = source.RatingYear;
            target.Configuration = source.Configuration;
            target.YearBuilt = source.YearBuilt;
            target.Reveal = source.Reveal;
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // Setting the same value again notifies nothing, so repeated writes raise at most one
            // event per real change.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>The curb and gutter of both sides of a segment.</summary>
    public class CurbGutters
    {
        public CurbGutters(byte typeL, byte ratingL, short ratingYearL, short configurationL, short yearBuiltL, short revealL,
                           byte typeR, byte ratingR, short ratingYearR, short configurationR, short yearBuiltR, short revealR)
        {
            // Each side is its own object built only from its own parameters; changing one side
            // never touches the other.
            Left = new CurbGutter(typeL, ratingL, ratingYearL, configurationL, yearBuiltL, revealL);
            Right = new CurbGutter(typeR, ratingR, ratingYearR, configurationR, yearBuiltR, revealR);
        }

        public CurbGutter Left { get; set; }
        public CurbGutter Right { get; set; }
    }

    /// <summary>The two shoulders of each side of a segment (1: next to the road, 2: beyond it).</summary>
    public class Shoulders
    {
        /// <summary>
        /// The parameter order is left 1, left 2, right 1, right 2. SaveShoulders takes its four
        /// shoulders in a different order.
        /// </summary>
        public Shoulders(byte typeL1, decimal widthL1, byte typeL2, decimal widthL2, byte typeR1, decimal widthR1, byte typeR2, decimal widthR2)
        {
            Left1 = new Shoulder(typeL1, widthL1);
            Left2 = new Shoulder(typeL2, widthL2);
            Right1 = new Shoulder(typeR1, widthR1);
            Right2 = new Shoulder(typeR2, widthR2);
        }

        public Shoulder Left1 { get; set; }
        public Shoulder Left2 { get; set; }
        public Shoulder Right1 { get; set; }
        public Shoulder Right2 { get; set; }
    }

    /// <summary>
    /// The traffic volume of a segment: actual and design volume (low/medium/high), whether the actual one is
    /// estimated, and the commercial share. It is read-only when the traffic count module supplies it.
    /// </summary>
    public class TrafficVolume
    {
        public TrafficVolume(byte volume, bool volumeIsEstimated, byte volumeDesign, decimal commercial, bool fromTrafficCountModule)
        {
            // The bytes are cast straight to LowMediumHighVolume. A byte with no matching member
            // still casts and is kept as that number.
            Volume = (LowMediumHighVolume)volume;
            VolumeIsEstimated = volumeIsEstimated;
            VolumeDesign = (LowMediumHighVolume)volumeDesign;
            Commercial = commercial;
            // ReadOnly is fixed at construction. Nothing in this class enforces it, since the
            // other values stay settable, so callers have to check it themselves.
            ReadOnly = fromTrafficCountModule;
        }

        public LowMediumHighVolume Volume { get; set; }
        public bool VolumeIsEstimated { get; set; }
        public LowMediumHighVolume VolumeDesign { get; set; }
        public decimal Commercial { get; set; }
        public bool ReadOnly { get; private set; }
    }

    /// <summary>
    /// A restriction on a segment: its type (taken from its lookup when read; a code the lookup lacks reads
    /// as a value with that code and no description) and a memo.
    /// </summary>
    public class Restriction
    {
        private int _RestrictionTypeID;

        public Restriction(byte restrictionTypeID, string memo)
        {
            _RestrictionTypeID = restrictionTypeID;
            Memo = memo;
        }

        public RestrictionTypeLookupValue RestrictionType
        {
            get { return Lookups.RestrictionTypeLookup.GetByID(_RestrictionTypeID) ?? new RestrictionTypeLookupValue(_RestrictionTypeID, string.Empty); }
            // This class has no change notification. Setting null stores code 0.
            set { _RestrictionTypeID = value == null ? 0 : value.ID; }
        }

        public string Memo { get; set; }
    }

    /// <summary>
    /// The pavement design of a segment, layer by layer (surface, intermediate, leveling, base, subbase,
    /// subgrade): specifications, materials, thicknesses, asphalt types, treatments and notes, with the
    /// structural number, ESAL and geotextiles.
    /// </summary>
    public class SurfaceDesign : INotifyPropertyChanged
    {
        private string _SurfaceSpecificationNotes;
        private SurfaceSpecificationLookupValue _SurfaceSpecification;
        private decimal _SurfaceThickness;
        private ACTypeLookupValue _WearingACType;
        private SurfaceSpecificationLookupValue _IntermediateSpecification;
        private decimal _IntermediateThickness;
        private ACTypeLookupValue _IntermediateACType;
        private SurfaceSpecificationLookupValue _LevelingSpecification;
        private decimal _LevelingThickness;
        private ACTypeLookupValue _LevelingACType;
        private BaseMaterialLookupValue _BaseMaterial;
        private BaseSpecificationLookupValue _BaseSpecification;
        private string _BaseSpecificationNotes;
        private decimal _BaseThickness;
        private BaseTreatmentLookupValue _BaseTreatment;
        private SubBaseMaterialLookupValue _SubBaseMaterial;
        private SubBaseSpecificationLookupValue _SubBaseSpecification;
        private string _SubBaseSpecificationNotes;
        private decimal _SubBaseThickness;
        private SubBaseTreatmentLookupValue _SubBaseTreatment;
        private SubgradeSoilSystemLookupValue _SubgradeSoilSystem;
        private SubgradeGroupClassificationLookupValue _SubgradeGroupClass;
        private SubgradeTreatmentLookupValue _SubgradeTreatment;
        private decimal _TotalStructuralNo;
        private int _ESAL;
        private string _SurfaceGeotextile;
        private string _BaseGeotextile;
        private string _SubBaseGeotextile;

        /// <summary>A blank design, as the multi-segment editor starts from.</summary>
        public SurfaceDesign()
        {
        }

        /// <summary>
        /// The parameter order differs from the field order. Many neighbours share a type (the
        /// thicknesses are decimal, most codes int), so a swapped argument still compiles.
        /// </summary>
        public SurfaceDesign(string surfaceSpecificationNotes, byte baseMaterial, decimal surfaceThickness, string baseSpecificationNotes,
                             decimal baseThickness, byte subBaseMaterial, string subBaseSpecificationNotes, decimal subBaseThickness,
                             int surfaceSpecification, int wearingACType, int intermediateSpecification, decimal intermediateThickness,
                             int intermediateACType, int levelingSpecification, decimal levelingThickness, int levelingACType,
                             int baseSpecification, int baseTreatment, int subBaseSpecification, int subBaseTreatment,
                             short subgradeSoilSystem, int subgradeGroupClass, int subgradeTreatment, decimal totalStructuralNo,
                             int esal, string surfaceGeotextile, string baseGeotextile, string subBaseGeotextile)
        {
            SurfaceSpecificationNotes = surfaceSpecificationNotes;
            // The material codes come as bytes and the subgrade soil system as a short; the other
            // codes come as ints.
            BaseMaterial = Lookups.BaseMaterialLookup.GetByID(baseMaterial) ?? new BaseMaterialLookupValue(baseMaterial, string.Empty);
            SurfaceThickness = surfaceThickness;
            BaseSpecificationNotes = baseSpecificationNotes;
            BaseThickness = baseThickness;
            SubBaseMaterial = Lookups.SubBaseMaterialLookup.GetByID(subBaseMaterial) ?? new SubBaseMaterialLookupValue(subBaseMaterial, string.Empty);
            SubBaseSpecificationNotes = subBaseSpecificationNotes;
            SubBaseThickness = subBaseThickness;
            SurfaceSpecification = Lookups.SurfaceSpecificationLookup.GetByID(surfaceSpecification) ?? new SurfaceSpecificationLookupValue(surfaceSpecification, string.Empty);
            WearingACType = ACType(wearingACType);
            IntermediateSpecification = Lookups.SurfaceSpecificationLookup.GetByID(intermediateSpecification) ?? new SurfaceSpecificationLookupValue(intermediateSpecification, string.Empty);
            IntermediateThickness = intermediateThickness;
            IntermediateACType = ACType(intermediateACType);
            LevelingSpecification = Lookups.SurfaceSpecificationLookup.GetByID(levelingSpecification) ?? new SurfaceSpecificationLookupValue(levelingSpecification, string.Empty);
            LevelingThickness = levelingThickness;
            LevelingACType = ACType(levelingACType);
            BaseSpecification = Lookups.BaseSpecificationLookup.GetByID(baseSpecification) ?? new BaseSpecificationLookupValue(baseSpecification, string.Empty);
            BaseTreatment = Lookups.BaseTreatmentLookup.GetByID(baseTreatment) ?? new BaseTreatmentLookupValue(baseTreatment, string.Empty);
            SubBaseSpecification = Lookups.SubBaseSpecificationLookup.GetByID(subBaseSpecification) ?? new SubBaseSpecificationLookupValue(subBaseSpecification, string.Empty);
            SubBaseTreatment = Lookups.SubBaseTreatmentLookup.GetByID(subBaseTreatment) ?? new SubBaseTreatmentLookupValue(subBaseTreatment, string.Empty);
            SubgradeSoilSystem = Lookups.SubgradeSoilSystemLookup.GetByID(subgradeSoilSystem) ?? new SubgradeSoilSystemLookupValue(subgradeSoilSystem, string.Empty);
            SubgradeGroupClass = Lookups.SubgradeGroupClassificationLookup.GetByID(subgradeGroupClass) ?? new SubgradeGroupClassificationLookupValue(subgradeGroupClass, string.Empty);
            SubgradeTreatment = Lookups.SubgradeTreatmentLookup.GetByID(subgradeTreatment) ?? new SubgradeTreatmentLookupValue(subgradeTreatment, string.Empty);
            TotalStructuralNo = totalStructuralNo;
            ESAL = esal;
            SurfaceGeotextile = surfaceGeotextile;
            BaseGeotextile = baseGeotextile;
            SubBaseGeotextile = subBaseGeotextile;
            // Every assignment above goes through Set, which marks DataChanged whenever a value
            // differs from the starting null or 0. Clearing it here makes a freshly loaded design
            // read as unchanged.
            DataChanged = false;
        }

        /// <summary>
        /// Like the lookups above, this never returns null; a missing code gives a value with that
        /// code and no description.
        /// </summary>
        private static ACTypeLookupValue ACType(int id)
        {
            return Lookups.ACTypeLookup.GetByID(id) ?? new ACTypeLookupValue(id, string.Empty);
        }

        public string SurfaceSpecificationNotes { get { return _SurfaceSpecificationNotes; } set { Set(ref _SurfaceSpecificationNotes, value, nameof(SurfaceSpecificationNotes)); } }
        public SurfaceSpecificationLookupValue SurfaceSpecification { get { return _SurfaceSpecification; } set { Set(ref _SurfaceSpecification, value, nameof(SurfaceSpecification)); } }
        public decimal SurfaceThickness { get { return _SurfaceThickness; } set { Set(ref _SurfaceThickness, value, nameof(SurfaceThickness)); } }
        public ACTypeLookupValue WearingACType { get { return _WearingACType; } set { Set(ref _WearingACType, value, nameof(WearingACType)); } }
        public SurfaceSpecificationLookupValue IntermediateSpecification { get { return _IntermediateSpecification; } set { Set(ref _IntermediateSpecification, value, nameof(IntermediateSpecification)); } }
        public decimal IntermediateThickness { get { return _IntermediateThickness; } set { Set(ref _IntermediateThickness, value, nameof(IntermediateThickness)); } }
        public ACTypeLookupValue IntermediateACType { get { return _IntermediateACType; } set { Set(ref _IntermediateACType, value, nameof(IntermediateACType)); } }
        public SurfaceSpecificationLookupValue LevelingSpecification { get { return _LevelingSpecification; } set { Set(ref _LevelingSpecification, value, nameof(LevelingSpecification)); } }
        public decimal LevelingThickness { get { return _LevelingThickness; } set { Set(ref _LevelingThickness, value, nameof(LevelingThickness)); } }
        public ACTypeLookupValue LevelingACType { get { return _LevelingACType; } set { Set(ref _LevelingACType, value, nameof(LevelingACType)); } }
        public BaseMaterialLookupValue BaseMaterial { get { return _BaseMaterial; } set { Set(ref _BaseMaterial, value, nameof(BaseMaterial)); } }
        public BaseSpecificationLookupValue BaseSpecification { get { return _BaseSpecification; } set { Set(ref _BaseSpecification, value, nameof(BaseSpecification)); } }
        public string BaseSpecificationNotes { get { return _BaseSpecificationNotes; } set { Set(ref _BaseSpecificationNotes, value, nameof(BaseSpecificationNotes)); } }
        public decimal BaseThickness { get { return _BaseThickness; } set { Set(ref _BaseThickness, value, nameof(BaseThickness)); } }
        public BaseTreatmentLookupValue BaseTreatment { get { return _BaseTreatment; } set { Set(ref _BaseTreatment, value, nameof(BaseTreatment)); } }
        public SubBaseMaterialLookupValue SubBaseMaterial { get { return _SubBaseMaterial; } set { Set(ref _SubBaseMaterial, value, nameof(SubBaseMaterial)); } }
        public SubBaseSpecificationLookupValue SubBaseSpecification { get { return _SubBaseSpecification; } set { Set(ref _SubBaseSpecification, value, nameof(SubBaseSpecification)); } }
        public string SubBaseSpecificationNotes { get { return _SubBaseSpecificationNotes; } set { Set(ref _SubBaseSpecificationNotes, value, nameof(SubBaseSpecificationNotes)); } }
        public decimal SubBaseThickness { get { return _SubBaseThickness; } set { Set(ref _SubBaseThickness, value, nameof(SubBaseThickness)); } }
        public SubBaseTreatmentLookupValue SubBaseTreatment { get { return _SubBaseTreatment; } set { Set(ref _SubBaseTreatment, value, nameof(SubBaseTreatment)); } }
        public SubgradeSoilSystemLookupValue SubgradeSoilSystem { get { return _SubgradeSoilSystem; } set { Set(ref _SubgradeSoilSystem, value, nameof(SubgradeSoilSystem)); } }
        public SubgradeGroupClassificationLookupValue SubgradeGroupClass { get { return _SubgradeGroupClass; } set { Set(ref _SubgradeGroupClass, value, nameof(SubgradeGroupClass)); } }
        public SubgradeTreatmentLookupValue SubgradeTreatment { get { return _SubgradeTreatment; } set { Set(ref _SubgradeTreatment, value, nameof(SubgradeTreatment)); } }
        public decimal TotalStructuralNo { get { return _TotalStructuralNo; } set { Set(ref _TotalStructuralNo, value, nameof(TotalStructuralNo)); } }
        public int ESAL { get { return _ESAL; } set { Set(ref _ESAL, value, nameof(ESAL)); } }
        public string SurfaceGeotextile { get { return _SurfaceGeotextile; } set { Set(ref _SurfaceGeotextile, value, nameof(SurfaceGeotextile)); } }
        public string BaseGeotextile { get { return _BaseGeotextile; } set { Set(ref _BaseGeotextile, value, nameof(BaseGeotextile)); } }
        public string SubBaseGeotextile { get { return _SubBaseGeotextile; } set { Set(ref _SubBaseGeotextile, value, nameof(SubBaseGeotextile)); } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Whether any value was set to something else since the design was made.</summary>
        public bool DataChanged { get; private set; }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // Lookup values compare by EqualityComparer<T>.Default, which is by reference unless
            // their type overrides Equals. A new lookup object with the same code can therefore
            // count as a change.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            DataChanged = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public partial interface ISegmentDAL
    {
        Segment GetSegment(int segmentID);
        IEnumerable<Segment> GetSegmentsInfo(System.Guid SessionID);
        DataRow GetSegmentInfo(int segmentID);
        bool IsSplit(Segment segment);
        void SaveCurbGutters(int segmentID, CurbGutter cgLeft, CurbGutter cgRight);
        void SaveGenericFields(int segmentID, GenericFields generics);
        void SaveLDCRating(Segment segment);
        void SaveLDCMemo(Segment segment);
        /// <summary>
        /// The order is left 1, right 1, left 2, right 2, unlike the Shoulders constructor. All
        /// four share one type, so a swapped argument compiles.
        /// </summary>
        void SaveShoulders(int segmentID, Shoulder shLeft1, Shoulder shRight1, Shoulder shLeft2, Shoulder shRight2);
        void SaveSurfaceDesign(int segmentID, SurfaceDesign design);
        void SaveSurfaceType(int segmentID, SurfaceSubtype subtypeLookupValue);
        void SaveRestriction(int segmentID, Restriction restriction);
        void SaveTrafficVolume(int segmentID, TrafficVolume trafVol);
    }
}
