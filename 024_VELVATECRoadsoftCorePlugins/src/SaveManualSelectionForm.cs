/*
 * Shows a modal dialog that saves the current map selection as a named filter for the signed-in
 * user. On load, the name list is filled with that user's saved filters and the group list with
 * the saved groups. On Save, the trimmed name is checked, and a stored procedure looks up any
 * existing filter with that name, layer type and user. If one exists, the user is asked before it
 * is overwritten. The save then runs inside a LongProcessRunnerForm, and the dialog closes with OK
 * once it returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DALRINOR.Common.DB.Extensions.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.Plugins.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Plugins
{
	public class SaveManualSelectionForm : RSLDCBaseForm
	{
		/// <summary>
		/// The constructor is private, so this is the only way to get the dialog; it is shown
		/// modally and disposed when it closes.
		/// </summary>
		public static void SaveManualSelection(Filter.FilterBuilder filterBuilder)
		{
			using (var ts = new SaveManualSelectionForm(filterBuilder))
				ts.ShowDialog();
		}

		private SaveManualSelectionForm(Filter.FilterBuilder filterBuilder)
		{
			this.InitializeComponent();
			this._CancelButton.Image = Shared.Properties.Resources.cancel;
			this._SaveButton.Image = Shared.Properties.Resources.disk;
			_FilterBuilder = filterBuilder;
		}

		#region fields

		private Filter.FilterBuilder _FilterBuilder;

		#endregion fields

		#region methods

		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				var dv = _FilterBuilder.GetSavedFilterList();
				// Limits the name list to the current user's own filters; a user ID of 7 gives the
				// filter expression "UserID=7".
				dv.RowFilter = "UserID=" + CoreUtils.GlobalUserInfo.ID;
				_NameComboBox.DisplayMember = "ComboDesc";
				_NameComboBox.DataSource = dv;
				// Binding a DataSource selects its first row, so the text is cleared to keep an
				// existing filter name from being preselected.
				_NameComboBox.Text = string.Empty;
				_GroupComboBox.DataSource = _FilterBuilder.GetSavedFilterGroupList();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
				// If loading fails, the name, shared and save controls are disabled, so the dialog
				// can only be cancelled.
				_NameComboBox.Enabled = false;
				_SharedCheckBox.Enabled = false;
				_SaveButton.Enabled = false;
			}
		}

		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				string filterName = _NameComboBox.Text.Trim();
				if (string.IsNullOrEmpty(filterName))
				{
					MessageBox.Show(this, "Filter Name cannot be empty.", "Save Selection as Filter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				//Check to see if a record with the same name already exists
				short saveAsID = 0;
				// use the System.Collections.Generic so as not to conflict with
				// DALRINOR.Common.DB.PCL
				List<IDbDataParameter> parms = new List<IDbDataParameter>();
				SqlParameter param = new SqlParameter("@id", SqlDbType.SmallInt);
				param.Direction = ParameterDirection.Output;
				parms.Add(param);

				// The output parameter receives the ID of a filter matching this name, layer type
				// and user; the same ID is passed to the save later.
				DALUtils.Procs.ExecuteNonQueryWithOutput(CoreUtils.GlobalUserInfo.ConnectionInfo, 
					"dbo.Filter_GetID",
					parms,
					new object[]{               
							"@filterName", filterName,
							"@LayerType", (short)((RSMapLayer)_FilterBuilder.MapLayer).RSLayerType,
							"@UserID", CoreUtils.GlobalUserInfo.ID
						});

				saveAsID = (short)param.Value;

				// A positive ID means the name is already taken; Cancel stops before anything is
				// written.
				if (saveAsID > 0)
				{
					if (MessageBox.Show(this, "There is a Filter in the database with the same Name.  Click OK to Overwrite.", "Overwrite Filter", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.Cancel)
						return;
				}

				bool allGood = false;
				using (LongProcessRunnerForm lprf = new LongProcessRunnerForm(() =>
				{
					string group = string.Empty;
					bool shared = false;

					// The work delegate is handed to LongProcessRunnerForm and may run off the UI
					// thread, so the group text and shared flag are read through DoOnUIThread.
					this.DoOnUIThread(() =>
					{
						group = _GroupComboBox.Text.Trim().ToSafeString();
						shared = _SharedCheckBox.Checked;
					}, true);

					_FilterBuilder.SaveMapSelectionAsFilter(filterName, group, shared, saveAsID);
					allGood = true;
				}, "Saving filter..."))
				{
					this.Cursor = Cursors.WaitCursor;
					lprf.ShowDialog(this);
					this.Cursor = Cursors.Default;
				};

				// allGood is set only after SaveMapSelectionAsFilter returns, so the dialog stays
				// open if the save did not finish.
				if (allGood)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion methods

		#region Winforms crap

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._LabelName = new System.Windows.Forms.Label();
			this._NameComboBox = new System.Windows.Forms.ComboBox();
			this._SharedCheckBox = new System.Windows.Forms.CheckBox();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._SaveButton = new System.Windows.Forms.Button();
			this._LabelGroup = new System.Windows.Forms.Label();
			this._GroupComboBox = new System.Windows.Forms.ComboBox();
			this._TableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.AutoSize = true;
			this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._LabelName, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._NameComboBox, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._SharedCheckBox, 0, 4);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 5);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 2, 6);
			this._TableLayoutPanel.Controls.Add(this._SaveButton, 1, 6);
			this._TableLayoutPanel.Controls.Add(this._LabelGroup, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._GroupComboBox, 0, 3);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 7;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._TableLayoutPanel.Size = new System.Drawing.Size(443, 519);
			this._TableLayoutPanel.TabIndex = 1;
			// 
			// _LabelName
			// 
			this._LabelName.AutoSize = true;
			this._LabelName.Location = new System.Drawing.Point(3, 0);
			this._LabelName.Name = "_LabelName";
			this._LabelName.Size = new System.Drawing.Size(38, 13);
			this._LabelName.TabIndex = 0;
			this._LabelName.Text = "Name:";
			// 
			// _NameComboBox
			// 
			this._NameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this._NameComboBox, 3);
			this._NameComboBox.FormattingEnabled = true;
			this._NameComboBox.Location = new System.Drawing.Point(3, 16);
			this._NameComboBox.MaxLength = 50;
			this._NameComboBox.Name = "_NameComboBox";
			this._NameComboBox.Size = new System.Drawing.Size(437, 21);
			this._NameComboBox.TabIndex = 2;
			// 
			// _SharedCheckBox
			// 
			this._SharedCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SharedCheckBox.AutoSize = true;
			this._SharedCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._TableLayoutPanel.SetColumnSpan(this._SharedCheckBox, 3);
			this._SharedCheckBox.Location = new System.Drawing.Point(303, 83);
			this._SharedCheckBox.Name = "_SharedCheckBox";
			this._SharedCheckBox.Size = new System.Drawing.Size(137, 17);
			this._SharedCheckBox.TabIndex = 4;
			this._SharedCheckBox.Text = "Shared with other users";
			this._SharedCheckBox.UseVisualStyleBackColor = true;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 3);
			this._DividerPanel.Location = new System.Drawing.Point(3, 106);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(437, 4);
			this._DividerPanel.TabIndex = 5;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(370, 302);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
			this._CancelButton.Size = new System.Drawing.Size(70, 27);
			this._CancelButton.TabIndex = 7;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _SaveButton
			// 
			this._SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._SaveButton.AutoSize = true;
			this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SaveButton.Location = new System.Drawing.Point(302, 302);
			this._SaveButton.Name = "_SaveButton";
			this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
			this._SaveButton.Size = new System.Drawing.Size(62, 27);
			this._SaveButton.TabIndex = 6;
			this._SaveButton.Text = "Save";
			this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SaveButton.UseVisualStyleBackColor = true;
			this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
			// 
			// _LabelGroup
			// 
			this._LabelGroup.AutoSize = true;
			this._LabelGroup.Location = new System.Drawing.Point(3, 40);
			this._LabelGroup.Name = "_LabelGroup";
			this._LabelGroup.Size = new System.Drawing.Size(85, 13);
			this._LabelGroup.TabIndex = 8;
			this._LabelGroup.Text = "Group (optional):";
			// 
			// _GroupComboBox
			// 
			this._GroupComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this._GroupComboBox, 2);
			this._GroupComboBox.FormattingEnabled = true;
			this._GroupComboBox.Location = new System.Drawing.Point(3, 56);
			this._GroupComboBox.Name = "_GroupComboBox";
			this._GroupComboBox.Size = new System.Drawing.Size(361, 21);
			this._GroupComboBox.TabIndex = 9;
			// 
			// SaveManualSelectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this._CancelButton;
			this.ClientSize = new System.Drawing.Size(443, 519);
			this.Controls.Add(this._TableLayoutPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = Resources.Apply_Filter_icon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveManualSelectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Selection as Filter";
			this.Load += new System.EventHandler(this.Form_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label _LabelName;
		private System.Windows.Forms.ComboBox _NameComboBox;
		private System.Windows.Forms.CheckBox _SharedCheckBox;
		private System.Windows.Forms.Panel _DividerPanel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Button _SaveButton;
		private System.Windows.Forms.Label _LabelGroup;
		private System.Windows.Forms.ComboBox _GroupComboBox;
		
		#endregion Winforms crap
	}
}
