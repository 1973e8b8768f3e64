/*
 * Compares local MIRE road data with JALLETEC data one field at a time, lists the segments that
 * the chosen filter picks out, and writes the local values of checked rows to the JALLETEC side.
 * Form_Load runs the MIRE population procedure, builds the field and legal-system lists, and loads
 * the first field's rows. Selecting a field reloads the grid, and the filter controls rebuild the
 * RowFilter on the current view. Apply bulk-copies the checked rows into a session temp table,
 * runs the field's stored procedure in one transaction, then drops that field's cached view and
 * reloads it. _CurrentMIREField chooses the view, the filter columns and the procedure, and
 * _DataViews caches one loaded view per field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls.ResponsiveControl;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.TalvaDor
{
	public class MIRESegsApplyToJALLETECForm : RSLDCBaseForm
	{
		#region [Enums]
		/// <summary>
		/// Values are stored as ints in the hidden MIREField column of _MIREFieldsGrid and cast
		/// back on selection; they also key the _DataViews cache.
		/// </summary>
		private enum MIREFields
		{
			SurfaceType,
			ThroughLanes,
			MedianType,
			FacilityType,
			TravelDirection,
			AccessControl,
			IsPaved
		}
		#endregion

		#region [Members]
		private BuiltinMapLayer _RoadMapLayer;
		private SubmissionFormSettings _Settings;
		/// <summary>
		/// Drives every per-field switch below, so it must be set before PopulateDataView,
		/// UpdateDataGridFilter or ApplyLocalToJALLETEC run.
		/// </summary>
		private MIREFields _CurrentMIREField;
		/// <summary>
		/// The view bound to _DataGrid. Its RowFilter decides which rows Apply and Check All act
		/// on.
		/// </summary>
		private DataView _CurrentDataView;
		/// <summary>
		/// Rows carry a Checked flag toggled by _LegalSystemGrid clicks and read when the
		/// legal-system clause of the filter is built.
		/// </summary>
		private DataTable _LegalSystemTable;
		/// <summary>
		/// One view per field, filled on first load. Because the cached view is reused, Checked
		/// marks survive switching away and back until an apply removes the entry.
		/// </summary>
		private Dictionary<MIREFields, DataView> _DataViews = new Dictionary<MIREFields, DataView>();
		#endregion

		#region [Designer Members]
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.Label _LabelMIREData;
		private System.Windows.Forms.Label _LabelJALLETECData;
		private System.Windows.Forms.RadioButton _UndefinedRadioButton;
		private System.Windows.Forms.RadioButton _DifferentRadioButton;
		private System.Windows.Forms.DataGridView _DataGrid;
		private System.Windows.Forms.CheckBox _AllLegalSystemsCheckBox;
		private System.Windows.Forms.Label _LabelRecordCount;
		private DALRINOR.WinForms.Controls.ResponsiveControl.Button _ApplyButton;
		private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _ZoomToHighlightedMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _SelectHighlightedMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem _CheckAllMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _UncheckAllMenuItem;
		private System.Windows.Forms.DataGridView _MIREFieldsGrid;
		private System.Windows.Forms.DataGridView _LegalSystemGrid;
		#endregion

		#region [Properties]
		/// <summary>
		/// Returns the map UIDs of every segment on the highlighted row's PRNo that lies inside its
		/// Bmp..Emp range. For a row with PRNo 5, Bmp 0.000 and Emp 1.200, it returns segments of
		/// PRNo 5 with Bmp &gt;= 0.000 and Emp &lt;= 1.200. Each read queries the database, and the
		/// list is empty when no row is selected.
		/// </summary>
		private List<int> SelectedShapeUIDList
		{
			get
			{
				var uids = new List<int>();

				var dataRowView = (_DataGrid.SelectedRows.Count > 0 ? _DataGrid.SelectedRows[0] : null)?.DataBoundItem as DataRowView;
				if (dataRowView != null)
				{
					var prNo = dataRowView["PRNo"].ToValueOrDefault<int>();
					var bmp = dataRowView["Bmp"].ToValueOrDefault<decimal>();
					var emp = dataRowView["Emp"].ToValueOrDefault<decimal>();

					var sql = @"SELECT shp.UID
FROM RSUser.TTK_RptSeg_FEA shp INNER JOIN dbo.ROAD_Segment seg on shp.ID=seg.ID
WHERE seg.PRNo=@PRNo and seg.Bmp>=@Bmp AND seg.Emp<=@Emp";

					var dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PRNo", prNo, "@Bmp", bmp, "@Emp", emp);
					foreach (DataRow dataRow in dt.Rows)
					{
						uids.Add(dataRow["UID"].ToValueOrDefault<int>());
					}
				}

				return uids;
			}
		}
		#endregion

		#region [Constructor/Dispose]
		internal MIRESegsApplyToJALLETECForm(TalvaDorModuleSettings settings, BuiltinMapLayer roadMapLayer)
		{
			InitializeComponent();

			_ApplyButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

			// The record count stays blank until the first call to UpdateDataGridFilter.
			_Settings = settings.MIREMDOTFormSettings;
			_RoadMapLayer = roadMapLayer;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_DataGrid);

			_LabelRecordCount.Text = String.Empty;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region [Event Handlers]
		private void _AllLegalSystemsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The legal-system list only matters when not every system is included, so it is
				// shown only while the box is unchecked.
				_LegalSystemGrid.Visible = !_AllLegalSystemsCheckBox.Checked;

				// Uses the same key as the HushHelper scope in InitializeFilterItems, so changes
				// made while that scope is open skip the refilter.
				if (HushHelper.IsKeyHushed(_MIREFieldsGrid))
				{
					return;
				}

				UpdateDataGridFilter();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _ApplyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Count honours the RowFilter, so an empty filtered view does nothing.
				if (_CurrentDataView.Count == 0)
				{
					return;
				}

				// ToTable copies only the rows that pass the current filter. A checked row hidden
				// by the filter is therefore not applied.
				var rowsToEdit = _CurrentDataView.ToTable().Select("Checked=1");
				if (rowsToEdit.Length == 0)
				{
					return;
				}

				ApplyLocalToJALLETEC(rowsToEdit);
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _CheckUncheckMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The Tag strings "True" and "False" are set on the two menu items in
				// InitializeComponent.
				var check = ((ToolStripMenuItem)sender).Tag == "True";

				// Enumerating the view touches only the rows the filter shows.
				foreach (DataRowView item in _CurrentDataView)
				{
					item["Checked"] = check;
				}

				_DataGrid.Refresh();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _DataGrid_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if(_DataGrid.RowCount == 0)
				{
					return;
				}

				var hit = _DataGrid.HitTest(e.X, e.Y);
				if (hit.RowIndex == -1)
				{
					return;
				}

				// Selecting the row under the pointer makes the context-menu items act on that
				// row, because SelectedShapeUIDList reads SelectedRows[0].
				if (_DataGrid.CurrentRow.Index != hit.RowIndex)
				{
					_DataGrid.ClearSelection();
					_DataGrid.Rows[hit.RowIndex].Selected = true;
				}

				// The grid is read-only with programmatic editing, so the check box in the first
				// column is toggled here. This relies on Checked being the first bound column.
				if (hit.ColumnIndex == 0)
				{
					var dataRowView = _DataGrid.Rows[hit.RowIndex].DataBoundItem as DataRowView;
					dataRowView["Checked"] = !dataRowView["Checked"].ToValueOrDefault<bool>();
					_DataGrid.Refresh();
				}
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void Form_Load(object sender, System.EventArgs e)
		{
			try
			{
				if (_Settings.MIREFormState.Size.Width == 0)
				{
					if (_Settings.MIREFormState.Size.Height == 0)
					{
						//Form hasn't been opened before so we want it to show centered in the parent window.
						StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					}
				}

				_Settings.MIREFormState.BindTo(this);
				_Settings.MIREFormState.Apply();

				// Matches the first row that InitializeFilterItems adds to the field list.
				_CurrentMIREField = MIREFields.SurfaceType;

				// Runs before any view is read so that the Diff views query freshly populated
				// data. The call allows 60 seconds.
				DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_PopulateROAD_MIRE", 60);

				InitializeFilterItems();
				// Called directly because selection changes made while the field grid is bound
				// fall inside the hushed scope and do not load anything.
				UpdateDataGrid();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _LegalSystemGrid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				var rowView = _LegalSystemGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
				if (rowView == null)
				{
					return;
				}

				var isChecked = rowView["Checked"].ToValueOrDefault<bool>();
				// _LegalSystemGrid is read-only, so a click anywhere on the row toggles the flag,
				// and the filter is rebuilt at once.
				rowView["Checked"] = !isChecked;
				_LegalSystemGrid.Refresh();

				UpdateDataGridFilter();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _LocalDataFilter_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Both radio buttons share this handler. One click fires CheckedChanged on both,
				// so the filter is rebuilt twice.
				if (HushHelper.IsKeyHushed(_MIREFieldsGrid))
				{
					return;
				}

				UpdateDataGridFilter();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _MIREFieldsGrid_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				var rowView = _MIREFieldsGrid.CurrentRow?.DataBoundItem as DataRowView;
				if (rowView == null)
				{
					return;
				}

				var fieldName = rowView["FieldName"].ToString();

				if (HushHelper.IsKeyHushed(_MIREFieldsGrid))
				{
					return;
				}

				// The hidden MIREField column holds the enum's int value added in
				// InitializeFilterItems.
				_CurrentMIREField = (MIREFields)int.Parse(rowView["MIREField"].ToString());

				UpdateDataGrid();
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _SelectHighlightedMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				var uids = SelectedShapeUIDList;
				if (uids.Count == 0)
				{
					return;
				}

				// Selects the shapes on the road layer, then zooms to and flashes them.
				_RoadMapLayer.SelectShapes(uids, false);
				ZoomToShape(uids);
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _ZoomToHighlightedMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				var uids = SelectedShapeUIDList;
				if (uids.Count == 0)
				{
					return;
				}

				ZoomToShape(uids);
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		#endregion

		#region [Private Methods]
		private void ApplyLocalToJALLETEC(DataRow[] rows)
		{
			// Cancel returns before any database work, and no rows are changed.
			var message = $"This will apply the Local MIRE data for the selected fields to JALLETEC data for all checked rows. Continue?";
			if (MessageBox.Show(this, message, "Apply Local to JALLETEC", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
			{
				return;
			}

			var procName = string.Empty;
			var JALLETECField = string.Empty;
			var localField = string.Empty;
			Type localFieldType = null;

			// Each case sets the procedure, the temp-table column definition (name plus SQL type)
			// and the local source column with its .NET type. The .NET type matches the SQL type:
			// tinyint uses byte and smallint uses short.
			switch (_CurrentMIREField)
			{
				case MIREFields.SurfaceType:
					procName = "dbo.MIRE_LocalToJALLETEC_SurfaceType";
					JALLETECField = "MIRESurfType tinyint";
					localField = "LocalSurfaceTypeCode";
					localFieldType = typeof(byte);
					break;
				case MIREFields.ThroughLanes:
					procName = "dbo.MIRE_LocalToJALLETEC_ThruLanes";
					JALLETECField = "MIREThruLanes tinyint";
					localField = "LocalThruLanesCode";
					localFieldType = typeof(byte);
					break;
				case MIREFields.MedianType:
					procName = "dbo.MIRE_LocalToJALLETEC_MedianType";
					JALLETECField = "MIREMedianType smallint";
					localField = "LocalMedianTypeCode";
					localFieldType = typeof(short);
					break;
				case MIREFields.FacilityType:
					procName = "dbo.MIRE_LocalToJALLETEC_FacilityType";
					JALLETECField = "MIREFacilityType smallint";
					localField = "LocalFacilityTypeCode";
					localFieldType = typeof(short);
					break;
				case MIREFields.TravelDirection:
					procName = "dbo.MIRE_LocalToJALLETEC_TravelDirection";
					JALLETECField = "MIRETravelDirection smallint";
					localField = "LocalTravelDirectionCode";
					localFieldType = typeof(short);
					break;
				case MIREFields.AccessControl:
					procName = "dbo.MIRE_LocalToJALLETEC_AccessControl";
					JALLETECField = "MIREAccessControl smallint";
					localField = "LocalAccessControlCode";
					localFieldType = typeof(short);
					break;
				case MIREFields.IsPaved:
					procName = "dbo.MIRE_LocalToJALLETEC_IsPaved";
					JALLETECField = "JALLETECPaved smallint";
					localField = "LocalPavedCode";
					localFieldType = typeof(short);
					break;
			}

			// Runs inside LongProcessRunnerForm. Grid updates are marshalled back through
			// DoOnUIThread.
			ThreadStart threadStart = () =>
			{
				using (var sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					sqlConnection.Open();

					using (var transaction = sqlConnection.BeginTransaction())
					{
						// The key is (PRNo, Bmp), so two checked rows with the same PRNo and Bmp
						// make the bulk copy fail. The transaction is then disposed without Commit
						// and nothing is written. The fourth column takes its name and type from
						// JALLETECField.
						var createTempTable = $@"CREATE TABLE #MIRE (PRNo int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, {JALLETECField},
PRIMARY KEY (PRNo, Bmp))";

						DALUtils.Inline.ExecuteNonQuery(transaction, createTempTable);

						// With no column mappings, SqlBulkCopy matches columns by ordinal. The
						// fourth column of tbl, named after the local field, therefore fills the
						// JALLETEC-named fourth column of #MIRE.
						var bulkData = new SqlBulkCopy(sqlConnection, SqlBulkCopyOptions.Default, transaction);
						bulkData.DestinationTableName = "#MIRE";

						var tbl = new DataTable();
						tbl.Columns.Add("PRNo", typeof(int));
						tbl.Columns.Add("Bmp", typeof(decimal));
						tbl.Columns.Add("Emp", typeof(decimal));
						tbl.Columns.Add(localField, localFieldType);

						foreach (DataRow row in rows)
						{
							var dr = tbl.NewRow();
							dr["PRNo"] = row["PRNo"];
							dr["Bmp"] = row["Bmp"];
							dr["Emp"] = row["Emp"];
							// Only the key columns and the current field's local code are sent.
							// Every other column of the grid row is ignored.
							dr[localField] = row[localField];

							tbl.Rows.Add(dr);
						}

						bulkData.WriteToServer(tbl);

						// The procedure runs on the same connection and transaction, so it can see
						// the session temp table #MIRE. If it throws, Commit is skipped and the
						// bulk-copied rows are rolled back with the transaction.
						DALUtils.Inline.ExecuteNonQuery(transaction, procName, 60);

						transaction.Commit();
					}

					sqlConnection.Close();
				}

				//Clear the cached data view and update the data grid
				_DataViews.Remove(_CurrentMIREField);

				UIExtensions.DoOnUIThread((Control)this, (MethodInvoker)delegate
					{
						UpdateDataGrid();
					});
			};

			using(var f = new LongProcessRunnerForm(threadStart, "Applying Changes..."))
			{
				Cursor = Cursors.WaitCursor;
				f.ShowDialog(this);
				Cursor = Cursors.Default;
			}
		}

		private void InitializeFilterItems()
		{
			// Binding the two grids raises selection events. The handlers that check this key skip
			// them while the scope is open.
			using (new HushHelper(_MIREFieldsGrid))
			{
				_LegalSystemTable = new DataTable();
				_LegalSystemTable.Columns.Add("Checked", typeof(bool));
				_LegalSystemTable.Columns.Add("ID", typeof(int));
				_LegalSystemTable.Columns.Add("Description", typeof(string));

				foreach (LegalSystemLookupValue item in Lookups.LegalSystemLookup)
				{
					// ID 1 is left out to match PopulateDataView, whose query excludes
					// LegalSystemCode 1.
					if (item.ID == 1)
					{
						continue;
					}

					// The Checked column is left unset here. It becomes a bool only after the
					// first click in _LegalSystemGrid.
					var row = _LegalSystemTable.NewRow();
					row["ID"] = item.ID;
					row["Description"] = item.Description;
					_LegalSystemTable.Rows.Add(row);
				}

				_LegalSystemGrid.DataSource = _LegalSystemTable;
				_LegalSystemGrid.Columns["ID"].Visible = false;
				_LegalSystemGrid.Columns["Checked"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

				// Rows are added in enum order, so the first row shown is SurfaceType, the field
				// Form_Load starts with.
				var dt = new DataTable();
				dt.Columns.Add("FieldName", typeof(string));
				dt.Columns.Add("MIREField", typeof(int));

				var dr = dt.NewRow();
				dr["FieldName"] = "Surface Type";
				dr["MIREField"] = MIREFields.SurfaceType;
				dt.Rows.Add(dr);

				dr = dt.NewRow();
				dr["FieldName"] = "Through Lanes";
				dr["MIREField"] = MIREFields.ThroughLanes;
				dt.Rows.Add(dr);

				dr = dt.NewRow();
				dr["FieldName"] = "Median Type";
				dr["MIREField"] = MIREFields.MedianType;
				dt.Rows.Add(dr);

				dr = dt.NewRow();
				dr["FieldName"] = "Facility Type";
				dr["MIREField"] = MIREFields.FacilityType;
				dt.Rows.Add(dr);

				dr = dt.NewRow();
				dr["FieldName"] = "Travel Direction";
				dr["MIREField"] = MIREFields.TravelDirection;
				dt.Rows.Add(dr);

				dr = dt.NewRow();
				dr["FieldName"] = "Access Control";
				dr["MIREField"] = MIREFields.AccessControl;
				dt.Rows.Add(dr);

				dr = dt.NewRow();
				dr["FieldName"] = "Paved";
				dr["MIREField"] = MIREFields.IsPaved;
				dt.Rows.Add(dr);

				_MIREFieldsGrid.DataSource = dt;
				_MIREFieldsGrid.Columns["MIREField"].Visible = false;
			}
		}

		private DataView PopulateDataView()
		{
			// The default case throws for any value outside the seven enum members, so the select
			// below never runs against an empty view name.
			var viewName = string.Empty;

			switch (_CurrentMIREField)
			{
				case MIREFields.SurfaceType:
					viewName = "dbo.MIRE_SurfTypeDiff_VIEW";
					break;
				case MIREFields.ThroughLanes:
					viewName = "dbo.MIRE_ThruLanesDiff_VIEW";
					break;
				case MIREFields.MedianType:
					viewName = "dbo.MIRE_MedianTypeDiff_VIEW";
					break;
				case MIREFields.FacilityType:
					viewName = "dbo.MIRE_FacilityTypeDiff_VIEW";
					break;
				case MIREFields.TravelDirection:
					viewName = "dbo.MIRE_TravelDirectionDiff_VIEW";
					break;
				case MIREFields.AccessControl:
					viewName = "dbo.MIRE_AccessControlDiff_VIEW";
					break;
				case MIREFields.IsPaved:
					viewName = "dbo.MIRE_IsPavedDiff_VIEW";
					break;
				default:
					throw new System.Exception("Invalid MIRE Field Value set. Cannot Populate data view.");
			}

			// Legal system 1 is excluded here as well as in the legal-system list. Rows are sorted
			// by SortName, then PRNo, then Bmp.
			var sql = $"SELECT * FROM {viewName} WHERE LegalSystemCode!=1 ORDER BY SortName, PRNo, Bmp";

			// Only the first request for a field hits the database. Later requests return the same
			// DataView object, along with its current RowFilter and Checked values.
			if (!_DataViews.ContainsKey(_CurrentMIREField))
			{
				var dataTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
				_DataViews.Add(_CurrentMIREField, new DataView(dataTable));
			}

			return _DataViews[_CurrentMIREField];
		}

		private void UpdateDataGrid()
		{
			// Clearing the view first stops the filter handlers from touching the previous field's
			// view while the load runs.
			_CurrentDataView = null;

			ThreadStart threadStart = () =>
			{
				_CurrentDataView = PopulateDataView();

				UIExtensions.DoOnUIThread(this, () =>
				{
					if (_CurrentDataView == null)
					{
						return;
					}

					// The Checked column comes from the view query. Clearing ReadOnly lets the
					// click handlers and Check All write to it.
					_CurrentDataView.Table.Columns["Checked"].ReadOnly = false;

					// The filter is applied before binding, so the grid's first render already
					// shows the filtered rows and the record count is current.
					UpdateDataGridFilter();
					_DataGrid.DataSource = null;
					_DataGrid.DataSource = _CurrentDataView;

					var columnsToHide = new List<string> { "Bmp", "Emp", "SortName" };
					foreach (DataGridViewColumn column in _DataGrid.Columns)
					{
						// The Code columns stay in the table, because the filter and the bulk copy
						// read them, but they are hidden from the user.
						if (column.DataPropertyName.EndsWith("Code") || columnsToHide.Contains(column.DataPropertyName))
						{
							column.Visible = false;
						}

						if (column.DataPropertyName == "Checked")
						{
							column.HeaderText = string.Empty;
						}
					}
				});
			};

			using (var f = new LongProcessRunnerForm(threadStart, "Loading Data..."))
			{
				Cursor = Cursors.WaitCursor;
				f.ShowDialog(this);
				Cursor = Cursors.Default;
			}
		}

		private void UpdateDataGridFilter()
		{
			try
			{
				var filter = string.Empty;
				var localField = string.Empty;
				var jalletecField = string.Empty;
				var undefinedValue = 0;

				switch (_CurrentMIREField)
				{
					case MIREFields.SurfaceType:
						localField = "LocalSurfaceTypeCode";
						jalletecField = "JALLETECSurfaceTypeCode";
						break;
					case MIREFields.ThroughLanes:
						// Through lanes are filtered on the bracketed display columns rather than
						// Code columns. Both names must match the view's column names exactly.
						localField = "[Local Thru Lanes]";
						jalletecField = "[JALLETEC MIRE Thru Lanes]";
						break;
					case MIREFields.MedianType:
						localField = "LocalMedianTypeCode";
						jalletecField = "JALLETECMedianTypeCode";
						break;
					case MIREFields.FacilityType:
						localField = "LocalFacilityTypeCode";
						jalletecField = "JALLETECFacilityTypeCode";
						break;
					case MIREFields.TravelDirection:
						localField = "LocalTravelDirectionCode";
						jalletecField = "JALLETECTravelDirectionCode";
						break;
					case MIREFields.AccessControl:
						localField = "LocalAccessControlCode";
						jalletecField = "JALLETECAccessControlCode";
						break;
					case MIREFields.IsPaved:
						localField = "LocalPavedCode";
						jalletecField = "JALLETECPavedCode";
						undefinedValue = 99;
						break;
				}

				if (!string.IsNullOrEmpty(localField))
				{
					// Rows where the local value equals the undefined code are always excluded.
					// "Different" keeps rows where the JALLETEC value is also defined; "Undefined"
					// keeps rows where it equals the code. That code is 0 for every field except
					// IsPaved, where it is 99. So for IsPaved the filter reads
					// "JALLETECPavedCode=99 AND LocalPavedCode<>99".
					if (_DifferentRadioButton.Checked)
					{
						filter = string.Format($"{jalletecField}<>{undefinedValue} AND {localField}<>{undefinedValue}");
					}
					else
					{
						filter = string.Format($"{jalletecField}={undefinedValue} AND {localField}<>{undefinedValue}");
					}
				}

				// The legal-system clause is ANDed onto the field filter. For checked IDs 2 and 5,
				// it appends "LegalSystemCode IN (2,5)". If no system is checked, no clause is
				// added and all systems are shown.
				if (!_AllLegalSystemsCheckBox.Checked)
				{
					var legalSystems = string.Empty;

					foreach (DataRow row in _LegalSystemTable.Rows)
					{
						var checkedItem = row["Checked"].ToValueOrDefault<bool>();
						if (checkedItem)
						{
							var codeID = row["ID"].ToValueOrDefault<int>();
							if (!string.IsNullOrEmpty(legalSystems))
							{
								legalSystems += ",";
							}
							legalSystems += codeID.ToString();
						}
					}

					if (!string.IsNullOrEmpty(legalSystems))
					{
						if (!string.IsNullOrEmpty(filter))
						{
							filter += " AND ";
						}

						filter += "LegalSystemCode IN (" + legalSystems + ")";
					}
				}

				Trace.WriteLine("Filter: " + filter, typeof(MIRESegsApplyToJALLETECForm).Name);
				// Setting RowFilter re-evaluates the view immediately, so the count on the next
				// line reflects the new filter.
				_CurrentDataView.RowFilter = filter;
				_LabelRecordCount.Text = $"{_CurrentDataView.Count} records";
			}
			catch (System.Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void ZoomToShape(List<int> uids)
		{
			// After zooming, the viewer is refreshed before flashing so the flash is drawn on the
			// updated extent.
			_RoadMapLayer.ZoomTo(uids, 20);
			_RoadMapLayer.DRAROVELLayer.Viewer.Refresh();
			_RoadMapLayer.FlashShapes(uids);
		}
		#endregion

		#region [Designer]
		/// <summary>
		/// Builds a three-column, six-row layout. It starts in Undefined mode with all legal
		/// systems included and the legal-system grid hidden, which matches the filter
		/// UpdateDataGridFilter builds on the first load. The Check All and Uncheck All items carry
		/// the Tag strings read by their shared click handler, and both radio buttons share one
		/// CheckedChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle legalSystemCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			_TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			_LabelMIREData = new System.Windows.Forms.Label();
			_DataGrid = new System.Windows.Forms.DataGridView();
			_ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
			_ZoomToHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_SelectHighlightedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			_CheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_UncheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			_LabelRecordCount = new System.Windows.Forms.Label();
			_ApplyButton = new DALRINOR.WinForms.Controls.ResponsiveControl.Button();
			_UndefinedRadioButton = new System.Windows.Forms.RadioButton();
			_LabelJALLETECData = new System.Windows.Forms.Label();
			_MIREFieldsGrid = new System.Windows.Forms.DataGridView();
			_LegalSystemGrid = new System.Windows.Forms.DataGridView();
			_DifferentRadioButton = new System.Windows.Forms.RadioButton();
			_AllLegalSystemsCheckBox = new System.Windows.Forms.CheckBox();
			_TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(_DataGrid)).BeginInit();
			_ContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(_MIREFieldsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_LegalSystemGrid)).BeginInit();
			SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			_TableLayoutPanel.ColumnCount = 3;
			_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			_TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_TableLayoutPanel.Controls.Add(_LabelMIREData, 0, 0);
			_TableLayoutPanel.Controls.Add(_DataGrid, 0, 4);
			_TableLayoutPanel.Controls.Add(_LabelRecordCount, 0, 5);
			_TableLayoutPanel.Controls.Add(_ApplyButton, 2, 5);
			_TableLayoutPanel.Controls.Add(_UndefinedRadioButton, 2, 1);
			_TableLayoutPanel.Controls.Add(_LabelJALLETECData, 2, 0);
			_TableLayoutPanel.Controls.Add(_MIREFieldsGrid, 0, 1);
			_TableLayoutPanel.Controls.Add(_LegalSystemGrid, 1, 1);
			_TableLayoutPanel.Controls.Add(_DifferentRadioButton, 2, 2);
			_TableLayoutPanel.Controls.Add(_AllLegalSystemsCheckBox, 1, 0);
			_TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			_TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			_TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			_TableLayoutPanel.Name = "_TableLayoutPanel";
			_TableLayoutPanel.RowCount = 6;
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			_TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			_TableLayoutPanel.Size = new System.Drawing.Size(909, 548);
			_TableLayoutPanel.TabIndex = 0;
			// 
			// _LabelMIREData
			// 
			_LabelMIREData.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			_LabelMIREData.AutoSize = true;
			_LabelMIREData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_LabelMIREData.Location = new System.Drawing.Point(3, 4);
			_LabelMIREData.Name = "_LabelMIREData";
			_LabelMIREData.Size = new System.Drawing.Size(104, 13);
			_LabelMIREData.TabIndex = 0;
			_LabelMIREData.Text = "MIRE Data Field:";
			// 
			// _DataGrid
			// 
			_DataGrid.AllowUserToAddRows = false;
			_DataGrid.AllowUserToDeleteRows = false;
			_DataGrid.AllowUserToResizeRows = false;
			_DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_TableLayoutPanel.SetColumnSpan(_DataGrid, 3);
			_DataGrid.ContextMenuStrip = _ContextMenuStrip;
			_DataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			_DataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			_DataGrid.Location = new System.Drawing.Point(3, 198);
			_DataGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			_DataGrid.MultiSelect = false;
			_DataGrid.Name = "_DataGrid";
			_DataGrid.ReadOnly = true;
			_DataGrid.RowHeadersVisible = false;
			_DataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			_DataGrid.Size = new System.Drawing.Size(903, 315);
			_DataGrid.TabIndex = 7;
			_DataGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(_DataGrid_MouseDown);
			// 
			// _ContextMenuStrip
			// 
			_ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			_ZoomToHighlightedMenuItem,
			_SelectHighlightedMenuItem,
			toolStripSeparator1,
			_CheckAllMenuItem,
			_UncheckAllMenuItem});
			_ContextMenuStrip.Name = "_ContextMenuStrip";
			_ContextMenuStrip.Size = new System.Drawing.Size(237, 98);
			// 
			// _ZoomToHighlightedMenuItem
			// 
			_ZoomToHighlightedMenuItem.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Selection;
			_ZoomToHighlightedMenuItem.Name = "_ZoomToHighlightedMenuItem";
			_ZoomToHighlightedMenuItem.Size = new System.Drawing.Size(236, 22);
			_ZoomToHighlightedMenuItem.Text = "Zoom to Highlighted Segment";
			_ZoomToHighlightedMenuItem.Click += new System.EventHandler(_ZoomToHighlightedMenuItem_Click);
			// 
			// _SelectHighlightedMenuItem
			// 
			_SelectHighlightedMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.tool_select_line;
			_SelectHighlightedMenuItem.Name = "_SelectHighlightedMenuItem";
			_SelectHighlightedMenuItem.Size = new System.Drawing.Size(236, 22);
			_SelectHighlightedMenuItem.Text = "Select Highlighted Segment";
			_SelectHighlightedMenuItem.Click += new System.EventHandler(_SelectHighlightedMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(233, 6);
			// 
			// _CheckAllMenuItem
			// 
			_CheckAllMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.check;
			_CheckAllMenuItem.Name = "_CheckAllMenuItem";
			_CheckAllMenuItem.Size = new System.Drawing.Size(236, 22);
			_CheckAllMenuItem.Tag = "True";
			_CheckAllMenuItem.Text = "Check All";
			_CheckAllMenuItem.Click += new System.EventHandler(_CheckUncheckMenuItem_Click);
			// 
			// _UncheckAllMenuItem
			// 
			_UncheckAllMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.uncheck;
			_UncheckAllMenuItem.Name = "_UncheckAllMenuItem";
			_UncheckAllMenuItem.Size = new System.Drawing.Size(236, 22);
			_UncheckAllMenuItem.Tag = "False";
			_UncheckAllMenuItem.Text = "Uncheck All";
			_UncheckAllMenuItem.Click += new System.EventHandler(_CheckUncheckMenuItem_Click);
			// 
			// _LabelRecordCount
			// 
			_LabelRecordCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			_LabelRecordCount.AutoSize = true;
			_LabelRecordCount.Location = new System.Drawing.Point(3, 535);
			_LabelRecordCount.Name = "_LabelRecordCount";
			_LabelRecordCount.Size = new System.Drawing.Size(35, 13);
			_LabelRecordCount.TabIndex = 10;
			_LabelRecordCount.Text = "label1";
			// 
			// _ApplyButton
			// 
			_ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			_ApplyButton.AutoSize = true;
			_ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			_ApplyButton.Location = new System.Drawing.Point(685, 518);
			_ApplyButton.Name = "_ApplyButton";
			_ApplyButton.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			_ApplyButton.Size = new System.Drawing.Size(221, 27);
			_ApplyButton.TabIndex = 11;
			_ApplyButton.Text = "Apply Local MIRE Data to JALLETEC Data";
			_ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			_ApplyButton.UseVisualStyleBackColor = true;
			_ApplyButton.Click += new System.EventHandler(_ApplyButton_Click);
			// 
			// _UndefinedRadioButton
			// 
			_UndefinedRadioButton.AutoSize = true;
			_UndefinedRadioButton.Checked = true;
			_UndefinedRadioButton.Location = new System.Drawing.Point(362, 19);
			_UndefinedRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			_UndefinedRadioButton.Name = "_UndefinedRadioButton";
			_UndefinedRadioButton.Size = new System.Drawing.Size(109, 17);
			_UndefinedRadioButton.TabIndex = 4;
			_UndefinedRadioButton.TabStop = true;
			_UndefinedRadioButton.Text = "JALLETEC Undefined";
			_UndefinedRadioButton.UseVisualStyleBackColor = true;
			_UndefinedRadioButton.CheckedChanged += new System.EventHandler(_LocalDataFilter_CheckChanged);
			// 
			// _LabelJALLETECData
			// 
			_LabelJALLETECData.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			_LabelJALLETECData.AutoSize = true;
			_LabelJALLETECData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_LabelJALLETECData.Location = new System.Drawing.Point(362, 4);
			_LabelJALLETECData.Name = "_LabelJALLETECData";
			_LabelJALLETECData.Size = new System.Drawing.Size(110, 13);
			_LabelJALLETECData.TabIndex = 1;
			_LabelJALLETECData.Text = "JALLETEC Data Filter:";
			// 
			// _MIREFieldsGrid
			// 
			_MIREFieldsGrid.AllowUserToAddRows = false;
			_MIREFieldsGrid.AllowUserToDeleteRows = false;
			_MIREFieldsGrid.AllowUserToResizeColumns = false;
			_MIREFieldsGrid.AllowUserToResizeRows = false;
			_MIREFieldsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			_MIREFieldsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_MIREFieldsGrid.ColumnHeadersVisible = false;
			_MIREFieldsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			_MIREFieldsGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			_MIREFieldsGrid.Location = new System.Drawing.Point(3, 19);
			_MIREFieldsGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			_MIREFieldsGrid.Name = "_MIREFieldsGrid";
			_MIREFieldsGrid.ReadOnly = true;
			_MIREFieldsGrid.RowHeadersVisible = false;
			_TableLayoutPanel.SetRowSpan(_MIREFieldsGrid, 3);
			_MIREFieldsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			_MIREFieldsGrid.Size = new System.Drawing.Size(174, 175);
			_MIREFieldsGrid.TabIndex = 12;
			_MIREFieldsGrid.SelectionChanged += new System.EventHandler(_MIREFieldsGrid_SelectionChanged);
			// 
			// _LegalSystemGrid
			// 
			_LegalSystemGrid.AllowUserToAddRows = false;
			_LegalSystemGrid.AllowUserToDeleteRows = false;
			_LegalSystemGrid.AllowUserToResizeColumns = false;
			_LegalSystemGrid.AllowUserToResizeRows = false;
			_LegalSystemGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			_LegalSystemGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_LegalSystemGrid.ColumnHeadersVisible = false;
			legalSystemCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			legalSystemCellStyle.BackColor = System.Drawing.SystemColors.Window;
			legalSystemCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			legalSystemCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
			legalSystemCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
			legalSystemCellStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			legalSystemCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			_LegalSystemGrid.DefaultCellStyle = legalSystemCellStyle;
			_LegalSystemGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			_LegalSystemGrid.Location = new System.Drawing.Point(183, 20);
			_LegalSystemGrid.Name = "_LegalSystemGrid";
			_LegalSystemGrid.ReadOnly = true;
			_LegalSystemGrid.RowHeadersVisible = false;
			_TableLayoutPanel.SetRowSpan(_LegalSystemGrid, 3);
			_LegalSystemGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			_LegalSystemGrid.Size = new System.Drawing.Size(173, 173);
			_LegalSystemGrid.TabIndex = 13;
			_LegalSystemGrid.Visible = false;
			_LegalSystemGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(_LegalSystemGrid_CellClick);
			// 
			// _DifferentRadioButton
			// 
			_DifferentRadioButton.AutoSize = true;
			_DifferentRadioButton.Location = new System.Drawing.Point(362, 40);
			_DifferentRadioButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			_DifferentRadioButton.Name = "_DifferentRadioButton";
			_DifferentRadioButton.Size = new System.Drawing.Size(152, 17);
			_DifferentRadioButton.TabIndex = 5;
			_DifferentRadioButton.Text = "JALLETEC Different from Local";
			_DifferentRadioButton.UseVisualStyleBackColor = true;
			_DifferentRadioButton.CheckedChanged += new System.EventHandler(_LocalDataFilter_CheckChanged);
			// 
			// _AllLegalSystemsCheckBox
			// 
			_AllLegalSystemsCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			_AllLegalSystemsCheckBox.AutoSize = true;
			_AllLegalSystemsCheckBox.Checked = true;
			_AllLegalSystemsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			_AllLegalSystemsCheckBox.Location = new System.Drawing.Point(183, 0);
			_AllLegalSystemsCheckBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			_AllLegalSystemsCheckBox.Name = "_AllLegalSystemsCheckBox";
			_AllLegalSystemsCheckBox.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
			_AllLegalSystemsCheckBox.Size = new System.Drawing.Size(113, 17);
			_AllLegalSystemsCheckBox.TabIndex = 9;
			_AllLegalSystemsCheckBox.Text = "All Legal Systems";
			_AllLegalSystemsCheckBox.UseVisualStyleBackColor = true;
			_AllLegalSystemsCheckBox.CheckedChanged += new System.EventHandler(_AllLegalSystemsCheckBox_CheckedChanged);
			// 
			// MIRESegsApplyToJALLETECForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(909, 548);
			Controls.Add(_TableLayoutPanel);
			Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.road_8477;
			Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			MinimizeBox = false;
			Name = "MIRESegsApplyToJALLETECForm";
			Text = "Apply Local MIRE Data to JALLETEC Data";
			Load += new System.EventHandler(Form_Load);
			_TableLayoutPanel.ResumeLayout(false);
			_TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(_DataGrid)).EndInit();
			_ContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(_MIREFieldsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_LegalSystemGrid)).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
}
