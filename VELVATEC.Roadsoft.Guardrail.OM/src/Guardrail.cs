using System;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A guardrail's inventory (GRAIL) and its custom fields.
    /// </summary>
    public class Guardrail : GuardrailLocation
    {
        public string UserGrailID { get; set; } = "";
        public decimal LengthCalculated { get; set; }
        public decimal LengthUser { get; set; }
        public Unit_UserLength LengthUnit { get; set; }
        public PurposeLookupValue Purpose { get; set; }
        public GuardrailTypeLookupValue GuardrailType { get; set; }
        public decimal TopRailHeight { get; set; }
        public decimal Clearance { get; set; }
        public GlobalLengthUnit ClearanceUnit { get; set; }
        public decimal OldClearance { get; set; }
        public decimal PostSpacing { get; set; }
        public GlobalLengthUnit PostSpacingUnit { get; set; }
        public decimal OldPostSpacing { get; set; }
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

        public GuardrailCustomFieldsAddOn CustomFields { get; set; }
    }
}
