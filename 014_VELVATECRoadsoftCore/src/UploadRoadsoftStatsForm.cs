/*
 * Dialog that collects a name, an agency and an optional email, saves them to user settings, then
 * builds and uploads Roadsoft data statistics with SQL Server details added. The text boxes are
 * bound to the loaded UserSettings, so edits go straight into the object that OK saves. The
 * three-argument constructor marks a post-migration run, in which upload errors are traced instead
 * of shown and no success message appears.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core {
	public partial class UploadRoadsoftStatsForm : RSLDCBaseForm {
		/// <summary>
		/// Set only by the title-and-message constructor. It switches to the exception-swallowing
		/// upload and silences the error and success dialogs.
		/// </summary>
		bool _AfterMigration;
		UserSettings _UserSettings;
		FWVersionInfo _VersionInfo;

		public UploadRoadsoftStatsForm(FWVersionInfo versionInfo) {
			InitializeComponent();
			
			_OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			_UserSettings = UserSettings.Load();
			_VersionInfo = versionInfo;
		}

		public UploadRoadsoftStatsForm(FWVersionInfo versionInfo, string titleText, string messageText) : this(versionInfo) {
			this.Text = titleText;
			_MsgTextBox.Text = messageText;
			// Grows the dialog by 13 pixels for each line beyond four; a seven-line message adds
			// 39 pixels.
			int numLines = messageText.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).Length;
			if (numLines > 4) {
				this.Height = this.Height + (13 * (numLines - 4));
			}
			_AfterMigration = true;
		}

		#region Event Handlers
		private void Form_Load(object sender, EventArgs e) {
			try {
				// OnPropertyChanged pushes each keystroke into _UserSettings, so the save in the
				// OK handler sees the current text.
				_NameTextBox.DataBindings.Add("Text", _UserSettings, "UserName", false, DataSourceUpdateMode.OnPropertyChanged);
				_AgencyTextBox.DataBindings.Add("Text", _UserSettings, "UserAgency", false, DataSourceUpdateMode.OnPropertyChanged);
				_EmailAddressTextBox.DataBindings.Add("Text", _UserSettings, "EmailAddress", false, DataSourceUpdateMode.OnPropertyChanged);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _OKButton_Click(object sender, EventArgs e) {
			// Name and agency must be non-blank after trimming; email is not checked. A failed
			// check keeps the dialog open.
			if (_NameTextBox.Text.Trim().IsNullOrEmpty()) {
				MessageBox.Show(this, "Name is required.", "Upload Stats", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			else if (_AgencyTextBox.Text.Trim().IsNullOrEmpty()) {
				MessageBox.Show(this, "Agency/Company is required.", "Upload Stats", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			bool allGood = false;
			// The work runs inside a LongProcessRunnerForm shown modally. The delegate captures
			// allGood, which is read once ShowDialog returns.
			using (LongProcessRunnerForm frm = new LongProcessRunnerForm(delegate {
				try {
					_UserSettings.Save();
					RoadsoftDataStats rds = new RoadsoftDataStats(_VersionInfo, _UserSettings);

					// If the version lookup fails, the row still goes out with the Undetermined
					// description.
					SqlServerVersion sqlServerVersion = SqlServerVersion.Undetermined;
					try {
						sqlServerVersion = SMO.GetServerVersion(CoreUtils.GlobalUserInfo.ConnectionInfo);
					}
					catch (Exception ex) {
						System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
							") Determining SQL Server version: " + ex.ToHumanReadableString(), typeof(RoadsoftDataStats).Name);
					}
					DataRow dr = rds.StatsTable.NewRow();
					dr["Data"] = "SQL Server Version: " +
						DALRINOR.Common.PCL.PortableUtils.GetEnumDescription(sqlServerVersion).Replace("SQL ", String.Empty);
					rds.StatsTable.Rows.Add(dr);
					// SQL Server name
					dr = rds.StatsTable.NewRow();
					dr["Data"] = "SQL Server Name: " + CoreUtils.GlobalUserInfo.ConnectionInfo.Server;
					rds.StatsTable.Rows.Add(dr);

					if (_AfterMigration) {
						rds.Upload_SwallowExceptions();
					}
					else {
						rds.Upload();
					}
					allGood = true;
				}
				catch (Exception ex) {
					if (_AfterMigration) {
						System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
							") Uploading Roadsoft Data Stats: " + ex.ToHumanReadableString(), typeof(CoreDBUtils).Name);
					}
					else {
						CommonUtils.DisplayException(ex);
					}
				}
			}, "Uploading Roadsoft Data Statistics"
				)) {
				this.Cursor = Cursors.WaitCursor;
				frm.ShowDialog(this);
				this.Cursor = Cursors.Default;
			}
			// Any exception leaves allGood false, so no success message appears; the form closes
			// either way once validation has passed.
			if (!_AfterMigration & allGood) {
				MessageBox.Show(this, "Roadsoft Data Stats successfully uploaded.", "Upload Roadsoft Stats", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			this.Close();
		}
		#endregion
	}
}
