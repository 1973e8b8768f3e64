/*
 * Loads a table of culvert rows, splits it into rows ready to submit, rows missing required values
 * and rows flagged as possible duplicates, and shows each set in its own grid and tab. When the
 * form is shown, a background step fills zero coordinates from the map layer, builds the three
 * filtered views over the one shared table, flags duplicates, and then binds the grids. Later
 * actions depend on those views: submitting uploads the ready rows, the export buttons copy a view
 * into an export form, and the selection toolbar selects the chosen rows' UIDs on the culvert map
 * layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common;
using Convert = System.Convert;

namespace VELVATEC.Roadsoft.TalvaDor
{
	public partial class RALLANEXCulvertSubmissionForm : RSLDCBaseForm
	{
		/// <summary>
		/// Holds every culvert row. The three views below filter this one table, so writes to it,
		/// such as filled coordinates or duplicate flags, appear in each view.
		/// </summary>
		DataTable _CulvertTable;
		DataView _UploadDataView;
		DataView _MissingDataView;
		DataView _DupeDataView;
		ViewManager _ViewManager;
		TalvaDorModuleSettings _Settings;

		/// <summary>
		/// Sizes the form to 90% of the screen's working area. For example, a working height of
		/// 1040 gives Convert.ToInt32(936.0) = 936. Loading is deferred to Form_Shown.
		/// </summary>
		internal RALLANEXCulvertSubmissionForm(ViewManager viewManager, DataTable culvertTable, TalvaDorModuleSettings settings)
		{
			InitializeComponent();

			//Button Images
			_UploadButton.Image = Properties.Resources.UploadForMobile_16x16;
			_ApplySelectionButton.Image = Shared.Properties.Resources.map_go;
			_ExportGoodToCSVButton.Image = Properties.Resources.Export;
			_ExportBadToCSVButton.Image = Properties.Resources.Export;

			_ViewManager = viewManager;
			_Settings = settings;

			int workingHeight = Screen.GetWorkingArea(this).Height;
			this.Height = Convert.ToInt32(workingHeight * 0.9);

			int workingWidth = Screen.GetWorkingArea(this).Width;
			this.Width = Convert.ToInt32(workingWidth * 0.9);

			_NumToSubmitTextBox.Visible = false;

			//Upload DataGridView events and settings
			_GridUpload.SetDataGridViewDefaults();

			_GridUpload.CellFormatting += _GridUpload_CellFormatting;

			//Missing Culverts DataGridView events and settings
			_GridMissing.SetDataGridViewDefaults();

			_GridMissing.CellFormatting += _GridMissing_CellFormatting;

			//Dupe Culverts DataGridView events and settings
			_GridDupes.SetDataGridViewDefaults();

			//Apply Selection to map
			_SelectionTypeComboBox.Items.Add("Replace Selection");
			_SelectionTypeComboBox.Items.Add("Append to Selection");
			_SelectionTypeComboBox.SelectedIndex = 0;

			_ZoomCheckBox.Checked = true;

			_CulvertTable = culvertTable;

			Shown += Form_Shown;

			_GridUpload.CellDoubleClick += (o, e) =>
			{
			};

			// Shows the upload toolbar only on the upload tab and the selection toolbar on any
			// other tab. The selection buttons therefore act on the missing-data or duplicate
			// grid.
			_TabControl.SelectedIndexChanged += (o, e) =>
			{
				try
				{
					_TableLayoutPanelUploadToolbar.Visible = (_TabControl.SelectedTab == _TabPageUpload);
					_TableLayoutPanelSelectionToolbar.Visible = !(_TabControl.SelectedTab == _TabPageUpload);
				}
				catch (Exception ex)
				{
					CommonUtils.DisplayException(ex, this);
				}
			};
		}

		#region EventHandlers

		private void _GridUpload_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				// The cell's value is compared as text, so a boolean true column value renders as
				// "True" and the row gets the Info background.
				if (_GridUpload.Rows[e.RowIndex].Cells["PossibleDuplicate"].Value.ToString() == "True")
					e.CellStyle.BackColor = SystemColors.Info;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Formatting Upload grid cells: " + ex.ToString(), "RALLANEXCulvertSubmissionForm");
			}
		}

		private void _GridMissing_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			try
			{
				var colName = _GridMissing.Columns[e.ColumnIndex].Name;
				var val = e.Value.ToSafeString();
				// Here && binds tighter than ||. A cell is highlighted when Length, Width,
				// Latitude or Longitude equals 0, or when Length is under 5. For example, a Length
				// of 3.2 is highlighted by the second clause alone. A value that fails
				// decimal.Parse throws, and the catch below writes it to the trace.
				if ((colName == "Length" || colName == "Width" || colName == "Latitude" || colName == "Longitude") && decimal.Parse(val) == 0.0M
				   || colName == "Length" && decimal.Parse(val) < 5M)
				{
					e.CellStyle.ForeColor = Color.Red;
					e.CellStyle.BackColor = SystemColors.Info;
				}

				if (colName == "MaterialType" || colName == "ShapeType")
				{
					if (val == "Undefined")
					{
						e.CellStyle.ForeColor = Color.Red;
						e.CellStyle.BackColor = SystemColors.Info;
					}
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Formatting missing column grid cells: " + ex.ToString(), "RALLANEXCulvertSubmissionForm");
			}
		}

		void Form_Shown(object sender, EventArgs e)
		{
			CenterToParent();
			LongProcessStatusForm statusForm = null;
			// statusForm is captured by reference. It is assigned before ShowDialog starts this
			// work, so it is not null when the work uses it.
			ThreadStart work = () =>
			{
				try
				{
					// Coordinates must be filled before the views are built, because both row
					// filters test Latitude and Longitude against 0.
					var toUpdate = _CulvertTable.Select("Latitude=0 OR Longitude=0");
					if (toUpdate.Length > 0)
						UpdateCenterlineLatLon(toUpdate, _ViewManager.Viewer.CS, statusForm);
					// The missing-data filter negates each condition of this upload filter, so the
					// two views split the rows by the same thresholds.
					_UploadDataView = new DataView(_CulvertTable) { RowFilter = "Length>=5 AND Width>0 AND Latitude<>0 AND Longitude<>0 AND MaterialType<>'Undefined' AND ShapeType<>'Undefined'" };
					_MissingDataView = new DataView(_CulvertTable) { RowFilter = "Length<5 OR Width=0 OR Latitude=0 OR Longitude=0 OR MaterialType='Undefined' OR ShapeType='Undefined'" };
					// This must run after _UploadDataView exists, because it groups that view's
					// rows. The dupe view is built afterwards so it reflects the flags just set.
					CheckForPossibleDupes(statusForm);
					_DupeDataView = new DataView(_CulvertTable) { RowFilter = "PossibleDuplicate=1" };
					// Binding, status text and tab changes go through DoOnUIThread because this
					// work runs outside the form's own event flow. Tabs with zero rows are removed
					// rather than left empty.
					this.DoOnUIThread(() =>
					{
						_GridUpload.DataSource = _UploadDataView;
						_GridMissing.DataSource = _MissingDataView;
						_GridDupes.DataSource = _DupeDataView;
						var toolStripMessage = string.Format("{0} Culverts to be uploaded.", _UploadDataView.Count);
						if (_MissingDataView.Count > 0)
							toolStripMessage = toolStripMessage + string.Format(" {0} Culverts missing data (will not be uploaded).", _MissingDataView.Count);
						if (_DupeDataView.Count > 0)
							toolStripMessage = toolStripMessage + string.Format(" {0} Culverts possibly duplicate location (highlighted).", _DupeDataView.Count);
						_StatusLabel.Text = toolStripMessage;

						_TabPageUpload.Text = string.Format("({0}) Culverts to Upload", _UploadDataView.Count);
						if (_MissingDataView.Count == 0)
							_TabControl.TabPages.Remove(_TabPageExcluded);
						else
							_TabPageExcluded.Text = string.Format("({0}) Culverts Missing Data", _MissingDataView.Count);

						if (_DupeDataView.Count == 0)
							_TabControl.TabPages.Remove(_TabPageDupes);
						else
							_TabPageDupes.Text = string.Format("({0}) Culverts Possibly Duplicated", _DupeDataView.Count);

						foreach (DataGridViewColumn col in _GridUpload.Columns)
						{
							// Columns whose names end in Unit or Orig, and the UID column, are
							// hidden. The UID values stay in the bound data, and the selection
							// handler reads them.
							if (col.Name.EndsWith("Unit") || col.Name.EqualsIgnoreCase("UID") || col.Name.EndsWith("Orig"))
								col.Visible = false;
						}
						foreach (DataGridViewColumn col in _GridMissing.Columns)
						{
							if (col.Name.EndsWith("Unit") || col.Name.EqualsIgnoreCase("UID") || col.Name.EndsWith("Orig"))
								col.Visible = false;
						}
						foreach (DataGridViewColumn col in _GridDupes.Columns)
						{
							if (col.Name.EndsWith("Unit") || col.Name.EqualsIgnoreCase("UID") || col.Name.EndsWith("Orig"))
								col.Visible = false;
						}
					}, false);
				}
				catch (Exception ex)
				{
					CommonUtils.DisplayException(ex, this);
				}

			};

			statusForm = new LongProcessStatusForm(work, "Loading Culverts...");
			Cursor = Cursors.WaitCursor;
			statusForm.ShowDialog(this);
			Cursor = Cursors.Default;
		}

		private async void _UploadButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The version string is lower-cased first. If it contains "release" or "debug", an
				// OK/Cancel warning is shown, and Cancel ends the submission.
				if (CoreUtils.ReleaseVersionString.ToLower().Contains("release") || CoreUtils.ReleaseVersionString.ToLower().Contains("debug"))
				{
					if (MessageBox.Show(this, "Please do not submit unless you are Jordan.", "DO NOT SUBMIT",
						MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
						return;
				}

				MIREUtils.SubmitterInfo submitterInfo = null;
				
				// Any result other than OK from the submitter dialog cancels the upload before
				// anything is sent.
				using (var submitterInfoForm = new CloudSubmitterInfoForm(_Settings.MIRELocalFormSettings, true))
				{
					if (submitterInfoForm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
						return;
					submitterInfo = submitterInfoForm.SubmitterInfo;
				}
				int chunkSize = 50;
				// TryParse writes its out value in every case, so chunkSize is the parsed text box
				// value, or 0 when parsing fails.
				int.TryParse(_NumToSubmitTextBox.Text, out chunkSize);
				RALLANEXCulvertService.SubmissionResult result;
				using (var pHelper = new ProgressHelper("Submitting Culvert Data...", this))
				{
					// ToTable copies only the rows that pass the upload filter, so excluded rows
					// are never sent.
					result = await RALLANEXCulvertSubmission.SubmitData(_UploadDataView.ToTable(), submitterInfo, chunkSize);
				}
				
				// A null result ends the handler with no message.
				if (result != null)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine();
					sb.AppendLine(string.Format("{0} total culverts", _UploadDataView.Count));
					sb.AppendLine(string.Format("  * {0} culverts added", result.Inserts));
					sb.AppendLine(string.Format("  * {0} culverts updated", result.Updates));
					sb.AppendLine(string.Format("  * {0} culverts not updated--no change", result.NoChanges));
					sb.AppendLine(string.Format("  * Total Rows: {0}", result.TotalRows));
					sb.AppendLine("  * Service Submission Status: " + result.Status.ToString());
					sb.AppendLine(string.Format("  * Service Submission ID: {0}", result.SubmissionID));
					if (!result.Message.IsNullOrEmpty())
					{
						sb.AppendLine();
						sb.AppendLine(result.Message);
					}

					MessageBox.Show(this, "Culvert data submission successful." + Environment.NewLine + sb.ToString(),
						"Culvert Data Submission", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception)
			{
				CommonUtils.DisplayException(exception, this);
			}
		}

		private void _ApplySelectionButton_Click(object sender, EventArgs e)
		{
			try
			{
				List<int> uids = new List<int>();

				DataGridView selectedGrid;
				// The tab decides the grid: the missing-data tab uses _GridMissing, and any other
				// tab uses _GridDupes.
				if (_TabControl.SelectedTab == _TabPageExcluded)
					selectedGrid = _GridMissing;
				else
					selectedGrid = _GridDupes;
				
				var rows = selectedGrid.SelectedRows;
				if (rows.Count > 0)
				{
					foreach (DataGridViewRow row in rows)
						uids.Add((int)row.Cells["UID"].Value);
				}
				else
				{
					// When no full rows are selected, each selected cell gives its row's UID.
					// Contains stops a row with several selected cells from adding the same UID
					// twice.
					foreach (DataGridViewCell cell in selectedGrid.SelectedCells)
					{
						int uid = 0;
						if (int.TryParse(selectedGrid.Rows[cell.RowIndex].Cells["UID"].Value.ToSafeString(), out uid)
							&& !uids.Contains(uid))
							uids.Add(uid);
					}
				}

				if (uids.Count == 0)
					return;
				// Index 0 is "Replace Selection", which clears the previous map selection. Index 1
				// appends to it.
				bool clearSelection = _SelectionTypeComboBox.SelectedIndex == 0;
				ApplySelectionToMap(uids, clearSelection, _ZoomCheckBox.Checked);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, ParentForm);
			}
		}

		private void _ExportGoodToCSVButton_Click(object sender, EventArgs e)
		{
			try
			{
				using (ExportDataTableToTextForm form = new ExportDataTableToTextForm(_UploadDataView.ToTable()))
				{
					form.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _ExportBadToCSVButton_Click(object sender, EventArgs e)
		{
			DataTable table;
			// The table is picked outside the try block, so an error while building it is not
			// passed to DisplayException.
			if (_TabControl.SelectedTab == _TabPageExcluded)
				table = _MissingDataView.ToTable();
			else
				table = _DupeDataView.ToTable();
			
			try
			{
				using (ExportDataTableToTextForm form = new ExportDataTableToTextForm(table))
				{
					form.ShowDialog(this);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		#endregion

		#region Class Methods

		private void ApplySelectionToMap(List<int> uids, bool clearSelection = true, bool zoomToSelection = true)
		{
			Core.View view = _ViewManager.CurrentView;
			BuiltinMapLayer layer;
			// The culvert layer is loaded when it is absent. LoadBuiltInLayer takes the view by
			// ref, and the layer is then made visible and active so the selection is shown.
			if (view.IsLayerLoaded(RoadsoftLayerType.Culvert))
				layer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers["Culvert"];
			else
				layer = Core.View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Culvert);

			layer.Visible = true;
			view.ActiveLayer = view.MapLayers[RoadsoftLayerType.Culvert];
			layer.SelectShapes(uids.Distinct(), clearSelection);
			if (zoomToSelection)
				layer.ZoomToSelection();
		}

		/// <summary>
		/// Groups the upload rows by the text of PRNo joined with MP. For example, PRNo 12 and MP
		/// 3.5 give "123.5". For each key with more than one row, all matching rows in the full
		/// table are fetched and compared with the first.
		/// </summary>
		private void CheckForPossibleDupes(LongProcessStatusForm statusForm)
		{
			statusForm.SetSubStatus("Checking for possible duplicates...");
			DataTable table = _UploadDataView.ToTable();
			foreach (string prMP in table.AsEnumerable().GroupBy(r => r["PRNo"].ToString() + r["MP"].ToString())
				.Where(g => g.Count() > 1).Select(r => r.Key))
			{
				DataRow[] dupeRows = _CulvertTable.Select("Convert(PRNo, 'System.String') + Convert(MP, 'System.String')=" + prMP).ToArray();
				decimal lat = 0;
				decimal lon = 0;
				int consecutiveCount = 0;

				foreach (DataRow dupeRow in dupeRows)
				{
					decimal curLat = Truncate(decimal.Parse(dupeRow["Latitude"].ToString()), 6);
					decimal curLon = Truncate(decimal.Parse(dupeRow["Longitude"].ToString()), 6);
					// The first row, checked while lat is still 0, sets the reference coordinates.
					// Every later row is compared with that reference and not with its neighbour.
					if (lat == 0)
					{
						lat = curLat;
						lon = curLon;
					}
					else
					{
						// consecutiveCount is incremented once for each row after the first, so it
						// equals the current row's index in dupeRows.
						consecutiveCount++;
						// A match on latitude or on longitude alone, at six truncated decimals,
						// flags both the first row and the current row.
						if (lat == curLat || lon == curLon)
						{
							dupeRows[0]["PossibleDuplicate"] = true;
							dupeRows[consecutiveCount]["PossibleDuplicate"] = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Truncates toward zero to the given number of decimals. Math.Round is applied first, and
		/// one unit in the last place is removed when the rounding moved the value away from zero.
		/// For example, 42.1234567 at 6 rounds to 42.123457, which is above d, so 0.000001 is taken
		/// off to give 42.123456. Likewise, -83.7654329 gives -83.765432.
		/// </summary>
		private decimal Truncate(decimal d, byte decimals)
		{
			decimal r = Math.Round(d, decimals);

			if (d > 0 && r > d)
			{
				// new decimal(1, 0, 0, false, decimals) is 1 scaled by 10^-decimals, which is
				// 0.000001 when decimals is 6.
				return r - new decimal(1, 0, 0, false, decimals);
			}
			else if (d < 0 && r < d)
			{
				return r + new decimal(1, 0, 0, false, decimals);
			}

			return r;
		}

		private void UpdateCenterlineLatLon(DataRow[] rows, DRAROVEL_CSCoordinateSystem coordSys, LongProcessStatusForm statusForm)
		{
			int progress = 0;
			int total = rows.Length;
			statusForm.SetSubStatus("Updating centerline lat/lon...");
			var tatukLayerName = SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Culvert);
			// The layer is opened once for all rows, and the using block disposes it after the
			// loop.
			using(var layer = VELVATEC.Tatuk.SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerName))
			{
				var vectorLayer = (DRAROVEL_LayerVector)layer;

				double xShift = 1E-14;
				double yShift = 1E-14;

				foreach (DataRow row in rows)
				{
					int uid = int.Parse(row["UID"].ToString());
					var roadPoint = vectorLayer.GetShape(uid) as DRAROVEL_ShapePoint;
					// The WGS result is multiplied by RADIANS_TO_DEGREES before storing. X becomes
					// Longitude and Y becomes Latitude.
					var latlonPoint = (VELVATECPoint)coordSys.ToWGS(roadPoint.GetFirstPoint());
					double latlonX = (latlonPoint.X * TatukUtils.RADIANS_TO_DEGREES) + xShift;
					row["Longitude"] = latlonX;
					double latlonY = (latlonPoint.Y * TatukUtils.RADIANS_TO_DEGREES) + yShift;
					row["Latitude"] = latlonY;

					progress++;
					// Integer percent. For example, row 3 of 8 reports 300 / 8 = 37.
					statusForm.UpdateProgress((100 * progress / total));
					// The shifts are reset after the first row, so only the first row's
					// coordinates get the 1E-14 addition.
					xShift = 0;
					yShift = 0;
				}
			}
		}

		#endregion
	}

}
