using System.Collections.Generic;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The segment values the strategy model reads (columns of ROAD_Segment: SurfaceSubType, PRNo, Bmp, Emp,
    /// Lanes, BRATETOR).
    /// </summary>
    public partial class Segment
    {
        public Segment()
        {
        }

        /// <summary>A segment known only by its ID; its other values are not read.</summary>
        public Segment(int id)
        {
            ID = id;
        }

        public SurfaceSubtype SurfaceSubtype { get; set; } = SurfaceSubtype.UndefinedValue;
        public int PRNo { get; set; }
        public decimal BMP { get; set; }
        public decimal EMP { get; set; }
        public byte Lanes { get; set; }
        public short BRATETOR { get; set; }

        public void Save()
        {
            DAL.OMDAL.Segment.Save(this);
        }
    }

    public partial interface ISegmentDAL
    {
        List<Segment> GetSegmentList(List<int> IDs);
        List<Segment> GetSegmentList(DataTable table, bool segTableOnly = true);
        void Save(Segment segment);
    }
}
