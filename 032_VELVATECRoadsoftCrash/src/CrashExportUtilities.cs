/*
 * Exports crash data tables to files chosen by the user, and writes CRIS extracts from SQL Server
 * queries. ExportData checks the grid table, asks for a destination, creates a staging directory
 * and runs the export on a thread-pool thread; a completion callback on the UI thread then copies
 * the staged files to the chosen folder. Shapefile, KML and DBF exports bulk-load a copy of the
 * table into a session temp table, let a stored procedure build shape tables, export that layer,
 * and drop the shape tables afterwards. CSV, TXT and XML are written straight from the DataTable.
 * The CRIS methods stream a reader into a delimited file and rethrow any failure as CoreException.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Crash
{
    internal static class CrashExportUtilities
    {
        /// <summary>
        /// Receives a table name; ExportToShapefileOrKML calls it with "TTK_" plus the shape name
        /// before it touches the shape tables.
        /// </summary>
        public delegate void CreateShapes(string tableName);

        #region Public Functions

        /// <summary>
        /// Export runs in three stages: pick a path and a staging directory on the caller's thread,
        /// write the files on a background thread, then move them and report on the UI thread.
        /// hiddenColumns are left out of the output.
        /// </summary>
        public static void ExportData(CrashModuleManager moduleManager, Form parent, ExternalExportFileType fileType, string shapeName, DataTable outputTable, CreateShapes shapeCreator, params string[] hiddenColumns)
        {
            var finalPath = string.Empty;
            var dialogFilter = string.Empty;
            var dialogName = string.Empty;
            var title = "Save crash data to ";

            var DBStagingPath = string.Empty;

            #region Final path and downloads check
            // Only sets the dialog filter and title suffix. For example, KML gives the filter "KML
            // File|*.kml".
            switch (fileType)
            {
                case ExternalExportFileType.Shapefile:
                    dialogFilter = "ESRI Shapefile|*.shp";
                    title += " Shapefile";
                    break;
                case ExternalExportFileType.KML:
                    dialogFilter = "KML File|*.kml";
                    title += " KML File";
                    break;
                case ExternalExportFileType.CSV:
                    dialogFilter = "CSV File|*.csv";
                    title += " CSV File";
                    break;
                case ExternalExportFileType.TXT:
                    dialogFilter = "TXT File|*.txt";
                    title += " TXT File";
                    break;
                case ExternalExportFileType.DBF:
                    dialogFilter = "DBF File|*.dbf";
                    title += " DBF File";
                    break;
                case ExternalExportFileType.XML:
                    dialogFilter = "XML File|*.xml";
                    title += " XML File";
                    break;
            }
            try
            {
                // A null or empty table stops the export with a message, before any dialog or
                // staging directory exists.
                if (outputTable == null || outputTable.Rows.Count == 0)
                {
                    MessageBox.Show("No Data found in grid", "Data not found");
                    return;
                }

                using (var saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.Filter = dialogFilter;
                    saveFileDialog.FileName = dialogName;
                    saveFileDialog.Title = title;
                    // Cancelling ends the export here, so no staging directory is created.
                    if (saveFileDialog.ShowDialog(parent) == DialogResult.Cancel)
                    {
                        return;
                    }

                    finalPath = saveFileDialog.FileName;
                }

                // Exporters write into this staging directory rather than the chosen folder.
                // MoveExport copies the results over later.
                DBStagingPath = ImportExportUtils.CreateTempDirectoryForRoadsoftImportsAndExports("RSExternal", false);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, parent);
            }
            #endregion

            // Only the chosen folder and the bare name are kept, and each exporter appends its own
            // extension. For example, C:\out\crashes.csv gives the folder C:\out and the name
            // crashes.
            var finalPath2 = Path.GetDirectoryName(finalPath);
            var fileName = Path.GetFileNameWithoutExtension(finalPath);
            // Created on the calling thread and disposed in the completion callback on the UI
            // thread.
            var helper = new ProgressHelper("Creating Export...");
            bool exportSuccess = false;

            // Runs on the worker thread. It sets the captured exportSuccess flag, which the
            // callback reads once this delegate has finished.
            MethodInvoker method = () =>
            {
                try
                {
                    switch (fileType)
                    {
                        case ExternalExportFileType.Shapefile:
                        case ExternalExportFileType.KML:
                        case ExternalExportFileType.DBF:
                            exportSuccess = ExportToShapefileOrKML(moduleManager, fileType, fileName, DBStagingPath, shapeName, outputTable, shapeCreator, hiddenColumns);
                            break;
                        case ExternalExportFileType.CSV:
                        case ExternalExportFileType.TXT:
                        case ExternalExportFileType.XML:
                            exportSuccess = ExportToXMLorCSVorTXT(moduleManager, fileType, fileName, DBStagingPath, outputTable, hiddenColumns);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // Exceptions are raised on the worker thread, so the message is marshalled to
                    // the UI thread before it is shown.
                    parent.DoOnUIThread(() =>
                    {
                        CommonUtils.DisplayException(exception, parent);
                    });
                }
            };

            // Runs after the worker delegate completes, so exportSuccess holds its final value
            // here.
            AsyncCallback backgroundProcessDelegate = delegate (IAsyncResult ar)
            {
                parent.DoOnUIThread(() =>
                {
                    helper.Dispose();
                    if (exportSuccess)
                    {
                        parent.DoOnUIThread(() =>
                        {
                            // Files are moved only when the exporter reported success.
                            MoveExport(finalPath2, fileType, DBStagingPath);

                            var text = fileType.ToSafeString();
                            // Non-shapefile types get " File" appended, so the caption reads as a
                            // file name for everything except Shapefile.
                            if (fileType != ExternalExportFileType.Shapefile)
                            {
                                text += " File";
                            }
                            MessageBox.Show(parent, text + " created in: " + finalPath2, text + " Created",
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        });
                    }
                });
            };

            // A delegate's BeginInvoke queues the work on the thread pool and returns at once, so
            // ExportData returns before the export has finished.
            method.BeginInvoke(backgroundProcessDelegate, null);


        }

        /// <summary>
        /// Deletes any existing output file first, then writes the rows of the
        /// dbo.CRASH_SMS_SelectCRIS procedure as a tab-delimited .txt file. Any failure, including
        /// the delete, is rethrown as a CoreException with the original as the inner exception.
        /// </summary>
        public static void ExportToCRIS(string outputFileName, SqlConnection connection)
        {
            try
            {
                if (File.Exists(outputFileName))
                {
                    File.Delete(outputFileName);
                }

                using (DbDataReader reader = DAL.Inline.GetDataReader(connection, "dbo.CRASH_SMS_SelectCRIS"))
                {
                    const string fileDelimeter = "\t";
                    const string fileExtentsion = ".txt";
                    CoreUtils.ExportDataReaderToTxtCSVDelimitedFile(reader, outputFileName, fileDelimeter, fileExtentsion, false);
                }
            }
            catch (Exception e)
            {
                throw new CoreException("Exception exporting data to CRIS file", e);
            }
        }

        /// <summary>
        /// The query joins dbo.CRASH to the #Filter temp table. SQL Server temp tables are
        /// session-scoped, so the caller must have filled #Filter on this same connection. Several
        /// truck and bus columns are filled with constant values (GVWR 9, the rest 0) in every row.
        /// </summary>
        public static void ExportToCRISDelimited(string outputFileName, SqlConnection connection)
        {
            try
            {
                if (File.Exists(outputFileName))
                {
                    File.Delete(outputFileName);
                }

                var selecttxt = @"SELECT Region, PRNo, MP, CtrlSec, CtrlMP, Trunkline, AreaType, AreaCode, WhereOnRd, WhereOnRd, NonTraffic, RouteClass, RouteNo, SpeedLimit, SpdLmtPosted,
   CountyNo, City, CrashYear, CrashMonth, CrashDay, CrashHour, WeekDay, NoOfVeh, NoOfNMVeh, CrashType, CrashSever, GretInjSev, NoOfFatals, NoOfFatalsRstrnt, NoOfAInjur, NoOfAInjurRstrnt,
   NoOfBInjur, NoOfBInjurRstrnt, NoOfCInjur, NoOfCInjurRstrnt, NoInjured, NoOfUninj, NoOfOccup, Weather, Lighting, SurfCond, TrfCtrlDev, WorkZoneTyp, WorkZoneWrkrsPrsnt, WorkZoneAct,
   WorkZoneLoc, Drinking, Drugs, TruckBus, Snwmobile, EmergVeh, OffRdVeh, Pedstrian, Bicycle, FarmEquip, Animal, SchoolBus, MotorCycl, Train, HitAndRun, FleeSit, PublicProp, CntrbCircumstance1,
   CntrbCircumstance2, V1Type, V1SpecCat, V1Use, V1Trailer, V1Defect, V1WstImpPt, V1Damage, D1Age, D1Sex, D1Drinking, D1Drug, D1Conditn, D1Conditn2, D1DistractedBy, D1Injuries, V1Directn, 
   D1Intent, V1HarmEvt1, V1HarmEvt2, V1HarmEvt3, V1HarmEvt4, V1MostHarm, D1HazActn, D1Violator, CAST(9 AS int) AS V1TruckBusGVWR, CAST(0 AS int) AS V1TruckBusConfiguration, CAST(0 AS int) AS V1TruckBusCargoBodyType, 
   CAST(0 AS int) AS V1TruckBusHazardousMaterial, CAST(0 AS int) AS V1TruckBusHazardousMaterialSpill, V2Type, V2SpecCat, V2Use, V2Trailer, V2Defect, V2WstImpPt, V2Damage, D2Age, D2Sex, D2Drinking, D2Drug, D2Conditn,
   D2Conditn2, D2DistractedBy, D2Injuries, V2Directn, D2Intent, V2HarmEvt1, V2HarmEvt2, V2HarmEvt3, V2HarmEvt4, V2MostHarm, D2HazActn, D2Violator, CAST(9 AS int) AS V2TruckBusGVWR, CAST(0 AS int) AS V2TruckBusConfiguration,
   CAST(0 AS int) AS V2TruckBusCargoBodyType, CAST(0 AS int) AS V2TruckBusHazardousMaterial, CAST(0 AS int) AS V2TruckBusHazardousMaterialSpill, V3Type, V3SpecCat, V3Use, V3Trailer, V3Defect, V3WstImpPt, V3Damage, D3Age, D3Sex,
   D3Drinking, D3Drug, D3Conditn, D3Conditn2, D3DistractedBy, D3Injuries, V3Directn, D3Intent, V3HarmEvt1, V3HarmEvt2, V3HarmEvt3, V3HarmEvt4, V3MostHarm, D3HazActn, D3Violator,
   CAST(9 AS int) AS V3TruckBusGVWR, CAST(0 AS int) AS V3TruckBusConfiguration, CAST(0 AS int) AS V3TruckBusCargoBodyType, CAST(0 AS int) AS V3TruckBusHazardousMaterial, CAST(0 AS int) AS V3TruckBusHazardousMaterialSpill, PRName, Distance, Direction,
   IntName, UD10, SerNum, ORI, LON, Lat, NFC, RuralUrban, LaneDepart, IntRelated, YoungDriver, AgingDriver, ImageNumber, TSC, JALLETECRegion, ProsperityRegion
FROM dbo.CRASH INNER JOIN #Filter ON dbo.CRASH.ID=#Filter.ID";

                using (DbDataReader reader = DAL.Inline.GetDataReader(connection, selecttxt))
                {
                    // Path.GetExtension keeps the leading dot, and the comparison ignores case.
                    // ".CSV" gives a comma delimiter; any other extension gives a tab.
                    var fileExtension = Path.GetExtension(outputFileName);
                    var fileDelimeter = "\t";
                    if (fileExtension.EqualsIgnoreCase(".csv"))
                    {
                        fileDelimeter = ",";
                    }

                    CoreUtils.ExportDataReaderToTxtCSVDelimitedFile(reader, outputFileName, fileDelimeter, fileExtension, true);
                }
            }
            catch (Exception e)
            {
                throw new CoreException("Exception exporting data to CRIS file", e);
            }
        }

        #endregion


        /// <summary>
        /// Builds the shape tables in SQL Server from the grid rows, then exports them as a layer
        /// into the staging directory. Returns the result of the layer export.
        /// </summary>
        private static bool ExportToShapefileOrKML(CrashModuleManager moduleManager, ExternalExportFileType fileType, string fileName, string DBStagingPath, string shapeName, DataTable gridTable, CreateShapes shapeCreator, params string[] hiddenColumns)
        {
            bool retVal = false;
            string fileExt = string.Empty;

            switch (fileType)
            {
                case ExternalExportFileType.Shapefile:
                    fileExt = "Shapefile";
                    break;
                case ExternalExportFileType.KML:
                    fileExt = "KML";
                    break;
                case ExternalExportFileType.DBF:
                    fileExt = "DBF";
                    break;
            }

            // The name comes from the current UTC file time, a 64-bit tick count that normally has
            // 18 digits. That makes the name about 29 characters long, below the 44-character
            // limit. Any '-' is replaced so the name stays a valid identifier.
            var tempName = "TTK_Export_" + DateTime.Now.ToFileTimeUtc().ToString();
            tempName = tempName.Replace('-', '_');
            if (tempName.Length > 44)
            {
                tempName = tempName.Substring(0, 20);
            }

            try
            {
                using (var progressHelper = new ProgressHelper("Exporting data to type: " + fileExt))
                {
                    // The callback runs before the temp table and shape tables below are created.
                    shapeCreator("TTK_" + shapeName);

                    // Clears any shape tables left under tempName. The finally block clears them
                    // again whether or not the export succeeds.
                    DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", tempName);

                    // A dedicated connection is needed because #entries exists only in this
                    // session. The bulk copy and the stored procedure must therefore share this
                    // connection and transaction.
                    using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        connection.Open();
                        using (var transaction = connection.BeginTransaction())
                        {
                            // Works on a copy so the column rename below does not alter the
                            // caller's table.
                            var table = gridTable.Copy();

                            var shapefileID = new[] { "ID", "ICN", "FWSegID", "PtID" };
                            // If no shapeID column exists, the first match in list order is
                            // renamed to shapeID. For example, a table with both ICN and PtID gets
                            // ICN renamed and PtID left alone.
                            if (!table.Columns.Contains("shapeID"))
                            {
                                foreach (var c in shapefileID)
                                {
                                    if (table.Columns.Contains(c))
                                    {
                                        table.Columns[c].ColumnName = "shapeID";
                                        break;
                                    }
                                }
                            }

                            var createScript = ImportExportUtils.GetCreateFromDataTableSQL("#entries", table, hiddenColumns);
                            // Drops a leftover #entries in this session first, so the CREATE does
                            // not fail.
                            createScript = "IF (SELECT OBJECT_ID('tempdb..#entries')) is not null DROP TABLE #entries; " + createScript;
                            DAL.Inline.ExecuteNonQuery(transaction, createScript);
                            // Only columns not listed as hidden are mapped, by name, so the hidden
                            // columns are not sent to #entries.
                            var bulkLoader = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction);
                            foreach (DataColumn column in table.Columns)
                            {
                                if (!hiddenColumns.Contains(column.ColumnName))
                                {
                                    bulkLoader.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                                }
                            }
                            bulkLoader.DestinationTableName = "#entries";
                            bulkLoader.WriteToServer(table);
                            DAL.Procs.ExecuteNonQuery(transaction, "CRASH_SMS_ExportShapes", 900, "@tempName", tempName, "@shapeName", shapeName);
                            transaction.Commit();
                        }
                    }
                    // Runs after the commit, so the shape tables built by the procedure are
                    // visible when the layer is loaded by tempName.
                    retVal = CoreUtils.ExportSQLLayerAsShapefileOrKML(SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tempName), fileType, DBStagingPath, fileName, "Name", moduleManager.ViewManager);
                }
                
            }
            catch (Exception e)
            {
                // Any failure is wrapped with the export type in the message, and the finally
                // block still drops the tempName shape tables.
                throw new RSSharedException("An exception occurred while creating " + fileExt + " Data.", e);
            }
            finally
            {
                DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", tempName);
            }
            return retVal;
        }

        /// <summary>
        /// Writes the table into the staging directory. CSV uses a comma and is the default; TXT
        /// uses a tab; XML uses DataTable.WriteXml. Returns false instead of throwing, so a failed
        /// export is never moved.
        /// </summary>
        private static bool ExportToXMLorCSVorTXT(CrashModuleManager moduleManager, ExternalExportFileType fileType, string fileName, string DBStagingPath, DataTable outputTable, params string[] hiddenColumns)
        {
            bool success = false;

            try
            {
                var delimiter = ",";
                var extension = ".csv";
                switch (fileType)
                {
                    case ExternalExportFileType.TXT:
                        delimiter = "\t";
                        extension = ".txt";
                        break;
                    case ExternalExportFileType.XML:
                        extension = ".xml";
                        break;
                }

                // The table is not copied, so marking columns Hidden here changes the caller's
                // table too, and the mapping stays after the export.
                DataTable excelTable = outputTable;

                //Hide unnecessary columns
                foreach (string column in hiddenColumns)
                {
                    if (excelTable.Columns.Contains(column))
                    {
                        // A column mapped as Hidden is left out of DataTable.WriteXml output.
                        excelTable.Columns[column].ColumnMapping = MappingType.Hidden;
                    }
                }

                var savePath = Path.Combine(DBStagingPath, (fileName + extension));

                if (fileType == ExternalExportFileType.XML)
                {
                    // TableName becomes the XML row element name, and WriteSchema puts an inline
                    // schema ahead of the data.
                    excelTable.TableName = fileName;
                    excelTable.WriteXml(savePath, XmlWriteMode.WriteSchema);
                    success = true;
                }
                else
                {
                    success = CoreUtils.ExportDataTableToTxtCsvColumn(excelTable, savePath, delimiter, extension, true);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown here and success stays false, which stops ExportData from
                // calling MoveExport.
                CommonUtils.DisplayException(ex);
            }
            return success;
        }


        /// <summary>
        /// Copies staged files into the chosen folder, overwriting any with the same name, then
        /// deletes the whole staging directory. A DBF export copies only the .dbf files and
        /// discards the rest of the layer output. Errors are displayed rather than thrown.
        /// </summary>
        private static void MoveExport(string finalPath, ExternalExportFileType fileType, string DBStagingPath)
        {
            try
            {
                var searchPattern = "*.*";
                if (fileType == ExternalExportFileType.DBF)
                {
                    searchPattern = "*.dbf";
                }

                var directory = new DirectoryInfo(DBStagingPath);
                foreach (var file in directory.GetFiles(searchPattern))
                {
                    var destFile = Path.Combine(finalPath, file.Name);
                    file.CopyTo(destFile, true);
                }

                //delete the staging directory:
                if (Directory.Exists(DBStagingPath))
                {
                    Directory.Delete(DBStagingPath, true);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

    }
}
