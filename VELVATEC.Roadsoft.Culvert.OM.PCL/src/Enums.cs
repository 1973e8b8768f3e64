using System.ComponentModel;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Culvert material (Culvert.MaterialType); codes as the import assigns them from zlkCULV_Type.
    /// </summary>
    public enum MaterialType : byte
    {
        Unknown = 0,
        [Description("Aluminum Corrugated Metal Pipe (CMP)")]
        AluminumCMP = 1,
        [Description("Aluminum Plate")]
        AluminumPlate = 2,
        Concrete = 3,
        Masonry = 4,
        Plastic = 5,
        [Description("Steel Corrugated Metal Pipe (CMP)")]
        SteelCMP = 6,
        [Description("Steel Plate")]
        SteelPlate = 7,
        Timber = 8,
        Other = 9,
        // The names the activity and inspection forms give: no file shows codes of their own, so each
        // stands for the code above that it means (no material set, or one that has no inspection).
        None = Unknown,
        UnknownToBeSet = Unknown,
        NoneOrOther = Other
    }

    /// <summary>
    /// Culvert shape (Culvert.ShapeType); codes as the import assigns them from zlkCULV_Shape.
    /// </summary>
    public enum ShapeType : byte
    {
        Unknown = 0,
        Arch = 1,
        Box = 2,
        [Description("High-profile Arch")]
        HighProfileArch = 3,
        [Description("Horizontal Ellipse")]
        HorizontalEllipse = 4,
        [Description("Low-profile Arch")]
        LowProfileArch = 5,
        [Description("Multi-cell Box")]
        MultiCellBox = 6,
        Pear = 7,
        [Description("Pipe Arch")]
        PipeArch = 8,
        Round = 9,
        [Description("Slab/Superstructure and Abutment")]
        SlabSuperstructureAndAbutment = 10,
        [Description("Three-sided")]
        ThreeSided = 11,
        [Description("Vertical Ellipse")]
        VerticalEllipse = 12,
        Other = 13
    }

    /// <summary>
    /// The unit codes of the culvert's measures (SpanUnit, RiseUnit, CovrUnit, SizeUnit, LengthUnit: smallint columns).
    /// </summary>
    public static class Unit
    {
        /// <summary>The unset unit: the culvert filters find measures without a unit by "...Unit=0".</summary>
        public const short Unknown = 0;
    }
}
