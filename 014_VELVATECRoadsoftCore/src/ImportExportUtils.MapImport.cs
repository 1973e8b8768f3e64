/*
 * Copies staged map filters from session temp tables into the live tables inside the caller's
 * transaction. When the jurisdictions match, it also copies global curve settings and report
 * definitions. Staged rows whose natural key already exists live are deleted first, so only new
 * items get inserted. Each remaining filter gets a new identity, and its criteria and manual road
 * segments are copied under it. The old-to-new ID pairs then re-point staged reports before those
 * are copied. Every step reads the shared #IMP_ tables, so the steps must run on the transaction's
 * connection in this order.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.SqlClient;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Common.DB;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class ImportExportUtils
    {
        /// <summary>
        /// When jurisdictionMatch is false, every imported filter is owned by the Admin user and
        /// the filters are the only thing copied.
        /// </summary>
        private static void ImportMapData(SqlTransaction trans, ExportContents contents, bool jurisdictionMatch)
        {
            int adminUserId = (int)CommonDBUtils.DAL.GetScalar((DbTransaction)trans, "SELECT TOP 1 ID FROM UserInfo WHERE UserName = 'Admin'");
            // Child rows are purged before #Imp_Filter because they find their duplicate parents
            // through that join; deleting the parents first would leave the children unmatched and
            // they would be imported.
            string cmdText = "DELETE #Imp_FILTER_ManualRoadSegments FROM #Imp_FILTER_ManualRoadSegments \r\n                     INNER JOIN #Imp_Filter ON #Imp_FILTER_ManualRoadSegments.FilterID=#Imp_Filter.ID \r\n                     INNER JOIN Filter ON (#Imp_Filter.Name = Filter.Name AND #Imp_Filter.LayerType = Filter.LayerType)";
            CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
            cmdText = "DELETE #Imp_FilterCriteria FROM #Imp_FilterCriteria \r\n              INNER JOIN #Imp_Filter ON #Imp_FilterCriteria.FilterID=#Imp_Filter.ID \r\n              INNER JOIN Filter ON (#Imp_Filter.Name = Filter.Name AND #Imp_Filter.LayerType = Filter.LayerType) ";
            CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
            cmdText = "DELETE #Imp_Filter FROM #Imp_Filter\r\n              INNER JOIN Filter ON (#Imp_Filter.Name = Filter.Name AND #Imp_Filter.LayerType = Filter.LayerType) ";
            CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
            ImportMapData_RemoveManuallySavedFilters(trans, contents, jurisdictionMatch);
            // The casts unbox exact types, so the staged ID must be smallint and UserID must be
            // int.
            DataTable dataTable = CommonDBUtils.DAL.GetDataTable((DbTransaction)trans, "SELECT ID, UserID FROM #IMP_Filter ");
            Dictionary<short, short> filterIdMap = new Dictionary<short, short>();
            foreach (DataRow row in dataTable.Rows)
            {
                short num = (short)row["ID"];
                short num2 = 0;
                int num3 = (int)row["UserID"];
                if (!jurisdictionMatch)
                    num3 = adminUserId;
                cmdText = "INSERT INTO Filter ([UserID], [LayerType], [Name], [Description], [Shared])    \r\n               SELECT @UserID, [LayerType], [Name], [Description], [Shared] FROM #IMP_Filter\r\n               WHERE ID = @ID ;\r\n               SELECT SCOPE_IDENTITY() AS 'NewID'";
                // If the scalar does not parse as a short, num2 stays 0, so no mapping is recorded
                // and no criteria or road segments are copied for this filter.
                short.TryParse(CommonDBUtils.DAL.GetScalar((DbTransaction)trans, cmdText, "@ID", num, "@UserID", num3).ToString(), out num2);
                if (num2 > 0)
                {
                    // For example, staged filter 3 inserted as live identity 41 stores 3→41, and
                    // its criteria and segments are then written with FilterID 41.
                    filterIdMap[num] = num2;
                    cmdText = "INSERT INTO FilterCriteria([FilterID], [ID], [FieldID], [Operator], [Values], [DisplayValues], [CriteriaGroup])     \r\n                  SELECT @NewID, [ID], [FieldID], [Operator], [Values], [DisplayValues], [CriteriaGroup] FROM #IMP_FilterCriteria \r\n                  WHERE FilterID = @ID";
                    CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText, "@NewID", num2, "@ID", num);
                    cmdText = "INSERT INTO FILTER_ManualRoadSegments([FilterID], [PRNo], [Bmp], [Emp]) \r\n                  SELECT @NewID, [PRNo], [Bmp], [Emp] FROM #IMP_FILTER_ManualRoadSegments \r\n                  WHERE FilterID = @ID";
                    CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText, "@NewID", num2, "@ID", num);
                }
            }
            if (jurisdictionMatch)
            {
                // For example, an export from 5.2 with GlobalSettings added in 5.0 replaces the
                // curve settings; an export from 4.9 leaves them untouched. Version.Parse needs at
                // least major.minor.
                Version v = Version.Parse(contents.DatabaseVersion);
                Version version = Version.Parse(CommonDBUtils.DAL.GetScalar((DbTransaction)trans, "SELECT Added FROM zlk_ImportExport_Map WHERE TableName = 'GlobalSettings'").ToString());
                if (v >= version)
                {
                    CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "DELETE FROM GlobalSettings WHERE GlobalSettings.[Key] Like 'Curve_Setting_%'");
                    CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "INSERT INTO GlobalSettings([Key], [Value]) SELECT [Key], [Value] FROM #IMP_GlobalSettings");
                }
                // This must run before the remap below, while report FilterIDs still hold staged
                // IDs comparable to #IMP_Filter.ID. FilterID>0 keeps reports with no filter, and
                // NULL FilterIDs fail that test and are kept.
                cmdText = "DELETE #IMP_RPT_UserDefined FROM #IMP_RPT_UserDefined r\r\n              LEFT OUTER JOIN #IMP_Filter f ON r.FilterID = f.ID \r\n             WHERE f.ID IS NULL AND r.FilterID>0 ";
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
                // Remaining reports are pointed at the identities given to their filters above.
                // The ID pairs are passed as parameters into a map table that one UPDATE applies.
                if (filterIdMap.Count > 0)
                {
                    CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "CREATE TABLE #IMP_FilterIDMap (OldID smallint NOT NULL, NewID smallint NOT NULL)");
                    foreach (KeyValuePair<short, short> pair in filterIdMap)
                        CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "INSERT INTO #IMP_FilterIDMap (OldID, NewID) VALUES (@OldID, @NewID)", "@OldID", pair.Key, "@NewID", pair.Value);
                    // The single joined UPDATE reads each row's original FilterID, so mappings
                    // cannot chain: with 3→7 and 7→9, a report on 3 ends at 7, not 9. Dropping the
                    // table in the same batch lets a later call on this connection create it
                    // again.
                    CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "UPDATE r SET FilterID = m.NewID FROM #IMP_RPT_UserDefined r INNER JOIN #IMP_FilterIDMap m ON r.FilterID = m.OldID; DROP TABLE #IMP_FilterIDMap");
                }
                // Existing live layouts, headings and reports win; staged ones with the same key
                // columns are dropped rather than overwritten.
                cmdText = "DELETE #IMP_RPT_ExportFieldLayout FROM #IMP_RPT_ExportFieldLayout iefl\r\n              INNER JOIN RPT_ExportFieldLayout efl ON (iefl.LayerID = efl.LayerID AND iefl.ReportID = efl.ReportID AND iefl.LayoutName = efl.LayoutName)";
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
                cmdText = "DELETE #IMP_RPT_Headings FROM #IMP_RPT_Headings ih \r\n              INNER JOIN RPT_Headings h ON (ih.LayerID = h.LayerID AND ih.ReportID = h.ReportID) ";
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
                cmdText = "DELETE #IMP_RPT_UserDefined FROM #IMP_RPT_UserDefined iud \r\n              INNER JOIN RPT_UserDefined ud ON (iud.LayerID = ud.LayerID AND iud.ReportID = ud.ReportID AND iud.Name = ud.Name) ";
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, cmdText);
                // The same column list is used on both sides of the INSERT, so columns match by
                // name, and the temp table must contain every column the live table lists.
                string cSVTableFields = CommonDBUtils.GetCSVTableFields((DbTransaction)trans, "RPT_ExportFieldLayout");
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "INSERT INTO RPT_ExportFieldLayout (" + cSVTableFields + ") SELECT " + cSVTableFields + " FROM #IMP_RPT_ExportFieldLayout ");
                cSVTableFields = CommonDBUtils.GetCSVTableFields((DbTransaction)trans, "RPT_Headings");
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "INSERT INTO RPT_Headings (" + cSVTableFields + ") SELECT " + cSVTableFields + " FROM #IMP_RPT_Headings ");
                cSVTableFields = CommonDBUtils.GetCSVTableFields((DbTransaction)trans, "RPT_UserDefined");
                CommonDBUtils.DAL.ExecuteNonQuery((DbTransaction)trans, "INSERT INTO RPT_UserDefined (" + cSVTableFields + ") SELECT " + cSVTableFields + " FROM #IMP_RPT_UserDefined ");
            }
        }
    }
}
