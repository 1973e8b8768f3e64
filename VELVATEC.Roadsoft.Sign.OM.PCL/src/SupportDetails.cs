using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The record of a support, as SIGN_UpdateSupport writes it.
    /// </summary>
    public class SupportDetails
    {
        public int ID { get; set; }
        public string Description { get; set; } = "";
        public double LatOffset { get; set; }
        public LookupValue LocaleType { get; set; }
        public byte SideOfStreet { get; set; }
        public LookupValue Type { get; set; }
        public LookupValue Material { get; set; }
        public LookupValue BaseType { get; set; }
        public short NumberOfLegs { get; set; }
        public double Length { get; set; }
        public byte LengthUnit { get; set; }
        public string Size { get; set; } = "";
        public string Memo { get; set; } = "";
        public short PayCode { get; set; }
        public byte Status { get; set; }
        public string LogJobNumber { get; set; } = "";
    }

    /// <summary>
    /// The default values given to new supports, as SIGN_UpdateSupportDefaults writes them.
    /// </summary>
    public class SupportDefault
    {
        public string Description { get; set; } = "";
        public double LatOffset { get; set; }
        public LookupValue LocaleType { get; set; }
        public byte SideOfStreet { get; set; }
        public LookupValue Type { get; set; }
        public LookupValue Material { get; set; }
        public LookupValue BaseType { get; set; }
        public short NumberOfLegs { get; set; }
        public double Length { get; set; }
        public byte LengthUnit { get; set; }
        public string Size { get; set; } = "";
        public string Memo { get; set; } = "";
        public bool UseDefaults { get; set; }
        public short PayCode { get; set; }
        public byte Status { get; set; }
        public string LogJobNumber { get; set; } = "";
    }
}
