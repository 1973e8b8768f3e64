using System.Linq;

namespace VELVATEC.Roadsoft.Road.OM.Strategy
{
    /// <summary>
    /// A road surface subtype as a strategy uses it (table Strategy_Subtype): the road subtype and whether the
    /// strategy includes it.
    /// </summary>
    public class SurfaceSubtype
    {
        public OM.SurfaceSubtype RoadOM { get; set; }
        public int StrategyID { get; set; }
        public bool Use { get; set; }

        public int ID { get { return RoadOM.ID; } }
        public string Subtype { get { return RoadOM.Description; } }
        /// <summary>The surface type the subtype belongs to.</summary>
        public string Surface { get { return RoadOM.SurfaceType; } }
        public short CurveID { get { return (short)RoadOM.CurveID; } }

        private OM.Curve _Curve;
        private OM.Curve Curve { get { return _Curve ?? (_Curve = new OM.Curve(CurveID)); } }

        /// <summary>The highest rating of the subtype's deterioration curve.</summary>
        public byte MaxRating { get { return Curve.BRATETORRatingMap.Max(pair => pair.Rating); } }
        /// <summary>The lowest rating of the subtype's deterioration curve.</summary>
        public byte MinRating { get { return Curve.BRATETORRatingMap.Min(pair => pair.Rating); } }

        /// <summary>The lane-miles of the strategy's segments of this subtype (0 when none is read yet).</summary>
        public decimal LaneMiles { get; set; }

        public override string ToString()
        {
            return Subtype;
        }
    }
}
