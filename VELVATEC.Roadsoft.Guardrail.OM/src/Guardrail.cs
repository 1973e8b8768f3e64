using System;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A guardrail's inventory (GRAIL) and its custom fields.
    /// </summary>
    public class Guardrail : GuardrailLocation
    {
        /// <summary>
        /// Null means not read yet; CustomFields fetches it on first access, and Load resets it to
        /// null.
        /// </summary>
        private GuardrailCustomFieldsAddOn _CustomFields;

        public Guardrail()
        {
        }

        /// <summary>The guardrail with the given ID, read through GRAIL_GetGuardrail.</summary>
        public Guardrail(int id)
        {
            Load(id);
        }

        /// <summary>
        /// Reads the guardrail with the given ID again: its location and inventory (the columns that
        /// GRAIL_Insert and GRAIL_UpdateInv save) and its generic fields (GRAILGenericFields_Get).
        /// </summary>
        public void Load(int id)
        {
            using (DataTable dt = DAL.OMDAL.Guardrail.GetGuardrail(id))
            {
                // With no row, the location and inventory properties keep whatever values they
                // held before; nothing is reset.
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    ReadLocation(row);
                    LengthCalculated = Column<decimal>(row, "CalcLength");
                    // The ?? "" keeps the string properties non-null, as their field initializers
                    // are, when the column comes back null.
                    UserGrailID = Column<string>(row, "UserID") ?? "";
                    LengthUser = Column<decimal>(row, "UserLength");
                    // Lookup columns hold an ID, and the property holds the entry GetByID returns
                    // for it.
                    Purpose = Lookups.PurposeLookup.GetByID(Column<int>(row, "Purpose"));
                    TopRailHeight = Column<decimal>(row, "TopRailHt");
                    Clearance = Column<decimal>(row, "Clearance");
                    // Unit columns are cast to the enum without a range check; unknown numbers are
                    // kept as they are.
                    ClearanceUnit = (GlobalLengthUnit)Column<int>(row, "ClearanceUnit");
                    OldClearance = Column<string>(row, "OldClearance") ?? "";
                    PostSpacing = Column<decimal>(row, "PostSpace");
                    PostSpacingUnit = (GlobalLengthUnit)Column<int>(row, "PostSpaceUnit");
                    OldPostSpacing = Column<string>(row, "OldPostSpace") ?? "";
                    LatOffset = Column<decimal>(row, "LatOffset");
                    DateBuilt = Column<DateTime>(row, "DateBuilt");
                    SideOfStreet = Column<byte>(row, "SideOfSt");
                    ApproachEnd = Lookups.EndLookup.GetByID(Column<int>(row, "AppEndType"));
                    DepartingEnd = Lookups.EndLookup.GetByID(Column<int>(row, "DepEndType"));
                    IsApproachFlared = Column<bool>(row, "bAppFlare");
                    IsDepartingFlared = Column<bool>(row, "bDepFlare");
                    Description = Column<string>(row, "sDesc") ?? "";
                    Memo = Column<string>(row, "Memo") ?? "";
                    LengthUnit = (Unit_UserLength)Column<int>(row, "LengthUnit");
                    DateInventoried = Column<DateTime>(row, "DateInventoried");
                    LateralOffset = Column<decimal>(row, "LateralOffset");
                    OffsetUnit = (GlobalLengthUnit)Column<int>(row, "OffsetUnit");
                    RailHeight = Column<decimal>(row, "RailHeight");
                    HeightUnit = (GlobalLengthUnit)Column<int>(row, "HeightUnit");
                    HasReflectors = Column<bool>(row, "HasReflectors");
                    ReflectorCount = Column<int>(row, "ReflectorCount");
                    GuardrailType = Lookups.GuardrailTypeLookup.GetByID(Column<int>(row, "GuardrailType"));
                }
            }
            // ID is set after the inventory read, so it holds the requested ID even when no row
            // came back.
            ID = id;
            // A new GenericFields each time, so an instance handed out before isn't changed by the
            // reload.
            var generics = new GenericFields();
            using (DataTable dt = DAL.OMDAL.GenericFields.GetGenericFields(id))
            {
                // With no generic row, every generic field is resolved with ID 0.
                DataRow row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                generics.Generic1 = Lookups.Generic1Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic1"));
                generics.Generic2 = Lookups.Generic2Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic2"));
                generics.Generic3 = Lookups.Generic3Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic3"));
                generics.Generic4 = Lookups.Generic4Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic4"));
            }
            GenericFields = generics;
            // Dropping the cached custom fields makes the next access read them again; this is how
            // Undo discards unsaved custom field edits.
            _CustomFields = null;
            // The setters above run during the read; clearing both flags last makes a fresh load
            // count as unchanged.
            DataChanged = false;
            IsDirty = false;
        }

        /// <summary>Writes the inventory (GRAIL_UpdateInv), the generic fields and the custom fields.</summary>
        public void Save()
        {
            DAL.OMDAL.Guardrail.Save(this);
            // GenericFields is null on a guardrail made with the parameterless constructor and
            // never loaded; then only the inventory is written.
            if (GenericFields != null)
            {
                DAL.OMDAL.GenericFields.Save(ID, GenericFields);
            }
            // The flags are cleared only after both writes return; if one throws, they stay set.
            DataChanged = false;
            IsDirty = false;
        }

        /// <summary>Drops the unsaved changes: the guardrail is read again.</summary>
        public void Undo()
        {
            // Undo reads again by the current ID, so every unsaved property and custom field edit
            // is lost.
            Load(ID);
        }

        /// <summary>Removes the guardrail (GRAIL_Delete).</summary>
        public void Delete()
        {
            // The row goes through the location's DAL; this object keeps its values and ID.
            DAL.OMDAL.GuardrailLocation.Delete(ID);
        }

        /// <summary>True once a custom field was edited and not yet saved.</summary>
        public bool IsDirty { get; set; }

        /// <summary>The guardrail's four generic fields.</summary>
        public GenericFields GenericFields { get; set; }

        /// <summary>
        /// String fields start as "" so that a never-loaded guardrail matches what Load gives for
        /// null columns.
        /// </summary>
        private string _UserGrailID = "";
        public string UserGrailID { get { return _UserGrailID; } set { Set(ref _UserGrailID, value, nameof(UserGrailID)); } }
        private decimal _LengthCalculated;
        public decimal LengthCalculated { get { return _LengthCalculated; } set { Set(ref _LengthCalculated, value, nameof(LengthCalculated)); } }
        private decimal _LengthUser;
        public decimal LengthUser { get { return _LengthUser; } set { Set(ref _LengthUser, value, nameof(LengthUser)); } }
        private Unit_UserLength _LengthUnit;
        public Unit_UserLength LengthUnit { get { return _LengthUnit; } set { Set(ref _LengthUnit, value, nameof(LengthUnit)); } }
        private PurposeLookupValue _Purpose;
        public PurposeLookupValue Purpose { get { return _Purpose; } set { Set(ref _Purpose, value, nameof(Purpose)); } }
        private GuardrailTypeLookupValue _GuardrailType;
        public GuardrailTypeLookupValue GuardrailType { get { return _GuardrailType; } set { Set(ref _GuardrailType, value, nameof(GuardrailType)); } }
        private decimal _TopRailHeight;
        public decimal TopRailHeight { get { return _TopRailHeight; } set { Set(ref _TopRailHeight, value, nameof(TopRailHeight)); } }
        private decimal _Clearance;
        public decimal Clearance { get { return _Clearance; } set { Set(ref _Clearance, value, nameof(Clearance)); } }
        private GlobalLengthUnit _ClearanceUnit;
        public GlobalLengthUnit ClearanceUnit { get { return _ClearanceUnit; } set { Set(ref _ClearanceUnit, value, nameof(ClearanceUnit)); } }
        private string _OldClearance = "";
        public string OldClearance { get { return _OldClearance; } set { Set(ref _OldClearance, value, nameof(OldClearance)); } }
        private decimal _PostSpacing;
        public decimal PostSpacing { get { return _PostSpacing; } set { Set(ref _PostSpacing, value, nameof(PostSpacing)); } }
        private GlobalLengthUnit _PostSpacingUnit;
        public GlobalLengthUnit PostSpacingUnit { get { return _PostSpacingUnit; } set { Set(ref _PostSpacingUnit, value, nameof(PostSpacingUnit)); } }
        private string _OldPostSpacing = "";
        public string OldPostSpacing { get { return _OldPostSpacing; } set { Set(ref _OldPostSpacing, value, nameof(OldPostSpacing)); } }
        private decimal _LatOffset;
        public decimal LatOffset { get { return _LatOffset; } set { Set(ref _LatOffset, value, nameof(LatOffset)); } }
        private decimal _LateralOffset;
        public decimal LateralOffset { get { return _LateralOffset; } set { Set(ref _LateralOffset, value, nameof(LateralOffset)); } }
        private GlobalLengthUnit _OffsetUnit;
        public GlobalLengthUnit OffsetUnit { get { return _OffsetUnit; } set { Set(ref _OffsetUnit, value, nameof(OffsetUnit)); } }
        private decimal _RailHeight;
        public decimal RailHeight { get { return _RailHeight; } set { Set(ref _RailHeight, value, nameof(RailHeight)); } }
        private GlobalLengthUnit _HeightUnit;
        public GlobalLengthUnit HeightUnit { get { return _HeightUnit; } set { Set(ref _HeightUnit, value, nameof(HeightUnit)); } }
        private DateTime _DateBuilt;
        public DateTime DateBuilt { get { return _DateBuilt; } set { Set(ref _DateBuilt, value, nameof(DateBuilt)); } }
        private DateTime _DateInventoried;
        public DateTime DateInventoried { get { return _DateInventoried; } set { Set(ref _DateInventoried, value, nameof(DateInventoried)); } }
        private byte _SideOfStreet;
        public byte SideOfStreet { get { return _SideOfStreet; } set { Set(ref _SideOfStreet, value, nameof(SideOfStreet)); } }
        private EndLookupValue _ApproachEnd;
        public EndLookupValue ApproachEnd { get { return _ApproachEnd; } set { Set(ref _ApproachEnd, value, nameof(ApproachEnd)); } }
        private EndLookupValue _DepartingEnd;
        public EndLookupValue DepartingEnd { get { return _DepartingEnd; } set { Set(ref _DepartingEnd, value, nameof(DepartingEnd)); } }
        private bool _IsApproachFlared;
        public bool IsApproachFlared { get { return _IsApproachFlared; } set { Set(ref _IsApproachFlared, value, nameof(IsApproachFlared)); } }
        private bool _IsDepartingFlared;
        public bool IsDepartingFlared { get { return _IsDepartingFlared; } set { Set(ref _IsDepartingFlared, value, nameof(IsDepartingFlared)); } }
        private bool _HasReflectors;
        public bool HasReflectors { get { return _HasReflectors; } set { Set(ref _HasReflectors, value, nameof(HasReflectors)); } }
        private int _ReflectorCount;
        public int ReflectorCount { get { return _ReflectorCount; } set { Set(ref _ReflectorCount, value, nameof(ReflectorCount)); } }
        private string _Description = "";
        public string Description { get { return _Description; } set { Set(ref _Description, value, nameof(Description)); } }
        private string _Memo = "";
        public string Memo { get { return _Memo; } set { Set(ref _Memo, value, nameof(Memo)); } }

        /// <summary>The guardrail's custom fields (keyed by its ID), read when first asked for.</summary>
        public GuardrailCustomFieldsAddOn CustomFields
        {
            // Retrieved by the current ID on first access and cached; changing ID later keeps the
            // old value until Load runs.
            get { return _CustomFields ?? (_CustomFields = GuardrailCustomFieldsApp.DBContext.GuardrailCustomFields.Retrieve(ID)); }
            // Assigning here neither marks the guardrail changed nor sets IsDirty.
            set { _CustomFields = value; }
        }
    }
}
