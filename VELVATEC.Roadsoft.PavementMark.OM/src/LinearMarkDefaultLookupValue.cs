using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>A linear mark type (LMARK_LinearType).</summary>
    public partial class LinearMarkType : LookupValue
    {
        public LinearMarkType() { }
        public LinearMarkType(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// A default template of linear markings (LMARK_LinearDefaults): mark type, material, width,
    /// offset and side that a new marking starts with.
    /// </summary>
    public class LinearMarkDefaultLookupValue : EnhancedLookupValue
    {
        /// <summary>
        /// The empty constructor leaves MarkType, Material and OffsetSide null, and the width and
        /// offset at zero.
        /// </summary>
        public LinearMarkDefaultLookupValue()
        {
        }

        /// <summary>
        /// The base takes only the ID, description and abbreviation. Name and the user-defined flag
        /// are set here afterwards. Width and offset are whole numbers read with their own unit
        /// values.
        /// </summary>
        public LinearMarkDefaultLookupValue(int id, string name, string abbreviation, string description, bool userDefined, LinearMarkType markType, MaterialLookupValue material,
            int width, WidthUnit widthUnit, int offset, OffsetUnit offsetUnit, OffsetSideLookupValue offsetSide, bool recessed)
            : base(id, description, abbreviation)
        {
            Name = name;
            UserDefined = userDefined;
            MarkType = markType;
            Material = material;
            Width = width;
            WidthUnit = widthUnit;
            Offset = offset;
            OffsetUnit = offsetUnit;
            OffsetSide = offsetSide;
            Recessed = recessed;
        }

        public LinearMarkType MarkType { get; set; }
        public MaterialLookupValue Material { get; set; }
        public int Width { get; set; }
        public WidthUnit WidthUnit { get; set; }
        public int Offset { get; set; }
        public OffsetUnit OffsetUnit { get; set; }
        public OffsetSideLookupValue OffsetSide { get; set; }
        public bool Recessed { get; set; }
    }

    public interface ILinearDefaultDAL : IDAL
    {
        /// <summary>
        /// Takes the fields apart rather than a value, and returns the stored default.
        /// </summary>
        LinearMarkDefaultLookupValue Create(string name, string abbreviation, string description, bool userDefined, LinearMarkType markType, MaterialLookupValue material,
            int width, WidthUnit widthUnit, int offset, OffsetUnit offsetUnit, OffsetSideLookupValue unitLookupValue, bool recessed);
        void Delete(LinearMarkDefaultLookupValue val);
        void Update(LinearMarkDefaultLookupValue val);
    }
}
