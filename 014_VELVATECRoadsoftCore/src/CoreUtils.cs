using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core {
    public static partial class CoreUtils {
        /// <summary>
        /// Relative folder VELVATEC\Roadsoft\ (with the platform separator) appended to both the
        /// local and the shared application-data roots; the static constructor sets it before
        /// combining any path from it.
        /// </summary>
        private static readonly string RSDATAPATH;

        /// <summary>
        /// Callback that ExportToShapefileOrKML invokes with the shape name, already stripped of
        /// its TTK_ prefix, before any database work for the export begins.
        /// </summary>
        public delegate void CreateShapes(string tableName);

        /// <summary>
        /// Backing fields filled once by the static constructor; only _ScriptsPath can change
        /// afterwards, through the ScriptsPath setter.
        /// </summary>
        private static string _LocalAppDataPath;
        private static string _SharedAppDataPath;
        private static string _ScriptsPath;
        private static string _TempDocsPath;
        private static string _TraceLogPath;
        private static string _ReportsPath;

        /// <summary>
        /// Caches for the lazy properties below; the two strings start empty, and their getters
        /// treat empty as not yet read.
        /// </summary>
        private static Version _ReleaseVersion;
        private static string _ReleaseVersionString;
        private static string _CopyrightInfo;

        /// <summary>
        /// Filled on first read of FilterBuilderSettings and kept for the life of the process.
        /// </summary>
        private static FilterBuilderSettings _FilterBuilderSettings;
        /// <summary>
        /// Set only through SetViewManager; stays null until then.
        /// </summary>
        private static ViewManager _ViewManager;

        /// <summary>
        /// Runs once before the first use of any member. Because it creates folders, a failure to
        /// create the local, shared or Reports folder surfaces as a TypeInitializationException on
        /// the first access to CoreUtils.
        /// </summary>
        static CoreUtils() {
            RSDATAPATH = "VELVATEC" + Path.DirectorySeparatorChar + "Roadsoft" + Path.DirectorySeparatorChar;

            _ReleaseVersionString = string.Empty;
            _CopyrightInfo = string.Empty;

            // The assembly must be assigned before GetVersionInfo below and before the lazy
            // attribute readers, which all read it.
            VELVATECRoadsoftMapAssembly = CoreProvisions.VELVATECRoadsoftMapAssembly;

            _LocalAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), RSDATAPATH);

            if (!Directory.Exists(_LocalAppDataPath)) {
                Directory.CreateDirectory(_LocalAppDataPath);
            }

            _SharedAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), RSDATAPATH);

            if (!Directory.Exists(_SharedAppDataPath)) {
                Directory.CreateDirectory(_SharedAppDataPath);
            }

            Version major;
            Version gisVersion;

            SimpleVersionProvider.GetVersionInfo(VELVATECRoadsoftMapAssembly, out major, out gisVersion);

            // The scripts folder is versioned:
            // SharedAppData\VELVATEC\Roadsoft\Scripts\a.b.c.d\Scripts. It is not created here.
            string gisVersionToUse = string.Format("Scripts\\{0}.{1}.{2}.{3}", major.Major, major.Minor, major.Build, major.Revision);

            gisVersionToUse = Path.Combine(gisVersionToUse, "Scripts");

            _ScriptsPath = Path.Combine(_SharedAppDataPath, gisVersionToUse);
            // Only paths are fixed here; neither the trace log file, the scripts folder nor the
            // RSDocs folder is created by this constructor.
            _TraceLogPath = Path.Combine(_LocalAppDataPath, "trace.log");
            _ReportsPath = Path.Combine(_SharedAppDataPath, "Reports");

            if (!Directory.Exists(_ReportsPath)) {
                Directory.CreateDirectory(_ReportsPath);
            }

            _TempDocsPath = Path.Combine(Path.GetTempPath(), "RSDocs"); //<- *system temp*
        }

        public static Assembly VELVATECRoadsoftMapAssembly { get; set; }

        /// <summary>
        /// Reads AssemblyCopyrightAttribute on first use and caches it. Because the cache test is
        /// IsNullOrEmpty, an attribute holding an empty string is read again on every call, and a
        /// missing attribute throws CoreException each time.
        /// </summary>
        public static string CopyrightInfo {
            get {
                if (_CopyrightInfo.IsNullOrEmpty()) {
                    var copyrightInfoAttribute = VELVATECRoadsoftMapAssembly.GetAttribute<AssemblyCopyrightAttribute>();

                    if (copyrightInfoAttribute == null)
                        throw new CoreException("No CopyrightInfoAttribute found!?");

                    _CopyrightInfo = copyrightInfoAttribute.Copyright;
                }

                return _CopyrightInfo;
            }
        }

        /// <summary>
        /// No locking, so two threads racing on the very first read may each call GetSettings, and
        /// the last assignment wins.
        /// </summary>
        public static FilterBuilderSettings FilterBuilderSettings {
            get {
                if (_FilterBuilderSettings == null) {
                    _FilterBuilderSettings = FilterBuilderSettings.GetSettings();
                }

                return _FilterBuilderSettings;
            }
        }

        /// <summary>
        /// RSDATA in current users LocalApplicationData-folder
        /// </summary>
        public static string LocalAppDataPath {
            [DebuggerStepThrough]
            get { return _LocalAppDataPath; }
        }

        /// <summary>
        /// Holds the connection info that the export, segment and intersection helpers read; it
        /// must be set before they run, or they throw a NullReferenceException when they
        /// dereference it.
        /// </summary>
        public static RSUserInfo GlobalUserInfo { get; set; }

        /// <summary>
        /// Cached after the first successful read by a null test; assigning a different
        /// VELVATECRoadsoftMapAssembly later does not refresh it.
        /// </summary>
        public static Version ReleaseVersion {
            get {
                if (_ReleaseVersion == null) {
                    var releaseVersionAttribute = VELVATECRoadsoftMapAssembly.GetAttribute<ApplicationReleaseVersionAttribute>();

                    if (releaseVersionAttribute == null)
                        throw new CoreException("No ReleaseVersionAttribute found!?");

                    _ReleaseVersion = releaseVersionAttribute.Version;
                }

                return _ReleaseVersion;
            }
        }

        /// <summary>
        /// String format changes based on if the release version has a Revision or no??
        /// </summary>
        public static string ReleaseVersionString {
            get {
                if (string.IsNullOrEmpty(_ReleaseVersionString)) {
                    var releaseVersionAttribute = VELVATECRoadsoftMapAssembly.GetAttribute<ApplicationReleaseVersionAttribute>();

                    if (releaseVersionAttribute == null)
                        throw new CoreException("No ReleaseVersionAttribute found!?");

                    int toStringVersion = (releaseVersionAttribute.Version.Revision > 0) ? 3 : 2;

                    _ReleaseVersionString = releaseVersionAttribute.ToString(toStringVersion);
                }

                return _ReleaseVersionString;
            }
        }

        /// <summary>
        /// RSDATA shared with any user
        /// </summary>
        public static string SharedAppDataPath {
            [DebuggerStepThrough]
            get { return _SharedAppDataPath; }
        }

        /// <summary>
        /// Assigning replaces the versioned default built by the static constructor for the rest of
        /// the process; assigning the current value changes nothing.
        /// </summary>
        public static string ScriptsPath {
            [DebuggerStepThrough]
            get { return _ScriptsPath; }
            set {
                if (_ScriptsPath != value) {
                    _ScriptsPath = value;
                }
            }
        }

        public static bool VELVATECDebug { get; set; }

        /// <summary>
        /// Location where files are temp placed so that users can open them
        /// <para></para>
        /// <example>Path.Combine(Path.GetTempPath(), "RSDocs");</example>
        /// </summary>
        public static string TempDocsPath {
            [DebuggerStepThrough]
            get { return _TempDocsPath; }
        }

        public static string TraceLogPath {
            [DebuggerStepThrough]
            get { return _TraceLogPath; }
        }

        /// <summary>
        /// Current location for custom report output files
        /// </summary>
        public static string ReportsPath {
            [DebuggerStepThrough]
            get { return _ReportsPath; }
        }

        /// <summary>
        /// Writes outputTable into DBStagingPath as fileName plus .csv, .txt or .xml; any type
        /// other than TXT and XML keeps the comma and .csv defaults. Errors are shown through
        /// DisplayException and reported as false rather than thrown, so the progress delegate in
        /// ExportData never sees them.
        /// </summary>
        private static bool ExportToXMLorCSVorTXT(ExternalExportFileType fileType, string fileName, string DBStagingPath, DataTable outputTable,
            params string[] hiddenColumns) {
            bool exportSuccess = false;

            try {
                string delimiter = ",";
                string extension = ".csv";

                switch (fileType) {
                case ExternalExportFileType.TXT:
                delimiter = "\t";
                extension = ".txt";
                break;
                case ExternalExportFileType.XML:
                extension = ".xml";
                break;
                }

                // exportTable is the same object as outputTable, so the Hidden mappings set below
                // stay on the caller's table after this method returns.
                var exportTable = outputTable;

                //<- hide any columns that were specified in hidden columns -->
                foreach (string hiddenColumn in hiddenColumns) {
                    if (exportTable.Columns.Contains(hiddenColumn)) {
                        // A Hidden mapping leaves the column out of WriteXml output and is the
                        // flag ExportDataTableToTxtCsvColumn checks to skip it; names not present
                        // in the table are ignored.
                        exportTable.Columns[hiddenColumn].ColumnMapping = MappingType.Hidden;
                    }
                }

                string exportFile = Path.Combine(DBStagingPath, fileName + extension);

                if (fileType == ExternalExportFileType.XML) {
                    // WriteXml refuses a table without a name, and the name becomes the element
                    // name of each row, so rows are written under the chosen file name.
                    exportTable.TableName = fileName;
                    exportTable.WriteXml(exportFile, XmlWriteMode.WriteSchema);
                    exportSuccess = true;
                }
                else {
                    // The header is always requested here; the writer opens the file for append,
                    // so a same-named file already in the staging folder would be extended rather
                    // than replaced.
                    exportSuccess = ExportDataTableToTxtCsvColumn(exportTable, exportFile, delimiter, extension, true);
                }
            }
            catch (Exception exc) {
                CommonUtils.DisplayException(exc);
            }

            return exportSuccess;
        }

        /// <summary>
        /// Builds a spatial table on the server from the grid rows and exports it through
        /// ExportSQLLayerAsShapefileOrKML. The order is: caller's callback, drop leftovers under
        /// the temporary name, load rows into #entries, run SHAPEFILE_CreateTableToExportShapes,
        /// commit, load the result as a layer, export. Failures are rethrown as RSSharedException,
        /// and the finally block drops the tempName tables whether or not the export worked.
        /// </summary>
        private static bool ExportToShapefileOrKML(ModuleManagerBase moduleManager, ExternalExportFileType fileType, string fileName, string DBStagingPath, string shapeName, DataTable gridTable, CreateShapes shapeCreator, params string[] hiddenColumns) {
            bool exportSuccess = false;
            // The temporary table name is unique per call through the current time in file-time
            // ticks; hyphens are replaced with underscores so the name stays a plain identifier.
            string tempName = "TTK_Export_" + DateTime.Now.ToFileTimeUtc();

            tempName = tempName.Replace('-', '_');

            if (tempName.Length > 44) {
                tempName = tempName.Substring(0, 20);
            }

            //Strip TTK_ prefix from shapeName, do not remove!
            shapeName = shapeName.Replace("TTK_", "");

            try {
                using (new ProgressHelper("Exporting data to type: " + fileType.ToSafeString())) {
                    // Runs inside the progress scope but before any database call, so an exception
                    // from the callback ends the export through the catch below without touching
                    // the server.
                    shapeCreator(shapeName);

                    // Drops any tables left under tempName before creating them; the same call in
                    // finally removes them again afterwards.
                    Procs.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", tempName);

                    // #entries is a session temp table, so creating it, bulk-copying into it and
                    // running the procedure that reads it must all share this one connection and
                    // transaction.
                    using (SqlConnection conn = new SqlConnection(GlobalUserInfo.ConnectionInfo.ADONETConnectionString)) {
                        conn.Open();

                        using (SqlTransaction transaction = conn.BeginTransaction()) {
                            // Works on a copy so the column rename below never alters the grid's
                            // own table.
                            DataTable table = gridTable.Copy();

                            string[] idGlobs = { "ID", "ICN", "FWSegID", "PtID" };

                            // Without a shapeID column, the first of ID, ICN, FWSegID and PtID
                            // found, checked in that order, is renamed to shapeID; a table holding
                            // both ICN and PtID gets ICN renamed. A table with none of them keeps
                            // its columns unchanged.
                            if (!table.Columns.Contains("shapeID")) {
                                foreach (string g in idGlobs) {
                                    if (table.Columns.Contains(g)) {
                                        table.Columns[g].ColumnName = "shapeID";
                                        break;
                                    }
                                }
                            }

                            string createTable = ImportExportUtils.GetCreateFromDataTableSQL("#entries", table, hiddenColumns);
                            // Dropping a leftover #entries first lets the create succeed even when
                            // this session already holds one.
                            createTable = "IF (SELECT OBJECT_ID('tempdb..#entries')) is not null DROP TABLE #entries; " + createTable;
                            Inline.ExecuteNonQuery(transaction, createTable, null);

                            SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, transaction);

                            // Mappings go by name and skip hidden columns, matching a create
                            // statement built from the same hidden list; unmapped columns are not
                            // sent.
                            foreach (DataColumn column in table.Columns) {
                                if (!hiddenColumns.Contains(column.ColumnName)) {
                                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                                }
                            }

                            bulkCopy.DestinationTableName = "#entries"; //<- our temp table
                            bulkCopy.WriteToServer(table);

                            // Commit follows only after this procedure succeeds, so a failure here
                            // disposes the uncommitted transaction and rolls back the temp data.
                            Procs.ExecuteNonQuery(transaction, "SHAPEFILE_CreateTableToExportShapes", 900,
                                new object[] { "@tempName", tempName, "@shapeName", shapeName });

                            transaction.Commit();
                        }
                    }

                    // Loaded after the commit through GlobalUserInfo's connection info rather than
                    // the transaction, so it reads the committed table.
                    var sqlLayer = SqlMapLayer.Load(GlobalUserInfo.ConnectionInfo, tempName);

                    // Uses the Name column for KML labels and the module's view manager for the
                    // projection; its result becomes this method's result.
                    exportSuccess = ExportSQLLayerAsShapefileOrKML(sqlLayer, fileType, DBStagingPath, fileName, "Name", moduleManager.ViewManager);
                }
            }
            catch (Exception exc) {
                throw new RSSharedException("An exception occurred while creating " + fileType.ToSafeString() + " Data.", exc);
            }
            finally {
                Procs.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", tempName);
            }

            return exportSuccess;
        }

        /// <summary>
        /// Entry point from the UI: checks the table, asks for a target file, creates a staging
        /// folder, runs the export inside a LongProcessRunnerForm and, on success, moves the staged
        /// files into the folder of the chosen file. Each failure before the progress form is shown
        /// to the user, and the method returns without throwing.
        /// </summary>
        public static void ExportData(ModuleManagerBase moduleManager, Form parent, ExternalExportFileType fileType, string shapeName, DataTable outputTable, CreateShapes shapeCreator, params string[] hiddenColumns) {
            string pathToSave = string.Empty;
            string extFilter = string.Empty;
            string fileNameToSave = string.Empty;
            string title = "Save export to ";

            string DBStagingPath = string.Empty;

            // Geodatabase and any other unlisted type leave an empty filter; no export branch
            // below matches them either, so exportSuccess stays false and nothing is moved.
            switch (fileType) {
            case ExternalExportFileType.Shapefile:
            extFilter = "ESRI Shapefile|*.shp";
            title += " Shapefile";
            break;
            case ExternalExportFileType.KML:
            extFilter = "KML File|*.kml";
            title += " KML File";
            break;
            case ExternalExportFileType.CSV:
            extFilter = "CSV File|*.csv";
            title += " CSV File";
            break;
            case ExternalExportFileType.TXT:
            extFilter = "TXT File|*.txt";
            title += " TXT File";
            break;
            case ExternalExportFileType.DBF:
            extFilter = "DBF File|*.dbf";
            title += " DBF File";
            break;
            case ExternalExportFileType.XML:
            extFilter = "XML File|*.xml";
            title += " XML File";
            break;
            }

            try {
                // Null and empty tables stop here with a message box, before any dialog or folder
                // is created.
                if (outputTable == null || outputTable.Rows.Count == 0) {
                    MessageBox.Show("No Data found in grid", "Data not found");

                    return;
                }

                using (SaveFileDialog dlg = new SaveFileDialog()) {
                    dlg.Filter = extFilter;
                    // fileNameToSave is still empty, so the dialog opens without a suggested name.
                    dlg.FileName = fileNameToSave;
                    dlg.Title = title;

                    // Only Cancel returns; any other result takes the chosen path.
                    if (dlg.ShowDialog(parent) == DialogResult.Cancel) {
                        return;
                    }

                    pathToSave = dlg.FileName;
                }

                // Staging folder in the shared import/export temp area; every writer puts its
                // files there, and MoveExport later copies them out and deletes the folder.
                DBStagingPath = ImportExportUtils.CreateTempDirectoryForRoadsoftImportsAndExports("RSExternal", false);
            }
            catch (Exception exc) {
                CommonUtils.DisplayException(exc, parent);
                return;
            }

            // pathToSave holds the file the user picked, and these calls split it into folder and
            // name.
            string path = Path.GetDirectoryName(pathToSave);
            string fileName = Path.GetFileNameWithoutExtension(pathToSave);

            bool exportSuccess = false;

            // The delegate writes exportSuccess through the closure, and the value is read only
            // after ShowDialog returns. Exceptions inside are shown to the user and leave
            // exportSuccess false.
            using (LongProcessRunnerForm ss = new LongProcessRunnerForm((ThreadStart)delegate {
                try {
                    switch (fileType) {
                    case ExternalExportFileType.Shapefile:
                    case ExternalExportFileType.KML:
                    case ExternalExportFileType.DBF:
                    exportSuccess = ExportToShapefileOrKML(moduleManager, fileType, fileName, DBStagingPath, shapeName, outputTable, shapeCreator, hiddenColumns);
                    break;
                    case ExternalExportFileType.CSV:
                    case ExternalExportFileType.TXT:
                    case ExternalExportFileType.XML:
                    exportSuccess = ExportToXMLorCSVorTXT(fileType, fileName, DBStagingPath, outputTable, hiddenColumns);
                    break;
                    }
                }
                catch (Exception exc) {
                    CommonUtils.DisplayException(exc, parent);
                }
            }, "Exporting data...")) {
                // The wait cursor is set before the modal progress dialog and reset once it
                // closes.
                parent.Cursor = Cursors.WaitCursor;
                ss.ShowDialog(parent);
                parent.Cursor = Cursors.Default;

                // Shapefile, KML and DBF all take the shape route; DBF differs only in MoveExport
                // copying just the .dbf files.
                if (exportSuccess) {
                    MoveExport(path, fileType, DBStagingPath);

                    // The caption is the enum's text with " File" added for every type except
                    // Shapefile, and the message names the target folder, not the file.
                    string postFile = fileType.ToSafeString();
                    if (fileType != ExternalExportFileType.Shapefile) { postFile += " File"; } //<- append for all but Shapefile
                    MessageBox.Show(parent, postFile + " created in: " + path, postFile + " Created", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Copies staged files into finalPath, overwriting same-named files, then deletes the whole
        /// staging folder. For DBF only *.dbf files are copied, so the other shape files go away
        /// with the folder. Errors are shown rather than thrown, so ExportData still shows its
        /// success message afterwards.
        /// </summary>
        private static void MoveExport(string finalPath, ExternalExportFileType fileType, string DBStagingPath) {
            try {
                string extMask = "*.*";

                if (fileType == ExternalExportFileType.DBF) {
                    extMask = "*.dbf";
                }

                DirectoryInfo exportDirectory = new DirectoryInfo(DBStagingPath);

                foreach (FileInfo fileInfo in exportDirectory.GetFiles(extMask)) {
                    string destination = Path.Combine(finalPath, fileInfo.Name);
                    fileInfo.CopyTo(destination, true);
                }

                if (Directory.Exists(DBStagingPath)) {
                    Directory.Delete(DBStagingPath, true);
                }
            }
            catch (Exception exc) {
                CommonUtils.DisplayException(exc);
            }
        }

        /// <summary>
        /// Writes sqlLayer into path as filename.kml or filename.shp through a throwaway map
        /// viewer. Returns true when a type branch completes, false when no branch matches
        /// fileType, and wraps any exception in CoreException.
        /// </summary>
        public static bool ExportSQLLayerAsShapefileOrKML(MapLayer sqlLayer, ExternalExportFileType fileType, string path, string filename, string kmlNameField, ViewManager viewManager) {
            try {
                // Get the projection from the view manager

                string projection = viewManager.CurrentDistributionInfo.FrameworkVersionInfo.Projection;

                // Now we need to determine if it's EPSG or WKT. Since WKT is a text definition,
                // EPSG codes coming from the database are only presented as numbers. So, if the
                // projection can be parsed as an int, it's an EPSG code.

                using (ScratchMap scratchMap = new ScratchMap()) {
                    // epsg stays 0 when the projection is text; a value such as "4326" parses and
                    // takes the EPSG route, and the destination setup below reuses epsg to choose
                    // the same kind of coordinate system.
                    int epsg = 0;

                    if (int.TryParse(projection, out epsg)) {
                        scratchMap.Viewer.SetCSByEPSG(epsg);
                    } else {
                        scratchMap.Viewer.SetCSByWKT(projection);
                    }

                    // Add the query layer to the viewer

                    sqlLayer.AddLayerToViewer(scratchMap.Viewer);

                    // The cast requires sqlLayer to be a vector layer; any other layer throws
                    // InvalidCastException, which the outer catch wraps in CoreException.
                    DRAROVEL_LayerVector vectorMemorySource = (DRAROVEL_LayerVector)sqlLayer;

                    DRAROVEL_LayerSHP shapefileDestination = new DRAROVEL_LayerSHP();    //<- Will only export existing (Saved) layers, I tried using mem layers - only exports a "_std.dbf" file
                    DRAROVEL_LayerKML kmlDestination = new DRAROVEL_LayerKML();

                    scratchMap.Viewer.FullExtent();

                    // We need to set EPSG or WKT depending upon the projection we determined earlier

                    shapefileDestination.Path = Path.Combine(path, filename.Trim() + ".shp");
                    // Both destinations get paths, but only the one matching fileType is saved;
                    // the name is trimmed so leading or trailing spaces never reach the written
                    // file names.
                    kmlDestination.Path = Path.Combine(path, filename.Trim() + ".kml");
                    kmlDestination.Name = filename.Trim();
                    kmlDestination.NameField = kmlNameField;

                    // epsg is above zero only when the projection parsed as a positive integer;
                    // anything else goes through SetCSByWKT with the raw projection text.
                    if (epsg > 0) {
                        shapefileDestination.SetCSByEPSG(epsg);
                    } else {
                        shapefileDestination.SetCSByWKT(projection);
                    }

                    kmlDestination.SetCSByEPSG(4326); // Always use WGS84

                    // Point is the result when VectorTypes matches none of the three cases below.
                    DRAROVEL_ShapeType shapeType = DRAROVEL_ShapeType.Point;

                    switch (sqlLayer.VectorTypes) {
                    case VectorType.Polygon:
                    shapeType = DRAROVEL_ShapeType.Polygon;
                    break;
                    case VectorType.Line:
                    shapeType = DRAROVEL_ShapeType.Arc;
                    break;
                    case VectorType.Point:
                    shapeType = DRAROVEL_ShapeType.Point;
                    break;
                    }

                    if (fileType == ExternalExportFileType.KML) {
                        // SaveAll precedes ImportLayer in both branches, so features are imported
                        // into a layer that has already been saved.
                        kmlDestination.SaveAll();

                        kmlDestination.ImportLayer(vectorMemorySource, vectorMemorySource.Extent, shapeType, string.Empty, false);

                        // Colour is added by rewriting the written KML file, so this call must
                        // follow the import.
                        KMLexport.ExportKMLFile_AddColorToKMLFile(kmlDestination.Path);
                        kmlDestination.Dispose();
                    }
                    else if (fileType == ExternalExportFileType.Shapefile || fileType == ExternalExportFileType.DBF) {
                        shapefileDestination.SaveAll();
                        shapefileDestination.ImportLayer(vectorMemorySource, vectorMemorySource.Extent, shapeType, string.Empty, false);

                        // FindField returns -1 when the field is absent; when orig_id exists it is
                        // removed and the layer saved again so the field is gone from the written
                        // .dbf.
                        if (shapefileDestination.FindField("orig_id") > -1) {
                            shapefileDestination.DeleteField("orig_id");
                            shapefileDestination.SaveAll();
                        }

                        shapefileDestination.Dispose();
                    }
                    else if (fileType == ExternalExportFileType.Geodatabase) {
                        // Currently unsupported!!

                        DRAROVEL_LayerFGDB filegdbDestination = new DRAROVEL_LayerFGDB();

                        filegdbDestination.Name = "Test";

                        filegdbDestination.Build(@"C:\temp\FileGDB\test.gdb", vectorMemorySource.Extent, shapeType);
                        filegdbDestination.SaveAll();

                        filegdbDestination.ImportLayer(vectorMemorySource, vectorMemorySource.Extent, shapeType, string.Empty, false);

                        filegdbDestination.Dispose();
                    }
                    else {
                        // CSV, TXT and any other type not matched above return false without
                        // writing anything.
                        Trace.WriteLine("Unknown Layer Type: You must code this");
                        return false;
                    }

                    //This "should" delete the temporary "<filename>_std.dbf" file that is creats during export. We don't need this file and it blocks the final MoveExport call
                    foreach (string filePath in Directory.GetFiles(path, "*.~*")) {
                        // Each delete failure is only traced, so one locked file does not fail an
                        // export that has already been written.
                        try {
                            File.Delete(filePath);
                        }
                        catch (Exception exc) {
                            Trace.WriteLine("Swallowed exception (" + exc.GetType().Name + ") Removing temporary files: " + exc.ToHumanReadableString());
                        }
                    }
                }
            }
            catch (Exception exc) {
                throw new CoreException("An exception occurred while exporting to external Layer.", exc);
            }

            return true;
        }

        /// <summary>
        /// Writes one line per row with only the visible columns joined by delimiter, after an
        /// optional header. The file is opened for append in UTF-8, which puts a byte-order mark at
        /// the start of a new file. Any failure is rethrown as CoreException naming the extension;
        /// otherwise the method returns true.
        /// </summary>
        public static bool ExportDataTableToTxtCsvColumn(DataTable dataTable, string exportFile, string delimiter, string extension, bool includeHeader) {
            try {
                //<- better buffer than StreamWriter(,,,8096)
                using (StreamWriter fileStream = new StreamWriter(exportFile, true, Encoding.UTF8, 65536)) {
                    if (includeHeader) {
                        string headerLine = string.Empty;

                        // The delimiter goes in front of every visible name except the first, so
                        // hidden columns leave no empty slots.
                        for (int i = 0; i < dataTable.Columns.Count; i++) {
                            if (dataTable.Columns[i].ColumnMapping != MappingType.Hidden) {
                                if (!headerLine.IsNullOrEmpty()) {
                                    headerLine = headerLine + delimiter;
                                }

                                headerLine = headerLine + dataTable.Columns[i].ColumnName;
                            }
                        }

                        fileStream.WriteLine(headerLine);
                    }

                    foreach (DataRow drow in dataTable.Rows) {
                        string stringLine = string.Empty;
                        string lineBreakCharacter = '\u2028'.ToString();
                        string paragraphBreakCharacter = '\u2029'.ToString();

                        //fix for multiline export problem
                        for (int i = 0; i < drow.Table.Columns.Count; i++) {
                            string stringValue = string.Empty;

                            if (drow.Table.Columns[i].ColumnMapping != MappingType.Hidden) {
                                if (!stringLine.IsNullOrEmpty()) {
                                    stringLine = stringLine + delimiter;
                                }

                                // Comma-delimited values pass through FixStringForCSVExport;
                                // tab-delimited output gets only the line-break cleanup below, so
                                // tabs inside values are kept.
                                stringValue = drow[i].ToSafeString();

                                if (delimiter == ",") {
                                    stringValue = FixStringForCSVExport(stringValue);
                                }

                                // Environment.NewLine becomes a space before lone \n and \r are
                                // removed; on Windows "a\r\nb" gives "a b", while stripping \r and
                                // \n first would give "ab".
                                stringLine = stringLine + stringValue
                                    .Replace(Environment.NewLine, " ") //<- multiline fix x2
                                    .Replace("\n", string.Empty)
                                    .Replace("\r", string.Empty)
                                    .Replace(lineBreakCharacter, string.Empty) //<- remove 2028 and 2029 Unicode breaks that Excel doesn't like!
                                    .Replace(paragraphBreakCharacter, string.Empty);
                            }
                        }

                        fileStream.WriteLine(stringLine);
                    }
                }
            }
            catch (Exception exc) {
                throw new CoreException("An exception occurred while exporting to " + extension + " Data.", exc);
            }

            return true;
        }

        /// <summary>
        /// Exports a Data Reader Object to a .TXT .CSV or other delimited file
        /// </summary>
        /// <param name="dataReader">Data Reader Object</param>
        /// <param name="exportFile">Final file where export will be stored</param>
        /// <param name="delimiter">String used for delimiters - "," or "\t"</param>
        /// <param name="extension">The file extension .TXT or .CSV</param>
        /// <param name="includeHeader">include the header line</param>
        /// <returns>true if export is complete</returns>
        public static bool ExportDataReaderToTxtCSVDelimitedFile(DbDataReader dataReader, string exportFile, string delimiter, string extension, bool includeHeader) {
            try {
                DataTable schemaTable = dataReader.GetSchemaTable();

                //<- better buffer than StreamWriter(,,,8096)
                using (StreamWriter fileStream = new StreamWriter(exportFile, true, Encoding.UTF8, 65536)) {
                    if (includeHeader) {
                        string headerLine = string.Empty;

                        // The header lists every schema column; unlike the table writer there is
                        // no hidden-column filter here.
                        foreach (DataRow dataRow in schemaTable.Rows) {
                            if (!headerLine.IsNullOrEmpty()) {
                                headerLine = headerLine + delimiter;
                            }

                            headerLine = headerLine + dataRow["ColumnName"].ToString();
                        }

                        fileStream.WriteLine(headerLine);
                    }

                    StringBuilder stringLine = new StringBuilder();

                    while (dataReader.Read()) {
                        // One builder is reused for every row and cleared at the start of each.
                        stringLine.Clear();

                        foreach (DataRow dataRow in schemaTable.Rows) {
                            // ColumnOrdinal is the reader's own column index and is used directly
                            // to fetch the value.
                            int columnOrdinal = (int)dataRow["ColumnOrdinal"];
                            string dataTypeName = dataRow["DataTypeName"].ToString();

                            // Relies on ordinal 0 being the first schema row, which places the
                            // delimiter before every later column.
                            if (columnOrdinal > 0) {
                                stringLine.Append(delimiter);
                            }

                            string stringValue = dataReader[columnOrdinal].ToSafeString();

                            // bool.TryParse accepts True/False text, so a true bit writes 1, while
                            // false, null or any text TryParse rejects writes 0.
                            if (dataTypeName.EqualsIgnoreCase("bit")) {
                                bool isBit = false;

                                bool.TryParse(stringValue, out isBit);

                                stringLine.Append(isBit == false ? 0 : 1);
                            }
                            else if (dataTypeName.EqualsIgnoreCase("varchar") || dataTypeName.EqualsIgnoreCase("char")) {
                                // fix string...commas, quotes, etc.

                                if (delimiter == ",") {
                                    stringValue = FixStringForCSVExport(stringValue);
                                }

                                // Only varchar and char reach this branch; nvarchar and every
                                // other type use the plain branch below. Text that parses as a
                                // double, such as 00123, is written as ="00123" with its quotes
                                // stripped, so Excel reads it as text; a CSV-quoted value such as
                                // "1,000" fails the parse and stays as it is.
                                if (double.TryParse(stringValue, out double d)) {
                                    //Quote any string that is just numbers
                                    stringValue = "=\"" + stringValue.Replace("\"",string.Empty) + "\"";
                                }

                                stringLine.Append(stringValue);
                            }
                            else {
                                if (delimiter == ",") {
                                    stringValue = FixStringForCSVExport(stringValue);
                                }
                                stringLine.Append(stringValue);
                            }
                        }

                        fileStream.WriteLine(stringLine.ToString());
                    }
                }
            }
            catch (Exception exc) {
                throw new CoreException("An exception occurred while exporting to " + extension + " Data.", exc);
            }

            return true;
        }

        /// <summary>
        /// Removes every double quote, flattens line breaks the same way as the table writer, and
        /// wraps the result in quotes only when it contains a comma: He said "hi, there" becomes
        /// "He said hi, there" with one pair of enclosing quotes.
        /// </summary>
        private static string FixStringForCSVExport(string val) {
            string lineBreakCharacter = '\u2028'.ToString();
            string paragraphBreakCharacter = '\u2029'.ToString();
            val = val.Replace("\"", string.Empty); //<- remove quotes > Excel will break if double quotes are found -> they are added to the csv automatically if a comma is found

            string finalVal = val
                .Replace(Environment.NewLine, " ") //<- multiline fix x2
                .Replace("\n", string.Empty)
                .Replace("\r", string.Empty)
                .Replace(lineBreakCharacter, string.Empty) //<- remove 2028 and 2029 Unicode breaks that Excel doesn't like!
                .Replace(paragraphBreakCharacter, string.Empty);

            if (finalVal.Contains(",")) {
                finalVal = "\"" + finalVal + "\"";
            }

            return finalVal;
        }

        /// <summary>
        /// Gets a data table containing all ID's of FWSegs on a PR
        /// </summary>
        /// <param name="connectionProvider">connectionProvider containing users SQL credentials</param>
        /// <param name="prno">PRNo requested</param>
        /// <returns>Data Table containing all distinct ID's of FWsegs on a PR or empty if user doesn't have Branch access to PR</returns>
        public static DataTable GetFWSegsOnPR(IDBConnectionProvider connectionProvider, int prno) {
            string sql = @"SELECT fea.UID, fea.ID
                        FROM RSuser.TTK_FWSeg_FEA fea
                        WHERE fea.PRNo=@PRNo
                        ORDER BY fea.BMP";

            return Inline.GetDataTable(connectionProvider, sql, "@PRNo", prno);
        }

        /// <summary>
        /// Gets a list of all FWseg UIDs for a given PRNo
        /// </summary>
        /// <param name="prno">PRNo requested</param>
        /// <returns>List of FWSegUIDs</returns>
        public static List<int> GetFWSegUIDsforPRNo(int prno) {
            List<int> fwsegs = new List<int>();

            try {
                foreach (DataRow row in GetFWSegsOnPR(GlobalUserInfo.ConnectionInfo, prno).Rows) {
                    // The cast needs UID to be a non-null int; a DBNull throws and ends the loop
                    // through the catch.
                    int fwsegUID = (int)row["UID"];

                    fwsegs.Add(fwsegUID);
                }
            }
            catch (Exception exc) {
                CommonUtils.DisplayException(exc);
            }

            return fwsegs;
        }

        /// <summary>
        /// Reads Description and Dependancy for tableName from ZLK_TABLES_GetByTableUserMod1. Both
        /// outputs start as empty strings and stay empty when no row comes back.
        /// </summary>
        public static void GetLookUpDependencies(SqlDBConnectionInfo connectionInfo, string tableName, out string description, out string dependency) {
            if (connectionInfo == null)
                throw new ArgumentNullException("connectionInfo");

            description = "";
            dependency = "";

            using (SqlConnection conn = new SqlConnection(connectionInfo.ADONETConnectionString)) {
                conn.Open();

                using (SqlCommand command = conn.CreateCommand()) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = "ZLK_TABLES_GetByTableUserMod1";
                    // Declared as VarChar of size 30, so a longer table name is cut to 30
                    // characters when sent.
                    command.Parameters.Add("@TableName", SqlDbType.VarChar, 30).Value = tableName;

                    // SingleRow asks the provider for one row, and only the first row is read.
                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow)) {
                        if (reader.HasRows) {
                            reader.Read();
                            // The direct string casts throw InvalidCastException when either
                            // column is NULL.
                            description = (string)reader["Description"];
                            dependency = (string)reader["Dependancy"];
                        }

                        reader.Close();
                    }
                }

                conn.Close();
            }
        }

        /// <summary>
        /// Each call builds a new List from the sequence, so changes made by the caller never reach
        /// the source.
        /// </summary>
        public static IEnumerable<string> GetRSUserPasswords() {
            return new List<string>(CoreDBUtils.VelvatecRSUserCrypts);
        }

        /// <summary>
        /// Returns true when intersection data is already in the database, or after the user agrees
        /// to import it and the import leaves data behind. Cancel, an import that still leaves no
        /// data, or any exception (shown to the user) returns false.
        /// </summary>
        public static bool LoadIntersectionLayer(ViewManager viewManager) {
            try {
                
                if (!CoreDBUtils.IntersectionLayerHasData()) {
                    if (MessageBox.Show(Form.ActiveForm, "The Intersection Layer must be imported to perform the desired functionality.", "Intersection Layer Not Imported", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel) {
                        return false;
                    }

                    View view = viewManager.CurrentView;

                    // The layer is loaded into the current view only when missing and is kept
                    // hidden, so the import has a layer object to read from without changing what
                    // the map shows.
                    if (!view.IsLayerLoaded(RoadsoftLayerType.Intersection))
                        View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Intersection, true).Visible = false;

                    viewManager.ImportDistributionLayer(viewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection]);

                    //check if there is data for the intersection layer in the database

                    if (!CoreDBUtils.IntersectionLayerHasData()) {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc) {
                CommonUtils.DisplayException(exc, Form.ActiveForm);
                return false;
            }
        }

        /// <summary>
        /// Plain static getter and setter with no locking; returns null until SetViewManager is
        /// called. It is separate from moduleManager.ViewManager, which ExportToShapefileOrKML uses
        /// instead.
        /// </summary>
        public static ViewManager GetViewManager()
        {
            return _ViewManager;
        }

        public static void SetViewManager(ViewManager viewManager)
        {
            _ViewManager = viewManager;
        }

        /// <summary>
        /// Finds framework segments that begin or end at pointID and fills slot i of each ref array
        /// with the segment's ID, compass direction, bearing, default alias name, PRNo, control
        /// section, milepoint at the point, BMP and EMP. The arrays are replaced by new eight-slot
        /// arrays, so callers read only the first legCount entries. Duplicate directions are then
        /// separated by FixDuplicateDirections; errors are shown and the count filled so far is
        /// returned.
        /// </summary>
        public static int GetLegsDirectionsAndSegmentsFromPointID(string pointID, decimal radius, ref int[] fwsegmentIDs, ref IntLegDirection[] cardinalDirections, ref int[] degrees, ref string[] legNames, ref int[] prnos, ref int[] controlSections, ref decimal[] milepoints, ref decimal[] bmps, ref decimal[] emps) {
            fwsegmentIDs = new int[8];
            cardinalDirections = new IntLegDirection[8];
            degrees = new int[8];
            legNames = new string[8];
            prnos = new int[8];
            controlSections = new int[8];
            milepoints = new decimal[8];
            bmps = new decimal[8];
            emps = new decimal[8];

            // Per-leg angle to the horizontal in degrees and quadrant label, kept because
            // duplicate resolution needs them again.
            string[] quadrants = new string[8];
            double[] angles = new double[8];

            int legCount = 0;

            try {
                // A clone of the built-in framework segment layer supplies the geometry, looked up
                // by each row's UID.
                RSMapLayer builtInLayer = (RSMapLayer)BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment).Clone();

                string sql = @"SELECT f.ID, f.BPT, f.EPT, f.BMP, f.EMP, f.PRNo, fea.UID, a.FullName, f.ControlSection
							FROM FW_FWSegMst f 
								INNER JOIN RSUser.TTK_FWSeg_FEA fea ON f.ID=fea.ID
								INNER JOIN FW_AliasFWSeg a ON f.ID=a.FWSegID
							WHERE a.fDefault=1 AND (f.BPT=@PointID OR f.EPT=@PointID)
							ORDER BY f.PRNo ";

                // Only rows with the default alias are returned, ordered by PRNo, and that order
                // sets which array slot each leg takes.
                DataTable fwsegsAtPointID = Inline.GetDataTable(GlobalUserInfo.ConnectionInfo, sql, new object[] { "@PointID", pointID });

                int i = 0;

                // With more than eight rows the ninth assignment throws IndexOutOfRangeException;
                // the catch shows it and legCount stays at eight.
                foreach (DataRow row in fwsegsAtPointID.Rows) {
                    DRAROVEL_Point firstPoint = new DRAROVEL_Point();
                    DRAROVEL_Point lastPoint = new DRAROVEL_Point();

                    int uid = ((int)row["UID"]);
                    int prno = ((int)row["PRNo"]);
                    int ct = ((int)row["ControlSection"]);
                    int fwsegID = ((int)row["ID"]);

                    decimal bmp = ((decimal)row["BMP"]);
                    decimal emp = ((decimal)row["EMP"]);

                    string legName = row["FullName"].ToSafeString();

                    string ept = row["EPT"].ToSafeString();

                    decimal milepoint = 0;

                    // The cast requires an arc feature for the UID; any other shape type throws
                    // into the catch.
                    DRAROVEL_ShapeArc shape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)builtInLayer.DRAROVELLayer).GetShape(uid);

                    // When emp - bmp exceeds radius/5280, the direction is measured over a stretch
                    // of that length next to pointID; shorter segments use their full end-to-end
                    // line.
                    if ((emp - bmp) > (radius/5280)) {
                        double partialLength = 0;

                        // lastPoint is always the end at pointID and firstPoint lies away from it,
                        // so the vector from firstPoint to lastPoint points into the intersection.
                        if (ept == pointID) {
                            milepoint = emp;

                            // Example: bmp 1.0, emp 2.0 and radius/5280 of 0.1 give (1.9 - 1.0) /
                            // 1.0 = 0.9, so firstPoint sits 90% along the shape, one tenth short
                            // of the end at pointID.
                            partialLength = (double)(((emp-(radius/5280)) - bmp)/(emp - bmp));

                            firstPoint = shape.GetPointOnLine((partialLength * shape.Length()), 0);

                            lastPoint = shape.GetLastPoint();
                        }
                        else {
                            milepoint = bmp;

                            // Same example from the begin side: 0.1 / 1.0 = 0.1, so firstPoint
                            // sits 10% along the shape from the end at pointID.
                            partialLength = (double)((radius/5280)/(emp - bmp));

                            firstPoint = shape.GetPointOnLine((partialLength * shape.Length()), 0);

                            lastPoint = shape.GetFirstPoint();
                        }
                    }
                    else {
                        if (ept == pointID) {
                            milepoint = emp;

                            firstPoint = shape.GetFirstPoint();
                            lastPoint = shape.GetLastPoint();
                        }
                        else {
                            milepoint = bmp;

                            firstPoint = shape.GetLastPoint();
                            lastPoint = shape.GetFirstPoint();
                        }
                    }

                    // Atan of |dy| / |dx| in degrees, always between 0 and 90; a vertical leg has
                    // dx 0, so the ratio is infinity and the angle is 90.
                    angles[i] = (Math.Atan(Math.Abs(lastPoint.Y - (firstPoint.Y))/Math.Abs(lastPoint.X - (firstPoint.X)))*180)/Math.PI;
                    quadrants[i] = GetQuadrant((lastPoint.X - firstPoint.X), (lastPoint.Y - firstPoint.Y));

                    // The bins use this angle and the quadrant, and the bearing is written into
                    // degrees[i] through the out parameter.
                    cardinalDirections[i] = GetCardinalDirection(angles[i], quadrants[i], out degrees[i]);

                    fwsegmentIDs[i] = fwsegID;
                    prnos[i] = prno;
                    controlSections[i] = ct;
                    milepoints[i] = milepoint;
                    bmps[i] = (bmp);
                    emps[i] = (emp);
                    legNames[i] = legName;

                    ++i;
                    ++legCount;
                }

                i = 0;

                // Each pair i < j is compared once, and FixDuplicateDirections edits the array in
                // place, so later pairs see directions already moved.
                for (; i < (legCount - 1); i++) {
                    for (int j = i + 1; j < legCount; j++) {
                        if (cardinalDirections[i] == cardinalDirections[j]) {
                            FixDuplicateDirections(cardinalDirections, cardinalDirections[i], i, cardinalDirections[j], j,
                                                   angles[i], angles[j], quadrants[i], quadrants[j]);
                        }
                    }
                }
            }
            catch (Exception exc) {
                CommonUtils.DisplayException(exc, Form.ActiveForm);
            }

            return legCount;
        }

        /// <summary>
        /// Called for two legs that share a direction and moves exactly one of them to a
        /// neighbouring direction. On an axis (North, East, South, West) the leg leaning farther
        /// from that axis moves to the diagonal on its quadrant's side; on a diagonal the leg
        /// farther from 45 degrees moves to the axis it leans toward. On a tie the second leg
        /// moves.
        /// </summary>
        private static void FixDuplicateDirections(IntLegDirection[] cardinalDirections, IntLegDirection directionLeg1,
                                                   int dirIndex1, IntLegDirection directionLeg2, int dirIndex2, double angle1,
                                                   double angle2, string quadrant1, string quadrant2) {
            switch (directionLeg1) {
            case IntLegDirection.North:
            // Example: North legs at 80 and 70 degrees; the 70-degree leg, farther from vertical,
            // becomes NorthEast when its quadrant is NE and NorthWest otherwise.
            if (angle1 < angle2) {
                if (quadrant1 == "NE") {
                    cardinalDirections[dirIndex1] = IntLegDirection.NorthEast;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.NorthWest;
                }
            }
            else {
                if (quadrant2 == "NE") {
                    cardinalDirections[dirIndex2] = IntLegDirection.NorthEast;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.NorthWest;
                }
            }
            break;
            case IntLegDirection.NorthEast:
            // Example: NorthEast legs at 30 and 50 degrees; |45 - 30| = 15 exceeds |45 - 50| = 5,
            // so the first leg moves, and since 30 < 45 it becomes East.
            if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2)) {
                if (angle1 < 45) {
                    cardinalDirections[dirIndex1] = IntLegDirection.East;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.North;
                }
            }
            else {
                if (angle2 < 45) {
                    cardinalDirections[dirIndex2] = IntLegDirection.East;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.North;
                }
            }
            break;
            case IntLegDirection.East:
            // For East a larger angle means farther from horizontal; any quadrant other than NE
            // moves the leg to SouthEast.
            if (angle1 > angle2) {
                if (quadrant1 == "NE") {
                    cardinalDirections[dirIndex1] = IntLegDirection.NorthEast;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.SouthEast;
                }
            }
            else {
                if (quadrant2 == "NE") {
                    cardinalDirections[dirIndex2] = IntLegDirection.NorthEast;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.SouthEast;
                }
            }
            break;
            case IntLegDirection.SouthEast:
            if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2)) {
                if (angle1 < 45) {
                    cardinalDirections[dirIndex1] = IntLegDirection.East;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.South;
                }
            }
            else {
                if (angle2 < 45) {
                    cardinalDirections[dirIndex2] = IntLegDirection.East;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.South;
                }
            }
            break;
            case IntLegDirection.South:
            // For South a smaller angle means farther from vertical, mirroring the North case with
            // SE and SW.
            if (angle1 < angle2) {
                if (quadrant1 == "SE") {
                    cardinalDirections[dirIndex1] = IntLegDirection.SouthEast;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.SouthWest;
                }
            }
            else {
                if (quadrant2 == "SE") {
                    cardinalDirections[dirIndex2] = IntLegDirection.SouthEast;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.SouthWest;
                }
            }
            break;
            case IntLegDirection.SouthWest:
            if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2)) {
                if (angle1 < 45) {
                    cardinalDirections[dirIndex1] = IntLegDirection.West;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.South;
                }
            }
            else {
                if (angle2 < 45) {
                    cardinalDirections[dirIndex2] = IntLegDirection.West;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.South;
                }
            }
            break;
            case IntLegDirection.West:
            // For West a larger angle means farther from horizontal; any quadrant other than NW
            // moves the leg to SouthWest.
            if (angle1 > angle2) {
                if (quadrant1 == "NW") {
                    cardinalDirections[dirIndex1] = IntLegDirection.NorthWest;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.SouthWest;
                }
            }
            else {
                if (quadrant2 == "NW") {
                    cardinalDirections[dirIndex2] = IntLegDirection.NorthWest;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.SouthWest;
                }
            }
            break;
            case IntLegDirection.NorthWest:
            if (Math.Abs(45 - angle1) > Math.Abs(45 - angle2)) {
                if (angle1 < 45) {
                    cardinalDirections[dirIndex1] = IntLegDirection.West;
                }
                else {
                    cardinalDirections[dirIndex1] = IntLegDirection.North;
                }
            }
            else {
                if (angle2 < 45) {
                    cardinalDirections[dirIndex2] = IntLegDirection.West;
                }
                else {
                    cardinalDirections[dirIndex2] = IntLegDirection.North;
                }
            }
            break;
            }
        }

        /// <summary>
        /// Bins the angle into the quadrant's horizontal axis up to 22.5, its diagonal up to 67.5
        /// and its vertical axis up to 90, and sets degrees to a clockwise bearing from north. An
        /// unknown quadrant, or an angle outside 0 to 90, leaves None.
        /// </summary>
        private static IntLegDirection GetCardinalDirection(double angle, string quadrant, out int degrees) {
            IntLegDirection direction = IntLegDirection.None;
            degrees = 0;
            // The bearing uses the angle rounded to whole degrees, while the bins use the
            // unrounded value.
            int degrs = (int)Math.Round(angle);

            switch (quadrant) {
            case "SW":
            if (angle >= 0 && angle <= 22.5) {
                direction = IntLegDirection.West;
            }
            else if (angle > 22.5 && angle <= 67.5) {
                direction = IntLegDirection.SouthWest;
            }
            else if (angle > 67.5 && angle <= 90) {
                direction = IntLegDirection.South;
            }
            // Example SW: angle 30 gives SouthWest and |270 - 30| = 240; angle 0 gives West at
            // 270, and angle 90 gives South at 180.
            degrees = Math.Abs(270 - degrs);
            break;
            case "SE":
            if (angle >= 0 && angle <= 22.5) {
                direction = IntLegDirection.East;
            }
            else if (angle > 22.5 && angle <= 67.5) {
                direction = IntLegDirection.SouthEast;
            }
            else if (angle > 67.5 && angle <= 90) {
                direction = IntLegDirection.South;
            }
            // Example SE: angle 0 gives East at 90, and angle 90 gives South at 180.
            degrees = 90 + degrs;
            break;
            case "NW":
            if (angle >= 0 && angle <= 22.5) {
                direction = IntLegDirection.West;
            }
            else if (angle > 22.5 && angle <= 67.5) {
                direction = IntLegDirection.NorthWest;
            }
            else if (angle > 67.5 && angle <= 90) {
                direction = IntLegDirection.North;
            }
            // Example NW: angle 0 gives West at 270, and angle 90 gives North at 360 rather than
            // 0.
            degrees = 270 + degrs;
            break;
            case "NE":
            if (angle >= 0 && angle <= 22.5) {
                direction = IntLegDirection.East;
            }
            else if (angle > 22.5 && angle <= 67.5) {
                direction = IntLegDirection.NorthEast;
            }
            else if (angle > 67.5 && angle <= 90) {
                direction = IntLegDirection.North;
            }
            // Example NE: angle 0 gives East at 90, and angle 90 gives North at 0.
            degrees = Math.Abs(90 - degrs);
            break;
            }

            return direction;
        }

        /// <summary>
        /// Labels which side of pointID the leg lies on, from the vector pointing into the
        /// intersection: positive xLength means the leg's far point has the smaller X, positive
        /// yLength the smaller Y. The labels match X growing east and Y growing north. Zero counts
        /// as not positive, so a due-north leg (x 0, y negative) is NE and a due-west leg (x
        /// positive, y 0) is NW.
        /// </summary>
        private static string GetQuadrant(double xLength, double yLength) {
            string quadrant;

            if (xLength > 0) {
                if (yLength > 0) {
                    quadrant = "SW";
                }
                else {
                    quadrant = "NW";
                }
            }
            else {
                if (yLength > 0) {
                    quadrant = "SE";
                }
                else {
                    quadrant = "NE";
                }
            }
            return quadrant;
        }
    }
}
