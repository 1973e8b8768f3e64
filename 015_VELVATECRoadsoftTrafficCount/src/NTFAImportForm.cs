/*
 * Imports AADT records from a shapefile, or from the first shapefile found inside a zip, into the
 * database through a modal Windows Forms dialog. Picking a file only records its path. The Import
 * button asks about a backup and then runs ImportNTFAData. That method writes the shapes within
 * the map's current extent to a temporary CSV, runs any needed version migration on it and parses
 * its rows into _CurrentDataTable. Off the UI thread it then joins segments with KnitData, removes
 * overlaps with RemoveImportConflicts, and imports the rows that have no local conflict.
 * Conflicting rows are resolved by the overwrite checkbox and imported. _CurrentPath is shared by
 * every step and is rewritten by ref from the shapefile path to the CSV path, so the conversion
 * must run before the CSV steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.TrafficCount
{

    public class NTFAImportForm : RSLDCBaseForm
    {
        /// <summary>
        /// Header texts that CheckColumns matches exactly and case-sensitively, because a C# switch
        /// on strings compares ordinally; both CSV writers emit these same texts as their header
        /// row.
        /// </summary>
        internal const string PRNO_COL_NAME = "Physical Ref No";
        internal const string BMP_COL_NAME = "Beginning Mile Point";
        internal const string EMP_COL_NAME = "Ending Mile Point";
        internal const string AADT_COL_NAME = "Annual Average Daily Traffic";
        internal const string YEAR_COL_NAME = "Year collected";
        /// <summary>
        /// Also used as the shapefile attribute name that TryToWrite copies and
        /// WriteShapeDateTableToCSV reads, so the same text must serve as source attribute and as
        /// CSV header.
        /// </summary>
        internal const string VERSION_COL_NAME = "version";
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Filled after import with the distinct PRNo values of the cleaned table, joined by
        /// commas; the same string is placed in the IN list of the segment query.
        /// </summary>
        private string _CommaDelimitedListOfAffectedPRs;
        /// <summary>
        /// Parsed rows from the CSV, laid out as BuildEmptyDataTable builds them; set by
        /// LoadDataFromCSV, null after a failed load, and read by ImportNTFAData as the input to
        /// KnitData.
        /// </summary>
        private DataTable _CurrentDataTable;
        /// <summary>
        /// Starts as the chosen shapefile path, is replaced by the temporary CSV path during
        /// conversion, and is cleared on a cancelled browse or a failed load; Import and Preview
        /// return early while it is empty.
        /// </summary>
        private string _CurrentPath;
        /// <summary>
        /// Created on the first zip pick, emptied before every extraction and deleted in Dispose,
        /// so at most one extracted archive is kept at a time.
        /// </summary>
        private string _TempUnzipFolder;
        /// <summary>
        /// Set on the worker thread once the history record is written; FormClosing reads it to
        /// show the success message and ask for a reload.
        /// </summary>
        private bool _HasImported;
        /// <summary>
        /// Holds the file the user picked, which is the zip itself and not the extracted shapefile;
        /// the next browse opens in its folder with its name preselected.
        /// </summary>
        private string _LastSelectedFilePath;
        #region property Generated Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private System.Windows.Forms.Button _ImportButton;
        private System.Windows.Forms.CheckBox _OverwriteCheckbox;
        private System.Windows.Forms.Label _PathComboBox;
        private System.Windows.Forms.PictureBox _OverwriteLocalToolTipPic;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _SuperTooltip;
        private System.Windows.Forms.Panel _DividerPanel;
        private System.Windows.Forms.PictureBox _FileSelectionHelpPic;
        private System.Windows.Forms.LinkLabel _PathLinkLabel;
        private System.Windows.Forms.Button _PreviewButton;

        #endregion property Generated Fields

        #region constructor

        /// <summary>
        /// The view manager supplies the map layers, the viewer extent, the framework version
        /// numbers and the reload request that the import relies on.
        /// </summary>
        public NTFAImportForm(ViewManager viewManager)
        {
            InitializeComponent();
            _ImportButton.Image = Properties.Resources.ImportToDatabase_16x16;
            _PreviewButton.Image = Properties.Resources.map_magnify;
            _ViewManager = viewManager;
        }

        #endregion constructor

        #region eventhandlers

        /// <summary>When user double-clicks the help icon leading to link</summary>
        private void _FileSelectionHelpPic_DoubleClick(object sender, EventArgs e)
        {
            try {
                System.Diagnostics.Process.Start("http://www.syterix.state.mi.us/ntfa/");
            }
            catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>When the mouse hovers over a help icon</summary>
        private void _HelpPic_MouseEnter(object sender, EventArgs e)
        {
            // Both help icons share this handler, so sender is cast to PictureBox; any exception,
            // including a failed cast, is traced and swallowed so a hover effect never interrupts
            // the user.
            try {
                ((PictureBox)sender).Image = Properties.Resources.question_mark_orange1_bold;
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(
                        $"Swallowed exception ({ex.GetType().Name}) handling HelpPic_MouseEnter: {ex.ToHumanReadableString()}",
                        typeof(NTFAImportForm).Name);
            }
        }

        /// <summary>When the mouse leaves a help icon</summary>
        private void _HelpPic_MouseLeave(object sender, EventArgs e)
        {
            try {
                ((PictureBox)sender).Image = Properties.Resources.question_mark_gray_bold;
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(
                        $"Swallowed exception ({ex.GetType().Name}) handling HelpPic_MouseLeave: {ex.ToHumanReadableString()}",
                        typeof(NTFAImportForm).Name);
            }
        }

        /// <summary>
        /// Async void, called from the Import click: it returns to the caller at the first await,
        /// so only the try blocks inside it catch errors raised later. The progress helper stays
        /// open until both the load and the worker task have finished.
        /// </summary>
        private async void ImportNTFAData()
        {
            using (new ProgressHelper("Preparing Import", this)) {
                // Conversion or parsing failed; the loaders have already reported the reason or
                // reset the state, so nothing further happens here.
                if (!await LoadShapefileData()) {
                    return;
                }
                // Read on the UI thread before Task.Run, because controls must not be touched from
                // the worker. By now fileName is the temporary CSV path, since conversion rewrote
                // _CurrentPath by ref.
                var fileName = _CurrentPath;
                var overwriteData = _OverwriteCheckbox.Checked;

                await Task.Run(() => {
                    try {
                        var allConflictedData = new DataTable();
                        // Knitting comes first so that touching pieces with the same PR, year and
                        // AADT are joined before overlap removal compares ranges.
                        var table = KnitData(_CurrentDataTable);
                        table = RemoveImportConflicts(table);
                        // The tables in the returned data set are merged into one table; any rows
                        // in it are passed on below for conflict resolution.
                        foreach (DataTable goodData in Utils.CheckForLocalConflictsAndImportNonConflicted(table).Tables) {
                            allConflictedData.Merge(goodData);
                        }
                        // The history row and the flag are set before the conflicted rows are
                        // imported, so an error in that later step still leads FormClosing to show
                        // its message and request a reload.
                        UpdateDBImportHistory(fileName);
                        _HasImported = true;
                        if (allConflictedData.Rows.Count != 0) {
                            // The checkbox chooses between the incoming and the current AADT
                            // values; the chosen rows are knitted again before import because
                            // resolution can leave adjacent pieces that share a value.
                            DataTable resolvedData = ResolveConflicts(allConflictedData, overwriteData);
                            Utils.ImportConflictedData(KnitData(resolvedData));
                        }
                        
                        {
                            // PRNo values come from Field<int>, so the joined list holds only
                            // digits and commas; Distinct keeps each PR once in the IN list.
                            var prs = String.Join(",", table.AsEnumerable().Select(row => row.Field<int>("PRNo")).AsEnumerable().Distinct());
                            _CommaDelimitedListOfAffectedPRs = prs;
                            var query = $@"SELECT DISTINCT ROAD_Segment.FWSegID 
                                FROM ROAD_Segment 
                                  WHERE ROAD_Segment.PRNo IN ({prs})";
                            var fwSegIDs = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
                            // This block runs inside Task.Run, so the data checks and Close are
                            // sent back to the UI thread.
                            this.DoOnUIThread(() => {
                                ValidateDataUtils.PerformDataChecks(
                                    this,
                                    false,
                                    fwSegIDs.AsEnumerable().Select(row => row.Field<int>("FWSegID")).AsEnumerable().Distinct());
                                // Close raises FormClosing, which sees _HasImported set, shows the
                                // success message and requests the reload.
                                this.Close();
                            }, false);
                        }
                    } catch (Exception ex) {
                        CommonUtils.DisplayException(ex);
                    }
                });
            }
        }

        #endregion eventhandlers

        #region helpers

        /// <summary>
        /// Every working table uses this six-column layout in this order: PRNo, Bmp, Emp, AADT,
        /// AADT_YEAR, FWVersion. ItemArray assignments in TryCSV and KnitTable, and copies between
        /// tables, depend on this order.
        /// </summary>
        internal static DataTable BuildEmptyDataTable()
        {
            var table = new DataTable();
            var dataColumn = new DataColumn();
            dataColumn.DataType = typeof(int);
            dataColumn.ColumnName = "PRNo";
            table.Columns.Add(dataColumn);
            dataColumn = new DataColumn();
            dataColumn.DataType = typeof(decimal);
            dataColumn.ColumnName = "Bmp";
            table.Columns.Add(dataColumn);
            dataColumn = new DataColumn();
            dataColumn.DataType = typeof(decimal);
            dataColumn.ColumnName = "Emp";
            table.Columns.Add(dataColumn);
            dataColumn = new DataColumn();
            dataColumn.DataType = typeof(int);
            dataColumn.ColumnName = "AADT";
            table.Columns.Add(dataColumn);
            dataColumn = new DataColumn();
            dataColumn.DataType = typeof(short);
            dataColumn.ColumnName = "AADT_YEAR";
            table.Columns.Add(dataColumn);
            dataColumn = new DataColumn();
            dataColumn.DataType = typeof(int);
            dataColumn.ColumnName = "FWVersion";
            table.Columns.Add(dataColumn);
            return table;
        }

        /// <summary>
        /// Verifies that all columns necessary are contained in the CSV file.
        /// Returns false if not; always outputs location of PRNO, BMP, EMP, AADT, year and version columns (in that order), with -1s for unfound columns.
        /// </summary>
        internal static bool CheckColumns(TextFileParser parser, out Tuple<int, int, int, int, int, int> values)
        {
            var returnValue = false;
            var prnoColCount = -1; 
            var bmpColCount = -1;
            var empColCount = -1;
            var aadtColCount = -1;
            var yearColCount = -1;
            var versionColCount = -1;
            // Scans the header cells left to right; each column keeps its first match. Example:
            // with the six headers at positions 0 to 5 followed by "Value", the tuple is
            // (0,1,2,3,4,5) and the loop stops after position 5, before it reaches "Value".
            for (var count = 0; parser.ColumnCount > count; count++) {
                switch (parser[count]) {
                    case PRNO_COL_NAME:
                        if (prnoColCount == -1) {
                            prnoColCount = count;
                        }
                        break;
                    case BMP_COL_NAME:
                        if (bmpColCount == -1) {
                            bmpColCount = count;
                        }
                        break;
                    case EMP_COL_NAME:
                        if (empColCount == -1) {
                            empColCount = count;
                        }
                        break;
                    case AADT_COL_NAME:
                        if (aadtColCount == -1) {
                            aadtColCount = count;
                        }
                        break;
                    case YEAR_COL_NAME:
                        if (yearColCount == -1) {
                            yearColCount = count;
                        }
                        break;
                    case VERSION_COL_NAME:
                        if (versionColCount == -1) {
                            versionColCount = count;
                        }
                        break;
                }

                // All six indexes are at least 0 only once every column has been found, and that
                // ends the scan early.
                if (new [] {prnoColCount, bmpColCount, empColCount, aadtColCount, yearColCount, versionColCount}.Min() > -1) {
                    break;
                }
            }

            if (new [] {prnoColCount, bmpColCount, empColCount, aadtColCount, yearColCount, versionColCount}.Min() > -1) {
                returnValue = true;
            } else {
                returnValue = false;
            }

            // The tuple is assigned even when false is returned, so callers can see which indexes
            // are still -1.
            values = Tuple.Create(prnoColCount, bmpColCount, empColCount, aadtColCount, yearColCount, versionColCount);
            return returnValue;
        }

        /// <summary>
        /// Opens the NTFA shapefile, and then converts that file to a .txt file in a temp file
        /// </summary>
        /// <param name="currentPath"><see cref="_CurrentPath"/> - must be non-null</param>
        private bool ConvertShapefileToCSV(ViewManager viewManager, ref string currentPath)
        {
            // GetTempFileName creates an empty file at a fresh path, which TryToWrite then
            // replaces. The layer and its scratch map stay alive until writing ends and are
            // disposed afterwards.
            try {
                var tempPath = Path.GetTempFileName();
                using (var layer = FileMapLayer.Load(currentPath)) {
                    using (new ScratchMap(layer)) {
                        // currentPath is the by-ref _CurrentPath, so from here on the rest of the
                        // import reads the CSV rather than the shapefile; TryToWrite returns an
                        // empty path when the extent holds no shapes.
                        currentPath = TryToWrite(viewManager, tempPath, layer);
                    }
                }

                return !currentPath.IsNullOrEmpty();
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
                return false;
            }
        }

        /// <summary>
        /// Parses all the values in the row.
        /// Returns false if any value is invalid, if true outputs PRNO, BMP, EMP, AADT, year and version in a tuple (in that order)
        /// </summary>
        internal static bool ParseCSVRow(string prnoStr, string bmpStr, string empStr, string aadtStr, string yearStr, string versionStr, out Tuple<int, decimal, decimal, int, short, int> values)
        {
            var prno = -1;
            var bmp = -1.0m;
            var emp = -1.0m;
            var aadt = -1;
            short year = -1;
            int version = -1;
            // Short-circuit order: each string must parse, emp must be at least bmp, and AADT and
            // year must be positive before version is parsed. Example: bmp "0.5" with emp "0.4"
            // fails at emp >= bmp. Equal mile points pass here, and KnitData removes those
            // zero-length rows later. Parsing uses the current culture.
            var returnValue = int.TryParse(prnoStr, out prno) &&
                              decimal.TryParse(bmpStr, out bmp) &&
                              decimal.TryParse(empStr, out emp) &&
                              int.TryParse(aadtStr, out aadt) &&  
                              short.TryParse(yearStr, out year) &&   
                              emp >= bmp &&   
                              aadt > 0 &&
                              year > 0 && int.TryParse(versionStr, out version);
            if (returnValue) {
                values = Tuple.Create(prno, bmp, emp, aadt, year, version);
                return returnValue;
            }

            // On any failure values is null, and the caller treats the row as invalid.
            values = null;
            return returnValue;
        }

        /// <summary>
        /// Builds rows in the standard layout from conflict rows that carry both "Incoming" and
        /// "Current" AADT and year columns. When useNTFAValues is true the incoming pair is kept,
        /// otherwise the current pair. The "AADT_Year" index reaches the AADT_YEAR column because
        /// DataTable column lookup falls back to a case-insensitive match. FWVersion is not copied.
        /// </summary>
        private static DataTable ResolveConflicts(DataTable table, bool useNTFAValues)
        {
            var dt = BuildEmptyDataTable();
            foreach (DataRow row in table.Rows) {
                var newRow = dt.NewRow();
                newRow["PRNo"] = row["PRNo"];
                newRow["Bmp"] = row["Bmp"];
                newRow["Emp"] = row["Emp"];
                if (useNTFAValues) {
                    newRow["AADT"] = row["Incoming AADT"];
                    newRow["AADT_Year"] = row["Incoming Year"];
                } else {
                    newRow["AADT"] = row["Current AADT"];
                    newRow["AADT_Year"] = row["Current Year"];
                }

                dt.Rows.Add(newRow);
            }
            return dt;
        }
        
        /// <summary>
        /// Writes the DataTable from Shape to CSV
        /// </summary>
        private static string TryToWrite(ViewManager viewManager, string path, MapLayer layer)
        {
            try {
                // The directory is created first so the writer can open the file even if the temp
                // folder was removed.
                Directory.CreateDirectory(Path.GetDirectoryName(path));

                // GetTempFileName has already created an empty file at this path, so it is removed
                // before the writer recreates it.
                if (File.Exists(path)) {
                    File.Delete(path);
                }

                var allowedNames = new [] { "PR", "BMP", "EMP", VERSION_COL_NAME };
                // Keeps PR, BMP, EMP, version and every attribute whose name contains "AADT".
                // Example: a layer with attributes PR, BMP, EMP, version, AADT1 and AADT1YR keeps
                // all six and drops the rest; the year columns are paired up later when the CSV is
                // written.
                var columnNames = layer.SelectionInfoDataTable.Columns.Cast<DataColumn>().Where(c => allowedNames.Contains(c.ColumnName) || c.ColumnName.Contains("AADT")).Select(c => c.ColumnName).ToArray();
                var dt = new DataTable();
                foreach (var columnName in columnNames) {
                    dt.Columns.Add(new DataColumn(columnName));
                }

                // Only shapes the layer returns for the viewer's current extent are written, so
                // the visible map area limits what gets imported.
                layer.GetShapes(viewManager.Viewer.Extent).ForEach(s => {
                    var row = dt.NewRow();
                    row.BeginEdit();
                    foreach (var columnName in columnNames) {
                        var value = s.GetField(columnName);
                        row.SetField(columnName, value);
                    }

                    row.EndEdit();
                    dt.Rows.Add(row);
                });

                // No shapes in the extent: the path is emptied before the throw, so the general
                // catch shows the message and returns an empty path, and the caller reports
                // failure.
                if (dt.Rows.Count == 0) {
                    path = string.Empty;
                    throw new CoreException("Selected NTFA Shapefile does not appear to be for the current Roadsoft jurisdiction.");
                }
                WriteShapeDateTableToCSV(dt, path);
            }
            catch (Exception ex) when (ex is DirectoryNotFoundException
                || ex is PathTooLongException
                || ex is UnauthorizedAccessException
                || ex is IOException) {}
            catch (Exception ex) {
                CommonUtils.DisplayException(ex);
                return path;
            }
            return path;
        }

        /// <summary>
        /// Writes a table in the standard layout back out in the CSV format TryCSV reads. Every
        /// value is parsed again, so a non-numeric cell throws FormatException and leaves a partly
        /// written file. "BMP" and "EMP" reach the Bmp and Emp columns through the case-insensitive
        /// lookup.
        /// </summary>
        internal static void WriteCSVDateTableToCSV(DataTable dt, string path)
        {
            using (TextWriter textWriter = File.CreateText(path)) {
                // The header names seven columns but each data line has six fields; CheckColumns
                // stops as soon as the six it needs are found, so the extra "Value" header has no
                // effect.
                textWriter.WriteLine(string.Join(",", new[] { PRNO_COL_NAME, BMP_COL_NAME, EMP_COL_NAME, AADT_COL_NAME, YEAR_COL_NAME, VERSION_COL_NAME, "Value" }));
                foreach (var r in dt.AsEnumerable()) {
                    var prno = int.Parse(r.Field<object>("PRNo").ToSafeString());
                    var bmp = decimal.Parse(r.Field<object>("BMP").ToSafeString());
                    var emp = decimal.Parse(r.Field<object>("EMP").ToSafeString());
                    var aadt = int.Parse(r.Field<object>("AADT").ToSafeString());
                    var year = short.Parse(r.Field<object>("AADT_Year").ToSafeString());
                    var version = int.Parse(r["FWVersion"].ToSafeString()); 
                    textWriter.WriteLine(string.Join(",", new[] { prno.ToSafeString(), bmp.ToSafeString(), emp.ToSafeString(), aadt.ToSafeString(), year.ToSafeString(), version.ToString() }));
                }

                textWriter.Flush();
            }
        }


        /// <summary>
        /// Writes one CSV line for each shape and each AADT year column, with all shapes for the
        /// first year column first. Example: two year columns and three shapes give six lines. A
        /// shape with an empty or non-numeric value throws FormatException.
        /// </summary>
        internal static void WriteShapeDateTableToCSV(DataTable dt, string path)
        {
            using (TextWriter textWriter = File.CreateText(path)) {
                textWriter.WriteLine(string.Join(",", new[] { PRNO_COL_NAME, BMP_COL_NAME, EMP_COL_NAME, AADT_COL_NAME, YEAR_COL_NAME, VERSION_COL_NAME, "Value" }));
                // Columns whose names contain "YR" mark year pairs; trimming the letters A, D, T,
                // Y and R from both ends leaves the key. Example: "AADT1YR" becomes "1", and
                // "AADT1" and "AADT1YR" are then read as the count and its year.
                var years = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName.Contains("YR")).Select(c => c.ColumnName.Trim('A', 'D', 'T', 'Y', 'R'));
                foreach (var year in years) {
                    foreach (var r in dt.AsEnumerable()) {
                        var prno = int.Parse(r.Field<object>("PR").ToSafeString());
                        var bmp = decimal.Parse(r.Field<object>("BMP").ToSafeString());
                        var emp = decimal.Parse(r.Field<object>("EMP").ToSafeString());
                        var aadt = int.Parse(r.Field<object>("AADT" + year).ToSafeString());
                        var yr = short.Parse(r.Field<object>("AADT" + year + "YR").ToSafeString());
                        var version = int.Parse(r[VERSION_COL_NAME].ToSafeString());
                        textWriter.WriteLine(string.Join(",", new[] { prno.ToSafeString(), bmp.ToSafeString(), emp.ToSafeString(), aadt.ToSafeString(), yr.ToSafeString(), version.ToString() }));
                    }
                }

                textWriter.Flush();
            }
        }

        /// <summary>
        /// Candidates are the current view's external map layers that hold line vectors. ToList
        /// builds the list once, so the caller's enumeration and Any see the same items.
        /// </summary>
        private bool AnyCandidates(out IEnumerable<RSMapLayer> results)
        {
            var expl = _ViewManager.CurrentView.MapLayers.GetExternalLayers()
                .Where(l => l.VectorTypes == VectorType.Line).ToList();
            results = expl;
            return expl.Any();
        }

        private bool AnyCandidates()
        {
            // Same test when the caller needs only the yes or no result.
            return AnyCandidates(out _);
        }


        /// <summary>When the user clicks the link to browse for a shapefile/zip file</summary>
        private void BrowseForFile()
        {
            var path = String.Empty;
            using (var openFileDialog = new OpenFileDialog()) {
                // Start with the last directory we imported from.
                string initialPath = _LastSelectedFilePath;
                // The last pick seeds the dialog. GetDirectoryName can throw on a malformed path,
                // and that case only skips setting the start folder.
                if (!string.IsNullOrEmpty(initialPath)) {
                    try {
                        if (Directory.Exists(Path.GetDirectoryName(initialPath))) {
                            openFileDialog.InitialDirectory = Path.GetDirectoryName(initialPath);
                        }
                    } catch {
                        // Do Nothing
                    }
                    if (File.Exists(initialPath)) {
                        openFileDialog.FileName = Path.GetFileName(initialPath);
                    }
                }

                openFileDialog.Title = "Browse For NTFA Zip/Shapefile";
                openFileDialog.Filter = @"NTFA file (*.shp, *.zip)|*.shp;*.zip";
                openFileDialog.FilterIndex = 1;

                // Cancelling clears the current path, so Import and Preview return early until a
                // new file is picked.
                if (openFileDialog.ShowDialog(this) == DialogResult.Cancel) {
                    _CurrentPath = "";
                    return;
                }
                path = openFileDialog.FileName;
            }

            if (String.IsNullOrEmpty(path)) {
                return; // Shouldn't get here since the OK button should be disabled.
            }

            // A zip is extracted into the reused temp folder. Old contents are removed first, so a
            // .shp left from an earlier zip cannot be picked up.
            if (Path.GetExtension(path).EqualsIgnoreCase(".zip")) {
                if (_TempUnzipFolder.IsNullOrEmpty()) {
                    _TempUnzipFolder = Path.Combine(Path.GetTempPath(), "NTFAUnzip");
                }

                try {
                    // remove previous temp unzip files if they still exist.
                    SharedUtils.EmptyFolder(_TempUnzipFolder);
                } catch (Exception ex) {
                    System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) emptying temp folder: {ex.ToHumanReadableString()}", typeof(NTFAImportForm).Name);
                }
                var zip = new FastZip();
                // A null file filter makes FastZip extract every entry.
                zip.ExtractZip(path, _TempUnzipFolder, null);
                // The search covers subfolders, and the first file returned becomes the import
                // source; any other shapefiles in the zip are ignored.
                var files = Directory.GetFiles(_TempUnzipFolder, "*.shp", SearchOption.AllDirectories);
                if (files.Length == 0) {
                    MessageBox.Show(this, "Selected zip file does not contain a shapfile to import.", "Browse for NTFA File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Returns with the previous selection, label and button states unchanged.
                    return;
                }

                this._CurrentPath = files[0];
            } else {
            	this._CurrentPath = path;
            }
            
            // The label and the remembered path show the file the user picked, such as the zip,
            // even when the import reads an extracted shapefile.
            var fi = new FileInfo(path);
            _LastSelectedFilePath = fi.FullName;
            _PathLinkLabel.Text = fi.FullName;
            _ImportButton.Enabled = true;
            _PreviewButton.Enabled = true;
        }

        /// <summary>
        /// Runs on the worker thread from TryCSV, so each message box is sent to the UI thread.
        /// Cases: import at or above current passes without work; between the minimum and current
        /// it migrates; below the minimum it is refused. Example: current 5, minimum 3 and import 4
        /// migrates once, while import 2 is too old. Both view manager values are parsed with
        /// int.Parse and throw if not numeric.
        /// </summary>
        private bool CheckAndApplyNecessaryMigration(ref ImportError error)
        {
            int currVersion = int.Parse(_ViewManager.CurrentFrameworkMapVersion);
            int minMigrVersion = int.Parse(_ViewManager.CurrentFrameworkMapMigrationVersion);
            int importVersion = GetImportFrameworkVersion(ref error);

            // Any read error, such as a missing header column or no data row, is shown to the user
            // as the file not holding the expected data.
            if (error != ImportError.None) {
                this.DoOnUIThread(() => MessageBox.Show(this, "Selected file does not seem to contain NTFA AADT data.",
                  "Import NTFA AADT Data", MessageBoxButtons.OK, MessageBoxIcon.Hand), false);
                return false;
            }

            if (importVersion < currVersion) {
                if (importVersion < minMigrVersion) {
                    this.DoOnUIThread(() => MessageBox.Show(this, 
                    String.Format("Imported data is too old to migrate. {0}   * Data Version: {1}{2}   * Minimum Required Version: {3}.", Environment.NewLine, importVersion, Environment.NewLine, minMigrVersion),
                        "Import NTFA AADT Data", MessageBoxButtons.OK, MessageBoxIcon.Hand), false);
                    return false;
                }

                // MigrateData works on the CSV at _CurrentPath, so the parse in TryCSV reads the
                // migrated data.
                if (!MigrateData(importVersion, currVersion, ref error)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps each ImportError to user text; a value outside the enum throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string GetErrorText(ImportError error)
        {
            switch (error) {
                case ImportError.None:                      return "No Errors";
                case ImportError.DataNotFound:              return "No Data Found";
                case ImportError.FailedToReadColumns:       return "Failed To Read Columns";
                case ImportError.FailedToReadFile:          return "Failed To Read File";
                case ImportError.FailedToMigrateNTFAImport: return "NTFA import migration failed, please contact Roadsoft Technical Support";
                default: throw new ArgumentOutOfRangeException(nameof(error), error, null);
            }
        }

        /// <summary>
        /// Reads only the header and the first data row and takes the version from the column
        /// CheckColumns found. A missing header column leaves versionStr empty, so TryParse fails
        /// and DataNotFound is set. On every failure the return value is 0.
        /// </summary>
        private int GetImportFrameworkVersion(ref ImportError error)
        {
            int importVersion = 0;
            int minRow = 0;
            using (var parser = new TextFileParser(this._CurrentPath)) {
                parser.TextFieldType = FieldType.Delimited;
                parser.ColumnDelimiter = ',';
                parser.TrimResults = true;
                parser.SkipEmptyRows = true;

                string versionStr = "";
                if (parser.Read()) {
                    Tuple<int, int, int, int, int, int> values;
                    if (CheckColumns(parser, out values)) {
                        minRow = 2;
                        if (parser.Read()) {
                            minRow = Math.Min(minRow, parser.FileRowNumber);
                            versionStr = parser[values.Item6]; 
                        } else {
                            error = ImportError.DataNotFound;
                        }
                    }
                }
                if (!Int32.TryParse(versionStr, out importVersion)) {
                    error = ImportError.DataNotFound;
                }
            }
            return importVersion;
        }

        /// <summary>
        /// Splits rows by PR, then by year in ascending order, then by AADT, and has KnitTable join
        /// each (PR, year, AADT) group into separate continuous ranges. The knitted groups are
        /// appended to the result and kept in tupleOfTables by key for the split pass below. Merge
        /// appends here because the tables have no primary key.
        /// </summary>
        private DataTable KnitData(DataTable dt)
        {
            var returnDt = BuildEmptyDataTable();
            var tupleOfTables = new Dictionary<Tuple<int, short, int>, DataTable>();
            var tablesByPR = dt.AsEnumerable()
                .GroupBy(row => row.Field<int>("PRNo"))
                .ToDictionary(group => group.Key, group => {
                    var groupTable = BuildEmptyDataTable();
                    group.ToList().ForEach(sourceRow => {
                        var newRow = groupTable.NewRow();
                        newRow.ItemArray = sourceRow.ItemArray;
                        groupTable.Rows.Add(newRow);
                    });
                    return groupTable;
                });

            foreach (var prno in tablesByPR.Keys) {
                var current = tablesByPR[prno];
                var tablesByYear = current.AsEnumerable()
                    .GroupBy(row => row.Field<short>("AADT_YEAR"))
                    .ToDictionary(group => group.Key, group => {
                        var groupTable = BuildEmptyDataTable();
                        group.ToList().ForEach(sourceRow => {
                            var newRow = groupTable.NewRow();
                            newRow.ItemArray = sourceRow.ItemArray;
                            groupTable.Rows.Add(newRow);
                        });
                        return groupTable;
                    });

                foreach (var year in tablesByYear.Keys.OrderBy(v => v)) {
                    var tablesByAADT = tablesByYear[year].AsEnumerable()
                        .GroupBy(row => row.Field<int>("AADT"))
                        .ToDictionary(group => group.Key, group => {
                            var groupTable = BuildEmptyDataTable();
                            group.ToList().ForEach(sourceRow => {
                                var newRow = groupTable.NewRow();
                                newRow.ItemArray = sourceRow.ItemArray;
                                groupTable.Rows.Add(newRow);
                            });
                            return groupTable;
                        });

                    // The keys are copied with ToList because the loop replaces dictionary
                    // entries, and changing a Dictionary while enumerating its Keys directly would
                    // throw.
                    foreach (var aadt in tablesByAADT.Keys.ToList()) {
                        var key = new Tuple<int, short, int>(prno, year, aadt);
                        tablesByAADT[aadt] = KnitTable(key, tablesByAADT[aadt]);
                        tupleOfTables.Add(key, tablesByAADT[aadt]);
                        returnDt.Merge(tablesByAADT[aadt]);
                    }
                }

                // For each key of this PR, in year order, the key's own ranges sorted by Emp then
                // Bmp are walked alongside the rows its year filter selects; pieces cut in two are
                // collected in splitRows and appended to the result.
                tupleOfTables.Where(pr => pr.Key.Item1 == prno).Select(pr => pr.Key).OrderBy(yr => yr.Item2).ToList().ForEach(key => {
                    var splitRows = BuildEmptyDataTable();
                    var ranges = new List<Tuple<decimal, decimal>>();
                    foreach (var row in tupleOfTables[key].Rows.Cast<DataRow>().OrderBy(r => r.Field<decimal>("Emp")).ThenBy(r => r.Field<decimal>("Bmp"))) {
                        ranges.Add(new Tuple<decimal, decimal>(row.Field<decimal>("Bmp"), row.Field<decimal>("Emp")));
                    }

                    var index = 0;
                    foreach (var row in tupleOfTables[key].Rows.Cast<DataRow>()
                        .Where(yr => key.Item2 > yr.Field<short>("AADT_YEAR"))
                        .OrderBy(r => r.Field<decimal>("Emp"))
                        .ThenBy(r => r.Field<decimal>("Bmp"))
                        .ToList()) {
                        var rangeBmp = ranges[index].Item1;
                        var rangeEmp = ranges[index].Item2;
                        var bmp = row.Field<decimal>("Bmp");
                        var emp = row.Field<decimal>("Emp");
                        var minBmp = Math.Min(rangeBmp, bmp);
                        var minEmp = Math.Min(rangeEmp, emp);
                        // When the range starts at or before the row: a row starting at or after
                        // the range end moves on to the next range; a row ending at or before the
                        // range end is clipped to start at the range end; otherwise the row is
                        // deleted and the pass ends.
                        if (minBmp == rangeBmp) {
                            if (minEmp == rangeEmp && bmp >= rangeEmp) {
                                index++;
                            } else if (minEmp == rangeEmp) {
                                row.SetField("Bmp", rangeEmp);
                                index++;
                            } else {
                                row.Delete();
                                break;
                            }
                        } else {
                            // When the row starts before the range: a row ending before the range
                            // ends the pass; a row ending inside the range is clipped to end at
                            // the range start; otherwise copies are made for the parts before and
                            // after the range and the original row is deleted.
                            if (minEmp == emp && rangeBmp >= emp) {
                                break;
                            }
                            if (minEmp == emp) {
                                row.SetField("Emp", rangeBmp);
                                break;
                            }

                            var before = current.NewRow();
                            before.ItemArray = row.ItemArray;
                            before.SetField("Emp", rangeBmp);
                            splitRows.Rows.Add(before);
                            var after = current.NewRow();
                            after.ItemArray = row.ItemArray;
                            before.SetField("Bmp", rangeEmp);
                            splitRows.Rows.Add(after);
                            row.Delete();
                            index++;
                        }

                        // Keeps index on the last range so ranges[index] stays within bounds for
                        // the remaining rows.
                        if (index >= ranges.Count) {
                            index--;
                        }
                    }

                    returnDt.Merge(splitRows);
                });
            }

            // Zero-length rows are removed last, whether they came from clipping or from input
            // where EMP equals BMP. ToList collects them before any deletion so the enumeration is
            // not disturbed.
            foreach (var row in returnDt.Rows.Cast<DataRow>().Where(r => r.Field<decimal>("Bmp") == r.Field<decimal>("Emp")).ToList()) {
                row.Delete();
            }
            return returnDt;
        }

        /// <summary>
        /// Joins the rows of one (PR, year, AADT) group into continuous ranges. Rows are sorted by
        /// Emp then Bmp, so rowEmp is never below the running Emp and can replace it directly.
        /// Example: [0,1], [1,2], [3,4] gives [0,1], then [0,2] since the ranges touch at 1; [3,4]
        /// leaves a gap, so [0,2] is stored and [3,4] seeds the next range, which is added after
        /// the loop. The result is [0,2] and [3,4].
        /// </summary>
        private DataTable KnitTable(Tuple<int, short, int> vals, DataTable dt)
        {
            // A single row needs no joining and is returned as it is.
            if (dt.Rows.Count == 1) {
                return dt;
            }

            var knitted = BuildEmptyDataTable();
            var rows = dt.AsEnumerable().OrderBy(r => r.Field<decimal>("Emp")).ThenBy(r => r.Field<decimal>("Bmp")).ToList();
            var first = rows.First();
            var bmp = first.Field<decimal>("Bmp");
            var emp = first.Field<decimal>("Emp");
            DataRow knittedRow = null;
            var prno = vals.Item1;
            var aadt = vals.Item3;
            var year = vals.Item2;
            foreach (var row in rows) {
                if (knittedRow == null) {
                    knittedRow = knitted.NewRow();
                    knittedRow.BeginEdit();
                    knittedRow.ItemArray = new object[] { prno, bmp, emp, aadt, year };
                    knittedRow.EndEdit();
                }

                var rowBmp = row.Field<decimal>("Bmp");
                var rowEmp = row.Field<decimal>("Emp");
                var knittedBmp = knittedRow.Field<decimal>("Bmp");
                var knittedEmp = knittedRow.Field<decimal>("Emp");
                // Overlapping ranges (largest start at or below smallest end) and ranges that
                // touch end to start are joined; anything else closes the current range.
                if (Math.Max(rowBmp, knittedBmp) <= Math.Min(rowEmp, knittedEmp) || knittedEmp == rowBmp) {
                    knittedRow.SetField("Bmp", Math.Min(rowBmp, knittedBmp));
                    knittedRow.SetField("Emp", rowEmp);
                } else {
                    knitted.Rows.Add(knittedRow);
                    // The row that broke the chain is not joined in this pass; its own range seeds
                    // the next knitted row.
                    bmp = rowBmp;
                    emp = rowEmp;
                    knittedRow = null;
                }
            }

            // The loop can end just after a break, and then the last seed row is still unstored,
            // so it is built here before the final add.
            if (knittedRow == null) {
                knittedRow = knitted.NewRow();
                knittedRow.ItemArray = new object[] { prno, bmp, emp, aadt, year };
            }
            knitted.Rows.Add(knittedRow);
            return knitted;
        }

        /// <summary>Reads Tabular Data from CSV (and optionally Shape) and loads it in <see cref="_CurrentDataTable"/></summary>
        private async Task<bool> LoadDataFromCSV()
        {
            DataTable table = null;
            table = null;
            var isLoaded = true;
            var error = ImportError.None;
            using (new ProgressHelper("Processing Import", this)) {
                await Task.Run(() => {
                    try {
                        isLoaded = TryCSV(out table, ref error);
                    } catch (Exception ex) {
                        isLoaded = false;
                        CommonUtils.DisplayException(ex);
                    }
                });
            }
            if (isLoaded) {
                _CurrentDataTable = table;
            } else {
                _CurrentDataTable = null;
                _CurrentPath = string.Empty;
            }

            return isLoaded;
        }

        private async Task<bool> LoadShapefileData()
        {
            // The conversion runs on the calling thread before any await; the CSV is loaded only
            // when it produced a file.
            bool convertedToShapeFile = ConvertShapefileToCSV(_ViewManager, ref _CurrentPath); 
            bool loaded = false;
            if (convertedToShapeFile) {
                loaded = await LoadDataFromCSV();
            }
            return convertedToShapeFile  && loaded;
        }

        /// <summary>
        /// Moves the data forward one version per call until it reaches the current version.
        /// Example: import 3 and current 5 makes two calls. The first failed call sets
        /// FailedToMigrateNTFAImport and stops.
        /// </summary>
        private bool MigrateData(int importVersion, int currVersion, ref ImportError error)
        {
            while (importVersion < currVersion) {
                if (NTFAMigration.MigrateNTFAImportForward(_ViewManager, importVersion, currVersion, this._CurrentPath)) {
                    importVersion++;
                } else {
                    error = ImportError.FailedToMigrateNTFAImport;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// One pass over a single PR's rows, sorted by Bmp then year, that compares each row with a
        /// running current row. A newer year wins, and within one year the higher AADT wins; on
        /// equal AADT the later row wins. It returns true when anything changed, and the caller
        /// repeats passes until one changes nothing, because rows split or trimmed here are only
        /// checked again on the next pass.
        /// </summary>
        private bool RemoveConflictsOnPR(List<DataRow> curPr, DataTable dt)
        {
            var rowsToRemove = new List<DataRow>();
            var rowsToAdd = new List<DataRow>();
            DataRow current = null;
            var converged = false;

            foreach (var next in curPr.OrderBy(dr => dr.Field<decimal>("Bmp")).ThenBy(dr => dr.Field<short>("AADT_Year"))) {
                // move becomes false when next is dropped, so the surviving current row stays the
                // basis for the next comparison.
                var move = true;
                if (current == null) {
                    current = next;
                    continue;
                }

                // Identical ranges: one row is removed. Example: [0,1] from year 1 against [0,1]
                // from year 2 drops the year 1 row.
                if (next.Field<decimal>("Bmp") == current.Field<decimal>("Bmp") && next.Field<decimal>("Emp") == current.Field<decimal>("Emp")) {
                    if (next.Field<short>("AADT_Year") != current.Field<short>("AADT_Year")) {
                        if (current.Field<short>("AADT_Year") < next.Field<short>("AADT_Year")) {
                            
                            rowsToRemove.Add(current);
                            converged = true;
                        } else {
                        
                            rowsToRemove.Add(next);
                            move = false;
                            converged = true;
                        }
                    } else if (next.Field<int>("AADT") < current.Field<int>("AADT")) {
                        rowsToRemove.Add(next);
                        move = false;
                        converged = true;
                    } else {
                        rowsToRemove.Add(current);
                        converged = true;
                    }
                } else if (next.Field<decimal>("Bmp") > current.Field<decimal>("Bmp") && next.Field<decimal>("Emp") < current.Field<decimal>("Emp")) {
                    
                    if (next.Field<short>("AADT_Year") != current.Field<short>("AADT_Year")) {
                        if (current.Field<short>("AADT_Year") < next.Field<short>("AADT_Year")) {
                            
                            var newRow = dt.NewRow();
                            newRow["PRNo"] = next["PRNo"];
                            newRow["Bmp"] = next["Emp"];
                            newRow["Emp"] = current["Emp"];
                            newRow["AADT"] = current["AADT"];
                            newRow["AADT_Year"] = current["AADT_Year"];
                            newRow["FWVersion"] = current["FWVersion"];
                            rowsToAdd.Add(newRow);
                            // Update current
                            current["Emp"] = next["Bmp"];
                            converged = true;
                        } else {
                            
                            rowsToRemove.Add(next);
                            converged = true;
                            move = false;
                        }
                    } else if (next.Field<int>("AADT") < current.Field<int>("AADT")) {
                        rowsToRemove.Add(next);
                        converged = true;
                        move = false;
                    } else {
                        var newRow = dt.NewRow();
                        newRow["PRNo"] = next["PRNo"];
                        newRow["Bmp"] = next["Emp"];
                        newRow["Emp"] = current["Emp"];
                        newRow["AADT"] = current["AADT"];
                        newRow["AADT_Year"] = current["AADT_Year"];
                        newRow["FWVersion"] = current["FWVersion"];
                        rowsToAdd.Add(newRow);
                        // Update current
                        current["Emp"] = next["Bmp"];
                        converged = true;
                    }
                } else if (next.Field<decimal>("Bmp") < current.Field<decimal>("Emp")) {
                    
                    if (next.Field<short>("AADT_Year") != current.Field<short>("AADT_Year")) {
                        if (current.Field<short>("AADT_Year") < next.Field<short>("AADT_Year")) {
                           // then we push the current.emp lower
                            
                            current["Emp"] = next["Bmp"];
                            converged = true;
                        } else {
                          
                            next["Bmp"] = current["Emp"];
                            converged = true;
                        }
                    } else if (next.Field<int>("AADT") < current.Field<int>("AADT")) {
                        next["Bmp"] = current["Emp"];
                        converged = true;
                    } else {
                        current["Emp"] = next["Bmp"];
                        converged = true;
                    }
                }

                if (move) {
                    current = next;
                }
            }

            // New rows join both the table and the PR list so the next pass compares them. Removed
            // rows are deleted, and AcceptChanges then drops them from the table and commits all
            // edits.
            foreach (var newRow in rowsToAdd) {
                dt.Rows.Add(newRow);
                curPr.Add(newRow);
            }
            foreach (var rowToRemove in rowsToRemove) {
                rowToRemove.Delete();
                curPr.Remove(rowToRemove);
            }

            dt.AcceptChanges();
            return converged;
        }

        /// <summary>
        /// Groups the rows by PR and runs RemoveConflictsOnPR on each group until a pass makes no
        /// change; the last group is finished after the loop. The input table is changed in place
        /// and returned, and an empty table passes through with no work.
        /// </summary>
        private DataTable RemoveImportConflicts(DataTable dt)
        {
            var cleanedDT = BuildEmptyDataTable();

            System.Diagnostics.Trace.WriteLine("DataRowCount: " + dt.Rows.Count);

            // OrderBy reads all rows when enumeration starts, so rows added or deleted by
            // RemoveConflictsOnPR during the loop do not disturb this enumeration.
            var orderedRows = dt.Rows.Cast<DataRow>().OrderBy(dr => dr.Field<int>("PRNo")).ThenBy(dr => dr.Field<decimal>("Bmp")).ThenBy(dr => dr.Field<short>("AADT_Year"));
            var curPr = new List<DataRow>();
            DataRow curRow = null;
            var modified = false;
            foreach (var row in orderedRows) {
                if (curRow == null) {
                    curRow = row;
                    curPr.Add(row);
                    continue;
                }

                // A new PR closes the previous group. After the group is cleared, the row is added
                // below as the first member of the new group.
                if (row.Field<int>("PRNo") != curRow.Field<int>("PRNo")) {
                    // we changed physical references
                    modified = false;
                    do {
                        modified = RemoveConflictsOnPR(curPr, dt);
                    } while (modified);
                    
                    curRow = row;
                    curPr.Clear();
                }

                curPr.Add(row);
            }
            modified = false;
            do {
                modified = RemoveConflictsOnPR(curPr, dt);
            } while (modified);

            System.Diagnostics.Trace.WriteLine("DataRowCount: " + dt.Rows.Count);

            return dt;
        }

        private void SelectAffectedRoadSegments()
        {
        }
        /// <summary>
        /// Returns whether the provided path corresponds to a CSV file of NTFA AADT data.
        /// </summary>
        private bool TryCSV(out DataTable table, ref ImportError error)
        {
            var result = false;
            table = null;
            var warningMessages = new List<Tuple<int, int>>();
            var ds = new DataSet();
            ds.BeginInit();
            DataTable currTable;
            var minRow = 0;
            if (!CheckAndApplyNecessaryMigration(ref error)) {
                return false;
            }

            using (var parser = new TextFileParser(_CurrentPath)) {
                parser.TextFieldType = FieldType.Delimited;
                parser.ColumnDelimiter = ',';
                parser.TrimResults = true;
                parser.SkipEmptyRows = true;
                currTable = BuildEmptyDataTable();
                if (parser.Read()) {
                    Tuple<int, int, int, int, int, int> values;
                    if (CheckColumns(parser, out values)) {
                        minRow = 2; 
                        while (parser.Read()) {
                            minRow = Math.Min(minRow, parser.FileRowNumber);
                            var prno = parser[values.Item1];
                            var bmp = parser[values.Item2];
                            var emp = parser[values.Item3];
                            var aadt = parser[values.Item4];
                            var year = parser[values.Item5];
                            var version = parser[values.Item6];
                            Tuple<int, decimal, decimal, int, short, int> parsedValues = null;
                            if (ParseCSVRow(prno, bmp, emp, aadt, year, version, out parsedValues)) {
                                var row = currTable.NewRow();
                                row.BeginEdit();
                                // The tuple order matches the BuildEmptyDataTable column order,
                                // which this positional ItemArray assignment requires.
                                row.ItemArray = new object[] {
                                    parsedValues.Item1, parsedValues.Item2, parsedValues.Item3, parsedValues.Item4,
                                    parsedValues.Item5, parsedValues.Item6
                                };
                                row.EndEdit();
                                currTable.Rows.Add(row);
                            } else {
                                ds.Tables.Add(currTable);
                                currTable = BuildEmptyDataTable();
                            }
                        }
                        ds.Tables.Add(currTable);
                    } else {
                        error = ImportError.FailedToReadColumns;
                        return false;
                    }
                } else {
                    error = ImportError.FailedToReadFile;
                    result = false;
                }
            }
            ds.EndInit();
            currTable = BuildEmptyDataTable();
            foreach (DataTable goodTable in ds.Tables) {
                currTable.Merge(goodTable);
            }

            if (currTable.Rows.Count > 0) {
                result = true;
                table = currTable;
                
                if (table.Rows.Count > 0) { 
                    result = true;
                    // DataRowComparer.Default compares every column value, so lines repeated in
                    // the file collapse to one row. Example: two identical lines for one segment
                    // and year give a single row.
                    table = table.AsEnumerable().Distinct(DataRowComparer.Default).CopyToDataTable();
                }
            }
            return result;
        }

        private void UpdateDBImportHistory(string file)
        {
            // Records the import in the history table through a stored procedure with name and
            // value parameter pairs; file is the path passed by the caller.
            DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DBImportHistory_Insert",
                "@ImportName", file,
                "@DataType", "NTFA",
                "@LDCData", 0,
                "@RSUserName", CoreUtils.GlobalUserInfo.UserName);
        }
        #endregion helpers

        #region property Generated Code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                if (!string.IsNullOrEmpty(_TempUnzipFolder)) {
                    try {
                        // remove previous temp unzip files if they still exist.
                        SharedUtils.EmptyFolder(_TempUnzipFolder);
                        Directory.Delete(_TempUnzipFolder);
                    } catch (Exception ex) {
                        System.Diagnostics.Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) emptying temp folder: {ex.ToHumanReadableString()}", typeof(NTFAImportForm).Name);
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a four-column table holds the file link, the help icons, the checkbox
        /// and the buttons. The link click opens BrowseForFile, the buttons run import and preview,
        /// and Load disables both buttons until a file is picked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._OverwriteCheckbox = new System.Windows.Forms.CheckBox();
            this._PathComboBox = new System.Windows.Forms.Label();
            this._ImportButton = new System.Windows.Forms.Button();
            this._DividerPanel = new System.Windows.Forms.Panel();
            this._OverwriteLocalToolTipPic = new System.Windows.Forms.PictureBox();
            this._FileSelectionHelpPic = new System.Windows.Forms.PictureBox();
            this._PathLinkLabel = new System.Windows.Forms.LinkLabel();
            this._PreviewButton = new System.Windows.Forms.Button();
            this._SuperTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._OverwriteLocalToolTipPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._FileSelectionHelpPic)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.AutoSize = true;
            this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._TableLayoutPanel.ColumnCount = 4;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._OverwriteCheckbox, 1, 3);
            this._TableLayoutPanel.Controls.Add(this._PathComboBox, 1, 0);
            this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._OverwriteLocalToolTipPic, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._FileSelectionHelpPic, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._PathLinkLabel, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._PreviewButton, 3, 1);
            this._TableLayoutPanel.Controls.Add(this._ImportButton, 3, 3);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(731, 468);
            this._TableLayoutPanel.TabIndex = 6;
            // 
            // _OverwriteCheckbox
            // 
            this._OverwriteCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._OverwriteCheckbox.AutoSize = true;
            this._OverwriteCheckbox.Location = new System.Drawing.Point(25, 438);
            this._OverwriteCheckbox.Name = "_OverwriteCheckbox";
            this._OverwriteCheckbox.Size = new System.Drawing.Size(167, 17);
            this._OverwriteCheckbox.TabIndex = 0;
            this._OverwriteCheckbox.Text = "Overwrite Local AADT Values";
            this._OverwriteCheckbox.UseVisualStyleBackColor = true;
            // 
            // _PathComboBox
            // 
            this._PathComboBox.AutoSize = true;
            this._PathComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PathComboBox.Location = new System.Drawing.Point(25, 3);
            this._PathComboBox.Name = "_PathComboBox";
            this._PathComboBox.Size = new System.Drawing.Size(70, 13);
            this._PathComboBox.TabIndex = 10;
            this._PathComboBox.Text = "Import File:";
            this._PathComboBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _ImportButton
            // 
            this._ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportButton.Location = new System.Drawing.Point(653, 431);
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.Size = new System.Drawing.Size(75, 31);
            this._ImportButton.TabIndex = 7;
            this._ImportButton.Text = "Import";
            this._ImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ImportButton.UseVisualStyleBackColor = true;
            this._ImportButton.Click += new System.EventHandler(this._ImportButton_Click);
            // 
            // _DividerPanel
            // 
            this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 4);
            this._DividerPanel.Location = new System.Drawing.Point(3, 238);
            this._DividerPanel.Name = "_DividerPanel";
            this._DividerPanel.Size = new System.Drawing.Size(725, 4);
            this._DividerPanel.TabIndex = 13;
            // 
            // _OverwriteLocalToolTipPic
            // 
            this._OverwriteLocalToolTipPic.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._OverwriteLocalToolTipPic.Cursor = System.Windows.Forms.Cursors.Help;
            this._OverwriteLocalToolTipPic.Image = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.question_mark_gray_bold;
            this._OverwriteLocalToolTipPic.Location = new System.Drawing.Point(3, 436);
            this._OverwriteLocalToolTipPic.Name = "_OverwriteLocalToolTipPic";
            this._OverwriteLocalToolTipPic.Size = new System.Drawing.Size(16, 21);
            this._OverwriteLocalToolTipPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._OverwriteLocalToolTipPic.TabIndex = 12;
            this._OverwriteLocalToolTipPic.TabStop = false;
            this._SuperTooltip.SetToolTip(this._OverwriteLocalToolTipPic, "Select to overwrite existing AADT data <br>\r\nwith imported AADT data when overlap" +
        " occurs.");
            this._OverwriteLocalToolTipPic.MouseEnter += new System.EventHandler(this._HelpPic_MouseEnter);
            this._OverwriteLocalToolTipPic.MouseLeave += new System.EventHandler(this._HelpPic_MouseLeave);
            // 
            // _FileSelectionHelpPic
            // 
            this._FileSelectionHelpPic.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._FileSelectionHelpPic.Cursor = System.Windows.Forms.Cursors.Help;
            this._FileSelectionHelpPic.Image = global::VELVATEC.Roadsoft.TrafficCount.Properties.Resources.question_mark_gray_bold;
            this._FileSelectionHelpPic.Location = new System.Drawing.Point(3, 24);
            this._FileSelectionHelpPic.Name = "_FileSelectionHelpPic";
            this._FileSelectionHelpPic.Size = new System.Drawing.Size(16, 21);
            this._FileSelectionHelpPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._FileSelectionHelpPic.TabIndex = 14;
            this._FileSelectionHelpPic.TabStop = false;
            this._SuperTooltip.SetToolTip(this._FileSelectionHelpPic, "Download non-Federal-aid AADT data file from <br>\r\nhttp://www.syterix.state.mi.us/nt" +
        "fa/. <br>\r\n<br>\r\nDouble-click this help icon to access the website.");
            this._FileSelectionHelpPic.DoubleClick += new System.EventHandler(this._FileSelectionHelpPic_DoubleClick);
            this._FileSelectionHelpPic.MouseEnter += new System.EventHandler(this._HelpPic_MouseEnter);
            this._FileSelectionHelpPic.MouseLeave += new System.EventHandler(this._HelpPic_MouseLeave);
            // 
            // _PathLinkLabel
            // 
            this._PathLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PathLinkLabel.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._PathLinkLabel, 2);
            this._PathLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._PathLinkLabel.Location = new System.Drawing.Point(25, 28);
            this._PathLinkLabel.Name = "_PathLinkLabel";
            this._PathLinkLabel.Size = new System.Drawing.Size(622, 13);
            this._PathLinkLabel.TabIndex = 15;
            this._PathLinkLabel.TabStop = true;
            this._PathLinkLabel.Text = "No file selected. Click here to browse.";
            this._PathLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._PathLinkLabel_LinkClicked);
            // 
            // _PreviewButton
            // 
            this._PreviewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._PreviewButton.Location = new System.Drawing.Point(653, 19);
            this._PreviewButton.Name = "_PreviewButton";
            this._PreviewButton.Size = new System.Drawing.Size(75, 31);
            this._PreviewButton.TabIndex = 16;
            this._PreviewButton.Text = "Preview";
            this._PreviewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SuperTooltip.SetToolTip(this._PreviewButton, "View a preview of the data in the selected file.");
            this._PreviewButton.UseVisualStyleBackColor = true;
            this._PreviewButton.Click += new System.EventHandler(this._PreviewButton_Click);
            // 
            // _SuperTooltip
            // 
            this._SuperTooltip.AutoPopDelay = 15000;
            this._SuperTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SuperTooltip.RoundedCorners = true;
            this._SuperTooltip.ShowAlways = true;
            // 
            // NTFAImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(731, 468);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.ImportToDatabase_32x32_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NTFAImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NTFA Import";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NTFAImportForm_FormClosing);
            this.Load += new System.EventHandler(this.NTFAImportForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._OverwriteLocalToolTipPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._FileSelectionHelpPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion property Generated Code

        /// <summary>
        /// None is 0, the default value, so a fresh error variable means no error until a step sets
        /// one.
        /// </summary>
        private enum ImportError
        {
            None = 0,
            DataNotFound,
            FailedToReadColumns,
            FailedToReadFile,
            FailedToMigrateNTFAImport
        }

        /// <summary>
        /// The flag is cleared before the message so the message and the reload request happen once
        /// per import. Exceptions are ignored so that closing always proceeds.
        /// </summary>
        private void NTFAImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try {
                if (_HasImported) {
                    _HasImported = false;
                    MessageBox.Show(this, "NTFA AADT Data was successfully imported." + Environment.NewLine + "Roadsoft will now reload the map to reflect the updated data.", @"NTFA AADT Data Import Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    _ViewManager.RequestMainFormReload(RestartMode.UserError);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// The form starts with no path and both buttons disabled until BrowseForFile accepts a
        /// file.
        /// </summary>
        private void NTFAImportForm_Load(object sender, EventArgs e)
        {
            try {
                _CurrentPath = String.Empty;
                _ImportButton.Enabled = false;
                _PreviewButton.Enabled = false;
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _ImportButton_Click(object sender, EventArgs e)
        {
            try {
                if (string.IsNullOrEmpty(_CurrentPath)) {
                    return; // Shouldn't get here since the OK button should be disabled.
                }
                var msg = "It is highly recommended that you perform a Roadsoft Data Backup prior to importing NTFA data." + "\n\n" + "Do you wish to do a backup prior to importing?";
                // Cancel ends the click. Yes opens the backup form, and if that is cancelled the
                // user is asked whether to go on. No goes straight to the import.
                var res = MessageBox.Show(msg, "Import Traffic Count Stations", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (res == DialogResult.Cancel) {
                    return;
                }
                if (res == DialogResult.Yes) {
                    res = CoreDBUtils.ShowBackupForm(this);
                    if (res == DialogResult.Cancel) {
                        if (MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed",
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                            return;
                        }
                    }
                }
                // ImportNTFAData is async void, so this catch only sees exceptions raised before
                // its first await; later errors are handled inside it.
                ImportNTFAData();
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex);
            }
        }

        private void _PathLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try {
                BrowseForFile();
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }


        private void _PreviewButton_Click(object sender, EventArgs e)
        {
            try {
                // A missing path or file does nothing. Otherwise the preview form gets the current
                // path and view manager, is shown modally and is disposed when it closes.
                if (string.IsNullOrEmpty(_CurrentPath) || !File.Exists(_CurrentPath)) {
                    return;
                }
                using (var previewForm = new NTFAPreviewForm(_CurrentPath, _ViewManager)) {
                    previewForm.ShowDialog(this);
                }
            } catch (Exception ex) {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }

}
