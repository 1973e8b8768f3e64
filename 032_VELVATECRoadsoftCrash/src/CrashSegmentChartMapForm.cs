/*
 * Draws crash counts for each framework road segment as pie charts on a map and lets the user open
 * the crash list behind any segment. When the form is shown it clones the visible layers of the
 * module's current view into its own viewer, loads the framework segment layer, snapshots the
 * filter builder's criteria and fills the property grid with dates, chart sizing and up to eight
 * chart values with colors. Apply, or accepting the filter builder, calls CreateCharts, which
 * combines BuildSelectStatement and BuildWhereClause into one grouped query and joins its rows to
 * the segment layer for rendering. Once a chart has run, a left click on a segment in Select mode
 * calls PopulateCrashDataTable, which reuses the where clause and the _InStatement left by the
 * last BuildSelectStatement. On closing, the filter builder gets back its snapshot if its criteria
 * text changed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using WeifenLuo.WinFormsUI.Docking;
using VisualHint.SmartPropertyGrid;
using System.Drawing;
using VELVATEC.Roadsoft.Core;
using System.Linq;
using System.Data;
using VELVATEC.Roadsoft.Core.Filter;
using System.ComponentModel;
using System.Globalization;
using VELVATEC.Common;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Core.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using C1.Win.C1SuperTooltip;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using DALRINOR.Roadsoft.Shared.PCL;

#endregion // Using Directives

namespace VELVATEC.Roadsoft.Crash
{
	/// <summary>
	/// Summary description for CrashSegmentChartMapForm.
	/// </summary>
	public class CrashSegmentChartMapForm : RSLDCBaseForm
	{
		#region Declarations...

		#region PropertyGrid Enumerations

		//-----------------------------------
		// Property Grid property IDs...

		private enum PropertyIDs
		{
			/// <summary>
			/// Grid ids for the map input rows, kept in -31 to -42 so they never collide with the
			/// chart-value rows LoadChartValues creates (-1 to -8 for values, -11 to -18 for their
			/// colors, -19 for all other values) or with the subcategories, which use id 0.
			/// </summary>
			StartDate = -31,
			EndDate = -32,
			Zones = -33,
			MinCrashes = -34,
			ChartType = -35,
			AvailableFields = -36,
			AnimalCrashes = -37,
			ChartValues = -38,
			MapInput = -39,
			StartSize = -40,
			EndSize = -41,
			LabelFontSize = -42
		};

		/// <summary>
		/// The member names are used verbatim as CRASH column names: BuildSelectStatement takes
		/// Enum.GetName of the selected member and writes it as c.&lt;name&gt; in the SQL, so
		/// renaming a member changes the query. The description text is what the grid shows and
		/// what LoadChartValues puts in _ChartFieldLabel.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter<AvailableFields>))]
		private enum AvailableFields
		{
			[System.ComponentModel.DescriptionAttribute("Greatest Injury Severity")] GretInjSev = 1,
			[System.ComponentModel.DescriptionAttribute("Crash Type")] CrashType = 2
		};

		/// <summary>
		/// CreateCharts casts this directly to DRAROVEL_ChartStyle, so the numeric value of each
		/// member is what the layer receives; only Pie is ever chosen.
		/// </summary>
		private enum ChartType
		{
			Pie,
			Bar
		};

		/// <summary>
		/// Names the ids LoadChartValues computes: Value n gets -n and its color child -(n+10), so
		/// (ii + 1) * -1 and (ii + 11) * -1 in the loops land on these members; -19 is written as a
		/// literal wherever the Other row is used.
		/// </summary>
		private enum FieldIDs
		{
			Field0Name = -1,
			Field1Name = -2,
			Field2Name = -3,
			Field3Name = -4,
			Field4Name = -5,
			Field5Name = -6,
			Field6Name = -7,
			Field7Name = -8,
			Field0Color = -11,
			Field1Color = -12,
			Field2Color = -13,
			Field3Color = -14,
			Field4Color = -15,
			Field5Color = -16,
			Field6Color = -17,
			Field7Color = -18,
			FieldOtherColor = -19
		};

		#endregion //PropertyGrid Enumerations

		/// <summary>
		/// Set only when the module has no data; the constructor then returns before it stores the
		/// manager, settings and report engine, so the rest of the form has nothing to work with.
		/// </summary>
		private bool _NotLoaded;

		/// <summary>
		/// Read from the crash layer of the module's current view each time it is evaluated; the
		/// grid shows it as read-only text.
		/// </summary>
		private bool AnimalCrashesIncluded { get { return (_CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash] as CrashMapLayer).AnimalCrashesVisible; } }

		public bool NotLoaded { get { return _NotLoaded; }}

		/// <summary>
		/// Clones of the current view's visible layers, each added to this form's viewer in
		/// Form_Shown.
		/// </summary>
		private MapLayerBindingList<MapLayer>	_VisibleMapLayers;
		/// <summary>
		/// Framework segment layer: CreateCharts joins the query result to it and renders charts on
		/// it, and _Viewer_MouseDown hit-tests it to find the clicked segment.
		/// </summary>
		private RSMapLayer _FWSegLayer;
		private CrashModuleManager _CrashModuleManager;
        private DataTable _CrashDataTable;
        private CrashModuleSettings _UserSettings;

		/// <summary>
		/// Snapshot of the filter builder taken in Form_Shown, or adopted later in
		/// _AdvancedFilterButton_Click; FormClosing restores the list when the builder's criteria
		/// text no longer matches _OriginalCriteriaString.
		/// </summary>
		private BindingList<FilterCriteria>	_OriginalFilterBuilderList;
		private short _OriginalFilterID;
		private string _OriginalCriteriaString;
		/// <summary>
		/// Display text for the date criteria, rebuilt by BuildWhereClause and shown above the
		/// advanced filter text.
		/// </summary>
		private string _QuickFilterCriteriaString;

		private CrashReportEngine _ReportEngine;
		private ScratchMapLayer _MapLayer;
		private ScratchMapLayer _3DLayer;
		/// <summary>
		/// Viewer mode in force before a middle-button drag began; _Viewer_MouseUp puts it back.
		/// </summary>
		DRAROVEL_ViewerMode _PrevMode;
		/// <summary>
		/// Written by BuildSelectStatement from the state of the All Other Values row; when true,
		/// totals count every crash rather than only the chosen values.
		/// </summary>
		private bool _OtherisChecked;
		/// <summary>
		/// Extra AND condition limiting crashes to the chosen values, written by
		/// BuildSelectStatement and appended by PopulateCrashDataTable so the crash list matches
		/// the totals charted; it is empty when All Other Values is counted.
		/// </summary>
		string _InStatement;
        /// <summary>
        /// False until CreateCharts has joined data and set up rendering; _Viewer_MouseDown ignores
        /// segment clicks until then.
        /// </summary>
        bool _ChartRan;

		#region Designer Controls

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.Label _ChartFieldLabel;
		private System.Windows.Forms.TableLayoutPanel _FilterTableLayoutPanel;
		private System.Windows.Forms.Button _ApplyButton;
		private System.Windows.Forms.GroupBox _AdvancedFilterBox;
		private System.Windows.Forms.Button _AdvancedFilterButton;
		private System.Windows.Forms.TextBox _CriteriaTextBox;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
		private System.Windows.Forms.ToolStrip _MapToolStrip;
		private System.Windows.Forms.ToolStripButton _SelectButton;
		private System.Windows.Forms.ToolStripButton _PanButton;
		private System.Windows.Forms.ToolStripButton _ZoomButton;
		private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
		private System.Windows.Forms.ToolStripButton _ZoomOutButton;
		private System.Windows.Forms.ToolStripButton _ZoomToFullExtentButton;
		private LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
		private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Button _ReportButton;
		private System.Windows.Forms.ContextMenuStrip _PrintDiagramContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _PrintAllLegsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _PrintCurrentViewToolStripMenuItem;
		private DALRINOR.WinForms.Controls.ClonableToolStripMenuItem clonableToolStripMenuItem1;
		private System.Windows.Forms.Timer _ResponsiveUITimer;

		#endregion // Designer Controls

		#endregion // Declarations...

		#region Constructors and Destructors

		internal CrashSegmentChartMapForm(CrashModuleManager crashModuleManager, CrashModuleSettings settings) : base()
		{
			InitializeComponent();

			//
			// Setup the ToolStrip buttons...
			//

			_CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			_ReportButton.Image = VELVATEC.Roadsoft.Crash.Properties.Resources.report;

			_ApplyButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			_AdvancedFilterButton.Image = VELVATEC.Roadsoft.Crash.Properties.Resources.application_form_add;

			// map ToolStrip
			this._SelectButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cursor;
			this._PanButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.pan_big;
			this._ZoomButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_fit_big;
			this._ZoomOutButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_out_big;
			this._ZoomToFullExtentButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.Zoom_to_Full_Extent_Big;

			//set chart window size
			int height = Screen.GetWorkingArea(this).Height;
			// The form takes 90% of the screen's working area in each direction, e.g. a
			// 1040-pixel-tall working area gives a 936-pixel-tall form.
			this.Height = Convert.ToInt32(height*.9);

			int width = Screen.GetWorkingArea(this).Width;
			this.Width = Convert.ToInt32(width*.9);

			_SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

			// With no data the user is told, _NotLoaded is set and the method returns before any
			// manager state is stored.
			if (crashModuleManager.HasData == false)
			{
				MessageBox.Show(crashModuleManager.NoDataMessage,
							"No Data for Reporting",
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
				_NotLoaded = true;
				return;
			}

			// Wheel events that reach the form are forwarded to the same zoom logic as the
			// viewer's own wheel handler.
			this.MouseWheel += new MouseEventHandler(CrashMapRenderingForm_MouseWheel);
			//
			// Initialize the stuff
			//

			_CrashModuleManager = crashModuleManager;
			_UserSettings = settings;
			_ReportEngine = (CrashReportEngine)_CrashModuleManager.ReportEngine;

		}

		#endregion // Constructors and Constructors

		#region Filter Methods

		private void _AdvancedFilterButton_Click(object sender, EventArgs e)
		{
			try
			{
				short originalid = 0;
				BindingList<FilterCriteria> originalList = new BindingList<FilterCriteria>();
				string originalCriteriaString = null;

                // Opens the filter builder on the module's crash layer; unless it is cancelled,
                // the criteria text box is refreshed and the charts are rebuilt with the new
                // criteria.
                if (FilterBuilderForm.GetUnsavedFilterBuilder((Core.RSMapLayer)_CrashModuleManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash], (IWin32Window)this, out originalid, out originalList, out originalCriteriaString) != DialogResult.Cancel)
                {
                    this._CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:\r\n\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;
                    CreateCharts();
                }

                // When the builder reports a saved filter id that differs from the current
                // snapshot, that filter becomes the new snapshot, so closing the form restores it
                // instead of the state the form opened with.
                if (originalid > 0 && originalid != _OriginalFilterID)
				{
					_OriginalFilterID = originalid;
					_OriginalFilterBuilderList = originalList;
					_OriginalCriteriaString = originalCriteriaString;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		#endregion //Filter Methods

		#region User Interface Events

		private void _ApplyButton_Click(object sender, System.EventArgs e)
		{
            // The blink timer is stopped before the charts are rebuilt and the color reset, so no
            // later tick can flip the button back to blue.
            _ResponsiveUITimer.Enabled = false;
			CreateCharts();
			_ApplyButton.BackColor = SystemColors.Menu;
		}

		private void _CancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void CrashMapRenderingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			//malicious user could make edits and then close the form without resetting the editor
			if (_CrashModuleManager.FilterBuilder.CriteriaString != _OriginalCriteriaString)
			{
				_CrashModuleManager.FilterBuilder.ReplaceCriteriaList(_OriginalFilterBuilderList);
			}
		}

		private void DirtyEditorBlink_Tick(object sender, EventArgs e)
		{
			// Flash the apply button with configuration not applied
			if (this._ApplyButton.BackColor == SystemColors.Menu)
			{
				this._ApplyButton.UseVisualStyleBackColor = false;
				this._ApplyButton.BackColor = Color.DodgerBlue;
			}
			else
			{
				this._ApplyButton.BackColor = SystemColors.Menu;
				this._ApplyButton.UseVisualStyleBackColor = true;
			}
		}

		private void Form_Shown(object sender, EventArgs e)
		{
			this.CenterToParent();

			// The loading work runs inside a progress dialog but is sent back to the UI thread
			// because it creates layers and updates controls.
			using (LongProcessRunnerForm runner = new LongProcessRunnerForm(delegate()
			{
				//load existing data
				this.DoOnUIThread(delegate()
				{
					// The viewer takes the main viewer's coordinate system before any layers are
					// added, so the clones and the copied extent share one system.
					_Viewer.SetCSByWKT(_CrashModuleManager.ViewManager.Viewer.CS.FullWKT);

                    _VisibleMapLayers = new MapLayerBindingList<MapLayer>();

                    // Layers are walked in reverse order; each visible layer that is not an
                    // intersection layer is cloned and added, and the segment layer is added after
                    // them by SetupFWSegLayer.
                    foreach (RSMapLayer layer in _CrashModuleManager.ViewManager.CurrentView.MapLayers.Reverse())
                    {
                        if (layer.Visible && layer.RSLayerType != RoadsoftLayerType.Intersection)
                        {
                            RSMapLayer clone = (RSMapLayer)layer.Clone();

                            clone.AddLayerToViewer(_Viewer);
                            _VisibleMapLayers.Add(clone);
                        }
                    }
 
					SetupFWSegLayer();
                    _ResponsiveUITimer.Enabled = false;
                    _QuickFilterCriteriaString = "\r\n{None}";
                    this._CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:\r\n\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;

                    //get a copy of the filter in case the user changes it but does not apply the change
                    _OriginalFilterBuilderList = new BindingList<FilterCriteria>();
                    // Each criterion is cloned so later edits to the builder's list do not alter
                    // the snapshot used to restore it.
                    foreach (FilterCriteria Cr in _CrashModuleManager.FilterBuilder.CriteriaList)
                        _OriginalFilterBuilderList.Add(Cr.Clone());

                    _OriginalFilterID = _CrashModuleManager.FilterBuilder.ID;
                    _OriginalCriteriaString = _CrashModuleManager.FilterBuilder.CriteriaString;

                    // Needs _UserSettings for the date rows and the segment layer already in
                    // place; it also builds the chart value rows for the default field.
                    PopulateSmartPropGrid();

					_ChartRan = false;

					_Viewer.Mode = DRAROVEL_ViewerMode.Select;
					SetMapModeToolbarButtons();
					// The visible extent is copied last, after every layer is in the viewer.
					_Viewer.VisibleExtent = _CrashModuleManager.ViewManager.CurrentView.Viewer.VisibleExtent;
				}, true);

			}, "Loading Crash Segment Info..."))
			{
				this.Cursor = Cursors.WaitCursor;
				runner.ShowDialog(this);
				this.Cursor = Cursors.Default;
			}
		}

		#region Map Events

		private void MapToolBar_Button_Click(object sender, EventArgs e)
		{
			try
			{
				// The sender decides the action; the three mode buttons also resync the toolbar
				// check marks, while the two zoom buttons act at once and leave the mode
				// unchanged.
				if (sender == _SelectButton)
				{
					_Viewer.Mode = DRAROVEL_ViewerMode.Select;
					SetMapModeToolbarButtons();
				}
				else if (sender == _PanButton)
				{
					_Viewer.Mode = DRAROVEL_ViewerMode.Drag;
					SetMapModeToolbarButtons();
				}
				else if (sender == _ZoomButton)
				{
					_Viewer.Mode = DRAROVEL_ViewerMode.Zoom;
					SetMapModeToolbarButtons();
				}
				else if (sender == _ZoomOutButton)
				{
					ZoomOut();
				}
				else if (sender == _ZoomToFullExtentButton)
				{
					ZoomtoFullExtent();
				}
				else
				{
					throw new NotImplementedException("Unknown map-mode button has been pressed.");
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		#endregion // Map Events

		#region Smart Grid Events

		//if user types or changes a value on the grid.
        private void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
			// Any edit arms the blink timer so Apply flashes until pressed; only the row tagged
			// ChartField also rebuilds the chart value rows, because a new field means a new
			// lookup list.
			_ResponsiveUITimer.Enabled = true;
            try
			{
				if (e.PropertyEnum.Property.Tag == null)
					return;

				if (e.PropertyEnum.Property.Tag.ToString() == "ChartField")
					LoadChartValues();
            }
            catch (Exception Ex)
            {
                Ex.DisplayException(this);
            }
        }

		//if user checks or unchecks a BUD on the grid.
		private void _SmartPropertyGrid_PropertyEnabled(object sender, VisualHint.SmartPropertyGrid.PropertyEnabledEventArgs e)
        {
            // Expands the row when it becomes enabled and collapses it when disabled, so a value's
            // color child is only shown while that value is in use, then marks the editor dirty.
            PropertyEnumerator PropEnum = _SmartPropertyGrid.FindProperty(e.PropertyEnum.Property.Id);

			_SmartPropertyGrid.ExpandProperty(PropEnum, e.PropertyEnum.Property.Enabled);

			_ResponsiveUITimer.Enabled = true;
        }

		private void _Viewer_MouseDown(object sender, MouseEventArgs e)
		{
			// A middle-button press switches to drag mode with the middle button as the mode
			// button; _Viewer_MouseUp restores the saved mode and the left button.
			if (e.Button == MouseButtons.Middle)
			{
				_PrevMode = _Viewer.Mode;
				_Viewer.Mode = DRAROVEL_ViewerMode.Drag;
				_Viewer.ModeMouseButton = MouseButtons.Middle;

				_Viewer.Update();
			}
			if(e.Button != MouseButtons.Left)
				return;
			if(_Viewer.Mode != DRAROVEL_ViewerMode.Select)
				return;
			// Segment clicks are only handled with the left button, in Select mode and after a
			// chart has run.
			if (!_ChartRan)
				return;
			try
			{
				DRAROVEL_Point ptg = _Viewer.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
				// The search radius is five units divided by the current zoom, e.g. at Zoom 2
				// shapes within 2.5 map units of the click are matched.
				double dist = 5 / _Viewer.Zoom;
				double mindist = 0;
				int partindex = -1;
				DRAROVEL_Point snap = new DRAROVEL_Point(Double.NaN, Double.NaN);
				DRAROVEL_Shape shp = ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).LocateEx(ptg, dist, -1, ref mindist, ref partindex, ref snap);
				if(shp == null) return;
				// The shape's ID field is the segment id that the chart query grouped on as fw.ID.
				int labelID = Convert.ToInt32(shp.GetField("ID"));
				PopulateCrashDataTable(labelID);
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}

		}

		private void _Viewer_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if(e.Button == MouseButtons.Middle)
				{
					_Viewer.Mode = _PrevMode;
					_Viewer.ModeMouseButton = MouseButtons.Left;
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		#endregion // Smart Grid Events

		//Mouse wheel zoom form level
		private void CrashMapRenderingForm_MouseWheel(object sender, MouseEventArgs e)
		{
			// Nothing happens while the viewer holds no layers; otherwise the event is handled
			// exactly as a wheel over the map.
			if (_Viewer.IsEmpty)
				return;

			_Viewer_MouseWheel(sender, e);
		} //end CrashMapRenderingForm_MouseWheel

		//Mouse wheel zoom map event
		private void _Viewer_MouseWheel(object sender, MouseEventArgs e)
		{
			if (_Viewer.IsEmpty)
				return;

			try
			{
				//use same zooms as are the default for TatukViewer
				double value = (e.Delta < 0) ? 0.5 : 2.0;

				// For example, Zoom 4 becomes 2 on a downward scroll and 8 on an upward one.
				_Viewer.Zoom = _Viewer.Zoom * value;
			}
			catch (Exception ex)
			{
				ex.DisplayException();
			}
		} //End _Viewer_MouseWheel

		#endregion //User Interface Events

		#region Private Methods

		/// <summary>
        /// Build the Where clause based on the grid control and the Filter BUILDER
        /// (not to be confused with Quick Filter)
		/// </summary>
		private string BuildWhereClause()
		{
			string queryCriteria = "";
			_QuickFilterCriteriaString = "";

			// The chosen start and end dates are written back into _UserSettings, so the dates
			// persist in the settings object as well as feeding the SQL.
			PropertyEnumerator PropEnum = _SmartPropertyGrid.FindProperty((int)PropertyIDs.StartDate);
			_UserSettings.StartDate = (DateTime)PropEnum.Property.Value.GetValue();
			// Dates are formatted with the invariant culture in an ISO-style pattern so SQL Server
			// reads them the same way whatever the user's locale; the result has the shape " WHERE
			// C.CrashDate >= '...'  AND c.CrashDate <= '...' ".
			queryCriteria = queryCriteria + " WHERE C.CrashDate >= '" + _UserSettings.StartDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "' ";
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\nStart Date >= " + _UserSettings.StartDate.ToShortDateString();

            PropEnum = _SmartPropertyGrid.FindProperty((int)PropertyIDs.EndDate);
            _UserSettings.EndDate = (DateTime)PropEnum.Property.Value.GetValue();
            queryCriteria = queryCriteria + " AND c.CrashDate <= '" + _UserSettings.EndDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "' ";
			_QuickFilterCriteriaString = _QuickFilterCriteriaString + "\r\nEnd Date <= " + _UserSettings.EndDate.ToShortDateString();

			if ((_QuickFilterCriteriaString == String.Empty))
				_QuickFilterCriteriaString = "\r\n{None}";

			// The criteria box is refreshed on every call, including the clicks that only open a
			// crash list.
			this._CriteriaTextBox.Text = "Filter:\r\n" + _QuickFilterCriteriaString + "\r\n\r\n\r\nAdvanced Filter:\r\n\r\n" + _CrashModuleManager.FilterBuilder.CriteriaString;

			return queryCriteria;
		} //End BuildWhereClause


		private void SetMapModeToolbarButtons()
		{
			// Exactly one of the three mode buttons is checked when the viewer is in Select, Drag
			// or Zoom mode; in any other mode none is.
			_SelectButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Select;
			_PanButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
			_ZoomButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
		}

		private void ZoomOut()
		{
			if (_Viewer.IsEmpty)
				return;

			Cursor Save = this.Cursor;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Halving the zoom, e.g. from 8 to 4, while the finally block puts back the cursor
				// that was in use before.
				_Viewer.Zoom = _Viewer.Zoom / 2;
			}
			finally
			{
				this.Cursor = Save;
			}
		}

		private void ZoomtoFullExtent()
		{
			if (_Viewer.IsEmpty)
				return;

            System.Windows.Forms.Cursor Save = this.Cursor;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The cursor saved before the wait cursor is restored in finally even if
                // FullExtent throws.
                this._Viewer.FullExtent();
            }
            finally
            {
                this.Cursor = Save;
            }
		}

		private void PopulateSmartPropGrid()
		{
			// Rebuilds the grid from scratch: date and animal rows under Crash Dates, sizing and
			// field rows under Map Settings, then the chart value rows.
			_SmartPropertyGrid.Clear();

			// Add map input category...

            PropertyEnumerator RootCategory = _SmartPropertyGrid.AppendRootCategory((int)PropertyIDs.MapInput, "Map Input");

            PropertyEnumerator SubCategory = _SmartPropertyGrid.AppendSubCategory(RootCategory, 0, "Crash Dates");

			//Show the start date and end date values for display only
			PropertyEnumerator PropItem = _SmartPropertyGrid.AppendProperty(SubCategory, (int)PropertyIDs.StartDate, "Start Date", _UserSettings, "StartDate", "");
            PropItem = _SmartPropertyGrid.AppendProperty(SubCategory, (int)PropertyIDs.EndDate, "End Date", _UserSettings, "EndDate", "");
			PropItem = _SmartPropertyGrid.AppendManagedProperty(SubCategory, (int)PropertyIDs.AnimalCrashes, "Animal Crashes", typeof(string), AnimalCrashesIncluded ? "Included" : "Excluded", "");
			_SmartPropertyGrid.EnableProperty(PropItem, false);

			SubCategory = _SmartPropertyGrid.AppendSubCategory(RootCategory, 0, "Map Settings");

			// Input (int) Item...

			PropItem = _SmartPropertyGrid.AppendManagedProperty(SubCategory, (int)PropertyIDs.MinCrashes, "Minimum # of Crashes", typeof(int), 1, "");
			// Validator ranges: at least 1 crash per segment, start size 1 to 100 and end size 101
			// to 5000, so the start size is always below the end size, and font sizes 1 to 30.
			PropItem.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 99999);

            PropItem = _SmartPropertyGrid.AppendManagedProperty(SubCategory, (int)PropertyIDs.StartSize, "Chart Start Size", typeof(int), 25, "");
            PropItem.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 100);

            PropItem = _SmartPropertyGrid.AppendManagedProperty(SubCategory, (int)PropertyIDs.EndSize, "Chart End Size", typeof(int), 800, "");
            PropItem.Property.Value.Validator = new PropertyValidatorMinMaxEx(101, 5000);

			PropItem = _SmartPropertyGrid.AppendManagedProperty(SubCategory, (int)PropertyIDs.LabelFontSize, "Label Font Size", typeof(int), 9, "");
			PropItem.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 30);

			PropItem = _SmartPropertyGrid.AppendManagedProperty(SubCategory, (int)PropertyIDs.AvailableFields, "Chart Field", typeof(AvailableFields), AvailableFields.GretInjSev, "");
			// The tag lets _SmartPropertyGrid_PropertyChanged recognize this row and rebuild the
			// chart value rows.
			PropItem.Property.Tag = "ChartField";

            // append Customizable Values
			LoadChartValues();

			_SmartPropertyGrid.AdjustLabelColumn();
            this._SmartPropertyGrid.Refresh();

			// The tick handler is attached on every call; Form_Shown is the only caller.
			_ResponsiveUITimer.Tick += new EventHandler(DirtyEditorBlink_Tick);
			_ResponsiveUITimer.Enabled = false;

		} // End PopulateSmartPropGrid()

		private void LoadChartValues()
		{
			try
			{
				PropertyEnumerator RootCategory = _SmartPropertyGrid.FindProperty((int)PropertyIDs.MapInput);
				PropertyEnumerator PropItem;
				PropertyEnumerator ColorItem;
				// Any existing Chart Values subcategory is deleted first, so switching fields
				// replaces the rows instead of adding a second set.
				PropertyEnumerator OtherRow = _SmartPropertyGrid.FindProperty((int)PropertyIDs.ChartValues);
				if (OtherRow.Property != null)
					_SmartPropertyGrid.DeleteProperty(OtherRow);

				List<LookupValue> LookupList = new List<LookupValue>();
				AvailableFields Field = (AvailableFields)_SmartPropertyGrid.FindProperty((int)PropertyIDs.AvailableFields).Property.Value.GetValue();
				LookupList = GetValuesList(Field);

				_ChartFieldLabel.Text = VELVATEC.Roadsoft.Shared.SharedUtils.GetDescription(Field);

				// Default colors by row position; the loop never indexes past eight, which matches
				// this array's length.
				Color[] dd = new Color[] { Color.Red, Color.Yellow, Color.HotPink, Color.Green, Color.Blue, Color.Aqua, Color.Chartreuse, Color.WhiteSmoke };
				bool GrayChkBox = true;

				OtherRow = _SmartPropertyGrid.AppendSubCategory(RootCategory, (int)PropertyIDs.ChartValues, "Chart Values (Chart is limited to 8)");
				// The loop stops one short of the list's end, so the last lookup entry never gets
				// a row of its own, and rows past the eighth are skipped: 10 lookup values give 8
				// rows, 5 give 4.
				for (int ii = 0; ii < LookupList.Count-1; ii++)
				{
					if (ii >= 8)
						continue;

					// Each row's dropdown offers the whole lookup list, so any row can be switched
					// to any value, including one already picked by another row, which then yields
					// the same Field<ID> column twice.
					PropItem = _SmartPropertyGrid.AppendManagedProperty(OtherRow, (ii + 1) * -1, "Value " + (ii+1).ToString(), typeof(LookupValue), LookupList[ii], "", new Attribute[]{
						new PropertyValueDisplayedAsAttribute(false, LookupList.ToArray())});

					// Rows after the first are flagged with SetManuallyDisabled;
					// BuildSelectStatement reads that state back through
					// GetManuallyDisabledVariable to decide whether the value is counted, while
					// Value 1 is always counted.
					if (ii > 0)
						_SmartPropertyGrid.SetManuallyDisabled(PropItem, true);

					_SmartPropertyGrid.EnableProperty(PropItem, true);

					ColorItem = _SmartPropertyGrid.AppendManagedProperty(PropItem, (ii + 11) * -1, "Color", typeof(Color), dd[ii], "");
					_SmartPropertyGrid.ExpandProperty(PropItem, true);
					
					// Alternating light gray banding, flipped per row; the All Other Values row
					// below continues the same pattern.
					if (GrayChkBox == true)
					{
						PropItem.Property.BackColor = Color.LightGray;
						ColorItem.Property.BackColor = Color.LightGray;

						PropItem.Property.Value.BackColor = Color.LightGray;
						ColorItem.Property.Value.BackColor = Color.LightGray;

                        GrayChkBox = false;
					}
					else
					{
						PropItem.Property.BackColor = this._SmartPropertyGrid.BackColor;
						ColorItem.Property.BackColor = this._SmartPropertyGrid.BackColor;

						PropItem.Property.Value.BackColor = this._SmartPropertyGrid.BackColor;
						ColorItem.Property.Value.BackColor = this._SmartPropertyGrid.BackColor;

                        GrayChkBox = true;
					}
				}

				// The All Other Values row, id -19, holds the color for crashes matching none of
				// the chosen values and can be toggled like the rows above it.
				PropItem = _SmartPropertyGrid.AppendManagedProperty(OtherRow, -19, "All Other Values", typeof(Color), System.Drawing.Color.Gray, "");
				_SmartPropertyGrid.SetManuallyDisabled(PropItem, true);
				_SmartPropertyGrid.EnableProperty(PropItem, true);
				if (GrayChkBox == true)
				{
					PropItem.Property.BackColor = Color.LightGray;
					PropItem.Property.Value.BackColor = Color.LightGray;
				}
				else
				{
					PropItem.Property.BackColor = this._SmartPropertyGrid.BackColor;
					PropItem.Property.Value.BackColor = this._SmartPropertyGrid.BackColor;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private List<LookupValue> GetValuesList(AvailableFields availableFields)
		{
			List<LookupValue> LookupList = new List<LookupValue>();
			
			try
			{
				// Each lookup entry becomes a LookupValue of its ID and description in enumeration
				// order; an unmatched field leaves the list empty, and an exception is displayed
				// and whatever was collected so far is returned.
				switch (availableFields)
				{
					case AvailableFields.GretInjSev:
						GreatInjurySeverityLookup injurylookup = new GreatInjurySeverityLookup();
						foreach (GreatInjurySeverityLookupValue lookupval in injurylookup)
						{
							LookupValue newLookupValue = new LookupValue(lookupval.ID, lookupval.Description);
							LookupList.Add(newLookupValue);
						}
						break;
					case AvailableFields.CrashType:
						CrashTypeLookup typelookup = new CrashTypeLookup();
						foreach (CrashTypeLookupValue lookupval in typelookup)
						{
							LookupValue newLookupValue = new LookupValue(lookupval.ID, lookupval.Description);
							LookupList.Add(newLookupValue);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
			return LookupList;
		}

		private void ViewCrashes(DataTable dataTable, string formCaption)
		{
			try
			{
				CrashDataInterfaceForm crashForm = new CrashDataInterfaceForm(_CrashModuleManager, _UserSettings, dataTable, formCaption);
				crashForm.StartPosition = FormStartPosition.Manual;
				// Centers the crash list over this form, e.g. a 1000-wide form at x 100 and a
				// 600-wide list give x = 100 + 400 / 2 = 300.
				crashForm.Location = new Point(this.Location.X + (this.Width - crashForm.Width) / 2, this.Location.Y + (this.Height - crashForm.Height) / 2);
				crashForm.Show(this);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void CreateCharts()
		{
			try
			{
				// Populate local stuff for creating charts
				
				double zoneMin = 0.0;
                // Replaced by the largest TotalCrashes in the result before it is passed to the
                // renderer.
                double zoneMax = 200.0;

				int minimumTotalCrashes = (int)_SmartPropertyGrid.FindProperty((int)PropertyIDs.MinCrashes).Property.Value.GetValue();
				int zones = 5;
				// Both chart sizes reach the layer negated, e.g. Start Size 25 is sent as -25 and
				// End Size 800 as -800.
				int chartSizeOfStart = (-1 * (int)_SmartPropertyGrid.FindProperty((int)PropertyIDs.StartSize).Property.Value.GetValue());
				int chartSizeOfEnd = (-1 * (int)_SmartPropertyGrid.FindProperty((int)PropertyIDs.EndSize).Property.Value.GetValue());
				int fontSize = (int)_SmartPropertyGrid.FindProperty((int)PropertyIDs.LabelFontSize).Property.Value.GetValue();
				ChartType ChartType = ChartType.Pie;

				AvailableFields AvailField = (AvailableFields)_SmartPropertyGrid.FindProperty((int)PropertyIDs.AvailableFields).Property.Value.GetValue();
				string labelArray = "";
				string havingArray = "";
				// BuildSelectStatement runs first because it also yields the HAVING prefix and the
				// chart label list and refreshes _InStatement for later clicks.
				string selectStatement = BuildSelectStatement(AvailField, out labelArray, out havingArray);
				string whereClause;
				whereClause = BuildWhereClause();

				string orderBy = "";

				//
				// Build Data Array
				//

				using (new ProgressHelper("Populating Crash Segment Data Charts...", this))
				{
					using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						// The connection is opened before the filter temp table is made because
						// #Filter is a session temp table and is only visible to queries on this
						// same connection.
						conn.Open();
						if (_CrashModuleManager.FilterBuilder.HasCriteria)
						{
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
							// orderBy holds join text, not an ORDER BY; with filter criteria it
							// limits crashes to the IDs in #Filter.
							orderBy = orderBy + "  INNER JOIN #Filter f ON c.ID=f.ID ";
						}
						if (_CrashModuleManager.AnimalCrashesIncluded == false)
						{
							// Animal crashes are dropped here when the module excludes them, so
							// the totals match what the main map shows.
							whereClause = whereClause + " AND c.Animal=0 AND c.CrashType<>18 ";
						}

						using (SqlTransaction tran = conn.BeginTransaction())
						{	
							// With Minimum 3 this has the shape SELECT ... FROM dbo.FW_FWSegMst fw
							// INNER JOIN dbo.CRASH c ON fw.ID=c.FWSegID [join] WHERE <dates> GROUP
							// BY fw.ID HAVING <count> >= 3 ORDER BY FWSegID, giving one row per
							// segment with at least three counted crashes.
							string sql = selectStatement + " FROM dbo.FW_FWSegMst fw " +
								"   INNER JOIN dbo.CRASH c ON fw.ID=c.FWSegID " + orderBy + whereClause + " GROUP BY fw.ID " + havingArray
								+ minimumTotalCrashes.ToString() + " ORDER BY FWSegID ";


							DataTable dataTable = DAL.Inline.GetDataTable(tran, sql, null);
							tran.Commit();

							DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer;

							zoneMax = Convert.ToDouble(dataTable.AsEnumerable().Max(row => row["TotalCrashes"]));

							// Each segment shape is matched to the result row whose FWSegID equals
							// its ID; segments with no row get no chart.
							layer.JoinNET = dataTable;
							layer.JoinPrimary = "ID";
							layer.JoinForeign = "FWSegID";
							layer.Params.Render.Expression = "TotalCrashes";
							// Each slice takes its value from the listed columns in order, e.g.
							// "0:0:Field1:Field2:Field3:NullField3:...:Other", and the chart size
							// scales from TotalCrashes across five zones between 0 and the largest
							// total.
							layer.Params.Render.Chart = "0:0:" + labelArray;
							layer.Params.Chart.Style = (DRAROVEL_ChartStyle)ChartType;
							layer.Params.Render.Zones = zones;
							layer.Params.Render.MinVal = zoneMin;
							layer.Params.Render.MaxVal = zoneMax;
							layer.Params.Render.StartSize = chartSizeOfStart;
							layer.Params.Render.EndSize = chartSizeOfEnd;
							layer.Params.Labels.AssignSizeToFont((float)fontSize);
							layer.Params.Labels.Field = "TotalCrashes";
							layer.Params.Labels.Visible = true;

							// Reads colors from ids -11 to -19, so table slots 0 to 7 take the
							// value colors and slot 8 the All Other Values color, matching the
							// slice order above; slots whose row is missing keep their earlier
							// contents.
							for (int i = 0; i < 9; i++)
							{
								PropertyEnumerator Prop_Enum = _SmartPropertyGrid.FindProperty((i + 11) * -1);
								if (Prop_Enum.Property != null)
								{
									Color color = (Color)Prop_Enum.Property.Value.GetValue();
									// Red and blue are swapped before packing, e.g. pure red (255,
									// 0, 0) is stored as (0, 0, 255), into the library's global
									// ChartColorTable by position.
									LorlaRel.RENNORIX.__Global.ChartColorTable[i] = Color.FromArgb(color.B, color.G, color.R).ToArgb();
								}
							}

							_Viewer.Update();
                            // Set only after the join and render setup succeed, which enables
                            // segment clicks.
                            _ChartRan = true;
                        }
					}

				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		} //End CreateCharts()

		private void PopulateCrashDataTable(int fwSegID)
		{
			try
			{
				// Uses the grid's current dates, so date edits not yet applied also affect the
				// crash list.
				string whereCrit = BuildWhereClause();
				whereCrit = whereCrit + " AND c.FWSegID = " + fwSegID.ToString();
				String orderBy = "";

				//
				// Build DataTable
				//
				DataTable dataTable = new DataTable();
				dataTable.Columns.Add("ID", Type.GetType("System.Int32"));
				dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["ID"] };

				using (new ProgressHelper("Populating Crash Segment Data for viewing...", this))
				{
					using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
					{
						conn.Open();
						if (_CrashModuleManager.FilterBuilder.HasCriteria)
						{
							_CrashModuleManager.FilterBuilder.CreateFilterTempTable(conn);
							orderBy = orderBy + "  INNER JOIN #Filter f ON c.ID=f.ID ";
						}

						if (_CrashModuleManager.AnimalCrashesIncluded == false)
						{
							// The same animal exclusion and filter join as CreateCharts are
							// applied so the list matches the charted counts.
							whereCrit = whereCrit + " AND c.Animal=0 AND c.CrashType<>18 ";
						}


						using (SqlTransaction tran = conn.BeginTransaction())
						{
							string sql = "SELECT DISTINCT c.ID " +
								" FROM dbo.FW_FWSegMst fw " +
								"   INNER JOIN dbo.CRASH c ON fw.ID=c.FWSegID " + orderBy + whereCrit + _InStatement;

							// Replaces the prepared table with the query result, one row per
							// distinct crash ID on the segment.
							dataTable = DAL.Inline.GetDataTable(tran, sql, null);

							tran.Commit();
						}
					}
				}

				//
				// View the results
				//

				if (dataTable.Rows.Count <= 0)
					return;

				ViewCrashes(dataTable, " Description Goes Here ");
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private string BuildSelectStatement(AvailableFields availableFields, out string chartvaluesString, out string having)
		{
			// Example: field GretInjSev, Values 1 to 3 with IDs 1, 2, 3, the third not counted,
			// and Other counted gives Field1 and Field2 as conditional sums, SUM(0) AS Field3,
			// SUM(0) AS NullField3 to NullField7, Other as NOT IN (1,2), TotalCrashes as SUM(1),
			// and labels
			// "Field1:Field2:Field3:NullField3:NullField4:NullField5:NullField6:NullField7:Other".
			string selectStatement = " SELECT fw.ID As FWSegID ";
			string inStatement = "";
			chartvaluesString = "";
			having = " HAVING SUM(1) >= ";

			string textAvailableFields = Enum.GetName(typeof(AvailableFields), availableFields);

			try
			{
				//Grab Value 1
				LookupValue item = (LookupValue)_SmartPropertyGrid.FindProperty((int)FieldIDs.Field0Name).Property.Value.GetValue();
				selectStatement = selectStatement + ", SUM(CASE WHEN c." + textAvailableFields + " = " + item.ID.ToString() + " THEN 1 ELSE 0 END) AS Field" + item.ID.ToString();
				inStatement = item.ID.ToString();

				chartvaluesString = chartvaluesString + "Field" + item.ID.ToString();
				bool notFirst = false;
				// Every slot from Value 2 to Value 8 produces a column and a label, so the chart
				// always has eight value slots; missing rows become zero-valued NullField<i>
				// placeholders.
				for (int i = 1; i < 8; i++)
				{
					PropertyEnumerator Prop_Enum = _SmartPropertyGrid.FindProperty(((i + 1) * -1));
					if (Prop_Enum.Property != null)
					{
						notFirst = Prop_Enum.Property.GetManuallyDisabledVariable();
						LookupValue item2 = (LookupValue)Prop_Enum.Property.Value.GetValue();
						// Only counted values are added to inStatement; uncounted ones still get a
						// zero column so slice positions do not shift.
						if (notFirst)
						{
							selectStatement = selectStatement + ", SUM(CASE WHEN c." + textAvailableFields + " = " + item2.ID.ToString() + " THEN 1 ELSE 0 END) AS Field" + item2.ID.ToString();
							inStatement = inStatement + "," + item2.ID.ToString();
						}
						else
							selectStatement = selectStatement + ", SUM(0) AS Field" + item2.ID.ToString();

						chartvaluesString = chartvaluesString + ":Field" + item2.ID.ToString();

					}
					else
					{
						selectStatement = selectStatement + ", SUM(0) AS NullField" + i.ToString();
						chartvaluesString = chartvaluesString + ":NullField" + i.ToString();
					}
				}

				_OtherisChecked = false;
				PropertyEnumerator Prop_Enum2 = _SmartPropertyGrid.FindProperty(-19);
				if (Prop_Enum2.Property != null)
				{
					_OtherisChecked = Prop_Enum2.Property.GetManuallyDisabledVariable();

					if (_OtherisChecked)
					{
						// Other counts crashes whose field value is not among the counted values,
						// so Other plus the counted columns adds up to all crashes on the segment.
						selectStatement = selectStatement + ", SUM(CASE WHEN c." + textAvailableFields + " NOT IN (" + inStatement + ") THEN 1 ELSE 0 END) AS Other ";
					}
					else
					{
						selectStatement = selectStatement + ", SUM(0) AS Other ";

					}

					chartvaluesString = chartvaluesString + ":Other";
				}

				//if we do not have an other option then we just want to total showing for each copulated value
				if (!_OtherisChecked)
				{
					having = " HAVING SUM(CASE WHEN c." + textAvailableFields + " IN (" + inStatement + ") THEN 1 ELSE 0 END) >= ";

					selectStatement = selectStatement + ", SUM(CASE WHEN c." + textAvailableFields + " IN (" + inStatement + ") THEN 1 ELSE 0 END) AS TotalCrashes ";
					_InStatement = " AND c." + textAvailableFields + " IN (" + inStatement + ")";

				}
				else
				{
					// With Other counted, every crash on the segment is totaled and the default
					// HAVING SUM(1) prefix is kept.
					selectStatement = selectStatement + ", SUM(1) as TotalCrashes ";
					_InStatement = "";
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
			return selectStatement;
		}

		private void SetupFWSegLayer()
		{
			// Loads the built-in framework segment layer fresh rather than cloning the main view's
			// copy, then sets its label and render parameters.
			BuiltinMapLayer layer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
			_FWSegLayer = layer;
			DRAROVEL_LayerVector rtsLayer = (DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer;

			// Labels show PRNo in white, centered and flowing along the line; the render sizes set
			// here are overwritten by CreateCharts with the negated grid sizes.
			rtsLayer.UseConfig = false;
			rtsLayer.Params.Labels.Field = "PRNo";
			rtsLayer.Params.Labels.Pattern = DRAROVEL_BrushStyle.Clear;
			rtsLayer.Params.Labels.OutlineWidth = -1;
			rtsLayer.Params.Labels.FontColor = System.Drawing.Color.White;
			rtsLayer.Params.Labels.AssignSizeToFont((float)9);
			rtsLayer.Params.Labels.Color = System.Drawing.Color.Black;
			rtsLayer.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleCenter | DRAROVEL_LabelPosition.Flow;
			rtsLayer.Params.Chart.Size = DRAROVEL_Utils.GIS_RENDER_SIZE();
			rtsLayer.Params.Render.StartSize = 350;
			rtsLayer.Params.Render.EndSize = 10000;
			rtsLayer.Params.Line.Width = -1;
			rtsLayer.Params.Line.OutlineWidth = 0;

			// Added after the cloned layers, since Form_Shown calls this once the clones are in
			// the viewer.
			_FWSegLayer.AddLayerToViewer(_Viewer);
		}

		#region Designer Sucks Code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; the base form then disposes
			// itself.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.components = new System.ComponentModel.Container();
			LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem drarovel_csunkownCS2 = new LorlaRel.RENNORIX.DRAROVEL_CSUnknownCoordinateSystem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrashSegmentChartMapForm));
			this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this._CancelButton = new System.Windows.Forms.Button();
			this._ReportButton = new System.Windows.Forms.Button();
			this._ChartFieldLabel = new System.Windows.Forms.Label();
			this._FilterTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._ApplyButton = new System.Windows.Forms.Button();
			this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
			this._AdvancedFilterBox = new System.Windows.Forms.GroupBox();
			this._AdvancedFilterButton = new System.Windows.Forms.Button();
			this._CriteriaTextBox = new System.Windows.Forms.TextBox();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._Viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
			this._MapToolStrip = new System.Windows.Forms.ToolStrip();
			this._SelectButton = new System.Windows.Forms.ToolStripButton();
			this._PanButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomButton = new System.Windows.Forms.ToolStripButton();
			this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this._ZoomOutButton = new System.Windows.Forms.ToolStripButton();
			this._ZoomToFullExtentButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._PrintDiagramContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._PrintAllLegsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._PrintCurrentViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clonableToolStripMenuItem1 = new DALRINOR.WinForms.Controls.ClonableToolStripMenuItem();
			this._ResponsiveUITimer = new System.Windows.Forms.Timer(this.components);
			this._FlowLayoutPanel.SuspendLayout();
			this._FilterTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
			this._AdvancedFilterBox.SuspendLayout();
			this._TableLayoutPanel.SuspendLayout();
			this._MapToolStrip.SuspendLayout();
			this._PrintDiagramContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _FlowLayoutPanel
			// 
			this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._FlowLayoutPanel.AutoSize = true;
			this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._TableLayoutPanel.SetColumnSpan(this._FlowLayoutPanel, 2);
			this._FlowLayoutPanel.Controls.Add(this._CancelButton);
			this._FlowLayoutPanel.Controls.Add(this._ReportButton);
			this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this._FlowLayoutPanel.Location = new System.Drawing.Point(1014, 864);
			this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
			this._FlowLayoutPanel.Size = new System.Drawing.Size(159, 25);
			this._FlowLayoutPanel.TabIndex = 29;
			this._FlowLayoutPanel.WrapContents = false;
			// 
			// _CancelButton
			// 
			this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.Location = new System.Drawing.Point(99, 1);
			this._CancelButton.Margin = new System.Windows.Forms.Padding(1);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Size = new System.Drawing.Size(59, 23);
			this._CancelButton.TabIndex = 32;
			this._CancelButton.Text = "&Close";
			this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
			// 
			// _ReportButton
			// 
			this._ReportButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ReportButton.AutoSize = true;
			this._ReportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ReportButton.Location = new System.Drawing.Point(1, 1);
			this._ReportButton.Margin = new System.Windows.Forms.Padding(1);
			this._ReportButton.Name = "_ReportButton";
			this._ReportButton.Size = new System.Drawing.Size(96, 23);
			this._ReportButton.TabIndex = 37;
			this._ReportButton.Text = "&Print Diagram";
			this._ReportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ReportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ReportButton.UseVisualStyleBackColor = true;
			this._ReportButton.Visible = false;
			// 
			// _ChartFieldLabel
			// 
			this._ChartFieldLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this._ChartFieldLabel.AutoSize = true;
			this._ChartFieldLabel.Location = new System.Drawing.Point(3, 880);
			this._ChartFieldLabel.Name = "_ChartFieldLabel";
			this._ChartFieldLabel.Size = new System.Drawing.Size(54, 13);
			this._ChartFieldLabel.TabIndex = 30;
			this._ChartFieldLabel.Text = "0 Crashes";
			// 
			// _FilterTableLayoutPanel
			// 
			this._FilterTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._FilterTableLayoutPanel.ColumnCount = 2;
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._FilterTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._FilterTableLayoutPanel.Controls.Add(this._ApplyButton, 1, 0);
			this._FilterTableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
			this._FilterTableLayoutPanel.Controls.Add(this._AdvancedFilterBox, 0, 2);
			this._FilterTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._FilterTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
			this._FilterTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._FilterTableLayoutPanel.Name = "_FilterTableLayoutPanel";
			this._FilterTableLayoutPanel.RowCount = 3;
			this._TableLayoutPanel.SetRowSpan(this._FilterTableLayoutPanel, 3);
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 65F));
			this._FilterTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
			this._FilterTableLayoutPanel.Size = new System.Drawing.Size(293, 852);
			this._FilterTableLayoutPanel.TabIndex = 1;
			// 
			// _ApplyButton
			// 
			this._ApplyButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this._ApplyButton.AutoSize = true;
			this._ApplyButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ApplyButton.Location = new System.Drawing.Point(233, 1);
			this._ApplyButton.Margin = new System.Windows.Forms.Padding(1);
			this._ApplyButton.Name = "_ApplyButton";
			this._ApplyButton.Size = new System.Drawing.Size(59, 23);
			this._ApplyButton.TabIndex = 39;
			this._ApplyButton.Text = "&Apply";
			this._ApplyButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._ApplyButton.UseVisualStyleBackColor = true;
			this._ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._FilterTableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 2);
			this._SmartPropertyGrid.CommentsHeight = 60;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.DoubleClickCycleMode = VisualHint.SmartPropertyGrid.PropertyGrid.DoubleClickCycleModes.TextCheckValuesReset;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.LabelColumnWidthRatio = 0.33D;
			this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 29);
			this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Activate;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size(287, 529);
			this._SmartPropertyGrid.TabIndex = 36;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowAttributeValidationMessage | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ShowProperValueSetMessage;
			this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
			this._SmartPropertyGrid.PropertyEnabled +=  new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyEnabledEventHandler(this._SmartPropertyGrid_PropertyEnabled);
			// 
			// _AdvancedFilterBox
			// 
			this._FilterTableLayoutPanel.SetColumnSpan(this._AdvancedFilterBox, 2);
			this._AdvancedFilterBox.Controls.Add(this._AdvancedFilterButton);
			this._AdvancedFilterBox.Controls.Add(this._CriteriaTextBox);
			this._AdvancedFilterBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._AdvancedFilterBox.Location = new System.Drawing.Point(3, 566);
			this._AdvancedFilterBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._AdvancedFilterBox.Name = "_AdvancedFilterBox";
			this._AdvancedFilterBox.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._AdvancedFilterBox.Size = new System.Drawing.Size(287, 282);
			this._AdvancedFilterBox.TabIndex = 38;
			this._AdvancedFilterBox.TabStop = false;
			this._AdvancedFilterBox.Text = "Advanced Filter";
			// 
			// _AdvancedFilterButton
			// 
			this._AdvancedFilterButton.AutoSize = true;
			this._AdvancedFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AdvancedFilterButton.Location = new System.Drawing.Point(7, 25);
			this._AdvancedFilterButton.Margin = new System.Windows.Forms.Padding(1);
			this._AdvancedFilterButton.Name = "_AdvancedFilterButton";
			this._AdvancedFilterButton.Size = new System.Drawing.Size(119, 23);
			this._AdvancedFilterButton.TabIndex = 39;
			this._AdvancedFilterButton.Text = "&Open Filter Builder";
			this._AdvancedFilterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._AdvancedFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AdvancedFilterButton.UseVisualStyleBackColor = true;
			this._AdvancedFilterButton.Click += new System.EventHandler(this._AdvancedFilterButton_Click);
			// 
			// _CriteriaTextBox
			// 
			this._CriteriaTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._CriteriaTextBox.Location = new System.Drawing.Point(7, 67);
			this._CriteriaTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._CriteriaTextBox.Multiline = true;
			this._CriteriaTextBox.Name = "_CriteriaTextBox";
			this._CriteriaTextBox.ReadOnly = true;
			this._CriteriaTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this._CriteriaTextBox.Size = new System.Drawing.Size(272, 207);
			this._CriteriaTextBox.TabIndex = 38;
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._TableLayoutPanel.ColumnCount = 3;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._Viewer, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._ChartFieldLabel, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._FilterTableLayoutPanel, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 1, 3);
			this._TableLayoutPanel.Controls.Add(this._MapToolStrip, 1, 0);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 4;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(1176, 893);
			this._TableLayoutPanel.TabIndex = 28;
			// 
			// _Viewer
			// 
			this._Viewer.AllowDrop = true;
			this._Viewer.BackColor = System.Drawing.SystemColors.Window;
			this._Viewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._Viewer, 2);
			this._Viewer.Copyright = "LorlaRel Developer Kernel. 10.42.0.15400  (c)2000-2016 LorlaRel. ALL RIGHTS RESERVED.";
			drarovel_csunkownCS2.DescriptionEx = null;
			drarovel_csunkownCS2.ReversedCoordinates = false;
			this._Viewer.CS = drarovel_csunkownCS2;
			this._Viewer.Cursor = System.Windows.Forms.Cursors.Default;
			this._Viewer.CursorForDrag = System.Windows.Forms.Cursors.Default;
			this._Viewer.CursorForEdit = System.Windows.Forms.Cursors.Default;
			this._Viewer.CursorForSelect = System.Windows.Forms.Cursors.Default;
			this._Viewer.CursorForUserDefined = System.Windows.Forms.Cursors.Default;
			this._Viewer.CursorForZoom = System.Windows.Forms.Cursors.Default;
			this._Viewer.CursorForZoomEx = System.Windows.Forms.Cursors.Default;
			this._Viewer.Device = LorlaRel.RENNORIX.DRAROVEL_Device.GDI;
			this._Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._Viewer.FullPaint = true;
			this._Viewer.Location = new System.Drawing.Point(302, 50);
			this._Viewer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this._Viewer.MultiUserMode = LorlaRel.RENNORIX.DRAROVEL_MultiUser.SingleUser;
			this._Viewer.Name = "_Viewer";
			this._Viewer.PrinterModeForceBitmap = false;
			this._Viewer.PrinterTileSize = 1024;
			this._Viewer.PrintFooter = null;
			this._Viewer.PrintFooterFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Viewer.PrintFooterFontColor = System.Drawing.SystemColors.WindowText;
			this._Viewer.PrintSubtitle = null;
			this._Viewer.PrintSubtitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Viewer.PrintSubtitleFontColor = System.Drawing.SystemColors.WindowText;
			this._Viewer.PrintTitle = null;
			this._Viewer.PrintTitleFont = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Viewer.PrintTitleFontColor = System.Drawing.SystemColors.WindowText;
			this._Viewer.RotationAngle = 0;
			this._TableLayoutPanel.SetRowSpan(this._Viewer, 2);
			this._Viewer.ScaleAsFloat = 1;
			this._Viewer.ScaleAsText = "1:1";
			this._Viewer.SelectionColor = System.Drawing.Color.White;
			this._Viewer.SelectionPattern = null;
			this._Viewer.Size = new System.Drawing.Size(871, 806);
			this._Viewer.TabIndex = 27;
			this._Viewer.TemporaryScaleInternal = 0;
			this._Viewer.View3D = false;
			this._Viewer.ViewportOffset = new System.Drawing.Point(0, 0);
			this._Viewer.Zoom = 0;
			this._Viewer.ZoomEx = 0;
			this._Viewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseDown);
			this._Viewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this._Viewer_MouseUp);
			// 
			// _MapToolStrip
			// 
			this._TableLayoutPanel.SetColumnSpan(this._MapToolStrip, 2);
			this._MapToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MapToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this._MapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SelectButton,
            this._PanButton,
            this._ZoomButton,
            this._toolStripSeparator,
            this._ZoomOutButton,
            this._ZoomToFullExtentButton,
            this.toolStripSeparator1});
			this._MapToolStrip.Location = new System.Drawing.Point(299, 0);
			this._MapToolStrip.Name = "_MapToolStrip";
			this._MapToolStrip.Padding = new System.Windows.Forms.Padding(1);
			this._MapToolStrip.Size = new System.Drawing.Size(877, 46);
			this._MapToolStrip.Stretch = true;
			this._MapToolStrip.TabIndex = 9;
			this._MapToolStrip.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
			// 
			// _SelectButton
			// 
			this._SelectButton.Checked = true;
			this._SelectButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this._SelectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._SelectButton.Margin = new System.Windows.Forms.Padding(4);
			this._SelectButton.Name = "_SelectButton";
			this._SelectButton.Size = new System.Drawing.Size(36, 36);
			this._SelectButton.ToolTipText = "Select Features";
			this._SelectButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// _PanButton
			// 
			this._PanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._PanButton.Margin = new System.Windows.Forms.Padding(4);
			this._PanButton.Name = "_PanButton";
			this._PanButton.Size = new System.Drawing.Size(36, 36);
			this._PanButton.ToolTipText = "Pan";
			this._PanButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// _ZoomButton
			// 
			this._ZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ZoomButton.Margin = new System.Windows.Forms.Padding(4);
			this._ZoomButton.Name = "_ZoomButton";
			this._ZoomButton.Size = new System.Drawing.Size(36, 36);
			this._ZoomButton.ToolTipText = "Zoom to Target";
			this._ZoomButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// _toolStripSeparator
			// 
			this._toolStripSeparator.Name = "_toolStripSeparator";
			this._toolStripSeparator.Size = new System.Drawing.Size(6, 44);
			this._toolStripSeparator.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
			// 
			// _ZoomOutButton
			// 
			this._ZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ZoomOutButton.Margin = new System.Windows.Forms.Padding(4);
			this._ZoomOutButton.Name = "_ZoomOutButton";
			this._ZoomOutButton.Size = new System.Drawing.Size(36, 36);
			this._ZoomOutButton.ToolTipText = "Zoom Out";
			this._ZoomOutButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// _ZoomToFullExtentButton
			// 
			this._ZoomToFullExtentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._ZoomToFullExtentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._ZoomToFullExtentButton.Margin = new System.Windows.Forms.Padding(4);
			this._ZoomToFullExtentButton.Name = "_ZoomToFullExtentButton";
			this._ZoomToFullExtentButton.Size = new System.Drawing.Size(36, 36);
			this._ZoomToFullExtentButton.ToolTipText = "Zoom to Full Extent";
			this._ZoomToFullExtentButton.Click += new System.EventHandler(this.MapToolBar_Button_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 44);
			this.toolStripSeparator1.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical270;
			// 
			// _PrintDiagramContextMenuStrip
			// 
			this._PrintDiagramContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._PrintAllLegsToolStripMenuItem,
            this._PrintCurrentViewToolStripMenuItem});
			this._PrintDiagramContextMenuStrip.Name = "_PrintDiagramContextMenuStrip";
			this._PrintDiagramContextMenuStrip.Size = new System.Drawing.Size(171, 48);
			// 
			// _PrintAllLegsToolStripMenuItem
			// 
			this._PrintAllLegsToolStripMenuItem.Name = "_PrintAllLegsToolStripMenuItem";
			this._PrintAllLegsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this._PrintAllLegsToolStripMenuItem.Text = "Print All Legs";
			// 
			// _PrintCurrentViewToolStripMenuItem
			// 
			this._PrintCurrentViewToolStripMenuItem.Name = "_PrintCurrentViewToolStripMenuItem";
			this._PrintCurrentViewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
			this._PrintCurrentViewToolStripMenuItem.Text = "Print Current View";
			// 
			// clonableToolStripMenuItem1
			// 
            this.clonableToolStripMenuItem1.Name = "clonableToolStripMenuItem1";
            this.clonableToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
			// 
			// _ResponsiveUITimer
			// 
			this._ResponsiveUITimer.Interval = 500;
			// 
			// CrashSegmentChartMapForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1176, 893);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "CrashSegmentChartMapForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Crash Segment Chart Map";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CrashMapRenderingForm_FormClosing);
			this.Shown += new System.EventHandler(this.Form_Shown);
			this._FlowLayoutPanel.ResumeLayout(false);
			this._FlowLayoutPanel.PerformLayout();
			this._FilterTableLayoutPanel.ResumeLayout(false);
			this._FilterTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
			this._AdvancedFilterBox.ResumeLayout(false);
			this._AdvancedFilterBox.PerformLayout();
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			this._MapToolStrip.ResumeLayout(false);
			this._MapToolStrip.PerformLayout();
			this._PrintDiagramContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion // Windows Form Designer generated code

		#endregion // Designer Sucks Code

		#endregion // Private Methods

    }
}
