/*
 * Shows URCI samples in a read-only grid and lets the user select one sample on the map. When the
 * form is shown, a stored procedure's result table is bound to the grid. The Select on Map button
 * reads the chosen row's hidden UID value. It passes that value to the URCI sample layer of the
 * view manager's current view, which selects the shape and zooms to it. The view manager comes
 * from the constructor and is the only state shared between these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.MapComponent;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.PCL;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Road
{
	public class URCISampleSortForm : RSLDCBaseForm
	{
		#region Class Variables

		/// <summary>
		/// Read again on every button click, so the layer that is used is the one in the view that
		/// is current at click time.
		/// </summary>
		private ViewManager _ViewManager;


		#endregion

		#region Construction

		public URCISampleSortForm(ViewManager viewManager)
		{
			InitializeComponent();

			this._SelectButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.apply;
			// Only the designer columns appear, bound by DataPropertyName, so the query's result
			// must contain a column named UID for the click handler to work.
			this._SamplesDataGridView.AutoGenerateColumns = false;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_SamplesDataGridView);
			this._ViewManager = viewManager;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The data is loaded after the form is displayed, so the window appears before the query
		/// runs.
		/// </summary>
		private void UnratedSegmentsForm_Shown(object sender, EventArgs e)
		{
			PopulateData();
		}

		private void _SelectButton_Click(object sender, EventArgs e)
		{
			try
			{
				// MultiSelect is off and full rows are selected, so at most one row counts; if no
				// row is selected the handler does nothing.
				if (_SamplesDataGridView.SelectedRows.Count < 1)
					return;

				// Casting to int throws if the cell holds DBNull or another type; the catch below
				// reports that.
				int uid = (int)_SamplesDataGridView.SelectedRows[0].Cells["UID"].Value;
				((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.URCISample]).SelectShape(uid, true);
				((VELVATEC.Tatuk.MapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.URCISample]).ZoomToSelection(300);
			}
			catch (Exception ex)
			{
				// Any failure, including a missing map layer, is shown to the user in a dialog
				// owned by this form.
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _SegmentsDataGridView_SelectionChanged(object sender, EventArgs e)
		{
		}

		#endregion

		#region Private Methods

		private void PopulateData()
		{
			using (new HushHelper(this))
			{
				// Clearing the source first drops the old binding, so the new table fully replaces
				// it.
				_SamplesDataGridView.DataSource = null;
				_SamplesDataGridView.DataSource = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "URCI_GetSampleList");
			}
		}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}



		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URCISampleSortForm));
			this._MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._SelectButton = new System.Windows.Forms.Button();
			this._SamplesDataGridView = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.UID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PRName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.EMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.NFC = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Legal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.InspectionDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.URCI = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Rating = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TotalDeductValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.qValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Xsec = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Drain = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Corr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Dust = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Pot = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Ruts = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Agg = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._MainTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SamplesDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _MainTableLayoutPanel
			// 
			this._MainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._MainTableLayoutPanel.ColumnCount = 1;
			this._MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._MainTableLayoutPanel.Controls.Add(this._SelectButton, 0, 0);
			this._MainTableLayoutPanel.Controls.Add(this._SamplesDataGridView, 0, 1);
			this._MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._MainTableLayoutPanel.Name = "_MainTableLayoutPanel";
			this._MainTableLayoutPanel.RowCount = 2;
			this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this._MainTableLayoutPanel.Size = new System.Drawing.Size(956, 521);
			this._MainTableLayoutPanel.TabIndex = 32;
			// 
			// _SelectButton
			// 
			this._SelectButton.AutoSize = true;
			this._SelectButton.Location = new System.Drawing.Point(1, 1);
			this._SelectButton.Margin = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._SelectButton.Name = "_SelectButton";
			this._SelectButton.Size = new System.Drawing.Size(102, 29);
			this._SelectButton.TabIndex = 33;
			this._SelectButton.Text = "Select on Map";
			this._SelectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._SelectButton.UseVisualStyleBackColor = true;
			this._SelectButton.Click += new System.EventHandler(this._SelectButton_Click);
			// 
			// _SamplesDataGridView
			// 
			this._SamplesDataGridView.AllowUserToAddRows = false;
			this._SamplesDataGridView.AllowUserToDeleteRows = false;
			this._SamplesDataGridView.AllowUserToOrderColumns = true;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._SamplesDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._SamplesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._SamplesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UID,
            this.PRNo,
            this.PRName,
            this.BMP,
            this.EMP,
            this.NFC,
            this.Legal,
            this.InspectionDate,
            this.URCI,
            this.Rating,
            this.TotalDeductValue,
            this.qValue,
            this.Xsec,
            this.Drain,
            this.Corr,
            this.Dust,
            this.Pot,
            this.Ruts,
            this.Agg});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._SamplesDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this._SamplesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SamplesDataGridView.Location = new System.Drawing.Point(3, 33);
			this._SamplesDataGridView.MultiSelect = false;
			this._SamplesDataGridView.Name = "_SamplesDataGridView";
			this._SamplesDataGridView.ReadOnly = true;
			this._SamplesDataGridView.RowHeadersVisible = false;
			this._SamplesDataGridView.RowHeadersWidth = 35;
			this._SamplesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SamplesDataGridView.ShowEditingIcon = false;
			this._SamplesDataGridView.Size = new System.Drawing.Size(950, 485);
			this._SamplesDataGridView.TabIndex = 32;
			this._SamplesDataGridView.SelectionChanged += new System.EventHandler(this._SegmentsDataGridView_SelectionChanged);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "PR";
			this.dataGridViewTextBoxColumn1.FillWeight = 186.2069F;
			this.dataGridViewTextBoxColumn1.HeaderText = "PR : Road Name";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = "BMP";
			this.dataGridViewTextBoxColumn2.FillWeight = 56.89655F;
			this.dataGridViewTextBoxColumn2.HeaderText = "BMP";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Width = 43;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.DataPropertyName = "EMP";
			this.dataGridViewTextBoxColumn3.FillWeight = 56.89655F;
			this.dataGridViewTextBoxColumn3.HeaderText = "EMP";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.Width = 43;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = "InspectionDate";
			this.dataGridViewTextBoxColumn4.HeaderText = "InspectionDate";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.dataGridViewTextBoxColumn5.DataPropertyName = "URCI";
			this.dataGridViewTextBoxColumn5.HeaderText = "URCI";
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.dataGridViewTextBoxColumn6.DataPropertyName = "RatingDescription";
			this.dataGridViewTextBoxColumn6.HeaderText = "Rating";
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn7
			// 
			this.dataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.dataGridViewTextBoxColumn7.DataPropertyName = "TotalDeductValue";
			this.dataGridViewTextBoxColumn7.HeaderText = "TDV";
			this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn8
			// 
			this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.dataGridViewTextBoxColumn8.DataPropertyName = "qValue";
			this.dataGridViewTextBoxColumn8.HeaderText = "qValue";
			this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
			this.dataGridViewTextBoxColumn8.ReadOnly = true;
			// 
			// UID
			// 
			this.UID.DataPropertyName = "UID";
			this.UID.HeaderText = "UID";
			this.UID.Name = "UID";
			this.UID.ReadOnly = true;
			this.UID.Visible = false;
			// 
			// PRNo
			// 
			this.PRNo.DataPropertyName = "PRNo";
			this.PRNo.FillWeight = 186.2069F;
			this.PRNo.HeaderText = "PRNo";
			this.PRNo.Name = "PRNo";
			this.PRNo.ReadOnly = true;
			this.PRNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.PRNo.Width = 55;
			// 
			// PRName
			// 
			this.PRName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.PRName.DataPropertyName = "PRName";
			this.PRName.HeaderText = "Road Name";
			this.PRName.Name = "PRName";
			this.PRName.ReadOnly = true;
			// 
			// BMP
			// 
			this.BMP.DataPropertyName = "BMP";
			this.BMP.FillWeight = 56.89655F;
			this.BMP.HeaderText = "BMP";
			this.BMP.Name = "BMP";
			this.BMP.ReadOnly = true;
			this.BMP.Width = 43;
			// 
			// EMP
			// 
			this.EMP.DataPropertyName = "EMP";
			this.EMP.FillWeight = 56.89655F;
			this.EMP.HeaderText = "EMP";
			this.EMP.Name = "EMP";
			this.EMP.ReadOnly = true;
			this.EMP.Width = 43;
			// 
			// NFC
			// 
			this.NFC.DataPropertyName = "NFC";
			this.NFC.HeaderText = "NFC";
			this.NFC.Name = "NFC";
			this.NFC.ReadOnly = true;
			this.NFC.Width = 53;
			// 
			// Legal
			// 
			this.Legal.DataPropertyName = "Act51";
			this.Legal.HeaderText = "Legal";
			this.Legal.Name = "Legal";
			this.Legal.ReadOnly = true;
			this.Legal.Width = 58;
			// 
			// InspectionDate
			// 
			this.InspectionDate.DataPropertyName = "InspectionDate";
			this.InspectionDate.HeaderText = "Date";
			this.InspectionDate.Name = "InspectionDate";
			this.InspectionDate.ReadOnly = true;
			this.InspectionDate.Width = 55;
			// 
			// URCI
			// 
			this.URCI.DataPropertyName = "URCI";
			this.URCI.HeaderText = "URCI";
			this.URCI.Name = "URCI";
			this.URCI.ReadOnly = true;
			this.URCI.Width = 40;
			// 
			// Rating
			// 
			this.Rating.DataPropertyName = "Rating";
			this.Rating.HeaderText = "Rating";
			this.Rating.Name = "Rating";
			this.Rating.ReadOnly = true;
			this.Rating.Width = 63;
			// 
			// TotalDeductValue
			// 
			this.TotalDeductValue.DataPropertyName = "TotalDeductValue";
			this.TotalDeductValue.HeaderText = "TDV";
			this.TotalDeductValue.Name = "TotalDeductValue";
			this.TotalDeductValue.ReadOnly = true;
			this.TotalDeductValue.Width = 35;
			// 
			// qValue
			// 
			this.qValue.DataPropertyName = "qValue";
			this.qValue.HeaderText = "Q";
			this.qValue.Name = "qValue";
			this.qValue.ReadOnly = true;
			this.qValue.Width = 35;
			// 
			// Xsec
			// 
			this.Xsec.DataPropertyName = "Xsec";
			this.Xsec.HeaderText = "Xsec";
			this.Xsec.Name = "Xsec";
			this.Xsec.ReadOnly = true;
			this.Xsec.Width = 35;
			// 
			// Drain
			// 
			this.Drain.DataPropertyName = "Drain";
			this.Drain.HeaderText = "Drain";
			this.Drain.Name = "Drain";
			this.Drain.ReadOnly = true;
			this.Drain.Width = 35;
			// 
			// Corr
			// 
			this.Corr.DataPropertyName = "Corr";
			this.Corr.HeaderText = "Corr";
			this.Corr.Name = "Corr";
			this.Corr.ReadOnly = true;
			this.Corr.Width = 35;
			// 
			// Dust
			// 
			this.Dust.DataPropertyName = "Dust";
			this.Dust.HeaderText = "Dust";
			this.Dust.Name = "Dust";
			this.Dust.ReadOnly = true;
			this.Dust.Width = 35;
			// 
			// Pot
			// 
			this.Pot.DataPropertyName = "Pot";
			this.Pot.HeaderText = "Pot";
			this.Pot.Name = "Pot";
			this.Pot.ReadOnly = true;
			this.Pot.Width = 35;
			// 
			// Ruts
			// 
			this.Ruts.DataPropertyName = "Ruts";
			this.Ruts.HeaderText = "Ruts";
			this.Ruts.Name = "Ruts";
			this.Ruts.ReadOnly = true;
			this.Ruts.Width = 35;
			// 
			// Agg
			// 
			this.Agg.DataPropertyName = "Agg";
			this.Agg.HeaderText = "Agg";
			this.Agg.Name = "Agg";
			this.Agg.ReadOnly = true;
			this.Agg.Width = 35;
			// 
			// URCISampleSortForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(956, 521);
			this.Controls.Add(this._MainTableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "URCISampleSortForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "URCI Samples";
			this.Shown += new System.EventHandler(this.UnratedSegmentsForm_Shown);
			this._MainTableLayoutPanel.ResumeLayout(false);
			this._MainTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SamplesDataGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region delegates etc.
		private TableLayoutPanel _MainTableLayoutPanel;
		private Button _SelectButton;
		private DataGridView _SamplesDataGridView;
		#endregion

		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		/// <summary>
		/// This column is hidden but holds the key the click handler looks up by the name "UID".
		/// </summary>
		private DataGridViewTextBoxColumn UID;
		private DataGridViewTextBoxColumn PRNo;
		private DataGridViewTextBoxColumn PRName;
		private DataGridViewTextBoxColumn BMP;
		private DataGridViewTextBoxColumn EMP;
		private DataGridViewTextBoxColumn NFC;
		private DataGridViewTextBoxColumn Legal;
		private DataGridViewTextBoxColumn InspectionDate;
		private DataGridViewTextBoxColumn URCI;
		private DataGridViewTextBoxColumn Rating;
		private DataGridViewTextBoxColumn TotalDeductValue;
		private DataGridViewTextBoxColumn qValue;
		private DataGridViewTextBoxColumn Xsec;
		private DataGridViewTextBoxColumn Drain;
		private DataGridViewTextBoxColumn Corr;
		private DataGridViewTextBoxColumn Dust;
		private DataGridViewTextBoxColumn Pot;
		private DataGridViewTextBoxColumn Ruts;
		private DataGridViewTextBoxColumn Agg;
	}
}
