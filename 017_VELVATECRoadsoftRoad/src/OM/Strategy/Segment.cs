namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A road segment as a strategy uses it (table Strategy_Segments): the road segment and the values the
    /// strategy stores of it.
    /// </summary>
    public class Segment
    {
        public OM.Segment RoadOM { get; set; }
        public int StrategyID { get; set; }

        public int SegmentID { get { return RoadOM.ID; } }
        public short SubTypeID { get { return (short)RoadOM.SurfaceSubtype.ID; } }
        public string SubTypeName { get { return RoadOM.SurfaceSubtype.Description; } }
        public int PRNo { get { return RoadOM.PRNo; } }
        public decimal Bmp { get { return RoadOM.BMP; } }
        public decimal Emp { get { return RoadOM.EMP; } }
        public int Lanes { get { return RoadOM.Lanes; } }
        public decimal Miles { get { return Emp - Bmp; } }
        public decimal LaneMiles { get { return Miles * Lanes; } }
        public int Bratetor { get { return RoadOM.BRATETOR; } }
    }
}
