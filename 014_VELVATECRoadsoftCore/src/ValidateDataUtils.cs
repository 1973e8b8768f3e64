/*
 * Detects and repairs inconsistencies in the SQL Server database: duplicate shape rows, asset
 * records whose nearest-intersection reference no longer matches an intersection, network
 * reference rows with no corridor, road segment lengths and shapes, and missing default road
 * aliases. Most repairs follow one pattern. They read candidate rows into a DataTable, recompute
 * columns in memory with GetNearestIntersection or a GPSShapeLocator, then push the modified rows
 * back through a SqlDataAdapter whose UpdateCommand is bound to a Serializable transaction. The
 * network fixes run that work as the thread body of a LongProcessStatusForm so progress can be
 * shown. PerformDataChecks drives the validation pass: it calls the duplicate-shape cleanup, then
 * the length, shape and alias checks in that order, offering rebuild or fix actions through
 * dialogs. GetNearestIntersection keeps a static intersection table cached per framework map
 * version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
/// <summary>
/// All members are static, so the intersection cache fields below are shared by every caller in the
/// process.
/// </summary>
public static class ValidateDataUtils
{
    public static bool SkipValidation = false;
    public static bool ShowMigrationSummary = false;

    #region INTERSECTION FIX

    /// <summary>
    /// Cached rows of dbo.FW_Intersection (PtID, MP, PRNo), filtered by point type and GS.
    /// GetNearestIntersection loads them lazily and reuses them for every lookup until _FWVer
    /// differs from the current framework map version.
    /// </summary>
    private static DataTable _FWIntTable;
    /// <summary>
    /// Map version the cached table was loaded for. Because _FWIntTable also starts null, the first
    /// GetNearestIntersection call loads the table whatever this holds.
    /// </summary>
    private static string _FWVer;

    /// <summary>
    /// Runs a cheap existence probe against the FWSeg feature table and issues the heavier cleanup
    /// batch only when that table holds some ID more than once. The batch also dedupes RptSeg,
    /// PMarkL and Crash, but those are only cleaned when FWSeg itself has duplicates.
    /// </summary>
    private static void CheckForDupeFWSegShapes()
    {
        // Check for duplicate FWSeg Shapes
        const string sql = @"IF EXISTS(SELECT ID, count(*) FROM RSUser.TTK_FWSeg_FEA WITH (NOLOCK) GROUP BY  ID HAVING COUNT(*)>1)
	SELECT 1
ELSE
	SELECT 0";

        // The query yields 1 or 0; a null or non-numeric result leaves ct at 0, and the method
        // returns without deleting anything.
        var val = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 3600);
        int ct = 0;
        int.TryParse(val.ToSafeString(), out ct);
        if (ct == 0) return;

        // Each block is skipped when its FEA table does not exist. ROW_NUMBER numbers rows per ID
        // by ascending UID and deletes every row after the first, so the lowest UID survives: ID 7
        // stored under UIDs 10 and 12 keeps 10 and drops 12. The LEFT JOIN then removes GEO rows
        // whose UID no longer has an FEA row, such as the one for UID 12.
        const string delSQL = @"
	-- Remove dupes from FWSeg Shapes
	IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[RSUser].[TTK_FWSeg_FEA]') AND type in (N'U'))
	BEGIN
		;WITH cte
			 AS (SELECT ROW_NUMBER() OVER (PARTITION BY ID 
										   ORDER BY (UID)) RN
				 FROM   RSUser.TTK_FWSeg_FEA WITH (NOLOCK))
		DELETE FROM cte
		WHERE  RN > 1;

		DELETE geo
		FROM RSUser.TTK_FWSeg_GEO geo LEFT JOIN RSUser.TTK_FWSeg_FEA fea ON geo.UID=fea.UID
		WHERE fea.UID IS NULL;
	END
	
	-- Remove dupes from RptSeg Shapes
	IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[RSUser].[TTK_RptSeg_FEA]') AND type in (N'U'))
	BEGIN
		;WITH cte
			 AS (SELECT ROW_NUMBER() OVER (PARTITION BY ID 
										   ORDER BY (UID)) RN
				 FROM   RSUser.TTK_RptSeg_FEA WITH (NOLOCK))
		DELETE FROM cte
		WHERE  RN > 1;

		DELETE geo
		FROM RSUser.TTK_RptSeg_GEO geo LEFT JOIN RSUser.TTK_RptSeg_FEA fea ON geo.UID=fea.UID
		WHERE fea.UID IS NULL;
	END

	-- Remove dupes from PMarkL Shapes
	IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[RSUser].[TTK_PMarkL_FEA]') AND type in (N'U'))
	BEGIN
		;WITH cte
			 AS (SELECT ROW_NUMBER() OVER (PARTITION BY ID 
										   ORDER BY (UID)) RN
				 FROM   RSUser.TTK_PMarkL_FEA WITH (NOLOCK))
		DELETE FROM cte
		WHERE  RN > 1;

		DELETE geo
		FROM RSUser.TTK_PMarkL_GEO geo LEFT JOIN RSUser.TTK_PMarkL_FEA fea ON geo.UID=fea.UID
		WHERE fea.UID IS NULL;
	END

	
	-- Remove dupes from Crash Shapes
	IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[RSUser].[TTK_Crash_FEA]') AND type in (N'U'))
	BEGIN
		;WITH cte
			 AS (SELECT ROW_NUMBER() OVER (PARTITION BY ID 
										   ORDER BY (UID)) RN
				 FROM   RSUser.TTK_Crash_FEA WITH (NOLOCK))
		DELETE FROM cte
		WHERE  RN > 1;

		DELETE geo
		FROM RSUser.TTK_Crash_GEO geo LEFT JOIN RSUser.TTK_Crash_FEA fea ON geo.UID=fea.UID
		WHERE fea.UID IS NULL;
	END
";
        DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, delSQL, 3600);
    }

    /// <summary>
    /// Recomputes PtID and RefMiles for point assets of the given layer whose stored (PtID, PRNo)
    /// pair no longer matches any row in dbo.FW_Intersection. Each such asset is assigned the
    /// intersection on the same PR with the closest MP. Any failure, including a PRNo or MP that
    /// cannot be cast, is rethrown as a CoreException naming the table.
    /// </summary>
    public static void FixIntersectionData(RoadsoftLayerType type)
    {
        string tableName = string.Empty;
        string PRNOsql = string.Empty;
        if (type == RoadsoftLayerType.Culvert)
            tableName = "CULVERT";
        else if (type == RoadsoftLayerType.Driveway)
            tableName = "DRIVEWAY";
        else if (type == RoadsoftLayerType.PointPavementMarking)
            tableName = "PMARK_Point";
        else if (type == RoadsoftLayerType.TrafficCount)
            tableName = "TCOUNT_Station";
        else if (type == RoadsoftLayerType.TrafficSignal)
            tableName = "SIGNAL_Location";
        else if (type == RoadsoftLayerType.Sign)
            tableName = "SIGN_Support";
        else if (type == RoadsoftLayerType.Generic)
        {
            // much different for the Generic ones
            tableName = "[Network].[PointReference]";
            // The Generic layer lives in [Network].[PointReference] with different column names,
            // so the query aliases them to ID, PRNo, MP, RefMiles, PtID and FWSegID. The loop and
            // the adapter parameters below then use the same column names as for the dbo tables.
            // Rows with CorridorID 0 or less are excluded.
            PRNOsql = "SELECT s.AssetID as ID, s.CorridorID as PRNo, s.MeasurePoint as MP, s.RefMiles, s.PointID as PtID, s.LinkID as FWSegID " +
                      "FROM [Network].[PointReference] s    LEFT JOIN dbo.FW_Intersection i on s.PointID=i.PtID and s.CorridorID=i.PRNo " +
                      "WHERE i.PtID is null AND s.CorridorID>0  " +
                      "ORDER BY s.CorridorID, s.MeasurePoint ";
        }
        else
        {
            // Layer types without a table mapping are reported to the user, and no data is
            // changed.
            System.Windows.Forms.MessageBox.Show("You need to code this for layer: " + type);
            return;
        }

        // Parameters are bound to DataTable columns through SourceColumn below. MP and FWSegID are
        // written back with the values just read, so in effect only RefMiles and PtID change.
        string updateCmd = "UPDATE dbo." + tableName + " SET MP=@MP, RefMiles=@refMiles, PtID=@ptID, FWSegID=@FWSegID WHERE ID=@ID";
        if (tableName == "[Network].[PointReference]")
            updateCmd = "UPDATE [Network].[PointReference] SET MeasurePoint=@MP, RefMiles=@refMiles, PointID=@ptID, LinkID=@FWSegID WHERE AssetID=@ID";

        // The LEFT JOIN with an IS NULL test keeps only rows whose PtID/PRNo pair has no matching
        // intersection; ordering by PRNo, MP groups the rows of each PR together.
        if (tableName != "[Network].[PointReference]")
        {
            PRNOsql = "SELECT s.ID, s.PRNo, s.MP, s.RefMiles, s.PtID, s.FWSegID " +
                          "FROM dbo." + tableName + " s    LEFT JOIN dbo.FW_Intersection i on s.PtID=i.PtID and s.PRNo=i.PRNo " +
                          "WHERE i.PtID is null  ORDER BY s.PRNo, s.MP ";
        }

        const string msgFormat = "Resetting Nearest Intersection records in: {0}";
        string msg = msgFormat.BuildWith(tableName);

        try
        {
            // The update command is later created from this transaction, so every row update is
            // enlisted in it and only takes effect at Commit.
            var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString);
            connection.Open();
            var transaction = connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");
            using (var updater = new SqlDataAdapter())
            {
                using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, PRNOsql))
                {
                    // Nothing to repair: this returns before any update command exists, so nothing
                    // is committed.
                    if (table.Rows.Count == 0) return;

                    foreach (DataRow row in table.Rows)
                    {
                        // The direct casts need int and decimal column types; a DBNull or any
                        // other type throws and ends up in the CoreException below.
                        int prNo = (int) row["PRNo"];
                        decimal mp = (decimal) row["MP"];

                        decimal refMiles;
                        string ptID;
                        decimal intMp;

                        // If the PR has no qualifying intersection, this reports the error itself
                        // and returns an empty ptID and 0 refMiles. Such rows are left unmodified,
                        // so nothing is written back for them.
                        GetNearestIntersection(prNo, mp, out refMiles, out ptID, out intMp);
                        if (string.IsNullOrEmpty(ptID)) continue;

                        // Assigning values marks the row Modified; rows skipped above stay
                        // Unchanged.
                        row["RefMiles"] = refMiles;
                        row["PtID"] = ptID;
                    }

                    // SqlDataAdapter.Update issues the UpdateCommand only for Modified rows, so
                    // rows without a found intersection produce no SQL. No insert or delete
                    // commands are needed because rows are never added or removed.
                    updater.UpdateCommand = (SqlCommand)transaction.CreateCommand();
                    updater.UpdateCommand.CommandText = updateCmd;
                    updater.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                    updater.UpdateCommand.Parameters.Add("@refMiles", SqlDbType.Decimal).SourceColumn = "RefMiles";
                    updater.UpdateCommand.Parameters.Add("@ptID", DbType.String).SourceColumn = "PtID";
                    updater.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                    updater.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";

                    updater.Update(table);
                }

                transaction.Commit();
            }
        }
        catch (Exception ex)
        {
            // The message names the table being repaired, so the wrapped exception shows which
            // layer failed.
            throw new CoreException("An exception was thrown " + msg + ".", ex);
        }
    }

    /// <summary>
    /// Same repair as FixIntersectionData, for guardrail records, which reference an intersection
    /// at each end. approachEnd selects the Ref* columns and false selects the Dep* columns; both
    /// are aliased to PRNo, MP and PtID so one loop serves either end. Only that end's PtID is
    /// written back, not any reference miles.
    /// </summary>
    public static void FixIntersectionDataForGuardrail(bool approachEnd)// else dep end
    {
        string tableName = "GRAIL";
        string sql = string.Empty;
        // The departure query excludes rows with an empty DepPtID, so ends with no reference point
        // are left alone; the approach query has no such filter.
        if (approachEnd)
            sql = "SELECT s.ID, s.RefPRNo as PRNo, s.RefEndMP as MP, s.RefPtID as PtID, s.FWSegID " +
                  "FROM dbo." + tableName + " s    LEFT JOIN dbo.FW_Intersection i on s.RefPtID=i.PtID and s.RefPRNo=i.PRNo " +
                  "WHERE i.PtID is null  ORDER BY s.RefPRNo, s.RefEndMP ";
        else
            sql = "SELECT s.ID, s.DepPRNo as PRNo, s.DepEndMP as MP, s.DepPtID as PtID, s.FWSegID " +
                  "FROM dbo." + tableName + " s    LEFT JOIN dbo.FW_Intersection i on s.DepPtID=i.PtID and s.DepPRNo=i.PRNo " +
                  "WHERE i.PtID is null and s.DepPtID<>''  ORDER BY s.DepPRNo, s.DepEndMP ";

        const string msgFormat = "Resetting Nearest Intersection records in: {0}";
        string msg = msgFormat.BuildWith(tableName);

        try
        {
            var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString);
            connection.Open();
            var transaction = connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");
            using (var updater = new SqlDataAdapter())
            {
                using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                {
                    if (table.Rows.Count == 0) return;

                    foreach (DataRow row in table.Rows)
                    {
                        int prNo = (int) row["PRNo"];
                        decimal mp = (decimal) row["MP"];

                        decimal refMiles;
                        string ptID;
                        decimal intMp;
                        // An empty ptID means no intersection was found on that PR, so the row
                        // stays Unchanged and the adapter sends no update for it.
                        GetNearestIntersection(prNo, mp, out refMiles, out ptID, out intMp);
                        if (string.IsNullOrEmpty(ptID)) continue;

                        row["PtID"] = ptID;
                    }

                    updater.UpdateCommand = (SqlCommand)transaction.CreateCommand();
                    // The command must target the same end the query read; otherwise the new PtID
                    // would land in the other end's column.
                    if (approachEnd)
                        updater.UpdateCommand.CommandText = "UPDATE dbo." + tableName + @" SET RefPtID=@ptID WHERE ID=@ID";
                    else
                        updater.UpdateCommand.CommandText = "UPDATE dbo." + tableName + @" SET DepPtID=@ptID WHERE ID=@ID";

                    updater.UpdateCommand.Parameters.Add("@ptID", DbType.String).SourceColumn = "PtID";
                    updater.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                    updater.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";

                    updater.Update(table);
                }

                transaction.Commit();
            }
        }
        catch (Exception ex)
        {
            throw new CoreException("An exception was thrown " + msg + ".", ex);
        }
    }

    /// <summary>
    /// Assigns a corridor (PRNo) and a link (FWSegID) to polygon assets of one layer that have none
    /// yet (CorridorID below 1), by locating each feature's shape against the road network. Returns
    /// at once when the PolygonReference table does not exist. The database work is the thread body
    /// handed to a LongProcessStatusForm, and exceptions there are wrapped in CoreException.
    /// </summary>
    public static void FixNetworkPolyData_FindClosestPR(ViewManager viewManager, RoadsoftLayerType rsLayerType)
    {
        if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "[Network].[PolygonReference]")) return;

        // Declared before the lambda so the closure captures the variable. The lambda reads it
        // when it runs, not when it is created, so it sees the form assigned further down.
        LongProcessStatusForm statusForm = null;

        // Joins each reference row to the layer's feature table on AssetID so the row carries the
        // feature UID. {0} is the layer's feature table prefix and {1} is the layer type ID.
        const string sqlFormat =
                        @"SELECT p.ID, f.UID, CorridorID as PRNo, LinkID as FWSegID
                         FROM [Network].[PolygonReference] p 
                           INNER JOIN RSUser.{0}_FEA f ON p.AssetID=f.ID 
                         WHERE CorridorID<1 AND LayerTypeID = {1}";
        string sql = sqlFormat.BuildWith(rsLayerType.TatukLayerName, rsLayerType.ID);

        const string commandFormat = "UPDATE [Network].[PolygonReference] "
                                     + "SET CorridorID=@PRNo, LinkID=@FWSegID WHERE ID=@ID";
        string commandText = commandFormat.BuildWith();

        var threadStart = new ThreadStart(() =>
        {
            try
            {
                var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString);
                connection.Open();
                var transaction = connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");
                using (var updater = new SqlDataAdapter())
                {
                    using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        // Empty result: the connection is closed and the transaction is never
                        // committed, because nothing was changed.
                        if (table.Rows.Count == 0)
                        {
                            connection.Close();
                            return;
                        }

                        // Works on the rows in place; only rows whose PRNo or FWSegID the locator
                        // changes become Modified and are written back below.
                        FindClosestPRForNetworkLinesOrPolys(table, statusForm, viewManager, rsLayerType);

                        updater.UpdateCommand = (SqlCommand)transaction.CreateCommand();
                        updater.UpdateCommand.CommandText = commandText;
                        updater.UpdateCommand.Parameters.Add("@PRNo", DbType.Int32).SourceColumn = "PRNo";
                        updater.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                        updater.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
                        updater.Update(table);
                    }

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown.", ex);
            }
        });

        statusForm = new LongProcessStatusForm(threadStart, "Locating " + rsLayerType.Name + " Data");
        statusForm.Text = "Locating " + rsLayerType.Name + " Data";
        // ShowDialog blocks this method until the status form is closed.
        statusForm.ShowDialog();
    }

    /// <summary>
    /// Same flow as FixNetworkPolyData_FindClosestPR, for line assets in
    /// [Network].[LineSingleLinkReference]. There the corridor column is CourseID rather than
    /// CorridorID, and rows with CourseID below 1 are located and updated.
    /// </summary>
    public static void FixNetworkLineData_FindClosestPR(ViewManager viewManager, RoadsoftLayerType rsLayerType)
    {
        if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "[Network].[LineSingleLinkReference]")) return;

        LongProcessStatusForm statusForm = null;

        const string sqlFormat =
                @"SELECT p.ID, f.UID, CourseID as PRNo, LinkID as FWSegID
                         FROM [Network].[LineSingleLinkReference] p 
                           INNER JOIN RSUser.{0}_FEA f ON p.AssetID=f.ID 
                         WHERE CourseID<1 AND LayerTypeID = {1}";
        string sql = sqlFormat.BuildWith(rsLayerType.TatukLayerName, rsLayerType.ID);

        const string commandFormat = "UPDATE [Network].[LineSingleLinkReference] "
                                     + "SET CourseID=@PRNo, LinkID=@FWSegID WHERE ID=@ID";
        string commandText = commandFormat.BuildWith();

        var threadStart = new ThreadStart(() =>
        {
            try
            {
                var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString);
                connection.Open();
                var transaction = connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");
                using (var updater = new SqlDataAdapter())
                {
                    using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        if (table.Rows.Count == 0)
                        {
                            connection.Close();
                            return;
                        }

                        FindClosestPRForNetworkLinesOrPolys(table, statusForm, viewManager, rsLayerType);

                        updater.UpdateCommand = (SqlCommand)transaction.CreateCommand();
                        updater.UpdateCommand.CommandText = commandText;
                        updater.UpdateCommand.Parameters.Add("@PRNo", DbType.Int32).SourceColumn = "PRNo";
                        updater.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                        updater.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
                        updater.Update(table);
                    }

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown.", ex);
            }
        });

        statusForm = new LongProcessStatusForm(threadStart, "Locating " + rsLayerType.Name + " Data");
        statusForm.Text = "Locating " + rsLayerType.Name + " Data";
        statusForm.ShowDialog();
    }

    /// <summary>
    /// Shared by the line and polygon fixes. It shows a status text, then runs a GPSShapeLocator
    /// built on the map viewer's coordinate system over the table. The locator's results reach the
    /// database through the PRNo and FWSegID columns that the caller's adapter writes back. The
    /// locator's ProgressChanged events are forwarded to the form's progress bar, and the numeric
    /// argument is passed through as given.
    /// </summary>
    private static void FindClosestPRForNetworkLinesOrPolys(DataTable table, LongProcessStatusForm statusForm, ViewManager viewManager, RoadsoftLayerType rsLayerType)
    {
        const string statusText = "Finding Closest PR for {0}...";
        string status = statusText.BuildWith(rsLayerType.Name);

        statusForm.SetStatus(status);
        statusForm.UpdateProgress(-1);

        var locater = new GPSShapeLocator(viewManager.Viewer.CS);
        locater.ProgressChanged += delegate (object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            statusForm.UpdateProgress(e.ProgressPercentage);
        };

        locater.LocateLineOrPoly(table, rsLayerType, 2000d);

        statusForm.SetStatusComplete(status);
    }

    /// <summary>
    /// Resolves point references that already have a link (LinkID &gt; 0) but no corridor
    /// (CorridorID = 0), using each row's latitude, longitude and SegmentAlias. It only runs when
    /// the current framework is Renteno at map version "26"; otherwise it returns without touching
    /// data.
    /// </summary>
    public static void FixNetworkPointData_FindReferencePR(ViewManager viewManager)
    {
        if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "[Network].[PointReference]")) return;

        // only do for some fws versions
        if (!viewManager.CurrentFrameworkIsRenteno || viewManager.CurrentFrameworkMapVersion != "26")
            return;

        LongProcessStatusForm statusForm = null;

        const string sqlFormat =
@"SELECT ID, CorridorID as PRNo, Latitude as Lat, Longitude as Lon, MeasurePoint as MP, RefMiles, PointID as PtID, LinkID as FWSegID, SegmentAlias
               FROM [Network].[PointReference] p WHERE CorridorID=0 AND LinkID>0 ";
        const string sql = sqlFormat;

        const string commandFormat = "UPDATE [Network].[PointReference] "
                                     + "SET CorridorID=@PRNo, MeasurePoint=@MP, RefMiles=@refMiles, PointID=@ptID, LinkID=@FWSegID WHERE ID=@ID";
        string commandText = commandFormat.BuildWith();

        var threadStart = new ThreadStart(() =>
        {
            try
            {
                // Set only after a successful commit, so the cleanup below never runs when the
                // table was empty or the update threw.
                var needsCleanup = false;

                var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString);
                connection.Open();
                var transaction = connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");
                using (var updater = new SqlDataAdapter())
                {
                    using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        if (table.Rows.Count == 0)
                        {
                            connection.Close();
                            return;
                        }

                        LocateNetworkPoints(table, statusForm, viewManager);

                        updater.UpdateCommand = (SqlCommand)transaction.CreateCommand();
                        updater.UpdateCommand.CommandText = commandText;
                        updater.UpdateCommand.Parameters.Add("@PRNo", DbType.Int32).SourceColumn = "PRNo";
                        updater.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                        updater.UpdateCommand.Parameters.Add("@refMiles", SqlDbType.Decimal).SourceColumn = "RefMiles";
                        updater.UpdateCommand.Parameters.Add("@ptID", DbType.Int32).SourceColumn = "PtID";
                        updater.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                        updater.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
                        updater.Update(table);
                    }

                    transaction.Commit();
                    needsCleanup = true;
                }

                connection.Close();

                // clear out any junk after some testing 2/14/17
                if (needsCleanup)
                {
                    // Rows that still match CorridorID=0 AND LinkID>0 after the commit are the
                    // ones the locator left without a corridor. They are reset to LinkID -1 with
                    // blank reference values, which also keeps them out of the selection query on
                    // later runs. A row located to corridor 41 no longer has CorridorID 0 and is
                    // untouched.
                    const string sql2 = "UPDATE [Network].[PointReference] SET LinkID=-1, RefMiles=-1, MeasurePoint=-1, PointID='', OffsetPosition=0 " +
                                        "WHERE CorridorID=0 AND LinkID>0 ";
                        
                    // This statement is given connection info rather than the transaction, so it
                    // is not part of the update just committed.
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql2);
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown.", ex);
            }
        });

        statusForm = new LongProcessStatusForm(threadStart, "Locating Network Point Data");
        statusForm.Text = "Locating Network Point Data";
        statusForm.ShowDialog();
    }

    /// <summary>
    /// Locates each row using the SegmentAlias column, with the flag passed as given. Progress
    /// reaches the status form the same way as in the closest-PR helpers.
    /// </summary>
    private static void LocateNetworkPoints(DataTable table, LongProcessStatusForm statusForm, ViewManager viewManager)
    {
        statusForm.SetStatus("Locating Network Points...");
        statusForm.UpdateProgress(-1);

        var locater = new GPSShapeLocator(viewManager.Viewer.CS);
        locater.ProgressChanged += delegate (object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            statusForm.UpdateProgress(e.ProgressPercentage);
        };

        locater.LocatePoint(table, "SegmentAlias", true);

        statusForm.SetStatusComplete("Locating Network Points...");
    }

    /// <summary>
    /// Assigns corridor, measure point and link to point references of one layer that have no
    /// corridor (CorridorID below 1), by locating each row's latitude and longitude. Unlike
    /// FixNetworkPointData_FindReferencePR, it leaves RefMiles and PointID alone and is not limited
    /// to one framework version.
    /// </summary>
    public static void FixNetworkPointData_FindClosestPR(ViewManager viewManager, RoadsoftLayerType rsLayerType)
    {
        if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "[Network].[PointReference]")) return;

        LongProcessStatusForm statusForm = null;

        const string sqlFormat =
@"SELECT ID, CorridorID as PRNo, Latitude as Lat, Longitude as Lon, MeasurePoint as MP, LinkID as FWSegID, SegmentAlias
               FROM [Network].[PointReference] p WHERE CorridorID<1 AND LayerTypeID = {0}";
        var sql = sqlFormat.BuildWith(rsLayerType.ID);

        const string commandFormat = "UPDATE [Network].[PointReference] "
                                     + "SET CorridorID=@PRNo, MeasurePoint=@MP, LinkID=@FWSegID WHERE ID=@ID";
        string commandText = commandFormat.BuildWith();

        var threadStart = new ThreadStart(() =>
        {
            try
            {
                var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString);
                connection.Open();
                var transaction = connection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction");
                using (var updater = new SqlDataAdapter())
                {
                    using (var table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
                    {
                        // Nothing has been changed at this point, so there is nothing to commit.
                        if (table.Rows.Count == 0)
                            return;

                        FindClosestPRForNetworkPoints(table, statusForm, viewManager, rsLayerType.Name);

                        updater.UpdateCommand = (SqlCommand)transaction.CreateCommand();
                        updater.UpdateCommand.CommandText = commandText;
                        updater.UpdateCommand.Parameters.Add("@PRNo", DbType.Int32).SourceColumn = "PRNo";
                        updater.UpdateCommand.Parameters.Add("@MP", SqlDbType.Decimal).SourceColumn = "MP";
                        updater.UpdateCommand.Parameters.Add("@ID", DbType.Int32).SourceColumn = "ID";
                        updater.UpdateCommand.Parameters.Add("@FWSegID", DbType.Int32).SourceColumn = "FWSegID";
                        updater.Update(table);
                    }

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception was thrown.", ex);
            }
        });

        statusForm = new LongProcessStatusForm(threadStart, "Locating " + rsLayerType.Name + " Data");
        statusForm.Text = "Locating " + rsLayerType.Name + " Data";
        statusForm.ShowDialog();
    }

    /// <summary>
    /// Same steps as FindClosestPRForNetworkLinesOrPolys, but for points. It calls LocatePoint with
    /// an empty alias column name and false, whereas LocateNetworkPoints passes SegmentAlias and
    /// true.
    /// </summary>
    private static void FindClosestPRForNetworkPoints(DataTable table, LongProcessStatusForm statusForm, ViewManager viewManager, string layerName)
    {
        const string statusText = "Finding Closest PR for {0}...";
        string status = statusText.BuildWith(layerName);

        statusForm.SetStatus(status);
        statusForm.UpdateProgress(-1);

        var locater = new GPSShapeLocator(viewManager.Viewer.CS);
        locater.ProgressChanged += delegate (object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            statusForm.UpdateProgress(e.ProgressPercentage);
        };

        locater.LocatePoint(table, "", false, 2000d);

        statusForm.SetStatusComplete(status);
    }

    /// <summary>
    /// Finds the intersection on route prNo whose MP is closest to mp. It returns that
    /// intersection's PtID, its MP as intMp, and the signed distance refMiles = mp - intMp. Errors,
    /// including a PR with no intersections, are shown to the user with
    /// CommonUtils.DisplayException instead of being thrown, so callers detect failure by an empty
    /// ptID.
    /// </summary>
    public static void GetNearestIntersection(int prNo, decimal mp, out decimal refMiles, out string ptID, out decimal intMp)
    {
        // Outputs are assigned before anything can fail, so they are definitely set when an
        // exception is only displayed.
        ptID = string.Empty;
        intMp = 0M;
        refMiles = 0M;

        // Drops the cache when the framework map version changes, so lookups never use
        // intersections from a previous version.
        if (CoreDBUtils.CurrentFWVersionInfo.MapVersion != _FWVer)
        {
            _FWIntTable = null;
            _FWVer = CoreDBUtils.CurrentFWVersionInfo.MapVersion;
        }

        try
        {
            // Loaded once per map version; the ptType and GS filters therefore apply to every
            // lookup.
            if (_FWIntTable == null)
                _FWIntTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT PtID, MP, PRNo FROM dbo.FW_Intersection WHERE ptType IN (1,9) AND GS=0");

            refMiles = 0m;
            ptID = string.Empty;
            intMp = 0m;

            // DataTable.Select filter; prNo is an int, so the expression is always a plain numeric
            // comparison.
            var expr = "PRNo=" + prNo;

            var foundRows = _FWIntTable.Select(expr);
            if (foundRows.Length == 0)
                throw new CoreException("Unable to find intersection for PR: " + prNo);

            var localMp = mp;
            // Picks the smallest absolute MP difference; OrderBy is stable, so ties go to the
            // earlier row of the cached table. Example: mp 2.50 against intersections at MP 2.00
            // and 3.10 gives distances 0.50 and 0.60, so MP 2.00 wins and refMiles is 0.50. For mp
            // 1.80 the same row wins and refMiles is -0.20, negative because mp lies below the
            // intersection's MP.
            var row = foundRows.OrderBy(r => Math.Abs(localMp - Decimal.Parse(r["MP"].ToSafeString()))).First();
            ptID = row["PtID"].ToSafeString();
            intMp = (decimal)row["MP"];
            refMiles = mp - intMp;
        }
        catch (Exception ex)
        {
            CommonUtils.DisplayException(ex);
        }
    }

    #endregion INTERSECTION FIX

    /// <summary>
    /// Asks the stored procedure for the number of segments missing a default alias. A null or
    /// non-numeric result parses as 0 and counts as valid.
    /// </summary>
    private static bool IsValidDefaultAliases()
    {
        var retVal = DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.RoadAlias_GetMissingDefaultCount", 3600).ToSafeString();
        var missingCount = 0;
        int.TryParse(retVal, out missingCount);
        return missingCount == 0;
    }

    public static bool IsValidRoadSegmentShapes()
    {
        var parms = new List<IDbDataParameter>();
        var inValid = new SqlParameter("@INVALID", SqlDbType.Bit) { Direction = ParameterDirection.Output };
        parms.Add(inValid);

        DALUtils.Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ValidateRptSegShapes", parms, 3600);

        return !((bool)inValid.Value);
    }

    public static bool IsValidSegmentLengths(SqlTransaction transaction)
    {
        DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.ROAD_RemoveZeroLengthSegments", 3600);

        var parms = new List<IDbDataParameter>();
        var inValid = new SqlParameter("@INVALID", SqlDbType.Bit) { Direction = ParameterDirection.Output };
        parms.Add(inValid);

        DALUtils.Procs.ExecuteNonQueryWithOutput(transaction, "dbo.ROAD_ValidateMileageLength", parms, 3600);

        return !((bool)inValid.Value);
    }

    /// <summary>
    /// Runs the length check on a new connection and transaction. The transaction is disposed
    /// without Commit, which rolls it back, so the zero-length deletions are undone and only the
    /// returned result remains.
    /// </summary>
    public static bool IsValidSegmentLengths()
    {
        var isValid = false;

        using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
        {
            connection.Open();
            using (var transaction = connection.BeginTransaction())
            {
                isValid = IsValidSegmentLengths(transaction);
            }
            connection.Close();
        }

        return isValid;
    }

    /// <summary>
    /// Runs the validation pass in a fixed order. It first repairs custom fields and records the
    /// validation time. Then, under one progress display, it removes duplicate shapes, checks
    /// segment lengths, checks segment shapes with an optional rebuild, and checks default aliases.
    /// verbose controls whether the shape dialog appears, and fwSegIDsToBuild goes to the shape
    /// rebuild. An exception in the second stage skips the remaining checks and is displayed, not
    /// thrown.
    /// </summary>
    public static void PerformDataChecks(System.Windows.Forms.Form ownerForm, bool verbose,
        IEnumerable<int> fwSegIDsToBuild)
    {
        var message = string.Empty;

        // fix field alias table
        try
        {
            // Failures in this block are only traced, so a problem recording the validation date
            // never blocks the checks below.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UTIL_FixMissingAndOrphanedCustomFields");
            // TRUNCATE followed by INSERT keeps dbo.DBDataValidation at a single row holding the
            // time of the latest run.
            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TRUNCATE TABLE dbo.DBDataValidation;INSERT INTO dbo.DBDataValidation VALUES (@date)", "@date", DateTime.Now);
        }
        catch (Exception ex)
        {
            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Updating Last Validation Date: " + ex.ToHumanReadableString(),
                typeof(ValidateDataUtils).Name);
        }

        try
        {
            using (var progressHelper = new ProgressHelper("Validation: Checking Road Segment Lengths...", ownerForm))
            {
                // Runs before the checks so that they see deduplicated shape tables.
                CheckForDupeFWSegShapes();

                // A length mismatch is only reported; validation then continues with the shape
                // check.
                if (!IsValidSegmentLengths())
                {
                    message = @"There is a total length mismatch in one or more road segments. Continuing may result in additional errors.


Contact Roadsoft technical support to resolve.";
                    System.Windows.Forms.MessageBox.Show(ownerForm,
                        message,
                        "Total Length Mismatch", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

                progressHelper.SetMainStatus("Validation: Checking Road Segment Shapes...");

                if (!IsValidRoadSegmentShapes())
                {
                    message = "The road layer's shape(map) data appears to not match the data in the database. This " +
                            "is NOT normal, and if this message continues to occur at startup, please contact technical support for further assistance." +
                            Environment.NewLine + Environment.NewLine + "Roadsoft can attempt to rebuild the road shape data to fix the problem." +
                            Environment.NewLine + Environment.NewLine + "NOTE: Choosing Skip can cause further errors to occur.";

                    var emb = new ExceptionMessageBox(message, "Invalid Road Segment Shapes") { Buttons = ExceptionMessageBoxButtons.Custom };
                    emb.SetButtonText("Rebuild Road Shapes", "Skip");
                    emb.ShowCheckBox = false;
                    emb.ShowToolBar = false;
                    emb.Symbol = ExceptionMessageBoxSymbol.Error;
                    emb.DefaultButton = ExceptionMessageBoxDefaultButton.Button1;

                    // In non-verbose mode the dialog is never shown and the rebuild runs without
                    // asking. The !verbose test comes first and short-circuits, so the result of
                    // an unshown dialog is never relied on.
                    if (verbose) emb.Show(ownerForm);
                    var msgResult = emb.CustomDialogResult;
                    if (!verbose || msgResult == ExceptionMessageBoxDialogResult.Button1)
                    {
                        var info = new DistributionInfo();
                        var shapeCreator = new RoadShapeCreator();
                        // A positive PctDone drives the sub-progress bar, a negative value hides
                        // it, and exactly 0 is ignored.
                        shapeCreator.ShapeCreatorStatusUpdated += delegate (object sender, ShapeCreatorEventArgs e)
                        {
                            if (e.PctDone > 0)
                            {
                                progressHelper.SetSubStatus("Creating Road Shapes", e.PctDone);
                            }
                            else if (e.PctDone < 0)
                            {
                                progressHelper.HideSubProgress();
                            }
                        };

                        // fwSegIDsToBuild is passed through unchanged; the single-argument
                        // PerformDataChecks overload passes null here.
                        shapeCreator.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, fwSegIDsToBuild);
                    }
                }

                // Calls the prompting overload, so a missing-alias dialog can appear even when
                // verbose is false.
                ValidateDefaultAliases(ownerForm);
            }
        }
        catch (Exception ex)
        {
            CommonUtils.DisplayException(ex);
        }
    }

    public static void PerformDataChecks(System.Windows.Forms.Form ownerForm)
    {
        // Verbose run with no explicit segment list: the shape dialog is shown and null is passed
        // as fwSegIDsToBuild.
        PerformDataChecks(ownerForm, true, null);
    }

    /// <summary>
    /// Checks for segments missing a default alias and runs dbo.RoadAlias_FixMissingDefaults when
    /// justFixem is true or the user picks Fix Missing Aliases. The count query runs in every case.
    /// When justFixem is true the dialog is skipped, and the fix runs even if nothing is missing.
    /// </summary>
    public static void ValidateDefaultAliases(System.Windows.Forms.Form ownerForm, bool justFixem)
    {
        using (var progressHelper = new ProgressHelper())
        {
            progressHelper.HideSubProgress();
            progressHelper.SetMainStatus("Validation: Checking Road Segment Aliases...");

            if (!IsValidDefaultAliases() && !justFixem)
            {
                var emb = new ExceptionMessageBox("One or more road segments are missing default alias." + Environment.NewLine + Environment.NewLine +
                                                  "You can attempt to fix the problem by choosing the Fix Missing Aliases button. Skipping may result in further errors."
                                                  + Environment.NewLine + "If this message continues to occur at startup, contact technical support for assistance.", "Missing Segment Aliases")
                {
                    Buttons = ExceptionMessageBoxButtons.Custom
                };
                emb.SetButtonText("Fix Missing Aliases", "Skip");
                emb.ShowCheckBox = false;
                emb.ShowToolBar = false;
                emb.Symbol = ExceptionMessageBoxSymbol.Error;
                emb.DefaultButton = ExceptionMessageBoxDefaultButton.Button1;
                emb.Show(ownerForm);
                // Button1 is Fix Missing Aliases; any other result leaves justFixem false, and
                // nothing is changed.
                justFixem = (emb.CustomDialogResult == ExceptionMessageBoxDialogResult.Button1);
            }

            if (justFixem)
            {
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.RoadAlias_FixMissingDefaults");
            }
        }
    }

    public static void ValidateDefaultAliases(System.Windows.Forms.Form ownerForm)
    {
        // Prompting form: the fix runs only after the user confirms it in the dialog.
        ValidateDefaultAliases(ownerForm, false);
    }
}
}
