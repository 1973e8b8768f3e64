/*
 * Predicts an AADT (annual average daily traffic) for the station held by the StationDataManager
 * by multiplying a traffic count by a factor. The counts and their factors come into a grid from a
 * stored procedure. PopulateData fills the grid and shows the first row; each later row selection
 * runs LoadCalcValues again to show count, factor with weekday, and their product. "Use Predicted
 * AADT" saves the selected row's product as a StationAADT, reloads the station's latest AADT and
 * updates the station. The grid is read by column position: 1 is the date, 2 the count and 5 the
 * factor.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;

using System.Globalization;

namespace VELVATEC.Roadsoft.TrafficCount {
	/// <summary>
	/// Summary description for AADTCalcForm.
	/// </summary>
	public class AADTCalcForm : RSLDCBaseForm {
		private StationDataManager _StationDataManager;
		/// <summary>
		/// Factor of the row LoadCalcValues last showed; AADTgotAdded saves this value as the
		/// AADT's factor.
		/// </summary>
		private decimal _NumericFactor;

		// designer stuff
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _CountBox;
		private System.Windows.Forms.TextBox _FactorBox;
		private System.Windows.Forms.TextBox _AADTBox;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.Label lblFactor;
		private System.Windows.Forms.Label lblAadt;
		private System.Windows.Forms.Label lblEqual;
		private System.Windows.Forms.Label lblMult;
		private System.Windows.Forms.Button _Factor;
		private System.Windows.Forms.Button _Cancel;
		private System.Windows.Forms.Button _AADT;
		private System.Windows.Forms.Label lblSet;
		private System.Windows.Forms.DataGridView _ADTGridView;
		private System.Windows.Forms.TableLayoutPanel _CountLayoutPanel;
		private System.Windows.Forms.GroupBox _SelectionGroupBox;
		private System.Windows.Forms.FlowLayoutPanel _cmdFlowLayoutPanel;
		private System.Windows.Forms.TextBox _ActiveFactorSet;


		/// <summary>
		/// The manager must be set before PopulateData, which reads its CurrentStation.
		/// </summary>
		internal AADTCalcForm( StationDataManager stationDataManager ) {
			InitializeComponent();
			Utilities.SetDataGridViewDefaults(_ADTGridView);
			StationDataManager = stationDataManager;
			PopulateData();
		}

		private StationDataManager StationDataManager {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _StationDataManager;
			}
			set {
				// Only stores the reference; a change of manager does not reload the grid.
				if( _StationDataManager != value ) {
					_StationDataManager = value;
				}
			}
		}

		private void _ADTGridView_SelectionChanged( object sender, System.EventArgs e ) {
			try {
				// Binding or clearing the DataSource in PopulateData can raise this event, so an
				// unbound grid is ignored.
				if(_ADTGridView.DataSource == null) return;
				if(_ADTGridView.SelectedRows.Count <= 0) return;
				// Column 2 is the count; LoadCalcValues finds the date at column 1 and the factor
				// at column 5 relative to it.
				LoadCalcValues(2,_ADTGridView.CurrentCell.RowIndex);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _AADT_Click( object sender, System.EventArgs e ) {
			try {
				// add Station AADT to db
				if(AADTgotAdded()) {
					// The latest AADT is reloaded from the data layer before UpdateStation runs.
					Load_LatestAADT();
					StationDataManager.UpdateStation();
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _Cancel_Click(object sender, System.EventArgs e) {
			try {
				DialogResult = DialogResult.Cancel;
				Close();
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _Factor_Click(object sender, System.EventArgs e) {
			try {
				FactorForm f = new FactorForm(_ActiveFactorSet.Text);
				f.ShowDialog();
				// Reloads so the grid and the factor set name reflect anything changed in
				// FactorForm.
				PopulateData();
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		// HELPER FUNCTIONS:
		private bool AADTgotAdded() {
			// Falls back to the first row when the grid has no current cell.
			int row = 0;
			if(_ADTGridView.CurrentCell != null) {
				row = _ADTGridView.CurrentCell.RowIndex;
			}

			// calc vars
			int volume = (int)Math.Round((decimal)_ADTGridView[5,row].Value * (int)_ADTGridView[2,row].Value,0); // (count * factor)
			decimal factor = Convert.ToDecimal(_NumericFactor);
			// The year of the count date becomes the AADT year.
			DateTime d = (DateTime)_ADTGridView[1,row].Value;

			StationAADT a = new StationAADT(StationDataManager.CurrentStation.ID, d.Year, volume, factor, d, "");
			return AADTAddEditForm.AddAADT(StationDataManager, a);
		}

		private void PopulateData() {
			_ADTGridView.DataSource = null;
			// Defaults are set first, so a station with no rows keeps "None" and a disabled AADT
			// button.
			_ActiveFactorSet.Text = "None";
			_CountBox.Text="";
			_FactorBox.Text="";
			_AADTBox.Text = "";
			_AADT.Enabled = false;

			if (StationDataManager.CurrentStation != null) {
				DataTable t = null; 
				t = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetADTandActiveFactor", "@ID", StationDataManager.CurrentStation.ID);
				_ADTGridView.DataSource = t;
				_ADTGridView.Columns["StationID"].Visible = false;
				_ADTGridView.Columns["StationCountID"].Visible = false;
				_ADTGridView.Columns["Factor"].Visible = false;
				_ADTGridView.Columns["Name"].Visible = false;

				// With no rows the method returns here, leaving the AADT button disabled.
				if (_ADTGridView.Rows.Count <= 0) return;
				_ADTGridView.Refresh();
				// The factor set name comes from the hidden Name column of the first row.
				_ActiveFactorSet.Text = t.Rows[0]["Name"].ToString();
				LoadCalcValues(2,0);
				_AADT.Enabled = true;
			}
		}

		private void LoadCalcValues( int col, int row ) {
			try {
				DataGridViewCell c = _ADTGridView[col,row];
				_CountBox.Text = c.Value.ToString();
				c = _ADTGridView[col+3,row];

				// The weekday uses the current culture's short day name, e.g. "0.95 (Tue)".
				DateTime countDate = DateTime.Parse(_ADTGridView[col-1,row].Value.ToString()).Date;
				DateTimeFormatInfo formatInfo = DateTimeFormatInfo.CurrentInfo;
				_FactorBox.Text = string.Format("{0} ({1})", c.Value.ToString(), formatInfo.GetAbbreviatedDayName(countDate.DayOfWeek));

				// The direct cast needs the factor column to hold decimal values.
				_NumericFactor = (decimal)c.Value;
				var volume = (int)Math.Round((decimal)_ADTGridView[col+3, row].Value * (int)_ADTGridView[col, row].Value, 0);
				_AADTBox.Text = volume.ToString();    
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void Load_LatestAADT() {
			try {
				// set the default
				StationDataManager.CurrentStation.LatestAADT = new StationAADT(StationDataManager.CurrentStation.ID, 0, 0, decimal.Zero, DateTime.Parse("1/1/1900 12:00:00 AM"), "");
				StationAADT.AADTData d = OM.DAL.OMDAL.StationAADTDAL.GetLatestYear(StationDataManager.CurrentStation.ID, StationDataManager.CurrentStation.LatestAADT);
				// Only the AADT and its year are copied from the lookup result.
				StationDataManager.CurrentStation.LatestAADT.AADT = d.AADT;
				StationDataManager.CurrentStation.LatestAADT.AADTYear = d.AADTYear;
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		#region Dispose and Designer Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AADTCalcForm));
			this._CountBox = new System.Windows.Forms.TextBox();
			this._FactorBox = new System.Windows.Forms.TextBox();
			this._AADTBox = new System.Windows.Forms.TextBox();
			this.lblCount = new System.Windows.Forms.Label();
			this.lblFactor = new System.Windows.Forms.Label();
			this.lblAadt = new System.Windows.Forms.Label();
			this.lblEqual = new System.Windows.Forms.Label();
			this.lblMult = new System.Windows.Forms.Label();
			this._Factor = new System.Windows.Forms.Button();
			this._Cancel = new System.Windows.Forms.Button();
			this._AADT = new System.Windows.Forms.Button();
			this.lblSet = new System.Windows.Forms.Label();
			this._ADTGridView = new System.Windows.Forms.DataGridView();
			this._CountLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._cmdFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._SelectionGroupBox = new System.Windows.Forms.GroupBox();
			this._ActiveFactorSet = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this._ADTGridView)).BeginInit();
			this._CountLayoutPanel.SuspendLayout();
			this._cmdFlowLayoutPanel.SuspendLayout();
			this._SelectionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _CountBox
			// 
			this._CountBox.Enabled = false;
			this._CountBox.Location = new System.Drawing.Point(35, 68);
			this._CountBox.Name = "_CountBox";
			this._CountBox.Size = new System.Drawing.Size(70, 20);
			this._CountBox.TabIndex = 0;
			// 
			// _FactorBox
			// 
			this._FactorBox.Enabled = false;
			this._FactorBox.Location = new System.Drawing.Point(126, 68);
			this._FactorBox.Name = "_FactorBox";
			this._FactorBox.Size = new System.Drawing.Size(72, 20);
			this._FactorBox.TabIndex = 1;
			// 
			// _AADTBox
			// 
			this._AADTBox.Enabled = false;
			this._AADTBox.Location = new System.Drawing.Point(221, 68);
			this._AADTBox.Name = "_AADTBox";
			this._AADTBox.Size = new System.Drawing.Size(79, 20);
			this._AADTBox.TabIndex = 2;
			// 
			// lblCount
			// 
			this.lblCount.AutoSize = true;
			this.lblCount.Location = new System.Drawing.Point(38, 52);
			this.lblCount.Name = "lblCount";
			this.lblCount.Size = new System.Drawing.Size(35, 13);
			this.lblCount.TabIndex = 3;
			this.lblCount.Text = "Count";
			// 
			// lblFactor
			// 
			this.lblFactor.AutoSize = true;
			this.lblFactor.Location = new System.Drawing.Point(128, 52);
			this.lblFactor.Name = "lblFactor";
			this.lblFactor.Size = new System.Drawing.Size(68, 13);
			this.lblFactor.TabIndex = 4;
			this.lblFactor.Text = "Factor  (Day)";
			// 
			// lblAadt
			// 
			this.lblAadt.AutoSize = true;
			this.lblAadt.Location = new System.Drawing.Point(218, 52);
			this.lblAadt.Name = "lblAadt";
			this.lblAadt.Size = new System.Drawing.Size(84, 13);
			this.lblAadt.TabIndex = 5;
			this.lblAadt.Text = "Predicted AADT";
			// 
			// lblEqual
			// 
			this.lblEqual.AutoSize = true;
			this.lblEqual.Location = new System.Drawing.Point(204, 72);
			this.lblEqual.Name = "lblEqual";
			this.lblEqual.Size = new System.Drawing.Size(13, 13);
			this.lblEqual.TabIndex = 6;
			this.lblEqual.Text = "=";
			// 
			// lblMult
			// 
			this.lblMult.AutoSize = true;
			this.lblMult.Location = new System.Drawing.Point(109, 73);
			this.lblMult.Name = "lblMult";
			this.lblMult.Size = new System.Drawing.Size(14, 13);
			this.lblMult.TabIndex = 7;
			this.lblMult.Text = "X";
			// 
			// _Factor
			// 
			this._Factor.Location = new System.Drawing.Point(3, 3);
			this._Factor.Name = "_Factor";
			this._Factor.Size = new System.Drawing.Size(76, 23);
			this._Factor.TabIndex = 8;
			this._Factor.Text = "Factor Sets";
			this._Factor.UseVisualStyleBackColor = true;
			this._Factor.Click += new System.EventHandler(this._Factor_Click);
			// 
			// _Cancel
			// 
			this._Cancel.Location = new System.Drawing.Point(205, 3);
			this._Cancel.Name = "_Cancel";
			this._Cancel.Size = new System.Drawing.Size(52, 23);
			this._Cancel.TabIndex = 10;
			this._Cancel.Text = "Cancel";
			this._Cancel.UseVisualStyleBackColor = true;
			this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
			// 
			// _AADT
			// 
			this._AADT.Location = new System.Drawing.Point(85, 3);
			this._AADT.Name = "_AADT";
			this._AADT.Size = new System.Drawing.Size(114, 23);
			this._AADT.TabIndex = 9;
			this._AADT.Text = "Use Predicted AADT";
			this._AADT.UseVisualStyleBackColor = true;
			this._AADT.Click += new System.EventHandler(this._AADT_Click);
			// 
			// lblSet
			// 
			this.lblSet.AutoSize = true;
			this.lblSet.Location = new System.Drawing.Point(123, 11);
			this.lblSet.Name = "lblSet";
			this.lblSet.Size = new System.Drawing.Size(98, 13);
			this.lblSet.TabIndex = 12;
			this.lblSet.Text = "Factor Set in Use:  ";
			// 
			// _ADTGridView
			// 
			this._ADTGridView.AllowUserToAddRows = false;
			this._ADTGridView.AllowUserToDeleteRows = false;
			this._ADTGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this._ADTGridView.CausesValidation = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._ADTGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._ADTGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._ADTGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this._ADTGridView.Location = new System.Drawing.Point(3, 3);
			this._ADTGridView.MultiSelect = false;
			this._ADTGridView.Name = "_ADTGridView";
			this._ADTGridView.ReadOnly = true;
			this._ADTGridView.RowHeadersWidth = 4;
			this._ADTGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._ADTGridView.Size = new System.Drawing.Size(338, 193);
			this._ADTGridView.TabIndex = 11;
			this._ADTGridView.SelectionChanged += new System.EventHandler(this._ADTGridView_SelectionChanged);
			// 
			// _CountLayoutPanel
			// 
			this._CountLayoutPanel.ColumnCount = 1;
			this._CountLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this._CountLayoutPanel.Controls.Add(this._cmdFlowLayoutPanel, 0, 2);
			this._CountLayoutPanel.Controls.Add(this._SelectionGroupBox, 0, 1);
			this._CountLayoutPanel.Controls.Add(this._ADTGridView, 0, 0);
			this._CountLayoutPanel.Location = new System.Drawing.Point(1, 3);
			this._CountLayoutPanel.Name = "_CountLayoutPanel";
			this._CountLayoutPanel.RowCount = 3;
			this._CountLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.11842F));
			this._CountLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.88158F));
			this._CountLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this._CountLayoutPanel.Size = new System.Drawing.Size(345, 340);
			this._CountLayoutPanel.TabIndex = 15;
			// 
			// _cmdFlowLayoutPanel
			// 
			this._cmdFlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._cmdFlowLayoutPanel.Controls.Add(this._Factor);
			this._cmdFlowLayoutPanel.Controls.Add(this._AADT);
			this._cmdFlowLayoutPanel.Controls.Add(this._Cancel);
			this._cmdFlowLayoutPanel.Location = new System.Drawing.Point(81, 307);
			this._cmdFlowLayoutPanel.Name = "_cmdFlowLayoutPanel";
			this._cmdFlowLayoutPanel.Size = new System.Drawing.Size(261, 30);
			this._cmdFlowLayoutPanel.TabIndex = 1;
			// 
			// _SelectionGroupBox
			// 
			this._SelectionGroupBox.Controls.Add(this._ActiveFactorSet);
			this._SelectionGroupBox.Controls.Add(this.lblSet);
			this._SelectionGroupBox.Controls.Add(this._CountBox);
			this._SelectionGroupBox.Controls.Add(this._FactorBox);
			this._SelectionGroupBox.Controls.Add(this.lblMult);
			this._SelectionGroupBox.Controls.Add(this._AADTBox);
			this._SelectionGroupBox.Controls.Add(this.lblEqual);
			this._SelectionGroupBox.Controls.Add(this.lblCount);
			this._SelectionGroupBox.Controls.Add(this.lblAadt);
			this._SelectionGroupBox.Controls.Add(this.lblFactor);
			this._SelectionGroupBox.Location = new System.Drawing.Point(3, 204);
			this._SelectionGroupBox.Name = "_SelectionGroupBox";
			this._SelectionGroupBox.Size = new System.Drawing.Size(338, 94);
			this._SelectionGroupBox.TabIndex = 0;
			this._SelectionGroupBox.TabStop = false;
			// 
			// _ActiveFactorSet
			// 
			this._ActiveFactorSet.BackColor = System.Drawing.SystemColors.Menu;
			this._ActiveFactorSet.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._ActiveFactorSet.Enabled = false;
			this._ActiveFactorSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._ActiveFactorSet.Location = new System.Drawing.Point(9, 27);
			this._ActiveFactorSet.Multiline = true;
			this._ActiveFactorSet.Name = "_ActiveFactorSet";
			this._ActiveFactorSet.Size = new System.Drawing.Size(326, 20);
			this._ActiveFactorSet.TabIndex = 14;
			this._ActiveFactorSet.Text = "None";
			this._ActiveFactorSet.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// AADTCalcForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(349, 348);
			this.Controls.Add(this._CountLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AADTCalcForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " Predict AADT Based on Traffic Count";
			((System.ComponentModel.ISupportInitialize)(this._ADTGridView)).EndInit();
			this._CountLayoutPanel.ResumeLayout(false);
			this._cmdFlowLayoutPanel.ResumeLayout(false);
			this._SelectionGroupBox.ResumeLayout(false);
			this._SelectionGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
