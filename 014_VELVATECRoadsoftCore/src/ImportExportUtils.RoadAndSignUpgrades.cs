using System;
using System.Data.SqlClient;

using DALRINOR.Common.DB.PCL;

using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
   /// <summary>
   /// This class contains the public methods used to migrate the import data to be compatible with the current version
   /// </summary>
   public static partial class ImportExportUtils
   {
      /// <summary>
      /// Create temp tables Needed for migrating data from older versions.
      /// </summary>
      private static void UpgradeDrivewayData(SqlTransaction trans)
      {
         // Each block checks first whether its change already exists in the temp tables. This lets
         // the method run more than once in the same session without failing.
         try
         {
            string sql = String.Empty;

            //lookup table change...
            if (!SharedUtils.TempTableExists(trans, "#IMP_zlkDW_SurfaceType"))
            {
               //You need to exec this first since they will be used below when selecting into a temp table. 
               //The tempdb is used for the #TempTablename when using the dal. 
               sql = "CREATE TABLE #IMP_zlkDW_SurfaceType (Code smallint NOT NULL, Description varchar(50) NOT NULL, Abbreviation varchar(50) NOT NULL)";
               // The temp table is created explicitly before it is filled. Later statements in the
               // same transaction can then refer to it under this name.
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               // This copies the current database's lookup into the import session. SELECT *
               // depends on the dbo table having exactly these three columns in this order.
               sql = "INSERT INTO #IMP_zlkDW_SurfaceType SELECT * FROM dbo.zlkDW_SurfaceType";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            //New table (JumperTable)
            if (!SharedUtils.TempTableExists(trans, "#IMP_DrivewayCustomFields"))
            {
               //You need to exec this first since they will be used below when selecting into a temp table. 
               //The tempdb is used for the #TempTablename when using the dal.
               sql = "CREATE TABLE [dbo].[#IMP_DrivewayCustomFields]([ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               // Every imported driveway gets one link row with an empty Guid. Later steps can
               // then fill the Guid without having to insert rows. An empty #IMP_Driveway produces
               // an empty link table.
               sql = "INSERT INTO [dbo].[#IMP_DrivewayCustomFields] (ID, [Guid]) SELECT ID, '' FROM #IMP_Driveway ";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
         }
         catch (Exception exc)
         {
            // Any failure is only shown to the user and not rethrown. The caller goes on with the
            // transaction, and earlier statements in this method stay applied.
            DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
         }
      }      

      #region GRAIL

      /// <summary>
      /// Create temp tables Needed for migrating data from older versions.
      /// </summary>
      private static void UpgradeGuardrailData(SqlTransaction trans)
      {
         try
         {
            string sql;

            //New table (JumperTable)
            if (!SharedUtils.TempTableExists(trans, "#IMP_GrailCustomFields"))
            {
               //You need to exec this first since they will be used below when selecting into a temp table. The tempdb is used for the #TempTablename when using the dal.
               sql = @"CREATE TABLE [dbo].[#IMP_GrailCustomFields] (
	                  [ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               // Each guardrail gets one link row with an empty Guid. If #IMP_GRAIL is missing,
               // this insert fails and the error is reported.
               sql = @"INSERT INTO [dbo].[#IMP_GrailCustomFields] (ID, [Guid])
                        SELECT ID, '' FROM #IMP_GRAIL";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            // The renamed OldClearance column marks that this step has already run. That makes a
            // second call skip it, where it would otherwise fail renaming a column that no longer
            // exists.
            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_GRAIL", "OldClearance"))
            {
               // Both old columns are renamed before new columns with the same names are added, so
               // the old values stay readable as OldClearance and OldPostSpace. The new columns
               // start at 0 with unit 0. Renaming a temp table column has to go through tempdb's
               // sp_rename.
               sql = @"EXEC tempdb.sys.sp_rename '#IMP_GRAIL.Clearance', 'OldClearance', 'COLUMN';
EXEC tempdb.sys.sp_rename '#IMP_GRAIL.PostSpace', 'OldPostSpace', 'COLUMN';";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = @"ALTER TABLE #IMP_GRAIL
	ADD [Clearance] DECIMAL(6, 2) NOT NULL DEFAULT 0;

ALTER TABLE #IMP_GRAIL
	ADD [ClearanceUnit] INT NOT NULL DEFAULT 0;

ALTER TABLE #IMP_GRAIL
	ADD [PostSpace] DECIMAL(6, 2) NOT NULL DEFAULT 0;

ALTER TABLE #IMP_GRAIL
	ADD [PostSpaceUnit] INT NOT NULL DEFAULT 0;";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
         }
         catch (Exception exc)
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
         }
      }
      #endregion

      #region PMARK

      /// <summary>
      /// Create temp tables Needed for migrating data from older versions.
      /// </summary>
      private static void UpgradePavementMarkingPointData(SqlTransaction trans)
      {
         try
         {
            //New table (JumperTable)
            if (!SharedUtils.TempTableExists(trans, "#IMP_PMARK_PointCustomFields"))
            {
               //You need to exec this first since they will be used below when selecting into a temp table. The tempdb is used for the #TempTablename when using the dal.
               string sql = @"CREATE TABLE [dbo].[#IMP_PMARK_PointCustomFields] (
	                  [ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               // Each pavement marking point gets one link row with an empty Guid.
               sql = @"INSERT INTO [dbo].[#IMP_PMARK_PointCustomFields] (ID, [Guid])
                        SELECT ID, '' FROM #IMP_PMARK_Point";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
         }
         catch (Exception exc)
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
         }
      }
      #endregion

      #region ROAD
      /// <summary>
      /// Adds the columns missing from older import road and project schemas
      /// </summary>
      private static void UpgradeRoadData(SqlTransaction trans, string databaseVersion)
      {
         try
         {
            // This throws if databaseVersion is null or not in dotted numeric form. The catch
            // below then reports the error, and none of the road upgrades run.
            Version dbVersion = new Version(databaseVersion);
            //any upgrades for import db version 7.10.1 skip this, add it early so that you can skip expected version upgrades
            if (dbVersion < new Version("7.10.1"))
            {
               // A temp table's name in tempdb carries a padded suffix, so LIKE with a trailing %
               // is needed to find it. IF NOT EXISTS keeps a repeated call from adding the column
               // twice.
               string sql = @"IF NOT EXISTS (SELECT * FROM tempdb.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME LIKE '#IMP_ROAD_zlk_Treatment%' AND COLUMN_NAME='RALLANEXLifeExpectancy')
               ALTER TABLE #IMP_ROAD_zlk_Treatment ADD RALLANEXLifeExpectancy tinyint NULL CONSTRAINT Default_RALLANEXLifeExpectancy DEFAULT 0 WITH VALUES;";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
            //any upgrades for import db version 7.10.2 skip this, add it early so that you can skip expected version upgrades
            if (dbVersion < new Version("7.10.2"))
            {
               // The ROAD upgrade must have run first, because the next statement reads
               // #IMP_ROAD_zlk_Treatment. That table gets no Reset column here, so it must already
               // have one.
               string sql = @"IF NOT EXISTS (SELECT * FROM tempdb.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME LIKE '#IMP_PROJECT%' AND COLUMN_NAME='Rating')
                ALTER TABLE #IMP_PROJECT ADD Rating tinyint NULL CONSTRAINT Default_ResetRating DEFAULT 0 WITH VALUES ";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               //get the rating for proposed
               sql = @"UPDATE p SET p.Rating = t.Reset
                FROM #IMP_PROJECT p 
                   INNER JOIN #IMP_ROAD_zlk_Treatment t ON p.ActivityID=t.ActivityID
                WHERE p.Status <> 4

                UPDATE p SET p.Rating = H.Rating
                FROM #IMP_PROJECT p 
                   INNER JOIN #IMP_ROAD_History H ON h.ProjectID=p.ID
                WHERE p.Status = 4 ";

               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               //set the user inv id
               sql = @"IF NOT EXISTS (SELECT * FROM tempdb.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME LIKE '#IMP_ROAD_Segment%' AND COLUMN_NAME='UserInvID')
                ALTER TABLE #IMP_ROAD_Segment ADD UserInvID varchar(100) NULL CONSTRAINT Default_UserInvID DEFAULT '' WITH VALUES ";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            //any upgrades for import db version 7.10.4 skip this, add it early so that you can skip expected version upgrades
            if (dbVersion < new Version("7.10.4"))
            {
               string sql = @"IF NOT EXISTS (SELECT * FROM tempdb.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME LIKE '#IMP_ROAD_AADT%' AND COLUMN_NAME='Source')
               ALTER TABLE #IMP_ROAD_AADT ADD Source varchar(50) NULL CONSTRAINT Default_AADTSourceRoad DEFAULT '' WITH VALUES ";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_Segment", "AccessControl"))
            {
               // The new columns are nullable. Imported segments with no overlapping current
               // segment keep NULL.
               string sql = @"ALTER TABLE #IMP_ROAD_Segment ADD AccessControl INTEGER;
               ALTER TABLE #IMP_ROAD_Segment ADD DividedDirection INTEGER;
               ALTER TABLE #IMP_ROAD_Segment ADD MedianType INTEGER;";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               // Each segment takes its value from any current ROAD_Segment row on the same PRNo
               // that starts inside it, shares its BMP or EMP, or spans it entirely. Because AND
               // binds tighter than OR, the two AND pairs are separate alternatives. When several
               // rows match, SQL Server picks one of them without a fixed order.
               sql = @"UPDATE #IMP_ROAD_Segment SET #IMP_ROAD_Segment.AccessControl=ROAD_Segment.AccessControl, #IMP_ROAD_Segment.DividedDirection=ROAD_Segment.DividedDirection,
                   #IMP_ROAD_Segment.MedianType=ROAD_Segment.MedianType
                FROM ROAD_Segment
                INNER JOIN #IMP_ROAD_Segment ON ROAD_Segment.PRNo = #IMP_ROAD_Segment.PRNo 
                WHERE (ROAD_Segment.Bmp > #IMP_ROAD_Segment.BMP) AND (ROAD_Segment.Bmp < #IMP_ROAD_Segment.EMP)
                   OR(ROAD_Segment.Bmp = #IMP_ROAD_Segment.BMP)
                   OR(ROAD_Segment.Emp = #IMP_ROAD_Segment.EMP)
                   OR(ROAD_Segment.Bmp < #IMP_ROAD_Segment.BMP) AND (ROAD_Segment.Emp > #IMP_ROAD_Segment.EMP) ";

               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_Segment", "ThruLanes"))
            {
               string sql = @"ALTER TABLE #IMP_ROAD_Segment ADD ThruLanes TINYINT;";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               
               //now apply values from import database where available
               sql = @"UPDATE #IMP_ROAD_Segment SET #IMP_ROAD_Segment.ThruLanes=ROAD_Segment.ThruLanes
                FROM ROAD_Segment
                INNER JOIN #IMP_ROAD_Segment ON ROAD_Segment.PRNo = #IMP_ROAD_Segment.PRNo 
                WHERE (ROAD_Segment.Bmp > #IMP_ROAD_Segment.BMP) AND (ROAD_Segment.Bmp < #IMP_ROAD_Segment.EMP)
                   OR(ROAD_Segment.Bmp = #IMP_ROAD_Segment.BMP)
                   OR(ROAD_Segment.Emp = #IMP_ROAD_Segment.EMP)
                   OR(ROAD_Segment.Bmp < #IMP_ROAD_Segment.BMP) AND (ROAD_Segment.Emp > #IMP_ROAD_Segment.EMP) ";
               
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_PROJECT", "IsReactionary"))
            {
               // The NOT NULL DEFAULT already fills existing rows with 0. The UPDATE sets them to
               // 0 a second time.
               string sql = @"ALTER TABLE #IMP_PROJECT ADD IsReactionary bit NOT NULL DEFAULT (0);
               ALTER TABLE #IMP_PROJECT ADD HasWarranty bit NOT NULL DEFAULT (0); ";
               
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = @"UPDATE p SET p.IsReactionary = 0, p.HasWarranty = 0 FROM #IMP_PROJECT p ";

               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_Segment", "GovOwner"))
            {
               string sql = @"ALTER TABLE #IMP_ROAD_Segment ADD GovOwner TINYINT";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = @"UPDATE impSeg SET impSeg.GovOwner=seg.GovOwner
                FROM dbo.ROAD_Segment seg
                INNER JOIN #IMP_ROAD_Segment impSeg ON seg.PRNo = impSeg.PRNo 
                WHERE (seg.Bmp > impSeg.BMP) AND (seg.Bmp < impSeg.EMP)
                   OR(seg.Bmp = impSeg.BMP)
                   OR(seg.Emp = impSeg.EMP)
                   OR(seg.Bmp < impSeg.BMP) AND (seg.Emp > impSeg.EMP) ";

               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_Segment", "MIRESurfaceType"))
            {
               string sql = @"ALTER TABLE #IMP_ROAD_Segment ADD MIRESurfaceType TINYINT";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = @"UPDATE impSeg SET impSeg.MIRESurfaceType=seg.MIRESurfaceType
                FROM dbo.ROAD_Segment seg
                INNER JOIN #IMP_ROAD_Segment impSeg ON seg.PRNo = impSeg.PRNo 
                WHERE (seg.Bmp > impSeg.BMP) AND (seg.Bmp < impSeg.EMP)
                   OR(seg.Bmp = impSeg.BMP)
                   OR(seg.Emp = impSeg.EMP)
                   OR(seg.Bmp < impSeg.BMP) AND (seg.Emp > impSeg.EMP) ";

               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_zlk_SurfaceSubType", "MIRESurfaceType"))
            {
               string sql = @"ALTER TABLE #IMP_ROAD_zlk_SurfaceSubType ADD MIRESurfaceType TINYINT";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               // Composite (Code 36) is left out of the Asphalt/Sealcoat step and set to 7
               // afterwards. Whatever surface type row 36 sits under, it ends as 7. Subtypes
               // outside the listed SurfTypeIDs keep a NULL MIRESurfaceType.
               sql = @"-- Set Earth/Gravel to Unpaved
UPDATE #IMP_ROAD_zlk_SurfaceSubType SET MIRESurfaceType=1
WHERE SurfTypeID IN (32,33);
-- Set Asphalt (not Composite) and Sealcoat to Bituminous
UPDATE #IMP_ROAD_zlk_SurfaceSubType SET MIRESurfaceType=2
WHERE Code!=36 AND SurfTypeID IN (34,35)
-- Set Concrete to JPCP - Jointed Plain Concrete
UPDATE #IMP_ROAD_zlk_SurfaceSubType SET MIRESurfaceType=3
WHERE SurfTypeID=37;
 -- Set Composite to AC Overlay over Existing Jointed Concrete
UPDATE #IMP_ROAD_zlk_SurfaceSubType SET MIRESurfaceType=7
WHERE Code=36;
-- Set Brick to Other
UPDATE #IMP_ROAD_zlk_SurfaceSubType SET MIRESurfaceType=12
WHERE SurfTypeID=38;";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
            // CurveFit is added as NULL for every row, and no value is copied over from the
            // current database.
            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_Segment", "CurveFit"))
            {
               string sql = @"ALTER TABLE [dbo].[#IMP_ROAD_Segment] ADD CurveFit SMALLINT";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_ROAD_Segment", "PriorityScore"))
            {
               // WITH VALUES makes existing rows take the default of 0 rather than NULL.
               // PriorityScore starts at 0 and is not marked manual.
               string sql = @"ALTER TABLE [dbo].[#IMP_ROAD_Segment] ADD PriorityScore SMALLINT NOT NULL CONSTRAINT Default_SetPriorityScore DEFAULT 0 WITH VALUES ;
                              ALTER TABLE [dbo].[#IMP_ROAD_Segment] ADD PriorityManual BIT NOT NULL CONSTRAINT Default_SetPriorityManual DEFAULT 0 WITH VALUES ;";
               
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_PROJECT", "JobNetID"))
            {
               // Existing projects get an empty JobNetID, so the NOT NULL rule holds for rows
               // already imported.
               string sql = @"ALTER TABLE #IMP_PROJECT ADD JobNetID varchar(100) NOT NULL CONSTRAINT Default_SetJobNetID DEFAULT '' WITH VALUES ";

               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
         }
         catch (Exception exc)
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
         }
      }
      #endregion

      #region TCOUNT

      /// <summary>
      /// Adds the columns needed for migrating traffic count data from older versions.
      /// </summary>
      private static void UpgradeTrafficCountData(SqlTransaction trans, string databaseVersion)
      {
         try
         {
            // Throws if databaseVersion cannot be parsed as a version. The catch then reports the
            // error and the column is not added.
            Version dbVersion = new Version(databaseVersion);
            //any upgrades for import db version 7.10.4 skip this, add it early so that you can skip expected version upgrades
            if (dbVersion < new Version("7.10.4"))
            {
               // The constraint name differs from the one used for #IMP_ROAD_AADT. Two constraints
               // in one session cannot share a name.
               string sql = @"IF NOT EXISTS (SELECT * FROM tempdb.INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME LIKE '#IMP_TCOUNT_StationAADT%' AND COLUMN_NAME='Source')
               ALTER TABLE #IMP_TCOUNT_StationAADT ADD Source varchar(50) NULL CONSTRAINT Default_AADTSourceTrafficCount DEFAULT '' WITH VALUES ";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
         }
         catch (Exception exc)
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
         }
      }

      #endregion

      #region SIGN

      /// <summary>
      /// Create temp tables Needed for migrating data from older versions.
      /// </summary>
      private static void UpgradeSignData(SqlTransaction trans)
      {
         try
         {
            string sql;

            // The column is NOT NULL with a default, so existing signs get Ordering 0.
            if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_SIGN", "Ordering"))
            {
               sql = "ALTER TABLE #IMP_SIGN ADD Ordering INT NOT NULL DEFAULT (0);";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = "UPDATE p SET p.Ordering = 0 FROM #IMP_SIGN p ";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }
            //New table (JumperTable)
            if (!SharedUtils.TempTableExists(trans, "#IMP_SIGNCustomFields"))
            {
               //You need to exec this first since they will be used below when selecting into a temp table. The tempdb is used for the #TempTablename when using the dal.
               sql = @"CREATE TABLE [dbo].[#IMP_SIGNCustomFields] (
	                  [ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               // Each imported sign gets one link row with an empty Guid, which is filled in
               // later.
               sql = @"INSERT INTO [dbo].[#IMP_SIGNCustomFields] (ID, [Guid])
                        SELECT ID, '' FROM #IMP_SIGN";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            //New table (JumperTable)
            if (!SharedUtils.TempTableExists(trans, "#IMP_SIGN_SupportCustomFields"))
            {
               //You need to exec this first since they will be used below when selecting into a temp table. The tempdb is used for the #TempTablename when using the dal.
               sql = @"CREATE TABLE [dbo].[#IMP_SIGN_SupportCustomFields] (
	                  [ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
               // Supports get their own link table, keyed by the support ID, separate from the
               // sign link table.
               sql = @"INSERT INTO [dbo].[#IMP_SIGN_SupportCustomFields] (ID, [Guid])
                        SELECT ID, '' FROM #IMP_SIGN_Support";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            // Every existing sign gets an empty TCONumber, so it satisfies NOT NULL.
            if (!SharedUtils.TempTableColumnsExists(trans,"#IMP_SIGN", "TCONumber"))
            {
               sql = "ALTER TABLE #IMP_SIGN ADD TCONumber varchar(50) NOT NULL DEFAULT ('');";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = "UPDATE #IMP_SIGN SET TCONumber=''";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

            // The sign definition lookup gets the same TCONumber column as #IMP_SIGN, defaulting
            // to empty.
            if (!SharedUtils.TempTableColumnsExists(trans,"#IMP_SIGN_SIGNDef", "TCONumber"))
            {
               sql = "ALTER TABLE #IMP_SIGN_SIGNDef ADD TCONumber varchar(50) NOT NULL DEFAULT ('');";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

               sql = "UPDATE #IMP_SIGN_SIGNDef SET TCONumber=''";
               DALUtils.Inline.ExecuteNonQuery(trans, sql, null);
            }

         }
         catch (Exception exc)
         {
            DALRINOR.Common.Utils.CommonUtils.DisplayException(exc);
         }
      }

      #endregion

   }
}
