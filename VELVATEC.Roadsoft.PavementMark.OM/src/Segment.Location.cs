using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// Where a segment lies: its route, framework segment, mile points, descriptions and GPS ends
    /// (the columns of LMARK_LinearSegment that place it); a new segment is made from it.
    /// </summary>
    public class SegmentLocation
    {
        public SegmentLocation(Segment segment)
        {
            PRNo = segment.PRNo;
            FWSegID = segment.FWSegID;
            BMP = segment.BMP;
            EMP = segment.EMP;
            FallsBetween = segment.FallsBetween;
            DirectionOfTravel = segment.DirectionOfTravel;
            BGPSX = segment.BGPSX;
            BGPSY = segment.BGPSY;
            EGPSX = segment.EGPSX;
            EGPSY = segment.EGPSY;
        }

        public int PRNo { get; private set; }
        public int FWSegID { get; private set; }
        public decimal BMP { get; private set; }
        public decimal EMP { get; private set; }
        public string FallsBetween { get; private set; }
        public DirectionOfTravel DirectionOfTravel { get; private set; }
        public double BGPSX { get; private set; }
        public double BGPSY { get; private set; }
        public double EGPSX { get; private set; }
        public double EGPSY { get; private set; }
    }

    public partial class Segment
    {
        private PR _PR;
        private DataCollect _Collect;

        /// <summary>A segment not yet stored (no ID, no map feature) at the given location.</summary>
        public Segment(SegmentLocation location)
            : this(-1, location.FWSegID, location.PRNo, location.BMP, location.EMP, location.FallsBetween, location.DirectionOfTravel, false,
                   0m, SegmentLengthUnit.Decimeters, 0m, SegmentLengthUnit.Decimeters, location.BGPSX, location.BGPSY, location.EGPSX, location.EGPSY, 0, default(MarkingStatus))
        {
        }

        /// <summary>The route of the segment (its PRNo; the name is known only where a caller sets the route).</summary>
        public PR PR
        {
            get { return _PR ?? (_PR = new PR(PRNo, null)); }
            set { _PR = value; PRNo = value.PRNo; }
        }

        /// <summary>The data collection run of the segment (LMARK_LinearSegment.Collect); the current run unless one was set.</summary>
        public DataCollect Collect
        {
            get { return _Collect ?? (_Collect = DAL.OMDAL.DataCollect.CurrentOrDefault()); }
            set { _Collect = value; }
        }

        public SegmentLocation Location
        {
            get { return new SegmentLocation(this); }
        }

        /// <summary>Whether the segment is ticked in the module's lists (selected on the map).</summary>
        public bool Checked { get; set; }

        /// <summary>Stores the segment and gives it back with its new ID.</summary>
        public Segment Create()
        {
            Segment segment = this;
            return DAL.OMDAL.Segment.Create(ref segment);
        }

        public static Segment RetrieveByID(int segmentID)
        {
            return DAL.OMDAL.Segment.RetrieveByID(segmentID);
        }
    }
}
