/*
 * Shows the data types that did not migrate fully, listing the keys of a dictionary that maps each
 * display name to a migration report ID. Report and Export share one path: look up the selected
 * name, have the report engine generate its data, set the engine options from the matching report
 * info, then open either a report viewer or a text-export dialog over the generated table. The
 * details button raises an event for the form's owner to handle and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.LDC;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TalvaDor.Properties;

namespace VELVATEC.Roadsoft.TalvaDor
{
    internal partial class MigrationSummaryForm : RSLDCBaseForm
    {
        #region Events
        /// <summary>
        /// Raised just before the form closes; with no subscriber the click only closes the form.
        /// </summary>
        public event EventHandler MigrationDetailsFormRequested;
        private void OnMigrationDetailsFormRequested(EventArgs e)
        {
            if (MigrationDetailsFormRequested != null)
            { MigrationDetailsFormRequested(this, e); }
        }
        #endregion

        #region Private Data
        
        // The list of unmigrated/changed data 
        private System.Collections.Generic.Dictionary<string, MigrationReportEngine.MigrationReportID> _UnmigratedData;
        /// <summary>
        /// Shared with the dialogs: GenerateReportData and Options must be done on it before either
        /// dialog opens.
        /// </summary>
        private ReportEngine _ReportEngine;
        private ViewManager _ViewManager;

        #endregion

        #region Initialization methods

        /// <summary>
        /// Class Initializer
        /// </summary>
        public MigrationSummaryForm(Dictionary<string, MigrationReportEngine.MigrationReportID> unmigratedData, ReportEngine reportEngine, ViewManager viewManager)
        {
            InitializeComponent();
            // Button images are set here rather than in the designer; Export's comes from this
            // project's resources, the others from the shared ones.
            _ViewMigrationDetailsButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.map_go;
            _CloseButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _ReportButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.report;
            _ExportButton.Image = Resources.Export;

            _UnmigratedData = unmigratedData;

            // Fill the list with unmigrated things
            if (_UnmigratedData.Count == 0)
            {
                // The placeholder text is not a dictionary key; Report is disabled, and both
                // handlers return early on an empty dictionary so it is never looked up.
                _ListBox.Items.Add("All data migrated successfully");
                _ReportButton.Enabled = false;
            }
            else
            {
                // Binding to the key list makes each selected item the key string used for
                // lookups, in the dictionary's enumeration order.
                _ListBox.DataSource = _UnmigratedData.Keys.ToList();
            }

            _ReportEngine = reportEngine;
            _ViewManager = viewManager;

        }

        #endregion

        #region Control Events

        /// <summary>
        /// Request the migration details form
        /// </summary>
        private void _ViewMigrationDetailsButton_Click(object sender, EventArgs e)
        {
            try
            {
                OnMigrationDetailsFormRequested(EventArgs.Empty);
                // If a subscriber throws, Close is skipped and the error is shown with the form
                // still open.
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ExportButton_Click(object sender, EventArgs e)
        {
            try
            {

                if (_ListBox.SelectedItem == null)
                {
                    return;
                }

                // When the dictionary is empty only the placeholder can be selected, and looking
                // it up would throw KeyNotFoundException.
                if (_UnmigratedData.Count == 0)
                {
                    return;
                }
                // The enum value's ToString gives its name, which serves as the report ID string.
                var reportID = _UnmigratedData[_ListBox.SelectedItem.ToString()].ToString();

                // Must run first because it fills the ReportDataTable that the export form reads;
                // false means there is nothing to show.
                var success = _ReportEngine.GenerateReportData(reportID, null);

                // No data, don't do anything
                if (!success)
                {
                    MessageBox.Show(this, "No migration data available for this layer/data type.", "Migration Report", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // First throws if no report info has this ID; the catch below shows that error.
                var reportInfo = _ReportEngine.ReportInfoList.Where(i => i.ID == reportID).First();
                _ReportEngine.Options = new ReportEngineOptions
                {
                    ReportID = reportID,
                    Header = reportInfo.Title,
                };

                // The finally block resets the cursor on every path, including the early returns
                // above.
                Cursor = Cursors.WaitCursor;
                using (var exportForm = new ExportDataTableToTextForm(_ReportEngine.ReportDataTable, reportID))
                {
                    exportForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Selection changed
        /// </summary>
        private void _ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (_ListBox.SelectedItem == null)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Show the report for the specified unmigrated data
        /// </summary>
        private void _ReportButton_Click(object sender, EventArgs e)
        {
            try
            {

                if (_ListBox.SelectedItem == null)
                {
                    return;
                }

                if (_UnmigratedData.Count == 0)
                {
                    return;
                }
                // Same lookup as Export; this handler also runs on a list double-click, so the
                // same guards apply there.
                var reportID = _UnmigratedData[_ListBox.SelectedItem.ToString()].ToString();

                var success = _ReportEngine.GenerateReportData(reportID, null);

                // No data, don't do anything
                if (!success)
                {
                    MessageBox.Show(this, "No migration data available for this layer/data type.", "Migration Report", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                var reportInfo = _ReportEngine.ReportInfoList.Where(i => i.ID == reportID).First();
                _ReportEngine.Options = new ReportEngineOptions
                {
                    ReportID = reportID,
                    Header = reportInfo.Title,
                };

                Cursor = Cursors.WaitCursor;
                // The viewer takes the engine itself and reads the Options just assigned, so they
                // must be set before it is created.
                using (var rptForm = new ReportEngineReportViewerForm(_ReportEngine))
                {
                    rptForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
