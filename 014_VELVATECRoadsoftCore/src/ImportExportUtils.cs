/*
 * Imports a zipped export archive into the database and holds the helpers that import needs. The
 * archive is unpacked into a staging folder under a progress dialog, and its contents descriptor
 * is read and validated. The user then picks the data types to import and confirms that existing
 * data will be overwritten. A second delegate runs under a status form and does all database work
 * in one serializable transaction on one connection: each staged XML file is bulk-copied into an
 * #IMP_ temp table, each chosen data type is upgraded and merged by its own routine, and the
 * status is set back before the commit. Custom-field helpers gathered along the way are refreshed
 * after the connection closes, whether the import succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class ImportExportUtils
    {
        #region Entity Object Referencing and Conflict Resolution

        /// <summary>
        /// Lazily built cache behind DataTypeEnumDictionary; it stays null until the property is
        /// first read.
        /// </summary>
        private static Dictionary<string, ExportDataType> _DataTypeEnumDictionary;
        public static Dictionary<string, ExportDataType> DataTypeEnumDictionary
        {
            get
            {
                // On first read, every ExportDataType value is added under its ToString name, so a
                // data type string read from an export can be turned back into the enum. Later
                // reads return the same dictionary.
                if (_DataTypeEnumDictionary == null)
                {
                    _DataTypeEnumDictionary = new Dictionary<string, ExportDataType>();
                    foreach (ExportDataType data in Enum.GetValues(typeof(ExportDataType)))
                    {
                        _DataTypeEnumDictionary[data.ToString()] = data;
                    }
                }
                return _DataTypeEnumDictionary;
            }
        }
        /// <summary>
        /// Makes sure a geometry table exists for every map layer named in the export before the
        /// import transaction opens, so any layer creation happens outside that transaction. Names
        /// not found in the enum dictionary are looked up among the module layers by name.
        /// </summary>
        private static void CheckShapeTablesExist(ExportContents contents)
        {
            foreach (var dataType in contents.DataTypes)
            {
                RoadsoftLayerType layerEnumType;
                if (DataTypeEnumDictionary.ContainsKey(dataType))
                {
                    layerEnumType = SharedUtils.GetRoadsoftLayerType(DataTypeEnumDictionary[dataType]);
                }
                else
                {
                    //layer might be in the modules list from some newer version of Roadsoft.
                    layerEnumType = RoadsoftLayerType.Modules.Where(mod => mod.Name == dataType).First();
                }

                // Unknown and Crash layers get no geometry table check.
                if (layerEnumType == RoadsoftLayerType.Unknown || layerEnumType == RoadsoftLayerType.Crash)
                {
                    continue;
                }

                // For a layer whose layer name is N, this checks for a table called RSUser.N_GEO.
                var tableName = "RSUser." + SharedUtils.GetTatukLayerNameForLayer(layerEnumType) + "_GEO";
                if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, tableName))
                {
                    BuiltinMapLayer.CreateDBLayer(SharedUtils.GetTatukLayerNameForLayer(layerEnumType));
                }
            }
        }

        #endregion

        #region Temp directory Maintenance

        /// <summary>
        /// Returns the folder Roadsoft\&lt;impExpStep&gt; under the user temp path. When
        /// justGetPath is false, any existing folder at that path is deleted with all its contents
        /// and an empty one is created. When it is true, the disk is not touched.
        /// </summary>
        public static string CreateTempDirectoryForRoadsoftImportsAndExports(string impExpStep, bool justGetPath)
        {
            String tempPath = Path.Combine(Path.GetTempPath(), "Roadsoft\\" + impExpStep);
            if (justGetPath == false)
            {
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
                // After the recursive delete this check passes, so the caller always gets an empty
                // folder.
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
            }

            return tempPath;
        }

        #endregion

        #region Import Logic

        /// <summary>
        /// File name of the contents descriptor inside the staging folder. The staging file loop
        /// compares names case-insensitively and uses this file to fill #FWSegs instead of loading
        /// it as a table.
        /// </summary>
        public const string EXPORT_CONTENTS_FILE = "_RSExport.xml";

        /// <summary>
        /// Returns Success only after the transaction commits, and RolledBack if the database step
        /// threw. dataTypes is filled with the user's selection once the selection form closes;
        /// every earlier exit leaves it empty.
        /// </summary>
        public static ImportStatus ImportRSExport(ViewManager viewManager, Form ownerForm, string filename, out List<string> dataTypes)
        {
            dataTypes = new List<string>();
            // Starts as Cancelled. The outer catch and every early exit before the database step
            // therefore report Cancelled unless a more specific status is returned.
            ImportStatus impStatus = ImportStatus.Cancelled;
            try
            {

                // These locals are captured by the first delegate, written when it runs, and read
                // after its dialog closes.
                string stagingPath;
                bool invalidDataFile;
                ExportContents contents;

                stagingPath = string.Empty;
                contents = null;
                invalidDataFile = false;

                // Taken before the background work starts, so exceptions raised inside the
                // delegates are shown over the form that was active when the import began.
                var hostingForm = Form.ActiveForm;

                ThreadStart starter = delegate
                {
                    try
                    {
                        // A failed unzip sets invalidDataFile and leaves contents null, so the
                        // null check below returns InvalidDataFile.
                        if (!UnzipRSZFile(filename, out stagingPath)) { invalidDataFile = true; return; }

                        var contentsFilename = Path.Combine(stagingPath, EXPORT_CONTENTS_FILE);
                        // Get the contents object
                        contents = ExportContents.Import(contentsFilename);

                    }
                    catch (Exception ex)
                    {
                        // A parse failure is only shown here; contents stays null and the import
                        // ends as InvalidDataFile.
                        CommonUtils.DisplayException(ex, hostingForm);
                    }
                };

                using (DALRINOR.Common.WinForms.LongProcessRunnerForm longProcessRunner = new DALRINOR.Common.WinForms.LongProcessRunnerForm(starter, "Parsing Export File..."))
                {
                    // The wait cursor is shown on the owner form while the modal dialog is up and
                    // restored when it closes.
                    ownerForm.Cursor = Cursors.WaitCursor;
                    longProcessRunner.ShowDialog(ownerForm);
                    ownerForm.Cursor = Cursors.Default;
                }

                if (contents != null)
                {
                    ImportStatus stat = ImportStatus.Unknown;
                    // IsValidExport fills stat with the reason for rejection, and that status is
                    // returned as is.
                    if (!IsValidExport(contents, viewManager, out stat))
                    {
                        return stat;
                    }
                }
                else
                {
                    return ImportStatus.InvalidDataFile;
                }



                if (invalidDataFile) { return ImportStatus.InvalidDataFile; }

                // The form may narrow the selection, so contents is replaced by the form's
                // ExportContents and every later step works only on what the user chose.
                using (var form = new ImportRoadsoftDataForm(viewManager, contents))
                {
                    if (form.ShowDialog(ownerForm) == DialogResult.Cancel)
                    {
                        return ImportStatus.Cancelled;
                    }
                    contents = form.ExportContents;
                    dataTypes = contents.DataTypes;
                }

                var items = string.Empty;

                // Each type goes on its own line with a three-space indent; for example Road and
                // Sign give a newline, "   Road", a newline, "   Sign".
                foreach (var item in dataTypes) items += Environment.NewLine + "   " + item;

                ExceptionMessageBox box =
                    new ExceptionMessageBox("The following data type(s) will be imported and will overwrite existing data currently in the database: " + Environment.NewLine + items,
                        "Import Warning", ExceptionMessageBoxButtons.Custom, ExceptionMessageBoxSymbol.Information, ExceptionMessageBoxDefaultButton.Button1)
                    {
                        ShowCheckBox = false,
                        ShowToolBar = false
                    };
                box.SetButtonText("Import Data", "Cancel");
                box.Show(ownerForm);
                // Button2 carries the Cancel label, so choosing it ends the import before any
                // database change.
                if (box.CustomDialogResult == ExceptionMessageBoxDialogResult.Button2) { return ImportStatus.Cancelled; }

                bool jurisdictionMatch = false;

                // True only when the export came from the jurisdiction currently loaded. The flag
                // is passed to the Road, Sign, Guardrail, Map and entity mirror imports.
                if (viewManager.CurrentFrameworkJurisdictionCode == contents.JurisdictionCodeOrigin)
                {
                    jurisdictionMatch = true;
                }

                CheckShapeTablesExist(contents);

                // Still null when the delegate below is created. The closure reads the variable
                // only when the delegate runs, and by then it has been assigned the status form
                // that runs this delegate.
                DALRINOR.Common.WinForms.LongProcessStatusForm _statusForm = null;

                // Reuses the starter variable for the second delegate, which does the whole
                // database import.
                starter = delegate
                {
                    try
                    {
                        // A single connection and transaction are needed because the #temp tables
                        // created below exist only on this connection, and the stored procedures
                        // called later read them inside the same transaction.
                        using (SqlConnection myConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                        {
                            myConnection.Open();
                            using (SqlTransaction trans = myConnection.BeginTransaction(IsolationLevel.Serializable, "blockingTransaction"))
                            {
                                DBVersionInfo roadsoftVersionInfo = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, trans);
                                roadsoftVersionInfo.UpdateRoadsoftDBStatus(trans, RoadsoftDBStatus.ImportInProgress);

                                var cfh = new List<ICustomFieldHelper>();

                                try
                                {
                                    // One bulk copier is bound to the transaction and reused for
                                    // every file, with its destination table and timeout set again
                                    // before each write.
                                    var bulkCopy = new SqlBulkCopy(myConnection, SqlBulkCopyOptions.Default, trans);

                                    // GetFiles lists only the top level of the staging folder, so
                                    // the <dataType>Docs subfolders are not loaded here. Progress
                                    // is the share of files done; for example, file 3 of 12 gives
                                    // (3 / 12) * 100 = 25.
                                    var files = Directory.GetFiles(stagingPath);
                                    var i = 0;
                                    _statusForm.SetSubStatus("Importing XML Files...");
                                    foreach (var file in files)
                                    {
                                        i++;
                                        var prog = (int)(((Double)i / (Double)files.Count()) * 100.0);
                                        _statusForm.UpdateProgress(prog);

                                        var fileName = Path.GetFileName(file);
                                        if (fileName.ToLower() == EXPORT_CONTENTS_FILE.ToLower())
                                        {
                                            //handle FW segs
                                            var createFWTempTable = "IF (SELECT OBJECT_ID('tempdb..#FWSegs')) is not null DROP TABLE #FWSegs; Create TABLE #FWSegs (ID int NOT NULL PRIMARY KEY)";

                                            Inline.ExecuteNonQuery(trans, createFWTempTable);
                                            bulkCopy.DestinationTableName = "#FWSegs";

                                            bulkCopy.BulkCopyTimeout     = 300;
                                            // The segment IDs carried in the contents descriptor
                                            // are loaded into #FWSegs for the IMPORT_GetFWSegs
                                            // procedure below.
                                            bulkCopy.WriteToServer(contents.FWSegs);

                                            string jurisdictions = string.Empty;
                                            string nfc           = string.Empty;

                                            // Legal system keys joined by commas; for example,
                                            // keys 1 and 2 give "1,2".
                                            var lsString = String.Join(",", contents.LegalSystems.Keys.ToList().Select(x => x));

                                            // For federal aid exports nfc stays an empty string.
                                            if (!contents.IsFederalAid)
                                            {
                                                nfc = String.Join(",", contents.FunctionClasses.Keys.ToList().Select(x => x));
                                            }
                                            var parms = new List<object>();
                                            // @Jurisdictions is added only when the export lists
                                            // jurisdictions, as an XML ID string; otherwise the
                                            // call leaves it out.
                                            if (contents.Jurisdictions.Count > 0)
                                            {
                                                jurisdictions = SharedUtils.CreateXmlIDString(contents.Jurisdictions.Keys.ToList(),"Jurisdictions","Code");
                                                parms.Add("@Jurisdictions");
                                                parms.Add(jurisdictions);
                                            }
                                            parms.Add("@NFC");
                                            parms.Add(nfc);
                                            parms.Add("@LegalSystem");
                                            parms.Add(lsString);
                                            parms.Add("@FederalAid");
                                            parms.Add(contents.IsFederalAid);
                                            // parms alternates each parameter name with its value;
                                            // the call is given a 900-second timeout.
                                            Procs.ExecuteNonQuery(trans, "IMPORT_GetFWSegs", 900, parms.ToArray());

                                            
                                        }
                                        else
                                        {
                                            // DTDs are prohibited while reading, and ReadSchema
                                            // takes column types from the schema inside the file.
                                            // Only the first table of each file is copied.
                                            var textReader = new XmlTextReader(file);
                                            textReader.DtdProcessing = DtdProcessing.Prohibit;

                                            var dataSet = new DataSet();
                                            dataSet.ReadXml(textReader, XmlReadMode.ReadSchema);
                                            textReader.Close();
                                            if (dataSet.Tables.Count > 0)
                                            {
                                                var tempImportTableName = MakeTempImportTempTableName(dataSet.Tables[0].TableName);

                                                var createSql = GetCreateFromDataTableSQL(tempImportTableName, dataSet.Tables[0]);

                                                // Drops any existing temp table of the same name
                                                // first. Inside the OBJECT_ID string literal single
                                                // quotes are doubled, while the bracketed name is
                                                // used as it is in the DROP.
                                                createSql = "IF (SELECT OBJECT_ID('tempdb.." + tempImportTableName.Replace("'", "''") + "')) is not null DROP TABLE " + tempImportTableName + "; " + createSql;

                                                try
                                                {
                                                    Inline.ExecuteNonQuery(trans, createSql);
                                                }
                                                catch (Exception)
                                                {
                                                    // The new exception carries the failing SQL text in
                                                    // its message and does not wrap the original
                                                    // exception.
                                                    throw new ImportExportException("Error running sql: " + createSql);
                                                }
                                                bulkCopy.DestinationTableName = tempImportTableName;
                                                bulkCopy.BulkCopyTimeout      = 300;
                                                bulkCopy.WriteToServer(dataSet.Tables[0]);
                                            }
                                        }
                                    }
                                    _statusForm.UpdateProgress(-1);
                                    // Reset before the data type loop so that the AADT factor
                                    // import runs once per import, even though both Road and
                                    // TrafficCount call it.
                                    _AADTFactorsImported = false;

                                    // Create the custom field temp table, and upgrade it to the version of the current RS Db if the exported data is from an older RS Db
                                    // Note we have to do this so that we can crosswalk the extracted custom field values to the correct columns in the merged database. Refer to RS-1860.
                                    if (!SharedUtils.TempTableExists(trans, "[#IMP_CustomFields.CustomColumn]"))
                                    {
                                        // Create the Custom Field temp table if it doesn't already exist                                        
                                        var createCustomColumnSql = @"CREATE TABLE [dbo].[#IMP_CustomFields.CustomColumn](
   [ID] [int] NOT NULL PRIMARY KEY, 
   [Name][varchar](50) NOT NULL, 
   [DisplayName][varchar](50) NOT NULL, 
   [PropertyName][varchar](100) NOT NULL, 
   [Table][varchar](127) NOT NULL, 
   [Schema][varchar](127) NOT NULL, 
   [IsActive][bit] NOT NULL, 
   [AbbreviatedName][varchar](10) NOT NULL, 
   [Description][varchar](500) NOT NULL, 
   [LookupTableSchema][varchar](127) NOT NULL, 
   [LookupTableName][varchar](127) NOT NULL, 
   [CreatedDate][smalldatetime] NOT NULL, 
   [IsNew][bit] NOT NULL, 
   [IsUpdated][bit] NOT NULL, 
   [IsDeleted][bit] NOT NULL, 
   [Guid][varchar](36) NOT NULL, 
   [CustomTypeID][int] NOT NULL,
   [Order] INT NOT NULL)";

                                        Inline.ExecuteNonQuery(trans, createCustomColumnSql);
                                    }
                                    else if (!SharedUtils.TempTableColumnsExists(trans, "[#IMP_CustomFields.CustomColumn]", "Order"))
                                    {
                                        // Create the Order Field by temp table if it doesn't already exist these changes occurred in Ver.7.7.0.0 of RS
                                        var createCustomColumnSql = "ALTER TABLE [#IMP_CustomFields.CustomColumn] ADD [Order] int NOT NULL DEFAULT (0);";
                                        Inline.ExecuteNonQuery(trans, createCustomColumnSql);
                                        createCustomColumnSql = "UPDATE [#IMP_CustomFields.CustomColumn] SET [Order]=0";
                                        Inline.ExecuteNonQuery(trans, createCustomColumnSql);
                                    }

                                    // For each chosen type, the staged temp data is upgraded to
                                    // the current schema first, and only then merged, and then its
                                    // documents are loaded if it has any.
                                    foreach (string dataType in contents.DataTypes)
                                    {
                                        _statusForm.SetSubStatus("Importing " + dataType + " Data.");

                                        //upgrade before extending if requried
                                        UpgradeData(trans, contents.DatabaseVersion, dataType);

                                        // Documents for a type sit in a subfolder named after it;
                                        // for example, Sign looks for SignDocs under the staging
                                        // folder.
                                        bool hasDocFolder = Directory.Exists(stagingPath + "\\" + dataType + "Docs");

                                        // cfh gathers the helpers from every data type. Only the
                                        // Culvert, Sidewalk and entity mirror branches fill it.
                                        List<ICustomFieldHelper> dataTypeCfh;
                                        ImportData(viewManager, trans, jurisdictionMatch, contents, dataType, hasDocFolder, out dataTypeCfh);
                                        cfh.AddRange(dataTypeCfh);

                                        if (hasDocFolder)
                                        {
                                            _statusForm.SetSubStatus("Importing " + dataType + " Documents.");
                                            ImportFileStoreData(trans, stagingPath, dataType + "Docs");
                                        }
                                    }

                                    // If an exception occurred, the status should stay ImportInProcess
                                    roadsoftVersionInfo.UpdateRoadsoftDBStatus(trans, RoadsoftDBStatus.Valid);

                                    // Commit the Transaction if no exception occurred
                                    trans.Commit();
                                    // Success is set only after Commit returns.
                                    impStatus = ImportStatus.Success;
                                }
                                catch (Exception ex)
                                {
                                    // The status is set before rethrowing so the caller still gets
                                    // RolledBack after the outer catch shows the error. Disposing
                                    // the uncommitted transaction at the end of its using block
                                    // rolls it back.
                                    impStatus = ImportStatus.RolledBack;

                                    RSSharedException exc = new RSSharedException("An exception occurred while importing Roadsoft file.", ex);

                                    throw exc;
                                }

                                finally
                                {
                                    // The finally block runs on success and on failure, so helpers
                                    // gathered before a failure are refreshed as well.
                                    myConnection.Close();

                                    foreach (var dbSet in cfh)
                                    {
                                        try
                                        {
                                            //generate new indexes 'cause we may have added data
                                            dbSet.CustomFieldsDBSet.DisableInitialize = false;
                                            // Initialization is switched back on before
                                            // ReInitialize, so the helper rebuilds its indexes
                                            // from the data now in the database.
                                            dbSet.CustomFieldsDBSet.ReInitialize();
                                            //Commit Statewide Table Changes
                                            viewManager.Viewer.Invoke((ThreadStart)delegate
                                            {
                                                try
                                                {
                                                    dbSet.CallCustomFieldUpdateTriggers();
                                                }
                                                catch (Exception ex)
                                                {
                                                    CommonUtils.DisplayException(ex);
                                                }
                                            });
                                        }
                                        catch (Exception ex)
                                        {
                                            throw new RSSharedException("An exception occurred while refreshing custom fields.", ex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any error from the database step, including the wrapped rollback, is
                        // shown here and not rethrown, so ShowDialog returns normally.
                        CommonUtils.DisplayException(ex, hostingForm);
                    }
                };

                // Created before ShowDialog, so _statusForm is already set when the delegate it
                // runs first reads it.
                _statusForm = new DALRINOR.Common.WinForms.LongProcessStatusForm(starter, "Importing Roadsoft data...");

                ownerForm.Cursor = Cursors.WaitCursor;
                _statusForm.Text = "Importing Roadsoft data";
                _statusForm.ShowDialog(ownerForm);
                ownerForm.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ownerForm);
            }
            // Reports whatever the delegates last set, or Cancelled if they never set it.
            return impStatus;
        }
        /// <summary>
        /// Strips the brackets from each dotted part, doubles any closing bracket, and builds a
        /// bracketed #IMP_ temp table name. An RSUser schema is dropped and any other schema is
        /// kept. For example, "[RSUser].[Sign]" gives "[#IMP_Sign]", "CustomFields.CustomColumn"
        /// gives "[#IMP_CustomFields.CustomColumn]", and "Foo" gives "[#IMP_Foo]". Parts after the
        /// second are ignored.
        /// </summary>
        private static string MakeTempImportTempTableName(string tableName)
        {
            char[]       brackets    = new[] {'[', ']'};
            List<string> tableParts  = tableName.Split('.').Select(s => s.Trim(brackets).Replace("]", "]]")).ToList();
            string       compositeTN;

            if (tableParts.Count > 1)
            {
                if (tableParts[0].ToLower() == "rsuser")
                {
                    compositeTN = "[#IMP_" + tableParts[1] + "]";
                }
                else
                {
                    compositeTN = "[#IMP_" + tableParts[0] + "." + tableParts[1] + "]";
                }
            }
            else
            {
                compositeTN = "[#IMP_" + tableParts[0] + "]";
            }

            return compositeTN;
        }
        /// <summary>
        /// Always keeps the schema, so a table attribute with schema RSUser and name Sign gives
        /// "[#IMP_RSUser.Sign]", unlike the string overload.
        /// </summary>
        private static string MakeTempImportTempTableName(TableAttribute table)
        {
            return "[#IMP_" + table.Schema + "." + table.Name + "]";
        }
        // Performs any upgrade of exported data that might be needed
        // Example:  AADT Schema Changes which affected Traffic Count and Road data
        private static void UpgradeData(SqlTransaction trans, string databaseVersion, string dataType)
        {
            // Names missing from the enum dictionary, and enum values with no case below, pass
            // through without an upgrade. Only Road, Sidewalk, TrafficCount and TrafficSignal
            // receive the export's database version.
            if (DataTypeEnumDictionary.ContainsKey(dataType))
            {
                switch (DataTypeEnumDictionary[dataType])
                {
                    case ExportDataType.Bridge:        { UpgradeBridgeData(trans); break; }
                    case ExportDataType.Culvert:       { UpgradeCulvertData(trans); break; }
                    case ExportDataType.Driveway:      { UpgradeDrivewayData(trans); break; }
                    case ExportDataType.Road:          { UpgradeRoadData(trans, databaseVersion); break; }
                    case ExportDataType.Sidewalk:      { UpgradeSidewalkData(trans, databaseVersion); break; }
                    case ExportDataType.Sign:          { UpgradeSignData(trans); break; }
                    case ExportDataType.TrafficCount:  { UpgradeTrafficCountData(trans, databaseVersion); break; }
                    case ExportDataType.TrafficSignal: { UpgradeTrafficSignalData(trans, databaseVersion); break; }
                    case ExportDataType.Guardrail:     { UpgradeGuardrailData(trans); break; }

                    case ExportDataType.PavementMarkingPoint: { UpgradePavementMarkingPointData(trans); break; }
                }
            }
        }

        /// <summary>
        /// Sends each data type to its import routine. Names missing from the enum dictionary go to
        /// the entity mirror import. Both Road and TrafficCount also call ImportAADTFactorsData,
        /// which does its work only once per import.
        /// </summary>
        private static void ImportData(ViewManager viewManager, SqlTransaction trans, bool jurisdictionMatch, ExportContents contents, string dataType, bool hasDocAttachments, out List<ICustomFieldHelper> dbSetsToRefresh)
        {
            // Set to an empty list first, so types whose routine gives no helpers still return a
            // valid list to add to cfh.
            dbSetsToRefresh = new List<ICustomFieldHelper>();
            List<ICustomFieldHelper> dbSets = new List<ICustomFieldHelper>();
            if (DataTypeEnumDictionary.ContainsKey(dataType))
            {
                switch (DataTypeEnumDictionary[dataType])
                {
                    case ExportDataType.Bridge: { ImportBridgeData(trans); break; }

                    case ExportDataType.Culvert: { ImportCulvertData(trans, out dbSets, hasDocAttachments); 
                                                dbSetsToRefresh.AddRange(dbSets);
                                                break; }

                    case ExportDataType.Driveway: { ImportDrivewayData(trans, out dbSets, hasDocAttachments);
                                                break; }

                    case ExportDataType.Road: { ImportRoadData(trans, jurisdictionMatch, hasDocAttachments); ImportAADTFactorsData(trans); break; }

                    case ExportDataType.Sidewalk: { ImportSidewalkData(trans, out dbSets, hasDocAttachments);
                                                dbSetsToRefresh.AddRange(dbSets);
                                                break; }

                    case ExportDataType.Sign: { ImportSignData(trans, jurisdictionMatch, out dbSets, hasDocAttachments);
                                                break; }

                    case ExportDataType.TrafficCount: { ImportTrafficCountData(trans, out dbSets, hasDocAttachments); ImportAADTFactorsData(trans);
                                                break; }
                    case ExportDataType.Crash: { ImportCrashWeightData(trans); break; }

                    case ExportDataType.Guardrail: { ImportGuardrailData(trans, out dbSets, jurisdictionMatch, hasDocAttachments);
                                                break; }

                    case ExportDataType.Interchange: { ImportInterchangeData(trans, hasDocAttachments); break; }

                    case ExportDataType.Intersection: { ImportIntersectionData(trans, hasDocAttachments); break; }

                    case ExportDataType.TrafficSignal: { ImportTrafficSignalData(trans, out dbSets, hasDocAttachments);
                                                break; }

                    case ExportDataType.Map: { ImportMapData(trans, contents, jurisdictionMatch); break; }

                    case ExportDataType.PavementMarkingLinear: { ImportPavementMarkingLinearData(trans, out dbSets);
                                                break; }

                    case ExportDataType.PavementMarkingPoint: { ImportPavementMarkingPointData(trans, out dbSets, hasDocAttachments);
                                                break; }

                    case ExportDataType.URCISample: { ImportURCISampleData(trans); break; }
                }
            }
            else
            {
                ImportEntityMirrorData(viewManager, trans, dataType, jurisdictionMatch, out dbSets);
                dbSetsToRefresh.AddRange(dbSets);
            }
        }

        private static void ImportAADTFactorsData(SqlTransaction trans)
        {
            // The flag stops a second run in the same import. Repeating the ALTER would fail,
            // because the NewID and IsDuplicate columns would already exist on
            // #IMP_TCOUNT_Factor_Name.
            if (_AADTFactorsImported == false)
            {
                var addNewIDCol = "ALTER TABLE #IMP_TCOUNT_Factor_Name ADD NewID INT NULL DEFAULT 0, IsDuplicate BIT NULL DEFAULT 0 ";

                Inline.ExecuteNonQuery(trans, addNewIDCol);

                // Runs after the ALTER, since the procedure works on the temp table with the NewID
                // and IsDuplicate columns added.
                Procs.ExecuteNonQuery(trans, "IMPORT_AADTFactorsData", 300);

                _AADTFactorsImported = true;
            }
        }

        private static void ImportBridgeData(SqlTransaction trans)
        {
            // Merges the staged bridge rows through its stored procedure with a 300-second
            // timeout.
            Procs.ExecuteNonQuery(trans, "dbo.IMPORT_BridgeUserData", 300);
        }

        private static void ImportCrashWeightData(SqlTransaction trans)
        {
            // Merges the staged crash weight rows through its stored procedure with a 300-second
            // timeout.
            Procs.ExecuteNonQuery(trans, "IMPORT_CrashWeightData", 300);
        }

        #endregion  




        #region Temp methods copied from TSQL
        /// <summary>
        /// Builds a CREATE TABLE statement from the table's columns and primary key, skipping
        /// columns named in excludeColumns. For example, an ID Int32 key column and a Name string
        /// of MaxLength 50 give "CREATE TABLE t (\n  [ID] INT ,\n  [Name] NVARCHAR(50) \nPRIMARY
        /// KEY ([ID]))\n".
        /// </summary>
        public static string GetCreateFromDataTableSQL(string tableName, DataTable table, params string[] excludeColumns)
        {
            String sql = "CREATE TABLE " + tableName + " (\n";
            foreach (DataColumn column in table.Columns)
            {
                if (excludeColumns.Contains(column.ColumnName))
                {
                    continue;
                }
                sql += "  [" + column.ColumnName.Replace("]", "]]") + "] " + SQLGetType(column) + " ,\n";
            }

            // Append PrimaryKeySql
            sql = sql.TrimEnd(new char[] { ',', '\n' }) + "\n";
            // Create PK constraint
            if (table.PrimaryKey.Length > 0)
            {
                sql += "PRIMARY KEY (";
                foreach (DataColumn column in table.PrimaryKey)
                {
                    sql += "[" + column.ColumnName.Replace("]", "]]") + "],";
                }
                // The second parenthesis closes the column list, so when a key is present no
                // further closing is needed.
                sql = sql.TrimEnd(new char[] { ',' }) + "))\n";
            }

            // Add closing ')' if PK wasn't declared
            if (table.PrimaryKey.Length == 0 && !sql.EndsWith(")"))
            {
                sql += ")";
            }
            return sql;
        }
        private static string SQLGetType(DataColumn column)
        {
            return SQLGetType(column.DataType, column.MaxLength);
        }

        /// <summary>
        /// Maps by the CLR type's full name. Double and Decimal both become FLOAT. Strings keep
        /// their length unless it is -1 or over 8000, in which case they become NVARCHAR(MAX); for
        /// example, 50 gives NVARCHAR(50). Any other type throws, and during an import this happens
        /// inside the transaction's try, so the import is rolled back.
        /// </summary>
        private static string SQLGetType(object type, int columnSize)
        {
            switch (type.ToString())
            {
                case "System.Byte[]": return "VARBINARY(MAX)";
                case "System.Boolean": return "BIT";
                case "System.DateTime": return "DATETIME";
                case "System.TimeSpan": return "TIME";
                case "System.DateTimeOffset": return "DATETIMEOFFSET";
                case "System.Double":
                case "System.Decimal": return "FLOAT";
                case "System.Single": return "REAL";
                case "System.Int64": return "BIGINT";
                case "System.Int32": return "INT";
                case "System.Int16": return "SMALLINT";
                case "System.String": return ("NVARCHAR(" + ((columnSize == -1 || columnSize > 8000) ? "MAX" : columnSize.ToString()) + ")");
                case "System.Byte": return "TINYINT";
                case "System.Guid": return "UNIQUEIDENTIFIER";
                default: throw new Exception(type.ToString() + " not implemented.");
            }
        }
        #endregion

        #region .... Shortpath name code ...

        /// <summary>
        /// Win32 GetShortPathName: it returns the length written, or 0 on failure with the last
        /// error set, because SetLastError is true.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int GetShortPathName(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string path,
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] StringBuilder shortPath,
            int shortPathLength);

        /// <summary>
        /// Returns only the last segment of the short path, in lower case. A zero result throws a
        /// Win32Exception, which takes the last Win32 error set by the call.
        /// </summary>
        public static string GetShortFileName(string pathWithFullFileName)
        {
            StringBuilder shortPath = new StringBuilder(255);
            if (GetShortPathName(pathWithFullFileName, shortPath, 255) == 0)
            {
                throw new Win32Exception();
            }

            string shortenedFileName = shortPath.ToString().Split('\\').Last().ToLower();

            return shortenedFileName;
        }

        #endregion

    }
}
