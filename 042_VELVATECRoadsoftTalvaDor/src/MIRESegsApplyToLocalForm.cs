/*
 * Lets the user pick one MIRE field, lists road segments from that field's difference view,
 * narrows them by local-value state and legal system, and copies the checked rows' JALLETEC values
 * into local data. Form_Load restores window state, runs a database procedure, builds the field
 * and legal-system pickers, then calls UpdateDataGrid. UpdateDataGrid fetches or reuses a cached
 * DataView on a background runner and binds it on the UI thread. Filter controls only rewrite the
 * current view's RowFilter, while a new field choice swaps views. Apply bulk-copies checked rows
 * into a temporary table inside one transaction, runs the field's procedure, drops the cached view
 * and reloads.
 */
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Tatuk;

using DALRINOR.Common.DB.PCL.DALUtils;
using static DALRINOR.Common.Extensions.UIExtensions;
using static DALRINOR.Common.PCL.HushHelper;
using static DALRINOR.Common.PCL.PortableUtils;
using static DALRINOR.WinForms.Controls.Utilities;
using static VELVATEC.Roadsoft.Core.CoreUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.TalvaDor
{
	public partial class MIRESegsApplyToLocalForm : RSLDCBaseForm
	{
		/// <summary>
		/// Values travel through the picker grid's hidden MIREField column as ints and are cast
		/// back in _MIREFieldsGrid_SelectionChanged.
		/// </summary>
		private enum MIREFields { SurfaceType, ThroughLanes, MedianType, FacilityType, TravelDirection, AccessControl, AADT, IsPaved }

		private BuiltinMapLayer _RoadMapLayer;
		/// <summary>
		/// Holds the saved window state that Form_Load binds to and applies.
		/// </summary>
		private SubmissionFormSettings _Settings;

		/// <summary>
		/// Queries the database on every read and returns an empty list when no row is selected. It
		/// matches segments lying wholly inside the row's range: for PRNo 100 with Bmp 1.0 and Emp
		/// 2.5, segments 1.0–1.5 and 1.5–2.5 match, but 0.8–1.2 does not.
		/// </summary>
		private List<int> SelectedShapeUIDList
		{
			get
			{
				var uids = new List<int>();
				var selectedRow = _DataGrid.SelectedRows.Count > 0 ? _DataGrid.SelectedRows[0].DataBoundItem as DataRowView : null;
				if (selectedRow != null)
				{
					var prNo = selectedRow["PRNo"].ToValueOrDefault<int>();
					var bmp = selectedRow["Bmp"].ToValueOrDefault<decimal>();
					var emp = selectedRow["Emp"].ToValueOrDefault<decimal>();
					var sql =
@"SELECT shp.UID
FROM RSUser.TTK_RptSeg_FEA shp INNER JOIN dbo.ROAD_Segment seg on shp.ID=seg.ID
WHERE seg.PRNo=@PRNo and seg.Bmp>=@Bmp AND seg.Emp<=@Emp";

					var result = Inline.GetDataTable(GlobalUserInfo.ConnectionInfo, sql,
						"@PRNo", prNo, "@Bmp", bmp, "@Emp", emp);
					foreach (DataRow row in result.Rows)
					{
						uids.Add(row["UID"].ToValueOrDefault<int>());
					}
				}
				return uids;
			}
		}

		/// <summary>
		/// Set to null at the start of each UpdateDataGrid and reassigned once the view is ready;
		/// filtering and Apply read it.
		/// </summary>
		private DataView _CurrentDataView;
		private DataTable _LegalSystemTable;
		/// <summary>
		/// Caches one view per field, so each field is queried once until Apply removes its entry.
		/// </summary>
		private Dictionary<MIREFields, DataView> _DataViews = new Dictionary<MIREFields, DataView>();

		/// <summary>
		/// Chooses the view, the apply procedure and the filter columns, so it must be set before
		/// UpdateDataGrid or UpdateDataGridFilter runs.
		/// </summary>
		private MIREFields _CurrentMIREField;

		internal MIRESegsApplyToLocalForm(TalvaDorModuleSettings settings, BuiltinMapLayer roadMapLayer)
		{
			InitializeComponent();
			_ApplyButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

			_Settings = settings.MIRELocalFormSettings;
			_RoadMapLayer = roadMapLayer;

			// Grid defaults are applied after InitializeComponent so they act on the created grid.
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_DataGrid);

			// Clears the designer placeholder text; UpdateDataGridFilter fills in the count later.
			_LabelRecordCount.Text = string.Empty;
		}

		#region Event Handlers

		private void _AllLegalSystemsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The legal system grid is shown only while the user chooses individual systems.
				_LegalSystemGrid.Visible = !_AllLegalSystemsCheckBox.Checked;
				// Handlers check the hush on _MIREFieldsGrid because InitializeFilterItems binds
				// the grids under that key and must not trigger filtering midway.
				if (HushHelper.IsKeyHushed(_MIREFieldsGrid))
				{
					return;
				}

				UpdateDataGridFilter();
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void _ApplyButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_CurrentDataView.Count == 0)
				{
					return;
				}

				// ToTable copies only rows passing the current RowFilter, so checked rows hidden
				// by a filter are not applied.
				var selectedRows = _CurrentDataView.ToTable().Select("Checked=1");
				if (selectedRows.Length == 0)
				{
					return;
				}

				ApplyJALLETECToLocal(selectedRows);
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		/// <summary>
		/// Click handler for the Check and Uncheck context menu
		/// </summary>
		private void _CheckUncheckMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The Check All item carries Tag "True" and Uncheck All carries "False".
				bool check = (((ToolStripMenuItem)sender).Tag == "True");
				// Enumerating the view touches only the rows visible through the filter.
				foreach (var row in _CurrentDataView)
				{
					(row as DataRowView)["Checked"] = check;
				}
				_DataGrid.Refresh();
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		/// <summary>
		/// A right-click also lands here, so selecting the row under the pointer makes the context
		/// menu act on that row.
		/// </summary>
		private void _DataGrid_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if (_DataGrid.RowCount == 0)
				{
					return;
				}

				var hitTest = _DataGrid.HitTest(e.X, e.Y);
				if (hitTest.RowIndex == -1)
				{
					return;
				}

				// select row under the mouse
				if (_DataGrid.CurrentRow.Index != hitTest.RowIndex)
				{
					_DataGrid.ClearSelection();
					_DataGrid.Rows[hitTest.RowIndex].Selected = true;
				}

				// The grid is read-only, so a click in column 0 toggles Checked in code instead of
				// through cell editing.
				if (hitTest.ColumnIndex == 0)
				{
					var row = _DataGrid.Rows[hitTest.RowIndex].DataBoundItem as DataRowView;
					row["Checked"] = !row["Checked"].ToValueOrDefault<bool>();
					_DataGrid.Refresh();
				}
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// there is no saved FormState
				// calculate default open Location and Size
				if (_Settings.MIREFormState.Size.Width == 0)
				{
					if (_Settings.MIREFormState.Size.Height == 0)
					{
						// default the form to being positioned in @center relative to its parent 
						StartPosition = FormStartPosition.CenterParent;
					}
				}
				// BindTo runs after StartPosition is chosen so that Apply restores a saved
				// position and size over the default.
				_Settings.MIREFormState.BindTo(this);
				_Settings.MIREFormState.Apply();

				// Set before UpdateDataGrid because PopulateDataView switches on it.
				_CurrentMIREField = MIREFields.SurfaceType;

				// Runs before any difference view is queried.
				Procs.ExecuteNonQuery(GlobalUserInfo.ConnectionInfo, "dbo.MIRE_PopulateROAD_MIRE");

				// Must run before UpdateDataGrid, since UpdateDataGridFilter reads
				// _LegalSystemTable.
				InitializeFilterItems();
				UpdateDataGrid();
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		/// <summary>
		/// A click on any cell of a row toggles that system's Checked value and refilters at once.
		/// </summary>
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
				rowView["Checked"] = !isChecked;
				_LegalSystemGrid.Refresh();

				UpdateDataGridFilter();
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void _LocalDataFilter_CheckChanged(object sender, EventArgs e)
		{
			try
			{
				if (HushHelper.IsKeyHushed(_MIREFieldsGrid))
				{
					return;
				}

				UpdateDataGridFilter();
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void _MIREFieldsGrid_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				// Under cell selection CurrentRow can be null, which leaves the visible state
				// unchanged.
				var currentRow = _MIREFieldsGrid.CurrentRow?.DataBoundItem as DataRowView;
				if (currentRow == null)
				{
					return;
				}

				// Visibility is updated even while hushed, so during setup the controls match the
				// first picker row.
				bool showLocalData = currentRow["FieldName"].ToString() != "AADT";
				_LabelLocalData.Visible = showLocalData;
				_UndefinedRadioButton.Visible = showLocalData;
				_DifferentRadioButton.Visible = showLocalData;

				if (HushHelper.IsKeyHushed(_MIREFieldsGrid))
				{
					return;
				}

				// Parses the hidden int column back into the enum, then reloads. For AADT,
				// PopulateDataView supplies that field's view.
				_CurrentMIREField = (MIREFields)int.Parse(currentRow["MIREField"].ToString());
				UpdateDataGrid();
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void _SelectHighlightedMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				var uids = SelectedShapeUIDList;
				if (uids.Count == 0)
				{
					return;
				}

				// After selecting, the map also zooms to and flashes the same shapes.
				_RoadMapLayer.SelectShapes(uids, false);
				ZoomToShape(uids);
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		private void _ZoomToHighlightedMenuItem_Click(object sender, EventArgs e)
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
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		#endregion

		/// <summary>
		/// The switch chooses three things per field: the procedure, the value-column DDL for
		/// #MIRE, and the source column copied from the grid. AADT declares two columns and has no
		/// single source column.
		/// </summary>
		private void ApplyJALLETECToLocal(DataRow[] rows)
		{
			var warningMessage = $"This will apply the JALLETEC MIRE data for the selected fields to your local data for all checked rows. Continue?";
			if (MessageBox.Show(this, warningMessage, "Apply JALLETEC to Local", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
			{
				return;
			}

			// Build Directions based off the selected Field on _DataGrid, then build the call with the background thread
			var procName = string.Empty;
			var localField = string.Empty;
			var jalletecField = string.Empty;
			Type jalletecFieldType = null;
			switch (_CurrentMIREField)
			{
				case MIREFields.SurfaceType:
					procName = "dbo.MIRE_JALLETECToLocal_SurfaceType";
					localField = "MIRESurfType tinyint";
					jalletecField = "JALLETECSurfaceTypeCode";
					jalletecFieldType = typeof(byte);
					break;
				case MIREFields.ThroughLanes:
					procName = "dbo.MIRE_JALLETECToLocal_ThruLanes";
					localField = "MIREThruLanes tinyint";
					jalletecField = "MDOTMIREThroughLanesCode";
					jalletecFieldType = typeof(byte);
					break;
				case MIREFields.MedianType:
					procName = "dbo.MIRE_JALLETECToLocal_MedianType";
					localField = "MIREMedianType smallint";
					jalletecField = "JALLETECMedianTypeCode";
					jalletecFieldType = typeof(short);
					break;
				case MIREFields.FacilityType:
					procName = "dbo.MIRE_JALLETECToLocal_FacilityType";
					localField = "MIREFacilityType smallint";
					jalletecField = "JALLETECFacilityTypeCode";
					jalletecFieldType = typeof(short);
					break;
				case MIREFields.TravelDirection:
					procName = "dbo.MIRE_JALLETECToLocal_TravelDirection";
					localField = "MIRETravelDirection smallint";
					jalletecField = "JALLETECTravelDirectionCode";
					jalletecFieldType = typeof(short);
					break;
				case MIREFields.AccessControl:
					procName = "dbo.MIRE_JALLETECToLocal_AccessControl";
					localField = "MIREAccessControl smallint";
					jalletecField = "JALLETECAccessControlCode";
					jalletecFieldType = typeof(short);
					break;
				case MIREFields.AADT:
					procName = "dbo.MIRE_JALLETECToLocal_AADT";
					localField = "MIREAADT int, MIREAADTYear smallint";
					break;
				default:
					// Any field without an apply procedure, IsPaved included, throws before
					// anything is written.
					throw new NotImplementedException("Apply for " + _CurrentMIREField.ToString() + " not yet implemented");
			}

			// The work runs on a background thread while the modal progress form blocks the UI.
			// Grid updates go back through DoOnUIThread.
			using (var progress = new LongProcessRunnerForm(new ThreadStart(() =>
			{
				using (var connection = new SqlConnection(((SqlServerConnectionInfo)GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					connection.Open();
					using (var transaction = connection.BeginTransaction())
					{
						// #MIRE is a connection-scoped temp table, so the bulk copy and the
						// procedure must use this connection and transaction to see it. The key
						// (PRNo, Bmp) makes two rows with the same PRNo and Bmp fail the bulk
						// copy. The transaction is then disposed without Commit, which rolls it
						// back.
						var sql = "CREATE TABLE #MIRE (PRNo int NOT NULL, Bmp decimal(6,3) NOT NULL, Emp decimal(6,3) NOT NULL, " + localField + ",\r\n" +
								  "PRIMARY KEY (PRNo, Bmp))";
						Inline.ExecuteNonQuery(transaction, sql);

						// Without column mappings SqlBulkCopy maps columns by position. The
						// DataTable columns below must follow the #MIRE order: PRNo, Bmp, Emp,
						// then the value column or columns.
						var sbc = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, transaction);
						sbc.DestinationTableName = "#MIRE";

						var table = new DataTable();
						table.Columns.Add("PRNo", typeof(int));
						table.Columns.Add("Bmp", typeof(decimal));
						table.Columns.Add("Emp", typeof(decimal));
						// AADT copies two columns that line up with MIREAADT and MIREAADTYear.
						// Every other field copies the one column named by jalletecField.
						if (_CurrentMIREField == MIREFields.AADT)
						{
							table.Columns.Add("JalletecAADTCode", typeof(int));
							table.Columns.Add("JalletecAADTYearCode", typeof(int));
						}
						else
						{
							table.Columns.Add(jalletecField, jalletecFieldType);
						}
						foreach (var row in rows)
						{
							var newRow = table.NewRow();
							newRow["PRNo"] = row["PRNo"];
							newRow["Bmp"] = row["Bmp"];
							newRow["Emp"] = row["Emp"];
							if (_CurrentMIREField == MIREFields.AADT)
							{
								newRow["JalletecAADTCode"] = row["JalletecAADTCode"];
								newRow["JalletecAADTYearCode"] = row["JalletecAADTYearCode"];
							}
							else
							{
								newRow[jalletecField] = row[jalletecField];
							}
							table.Rows.Add(newRow);
						}
						sbc.WriteToServer(table);

						// The field-specific procedure reads #MIRE inside the same transaction.
						// Commit makes the temp-table load and the procedure's work take effect
						// together.
						Inline.ExecuteNonQuery(transaction, procName, 60);

						transaction.Commit();
					}
					connection.Close();
				}

				// we updated the MIRE fields in the table, so throw out our data views to force a refresh
				_DataViews.Remove(_CurrentMIREField);

				// The reload opens its own progress runner from the UI thread.
				this.DoOnUIThread(() => UpdateDataGrid(), false);
			}), "Applying Change..."))
			{
				Cursor = Cursors.WaitCursor;
				progress.ShowDialog(this);
				Cursor = Cursors.Default;
			}
		}

		private void InitializeFilterItems()
		{
			// Binding DataSource raises SelectionChanged on _MIREFieldsGrid. The hush keeps that
			// from starting a second load before Form_Load calls UpdateDataGrid.
			using (new HushHelper(_MIREFieldsGrid))
			{
				// Legal System Grid Filter
				_LegalSystemTable = new DataTable();
				_LegalSystemTable.Columns.Add("Checked", typeof(bool));
				_LegalSystemTable.Columns.Add("ID", typeof(int));
				_LegalSystemTable.Columns.Add("Description", typeof(string));

				foreach (var lv in Lookups.LegalSystemLookup)
				{
					// Checked is not set, so each system starts unset. With All Legal Systems
					// cleared and nothing clicked, no legal system clause is added.
					var row = _LegalSystemTable.NewRow();
					row["ID"] = lv.ID;
					row["Description"] = lv.Description;
					_LegalSystemTable.Rows.Add(row);
				}
				_LegalSystemGrid.DataSource = _LegalSystemTable;
				_LegalSystemGrid.Columns["ID"].Visible = false;
				_LegalSystemGrid.Columns["Checked"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

				// Data Grid field picker
				var dataTable = new DataTable();
				dataTable.Columns.Add("FieldName", typeof(string));
				dataTable.Columns.Add("MIREField", typeof(int));

				var row2 = dataTable.NewRow();
				row2["FieldName"] = "Surface Type";
				row2["MIREField"] = MIREFields.SurfaceType;
				dataTable.Rows.Add(row2);

				row2 = dataTable.NewRow();
				row2["FieldName"] = "Through Lanes";
				row2["MIREField"] = MIREFields.ThroughLanes;
				dataTable.Rows.Add(row2);

				row2 = dataTable.NewRow();
				row2["FieldName"] = "Median Type";
				row2["MIREField"] = MIREFields.MedianType;
				dataTable.Rows.Add(row2);

				row2 = dataTable.NewRow();
				row2["FieldName"] = "Facility Type";
				row2["MIREField"] = MIREFields.FacilityType;
				dataTable.Rows.Add(row2);

				row2 = dataTable.NewRow();
				row2["FieldName"] = "Travel Direction";
				row2["MIREField"] = MIREFields.TravelDirection;
				dataTable.Rows.Add(row2);

				row2 = dataTable.NewRow();
				row2["FieldName"] = "Access Control";
				row2["MIREField"] = MIREFields.AccessControl;
				dataTable.Rows.Add(row2);


				row2 = dataTable.NewRow();
				row2["FieldName"] = "AADT";
				row2["MIREField"] = MIREFields.AADT;
				dataTable.Rows.Add(row2);

				_MIREFieldsGrid.DataSource = dataTable;
				_MIREFieldsGrid.Columns["MIREField"].Visible = false;
			}
		}

		/// <summary>
		/// Runs on the UpdateDataGrid worker thread. The switch runs even on a cache hit, so an
		/// unmapped field throws either way.
		/// </summary>
		private DataView PopulateDataView()
		{
			var planName = string.Empty;
			switch (_CurrentMIREField)
			{
				case MIREFields.SurfaceType:
					planName = "dbo.MIRE_SurfTypeDiff_VIEW";
					break;
				case MIREFields.ThroughLanes:
					planName = "dbo.MIRE_ThruLanesDiff_VIEW";
					break;
				case MIREFields.MedianType:
					planName = "dbo.MIRE_MedianTypeDiff_VIEW";
					break;
				case MIREFields.FacilityType:
					planName = "dbo.MIRE_FacilityTypeDiff_VIEW";
					break;
				case MIREFields.TravelDirection:
					planName = "dbo.MIRE_TravelDirectionDiff_VIEW";
					break;
				case MIREFields.AccessControl:
					planName = "dbo.MIRE_AccessControlDiff_VIEW";
					break;
				case MIREFields.AADT:
					planName = "dbo.MIRE_AADTDiff_VIEW";
					break;
				case MIREFields.IsPaved:
					planName = "dbo.MIRE_IsPavedDiff_VIEW";
					break;
				default:
					throw new Exception("Invalid MIRE Field Value set. Cannot Populate data view.");
			}

			if (!_DataViews.ContainsKey(_CurrentMIREField))
			{
				// ORDER BY SortName, PRNo, Bmp gives the default row order that the grid shows.
				var dt = Inline.GetDataTable(GlobalUserInfo.ConnectionInfo, "SELECT * FROM " + planName + " ORDER BY SortName, PRNo, Bmp");
				_DataViews.Add(_CurrentMIREField, new DataView(dt));
			}

			return _DataViews[_CurrentMIREField];
		}

		private void UpdateDataGrid()
		{
			// Clearing first means a failed load leaves no stale view for Apply or the filter to
			// use.
			_CurrentDataView = null;
			using (var progress = new LongProcessRunnerForm(new ThreadStart(() =>
			{
				_CurrentDataView = PopulateDataView();
				this.DoOnUIThread(() =>
				{
					_UndefinedRadioButton.Visible = _CurrentMIREField != MIREFields.AADT;
					_DifferentRadioButton.Visible = _CurrentMIREField != MIREFields.AADT;
					if (_CurrentDataView == null)
					{
						return;
					}

					// Made writable so the check handlers can set Checked on the view's rows.
					_CurrentDataView.Table.Columns["Checked"].ReadOnly = false;
					// Filtering before binding means the grid first shows the filtered rows, with
					// the count already updated.
					UpdateDataGridFilter();

					// Clearing DataSource before reassigning regenerates the columns even when the
					// cached view is the same object.
					_DataGrid.DataSource = null;
					_DataGrid.DataSource = _CurrentDataView;
					var hiddenColumnList = new List<string>()
					{
						"Bmp", "Emp", "SortName"
					};
					foreach (DataGridViewColumn column in _DataGrid.Columns)
					{
						// Columns ending in "Code" are hidden but stay in the view, because
						// RowFilter and Apply still read them.
						if (column.DataPropertyName.EndsWith("Code") || hiddenColumnList.Contains(column.DataPropertyName))
						{
							column.Visible = false;
						}

						if (column.DataPropertyName == "Checked")
						{
							column.HeaderText = string.Empty;
						}
					}

				}, false);
			}), "Loading Data..."))
			{
				Cursor = Cursors.WaitCursor;
				progress.ShowDialog(this);
				Cursor = Cursors.Default;

			}
		}

		/// <summary>
		/// Builds one RowFilter string from the current field, the radio buttons and the legal
		/// system picks. For SurfaceType in undefined mode it yields "LocalSurfaceTypeCode=0 AND
		/// JALLETECSurfaceTypeCode&lt;&gt;0".
		/// </summary>
		private void UpdateDataGridFilter()
		{
			try
			{
				var filter = string.Empty;
				var localField = string.Empty;
				var jalletecField = string.Empty;

				int jalletecCode = 0;

				switch (_CurrentMIREField)
				{
					case MIREFields.SurfaceType:
					{
						localField = "LocalSurfaceTypeCode";
						jalletecField = "JALLETECSurfaceTypeCode";
						break;
					}
					case MIREFields.ThroughLanes:
					{
						// Brackets are needed because these view column names contain spaces.
						localField = "[Local Thru Lanes]";
						jalletecField = "[JALLETEC MIRE Thru Lanes]";
						break;
					}
					case MIREFields.MedianType:
					{
						localField = "LocalMedianTypeCode";
						jalletecField = "JALLETECMedianTypeCode";
						break;
					}
					case MIREFields.FacilityType:
					{
						localField = "LocalFacilityTypeCode";
						jalletecField = "JALLETECFacilityTypeCode";
						break;
					}
					case MIREFields.TravelDirection:
					{
						localField = "LocalTravelDirectionCode";
						jalletecField = "JALLETECTravelDirectionCode";
						break;
					}
					case MIREFields.AccessControl:
					{
						localField = "LocalAccessControlCode";
						jalletecField = "JALLETECAccessControlCode";
						break;
					}
					case MIREFields.IsPaved:
					{
						localField = "LocalPavedCode";
						jalletecField = "JALLETECPavedCode";
						jalletecCode = 99;
						break;
					}
					// AADT, and any other field not listed, leaves localField empty, so only the
					// legal system clause can apply.
					default:
						break;
				}

				// If AADT filter or Local doesn't have a MIRE field, skip this
				if (_CurrentMIREField != MIREFields.AADT && !localField.IsNullOrEmpty())
				{
					if (_DifferentRadioButton.Checked)
					{
						// In "different" mode, rows where the local value equals jalletecCode (0, or
						// 99 for IsPaved) are excluded, so undefined local values never count as
						// differing.
						filter = string.Format("{0}<>{1} AND {2}<>{3}", localField, jalletecCode, jalletecField, jalletecCode);
					}
					else
					{
						// In "undefined" mode, local must equal jalletecCode while the JALLETEC value must
						// not, so only rows where the state has a value and the local side is
						// empty are listed.
						filter = string.Format("{0}={1} AND {2}<>{3}", localField, jalletecCode, jalletecField, jalletecCode);
					}
				}

				// Checked IDs are joined with commas: with systems 2 and 5 checked the clause is
				// "LegalSystemCode IN (2,5)". If none is checked, no clause is added and every
				// legal system passes.
				if (!_AllLegalSystemsCheckBox.Checked)
				{
					var legalSystems = string.Empty;
					foreach (DataRow row in _LegalSystemTable.Rows)
					{
						if (row["Checked"].ToValueOrDefault<bool>())
						{
							var systemId = row["ID"].ToValueOrDefault<int>();
							if (!legalSystems.IsNullOrEmpty())
							{
								legalSystems += ",";
							}

							legalSystems += systemId.ToString();
						}
					}

					if (!legalSystems.IsNullOrEmpty())
					{
						if (!filter.IsNullOrEmpty())
						{
							filter += " AND ";
						}
						filter += "LegalSystemCode IN (" + legalSystems + ")";
					}
				}

				// Set the filter and update the record count
				_CurrentDataView.RowFilter = filter;
				// Count reflects the filtered view, not the whole table.
				_LabelRecordCount.Text = $"{_CurrentDataView.Count} records";
			}
			catch (Exception exc)
			{
				exc.DisplayException(this);
			}
		}

		/// <summary>
		/// Zooms the map to the road segment shapes and flashes them
		/// </summary>
		private void ZoomToShape(List<int> uids)
		{
			// Zooms before flashing so the flashed shapes are in view.
			_RoadMapLayer.ZoomTo(uids, 20);

			//ensure refresh before flashing so user sees change
			_RoadMapLayer.DRAROVELLayer.Viewer.Refresh();
			_RoadMapLayer.FlashShapes(uids);
		}
	}
}
