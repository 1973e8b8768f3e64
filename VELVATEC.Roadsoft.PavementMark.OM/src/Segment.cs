using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>The marking state of a segment (LMARK_LinearSegment.MarkingStatus, a short code; no file shows the codes).</summary>
    public enum MarkingStatus : short
    {
    }

    /// <summary>
    /// The columns of LMARK_LinearSegment: route and framework segment, mile points, the
    /// descriptions of where it lies and which way it runs, the user's and the calculated length
    /// with their units, the GPS ends, the map feature UID and the marking status.
    /// </summary>
    public partial class Segment
    {
        public Segment(int id, int fwSegID, int prNo, decimal bmp, decimal emp, string fallsBetween, DirectionOfTravel directionOfTravel, bool archived,
            decimal userLength, SegmentLengthUnit userLengthUnit, decimal calculatedLength, SegmentLengthUnit calculatedLengthUnit,
            double bgpsX, double bgpsY, double egpsX, double egpsY, int uid, MarkingStatus markingStatus)
        {
            ID = id;
            FWSegID = fwSegID;
            PRNo = prNo;
            BMP = bmp;
            EMP = emp;
            FallsBetween = fallsBetween;
            DirectionOfTravel = directionOfTravel;
            Archived = archived;
            UserLength = userLength;
            UserLengthUnit = userLengthUnit;
            CalculatedLength = calculatedLength;
            CalculatedLengthUnit = calculatedLengthUnit;
            BGPSX = bgpsX;
            BGPSY = bgpsY;
            EGPSX = egpsX;
            EGPSY = egpsY;
            UID = uid;
            MarkingStatus = markingStatus;
        }

        /// <summary>The route number (LMARK_LinearSegment.PRNo).</summary>
        public int PRNo { get; set; }
        public decimal BMP { get; set; }
        public decimal EMP { get; set; }

        /// <summary>LMARK_LinearSegment.FromDesc.</summary>
        public string FallsBetween { get; set; }

        /// <summary>LMARK_LinearSegment.ToDesc.</summary>
        public DirectionOfTravel DirectionOfTravel { get; set; }

        public bool Archived { get; set; }
        public decimal UserLength { get; set; }
        public SegmentLengthUnit UserLengthUnit { get; set; }
        public decimal CalculatedLength { get; set; }
        public SegmentLengthUnit CalculatedLengthUnit { get; set; }
        public double BGPSX { get; set; }
        public double BGPSY { get; set; }
        public double EGPSX { get; set; }
        public double EGPSY { get; set; }

        /// <summary>The map feature of the segment (TTK_PMarkL_FEA.UID).</summary>
        public int UID { get; set; }

        public MarkingStatus MarkingStatus { get; set; }
    }
}
