using System;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// This form collects the historical date and filter used to show the rating history map
    /// </summary>
    public partial class RoadHistoryMapFilterForm : RSLDCBaseForm
    {
        protected RoadModuleManager _RoadModuleManager;
        private FilterBuilder _FilterBuilder;
        private Int16 _FilterID;
        private RoadModuleSettings _Settings;

        public const Int16 OLDEST_YEAR = 1900;
        public const String BAD_YEAR = "Year range must fall within 1900-current year.";
        public const String INVALID_YEAR = "Invalid Year";

        /// <summary>
        /// The settings object is kept by reference, so values written in Run go straight into the
        /// shared module settings before Save is called.
        /// </summary>
        internal RoadHistoryMapFilterForm(RoadModuleManager roadModuleManager, FilterBuilder filterBuilder, RoadModuleSettings settings)
        {
            InitializeComponent();

            _SelectFilterButton.Image = Resources.Apply_Filter;
            _Cancel.Image = Shared.Properties.Resources.cancel;
            _Run.Image = Resources.apply;

            // save references
            _RoadModuleManager = roadModuleManager;
            _FilterBuilder = filterBuilder;
            _Settings = settings;
        }

        private void RoadHistoryMapFilterForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Starts from today, so a stored date only replaces it when its year is after
                // 1900. An unset setting (DateTime.MinValue, year 1) or any year up to 1900 falls
                // back to the current date.
                _DatePicker.Value = DateTime.Now;
                if (_Settings.RoadHistoryMapFormSettings.HistoricalDate.Year > 1900)
                { _DatePicker.Value = _Settings.RoadHistoryMapFormSettings.HistoricalDate; }

                // see if the form recorded any settings
                if (_Settings.RoadHistoryMapFormSettings.FilterID > 0)
                {
                    _FilterID = _Settings.RoadHistoryMapFormSettings.FilterID;
                    _FilterNameTextBox.Text = _Settings.RoadHistoryMapFormSettings.FilterName;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Cancel (close) this form and return to the application
        /// </summary>
        /// <param name="sender">the form object this event belongs to</param>
        /// <param name="e">the event being dealt with...Button Click</param>
        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Process the input for the functional area
        /// </summary>
        /// <param name="sender">the form object this event belongs to</param>
        /// <param name="e">the event being dealt with...Button Click</param>
        private void _Run_Click(object sender, EventArgs e)
        {
            try
            {
                // Filters for the report are required
                if (_FilterID == 0)
                {
                    MessageBox.Show(this, "Filter must be selected", "No Filter selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Populate the filter definition, so that this is applied to the currently running report and not just the next one that is run. 
                _FilterBuilder.PopulateFilter_LegacySync();

                // The date, filter ID and name are saved only after the filter check passes. This
                // way a cancelled or rejected run never overwrites the previous choices.
                _Settings.RoadHistoryMapFormSettings.HistoricalDate = _DatePicker.Value;
                _Settings.RoadHistoryMapFormSettings.FilterID = _FilterID;
                _Settings.RoadHistoryMapFormSettings.FilterName = _FilterNameTextBox.Text;
                _Settings.Save();

                // The map form is shown modally and disposed when it closes. This dialog stays
                // open afterwards, so the user can run again with other choices.
                using (RoadHistoryMapForm frm = new RoadHistoryMapForm(_RoadModuleManager, _Settings, _FilterID, _FilterNameTextBox.Text))
                {
                    frm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Called when this form has closed
        /// </summary>
        /// <param name="sender">the form object this event belongs to</param>
        /// <param name="e">the event being dealt with...Form closed</param>
        private void RoadHistoryMapFilterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Show the Filter Selection form, and populate the filter ID from its result
        /// </summary>
        /// <param name="sender">the form object this event belongs to</param>
        /// <param name="e">the event being dealt with...Button Click</param>
        private void _SelectFilterButton_Click(object sender, EventArgs e)
        {
            try
            {
                Int16 tmpFilterID;
                String tmpFilterName;
                // The ID and name change only when the selection form returns true. Cancelling
                // that form keeps the earlier filter, including one restored from settings.
                if (FilterListForm.GetFilterIDAndName(_FilterBuilder, out tmpFilterID, out tmpFilterName))
                {
                    _FilterID = tmpFilterID;
                    _FilterNameTextBox.Text = tmpFilterName;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
