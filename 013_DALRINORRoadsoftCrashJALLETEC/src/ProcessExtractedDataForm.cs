/*
 * Collects a date range and the MSP extract/process password before previously extracted crash
 * data is processed. The constructor fills the date pickers and, for a repeat visit, the password;
 * once the dialog is shown it counts the rows in dbo.CRASH_MSP_DATA and shows that count on the
 * status label. Clicking Process checks the date range and the password, and closes with
 * DialogResult.OK only when both pass. Callers then read SelectedFromDate and SelectedToDate.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace DALRINOR.Roadsoft.Crash.JALLETEC
{
    public partial class ProcessExtractedDataForm : RSLDCBaseForm
    {
        private string _ExtractPassword;

        public DateTime SelectedFromDate => _FromDTP.Value.Date;
        public DateTime SelectedToDate => _ToDTP.Value.Date;

        public ProcessExtractedDataForm(string extractPassword, DateTime lastUpdateDate, DateTime fromDate, DateTime toDate)
        {
            InitializeComponent();

            _OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

            _ExtractPassword = extractPassword;
            _FromDTP.Value = lastUpdateDate;
            _ToDTP.Value = DateTime.Today;
            // A fromDate in year 1900 means there is no earlier selection, so the pickers keep
            // lastUpdateDate through today and the password box stays empty. Any other year
            // restores the earlier password and dates.
            if (fromDate.Year != 1900)
            {
                _PasswordTextBox.Text = extractPassword;
                _FromDTP.Value = fromDate;
                _ToDTP.Value = toDate;
            }

            // Stops the user from picking a To date later than today.
            _ToDTP.MaxDate = DateTime.Today;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            _PasswordTextBox.Focus();

            try
            {
                // The label is cleared first, so it stays blank when the count is zero or the
                // query throws.
                _RecordsToProcessLabel.Text = string.Empty;
                int recordCount = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT COUNT(*) FROM dbo.CRASH_MSP_DATA", null).ToValueOrDefault<int>();
                if (recordCount > 0)
                    _RecordsToProcessLabel.Text = string.Format("{0} records to be processed...", recordCount);
            }
            catch (Exception e2)
            {
                // The exception is only traced, so a failed count never stops the dialog from
                // being used.
                Trace.WriteLine("Swallowed exception (" + e2.GetType().Name + ") updating records processed label: " + e2.ToHumanReadableString(), nameof(ProcessExtractedDataForm));
            }
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Compares only the Date part, as callers read it through SelectedFromDate and
                // SelectedToDate.
                if (SelectedFromDate > SelectedToDate)
                {
                    MessageBox.Show(this, "Invalid date range specified.", "Extract Crash Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // The text is trimmed, so input made only of spaces counts as empty.
                    var userPassword = _PasswordTextBox.Text.Trim();
                    if (userPassword.Length == 0)
                    {
                        MessageBox.Show(this, "Enter the MSP Extract/Process Password to continue.", "Enter MSP Extract/Process Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _PasswordTextBox.Focus();
                        _PasswordTextBox.Clear();
                    }
                    else if (!userPassword.Equals(_ExtractPassword, StringComparison.OrdinalIgnoreCase))
                    {
                        MessageBox.Show(this, "Incorrect MSP Extract/Process Password entered.", "Enter MSP Extract/Process Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _PasswordTextBox.Focus();
                        _PasswordTextBox.Clear();
                    }
                    else
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _PasswordTextBox_Enter(object sender, EventArgs e)
        {
            // Selecting all the text lets typing replace a restored password.
            _PasswordTextBox.SelectAll();
        }
    }
}
