using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash
{
    public partial class CRISExportForm : RSLDCBaseForm
    {
        /// <summary>
        /// The numeric values double as combo box indexes, so they must stay in the same order as
        /// the three Items.Add calls in the constructor.
        /// </summary>
        private enum ExportFormat
        {
            CRIS = 0,
            CSV = 1,
            TXT = 2
        }

        private CrashMapLayer _CrashMapLayer;   //this is the filter
        private CrashModuleSettings _Settings;
        /// <summary>
        /// Deep copies of the layer's criteria taken at construction, so edits made in this dialog
        /// can be undone when it closes.
        /// </summary>
        private BindingList<FilterCriteria> _OriginalFilterCriteriaList;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="crashMapLayer">CrashMapLayer.</param>
        internal CRISExportForm(CrashMapLayer crashMapLayer, CrashModuleSettings settings)
        {
            InitializeComponent();
            _ExportButton.Image = Properties.Resources.ExportFromDatabase_16x16;

            // Save the CrashMapLayer and its Filter.
            if (crashMapLayer == null)
            {
                // Checked after InitializeComponent, so a null layer still builds the controls
                // before throwing.
                throw new ArgumentNullException("crashMapLayer", "Parameter 'crashMapLayer' can not be null.");
            }
            _CrashMapLayer = crashMapLayer;
            _OriginalFilterCriteriaList = new BindingList<FilterCriteria>();
            foreach (var f in _CrashMapLayer.FilterBuilder.CriteriaList)
            {
                // Cloned rather than referenced, because the builder control edits the layer's own
                // criteria objects in place.
                _OriginalFilterCriteriaList.Add(f.Clone());
            }

            _Settings = settings;

            // populate the drop-down, pick a default
            _ExportFormatComboBox.Items.Add("CRIS - Fixed Length Customer File");
            // Item order must match ExportFormat: index 1 is CSV and index 2 is TXT.
            _ExportFormatComboBox.Items.Add("CSV - Comma-Separated Values");
            _ExportFormatComboBox.Items.Add("TXT - Tab-Separated Values");

            // sometimes form is too large to show all, depending on screen size
            var screenHeight = Screen.GetWorkingArea(this).Height;
            if (Height > screenHeight)
            {   // Reduce our target height to 90% so that we're not going all the way to the bottom of the screen.
                // For example, a 1000-pixel working area gives a form height of 900.
                Height = Convert.ToInt32(screenHeight * 0.9);
            }
        }

        private void _DataRadioButton_CheckedChanged(object sender, EventArgs e)
        {   // visually disable the filter when it is unused - cosmetic
            // All-years export never reads the filter, so disabling it only signals that it is
            // ignored.
            _FilterBuilderControl.Enabled = !_AllDataRadioButton.Checked;
        }

        /// <summary>
        /// Export button was clicked. Export the appropriate data to the CRIS formatted file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {   // we bypass the FilterBuilder when exporting *all* crash data
                if (_AllDataRadioButton.Checked)
                {   // export all years found in the CRASH table
                    ExportAllYears();
                }
                else
                {   // do a single export based on the current filter criteria
                    ExportFiltered();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// When the export format is changed, our export options change too
        /// </summary>
        private void _ExportFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {   // treat the combo box index as its enumerated underlying values
                // Index -1, before Form_Load sets a selection, casts to no enum member and falls
                // through the switch without changing anything.
                var outputFormat = (ExportFormat)_ExportFormatComboBox.SelectedIndex;
                switch (outputFormat)
                {
                    case ExportFormat.CRIS:
                        // CRIS format can be "all" or "filter"
                        _AllDataRadioButton.Enabled = true;
                        break;
                    case ExportFormat.CSV:
                    case ExportFormat.TXT:
                        // CRASH static export (never "all"). Crash export can be filtered only.
                        _FilteredRadioButton.Checked = true;
                        _AllDataRadioButton.Enabled = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Attempt to clean up after ourselves by restoring the CrashMapLayer's Filter to its original state.
            try
            {
                if (_CrashMapLayer != null)
                {
                    // The layer's filter is shared with the map, so leaving this dialog's edits in
                    // place would change what the layer shows after the dialog closes.
                    _CrashMapLayer.FilterBuilder.ReplaceCriteriaList(_OriginalFilterCriteriaList);
                }
            }
            catch (Exception ex)
            {
                // Log this exception but do not rethrow it.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Reverting Filter Criteria: " + ex.ToHumanReadableString(), typeof(CRISExportForm).Name);
            }
        }

        /// <summary>
        /// Sets our FilterBuilder to the options filter. Helps our UI parts play nice. Sets default export format.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
        {
            // Set our FilterBuilder to options Filter
            _FilterBuilderControl.Initialize(_CrashMapLayer.FilterBuilder, true);

            // default to CRIS
            _ExportFormatComboBox.SelectedIndex = (int)ExportFormat.CRIS;
        }

        private void ExportAllYears()
        {
            var crashYears = CoreDBUtils.GetCrashYearsLoaded();
            // Built before the count check but only shown when no years are loaded.
            var noCrashData = "There is no loaded Crash data to report on. " + Environment.NewLine + "You can import data via the File->Import->Import Crash Data menu.";
            if (crashYears.Count == 0)
            {
                MessageBox.Show(this, noCrashData, "No Crash Data to export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Get the target path and filename pieces from the user
            string path = "", filename = "";   //path, without extension
            using (var exportPathForm = new GetExportPathForm(ExportFormStyle.CRISExport, _Settings.RecentExportPaths.FirstOrDefault(), _Settings.RecentCRISExportFileName))
            {
                if (exportPathForm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // GetExportPathForm returns its choice in Tag as a folder (Key) and base file name
                // (Value); the cast throws if Tag holds anything else.
                var results = ((KeyValuePair<string, string>)exportPathForm.Tag);
                path = results.Key;
                filename = results.Value;
                _Settings.AddRecentExportPath(path);
                // Saved as soon as the user confirms, even if the export later fails.
                _Settings.RecentCRISExportFileName = filename;
            }

            // constant parts of our export process
            var delimiter = "\t";   // set by spec
            // Each year becomes base name plus year plus extension, so base "crash" and year 2012
            // give "crash2012.txt" in the chosen folder.
            var extension = ".txt"; // set by spec
            var allGood = false;
            // Declared before the lambda so the worker thread can report progress through the form
            // that runs it.
            LongProcessStatusForm statusForm = null;
            ThreadStart threadStart = () =>
            {
                try
                {
                    var yearCounter = 0;
                    foreach (var c in crashYears)
                    {   // export each year
                        statusForm.SetSubStatus("...Crash Year " + c);
                        ++yearCounter;
                        // Integer percentage of years started: with 3 years it reports 33, 66 and
                        // 100, so 100 is reached before the last file is written.
                        statusForm.UpdateProgress(yearCounter * 100 / crashYears.Count);

                        // Call stored procedure that produces a single fixed width column.  Adds the header record as well.
                        const string commandText = "CRASH_SMS_SelectCRIS";
                        var dbConnectionInfo = CoreUtils.GlobalUserInfo.ConnectionInfo;
                        // Long timeout because each call returns a full year of records.
                        const int commandTimeOut = 900;
                        var datatable = DALUtils.Procs.GetDataTable(dbConnectionInfo, commandText, commandTimeOut, "@CrashYear", c);
                        var newFilenameWithExtension = Path.Combine(path.Trim(), filename.Trim() + c + extension);
                        CoreUtils.ExportDataTableToTxtCsvColumn(datatable, newFilenameWithExtension, delimiter, extension, false);
                    }
                    // Set only if every year exported; one failure stops the remaining years and
                    // suppresses opening the folder.
                    allGood = true;
                }
                catch (Exception ex)
                {
                    // Runs on the worker thread, so the error is shown from there rather than
                    // rethrown to the click handler.
                    ex.DisplayException(this);
                }
            };
            statusForm = new LongProcessStatusForm(threadStart, "Exporting Customer File data...");
            Cursor = Cursors.WaitCursor;
            statusForm.Text = "Exporting Customer File data...";
            statusForm.ShowDialog(this);
            Cursor = Cursors.Default;
            if (allGood)
            {   // launch the output folder window
                // Opens the export folder in the shell, since the output is several files rather
                // than one.
                Process.Start(path);
            }
        }

        private void ExportFiltered()
        {
            // Test if the filter has any criteria.
            if (_CrashMapLayer.FilterBuilder.HasCriteria == false ||
                _CrashMapLayer.FilterBuilder.RetrievedRecords.Rows.Count == 0)
            {   // No criteria is selected, or there are no records.
                // Both an empty criteria list and a filter that matched nothing count as nothing
                // to export.
                MessageBox.Show(this, "No crash data to export.", "Export to file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Get file path for export file.
            string fileName = string.Empty;
            var dialogTitle = string.Empty;
            var filter = string.Empty;
            // Read once on the UI thread; the worker lambda captures this value, not the combo
            // box.
            var outputFormat = (ExportFormat)_ExportFormatComboBox.SelectedIndex;
            switch (outputFormat)
            {
                case ExportFormat.CRIS:
                    dialogTitle = "Export data to CRIS fixed length format.";
                    // CRIS and TXT both use the .txt extension; only the dialog title tells them
                    // apart.
                    filter = "CRIS File|*.txt";
                    break;
                case ExportFormat.CSV:
                    dialogTitle = "Export data to Comma-Separated values format.";
                    filter = "CSV File|*.csv";
                    break;
                case ExportFormat.TXT:
                    dialogTitle = "Export data to Tab-Separated values format.";
                    filter = "Text File|*.txt";
                    break;
            }
            using (var saveDialog = new SaveFileDialog())
            {
                saveDialog.Title = dialogTitle;
                saveDialog.Filter = filter;
                if (saveDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                fileName = saveDialog.FileName;
            }

            // Export the data.  Export under long process.
            // First create a shared filter before we can export crashes.
            var sqlConnectionInfo2 = (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo;
            using (var sqlConnection = new SqlConnection(sqlConnectionInfo2.ADONETConnectionString))
            {
                sqlConnection.Open();
                // The temp table is built here on a connection that is closed right after, so it
                // does not carry over to the worker, which builds its own below.
                _CrashMapLayer.FilterBuilder.CreateFilterTempTable(sqlConnection);
                sqlConnection.Close();
            }

            bool allGood = false;
            using (var longProcessForm = new LongProcessRunnerForm(() =>
            {
                try
                {
                    // Each long process thread has its own connection to the database.
                    // if *not* in a separate thread, CRIS writing is not visible in progress bar
                    var sqlConnectionInfo = (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo;
                    // A temp table belongs to the connection that created it, so the export must
                    // run on the same connection that created it.
                    using (var sqlConnection = new SqlConnection(sqlConnectionInfo.ADONETConnectionString))
                    {
                        // Create a temporary table required for filtering crashes.
                        sqlConnection.Open();
                        _CrashMapLayer.FilterBuilder.CreateFilterTempTable(sqlConnection);
                        switch (outputFormat)
                        {
                            case ExportFormat.CRIS:
                                CrashExportUtilities.ExportToCRIS(fileName, sqlConnection);
                                break;
                            case ExportFormat.CSV:
                            case ExportFormat.TXT:
                                // CSV and TXT share one call; the output file name is the only
                                // format-specific input passed in.
                                CrashExportUtilities.ExportToCRISDelimited(fileName, sqlConnection);
                                break;
                        }
                        // Close the SQL connection.
                        sqlConnection.Close();
                    }
                    // Stays false on any exception, so the success message is shown only after a
                    // complete write.
                    allGood = true;
                }
                catch (Exception exception)
                {
                    exception.DisplayException(this);
                }
            }, "Exporting data to file..."))
            {
                Cursor = Cursors.WaitCursor;
                longProcessForm.ShowDialog(this);
                // ShowDialog blocks until the worker finishes, so allGood is final when read
                // below.
                Cursor = Cursors.Default;
                // If things look good, tell the user where the file was written
                if (allGood)
                {
                    MessageBox.Show(this, "Crash Data exported to " + Environment.NewLine + fileName, "Export to File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        
    }
}
