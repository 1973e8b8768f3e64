/*
 * Shows every interchange in a dockable, read-only grid filled from a stored procedure, and keeps
 * the grid selection in step with the shared data manager's current interchange. A mouse-down on a
 * different row sets an auto-reset event. The next RowValidating consumes that event and asks the
 * manager whether the current interchange may be left, cancelling the row change if it may not.
 * Selection changes pass the selected ICN to the manager and raise SummaryRequest. The manager's
 * PropertyChanged moves the Modified subscription to the new current interchange, and each
 * Modified re-reads the selected grid row from the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

using VELVATEC.Roadsoft.Interchange.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB;


namespace VELVATEC.Roadsoft.Interchange
{
	public partial class InterchangeListForm : RSLDCBaseDockableForm
	{

		#region Constructor

		public InterchangeListForm(InterchangeDataManager interchangeDataManager)
			: base()
		{
			InitializeComponent();


			// Only the designer columns appear, matched to result columns by DataPropertyName. Any
			// extra columns the procedure returns stay in the DataTable but are not shown.
			this._InterchangesDataGridView.AutoGenerateColumns = false;


            Utilities.SetDataGridViewDefaults(this._InterchangesDataGridView);
            
            
            // Starts unsignalled, so RowValidating skips validation until a qualifying mouse-down
            // sets it.
            this._DoValidationAutoResetEvent = new AutoResetEvent(false);

            // Assigning through the property subscribes to PropertyChanged and attaches Modified
            // to whatever interchange the manager already holds.
            this.InterchangeDataManager = interchangeDataManager;

            // -1 means no row has been clicked yet, so the first click on any data row (index 0 or
            // more) counts as a different row.
            this._PreviousMouseDownRow = -1;

		}

		#endregion Constructor

		#region Data Members


		private InterchangeDataManager _InterchangeDataManager;

		private Interchange _CurrentInterchange;

		private DataTable _ICNsDataTable;


		/// <summary>
		/// Used as a one-shot flag on the UI thread: Set in CellMouseDown, consumed by WaitOne in
		/// RowValidating.
		/// </summary>
		private AutoResetEvent _DoValidationAutoResetEvent;

		/// <summary>
		/// Row index reported by the last CellMouseDown. Column header clicks report -1.
		/// </summary>
		private int _PreviousMouseDownRow;

		#endregion Data Members

		#region Methods

		private void _CurrentInterchange_Modified(object sender, EventArgs e)
		{
			try
			{
				// Update the current grid row with this Interchange data
				this.UpdateCurrentICNRow();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Save the row that you click on so that if it is the same row as the one
		/// that is already selected than you don't want to do validation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _InterchangesDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				Trace.Write(String.Format("InterchangesDGV.CellMouseDown e.row:{0} PreviousRow:{1} CurrentInterchange:{2}",
					e.RowIndex, this._PreviousMouseDownRow, (this._InterchangeDataManager.CurrentInterchange == null ? "null" : this._InterchangeDataManager.CurrentInterchange.ICN)), typeof(InterchangeListForm).Name);


				// All four conditions must hold. Example: the last click was on row 3 and row 5 is
				// now clicked, so the flag is set. Clicking row 3 again leaves it unset and the
				// change is not validated.
				if (
					(this._InterchangesDataGridView.DataSource != null) &&
					(this._InterchangesDataGridView.SelectedRows.Count > 0) &&
					(this._InterchangeDataManager.CurrentInterchange != null) &&
					(this._PreviousMouseDownRow != e.RowIndex)
					)
				{
					Trace.WriteLine("Setting Flag", typeof(InterchangeListForm).Name);

					// only set this if the Row that you clicked on is NOT the same one
					// that was selected before you clicked
					this._DoValidationAutoResetEvent.Set();
				}
				else
				{
					Trace.WriteLine("NOT Setting Flag", typeof(InterchangeListForm).Name);

				}

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
			finally
			{
				// Recorded in finally so the comparison stays current even if the check above
				// throws.
				this._PreviousMouseDownRow = e.RowIndex;
			}
		}


        /// <summary>
        /// Click and DoubleClick both run the same two steps: make the row's interchange current,
        /// then select it on the map.
        /// </summary>
        private void _InterchangesDataGridView_Click(object sender, EventArgs e)
        {
            try
            {
				this.ViewSelectedInterchangeDetails();

				// First we make sure that the ICN is on the map.
				this.ViewSelectedICNOnMap();

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
        }

		private void _InterchangeListDataGridView_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				this.ViewSelectedInterchangeDetails();

				// First we make sure that the ICN is on the map.
				this.ViewSelectedICNOnMap();

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _InterchangesDataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
			try
			{
				Trace.Write("InterchangeDGV.RowValidating:", typeof(InterchangeListForm).Name);

				// WaitOne returns true and resets the event only when a mouse-down set it.
				// Otherwise it blocks the UI thread for up to 10 ms and returns false. Keyboard
				// row changes never set the flag, so they are not validated.
				if (this._DoValidationAutoResetEvent.WaitOne(10))
				{
					Trace.WriteLine("Doing Validation", typeof(InterchangeListForm).Name);

					// Cancelling keeps the current row selected while the manager refuses the
					// change.
					e.Cancel = !this._InterchangeDataManager.CanChangeCurrentInterchange();

					if (e.Cancel)
					{
						// On a rowvalidating event e.RowIndex is the row being left. Recording it
						// means a second click on the refused target row differs from it, so that
						// click sets the flag and validates again.
						this._PreviousMouseDownRow = e.RowIndex;
					}
				}
				else
				{
					Trace.WriteLine("Not doing validation", typeof(InterchangeListForm).Name);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        private void _InterchangeListDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				// With no selected row, SelectedRowICN yields an empty string and that is what the
				// manager receives.
				this._InterchangeDataManager.SetCurrentInterchangeByICN(this.SelectedRowICN);

				// Raised after the manager is updated, so subscribers see the same ICN as the
				// manager.
				this.SelectionRequest();

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

        private void InterchangeListForm_Load(object sender, EventArgs e)
        {
            try
            {
  				this.PopulateInterchangeData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _InterchangeDataManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.Equals("CurrentInterchange",StringComparison.OrdinalIgnoreCase))
                {
					// Goes through the property setter so the Modified handler moves from the old
					// interchange to the new one.
					this.CurrentInterchange = this._InterchangeDataManager.CurrentInterchange;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

		#endregion Methods

		#region Events

		/// <summary>
		/// Raised with the selected ICN after each selection change and after each row refresh in
		/// UpdateCurrentICNRow.
		/// </summary>
		internal event SummaryRequestEventHandler SummaryRequest;
		private void OnSummaryRequest(string icn)
		{
			// Copying to a local keeps the null check and the call on the same delegate even if a
			// handler unsubscribes in between.
			var handler = this.SummaryRequest;
			if (null != handler)
			{
				var args = new SummaryRequestEventArgs(icn);
				handler(this, args);
			}
		}
		#endregion Events


		private Interchange CurrentInterchange
		{
			[DebuggerStepThrough]
			get { return this._CurrentInterchange; }
			set
			{
				// Reassigning the same instance does nothing, so the Modified handler is never
				// attached twice.
				if (this._CurrentInterchange != value)
				{
					if (this._CurrentInterchange != null)
					{
						// remove the event
						this._CurrentInterchange.Modified -= new EventHandler(_CurrentInterchange_Modified);
					}

					this._CurrentInterchange = value;

					if (this._CurrentInterchange != null)
					{
						// add the event
						this._CurrentInterchange.Modified += new EventHandler(_CurrentInterchange_Modified);
					}

				}
			}
		}

		private InterchangeDataManager InterchangeDataManager
		{
			[DebuggerStepThrough]
			get { return this._InterchangeDataManager; }
			set
			{
				if(!ReferenceEquals(this._InterchangeDataManager , value))
				{
					if(this._InterchangeDataManager != null)
					{
						this._InterchangeDataManager.PropertyChanged -= _InterchangeDataManager_PropertyChanged;

						// Clearing the current interchange detaches its Modified handler before
						// the old manager is dropped.
						this.CurrentInterchange = null;
					}

					this._InterchangeDataManager = value;

					if(this._InterchangeDataManager != null)
					{
						this._InterchangeDataManager.PropertyChanged += _InterchangeDataManager_PropertyChanged;

						// Picks up the interchange the new manager already holds, because no
						// PropertyChanged will announce it.
						this.CurrentInterchange = this._InterchangeDataManager.CurrentInterchange; 
					}
				}
			}
		}

		private string SelectedRowICN
		{
			get
			{
				var dataRow = this.SelectedDataRow;
				if (null == dataRow) return String.Empty;
				// A DBNull ICN converts to an empty string, which the map and details methods
				// treat as no selection.
				return dataRow["ICN"].ToString();
			}
		}

		private DataGridViewRow SelectedDataGridViewRow
		{
			get
			{
                //make sure the data source is set
                if (this._InterchangesDataGridView.DataSource == null)
                {
                    return null;
                }

				if (this._InterchangesDataGridView.SelectedRows.Count < 1)
				{
					return null;
				}

				// MultiSelect is false, so index 0 is the only selected row.
				return this._InterchangesDataGridView.SelectedRows[0];
			}
		}

		private DataRow SelectedDataRow
		{
			get
			{
				var selectedDataGridViewRow = this.SelectedDataGridViewRow;

				// DataBoundItem is a DataRowView because the grid is bound to a DataTable.
				return ((null == selectedDataGridViewRow) ? null : ((DataRowView)selectedDataGridViewRow.DataBoundItem).Row);
			}
		}

		/// <summary>
		/// Rebuilds the grid from scratch. The grid is unbound before the old table is disposed so
		/// it never shows a disposed source, and rows keep the order the procedure returns.
		/// </summary>
		private void PopulateInterchangeData()
		{
			// cleanup the current ICNs datatable
			if(this._ICNsDataTable != null)
			{
				// clear the data source
				this._InterchangesDataGridView.DataSource = null;

				this._ICNsDataTable.Dispose();
			}

			this._ICNsDataTable = new DataTable();

			SqlServerConnectionInfo connectionInfo = (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo;

			using (SqlConnection sqlConnection = new SqlConnection(connectionInfo.ADONETConnectionString))
			{
				sqlConnection.Open();
				using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
				{
					// Use the Interchange Order in the Database.
					sqlCommand.CommandText = "INTCHG_ListInterchanges";
					sqlCommand.CommandType = CommandType.StoredProcedure;
					using (SqlDataAdapter icnDataAdapter = new SqlDataAdapter(sqlCommand))
					{
						// The connection is already open, so Fill leaves it open. The using block
						// then closes it.
						icnDataAdapter.Fill(this._ICNsDataTable);
					}
				}
				sqlConnection.Close();
			}



			this._InterchangesDataGridView.DataSource = this._ICNsDataTable;

			// Add this so that the Columns size to fill the width of the data
			// grid view.
			foreach (DataGridViewColumn dataGridViewColumn in this._InterchangesDataGridView.Columns)
			{
				// AllCells replaces the designer's Fill mode on every column, including the ICN
				// column.
				dataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			}
		}

        private void SelectionRequest()
        {
            this.OnSummaryRequest(this.SelectedRowICN);

        }

		private void UpdateCurrentICNRow()
		{
			if (null == this.SelectedDataRow) return;

			object[] dbValues = null;

			using (SqlConnection sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				sqlConnection.Open();
				using (SqlCommand command = sqlConnection.CreateCommand())
				{
					command.CommandType = CommandType.StoredProcedure;

					command.CommandText = "INTCHG_ListInterchanges";

					command.Parameters.AddWithValue("@ICN", this.SelectedRowICN);

					using (SqlDataReader reader = command.ExecuteReader())
					{
						if (!reader.Read()) throw new InterchangeException("Unable to fetch updated information for ICN " + this.SelectedRowICN);
						dbValues = new object[reader.FieldCount];
						reader.GetValues(dbValues);
					}

					sqlConnection.Close();
				}

				sqlConnection.Close();
			}

			var row = this.SelectedDataRow;

			if (null == row) return;

			// Setting ItemArray replaces every column value at once and the binding repaints the
			// row. SummaryRequest is then raised so listeners can show the refreshed values.
			row.ItemArray = dbValues;

			this.SelectionRequest();
		}


		private void ViewSelectedICNOnMap()
		{
			// The previous cursor is restored in finally, including on the early return for an
			// empty ICN.
			Cursor current = this.Cursor;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				string icn = this.SelectedRowICN;

				if (String.IsNullOrEmpty(icn)) return;

				this._InterchangeDataManager.SelectInterchangeOnMap(this, icn);
			}
			finally
			{
				this.Cursor = current;
			}
		}

		/// <summary>
		/// Skips an empty ICN, so a click on a row without an ICN leaves the manager's current
		/// interchange unchanged.
		/// </summary>
		private void ViewSelectedInterchangeDetails()
		{
			// Get the ICN for the selected row
			string icn = this.SelectedRowICN;
			if (!String.IsNullOrEmpty(icn))
			{
				this._InterchangeDataManager.SetCurrentInterchangeByICN(icn);
			}
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				if (this._DoValidationAutoResetEvent != null)
				{
					try
					{
						// Failures here are logged and swallowed so the manager is still detached
						// and base.Dispose still runs.
						this._DoValidationAutoResetEvent.Close();
					}
					catch (Exception ex)
					{
						Trace.WriteLine(String.Format("Swallowed exception ({0}) trying to dispose of the Do-Validation AutoResetEvent: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(InterchangeListForm).Name);
					}
				}

				try
				{
					// Setting null runs the setter, which removes the PropertyChanged and Modified
					// handlers so neither object keeps calling into this disposed form.
					this.InterchangeDataManager = null;
				}
				catch (Exception ex)
				{
					Trace.WriteLine(String.Format("Swallowed exception ({0}) trying to set this.InterchangeDataManager to null: {1}", ex.GetType().Name, ex.ToHumanReadableString()), typeof(InterchangeListForm).Name);
				}
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Generated Code

		/// <summary>
		/// Builds a read-only grid with single, full-row selection and wires its mouse-down,
		/// validation, selection and click events. Each column binds to a procedure result column
		/// through DataPropertyName.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this._InterchangesDataGridView = new System.Windows.Forms.DataGridView();
			this._ICNColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this._RouteNameDataGridViewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._CrossRoadNameDataGridViewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._RegionDataGridViewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._CountyNameDataGridViewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._CountyNumberDataGridViewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._InterchangeConfigurationDataGridViewColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._InterchangesDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _InterchangesDataGridView
			// 
			this._InterchangesDataGridView.AllowUserToAddRows = false;
			this._InterchangesDataGridView.AllowUserToDeleteRows = false;
			this._InterchangesDataGridView.AllowUserToOrderColumns = true;
			this._InterchangesDataGridView.AllowUserToResizeRows = false;
			this._InterchangesDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this._InterchangesDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this._InterchangesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._InterchangesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._ICNColumn,
            this._RouteNameDataGridViewColumn,
            this._CrossRoadNameDataGridViewColumn,
            this._RegionDataGridViewColumn,
            this._CountyNameDataGridViewColumn,
            this._CountyNumberDataGridViewColumn,
            this._InterchangeConfigurationDataGridViewColumn});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Khaki;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._InterchangesDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this._InterchangesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._InterchangesDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._InterchangesDataGridView.Location = new System.Drawing.Point(0, 0);
			this._InterchangesDataGridView.MultiSelect = false;
			this._InterchangesDataGridView.Name = "_InterchangesDataGridView";
			this._InterchangesDataGridView.ReadOnly = true;
			this._InterchangesDataGridView.RowHeadersVisible = false;
			this._InterchangesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._InterchangesDataGridView.Size = new System.Drawing.Size(884, 243);
			this._InterchangesDataGridView.TabIndex = 1;
			this._InterchangesDataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this._InterchangesDataGridView_CellMouseDown);
			this._InterchangesDataGridView.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this._InterchangesDataGridView_RowValidating);
			this._InterchangesDataGridView.SelectionChanged += new System.EventHandler(this._InterchangeListDataGridView_SelectionChanged);
			this._InterchangesDataGridView.Click += new System.EventHandler(this._InterchangesDataGridView_Click);
			this._InterchangesDataGridView.DoubleClick += new System.EventHandler(this._InterchangeListDataGridView_DoubleClick);
			// 
			// _ICNColumn
			// 
			this._ICNColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._ICNColumn.DataPropertyName = "ICN";
			this._ICNColumn.HeaderText = "ICN";
			this._ICNColumn.Name = "_ICNColumn";
			this._ICNColumn.ReadOnly = true;
			this._ICNColumn.ToolTipText = "Click to View Interchange on Map";
			this._ICNColumn.TrackVisitedState = false;
			// 
			// _RouteNameDataGridViewColumn
			// 
			this._RouteNameDataGridViewColumn.DataPropertyName = "RouteName";
			this._RouteNameDataGridViewColumn.HeaderText = "Route Name";
			this._RouteNameDataGridViewColumn.Name = "_RouteNameDataGridViewColumn";
			this._RouteNameDataGridViewColumn.ReadOnly = true;
			// 
			// _CrossRoadNameDataGridViewColumn
			// 
			this._CrossRoadNameDataGridViewColumn.DataPropertyName = "CrossRoadName";
			this._CrossRoadNameDataGridViewColumn.HeaderText = "X-Road Name";
			this._CrossRoadNameDataGridViewColumn.Name = "_CrossRoadNameDataGridViewColumn";
			this._CrossRoadNameDataGridViewColumn.ReadOnly = true;
			// 
			// _RegionDataGridViewColumn
			// 
			this._RegionDataGridViewColumn.DataPropertyName = "RegionName";
			this._RegionDataGridViewColumn.HeaderText = "Region";
			this._RegionDataGridViewColumn.Name = "_RegionDataGridViewColumn";
			this._RegionDataGridViewColumn.ReadOnly = true;
			// 
			// _CountyNameDataGridViewColumn
			// 
			this._CountyNameDataGridViewColumn.DataPropertyName = "CountyName";
			this._CountyNameDataGridViewColumn.HeaderText = "County";
			this._CountyNameDataGridViewColumn.Name = "_CountyNameDataGridViewColumn";
			this._CountyNameDataGridViewColumn.ReadOnly = true;
			// 
			// _CountyNumberDataGridViewColumn
			// 
			this._CountyNumberDataGridViewColumn.DataPropertyName = "County";
			this._CountyNumberDataGridViewColumn.HeaderText = "#";
			this._CountyNumberDataGridViewColumn.Name = "_CountyNumberDataGridViewColumn";
			this._CountyNumberDataGridViewColumn.ReadOnly = true;
			// 
			// _InterchangeConfigurationDataGridViewColumn
			// 
			this._InterchangeConfigurationDataGridViewColumn.DataPropertyName = "InterchangeTypeDescription";
			this._InterchangeConfigurationDataGridViewColumn.HeaderText = "ICN Config SA";
			this._InterchangeConfigurationDataGridViewColumn.Name = "_InterchangeConfigurationDataGridViewColumn";
			this._InterchangeConfigurationDataGridViewColumn.ReadOnly = true;
			// 
			// InterchangeListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoHidePortion = 0.35;
			this.ClientSize = new System.Drawing.Size(884, 243);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this._InterchangesDataGridView);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
			this.HideOnClose = true;
			this.Icon = global::VELVATEC.Roadsoft.Interchange.Properties.Resources.table_icon;
			this.Name = "InterchangeListForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockTop;
			this.Text = "All Interchanges";
			this.Load += new System.EventHandler(this.InterchangeListForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._InterchangesDataGridView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion Generated Code

		private DataGridView _InterchangesDataGridView;
		private IContainer components;
		private DataGridViewLinkColumn _ICNColumn;
		private DataGridViewTextBoxColumn _RouteNameDataGridViewColumn;
		private DataGridViewTextBoxColumn _CrossRoadNameDataGridViewColumn;
		private DataGridViewTextBoxColumn _RegionDataGridViewColumn;
		private DataGridViewTextBoxColumn _CountyNameDataGridViewColumn;
		private DataGridViewTextBoxColumn _CountyNumberDataGridViewColumn;
		private DataGridViewTextBoxColumn _InterchangeConfigurationDataGridViewColumn;	
	}
}
