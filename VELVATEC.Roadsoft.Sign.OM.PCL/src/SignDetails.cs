using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// The full record of one sign on a support, as SIGN_UpdateSign writes it.
    /// </summary>
    public class SignDetails
    {
        public int ID { get; set; }
        public int SupportID { get; set; }
        public MUTCD Mutcd { get; set; }
        public string Description { get; set; } = "";
        public string InventoryNumber { get; set; } = "";
        public string TCONumber { get; set; } = "";
        public string Memo { get; set; } = "";
        public DateTime? DateInstalled { get; set; }
        public DateTime? OriginalDateInstalled { get; set; }
        public short DirectionFaces { get; set; }
        public short RSfaces { get; set; }
        public double BottomHeight { get; set; }
        public int SightDistance { get; set; }
        public string Size { get; set; } = "";
        public double Height { get; set; }
        public double Width { get; set; }
        public byte WidthUnit { get; set; }
        public SignPayCode PayCode { get; set; } = SignPayCode.UNDEFINED;
        public LookupValue SubstrateMaterial { get; set; }
        public RetroTypeLookupValue BackgroundRetroType { get; set; }
        public RetroProduct BackgroundRetroProduct { get; set; }
        public string BackgroundLotNumber { get; set; } = "";
        public RetroTypeLookupValue LegendRetroType { get; set; }
        public RetroProduct LegendRetroProduct { get; set; }
        public string LegendLotNumber { get; set; } = "";
    }

    /// <summary>
    /// The default values given to new signs, as SIGN_SaveSignDefaults writes them.
    /// </summary>
    public class SignDefault
    {
        public string Description { get; set; } = "";
        public string InventoryNumber { get; set; } = "";
        public string TCONumber { get; set; } = "";
        public string Memo { get; set; } = "";
        public short DirectionFaces { get; set; }
        public double BottomHeight { get; set; }
        public int SightDistance { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public byte WidthUnit { get; set; }
        public byte RetroReflectivity { get; set; }
        public byte DayVisibility { get; set; }
        public byte NightVisibility { get; set; }
        public SignPayCode PayCode { get; set; } = SignPayCode.UNDEFINED;
        public LookupValue SubstrateMaterial { get; set; }
        public LookupValue BackgroundMaterial { get; set; }
        public LookupValue LegendMaterial { get; set; }
        public RetroTypeLookupValue BackgroundRetroType { get; set; }
        public RetroProduct BackgroundRetroProduct { get; set; }
        public string BackgroundLotNumber { get; set; } = "";
        public RetroTypeLookupValue LegendRetroType { get; set; }
        public RetroProduct LegendRetroProduct { get; set; }
        public string LegendLotNumber { get; set; } = "";
    }

    /// <summary>The four generic (user-defined) fields of a sign (SIGN_GenericFields).</summary>
    public class SignGenericFields
    {
        public int SignID { get; set; }
        public int SupportID { get; set; }
        public LookupValue Generic1 { get; set; }
        public LookupValue Generic2 { get; set; }
        public LookupValue Generic3 { get; set; }
        public LookupValue Generic4 { get; set; }
    }

    /// <summary>The four generic (user-defined) fields of a support (SIGN_SuppGenericFields).</summary>
    public class SuppGenericFields
    {
        public int SupportID { get; set; }
        public LookupValue Generic1 { get; set; }
        public LookupValue Generic2 { get; set; }
        public LookupValue Generic3 { get; set; }
        public LookupValue Generic4 { get; set; }
    }
}
