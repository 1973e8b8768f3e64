/*
 * Moves road segments from an old PR/milepoint network onto a new one, using session temp tables
 * and the shared _Transaction. Each old segment becomes a row in #NewFW_MappedSegments. That row
 * is split wherever a migration range in #newFW_Migr begins inside it, and its ends are then
 * interpolated into new PR numbers and milepoints. After the mapping, the data is migrated and
 * segments left with begin and end PR of 0 are recorded and drawn as a GIS layer. The steps must
 * run in this order, because each step reads the temp rows the previous one wrote, all on the same
 * connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using Microsoft.SqlServer.MessageBox;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.LDC;

namespace VELVATEC.Roadsoft.TalvaDor
{
   partial class Migration
   {
      #region "Road Migration methods"
      
      /// <summary>
      /// Runs the whole segment migration; migrateToVersion only decides whether the final
      /// small-segment pass runs.
      /// </summary>
      void MigrateRoadSegments(int migrateToVersion)
      {
         string sTask = "Migrating Road Segments";
         _StatusForm.SetStatus(sTask);

         try
         {
            // Must come first, because every statement below writes to or reads the #NewFW_ temp
            // tables it creates.
            MigrateRoadSegments_SetupTempTables();

            // IDENTITY_INSERT lets each mapped row keep its old segment ID, and oID records the
            // same value. Rows added later by splitting get fresh identity values above the
            // highest inserted ID but keep the original ID in oID.
            string sSql = @"SET IDENTITY_INSERT #NewFW_MappedSegments ON;" + Environment.NewLine +
               "   INSERT INTO #NewFW_MappedSegments (ID, oID, OldFWSegID, oPRNo, oBMP, oEMP) SELECT ID, ID, FWSegID, PRNo, Bmp, Emp FROM #OldFW_ROAD_Segment;" + 
               "   SET IDENTITY_INSERT #NewFW_MappedSegments OFF;";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql, 240);

            // Copies every alias PR row unchanged; the column order matches because #NewFW_AliasPR
            // was built from ROAD_AliasPR's own field definitions.
            sSql = "INSERT INTO #NewFW_AliasPR SELECT PRNo, PDir, Name, Type, SDir, FullName, UserDefined FROM dbo.ROAD_AliasPR";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql, 240);

            // Splitting must finish before milepoint mapping, because the interpolation works per
            // mapped row and needs each piece to lie within one migration range.
            MigrateRoadSegments_SplitSegments();
            MigrateRoadSegments_MigrateMilepoints();
            MigrateRoadSegments_SplitSegmentsOnNonMigrPts();
            MigrateRoadSegments_MigrateRoadData();

            //Create MIGR issues table
            sSql = @"SELECT count(newSeg.ID) FROM #OldFW_ROAD_Segment oldSeg INNER JOIN #NewFW_MappedSegments newSeg ON oldSeg.ID = newSeg.oID 
INNER JOIN ROAD_AliasPR ON oldSeg.PRNo = ROAD_AliasPR.PRNo 
WHERE newSeg.nBPRNO = 0 AND newSeg.nEPRNO = 0";

            // Counts mapped rows whose begin and end new PR are both 0, limited to old segments
            // whose PRNo has an alias row; the issue table and layer are built only when there is
            // at least one.
            if (DAL.Inline.GetScalar(_Transaction, sSql).ToValueOrDefault<int>() > 0)
            {
               MigrateRoadSegments_RecordUnmigratedSegments();
               // Reads dbo.MIGR_SegmentsNotMigrated, so it runs only after the unmigrated segments
               // have been recorded.
               PopulateMIGRIssuesShapes();
            }

            MigrateRoadSegments_ValidateSegments();
            MigrateRoadSegments_FixSegmentLengths();

            if (migrateToVersion == _ExpectedFWVer) //no need to fix small segments if target is lower version
            {
               MigrateRoadSegments_FixSmallSegments();
            }

            _StatusForm.SetStatusComplete(sTask);
         }
         catch (Exception Ex)
         {
            // Any failure in any step surfaces as one CoreException naming the task, with the
            // original exception kept as inner.
            throw new CoreException("An exception was thrown " + sTask + ".", Ex);
         }
      }

      /// <summary>
      /// Create a table with the non-migrated segments found using the data from the Polyline Shape Polyline segment table
      /// </summary>
      private void PopulateMIGRIssuesShapes()
      {
         // Errors here are traced and not rethrown, so a failure to build the issue layer does not
         // stop the migration.
         try
         {
            // SELECT INTO creates the feature table; the inner joins drop any unmigrated segment
            // that lacks a report shape, a surface subtype, an ownership code or an alias PR.
            string sSql = @"SELECT shp.UID, m.ID, m.PRNo, a.FullName, m.Bmp, m.Emp, m.Lanes, m.Width, m.RightOfWay, own.Description AS CityTwp, m.FromDesc, m.ToDesc, m.MaintainedBy, 
   sst.Description AS SurfaceSubType, m.BRATETOR, m.BRATETORYear, m.Confidence, m.CurveFit, m.CurrRating, m.RALLANEXYear, m.Memo
INTO [RSUser].[TTK_FW_MIGRIssues_FEA] 
FROM dbo.MIGR_SegmentsNotMigrated m INNER JOIN RSUser.TTK_RptSeg_FEA shp ON m.ID=shp.ID 
   INNER JOIN dbo.ROAD_zlk_SurfaceSubType sst ON sst.Code=m.SurfaceSubType 
   INNER JOIN dbo.zlkROAD_Ownership Own ON m.CityTwp = Own.Code 
   INNER JOIN dbo.ROAD_AliasPR a on a.PRNo=m.PRNo";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // Copies only the geometry rows whose UID appears in the feature table just created.
            sSql = @"SELECT g.UID, g.XMIN, g.XMAX, g.YMIN, g.YMAX, g.SHAPETYPE, g.GEOMETRY
INTO [RSUser].[TTK_FW_MIGRIssues_GEO] 
FROM RSUser.TTK_FW_MIGRIssues_FEA f INNER JOIN RSUser.TTK_RptSeg_GEO g ON f.UID=g.UID";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // Computes one bounding box over all issue geometry and registers it as a layer named
            // TTK_FW_MIGRIssues, copying SHAPETYPE from the TTK_RptSeg layer row; if that row is
            // missing nothing is inserted, and with no geometry the bounds are NULL.
            sSql = @"DECLARE @xmin float, @xmax float, @ymin float, @ymax float
SELECT @xmin = MIN(XMIN) FROM RSUser.TTK_FW_MIGRIssues_GEO
SELECT @xmax = MAX(XMAX) FROM RSUser.TTK_FW_MIGRIssues_GEO
SELECT @ymin = MIN(YMIN) FROM RSUser.TTK_FW_MIGRIssues_GEO
SELECT @ymax = MAX(YMAX) FROM RSUser.TTK_FW_MIGRIssues_GEO
                  
INSERT INTO RSUser.ttkGISLayerSQL (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME)
SELECT @xmin, @xmax, @ymin, @ymax, SHAPETYPE, 'TTK_FW_MIGRIssues'
FROM RSUser.ttkGISLayerSQL
WHERE NAME = 'TTK_RptSeg'";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);
         }
         catch (Exception Ex)
         {
            Trace.WriteLine("Swallowed exception (" + Ex.GetType().Name + ") Populating TTK_FW_MIGRIssues Shapes: " + Ex.ToString(), "Migration");
         }
      }

      /// <summary>
      /// Builds every temp table the road migration writes to; existing ones are dropped first so a
      /// repeat in the same session starts empty.
      /// </summary>
      void MigrateRoadSegments_SetupTempTables()
      {
         try
         {
            string sSql;

            //Road_Segment
            var RoadTables = new List<string>() { "ROAD_Segment", "ROAD_AADT", "ROAD_Alias", "ROAD_CurbGutter", "ROAD_GenericFields", "ROAD_Restriction", "ROAD_Shoulder",
            "ROAD_SurfaceDesign", "ROAD_Traffic", "ROAD_SegmentCustomFields" };

            // For each listed table, dbo.UTIL_ListFieldDefinitions returns its column definitions
            // as text in @ReturnLine, and #NewFW_<table> is created with exactly those columns.
            foreach (string tbl in RoadTables)
            {
               List<IDbDataParameter> parms = new List<IDbDataParameter>();
               SqlParameter prm = new SqlParameter("@ReturnLine", SqlDbType.VarChar, 1280);
               prm.Direction = ParameterDirection.Output;
               parms.Add(prm);
               DAL.Procs.ExecuteNonQueryWithOutput(_Transaction, "dbo.UTIL_ListFieldDefinitions", parms, "@Table_Name", tbl);

               string sFieldList = prm.Value.ToString();
               // The temp table name is built the same way as in the CREATE below, so the drop
               // targets the table about to be recreated.
               DropTempTable(string.Format("#NewFW_{0}", tbl));
               DAL.Inline.ExecuteNonQuery(_Transaction, string.Format("CREATE TABLE [#NewFW_{0}] ({1})", tbl, sFieldList));
            }

            //ROAD_AliasPR - this one is different, don't need IDs
            var parms2 = new List<IDbDataParameter>();
            SqlParameter prm2 = new SqlParameter("@ReturnLine", SqlDbType.VarChar, 1280);
            prm2.Direction = ParameterDirection.Output;
            parms2.Add(prm2);
            DAL.Procs.ExecuteNonQueryWithOutput(_Transaction, "dbo.UTIL_ListFieldDefinitions", parms2, "@Table_Name", "ROAD_AliasPR");

            DropTempTable("#NewFW_AliasPR");
            DAL.Inline.ExecuteNonQuery(_Transaction, string.Format("CREATE TABLE [#NewFW_AliasPR] ({0})", prm2.Value.ToString()));

            DropTempTable("#NewFW_MappedSegments");
            // The o-prefixed columns hold old PR and milepoints and the n-prefixed ones hold new
            // values; -1 defaults mark values not yet assigned. decimal(6,3) limits milepoints to
            // three decimals, up to 999.999. The indexes serve the PR and milepoint range joins in
            // the later updates.
            sSql = @"CREATE TABLE #NewFW_MappedSegments (ID int NOT NULL IDENTITY(1,1), oID int NULL, oPRNo int NOT NULL, NewPRNo int DEFAULT(-1), 
   nBPRNO int DEFAULT(-1), nEPRNO int DEFAULT(-1), OldFWSegID int NULL, NewFWSegID int DEFAULT(-1), nBFWSeg int DEFAULT(-1), 
   nEFWSeg int DEFAULT(-1), oBMP decimal(6,3) NOT NULL, oEMP decimal(6,3) NOT NULL, nBMP decimal(6, 3) DEFAULT(-1), nEMP decimal(6, 3) DEFAULT(-1));
CREATE INDEX ix_tmpMappedSegs_oPR ON #NewFW_MappedSegments (oPRNo);
CREATE INDEX ix_tmpMappedSegs_oPRMp ON #NewFW_MappedSegments (oPRNo, oBMP, oEMP);
CREATE INDEX ix_tmpMappedSegs_nPR ON #NewFW_MappedSegments (nBPRNo);
CREATE INDEX ix_tmpMappedSegs_nPRMp ON #NewFW_MappedSegments (nBPRNo, nBMP, nEMP);";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            DropTempTable("#NewFW_ROAD_History");
            // History, rating, maintenance, ADT and IBR temp tables each get their own identity ID
            // and link to segments through SegmentID.
            sSql = "CREATE TABLE #NewFW_ROAD_History (ID int IDENTITY(1,1) NOT NULL, SegmentID int NOT NULL, RSMDate smalldatetime NOT NULL, " +
 " SurfaceSubType smallint NOT NULL, Rating smallint NOT NULL, Treatment smallint NOT NULL DEFAULT (0), EditedBy varchar(50) NOT NULL, Purpose tinyint NOT NULL, " +
 "IncludeInCurve bit NOT NULL, Memo varchar(max), ProjectID int NULL, RegionCrew varchar(50) NULL, JALLETECCrew varchar(50) NULL)";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            DropTempTable("#NewFW_ROAD_OtherRatings");
            sSql = "CREATE TABLE #NewFW_ROAD_OtherRatings (ID int IDENTITY(1,1) NOT NULL, SegmentID int NOT NULL, RatingDate smalldatetime NOT NULL, " +
 "BaseRating tinyint NOT NULL, DrainRating tinyint NOT NULL, RideRating tinyint NOT NULL)";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            DropTempTable("#NewFW_ROAD_ScheduledMaintenance");
            sSql = "CREATE TABLE #NewFW_ROAD_ScheduledMaintenance (ID int IDENTITY(1,1) NOT NULL, SegmentID int NOT NULL, ScheduledDate smalldatetime NOT NULL, " +
 "SurfaceSubType smallint NOT NULL, Treatment smallint NOT NULL DEFAULT (0), ProjectID int NULL, Memo varchar(max))";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            DropTempTable("#NewFW_ROAD_ADT");
            sSql = "CREATE TABLE #NewFW_ROAD_ADT (ID int IDENTITY(1,1) NOT NULL, SegmentID int NOT NULL, ADT int NOT NULL, " +
 " ADT_Date smalldatetime NOT NULL, Actual bit NOT NULL)";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            DropTempTable("#NewFW_ROAD_IBR");
            sSql = "CREATE TABLE #NewFW_ROAD_IBR (ID int IDENTITY(1,1) NOT NULL, SegmentID int NOT NULL, RatingDate smalldatetime NOT NULL, " +
 "WidthRating tinyint NOT NULL, DrainageRating tinyint NOT NULL, StructureRating tinyint NOT NULL, EditedBy varchar(50) NOT NULL, Memo varchar(max), " +
 "RegionCrew varchar(50) NULL, JALLETECCrew varchar(50) NULL)";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            DropTempTable("#NewFW_ROAD_IBR_Presets");
            sSql = "CREATE TABLE #NewFW_ROAD_IBR_Presets (ID int IDENTITY(1,1) NOT NULL, SegmentID int NOT NULL, RatingDate smalldatetime NOT NULL, " +
 "StructureRating tinyint NOT NULL, EditedBy varchar(50) NOT NULL)";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

         }
         catch (Exception Ex)
         {
            throw new CoreException("An exception was thrown setting up temp tables for Road migration.", Ex);
         }
      }

      /// <summary>
      /// Split the segment on boundary and NAC milepoints in the new outer road
      /// </summary>
      void MigrateRoadSegments_SplitSegments()
      {
         string sTask = "Splitting segments";
         try
         {
            string sSql;

            // Split points are the distinct begin milepoints of migration ranges, limited to old
            // PRs that have mapped segments, sorted by PR and milepoint.
            sSql = "SELECT DISTINCT migr.opr, migr.obmp as mp FROM #newFW_Migr migr " +
               "INNER JOIN #NewFW_MappedSegments ON migr.opr=#NewFW_MappedSegments.oPRNo ORDER BY migr.opr, mp";
            var bFound = false;

            // Both tables are held in memory; splits are made on dtSegments and written back in
            // one adapter update at the end.
            using (DataTable dtSplitPts = DAL.Inline.GetDataTable(_Transaction, sSql))
            {
               sSql = "SELECT * FROM #NewFW_MappedSegments ORDER BY oPRNo, oBMP";
               using (DataTable dtSegments = DAL.Inline.GetDataTable(_Transaction, sSql))
               {
                  int i = 0, RowCount = dtSplitPts.Rows.Count;
                  int iCurrPct = 0;
                  // With no split points there is nothing to do, and the status line is never set.
                  if (RowCount == 0) return; //Work done!!

                  _StatusForm.SetSubStatus(sTask);
                  foreach (DataRow row in dtSplitPts.Rows)
                  {
                     i++;
                     int iPR = (int)row["opr"];
                     decimal decMP = (decimal)row["mp"];
                     // Finds segments on the PR that strictly contain the point. InvariantCulture
                     // keeps the decimal separator valid in the filter. Example: a segment from
                     // 1.000 to 3.500 split at 2.000 keeps 1.000–2.000, and a new row 2.000–3.500
                     // is added with the same oid and OldFWSegID. Because points ascend, a later
                     // point at 3.000 matches that added row and splits it again.
                     foreach (DataRow row2 in dtSegments.Select(string.Format(CultureInfo.InvariantCulture, "oPRNo={0} AND oBMP<{1} AND oEMP>{1}", iPR, decMP)))
                     {
                        DataRow row2b = dtSegments.NewRow();
                        row2b["oid"] = row2["oid"];
                        row2b["oPRNo"] = iPR;
                        row2b["obmp"] = decMP;
                        row2b["oemp"] = row2["oEMP"];
                        row2b["OldFWSegID"] = row2["OldFWSegID"];
                        dtSegments.Rows.Add(row2b);
                        row2["oEMP"] = decMP;
                        // Percent is based on the split-point index and is refreshed only when a
                        // split happens. Example: point 50 of 200 gives 25.
                        int iNewPct = (i * 100) / RowCount;
                        if (iNewPct != iCurrPct)
                        {
                           iCurrPct = iNewPct;
                           _StatusForm.UpdateProgress(iCurrPct);
                        }
                        bFound = true;
                     }
                  }
                  if (bFound)
                  {
                     // The adapter sends modified rows through UpdateCommand, which changes only
                     // oEMP, and added rows through InsertCommand. The insert omits ID and the
                     // n-columns, so SQL assigns the identity and the -1 defaults.
                     using (var da = new SqlDataAdapter())
                     {
                        da.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                        da.UpdateCommand.CommandText = "UPDATE #NewFW_MappedSegments SET oEMP=@mp WHERE ID=@ID";
                        da.UpdateCommand.Parameters.Add("@mp", SqlDbType.Decimal).SourceColumn = "oEMP";
                        da.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";
                        da.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                        da.InsertCommand.CommandText = "INSERT INTO #NewFW_MappedSegments (oid, oPRNo, obmp, oemp, OldFWSegID) SELECT @oid, @prno, @bmp, @emp, @OldFWSegID";
                        da.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                        da.InsertCommand.Parameters.Add("@prno", SqlDbType.Int).SourceColumn = "oPRNo";
                        da.InsertCommand.Parameters.Add("@bmp", SqlDbType.Decimal).SourceColumn = "oBmp";
                        da.InsertCommand.Parameters.Add("@emp", SqlDbType.Decimal).SourceColumn = "oEmp";
                        da.InsertCommand.Parameters.Add("@OldFWSegID", SqlDbType.Int).SourceColumn = "OldFWSegID";
                        da.InsertCommand.Transaction = _Transaction;

                        // Issues one statement per changed or added row.
                        da.Update(dtSegments);
                     }
                     _StatusForm.UpdateProgress(0);
                  }
               }
            }


         }
         catch (Exception Ex)
         {
            throw new CoreException("An exception was thrown " + sTask + ".", Ex);
         }
      }

      /// <summary>
      /// In the new roads, set up the milepoint of the new segments
      /// </summary>
      void MigrateRoadSegments_MigrateMilepoints()
      {
         // Converts each mapped row's old begin and end into new PR numbers and milepoints, then
         // attaches the new FW segment IDs. The passes run in order, and the later ones act only
         // on rows that an earlier pass left at 0.
         string sTask = "Migrating milepoints";
         _StatusForm.SetSubStatus(sTask);

         try
         {
            string sSql;

            // Forward ranges are mapped by linear interpolation. The begin matches a range as
            // [obmp, oemp) and the end as (obmp, oemp], so a boundary point uses the range it lies
            // within. Example: old 2.000–4.000 mapped to new 10.000–11.000 turns obmp 3.000 into
            // 10 + (1/2)*1 = 10.500.
            sSql = @"UPDATE #NewFW_MappedSegments SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp) as numeric (6,3)) FROM " +
               " #NewFW_MappedSegments t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE " +
               " m.revers <> 1;" + Environment.NewLine +
               "   UPDATE #NewFW_MappedSegments SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM " +
               " #NewFW_MappedSegments t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE " +
               " m2.revers <> 1;";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // Acts on migration rows with opr 0, matching the segment's own PR against the new
            // range. The ratio times the same span cancels, so the new milepoint equals the old
            // one. Example: obmp 5.250 in new range 5.000–6.000 stays 5.250. Only rows whose PR is
            // still 0 are touched.
            sSql = @"UPDATE #NewFW_MappedSegments SET nbprno = m.npr, nbmp = CAST(m.nbmp + ((t.obmp - m.nbmp) / (m.nemp - m.nbmp)) * (m.nemp - m.nbmp) as numeric (6,3)) 
               FROM #NewFW_MappedSegments t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.npr AND t.obmp >= m.nbmp AND t.obmp < m.nemp
               WHERE  m.revers <> 1 AND nbprno=0 AND m.opr=0; 
                 UPDATE #NewFW_MappedSegments SET neprno = m2.npr, nemp = CAST(m2.nbmp + ((t.oemp - m2.nbmp) / (m2.nemp - m2.nbmp)) * (m2.nemp - m2.nbmp) as numeric (6,3))
               FROM  #NewFW_MappedSegments t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.npr AND t.oemp > m2.nbmp AND t.oemp <= m2.nemp
               WHERE  m2.revers <> 1 AND neprno=0 AND m2.opr=0; ";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // For rows still at 0 whose span covers whole new ranges on their PR, the begin
            // becomes the smallest covered nbmp and the end the largest covered nemp.
            sSql = @"UPDATE #NewFW_MappedSegments set nBPRNO=g.npr, nBMP=g.minbmp
	            FROM #NewFW_MappedSegments l inner join (
                  SELECT t.ID, m.npr, min(m.nbmp) as minbmp FROM #NewFW_Migr m
                     INNER JOIN #NewFW_MappedSegments t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp
                  WHERE m.revers <> 1 AND t.nbprno=0 AND m.opr=0 
                  GROUP BY t.ID, m.npr
                  ) g ON l.ID=g.ID; 

               UPDATE #NewFW_MappedSegments set nEPRNO=g.npr, nEMP=g.maxemp
	            FROM #NewFW_MappedSegments l inner join (
                  SELECT t.ID, m.npr, max(m.nemp) as maxemp FROM #NewFW_Migr m
                     INNER JOIN #NewFW_MappedSegments t ON t.oPRNo = m.npr AND t.obmp <= m.nbmp AND t.oemp >= m.nemp
                  WHERE m.revers <> 1 AND t.neprno=0 AND m.opr=0 
                  GROUP BY t.ID, m.npr
                  ) g ON l.ID=g.ID; ";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // Reversed ranges swap ends: the old begin sets the new end, measured back from
            // m.nemp, and the old end sets the new begin. Example: old 2.000–4.000 reversed onto
            // 10.000–11.000 turns segment 3.000–4.000 into 10.000–10.500.
            sSql = @"UPDATE #NewFW_MappedSegments SET neprno = m.npr,nemp = CAST(m.nemp - ((t.obmp - m.obmp) / (m.oemp - m.obmp)) * (m.nemp - m.nbmp)as numeric (6,3)) FROM " +
               " #NewFW_MappedSegments t INNER JOIN  #NewFW_Migr m ON t.oPRNo = m.opr AND t.obmp >= m.obmp AND t.obmp < m.oemp WHERE " +
               " m.revers = 1; " + Environment.NewLine +
               "   UPDATE #NewFW_MappedSegments SET nbprno = m2.npr, nbmp = CAST(m2.nemp - ((t.oemp - m2.obmp) / (m2.oemp - m2.obmp)) * (m2.nemp - m2.nbmp) as numeric (6,3)) FROM " +
               " #NewFW_MappedSegments t INNER JOIN  #NewFW_Migr m2 ON t.oPRNo = m2.opr AND t.oemp > m2.obmp AND t.oemp <= m2.oemp WHERE " +
               " m2.revers = 1;";


            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // The begin milepoint finds its FW segment by [BMP, EMP) and the end by (BMP, EMP], so
            // an end point lying on a boundary takes the segment that ends there.
            sSql = "UPDATE #NewFW_MappedSegments SET #NewFW_MappedSegments.nBFWSeg = #NewFW_FW_FWSegMst.ID FROM " +
               "#NewFW_MappedSegments INNER JOIN #NewFW_FW_FWSegMst ON #NewFW_MappedSegments.nBPRNo = #NewFW_FW_FWSegMst.PRNo AND " +
               "#NewFW_MappedSegments.nBMP >= #NewFW_FW_FWSegMst.BMP AND #NewFW_MappedSegments.nBMP < #NewFW_FW_FWSegMst.EMP;" + Environment.NewLine +
               "   UPDATE #NewFW_MappedSegments SET #NewFW_MappedSegments.nEFWSeg = #NewFW_FW_FWSegMst.ID FROM " +
               "#NewFW_MappedSegments INNER JOIN #NewFW_FW_FWSegMst ON #NewFW_MappedSegments.nEPRNo = #NewFW_FW_FWSegMst.PRNo AND " +
               "#NewFW_MappedSegments.nEMP > #NewFW_FW_FWSegMst.BMP AND #NewFW_MappedSegments.nEMP <= #NewFW_FW_FWSegMst.EMP;";

            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

            // Removes zero-length or inverted results, but only when both FW segment lookups
            // succeeded; rows still at -1 or 0 are kept.
            sSql = @"DELETE #NewFW_MappedSegments FROM #NewFW_MappedSegments WHERE nBMP >= nEMP and nEFWSeg > 0 and nBFWSeg > 0";
            DAL.Inline.ExecuteNonQuery(_Transaction, sSql);

         }
         catch (Exception Ex)
         {
            // Same wrapping as the other steps, so the caller sees which sub-task failed.
            throw new CoreException("An exception was thrown " + sTask + ".", Ex);
         }


      }
      #endregion
   }
}
