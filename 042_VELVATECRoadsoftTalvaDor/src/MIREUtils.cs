/*
 * Compares local road inventory codes with JALLETEC codes and writes the chosen local codes into
 * the database. The Load methods run a populate procedure and then read each field's diff view
 * into a DataView with a row filter. Each Apply method reloads those views itself and takes the
 * rows with Checked=1. It stages their keys (ID, or PRNo/Bmp/Emp) and the local code in a #MIRE
 * temp table through SqlBulkCopy, then calls that field's stored procedure, with every field
 * sharing one connection and one transaction. Progress text is sent to a LongProcessStatusForm on
 * its UI thread. UploadToCloud is separate: it sends a zipped file geodatabase to a storage
 * container, tagged with the details held in a SubmitterInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.AzureStorage;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TalvaDor {
    /// <summary>
    /// Static helpers with no instance state; the storage connection string is the only static
    /// field.
    /// </summary>
    internal static class MIREUtils {
        /// <summary>
        /// Read only by UploadToCloud, which builds its AzureStorageHelper from this string.
        /// </summary>
        private static string MIRE_AZURE_CONNECTION_STRING = "DefaultEndpointsProtocol=https;AccountName=<storage-account-name>;AccountKey=<storage-account-key>;EndpointSuffix=core.windows.net";

        /// <summary>
        /// Submitter details whose name, agency and email UploadToCloud copies into the upload's
        /// metadata.
        /// </summary>
        internal class SubmitterInfo {
            public SubmitterInfo(string name, string agency, string email, string note = null) {
                this.Name = name;
                this.Agency = agency;
                this.Email = email;
                this.Note = note;
            }

            public string Name { get; set; }
            public string Agency { get; set; }
            public string Email { get; set; }
            public string Note { get; set; }

            /// <summary>
            /// Joins the two parts with a comma and a space, so Name "A" and Agency "B" give "A,
            /// B". A null part becomes an empty string in the concatenation.
            /// </summary>
            public string NameAndAgency => this.Name + ", " + this.Agency;
        }

        /// <summary>
        /// Both intersection methods loop over these values in declaration order, so every member
        /// needs a case in both switches. The Load switch throws for a member it does not handle.
        /// </summary>
        enum MIREIntField {
            TrafficControl,
            Geometry
        }

        /// <summary>
        /// The segment methods loop over these seven values in declaration order; each needs a case
        /// in the Apply switch and in the Load switch, which throws otherwise.
        /// </summary>
        enum MIRESegField {
            SurfaceType,
            ThroughLanes,
            MedianType,
            FacilityType,
            TravelDirection,
            AccessControl,
            IsPaved
        }

        /// <summary>
        /// Pushes checked local intersection codes into the JALLETEC tables. Every field shares one
        /// transaction, so either all fields are applied or, if anything throws, disposing the
        /// uncommitted transaction rolls all of them back.
        /// </summary>
        internal static void ApplyLocalIntersectionDataToJALLETEC(LongProcessStatusForm statusForm) {
            
            // The populate procedure runs and every view is read before the connection and
            // transaction below are opened.
            Dictionary<MIREIntField, DataView> dataViews = LoadIntersectionDataViews(statusForm);

            int OverallCount = 0;

            // DataView.Count counts only rows that pass the RowFilter, so this total is the number
            // of candidate rows before the Checked test.
            foreach (KeyValuePair<MIREIntField, DataView> dataView in dataViews) {
                OverallCount += dataView.Value.Count;
            }

            // With no candidate rows in any view, the method returns without opening a connection
            // or calling any update procedure.
            if (OverallCount == 0) {
                return;
            }

            using SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
            // The connection must be open before BeginTransaction, and every later command and the
            // bulk copy are enlisted in this one transaction.
            connection.Open();
            using SqlTransaction transaction = connection.BeginTransaction();

            foreach (MIREIntField mireIntField in typeof(MIREIntField).GetEnumValues()) {
                string tableSql = string.Empty;
                string tempTableSql = string.Empty;
                string localCodeString = string.Empty;
                Type localCodeType = null;
                string conflationStatus = string.Empty;
                switch (mireIntField) {
                    case MIREIntField.TrafficControl:
                        tableSql = "dbo.MIREInts_LocalToJALLETEC_TrafficControl";
                        tempTableSql = "MIRETrafficControl tinyint";
                        localCodeString = "LocalTrafficControlCode";
                        localCodeType = typeof(byte);
                        conflationStatus = "Traffic Control";
                        break;
                    case MIREIntField.Geometry:
                        tableSql = "dbo.MIREInts_LocalToJALLETEC_Geometry";
                        tempTableSql = "MIREGeometry smallint";
                        localCodeString = "LocalGeometryCode";
                        localCodeType = typeof(byte);
                        conflationStatus = "Geometry";
                        break;
                }

                string SubmittingExtent = string.Empty;

                // County road commissions submit only LegalSystemCode 4 or 5 and municipalities
                // only 2 or 3; any other jurisdiction type adds no clause and submits every row
                // the view kept.
                if (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.County_Road_Commission ) {
                    SubmittingExtent += " AND (LegalSystemCode=4 OR LegalSystemCode=5)";
                }
                if (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.Municipality ) {
                    SubmittingExtent += " AND (LegalSystemCode=2 OR LegalSystemCode=3)";
                }

                // ToTable copies only the rows that pass the view's RowFilter, and Select then
                // applies Checked=1 plus the extent clause. For a municipality the expression is
                // "Checked=1 AND (LegalSystemCode=2 OR LegalSystemCode=3)".
                DataRow[] selectedRows = dataViews[mireIntField].ToTable().Select("Checked=1" + SubmittingExtent);
                // A field with no selected rows is skipped entirely, so no temp table, bulk copy
                // or procedure call happens for it.
                if (selectedRows.Length == 0) {
                    continue;
                }

                //update status message
                statusForm.DoOnUIThread(() => { statusForm.SetSubStatus($"Updating JALLETEC data for {conflationStatus}..."); });

                //drop temp table if it already exists
                DropTempTable(transaction, "#MIRE");
                //create temp table
                string tempTableCreateSql = $"CREATE TABLE #MIRE (ID int NOT NULL PRIMARY KEY, {tempTableSql})";
                // #MIRE is scoped to this connection's session, so it is created, filled and used
                // on this one connection. Dropping it first lets each field in the loop recreate
                // it with its own code column.
                DALUtils.Inline.ExecuteNonQuery(transaction, tempTableCreateSql);
                //bulk copy to temp table
                SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction);
                // The bulk copy is bound to the same connection and transaction, so its rows roll
                // back with everything else.
                bulkCopy.DestinationTableName = "#MIRE";

                //make a copy of the selected rows and their columns, to be sent as the bulk copy object
                DataTable copyDataTable = new DataTable();
                copyDataTable.Columns.Add("ID", typeof(int));
                // Column types follow the temp table. Without column mappings, SqlBulkCopy matches
                // columns by position, so ID must stay first and the code second.
                copyDataTable.Columns.Add(localCodeString, localCodeType);

                foreach (DataRow selectedRow in selectedRows) {
                    DataRow copyRow = copyDataTable.NewRow();
                    copyRow["ID"] = selectedRow["ID"];
                    copyRow[localCodeString] = selectedRow[localCodeString];
                    copyDataTable.Rows.Add(copyRow);
                }

                // Sends every copied row into #MIRE inside the transaction; the field's procedure
                // runs right after.
                bulkCopy.WriteToServer(copyDataTable);

                //run update on data table
                DALUtils.Inline.ExecuteNonQuery(transaction, tableSql, 60);
            }
            transaction.Commit();
            // Close runs only on success; after an exception the using declarations dispose the
            // transaction and the connection instead.
            connection.Close();
        }

        /// <summary>
        /// Works like the intersection version but keys rows by PRNo and Bmp, handles seven fields,
        /// and adds no LegalSystemCode clause to the Checked filter. It commits all fields
        /// together, or none if one fails.
        /// </summary>
        internal static void ApplyLocalSegmentDataToJALLETEC(LongProcessStatusForm statusForm) {
            Dictionary<MIRESegField, DataView> dataViews = LoadSegmentDataViews(statusForm);

            int OverallCount = 0;

            foreach (KeyValuePair<MIRESegField, DataView> dataView in dataViews) {
                OverallCount += dataView.Value.Count;
            }

            if (OverallCount == 0) {
                return;
            }

            using SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
            connection.Open();
            using SqlTransaction transaction = connection.BeginTransaction();

            foreach (MIRESegField mireSegField in typeof(MIRESegField).GetEnumValues()) {
                string tableSql = string.Empty;
                string tempTableSql = string.Empty;
                string localCodeString = string.Empty;
                Type localCodeType = null;
                string conflationStatus = string.Empty;
                // Surface type and through lanes are staged as byte into tinyint columns; the
                // other five fields as short into smallint.
                switch (mireSegField) {
                    case MIRESegField.SurfaceType:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_SurfaceType";
                        tempTableSql = "MIRESurfType tinyint";
                        localCodeString = "LocalSurfaceTypeCode";
                        localCodeType = typeof(byte);
                        conflationStatus = "Surface Type";
                        break;
                    case MIRESegField.ThroughLanes:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_ThruLanes";
                        tempTableSql = "MIREThruLanes tinyint";
                        localCodeString = "LocalThruLanesCode";
                        localCodeType = typeof(byte);
                        conflationStatus = "Through Lanes";
                        break;
                    case MIRESegField.MedianType:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_MedianType";
                        tempTableSql = "MIREMedianType smallint";
                        localCodeString = "LocalMedianTypeCode";
                        localCodeType = typeof(short);
                        conflationStatus = "Median Type";
                        break;
                    case MIRESegField.FacilityType:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_FacilityType";
                        tempTableSql = "MIREFacilityType smallint";
                        localCodeString = "LocalFacilityTypeCode";
                        localCodeType = typeof(short);
                        conflationStatus = "Facility Type";
                        break;
                    case MIRESegField.TravelDirection:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_TravelDirection";
                        tempTableSql = "MIRETravelDirection smallint";
                        localCodeString = "LocalTravelDirectionCode";
                        localCodeType = typeof(short);
                        conflationStatus = "Travel Direction";
                        break;
                    case MIRESegField.AccessControl:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_AccessControl";
                        tempTableSql = "MIREAccessControl smallint";
                        localCodeString = "LocalAccessControlCode";
                        localCodeType = typeof(short);
                        conflationStatus = "Access Control";
                        break;
                    case MIRESegField.IsPaved:
                        tableSql = "dbo.MIRE_LocalToJALLETEC_IsPaved";
                        tempTableSql = "JALLETECPaved smallint";
                        localCodeString = "LocalPavedCode";
                        localCodeType = typeof(short);
                        conflationStatus = "Is Paved";
                        break;
                }

                // Only Checked=1 is applied on top of the view's RowFilter, so every checked row
                // of every legal system the view kept is submitted.
                DataRow[] selectedRows = dataViews[mireSegField].ToTable().Select("Checked=1");
                if (selectedRows.Length == 0) {
                    continue;
                }

                //update status message
                statusForm.DoOnUIThread(() => { statusForm.SetSubStatus($"Updating JALLETEC data for {conflationStatus}..."); });

                //drop temp table if it already exists
                DropTempTable(transaction, "#MIRE");
                //create temp table
                string tempTableCreateSql = $"CREATE TABLE #MIRE (PRNo int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, {tempTableSql},\r\nPRIMARY KEY (PRNo, Bmp))";
                // The temp table's primary key is PRNo plus Bmp. Two selected rows with the same
                // route number and start point make the bulk copy fail, which rolls back every
                // field.
                DALUtils.Inline.ExecuteNonQuery(transaction, tempTableCreateSql);
                //bulk copy to temp table
                SqlBulkCopy bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction);
                bulkCopy.DestinationTableName = "#MIRE";

                //make a copy of the selected rows and their columns, to be sent as the bulk copy object
                DataTable copyDataTable = new DataTable();
                copyDataTable.Columns.Add("PRNo", typeof(int));
                copyDataTable.Columns.Add("Bmp", typeof(decimal));
                copyDataTable.Columns.Add("Emp", typeof(decimal));
                // Columns are added in temp table order (PRNo, Bmp, Emp, then the code) because
                // the unmapped bulk copy matches by position.
                copyDataTable.Columns.Add(localCodeString, localCodeType);

                foreach (DataRow selectedRow in selectedRows) {
                    DataRow copyRow = copyDataTable.NewRow();
                    copyRow["PRNo"] = selectedRow["PRNo"];
                    copyRow["Bmp"] = selectedRow["Bmp"];
                    copyRow["Emp"] = selectedRow["Emp"];
                    copyRow[localCodeString] = selectedRow[localCodeString];
                    copyDataTable.Rows.Add(copyRow);
                }

                // Writes the selected segments into #MIRE before the field's stored procedure is
                // executed.
                bulkCopy.WriteToServer(copyDataTable);

                //run update on data table
                DALUtils.Inline.ExecuteNonQuery(transaction, tableSql, 60);
            }
            transaction.Commit();
            connection.Close();
        }

        /// <summary>
        /// Runs the intersection populate procedure, then builds one filtered DataView per field
        /// from its diff view. Each view leaves out LegalSystemCode 1 and is ordered by SortName
        /// and ID.
        /// </summary>
        private static Dictionary<MIREIntField, DataView>
            LoadIntersectionDataViews(LongProcessStatusForm statusForm) {
            // Must run before any diff view is queried below; it goes through the connection info,
            // not through the Apply transaction.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_PopulateIntersection_MIRE");
            Dictionary<MIREIntField, DataView> dataViews = new Dictionary<MIREIntField, DataView>();

            foreach (MIREIntField mireIntField in typeof(MIREIntField).GetEnumValues()) {
                string jalletecViewName = string.Empty;
                string conflationStatus = string.Empty;
                string filterString = string.Empty;
                string localCode = string.Empty;
                string jalletecCode = string.Empty;
                switch (mireIntField) {
                    case MIREIntField.TrafficControl:
                        jalletecViewName = "dbo.MIRE_IntTrafficControlDiff_VIEW";
                        conflationStatus = "Traffic Control";
                        localCode = "LocalTrafficControlCode";
                        jalletecCode = "JALLETECTrafficControlCode";
                        break;
                    case MIREIntField.Geometry:
                        jalletecViewName = "dbo.MIRE_IntGeometryDiff_VIEW";
                        conflationStatus = "Geometry";
                        localCode = "LocalGeometryCode";
                        jalletecCode = "JALLETECGeometryCode";
                        break;
                    // An enum value without a case stops the load with an exception, which the
                    // Apply caller does not catch.
                    default:
                        throw new Exception(
                            "Invalid MIRE Field Value set. Cannot Populate data view.");
                }

                // The lambda captures conflationStatus, which is declared inside the loop, so each
                // message shows its own field's label.
                statusForm.DoOnUIThread(() => { statusForm.SetSubStatus($"Loading data for {conflationStatus}..."); });
                // Reads the whole view into memory; the RowFilter set below only hides rows and
                // leaves the table's contents unchanged.
                DataTable localDiffView = DALUtils.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT * FROM " + jalletecViewName + " WHERE LegalSystemCode!=1 ORDER BY SortName, ID");
                // The filter is set afterwards on this same DataView object, so the view kept in
                // the dictionary is the filtered one.
                dataViews.Add(mireIntField, new DataView(localDiffView));
                // Both branches require local>0, so the filter keeps every row with a positive
                // local code whose JALLETEC code is 0 or positive. For example, local 3 with JALLETEC 0 or
                // 5 is kept; local 0 is dropped.
                filterString = $"({jalletecCode}>0 AND {localCode}>0) OR ({jalletecCode}=0 AND {localCode}>0)";
                dataViews[mireIntField].RowFilter = filterString;
            }

            return dataViews;
        }

        /// <summary>
        /// Runs the road populate procedure and builds one filtered DataView per segment field.
        /// Rows are ordered by SortName, PRNo and Bmp, and LegalSystemCode 1 is left out.
        /// </summary>
        private static Dictionary<MIRESegField, DataView> LoadSegmentDataViews(LongProcessStatusForm statusForm) {
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_PopulateROAD_MIRE");
            Dictionary<MIRESegField, DataView> dataViews = new();

            foreach (MIRESegField mireSegField in typeof(MIRESegField).GetEnumValues()) {
                string jalletecViewName = string.Empty;
                string conflationStatus = string.Empty;
                string filterString = string.Empty;
                string localCode = string.Empty;
                string jalletecCode = string.Empty;
                // The value the filter below compares both codes against: 0 for every field except
                // IsPaved, which uses 99.
                int defaultCode = 0;

                switch (mireSegField) {
                    case MIRESegField.SurfaceType:
                        jalletecViewName = "dbo.MIRE_SurfTypeDiff_VIEW";
                        conflationStatus = "Surface Type";
                        localCode = "LocalSurfaceTypeCode";
                        jalletecCode = "JALLETECSurfaceTypeCode";
                        break;
                    case MIRESegField.ThroughLanes:
                        jalletecViewName = "dbo.MIRE_ThruLanesDiff_VIEW";
                        conflationStatus = "Through Lanes";
                        // The through lanes columns have spaces in their names, so they are
                        // bracketed for the DataView filter expression.
                        localCode = "[Local Thru Lanes]";
                        jalletecCode = "[JALLETEC MIRE Thru Lanes]";
                        break;
                    case MIRESegField.MedianType:
                        jalletecViewName = "dbo.MIRE_MedianTypeDiff_VIEW";
                        conflationStatus = "Median Type";
                        localCode = "LocalMedianTypeCode";
                        jalletecCode = "JALLETECMedianTypeCode";
                        break;
                    case MIRESegField.FacilityType:
                        jalletecViewName = "dbo.MIRE_FacilityTypeDiff_VIEW";
                        conflationStatus = "Facility Type";
                        localCode = "LocalFacilityTypeCode";
                        jalletecCode = "JALLETECFacilityTypeCode";
                        break;
                    case MIRESegField.TravelDirection:
                        jalletecViewName = "dbo.MIRE_TravelDirectionDiff_VIEW";
                        conflationStatus = "Travel Direction";
                        localCode = "LocalTravelDirectionCode";
                        jalletecCode = "JALLETECTravelDirectionCode";
                        break;
                    case MIRESegField.AccessControl:
                        jalletecViewName = "dbo.MIRE_AccessControlDiff_VIEW";
                        conflationStatus = "Access Control";
                        localCode = "LocalAccessControlCode";
                        jalletecCode = "JALLETECAccessControlCode";
                        break;
                    case MIRESegField.IsPaved:
                        jalletecViewName = "dbo.MIRE_IsPavedDiff_VIEW";
                        conflationStatus = "Is Paved";
                        localCode = "LocalPavedCode";
                        jalletecCode = "JALLETECPavedCode";
                        defaultCode = 99;
                        break;
                    default: {
                        throw new Exception(
                            "Invalid MIRE Field Value set. Cannot Populate data view.");
                    }
                }

                statusForm.DoOnUIThread(() => { statusForm.SetSubStatus($"Loading data for {conflationStatus}..."); });

                // Loads the full diff view; unlike the intersection query, rows are ordered by
                // route and start point.
                var localDiffView = DALUtils.Inline.GetDataTable(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    "SELECT * FROM " + jalletecViewName +
                    " WHERE LegalSystemCode!=1 ORDER BY SortName, PRNo, Bmp");
                dataViews.Add(mireSegField, new DataView(localDiffView));
                // This reduces to local<>default whenever the JALLETEC code is not null. For example,
                // for IsPaved, local 99 is dropped, while local 1 is kept whether JALLETEC is 1, 2 or
                // 99.
                filterString = $"({jalletecCode}<>{defaultCode} AND {localCode}<>{defaultCode}) OR ({jalletecCode}={defaultCode} AND {localCode}<>{defaultCode})";
                dataViews[mireSegField].RowFilter = filterString;
            }

            return dataViews;
        }

        /// <summary>
        /// Sends the file to a fixed container, creating the container first if the validity check
        /// fails. Before each step it updates currentStatus, so a wrapped exception names the step
        /// that failed.
        /// </summary>
        internal static void UploadToCloud(string zippedFileGDBPath, SubmitterInfo submitterInfo) {
            string currentStatus = "Initializing Azure Storage Helper";

            try {
                AzureStorageHelper helper = new AzureStorageHelper(MIRE_AZURE_CONNECTION_STRING);
                // The container name is a constant, so every upload goes to the same container
                // whoever submits it.
                string coordinatorAgency = "fw26";

                //See if the container exists first
                currentStatus = "Ensuring " + coordinatorAgency + " container exists";
                if (!helper.ContainerKeyIsValid(coordinatorAgency)) {
                    helper.CreateContainer(coordinatorAgency);
                }

                //upload the file
                currentStatus = "Uploading zipped file gdb to cloud";

                // SubmissionDate is local time formatted by the current culture's default
                // ToString, so its text depends on the machine's settings.
                Dictionary<string, string> metadata = new Dictionary<string, string> {
                    { "Submitter", submitterInfo.Name }, { "Agency", submitterInfo.Agency },
                    { "Email", submitterInfo.Email }, { "SubmissionDate", DateTime.Now.ToString() }
                };

                helper.UploadFileToContainer(coordinatorAgency, zippedFileGDBPath, metadata);
            } catch (Exception ex) {
                // For example, a failed upload surfaces as "Exception Uploading zipped file gdb to
                // cloud" with the original exception as InnerException.
                throw new Exception("Exception " + currentStatus, ex);
            }
        }
        /// <summary>
        /// Drops the table only if OBJECT_ID finds it in tempdb for this session. On the first
        /// field nothing is dropped; on later fields the previous field's #MIRE is removed.
        /// </summary>
        private static void DropTempTable(SqlTransaction transaction, string table){
            DALUtils.Inline.ExecuteNonQuery(transaction, $"IF (SELECT OBJECT_ID('tempdb..{table}')) IS NOT NULL DROP TABLE {table}");
        }
    }


}
