/*
 * Reads and writes intersection records in SQL Server and works out a compass direction for each
 * leg of an intersection from map geometry. Load, Save and LoadLegs run parameterized SQL through
 * the DAL.Inline helpers with the shared ConnectionProvider. GetIntLegDirectionsForPoint takes
 * legs shaped like those LoadLegs returns. It measures each leg's slope near the intersection,
 * turns that into a quadrant and then an eight-way direction, and separates legs that land on the
 * same direction. It then writes the directions back through SaveDirectionToDB. Directions are set
 * in place on the caller's leg objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data;
using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

using VELVATEC.Roadsoft.Intersection.OM;
using VELVATEC.Common.DB;
using System.Data.Common;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Configuration;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;




namespace VELVATEC.Roadsoft.Intersection
{
    using DAL = VELVATEC.Common.DB.DALUtils;
    using Convert = System.Convert;
    /// <summary>
    /// Every query runs against the ConnectionProvider given to the constructor. SaveDirectionToDB
    /// is the exception: it opens its own SqlConnection from that provider's connection string.
    /// </summary>
    class IntersectionDAL : DALBase, IIntersectionDAL
    {
        public IntersectionDAL(IDBConnectionProvider connectionProvider) : base(connectionProvider)
        {
        }

        #region IIntersectionDAL Members

        public Intersection.OM.Intersection Load(int ID)
        {
            // The CTE uses DISTINCT to collapse repeated FW_Intersection rows per ID, and the
            // inner joins return nothing unless a feature row and a framework row both exist. The
            // framework Geometry and TrafficControl are aliased with the JALLETEC prefix so they
            // don't clash with the same-named columns that i.* brings from dbo.Intersection.
            string sqlQuery = @";with fwInts AS (
	SELECT DISTINCT ID, TrafficControl, Geometry, MIREDataSource, MIRESourceType
	FROM dbo.FW_Intersection)
SELECT i.*, fwInts.TrafficControl AS JALLETECTrafficControl, fwInts.Geometry AS JALLETECGeometry, fwInts.MIREDataSource, fwInts.MIRESourceType, fea.UID 
FROM dbo.Intersection i INNER JOIN RSUser.ttk_Intersection_fea fea ON i.ID=fea.ID
	INNER JOIN fwInts ON i.ID=fwInts.ID
WHERE i.ID = @ID";

            Intersection.OM.Intersection intersection = new OM.Intersection();

            DataTable dt = DAL.Inline.GetDataTable(ConnectionProvider, sqlQuery,
                                                   "@ID", ID);

            //populate
            intersection.ID = ID;
            // Only the first row is read. An ID with no matching row makes Rows[0] throw, and if
            // the framework table holds differing rows for one ID, the extra rows are ignored.
            intersection.PointID = dt.Rows[0]["PtID"].ToString();
            intersection.UID = dt.Rows[0]["UID"].ToValueOrDefault<int>();
            intersection.Name = dt.Rows[0]["Name"].ToSafeString();
            intersection.Type_Legacy = (IntersectionType_Legacy)dt.Rows[0]["IntTypeLegacy"].ToValueOrDefault<byte>();
            intersection.TrafficControl_Legacy = (TrafficControl_Legacy)dt.Rows[0]["TrafCtrlLegacy"].ToValueOrDefault<byte>();
            // Stored byte IDs become lookup values here; the JALLETEC pair below does the same
            // with the framework-side values.
            intersection.Geometry = Lookups.GeometryLookup.GetByID(dt.Rows[0]["Geometry"].ToValueOrDefault<byte>());
            intersection.TrafficControl = Lookups.TrafficControlLookup.GetByID(dt.Rows[0]["TrafficControl"].ToValueOrDefault<byte>());
            intersection.IsMaintained = dt.Rows[0]["bMaintBy"].ToValueOrDefault<bool>();
            intersection.Memo = dt.Rows[0]["Memo"].ToSafeString();
            intersection.RoundaboutID = dt.Rows[0]["RoundaboutID"].ToValueOrDefault<int>();
            intersection.JALLETECGeometry = Lookups.GeometryLookup.GetByID(dt.Rows[0]["JALLETECGeometry"].ToValueOrDefault<byte>());
            intersection.JALLETECTrafficControl = Lookups.TrafficControlLookup.GetByID(dt.Rows[0]["JALLETECTrafficControl"].ToValueOrDefault<byte>());
            intersection.MDOTMIREDataSource = dt.Rows[0]["MIREDataSource"].ToSafeString();
            intersection.MDOTMIRESourceType = dt.Rows[0]["MIRESourceType"].ToSafeString();

            return intersection;
        }

        public void Save(Intersection.OM.Intersection intersection)
        {
            // Only these five columns are written. Legacy fields, RoundaboutID and the framework
            // values that Load fills are left untouched in the database.
            string sqlQuery = @"UPDATE dbo.Intersection
               SET Name = @Name,
                  Geometry = @Geometry,
                  TrafficControl = @TrafficControl,
                  bMaintBy = @IsMaintained,
                  Memo = @Memo
               WHERE ID = @ID;";

            // Geometry and TrafficControl are cast to LookupValue to read their ID, so both must
            // be LookupValue instances; a null property throws before the update runs.
            DAL.Inline.ExecuteNonQuery(ConnectionProvider, sqlQuery,
                "@ID", intersection.ID, "@Name", intersection.Name, "@Geometry", ((LookupValue)intersection.Geometry).ID,
                "@TrafficControl", ((LookupValue)intersection.TrafficControl).ID, "@IsMaintained", intersection.IsMaintained, "@Memo", intersection.Memo);
        }

        public List<IntersectionLeg> LoadLegs(int pointID)
        {
            // Each leg joins to its framework segment, its shape feature and its default alias
            // (fDefault=1), so a leg missing any of these is dropped. Rows come back ordered by
            // PRNo, then Bmp.
            string sqlQuery = @"SELECT il.PointID, il.FWSegID, f.Bmp, f.Emp, f.BPT, f.EPT, f.PRNo, shp.UID, a.FullName, f.ControlSection, f.CSBmp, f.CSEmp, il.Direction
FROM dbo.IntersectionLegs il INNER JOIN dbo.FW_FWSegMst f ON il.FWSegID=f.ID
	INNER JOIN RSUser.TTK_FWSeg_FEA shp ON f.ID=shp.ID
	INNER JOIN dbo.FW_AliasFWSeg a ON f.ID=a.FWSegID
WHERE a.fDefault=1 AND il.PointID=@PointID
ORDER BY f.PRNo, f.Bmp";

            List<IntersectionLeg> legs = new List<IntersectionLeg>();

            DataTable dt = DAL.Inline.GetDataTable(ConnectionProvider, sqlQuery,
                "@PointID", pointID);

            foreach (DataRow dr in dt.Rows)
            {
                // Lookups such as "BMP" find the "Bmp" column because DataRow name lookup ignores
                // case. Direction is cast straight from the stored int to IntLegDirection.
                legs.Add(new IntersectionLeg(dr["PRNo"].ToValueOrDefault<int>(), dr["FWSegID"].ToValueOrDefault<int>(), 
                    dr["UID"].ToValueOrDefault<int>(), dr["BMP"].ToValueOrDefault<decimal>(), dr["EMP"].ToValueOrDefault<decimal>(), 
                    dr["BPT"].ToSafeString(), dr["EPT"].ToSafeString(), dr["ControlSection"].ToValueOrDefault<int>(), dr["CSBMP"].ToValueOrDefault<decimal>(), dr["CSEMP"].ToValueOrDefault<decimal>(), 
                    dr["FullName"].ToSafeString(), (IntLegDirection)dr["Direction"].ToValueOrDefault<int>()));
            }

            return legs;
        }

        /// <summary>
        /// Legs need UID (the shape key in the framework segment layer), BMP, EMP and EPT. pointID
        /// is compared with EPT to tell which end of each segment touches the intersection.
        /// </summary>
        public void GetIntLegDirectionsForPoint(string pointID, List<IntersectionLeg> legs)
        {
            DRAROVEL_Point fromPt;
            DRAROVEL_Point toPt;
            // The layer stays open until after SaveDirectionToDB has run, and is disposed at the
            // end of this block.
            using (DRAROVEL_LayerVector layer = BuiltinMapLayer.Load(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.FrameworkSegment).DRAROVELLayer as DRAROVEL_LayerVector)
            {
                // angles and quadrants are filled in step with legs through i, so
                // FixDuplicateDirections can look up both by a leg's list index.
                List<double> angles = new List<double>();
                List<string> quadrants = new List<string>();
                int i = 0;
                foreach (IntersectionLeg leg in legs)
                {
                    int UID = leg.UID;
                    decimal bmp = leg.BMP;
                    decimal emp = leg.EMP;
                    string EPointID = leg.EPT;
                    // The offset is in the same units as BMP and EMP. It selects a point that far
                    // from the intersection end, so the slope describes the leg where it meets the
                    // intersection rather than at its far end.
                    decimal offset = 0.003m;

                    DRAROVEL_ShapeArc seg = (DRAROVEL_ShapeArc)layer.GetShape(UID).CreateCopy();
                    // Segments longer than the offset use a point at the offset; shorter ones fall
                    // back to the whole segment.
                    if ((emp - bmp) > offset)
                    {
                        double pct = 0;
                        if (EPointID == pointID)
                        {
                            // Here the leg ends at the intersection: fromPt sits the offset short
                            // of the end, and toPt is the end. For BMP 1.000 and EMP 1.010, pct =
                            // (1.010-0.003-1.000)/0.010 = 0.7, so fromPt lies at 70% of the shape
                            // length.
                            pct = Convert.ToDouble((emp - offset - bmp) / (emp - bmp));
                            fromPt = seg.GetPointOnLine(pct * seg.Length(), 0);
                            toPt = seg.GetLastPoint();
                        }
                        else
                        {
                            // Here the leg starts at the intersection. With the same numbers, pct
                            // = 0.003/0.010 = 0.3 and toPt is the first point, so the vector again
                            // runs from the leg toward the intersection.
                            pct = Convert.ToDouble((offset) / (emp - bmp));
                            fromPt = seg.GetPointOnLine(pct * seg.Length(), 0);
                            toPt = seg.GetFirstPoint();
                        }
                    }
                    else
                    {
                        // For a short leg the whole segment is used, still oriented so that it
                        // ends at the intersection.
                        if (EPointID == pointID)
                        {
                            fromPt = seg.GetFirstPoint();
                            toPt = seg.GetLastPoint();
                        }
                        else
                        {
                            fromPt = seg.GetLastPoint();
                            toPt = seg.GetFirstPoint();
                        }
                    }
                    // This is the vector's angle from the X axis in degrees, from 0 to 90 because
                    // both differences are absolute. A vertical vector divides to infinity and
                    // gives 90. Coincident points give NaN, which fits no band in
                    // GetCardinalDirection.
                    angles.Add((Math.Atan(Math.Abs(toPt.Y - fromPt.Y) / Math.Abs(toPt.X - fromPt.X)) * 180 / Math.PI));
                    quadrants.Add(GetQuadrant((toPt.X - fromPt.X), (toPt.Y - fromPt.Y)));
                    int abc;
                    // Each leg gets its direction as soon as it is measured; clashes are settled
                    // only after every leg is done.
                    leg.CardinalDirection = GetCardinalDirection(angles[i], quadrants[i], out abc);
                    i++;
                }
                // Each pair of legs is compared once, in index order. A change made by
                // FixDuplicateDirections is seen by later pairs, but pairs already checked are not
                // revisited.
                for (int x = 0; x < legs.Count - 1; x++)
                {
                    for (int j = x + 1; j < legs.Count; j++)
                    {
                        if (legs[x].CardinalDirection == legs[j].CardinalDirection)
                        {
                            FixDuplicateDirections(legs, x, j, angles, quadrants);
                        }
                    }
                }

                SaveDirectionToDB(pointID, legs);
            }
        }

        /// <summary>
        /// A SqlDataAdapter Fill loads the stored rows for pointID. A row whose FWSegID matches a
        /// leg gets that leg's CardinalDirection, and Update sends changed rows through
        /// UpdateCommand, whose parameters take their values from the row columns via SourceColumn.
        /// Rows with no matching leg stay unchanged and are not sent.
        /// </summary>
        private void SaveDirectionToDB(string pointID, List<IntersectionLeg> legs)
        {
            try
            {
                // This connection is opened here rather than through DAL.Inline; it is disposed by
                // the using block.
                using (var cn = new SqlConnection(ConnectionProvider.ADONETConnectionString))
                {
                    cn.Open();
                    using (var da = new SqlDataAdapter("SELECT PointID, FWSegID, Direction FROM dbo.IntersectionLegs WHERE PointID=@PointID", cn))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@PointID", pointID);
                        DataTable dt = new DataTable();
                        da.UpdateCommand = new SqlCommand("UPDATE dbo.IntersectionLegs SET Direction=@Direction WHERE PointID=@PointID AND FWSegID=@FWSegID", cn);
                        da.UpdateCommand.Parameters.Add("@Direction", DbType.Int32).SourceColumn = "Direction";
                        da.UpdateCommand.Parameters.Add("@PointID", DbType.Int32).SourceColumn = "PointID";
                        da.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";

                        da.Fill(dt);
                        foreach (DataRow dr in dt.Rows)
                        {
                            int fwSegID = dr["FWSegID"].ToValueOrDefault<int>();
                            // If several legs share an FWSegID, the first in list order supplies
                            // the direction.
                            IntersectionLeg leg = legs.Where(l => l.FWSegID == fwSegID).FirstOrDefault();
                            if (leg != null)
                            {
                                dr["Direction"] = (int)leg.CardinalDirection;
                            }
                        }
                        da.Update(dt);
                    }
                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                // The exception is only traced, so the caller gets no sign that the directions
                // were not stored.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Saving Intersection Leg Direction data to database: " + ex.ToHumanReadableString(), "IntersectionDAL");
            }
        }

        /// <summary>
        /// Names the side of the intersection the leg lies on. The vector runs from the leg toward
        /// the intersection, so the signs are inverted: positive x names W and positive y names S.
        /// (3, 4) gives "SW" and (-3, -4) gives "NE". A zero part takes the else branch: (0, 0)
        /// gives "NE" and (5, 0) gives "NW".
        /// </summary>
        private string GetQuadrant(double xLength, double yLength)
        {
            if (xLength > 0)
            {
                if (yLength > 0)
                {
                    return "SW";
                }
                else
                {
                    return "NW";
                }
            }
            else
            {
                if (yLength > 0)
                {
                    return "SE";
                }
                else
                {
                    return "NE";
                }
            }
        }

        /// <summary>
        /// Splits the angle into three bands per quadrant: up to 22.5 is E or W, above 22.5 up to
        /// 67.5 is the quadrant's diagonal, and above 67.5 up to 90 is N or S. degrees gets a
        /// bearing from the rounded angle: NE at 30 gives NE and |90-30| = 60, while SW at 10 gives
        /// W and |270-10| = 260.
        /// </summary>
        private IntLegDirection GetCardinalDirection(double angle, string quadrant, out int degrees)
        {
            // Returned as is, with degrees 0, when the quadrant is not one of the four labels or
            // the angle lies outside 0 to 90, for example NaN.
            IntLegDirection direction = (IntLegDirection)0;
            degrees = 0;
            int d = (int)Math.Round(angle);
            if (quadrant == "SW")
            {
                if ((angle >= 0) && (angle <= 22.5))
                {
                    direction = IntLegDirection.W;
                    degrees = Math.Abs(270 - d);
                }
                else if ((angle > 22.5) && (angle <= 67.5))
                {
                    direction = IntLegDirection.SW;
                    degrees = Math.Abs(270 - d);
                }
                else if ((angle > 67.5) && (angle <= 90))
                {
                    direction = IntLegDirection.S;
                    degrees = Math.Abs(270 - d);
                }
            }
            else if (quadrant == "SE")
            {
                if ((angle >= 0) && (angle <= 22.5))
                {
                    direction = IntLegDirection.E;
                    degrees = 90 + d;
                }
                else if ((angle > 22.5) && (angle <= 67.5))
                {
                    direction = IntLegDirection.SE;
                    degrees = 90 + d;
                }
                else if ((angle > 67.5) && (angle <= 90))
                {
                    direction = IntLegDirection.S;
                    degrees = 90 + d;
                }
            }
            else if (quadrant == "NW")
            {
                if ((angle >= 0) && (angle <= 22.5))
                {
                    direction = IntLegDirection.W;
                    degrees = 270 + d;
                }
                else if ((angle > 22.5) && (angle <= 67.5))
                {
                    direction = IntLegDirection.NW;
                    degrees = 270 + d;
                }
                else if ((angle > 67.5) && (angle <= 90))
                {
                    direction = IntLegDirection.N;
                    degrees = 270 + d;
                }
            }
            else if (quadrant == "NE")
            {
                if ((angle >= 0) && (angle <= 22.5))
                {
                    direction = IntLegDirection.E;
                    degrees = Math.Abs(90 - d);
                }
                else if ((angle > 22.5) && (angle <= 67.5))
                {
                    direction = IntLegDirection.NE;
                    degrees = Math.Abs(90 - d);
                }
                else if ((angle > 67.5) && (angle <= 90))
                {
                    direction = IntLegDirection.N;
                    degrees = Math.Abs(90 - d);
                }
            }
            return direction;
        }

        /// <summary>
        /// Settles one clash between legs idx1 and idx2 that share a direction by moving exactly
        /// one of them to a neighbouring direction. The leg moved is the one lying further from the
        /// shared direction's centre line; on a tie, idx2 moves.
        /// </summary>
        private void FixDuplicateDirections(List<IntersectionLeg> legs, int idx1, int idx2, List<double> angles, List<string> quadrants)
        {
            switch (legs[idx1].CardinalDirection)
            {
                case IntLegDirection.E:
                    // For E, a larger angle means further from horizontal, so that leg moves to NE
                    // or SE according to its quadrant.
                    if (angles[idx1] > angles[idx2])
                    {
                        if (quadrants[idx1] == "NE")
                            legs[idx1].CardinalDirection = IntLegDirection.NE;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.SE;
                    }
                    else
                    {
                        if (quadrants[idx2] == "NE")
                            legs[idx2].CardinalDirection = IntLegDirection.NE;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.SE;
                    }
                    break;
                case IntLegDirection.NE:
                    // For NE, the leg further from 45 moves to E if its angle is below 45,
                    // otherwise to N. With angles 30 and 50 the distances are 15 and 5, so the 30
                    // leg becomes E.
                    if (Math.Abs(45 - angles[idx1]) > Math.Abs(45 - angles[idx2]))
                    {
                        if (angles[idx1] < 45)
                            legs[idx1].CardinalDirection = IntLegDirection.E;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.N;
                    }
                    else
                    {
                        if (angles[idx2] < 45)
                            legs[idx2].CardinalDirection = IntLegDirection.E;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.N;
                    }
                    break;
                case IntLegDirection.N:
                    // For N, a smaller angle means further from vertical, so that leg moves to NE
                    // or NW according to its quadrant.
                    if (angles[idx1] < angles[idx2])
                    {
                        if (quadrants[idx1] == "NE")
                            legs[idx1].CardinalDirection = IntLegDirection.NE;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.NW;
                    }
                    else
                    {
                        if (quadrants[idx2] == "NE")
                            legs[idx2].CardinalDirection = IntLegDirection.NE;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.NW;
                    }
                    break;
                case IntLegDirection.NW:
                    // For NW, the leg further from 45 moves to W if below 45, otherwise to N.
                    if (Math.Abs(45 - angles[idx1]) > Math.Abs(45 - angles[idx2]))
                    {
                        if (angles[idx1] < 45)
                            legs[idx1].CardinalDirection = IntLegDirection.W;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.N;
                    }
                    else
                    {
                        if (angles[idx2] < 45)
                            legs[idx2].CardinalDirection = IntLegDirection.W;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.N;
                    }
                    break;
                case IntLegDirection.W:
                    // For W, the larger angle moves to NW or SW according to its quadrant.
                    if (angles[idx1] > angles[idx2])
                    {
                        if (quadrants[idx1] == "NW")
                            legs[idx1].CardinalDirection = IntLegDirection.NW;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.SW;
                    }
                    else
                    {
                        if (quadrants[idx2] == "NW")
                            legs[idx2].CardinalDirection = IntLegDirection.NW;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.SW;
                    }
                    break;
                case IntLegDirection.SW:
                    // For SW, the leg further from 45 moves to W if below 45, otherwise to S.
                    if (Math.Abs(45 - angles[idx1]) > Math.Abs(45 - angles[idx2]))
                    {
                        if (angles[idx1] < 45)
                            legs[idx1].CardinalDirection = IntLegDirection.W;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.S;
                    }
                    else
                    {
                        if (angles[idx2] < 45)
                            legs[idx2].CardinalDirection = IntLegDirection.W;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.S;
                    }
                    break;
                case IntLegDirection.S:
                    // For S, the smaller angle moves to SE or SW according to its quadrant.
                    if (angles[idx1] < angles[idx2])
                    {
                        if (quadrants[idx1] == "SE")
                            legs[idx1].CardinalDirection = IntLegDirection.SE;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.SW;
                    }
                    else
                    {
                        if (quadrants[idx2] == "SE")
                            legs[idx2].CardinalDirection = IntLegDirection.SE;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.SW;
                    }
                    break;
                case IntLegDirection.SE:
                    // For SE, the leg further from 45 moves to E if below 45, otherwise to S.
                    if (Math.Abs(45 - angles[idx1]) > Math.Abs(45 - angles[idx2]))
                    {
                        if (angles[idx1] < 45)
                            legs[idx1].CardinalDirection = IntLegDirection.E;
                        else
                            legs[idx1].CardinalDirection = IntLegDirection.S;
                    }
                    else
                    {
                        if (angles[idx2] < 45)
                            legs[idx2].CardinalDirection = IntLegDirection.E;
                        else
                            legs[idx2].CardinalDirection = IntLegDirection.S;
                    }
                    break;
            }
        }

        #endregion

    }
}
