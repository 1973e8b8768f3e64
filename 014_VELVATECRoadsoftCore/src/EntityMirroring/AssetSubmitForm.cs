/*
 * Lets the user pick asset records from a read-only grid and send the chosen ones, one at a time,
 * to a remote service through the given client. The constructor builds grid columns from the view
 * model's browsable properties and binds its data. On first show, default rows are selected and
 * the saved-filter list is loaded. Choosing a filter rebinds the grid to the records whose IDs the
 * filter builder returns, and a rebinding clears the selection. Submitting confirms, stamps,
 * converts and sends each selected model with per-item retry, ignore or abort, then reports the
 * outcome and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public sealed partial class AssetSubmitForm<TAssetModel, TServiceModel> : RSLDCBaseForm
        where TAssetModel : class, IAssetModel
    {
        /// <summary>
        /// Supplies the current view, map layer, filter builder and framework version info used for
        /// filtering and for stamping submitted models.
        /// </summary>
        private readonly EntityMirrorRoadsoftModuleManager _ModuleManager;
        private readonly IAssetSubmissionVM<TAssetModel> _SubmissionVM;
        /// <summary>
        /// Opened at the start of a run in SubmitAssets and closed and disposed at its end, so
        /// every send happens between those calls.
        /// </summary>
        private readonly IAssetClient<TServiceModel> _FileTransferClient;
        /// <summary>
        /// Turns each stamped asset model into the object the client sends.
        /// </summary>
        private readonly Func<TAssetModel, TServiceModel> _AssetToServiceModelConversion;

        /// <summary>
        /// Saved filters last loaded by PopulateCombobox; combo item i maps to row i - 1 of its
        /// table, because item 0 is "No Filter".
        /// </summary>
        private DataView _SavedFilters;
        /// <summary>
        /// Current filter choice; an empty name together with ID -1 means no filter.
        /// </summary>
        private string _FilterName;
        private short _FilterID;

        private readonly string _AssetName;

        public AssetSubmitForm(EntityMirrorRoadsoftModuleManager moduleManager,
            IAssetSubmissionVM<TAssetModel> submissionVM,
            IAssetClient<TServiceModel> fileTransferClient,
            Func<TAssetModel, TServiceModel> assetToServiceModelConversion)
        {
            _ModuleManager = moduleManager;
            _SubmissionVM = submissionVM;
            _FileTransferClient = fileTransferClient;
            _AssetToServiceModelConversion = assetToServiceModelConversion;

            // Display name of the asset type, used in every caption and message and pluralized
            // where a count above one is shown.
            _AssetName = typeof(TAssetModel).DisplayName();

            InitializeComponent();
            CenterToParent();
            Text = submissionVM.Title;

            // Without a column list the grid keeps its default column generation from the bound
            // objects.
            if (submissionVM.Columns != null)
            {
                _AssetDataGrid.AutoGenerateColumns = false;
                // Only browsable properties become columns; each binds by property name and shows
                // the display name as header and tooltip.
                foreach (PropertyInfo column in submissionVM.Columns.Where(c => c.IsBrowsable()))
                {
                    _AssetDataGrid.Columns.Add(new DataGridViewTextBoxColumn
                    {
                        HeaderText = column.DisplayName(),
                        ToolTipText = column.DisplayName(),
                        DataPropertyName = column.Name,
                        ReadOnly = true
                    });
                }
            }
            _AssetDataGrid.DataSource = submissionVM.DataSource;

            // Any rebinding, such as a filter change in PopulateDataGrid, clears any selection
            // left after binding, so a submission covers only rows the user picks afterwards, then
            // refreshes the label.
            _AssetDataGrid.DataSourceChanged += (sender, args) =>
            {
                foreach (DataGridViewRow row in _AssetDataGrid.Rows)
                {
                    row.Selected = false;
                }
                UpdateText();
            };
            _AssetDataGrid.SelectionChanged += (sender, args) => { UpdateText(); };

            // Runs once the form is visible, after the grid has created its rows from the bound
            // data.
            Shown += (sender, args) =>
            {
                // Select all rows that already have their records
                // marked as selected, in most cases this is a no-op
                foreach (DataGridViewRow row in _AssetDataGrid.Rows)
                {
                    // Assumes every bound item is a TAssetModel; any other item type makes this
                    // cast throw.
                    if (submissionVM.IsRowSelectedByDefault((TAssetModel)row.DataBoundItem))
                    {
                        row.Selected = true;
                    }
                }
                UpdateText();

                // Keep this windows on top of the the main form.
                BringToFront();

                // PopulateCombobox rebuilds the items; selecting index 0, "No Filter", runs the
                // selection handler when the index changes, which binds the unfiltered data.
                PopulateCombobox();
                _SavedFiltersComboBox.SelectedIndex = 0;
            };
        }



        /// <summary>
        /// Returns Success only when every send answers "Success" with no failure dialog shown,
        /// Cancel when the user declines the confirmation, and Failure otherwise. responseMessage
        /// ends as the last server reply, or a fixed note when none was received.
        /// </summary>
        private SubmissionStatusResult SubmitAssets(IEnumerable<TAssetModel> selectedAssets, out string responseMessage)
        {
            Trace.WriteLine("SendStreamCrossingSurvey: Setting up WCF client");

            var surveyWarnings = string.Empty;
            responseMessage = "The server has not been contacted yet.";
            var returnValue = SubmissionStatusResult.Success;
            var selectedSurveys = selectedAssets.ToList();
            var surveyCount = selectedSurveys.Count;
            var surveyTextPlural = _AssetName;
            // Example: submitting 3 records uses the pluralized asset name, while a single record
            // keeps the singular.
            if (surveyCount > 1) surveyTextPlural = new System.Data.Entity.Infrastructure.Pluralization.EnglishPluralizationService().Pluralize(_AssetName);
            var confirmText = string.Format("Please confirm that you wish to submit {0} {1} to {2}.{3}{4}", surveyCount, surveyTextPlural, _SubmissionVM.SubmissionDestinationName,
                Environment.NewLine, Environment.NewLine);

            // Any answer other than OK returns Cancel before the client is opened.
            if (MessageBox.Show(ParentForm, confirmText + _SubmissionVM.ConfirmNote + surveyWarnings, "Confirm " + _AssetName + " Submission", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                responseMessage = "There is no message; Submission was cancelled by the user.";
                return SubmissionStatusResult.Cancel;
            }

            try
            {
                _FileTransferClient.Open();

                using (var progressHelper = new ProgressHelper("Submitting " + _AssetName, ParentForm))
                {
                    var surveyCounter = 1;
                    var shouldAbort = false;

                    foreach (var assetModel in selectedSurveys)
                    {
                        progressHelper.SetMainStatus(string.Format("Submitting {0}: {1} of {2}...", surveyTextPlural, surveyCounter, surveyCount));

                        // The model is changed in place with the current jurisdiction and map
                        // version before conversion, so the grid's objects keep these values
                        // afterwards.
                        assetModel.County = _ModuleManager.ViewManager.CurrentFrameworkVersionInfo.JurisdictionName;
                        // short.Parse throws for a non-numeric map version or one above 32767; the
                        // catch below turns that into Failure.
                        assetModel.FWVersion = short.Parse(_ModuleManager.ViewManager.CurrentFrameworkVersionInfo.MapVersion);

                        var crossingSurveyModel = _AssetToServiceModelConversion.Invoke(assetModel);
                        responseMessage = _FileTransferClient.SendServiceModel(crossingSurveyModel);

                        // Loops while the reply is not "Success", compared case-insensitively.
                        // Retry resends the same converted model, Ignore leaves this record unsent
                        // and moves on, Abort ends the loop and then the whole run. Once this
                        // dialog has been shown the result stays Failure even if a later retry
                        // succeeds.
                        while (!responseMessage.Equals("Success", StringComparison.OrdinalIgnoreCase)
                               && !shouldAbort)
                        {
                            var surveyInformation = "The following " + _AssetName + " has not been submitted:\n" +
                                  assetModel.GetType().GetProperties().Aggregate("", (current, property) => current + string.Format("\n{0}: {1}", property.DisplayName(), property.GetValue(assetModel)));
                            // On the last record the prompt asks only about retrying, since no
                            // later record is left to continue with.
                            surveyInformation += "\n" + (surveyCount != surveyCounter ? "Press abort to quit or press ignore to continue submitting subsequent surveys." : "Retry? There are no additional surveys to submit.");
                            var dialogResult = MessageBox.Show(ParentForm, surveyInformation, _AssetName + " Submission Failed", MessageBoxButtons.AbortRetryIgnore);
                            returnValue = SubmissionStatusResult.Failure;
                            if (dialogResult == DialogResult.Abort)
                            {
                                shouldAbort = true;
                            }
                            if (dialogResult == DialogResult.Ignore)
                            {
                                break;
                            }
                            if (dialogResult == DialogResult.Retry)
                            {
                                responseMessage = _FileTransferClient.SendServiceModel(crossingSurveyModel);
                            }
                        }

                        // Abort skips the remaining records, but the client is still closed below.
                        if (shouldAbort) break;
                        surveyCounter++;
                    }

                    _FileTransferClient.Close();
                    progressHelper.HideMainProgress();
                }

                _FileTransferClient.Dispose();
            }
            catch (Exception e)
            {
                // Any exception from opening, converting, parsing or sending ends the run as
                // Failure and is shown to the user.
                returnValue = SubmissionStatusResult.Failure;
                CommonUtils.DisplayException(e, ParentForm);
            }
            return returnValue;
        }


        private void _SubmitButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Collects the records behind the highlighted rows; with a filter active these
                // come from the filtered list.
                var selectedSurveys = _AssetDataGrid.SelectedRows.Cast<DataGridViewRow>()
                    .Select(selectedRow => (TAssetModel)selectedRow.DataBoundItem)
                    .ToList();

                // With nothing selected, shows a hint and returns, leaving the form open.
                if (selectedSurveys.IsEmpty())
                {
                    MessageBox.Show(this, "Choose at least one " + _AssetName + " to submit.", "Choose " + _AssetName + "(s)", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string message;
                if (!selectedSurveys.IsEmpty())
                {
                    var submissionStatus = SubmitAssets(selectedSurveys, out var recentResponse);
                    // Turns the status into one summary; for Failure it quotes the last server
                    // reply, for example the not-contacted note when the client failed to open.
                    switch (submissionStatus)
                    {
                        case SubmissionStatusResult.Success:
                            message = _AssetName + " have been submitted successfully.";
                            break;
                        case SubmissionStatusResult.Failure:
                            message = string.Format("{0} submission process has ended. But it looks like it may be incomplete." + Environment.NewLine + Environment.NewLine + "The server most recently responded with:" + Environment.NewLine + "{1}", _AssetName, recentResponse);
                            break;
                        case SubmissionStatusResult.Cancel:
                            message = _AssetName + " submission was cancelled by the user.";
                            break;
                        default:
                            message = "Return value of submission was none of Success, Fail or Cancel. And this should never happen.";
                            break;
                    }
                }
                else
                {
                    message = "No " + new System.Data.Entity.Infrastructure.Pluralization.EnglishPluralizationService().Pluralize(_AssetName) + " available to submit.";
                }

                MessageBox.Show(ParentForm, message, _AssetName + " Submission", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The form reports OK after any completed attempt, including Failure and Cancel;
                // only an exception here yields Cancel.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                DialogResult = DialogResult.Cancel;
                CommonUtils.DisplayException(exception, ParentForm);
            }
            // Closes the form on every path except the empty-selection return above.
            Close();
        }

        private void _SelectAllButton_Click(object sender, EventArgs e)
        {
            // Toggles: when every visible cell is already selected, each row is deselected;
            // otherwise all are selected. UpdateText uses the same test for the button caption.
            if (_AssetDataGrid.AreAllCellsSelected(false))
            {
                foreach (DataGridViewRow row in _AssetDataGrid.Rows)
                {
                    row.Selected = false;
                }
            }
            else
            {
                _AssetDataGrid.SelectAll();
            }

            UpdateText();
        }

        private void _FilterBuilderHyperLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string filterName;
                // The filter builder works on the module's map layer, so the layer is loaded into
                // the current view first when absent, unless the database lacks it.
                if (!_ModuleManager.ViewManager.CurrentView.MapLayers.Contains(_ModuleManager.RSLayerType))
                {
                    if (!SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, _ModuleManager.RSLayerType.GetTatukLayerNameForLayer()))
                    {
                        MessageBox.Show(this, "Layer does not exist in the database.", "Layer Does Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    var currentView = _ModuleManager.ViewManager.CurrentView;
                    View.LoadBuiltInLayer(ref currentView, _ModuleManager.RSLayerType);
                }


                // When the builder returns false, the saved-filter list is still reloaded and the
                // selection is left to PopulateCombobox.
                if (!Filter.FilterBuilderForm.GetFilterIDAndName(_ModuleManager.MapLayer, out var filterIndex, out filterName))
                {
                    PopulateCombobox();
                    return;
                }
                _SavedFiltersComboBox.Items.Clear();
                PopulateCombobox();

                // Selects the chosen filter by its exact text; if no item matches, FindStringExact
                // gives -1, which clears the selection, and the change handler then shows
                // unfiltered data.
                if (!string.IsNullOrEmpty(filterName))
                {
                    _SavedFiltersComboBox.SelectedIndex = _SavedFiltersComboBox.FindStringExact(filterName);
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }

        private void _SavedFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 is "No Filter" and -1 is no item; both clear the filter. Example:
                // picking item 3 reads the ID from row 2 of the saved-filter table.
                if (_SavedFiltersComboBox.SelectedIndex > 0)
                {
                    _FilterName = _SavedFiltersComboBox.SelectedItem.ToString();
                    _FilterID = _SavedFilters.Table.Rows[_SavedFiltersComboBox.SelectedIndex - 1].Field<short>("ID");
                }
                else
                {
                    _FilterName = string.Empty;
                    _FilterID = -1;
                }

                PopulateDataGrid(_FilterName, _FilterID);
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }


        private void UpdateText()
        {
            // The caption names the action the toggle button will take next.
            _SelectAllButton.Text = _AssetDataGrid.AreAllCellsSelected(false)
                ? "Deselect All"
                : "Select All";

            // Example: 2 of 5 rows selected gives "2 selected of 5" followed by the pluralized
            // name; with 0 or 1 rows the name stays singular.
            var surveyTextPlural = _AssetName;
            if (_AssetDataGrid.Rows.Count > 1) surveyTextPlural = new System.Data.Entity.Infrastructure.Pluralization.EnglishPluralizationService().Pluralize(_AssetName);
            _SelectedCountLabel.Text =
                string.Format("{0} selected of {1} {2}", _AssetDataGrid.SelectedRows.Count, _AssetDataGrid.Rows.Count, surveyTextPlural);
        }

        private void PopulateCombobox()
        {
            try
            {
                // On failure the error is shown and _SavedFilters keeps its earlier value; a null
                // value adds nothing beyond "No Filter".
                _SavedFilters = _ModuleManager.FilterBuilder.GetSavedFilterList();
            }
            catch (Exception e)
            {
                CommonUtils.DisplayException(e, this);
            }

            _SavedFiltersComboBox.Items.Clear();
            _SavedFiltersComboBox.Items.Add("No Filter");
            foreach (DataRowView item in _SavedFilters?.Cast<DataRowView>() ?? Enumerable.Empty<DataRowView>())
            {
                // Each saved filter appears under its ComboDesc text, after "No Filter".
                _SavedFiltersComboBox.Items.Add(item.Row["ComboDesc"].ToString());
            }

            // in case the _SavedFiltersComboBox is currently blank, set it
            if (!_SavedFiltersComboBox.Items.Contains(_SavedFiltersComboBox.SelectedIndex)) _SavedFiltersComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the grid either to all records from the view model or, for a saved filter, to
        /// those whose AssetID appears in the ID column the filter builder returns. Controls are
        /// disabled during the load so no other filter or submit starts meanwhile.
        /// </summary>
        private void PopulateDataGrid(string filterName, short filterIndex)
        {
            //first set the wait cursor since it might take awhile to get the list of records with the filter
            Cursor.Current = Cursors.WaitCursor;
            ToggleControls(false);
            // An empty name and ID -1 both mean no filter, as set by the selection handler.
            if (!filterName.Equals(string.Empty) && filterIndex != -1)
            {
                // Without a module manager the grid keeps its current data.
                if (_ModuleManager != null)
                {
                    _ModuleManager.FilterBuilder.Load(filterIndex);
                    var filteredRecords = _ModuleManager.FilterBuilder.RetrieveRecords();
                    // The cast requires the ID column to hold int values.
                    var ids = filteredRecords.Rows.Cast<DataRow>().Select(dtRow => (int) dtRow["ID"]).ToList();
                    // A new list is bound, so each later filter starts again from the full data in
                    // _SubmissionVM.DataSource.
                    _AssetDataGrid.DataSource =
                        _SubmissionVM.DataSource.Where(asset => ids.Contains(asset.AssetID)).ToList();
                }
            }
            else
            {
                _AssetDataGrid.DataSource = _SubmissionVM.DataSource;
            }
            ToggleControls(true);
            //return cursor now that data is done loading
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Enables or disables the grid, both buttons, the filter list and the link together.
        /// </summary>
        private void ToggleControls(bool enabled)
        {
            _AssetDataGrid.Enabled = enabled;
            _SubmitButton.Enabled = enabled;
            _SavedFiltersComboBox.Enabled = enabled;
            _FilterBuilderHyperLink.Enabled = enabled;
            _SelectAllButton.Enabled = enabled;
        }
    }
}
