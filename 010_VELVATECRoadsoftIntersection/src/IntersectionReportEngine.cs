/*
 * Builds the data sets behind the intersection reports: a report ID string is parsed into
 * IntersectionReportID and sent to a generator that fills the inherited ReportDataSet from a
 * stored procedure or inline SQL. Filtered variants join a #Filter temporary table that must
 * already exist on the same connection. Before the leg inventory runs, legs stored with Direction
 * 0 can be given a compass direction computed from framework segment shapes; duplicate directions
 * at one intersection are pushed apart, and the results are written back through a SqlDataAdapter.
 * The sign reports pass the sign code held in _MUTCDList, and the print screen data is assembled
 * by hand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Intersection.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Intersection
{
   public class IntersectionReportEngine : ReportEngine
   {
      #region Private Data Members ------------------------------------------------------------------------------------
      /// <summary>
      /// Sign codes offered in the MUTCD property list. The constructor adds three fixed codes
      /// first, then every other code from SIGN_MUTCD with the code as both key and value. Because
      /// Dictionary.Add rejects repeated keys, the query has to exclude the three fixed codes.
      /// </summary>
      Dictionary<string, string> _IntSignList;
      private String _MUTCDList;
      #endregion ------------------------------------------------------------------------------------------------------

      #region Private Enums -------------------------------------------------------------------------------------------
      // NOTE: these must match the IDs in the .config file
      private enum IntersectionReportID
      {
         /// <summary>
         /// Enum.TryParse is called with ignoreCase true, so "intinv" also selects this value.
         /// Because it is the zero value, a failed parse also lands here.
         /// </summary>
         IntInv,
         CSV_IntersectionInv_VIEW,
         IntNoSign,
         IntSignCnt,
         IntInvLegs,
         /// <summary>
         /// GenerateReportDataSet has no case for this value; its data comes from
         /// GeneratePrintScreenData, and SubreportDataSourceIndexes maps its legs subreport.
         /// </summary>
         PrintIntersection
      }
      #endregion ------------------------------------------------------------------------------------------------------

      #region IReportEngine implementation ----------------------------------------------------------------------------

      /// <summary>
      /// Base file name used for this engine's reports.
      /// </summary>
      public override string ReportFilenameWithoutExtension
      {
         get { return "Intersection"; }
      }
      #endregion IReportEngine implementation -------------------------------------------------------------------------

      #region Constructor ---------------------------------------------------------------------------------------------
      /// <summary>
      /// Passes the Intersection layer type to the base class and fills _IntSignList before any
      /// report options are shown.
      /// </summary>
      public IntersectionReportEngine( ReportEngineSettings reportFormSettings)
         : base(RoadsoftLayerType.Intersection, reportFormSettings)
      {
         // The three fixed signs are added before the database codes, so they come first in the
         // key list that SignListItems exposes.
         _IntSignList = new Dictionary<string, string>();
         _IntSignList.Add( "R1-1", "Stop");
         _IntSignList.Add("R1-2", "Yeild");
         _IntSignList.Add("D3-1", "RoadName");

         // Reads through the global user connection, not a connection passed in. The using block
         // disposes the table once its codes have been copied.
         using (DataTable signList = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "select Code, Description from SIGN_MUTCD where code not in('R1-1','R1-2', 'D3-1') order by code", null))
         {
            foreach (var sign in signList.Rows)
            {
               string desc = " ";
               // Only column 0 (Code) is read, so each database sign is shown under its code
               // rather than its description.
               desc = ((DataRow)sign)[0].ToSafeString();
               _IntSignList.Add( desc.ToString(),desc.ToString());
            }
         }
      }
      #endregion Constructor ------------------------------------------------------------------------------------------

      #region Private Functions ---------------------------------------------------------------------------------------
      /// Generate the DataSet to be attached to the viewer control to then be displayed on a report
      /// this uses a MS SQLServer stored procedure
      protected override Boolean GenerateReportDataSet(string reportID, SqlConnection connection, Boolean isFiltered)
      {
         
         // If parsing fails, Enum.TryParse sets rptID to the zero value, IntInv. An unrecognised
         // ID therefore produces the plain inventory report.
         var rptID = IntersectionReportID.IntInv;
         Enum.TryParse(reportID, true, out rptID);
         // A value with no case, such as PrintIntersection, leaves ReportDataSet as it was before
         // this call.
         switch (rptID)
         {
            case IntersectionReportID.IntInv:
            {
               GenerateReportDataSet_IntInv(connection, isFiltered);              
               break;
            }

            case IntersectionReportID.IntInvLegs:
            {
               // This path may first prompt the user and rewrite leg directions in the database
               // before it loads the report.
               GenerateReportDataSet_IntInvLegs(connection, isFiltered);
               break;
            }

            case IntersectionReportID.CSV_IntersectionInv_VIEW:
            {
               GenerateReportDataSet_CSV_IntersectionInv(connection, isFiltered);              
               break;
            }

            case IntersectionReportID.IntNoSign:
            {
               GenerateReportDataSet_IntNoSign(connection, isFiltered);              
               break;
            }

            case IntersectionReportID.IntSignCnt:
            {
               GenerateReportDataSet_IntSignCnt(connection, isFiltered);
               break;
            }
         }

         // Reports success only when the first table has at least one row. After a cancelled
         // leg-direction prompt, ReportDataSet was not reassigned, so the result reflects whatever
         // it held before.
         return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
      }

      private void GenerateReportDataSet_IntInv(SqlConnection connection, Boolean isFiltered)
      {
         // Parameters are passed as a flat name/value array, here "@IsFiltered" followed by its
         // value.
         this.ReportDataSet = Procs.GetDataSet(connection, "dbo.INTERSECTIONRPT_Inv", 1, new Object[] {"@IsFiltered", isFiltered});
      }

      private void GenerateReportDataSet_IntInvLegs(SqlConnection connection, Boolean isFiltered)
      {
         // Set true only when the user answers Cancel. It stays false when no legs are missing a
         // direction, so the report still loads.
         var gtfo = false;
         // optimized just to for intersections missing direction data, and then update the intersection leg table with new data and repopulate the report dataset.
         if(CheckForMissingLegDir(connection, isFiltered))
         {
            // gtfo is read right after this call, so the code depends on the prompt having been
            // answered by the time DoOnUIThread returns.
            Form.ActiveForm.DoOnUIThread(() =>
            {
               gtfo = MessageBox.Show(Form.ActiveForm, "One or more intersections is missing leg direction data. Depending on the size of the data-set, it could take several minutes.\r\n\r\nContinue and generate the direction data?", "Generate Intersection Leg Direction data", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel;
            }, false);

            // The directions are recomputed only when the user chose OK.
            if (!gtfo)
               GenerateReportDataSet_IntInvLegs_UpdateLegDir(connection, isFiltered);
         }

         // On Cancel, the method returns before loading the report data.
         if (gtfo)
         {
            return;
         }
         // now populate the data-set.
         this.ReportDataSet = Procs.GetDataSet(connection, "dbo.INTERSECTIONRPT_InvLegs", 2, new Object[] {"@IsFiltered", isFiltered});
      }
      
      /// <summary>
      /// Treats Direction = 0 as "missing". TOP 1 makes this an existence test that stops at the
      /// first matching leg, within #Filter when filtered.
      /// </summary>
      private Boolean CheckForMissingLegDir(SqlConnection connection, Boolean isFiltered)
      {
         // report changes from being filtered or not
         var sql = @"IF @IsFiltered=1
   SELECT TOP 1 il.PointID FROM dbo.IntersectionLegs il INNER JOIN #Filter t ON il.PointID=t.ID WHERE il.Direction=0
ELSE
	SELECT TOP 1 PointID FROM dbo.IntersectionLegs WHERE Direction=0";

         // True when at least one leg still has Direction 0.
         return DAL.Inline.GetDataTable(connection, sql, new Object[] { "@IsFiltered", isFiltered }).Rows.Count > 0;
      }

      /// <summary>
      /// Recomputes the direction of every leg the query returns, not only those with Direction 0.
      /// Each leg's segment shape is sampled at the intersection end, the angle is binned into a
      /// compass direction, clashes at one intersection are resolved, and all changes are saved in
      /// one adapter update. The framework segment layer is disposed when the method ends.
      /// </summary>
      private void GenerateReportDataSet_IntInvLegs_UpdateLegDir(SqlConnection connection, Boolean isFiltered)
      {
         using (var FWSegLayer = (DRAROVEL_LayerVector)BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment))
         {
            // Caches one copy of each segment's shape, keyed by FWSegID, so a segment shared by
            // two intersections is fetched only once.
            var shapeLeg = new Dictionary<int, DRAROVEL_ShapeArc>();
            // Holds one IntLeg per data row, in row order, for the duplicate-direction pass.
            var legs = new List<IntLeg>();
            var sql = String.Empty;
            if(isFiltered)
               sql = @"SELECT il.*, shp.UID, f.BMP, f.EMP, f.BPT, f.EPT 
FROM dbo.IntersectionLegs il INNER JOIN RSUser.TTK_FWSeg_FEA shp on il.FWSegID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst f ON il.FWSegID=f.ID
   INNER JOIN #Filter t ON il.PointID=t.ID
ORDER BY il.PointID, il.FWSegID;";
            else
               sql =
@"SELECT il.*, shp.UID, f.BMP, f.EMP, f.BPT, f.EPT 
FROM dbo.IntersectionLegs il INNER JOIN RSUser.TTK_FWSeg_FEA shp on il.FWSegID=shp.ID 
   INNER JOIN dbo.FW_FWSegMst f ON il.FWSegID=f.ID
ORDER BY il.PointID, il.FWSegID";

            using (var da = new SqlDataAdapter(sql, connection))
            {
               var dt = new DataTable();
               // Each leg row is identified by PointID plus FWSegID. Only Direction is written
               // back, taken from the row's current value.
               da.UpdateCommand = new SqlCommand("UPDATE dbo.IntersectionLegs SET Direction=@Direction WHERE PointID=@PointID AND FWSegID=@FWSegID", connection);
               da.UpdateCommand.Parameters.Add("@Direction", DbType.Int32).SourceColumn = "Direction";
               da.UpdateCommand.Parameters.Add("@PointID", DbType.String).SourceColumn = "PointID";
               da.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
               // Filled before the loop so each row's Direction can be set in memory and then
               // saved in a single Update call.
               da.Fill(dt);

               //update direction field in table
               foreach (var row in dt.Rows)
               {
                  DRAROVEL_ShapeArc fwSeg = null;
                  var pointID = ((DataRow) row)["PointID"].ToSafeString();
                  var fwSegID = ((DataRow) row)["FWSegID"].ToValueOrDefault<Int32>();
                  var shapeUID = ((DataRow)row)["UID"].ToValueOrDefault<Int32>();
                  var BMP = ((DataRow)row)["BMP"].ToValueOrDefault<decimal>();
                  var EMP = ((DataRow)row)["EMP"].ToValueOrDefault<decimal>();
                  var BPT = ((DataRow)row)["BPT"].ToSafeString();
                  var EPT = ((DataRow)row)["EPT"].ToSafeString();
                  // Compared with EMP - BMP, so it is in the same milepost units as the segment's
                  // measures.
                  var minLegRoadSegLength = new decimal(0.028);

                  // this is to keep us from having to redraw the segments lots of times
                  DRAROVEL_Point startPoint;
                  DRAROVEL_Point endPoint;
                  // The first row that sees a segment fetches and caches its shape; later rows
                  // reuse the cached copy.
                  if (!shapeLeg.ContainsKey(fwSegID))
                  {
                     fwSeg = (DRAROVEL_ShapeArc)FWSegLayer.GetShape(shapeUID).CreateCopy();
                     shapeLeg.Add(fwSegID, fwSeg);
                  }
                  else
                  {
                     fwSeg = shapeLeg[fwSegID];
                  }

                  // Long segments are sampled only over the stretch nearest the intersection.
                  // Example: BMP 1.000, EMP 1.500 at the EPT end gives (1.5 - 0.028 - 1.0) / 0.5 =
                  // 0.944, so the start point lies 94.4% along the shape and the end point is the
                  // last point. At the other end, 0.028 / 0.5 = 0.056.
                  if (EMP - BMP > minLegRoadSegLength)
                  {
                     var percentage = 0.0;
                     // Any PointID that does not equal EPT is treated as lying at the segment's
                     // beginning; BPT is not compared.
                     if (EPT == pointID) // endpoint so point is on the end
                     {
                        percentage = (double)((EMP - minLegRoadSegLength - BMP) / (EMP - BMP));
                        startPoint = fwSeg.GetPointOnLine(percentage * fwSeg.Length(), 0);
                        endPoint = fwSeg.GetLastPoint();
                     }
                     else
                     {
                        percentage = (double)(minLegRoadSegLength / (EMP - BMP));
                        startPoint = fwSeg.GetPointOnLine(percentage * fwSeg.Length(), 0);
                        endPoint = fwSeg.GetFirstPoint();
                     }
                  }
                  else
                  {
                     // A short segment uses its whole length. The vector is still oriented so that
                     // it ends at the intersection's end of the segment.
                     if (EPT == pointID) // endpoint so point is on the end
                     {
                        startPoint = fwSeg.GetFirstPoint();
                        endPoint = fwSeg.GetLastPoint();
                     }
                     else
                     {
                        startPoint = fwSeg.GetLastPoint();
                        endPoint = fwSeg.GetFirstPoint();
                     }
                  }

                  // Uses absolute differences, so the angle always falls between 0 and 90 degrees
                  // from the X axis. The signs of the differences are carried separately by the
                  // quadrant. Example: dx 3, dy -3 gives 45 degrees in quadrant "NW".
                  var angle = Math.Atan(Math.Abs(endPoint.Y - startPoint.Y) / Math.Abs(endPoint.X - startPoint.X)) * 180 / Math.PI;
                  var quadrant = GetQuadrant(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y);
                  var cardinalDir = GetCardinalDirection(angle, quadrant, out Int32 degrees);
                  ((DataRow)row)["Direction"] = (Int32)cardinalDir;

                  // The IntLeg keeps the angle and quadrant so FixDuplicateDirections can decide
                  // which of two clashing legs to move.
                  legs.Add(new IntLeg(pointID, fwSegID, angle, quadrant, cardinalDir));

               }

               // now see if there are exact duplicate directions that need to be removed
               var sameDir = legs.GroupBy(i => new {i.PointID, i.CardinalDir}).Where(g => g.Count() > 1);

               var badLegs = new List<IntLeg>();
               var prevDirKey = String.Empty;
               // Every leg in a group has the same DirKey, and distinct groups have distinct keys.
               // So this loop adds exactly the first leg of each duplicate group to badLegs.
               foreach (var legsWithSameDir in sameDir)
               {
                  foreach (var leg in legsWithSameDir)
                  {
                     if (leg.DirKey != prevDirKey)
                     {
                        prevDirKey = leg.DirKey;
                        badLegs.Add(leg);
                     }
                  }
               }

               // For each intersection with a clash, every pair of its legs is compared. The
               // IntLeg objects are shared with legs, so a direction changed by
               // FixDuplicateDirections is seen by the later pair checks.
               foreach (var badLeg in badLegs)
               {
                  var legs2 = legs.Where(l => l.PointID == badLeg.PointID).ToList();
                  for (var i = 0; i < legs2.Count - 1; i++)
                  {
                     for (var j = i + 1; j < legs2.Count; j++)
                     {
                        if (legs2[i].CardinalDir == legs2[j].CardinalDir)
                        {
                           // Moves one of the two legs to a neighbouring direction, in both the
                           // IntLeg and its DataRow.
                           FixDuplicateDirections(dt, legs2, i, j);
                        }
                     }

                  }
               }

               // Writes every modified row with UpdateCommand. This runs only after all clashes
               // are resolved, so the final directions are what gets stored.
               da.Update(dt);
            }
         }
      }

      /// <summary>
      /// Maps the signs of the vector's components to a quadrant name: x&gt;0,y&gt;0 is "SW";
      /// x&gt;0,y&lt;=0 is "NW"; x&lt;=0,y&gt;0 is "SE"; x&lt;=0,y&lt;=0 is "NE". Zero counts as
      /// non-positive, so a zero-length vector gives "NE".
      /// </summary>
      private String GetQuadrant(Double xLength, Double yLength)
      {
         String quadrant;
         if (xLength > 0)
         {
            if (yLength > 0)
               quadrant = "SW";
            else
               quadrant = "NW";
         }
         else
         {
            if (yLength > 0)
               quadrant = "SE";
            else
               quadrant = "NE";
         }
         return quadrant;
      }

      /// <summary>
      /// Splits the 0–90 degree angle into three sectors. Up to 22.5 degrees gives East or West,
      /// above 22.5 up to 67.5 gives the quadrant's diagonal, and above 67.5 gives North or South.
      /// Boundary values fall into the lower sector. An angle outside 0–90 leaves
      /// default(IntLegDirection).
      /// </summary>
      private IntLegDirection GetCardinalDirection(Double angle, String quadrant, out Int32 degrees)
      {
         var direction = default(IntLegDirection);
         degrees = 0;
         // The rounded angle is used only for the degrees output. Example: "NE" at 30 degrees
         // gives |90 - 30| = 60, while "SE" at 30 degrees gives 120.
         var deg = Math.Round(angle);
         switch (quadrant)
         {
            case "SW":
               if (angle >= 0 && angle <= 22.5)
               {
                  direction = IntLegDirection.West;
               }
               else if (angle > 22.5 && angle <= 67.5)
               {
                  direction = IntLegDirection.SW;
               }
               else if (angle > 67.5 && angle <= 90.0)
               {
                  direction = IntLegDirection.South;
               }
               degrees = Math.Abs(270 - (Int32)deg);
               break;

            case "SE":
               if (angle >= 0 && angle <= 22.5)
               {
                  direction = IntLegDirection.East;
               }
               else if (angle > 22.5 && angle <= 67.5)
               {
                  direction = IntLegDirection.SE;
               }
               else if (angle > 67.5 && angle <= 90.0)
               {
                  direction = IntLegDirection.South;
               }
               degrees = 90 + (Int32)deg;
               break;

            case "NW":
               if (angle >= 0 && angle <= 22.5)
               {
                  direction = IntLegDirection.West;
               }
               else if (angle > 22.5 && angle <= 67.5)
               {
                  direction = IntLegDirection.NW;
               }
               else if (angle > 67.5 && angle <= 90.0)
               {
                  direction = IntLegDirection.North;
               }
               degrees = 270 + (Int32)deg;
               break;

            case "NE":
               if (angle >= 0 && angle <= 22.5)
               {
                  direction = IntLegDirection.East;
               }
               else if (angle > 22.5 && angle <= 67.5)
               {
                  direction = IntLegDirection.NE;
               }
               else if (angle > 67.5 && angle <= 90.0)
               {
                  direction = IntLegDirection.North;
               }
               degrees = Math.Abs(90 - (Int32)deg);
               break;
         }

         return direction;
      }

      /// <summary>
      /// Resolves one clash between legs[idx1] and legs[idx2] by moving exactly one of them to an
      /// adjacent direction. For a cardinal direction, the leg lying further from that axis moves
      /// to the diagonal of its quadrant. For a diagonal, the leg further from 45 degrees moves to
      /// the cardinal direction on its side of 45. A direction with no case leaves both legs
      /// unchanged.
      /// </summary>
      private void FixDuplicateDirections(DataTable table, List<IntLeg> legs, Int32 idx1, Int32 idx2)
      {
         Int32 newDirLegIdx = -1;
         // deal with north
         switch (legs[idx1].CardinalDir)
         {
            case IntLegDirection.North:
               // The leg with the smaller angle (further from vertical) moves to its diagonal.
               // Equal angles move idx2.
               if (legs[idx1].Angle < legs[idx2].Angle)
               {
                  // idx1 is correct
                  if (legs[idx1].Quadrant == "NE")
                     legs[idx1].CardinalDir = IntLegDirection.NE;
                  else
                     legs[idx1].CardinalDir = IntLegDirection.NW;
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Quadrant == "NE")
                     legs[idx2].CardinalDir = IntLegDirection.NE;
                  else
                     legs[idx2].CardinalDir = IntLegDirection.NW;
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.NE:
               //check angles
               if (Math.Abs(45 - legs[idx1].Angle) > Math.Abs(45 - legs[idx2].Angle))
               {
                  // idx1 is correct
                  if (legs[idx1].Angle < 45)
                  {
                     legs[idx1].CardinalDir = IntLegDirection.East;
                  }
                  else
                  {
                     legs[idx1].CardinalDir = IntLegDirection.North;
                  }
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Angle < 45)
                  {
                     legs[idx2].CardinalDir = IntLegDirection.East;
                  }
                  else
                  {
                     legs[idx2].CardinalDir = IntLegDirection.North;
                  }
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.East:
               // The leg with the larger angle (further from horizontal) moves to NE or SE. Equal
               // angles move idx2.
               if (legs[idx1].Angle > legs[idx2].Angle)
               {
                  // idx1 is correct
                  if (legs[idx1].Quadrant == "NE")
                     legs[idx1].CardinalDir = IntLegDirection.NE;
                  else
                     legs[idx1].CardinalDir = IntLegDirection.SE;
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Quadrant == "NE")
                     legs[idx2].CardinalDir = IntLegDirection.NE;
                  else
                     legs[idx2].CardinalDir = IntLegDirection.SE;
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.SE:
               //check angles
               if (Math.Abs(45 - legs[idx1].Angle) > Math.Abs(45 - legs[idx2].Angle))
               {
                  // idx1 is correct
                  if (legs[idx1].Angle < 45)
                  {
                     legs[idx1].CardinalDir = IntLegDirection.East;
                  }
                  else
                  {
                     legs[idx1].CardinalDir = IntLegDirection.South;
                  }
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Angle < 45)
                  {
                     legs[idx2].CardinalDir = IntLegDirection.East;
                  }
                  else
                  {
                     legs[idx2].CardinalDir = IntLegDirection.South;
                  }
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.South:
               // Same rule as North: the smaller angle moves to SE or SW, chosen by the leg's
               // quadrant.
               if (legs[idx1].Angle < legs[idx2].Angle)
               {
                  // idx1 is correct
                  if (legs[idx1].Quadrant == "SE")
                     legs[idx1].CardinalDir = IntLegDirection.SE;
                  else
                     legs[idx1].CardinalDir = IntLegDirection.SW;
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Quadrant == "SE")
                     legs[idx2].CardinalDir = IntLegDirection.SE;
                  else
                     legs[idx2].CardinalDir = IntLegDirection.SW;
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.SW:
               //check angles
               if (Math.Abs(45 - legs[idx1].Angle) > Math.Abs(45 - legs[idx2].Angle))
               {
                  // idx1 is correct
                  if (legs[idx1].Angle < 45)
                  {
                     legs[idx1].CardinalDir = IntLegDirection.West;
                  }
                  else
                  {
                     legs[idx1].CardinalDir = IntLegDirection.South;
                  }
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Angle < 45)
                  {
                     legs[idx2].CardinalDir = IntLegDirection.West;
                  }
                  else
                  {
                     legs[idx2].CardinalDir = IntLegDirection.South;
                  }
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.West:
               // Mirrors the East case: the larger angle moves to NW or SW.
               if (legs[idx1].Angle > legs[idx2].Angle)
               {
                  // idx1 is correct
                  if (legs[idx1].Quadrant == "NW")
                     legs[idx1].CardinalDir = IntLegDirection.NW;
                  else
                     legs[idx1].CardinalDir = IntLegDirection.SW;
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Quadrant == "NW")
                     legs[idx2].CardinalDir = IntLegDirection.NW;
                  else
                     legs[idx2].CardinalDir = IntLegDirection.SW;
                  newDirLegIdx = idx2;
               }
               break;

            case IntLegDirection.NW:
               //check angles
               if (Math.Abs(45 - legs[idx1].Angle) > Math.Abs(45 - legs[idx2].Angle))
               {
                  // idx1 is correct
                  if (legs[idx1].Angle < 45)
                  {
                     legs[idx1].CardinalDir = IntLegDirection.West;
                  }
                  else
                  {
                     legs[idx1].CardinalDir = IntLegDirection.North;
                  }
                  newDirLegIdx = idx1;
               }
               else
               {
                  // idx2 is correct
                  if (legs[idx2].Angle < 45)
                  {
                     legs[idx2].CardinalDir = IntLegDirection.West;
                  }
                  else
                  {
                     legs[idx2].CardinalDir = IntLegDirection.North;
                  }
                  newDirLegIdx = idx2;
               }
               break;
         }

         // Copies the changed leg's direction into its DataRow so that da.Update persists it.
         if (newDirLegIdx >= 0)
         {
            // PointID is put into the filter text as a quoted string literal, with embedded quotes
            // doubled. When no row matches, the row is left as it is.
            var rowToAlter = table.Select(String.Format("PointID='{0}' AND FWSegID={1}", legs[newDirLegIdx].PointID.Replace("'", "''"), legs[newDirLegIdx].FWSegID)).FirstOrDefault();
            if (rowToAlter != null)
               rowToAlter["Direction"] = (Int32)legs[newDirLegIdx].CardinalDir;
         }
      }

      /// <summary>
      /// Reads the inventory view directly. The filtered form joins #Filter on PtID.
      /// </summary>
      private void GenerateReportDataSet_CSV_IntersectionInv(SqlConnection connection, Boolean isFiltered)
      {
         var sql = "Select * from IntersectionInv_VIEW";
         if (isFiltered)
         {
            sql = "Select iv.* FROM dbo.IntersectionInv_VIEW iv INNER JOIN #Filter ON iv.PtID=#Filter.ID ";
         }
         this.ReportDataSet = DAL.Inline.GetDataSet( connection, sql, 1);
      }

      /// <summary>
      /// The procedure receives whatever sign code _MUTCDList holds at the time, as chosen in the
      /// property grid or loaded from the saved parameter.
      /// </summary>
      private void GenerateReportDataSet_IntNoSign(SqlConnection connection, Boolean isFiltered)
      {
         this.ReportDataSet = Procs.GetDataSet(connection, "dbo.INTERSECTIONRPT_IntNoSign", 1, new Object[] {"@IsFiltered", isFiltered, "@MUTCD", _MUTCDList});
      }

      private void GenerateReportDataSet_IntSignCnt(SqlConnection connection, Boolean isFiltered)
      {
         this.ReportDataSet = Procs.GetDataSet(connection, "dbo.INTERSECTIONRPT_IntSignCnt", 1, new Object[] {"@IsFiltered", isFiltered,"@MUTCD",_MUTCDList});
      }
      #endregion Private Functions ------------------------------------------------------------------------------------

      #region Print Function ------------------------------------------------------------------------------------------
      /// Generate the DataSet to be attached to the viewer control to then be displayed on a print screen
      public bool GeneratePrintScreenData(Intersection.OM.Intersection intersection, Byte[] mapImage)
      {
         // Builds a two-table data set in memory. Table 0 holds one intersection row, including
         // the map image bytes; table 1 holds one row per leg. Table index 1 is the one
         // SubreportDataSourceIndexes gives to "LegsSubreport" for PrintIntersection.
         var dataSet = new DataSet();

         var table = new DataTable();
         dataSet.Tables.Add(table);
         table.Columns.Add("PointID", typeof (String));
         table.Columns.Add("Name", typeof (String));
         table.Columns.Add("Geometry", typeof (String));
         table.Columns.Add("TrafficControl", typeof (String));
         table.Columns.Add("IsMaintained", typeof (bool));
         table.Columns.Add("Memo", typeof(String));
         table.Columns.Add("MapImage", typeof (Byte[]));

         var row = table.NewRow();
         row["PointID"] = intersection.PointID;
         row["Name"] = intersection.Name;
         row["Geometry"] = intersection.Geometry.Description;
         row["TrafficControl"] = intersection.TrafficControl.Description;
         row["IsMaintained"] = intersection.IsMaintained;
         row["Memo"] = intersection.Memo;
         row["MapImage"] = mapImage;

         table.Rows.Add(row);

         table = new DataTable();
         dataSet.Tables.Add(table);
         table.Columns.Add("Direction", typeof (String));
         table.Columns.Add("PRNo", typeof (Int32));
         table.Columns.Add("Bmp", typeof (Decimal));
         table.Columns.Add("Emp", typeof (Decimal));
         table.Columns.Add("FullName", typeof(String));
         table.Columns.Add("ControlSection", typeof (Int32));
         table.Columns.Add("CSBmp", typeof(Decimal));
         table.Columns.Add("CSEmp", typeof (Decimal));
         foreach (var leg in intersection.Legs)
         {
            row = table.NewRow();
            // The direction is stored as the enum's name text, not as its number.
            row["Direction"] = leg.CardinalDirection.ToString();
            row["PRNo"] = leg.PRNo;
            row["Bmp"] = leg.BMP;
            row["Emp"] = leg.EMP;
            row["FullName"] = leg.Name;
            row["ControlSection"] = leg.CS;
            row["CSBmp"] = leg.CSBMP;
            row["CSEmp"] = leg.CSEMP;
            table.Rows.Add(row);
         }

         ReportDataSet = dataSet;
         // Table 0 always gets one row above, so this returns true whenever execution reaches this
         // point.
         return ReportDataSet != null && ReportDataSet.Tables.Count > 0 && ReportDataSet.Tables[0].Rows.Count > 0;
      }
      #endregion Print Function ---------------------------------------------------------------------------------------

      #region Report Setup ---------------------------------------------------------------------------------------------

      /// <summary>
      /// Produces the saved parameter text as a name and value separated by a tab, e.g.
      /// "MUTCDList\tR1-1". SetupReportOptions_IntSigns reads it back with
      /// GetParameterValue("MUTCDList"). Other reports return an empty string.
      /// </summary>
      protected override String UserReportParameterValueList(String reportID)
      {
         var rptID = IntersectionReportID.IntInv;
         var result = String.Empty;
         Enum.TryParse(reportID, true, out rptID);
         switch (rptID)
         {
            case IntersectionReportID.IntNoSign:
            case IntersectionReportID.IntSignCnt:
               result = "MUTCDList" + "\t" + _MUTCDList;
               break;
         }
         return result;
      }
      
      public override void SetupReportOptions(ReportInfo reportInfo, VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum)
      {
         var rptID = IntersectionReportID.IntInv;
         // Unlike the other parsers here, a failed parse adds no options rather than falling back
         // to IntInv.
         if (!Enum.TryParse(reportInfo.ID, true, out rptID))
         {
            return;
         }

         switch (rptID)
         {
            case IntersectionReportID.IntNoSign:
               SetupReportOptions_IntSigns(propertyGrid, rootEnum, reportInfo as UserReportInfo);
               break;

            case IntersectionReportID.IntSignCnt:
               SetupReportOptions_IntSigns(propertyGrid, rootEnum, reportInfo as UserReportInfo);
               break;
         }
      }

      /// <summary>
      /// A saved value is accepted only if it is a known sign code. Otherwise any earlier value on
      /// this instance is kept, and if there is none, the first key is used. The grid property is
      /// bound by the name "MUTCDList" to this object, so renaming that property breaks the
      /// binding.
      /// </summary>
      private void SetupReportOptions_IntSigns(VisualHint.SmartPropertyGrid.PropertyGrid propertyGrid, VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum, UserReportInfo reportInfo)
      {
         // load the values from the report parameters if available
         if (reportInfo != null)
         {
            var mutcdValue = reportInfo.GetParameterValue("MUTCDList");
            if (!mutcdValue.IsNullOrEmpty() && SignListItems.Contains(mutcdValue))
            {
               _MUTCDList = mutcdValue;
            }
         }

         // initialize to default
         if (_MUTCDList.IsNullOrEmpty())
         {
            _MUTCDList = _IntSignList.First().Key;
         }
         
         // add the property entity
         var prop = propertyGrid.AppendProperty( rootEnum, 0, "MUTCD", this, "MUTCDList", String.Empty, new VisualHint.SmartPropertyGrid.PropertyValueDisplayedAsAttribute(SignListItems));

         // add the special feel
         prop.Property.Feel = propertyGrid.GetRegisteredFeel("list");
      }

      /// <summary>
      /// Edited by the property grid. PropertyChanged is raised only when the value actually
      /// changes.
      /// </summary>
      public String MUTCDList
      {
         get { return _MUTCDList; }
         set
         {
            if (_MUTCDList != value)
            {
               _MUTCDList = value;
               OnPropertyChanged("MUTCDList");
            }
         }
      }

      /// <summary>
      /// Builds a new map on each read from Options.ReportID. Only PrintIntersection gets an entry,
      /// sending "LegsSubreport" to table 1; every other report gets an empty map.
      /// </summary>
      public override Dictionary<string, byte> SubreportDataSourceIndexes
      {
         get
         {
            var result = new Dictionary<string, Byte>();
            var rptID = IntersectionReportID.IntInv;
            Enum.TryParse(Options.ReportID, true, out rptID);

            // this will need to be dyamically updated when more reports are added with subreports
            if (rptID == IntersectionReportID.PrintIntersection)
            {
               result.Add("LegsSubreport",1);
            }

            return result;
         }
      }
      #endregion

      #region Sign List
      /// <summary>
      /// Returns a fresh key list on each call. It is used both to validate a saved code and to
      /// list the choices in the grid.
      /// </summary>
      private List<String> SignListItems
      {
         get { return _IntSignList.Keys.ToList(); }
      }
      #endregion
      
      /// <summary>
      /// utility class for dealing with intersection legs during direction clean-up - to remove exact duplicates
      /// </summary>
      private class IntLeg
      {
         /// <summary>
         /// Fields are public and mutable. FixDuplicateDirections rewrites CardinalDir, and legs
         /// and legs2 share these same objects.
         /// </summary>
         public Int32 FWSegID;
         public String PointID;
         public Double Angle;
         public String Quadrant;
         public IntLegDirection CardinalDir;

         public IntLeg(String pointID, Int32 fwSegID, Double angle, String quadrant, IntLegDirection cardinalDir)
         {
            PointID = pointID;
            FWSegID = fwSegID;
            Angle = angle;
            Quadrant = quadrant;
            CardinalDir = cardinalDir;
         }

         /// <summary>
         /// Joins PointID and the direction name with no separator, e.g. "P12" and North give
         /// "P12North". It is used only to detect each duplicate group's first leg.
         /// </summary>
         public String DirKey
         {
            get { return String.Concat( PointID, CardinalDir.ToString());}
         }

         /// <summary>
         /// Text form of the leg's ID pair and direction; Angle and Quadrant are left out.
         /// </summary>
         public override string ToString()
         {
            return String.Format( "PointID: {0}, FWSegID: {1}, CardinalDir: {2}", PointID, FWSegID, CardinalDir.ToString());
         }
      }
   }
}
