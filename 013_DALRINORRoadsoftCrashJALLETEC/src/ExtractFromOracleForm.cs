/*
 * A modal dialog that gathers a date range and a password, exposing the chosen dates as date-only
 * values for the caller to read after it closes. The constructor seeds From with the last update
 * date and caps To at today. The Extract click checks the range first, then the password, and sets
 * DialogResult to OK only when both pass.
 */
using DALRINOR.Common.Utils;
using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;

namespace DALRINOR.Roadsoft.Crash.JALLETEC
{
	public partial class ExtractFromOracleForm : RSLDCBaseForm
	{
		public DateTime SelectedFromDate => _FromDTP.Value.Date;
		public DateTime SelectedToDate => _ToDTP.Value.Date;
		/// <summary>
		/// Matched against the trimmed entry ignoring case, so " Abc " is accepted for "abc".
		/// </summary>
		private readonly string _ExtractPassword;

		public ExtractFromOracleForm(string extractPassword, DateTime lastUpdateDate)
		{
			InitializeComponent();

			_OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;

			_ExtractPassword = extractPassword;
			_FromDTP.Value = lastUpdateDate;
			_ToDTP.Value = DateTime.Today;
			_ToDTP.MaxDate = DateTime.Today;
		}

		private void Form_Shown(object sender, EventArgs e)
		{
			_PasswordTextBox.Focus();
		}

		private void _OKButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Compares dates only: the From picker can hold a time from
				// lastUpdateDate while To holds midnight today.
				if(SelectedFromDate > SelectedToDate)
				{
					MessageBox.Show(this, "Invalid date range specified.", "Extract Crash Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				var password = _PasswordTextBox.Text.Trim();
				if(password.Length == 0)
				{
					MessageBox.Show(this, "Enter the BRILALIN Extract/Process Password to continue.", "Enter BRILALIN Extract/Process Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_PasswordTextBox.Focus();
					// Clearing after a failed attempt makes the next entry start empty.
					_PasswordTextBox.Clear();
					return;
				}
				else if(!password.Equals(_ExtractPassword, StringComparison.OrdinalIgnoreCase))
				{
					MessageBox.Show(this, "Incorrect BRILALIN Extract/Process Password entered.", "Enter BRILALIN Extract/Process Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					_PasswordTextBox.Focus();
					_PasswordTextBox.Clear();
					return;
				}

				DialogResult = DialogResult.OK;
				Close();
			}
			catch(Exception ex)
			{
				// Any exception is shown here and the dialog stays open without a result.
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PasswordTextBox_Enter(object sender, EventArgs e)
		{
			// Selecting everything lets a fresh entry overwrite earlier text.
			_PasswordTextBox.SelectAll();
		}
	}
}
