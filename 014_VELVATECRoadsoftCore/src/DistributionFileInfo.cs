/*
 * Describes one entry of the framework data distribution, parsed from a tab-delimited line or
 * built from values, and imports that entry into the database. Text data files come from the main
 * framework data archive and are bulk-loaded into their table inside the caller's transaction.
 * Shape files are unzipped with their companion files from the entry's own archive and copied into
 * a map layer. Files ending in .sql also come from the entry's archive, and are run as batches in
 * a transaction this class opens itself. Each import extracts to the same folder under the system
 * temp path.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.IO;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using System.Collections.Generic;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB;
using System.Diagnostics;
using System.Text;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;


namespace VELVATEC.Roadsoft.Core {
    public class DistributionFileInfo : IEquatable<DistributionFileInfo> {
        /// <summary>
        /// These are the column positions in a delimited line. Index comes first and ZipFile comes
        /// last, which is a different order from the fields.
        /// </summary>
        private enum FileColumns {
            Index = 0,
            Filename = 1,
            RoadsoftTableName = 2,
            Optional = 3,
            Migration = 4,
            RSLayerID = 5,
            ZipFile = 6
        }

        /// <summary>
        /// A line must split into exactly this many tab-separated columns, or the constructor
        /// throws.
        /// </summary>
        private const int COLUMNS_COUNT = 7;
        
        private string _FileName;
        private byte _Index;
        private bool _Migration;
        private bool _Optional;
        private int _RelatedLayerID;
        private string _RoadsoftTableName;
        private string _ZipFile;
        /// <summary>
        /// This instance is shared by all objects and is built on first use by InsertCommandRegEx.
        /// </summary>
        private static Regex _InsertCommandRegEx;

        /// <summary>
        /// Take a line whose tab-separated values are 3, Roads.txt, ROAD, 0, 1, 5 and Data.zip. It
        /// yields Index 3, file Roads.txt, table ROAD, Optional false, Migration true, layer id 5
        /// and archive Data.zip. Null or empty input throws ArgumentException. A wrong column
        /// count, or a non-numeric Optional, Migration, Index or layer column, throws
        /// CoreException.
        /// </summary>
        public DistributionFileInfo(string delimitedTextLine) {
            if (String.IsNullOrEmpty(delimitedTextLine)) {
                throw new ArgumentException("delimitedTextLine cannot be empty.");
            }

            string[] Columns = delimitedTextLine.Split(new char[] { '\t' });
            if (Columns.Length != COLUMNS_COUNT) {
                throw new CoreException("Invalid _DataFiles file.  Expected columns: " + COLUMNS_COUNT + "; Columns found: " + Columns.Length);
            }

            _FileName = Columns[(int)FileColumns.Filename];
            _RoadsoftTableName = Columns[(int)FileColumns.RoadsoftTableName];

            int tmp;
            if (!Int32.TryParse(Columns[(int)FileColumns.Optional], out tmp)) {
                throw new CoreException("Invalid _DataFiles file.  Invalid Optional Value.");
            }
            // Only the value 1 sets the flag. A 0, a 2 or any other integer leaves it false.
            _Optional = tmp == 1;
            if (!Int32.TryParse(Columns[(int)FileColumns.Migration], out tmp)) {
                throw new CoreException("Invalid _DataFiles file.  Invalid Migration Value.");
            }
            _Migration = tmp == 1;
            // Index must fit in a byte, so 0 to 255. A value of 256 or a negative number fails the
            // parse and throws.
            if (!byte.TryParse(Columns[(int)FileColumns.Index], out _Index)) {
                throw new CoreException("Invalid _DataFiles file.  Invalid Load Order Value.");
            }
            if (!Int32.TryParse(Columns[(int)FileColumns.RSLayerID], out tmp)) {
                throw new CoreException("Invalid _DataFiles file.  Invalid RSLayerID Value.");
            }
            _RelatedLayerID = tmp;
            if (!byte.TryParse(Columns[(int)FileColumns.Index], out _Index)) {
                throw new CoreException("Invalid _DataFiles file.  Invalid Load Order Value.");
            }
            _ZipFile = Columns[(int)FileColumns.ZipFile];
        }
        public DistributionFileInfo(byte index, string fileName, string roadsoftTableName, bool optional, bool migration, int rsLayerID, string zipFile) {
            _Index = index;
            _FileName = fileName;
            _RoadsoftTableName = roadsoftTableName;
            _Optional = optional;
            _Migration = migration;
            _RelatedLayerID = rsLayerID;
            _ZipFile = zipFile;
        }

        public string FileName {
            get {
                return _FileName;
            }
        }
        /// <summary>
        /// Joins the local framework data folder with the bare file name, whichever archive the
        /// file was shipped in.
        /// </summary>
        public string FullFileName {
            get { return Path.Combine(SharedUtils.FrameworkDataLocalFolder, _FileName); }
        }
        public byte Index {
            get {
                return _Index;
            }
        }
        /// <summary>
        /// Captures an insert statement's column list and value list between the parentheses, and
        /// keeps the surrounding text in named groups. Matching ignores case.
        /// </summary>
        private Regex InsertCommandRegEx {
            get {
                if (_InsertCommandRegEx == null) {
                    _InsertCommandRegEx = new Regex(@"^(?<thestart>insert.*\()(?<columns>.*)(?<themiddle>\)\W+values\W+\()(?<columnvalues>.*)(?<theend>\).*$)"
                        , RegexOptions.IgnoreCase);
                }
                return _InsertCommandRegEx;
            }
        }

        /// <summary>
        /// True for a required entry that names a database table and isn't a .shp file. A .sql
        /// entry with a table name still passes.
        /// </summary>
        public bool IsBaseFrameworkFile {
            get {
                return !Optional && !String.IsNullOrEmpty(_RoadsoftTableName) && !_FileName.EndsWith(".shp", StringComparison.OrdinalIgnoreCase);
            }
        }
        /// <summary>
        /// True for a shape file whose name starts with the name of one of the jurisdictional layer
        /// types. The prefix comparison is case-sensitive.
        /// </summary>
        public bool IsJurisdictionShapeFile {
            get {
                if (!IsShapeFile) return false;
                foreach (RoadsoftLayerType rtype in SharedUtils.JurisdictionalLayers) {
                    if (FileName.StartsWith(rtype.ToString())) {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// .sql scripts count as shape files here, because ImportShapeFileToDatabase runs them to
        /// create the shapes.
        /// </summary>
        public bool IsShapeFile {
            get {
                return _FileName.EndsWith(".shp", StringComparison.OrdinalIgnoreCase) || _FileName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase);
            }
        }
        public bool Migration {
            get {
                return _Migration;
            }
        }
        public bool Optional {
            get {
                return _Optional;
            }
        }
        /// <summary>
        /// Casts the stored id to the layer enum without checking that the id names a defined
        /// member.
        /// </summary>
        public RoadsoftLayerType RelatedLayer {
            get {
                return (RoadsoftLayerType)_RelatedLayerID;
            }
        }
        public int RelatedLayerID {
            get {
                return _RelatedLayerID;
            }
        }
        public string RoadsoftTableName {
            get { 
                return _RoadsoftTableName;
            }
        }
        public string ZipFile {
            get {
                return _ZipFile;
            }
        }
        

        /// <summary>
        /// Passing no layer makes the import create and load a database layer for RelatedLayer.
        /// </summary>
        public void ImportShapeFileToDatabase(IGIS_Viewer viewer) {
            ImportShapeFileToDatabase(viewer, null);
        }
        public void ImportShapeFileToDatabase(IGIS_Viewer viewer, RSMapLayer mapLayer) {
            // A .sql entry leaves the shapefile path here and runs as a script. Any other file
            // without a .shp extension throws.
            if (_FileName.EndsWith(".sql", StringComparison.OrdinalIgnoreCase)) {
                LoadShapesFromSqlScript();
                return;
            }
            else if (!_FileName.EndsWith(".shp", StringComparison.OrdinalIgnoreCase)) {
                throw new CoreException("File must be a shape file (with .shp extension).");
            }

            // shapes files
            List<string> files = new List<string>();
            // A shapefile is spread over these companion files, so all four are extracted
            // together: geometry, shape index, attributes and projection.
            files.Add(_FileName);
            files.Add(Path.GetFileNameWithoutExtension(_FileName) + ".shx");
            files.Add(Path.GetFileNameWithoutExtension(_FileName) + ".dbf");
            files.Add(Path.GetFileNameWithoutExtension(_FileName) + ".prj");

            // setup unzip location and archive name
            string localUnzipLocation = Path.Combine(Path.GetTempPath(),"RSFWData");
            string zipFile = Path.Combine(SharedUtils.FrameworkDataLocalFolder, _ZipFile);

            // unzip
            if (!File.Exists(zipFile)) {
                throw new FileNotFoundException("Unable to import...missing archive: " + _ZipFile);
            }
            SharedUtils.UnzipFilesFromArchive(zipFile, files, localUnzipLocation);
            string fullUnZippedFileName = Path.Combine(localUnzipLocation, _FileName);
            // Only the .shp file is checked for presence after extraction.
            if (!File.Exists(fullUnZippedFileName)) {
                throw new FileNotFoundException("Unable to import " + _FileName + ".\nFile Not Found.");
            }

            //
            // Unzipped files are AT the location localUnzipLocation
            //
            Trace.WriteLine("Loading Shapes to " + _RoadsoftTableName + "...", typeof(DistributionFileInfo).Name);
            using (var inputLayer = VELVATEC.Tatuk.FileMapLayer.Load(fullUnZippedFileName)) {
                inputLayer.AddLayerToViewer(viewer);
                // call SetCSByEPSG before opening (to convert if necessary)
                if (inputLayer.DRAROVELLayer.CS.EPSG != viewer.CS.EPSG) {
                    inputLayer.DRAROVELLayer.SetCSByEPSG(viewer.CS.EPSG);
                }

                bool mustDisposeMapLayer = false;
                // With no layer supplied, a database layer is created using the input's extent and
                // then loaded for RelatedLayer. This method owns that layer and disposes it after
                // a successful import.
                if (mapLayer == null) {
                    // if we have a related layer set... use that instead, 
                    //  else create a new mapLayer
                    mustDisposeMapLayer = true;
                    BuiltinMapLayer.CreateDBLayer(SharedUtils.GetTatukLayerNameForLayer(RelatedLayer), inputLayer.DRAROVELLayer.Extent);
                    mapLayer = BuiltinMapLayer.Load(RelatedLayer);
                } 
                if (!mapLayer.IsOnViewer) {
                    mapLayer.AddLayerToViewer(viewer);
                }
                try {
                    // Copies the input layer's shapes into mapLayer. Any failure here or during
                    // index creation is rethrown as a CoreException that names the file.
                    VELVATEC.Tatuk.MapLayer.ImportLayer(inputLayer, mapLayer, true);

                    //Create Indexes
                    foreach (string field in BuiltinMapLayer.GetIndexedFields(mapLayer)) {
                        VELVATEC.Tatuk.SqlMapLayer.CreateIndexOnDBLayer((VELVATEC.Tatuk.ISqlMapLayer)mapLayer, field);
                    }
                }
                catch (Exception exc) {
                    throw new CoreException("Exception Importing Layer: " + _FileName, exc);
                }

                if (mustDisposeMapLayer) { mapLayer.Dispose(); }
            }


        }
        /// <summary>
        /// Loads the file into RoadsoftTableName within the caller's transaction, so committing or
        /// rolling back stays with the caller. The file is always taken from the main framework
        /// data archive, not from ZipFile.
        /// </summary>
        public void ImportTextToDatabase(SqlTransaction transaction) {
            if (transaction == null) {
                throw new ArgumentNullException("transaction");
            }
            
            // verify file exists in archive
            string zipFile = Path.Combine(SharedUtils.FrameworkDataLocalFolder, DistributionInfo.FWDATA_ZIPFILENAME);
            // Checking the archive first raises FileNotFoundException before anything is
            // extracted.
            if (!SharedUtils.ZipArchiveContainsFile(zipFile, _FileName)) {
                throw new FileNotFoundException("Unable to import " + _FileName + ".\nFile Not Found.");
            }


            // unzip it to a temporary location
            string localUnzipLocation = Path.Combine(Path.GetTempPath(),"RSFWData");
            SharedUtils.UnzipFileFromArchive(zipFile, _FileName, localUnzipLocation);
            string impFile = Path.Combine(localUnzipLocation, _FileName);

            try {
                // import it
                using (ProgressHelper helper = new ProgressHelper()) {
                    BulkFileImporter importer = new BulkFileImporter();
                    // Forwards the importer's percent-done updates to the progress display,
                    // labelled with the file name without its extension.
                    importer.BulkFileImporterStatusUpdated += delegate (object sender, BulkFileImporterEventArgs e) {
                        helper.SetMainStatus("[" + Path.GetFileNameWithoutExtension(impFile) + "] Parsing and processing data...", (e.PctDone));
                    };
                    importer.Import(transaction, impFile, _RoadsoftTableName);
                }

            }
            catch (Exception exc) {
                // Any import failure is wrapped with the file name, and the finally block still
                // deletes the extracted copy.
                throw new CoreException("Failed importing '" + _FileName + "'.", exc);
            }
            finally {
                // remove unzipped file
                File.Delete(impFile);
            }
        }

        /// <summary>
        /// Runs the script as a sequence of batches, split at lines that read exactly --BATCH--,
        /// all in one transaction. The transaction commits only after every batch succeeds. If an
        /// exception is thrown first, the transaction is disposed uncommitted, which rolls it back.
        /// </summary>
        private void LoadShapesFromSqlScript() {
            List<string> files = new List<string>();
            files.Add(_FileName);

            string localUnzipLocation = Path.Combine(Path.GetTempPath(), "RSFWData");
            string zipFile = Path.Combine(SharedUtils.FrameworkDataLocalFolder, _ZipFile);

            // unzip
            if (!File.Exists(zipFile)) {
                throw new FileNotFoundException("Unable to import...missing archive: " + _ZipFile);
            }
            SharedUtils.UnzipFilesFromArchive(zipFile, files, localUnzipLocation);
            string fullUnZippedFileName = Path.Combine(localUnzipLocation, _FileName);
            if (!File.Exists(fullUnZippedFileName)) {
                throw new FileNotFoundException("Unable to import " + _FileName + ".\nFile Not Found.");
            }

            int lastReportedPercentage = -1;
            StringBuilder sb = new StringBuilder();
            FileInfo fileInfo = new FileInfo(fullUnZippedFileName);
            long bytesProcessed = 0;
            long totalFileBytes = fileInfo.Length;
            RoadsoftLayerType rLayer = (RoadsoftLayerType)_RelatedLayerID;
            using (ProgressHelper ph = new ProgressHelper("Running script to create " + rLayer.ToString() + " shapes/attributes...")) {
                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString)) {
                    connection.Open();
                    using (SqlTransaction transaction = connection.BeginTransaction()) {
                        using (StreamReader sr = new StreamReader(fullUnZippedFileName)) {
                            string line = "";
                            while ((line = sr.ReadLine()) != null) {
                                // Counts each line's characters plus two for the line break toward
                                // the file length. For example, 250 counted in a 1000-byte file
                                // gives 25 percent.
                                bytesProcessed += line.Length + 2;
                                // The separator line itself is never sent. An empty batch, such as
                                // two separators in a row, is skipped.
                                if (line == "--BATCH--") {
                                    if (sb.Length > 0) {
                                        DALUtils.Inline.ExecuteNonQuery(transaction, sb.ToString(), 3600, null);
                                    }
                                    sb.Clear();
                                }
                                else {
                                    sb.AppendLine(line);
                                }
                                int pctDone = (int)((bytesProcessed * 100) / totalFileBytes);
                                // Progress is reported only when the whole percentage changes, not
                                // on every line of a large script.
                                if (pctDone != lastReportedPercentage) {
                                    ph.SetMainStatus(pctDone);
                                    lastReportedPercentage = pctDone;
                                }
                            }
                        }
                        // Text after the last separator runs as the final batch. When the script
                        // has no separator, that is the whole file.
                        if (sb.Length > 0) {
                            DALUtils.Inline.ExecuteNonQuery(transaction, sb.ToString(), 3600, null);
                        }
                        transaction.Commit();
                    }
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// An argument that isn't a DistributionFileInfo becomes null through the as cast, and so
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as DistributionFileInfo);
        }
        public virtual bool Equals(DistributionFileInfo other) {
            if ((object)other == null) return false;
            // Two instances are equal when their hash codes match. GetHashCode returns the
            // object's default hash, not a value built from the fields.
            return this.GetHashCode() == other.GetHashCode();
        }
        /// <summary>
        /// Two nulls compare equal, while a single null compares unequal.
        /// </summary>
        public static bool operator ==(DistributionFileInfo lhs, DistributionFileInfo rhs) {
            // Check for null on left side.
            if ((object)lhs == null) {
                return (object)rhs == null;
            }

            // Equals handles case of null on right side.
            return lhs.Equals(rhs);
        }
        public static bool operator !=(DistributionFileInfo lhs, DistributionFileInfo rhs) {
            return !(lhs == rhs);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the bare file name with no folder.
        /// </summary>
        public override string ToString() {
            return FileName;
        }
    }
}
