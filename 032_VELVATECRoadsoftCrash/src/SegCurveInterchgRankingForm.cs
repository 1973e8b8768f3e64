/*
 * Ranks road segments, local curves, JALLETEC curves or interchanges by their crashes, and lets
 * the user browse the ranked rows, drill into them, select them on the map, export them and print
 * reports. The constructor builds a filter property grid and a column/sort property grid, both
 * bound to the per-user CrashModuleSettings. It also loads the user's field list into _FieldsDT
 * and maps field names to display names in _ColumnNames and _ColumnTooltips. A ranking reads the
 * filter grid back into the settings, saves the field list and settings, and calls a stored
 * procedure chosen by form type; the result goes into _GridDataTable and the main grid.
 * Drill-downs fill _SegmentCrashDataTable for the selected row. On close, the advanced filter is
 * put back to its opening state unless a saved filter was picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using DALRINOR.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using DALRINOR.WinForms.Utilities;
using VELVATEC.Roadsoft.Crash.OM;
using System.ComponentModel;
namespace VELVATEC.Roadsoft.Crash
{
	public partial class SegCurveInterchgRankingForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
	{
		/// <summary>
		/// Set by the constructor when the crash module has no data. In that case the form returns
		/// before InitializeComponent, so callers must check NotLoaded and not show the form.
		/// </summary>
		private bool _NotLoaded = false;
		public bool NotLoaded
		{
			get { return _NotLoaded; }
		}
		/// <summary>
		/// Reads the start date property's manually-disabled variable. The report methods pass the
		/// start date to the report engine only when this is true, and DateTime.MinValue otherwise.
		/// </summary>
		private bool StartDateChecked
		{
			get { return _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.StartDate).Property.GetManuallyDisabledVariable(); }
		}
		/// <summary>
		/// Counterpart of StartDateChecked for the end date. The report methods use it to choose
		/// between the end date and DateTime.MinValue.
		/// </summary>
		private bool EndDateChecked
		{
			get { return _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.EndDate).Property.GetManuallyDisabledVariable(); }
		}
		private CrashModuleManager _CrashModuleManager;

		private Color _DefaultBackColor;

		/// <summary>
		/// Shading for rows whose Trunk cell is "Yes". It matches the legend label's back color set
		/// in the designer.
		/// </summary>
		private Color _TrunklineBackColor = System.Drawing.Color.LightGoldenrodYellow;

		/// <summary>
		/// The user's field list, one row per rankable field, holding visibility, display name,
		/// description and sortorder. It backs the field grid through a DataView and feeds
		/// CreateFieldnames and the column dictionaries. SaveUserData writes it back to the
		/// database.
		/// </summary>
		private DataTable _FieldsDT;
		/// <summary>
		/// Crash rows for the last ranked row the user drilled into. The PopulateXxxCrashDataTable
		/// methods fill it, and trend analysis and ViewCrashes read it right afterwards.
		/// </summary>
		private DataTable _SegmentCrashDataTable;
		/// <summary>
		/// Result of the last ranking stored procedure, null until a ranking succeeds. It is the
		/// data source of the main grid, the table that gets exported, and the row source for the
		/// export layer builders.
		/// </summary>
		private DataTable _GridDataTable;
		/// <summary>
		/// Maps database field names to the user's display names. DataSourceChanged uses it to
		/// rename headers, and GetSortByColumns searches it in reverse to turn displayed sort names
		/// back into field names.
		/// </summary>
		private Dictionary<string, string> _ColumnNames = new Dictionary<string, string>();
		private Dictionary<string, string> _ColumnTooltips = new Dictionary<string, string>();

		/// <summary>
		/// Copy of the advanced filter as it was when the form opened, or of the last saved filter
		/// picked in the filter builder. Form_FormClosing puts it back if the criteria string has
		/// changed.
		/// </summary>
		private BindingList<FilterCriteria> _OriginalFilterBuilderList;
		private string _OriginalCriteriaString;
		private short _OriginalFilterID;

		/// <summary>
		/// Text of the quick filter (dates, plus the interchange influence setting or the minimum
		/// length), rebuilt by GetGridData. It is shown in the criteria box and passed to trend
		/// analysis and to the report engine.
		/// </summary>
		private string _QuickFilterCriteriaString;

		private CrashModuleSettings _UserSettings;
		private ViewManager _ViewManager;


		/// <summary>
		/// Builds the form for one ranking type, and the order of steps matters. Settings and form
		/// type must be set before PopulateFilterGrid, which binds properties to _UserSettings and
		/// branches on _FormType. For interchanges, LoadInterchangeTypeList must run first because
		/// the filter grid adds one checkbox per type. GetGridData needs the finished filter grid,
		/// and PopulateColumnPropertyGrid needs _FieldsDT for its sort list.
		/// </summary>
		internal SegCurveInterchgRankingForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings, ViewManager viewmanager, FormType formType)
		{
			//first check to see if there is data to report on
			if (!crashModuleManager.HasData)
			{
				// Without data the form is left uninitialized, and the flag tells the caller not
				// to show it.
				MessageBox.Show(crashModuleManager.NoDataMessage, "No Data for Reporting", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				_NotLoaded = true;
				return;
			}

			InitializeComponent();

			//set images to buttons
			_AdvancedFilterButton.Image = Properties.Resources.application_form_add;
			_RunRankingButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_RunRankingButton_2.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			_ViewCrashesButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_TrendAnalysisButton.Image = Properties.Resources.chart_bar;
			_ApplyButton.Image = VELVATEC.Roadsoft.Crash.Properties.Resources.target;
			_ExportFileButton.Image = VELVATEC.Roadsoft.Crash.Properties.Resources.table_export;
			_ReportButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.report;

			//set property grid style
			_ColumnsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
			_FilterSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			_FieldsDataGridView.SetDataGridViewDefaults();
			_SelectedCrashesDataGridView.SetDataGridViewDefaults();

			_UserSettings = settings;
			_ViewManager = viewmanager;
			_FormType = formType;

			// Each type sets the title and the count label. The trunkline legend is shown only for
			// segment and local curve results, whose rows carry a Trunk column. Apply as Selection
			// is shown only for the types that can be selected on the map from here.
			switch (_FormType)
			{
				case FormType.Segment:
					Text = "Crash Segment Ranking";
					_RecordCountLabel.Text = "0 Segments Ranked";
					_TrunklineLegLabel.Visible = true;

					_ApplyButton.Visible = false;
					break;
				case FormType.LocalCurve:
					Text = "Crash Curve Ranking";
					_RecordCountLabel.Text = "0 Curves Ranked";
					_TrunklineLegLabel.Visible = true;

					_ApplyButton.Visible = false;
					break;
				case FormType.JALLETECCurve:
					Text = "JALLETEC Crash Curve Ranking";
					_RecordCountLabel.Text = "0 Curves Ranked";
					_TrunklineLegLabel.Visible = false;

					_ApplyButton.Visible = true;
					_ReportButton.Visible = false;
					break;
				case FormType.Interchange:
					Text = "Crash Interchange Ranking";
					_RecordCountLabel.Text = "0 Interchanges Ranked";
					_TrunklineLegLabel.Visible = false;

					_ApplyButton.Visible = true;
					// Interchange types must be loaded before PopulateFilterGrid below, which
					// builds one checkbox per type.
					LoadInterchangeTypeList();
					_ViewManager.RequestInterchangeLoad();
					// Keeps a null setting out of the interchange filter. "Unknown" stands only
					// until GetGridData overwrites it.
					if (_UserSettings.InterchangeType == null)
						_UserSettings.InterchangeType = "Unknown";
					break;
			}

			_DefaultBackColor = _SelectedCrashesDataGridView.DefaultCellStyle.BackColor;

			_CrashModuleManager = crashModuleManager;

			PopulateFilterGrid();
			
			// This text is provisional: GetGridData below clears _QuickFilterCriteriaString and
			// rebuilds both it and the criteria box.
			var animalCrashes = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
			_QuickFilterCriteriaString = "\r\nAnimal Crashes:  " + animalCrashes;
			_CriteriaTextBox.Text = "Filter:" + "\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:" + "\r\n\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;

			GetGridData();

			// Each criterion is cloned so that later edits to the live filter builder do not
			// change the snapshot that Form_FormClosing restores.
			_OriginalFilterBuilderList = new BindingList<FilterCriteria>();
			foreach (FilterCriteria criteria in _CrashModuleManager.FilterBuilder.CriteriaList)
				_OriginalFilterBuilderList.Add(criteria.Clone());
			_OriginalFilterID = _CrashModuleManager.FilterBuilder.ID;
			_OriginalCriteriaString = _CrashModuleManager.FilterBuilder.CriteriaString;

			PopulateDataTableOfFields();
			PopulateExportFields();
			PopulateColumnPropertyGrid();

			// Centering runs on Load, once the caller shows the form, rather than here in the
			// constructor.
			Load += (s, e) => { CenterToParent(); };
		}

		/// <summary>
		/// Added by _ApplyButton_Click in quick-load mode. Once the map viewer appears, it selects
		/// the current ranked row's JALLETEC curve or interchange on the map; other form types do
		/// nothing here.
		/// </summary>
		private void ViewerForm_Shown(object sender, EventArgs e)
		{
			switch(_FormType)
			{
				case FormType.JALLETECCurve:
					ViewSelectedJALLETECCurveDetails();
					break;
				case FormType.Interchange:
					ViewSelectedInterchangeDetails();
					break;
			}
		}

		#region Event Handlers

		/// <summary>
		/// Rejects an empty display name. The edit is cancelled and the row gets an error text; the
		/// cell's stored value is captured, the edit is ended, and that value is written back so
		/// the grid shows the old name again. Non-string formatted values, such as the IsVisible
		/// checkbox, are let through.
		/// </summary>
		private void _FieldsDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (e.FormattedValue.GetType() != typeof(string))
				return;
			
			if (string.IsNullOrEmpty((string)e.FormattedValue))
			{
				e.Cancel = true;
				_FieldsDataGridView.Rows[e.RowIndex].ErrorText = "the value must be non-empty";
				// The committed Value still holds the old name here, because validation runs
				// before the edit is pushed to the cell.
				var value = _FieldsDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
				_FieldsDataGridView.EndEdit();
				_FieldsDataGridView[e.ColumnIndex, e.RowIndex].Value = value;
			}
		}
		private void _FieldsDataGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
		}
		private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			_FieldsDataGridView.Rows[e.RowIndex].ErrorText = string.Empty;
		}
		/// <summary>
		/// In quick-load mode the map viewer is requested first, and selecting the row is deferred
		/// to the viewer's Shown event. Otherwise the current row is selected on the map right
		/// away. The button is visible only for JALLETEC curves and interchanges.
		/// </summary>
		private void _ApplyButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_CrashModuleManager.ViewManager.QuickLoad)
				{
					_CrashModuleManager.ViewManager.RequestShowMapForms();
					// A new handler is added on each click in this mode, and each one runs when
					// the viewer is shown.
					_CrashModuleManager.ViewManager.ViewerForm.Shown += new EventHandler(ViewerForm_Shown);
				}
				else
				{
					switch (_FormType)
					{
						case FormType.JALLETECCurve:
							ViewSelectedJALLETECCurveDetails();
							break;
						case FormType.Interchange:
							ViewSelectedInterchangeDetails();
							break;
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Opens the filter builder against the crash map layer. On any result other than Cancel,
		/// the criteria box and the ranking are refreshed with the builder's current criteria. If a
		/// saved filter with a new ID was picked, it becomes the snapshot Form_FormClosing
		/// restores, so that filter survives closing the form.
		/// </summary>
		private void _AdvancedFilterButton_Click(object sender, EventArgs e)
		{
			try
			{
				short filterId;
				var filterCriteriaList = new BindingList<FilterCriteria>();
				string filterCriteriaString;
				var result = FilterBuilderForm.GetUnsavedFilterBuilder((RSMapLayer)_CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash], this, out filterId, out filterCriteriaList, out filterCriteriaString);

				if (result != DialogResult.Cancel)
				{
					//refresh text box
					var animalCrashes = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
					// The quick filter string already begins with its own line break, so its first
					// entry lands on the line after the animal crash line.
					_CriteriaTextBox.Text = "Filter:" + "\r\n" + "\r\n" + "Animal Crashes:  " + animalCrashes + _QuickFilterCriteriaString + "\r\n" + "\r\n" + "\r\n" + "Advanced Filter:" + "\r\n" + "\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;

					//refresh grid
					PopulateGridDataTable();
					// PopulateGridDataTable creates a new table, so this assignment raises
					// DataSourceChanged, which renames and hides the columns again.
					_SelectedCrashesDataGridView.DataSource = _GridDataTable;
				}

				// filterId is checked even when the dialog was cancelled, so a saved filter with a
				// new ID still replaces the snapshot.
				if(filterId > 0 && filterId != _OriginalFilterID)
				{
					_OriginalFilterID = filterId;
					_OriginalFilterBuilderList = filterCriteriaList;
					_OriginalCriteriaString = filterCriteriaString;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _CancelButton_Click(object sender, EventArgs e)
		{
			try { Close(); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Changes only _FieldsDT. The field grid follows through its DataView, and the new
		/// visibility takes effect at the next ranking.
		/// </summary>
		private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataRow dr in _FieldsDT.Rows)
				{
					dr["IsVisible"] = true;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Each highlighted grid row is matched to its _FieldsDT row by FieldName, ignoring case,
		/// and only the first match is checked.
		/// </summary>
		private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataGridViewRow row in  _FieldsDataGridView.SelectedRows)
				{
					string name = row.Cells["fieldname"].Value.ToString();
					for (int i = 0; i < _FieldsDT.Rows.Count; i++)
					{
						DataRow dr = _FieldsDT.Rows[i];
						if (name.ToLower() == dr["FieldName"].ToString().ToLower())
						{
							dr["IsVisible"] = true;
							break;
						}
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Guards the three sort choices. If the newly chosen display string is not one of the
		/// user's display names in _SortList, the property is set back to its previous value. The
		/// Order By children are not touched.
		/// </summary>
		private void _ColumnsSmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
		{
			try
			{
				string previousValue = "";
				string sortColumn = "";

				switch ((PropertyIDs)e.PropertyEnum.Property.Id)
				{
					case PropertyIDs.SortBY3:
					case PropertyIDs.SortBY2:
					case PropertyIDs.SortBY1:
						previousValue = e.PropertyEnum.Property.Value.PreviousValue.ToString();
						sortColumn = e.PropertyEnum.Property.Value.DisplayString;

						if (!_SortList.Contains(sortColumn))
							_ColumnsSmartPropertyGrid.FindProperty((int)e.PropertyEnum.Property.Id).Property.Value.SetValue(previousValue);

						break;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Expands a property when it is enabled and collapses it when it is disabled, so a sort's
		/// Order By child shows only while that sort is active.
		/// </summary>
		private void _ColumnsSmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
		{
			PropertyEnumerator myPropEnum = _ColumnsSmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);
			_ColumnsSmartPropertyGrid.ExpandProperty(myPropEnum, e.PropertyEnum.Property.Enabled);
		}
		/// <summary>
		/// The format menu is offered only once a ranking has produced at least one row; otherwise
		/// the click does nothing.
		/// </summary>
		private void _ExportFileButton_Click(object sender, EventArgs e)
		{
			if (_GridDataTable != null)
			{
				if (_GridDataTable.Rows.Count > 0) { _ExportFileContextMenuStrip.Show(Cursor.Position); }
			}
		}
		/// <summary>
		/// Each format menu item hands its file type to ExportData. Errors are shown rather than
		/// thrown.
		/// </summary>
		private void _ShapefileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try { ExportData(ExternalExportFileType.Shapefile); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _DBFFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try { ExportData(ExternalExportFileType.DBF); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _CSVFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try { ExportData(ExternalExportFileType.CSV); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _KMLFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try { ExportData(ExternalExportFileType.KML); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _TextFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try { ExportData(ExternalExportFileType.TXT); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _XMLFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try { ExportData(ExternalExportFileType.XML); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Finishes a field reorder by renumbering sortorder in _FieldsDT. The dragged row takes
		/// the drop target's sortorder, and the rows in between shift by one toward the gap.
		/// Example with orders 1 to 5: dragging 4 onto 2 makes the row at 4 become 2 and rows 2 and
		/// 3 become 3 and 4. Dragging 2 onto 4 makes the row at 2 become 4 and rows 3 and 4 become
		/// 2 and 3. Dropping a row on itself, or off any row, changes nothing.
		/// </summary>
		private void _FieldsDataGridView_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Drag events give screen coordinates, so the point is converted to client
				// coordinates before hit testing.
				Point clientPoint = _FieldsDataGridView.PointToClient(new Point(e.X, e.Y));
				_RowIndexOfItemUnderMouseToDrop = _FieldsDataGridView.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

				if (_RowIndexOfItemUnderMouseToDrop != -1)
				{
					DataGridViewRow itemMouseToDrop = _FieldsDataGridView.Rows[_RowIndexOfItemUnderMouseToDrop];
					_SortOrderOfItemUnderMouseToDrop = (int)itemMouseToDrop.Cells["sortorder"].Value;

					if (e.Effect == DragDropEffects.Move)
					{
						// The renumbering below uses _SortOrderFromMouseDown, captured at mouse
						// down, and not the dragged row's cells.
						DataGridViewRow rowToMove = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
						string name = rowToMove.Cells["fieldname"].Value.ToString();
						if (_SortOrderOfItemUnderMouseToDrop == _SortOrderFromMouseDown)
						{
							return;
						}
						else if (_SortOrderOfItemUnderMouseToDrop < _SortOrderFromMouseDown)
						{
							for (int i = 0; i < _FieldsDT.Rows.Count; i++)
							{
								DataRow dr = _FieldsDT.Rows[i];
								if ((int)dr["sortorder"] == _SortOrderFromMouseDown)
								{
									dr["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
								}
								else if ((int)dr["sortorder"] >= _SortOrderOfItemUnderMouseToDrop && (int)dr["sortorder"] < _SortOrderFromMouseDown)
								{
									dr["sortorder"] = (int)dr["sortorder"] + 1;
								}
							}
						}
						else
						{
							for (int i = 0; i < _FieldsDT.Rows.Count; i++)
							{
								DataRow dr = _FieldsDT.Rows[i];
								if ((int)dr["sortorder"] == _SortOrderFromMouseDown)
								{
									dr["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
								}
								else if ((int)dr["sortorder"] > _SortOrderFromMouseDown && (int)dr["sortorder"] <= _SortOrderOfItemUnderMouseToDrop)
								{
									dr["sortorder"] = (int)dr["sortorder"] - 1;
								}
							}
						}
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// A drag starts only after the left button moves outside the small rectangle around the
		/// press point, so an ordinary click still selects rows.
		/// </summary>
		private void _FieldsDataGridView_MouseMove(object sender, MouseEventArgs e)
		{
			try //primary purpose of the try is to deal with the value of -1 returned for _RowIndexFromMouseDown
			{
				if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
				{
					//If the mouse moves outside the rectangle, start the drag.
					if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
					{
						// Drags the row recorded at mouse down. When the press missed a row, the
						// rectangle is empty and this line does not run.
						_FieldsDataGridView.DoDragDrop(_FieldsDataGridView.Rows[_RowIndexFromMouseDown], DragDropEffects.Move);
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Records the pressed row and its sortorder for the drop handler, and builds a drag
		/// threshold rectangle of the system drag size centered on the press. Example: with a 4 by
		/// 4 drag size and a press at (100, 50), the rectangle spans (98, 48) to (102, 52).
		/// </summary>
		private void _FieldsDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				_RowIndexFromMouseDown = _FieldsDataGridView.HitTest(e.X, e.Y).RowIndex;

				if (_RowIndexFromMouseDown != -1)
				{
					DataGridViewRow draggedRow = _FieldsDataGridView.Rows[_RowIndexFromMouseDown];
					_SortOrderFromMouseDown = (int)draggedRow.Cells["sortorder"].Value;

					Size dragSize = SystemInformation.DragSize;
					dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
				}
				else { dragBoxFromMouseDown = Rectangle.Empty; }
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Always allows a move. On each DragOver event near the grid's top or bottom edge it
		/// scrolls one row, so rows out of view can be reached during a drag; upward scrolling
		/// stops at the first row.
		/// </summary>
		private void _FieldsDataGridView_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				//rows scroll up if the mouse is within 40 pixels of the top of the grid and down if it is within 10 pixels of the bottom
				e.Effect = DragDropEffects.Move;
				Point gridTop = PointToScreen(new Point(_FieldsDataGridView.Location.X, _FieldsDataGridView.Location.Y));
				if (e.Y <= gridTop.Y + 40 && _FieldsDataGridView.FirstDisplayedScrollingRowIndex > 0)
					_FieldsDataGridView.FirstDisplayedScrollingRowIndex -= 1;
				Point gridBottom = PointToScreen(new Point(_FieldsDataGridView.Location.X + _FieldsDataGridView.Width, _FieldsDataGridView.Location.Y + _FieldsDataGridView.Height));
				if (e.Y >= gridBottom.Y - 10)
					_FieldsDataGridView.FirstDisplayedScrollingRowIndex += 1;
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// A right click anywhere on the field grid opens the check/uncheck menu at the cursor.
		/// </summary>
		private void _FieldsDataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Right) { return; }
				_CheckContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// For interchanges, every click on the filter grid resets the Interchange Type value: a
		/// single space when its manually-disabled variable is true, otherwise "All". GetGridData
		/// quotes "All" into "'All'". When the variable is true, GetGridData replaces the value
		/// with the checked types anyway.
		/// </summary>
		private void _FilterSmartPropertyGrid_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				if(_FormType == FormType.Interchange)
				{
					PropertyEnumerator myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.InterchangeType);
					if (myPropEnum.Property.GetManuallyDisabledVariable())
					{
						myPropEnum.Property.Value.SetValue(" ");
					}
					else
					{
						myPropEnum.Property.Value.SetValue("All");
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Every filter change saves the field list and settings. Only the two limit properties
		/// carry tags that change validation; untagged properties return right after the save.
		/// </summary>
		private void _FilterSmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
		{
			try
			{
				SaveUserData();

				if (e.PropertyEnum.Property.Tag == null)
					return;

				var tag = e.PropertyEnum.Property.Tag.ToString();
				if (tag == "LimitByPercent" || tag == "LimitToTop__")
						PercentRangeValid();
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _FilterSmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
		{
			PropertyEnumerator myPropEnum = _FilterSmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);
			_FilterSmartPropertyGrid.ExpandProperty(myPropEnum, e.PropertyEnum.Property.Enabled);
		}
		/// <summary>
		/// Puts the opening filter back if the criteria string changed while this form was open.
		/// The constructor takes the snapshot, and _AdvancedFilterButton_Click may replace it with
		/// a saved filter.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_CrashModuleManager.FilterBuilder.CriteriaString != _OriginalCriteriaString)
			{
				_CrashModuleManager.FilterBuilder.ReplaceCriteriaList(_OriginalFilterBuilderList);
			}
		}
		/// <summary>
		/// JALLETEC curves have no report. The button is hidden for them, and the switch has no
		/// case for them.
		/// </summary>
		private void _ReportButton_Click(object sender, EventArgs e)
		{
			try
			{
				switch (_FormType)
				{
					case FormType.Segment:
						PrintSegmentRankingReport();
						break;
					case FormType.LocalCurve:
						PrintCurveRankingReport();
						break;
					case FormType.Interchange:
						PrintInterchangeRankingReport();
						break;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Both Run Ranking buttons, on the Filter and the Columns tabs, use this handler.
		/// </summary>
		private void _RunRankingButton_Click(object sender, EventArgs e)
		{
			try { RunRanking(); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Double-clicks on the header row (row index -1) are ignored. Any data row opens the
		/// crashes of the selected row.
		/// </summary>
		private void _SelectedCrashesDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0)
					return;

				ViewCrashes();
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Runs each time a table is bound. Identifier, trunk and milepost columns stay in the
		/// table for drill-down and shading but are hidden. All headers are swapped for the user's
		/// display names; tooltips fall back from the description to the display name and then to
		/// the field name.
		/// </summary>
		private void _SelectedCrashesDataGridView_DataSourceChanged(object sender, System.EventArgs e)
		{
			if (_SelectedCrashesDataGridView.Columns.Count <= 0) { return; }
			try
			{
				foreach (DataGridViewColumn column in _SelectedCrashesDataGridView.Columns)
				{
					if (column.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
						column.HeaderText.Equals("FWSegID", StringComparison.OrdinalIgnoreCase) ||
						column.HeaderText.Equals("Trunk", StringComparison.OrdinalIgnoreCase) ||
						column.HeaderText.Equals("begmp", StringComparison.OrdinalIgnoreCase) ||
						column.HeaderText.Equals("endmp", StringComparison.OrdinalIgnoreCase))
					{
						column.DefaultCellStyle.ForeColor = Color.Red;
						column.Visible = false;
					}

					var fieldName = column.HeaderText;
					string displayString;
					// TryGetValue leaves displayString null when the field is not in the
					// dictionary, which keeps the raw field name.
					_ColumnNames.TryGetValue(fieldName, out displayString);

					string tooltip;
					_ColumnTooltips.TryGetValue(fieldName, out tooltip);

					column.HeaderText = displayString ?? fieldName;
					column.ToolTipText = tooltip ?? displayString ?? fieldName;
				}
				_SelectedCrashesDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

				// Freezes the first N columns from the settings, capped at the column count.
				// Hidden columns count too: for segment results the first four are the hidden
				// FWSegID, Trunk, begmp and endmp columns, so a setting of 5 visibly freezes one
				// column. A setting of 50 on a 10-column result freezes all 10.
				if (_SelectedCrashesDataGridView.Columns.Count > 2 && _UserSettings.FrozenColumnsSegRank > 0)
				{
					int forzenCount = _UserSettings.FrozenColumnsSegRank;
					if (forzenCount > _SelectedCrashesDataGridView.Columns.Count)
						forzenCount = _SelectedCrashesDataGridView.Columns.Count;

					for (int i = 1; i <= forzenCount; i++)
						_SelectedCrashesDataGridView.Columns[i - 1].Frozen = true;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _SelectedCrashesDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			try
			{
				if (e.RowIndex < 0)
					return;
				if (_FormType == FormType.Interchange || _FormType == FormType.JALLETECCurve)
					return;

				DataGridViewRow row = _SelectedCrashesDataGridView.Rows[e.RowIndex];

				// Trunkline rows are shaded to match the legend label. Interchange and JALLETEC
				// results have no Trunk column, which is why they return early above.
				if ((string)row.Cells["Trunk"].Value == "Yes")
				{
					row.DefaultCellStyle.BackColor = _TrunklineBackColor;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Builds the crash list for the selected ranked row the same way ViewCrashes does, and
		/// opens trend analysis modally with it along with a criteria text for display. Nothing
		/// opens when the grid is empty or the row has no crashes.
		/// </summary>
		private void _TrendAnalysisButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (_SelectedCrashesDataGridView.Rows.Count < 1)
				{
					return;
				}
				// The main grid allows one full-row selection, so the first selected row is the
				// one the user picked.
				DataGridViewRow row = _SelectedCrashesDataGridView.SelectedRows[0];
				switch (_FormType)
				{
					case FormType.Segment:
					case FormType.LocalCurve:
						// Segment and curve results carry the hidden FWSegID, begmp and endmp
						// columns added by CreateFieldnames. The casts assume the database returns
						// int and decimal.
						int fwsegid = (int)row.Cells["FWSegID"].Value;
						decimal bmp = (decimal)row.Cells["begmp"].Value;
						decimal emp = (decimal)row.Cells["endmp"].Value;
						PopulateSegmentCrashDataTable(fwsegid, bmp, emp);
						break;
					case FormType.JALLETECCurve:
						int curveID = (int)row.Cells["ID"].Value;
						PopulateJALLETECCurveCrashDataTable(curveID);
						break;
					case FormType.Interchange:
						string icn = row.Cells["ICN"].Value.ToSafeString();
						PopulateInterchangeCrashDataTable(icn);
						break;
				}
				if (_SegmentCrashDataTable.Rows.Count > 0)
				{
					var animalCrashes = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
					using (var trendAnalysisForm = new TrendAnalysisForm(_CrashModuleManager, _UserSettings, _SegmentCrashDataTable, "Filter:" + "\r\n" + "\r\n" + "Animal Crashes:  " + animalCrashes + _QuickFilterCriteriaString + "\r\n" + "\r\n" + "Advanced Filter:" + "\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString))
					{
						trendAnalysisForm.ShowDialog(this);
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Mirror of _CheckAllToolStripMenuItem_Click that hides every field.
		/// </summary>
		private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataRow dr in _FieldsDT.Rows)
				{
					dr["IsVisible"] = false;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Mirror of _CheckHighlightedToolStripMenuItem_Click that hides the matched fields instead
		/// of showing them.
		/// </summary>
		private void _UnCheckHighlightedSupportsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataGridViewRow row in _FieldsDataGridView.SelectedRows)
				{
					string name = row.Cells["fieldname"].Value.ToString();
					for (int i = 0; i < _FieldsDT.Rows.Count; i++)
					{
						DataRow dr = _FieldsDT.Rows[i];
						if (name.ToLower() == dr["FieldName"].ToString().ToLower())
						{
							dr["IsVisible"] = false;
							break;
						}
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _ViewCrashesButton_Click(object sender, EventArgs e)
		{
			try { ViewCrashes(); }
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		#endregion


		#region public and internal functions

		/// <summary>
		/// Selects the interchange of the grid's current row on the map, showing a wait cursor that
		/// is restored even if the selection throws. Rows with an empty ICN are ignored.
		/// </summary>
		private void ViewSelectedInterchangeDetails()
		{
			if (_SelectedCrashesDataGridView.CurrentRow == null)
				return;
			string icn = (string)_SelectedCrashesDataGridView.Rows[_SelectedCrashesDataGridView.CurrentRow.Index].Cells["ICN"].Value;

			if (!string.IsNullOrEmpty(icn))
			{
				Cursor oldCursor = Cursor;
				try
				{
					Cursor = Cursors.WaitCursor;
					SelectInterchangeOnMap(this, icn);
				}
				finally
				{
					Cursor = oldCursor;
				}
			}
		}

		/// <summary>
		/// JALLETEC counterpart of ViewSelectedInterchangeDetails, keyed by the hidden ID column.
		/// There is no empty check because the ID is an int.
		/// </summary>
		private void ViewSelectedJALLETECCurveDetails()
		{
			if (_SelectedCrashesDataGridView.CurrentRow == null)
				return;
			int curveID = (int)_SelectedCrashesDataGridView.Rows[_SelectedCrashesDataGridView.CurrentRow.Index].Cells["ID"].Value;

			Cursor oldCursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				SelectJALLETECCurveOnMap(this, curveID);
			}
			finally
			{
				Cursor = oldCursor;
			}
		}
		/// <summary>
		/// Makes sure the road layer is loaded and active, fetches the interchange's shape UIDs,
		/// selects them and zooms to them. It then reports when fewer shapes were selected than
		/// expected. Failures are shown, not thrown.
		/// </summary>
		internal void SelectInterchangeOnMap(IWin32Window owner, string icn)
		{

			try
			{
				if (!IsLayerReady(owner, RoadsoftLayerType.Road))
					return;

				var interchangeUIDs = GetInterchangeUIDs(owner, icn);
				if (interchangeUIDs.Count <= 0)
					return;

				//get the map layer so we can select and filter selection
				RSMapLayer roadLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];

				//now select the intchg on the map and zoom to it
				roadLayer.SelectShapes(interchangeUIDs, true);
				if (!roadLayer.IsSelectionEmpty)
					roadLayer.ZoomToSelection(25); //point-like shapes need a min scale

				//check the FilterInputForm
				DoFilterCheck(owner, interchangeUIDs, roadLayer.SelectedUIDs);
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}
		/// <summary>
		/// Same flow as SelectInterchangeOnMap for JALLETEC curves, but with no selection count
		/// check afterwards.
		/// </summary>
		internal void SelectJALLETECCurveOnMap(IWin32Window owner, int curveID)
		{
			try
			{
				if (!IsLayerReady(owner, RoadsoftLayerType.JALLETECCurve))
					return;

				var curveUIDs = GetJALLETECCurveUIDs(curveID);
				if (curveUIDs.Count <= 0)
					return;

				//get the map layer so we can select and filter selection
				var curveLayer = (JALLETECCurveMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.JALLETECCurve];

				//now select the curve on the map and zoom to it
				curveLayer.SelectShapes(curveUIDs, true);
				if (!curveLayer.IsSelectionEmpty)
					curveLayer.ZoomToSelection(25); //point-like shapes need a min scale
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this);
			}
		}
		/// <summary>
		/// Returns true once the given layer is in the current view, visible and active. The road
		/// plugin check applies only to the road layer. A layer missing from the view is loaded
		/// from the database when it exists there; otherwise the user is warned and false is
		/// returned.
		/// </summary>
		private bool IsLayerReady(IWin32Window owner, RoadsoftLayerType layerType)
		{
			if (layerType == RoadsoftLayerType.Road && !_ViewManager.LoadedPluginsInfo.Exists(layerType))
			{
				//you have to have road to be able to snap to them
				string msg = "In order to view elements on the map, you must have the Road module plugin loaded.";
				MessageBox.Show(owner, msg, "Road Module Plugin Not Found:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			//check to make sure the Layer of interest actually exists
			if (!_ViewManager.CurrentView.MapLayers.Contains(layerType))
			{
				if (!Tatuk.SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(layerType)))
				{
					string warningMsg = "In order to view elements on the map, layer: " + layerType.Description + " must exist in the database.";
					MessageBox.Show(owner, warningMsg, layerType.Description + " Layer Does Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				var view = _ViewManager.CurrentView;
				// LoadBuiltInLayer takes the view by ref, hence the local copy.
				VELVATEC.Roadsoft.Core.View.LoadBuiltInLayer(ref view, layerType);
			}

			RSMapLayer layer = _ViewManager.CurrentView.MapLayers[layerType];
			if (!layer.Visible) { layer.Visible = true; }
			if (_ViewManager.CurrentView.ActiveLayer != layer) { _ViewManager.CurrentView.ActiveLayer = layer; }

			return true;
		}
		/// <summary>
		/// Calls the INTCHG_GetInterchangeUIDs procedure to get the interchange's shape UIDs. The
		/// route number and milepost limits are sent only when limitToElement is true, and callers
		/// here pass only the ICN. An empty result is taken to mean the interchange lies outside
		/// the current distribution, and the user is told so.
		/// </summary>
		private List<int> GetInterchangeUIDs(IWin32Window owner, string icn, int prno = -1, decimal bmp = -1, decimal emp = -1, bool limitToElement = false)
		{
			var result = new List<int>();
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				using (var cmd = conn.CreateCommand())
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "INTCHG_GetInterchangeUIDs";
					cmd.Parameters.AddWithValue("@ICN", icn);
					if (limitToElement)
					{
						cmd.Parameters.AddWithValue("@PRNo", prno);
						cmd.Parameters.AddWithValue("@bmp", bmp);
						cmd.Parameters.AddWithValue("@emp", emp);
					}
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							var uid = (int)reader["UID"];
							result.Add(uid);
						}
					}
				}
				conn.Close();
			}

			if (result.Count <= 0)
			{
				string msg = String.Format("Interchange #{0} is located in a different area from your current Roadsoft distribution, which is for '{1}'", icn, _ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.ToPrettyString());
	
				MessageBox.Show(owner, msg, "Unable To Select Interchange:", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return result;
		}
		/// <summary>
		/// Reads the feature UIDs of one JALLETEC curve by CurveID. It returns an empty list when
		/// there are none.
		/// </summary>
		private List<int> GetJALLETECCurveUIDs(int curveID)
		{
			var result = new List<int>();
			var sql = @"SELECT fea.uid FROM RSUser.TTK_JALLETECCurve_FEA fea WHERE fea.CurveID=@CurveID " ;

			var data = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@CurveID", curveID);
			if(data.Rows.Count > 0)
			{
				result = data.AsEnumerable().Select(dr => dr.Field<int>("uid")).ToList();
			}
			return result;
		}
		/// <summary>
		/// Compares the selected shape count with the requested UIDs. A mismatch gets an
		/// informational message, which names the road layer filter when one is applied (FilterID
		/// not 0).
		/// </summary>
		private void DoFilterCheck(IWin32Window owner, ICollection<int> interchangeUIDs, IEnumerable<int> selectedUIDs)
		{
			//check the number selected against the original list of interchange UIDs
			if (selectedUIDs.Count() != interchangeUIDs.Count)
			{
				string msg = string.Empty;

				var roadLayer = (BuiltinMapLayer)_ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
				if (roadLayer.FilterID != 0)
				{
					msg = string.Format("Expected {0} shapes, but found only {1}. This most likely means that your applied road layer filter, '{2}', is filtering out segments intented for selection. {3}{3}If this is not the case, please contact technical support.",
										 interchangeUIDs.Count, selectedUIDs.Count(), roadLayer.FilterName, Environment.NewLine);
				}
				else
				{
					msg = string.Format("Expected {0} shapes, but found only {1}. No filter appears to be applied to the road layer.{2}{2}Please contact technical support.",
										 interchangeUIDs.Count, selectedUIDs.Count(), Environment.NewLine);
				}

				MessageBox.Show(owner, msg, "FYI: Selection Mismatch Occured", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion


		#region private methods
		/// <summary>
		/// IDs for the properties in both property grids. They are negative and distinct so that
		/// FindProperty can address each one. The interchange type checkboxes take IDs counting
		/// down from InterchangeType, one per type.
		/// </summary>
		private enum PropertyIDs
		{
			StartDate = -1,
			EndDate = -2,
			TCPDO = -3,
			TCIA = -4,
			TCFA = -5,
			SortBY1 = -6,
			SortBY1Asc = -7,
			SortBY2 = -8,
			SortBY2Asc = -9,
			SortBY3 = -10,
			SortBY3Asc = -11,
			LimitNum = -12,
			LimitByPercent = -13,
			MinimumLength = -14,
			FrozenColumns = -15,
			InterchangeType = -30,
			IncludeInfluence = -31
		}
		private string CreateFieldnames()
		{
			// Segment and curve results always start with the ID, trunkline and milepost columns.
			// The drill-down code, the trunkline shading and the curve export read them even when
			// they are hidden. Interchange and JALLETEC curve results start empty.
			string fieldNames = "FWSegID, Trunkline AS [Trunk], Bmp as begmp, Emp as endmp ";
			if (_FormType == FormType.Interchange || _FormType == FormType.JALLETECCurve)
			{
				fieldNames = "";
			}
			foreach (DataGridViewRow row in _FieldsDataGridView.Rows)
			{
				if ((bool)row.Cells["IsVisible"].Value)
				{
					string uf = row.Cells["FieldName"].Value.ToSafeString();
 					if (fieldNames.Length > 0)
					{
						fieldNames += ", [" + uf + "]";
					}
					else
					{
						fieldNames += " [" + uf + "]";
					}
				}
			}
			return fieldNames;
		}
		/// <summary>
		/// Walks the children of a category, at this level and below, up to the right bound, and
		/// disables each one.
		/// </summary>
		private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
		{
			PropertyEnumerator pr_enum = catEnum.Children;
			pr_enum.RestrictedToThisLevelAndUnder = true;
			while (pr_enum != pr_enum.RightBound)
			{
				grid.EnableProperty(pr_enum, false);
				pr_enum.MoveNext();
			}
		}
		/// <summary>
		/// Passes the result table to CrashExportUtilities with the unchecked fields as hidden
		/// columns, a file name prefix and a shape-building callback. Segment exports get a
		/// callback that does nothing. Curve, JALLETEC curve and interchange exports build a
		/// database layer from the ranked rows.
		/// </summary>
		private void ExportData(ExternalExportFileType fileType)
		{
			try
			{
				List<string> hiddenList = new List<string>();
				foreach (DataGridViewRow row in _FieldsDataGridView.Rows)
				{
					if (!(bool)row.Cells["IsVisible"].Value)
					{
						hiddenList.Add(row.Cells["FieldName"].Value.ToSafeString());
					}
				}

				string filenamePrefix = "";
				var createLayer = new CrashExportUtilities.CreateShapes((String a) => { });
				switch (_FormType)
				{
					case FormType.Segment:
						filenamePrefix = "FWSeg";
						break;
					case FormType.LocalCurve:
						filenamePrefix = "Curve_Export";
						createLayer = new CrashExportUtilities.CreateShapes(PopulateCurveLayer);
						break;
					case FormType.JALLETECCurve:
						filenamePrefix = "JALLETECCurve_Export";
						createLayer = new CrashExportUtilities.CreateShapes(PopulateJALLETECCurveLayer);
						break;
					case FormType.Interchange:
						filenamePrefix = "Interchange_Export";
						createLayer = new CrashExportUtilities.CreateShapes(PopulateInterchangeLayer);
						break;
				}

				CrashExportUtilities.ExportData(_CrashModuleManager, this, fileType, filenamePrefix, _GridDataTable, createLayer, hiddenList.ToArray());
			}
			catch (Exception) { throw; }
		}
		/// <summary>
		/// Framework segment shapes are arcs, so the shape is cast for the length and sub-arc
		/// calls.
		/// </summary>
		private DRAROVEL_ShapeArc GetFWSegShape(SqlMapLayer FWSegLayer, int uid)
		{
			return (DRAROVEL_ShapeArc)FWSegLayer.DRAROVELLayer.GetShape(uid);
		}
		/// <summary>
		/// Reads the filter grid into _UserSettings and rebuilds the quick filter text. Dates are
		/// always read. Interchanges read the type filter and note the influence setting; other
		/// types read the minimum length. It ends by refreshing the criteria box and reading the
		/// limit count and the percent flag.
		/// </summary>
		private void GetGridData()
		{
			_QuickFilterCriteriaString = "";

			PropertyEnumerator myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.StartDate);
			_UserSettings.StartDate = (DateTime)myPropEnum.Property.Value.GetValue();
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\n" + "Start Date >= " + _UserSettings.StartDate.ToShortDateString();

			myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.EndDate);
			_UserSettings.EndDate = (DateTime)myPropEnum.Property.Value.GetValue();
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\n" + "End Date <= " + _UserSettings.EndDate.ToShortDateString();

			if (_FormType == FormType.Interchange)
			{
				myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.InterchangeType);
				// The value is wrapped in single quotes because it is sent as a list of quoted
				// types, so "All" becomes "'All'".
				_UserSettings.InterchangeType = "'" + (string)myPropEnum.Property.Value.GetValue() + "'";
				// When the variable is true, the checked children replace the value. Example: with
				// types A, B and C and only A and C checked, the setting becomes "'A', 'C'". With
				// none checked it becomes "'All'".
				if (myPropEnum.Property.GetManuallyDisabledVariable())
				{
					int baseChildID = (int)PropertyIDs.InterchangeType;
					string interchangeTypesFiltered = "";
					// Child IDs mirror PopulateFilterGrid: the first type is InterchangeType - 1,
					// the next InterchangeType - 2, and so on.
					for (int myID = 1; myID <= _InterchangeTypeList.Count; myID++)
					{
						baseChildID = baseChildID - 1;
						myPropEnum = _FilterSmartPropertyGrid.FindProperty(baseChildID);
						if ((bool)myPropEnum.Property.Value.GetValue())
						{
							if (interchangeTypesFiltered.Length != 0)
							{
								interchangeTypesFiltered = interchangeTypesFiltered + ", '" + myPropEnum.Property.Value.DisplayString + "'";
							}
							else
							{
								interchangeTypesFiltered = "'" + myPropEnum.Property.Value.DisplayString + "'";
							}
						}
					}
					if (interchangeTypesFiltered == "")
					{
						interchangeTypesFiltered = "'All'";
					}
					_UserSettings.InterchangeType = interchangeTypesFiltered;
				}

				_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\n" + " " + (_UserSettings.IncludeInfluenceArea ? "Include" : "Exclude") + " Influence Area";
			}
			else
			{
				myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.MinimumLength);
				_UserSettings.MinimumLength = (decimal)myPropEnum.Property.Value.GetValue();
				_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\n" + "Minimum Length = " + _UserSettings.MinimumLength.ToSafeString();
			}

			var animalCrashes = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
			_CriteriaTextBox.Text = "Filter:" + "\r\n" + "\r\n" + "Animal Crashes:  " + animalCrashes + _QuickFilterCriteriaString + "\r\n" + "\r\n" + "\r\n" + "Advanced Filter:" + "\r\n" + "\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;

			myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.LimitNum);
			_UserSettings.LimitNumber = (int)myPropEnum.Property.Value.GetValue();
			myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.LimitByPercent);
			_UserSettings.LimitByPercent = (bool)myPropEnum.Property.Value.GetValue();
		}
		/// <summary>
		/// Returns the three sort columns as database field names. When the column grid exists, the
		/// on/off states of sorts 2 and 3 are first copied from it into the settings; the
		/// constructor calls this before that grid is built. The stored sort values are display
		/// names, which are mapped back through a reverse lookup in _ColumnNames. A name that is
		/// not found is returned unchanged.
		/// </summary>
		private List<string> GetSortByColumns()
		{
			// There is a chance that the column has not been added to the smartproperty grid yet
			// which is why we fall back to the settings
			string sortBy1 = "";
			string sortBy2 = "";
			string sortBy3 = "";

			var myPropEnum = _ColumnsSmartPropertyGrid.FindProperty(((int)PropertyIDs.SortBY2));
			if (myPropEnum != null && (myPropEnum.Property != null))
			{
				bool manuallyDisabled = myPropEnum.Property.GetManuallyDisabledVariable();
				_UserSettings.SortBy2EnabledSeg = manuallyDisabled;

				myPropEnum = _ColumnsSmartPropertyGrid.FindProperty(((int)PropertyIDs.SortBY3));
				manuallyDisabled = myPropEnum.Property.GetManuallyDisabledVariable();
				_UserSettings.SortBy3EnabledSeg = manuallyDisabled;
			}

			switch (_FormType)
			{
				case FormType.Segment:
				case FormType.LocalCurve:
					sortBy1 = _UserSettings.SortBy1Seg;
					sortBy2 = _UserSettings.SortBy2Seg;
					sortBy3 = _UserSettings.SortBy3Seg;
					break;
				case FormType.JALLETECCurve:
					sortBy1 = _UserSettings.SortBy1JALLETECCurve;
					sortBy2 = _UserSettings.SortBy2JALLETECCurve;
					sortBy3 = _UserSettings.SortBy3JALLETECCurve;
					break;
				case FormType.Interchange:
					sortBy1 = _UserSettings.SortBy1IntChg;
					sortBy2 = _UserSettings.SortBy2IntChg;
					sortBy3 = _UserSettings.SortBy3IntChg;
					break;
			}

			// On a miss, FirstOrDefault yields a default pair whose Key is null, so the ?? keeps
			// the stored name. Example: with "EPDO" shown as "Equivalent PDO", a stored
			// "Equivalent PDO" returns "EPDO".
			sortBy1 = _ColumnNames.FirstOrDefault(pair => pair.Value == sortBy1).Key ?? sortBy1;
			sortBy2 = _ColumnNames.FirstOrDefault(pair => pair.Value == sortBy2).Key ?? sortBy2;
			sortBy3 = _ColumnNames.FirstOrDefault(pair => pair.Value == sortBy3).Key ?? sortBy3;
			return new List<string> { sortBy1, sortBy2, sortBy3 };
		}
		/// <summary>
		/// Loads the interchange type descriptions, ordered by description, into
		/// _InterchangeTypeList. It must run before PopulateFilterGrid and GetGridData, which both
		/// walk this list. For other form types the list stays null.
		/// </summary>
		private void LoadInterchangeTypeList()
		{
			using (var con = ((IDAL)VELVATEC.Roadsoft.Crash.OM.DAL.OMDAL).ConnectionProvider.CreateConnection(true))
			{
				con.Open();
				using (var zlk = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(con, "SELECT z.code, z.description FROM zlkINTCHG_InterchangeType z ORDER BY z.description"))
				{
					var res = zlk.AsEnumerable().Select(r => r["Description"].ToString()).ToList();
					_InterchangeTypeList = res;
				}
				con.Close();
			}
		}
		/// <summary>
		/// Sets the limit's allowed range: 0 to 100 when limiting by percent, 0 to 9999 when
		/// limiting by count. This replaces the 4-character length rule set in PopulateFilterGrid.
		/// </summary>
		private void PercentRangeValid()
		{
			var myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.LimitByPercent);
			bool Value = (bool)myPropEnum.Property.Value.GetValue();
			if (Value)
			{
				myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.LimitNum);
				myPropEnum.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, 100);
				return;
			}
			myPropEnum = _FilterSmartPropertyGrid.FindProperty((int)PropertyIDs.LimitNum);
			myPropEnum.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, 9999);
		}
		/// <summary>
		/// Builds the Sort By and Other Settings categories. Each sort property is bound to a
		/// settings member chosen by form type and offers only the user's display names from
		/// _SortList. Sorts 2 and 3 get enable checkboxes and stay collapsed while disabled.
		/// Interchanges reuse the segment ascending settings, and the enabled flags for sorts 2 and
		/// 3 are shared by all types.
		/// </summary>
		private void PopulateColumnPropertyGrid()
		{

			// The sort list is rebuilt from _FieldsDT, so _FieldsDT must be filled first.
			_SortList = new List<string>();
			_SortList = _FieldsDT.Rows.OfType<DataRow>().Select(dr => dr.Field<string>("UserFieldName")).ToList();

			string sortByColumn = "";
			string sortByColumn2 = "";
			string sortByColumn3 = "";

			string orderByColumn = "SortBy1AscSeg";		//this is the user-settings column name resembling either asc or descending
			string orderByColumn2 = "SortBy2AscSeg";	//same as above
			string orderByColumn3 = "SortBy3AscSeg";	//same as above

			switch (_FormType)
			{
				case FormType.Segment:
				case FormType.LocalCurve:
					sortByColumn = "SortBy1Seg";
					sortByColumn2 = "SortBy2Seg";
					sortByColumn3 = "SortBy3Seg";
					break;

				case FormType.JALLETECCurve:
					sortByColumn = "SortBy1JALLETECCurve";
					sortByColumn2 = "SortBy2JALLETECCurve";
					sortByColumn3 = "SortBy3JALLETECCurve";
					orderByColumn = "SortBy1AscJALLETECCurve";		//this is the user-settings column name resembling either asc or descending
					orderByColumn2 = "SortBy2AscJALLETECCurve";		//same as above
					orderByColumn3 = "SortBy3AscJALLETECCurve";		//same as above
					break;

				case FormType.Interchange:
					sortByColumn = "SortBy1IntChg";
					sortByColumn2 = "SortBy2IntChg";
					sortByColumn3 = "SortBy3IntChg";
					break;
			}
			_ColumnsSmartPropertyGrid.Clear();
			PropertyEnumerator catEnum = _ColumnsSmartPropertyGrid.AppendRootCategory(0, "Sort By");
			PropertyEnumerator propEnum;

			// Sort By 1
			propEnum = _ColumnsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.SortBY1, "First Sort (#1)", _UserSettings, sortByColumn, "", new Attribute[] { new PropertyValueDisplayedAsAttribute(_SortList) });
			_ColumnsSmartPropertyGrid.ExpandProperty(propEnum, true);

			PropertyEnumerator order = _ColumnsSmartPropertyGrid.AppendProperty(propEnum, (int)PropertyIDs.SortBY1Asc, "Order By", _UserSettings, orderByColumn, "");
			order.Property.Feel = _ColumnsSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			order.Property.Look = new VisualHint.SmartPropertyGrid.PropertyRadioButtonLook();
			order.Property.Value.ResetDisplayedValues(new string[] { "Ascending", "Descending" });
			_ColumnsSmartPropertyGrid.ExpandProperty(propEnum, true);

			// Sort By 2
			propEnum = _ColumnsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.SortBY2, "Second Sort (#2)", _UserSettings, sortByColumn2, "", new Attribute[] { new PropertyValueDisplayedAsAttribute(_SortList) });
			_ColumnsSmartPropertyGrid.SetManuallyDisabled(propEnum, true);
			_ColumnsSmartPropertyGrid.EnableProperty(propEnum, _UserSettings.SortBy2EnabledSeg);

			order = _ColumnsSmartPropertyGrid.AppendProperty(propEnum, (int)PropertyIDs.SortBY2Asc, "Order By", _UserSettings, orderByColumn2, "");
			order.Property.Feel = _ColumnsSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			order.Property.Look = new VisualHint.SmartPropertyGrid.PropertyRadioButtonLook();
			order.Property.Value.ResetDisplayedValues(new string[] { "Ascending", "Descending" });
			_ColumnsSmartPropertyGrid.ExpandProperty(propEnum, _UserSettings.SortBy2EnabledSeg);

			// Sort By 3
			propEnum = _ColumnsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.SortBY3, "Third Sort (#3)", _UserSettings, sortByColumn3, "", new Attribute[] { new PropertyValueDisplayedAsAttribute(_SortList) });
			_ColumnsSmartPropertyGrid.SetManuallyDisabled(propEnum, true);
			_ColumnsSmartPropertyGrid.EnableProperty(propEnum, _UserSettings.SortBy3EnabledSeg);

			order = _ColumnsSmartPropertyGrid.AppendProperty(propEnum, (int)PropertyIDs.SortBY3Asc, "Order By", _UserSettings, orderByColumn3, "");
			order.Property.Feel = _ColumnsSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			order.Property.Look = new VisualHint.SmartPropertyGrid.PropertyRadioButtonLook();
			order.Property.Value.ResetDisplayedValues(new string[] { "Ascending", "Descending" });
			_ColumnsSmartPropertyGrid.ExpandProperty(propEnum, _UserSettings.SortBy3EnabledSeg);

			//Additional Settings Category
			catEnum = _ColumnsSmartPropertyGrid.AppendRootCategory(0, "Other Settings");
			var prop = _ColumnsSmartPropertyGrid.AppendProperty(catEnum, (int)PropertyIDs.FrozenColumns, "# of Frozen Columns", _UserSettings, "FrozenColumnsSegRank", "");
			// These are the highest frozen-column counts allowed for each result type. Segment and
			// local curve results allow 47, interchanges 21 and JALLETEC curves 31.
			int maxValue = 47;
			if (_FormType == FormType.Interchange)
			{
				maxValue = 21;
			}
			if (_FormType == FormType.JALLETECCurve)
			{
				maxValue = 31;
			}
			prop.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0, maxValue);

			_ColumnsSmartPropertyGrid.AdjustLabelColumn();
			_ColumnsSmartPropertyGrid.Refresh();
		}
		/// <summary>
		/// Export callback for local curves. It recreates the named shape table, then for each
		/// ranked row cuts the curve's portion out of its framework segment shape and saves it with
		/// the row's ID. Mileposts become distances along the shape by scaling PercentOfSegment's
		/// result by the shape length. Example: results of 0.25 and 0.5 on a shape of length 3200
		/// give a sub-arc from 800 to 1600.
		/// </summary>
		private void PopulateCurveLayer(String layerName)
		{
			// I don't like that this DB LogicSheet is being executed here, but it is faster then ino a temp table
			// and then dump it to a shape file from there. If performance was not key then the logic sheet should
			// be moved somewhere more accessable.
			string getFwsegIDsFromTempTable = "SELECT ttk.id, ttk.uid, fw.Bmp, fw.Emp\r\n                        FROM dbo.FW_FWSegMst fw\r\n                        INNER JOIN RSUser.TTK_FWSeg_FEA ttk on ttk.ID = fw.ID";
			DataTable myFWSegTable = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, getFwsegIDsFromTempTable);
			// Keying the table by id lets Rows.Find locate each ranked row's segment by FWSegID.
			myFWSegTable.PrimaryKey = new DataColumn[] { myFWSegTable.Columns["id"] };
			// Any previous tables for this layer name are dropped before CreateDBLayer makes new
			// ones.
			VELVATEC.Common.DB.DALUtils.DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", layerName);

			//define the point/geometry DRAROVEL field info list of fields to create new mylayer using the RENNORIX method
			List<DRAROVEL_FieldInfo> fieldInfo = new List<DRAROVEL_FieldInfo>();
			fieldInfo.Add(new DRAROVEL_FieldInfo());
			fieldInfo[0].FieldType = DRAROVEL_FieldType.String;
			fieldInfo[0].Name = "ID";
			fieldInfo[0].Width = 9;	//The width in characters of the value.

			using (SqlMapLayer fwsegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
			using (SqlMapLayer curveLayer = SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Arc, new DRAROVEL_Extent(), fieldInfo))
			{
				foreach (DataRow row in _GridDataTable.Rows)
				{
					DataRow crSegRow = myFWSegTable.Rows.Find((int)row["FWSegID"]);

					double fwSegMstBmp = (double)(decimal)crSegRow["Bmp"];
					double fwSegMstEmp = (double)(decimal)crSegRow["Emp"];

					DRAROVEL_ShapeArc fwSeg = GetFWSegShape(fwsegLayer, (int)crSegRow["uid"]);
					double FWSegLenth = fwSeg.Length();
					double myBMP = FWSegLenth * SharedUtils.PercentOfSegment(fwSegMstBmp, fwSegMstEmp, (double)(decimal)row["begmp"]);
					double myEMP = FWSegLenth * SharedUtils.PercentOfSegment(fwSegMstBmp, fwSegMstEmp, (double)(decimal)row["endmp"]);

					DRAROVEL_ShapeArc myShape = (DRAROVEL_ShapeArc)curveLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
					myShape.CopyGeometry(fwSeg.GetSegment(myBMP, myEMP));
					myShape.SetField("ID", (int)row["ID"]);
				}
				curveLayer.DRAROVELLayer.SaveAll();
			}
		}
		/// <summary>
		/// Export callback for JALLETEC curves. For each ranked row, every feature shape with that
		/// CurveID is copied into the new layer as its own shape, tagged with the row's ID. A curve
		/// with several features therefore gives several shapes.
		/// </summary>
		private void PopulateJALLETECCurveLayer(String layerName)
		{
			// I don't like that this DB LogicSheet is being executed here, but it is faster then ino a temp table
			// and then dump it to a shape file from there. If performance was not key then the logic sheet should
			// be moved somewhere more accessable.
			var getCurveIDsFromDB = @"SELECT fea.CurveID, fea.uid
                        FROM RSUser.TTK_JALLETECCurve_FEA fea " ;

			DataTable myTable = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, getCurveIDsFromDB);
			VELVATEC.Common.DB.DALUtils.DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", layerName);

			//define the point/geometry DRAROVEL field info list of fields to create new mylayer using the RENNORIX method
			List<DRAROVEL_FieldInfo> fieldInfo = new List<DRAROVEL_FieldInfo>();
			fieldInfo.Add(new DRAROVEL_FieldInfo());
			fieldInfo[0].FieldType = DRAROVEL_FieldType.Number;
			fieldInfo[0].Name = "ID";
			fieldInfo[0].Width = 9;	//The width in characters of the integer type value only.

			using (SqlMapLayer jalletecCurveLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.JALLETECCurve)))
			using (SqlMapLayer curveLayer = SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Arc, new DRAROVEL_Extent(), fieldInfo))
			{
				foreach (DataRow row in _GridDataTable.Rows)
				{
					// DataTable.Select filters the preloaded feature rows in memory. The ID is
					// formatted from an int.
					DataRow[] rows = myTable.Select("CurveID = " + ((int)row["ID"]).ToString());
					foreach (var r in rows)
					{
						DRAROVEL_ShapeArc curveShape = (DRAROVEL_ShapeArc)jalletecCurveLayer.DRAROVELLayer.GetShape((int)r["uid"]);
						((DRAROVEL_ShapeArc)curveLayer.DRAROVELLayer.AddShape(curveShape.CreateCopy())).SetField("ID", (int)row["ID"]);
					}
				}
				curveLayer.DRAROVELLayer.SaveAll();
			}
		}
		/// <summary>
		/// Loads the current user's field list for this form type into a fresh _FieldsDT with a
		/// fixed schema, then rebuilds the column dictionaries from it. Segment and local curve
		/// rankings share one field list.
		/// </summary>
		private void PopulateDataTableOfFields()
		{
			string sp_name = "";

			switch (_FormType)
			{
				case FormType.Segment:
				case FormType.LocalCurve:
					sp_name = "dbo.CRASH_SMS_GetUserSegRankFields";
					break;
				case FormType.JALLETECCurve:
					sp_name = "dbo.CRASH_SMS_GetUserJALLETECCurveRankFields";
					break;
				case FormType.Interchange:
					sp_name = "dbo.CRASH_SMS_GetUserIntchgRankFields";
					break;
			}

			// Columns are declared first so that Load fills these names and types. The field grid,
			// SaveUserData's bulk copy mappings and the dictionaries all rely on them.
			_FieldsDT = new DataTable();
			_FieldsDT.Columns.Add("UserID", typeof(System.Int32));
			_FieldsDT.Columns.Add("IsVisible", typeof(System.Boolean));
			_FieldsDT.Columns.Add("UserFieldName", typeof(System.String));
			_FieldsDT.Columns.Add("FieldName", typeof(System.String));
			_FieldsDT.Columns.Add("Description", typeof(System.String));
			_FieldsDT.Columns.Add("SortOrder", typeof(System.Int32));

			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				_FieldsDT.Load(DAL.Procs.GetDataReader(conn, sp_name, "@userID", CoreUtils.GlobalUserInfo.ID));
				conn.Close();
			}
			PopulateUserColumnDictionaries();
		}
		/// <summary>
		/// Binds the field grid to a DataView over _FieldsDT and gives the columns the lower-case
		/// names the handlers look up. The checkbox and the display name are the columns the user
		/// can edit. Rows are sorted by sortorder, so the grid order matches the field order
		/// CreateFieldnames uses.
		/// </summary>
		private void PopulateExportFields()
		{
			DataView viewDataTable = new DataView(_FieldsDT);
			_FieldsDataGridView.DataSource = viewDataTable;
			foreach (DataGridViewColumn column in _FieldsDataGridView.Columns)
			{
				if (column.HeaderText.Equals("UserID", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "userid";
					column.Visible = false;
					column.ValueType = typeof(int);
				}
				if (column.HeaderText.Equals("IsVisible", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "isvisible";
					column.Visible = true;
					column.HeaderText = "";
				}
				if (column.HeaderText.Equals("UserFieldName", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "userfieldname";
					column.HeaderText = "Field Name";
					column.ReadOnly = false;
					column.ToolTipText = "Edit values to change column headings.";
				}
				if (column.HeaderText.Equals("FieldName", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "fieldname";
					column.ReadOnly = true;
					column.Visible = false;
				}
				if (column.HeaderText.Equals("Description", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "fielddesc";
					column.ReadOnly = true;
					column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				}
				if (column.HeaderText.Equals("SortOrder", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "sortorder";
					column.ValueType = typeof(int);
					column.Visible = false;
					column.ReadOnly = true;
				}
			}
			// Sorting the bound grid sorts the DataView, so later sortorder changes from drag and
			// drop reorder the rows.
			_FieldsDataGridView.Sort(_FieldsDataGridView.Columns["sortorder"], ListSortDirection.Ascending);

			_FieldsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			_FieldsDataGridView.ReadOnly = false;
		}
		/// <summary>
		/// Rebuilds the filter grid from _UserSettings in this order: limit count and mode, crash
		/// date range, then either the interchange type and influence options or a minimum length,
		/// and last the typical crash costs. formName supplies the noun in labels such as
		/// "Percent/Segments" and "Minimum Segment Length".
		/// </summary>
		private void PopulateFilterGrid()
		{
			_FilterSmartPropertyGrid.Clear();
			PropertyEnumerator filterEnum;
			PropertyEnumerator propEnum = null;
			string formName = "";
			switch (_FormType)
			{
				case FormType.Segment:
					formName = "Segment";
					break;
				case FormType.LocalCurve:
				case FormType.JALLETECCurve:
					formName = "Curve";
					break;
				case FormType.Interchange:
					formName = " Interchange";
					break;

			}

			filterEnum = _FilterSmartPropertyGrid.AppendRootCategory(0, "Limit List");
			var prop = _FilterSmartPropertyGrid.AppendManagedProperty(filterEnum, (int)PropertyIDs.LimitNum, "Limit List to Top", typeof(int), _UserSettings.LimitNumber, "");
			_FilterSmartPropertyGrid.ExpandProperty(prop, true);
			prop.Property.Tag = "LimitToTop__";
			// Limits the typed count to four characters until PercentRangeValid replaces this with
			// a numeric range on the first limit change.
			prop.Property.Value.Validator = new PropertyValidatorStringLength(4);

			propEnum = _FilterSmartPropertyGrid.AppendManagedProperty(prop, (int)PropertyIDs.LimitByPercent, "Percent/" + formName + "s", typeof(bool), _UserSettings.LimitByPercent, "");
			propEnum.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			propEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyRadioButtonLook();
			// Labels for the two states of the percent flag, shown as radio buttons.
			propEnum.Property.Value.ResetDisplayedValues(new string[] { "Percent", formName + "s" });
			propEnum.Property.Tag = "LimitByPercent";

			filterEnum = _FilterSmartPropertyGrid.AppendRootCategory(0, "Crash Dates");
			propEnum = _FilterSmartPropertyGrid.AppendManagedProperty(filterEnum, (int)PropertyIDs.StartDate, "Start Date", typeof(DateTime), _UserSettings.StartDate, "");
			_FilterSmartPropertyGrid.SetManuallyDisabled(propEnum, false);
			_FilterSmartPropertyGrid.EnableProperty(propEnum, true);

			propEnum = _FilterSmartPropertyGrid.AppendManagedProperty(filterEnum, (int)PropertyIDs.EndDate, "End Date", typeof(DateTime), _UserSettings.EndDate, "");
			_FilterSmartPropertyGrid.SetManuallyDisabled(propEnum, false);
			_FilterSmartPropertyGrid.EnableProperty(propEnum, true);

			if (_FormType == FormType.Interchange)
			{
				filterEnum = _FilterSmartPropertyGrid.AppendRootCategory(0, "Interchange");

				propEnum = _FilterSmartPropertyGrid.AppendManagedProperty(filterEnum, (int)PropertyIDs.InterchangeType, "Interchange Type", typeof(string), "All", "");
				propEnum.Property.Tag = "InterchangeType";

				// The type property starts manually disabled and disabled. Its checkbox children
				// appear under it, one per type.
				_FilterSmartPropertyGrid.SetManuallyDisabled(propEnum, true);
				_FilterSmartPropertyGrid.EnableProperty(propEnum, false);

				int baseChildID = (int)PropertyIDs.InterchangeType;
				foreach (var la in _InterchangeTypeList)
				{
					baseChildID = baseChildID - 1;
					PropertyEnumerator myPropEnum = _FilterSmartPropertyGrid.AppendManagedProperty(propEnum, baseChildID, "", typeof(bool), false, "");
					myPropEnum.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("checkbox");
					myPropEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
					// Each checkbox gets two display strings that differ by a trailing space.
					// GetGridData reads the DisplayString of each checked box into the type list.
					myPropEnum.Property.Value.ResetDisplayedValues(new string[] { la, la + " " });
				}

				// The influence option is offered only for this jurisdiction type on a JALLETEC
				// crash database; otherwise IncludeInfluenceArea keeps its saved value.
				if (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == FWJurisdictionType.DistrictFIPSAccess && CoreDBUtils.IsJALLETECCrashDB)
				{
					propEnum = _FilterSmartPropertyGrid.AppendProperty(filterEnum, (int)PropertyIDs.IncludeInfluence, "Include Influence Area", _UserSettings, "IncludeInfluenceArea", "");
					propEnum.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("checkbox");
					propEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
				}

			}
			else
			{
				filterEnum = _FilterSmartPropertyGrid.AppendRootCategory(0, "Minimum " + formName + " Length");
				propEnum = _FilterSmartPropertyGrid.AppendProperty(filterEnum, (int)PropertyIDs.MinimumLength, "Minimum Length (mi.)", _UserSettings, "MinimumLength", "");
				// Decimal bounds allow minimum lengths from 0 to 99.999 miles.
				propEnum.Property.Value.Validator = new VisualHint.SmartPropertyGrid.PropertyValidatorMinMax(0m, 99.999m);
			}

			filterEnum = _FilterSmartPropertyGrid.AppendRootCategory(0, "Typical Crash Costs");
			// Costs are edited through a CrashCosts copy so the grid shows and parses currency
			// strings. SaveUserData copies them back into the settings.
			_CrashCosts = new CrashCosts();
			_CrashCosts._TCFA = _UserSettings.TCFA;
			_CrashCosts._TCIA = _UserSettings.TCIA;
			_CrashCosts._TCPDO = _UserSettings.TCPDO;
			propEnum = _FilterSmartPropertyGrid.AppendProperty(filterEnum, (int)PropertyIDs.TCFA, "TCFA (Fatal)", _CrashCosts, "TCFA", "");
			propEnum.Property.Value.Validator = new PropertyValidatorIntegerOnly();
			propEnum = _FilterSmartPropertyGrid.AppendProperty(filterEnum, (int)PropertyIDs.TCIA, "TCIA (Injury)", _CrashCosts, "TCIA", "");
			propEnum.Property.Value.Validator = new PropertyValidatorIntegerOnly();
			propEnum = _FilterSmartPropertyGrid.AppendProperty(filterEnum, (int)PropertyIDs.TCPDO, "TCPDO (PDO)", _CrashCosts, "TCPDO", "");
			propEnum.Property.Value.Validator = new PropertyValidatorIntegerOnly();

			_FilterSmartPropertyGrid.AdjustLabelColumn();
			_FilterSmartPropertyGrid.Refresh();
		}
		/// <summary>
		/// Runs the ranking. It reads the filter grid, builds the select list, and saves the user's
		/// fields and settings. It then calls the form type's ranking procedure inside a progress
		/// dialog, passing parameters as alternating name and value entries. The result replaces
		/// _GridDataTable and updates the count label; if the run fails, the table stays null and
		/// the label stays empty.
		/// </summary>
		private void PopulateGridDataTable()
		{
			GetGridData();
			string fieldNames = CreateFieldnames();
			string filterString = _CrashModuleManager.FilterBuilder.CriteriaString;
			SaveUserData();

			string msg1 = "Ranking Objects...";
			switch (_FormType)
			{
				case FormType.Segment:
					msg1 = "Ranking Segments...";
					break;
				case FormType.LocalCurve:
				case FormType.JALLETECCurve:
					msg1 = "Ranking Curves...";
					break;
				case FormType.Interchange:
					msg1 = "Ranking Interchanges...";
					break;
			}
			_RecordCountLabel.Text = string.Empty;

			// Cleared first so a failed run leaves no stale results for export or reports.
			_GridDataTable = null;
			using (var runner = new LongProcessRunnerForm(() =>
			{
				List<object> parameters = new List<object>();
				parameters.Add("@IsFiltered");
				parameters.Add(_CrashModuleManager.FilterBuilder.HasCriteria);

				parameters.Add("@IncludeAnimalCrashes");
				parameters.Add(_CrashModuleManager.AnimalCrashesIncluded);


				parameters.Add("@DateFrom");
				parameters.Add(_UserSettings.StartDate);
				parameters.Add("@DateTo");
				parameters.Add(_UserSettings.EndDate);

				if (_FormType == FormType.Interchange)
				{
					parameters.Add("@InterchangeType");
					parameters.Add(_UserSettings.InterchangeType);
					parameters.Add("@IncludeInfluenceArea");
					parameters.Add(_UserSettings.IncludeInfluenceArea);
				}
				else
				{
					parameters.Add("@MinLen");
					parameters.Add(_UserSettings.MinimumLength);
				}
				parameters.Add("@tcia");
				parameters.Add(_CrashCosts._TCIA);
				parameters.Add("@tcpdo");
				parameters.Add(_CrashCosts._TCPDO);
				parameters.Add("@tcfa");
				parameters.Add(_CrashCosts._TCFA);

				var orderByValues = GetSortByColumns();
				parameters.Add("@OrderBy1");
				parameters.Add(orderByValues[0]);
				parameters.Add("@OrderBy1Asc");
				// Only JALLETEC curves have their own ascending settings; the other types use the
				// segment ones.
				parameters.Add(_FormType == FormType.JALLETECCurve ? _UserSettings.SortBy1AscJALLETECCurve : _UserSettings.SortBy1AscSeg);

				// Sorts 2 and 3 are sent only when enabled. The enabled flags are shared by every
				// form type.
				if (_UserSettings.SortBy2EnabledSeg)
				{
					parameters.Add("@OrderBy2");
					parameters.Add(orderByValues[1]);
					parameters.Add("@OrderBy2Asc");
					parameters.Add(_FormType == FormType.JALLETECCurve ? _UserSettings.SortBy2AscJALLETECCurve : _UserSettings.SortBy2AscSeg);
				}

				if (_UserSettings.SortBy3EnabledSeg)
				{
					parameters.Add("@OrderBy3");
					parameters.Add(orderByValues[2]);
					parameters.Add("@OrderBy3Asc");
					parameters.Add(_FormType == FormType.JALLETECCurve ? _UserSettings.SortBy3AscJALLETECCurve : _UserSettings.SortBy3AscSeg);
				}

				// @TopPct tells the procedure whether @TopN is a percentage or a row count.
				parameters.Add("@TopN");
				parameters.Add(_UserSettings.LimitNumber);
				parameters.Add("@TopPct");
				parameters.Add(_UserSettings.LimitByPercent);
				parameters.Add("@fieldNames");
				parameters.Add(fieldNames);

				using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					conn.Open();
					// The filter temp table is created on this connection before the procedure
					// runs on the same connection, so the procedure can use it when @IsFiltered is
					// true.
					if (_CrashModuleManager.FilterBuilder.HasCriteria)
						_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);

					using (var tran = conn.BeginTransaction())
					{
						var storedProcedureName = string.Empty;
						switch (_FormType)
						{
							case FormType.Segment:
								storedProcedureName = "dbo.CRASH_SegRank";
								break;
							case FormType.LocalCurve:
								storedProcedureName = "dbo.CRASH_CurveRank";
								break;
							case FormType.JALLETECCurve:
								storedProcedureName = "dbo.CRASH_CurveRank_JALLETEC";
								break;
							case FormType.Interchange:
								storedProcedureName = "dbo.CRASH_IntchgRank";
								break;
						}

						// 600 is passed as the timeout for this long ranking query.
						_GridDataTable = DAL.Procs.GetDataTable(tran, storedProcedureName, 600, parameters.ToArray());
					}
				}
			}, msg1))
			{
				this.Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				this.Cursor = Cursors.Default;
			}

			if (_GridDataTable != null)
			{
				switch (_FormType)
				{
					case FormType.Segment:
						_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Segments Ranked";
						break;
					case FormType.LocalCurve:
					case FormType.JALLETECCurve:
						_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Curves Ranked";
						break;
					case FormType.Interchange:
						_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Interchanges Ranked";
						break;
				}
			}
		}
		/// <summary>
		/// Loads the crashes of one interchange with the ranking's date, animal and filter options
		/// plus the influence area setting. The result replaces _SegmentCrashDataTable.
		/// </summary>
		private void PopulateInterchangeCrashDataTable(string icn)
		{
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				if (_CrashModuleManager.FilterBuilder.HasCriteria)
					_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);

				using (var tran = conn.BeginTransaction())
				{
					var storedProcedureName = "dbo.CRASH_SMS_SelectCrashesFromICN";
					_SegmentCrashDataTable = DAL.Procs.GetDataTable(tran, storedProcedureName, 600, "@IsFiltered", _CrashModuleManager.FilterBuilder.HasCriteria, "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded, "@IncludeInfluenceArea", _UserSettings.IncludeInfluenceArea, "@DateFrom", _UserSettings.StartDate, "@DateTo", _UserSettings.EndDate, "@ICN", icn);
					tran.Commit();
				}
			}
		}
		/// <summary>
		/// Export callback for interchanges. For each ranked row it looks up the interchange's
		/// framework segments and merges their shapes into one arc shape tagged with the ICN: the
		/// first segment's geometry is copied and the later ones are appended. Interchanges with no
		/// segments add no shape.
		/// </summary>
		private void PopulateInterchangeLayer(String layerName)
		{
			VELVATEC.Common.DB.DALUtils.DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables", "@ShapeTableName", layerName);

			//define the point/geometry DRAROVEL field info list of fields to create new mylayer using the RENNORIX method
			List<DRAROVEL_FieldInfo> fieldInfo = new List<DRAROVEL_FieldInfo>();
			fieldInfo.Add(new DRAROVEL_FieldInfo());
			fieldInfo[0].FieldType = DRAROVEL_FieldType.String;
			fieldInfo[0].Name = "ID";
			fieldInfo[0].Width = 9;	//The width in characters of the value.

			using (SqlMapLayer fwsegLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
			using (SqlMapLayer intchgLayer = SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layerName, DRAROVEL_ShapeType.Arc, new DRAROVEL_Extent(), fieldInfo))
			{
				foreach (DataRow row in _GridDataTable.Rows)
				{
					// One query is run per ranked row, filtered by that row's ICN.
					string getFWSegIDs = "SELECT fw.ID, tt.UID\r\n                     FROM dbo.FW_FWSegMst fw\r\n                     INNER JOIN RSUser.TTK_FWSeg_FEA tt on tt.ID = fw.ID\r\n                     INNER JOIN dbo.Interchanges i on fw.ICN = i.ICN\r\n                     WHERE i.ICN = @Interchange";
					DataTable myFWSegTable = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, getFWSegIDs, "@Interchange", row["ICN"]);

					if (myFWSegTable.Rows.Count > 0)
					{
						DRAROVEL_Shape myShape = null;

						foreach (DataRow fwsegrow in myFWSegTable.Rows)
						{
							if (myShape == null)
							{
								myShape = intchgLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Arc);
								myShape.CopyGeometry(fwsegLayer.DRAROVELLayer.GetShape(int.Parse(fwsegrow["UID"].ToSafeString())));
								myShape.SetField("ID", row["ICN"]);

							}
							else
							{
								//Here is the FW shape that will be added to the interchange
								DRAROVEL_ShapeArc fwSeg = GetFWSegShape(fwsegLayer, int.Parse(fwsegrow["UID"].ToSafeString()));
								myShape.AppendGeometry(fwSeg);
							}
						}
					}
				}
				intchgLayer.DRAROVELLayer.SaveAll();
			}
		}
		/// <summary>
		/// Loads the crashes on one framework segment between the given mileposts, with the
		/// ranking's date, animal and filter options, into _SegmentCrashDataTable.
		/// </summary>
		private void PopulateSegmentCrashDataTable(int fwsegID, decimal bmp, decimal emp)
		{
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				if (_CrashModuleManager.FilterBuilder.HasCriteria)
					_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);

				using (var tran = conn.BeginTransaction())
				{
					var storedProcedureName = "dbo.CRASH_SMS_SelectCrashesFromSegment";
					_SegmentCrashDataTable = DAL.Procs.GetDataTable(tran, storedProcedureName, 600, "@FWSegID", fwsegID, "@IsFiltered", _CrashModuleManager.FilterBuilder.HasCriteria, "@DateFrom", _UserSettings.StartDate, "@DateTo", _UserSettings.EndDate, "@BMP", bmp, "@EMP", emp, "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded);
					tran.Commit();
				}
			}
		}
		/// <summary>
		/// JALLETEC curve counterpart of PopulateSegmentCrashDataTable, keyed by curve ID.
		/// </summary>
		private void PopulateJALLETECCurveCrashDataTable(int curveID)
		{
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				if (_CrashModuleManager.FilterBuilder.HasCriteria)
					_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);

				using (var tran = conn.BeginTransaction())
				{
					var storedProcedureName = "dbo.CRASH_SMS_SelectCrashesFromJALLETECCurve";
					_SegmentCrashDataTable = DAL.Procs.GetDataTable(tran, storedProcedureName, 600, "@CurveID", curveID, "@IsFiltered", _CrashModuleManager.FilterBuilder.HasCriteria, "@DateFrom", _UserSettings.StartDate, "@DateTo", _UserSettings.EndDate, "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded);
					tran.Commit();
				}
			}
		}
		/// <summary>
		/// Rebuilds the display-name and tooltip dictionaries from _FieldsDT while keeping the sort
		/// settings pointed at the same fields. The sort columns are read as field names through
		/// the old dictionary before it is replaced, then stored back as the new display names.
		/// Example: if EPDO was renamed from "Equivalent PDO" to "EPDO Score", a stored "Equivalent
		/// PDO" becomes "EPDO" and then "EPDO Score". A duplicate FieldName in _FieldsDT makes Add
		/// throw.
		/// </summary>
		private void PopulateUserColumnDictionaries()
		{
			var sortByColumns = GetSortByColumns();

			_ColumnNames = new Dictionary<string, string>();
			_ColumnTooltips = new Dictionary<string, string>();

			foreach (DataRow row in _FieldsDT.Rows)
			{
				_ColumnNames.Add((string)row["FieldName"], (string)row["UserFieldName"]);
				_ColumnTooltips.Add((string)row["FieldName"], (string)row["Description"]);
			}

			SetSortByColumns(sortByColumns);
		}
		/// <summary>
		/// Sends the curve ranking options to the shared report engine and builds its data set
		/// inside a progress dialog, then shows the report only if that step finished. Unchecked
		/// dates are sent as DateTime.MinValue. Errors inside the dialog are shown there and leave
		/// allGood false.
		/// </summary>
		private void PrintCurveRankingReport()
		{
			bool allGood = false;
			CrashReportEngine rptEng = null;

			if (_GridDataTable == null || _GridDataTable.Rows.Count == 0)
			{
				MessageBox.Show(this, "No data loaded to report on.", "Print Curve Ranking Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			using (var runner = new LongProcessRunnerForm(() =>
			{
				try
				{
					rptEng = (CrashReportEngine)_CrashModuleManager.ReportEngine;
					rptEng.MinUserCrashDate = this.StartDateChecked ? _UserSettings.StartDate : DateTime.MinValue;
					rptEng.MaxUserCrashDate = this.EndDateChecked ? _UserSettings.EndDate : DateTime.MinValue;
					// The limit is narrowed to short; PercentRangeValid keeps it within 9999.
					rptEng.CurveRankTopN = (short)_UserSettings.LimitNumber;
					rptEng.CurveRankTopWhat = _UserSettings.LimitByPercent ? CrashReportEngine.CurveRankTopWhatUnit.rankCurveByPercent : CrashReportEngine.CurveRankTopWhatUnit.rankCurveByTopN;

					var sortByColumns = GetSortByColumns();
					rptEng.CurveRankSortCol1 = sortByColumns[0];
					// Curve reports use the segment sort settings and only the first two sorts.
					rptEng.CurveRankSortDir1 = _UserSettings.SortBy1AscSeg ? CrashReportEngine.SortOrder.SortAscending : CrashReportEngine.SortOrder.SortDescending;
					if (_UserSettings.SortBy2EnabledSeg)
					{
						rptEng.CurveRankSortCol2 = sortByColumns[1];
						rptEng.CurveRankSortDir2 = _UserSettings.SortBy2AscSeg ? CrashReportEngine.SortOrder.SortAscending : CrashReportEngine.SortOrder.SortDescending;
					}
					rptEng.UserMinSegLength = _UserSettings.MinimumLength;
					rptEng.UserTCPDO = _UserSettings.TCPDO;
					rptEng.UserTCFA = _UserSettings.TCFA;
					rptEng.UserTCIA = _UserSettings.TCIA;
					rptEng.QuickFilter = _QuickFilterCriteriaString;

					using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_CrashModuleManager.FilterBuilder.HasCriteria)
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);

						rptEng.GenerateReportDataSet_CurveRank(conn, _CrashModuleManager.FilterBuilder.HasCriteria);
						conn.Close();
					}
					allGood = true;
				}
				catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
			}, "Loading report data..."))
			{
				this.Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				this.Cursor = Cursors.Default;
			}
			if (allGood)
			{
				rptEng.Options = new ReportEngineOptions()
				{
					ReportID = "CurveRank",
					Header = "Roadway Curve Ranking Report",
					IncludeCoverSheet = true
				};
				using (var reportForm = new ReportEngineReportViewerForm(rptEng))
				{
					reportForm.ShowDialog(this);
				}
			}
		}
		/// <summary>
		/// Interchange counterpart of PrintCurveRankingReport. It sends the influence area setting
		/// instead of a minimum length.
		/// </summary>
		private void PrintInterchangeRankingReport()
		{
			bool allGood = false;
			CrashReportEngine rptEng = null;

			if (_GridDataTable == null || _GridDataTable.Rows.Count == 0)
			{
				MessageBox.Show(this, "No data loaded to report on.", "Print Interchange Ranking Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			using (var runner = new LongProcessRunnerForm(() =>
			{
				try
				{
					rptEng = (CrashReportEngine)_CrashModuleManager.ReportEngine;
					rptEng.MinUserCrashDate = this.StartDateChecked ? _UserSettings.StartDate : DateTime.MinValue;
					rptEng.MaxUserCrashDate = this.EndDateChecked ? _UserSettings.EndDate : DateTime.MinValue;
					rptEng.IntchgRankTopN = (short)_UserSettings.LimitNumber;
					rptEng.IntchgRankTopWhat = _UserSettings.LimitByPercent ? CrashReportEngine.IntchgRankTopWhatUnit.rankIntchgByPercent : CrashReportEngine.IntchgRankTopWhatUnit.rankIntchgByTopN;

					var sortByColumns = GetSortByColumns();
					rptEng.IntchgRankSortCol1 = sortByColumns[0];
					rptEng.IntchgRankSortDir1 = _UserSettings.SortBy1AscSeg ? CrashReportEngine.SortOrder.SortAscending : CrashReportEngine.SortOrder.SortDescending;
					if (_UserSettings.SortBy2EnabledSeg)
					{
						rptEng.IntchgRankSortCol2 = sortByColumns[1];
						rptEng.IntchgRankSortDir2 = _UserSettings.SortBy2AscSeg ? CrashReportEngine.SortOrder.SortAscending : CrashReportEngine.SortOrder.SortDescending;
					}
					rptEng.UserTCPDO = _UserSettings.TCPDO;
					rptEng.UserTCFA = _UserSettings.TCFA;
					rptEng.UserTCIA = _UserSettings.TCIA;
					rptEng.UserIncludeInterchangeInfluenceAreas = _UserSettings.IncludeInfluenceArea;
					rptEng.QuickFilter = _QuickFilterCriteriaString;

					using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_CrashModuleManager.FilterBuilder.HasCriteria)
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
						rptEng.GenerateReportDataSet_IntchgRank(conn, _CrashModuleManager.FilterBuilder.HasCriteria);
						conn.Close();
					}
					allGood = true;
				}
				catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
			}, "Loading report data..."))
			{
				this.Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				this.Cursor = Cursors.Default;
			}
			if (allGood)
			{
				rptEng.Options = new ReportEngineOptions()
				{
					ReportID = "IntchgRank",
					Header = "Interchange Ranking Report",
					IncludeCoverSheet = true
				};
				using (var reportForm = new ReportEngineReportViewerForm(rptEng))
				{
					reportForm.ShowDialog(this);
				}
			}
		}
		/// <summary>
		/// Segment counterpart of PrintCurveRankingReport, using the segment report data set and
		/// report ID.
		/// </summary>
		private void PrintSegmentRankingReport()
		{
			bool allGood = false;
			CrashReportEngine rptEng = null;

			if (_GridDataTable == null || _GridDataTable.Rows.Count == 0)
			{
				MessageBox.Show(this, "No data loaded to report on.", "Print Segment Ranking Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			using (var runner = new LongProcessRunnerForm(() =>
			{
				try
				{
					rptEng = (CrashReportEngine)_CrashModuleManager.ReportEngine;
					rptEng.MinUserCrashDate = this.StartDateChecked ? _UserSettings.StartDate : DateTime.MinValue;
					rptEng.MaxUserCrashDate = this.EndDateChecked ? _UserSettings.EndDate : DateTime.MinValue;
					rptEng.SegRankTopN = (short)_UserSettings.LimitNumber;
					rptEng.SegRankTopWhat = _UserSettings.LimitByPercent ? CrashReportEngine.SegRankTopWhatUnit.rankSegByPercent : CrashReportEngine.SegRankTopWhatUnit.rankSegByTopN;

					var sortByColumns = GetSortByColumns();
					rptEng.SegRankSortCol1 = sortByColumns[0];
					rptEng.SegRankSortDir1 = _UserSettings.SortBy1AscSeg ? CrashReportEngine.SortOrder.SortAscending : CrashReportEngine.SortOrder.SortDescending;
					if (_UserSettings.SortBy2EnabledSeg)
					{
						rptEng.SegRankSortCol2 = sortByColumns[1];
						rptEng.SegRankSortDir2 = _UserSettings.SortBy2AscSeg ? CrashReportEngine.SortOrder.SortAscending : CrashReportEngine.SortOrder.SortDescending;
					}
					rptEng.UserMinSegLength = _UserSettings.MinimumLength;
					rptEng.UserTCPDO = _UserSettings.TCPDO;
					rptEng.UserTCFA = _UserSettings.TCFA;
					rptEng.UserTCIA = _UserSettings.TCIA;
					rptEng.QuickFilter = _QuickFilterCriteriaString;

					using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_CrashModuleManager.FilterBuilder.HasCriteria)
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);

						rptEng.GenerateReportDataSet_SegRank(conn, _CrashModuleManager.FilterBuilder.HasCriteria);
						conn.Close();
					}
					allGood = true;
				}
				catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
			}, "Loading report data..."))
			{
				this.Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				this.Cursor = Cursors.Default;
			}
			if (allGood)
			{
				rptEng.Options = new ReportEngineOptions()
				{
					ReportID = "SegRank",
					Header = "Segment Ranking Report",
					IncludeCoverSheet = true
				};
				using (var reportForm = new ReportEngineReportViewerForm(rptEng))
				{
					reportForm.ShowDialog(this);
				}
			}
		}
		/// <summary>
		/// Refreshes the dictionaries, runs the ranking and rebinds the main grid, then formats the
		/// EPDO columns. Setting null first makes the grid rebind, so DataSourceChanged runs for
		/// the new table.
		/// </summary>
		private void RunRanking()
		{
			try
			{
				PopulateUserColumnDictionaries();
				PopulateGridDataTable();

				_SelectedCrashesDataGridView.DataSource = null;
				_SelectedCrashesDataGridView.DataSource = _GridDataTable;

				// DataSourceChanged has already renamed the headers, so they are matched against
				// display names; column 0 is skipped. The indexer throws if EPDO or ModifiedEPDO
				// is missing from the dictionary, and the catch below shows that error. Format
				// example: 1234567.8 shows as 1,234,568.
				for(int i=1; i<_SelectedCrashesDataGridView.ColumnCount; i++)
				{
					if (_SelectedCrashesDataGridView.Columns[i].HeaderText == _ColumnNames["EPDO"] ||
						_SelectedCrashesDataGridView.Columns[i].HeaderText == _ColumnNames["ModifiedEPDO"])
					{
						_SelectedCrashesDataGridView.Columns[i].DefaultCellStyle.Format = "###,###,##0";
						_SelectedCrashesDataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Replaces the user's saved field list in the form type's table with the current
		/// _FieldsDT, using a delete and then a bulk copy. It then stores the crash costs and saves
		/// the settings. Failures are shown, not rethrown, so callers carry on.
		/// </summary>
		private void SaveUserData()
		{
			string spName = string.Empty;
			switch (_FormType)
			{
				case FormType.Segment:
				case FormType.LocalCurve:
					spName = "CRASH_SMS_SegRankFields_User";
					break;
				case FormType.JALLETECCurve:
					spName = "CRASH_SMS_JALLETECCurveRankFields_User";
					break;
				case FormType.Interchange:
					spName = "CRASH_SMS_IntchgRankFields_User";
					break;
			}

			try
			{
				VELVATEC.Common.DB.DALUtils.DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM " + spName + " WHERE UserID=@UserID", "@UserID", CoreUtils.GlobalUserInfo.ID);
				// The column mappings are by name, so they must match both _FieldsDT and the
				// destination table.
				using (SqlBulkCopy bulkCopy = new SqlBulkCopy(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
				{
					bulkCopy.ColumnMappings.Add("IsVisible", "IsVisible");
					bulkCopy.ColumnMappings.Add("FieldName", "FieldName");
					bulkCopy.ColumnMappings.Add("UserFieldName", "UserFieldName");
					bulkCopy.ColumnMappings.Add("Description", "Description");
					bulkCopy.ColumnMappings.Add("UserID", "UserID");
					bulkCopy.ColumnMappings.Add("SortOrder", "SortOrder");
					bulkCopy.BulkCopyTimeout = 600;
					bulkCopy.DestinationTableName = spName;
					bulkCopy.WriteToServer(_FieldsDT);
				}

				//set crash costs before saving in database
				_UserSettings.TCFA = _CrashCosts._TCFA;
				_UserSettings.TCIA = _CrashCosts._TCIA;
				_UserSettings.TCPDO = _CrashCosts._TCPDO;
				_UserSettings.Save();
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Stores the three sort columns for this form type as display names. Each field name is
		/// looked up in _ColumnNames; when it is not found, TryGetValue gives null and the field
		/// name is kept.
		/// </summary>
		private void SetSortByColumns(List<string> sortByColumns)
		{
			//if the column being sorted is not in this forms list of columns, then the first(0) column is defaulted to as it is the snap identifier
			if (sortByColumns.Count < 3)
			{
				return;
			}

			string fieldName = "";
			switch (_FormType)
			{
				case FormType.Segment:
				case FormType.LocalCurve:
					_ColumnNames.TryGetValue(sortByColumns[0], out fieldName);
					_UserSettings.SortBy1Seg = fieldName ?? sortByColumns[0];
					_ColumnNames.TryGetValue(sortByColumns[1], out fieldName);
					_UserSettings.SortBy2Seg = fieldName ?? sortByColumns[1];
					_ColumnNames.TryGetValue(sortByColumns[2], out fieldName);
					_UserSettings.SortBy3Seg = fieldName ?? sortByColumns[2];
					break;
				case FormType.JALLETECCurve:
					_ColumnNames.TryGetValue(sortByColumns[0], out fieldName);
					_UserSettings.SortBy1JALLETECCurve = fieldName ?? sortByColumns[0];
					_ColumnNames.TryGetValue(sortByColumns[1], out fieldName);
					_UserSettings.SortBy2JALLETECCurve = fieldName ?? sortByColumns[1];
					_ColumnNames.TryGetValue(sortByColumns[2], out fieldName);
					_UserSettings.SortBy3JALLETECCurve = fieldName ?? sortByColumns[2];
					break;
				case FormType.Interchange:
					_ColumnNames.TryGetValue(sortByColumns[0], out fieldName);
					_UserSettings.SortBy1IntChg = fieldName ?? sortByColumns[0];
					_ColumnNames.TryGetValue(sortByColumns[1], out fieldName);
					_UserSettings.SortBy2IntChg = fieldName ?? sortByColumns[1];
					_ColumnNames.TryGetValue(sortByColumns[2], out fieldName);
					_UserSettings.SortBy3IntChg = fieldName ?? sortByColumns[2];
					break;
			}
		}
		/// <summary>
		/// Loads the crashes for the selected ranked row and opens them in a non-modal crash data
		/// window centered over this form. For segments and local curves, the title names the
		/// segment and its ends when the result has those columns. Example: this form at (100, 50)
		/// sized 1176 by 811 and a window 800 by 600 puts the window at (288, 155).
		/// </summary>
		private void ViewCrashes()
		{
			try
			{
				if (_SelectedCrashesDataGridView.Rows.Count < 1)
				{
					return;
				}
				DataGridViewRow row = _SelectedCrashesDataGridView.SelectedRows[0];
				string titleString = "Crash Data Interface";

				switch (_FormType)
				{
					case FormType.Segment:
					case FormType.LocalCurve:
						int fwsegid = (int)row.Cells["FWSegID"].Value;
						decimal bmp = (decimal)row.Cells["begmp"].Value;
						decimal emp = (decimal)row.Cells["endmp"].Value;
						if (_GridDataTable.Columns.Contains("SegmentName") &&
							_GridDataTable.Columns.Contains("FromDesc") &&
							_GridDataTable.Columns.Contains("ToDesc"))
						{
							titleString = "Segment: " + row.Cells["SegmentName"].Value.ToSafeString() + " - From: " + row.Cells["FromDesc"].Value.ToSafeString() + " To: " + row.Cells["ToDesc"].Value.ToSafeString();
						}

						PopulateSegmentCrashDataTable(fwsegid, bmp, emp);
						break;
					case FormType.JALLETECCurve:
						int curveID = (int)row.Cells["ID"].Value;
						PopulateJALLETECCurveCrashDataTable(curveID);
						break;
					case FormType.Interchange:
						string icn = row.Cells["ICN"].Value.ToSafeString();
						PopulateInterchangeCrashDataTable(icn);
						break;
				}

				if (_SegmentCrashDataTable.Rows.Count > 0)
				{
					var dataInterface = new CrashDataInterfaceForm(_CrashModuleManager, _UserSettings, _SegmentCrashDataTable, titleString);
					dataInterface.StartPosition = FormStartPosition.Manual;
					dataInterface.Location = new System.Drawing.Point(this.Location.X + (Width - dataInterface.Width) / 2, this.Location.Y + (Height - dataInterface.Height) / 2);
					dataInterface.Show(this);
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}


		/// <summary>
		/// Drag state shared by MouseDown, MouseMove and DragDrop on the field grid: the threshold
		/// rectangle (empty when the press missed a row), the pressed row and its sortorder, and
		/// the drop target row and its sortorder.
		/// </summary>
		private Rectangle dragBoxFromMouseDown;
		private int _SortOrderFromMouseDown;
		private int _RowIndexFromMouseDown;
		private int _SortOrderOfItemUnderMouseToDrop;
		private int _RowIndexOfItemUnderMouseToDrop;

		/// <summary>
		/// Currency-editable copy of the crash costs bound to the filter grid, created in
		/// PopulateFilterGrid.
		/// </summary>
		private CrashCosts _CrashCosts;

		/// <summary>
		/// Display names offered in the sort dropdowns, rebuilt by PopulateColumnPropertyGrid.
		/// </summary>
		private List<string> _SortList;
		private List<string> _InterchangeTypeList;

		private FormType _FormType;
		/// <summary>
		/// Ranking type fixed at construction. It selects the stored procedures, settings members,
		/// labels and map layer used throughout the form.
		/// </summary>
		public enum FormType : byte
		{
			Segment = 1,
			LocalCurve = 2,
			JALLETECCurve = 3,
			Interchange = 4,
		}
		private const int One = 1;
		private const string AmtMax_C = "2,147,000,000";
		private const int AmtMax_I = 2147000000;
		/// <summary>
		/// Edits the three typical crash costs as currency strings for the property grid. The int
		/// fields hold the values and are hidden from the grid. The string properties format with
		/// "C0" in the current culture and parse back after removing "$" and ",". Example:
		/// "$1,250,000" stores 1250000. Text that does not parse leaves the old value.
		/// </summary>
		private class CrashCosts {
			[System.ComponentModel.Browsable(false)]
			public int _TCPDO;
			[System.ComponentModel.Browsable(false)]
			public int _TCIA;
			[System.ComponentModel.Browsable(false)]
			public int _TCFA;

			[System.ComponentModel.Browsable(true)]
			public string TCPDO
			{
				get { return _TCPDO.ToString("C0"); }
				set
				{
					int amt;
					if (int.TryParse(value.Replace("$", "").Replace(",", string.Empty), out amt))
						_TCPDO = amt;
				}
			}
			[System.ComponentModel.Browsable(true)]
			public string TCIA
			{
				get { return _TCIA.ToString("C0"); }
				set
				{
					int amt;
					if (int.TryParse(value.Replace("$", "").Replace(",", string.Empty), out amt))
						_TCIA = amt;
				}
			}
			[System.ComponentModel.Browsable(true)]
			public string TCFA
			{
				get { return _TCFA.ToString("C0"); }
				set
				{
					int amt;
					if (int.TryParse(value.Replace("$", "").Replace(",", string.Empty), out amt))
						_TCFA = amt;
				}
			}
		}


		#endregion
	}
}
