using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PavementMark.OM
{
    /// <summary>Unit a marking width is stored in (tinyint code; no file shows the codes).</summary>
    public enum WidthUnit : byte
    {
        Inches = 1 // code guessed
    }

    /// <summary>Unit a marking offset is stored in (tinyint code; no file shows the codes).</summary>
    public enum OffsetUnit : byte
    {
        Feet = 1 // code guessed
    }

    /// <summary>A marking material code.</summary>
    public class MaterialLookupValue : EnhancedLookupValue
    {
        public MaterialLookupValue() { }
        public MaterialLookupValue(int id, string desc) : base(id, desc, null) { }
    }

    /// <summary>The side of the road an offset is measured from.</summary>
    public class OffsetSideLookupValue : LookupValue
    {
        public OffsetSideLookupValue() { }
        public OffsetSideLookupValue(int id, string desc) : base(id, desc) { }
    }
}
