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
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    ReadLocation(row);
                    LengthCalculated = Column<decimal>(row, "CalcLength");
                    UserGrailID = Column<string>(row, "UserID") ?? "";
                    LengthUser = Column<decimal>(row, "UserLength");
                    Purpose = Lookups.PurposeLookup.GetByID(Column<int>(row, "Purpose"));
                    TopRailHeight = Column<decimal>(row, "TopRailHt");
                    Clearance = Column<decimal>(row, "Clearance");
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
            ID = id;
            var generics = new GenericFields();
            using (DataTable dt = DAL.OMDAL.GenericFields.GetGenericFields(id))
            {
                DataRow row = dt.Rows.Count > 0 ? dt.Rows[0] : null;
                generics.Generic1 = Lookups.Generic1Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic1"));
                generics.Generic2 = Lookups.Generic2Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic2"));
                generics.Generic3 = Lookups.Generic3Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic3"));
                generics.Generic4 = Lookups.Generic4Lookup.GetByID(row == null ? 0 : Column<int>(row, "Generic4"));
            }
            GenericFields = generics;
            _CustomFields = null;
            DataChanged = false;
            IsDirty = false;
        }

        /// <summary>Writes the inventory (GRAIL_UpdateInv), the generic fields and the custom fields.</summary>
        public void Save()
        {
            DAL.OMDAL.Guardrail.Save(this);
            if (GenericFields != null)
            {
                DAL.OMDAL.GenericFields.Save(ID, GenericFields);
            }
            DataChanged = false;
            IsDirty = false;
        }

        /// <summary>Drops the unsaved changes: the guardrail is read again.</summary>
        public void Undo()
        {
            Load(ID);
        }

        /// <summary>Removes the guardrail (GRAIL_Delete).</summary>
        public void Delete()
        {
            DAL.OMDAL.GuardrailLocation.Delete(ID);
        }

        /// <summary>True once a custom field was edited and not yet saved.</summary>
        public bool IsDirty { get; set; }

        /// <summary>The guardrail's four generic fields.</summary>
        public GenericFields GenericFields { get; set; }

        public string UserGrailID { get; set; } = "";
        public decimal LengthCalculated { get; set; }
        public decimal LengthUser { get; set; }
        public Unit_UserLength LengthUnit { get; set; }
        public PurposeLookupValue Purpose { get; set; }
        public GuardrailTypeLookupValue GuardrailType { get; set; }
        public decimal TopRailHeight { get; set; }
        public decimal Clearance { get; set; }
        public GlobalLengthUnit ClearanceUnit { get; set; }
        public string OldClearance { get; set; } = "";
        public decimal PostSpacing { get; set; }
        public GlobalLengthUnit PostSpacingUnit { get; set; }
        public string OldPostSpacing { get; set; } = "";
        public decimal LatOffset { get; set; }
        public decimal LateralOffset { get; set; }
        public GlobalLengthUnit OffsetUnit { get; set; }
        public decimal RailHeight { get; set; }
        public GlobalLengthUnit HeightUnit { get; set; }
        public DateTime DateBuilt { get; set; }
        public DateTime DateInventoried { get; set; }
        public byte SideOfStreet { get; set; }
        public EndLookupValue ApproachEnd { get; set; }
        public EndLookupValue DepartingEnd { get; set; }
        public bool IsApproachFlared { get; set; }
        public bool IsDepartingFlared { get; set; }
        public bool HasReflectors { get; set; }
        public int ReflectorCount { get; set; }
        public string Description { get; set; } = "";
        public string Memo { get; set; } = "";

        /// <summary>The guardrail's custom fields (keyed by its ID), read when first asked for.</summary>
        public GuardrailCustomFieldsAddOn CustomFields
        {
            get { return _CustomFields ?? (_CustomFields = GuardrailCustomFieldsApp.DBContext.GuardrailCustomFields.Retrieve(ID)); }
            set { _CustomFields = value; }
        }
    }
}
