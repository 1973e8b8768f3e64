using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// Helper class to perform small operations within the data migration.
    /// </summary>
    internal partial class Migration
    {
        #region Methods

        /// <summary>
        /// Finds migratable line segments that span two framework segments which have different networks, then splits the line segment at the point where the networks change.
        /// </summary>
        private void MigrateNetworkLineReference_SplitSegmentsOnNonMigrPts()
        {
            string task = "splitting line shapes on non-migratable points";

            _StatusForm.SetSubStatus(task);

            try
            {
                // Ok, now we need to find all the migratable line segments that span two framework segments
                // which have different networks and split the line segment at the point where the networks change.
                string sql = "SELECT oldS.*, fw.BMP as FWBMP, fw.EMP as FWEMP, fw.PRNo " +
                             "FROM #OldNet_LR oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nBPRNo=fw.PRNo " +
                             "WHERE ((nBPRNo=nEPRNo) AND (nBFWSeg <> nEFWSeg) AND (nBFWSeg > 0)) " +
                             "AND ((oldS.nBmp < fw.EMP) AND (oldS.nEmp > fw.BMP)) " +
                             "AND (oldS.RefPointID NOT IN ('0', '', '-1')) " +
                             "ORDER BY oldS.ID, PRNo, fw.BMP";

                int lastOldNetID = 0;

                int lastID = 0;

                int newID = 0;

                using (SqlDataAdapter da = new SqlDataAdapter())
                {
                    // setup an adapter to update the #OldNet_LR table
                    using (DataTable dataToSplit = DALUtils.Inline.GetDataTable(_Transaction, sql))
                    {
                        // Here's where stuff gets a bit confusing.
                        // First, we load up a new reference to the #OldNet_LR table.
                        // See, there's two copies of the table. One is that we're reading from to figure out
                        // the split, the other one is the one we'll write to. This is to prevent us from
                        // updating the same table we're reading from. The one we're reading from is dataToSplit.
                        // the one we'll write to is tableToUpdate
                        using (DataTable tableToUpdate = DALUtils.Inline.GetDataTable(_Transaction, "SELECT * FROM #OldNet_LR"))
                        {
                            // Progress is counted against the joined rows, not against distinct
                            // lines. A line that spans three segments counts three times.
                            int progress = 0;

                            int totalRows = dataToSplit.Rows.Count;

                            int thisPercent = 0;

                            // When nothing spans two networks, the new ID setup is skipped. The
                            // framework-reference UPDATE below still runs, and the progress bar
                            // is still reset.
                            if (totalRows > 0)
                            {

                            // We're going to be creating new rows as we figure out what double split points are.
                            // This will track the new ID column for those rows
                            newID = (int)DALUtils.Inline.GetScalar(_Transaction, "SELECT MAX(ID) FROM #OldNet_LR");

                            // Generated IDs must clear both the largest ID and the largest oID, so
                            // newID starts one past whichever is greater. For example, MAX(ID)=500
                            // and MAX(oID)=620 give 621 as the first new ID. If the table is
                            // empty, the scalar is not an int and the cast throws.
                            int oIDmax = (int)DALUtils.Inline.GetScalar(_Transaction, "SELECT MAX(oID) FROM #OldNet_LR");

                            if (oIDmax > newID)
                            {
                                newID = oIDmax;
                            }

                            // The pre-increment leaves newID pointing at the next free value. The
                            // post-increment at the row assignment below keeps that true after
                            // each insert.
                            newID++;
                            }

                            // now iterate through the lines to split
                            foreach (DataRow dataRow in dataToSplit.Rows)
                            {
                                progress++;

                                // get the old net ID. This is used to track when we've gone on to split a new line
                                lastOldNetID = (int)dataRow["ID"];

                                // The query orders rows by oldS.ID and then by fw.BMP, so one
                                // line's framework segments arrive in a row, lowest first. This
                                // test works only because of that order: the first row of a line
                                // trims the existing record, and every later row for the same ID
                                // adds a piece.
                                if (lastOldNetID != lastID)
                                {
                                    // this is the first time we've found a double split line.
                                    // We need to adjust the current line to be along the first framework line
                                    DataRow firstLine = tableToUpdate.Select("ID=" + lastOldNetID.ToString()).First();
                                    // The existing line is cut back to end where its first
                                    // framework segment ends. Setting both framework segment
                                    // references to -1 makes the "< 1" filters in the final UPDATE
                                    // pick this row up again and give it fresh references.
                                    firstLine["nemp"] = dataRow["FWEmp"];
                                    firstLine["nBFWSeg"] = -1;
                                    firstLine["nEFWSeg"] = -1;

                                    lastID = lastOldNetID;
                                }
                                else
                                {
                                    // we've already split a line. We need to create a new line
                                    decimal endPoint = 0.0M;
                                    decimal currentEndPoint = (decimal)dataRow["nEMP"];
                                    decimal framEndPoint = (decimal)dataRow["FWEMP"];

                                    // Each added piece runs from the framework segment's start to
                                    // whichever end comes first, the line's or the segment's. For
                                    // example, a line ending at 3.2 across segments ending at 2.0
                                    // and 5.0 gives 2.0 for the trimmed original and then 3.2 for
                                    // the second piece.
                                    if (currentEndPoint < framEndPoint)
                                    {
                                        endPoint = currentEndPoint;
                                    }
                                    else
                                    {
                                        endPoint = framEndPoint;
                                    }

                                    // We'll insert a copy of the old line into the temp table.
                                    DataRow newRow = tableToUpdate.NewRow();
                                    // The new row gets no nBFWSeg or nEFWSeg. Those columns are
                                    // filled by the framework update that runs after da.Update.
                                    newRow["id"] = newID++;
                                    newRow["oid"] = dataRow["oid"];
                                    newRow["nBPRNo"] = dataRow["PRNo"];
                                    newRow["nbmp"] = dataRow["FWBMP"];
                                    newRow["nEPRNo"] = dataRow["PRNo"];
                                    newRow["nemp"] = endPoint;
                                    newRow["Side"] = dataRow["Side"];
                                    newRow["LayerTypeID"] = dataRow["LayerTypeID"];
                                    newRow["NetworkID"] = dataRow["NetworkID"];
                                    newRow["nGUID"] = Guid.NewGuid().ToString();
                                    newRow["oPRNo"] = dataRow["oPRNo"];
                                    tableToUpdate.Rows.Add(newRow);

                                    // Don't update the framework information, it'll be done later
                                }

                                int currentPercent = progress * 100 / totalRows;
                                if (currentPercent != thisPercent)
                                {
                                    thisPercent = currentPercent;
                                    _StatusForm.UpdateProgress(thisPercent);
                                }
                            }

                            // Now set up our update sql
                            da.UpdateCommand = (SqlCommand)_Transaction.CreateCommand();
                            // The adapter uses UpdateCommand for rows modified in tableToUpdate
                            // and InsertCommand for rows added to it. Rows that were not changed
                            // are not sent back.
                            da.UpdateCommand.CommandText = "UPDATE #OldNet_LR SET nemp=@nemp, nBFWSeg=@nBFWSeg, nEFWSeg=@nEFWSeg WHERE ID=@ID";
                            da.UpdateCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            da.UpdateCommand.Parameters.Add("@nBFWSeg", SqlDbType.Int).SourceColumn = "nBFWSeg";
                            da.UpdateCommand.Parameters.Add("@nEFWSeg", SqlDbType.Int).SourceColumn = "nEFWSeg";
                            da.UpdateCommand.Parameters.Add("@ID", SqlDbType.Int).SourceColumn = "ID";

                            // and the insert sql
                            da.InsertCommand = (SqlCommand)_Transaction.CreateCommand();
                            // Inserted rows are marked with bNew = 1 so they can be told apart
                            // from the lines that were loaded originally.
                            da.InsertCommand.CommandText = "INSERT INTO #OldNet_LR (ID, oid, nBPRNo, nbmp, nEPRNo, nemp, Side, LayerTypeID, NetworkID, nGUID, oPRNo, bNew) SELECT @id, @oid, @nBPRNo, @nbmp, @nEPRNo, @nemp, @Side, @LayerTypeID, @NetworkID, @nGUID, @oPRNo, 1";

                            da.InsertCommand.Parameters.Add("@id", SqlDbType.Int).SourceColumn = "id";
                            da.InsertCommand.Parameters.Add("@oid", SqlDbType.Int).SourceColumn = "oid";
                            da.InsertCommand.Parameters.Add("@nBPRNo", SqlDbType.Int).SourceColumn = "nBPRNo";
                            da.InsertCommand.Parameters.Add("@nbmp", SqlDbType.Decimal).SourceColumn = "nbmp";
                            da.InsertCommand.Parameters.Add("@nEPRNo", SqlDbType.Int).SourceColumn = "nEPRNo";
                            da.InsertCommand.Parameters.Add("@nemp", SqlDbType.Decimal).SourceColumn = "nemp";
                            da.InsertCommand.Parameters.Add("@Side", SqlDbType.SmallInt).SourceColumn = "Side";
                            da.InsertCommand.Parameters.Add("@LayerTypeID", SqlDbType.Int).SourceColumn = "LayerTypeID";
                            da.InsertCommand.Parameters.Add("@NetworkID", SqlDbType.Int).SourceColumn = "NetworkID";
                            da.InsertCommand.Parameters.Add("@nGUID", SqlDbType.VarChar).SourceColumn = "nGUID";
                            da.InsertCommand.Parameters.Add("@oPRNo", SqlDbType.Int).SourceColumn = "oPRNo";

                            // Only InsertCommand has its Transaction assigned explicitly here.
                            // UpdateCommand relies on whatever _Transaction.CreateCommand sets up.
                            da.InsertCommand.Transaction = _Transaction;

                            // and update
                            da.Update(tableToUpdate);
                        }
                    }
                }

                // now that we've split any lines that had segments that contained two networks, we'll go ahead and update the framework references.
                sql = "UPDATE oldS SET oldS.nBFWSeg=fw.ID, oldS.BPT=fw.BPT, oldS.BPTOffset=oldS.nBMP - fw.BMP " +
                      "FROM #OldNet_LR oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nBPRNo=fw.PRNo AND oldS.nBMP >= fw.BMP AND oldS.nBMP < fw.EMP " +
                      "WHERE oldS.nBFWSeg < 1;" + Environment.NewLine + "   " +
                      "UPDATE oldS SET oldS.nEFWSeg=fw.ID, oldS.EPT=fw.EPT, oldS.EPTOffset=fw.EMP - oldS.nEMP " +
                      "FROM #OldNet_LR oldS INNER JOIN #NewFW_FW_FWSegMst fw ON oldS.nEPRNo=fw.PRNo AND oldS.nEMP > fw.BMP AND oldS.nEMP <= fw.EMP " +
                      "WHERE oldS.nEFWSeg < 1;";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql);

                // The progress bar is reset so the next step starts from zero.
                _StatusForm.UpdateProgress(0);
            }
            catch (Exception ex)
            {
                throw new VELVATEC.Roadsoft.Core.CoreException("An exception was thrown " + task + ".", ex);
            }
        }

        /// <summary>
        /// Gets the list of features to repopulate, based on wheher the feature layers have data and whether the jurisdiction has crash
        /// data.
        /// </summary>
        private List<RoadsoftLayerType> GetLayersToReload()
        {
            List<RoadsoftLayerType> layersToPopulate = new List<RoadsoftLayerType>();

            // A layer is reloaded only when its feature table both exists and has rows. Checking
            // existence first keeps TableHasRows from querying a table that is not there.
            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Bridge_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_Bridge_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.Bridge);
            }

            // City jurisdictions never reload the crash layer. EmptyDataTables applies the same
            // rule when it leaves the crash tables alone.
            if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.City)
            {
                if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Crash_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_Crash_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
                {
                    layersToPopulate.Add(RoadsoftLayerType.Crash);
                }
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_Hydro_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_Hydro_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.Hydrography);
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_HydroPoly_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_HydroPoly_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.HydrographyPolygon);
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_Misc_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_Misc_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.Miscellaneous);
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_Road_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_Road_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.NonFrameworkRoads);
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_Rail_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_Rail_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.Railroad);
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_River_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_River_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.River);
            }

            if (CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_FW_School_FEA") && CommonDBUtils.TableHasRows("RSUser.TTK_FW_School_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
            {
                layersToPopulate.Add(RoadsoftLayerType.SchoolDistrict);
            }

            return layersToPopulate;
        }

        /// <summary>
        /// Empties all necessary data tables.
        /// </summary>
        private void EmptyDataTables()
        {
            string task = "Emptying tables";

            _StatusForm.SetStatus(task);

            string tableName = string.Empty;

            try
            {
                // Child tables are listed ahead of the tables they depend on, such as ROAD_Segment
                // near the end of the road group and Bridge last among the bridge tables. Keep
                // this order when adding entries so that dependent rows are emptied before their
                // parents.
                List<string> tables = new List<string>() { "dbo.Strategy_Segment", "dbo.ROAD_AADT", "dbo.ROAD_ADT", "dbo.ROAD_Alias", "dbo.ROAD_AliasPR", "dbo.ROAD_CurbGutter",
                    "dbo.ROAD_SegmentCustomFields", "dbo.ROAD_GenericFields", "dbo.ROAD_History", "dbo.ROAD_OtherRatings", "dbo.ROAD_Restriction", "dbo.ROAD_ScheduledMaintenance",
                "dbo.ROAD_Shoulder", "dbo.ROAD_Traffic", "dbo.ROAD_ExportRALLANEXLocation", "dbo.ROAD_IBR", "dbo.ROAD_IBR_Presets", "dbo.ROAD_SurfaceDesign", "dbo.ROAD_Segment", "dbo.ROAD_MIRE" };

                // Crash tables are emptied only for jurisdictions that are not cities. This
                // matches the way crash layers are chosen in GetLayersToReload.
                if (_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.City)
                {
                    tables.AddRange(new List<string> { "dbo.CRASH_Intersections", "dbo.CRASH" });
                }

                tables.AddRange(new List<string> { "dbo.BridgeInv", "dbo.BridgeUserInv", "dbo.BridgeRoadway",
                "dbo.BridgeUserWay", "dbo.BridgeInspEvnt", "dbo.BridgeElemInsp", "dbo.BridgeUserInsp", "dbo.Bridge" });
                
                tables.AddRange(new List<string> { "dbo.FW_Intersection", "dbo.FW_AliasFWSeg",
                "dbo.ROAD_Curvature",
                "dbo.FW_FWSegIRRData", "dbo.FW_FWSegMst", "dbo.FW_MIRE" });

                tables.AddRange(new List<string> { "dbo.Interchange_Elements_Segments", "dbo.Interchange_Elements_Ramps", 
                "dbo.Interchange_Elements", "dbo.Interchanges" });

                int thisTeble = 0;

                int totalTables = tables.Count;

                int thisPercent = 0;

                // tableName is kept outside the loop so that the exception message can name the
                // table that failed.
                foreach (string table in tables)
                {
                    tableName = table;
                    thisTeble++;

                    _StatusForm.SetSubStatus(tableName.Replace("dbo.", string.Empty));

                    EmptyTable(tableName);

                    // The bar is updated only when the whole-number percent changes. With 40
                    // tables, each table adds 2 or 3 percent.
                    int currentPercent = thisTeble * 100 / totalTables;
                    if (currentPercent != thisPercent)
                    {
                        thisPercent = currentPercent;
                        _StatusForm.UpdateProgress(thisPercent);
                    }
                }

                using (DataTable userTable = DALUtils.Inline.GetDataTable(_Transaction, "SELECT ID FROM dbo.UserInfo"))
                {
                    {
                        _StatusForm.SetSubStatus("User Shape FEA tables");

                        foreach (DataRow row in userTable.Rows)
                        {
                            // Each user's feature tables are removed by calling the stored
                            // procedure once per UserInfo ID, inside the same transaction.
                            DALUtils.Procs.ExecuteNonQuery(_Transaction, "dbo.USER_DeleteFEATables", "@UserID", (int)row[0]);
                        }
                    }
                }

                // The row with UpdateVersionEnum=1 is replaced by a new row holding values 0 and
                // 1, in the table's column order.
                string sql = "DELETE FROM dbo.Crash_Update WHERE UpdateVersionEnum=1;\r\n" + 
                             "INSERT INTO dbo.Crash_Update SELECT 0, 1 ";

                DALUtils.Inline.ExecuteNonQuery(_Transaction, sql, null);

                _StatusForm.UpdateProgress(0);

                _StatusForm.SetStatusComplete(task);
            }
            catch (Exception ex)
            {
                // The failing table is included here. If the failure happens after the loop, this
                // still shows the last table processed.
                throw new VELVATEC.Roadsoft.Core.CoreException("An exception was thrown " + task + ": " + tableName + ".", ex);
            }

        }

        #endregion
    }
}
