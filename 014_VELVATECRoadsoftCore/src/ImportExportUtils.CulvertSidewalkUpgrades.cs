/*
 * Brings the culvert and sidewalk import temp tables (the #IMP_ tables) up to the current column
 * and table layout, working inside the SqlTransaction passed in. Each step first asks SharedUtils
 * whether the table or column already exists and changes the schema only when it is missing, so a
 * repeated run skips steps already applied. The culvert steps are grouped by version and run in
 * order, and some later steps read columns or lookup tables that must already be present. The
 * sidewalk steps run only for data older than 2018.5.0. Both methods catch any exception and pass
 * it to CommonUtils.DisplayException instead of rethrowing it.
 */
using System;
using System.Data.SqlClient;

using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared;
using SharedRoadsoftUtils = DALRINOR.Roadsoft.Shared.PCL.SharedRoadsoftUtils;
using DAL = DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class ImportExportUtils
    {
        /// <summary>
        /// Adds the culvert columns and tables that later schema versions need, in version order.
        /// Work done before a failure stays in the transaction, and the caller decides whether to
        /// commit or roll it back.
        /// </summary>
        private static void UpgradeCulvertData(SqlTransaction trans)
        {
            // Each region runs one after another. Any exception ends the whole method, so every
            // region after the failing one is skipped.
            try
            {
                #region 2013.3.1

                // Reused by most of the regions below for each SQL batch, because every batch is
                // built and run separately.
                string sql = string.Empty;
                // Only #IMP_Culvert is checked, but #IMP_CULV_Defaults gets the same column in
                // this block, so the two tables are expected to gain WidthUnit together.
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "WidthUnit"))
                {
                    DAL.Inline.ExecuteNonQuery(trans, "ALTER TABLE #IMP_Culvert ADD WidthUnit smallint");
                    DAL.Inline.ExecuteNonQuery(trans, "ALTER TABLE #IMP_CULV_Defaults ADD WidthUnit smallint");
                    // The UPDATE runs as a separate call after the ALTERs. SQL Server compiles a
                    // whole batch before running it, so a batch that names a column added earlier
                    // in the same batch fails with an invalid column error. Existing rows take
                    // their width unit from SizeUnit.
                    sql = @"UPDATE #IMP_Culvert SET WidthUnit=SizeUnit;
                       UPDATE #IMP_CULV_Defaults SET WidthUnit=SizeUnit;";
                    DAL.Inline.ExecuteNonQuery(trans, sql);
                }
                #endregion 2013.3.1

                // 2013.3.1 --> 2013.5.3
                #region 2013.5.3
                if (!SharedUtils.TempTableExists(trans, "#IMP_CulvertCustomFields"))
                {
                    // Guid is NOT NULL, so the INSERT that follows gives every row an empty string
                    // for it.
                    sql = @"CREATE TABLE [dbo].[#IMP_CulvertCustomFields](
	                  [ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
                    DAL.Inline.ExecuteNonQuery(trans, sql);
                    // Adds one row for each ID in #IMP_Culvert, so the custom field table has an
                    // entry for every imported culvert.
                    sql = @"INSERT INTO [dbo].[#IMP_CulvertCustomFields] (ID, [Guid])
                        SELECT ID, '' FROM #IMP_Culvert";
                    DAL.Inline.ExecuteNonQuery(trans, sql);
                }
                if (!SharedUtils.TempTableExists(trans, "#IMP_CULV_Inspection"))
                {
                    // SELECT INTO creates the temp table with the column names and types of
                    // dbo.CULV_Inspection. The WHERE clause copies only rows whose ID is -1.
                    sql = "SELECT * INTO #IMP_CULV_Inspection FROM dbo.CULV_Inspection WHERE ID=-1";
                    DAL.Inline.ExecuteNonQuery(trans, sql);
                }
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "UniqueID"))
                {
                    // The column is NOT NULL, so a default is needed for rows already in the
                    // table. WITH VALUES makes newid() give each existing culvert its own new
                    // GUID.
                    DAL.Inline.ExecuteNonQuery(trans, "ALTER TABLE #IMP_Culvert ADD UniqueID UniqueIdentifier NOT NULL DEFAULT newid() WITH VALUES;");
                }
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_CULV_Ratings", "Inspector"))
                {
                    // The column is nullable and has no default, so ratings already present get
                    // NULL for Inspector.
                    sql = "ALTER TABLE [dbo].[#IMP_CULV_Ratings] ADD Inspector varchar(max)";
                    DAL.Inline.ExecuteNonQuery(trans, sql);
                }
                #endregion 2013.5.3

                // 2013.5.3 --> 2013.5.7
                #region 2013.5.7
                if (SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "sSize"))
                {
                    // Only sSize is tested, but this batch drops nine columns. If any of the other
                    // eight is already gone, the batch fails and the catch block skips the rest of
                    // the method.
                    DAL.Inline.ExecuteNonQuery(trans, @"ALTER TABLE #IMP_Culvert DROP COLUMN sSize;
ALTER TABLE #IMP_Culvert DROP COLUMN sLength;
ALTER TABLE #IMP_Culvert DROP COLUMN sSpan;
ALTER TABLE #IMP_Culvert DROP COLUMN sRise;
ALTER TABLE #IMP_Culvert DROP COLUMN UpsInvElev;
ALTER TABLE #IMP_Culvert DROP COLUMN DnsInvElev;
ALTER TABLE #IMP_Culvert DROP COLUMN UpsRSfElev;
ALTER TABLE #IMP_Culvert DROP COLUMN DnsRSfElev;
ALTER TABLE #IMP_Culvert DROP COLUMN sDepthCovr;");
                }

                // MaterialType alone guards all fourteen new columns and the three mapping batches
                // below. The mappings therefore run only once, right after the columns are
                // created.
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "MaterialType"))
                {
                    // Adding a NOT NULL column with a default fills the rows already in the table
                    // with that default. So before the mapping runs, every culvert starts with 0
                    // for the shape and material codes, and NULL for the coordinates and the wall
                    // note.
                    DAL.Inline.ExecuteNonQuery(trans, "ALTER TABLE #IMP_Culvert ADD Latitude FLOAT NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD Longitude FLOAT NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD LatitudeEntrance FLOAT NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD LongitudeEntrance FLOAT NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD LatitudeExit FLOAT NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD LongitudeExit FLOAT NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD MaterialType tinyint NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD MaterialSubType smallint NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD SMMaterialType tinyint NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD SMMaterialSubType smallint NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD ShapeType tinyint NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD WallThickness decimal(5,1) NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD WallThicknessUnit smallint NOT NULL DEFAULT 0;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD WallThicknessNote varchar(500) NULL;");

                    // Turns each culvert's Shape code into a ShapeType through the description in
                    // #IMP_zlkCULV_Shape. The UPDATEs run in order, and a later match overwrites
                    // an earlier one. For example, "Multi-cell Box" first gets 2 from '%box%' and
                    // then 6. "Three-sided Box" gets 2 and then 11, and any description that
                    // contains the digit 3 also ends as 11. A row whose description matches no
                    // pattern keeps 0.
                    sql = @"-- Arch
UPDATE c SET c.ShapeType=1
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description = 'Arch'

-- Box
UPDATE c SET c.ShapeType=2
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%box%' OR t.Description like '%rectang%'

-- High-profile Arch
UPDATE c SET c.ShapeType=3
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%high%' AND t.Description like '%profile%' AND t.Description like '%arch%'

-- Horizontal Ellipse
UPDATE c SET c.ShapeType=4
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%horizontal%' AND t.Description like '%ellipse%'

-- Low-profile Arch
UPDATE c SET c.ShapeType=5
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%low%' AND t.Description like '%profile%' AND t.Description like '%arch%'

-- Multi-cell Box
UPDATE c SET c.ShapeType=6
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%multi%' AND t.Description like '%cell%' AND t.Description like '%box%'

-- Pear
UPDATE c SET c.ShapeType=7
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%pear%'

-- Pipe Arch
UPDATE c SET c.ShapeType=8
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%pipe%' AND t.Description LIKE '%arch%'

-- Round
UPDATE c SET c.ShapeType=9
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%round%' OR t.Description LIKE '%circular%'

-- Slab/Superstructure and Abutment
UPDATE c SET c.ShapeType=10
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%slab%' AND t.Description LIKE '%super%'

-- Three-sided
UPDATE c SET c.ShapeType=11
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%3%' OR t.Description LIKE '%three%'

-- Vertical Ellipse
UPDATE c SET c.ShapeType=12
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description LIKE '%vertical%' AND t.Description like '%ellipse%'

-- Other
UPDATE c SET c.ShapeType=13
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Shape t ON c.Shape=t.Code
WHERE t.Description = 'Other'";
                    // All of these UPDATEs read #IMP_zlkCULV_Shape, so that lookup table must
                    // already exist in the session. Without it the batch fails and control goes to
                    // the catch block.
                    DAL.Inline.ExecuteNonQuery(trans, sql);

                    // Turns the Type code into MaterialType through #IMP_zlkCULV_Type, and again
                    // the last matching UPDATE wins. "Galvanized steel CMP" gets 6. "Steel plate"
                    // gets 7 because it has no corrugated or CMP text. "Other concrete" gets 3
                    // first and then 9, because '%other%' is tested last. Unmatched descriptions
                    // stay at 0.
                    sql = @"-- Aluminum Corrugated Metal Pipe (CMP)
UPDATE c SET c.MaterialType=1
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%alum%' AND (t.Description LIKE '%corrugated%' OR t.Description LIKE '%CMP%');

-- Aluminum Plate
UPDATE c SET c.MaterialType=2
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%alum%' AND t.Description NOT LIKE '%corrugated%' AND t.Description NOT LIKE '%CMP%';

-- Concrete
UPDATE c SET c.MaterialType=3
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%concrete%';

-- Masonry
UPDATE c SET c.MaterialType=4
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%mason%';

-- Plastic
UPDATE c SET c.MaterialType=5
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%plastic%' OR t.Description LIKE '%SLCPP%' OR t.Description LIKE '%pvc%' OR t.Description LIKE '%hdpe%';

-- Steel Corrugated Metal Pipe (CMP)
UPDATE c SET c.MaterialType=6
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE (t.Description LIKE '%steel%' OR t.Description LIKE '%galv%') AND (t.Description LIKE '%corrugated%' OR t.Description LIKE '%CMP%');

-- Steel Plate
UPDATE c SET c.MaterialType=7
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%steel%' AND (t.Description LIKE '%plate%');

-- Timber
UPDATE c SET c.MaterialType=8
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%timber%' OR t.Description LIKE '%wood%';

-- Other
UPDATE c SET c.MaterialType=9
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.Type=t.Code
WHERE t.Description LIKE '%other%';";
                    // Text matching with LIKE follows the collation of the temp table columns, so
                    // whether the patterns ignore case depends on that collation.
                    DAL.Inline.ExecuteNonQuery(trans, sql);

                    // SMCulvType (Standard material type)
                    sql = @"-- Aluminum Corrugated Metal Pipe (CMP)
UPDATE c SET c.SMMaterialType=1
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%alum%' AND (t.Description LIKE '%corrugated%' OR t.Description LIKE '%CMP%');

-- Aluminum Plate
UPDATE c SET c.SMMaterialType=2
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%alum%' AND t.Description NOT LIKE '%corrugated%' AND t.Description NOT LIKE '%CMP%';

-- Concrete
UPDATE c SET c.SMMaterialType=3
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%concrete%';

-- Masonry
UPDATE c SET c.SMMaterialType=4
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%mason%';

-- Plastic
UPDATE c SET c.SMMaterialType=5
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%plastic%' OR t.Description LIKE '%SLCPP%' OR t.Description LIKE '%pvc%' OR t.Description LIKE '%hdpe%';

-- Steel Corrugated Metal Pipe (CMP)
UPDATE c SET c.SMMaterialType=6
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE (t.Description LIKE '%steel%' OR t.Description LIKE '%galv%') AND (t.Description LIKE '%corrugated%' OR t.Description LIKE '%CMP%');

-- Steel Plate
UPDATE c SET c.SMMaterialType=7
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%steel%' AND (t.Description LIKE '%plate%');

-- Timber
UPDATE c SET c.SMMaterialType=8
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%timber%' OR t.Description LIKE '%wood%';

-- Other
UPDATE c SET c.SMMaterialType=9
FROM #IMP_Culvert c INNER JOIN #IMP_zlkCULV_Type t ON c.SMCulvType=t.Code
WHERE t.Description LIKE '%other%';";
                    // Uses the same patterns and the same lookup table as the MaterialType batch,
                    // but joins on SMCulvType and writes SMMaterialType. Both batches must be
                    // changed together to keep the two codes consistent.
                    DAL.Inline.ExecuteNonQuery(trans, sql);
                }
                #endregion 2013.5.7

                // 2013.5.7 --> 2013.5.12
                #region 2013.5.12
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "OwnerCode"))
                {
                    // The default value is FWVersionInfo.OwnershipCode, pasted into the SQL text
                    // as a number. WITH VALUES gives every existing culvert that code as both
                    // owner and custodian. Only OwnerCode is checked, so CustodianCode is expected
                    // to exist exactly when OwnerCode does.
                    DAL.Inline.ExecuteNonQuery(trans, @"ALTER TABLE #IMP_Culvert ADD OwnerCode int NOT NULL DEFAULT "
                        + SharedRoadsoftUtils.FWVersionInfo.OwnershipCode + " WITH VALUES;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD CustodianCode int NOT NULL DEFAULT "
                        + SharedRoadsoftUtils.FWVersionInfo.OwnershipCode + " WITH VALUES;");
                }
                #endregion 2013.5.12

                // 2013.5.12 --> 2013.5.16
                #region 2013.5.16
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "InspectionFrequency"))
                {
                    // WITH VALUES sets both columns to 0 on every existing row. NextInspectionYear
                    // is checked nowhere; it is added only when InspectionFrequency is missing.
                    DAL.Inline.ExecuteNonQuery(trans, @"ALTER TABLE #IMP_Culvert ADD InspectionFrequency tinyint NOT NULL DEFAULT 0 WITH VALUES;
ALTER TABLE #IMP_Culvert ADD NextInspectionYear smallint NOT NULL DEFAULT 0 WITH VALUES;");
                }
                #endregion 2013.5.16

                // 2013.5.16 --> 2013.5.17
                #region 2013.5.17
                if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Culvert", "CenterlineLatitude"))
                {
                    // The columns are nullable with no default, so existing culverts get NULL
                    // centerline coordinates. Both columns are guarded by the latitude column
                    // alone.
                    DAL.Inline.ExecuteNonQuery(trans, "ALTER TABLE #IMP_Culvert ADD CenterlineLatitude float NULL;" +
                        "\r\nALTER TABLE #IMP_Culvert ADD CenterlineLongitude float NULL;");
                }
                #endregion 2013.5.17

            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the caller carries on with whatever
                // steps succeeded before it.
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Adds the sidewalk work order, lookup, inspection and custom field tables, plus the owner
        /// and ramp columns, when the source data is older than 2018.5.0.
        /// </summary>
        private static void UpgradeSidewalkData(SqlTransaction trans, string databaseVersion)
        {
            try
            {
                // System.Version compares the parts as numbers, so "2017.12.3" runs the block
                // while "2018.5.0" and "2018.10.0" skip it. "2018.5" also runs the block, because
                // a missing build part counts as less than 0. A null or badly formed string makes
                // the Version constructor throw, and the catch block below handles it.
                if (new Version(databaseVersion) < new Version("2018.5.0"))
                {
                    // Left unassigned here. Every branch that runs SQL sets it just before the
                    // call.
                    string sql;
                    // The new work order tables start empty. Every column except Description,
                    // AssignedTo, WorkerComments and UserWorkOrderID is NOT NULL.
                    if (!SharedUtils.TempTableExists(trans, "#IMP_Sidewalk_WorkOrder"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_Sidewalk_WorkOrder](
	               [ID] [int] NOT NULL,
	               [Status] [smallint] NOT NULL,
	               [woPriority] [smallint] NOT NULL,
	               [EnteredDate] [smalldatetime] NOT NULL,
	               [ComplDate] [smalldatetime] NOT NULL,
	               [Description] varchar(max) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
	               [AssignedTo] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
	               [WorkerComments] [text] COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
	               [UserWorkOrderID] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
                  [WorkReasonID] [tinyint] NOT NULL,
                  [WorkAuthID] [tinyint] NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    if (!SharedUtils.TempTableExists(trans, "#IMP_Sidewalk_WOSidewalk"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_Sidewalk_WOSidewalk](
	                     [WOItemID] [int] NOT NULL,
	                     [SidewalkID] [int] NOT NULL,
	                     [Activity] [tinyint] NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    // Each of the five lookup tables is created empty, with a tinyint Code and
                    // required Description and Abbreviation columns. The condition lookup allows
                    // longer text than the other four.
                    if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSidewalk_Activity"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_zlkSidewalk_Activity](
	               [Code] [tinyint] NOT NULL,
	               [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	               [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSidewalk_WorkAuthorization"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_zlkSidewalk_WorkAuthorization](
	               [Code] [tinyint] NOT NULL,
	               [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	               [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSidewalk_WorkReason"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_zlkSidewalk_WorkReason](
	               [Code] [tinyint] NOT NULL,
	               [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	               [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSidewalk_Condition"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_zlkSidewalk_Condition](
	               [Code] [tinyint] NOT NULL,
	               [Description] [varchar](75) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	               [Abbreviation] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    if (!SharedUtils.TempTableExists(trans, "#IMP_zlkSidewalk_OwnerMaintainer"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_zlkSidewalk_OwnerMaintainer](
	               [Code] [tinyint] NOT NULL,
	               [Description] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
	               [Abbreviation] [varchar](25) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    // The column is added as nullable and set to 0 in a second call. Splitting the
                    // ALTER and the UPDATE keeps the new column from being named in the batch that
                    // creates it.
                    if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Sidewalk", "OwnerMaintainerID"))
                    {
                        sql = @"ALTER TABLE [dbo].[#IMP_Sidewalk] ADD OwnerMaintainerID TINYINT";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                        sql = @"UPDATE [dbo].[#IMP_Sidewalk] SET OwnerMaintainerID = 0";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    // StartRampComplianceID alone guards both ramp columns. EndRampComplianceID is
                    // added only in this block, and each column's ALTER runs before its UPDATE to
                    // 0.
                    if (!SharedUtils.TempTableColumnsExists(trans, "#IMP_Sidewalk", "StartRampComplianceID"))
                    {
                        sql = @"ALTER TABLE [dbo].[#IMP_Sidewalk] ADD StartRampComplianceID TINYINT";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                        sql = @"UPDATE [dbo].[#IMP_Sidewalk] SET StartRampComplianceID = 0";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                        sql = @"ALTER TABLE [dbo].[#IMP_Sidewalk] ADD EndRampComplianceID TINYINT";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                        sql = @"UPDATE [dbo].[#IMP_Sidewalk] SET EndRampComplianceID = 0";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    // Created empty. SidewalkID and InspectionID in the next table hold the IDs
                    // that the inspection rows point to.
                    if (!SharedUtils.TempTableExists(trans, "#IMP_Sidewalk_Inspection"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_Sidewalk_Inspection](
	                  [ID] [int] NOT NULL,
	                  [SidewalkID] [int] NOT NULL,
	                  [InspectDate] [smalldatetime] NOT NULL,
	                  [ConditionID] [tinyint] NOT NULL,
	                  [Inspector] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL,
	                  [Memo] [varchar](MAX) COLLATE SQL_Latin1_General_CP1_CI_AS NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    if (!SharedUtils.TempTableExists(trans, "#IMP_Sidewalk_InspectionActivity"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_Sidewalk_InspectionActivity](
	                  [ID] [int] NOT NULL,
	                  [InspectionID] [int] NOT NULL,
	                  [ProposedActivityID] [tinyint] NOT NULL,
	                  [Memo] [varchar](MAX) COLLATE SQL_Latin1_General_CP1_CI_AS NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                    // Unlike the culvert custom field table, this one is created with no rows.
                    if (!SharedUtils.TempTableExists(trans, "#IMP_SidewalkCustomFields"))
                    {
                        sql = @"CREATE TABLE [dbo].[#IMP_SidewalkCustomFields](
	                  [ID] [int] NOT NULL, [Guid] [varchar](36) NOT NULL)";
                        DAL.Inline.ExecuteNonQuery(trans, sql);
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the culvert upgrade, the error is only displayed. Tables created before it
                // stay in the caller's transaction.
                CommonUtils.DisplayException(ex);
            }
        }
    }
}
