using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// One linear marking of a segment (LMARK_Linear): its type, material, width, offset and side,
    /// its place left to right (LtoROffset), a memo and whether it is recessed.
    /// </summary>
    public partial class LinearMark
    {
        /// <summary>The width and the offset of a marking, in its width and offset units.</summary>
        public class Measurements
        {
            public Measurements(decimal width, decimal offset)
            {
                Width = width;
                Offset = offset;
            }

            public decimal Width { get; set; }
            public decimal Offset { get; set; }
        }

        public LinearMark(int id, int segmentID, WidthUnit widthUnit, OffsetUnit offsetUnit, OffsetSideLookupValue offsetSide, string memo, int lToROffset,
            MaterialLookupValue material, LinearMarkType markType, Measurements measurements, bool recessed)
        {
            ID = id;
            SegmentID = segmentID;
            WidthUnit = widthUnit;
            OffsetUnit = offsetUnit;
            OffsetSide = offsetSide;
            Memo = memo;
            LtoROffset = lToROffset;
            Material = material;
            MarkType = markType;
            Width = measurements.Width;
            Offset = measurements.Offset;
            Recessed = recessed;
        }

        public int ID { get; set; }

        /// <summary>The segment the marking lies on (LMARK_Linear.Segment).</summary>
        public int SegmentID { get; set; }

        public LinearMarkType MarkType { get; set; }
        public MaterialLookupValue Material { get; set; }
        public decimal Width { get; set; }
        public WidthUnit WidthUnit { get; set; }
        public decimal Offset { get; set; }
        public OffsetUnit OffsetUnit { get; set; }
        public OffsetSideLookupValue OffsetSide { get; set; }
        public string Memo { get; set; }
        public int LtoROffset { get; set; }
        public bool Recessed { get; set; }
    }

    public interface ILinearMarkDAL : IDAL
    {
        LinearMark Create(Segment segment, LinearMarkType markType, MaterialLookupValue material, WidthUnit widthUnit,
            OffsetSideLookupValue offsetSide, OffsetUnit offsetUnit, string memo, int lToROffset, LinearMark.Measurements meas, bool recessed);
        SortableBindingList<LinearMark> Retrieve();
        SortableBindingList<LinearMark> RetrieveByType(LinearMarkType type);
        SortableBindingList<LinearMark> RetrieveBySegment(Segment segment);
        SortableBindingList<LinearMark> RetrieveAmount(int limit);
        void Update(LinearMark lpm);
        void Delete(LinearMark mark);
        void Delete(Segment segment);
        LinearMark Default();
    }

    public partial class Lookups
    {
        private static Lookup<OffsetSideLookupValue> _OffsetSideLookup;

        /// <summary>The offset sides, read through DAL.OMDAL on first access.</summary>
        public static Lookup<OffsetSideLookupValue> OffsetSideLookup
        {
            // name chosen: LMARK_zlk_OffsetSide, as LMARK_zlk_Color
            get { return _OffsetSideLookup ?? (_OffsetSideLookup = new Lookup<OffsetSideLookupValue>("SELECT ID, Description, Abbreviation FROM LMARK_zlk_OffsetSide ORDER BY ID", DAL.OMDAL.LinearMark.ConnectionProvider)); }
        }
    }
}
