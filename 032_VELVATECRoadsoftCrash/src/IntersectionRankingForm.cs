/*
 * Ranks road intersections by crash history in a Windows form. The user sets dates, radius,
 * typical crash costs, a top-N limit, sort columns and visible fields, and a stored procedure
 * returns the ranked rows shown in the results grid. The constructor builds the filter grid, loads
 * the user's field list into _FieldsDT and the columns tab, and snapshots the advanced filter and
 * the radius so FormClosing can restore them. A run goes through GetGridData, which copies grid
 * values into _UserSettings, then calls either the plain procedure with a generated column list or
 * the weight-set procedure, and DataSourceChanged relabels the headers through _ColumnNames. The
 * selected row's PtID drives the crash list, trend analysis, collision diagram and map selection,
 * while export and report use the whole result table; each query that honours the advanced filter
 * first creates the filter temp table on the same open connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using PropertyChangedEventArgs = VisualHint.SmartPropertyGrid.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Crash
{
	/// <summary>
	/// The nested CrashCosts and PropertyIDs types serve the two property grids, and _UserSettings
	/// is read and written throughout, so most handlers change persisted user preferences as a side
	/// effect.
	/// </summary>
	public class IntersectionRankingForm : RSLDCBaseForm
	{
		#region Fields

		/// <summary>
		/// Set when the crash module has no data, in which case the constructor returns before any
		/// grid or table is built; callers read it through NotLoaded, since the other members
		/// assume those tables exist.
		/// </summary>
		private bool _NotLoaded;

		private CrashModuleManager _CrashModuleManager;
		private Color _DefaultBackColor;
		/// <summary>
		/// Radius in feet, bound to the filter grid's Radius list through the UserIntRadius
		/// property; it stays 0 until the constructor copies settings.RadiusInFeet, which happens
		/// after the filter grid is built and GetGridData has run.
		/// </summary>
		private decimal _UserIntRadius;

		/// <summary>
		/// One row per rankable field for the current user, with columns UserID, IsVisible,
		/// UserFieldName, FieldName, Description and SortOrder; it backs the fields grid through a
		/// DataView and SaveUserData writes it back whole.
		/// </summary>
		private DataTable _FieldsDT;
		/// <summary>
		/// Crashes for one intersection or for every ranked intersection, rebuilt by the
		/// PopulateIntersectionCrashDataTable overloads and handed to the crash list and trend
		/// analysis forms.
		/// </summary>
		private DataTable _IntersectionCrashDataTable;
		/// <summary>
		/// Ranked rows from the last run. It is replaced with an empty table before each run, so a
		/// failed run leaves it empty rather than stale; export, the report and the entire-grid
		/// crash list all read it.
		/// </summary>
		private DataTable _GridDataTable;
		/// <summary>
		/// Criteria snapshot that FormClosing restores when the criteria string has changed; it is
		/// replaced when a different saved filter is chosen in the filter builder.
		/// </summary>
		private BindingList<FilterCriteria> _OriginalFilterBuilderList;
		private string _OriginalCriteriaString; // used for comparing to see if the users changed the filter builder info
		private short _OriginalFilterID; // used for comparing to see if the users changed the filter builder info
		private string _QuickFilterCriteriaString; // string to update to the _CriteriaTextBox textbox control
		private readonly Color _TrunklineBackColor = Color.LightGoldenrodYellow;
		/// <summary>
		/// Maps database field name to the user's column heading. PopulateUserColumnDictionaries
		/// rebuilds it from _FieldsDT, and it is used in both directions: forward to relabel result
		/// headers, reverse to turn stored sort headings back into field names.
		/// </summary>
		private Dictionary<string, string> _ColumnNames = new Dictionary<string, string>();
		/// <summary>
		/// Field name to description, used as the result column tooltip.
		/// </summary>
		private Dictionary<string, string> _ColumnTooltips = new Dictionary<string, string>();
		private CrashModuleSettings _UserSettings;
		private string _DBStagingPath;

		private CrashCosts _CrashCosts;
		/// <summary>
		/// Headings offered in the three sort drop-downs, taken from UserFieldName; the columns
		/// grid handler rejects any value not in this list.
		/// </summary>
		private List<string> _SortList;
		/// <summary>
		/// Distinct radius choices from the database, kept in the order returned.
		/// </summary>
		private List<decimal> _IntersectionRadiusList;

		/// <summary>
		/// Radius at open; FormClosing writes _UserIntRadius to settings only when it differs from
		/// this.
		/// </summary>
		private decimal _OriginalRadius;

		/// <summary>
		/// Id of the weight set in use: the user's last used set at open, or -1 when there is none.
		/// Any value at or below zero makes the filter grid show only an Add link and stops the
		/// weight-set ranking with a message.
		/// </summary>
		private int _WeightSetID;

		internal const string USEWEIGHTSET = "Use Weight Set";
		/// <summary>
		/// These message parts are shown together whenever a weight set is needed but none is
		/// loaded.
		/// </summary>
		internal const string NOWTSETFOUND = "No last used weight set found for current user.";
		internal const string CREATEWTSET = "Weight set must be selected or created.";
		internal const string NOWTSETFORUSER = "No Weight Set for Current User";

		/// <summary>
		/// Minimum row count the result grid needs before a row-based action proceeds.
		/// </summary>
		private const int One = 1;
		private const string AmtMax_C = "2,147,000,000";
		private const int AmtMax_I = 2147000000;

		/// <summary>
		/// The filter grid binds to this property by its name string as the Radius property, so the
		/// grid reads and writes the field through it; renaming the property breaks that binding.
		/// </summary>
		public decimal UserIntRadius
		{
			get { return _UserIntRadius; }
			set
			{
				if(_UserIntRadius != value)
				{
					_UserIntRadius = value;
				}
			}
		}

		#endregion

		#region Fields - Drag/Drop
		/// <summary>
		/// Drag threshold box centred on the mouse-down point; it is Rectangle.Empty when the press
		/// missed a row, which disables dragging.
		/// </summary>
		private Rectangle dragBoxFromMouseDown;
		/// <summary>
		/// SortOrder and grid index of the pressed row, captured at mouse down and used by the drop
		/// handler.
		/// </summary>
		private int _SortOrderFromMouseDown;
		private int _RowIndexFromMouseDown;
		/// <summary>
		/// SortOrder and grid index of the row under the drop point.
		/// </summary>
		private int _SortOrderOfItemUnderMouseToDrop;
		private int _RowIndexOfItemUnderMouseToDrop;
		#endregion

		#region Fields - Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;
		private DALRINOR.WinForms.Controls.SafeDataGridView _SelectedCrashesDataGridView;
		private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private C1.Win.C1Command.C1DockingTab c1DockingTab1;
		private C1.Win.C1Command.C1DockingTabPage _FilterTabPage;
		private C1.Win.C1Command.C1DockingTabPage _ColumnsTabPage;
		private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
		private VisualHint.SmartPropertyGrid.PropertyGrid _FilterSmartPropertyGrid;
		private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
		private System.Windows.Forms.Button _AdvancedFilterButton;
		private System.Windows.Forms.TextBox _CriteriaTextBox;
		private System.Windows.Forms.Button _ViewCrashesButton;
		private System.Windows.Forms.Button _RunRankingButton;
		private System.Windows.Forms.Label _RecordCountLabel;
		private System.Windows.Forms.Label _TrunklineLegLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private VisualHint.SmartPropertyGrid.PropertyGrid _ColumnsSmartPropertyGrid;
		private System.Windows.Forms.DataGridView _FieldsDataGridView;
		private System.Windows.Forms.Button _TrendAnalysisButton;
		private System.Windows.Forms.Button _ApplySelectionButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button _CollisionDiagramButton;
		private System.Windows.Forms.Button _RunRankingButton2;
		private System.Windows.Forms.ContextMenuStrip _ForSelectedIntersectionOrEntireGridContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _ForSelectedIntersectionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ForEntireGridToolStripMenuItem;
		private System.Windows.Forms.Button _ExportFileButton;
		private System.Windows.Forms.ContextMenuStrip _ExportFileContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _TextFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _CSVFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _DBFFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _XMLFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _KMLFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _ShapefileToolStripMenuItem;
		private System.Windows.Forms.Button _ReportButton;
		private System.Windows.Forms.Label _LabelAdvancedFilter;
		#endregion

		#region Constructor

		/// <summary>
		/// Order matters: the filter grid must exist before GetGridData reads it, and _FieldsDT
		/// must be loaded before the fields grid and the sort drop-downs are built from it.
		/// </summary>
		internal IntersectionRankingForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings)
		{
			InitializeComponent();
			// Buttons with images
			_AdvancedFilterButton.Image = Properties.Resources.application_form_add;
			_RunRankingButton.Image = Shared.Properties.Resources.accept;
			_RunRankingButton2.Image = Shared.Properties.Resources.accept;
			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_ViewCrashesButton.Image = Shared.Properties.Resources.accept;
			_TrendAnalysisButton.Image = Properties.Resources.chart_bar;
			_ApplySelectionButton.Image = Properties.Resources.target;
			_CollisionDiagramButton.Image = Properties.Resources.cross_shield;
			_ExportFileButton.Image = Properties.Resources.table_export;
			_ReportButton.Image = Shared.Properties.Resources.report;
			_ColumnsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
			_FilterSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			// Without data, everything below is skipped and the form is marked not loaded.
			if(! crashModuleManager.HasData)
			{
				MessageBox.Show(crashModuleManager.NoDataMessage, "No Data for Reporting", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				_NotLoaded = true;
				return;
			}

			_FieldsDataGridView.SetDataGridViewDefaults();
			_SelectedCrashesDataGridView.SetDataGridViewDefaults();

			_UserSettings = settings;
			_DefaultBackColor = _SelectedCrashesDataGridView.DefaultCellStyle.BackColor;
			_CrashModuleManager = crashModuleManager;

			// Looks up the user's last used weight set; with no row the id becomes -1, so the
			// filter grid offers Add instead of Edit.
			var weightID =
				@"SELECT WeightID 
                           FROM CRASH_WeightUser
                           WHERE UserID = @UserID AND LastUsed = 1";
			var weightIDdt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, weightID, "@UserID", CoreUtils.GlobalUserInfo.ID);
			if(weightIDdt.Rows.Count > 0)
			{
				// The value is unboxed as a short, so the cast succeeds only if it comes back with
				// exactly that type.
				_WeightSetID = (short) weightIDdt.Rows[0][0];
			}
			else
			{
				_WeightSetID = -1;
			}

			// _UserIntRadius is still 0 here, and GetGridData copies a radius into settings only
			// when it is above zero.
			PopulateFilterGrid();

			//make a string for the criteria text box
			string animalsShown = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
			_QuickFilterCriteriaString = "\r\nAnimal Crashes:  " + animalsShown;
			_CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n" + "\r\nAdvanced Filter:\r\n\r\n" +
													_CrashModuleManager.FilterBuilder.CriteriaString;

			// Overwrites _QuickFilterCriteriaString and the criteria text with the date and radius
			// lines, and copies the grid values into _UserSettings.
			GetGridData();

			//save user filter options so if they cancel out of the Windows form, their data is not changed
			_OriginalFilterBuilderList = new BindingList<FilterCriteria>();
			// Each criterion is cloned, so later edits to the live list leave the snapshot intact.
			foreach(var filterOption in _CrashModuleManager.FilterBuilder.CriteriaList)
			{
				_OriginalFilterBuilderList.Add(filterOption.Clone());
			}

			_OriginalFilterID = _CrashModuleManager.FilterBuilder.ID;
			_OriginalCriteriaString = _CrashModuleManager.FilterBuilder.CriteriaString;
			PopulateDataTableOfFields();
			PopulateExportFields();
			PopulateColumnPropertyGrid();
			// Set after GetGridData has run; _OriginalRadius keeps this value for the comparison
			// in FormClosing.
			_UserIntRadius = settings.RadiusInFeet;
			_OriginalRadius = _UserIntRadius;

			_CollisionDiagramButton.Visible = _CrashModuleManager.ViewManager.CurrentFrameworkIsRenteno;

			// Centres the form on its owner when it loads, which overrides the designer's
			// CenterScreen start position.
			Load += (s, e) =>
			{
				CenterToParent();
			};
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// True when construction stopped early for lack of data.
		/// </summary>
		public bool NotLoaded
		{
			get
			{
				return _NotLoaded;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Rejects an empty edited string by cancelling the edit, setting row error text and
		/// writing the old value back, so a column heading can never be blanked. The checkbox
		/// column yields a bool and returns early.
		/// </summary>
		private void _FieldsDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if(e.FormattedValue.GetType() != typeof(string))
			{
				return;
			}
			if(string.IsNullOrEmpty((string) e.FormattedValue))
			{
				e.Cancel = true;
				_FieldsDataGridView.Rows[e.RowIndex].ErrorText = "the value must be non-empty";
				// The old value is read before EndEdit so it can be written back once the edit is
				// closed.
				var oldValue = _FieldsDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
				_FieldsDataGridView.EndEdit();
				_FieldsDataGridView[e.ColumnIndex, e.RowIndex].Value = oldValue;
			}
		}

		private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			_FieldsDataGridView.Rows[e.RowIndex].ErrorText = String.Empty;
		}


		/// <summary>
		/// Opens the filter builder on the crash layer. Unless it is cancelled, this refreshes the
		/// criteria text from the live filter builder and reruns the ranking at once.
		/// </summary>
		private void _AdvancedFilterButton_Click(object sender, EventArgs e)
		{
			try
			{
				//pass in unsaved filter builder data to the filter builder form to initialize the data
				short tempId = 0;
				var tempList = new BindingList<FilterCriteria>();
				string criteriaString = null;

				var savedLayerForReporting = _CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash] as BuiltinMapLayer;
				if(FilterBuilderForm.GetUnsavedFilterBuilder(savedLayerForReporting, this, out tempId, out tempList, out criteriaString) != DialogResult.Cancel)
				{
					var showAnimals = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
					_CriteriaTextBox.Text = "Filter:\r\n\r\nAnimal Crashes:  " + showAnimals + _QuickFilterCriteriaString + "\r\n\r\n" + "\r\nAdvanced Filter:\r\n\r\n" +
																            _CrashModuleManager.FilterBuilder.CriteriaString;
					_RunRankingButton_Click(sender, EventArgs.Empty);
				}

				//temp ID greater than 0 means change in filter builder
				if(tempId > 0)
				{
					// A different positive id means another saved filter was chosen, so the
					// snapshot moves to it and closing the form will not revert that choice.
					if(tempId != _OriginalFilterID)
					{
						_OriginalFilterID = tempId;
						_OriginalFilterBuilderList = tempList;
						_OriginalCriteriaString = criteriaString;
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Marks every field visible in _FieldsDT; the grid picks up the change through its
		/// DataView.
		/// </summary>
		private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach(DataRow row in _FieldsDT.Rows)
				{
					row["IsVisible"] = true;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// For each highlighted grid row, finds the _FieldsDT row with the same field name,
		/// compared case-insensitively through ToLower, and ticks only the first match.
		/// </summary>
		private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach(DataGridViewRow row in _FieldsDataGridView.SelectedRows)
				{
					var fieldName = row.Cells["fieldname"].Value.ToString();

					for(var i = 0; i < _FieldsDT.Rows.Count; i++)
					{
						var rqRow = _FieldsDT.Rows[i];

						if(fieldName.ToLower() == rqRow["FieldName"].ToString().ToLower())
						{
							//select this check box since this is one of the users highlighted fields
							rqRow["IsVisible"] = true;
							//found the correct row, need to break out
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Opens a non-modal collision diagram for the PtID of the selected result row; with no
		/// rows nothing happens.
		/// </summary>
		private void _CollisionDiagramButton_Click(object sender, EventArgs e)
		{
			try
			{
				if(_SelectedCrashesDataGridView.Rows.Count < One)
				{
					return;
				}
				var intersectionID = _SelectedCrashesDataGridView.SelectedRows[0].Cells["PtID"].Value.ToString();

				var cdf = new CollisionDiagramForm(_CrashModuleManager, _UserSettings, intersectionID);
				cdf.Show(this);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Undoes any sort choice not found in _SortList by writing the previous value back, so the
		/// three sort settings always name an offered heading; other properties pass through
		/// untouched.
		/// </summary>
		private void _ColumnsSmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				var previousVal = "";
				var currentVal = "";
				switch(e.PropertyEnum.Property.Id)
				{
					case (int) PropertyIDs.SortBY1:
					case (int) PropertyIDs.SortBY2:
					case (int) PropertyIDs.SortBY3:
						// PreviousValue holds the value before this edit, and DisplayString holds
						// the new one.
						previousVal = e.PropertyEnum.Property.Value.PreviousValue.ToString();
						currentVal = e.PropertyEnum.Property.Value.DisplayString;
						if(_SortList.Contains(currentVal) == false)
						{
							_ColumnsSmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id).Property.Value.SetValue(previousVal);
						}
						break;
				}
			}
			catch(Exception excp)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + excp.GetType().Name + ") Showing Validation Error Tooltip: " + excp.ToString(), typeof(IntersectionRankingForm).Name);
			}
		}

		/// <summary>
		/// Expands a property's children when it is enabled and collapses them when it is disabled,
		/// so the Order By radio buttons under a disabled sort are hidden.
		/// </summary>
		private void _ColumnsSmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
		{
			var angleEnum = _ColumnsSmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);
			_ColumnsSmartPropertyGrid.ExpandProperty(angleEnum, e.PropertyEnum.Property.Enabled);
		}

		/// <summary>
		/// Moves the dragged field to the drop row's SortOrder and shifts the rows in between by
		/// one, so the set of SortOrder values stays the same. Dragging 5 onto 2: the row at 5
		/// becomes 2 and rows 2, 3, 4 become 3, 4, 5. Dragging 2 onto 5: the row at 2 becomes 5 and
		/// rows 3, 4, 5 become 2, 3, 4.
		/// </summary>
		private void _FieldsDataGridView_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				var clientPoint = _FieldsDataGridView.PointToClient(new Point(e.X, e.Y));
				_RowIndexOfItemUnderMouseToDrop = _FieldsDataGridView.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
				// A drop outside any row gives RowIndex -1 and changes nothing.
				if(_RowIndexOfItemUnderMouseToDrop != -1)
				{
					var row = _FieldsDataGridView.Rows[_RowIndexOfItemUnderMouseToDrop];
					_SortOrderOfItemUnderMouseToDrop = (int) row.Cells["sortorder"].Value;

					if(e.Effect == DragDropEffects.Move)
					{
						var movingRow = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
						var fieldName = movingRow.Cells["fieldname"].Value.ToString();

						// Dropping a row onto itself leaves the order unchanged.
						if(_SortOrderOfItemUnderMouseToDrop == _SortOrderFromMouseDown)
						{
							return;
						}
						if(_SortOrderOfItemUnderMouseToDrop < _SortOrderFromMouseDown)
						{
							for(var i = 0; i < _FieldsDT.Rows.Count; i++)
							{
								var rqRow = _FieldsDT.Rows[i];
								if((int) rqRow["sortorder"] == _SortOrderFromMouseDown)
								{
									rqRow["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
								}
								else if((int) rqRow["sortorder"] >= _SortOrderOfItemUnderMouseToDrop && (int) rqRow["sortorder"] < _SortOrderFromMouseDown)
								{
									rqRow["sortorder"] = (int) rqRow["sortorder"] + 1;
								}
							}
						}
						else
						{ //[_SortOrderOfItemUnderMouseToDrop > _SortOrderFromMouseDown]
							for(var i = 0; i < _FieldsDT.Rows.Count; i++)
							{
								var rqRow = _FieldsDT.Rows[i];
								if((int) rqRow["sortorder"] == _SortOrderFromMouseDown)
								{
									rqRow["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
								}
								else if((int) rqRow["sortorder"] > _SortOrderFromMouseDown && (int) rqRow["sortorder"] <= _SortOrderOfItemUnderMouseToDrop)
								{
									rqRow["sortorder"] = (int) rqRow["sortorder"] - 1;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Starts the drag only while the left button is held and the pointer has left the
		/// threshold box, so ordinary clicks and small jitters still select rows.
		/// </summary>
		private void _FieldsDataGridView_MouseMove(object sender, MouseEventArgs e)
		{
			if((e.Button & MouseButtons.Left) == MouseButtons.Left &&
				dragBoxFromMouseDown != Rectangle.Empty &&
				!dragBoxFromMouseDown.Contains(e.X, e.Y))
			{
				_FieldsDataGridView.DoDragDrop(
					_FieldsDataGridView.Rows[_RowIndexFromMouseDown],
					DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Records which row was pressed and builds a box of the system drag size centred on the
		/// press point; for example, a 4 by 4 drag size pressed at (100, 50) gives a box starting
		/// at (98, 48).
		/// </summary>
		private void _FieldsDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				_RowIndexFromMouseDown = _FieldsDataGridView.HitTest(e.X, e.Y).RowIndex;
				if(_RowIndexFromMouseDown != -1)
				{
					var row = _FieldsDataGridView.Rows[_RowIndexFromMouseDown];
					_SortOrderFromMouseDown = (int) row.Cells["sortorder"].Value;
					var dragSize = SystemInformation.DragSize;
					dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
						e.Y - (dragSize.Height / 2)), dragSize);
				}
				else
				{
					dragBoxFromMouseDown = Rectangle.Empty;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Always allows a move, and auto-scrolls the fields grid by one row when the pointer is
		/// within 40 pixels of its top edge or 10 pixels of its bottom edge, measured in screen
		/// coordinates.
		/// </summary>
		private void _FieldsDataGridView_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				e.Effect = DragDropEffects.Move;
				if(e.Y <= PointToScreen(new Point(_FieldsDataGridView.Location.X, _FieldsDataGridView.Location.Y)).Y + 40)
				{
					// Stops at the first row so the scroll index never goes negative.
					if(_FieldsDataGridView.FirstDisplayedScrollingRowIndex > 0)
					{
						_FieldsDataGridView.FirstDisplayedScrollingRowIndex -= 1;
					}
				}
				if(e.Y >= PointToScreen(new Point(_FieldsDataGridView.Location.X + _FieldsDataGridView.Width, _FieldsDataGridView.Location.Y + _FieldsDataGridView.Height)).Y - 10)
				{
					_FieldsDataGridView.FirstDisplayedScrollingRowIndex += 1;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Pops up the export format menu at the mouse position.
		/// </summary>
		private void _ExportFileButton_Click(object sender, EventArgs e)
		{
			_ExportFileContextMenuStrip.Show(Cursor.Position);
		}

		/// <summary>
		/// The Shapefile, DBF and KML exports first make sure the intersection layer is loaded and
		/// abort if it cannot be; the text, CSV and XML exports skip that step.
		/// </summary>
		private void _ShapefileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if(!CoreUtils.LoadIntersectionLayer(_CrashModuleManager.ViewManager))
				{
					return;
				}
				ExportData(ExternalExportFileType.Shapefile);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}
		private void _DBFFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if(!CoreUtils.LoadIntersectionLayer(_CrashModuleManager.ViewManager))
				{
					return;
				}
				ExportData(ExternalExportFileType.DBF);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _CSVFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ExportData(ExternalExportFileType.CSV);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _KMLFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if(!CoreUtils.LoadIntersectionLayer(_CrashModuleManager.ViewManager))
				{
					return;
				}
				ExportData(ExternalExportFileType.KML);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _TextFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ExportData(ExternalExportFileType.TXT);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _XMLFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ExportData(ExternalExportFileType.XML);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// A right click anywhere on the fields grid opens the check/uncheck menu.
		/// </summary>
		private void _FieldsDataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				if(e.Button != MouseButtons.Right)
				{
					return;
				}

				_CheckContextMenuStrip.Show(Cursor.Position);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Both links open the weight setup dialog, for a new set or for the current one.
		/// Afterwards the id is taken from the dialog's Weight and the filter grid is rebuilt, so
		/// the Weights section reflects whether a set now exists.
		/// </summary>
		public void _FilterSmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
		{
			try
			{
				switch(e.PropertyEnum.Property.Id)
				{
					case (int) PropertyIDs.AddWeight:
						{
							// Without a view manager the link does nothing.
							if(_CrashModuleManager.ViewManager == null)
							{
								return;
							}
							using(var wsf = new WeightSetupForm(_CrashModuleManager))
							{
								wsf.ShowDialog(this);
								_WeightSetID = wsf.Weight.WtID;
								PopulateFilterGrid();
							}
						}
						break;
					case (int) PropertyIDs.EditWeight:
						{
							if(_CrashModuleManager.ViewManager == null)
							{
								return;
							}
							using(var wsf = new WeightSetupForm(_CrashModuleManager, _WeightSetID))
							{
								wsf.ShowDialog(this);
								_WeightSetID = wsf.Weight.WtID;
								PopulateFilterGrid();
							}
						}
						break;
					default:
						// do nothing
						break;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Saves the field list and crash costs on every change, before the tag test, so edits
		/// persist even if the form is closed without running.
		/// </summary>
		private void _FilterSmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				SaveUserData();
				if(e.PropertyEnum.Property.Tag == null)
				{
					return;
				}
				switch(e.PropertyEnum.Property.Tag.ToString())
				{
					case USEWEIGHTSET:
						// Warns when Use Weight Set is switched on while the weight set name is
						// empty.
						if(e.PropertyEnum.Property.Value.DisplayString == "Yes" && _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.WeightSetName).Property.Value.GetValue().ToString() == "")
						{
							MessageBox.Show(
								NOWTSETFOUND + Environment.NewLine + CREATEWTSET,
								NOWTSETFORUSER, MessageBoxButtons.OK);
						}
						break;
					case "LimitByPercent":
					case "LimitToTop__":
						// Switching between percent and count, or changing the limit, resets the
						// limit's min/max validator.
						PercentRangeValid();
						break;
					default:
						// do nothing
						break;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _FilterSmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
		{
			var angleEnum = _FilterSmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);
			_FilterSmartPropertyGrid.ExpandProperty(angleEnum, e.PropertyEnum.Property.Enabled);
		}


		/// <summary>
		/// Restores the advanced filter to the snapshot if its criteria string has changed, and
		/// writes the current radius to settings if it has changed. Failures are only traced, so an
		/// error here does not reach the user.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				//determine user cancelled out of form without running, if different restore FilterBuilder to older values
				if(_CrashModuleManager.FilterBuilder.CriteriaString != _OriginalCriteriaString)
				{
					_CrashModuleManager.FilterBuilder.ReplaceCriteriaList(_OriginalFilterBuilderList);
				}
				if(_OriginalRadius != _UserIntRadius)
				{
					_UserSettings.RadiusInFeet = _UserIntRadius;
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") restoring FilterBuilder criteria on FormClosing: " + ex.ToHumanReadableString(), typeof(IntersectionRankingForm).Name);
			}
		}


		private void _ReportButton_Click(object sender, EventArgs e)
		{
			try
			{
				PrintIntersectionRankingReport();
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Rebuilds the name dictionaries from any heading edits, runs one of the two ranking
		/// procedures depending on Use Weight Set, rebinds the result grid, and formats the four
		/// EPDO columns.
		/// </summary>
		private void _RunRankingButton_Click(object sender, EventArgs e)
		{
			try
			{
				PopulateUserColumnDictionaries();
				var prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.UseWeightSet);

				var useWeightSet = "No";
				// The Use Weight Set property exists only when a weight set is loaded; without it
				// the plain ranking runs.
				if(prop.Property != null)
				{
					useWeightSet = prop.Property.Value.DisplayString.ToString();
				}

				if(useWeightSet == "Yes")
				{
					// The columns tab is disabled for the weight-set run because that procedure
					// takes no field list or sort parameters.
					_ColumnsTabPage.Enabled = false;
					PopulateGridDataTable_WeightSet();
				}
				else
				{
					_ColumnsTabPage.Enabled = true;
					PopulateGridDataTable();
				}

				// Clearing the source first makes DataSourceChanged fire for the new table; for
				// the null source the handler finds no columns and returns at once.
				_SelectedCrashesDataGridView.DataSource = null;
				_SelectedCrashesDataGridView.DataSource = _GridDataTable;

				// DataSourceChanged has already relabelled the headers, so they are compared with
				// the user headings in _ColumnNames. All four keys must be present or the lookup
				// throws and the error is displayed. Column 0 is skipped.
				for(var i = 1; i < _SelectedCrashesDataGridView.ColumnCount; i++)
				{
					if(_SelectedCrashesDataGridView.Columns[i].HeaderText == _ColumnNames["EPDO"] ||
						_SelectedCrashesDataGridView.Columns[i].HeaderText == _ColumnNames["ModifiedEPDO"] ||
						_SelectedCrashesDataGridView.Columns[i].HeaderText == _ColumnNames["EPDOPerMEV"] ||
						_SelectedCrashesDataGridView.Columns[i].HeaderText == _ColumnNames["ModifiedEPDOPerMEV"])
					{
						// Four decimal places with digit grouping; for example, 1234.5 shows as
						// 1,234.5000.
						_SelectedCrashesDataGridView.Columns[i].DefaultCellStyle.Format = "###,###,##0.0000";
						_SelectedCrashesDataGridView.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Double-clicking a data row lists that intersection's crashes; header clicks come in as
		/// row -1 and are ignored.
		/// </summary>
		private void _SelectedCrashesDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				if(e.RowIndex < 0)
				{
					return;
				}

				ViewCrashes(true);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Runs after each bind. It hides PtID and Trunk, relabels each column from field name to
		/// user heading with the description as tooltip, falling back to the raw name, and then
		/// freezes the leftmost columns.
		/// </summary>
		private void _SelectedCrashesDataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			if(_SelectedCrashesDataGridView.Columns.Count <= 0)
			{
				return;
			}

			try
			{
				foreach(var column in _SelectedCrashesDataGridView.Columns.Cast<DataGridViewColumn>())
				{
					if(column.HeaderText.Equals("PtID", StringComparison.OrdinalIgnoreCase) || column.HeaderText.Equals("Trunk", StringComparison.OrdinalIgnoreCase))
					{
						column.DefaultCellStyle.ForeColor = Color.Red;
						column.Visible = false;
					}
					var colName = column.HeaderText;
					// TryGetValue leaves null on a miss, which the ?? fallbacks below turn back
					// into the field name.
					_ColumnNames.TryGetValue(colName, out string newName);
					_ColumnTooltips.TryGetValue(colName, out string tooltip);
					column.HeaderText = newName ?? colName;
					column.ToolTipText = tooltip ?? newName ?? colName;
				}

				_SelectedCrashesDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
				// Freezes the saved count plus two, to cover the PtID and Trunk columns that
				// CreateFieldnames always puts first, capped at the column count. For example, 3
				// with 10 columns freezes columns 0 to 4, and with 4 columns it freezes all four.
				if(_SelectedCrashesDataGridView.Columns.Count > 2 && _UserSettings.FrozenColumnsIntRank > 0)
				{
					var freeze = _UserSettings.FrozenColumnsIntRank + 2;
					if(freeze > _SelectedCrashesDataGridView.Columns.Count)
					{
						freeze = _SelectedCrashesDataGridView.Columns.Count;
					}
					for(var i = 1; i <= freeze; i++)
					{
						_SelectedCrashesDataGridView.Columns[i - 1].Frozen = true;
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Colours rows whose Trunk cell is "Yes" with the trunkline colour, which matches the
		/// legend label. Cells["Trunk"] finds the column by its Name, which keeps the data name
		/// after the header is relabelled; a non-string value throws and is only traced.
		/// </summary>
		private void _SelectedCrashesDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			try
			{
				if(e.RowIndex < 0)
				{
					return;
				}
				var row = _SelectedCrashesDataGridView.Rows[e.RowIndex];
				if(((string) row.Cells["Trunk"].Value) == "Yes")
				{
					row.DefaultCellStyle.BackColor = _TrunklineBackColor;
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") handling RowPrePaint: " + ex.ToHumanReadableString(), typeof(IntersectionRankingForm).Name);
			}
		}

		/// <summary>
		/// Loads crashes for the selected intersection and opens trend analysis modally only if
		/// there are any, passing along the filter description text.
		/// </summary>
		private void _TrendAnalysisButton_Click(object sender, EventArgs e)
		{
			try
			{
				if(_SelectedCrashesDataGridView.Rows.Count < One)
				{
					return;
				}

				var selectedIntersectionID = _SelectedCrashesDataGridView.SelectedRows[0].Cells["PtID"].Value.ToSafeString();

				PopulateIntersectionCrashDataTable(selectedIntersectionID);

				if(_IntersectionCrashDataTable.Rows.Count > 0)
				{
					var showAnimals = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
					using(var tdf = new TrendAnalysisForm(_CrashModuleManager, _UserSettings, _IntersectionCrashDataTable,
						"Filter:\r\n\r\nAnimal Crashes:  " + showAnimals + _QuickFilterCriteriaString + "\r\n\r\n" + "Advanced Filter:\r\n" +
						_CrashModuleManager.FilterBuilder.CriteriaString))
					{
						tdf.ShowDialog(this);
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Clears every field's visible flag.
		/// </summary>
		private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach(DataRow row in _FieldsDT.Rows)
				{
					row["IsVisible"] = false;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Uses the same case-insensitive, first-match lookup as the check handler, but clears the
		/// flag instead.
		/// </summary>
		private void _UnCheckHighlightedSupportsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach(DataGridViewRow row in _FieldsDataGridView.SelectedRows)
				{
					var fieldName = row.Cells["fieldname"].Value.ToString();

					for(var i = 0; i < _FieldsDT.Rows.Count; i++)
					{
						var rqRow = _FieldsDT.Rows[i];

						if(fieldName.ToLower() == rqRow["FieldName"].ToString().ToLower())
						{
							//clear this check box since this is one of the users highlighted fields
							rqRow["IsVisible"] = false;
							//found the correct row, need to break out
							break;
						}
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Offers a choice between the selected intersection and the whole grid; the menu items
		/// call ViewCrashes with true or false.
		/// </summary>
		private void _ViewCrashesButton_Click(object sender, EventArgs e)
		{
			try
			{
				_ForSelectedIntersectionOrEntireGridContextMenuStrip.Show(Cursor.Position);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _ApplySelectionButton_Click(object sender, EventArgs e)
		{
			ApplySelection();
		}

		/// <summary>
		/// Deferred map selection for quick-load mode, run once the map viewer has been shown.
		/// </summary>
		private void ViewerForm_Shown(object sender, EventArgs e)
		{
			SelectIntersection();
		}

		/// <summary>
		/// Ensures the intersection layer is loaded. In quick-load mode it requests the map forms
		/// and waits for the viewer's Shown event to select; otherwise it highlights the selected
		/// row on the map at once.
		/// </summary>
		private void ApplySelection()
		{
			try
			{
				if(!CoreUtils.LoadIntersectionLayer(_CrashModuleManager.ViewManager))
				{
					return;
				}
				if(_CrashModuleManager.ViewManager.QuickLoad)
				{
					_CrashModuleManager.ViewManager.RequestShowMapForms();
					_CrashModuleManager.ViewManager.ViewerForm.Shown += ViewerForm_Shown;
				}
				else
				{
					SelectIntersection();
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Builds the select list for the ranking procedure: PtID and the trunkline flag aliased as
		/// Trunk always come first, then each visible field in brackets, in grid display order. A ]
		/// inside a name is doubled, so a]b becomes [a]]b]; with EPDO and Name visible the result
		/// is "PtID, Trunkline AS [Trunk] , [EPDO], [Name]".
		/// </summary>
		private string CreateFieldnames()
		{
			var columnSelect = "PtID, Trunkline AS [Trunk] ";
			foreach(DataGridViewRow row in _FieldsDataGridView.Rows)
			{
				// The bool cast requires IsVisible to hold a value; a DBNull there throws.
				if((bool) row.Cells["IsVisible"].Value)
				{
					var colName = row.Cells["FieldName"].Value.ToSafeString().Replace("]", "]]");
					columnSelect = string.Concat(columnSelect, ", [", colName, "]");
				}
			}
			return columnSelect;
		}

		/// <summary>
		/// Disables every property below a category by walking an enumerator restricted to that
		/// subtree until it reaches its right bound.
		/// </summary>
		private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, PropertyGrid grid)
		{
			var start = catEnum.Children;
			start.RestrictedToThisLevelAndUnder = true;

			while(start != start.RightBound)
			{
				grid.EnableProperty(start, false);
				start.MoveNext();
			}
		}

		/// <summary>
		/// Exports the last ranked table without the Trunk and IsSelected columns; the empty lambda
		/// is a callback that does nothing here.
		/// </summary>
		private void ExportData(ExternalExportFileType fileType)
		{
			CrashExportUtilities.ExportData(
				_CrashModuleManager, this, fileType, "Intersection",
				_GridDataTable,
				a => { },
				new[]
				{
					"Trunk", "IsSelected"
				}
			);
		}


		/// <summary>
		/// Copies the filter grid values into _UserSettings and rebuilds the quick filter text, one
		/// line each for start date, end date and radius. It must run after PopulateFilterGrid,
		/// because every property it reads except UseWeightSet is assumed to exist.
		/// </summary>
		private void GetGridData()
		{
			_QuickFilterCriteriaString = "";
			var prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.StartDate);
			_UserSettings.StartDate = (DateTime) prop.Property.Value.GetValue();
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\nStart Date >= " + _UserSettings.StartDate.ToShortDateString();

			prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.EndDate);
			_UserSettings.EndDate = (DateTime) prop.Property.Value.GetValue();
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\nEnd Date <= " + _UserSettings.EndDate.ToShortDateString();

			prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.Radius);
			// A zero radius is ignored and the previous setting is kept; the text reports whatever
			// radius the settings then hold.
			var newRadius = decimal.Parse(prop.Property.Value.GetValue().ToString());
			if(newRadius > 0.0M)
			{
				_UserSettings.RadiusInFeet = newRadius;
			}
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\nRadius = " + _UserSettings.RadiusInFeet.ToSafeString();

			var showAnimals = _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded";
			_CriteriaTextBox.Text = "Filter:\r\n\r\nAnimal Crashes:  " + showAnimals + _QuickFilterCriteriaString + "\r\n\r\n" + "\r\nAdvanced Filter:\r\n\r\n" +
															  _CrashModuleManager.FilterBuilder.CriteriaString;

			prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.UseWeightSet);
			if(prop.Property != null)
			{
				// This property is present only when a weight set is loaded.
				_UserSettings.UseWeightSet = (bool) prop.Property.Value.GetValue();
			}

			prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.LimitNum);
			_UserSettings.LimitNumber = (int) prop.Property.Value.GetValue();

			prop = _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.LimitByPercent);
			_UserSettings.LimitByPercent = (bool) prop.Property.Value.GetValue();
		}

		/// <summary>
		/// Turns the three stored sort headings back into field names by searching the _ColumnNames
		/// values. A heading with no match, such as one that is already a field name, passes
		/// through unchanged; if two fields share a heading, the first match found wins.
		/// </summary>
		private List<string> GetSortByColumns()
		{
			var sortBy1 = _UserSettings.SortBy1Ranking;
			var sortBy2 = _UserSettings.SortBy2Ranking;
			var sortBy3 = _UserSettings.SortBy3Ranking;

			sortBy1 = _ColumnNames.FirstOrDefault(pair => pair.Value == sortBy1).Key ?? sortBy1;
			sortBy2 = _ColumnNames.FirstOrDefault(pair => pair.Value == sortBy2).Key ?? sortBy2;
			sortBy3 = _ColumnNames.FirstOrDefault(pair => pair.Value == sortBy3).Key ?? sortBy3;

			return new List<string>
			{
				sortBy1,
				sortBy2,
				sortBy3
			};
		}

		/// <summary>
		/// Loads the weight set by id and returns its name for the read-only grid entry.
		/// </summary>
		private string GetWeightIDName()
		{
			var weight = new Weight(_WeightSetID);
			return weight != null ? weight.WtName : "";
		}

		/// <summary>
		/// Copies every staged file, or only .dbf files for DBF, into the final folder, overwriting
		/// same-named files, and then deletes the staging folder with its contents.
		/// </summary>
		private void MoveExport(string finalPath, ExternalExportFileType fileType)
		{
			try

			{

				var sp = "*.*";

				if(fileType == ExternalExportFileType.DBF)
				{
					sp = "*.dbf";
				}

				var dInfo = new DirectoryInfo(_DBStagingPath);

				foreach(var file in dInfo.GetFiles(sp))
				{
					var destpath = Path.Combine(finalPath, file.Name);
					file.CopyTo(destpath, true);
				}

				//Delete the staging folder and contents:

				if(Directory.Exists(_DBStagingPath))
				{
					Directory.Delete(_DBStagingPath, true);
				}

			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Percent mode caps the limit at 100 and count mode at 9999. Assigning the validator
		/// replaces the four-character length validator set when the grid was built.
		/// </summary>
		private void PercentRangeValid()
		{
			if((bool) _FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.LimitByPercent).Property.Value.GetValue())
			{
				_FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.LimitNum).Property.Value.Validator = new PropertyValidatorMinMax(0, 100);
			}
			else
			{
				_FilterSmartPropertyGrid.FindProperty((int) PropertyIDs.LimitNum).Property.Value.Validator = new PropertyValidatorMinMax(0, 9999);
			}
		}

		/// <summary>
		/// Builds the Columns tab: three sort drop-downs bound to _UserSettings, each with an
		/// Ascending/Descending radio pair, plus the frozen column count limited to 0 through 60.
		/// Sorts 2 and 3 start enabled or disabled according to their saved flags and are expanded
		/// only when enabled.
		/// </summary>
		private void PopulateColumnPropertyGrid()
		{
			_SortList = new List<string>();
			// Choices come from UserFieldName, so the drop-downs list the user's headings rather
			// than field names.
			_SortList = _FieldsDT.Rows.OfType<DataRow>().Select(dr => dr.Field<string>("UserFieldName")).ToList();
			_ColumnsSmartPropertyGrid.Clear();

			var categ = _ColumnsSmartPropertyGrid.AppendRootCategory(0, "Sort By");

			var angle = _ColumnsSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.SortBY1, "First Sort (#1)", _UserSettings, "SortBy1Ranking", "", new PropertyValueDisplayedAsAttribute(_SortList));
			_ColumnsSmartPropertyGrid.ExpandProperty(angle, true);

			var radius = _ColumnsSmartPropertyGrid.AppendProperty(angle, (int) PropertyIDs.SortBY1Asc, "Order By", _UserSettings, "SortBy1AscRanking", "");
			radius.Property.Feel = _ColumnsSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			radius.Property.Look = new PropertyRadioButtonLook();
			radius.Property.Value.ResetDisplayedValues(new[]
			{
				"Ascending", "Descending"
			});
			_ColumnsSmartPropertyGrid.ExpandProperty(angle, true);

			angle = _ColumnsSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.SortBY2, "Second Sort (#2)", _UserSettings, "SortBy2Ranking", "", new PropertyValueDisplayedAsAttribute(_SortList));
			_ColumnsSmartPropertyGrid.SetManuallyDisabled(angle, true);
			_ColumnsSmartPropertyGrid.EnableProperty(angle, _UserSettings.SortBy2EnabledRanking);

			radius = _ColumnsSmartPropertyGrid.AppendProperty(angle, (int) PropertyIDs.SortBY2Asc, "Order By", _UserSettings, "SortBy2AscRanking", "");
			radius.Property.Feel = _ColumnsSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			radius.Property.Look = new PropertyRadioButtonLook();
			radius.Property.Value.ResetDisplayedValues(new[]
			{
				"Ascending", "Descending"
			});
			_ColumnsSmartPropertyGrid.ExpandProperty(angle, _UserSettings.SortBy2EnabledRanking);


			angle = _ColumnsSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.SortBY3, "Third Sort (#3)", _UserSettings, "SortBy3Ranking", "", new PropertyValueDisplayedAsAttribute(_SortList));
			_ColumnsSmartPropertyGrid.SetManuallyDisabled(angle, true);
			_ColumnsSmartPropertyGrid.EnableProperty(angle, _UserSettings.SortBy3EnabledRanking);

			radius = _ColumnsSmartPropertyGrid.AppendProperty(angle, (int) PropertyIDs.SortBY3Asc, "Order By", _UserSettings, "SortBy3AscRanking", "");
			radius.Property.Feel = _ColumnsSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			radius.Property.Look = new PropertyRadioButtonLook();
			radius.Property.Value.ResetDisplayedValues(new[]
			{
				"Ascending", "Descending"
			});
			_ColumnsSmartPropertyGrid.ExpandProperty(angle, _UserSettings.SortBy3EnabledRanking);

			categ = _ColumnsSmartPropertyGrid.AppendRootCategory(0, "Other Settings");
			radius = _ColumnsSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.FrozenColumns, "# of Frozen Columns", _UserSettings, "FrozenColumnsIntRank", "");
			radius.Property.Value.Validator = new PropertyValidatorMinMax(0, 60);

			_ColumnsSmartPropertyGrid.AdjustLabelColumn();
			_ColumnsSmartPropertyGrid.Refresh();
		}

		/// <summary>
		/// Loads the user's field list from a stored procedure into a typed table, then builds the
		/// name dictionaries from it.
		/// </summary>
		private void PopulateDataTableOfFields()
		{
			_FieldsDT = new DataTable();
			// The columns are declared before Load so the reader's columns fill these types;
			// SortOrder must be int for the drag handlers' casts.
			_FieldsDT.Columns.Add("UserID", typeof(int));
			_FieldsDT.Columns.Add("IsVisible", typeof(bool));
			_FieldsDT.Columns.Add("UserFieldName", typeof(string));
			_FieldsDT.Columns.Add("FieldName", typeof(string));
			_FieldsDT.Columns.Add("Description", typeof(string));
			_FieldsDT.Columns.Add("SortOrder", typeof(int));

			using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
			{
				conn.Open();
				using (var rdr = DAL.Procs.GetDataReader(conn, @"dbo.CRASH_SMS_GetUserIntRankFields", "@userid", CoreUtils.GlobalUserInfo.ID))
				{
					_FieldsDT.Load(rdr);
				}
				conn.Close();
			}

			PopulateUserColumnDictionaries();
		}

		/// <summary>
		/// Rebuilds both dictionaries from _FieldsDT while keeping the sort choices pointed at the
		/// same fields: current headings become field names through the old dictionary, then
		/// headings again through the new one. For example, a sort on heading Old for field EPDO,
		/// renamed to New, ends up as New. Duplicate FieldName values make Add throw.
		/// </summary>
		private void PopulateUserColumnDictionaries()
		{
			var sortByColumns = GetSortByColumns();
			_ColumnNames = new Dictionary<string, string>();
			_ColumnTooltips = new Dictionary<string, string>();
			foreach(DataRow row in _FieldsDT.Rows)
			{
				_ColumnNames.Add((string) row["FieldName"], (string) row["UserFieldName"]);
				_ColumnTooltips.Add((string) row["FieldName"], (string) row["Description"]);
			}
			SetSortByColumns(sortByColumns);
		}

		private void PopulateExportFields()
		{
			var dv = new DataView(_FieldsDT);
			_FieldsDataGridView.DataSource = dv;
			foreach(var column in _FieldsDataGridView.Columns.Cast<DataGridViewColumn>())
			{
				if(column.HeaderText.Equals("UserID", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "userid";
					column.Visible = false;
					column.ValueType = typeof(int);
				}
				if(column.HeaderText.Equals("IsVisible", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "isvisible";
					column.Visible = true;
					column.HeaderText = "";
				}
				if(column.HeaderText.Equals("UserFieldName", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "userfieldname";
					column.HeaderText = "Field Name";
					column.ReadOnly = false;
					column.ToolTipText = "Edit values to change column headings.";
				}
				if(column.HeaderText.Equals("FieldName", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "fieldname";
					column.ReadOnly = true;
					column.Visible = false;
				}
				if(column.HeaderText.Equals("Description", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "fielddesc";
					column.ReadOnly = true;
					column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				}
				if(column.HeaderText.Equals("SortOrder", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "sortorder";
					column.ValueType = typeof(int);
					column.Visible = false;
					column.ReadOnly = true;
				}
			}
			// Sorts the bound view by sortorder, so rows appear in the order the drag handlers
			// assign.
			_FieldsDataGridView.Sort(_FieldsDataGridView.Columns["sortorder"], ListSortDirection.Ascending);
			_FieldsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			_FieldsDataGridView.ReadOnly = false;
		}

		/// <summary>
		/// Rebuilds the filter grid from scratch: limit, dates, radius list, typical crash costs,
		/// and a Weights section whose contents depend on _WeightSetID. It runs at open and after
		/// the weight dialog, taking its values from _UserSettings each time.
		/// </summary>
		private void PopulateFilterGrid()
		{
			_FilterSmartPropertyGrid.Clear();

			PropertyEnumerator categ;
			PropertyEnumerator prop;

			//-- Limit List Options --//
			categ = _FilterSmartPropertyGrid.AppendRootCategory(0, "Limit List");
			prop = _FilterSmartPropertyGrid.AppendManagedProperty(categ, (int) PropertyIDs.LimitNum, "Limit List to Top", typeof(int), _UserSettings.LimitNumber, "");
			_FilterSmartPropertyGrid.ExpandProperty(prop, true);
			// The tags let PropertyChanged tell the two limit properties apart; the length
			// validator limits the entry to four characters until PercentRangeValid replaces it.
			prop.Property.Tag = "LimitToTop__";
			prop.Property.Value.Validator = new PropertyValidatorStringLength(4);

			PropertyEnumerator prop2 = _FilterSmartPropertyGrid.AppendManagedProperty(prop, (int) PropertyIDs.LimitByPercent, "Percent/Intersections", typeof(bool), _UserSettings.LimitByPercent, "");
			prop2.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("radiobutton");
			prop2.Property.Look = new PropertyRadioButtonLook();
			prop2.Property.Value.ResetDisplayedValues(new[]
			{
				"Percent",
				"Intersections"
			});
			prop2.Property.Tag = "LimitByPercent";

			//-- Crash Dates --//
			categ = _FilterSmartPropertyGrid.AppendRootCategory(0, "Crash Dates");

			prop2 = _FilterSmartPropertyGrid.AppendManagedProperty(categ, (int) PropertyIDs.StartDate, "Start Date", typeof(DateTime), _UserSettings.StartDate, "");
			_FilterSmartPropertyGrid.SetManuallyDisabled(prop2, false);
			_FilterSmartPropertyGrid.EnableProperty(prop2, true);
			prop2 = _FilterSmartPropertyGrid.AppendManagedProperty(categ, (int) PropertyIDs.EndDate, "End Date", typeof(DateTime), _UserSettings.EndDate, "");
			_FilterSmartPropertyGrid.SetManuallyDisabled(prop2, false);
			_FilterSmartPropertyGrid.EnableProperty(prop2, true);

			//-- Radius --//
			categ = _FilterSmartPropertyGrid.AppendRootCategory(0, "Radius");
			PopulateIntersectionRadiusList();
			// The radius values are boxed into an object array for the drop-down's displayed
			// values.
			var list = _IntersectionRadiusList.Select(i => (object) i).ToArray();
			prop2 = _FilterSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.Radius, "Radius (feet)", this, "UserIntRadius", string.Empty, new PropertyValueDisplayedAsAttribute(false, list));
			prop2.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("list");

			//-- Typical Crash Costs --//
			categ = _FilterSmartPropertyGrid.AppendRootCategory(0, "Typical Crash Costs");
			// A fresh copy of the costs from settings; grid edits go to this copy and reach the
			// settings only in SaveUserData.
			_CrashCosts = new CrashCosts
			{
				_TCFA = _UserSettings.TCFA,
				_TCIA = _UserSettings.TCIA,
				_TCPDO = _UserSettings.TCPDO
			};
			prop2 = _FilterSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.TCFA, "TCFA (Fatal)", _CrashCosts, "TCFA", "");
			prop2.Property.Value.Validator = new PropertyValidatorIntegerOnly();
			prop2 = _FilterSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.TCIA, "TCIA (Injury)", _CrashCosts, "TCIA", "");
			prop2.Property.Value.Validator = new PropertyValidatorIntegerOnly();
			prop2 = _FilterSmartPropertyGrid.AppendProperty(categ, (int) PropertyIDs.TCPDO, "TCPDO (PDO)", _CrashCosts, "TCPDO", "");
			prop2.Property.Value.Validator = new PropertyValidatorIntegerOnly();

			//-- Weights --//
			categ = _FilterSmartPropertyGrid.AppendRootCategory(0, "Weights");
			// With a weight set, this shows its read-only name, the Use Weight Set Yes/No checkbox
			// and an Edit link; without one, it shows only the Add link.
			if(_WeightSetID > 0)
			{
				var weightIDName = GetWeightIDName();
				prop2 = _FilterSmartPropertyGrid.AppendManagedProperty(categ, (int) PropertyIDs.WeightSetName, "Weight Set Name", typeof(string), weightIDName, "");
				_FilterSmartPropertyGrid.EnableProperty(prop2, false);
				prop2 = _FilterSmartPropertyGrid.AppendManagedProperty(categ, (int) PropertyIDs.UseWeightSet, USEWEIGHTSET, typeof(bool), _UserSettings.UseWeightSet, "");
				prop2.Property.Feel = _FilterSmartPropertyGrid.GetRegisteredFeel("checkbox");
				prop2.Property.Value.Look = new PropertyCheckboxLook();
				prop2.Property.Value.ResetDisplayedValues(true, new object[] { true, "Yes", false, "No" });
				prop2 = _FilterSmartPropertyGrid.AppendHyperLinkProperty(categ, (int) PropertyIDs.EditWeight, "Change/Edit Weight Set...", "Edit the weights of the current weight set.");
			}
			else
			{
				prop2 = _FilterSmartPropertyGrid.AppendHyperLinkProperty(categ, (int) PropertyIDs.AddWeight, "Add Weight Set...", "Create a weight set which can then be used to rank intersections.");
			}

			_FilterSmartPropertyGrid.AdjustLabelColumn();
			_FilterSmartPropertyGrid.Refresh();
		}

		/// <summary>
		/// Plain ranking: reads the filter grid, builds the field list and saves preferences. It
		/// then runs the ranking procedure inside the process runner dialog and shows the row
		/// count, or clears the count on failure.
		/// </summary>
		private void PopulateGridDataTable()
		{
			GetGridData();

			var selectCols = CreateFieldnames();
			var filter1 = _CrashModuleManager.FilterBuilder.CriteriaString;

			SaveUserData();

			var allGood = false;
			_GridDataTable = new DataTable();

			using(var runner = new LongProcessRunnerForm(() =>
			{
				try
				{
					// Parameters are added as flat name/value pairs, the form DAL.Procs takes.
					var pars = new List<object>();
					pars.Add("@IsFiltered");
					pars.Add(_CrashModuleManager.FilterBuilder.HasCriteria);
					pars.Add("@IncludeAnimalCrashes");
					pars.Add(_CrashModuleManager.AnimalCrashesIncluded);
					pars.Add("@DateFrom");
					pars.Add(_UserSettings.StartDate);
					pars.Add("@DateTo");
					pars.Add(_UserSettings.EndDate);
					pars.Add("@Radius");
					pars.Add(_UserSettings.RadiusInFeet);
					pars.Add("@tcia");
					pars.Add(_CrashCosts._TCIA);
					pars.Add("@tcpdo");
					pars.Add(_CrashCosts._TCPDO);
					pars.Add("@tcfa");
					pars.Add(_CrashCosts._TCFA);

					var sortByColumns = GetSortByColumns();
					pars.Add("@OrderBy1");
					pars.Add(sortByColumns[0]);
					pars.Add("@OrderBy1Asc");
					pars.Add(_UserSettings.SortBy1AscRanking);
					// The second and third sorts are sent only when enabled; sortByColumns holds
					// the field names from GetSortByColumns.
					if(_UserSettings.SortBy2EnabledRanking)
					{
						pars.Add("@OrderBy2");
						pars.Add(sortByColumns[1]);
						pars.Add("@OrderBy2Asc");
						pars.Add(_UserSettings.SortBy2AscRanking);
					}
					if(_UserSettings.SortBy3EnabledRanking)
					{
						pars.Add("@OrderBy3");
						pars.Add(sortByColumns[2]);
						pars.Add("@OrderBy3Asc");
						pars.Add(_UserSettings.SortBy3AscRanking);
					}
					pars.Add("@TopN");
					pars.Add(_UserSettings.LimitNumber);
					pars.Add("@TopPct");
					pars.Add(_UserSettings.LimitByPercent);
					pars.Add("@fieldNames");
					pars.Add(selectCols);
					using(var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
					{
						conn.Open();
						// The filter temp table is created on this connection before the call,
						// because a SQL Server temp table is visible only within its own session.
						if(_CrashModuleManager.FilterBuilder.HasCriteria)
						{
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
						}

						// The transaction is disposed without Commit, so anything the procedure
						// wrote is rolled back; only the returned table is kept.
						using(var tx = conn.BeginTransaction())
						{
							_GridDataTable = DAL.Procs.GetDataTable(tx, "dbo.CRASH_IntRank", 600, pars.ToArray());
						}
					}
					allGood = true;
				}
				catch(Exception ex)
				{
					ex.DisplayException(this);
				}
			}, "Ranking Intersections..."))
			{
				Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				Cursor = Cursors.Default;
			}
			// allGood stays false if the lambda caught an error, so the label is cleared rather
			// than showing a count.
			if(allGood)
			{
				_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Intersections Ranked";
			}
			else
			{
				_RecordCountLabel.Text = String.Empty;
			}
		}

		/// <summary>
		/// Weight-set ranking needs a positive _WeightSetID. It sends no sort, cost or field list
		/// parameters and does not save preferences first.
		/// </summary>
		private void PopulateGridDataTable_WeightSet()
		{
			if(_WeightSetID <= 0)
			{
				MessageBox.Show(
					NOWTSETFOUND + Environment.NewLine + CREATEWTSET,
					NOWTSETFORUSER, MessageBoxButtons.OK);
				return; //no weight to use so just to prevent errors leave this function here, no data available anyway
			}
			GetGridData();

			var allGood = false;
			_GridDataTable = new DataTable();

			using(var runner = new LongProcessRunnerForm(() =>
			{
				try
				{
					var pars = new List<object>();
					pars.Add("@IsFiltered");
					pars.Add(_CrashModuleManager.FilterBuilder.HasCriteria);
					pars.Add("@DateFrom");
					pars.Add(_UserSettings.StartDate);
					pars.Add("@DateTo");
					pars.Add(_UserSettings.EndDate);
					pars.Add("@Radius");
					pars.Add(_UserSettings.RadiusInFeet);
					pars.Add("@WeightSetID");
					pars.Add(_WeightSetID);
					pars.Add("@TopN");
					pars.Add(_UserSettings.LimitNumber);
					pars.Add("@TopPct");
					pars.Add(_UserSettings.LimitByPercent);
					pars.Add("@IncludeAnimalCrashes");
					pars.Add(_CrashModuleManager.AnimalCrashesIncluded);

					using(var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
					{
						conn.Open();
						if(_CrashModuleManager.FilterBuilder.HasCriteria)
						{
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
						}

						using(var tx = conn.BeginTransaction())
						{
							_GridDataTable = DAL.Procs.GetDataTable(tx, "dbo.CRASH_IntRankUsingWeights", 600, pars.ToArray());
						}
					}
					allGood = true;
				}
				catch(Exception ex)
				{
					ex.DisplayException(this);
				}
			}, "Ranking Intersections using weight set..."))
			{
				Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				Cursor = Cursors.Default;
			}

			if(allGood)
			{
				_RecordCountLabel.Text = _GridDataTable.Rows.Count.ToSafeString() + " Intersections Ranked";
			}
			else
			{
				_RecordCountLabel.Text = String.Empty;
			}

		}

		/// <summary>
		/// Lists the crashes at one intersection using the current dates, radius, animal setting
		/// and advanced filter.
		/// </summary>
		private void PopulateIntersectionCrashDataTable(string pointID)
		{
			_IntersectionCrashDataTable = new DataTable();
			using(var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
			{
				conn.Open();
				if(_CrashModuleManager.FilterBuilder.HasCriteria)
				{
					_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
				}

				using(var tx = conn.BeginTransaction())
				{
					_IntersectionCrashDataTable = DAL.Procs.GetDataTable(tx, "dbo.CRASH_SMS_SelectCrashesFromIntersection", 600
						,"@PointID", pointID
						,"@IsFiltered", _CrashModuleManager.FilterBuilder.HasCriteria
						, "@DateFrom", _UserSettings.StartDate
						, "@DateTo", _UserSettings.EndDate
						, "@Radius", _UserSettings.RadiusInFeet
						, "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
					);
				}
			}
		}

		/// <summary>
		/// Builds the crash list for every ranked intersection. The PtIDs in _GridDataTable are
		/// copied into a #pointIDs temp table within the same transaction and session that the
		/// procedure then runs on.
		/// </summary>
		private void PopulateIntersectionCrashDataTable(bool allIntersections)
		{
			var dt = new DataTable();
			dt.Columns.Add("PtID", typeof(string));
			foreach(DataRow dr in _GridDataTable.Rows)
			{
				dt.Rows.Add(dr["PtID"].ToString());
			}
			_IntersectionCrashDataTable = new DataTable();
			using(var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
			{
				conn.Open();
				if(_CrashModuleManager.FilterBuilder.HasCriteria)
				{
					_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
				}

				using(var tx = conn.BeginTransaction())
				{
					// Any leftover #pointIDs is dropped first, so this can run more than once on
					// one session. The primary key rejects duplicate or null PtIDs, and each value
					// must fit in 40 characters.
					const string tempTable = "IF (SELECT OBJECT_ID('tempdb..#pointIDs')) is not null DROP TABLE #pointIDs; Create TABLE #pointIDs (PtID varchar(40) NOT NULL PRIMARY KEY)";
					DAL.Inline.ExecuteNonQuery(tx, tempTable);

					//build temp table
					using(var bulk = new SqlBulkCopy((SqlConnection) conn, SqlBulkCopyOptions.Default, tx)
					{
						DestinationTableName = "#pointIDs"
					})
					{
						// The bulk copy joins the open transaction, so it writes into this
						// session's temp table.
						bulk.WriteToServer(dt);
					}

					_IntersectionCrashDataTable = DAL.Procs.GetDataTable(tx, "dbo.CRASH_SMS_SelectCrashesFromAllIntersections", 900
						,"@IsFiltered", _CrashModuleManager.FilterBuilder.HasCriteria
						, "@DateFrom", _UserSettings.StartDate
						, "@DateTo", _UserSettings.EndDate
						, "@Radius", _UserSettings.RadiusInFeet
						, "@IncludeAnimalCrashes", _CrashModuleManager.AnimalCrashesIncluded
					);
				}
			}
		}

		/// <summary>
		/// Fills the radius choices, skipping values that fail to parse and values already present.
		/// </summary>
		private void PopulateIntersectionRadiusList()
		{
			_IntersectionRadiusList = new List<decimal>();

			using(var dt = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CRASH_GetRadiusValues"))
			{
				if(dt.Rows.Count > 0)
				{
					foreach(DataRow radiusRow in dt.Rows)
					{
						decimal radius;
						if(decimal.TryParse(radiusRow["Radius"].ToSafeString(), out radius))
						{
							if(!_IntersectionRadiusList.Contains(radius))
							{
								_IntersectionRadiusList.Add(radius);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Needs a ranked table. It copies dates, limit, radius, the first two sorts and the costs
		/// into the shared report engine and builds its data set with the filter temp table on the
		/// same connection; the report viewer opens only if that succeeded.
		/// </summary>
		private void PrintIntersectionRankingReport()
		{
			var allGood = false;
			CrashReportEngine rptEng = null;

			if(_GridDataTable == null || _GridDataTable.Rows.Count == 0)
			{
				MessageBox.Show(this, "No data loaded to report on.", "Print Intersection Ranking Report", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			using(var runner = new LongProcessRunnerForm(() =>
			{
				try
				{
					rptEng = (CrashReportEngine) _CrashModuleManager.ReportEngine;

					rptEng.MinUserCrashDate = _UserSettings.StartDate;
					rptEng.MaxUserCrashDate = _UserSettings.EndDate;
					// The limit is narrowed to short; the filter grid's validators keep it to at
					// most four digits, which is within short range.
					rptEng.IntRankTopN = (short) _UserSettings.LimitNumber;
					rptEng.IntRankTopWhat = _UserSettings.LimitByPercent ? CrashReportEngine.IntRankTopWhatUnit.Percent : CrashReportEngine.IntRankTopWhatUnit.Intersections;
					rptEng.UserIntRadius = _UserSettings.RadiusInFeet;

					var sortByColumns = GetSortByColumns();
					rptEng.IntRankSortCol1 = sortByColumns[0];
					rptEng.IntRankSortDir1 = _UserSettings.SortBy1AscRanking ? CrashReportEngine.SortOrder.Asc : CrashReportEngine.SortOrder.Desc;
					if(_UserSettings.SortBy2EnabledRanking)
					{
						rptEng.IntRankSortCol2 = sortByColumns[1];
						rptEng.IntRankSortDir2 = _UserSettings.SortBy2AscRanking ? CrashReportEngine.SortOrder.Asc : CrashReportEngine.SortOrder.Desc;
					}

					rptEng.UserTCPDO = _UserSettings.TCPDO;
					rptEng.UserTCFA = _UserSettings.TCFA;
					rptEng.UserTCIA = _UserSettings.TCIA;
					rptEng.QuickFilter = _QuickFilterCriteriaString;

					using(var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
					{
						conn.Open();

						if(_CrashModuleManager.FilterBuilder.HasCriteria)
						{
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
						}

						rptEng.GenerateReportDataSet_IntRank(conn, _CrashModuleManager.FilterBuilder.HasCriteria);

						conn.Close();
					}
					allGood = true;
				}
				catch(Exception ex)
				{
					ex.DisplayException(this);
				}
			}, "Loading report data..."))
			{
				Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				Cursor = Cursors.Default;
			}
			if(allGood)
			{
				rptEng.Options = new ReportEngineOptions()
				{
					ReportID = "IntRank",
					Header = "Intersection Ranking Report",
					IncludeCoverSheet = true
				};
				using(var reportViewerForm = new ReportEngineReportViewerForm(rptEng))
				{
					reportViewerForm.ShowDialog(this);
				}
			}

		}

		/// <summary>
		/// Replaces the user's stored field list by deleting all their rows and bulk inserting
		/// every row of _FieldsDT, mapped by column name, then copies the typical costs into
		/// settings and saves them. Errors are shown but not rethrown, so callers continue
		/// regardless.
		/// </summary>
		private void SaveUserData()
		{
			try
			{
				DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
					"DELETE FROM CRASH_SMS_IntRankFields_User WHERE UserID=@UserID",
					"@UserID", CoreUtils.GlobalUserInfo.ID);
				using(var bc = new SqlBulkCopy(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
				{
					bc.ColumnMappings.Add("IsVisible", "IsVisible");
					bc.ColumnMappings.Add("FieldName", "FieldName");
					bc.ColumnMappings.Add("UserFieldName", "UserFieldName");
					bc.ColumnMappings.Add("Description", "Description");
					bc.ColumnMappings.Add("UserID", "UserID");
					bc.ColumnMappings.Add("SortOrder", "SortOrder");
					bc.BulkCopyTimeout = 600;
					bc.DestinationTableName = "CRASH_SMS_IntRankFields_User";
					bc.WriteToServer(_FieldsDT);
				}
				_UserSettings.TCFA = _CrashCosts._TCFA;
				_UserSettings.TCIA = _CrashCosts._TCIA;
				_UserSettings.TCPDO = _CrashCosts._TCPDO;
				_UserSettings.Save();
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Selects the chosen intersection on the map. It loads the intersection layer into the
		/// view if needed, or stops with a message if the database lacks that layer, makes it
		/// active, finds the feature UIDs whose PtID matches, selects them and zooms. An empty PtID
		/// stops early.
		/// </summary>
		private void SelectIntersection()
		{
			try
			{
				if(_SelectedCrashesDataGridView.Rows.Count > 0)
				{
					var intersectionPointID = _SelectedCrashesDataGridView.SelectedRows[0].Cells["PtID"].Value.ToSafeString();
					if(intersectionPointID.IsNullOrEmpty())
					{
						return;
					}
					if(_CrashModuleManager.ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Intersection) == false)
					{
						if(SqlMapLayer.LayerExists(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Intersection)) == false)
						{
							const string text = "In order to view intersections on the map, the intersection layer must exist in the database.";
							MessageBox.Show(this, text, "Intersection Layer Does Not Exist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}
						var view = _CrashModuleManager.ViewManager.CurrentView;
						Core.View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Intersection);
					}

					if(_CrashModuleManager.ViewManager.CurrentView.ActiveLayer != _CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection])
					{
						_CrashModuleManager.ViewManager.CurrentView.ActiveLayer = _CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection];
					}

					using(var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
					{
						conn.Open();
						using(var tx = conn.BeginTransaction())
						{
							const string sql1 = "SELECT fea.UID FROM RSUser.TTK_Intersection_FEA fea WHERE fea.PtID = @PTID";
							int[] qryse = null;
							{
								// Keeps distinct UIDs in case the query returns repeats.
								qryse = DAL.Inline.GetDataTable(tx, sql1, 900, "@PTID", intersectionPointID).Rows.Cast<DataRow>().Select(row => (int) row["UID"]).Distinct().ToArray();
							}
							_CrashModuleManager.ViewManager.CurrentView.ActiveLayer.SelectShapes(qryse, true);
							_CrashModuleManager.ViewManager.CurrentView.ZoomToSelection();
						}
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		#endregion

		private void _ForSelectedIntersectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewCrashes(true);
		}

		private void _ForEntireGridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ViewCrashes(false);
		}

		/// <summary>
		/// Maps the three field names back to headings and stores them as the sort settings; an
		/// unknown name is stored as it is, and a list with fewer than three entries changes
		/// nothing.
		/// </summary>
		private void SetSortByColumns(List<string> sortByColumns)
		{
			if(sortByColumns.Count < 3)
			{
				return;
			}
			_ColumnNames.TryGetValue(sortByColumns[0], out string tempString);
			_UserSettings.SortBy1Ranking = tempString ?? sortByColumns[0];
			_ColumnNames.TryGetValue(sortByColumns[1], out tempString);
			_UserSettings.SortBy2Ranking = tempString ?? sortByColumns[1];
			_ColumnNames.TryGetValue(sortByColumns[2], out tempString);
			_UserSettings.SortBy3Ranking = tempString ?? sortByColumns[2];
		}

		/// <summary>
		/// Shows the crash list for the selected intersection or for every ranked intersection. The
		/// label prefers the Intersection column over Name when both exist, and an empty result
		/// opens nothing.
		/// </summary>
		private void ViewCrashes(bool selectedIntersection)
		{
			try
			{
				if(_SelectedCrashesDataGridView.Rows.Count < One)
				{
					return;
				}

				var selectedRow = _SelectedCrashesDataGridView.SelectedRows[0];
				var selectedIntersectionPointId = selectedRow.Cells["PtID"].Value.ToSafeString();
				var intersectionLabel = "Crash Intersection Ranking";
				if(selectedIntersection)
				{
					if(_GridDataTable.Columns.Contains("Name"))
					{
						intersectionLabel = "Intersection: " + selectedRow.Cells["Name"].Value.ToSafeString();
					}
					if(_GridDataTable.Columns.Contains("Intersection"))
					{
						intersectionLabel = "Intersection: " + selectedRow.Cells["Intersection"].Value.ToSafeString();
					}
					PopulateIntersectionCrashDataTable(selectedIntersectionPointId);
				}
				else
				{
					intersectionLabel = "From Crash Intersection Ranking Form";
					PopulateIntersectionCrashDataTable(true);
				}

				if(_IntersectionCrashDataTable.Rows.Count > 0)
				{
					var f = new CrashDataInterfaceForm(_CrashModuleManager, _UserSettings, _IntersectionCrashDataTable, intersectionLabel);
					f.ShowDialog(this);
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _FieldsDataGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// Holds the three typical crash costs as ints, hidden from the grid by Browsable(false).
		/// The string properties are what the grid shows: whole currency in the current culture,
		/// parsed back after removing $ and commas, so "$1,250,000" becomes 1250000. Text that
		/// still fails int parsing leaves the value unchanged.
		/// </summary>
		private class CrashCosts
		{
			[Browsable(false)]
			public int _TCPDO;

			[Browsable(false)]
			public int _TCIA;

			[Browsable(false)]
			public int _TCFA;

			[Browsable(true)]
			public string TCPDO
			{
				get { return _TCPDO.ToString("C0"); }
				set
				{
					if(int.TryParse(value.Replace("$", "").Replace(",", String.Empty), out int val))
					{
						_TCPDO = val;
					}
				}
			}

			[Browsable(true)]
			public string TCIA
			{
				get { return _TCIA.ToString("C0"); }
				set
				{
					if(int.TryParse(value.Replace("$", "").Replace(",", String.Empty), out int val))
					{
						_TCIA = val;
					}
				}
			}

			[Browsable(true)]
			public string TCFA
			{
				get { return _TCFA.ToString("C0"); }
				set
				{
					if(int.TryParse(value.Replace("$", "").Replace(",", String.Empty), out int val))
					{
						_TCFA = val;
					}
				}
			}

		}

		/// <summary>
		/// Ids assigned to grid properties when they are created and matched in the event handlers;
		/// they are negative and unique, and both grids share this set.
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
			Radius = -14,
			FrozenColumns = -15,
			AddWeight = -16,
			EditWeight = -17,
			UseWeightSet = -18,
			WeightSetName = -19,
			AfterRadius = -20
		}

		/// <summary>
		/// Disposes the designer components, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the filter and columns tabs on the left, the results grid with legend
		/// and count on the right, and a right-to-left button row below. It also wires each control
		/// event handled above, with both Run Ranking buttons sharing one handler and FormClosing
		/// hooked to restore the filter.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVATEC.Roadsoft.Crash.IntersectionRankingForm));
			this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
			this._FilterTabPage = new C1.Win.C1Command.C1DockingTabPage();
			this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._CriteriaTextBox = new System.Windows.Forms.TextBox();
			this._AdvancedFilterButton = new System.Windows.Forms.Button();
			this._FilterSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._LabelAdvancedFilter = new System.Windows.Forms.Label();
			this._RunRankingButton = new System.Windows.Forms.Button();
			this._ColumnsTabPage = new C1.Win.C1Command.C1DockingTabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._RunRankingButton2 = new System.Windows.Forms.Button();
			this._ColumnsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._FieldsDataGridView = new System.Windows.Forms.DataGridView();
			this._SelectedCrashesDataGridView = new DALRINOR.WinForms.Controls.SafeDataGridView();
			this.label1 = new System.Windows.Forms.Label();
			this._TrunklineLegLabel = new System.Windows.Forms.Label();
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._ViewCrashesButton = new System.Windows.Forms.Button();
			this._TrendAnalysisButton = new System.Windows.Forms.Button();
			this._ApplySelectionButton = new System.Windows.Forms.Button();
			this._CollisionDiagramButton = new System.Windows.Forms.Button();
			this._ExportFileButton = new System.Windows.Forms.Button();
			this._ReportButton = new System.Windows.Forms.Button();
			this._RecordCountLabel = new System.Windows.Forms.Label();
			this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ForSelectedIntersectionOrEntireGridContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._ForSelectedIntersectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ForEntireGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ExportFileContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._TextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._CSVFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._DBFFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._XMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._KMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._ShapefileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SupportTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
			this.c1DockingTab1.SuspendLayout();
			this._FilterTabPage.SuspendLayout();
			this._FilterTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._FilterSmartPropertyGrid)).BeginInit();
			this._ColumnsTabPage.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ColumnsSmartPropertyGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedCrashesDataGridView)).BeginInit();
			this._FlowLayoutPanel.SuspendLayout();
			this._CheckContextMenuStrip.SuspendLayout();
			this._ForSelectedIntersectionOrEntireGridContextMenuStrip.SuspendLayout();
			this._ExportFileContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SupportTableLayoutPanel
			// 
			this._SupportTableLayoutPanel.ColumnCount = 4;
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._SupportTableLayoutPanel.Controls.Add(this.c1DockingTab1, 0, 0);
			this._SupportTableLayoutPanel.Controls.Add(this._SelectedCrashesDataGridView, 1, 1);
			this._SupportTableLayoutPanel.Controls.Add(this.label1, 1, 0);
			this._SupportTableLayoutPanel.Controls.Add(this._TrunklineLegLabel, 2, 0);
			this._SupportTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 2);
			this._SupportTableLayoutPanel.Controls.Add(this._RecordCountLabel, 3, 0);
			this._SupportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._SupportTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
			this._SupportTableLayoutPanel.RowCount = 3;
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
			this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1207, 762);
			this._SupportTableLayoutPanel.TabIndex = 28;
			// 
			// c1DockingTab1
			// 
			this.c1DockingTab1.Controls.Add(this._FilterTabPage);
			this.c1DockingTab1.Controls.Add(this._ColumnsTabPage);
			this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.c1DockingTab1.Location = new System.Drawing.Point(3, 4);
			this.c1DockingTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.c1DockingTab1.Name = "c1DockingTab1";
			this._SupportTableLayoutPanel.SetRowSpan(this.c1DockingTab1, 2);
			this.c1DockingTab1.SelectedTabBold = true;
			this.c1DockingTab1.Size = new System.Drawing.Size(351, 719);
			this.c1DockingTab1.TabAreaBorder = true;
			this.c1DockingTab1.TabIndex = 36;
			this.c1DockingTab1.TabsSpacing = 5;
			this.c1DockingTab1.TabTextAlignment = System.Drawing.StringAlignment.Near;
			this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.VS2005;
			this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.VS2005;
			// 
			// _FilterTabPage
			// 
			this._FilterTabPage.Controls.Add(this._FilterTableLayoutPanel);
			this._FilterTabPage.Location = new System.Drawing.Point(1, 24);
			this._FilterTabPage.Name = "_FilterTabPage";
			this._FilterTabPage.Size = new System.Drawing.Size(349, 694);
			this._FilterTabPage.TabIndex = 0;
			this._FilterTabPage.Text = "Filter";
			// 
			// _FilterTableLayoutPanel
			// 
			this._FilterTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._FilterTableLayoutPanel.ColumnCount = 2;
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._FilterTableLayoutPanel.Controls.Add(this._CriteriaTextBox, 0, 4);
			this._FilterTableLayoutPanel.Controls.Add(this._AdvancedFilterButton, 0, 3);
			this._FilterTableLayoutPanel.Controls.Add(this._FilterSmartPropertyGrid, 0, 1);
			this._FilterTableLayoutPanel.Controls.Add(this._LabelAdvancedFilter, 0, 2);
			this._FilterTableLayoutPanel.Controls.Add(this._RunRankingButton, 1, 0);
			this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
			this._FilterTableLayoutPanel.RowCount = 5;
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
			this._FilterTableLayoutPanel.Size = new System.Drawing.Size(349, 694);
			this._FilterTableLayoutPanel.TabIndex = 0;
			// 
			// _CriteriaTextBox
			// 
			this._FilterTableLayoutPanel.SetColumnSpan(this._CriteriaTextBox, 2);
			this._CriteriaTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._CriteriaTextBox.Location = new System.Drawing.Point(3, 484);
			this._CriteriaTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._CriteriaTextBox.Multiline = true;
			this._CriteriaTextBox.Name = "_CriteriaTextBox";
			this._CriteriaTextBox.ReadOnly = true;
			this._CriteriaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._CriteriaTextBox.Size = new System.Drawing.Size(343, 206);
			this._CriteriaTextBox.TabIndex = 38;
			// 
			// _AdvancedFilterButton
			// 
			this._AdvancedFilterButton.AutoSize = true;
			this._AdvancedFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AdvancedFilterButton.Location = new System.Drawing.Point(1, 451);
			this._AdvancedFilterButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
			this._AdvancedFilterButton.Name = "_AdvancedFilterButton";
			this._AdvancedFilterButton.Padding = new System.Windows.Forms.Padding(1);
			this._AdvancedFilterButton.Size = new System.Drawing.Size(121, 25);
			this._AdvancedFilterButton.TabIndex = 39;
			this._AdvancedFilterButton.Text = "&Open Filter Builder";
			this._AdvancedFilterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._AdvancedFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AdvancedFilterButton.UseVisualStyleBackColor = true;
			this._AdvancedFilterButton.Click += new System.EventHandler(this._AdvancedFilterButton_Click);
			// 
			// _FilterSmartPropertyGrid
			// 
			this._FilterSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._FilterTableLayoutPanel.SetColumnSpan(this._FilterSmartPropertyGrid, 2);
			this._FilterSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._FilterSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._FilterSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._FilterSmartPropertyGrid.Location = new System.Drawing.Point(3, 37);
			this._FilterSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FilterSmartPropertyGrid.Name = "_FilterSmartPropertyGrid";
			this._FilterSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabOnProperties;
			this._FilterSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._FilterSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._FilterSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._FilterSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._FilterSmartPropertyGrid.Size = new System.Drawing.Size(343, 389);
			this._FilterSmartPropertyGrid.TabIndex = 36;
			this._FilterSmartPropertyGrid.Text = "propertyGrid1";
			this._FilterSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowValidationErrors;
			this._FilterSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._FilterSmartPropertyGrid_PropertyChanged);
			this._FilterSmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._FilterSmartPropertyGrid_HyperLinkPropertyClicked);
			this._FilterSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._FilterSmartPropertyGrid_PropertyEnabled);
			// 
			// _LabelAdvancedFilter
			// 
			this._LabelAdvancedFilter.AutoSize = true;
			this._LabelAdvancedFilter.Location = new System.Drawing.Point(3, 434);
			this._LabelAdvancedFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
			this._LabelAdvancedFilter.Name = "_LabelAdvancedFilter";
			this._LabelAdvancedFilter.Size = new System.Drawing.Size(84, 13);
			this._LabelAdvancedFilter.TabIndex = 40;
			this._LabelAdvancedFilter.Text = "Advanced Filter:";
			// 
			// _RunRankingButton
			// 
			this._RunRankingButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._RunRankingButton.AutoSize = true;
			this._RunRankingButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._RunRankingButton.Location = new System.Drawing.Point(250, 4);
			this._RunRankingButton.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
			this._RunRankingButton.Name = "_RunRankingButton";
			this._RunRankingButton.Padding = new System.Windows.Forms.Padding(1);
			this._RunRankingButton.Size = new System.Drawing.Size(98, 25);
			this._RunRankingButton.TabIndex = 39;
			this._RunRankingButton.Text = "&Run Ranking";
			this._RunRankingButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._RunRankingButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._RunRankingButton.UseVisualStyleBackColor = true;
			this._RunRankingButton.Click += new System.EventHandler(this._RunRankingButton_Click);
			// 
			// _ColumnsTabPage
			// 
			this._ColumnsTabPage.Controls.Add(this.tableLayoutPanel1);
			this._ColumnsTabPage.Location = new System.Drawing.Point(1, 24);
			this._ColumnsTabPage.Name = "_ColumnsTabPage";
			this._ColumnsTabPage.Size = new System.Drawing.Size(349, 694);
			this._ColumnsTabPage.TabIndex = 1;
			this._ColumnsTabPage.Text = "Columns";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._RunRankingButton2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._ColumnsSmartPropertyGrid, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._FieldsDataGridView, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.81818F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 68.18182F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(349, 694);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// _RunRankingButton2
			// 
			this._RunRankingButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._RunRankingButton2.AutoSize = true;
			this._RunRankingButton2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._RunRankingButton2.Location = new System.Drawing.Point(250, 4);
			this._RunRankingButton2.Margin = new System.Windows.Forms.Padding(1, 4, 1, 4);
			this._RunRankingButton2.Name = "_RunRankingButton2";
			this._RunRankingButton2.Padding = new System.Windows.Forms.Padding(1);
			this._RunRankingButton2.Size = new System.Drawing.Size(98, 25);
			this._RunRankingButton2.TabIndex = 40;
			this._RunRankingButton2.Text = "&Run Ranking";
			this._RunRankingButton2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._RunRankingButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._RunRankingButton2.UseVisualStyleBackColor = true;
			this._RunRankingButton2.Click += new System.EventHandler(this._RunRankingButton_Click);
			// 
			// _ColumnsSmartPropertyGrid
			// 
			this._ColumnsSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tableLayoutPanel1.SetColumnSpan(this._ColumnsSmartPropertyGrid, 2);
			this._ColumnsSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._ColumnsSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ColumnsSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._ColumnsSmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._ColumnsSmartPropertyGrid.Location = new System.Drawing.Point(3, 37);
			this._ColumnsSmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._ColumnsSmartPropertyGrid.Name = "_ColumnsSmartPropertyGrid";
			this._ColumnsSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabOnProperties;
			this._ColumnsSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._ColumnsSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._ColumnsSmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._ColumnsSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._ColumnsSmartPropertyGrid.Size = new System.Drawing.Size(343, 202);
			this._ColumnsSmartPropertyGrid.TabIndex = 37;
			this._ColumnsSmartPropertyGrid.Text = "propertyGrid1";
			this._ColumnsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowValidationErrors;
			this._ColumnsSmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._ColumnsSmartPropertyGrid_PropertyChanged);
			this._ColumnsSmartPropertyGrid.PropertyEnabled += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._ColumnsSmartPropertyGrid_PropertyEnabled);
			// 
			// _FieldsDataGridView
			// 
			this._FieldsDataGridView.AllowDrop = true;
			this._FieldsDataGridView.AllowUserToAddRows = false;
			this._FieldsDataGridView.AllowUserToDeleteRows = false;
			this._FieldsDataGridView.AllowUserToResizeRows = false;
			this._FieldsDataGridView.ColumnHeadersHeight = 21;
			this._FieldsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.tableLayoutPanel1.SetColumnSpan(this._FieldsDataGridView, 2);
			this._FieldsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FieldsDataGridView.EnableHeadersVisualStyles = false;
			this._FieldsDataGridView.Location = new System.Drawing.Point(3, 247);
			this._FieldsDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FieldsDataGridView.Name = "_FieldsDataGridView";
			this._FieldsDataGridView.RowHeadersVisible = false;
			this._FieldsDataGridView.RowHeadersWidth = 21;
			this._FieldsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this._FieldsDataGridView.RowTemplate.Height = 21;
			this._FieldsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._FieldsDataGridView.Size = new System.Drawing.Size(343, 443);
			this._FieldsDataGridView.TabIndex = 28;
			this._FieldsDataGridView.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this._FieldsDataGridView_CellValidated);
			this._FieldsDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._FieldsDataGridView_CellValidating);
			this._FieldsDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragDrop);
			this._FieldsDataGridView.DragOver += new System.Windows.Forms.DragEventHandler(this._FieldsDataGridView_DragOver);
			this._FieldsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseClick);
			this._FieldsDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseDown);
			this._FieldsDataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._FieldsDataGridView_MouseMove);
			// 
			// _SelectedCrashesDataGridView
			// 
			this._SelectedCrashesDataGridView.AllowUserToAddRows = false;
			this._SelectedCrashesDataGridView.AllowUserToDeleteRows = false;
			this._SelectedCrashesDataGridView.AllowUserToResizeRows = false;
			this._SelectedCrashesDataGridView.ColumnHeadersHeight = 21;
			this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedCrashesDataGridView, 3);
			this._SelectedCrashesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SelectedCrashesDataGridView.Location = new System.Drawing.Point(360, 30);
			this._SelectedCrashesDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SelectedCrashesDataGridView.MultiSelect = false;
			this._SelectedCrashesDataGridView.Name = "_SelectedCrashesDataGridView";
			this._SelectedCrashesDataGridView.ReadOnly = true;
			this._SelectedCrashesDataGridView.RowHeadersVisible = false;
			this._SelectedCrashesDataGridView.RowHeadersWidth = 21;
			this._SelectedCrashesDataGridView.RowTemplate.Height = 21;
			this._SelectedCrashesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._SelectedCrashesDataGridView.ShowEditingIcon = false;
			this._SelectedCrashesDataGridView.Size = new System.Drawing.Size(844, 693);
			this._SelectedCrashesDataGridView.TabIndex = 26;
			this._SelectedCrashesDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedCrashesDataGridView_DataSourceChanged);
			this._SelectedCrashesDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SelectedCrashesDataGridView_CellDoubleClick);
			this._SelectedCrashesDataGridView.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this._SelectedCrashesDataGridView_RowPrePaint);
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(360, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 32;
			this.label1.Text = "Legend:";
			// 
			// _TrunklineLegLabel
			// 
			this._TrunklineLegLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._TrunklineLegLabel.AutoSize = true;
			this._TrunklineLegLabel.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this._TrunklineLegLabel.Location = new System.Drawing.Point(419, 0);
			this._TrunklineLegLabel.MinimumSize = new System.Drawing.Size(0, 26);
			this._TrunklineLegLabel.Name = "_TrunklineLegLabel";
			this._TrunklineLegLabel.Size = new System.Drawing.Size(125, 26);
			this._TrunklineLegLabel.TabIndex = 31;
			this._TrunklineLegLabel.Text = "Contains a Trunkline Leg";
			this._TrunklineLegLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._FlowLayoutPanel.AutoSize = true;
			this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._SupportTableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 4);
			this._FlowLayoutPanel.Controls.Add(this._CancelButton);
			this._FlowLayoutPanel.Controls.Add(this._ViewCrashesButton);
			this._FlowLayoutPanel.Controls.Add(this._TrendAnalysisButton);
			this._FlowLayoutPanel.Controls.Add(this._ApplySelectionButton);
			this._FlowLayoutPanel.Controls.Add(this._CollisionDiagramButton);
			this._FlowLayoutPanel.Controls.Add(this._ExportFileButton);
			this._FlowLayoutPanel.Controls.Add(this._ReportButton);
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(500, 731);
			this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new System.Drawing.Size(704, 27);
			this._FlowLayoutPanel.TabIndex = 29;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.Location = new System.Drawing.Point(642, 1);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(1);
			this._CancelButton.Size = new System.Drawing.Size(61, 25);
			this._CancelButton.TabIndex = 32;
			this._CancelButton.Text = "&Close";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _ViewCrashesButton
			// 
			this._ViewCrashesButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ViewCrashesButton.AutoSize = true;
			this._ViewCrashesButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ViewCrashesButton.Location = new System.Drawing.Point(541, 1);
			this._ViewCrashesButton.Margin = new System.Windows.Forms.Padding(1);
			this._ViewCrashesButton.Name = "_ViewCrashesButton";
			this._ViewCrashesButton.Padding = new System.Windows.Forms.Padding(1);
			this._ViewCrashesButton.Size = new System.Drawing.Size(99, 25);
			this._ViewCrashesButton.TabIndex = 33;
			this._ViewCrashesButton.Text = "View Crashes";
			this._ViewCrashesButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ViewCrashesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ViewCrashesButton.UseVisualStyleBackColor = true;
			this._ViewCrashesButton.Click += new System.EventHandler(this._ViewCrashesButton_Click);
			// 
			// _TrendAnalysisButton
			// 
			this._TrendAnalysisButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._TrendAnalysisButton.AutoSize = true;
			this._TrendAnalysisButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TrendAnalysisButton.Location = new System.Drawing.Point(435, 1);
			this._TrendAnalysisButton.Margin = new System.Windows.Forms.Padding(1);
			this._TrendAnalysisButton.Name = "_TrendAnalysisButton";
			this._TrendAnalysisButton.Padding = new System.Windows.Forms.Padding(1);
			this._TrendAnalysisButton.Size = new System.Drawing.Size(104, 25);
			this._TrendAnalysisButton.TabIndex = 36;
			this._TrendAnalysisButton.Text = "&Trend Analysis";
			this._TrendAnalysisButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._TrendAnalysisButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._TrendAnalysisButton.UseVisualStyleBackColor = true;
			this._TrendAnalysisButton.Click += new System.EventHandler(this._TrendAnalysisButton_Click);
			// 
			// _ApplySelectionButton
			// 
			this._ApplySelectionButton.AutoSize = true;
			this._ApplySelectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ApplySelectionButton.Location = new System.Drawing.Point(311, 1);
			this._ApplySelectionButton.Margin = new System.Windows.Forms.Padding(1);
			this._ApplySelectionButton.Name = "_ApplySelectionButton";
			this._ApplySelectionButton.Padding = new System.Windows.Forms.Padding(1);
			this._ApplySelectionButton.Size = new System.Drawing.Size(122, 25);
			this._ApplySelectionButton.TabIndex = 37;
			this._ApplySelectionButton.Text = "Apply as Selection";
			this._ApplySelectionButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ApplySelectionButton.UseVisualStyleBackColor = true;
			this._ApplySelectionButton.Click += new System.EventHandler(this._ApplySelectionButton_Click);
			// 
			// _CollisionDiagramButton
			// 
			this._CollisionDiagramButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CollisionDiagramButton.AutoSize = true;
			this._CollisionDiagramButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CollisionDiagramButton.Location = new System.Drawing.Point(194, 1);
			this._CollisionDiagramButton.Margin = new System.Windows.Forms.Padding(1);
			this._CollisionDiagramButton.Name = "_CollisionDiagramButton";
			this._CollisionDiagramButton.Padding = new System.Windows.Forms.Padding(1);
			this._CollisionDiagramButton.Size = new System.Drawing.Size(115, 25);
			this._CollisionDiagramButton.TabIndex = 37;
			this._CollisionDiagramButton.Text = "&Collision Diagram";
			this._CollisionDiagramButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CollisionDiagramButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CollisionDiagramButton.UseVisualStyleBackColor = true;
			this._CollisionDiagramButton.Click += new System.EventHandler(this._CollisionDiagramButton_Click);
			// 
			// _ExportFileButton
			// 
			this._ExportFileButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ExportFileButton.AutoSize = true;
			this._ExportFileButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ExportFileButton.Location = new System.Drawing.Point(94, 1);
			this._ExportFileButton.Margin = new System.Windows.Forms.Padding(1);
			this._ExportFileButton.Name = "_ExportFileButton";
			this._ExportFileButton.Padding = new System.Windows.Forms.Padding(1);
			this._ExportFileButton.Size = new System.Drawing.Size(98, 25);
			this._ExportFileButton.TabIndex = 38;
			this._ExportFileButton.Text = "&Export as File";
			this._ExportFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ExportFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ExportFileButton.UseVisualStyleBackColor = true;
			this._ExportFileButton.Click += new System.EventHandler(this._ExportFileButton_Click);
			// 
			// _ReportButton
			// 
			this._ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ReportButton.AutoSize = true;
			this._ReportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ReportButton.Location = new System.Drawing.Point(1, 1);
			this._ReportButton.Margin = new System.Windows.Forms.Padding(1);
			this._ReportButton.Name = "_ReportButton";
			this._ReportButton.Padding = new System.Windows.Forms.Padding(1);
			this._ReportButton.Size = new System.Drawing.Size(91, 25);
			this._ReportButton.TabIndex = 42;
			this._ReportButton.Text = "&Print Report";
			this._ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ReportButton.UseVisualStyleBackColor = true;
			this._ReportButton.Click += new System.EventHandler(this._ReportButton_Click);
			// 
			// _RecordCountLabel
			// 
			this._RecordCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._RecordCountLabel.AutoSize = true;
			this._RecordCountLabel.Location = new System.Drawing.Point(1087, 6);
			this._RecordCountLabel.Name = "_RecordCountLabel";
			this._RecordCountLabel.Size = new System.Drawing.Size(117, 13);
			this._RecordCountLabel.TabIndex = 30;
			this._RecordCountLabel.Text = "0 Intersections Ranked";
			// 
			// _CheckContextMenuStrip
			// 
			this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
			this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
			this._CheckContextMenuStrip.Size = new System.Drawing.Size(222, 98);
			// 
			// _CheckAllToolStripMenuItem
			// 
			this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
			this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._CheckAllToolStripMenuItem.Text = "Check All";
			this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
			// 
			// _UnCheckAllToolStripMenuItem
			// 
			this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
			this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
			this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
			// 
			// _CheckHighlightedToolStripMenuItem
			// 
			this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
			this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Fields";
			this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
			// 
			// _UnCheckHighlightedSupportsToolStripMenuItem
			// 
			this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
			this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
			this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "UnCheck Highlighted Fields";
			this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSupportsToolStripMenuItem_Click);
			// 
			// _ForSelectedIntersectionOrEntireGridContextMenuStrip
			// 
			this._ForSelectedIntersectionOrEntireGridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ForSelectedIntersectionToolStripMenuItem,
            this._ForEntireGridToolStripMenuItem});
			this._ForSelectedIntersectionOrEntireGridContextMenuStrip.Name = "_CheckContextMenuStrip";
			this._ForSelectedIntersectionOrEntireGridContextMenuStrip.Size = new System.Drawing.Size(204, 48);
			// 
			// _ForSelectedIntersectionToolStripMenuItem
			// 
			this._ForSelectedIntersectionToolStripMenuItem.Name = "_ForSelectedIntersectionToolStripMenuItem";
			this._ForSelectedIntersectionToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this._ForSelectedIntersectionToolStripMenuItem.Text = "For Selected Intersection";
			this._ForSelectedIntersectionToolStripMenuItem.Click += new System.EventHandler(this._ForSelectedIntersectionToolStripMenuItem_Click);
			// 
			// _ForEntireGridToolStripMenuItem
			// 
			this._ForEntireGridToolStripMenuItem.Name = "_ForEntireGridToolStripMenuItem";
			this._ForEntireGridToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
			this._ForEntireGridToolStripMenuItem.Text = "For Entire Grid";
			this._ForEntireGridToolStripMenuItem.Click += new System.EventHandler(this._ForEntireGridToolStripMenuItem_Click);
			// 
			// _ExportFileContextMenuStrip
			// 
			this._ExportFileContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._TextFileToolStripMenuItem,
            this._CSVFileToolStripMenuItem,
            this._DBFFileToolStripMenuItem,
            this._XMLFileToolStripMenuItem,
            this._KMLFileToolStripMenuItem,
            this._ShapefileToolStripMenuItem});
			this._ExportFileContextMenuStrip.Name = "_CheckContextMenuStrip";
			this._ExportFileContextMenuStrip.Size = new System.Drawing.Size(341, 136);
			// 
			// _TextFileToolStripMenuItem
			// 
			this._TextFileToolStripMenuItem.Name = "_TextFileToolStripMenuItem";
			this._TextFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
			this._TextFileToolStripMenuItem.Text = "TXT - Tab-Delimited text file";
			this._TextFileToolStripMenuItem.Click += new System.EventHandler(this._TextFileToolStripMenuItem_Click);
			// 
			// _CSVFileToolStripMenuItem
			// 
			this._CSVFileToolStripMenuItem.Name = "_CSVFileToolStripMenuItem";
			this._CSVFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
			this._CSVFileToolStripMenuItem.Text = "CSV - Comma-Separated Values file";
			this._CSVFileToolStripMenuItem.Click += new System.EventHandler(this._CSVFileToolStripMenuItem_Click);
			// 
			// _DBFFileToolStripMenuItem
			// 
			this._DBFFileToolStripMenuItem.Name = "_DBFFileToolStripMenuItem";
			this._DBFFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
			this._DBFFileToolStripMenuItem.Text = "DBF - Database file";
			this._DBFFileToolStripMenuItem.Click += new System.EventHandler(this._DBFFileToolStripMenuItem_Click);
			// 
			// _XMLFileToolStripMenuItem
			// 
			this._XMLFileToolStripMenuItem.Name = "_XMLFileToolStripMenuItem";
			this._XMLFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
			this._XMLFileToolStripMenuItem.Text = "XML - Extensible Markup Language file";
			this._XMLFileToolStripMenuItem.Click += new System.EventHandler(this._XMLFileToolStripMenuItem_Click);
			// 
			// _KMLFileToolStripMenuItem
			// 
			this._KMLFileToolStripMenuItem.Name = "_KMLFileToolStripMenuItem";
			this._KMLFileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
			this._KMLFileToolStripMenuItem.Text = "KML - Google Earth Keyhole Markup Language file";
			this._KMLFileToolStripMenuItem.Click += new System.EventHandler(this._KMLFileToolStripMenuItem_Click);
			// 
			// _ShapefileToolStripMenuItem
			// 
			this._ShapefileToolStripMenuItem.Name = "_ShapefileToolStripMenuItem";
			this._ShapefileToolStripMenuItem.Size = new System.Drawing.Size(340, 22);
			this._ShapefileToolStripMenuItem.Text = "Shapefile - ESRI Shapefile";
			this._ShapefileToolStripMenuItem.Click += new System.EventHandler(this._ShapefileToolStripMenuItem_Click);
			// 
			// IntersectionRankingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1207, 762);
			this.Controls.Add(this._SupportTableLayoutPanel);
			this.Icon = global::VELVATEC.Roadsoft.Crash.Properties.Resources.Crash_32x32_icon;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MinimizeBox = false;
			this.Name = "IntersectionRankingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Crash Intersection Ranking";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
			this._SupportTableLayoutPanel.ResumeLayout(false);
			this._SupportTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
			this.c1DockingTab1.ResumeLayout(false);
			this._FilterTabPage.ResumeLayout(false);
			this._FilterTableLayoutPanel.ResumeLayout(false);
			this._FilterTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._FilterSmartPropertyGrid)).EndInit();
			this._ColumnsTabPage.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._ColumnsSmartPropertyGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._FieldsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._SelectedCrashesDataGridView)).EndInit();
			this._FlowLayoutPanel.ResumeLayout(false);
			this._FlowLayoutPanel.PerformLayout();
			this._CheckContextMenuStrip.ResumeLayout(false);
			this._ForSelectedIntersectionOrEntireGridContextMenuStrip.ResumeLayout(false);
			this._ExportFileContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
