using System;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.GPS;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Locates a point snapped onto a framework segment along the road network.
    /// </summary>
    public static class GpsSnapHelper
    {
        /// <summary>
        /// The framework location of <paramref name="snappedPoint"/>, a point on the segment shape (map
        /// coordinates): its milepoint, from where it lies along the line between the segment's
        /// <paramref name="bmp"/> and <paramref name="emp"/>, and the nearer end point of the segment
        /// (FW_FWSegMst BPT or EPT) with the distance from it (negative from the end).
        /// </summary>
        public static ReferencedPoint GenerateReferenceInformation(DRAROVEL_Shape fwShape, Coordinate snappedPoint, long shapeUID,
            int layerID, int fwSegID, int prNo, decimal bmp, decimal emp)
        {
            if (fwShape == null) throw new ArgumentNullException("fwShape");
            if (snappedPoint == null) throw new ArgumentNullException("snappedPoint");

            DRAROVEL_ShapeArc arc = (DRAROVEL_ShapeArc)fwShape;
            int side = 0;
            int location = 0;
            double distance = 0;
            double length = arc.Length();
            double pct = length > 0 ? arc.GetDistanceOnLine(snappedPoint.ToDRAROVELPoint(), ref side, ref location, ref distance) / length : 0;
            decimal milepoint = decimal.Round(bmp + (decimal)pct * (emp - bmp), 3);

            DataRow ends = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "SELECT BPT, EPT FROM dbo.FW_FWSegMst WHERE ID=@ID", "@ID", fwSegID);
            string ptID = string.Empty;
            decimal referenceMiles = 0;
            if (ends != null)
            {
                bool fromBegin = milepoint - bmp <= emp - milepoint;
                ptID = Convert.ToString(fromBegin ? ends["BPT"] : ends["EPT"]);
                referenceMiles = fromBegin ? milepoint - bmp : milepoint - emp;
            }

            return new ReferencedPoint((int)shapeUID, new PR(prNo), ptID, referenceMiles, milepoint, fwSegID, layerID, bmp, emp);
        }
    }
}
