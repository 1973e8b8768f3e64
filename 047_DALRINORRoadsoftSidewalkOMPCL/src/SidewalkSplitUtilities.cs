/*
 * Splits one sidewalk record into two at a milepoint inside a single database transaction.
 * SplitSegment copies the sidewalk row, then makes the original end at the split and the copy
 * start there. It then duplicates the original's inspections with their activities, obstructions,
 * custom fields, work-order links and FS_Features rows onto the copy, flagging copies with IsNew.
 * GetCSVofColumnNames builds the column lists for these INSERT ... SELECT copies from each table's
 * schema, leaving out key columns so copies don't reuse the source keys. Any failure rolls back
 * every step and rethrows.
 */
using DALRINOR.Common.DB.PCL;
using System;
using System.Data.Common;
using System.Data;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using SharedUtils = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    public static class SidewalkSplitUtilities
    {
        /// <summary>
        /// bmp and emp must be the record's current begin and end milepoints, because both lengths
        /// are computed from these arguments and not read from the row, and splitMilepoint is
        /// expected between them. Example: bmp 1.0, split 1.2 and emp 1.5 give the original 0.2
        /// mile (1056 ft) and the copy 0.3 mile (1584 ft).
        /// </summary>
        public static long SplitSegment(double splitMilepoint, double bmp, double emp, int sidewalkID)
        {
            // Stays 0 unless the copy is inserted, and the finally block commits only when it is
            // positive.
            long newSidewalkId = 0;

            // Every write uses this one connection and its transaction, so the split is applied
            // completely or not at all.
            using (var conn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                using (var trans = conn.BeginTransaction())
                {
                    try
                    {
                        // Need to insert a copy of existing sidewalke and alter the profile Emp and Bmp values  Then update

                        string colNames = GetCSVofColumnNames("[dbo.Sidewalk]", true);

                        // The copy lists only non-key columns, so the new row gets its own key.
                        // SQLite's last_insert_rowid() returns that key, and the cast needs the
                        // scalar to be a boxed long.
                        newSidewalkId = (long)Inline.GetScalar(trans, "INSERT INTO [dbo.Sidewalk] (" + colNames + ") SELECT " + colNames + " FROM [dbo.Sidewalk] WHERE ID=@ID; SELECT last_insert_rowid() AS [ID]", "@ID",
                                sidewalkID);

                        // A non-positive id skips every other step and leaves the transaction
                        // uncommitted.
                        if (newSidewalkId > 0)
                        {

                            // Adjust ORIGINAL Sidewalk record to end at the split milepoint.
                            int newLength = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)(splitMilepoint -  bmp));
                            // Length is stored as whole feet converted from the milepoint
                            // difference, and the original keeps its bmp.
                            Inline.ExecuteNonQuery(trans, "UPDATE [dbo.Sidewalk] SET emp = @MP, Length=@Length, IsUpdated=1, IsAdjusted=1 WHERE ID=@ID ",
                                "@ID", sidewalkID,
                                "@MP", splitMilepoint,
                                "@Length", newLength);

                            // Adjust NEW Sidewalk record to start at the split milepoint.
                            newLength = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((decimal)(emp - splitMilepoint));
                            // Both rows get IsUpdated and IsAdjusted, but only the copy gets
                            // IsNew.
                            Inline.ExecuteNonQuery(trans, "UPDATE [dbo.Sidewalk] SET bmp = @MP, Length=@Length, IsUpdated=1, IsAdjusted=1, IsNew=1 WHERE ID=@ID ",
                                "@ID", newSidewalkId,
                                "@MP", splitMilepoint,
                                "@Length", newLength);


                            // Copy the inspections to the new 
                            DataTable inspectionIDs = Inline.GetDataTable(trans, "SELECT ID FROM [dbo.Sidewalk_Inspection] WHERE SidewalkID=@SidewalkID"
                                                                                , "@SidewalkID", sidewalkID);
                            colNames = GetCSVofColumnNames("[dbo.Sidewalk_Inspection]", true);
                            // SidewalkID is taken out of the list and put first in the INSERT,
                            // with the new sidewalk id written as a literal in the matching SELECT
                            // position.
                            colNames = colNames.Replace("SidewalkID,", "");
                            foreach (DataRow r in inspectionIDs.Rows)
                            {
                                long tempID = (long)r["ID"];
                                long newInspectionID = (long)Inline.GetScalar(trans, "INSERT INTO [dbo.Sidewalk_Inspection] (SidewalkID," + colNames 
                                                                                + ") SELECT " + newSidewalkId.ToString() + "," + colNames + " FROM [dbo.Sidewalk_Inspection] WHERE ID=@ID; SELECT last_insert_rowid() AS [ID]", "@ID",
                                                                                tempID);
                                if (newInspectionID > 0)
                                {
                                    // Each copied inspection gets the source inspection's activity
                                    // rows, pointed at the new inspection id; only
                                    // ProposedActivityID and Memo are carried over.
                                    Inline.ExecuteNonQuery(trans, "INSERT INTO [dbo.Sidewalk_InspectionActivity] (InspectionID, ProposedActivityID, Memo) SELECT " + newInspectionID.ToString() + ",ProposedActivityID, Memo FROM [dbo.Sidewalk_InspectionActivity] WHERE InspectionID=@InspectionID ",
                                                "@InspectionID", tempID);
                                    Inline.ExecuteNonQuery(trans, "UPDATE [dbo.Sidewalk_Inspection] SET IsNew=1 WHERE ID=@ID ",
                                            "@ID", newInspectionID);
                                }
                            }

                            // Copy the Obstructions to the new 
                            colNames = GetCSVofColumnNames("[dbo.Sidewalk_Obstruction]", true);
                            colNames = colNames.Replace("SidewalkID,", "");
                            // All obstructions are copied in one statement, because unlike
                            // inspections they have no child rows that need the new ids.
                            Inline.ExecuteNonQuery(trans, "INSERT INTO [dbo.Sidewalk_Obstruction] (SidewalkID," + colNames + ") SELECT " + newSidewalkId.ToString() + "," + colNames + " FROM [dbo.Sidewalk_Obstruction] WHERE SidewalkID=@SidewalkID ",
                                                    "@SidewalkID", sidewalkID);
                            // Flags every obstruction that now belongs to the new sidewalk.
                            Inline.ExecuteNonQuery(trans, "UPDATE [dbo.Sidewalk_Obstruction] SET IsNew=1 WHERE SidewalkID=@ID ",
                                    "@ID", newSidewalkId);

                            // Copy the Custom Fields to the new 
                            colNames = GetCSVofColumnNames("[dbo.SidewalkCustomFields]", true);
                            // The custom-fields row is keyed by the sidewalk ID, which is set
                            // explicitly to the new id. The comma prefix keeps the statement valid
                            // when the table has no non-key columns, and then only ID is inserted.
                            if (colNames.Length > 0)
                                colNames = "," + colNames;
                            Inline.ExecuteNonQuery(trans, "INSERT INTO [dbo.SidewalkCustomFields] (ID" + colNames + ") SELECT " + newSidewalkId.ToString() + colNames + " FROM [dbo.SidewalkCustomFields] WHERE ID=@SidewalkID ",
                                                    "@SidewalkID", sidewalkID);


                            //Copy Workorder items
                            DataTable workOrderItemIDs = Inline.GetDataTable(trans, "SELECT WOItemID FROM [dbo.Sidewalk_WOSidewalk] WHERE SidewalkID=@SidewalkID"
                                                                                , "@SidewalkID", sidewalkID);
                            colNames = GetCSVofColumnNames("[dbo.Sidewalk_WorkOrder]", true);

                            // Each linked work order is duplicated rather than shared, so the copy
                            // gets its own work-order row.
                            foreach (DataRow r in workOrderItemIDs.Rows)
                            {
                                long wID = (long)r["WOItemID"];
                                long newWorkOrderID = (long)Inline.GetScalar(trans, "INSERT INTO [dbo.Sidewalk_WorkOrder] (" + colNames + ") SELECT "
                                                                                + colNames + " FROM [dbo.Sidewalk_WorkOrder] WHERE ID=@ID; SELECT last_insert_rowid() AS [ID]", "@ID",
                                                                                wID);

                                if (newWorkOrderID > 0)
                                {
                                    // Links the duplicated work order to the new sidewalk and
                                    // carries over the original link's Activity.
                                    Inline.ExecuteNonQuery(trans, "INSERT INTO [dbo.Sidewalk_WOSidewalk] (WOItemID, SidewalkID,Activity) SELECT " + newWorkOrderID.ToString() + "," + newSidewalkId.ToString() +",Activity FROM [dbo.Sidewalk_WOSidewalk] WHERE SidewalkID=@SidewalkID AND WOItemID=@woID ",
                                                    "@SidewalkID", sidewalkID, "@woID", wID);
                                    Inline.ExecuteNonQuery(trans, "UPDATE [dbo.Sidewalk_WorkOrder] SET IsNew=1 WHERE ID=@ID ",
                                        "@ID", newWorkOrderID);
                                    // Runs on every pass and flags all links the new sidewalk has
                                    // so far.
                                    Inline.ExecuteNonQuery(trans, "UPDATE [dbo.Sidewalk_WOSidewalk] SET IsNew=1 WHERE SidewalkID=@ID ",
                                        "@ID", newSidewalkId);
                                }
                            }

                            // Copy the feature Sentinel to the new 
                            Inline.ExecuteNonQuery(trans, "INSERT INTO FS_Features (FSID, ModuleID, FeatureID, Status) SELECT FSID, ModuleID, " + newSidewalkId.ToString() + ", Status FROM FS_Features WHERE FeatureID=@FeatureID AND ModuleID=@ModuleID",
                                                    "@FeatureID", sidewalkID, "@ModuleID", 10);
                        }
                        

                    }
                    catch (Exception ex)
                    {
                        // Undoes every write of the split, including the copied row, and then
                        // rethrows with the cause as the inner exception.
                        trans.Rollback();
                        // Zeroing the id keeps the finally block from committing the rolled-back
                        // transaction.
                        newSidewalkId = 0;
                        throw new Exception("Error saving new Sidewalk Split. Sidewalk Split not saved.", ex);
                    }
                    finally
                    {
                        if (newSidewalkId > 0)
                            trans.Commit();
                    }
                    // Skipped when an exception escapes; the using blocks still dispose the
                    // transaction and the connection.
                    conn.Close();
                }
            }

            return newSidewalkId;
        }
        
        /// <summary>
        /// Reads column metadata on its own connection, outside any caller's transaction, by
        /// opening a reader on a full SELECT and taking its schema table. With excludeID, every
        /// column marked IsKey is dropped. Example: key ID plus Name and Bmp gives "Name,Bmp", and
        /// a table with only key columns gives an empty string. tableName goes into the SQL
        /// unchanged, so it must already be a usable, bracketed table name.
        /// </summary>
        public static string GetCSVofColumnNames(string tableName, bool excludeID)
        {
            string colnames = "";
            using (DbConnection conn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = "Select * from " + tableName;
                DataTable SchemaTable = cmd.ExecuteReader().GetSchemaTable();
                // The schema table has one row per result column, in select order.
                foreach (DataRow r in SchemaTable.Rows)
                {
                    if (!excludeID || !System.Convert.ToBoolean(r[SchemaTableColumn.IsKey]))
                    {
                        if (colnames.Length == 0)
                        {
                            // Column 0 of each schema row is taken as the column name.
                            colnames = r[0].ToString();
                        }
                        else
                        {
                            colnames = colnames + "," + r[0];
                        }
                    }
                }
                conn.Close();
            }
            return colnames;
        }
    }
}
