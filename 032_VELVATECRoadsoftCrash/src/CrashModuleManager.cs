/*
 * Hooks the Crash module into the Roadsoft host: it builds the module's menus, opens and tracks
 * its forms, and reacts to map, layer and settings events. GenerateMenus and
 * GetSafetyAnalysisMenus create menu items whose Tag holds a SafetyAnalysisMenu code, and
 * SafetyAnalysisMenu_Click dispatches on that code to open ranking, diagram, export, documentation
 * and UD-10 features. Most modeless forms live in a field that stays non-null while the form is
 * open, so a later click re-shows the form instead of building another. InitializeSettings must
 * supply _Settings before Initialize and GenerateMenus read it, and Dispose unhooks the settings,
 * active-layer and selection-action handlers.
 */
namespace VELVATEC.Roadsoft.Crash {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;
	using DALRINOR.Common.DB.PCL;
	using DALRINOR.Common.Extensions;
	using DALRINOR.Common.Extensions.PCL;
	using DALRINOR.Common.PCL;
	using DALRINOR.Common.Utils;
	using DALRINOR.Common.WinForms;
	using DALRINOR.Entity.Storage.TSQL;
	using DALRINOR.ExceptionHandling.WinForms;
	using DALRINOR.Roadsoft.Shared.PCL;
	using DALRINOR.Roadsoft.Shared.PCL.Enums;
	using DALRINOR.WinForms.Controls;
	using VELVATEC.Common.DB;
	using VELVATEC.Roadsoft.Core;
	using VELVATEC.Roadsoft.Core.Filter;
	using VELVATEC.Roadsoft.Core.Reports;
	using VELVATEC.Roadsoft.Crash.Forms;
	using VELVATEC.Roadsoft.Crash.OM;
	using VELVATEC.Roadsoft.Shared;
	using VELVATEC.Tatuk;
	using View = VELVATEC.Roadsoft.Core.View;


	/// <summary>
	/// Each modeless form field below is null until its menu first opens the form and returns to
	/// null when that form closes, which is how the handlers tell building a window apart from
	/// bringing an existing one back.
	/// </summary>
	public class CrashModuleManager : ModuleManagerBase {
		/// <summary>
		/// Replaced as a whole by the reset menu, so any PropertyChanged subscription must move to
		/// the new object, as _ResetCrashSettingsMenuItem_Click does.
		/// </summary>
		private CrashModuleSettings _Settings;
		/// <summary>
		/// Cached on first read by AssemblyFileVersion; it stays null if reading fails, so the next
		/// read tries again.
		/// </summary>
		private string _AssemblyFileVersion;
		/// <summary>
		/// Set by Show and cleared in its FormClosed handler, so a non-null value means the dock
		/// window is open; Close and the reset handlers test it.
		/// </summary>
		private CrashModuleDockParent _CrashModuleDockParent;
		private IntersectionRankingForm _IntRankingForm;
		private CrashDataInterfaceForm _DataInterfaceForm;
		/// <summary>
		/// One field per ranking kind, so each kind has at most one open window; all four are the
		/// same form class built with different FormType values.
		/// </summary>
		private SegCurveInterchgRankingForm _SegRankingForm, _LocalCurveRankingForm, _JALLETECCurveRankingForm, _InterchangeRankingForm;
		private CrashSegmentChartMapForm _CrashMapRenderingForm;

		/// <summary>
		/// Map context menu items kept in fields so CurrentView_ActiveLayerChanged can show them
		/// only while the crash layer is active; the UD-10 item stays null outside Renteno.
		/// </summary>
		private ClonableToolStripMenuItem _CrashDataInterfaceMapMenu, _AnimalCrashMapMenu, _DownloadSelectedUD10sMapMenu;

		/// <summary>
		/// The list GetSafetyAnalysisMenus returned; AnimalCrashesSync renames its last item, which
		/// is the animal crash toggle whenever the module layer was a CrashMapLayer when the menus
		/// were built.
		/// </summary>
		private List<ToolStripItem> _InitialSafetyAnalysisMenus;

		/// <summary>
		/// Separates the crash items from the rest of the map context menu and is shown and hidden
		/// together with them.
		/// </summary>
		private ToolStripSeparator _MapContextToolstripSeparator;

		private CollisionDiagramForm _CollisionDiagramForm;

		/// <summary>
		/// 	Menu Text constants.
		/// </summary>
		private const string ANIMAL_CRASHES_EXCLUDE = "Exclude Animal Crashes...",
							ANIMAL_CRASHES_INCLUDE = "Include Animal Crashes...",
							TURN_ON_QUICK_LOAD = "Turn ON Quick Load of SMS Crash Data Interface",
							TURN_OFF_QUICK_LOAD = "Turn OFF Quick Load of SMS Crash Data Interface";


		/// <summary>
		/// 	UpdateVersionEnum names to apply.
		/// </summary>
		private enum UpdatesVersionToApply {
			UpdateModuleFrom7XTo79 = 1,
		}


		/// <summary>
		/// Codes stored in each menu item's Tag and matched by SafetyAnalysisMenu_Click; a code
		/// only has to differ from the others, and a code with no case reaches the default branch,
		/// which throws.
		/// </summary>
		private static class SafetyAnalysisMenu {
			public const int IntersectionRanking = 1,
							 CollisionDiagram = 2,
							 SegmentRanking = 3,
							 CurveRanking = 4,
							 InterchangeRanking = 5,
							 NCHRPDocs = 7,
							 HSPTSDocs = 8,
							 AnimalCrashes = 9,
							 WeightsForRanking = 11,
							 SMSCrashView = 12,
							 TrendAnalysis = 13,
							 UD10Download = 14,
							 ExportCRIS = 15,
							 SegmentChartMap = 16,
							 JALLETECCurveRanking = 17,
							 Settings = 18;
		}

		#region Event Handlers & Callbacks

		/// <summary>
		/// Lets a power user delete whole crash years: it warns about other sessions, lists the
		/// years present with a Remove checkbox, passes the ticked years to
		/// dbo.CRASH_RemoveCrashData on a runner form, and reloads the map data only when that
		/// procedure returned without an exception.
		/// </summary>
		private void _ClearCrashDataMenuItem_Click(object sender, EventArgs e) {
			try {

				// Any row here means another session is connected; the user may still continue,
				// and only Cancel aborts.
				using (var runningSessions = ViewManager.UserSessionInfo.GetUserSessionsTable())
				{
					if (runningSessions.Rows.Count > 0)
					{
						string msg = "There appears to be at least one other person connected to the same Roadsoft database " +
									 "as you: " + CoreUtils.GlobalUserInfo.ConnectionInfo + "." + Environment.NewLine +
									 Environment.NewLine + "They should close Roadsoft before you continue with clearing " +
									 "crash data.";
						using (var otherPeopleForm = new DataTableForm(new DataTableFormArguments {
							DataTable = runningSessions,
							OKButtonText = "Continue Anyway",
							CancelButtonText = "Cancel",
							FormCaption = "Possible Other Users Using Database",
							Message = msg,
							ShowFormControlButton = false,
						}))
						{
							if (otherPeopleForm.ShowDialog(HostingForm) == DialogResult.Cancel) {
								return;
							}
						}
					}
				}


				// The constant Remove column gives every year an unticked checkbox; the rows are
				// copied below into a table with explicit int and bool column types, which the
				// Select All and Select None handlers test through col.ValueType.
				var roadYears = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
															 @"SELECT DISTINCT CrashYear, 
																			   CAST(0 as Bit) as [Remove]
															   FROM dbo.Crash ORDER BY CrashYear");
				// An empty Crash table ends the command here, before any grid is shown.
				if (roadYears.Rows.Count == 0) {
					MessageBox.Show(HostingForm, "No Crash Data in the database.", "Clear Crash Data", MessageBoxButtons.OK,
									MessageBoxIcon.Hand);
					return;
				}

				var forDisplay = new DataTable();
				forDisplay.Columns.Add("CrashYear", typeof (int));
				forDisplay.Columns.Add("Remove", typeof (bool));

				foreach (DataRow dr in roadYears.Rows) {
					var row = forDisplay.NewRow();
					row["CrashYear"] = dr["CrashYear"];
					row["Remove"] = dr["Remove"];
					forDisplay.Rows.Add(row);
				}

				// Customizes the editable grid: keystroke or F2 editing, a context menu that sets
				// every editable bool column in all rows, and, once data is bound, a read-only
				// year column beside an editable Remove column.
				GridFormInitializeEventHandler customizeGridDelegate = ge => {
					DataGridView grid = ge.Grid;

					grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
					grid.ReadOnly = false;

					var gridMenu = new ContextMenuStrip();
					// Works on every bool column that is not read-only, which after binding is
					// just Remove.
					gridMenu.Items.Add("Select All").Click += (s, ea) => {
						using (DataTable dt = (DataTable)grid.DataSource) {
							foreach (DataGridViewColumn col in grid.Columns) {
								if (col.ValueType == typeof(bool) && !col.ReadOnly) {
									foreach (object dr in dt.Rows) {
										((DataRow)dr)[col.DataPropertyName] = true;
									}
								}
							}
						}
					};
					gridMenu.Items.Add("Select None").Click += (s, ea) => {
						using (DataTable dt = (DataTable)grid.DataSource) {
							foreach (DataGridViewColumn col in grid.Columns) {
								if (col.ValueType == typeof(bool) && !col.ReadOnly) {
									foreach (object dr in dt.Rows) {
										((DataRow)dr)[col.DataPropertyName] = false;
									}
								}
							}
						}
					};
					grid.ContextMenuStrip = gridMenu;

					// Column read-only flags can only be set once the grid has its columns, hence
					// the GridDataBound check.
					if (ge.GridDataBound) {
						grid.Columns["CrashYear"].ReadOnly = true;
						grid.Columns["Remove"].ReadOnly = false;
					}

					ge.Handled = true; // Not that we do anything else...
				};

				// Anything but OK, including closing the dialog, leaves the database untouched.
				if (SelectListForm.ShowEditableGrid(forDisplay, HostingForm, "Clear Crash Data",
									 "Select the year(s) you wish to clear from the database.",
									 customizeGridDelegate) != DialogResult.OK) {
					return;
				}

				//We have consent to continue asynchronously.
				DataTable removeTable = new DataTable();
				// Each ticked year becomes one ID row of the @Years argument, e.g. years 2018 to
				// 2020 with only 2019 ticked give a single row ID = 2019.
				removeTable.Columns.Add("ID", typeof(int));
				foreach (DataRow dr in forDisplay.Rows) {
					if ((bool)dr["Remove"]) {
						DataRow row = removeTable.NewRow();
						row["ID"] = dr["CrashYear"];
						removeTable.Rows.Add(row);
					}
				}
				// Nothing ticked means no procedure call and no reload.
				if (removeTable.Rows.Count == 0) {
					return;
				}

				// Set only inside the worker delegate after the procedure returns; an exception
				// leaves it false, so no success message or reload follows.
				var masterSuccessDefinition = false;
				ThreadStart callExtFormStart = () => {
					try	{
						DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
											"dbo.CRASH_RemoveCrashData", 300,
											"@Years", removeTable);
						masterSuccessDefinition = true;
					}
					catch (Exception ex) {
						CommonUtils.DisplayException(ex, HostingForm);
					}
				};
				string feedbackMessage = "Removing Crash Year(s)...";
				// The wait cursor covers the modal runner form and is reset once it closes.
				using (var fg = new LongProcessRunnerForm(callExtFormStart, feedbackMessage)) {
					HostingForm.Cursor = Cursors.WaitCursor;
					fg.ShowDialog(HostingForm);
					HostingForm.Cursor = Cursors.Default;
				}
				if (masterSuccessDefinition) {
					MessageBox.Show(HostingForm,
									"Selected Crash year(s) successfully removed from the database." + Environment.NewLine +
									"Roadsoft will now reload the map to reflect the updated data.",
									"Clear Crash data Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Only the data is reloaded (RestartMode.DataOnly), so the removed years
					// disappear from the map.
					ViewManager.RequestMainFormReload(RestartMode.DataOnly);
				}
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Forwards the dock window's edit request by crash ID; errors show in a dialog instead of
		/// escaping the event.
		/// </summary>
		private void _CrashModuleDockParent_EditPointEvent(PointEventArgs e) {
			try {
				EditCrashLocation(e.ID);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Unhooks the three handlers Show attached and clears the field, so the next Show builds a
		/// fresh dock window rather than reusing a closed one.
		/// </summary>
		private void _CrashModuleDockParent_FormClosed(object sender, FormClosedEventArgs e) {
			_CrashModuleDockParent.FormClosed -= _CrashModuleDockParent_FormClosed;
			_CrashModuleDockParent.EditPointEvent -= _CrashModuleDockParent_EditPointEvent;
			_CrashModuleDockParent.PrintCrashRequested -= _CrashModuleDockParent_PrintCrashRequested;
			_CrashModuleDockParent = null;
		}

		/// <summary>
		/// Builds the print data on a long-process form, then opens the PrintScreen report only
		/// when GeneratePrintScreenData reported data; hasData is written by the worker delegate
		/// and read after the modal form closes.
		/// </summary>
		private void _CrashModuleDockParent_PrintCrashRequested(object sender, PrintCrashRequestedEventArgs e) {
			bool hasData = false;
			var f = new LongProcessRunnerForm(() => 
					hasData = ((CrashReportEngine) ReportEngine).GeneratePrintScreenData(e.CrashID, e.HasDriver2, 
																						 e.HasDriver3),
					"Generating report data...");
			using (f) {
				HostingForm.Cursor = Cursors.WaitCursor;
				f.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData) {
				// Points the shared report engine at the PrintScreen report with a cover sheet
				// before the viewer reads it.
				ReportEngine.Options = new ReportEngineOptions {
					ReportID = "PrintScreen",
					IncludeCoverSheet = true,
				};
				using (var crashPreview = new ReportEngineReportViewerForm(ReportEngine)) {
					crashPreview.ShowDialog(HostingForm);
				}
			}
			else {
				MessageBox.Show(HostingForm, "No data found for the selected crash.", "Print Crash", MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// 	Logic for active layer transition. We show our menu
		///		items when our module layer is active.
		/// </summary>
		private void CurrentView_ActiveLayerChanged(object sender, ActiveLayerChangedEventArgs<RSMapLayer> e) {
			try {
				// Each item is checked for null because this event can fire before GenerateMenus
				// has created the items. The UD-10 item also exists only for Renteno.
				if (_MapContextToolstripSeparator != null) {
					// Each item is visible exactly when the newly active layer is the crash layer.
					_MapContextToolstripSeparator.Visible = CurrentView.ActiveLayer.RSLayerType ==
															RoadsoftLayerType.Crash;
				}
				if (_CrashDataInterfaceMapMenu != null) {
					_CrashDataInterfaceMapMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash;
				}
				if (_AnimalCrashMapMenu != null) {
					_AnimalCrashMapMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash;
				}
				if (_DownloadSelectedUD10sMapMenu != null) {
					_DownloadSelectedUD10sMapMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash;
				}
			}
			catch (Exception ex) {
				// Failures are only traced, so a layer switch never raises a dialog.
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
								") handling CurrentView.ActiveLayerChanged: " + ex.ToHumanReadableString(),
								typeof(CrashModuleManager).Name);
			}
		}

		/// <summary>
		/// Guards run in order: pending migration, read-only database, then missing power-user
		/// rights; the first that applies shows its message and stops the import.
		/// </summary>
		private void ImportCrashMenu_Click(object sender, EventArgs e) {
			try {
				if (ViewManager.MigrationRequired) {
					MessageBox.Show(HostingForm, "Crash Import not available because a framework migration is pending.",
									"Import Crash Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				if (CoreUtils.GlobalUserInfo.ReadOnly) {
					MessageBox.Show(HostingForm, "You may not import crash data to a read-only database.",
									"Database is Read-Only", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (!CoreUtils.GlobalUserInfo.IsPowerUser) {
					MessageBox.Show(HostingForm, "You do not have sufficient rights to import crash data.",
									"Insufficient Rights", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Clean-up any left-over or failed import directory structure
				if (Directory.Exists(SharedUtils.FrameworkDataLocalFolder)) {
					SharedUtils.EmptyFolder(SharedUtils.FrameworkDataLocalFolder);
				}

				// ImportStaticData carries out the import and shows its own errors.
				ImportStaticData();
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Resolves the clicked shape's UID to the crash's UD10 value through the join with the
		/// shape table, then downloads that single UD-10.
		/// </summary>
		private void ModuleLayer_CustomSelectionInfoActionRequested(object sender, CustomSelectionInfoActionRequestedEventArgs e) {
			try	{
				// GetCurrentShapeUID is the ID, not the UID for the module's main layer columns. In the Crash module we need
				// the UID, so we query the DB for it here.
				var crashId = 0;
				const string CRASHIDQRY =
					@"SELECT c.UD10 FROM dbo.Crash c INNER JOIN RSUser.TTK_Crash_FEA shp ON c.id=shp.ID WHERE shp.UID=@uid";
				var obj = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, CRASHIDQRY, "@uid", e.ShapeUID);
				// A missing row, a NULL, or a value that does not parse as an integer all end in
				// the same warning, e.g. UID 42 with no matching shape row reports that the crash
				// record for UID 42 was not found.
				if (obj == DBNull.Value || obj == null || !int.TryParse(obj.ToSafeString(), out crashId)) {
					MessageBox.Show(HostingForm,
						String.Format("Unable to view UD-10 for the selected shape (UID: {0}). Crash record not found.", e.ShapeUID),
						"View UD-10", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				var crashIDs = new List<int> { crashId };
				UD10Form.DownloadUD10s(_Settings, crashIDs);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void ReportsMenu_Click(object sender, EventArgs e) {
			ShowReportsForm();
		}

		private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Passes whether the dock window is currently open.
				ResetDockWindowState(_CrashModuleDockParent != null);
			}
			catch (Exception ex) 
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void _ResetModuleSettings_Click(object sender, EventArgs e)
		{
			try
			{
				ResetModuleSettings(_CrashModuleDockParent != null, Settings, RoadsoftModuleType.Crash);
			}
			catch (Exception ex) 
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// After a Yes, replaces the settings object with fresh defaults, moves the PropertyChanged
		/// subscription so radius changes on the new object still reach the view, and saves the
		/// defaults at once.
		/// </summary>
		private void _ResetCrashSettingsMenuItem_Click(object sender, EventArgs e) {
			try {
				var res = MessageBox.Show(HostingForm, "All settings used in crash options will be set to their defaults." +
												   Environment.NewLine + Environment.NewLine +
												   "This includes, but is not limited to, Ranking options such as " +
												   "Sort By, Frozen Columns, Limit List or Weights usage and Trend " +
												   "Analysis plotting options such as Series, Chart Type or Settings." +
												   Environment.NewLine + Environment.NewLine +
												   "Continue?", "Reset Crash Settings?",
									  MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (res != System.Windows.Forms.DialogResult.Yes) {
					return;
				}

				// Reset the Settings.
				var csm = new CrashModuleSettings();
				csm.Initialize(this, RoadsoftModuleType.Crash);
				// Unhooking first means the discarded object can no longer push its RadiusInFeet
				// into the view.
				_Settings.PropertyChanged -= _Settings_PropertyChanged;
				_Settings = csm;
				_Settings.PropertyChanged += _Settings_PropertyChanged;
				_Settings.Save();
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Dispatches every Safety Analysis and map context item by the code in its Tag; a sender
		/// that is not a ClonableToolStripMenuItem is ignored, and any exception, including the
		/// default branch's, is shown by the catch at the end.
		/// </summary>
		private void SafetyAnalysisMenu_Click(object sender, EventArgs e) {
			try {
				var mnu = sender as ClonableToolStripMenuItem;
				if (mnu == null) {
					return;
				}
				// Tag must hold a boxed int from SafetyAnalysisMenu.
				var operationID = (int) mnu.Tag;
				switch (operationID) {
					case SafetyAnalysisMenu.SMSCrashView:
						ShowSMSCrashInterface();
						break;
					// Ranking windows follow one pattern: build once, drop the instance if
					// NotLoaded, dispose and clear the field on close, centre over the host, and
					// re-show an existing window on later clicks.
					case SafetyAnalysisMenu.IntersectionRanking:
						{
							if (_IntRankingForm == null) {
								_IntRankingForm = new IntersectionRankingForm(this, _Settings);
								if (_IntRankingForm.NotLoaded) {
									_IntRankingForm = null;
									return;
								}
								_IntRankingForm.FormClosed += (s, fcea) => {
									_IntRankingForm.Dispose();
									_IntRankingForm = null;
								};
								_IntRankingForm.StartPosition = FormStartPosition.Manual;
								// Centres the window on the host: e.g. a host at X 100 that is
								// 1200 wide with an 800-wide form gives X = 100 + (1200 - 800) / 2
								// = 300; Y works the same way with heights.
								_IntRankingForm.Location = new Point(HostingForm.Location.X +
																	 (HostingForm.Width - _IntRankingForm.Width)/2,
																	 HostingForm.Location.Y +
																	 (HostingForm.Height - _IntRankingForm.Height)/2);
								_IntRankingForm.Show(HostingForm);
							}
							else {
								_IntRankingForm.Show();
							}
							break;
						}
					case SafetyAnalysisMenu.CollisionDiagram:
						{
							if (_CollisionDiagramForm == null) {
								var intId = string.Empty;
								// Pre-selects the first intersection in this session's selection;
								// with none selected the form gets an empty ID.
								var table = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
																		"SelectionInfo_Intersection", 300,
																		"@sessionID", CoreUtils.GlobalUserInfo.SessionID);
								if (table.Rows.Count > 0) {
									intId = table.Rows[0]["PtID"].ToString();
								}
								_CollisionDiagramForm = new CollisionDiagramForm(this, _Settings, intId);
								if (_CollisionDiagramForm.NotLoaded) {
									_CollisionDiagramForm = null;
									return;
								}
								_CollisionDiagramForm.StartPosition = FormStartPosition.Manual;
								_CollisionDiagramForm.Location = new Point(HostingForm.Location.X +
																		   (HostingForm.Width -
																			_CollisionDiagramForm.Width)/2,
																		   HostingForm.Location.Y +
																		   (HostingForm.Height -
																			_CollisionDiagramForm.Height)/2);
								_CollisionDiagramForm.FormClosed += (s, fcea) => {
									_CollisionDiagramForm.Dispose();
									_CollisionDiagramForm = null;
								};
								_CollisionDiagramForm.Show(HostingForm);
							}
							else {
								_CollisionDiagramForm.Show();
							}
							break;
						}
					case SafetyAnalysisMenu.SegmentRanking:
						{
							if (_SegRankingForm == null) {
								_SegRankingForm = new SegCurveInterchgRankingForm(this, _Settings, ViewManager,
																				  SegCurveInterchgRankingForm.FormType
																												 .Segment);
								if (_SegRankingForm.NotLoaded) {
									_SegRankingForm = null;
									return;
								}
								_SegRankingForm.FormClosed += (s, fcea) => {
									_SegRankingForm.Dispose();
									_SegRankingForm = null;
								};
								_SegRankingForm.StartPosition = FormStartPosition.Manual;
								_SegRankingForm.Location = new Point(HostingForm.Location.X +
																	 (HostingForm.Width - _SegRankingForm.Width)/2,
																	 HostingForm.Location.Y +
																	 (HostingForm.Height - _SegRankingForm.Height)/2);
								_SegRankingForm.Show(HostingForm);
							}
							else {
								_SegRankingForm.Show();
							}
							break;
						}
					case SafetyAnalysisMenu.SegmentChartMap:
						// Quick Load opens the data interface with the map invisible, as its
						// tooltip says, so the map forms are requested before the map-based chart
						// form opens.
						if (ViewManager.QuickLoad) {
							ViewManager.RequestShowMapForms();
						}
						if (_CrashMapRenderingForm == null)
						{
							_CrashMapRenderingForm = new CrashSegmentChartMapForm(this, _Settings);
							if (_CrashMapRenderingForm.NotLoaded)
							{
								_CrashMapRenderingForm = null;
								return;
							}
							_CrashMapRenderingForm.FormClosed += (s, fcea) =>
							{
								_CrashMapRenderingForm.Dispose();
								_CrashMapRenderingForm = null;
							};
							_CrashMapRenderingForm.StartPosition = FormStartPosition.Manual;
							_CrashMapRenderingForm.Location = new Point(HostingForm.Location.X +
															   (HostingForm.Width - _CrashMapRenderingForm.Width) / 2,
															   HostingForm.Location.Y +
															   (HostingForm.Height - _CrashMapRenderingForm.Height) / 2);
							_CrashMapRenderingForm.Show(HostingForm);
						}
						else
						{
							_CrashMapRenderingForm.Show();
						}
						break;

					case SafetyAnalysisMenu.CurveRanking:
						{
							if (_LocalCurveRankingForm == null) {
								_LocalCurveRankingForm =
									new SegCurveInterchgRankingForm(this, _Settings, ViewManager, SegCurveInterchgRankingForm.FormType.LocalCurve);
								if (_LocalCurveRankingForm.NotLoaded) {
									_LocalCurveRankingForm = null;
									return;
								}
								_LocalCurveRankingForm.FormClosed += (s, fcea) => {
									_LocalCurveRankingForm.Dispose();
									_LocalCurveRankingForm = null;
								};
								_LocalCurveRankingForm.StartPosition = FormStartPosition.Manual;
								_LocalCurveRankingForm.Location = new Point(HostingForm.Location.X +
																	 (HostingForm.Width - _LocalCurveRankingForm.Width) / 2,
																	 HostingForm.Location.Y +
																	 (HostingForm.Height - _LocalCurveRankingForm.Height) / 2);
								_LocalCurveRankingForm.Show(HostingForm);
							}
							else {
								_LocalCurveRankingForm.Show();
							}
							break;
						}
					case SafetyAnalysisMenu.JALLETECCurveRanking:
						{
							// The JALLETEC curve ranking needs this table. Without it the form is
							// never constructed.
							if (!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.JALLETECCurves")) {
								MessageBox.Show(HostingForm, "JALLETEC Curve data has not been created. Contact your administrator for assistance.",
												"JALLETEC Curve data not found",
												MessageBoxButtons.OK, MessageBoxIcon.Warning);
									return;
							}
							// Reached only when dbo.JALLETECCurves exists.
							if (_JALLETECCurveRankingForm == null) {
								_JALLETECCurveRankingForm =
									new SegCurveInterchgRankingForm(this, _Settings, ViewManager, SegCurveInterchgRankingForm.FormType.JALLETECCurve);
								if (_JALLETECCurveRankingForm.NotLoaded) {
									_JALLETECCurveRankingForm = null;
									return;
								}
								_JALLETECCurveRankingForm.FormClosed += (s, fcea) => {
									_JALLETECCurveRankingForm.Dispose();
									_JALLETECCurveRankingForm = null;
								};
								_JALLETECCurveRankingForm.StartPosition = FormStartPosition.Manual;
								_JALLETECCurveRankingForm.Location = new Point(HostingForm.Location.X +
																	 (HostingForm.Width - _JALLETECCurveRankingForm.Width) / 2,
																	 HostingForm.Location.Y +
																	 (HostingForm.Height - _JALLETECCurveRankingForm.Height) / 2);
								_JALLETECCurveRankingForm.Show(HostingForm);
							}
							else {
								_JALLETECCurveRankingForm.Show();
							}
							break;
						}
					case SafetyAnalysisMenu.InterchangeRanking:
						{
							if (_InterchangeRankingForm == null) {
								_InterchangeRankingForm = new SegCurveInterchgRankingForm(this, _Settings, ViewManager,
																						  SegCurveInterchgRankingForm
																							  .FormType.Interchange);
								if (_InterchangeRankingForm.NotLoaded) {
									_InterchangeRankingForm = null;
									return;
								}
								_InterchangeRankingForm.FormClosed += (s, fcea) => {
									_InterchangeRankingForm.Dispose();
									_InterchangeRankingForm = null;
								};
								_InterchangeRankingForm.StartPosition = FormStartPosition.Manual;
								_InterchangeRankingForm.Location = new Point(HostingForm.Location.X +
																			 (HostingForm.Width -
																			  _InterchangeRankingForm.Width)/2,
																			 HostingForm.Location.Y +
																			 (HostingForm.Height -
																			  _InterchangeRankingForm.Height)/2);
								_InterchangeRankingForm.Show(HostingForm);
							}
							else {
								_InterchangeRankingForm.Show();
							}
							break;
						}
					// The modal dialogs below are created per click and disposed on return, unlike
					// the tracked ranking windows.
					case SafetyAnalysisMenu.WeightsForRanking:
						using (var weightSetup = new WeightSetupForm(this)) {
							weightSetup.ShowDialog(HostingForm);
						}
						break;
					case SafetyAnalysisMenu.TrendAnalysis:
						// Trend analysis needs a module layer that is present and not empty
						// (HasData).
						if (!HasData) {
							MessageBox.Show(NoDataMessage, "No Data for Reporting", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}
						using (var taParams = new TrendAnalysisForm(this, _Settings)) {
							// A form that failed to load is disposed without being shown.
							if (!taParams.NotLoaded) {
								taParams.ShowDialog(HostingForm);
							}
						}
						break;
					case SafetyAnalysisMenu.NCHRPDocs:
						using (var documentation = new SafetyDocViewerForm(this,
																		   SafetyDocViewerForm.SafetyDocType.NCHRP)) {
							documentation.ShowDialog(HostingForm);
						}
						break;
					case SafetyAnalysisMenu.HSPTSDocs:
						using (var documentation = new SafetyDocViewerForm(this,
																		   SafetyDocViewerForm.SafetyDocType.HSPTS)) {
							documentation.ShowDialog(HostingForm);
						}
						break;
					// Toggles against the layer's current state: visible animal crashes get hidden
					// and hidden ones restored; each branch first confirms that crash data and the
					// crash layer are present, then re-captions both menus.
					case SafetyAnalysisMenu.AnimalCrashes: {
						var layer = ModuleLayer as CrashMapLayer;
						if (layer == null) {
							MessageBox.Show(HostingForm, "Unable to get the Crash Map Layer",
											"Animal Crash Inclusion Toggling",
											MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
						if (layer.AnimalCrashesVisible) {
							if (!IsCrashLayerLoaded(NoDataToReportMessage, "Exclude Animal Crashes",
													"Crash Layer must be added to the map in order to " +
													"exclude animal crashes.")) {
								return;
							}
							AnimalCrashes_Hide();
							AnimalCrashesSync();
						}
						else {
							if (!IsCrashLayerLoaded(NoDataToReportMessage, "Include Animal Crashes",
													"Crash Layer must be added to the map in order to " +
													"include animal crashes.")) {
								return;
							}
							AnimalCrashes_Restore();
							AnimalCrashesSync();
						}
						break;
					}
					case SafetyAnalysisMenu.UD10Download:
						DownloadUD10sForSelection();
						break;
					case SafetyAnalysisMenu.ExportCRIS:
						// The export form receives null when the module layer is not a
						// CrashMapLayer, since the as cast yields null.
						using (var expCRIS = new CRISExportForm(ModuleLayer as CrashMapLayer,
																Settings as CrashModuleSettings)) {
							expCRIS.ShowDialog(HostingForm);
						}
						break;
					case SafetyAnalysisMenu.Settings:
						using (var settingsForm = new CrashSettingsForm(Settings as CrashModuleSettings)) {
							settingsForm.ShowDialog(HostingForm);
						}
						break;
					default:
						throw new NotImplementedException(mnu.Text + " not implemented");
				}
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Only RadiusInFeet is mirrored into the view's CrashRadius; other property changes are
		/// ignored.
		/// </summary>
		private void _Settings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName.EqualsIgnoreCase("RadiusInFeet")) {
				ViewManager.CurrentView.CrashRadius = _Settings.RadiusInFeet;
			}
		}

		/// <summary>
		/// Flips and saves Quick Load, then re-captions the clicked item to offer the opposite
		/// action; switching it off also asks for the map forms to be shown.
		/// </summary>
		private void _ToggleQuickLoadMenu_Click(object sender, EventArgs e) {
			_Settings.QuickLoad = !_Settings.QuickLoad;
			_Settings.Save();
			var menuCaption = TURN_ON_QUICK_LOAD;
			if (_Settings.QuickLoad) {
				menuCaption = TURN_OFF_QUICK_LOAD;
			}
			else {
				ViewManager.RequestShowMapForms();
			}
			(((ClonableToolStripMenuItem)sender)).Text = menuCaption;
		}

		#endregion

		#region Public and Protected Properties

		/// <summary>
		/// False when no module layer exists or ModuleLayerIsEmpty reports it empty.
		/// </summary>
		public bool HasData {
			get {
				return ModuleLayer != null && !ModuleLayerIsEmpty();
			}
		}

		/// <summary>
		/// Reads the crash layer from the current view rather than ModuleLayer; false when the view
		/// has no crash layer or it is not a CrashMapLayer.
		/// </summary>
		public bool AnimalCrashesIncluded {
			get {
				var crashLayer = ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash] as CrashMapLayer;
				return crashLayer != null && crashLayer.AnimalCrashesVisible;

			}
		}

		public bool IncludeInfluenceAreas { get; set; }

		/// <summary>
		/// Valid only while the dock window is open; otherwise _CrashModuleDockParent is null and
		/// reading this throws.
		/// </summary>
		public Crash SelectedCrash {
			get { return _CrashModuleDockParent.CurrentlySelectedCrash; }
		}


		/// <summary>
		/// Every assignment of a non-null view subscribes to its ActiveLayerChanged; Dispose
		/// removes the handler from whichever view is current at that time.
		/// </summary>
		protected override View CurrentView {
			get {
				return base.CurrentView;
			}
			set {
				base.CurrentView = value;
				if (CurrentView != null) {
					CurrentView.ActiveLayerChanged += CurrentView_ActiveLayerChanged;
				}
			}
		}

		public override ILookupManager Lookups { get { return null; } }

		/// <summary>
		/// Read lazily from the executing assembly's file version and cached; a failure is traced
		/// and the property returns null, so the next read retries.
		/// </summary>
		private string AssemblyFileVersion {
			get {
				if (_AssemblyFileVersion.IsNullOrEmpty()) {
					try {
						//Get assembly's FileVersion.
						FileVersionInfo myFVI = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
						_AssemblyFileVersion = myFVI.FileVersion;
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Getting AssemblyFileVersion: " +
										ex.ToHumanReadableString(), typeof(CrashModuleManager).Name);
					}
				}
				return _AssemblyFileVersion;
			}
		}

		private bool JurisdictionIsRenteno {
			get { return ViewManager.CurrentFrameworkIsRenteno; }
		}

		/// <summary>
		/// Builds the find form on first use with the find settings and the radius current at that
		/// moment, and clears the field on close so the next access builds a new one.
		/// </summary>
		protected override Form FindForm {
			get {
				if (_FindForm == null) {
					_FindForm = new FindCrashForm((BuiltinMapLayer)ModuleLayer, _Settings.FindFeatureFormSettings, _Settings.RadiusInFeet);
					_FindForm.FormClosed += (sender, e) => _FindForm = null;
				}
				return _FindForm;
			}
		}

		#endregion

		#region Public Methods

		public override RoadsoftModuleType ImplementsModule() {
			return RoadsoftModuleType.Crash;
		}

		public override bool RentenoOnly {
			get { return true; }
		}

		public override string Name
		{ [DebuggerStepThrough] get { return "Crash Module"; } }

		protected override string NoDataToReportMessage {
			get {
				return "There is no loaded Crash data to report on. " + Environment.NewLine +
					   "You can import data via the File->Import->Import Crash Data menu.";
			}
		}

		/// <summary>
		/// Public wrapper so callers outside the class hierarchy can show the same no-data text.
		/// </summary>
		public string NoDataMessage {
			get { return NoDataToReportMessage; }
		}

		public override IModuleSettings Settings { [DebuggerStepThrough] get { return _Settings; } }

		public override bool SupportsDataInterface { get { return true; } }

		#endregion
		#region Protected Methods

		/// <summary>
		/// 	Hides animal crashes on the crash map layer.
		/// </summary>
		private void AnimalCrashes_Hide() {
			// The progress helper is disposed on every path, including the early return when the
			// module layer is not a CrashMapLayer.
			using (new ProgressHelper("Hiding Animal Crashes...", HostingForm)) {
				var layer = ModuleLayer as CrashMapLayer;
				if (layer == null) {
					MessageBox.Show(HostingForm, "Unable to get the Crash Map Layer", "Hide Animal Crashes",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Hide animal crashes
				layer.AnimalCrashesVisible = false;
				// Clear CustomSelectionInfo for ModuleLayer (else we crash later in SelectLayerShapesStorageToolStripMenu_Click)
				layer.ClearSelections();
			}
		}

		/// <summary>
		/// Shows animal crashes on the crash map layer again.
		/// </summary>
		private void AnimalCrashes_Restore() {
			using (new ProgressHelper("Restoring Animal Crashes...", HostingForm)) {
				var layer = ModuleLayer as CrashMapLayer;
				if (layer == null) {
					MessageBox.Show(HostingForm, "Unable to get the Crash Map Layer", "Include Animal Crashes",
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Restore animal crashes
				layer.AnimalCrashesVisible = true;
				// Clear CustomSelectionInfo for ModuleLayer (else we crash later in SelectLayerShapesStorageToolStripMenu_Click)
				layer.ClearSelections();
			}
		}

		/// <summary>
		/// Re-captions the map context item and the last Safety Analysis item to match the layer: a
		/// visible state offers Exclude, a hidden one offers Include.
		/// </summary>
		private void AnimalCrashesSync() {
			// Check if animal crashes have been restored; if so, update menu captions to reflect their current state
			var layer = ModuleLayer as CrashMapLayer;
			if (layer == null) {
				MessageBox.Show(HostingForm, "Unable to get the Crash Map Layer", "Sync Animal Crashes",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			var safetyAnalysisMenu = _InitialSafetyAnalysisMenus.Last();
			if (layer.AnimalCrashesVisible) {
				_AnimalCrashMapMenu.Text = ANIMAL_CRASHES_EXCLUDE;
				safetyAnalysisMenu.Text = ANIMAL_CRASHES_EXCLUDE;
			}
			else {
				_AnimalCrashMapMenu.Text = ANIMAL_CRASHES_INCLUDE;
				safetyAnalysisMenu.Text = ANIMAL_CRASHES_INCLUDE;
			}
		}

		/// <summary>
		/// Returns each UpdateVersionEnum with its NeedsUpdating flag, ordered by version; the
		/// NOLOCK hint keeps the read from waiting on writers.
		/// </summary>
		private DataTable CheckNeedsUpdating() {
			return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, 
				"SELECT UpdateVersionEnum, NeedsUpdating FROM dbo.Crash_Update WITH(NOLOCK) ORDER BY UpdateVersionEnum");
		}

		/// <summary>
		/// Closing the dock window raises its FormClosed handler, which clears the field.
		/// </summary>
		public override void Close() {
			if (_CrashModuleDockParent != null) {
				_CrashModuleDockParent.Close();
			}
		}

		/// <summary>
		/// Managed cleanup runs once: a repeated or re-entrant call returns early; otherwise each
		/// unhook, form close and temp-file sweep has its own try, so one failure does not skip the
		/// rest, and base.Dispose runs at the end.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// First check if we're called from our dispose method or the destructor
			if (disposing) {
				if (this.IsDisposed == true || this.IsDisposing == true) {
					return;
				}

				// Prevent other threads from calling dispose
				Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

				// CompareExchange installs a lock object only if none exists yet, so concurrent
				// callers share one lock.
				lock (_DisposeLock) {
					IsDisposing = true;
					OnDisposing();

					try {
						if (_Settings != null) {
							_Settings.PropertyChanged -= _Settings_PropertyChanged;
						}
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") unhooking Settings.PropertyChanged: " + ex.ToHumanReadableString(),
										typeof(CrashModuleManager).Name);
					}
					try {
						if (_DataInterfaceForm != null) {
							_DataInterfaceForm.Close();
						}
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") closing CrashDataInterfaceForm: " + ex.ToHumanReadableString(),
										typeof(CrashModuleManager).Name);
					}
					try {
						if (_IntRankingForm != null) {
							_IntRankingForm.Close();
						}
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") closing _IntRankingForm: " +
										ex.ToHumanReadableString(), typeof(CrashModuleManager).Name);
					}
					try {
						if (CurrentView != null) {
							CurrentView.ActiveLayerChanged -= CurrentView_ActiveLayerChanged;
						}
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") unhooking CurrentView.ActiveLayerChanged: " + ex.ToHumanReadableString(),
										typeof(CrashModuleManager).Name);
					}
					try {
						if (CurrentView != null && ModuleLayer != null) {
							ModuleLayer.CustomSelectionInfoActionRequested -= ModuleLayer_CustomSelectionInfoActionRequested;
						}
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") unhooking this.ModuleLayer.CustomSelectionInfoActionRequested: " + ex.ToHumanReadableString(),
										typeof(CrashModuleManager).Name);
					}

					// Remove UD-10s that are older than 5 days.
					try {
						string temp = Path.Combine(Path.GetTempPath(), UD10Downloader.UD10TEMPFOLDER);
						if (Directory.Exists(temp)) {
							DirectoryInfo dInfo = new DirectoryInfo(temp);
							foreach (FileInfo fInfo in dInfo.GetFiles("*.pdf")) {
								// Age is measured from creation time in UTC: a PDF created six
								// days ago is past five days and deleted, one created four days
								// ago stays.
								if (DateTime.UtcNow - fInfo.CreationTimeUtc > TimeSpan.FromDays(5)) {
									try	{ File.Delete(fInfo.FullName); }
									catch (Exception ex2) {
										Trace.WriteLine("Swallowed exception (" + ex2.GetType().Name +
											") Deleting temp file (" +
											fInfo + "): " + ex2.ToHumanReadableString(), typeof(CrashModuleManager).Name);
									}
								}
							}
						}
					}
					catch (Exception ex) {
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
										") deleting old UD-10 temp files: " + ex.ToHumanReadableString(),
										typeof(CrashModuleManager).Name);
					}

					IsDisposing = false;
				}
			}
			// Call the dispose method of the base class
			base.Dispose(disposing);
		}

		/// <summary>
		/// Acts only while the crash layer is active, needs at least one selected crash, rejects
		/// 1000 or more, and asks for confirmation above 250, so e.g. 300 selected prompts while
		/// 999 is the largest count allowed.
		/// </summary>
		private void DownloadUD10sForSelection() {
			try {
				if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Crash) {
					return;
				}
				if (ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty) {
					MessageBox.Show(HostingForm, "One or more crashes must be selected to download UD-10s.",
									"No selection found.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				var selUids = ViewManager.CurrentView.ActiveLayer.SelectedUIDs.Count();
				if (selUids >= 1000) {
					MessageBox.Show(HostingForm, "UD-10 downloads are limited to selections of 999 or less.",
									"Download UD-10s for Selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if (selUids > 250) {
					if (MessageBox.Show(HostingForm, "Downloading more than 100 UD-10s at a time may result in long delays and could result in timeouts. Continue?", 
						"Download UD-10s for Selection", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) {
						return;
					}
				}
				// Crash IDs come from the CrashID column of the selection info table; the
				// assertion checks in debug builds that there is one row per selected UID.
				var crashIDs = ViewManager.CurrentView.ActiveLayer.SelectionInfoDataTable.AsEnumerable()
										 .Select(r => (int)r["CrashID"]).ToList();
				Debug.Assert(selUids == crashIDs.Count, "Count mismatch!");
				UD10Form.DownloadUD10s(_Settings, crashIDs);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void EditCrashLocation(int crashID) {
			try
			{
				MessageBox.Show(HostingForm, "Edit crash location functionality not yet available.", "Edit Crash Location", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Builds the module's menu contributions keyed by host menu; each MenuType is added at
		/// most once, since Dictionary.Add throws on a repeated key, and items that later code must
		/// change are kept in fields.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus() {
			var menus = new Dictionary<MenuType, List<ToolStripItem>>();

			var modulePerms = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash];
			// Admin here means ReadWrite permission on the Crash module; it enables only the
			// settings reset item.
			var isCrashAdmin = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] == ModulePermissions.ReadWrite;

			// Import is offered only in Renteno frameworks and is enabled for power users on
			// writable databases.
			if (JurisdictionIsRenteno) {
				var m = new ClonableToolStripMenuItem("Import Crash Data...", null, ImportCrashMenu_Click)
					{
						Enabled = CoreUtils.GlobalUserInfo.IsPowerUser && !CoreUtils.GlobalUserInfo.ReadOnly
					};
				var lst = new List<ToolStripItem>();
				lst.Add(m);
				menus.Add(MenuType.Import, lst);
			}

			// Repurposing as Export instead of Print Screen
			bool printDisabled = false;
			// Export appears only in a JALLETEC jurisdiction whose database is the JALLETEC crash
			// database.
			if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionType == FWJurisdictionType.JALLETEC || printDisabled) {
				if (CoreDBUtils.IsJALLETECCrashDB) {
					var mExport = new
						ClonableToolStripMenuItem("Export Crash Data to File...", null,
												  SafetyAnalysisMenu_Click) {
													Enabled = CoreUtils.GlobalUserInfo.IsPowerUser,
													Tag = SafetyAnalysisMenu.ExportCRIS
												  };

					var lst = new List<ToolStripItem>();
					lst.Add(mExport);
					menus.Add(MenuType.Export, lst);
				}
			}
			// The caption offers the opposite of the saved Quick Load state; the item is visible
			// only in JALLETEC jurisdictions.
			var quickLoadCaption = TURN_ON_QUICK_LOAD;
			if (_Settings.QuickLoad) {
				quickLoadCaption = TURN_OFF_QUICK_LOAD;
			}
			var mnuOpenSMS = new ClonableToolStripMenuItem(quickLoadCaption, null, _ToggleQuickLoadMenu_Click)
			{ ToolTipText = "Toggle setting to open the SMS Crash Data Interface with the map invisible (Quick Load).",
				Visible = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.JALLETEC
			};
			var mnuList = new List<ToolStripItem>();
			mnuList.Add(mnuOpenSMS);
			menus.Add(MenuType.Edit, mnuList);

			// Kept in a field so AnimalCrashesSync can re-caption its last item later.
			_InitialSafetyAnalysisMenus = GetSafetyAnalysisMenus();
			menus.Add(MenuType.SafetyAnalysis, _InitialSafetyAnalysisMenus);

			var reportsMenuListSubset = new List<ToolStripItem>();
			// Enabled for any Crash permission other than None.
			var reportsMenuItem = new ClonableToolStripMenuItem("Crash Reporting...", Properties.Resources.crash_report,
																ReportsMenu_Click)
				{Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != ModulePermissions.None};
			reportsMenuListSubset.Add(reportsMenuItem);
			menus.Add(MenuType.Reports, reportsMenuListSubset);

			var modulesMenuListSubset = new List<ToolStripItem>();
			var modCrashResetSettings = new ClonableToolStripMenuItem("Reset Crash Settings...",
																	  Shared.Properties.Resources.arrow_refresh,
																	  _ResetCrashSettingsMenuItem_Click)
				{ Enabled = isCrashAdmin };


			var modMenuCrashSubSet = new ClonableToolStripMenuItem("Crash", Properties.Resources.CarCrash);
			modMenuCrashSubSet.DropDownItems.Add(modCrashResetSettings);
			// Clearing crash data is offered only outside JALLETEC jurisdictions.
			if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionType != FWJurisdictionType.JALLETEC) {
				// Enabled only for power users on writable databases.
				var mCrashClearTable = new ClonableToolStripMenuItem("Clear Crash Data...", Properties.Resources.DeleteHS,
					_ClearCrashDataMenuItem_Click) {
						Enabled = CoreUtils.GlobalUserInfo.IsPowerUser && !CoreUtils.GlobalUserInfo.ReadOnly
					};
				modMenuCrashSubSet.DropDownItems.Add(mCrashClearTable);
			}
			modulesMenuListSubset.Add(modMenuCrashSubSet);
			menus.Add(MenuType.Modules_AddModule, modulesMenuListSubset);

			var mnuResetDockPanelSettings = new ClonableToolStripMenuItem("Reset Crash Module Dock Window Layout...",
																  Shared.Properties.Resources.arrow_refresh,
				_ResetModuleDockPanelSettingsMenuItem_Click);
			var mnuResetModuleSettings = new ClonableToolStripMenuItem("Reset Crash Module Settings...", 
				Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click);

			var mnuWindowListSubset = new List<ToolStripItem>();
			// The Window and Modules menus receive clones, so each holds its own item instance.
			mnuWindowListSubset.Add(mnuResetDockPanelSettings.Clone());
			menus.Add(MenuType.Window, mnuWindowListSubset);

			var mnuModuleListSubset = new List<ToolStripItem>();
			mnuModuleListSubset.Add(mnuResetModuleSettings.Clone());
			menus.Add(MenuType.Modules_RemoveModule, mnuModuleListSubset);

			var mapContextMenuListSubset = new List<ToolStripItem>();

			// Initial visibility matches the layer active now; CurrentView_ActiveLayerChanged
			// keeps it in step afterwards.
			_MapContextToolstripSeparator = new ToolStripSeparator();
			_MapContextToolstripSeparator.Visible = ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash;
			mapContextMenuListSubset.Add(_MapContextToolstripSeparator);

			// Enabled for any Crash permission whose numeric value is nonzero.
			_CrashDataInterfaceMapMenu = new ClonableToolStripMenuItem("View Crash Data in SMS Crash Data Interface...",
				Properties.Resources.CarCrash, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.SMSCrashView,
				Enabled = (int) CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0,
				Visible = ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash
			};
			mapContextMenuListSubset.Add(_CrashDataInterfaceMapMenu);

			if (JurisdictionIsRenteno) {
				_DownloadSelectedUD10sMapMenu = new ClonableToolStripMenuItem("Download UD-10s for current map selection...",
					Properties.Resources.pdf, SafetyAnalysisMenu_Click) {
					Tag = SafetyAnalysisMenu.UD10Download,
					Enabled = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0,
					Visible = ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash
				};
				mapContextMenuListSubset.Add(_DownloadSelectedUD10sMapMenu);
			}

			var animalCrashesMenuCaption = string.Empty;
			// The initial caption comes from saved user settings, not from the layer;
			// AnimalCrashesSync realigns it after the first toggle.
			if (UserSettings.Load().AnimalCrashesVisible) {
				animalCrashesMenuCaption = ANIMAL_CRASHES_EXCLUDE;
			}
			else {
				animalCrashesMenuCaption = ANIMAL_CRASHES_INCLUDE;
			}
			_AnimalCrashMapMenu = new ClonableToolStripMenuItem(animalCrashesMenuCaption, null,
																SafetyAnalysisMenu_Click)
				{
					Tag = SafetyAnalysisMenu.AnimalCrashes,
					Enabled = ((int) CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0),
					Visible = ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Crash
				};
			mapContextMenuListSubset.Add(_AnimalCrashMapMenu);
			menus.Add(MenuType.Map, mapContextMenuListSubset);

			var debugMenu = new List<ToolStripItem>();
			// Debug item that opens a new chart map form on each click, outside the
			// single-instance tracking used by the Segment Chart Map item.
			var fooMenuItem = new ClonableToolStripMenuItem("Crash Map Rendering...", null, fooMapRendering_Click);
			debugMenu.Add(fooMenuItem);
			menus.Add(MenuType.Debug, debugMenu);

			return menus;
		}


		private void fooMapRendering_Click(object sender, EventArgs e) {
			var mapLabelForm = new CrashSegmentChartMapForm(this, _Settings);
			mapLabelForm.Show(HostingForm);
		}

		private void FooMenu_Click(object sender, EventArgs e) {

		}

		/// <summary>
		/// Builds the Safety Analysis menu in display order; the separators and the Renteno-only
		/// and JALLETEC-only groups shift positions, so the handler relies on Tag codes rather than
		/// indexes, and the animal crash toggle is added last when the module layer is a
		/// CrashMapLayer.
		/// </summary>
		private List<ToolStripItem> GetSafetyAnalysisMenus() {
			var menus = new List<ToolStripItem>();
			// Most items need a nonzero Crash permission; the two documentation items and the
			// animal crash toggle carry no such restriction.
			var isCrashVisible = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0;
			var mnuLaunchSMS = new ClonableToolStripMenuItem("SMS Crash Data Interface...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.SMSCrashView,
				Enabled = isCrashVisible
			};
			menus.Add(mnuLaunchSMS);
			var mnuReport = new ClonableToolStripMenuItem("Crash Reporting...", null, ReportsMenu_Click) { Enabled = isCrashVisible };
			menus.Add(mnuReport);
			menus.Add(new ToolStripSeparator());
			var mnuIntRank = new ClonableToolStripMenuItem("Intersection Ranking...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.IntersectionRanking,
				Enabled = isCrashVisible
			};
			menus.Add(mnuIntRank);
			var mnuSegRank = new ClonableToolStripMenuItem("Segment Ranking...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.SegmentRanking,
				Enabled = isCrashVisible
			};
			menus.Add(mnuSegRank);
			// Curve and interchange ranking exist only in Renteno frameworks.
			if (JurisdictionIsRenteno) {
				var mnuCurveRank = new ClonableToolStripMenuItem("Curve Ranking...", null, SafetyAnalysisMenu_Click) {
					Tag = SafetyAnalysisMenu.CurveRanking,
					Enabled = isCrashVisible
				};
				menus.Add(mnuCurveRank);
				var mnuInterchangeRank = new ClonableToolStripMenuItem("Interchange Ranking...", null, SafetyAnalysisMenu_Click) {
					Tag = SafetyAnalysisMenu.InterchangeRanking,
					Enabled = isCrashVisible
				};
				menus.Add(mnuInterchangeRank);
				menus.Add(new ToolStripSeparator());
			}
			var mnuCollisionDiagram = new ClonableToolStripMenuItem("Collision Diagram...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.CollisionDiagram,
				Enabled = isCrashVisible
			};
			menus.Add(mnuCollisionDiagram);

			var mnuCrashMapRendering = new ClonableToolStripMenuItem("Crash Segment Chart Map...", null, SafetyAnalysisMenu_Click)
			{
				Tag = SafetyAnalysisMenu.SegmentChartMap,
				Enabled = isCrashVisible
			};
			menus.Add(mnuCrashMapRendering);


			var mnuTrendAnalysis = new ClonableToolStripMenuItem("Trend Analysis...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.TrendAnalysis,
				Enabled = isCrashVisible
			};
			menus.Add(mnuTrendAnalysis);
			menus.Add(new ToolStripSeparator());
			var mnuSetupWeights = new ClonableToolStripMenuItem("Setup Weights for Intersection Ranking...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.WeightsForRanking,
				Enabled = isCrashVisible
			};
			menus.Add(mnuSetupWeights);
			// Export appears only in a JALLETEC jurisdiction with a JALLETEC crash database, and
			// only power users can use it.
			if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.JurisdictionType == FWJurisdictionType.JALLETEC && CoreDBUtils.IsJALLETECCrashDB) {
				menus.Add(new ToolStripSeparator());
				var mExport = new
					ClonableToolStripMenuItem("Export Crash Data to File...", null,
												SafetyAnalysisMenu_Click) {
												Enabled = CoreUtils.GlobalUserInfo.IsPowerUser,
												Tag = SafetyAnalysisMenu.ExportCRIS
											};
				menus.Add(mExport);
			}
			var mnuNCHRP = new ClonableToolStripMenuItem("NCHRP Documentation...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.NCHRPDocs,
			};
			menus.Add(mnuNCHRP);
			var mnuHSPTS = new ClonableToolStripMenuItem("HSPTS Documentation...", null, SafetyAnalysisMenu_Click) {
				Tag = SafetyAnalysisMenu.HSPTSDocs,
			};
			menus.Add(mnuHSPTS);

			if (JurisdictionIsRenteno) {
				menus.Add(new ToolStripSeparator());
				var mnuDownloadSelectedUD10s = new ClonableToolStripMenuItem("Download UD-10s for current map selection...",
					Properties.Resources.pdf, SafetyAnalysisMenu_Click) {
					Tag = SafetyAnalysisMenu.UD10Download,
					Enabled = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0
				};
				menus.Add(mnuDownloadSelectedUD10s);
				// The search item calls UD10Form directly instead of dispatching through a Tag
				// code.
				var ud10SearchMenu = new ClonableToolStripMenuItem("Search for UD-10s...", null, (sender, e) => {
					UD10Form.ShowSearch(_Settings, HostingForm);
				}) {
					Enabled = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0
				};
				menus.Add(ud10SearchMenu);
				menus.Add(new ToolStripSeparator());
				var mnuSettings = new ClonableToolStripMenuItem("Safety Analysis Settings...",
					Properties.Resources.settings, SafetyAnalysisMenu_Click) {
						Tag = SafetyAnalysisMenu.Settings,
						Enabled = (int)CoreUtils.GlobalUserInfo[RoadsoftModuleType.Crash] != 0
					};
				menus.Add(mnuSettings);
			}

			var acInclusionMenuCaption = string.Empty;
			// Without a CrashMapLayer the toggle is left out; with one, the caption starts from
			// the layer's current visibility.
			var cLayer = ModuleLayer as CrashMapLayer;
			if (cLayer != null) {
				if (cLayer.AnimalCrashesVisible) {
					acInclusionMenuCaption = ANIMAL_CRASHES_EXCLUDE;
				}
				else {
					acInclusionMenuCaption = ANIMAL_CRASHES_INCLUDE;
				}
				menus.Add(new ToolStripSeparator());
				var mnuAnimalCrashes = new ClonableToolStripMenuItem(acInclusionMenuCaption, null, SafetyAnalysisMenu_Click) {
					Tag = SafetyAnalysisMenu.AnimalCrashes,
				};
				menus.Add(mnuAnimalCrashes);
			}
			return menus;
		}

		/// <summary>
		/// Imports the crash layer of the local distribution: it checks that the distribution file
		/// exists, obtains EULA agreement, runs the import dialog, rebuilds indexes, then loads or
		/// refreshes the crash layer, makes it visible and active, and reapplies labels, legend and
		/// any saved filter.
		/// </summary>
		public override void ImportStaticData() {
			try {
				var distrib = CoreDBUtils.GetLocalDataDistributionInfo(HostingForm,
																	   ViewManager.CurrentFrameworkVersionInfo,
																	   FrameworkLoadType.Static);
				if (distrib == null) {
					return;
				}
				// Import Crash Data
				var info = distrib.GetDistributionFileInfoForLayer(RoadsoftLayerType.Crash);

				// The layer's FileName serves as a search pattern in the distribution folder
				// itself, not its subfolders.
				if (Directory.GetFiles(distrib.Folder, info.FileName, SearchOption.TopDirectoryOnly).Length == 0) {
					MessageBox.Show(HostingForm, "Crash data does not exist for the current Roadsoft Distribution.",
									"Import Crash Data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (!CrashEULAForm.GetEULAAgreement(HostingForm)) {
					return;
				}

				DialogResult dr = DialogResult.Cancel;
				using (var crashImportForm = new ImportCrashForm(info)) {
					dr = crashImportForm.ShowDialog(HostingForm);
				}
				if (dr != DialogResult.OK) {
					return;
				}

				CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, HostingForm);

				BuiltinMapLayer layer = null;
				// Lets silence those annoying FlexGrid Hushes
				using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync)) {

					View currentView = ViewManager.CurrentView;

					//Load layer...
					string labelField = String.Empty;
					bool hadLabels = false;
					// An already loaded crash layer has its label field and label visibility
					// recorded here and reapplied after the refresh; a freshly loaded one has
					// nothing to reapply.
					if (!ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Crash)) {
						layer = View.LoadBuiltInLayer(ref currentView, RoadsoftLayerType.Crash);
					}
					else {
						layer = (BuiltinMapLayer)currentView.MapLayers[RoadsoftLayerType.Crash];
						labelField = layer.VectorParameters.Labels.Field;
						hadLabels = layer.VectorParameters.Labels.Visible;
					}
					layer.Visible = true;
					currentView.ActiveLayer = currentView.MapLayers[RoadsoftLayerType.Crash];

					//...wait for Road Summary info...
					layer.PopulateUserFeatureTable();
					//...wait for Conditional Visibility column update...
					layer.UpdateConditionalVisibilityData();
					//...wait for label/legend reapplying.
					if (!labelField.IsNullOrEmpty() && hadLabels) {
						//WE MUST NOT CALL UPDATE BEFORE THE NEXT TWO LINES
						layer.LabelManager.ApplyLabelFieldDataToLayer(labelField);
						layer.VectorParameters.Labels.Visible = true;
					}
					layer.RSLegendManager.ReapplyLegendFieldsToLayer(layer.UserFeatureTableName);
				}
				//so Update be called once either way
				layer.Update();
				// A layer without a filter builder receives the module's one, and a layer with a
				// saved filter (FilterID > 0) has it reapplied on the UI thread.
				if (layer.FilterBuilder == null) {
					layer.FilterBuilder = FilterBuilder;
					SetFilterBuilderMapLayer();
				}
				if (layer.FilterID > 0) {
					HostingForm.DoOnUIThread(() => layer.FilterBuilder.ApplyFilter(SynchronizationContext.Current));
				}
			}
			catch (Exception ex) {
				HostingForm.Cursor = Cursors.Default;
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Runs after base setup: installs the Crash data access layer and the report engine, which
		/// reads _Settings, so InitializeSettings must already have run; it then wires the layer's
		/// SMS request and selection-action events, settles Quick Load and pushes the saved radius
		/// to the view.
		/// </summary>
		public override void Initialize(ViewManager viewManager) {
			base.Initialize(viewManager);
			OM.DAL.OMDAL = new CrashSQLServerDataAccessLayer();
			ReportEngine = new CrashReportEngine(this, _Settings.ReportFormSettings);

			var cLayer = ModuleLayer as CrashMapLayer;
			if (cLayer != null) {
				cLayer.SMSInterfaceRequested += (sender, e) => ShowSMSCrashInterface();
			}

			// In a JALLETEC jurisdiction with a JALLETEC crash database, Quick Load is switched on
			// and saved once, the first time it is found off; QuickLoadInitialized then stays
			// true, so a user who turns it off later is not overridden, and with Quick Load on the
			// SMS interface opens straight away.
			if (viewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.JALLETEC && CoreDBUtils.IsJALLETECCrashDB) {
				if (!_Settings.QuickLoad && !_Settings.QuickLoadInitialized) {
					_Settings.QuickLoad = true;
					_Settings.QuickLoadInitialized = true;
					_Settings.Save();
				}
				if (_Settings.QuickLoad) {
					ShowSMSCrashInterface();
				}
			}
			else {
				// Outside the JALLETEC crash database, Quick Load is forced off for this session.
				// The change is not saved, so the stored value is left untouched.
				_Settings.QuickLoad = false;
			}
			// The view manager's flag follows the settings, including the unsaved override above.
			ViewManager.QuickLoad = _Settings.QuickLoad;

			if (cLayer != null) {
				ModuleLayer.CustomSelectionInfoActionRequested += ModuleLayer_CustomSelectionInfoActionRequested;
			}
			ViewManager.CurrentView.CrashRadius = _Settings.RadiusInFeet;
		}

		/// <summary>
		/// Settings saved in the database win over defaults; either way they are initialized for
		/// this module and hooked for radius changes.
		/// </summary>
		protected override void InitializeSettings() {
			var crashSettings = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Crash, typeof(CrashModuleSettings));
			if (crashSettings == null) {
				Trace.WriteLine("Initializing settings to their default state.", typeof(CrashModuleManager).Name);
				_Settings = new CrashModuleSettings();
			}
			else {
				Trace.WriteLine("Initializing settings to their saved state.", typeof(CrashModuleManager).Name);
				_Settings = (CrashModuleSettings)crashSettings;
			}
			_Settings.Initialize(this, RoadsoftModuleType.Crash);
			_Settings.PropertyChanged += _Settings_PropertyChanged;
		}

		protected override void InstantiateFilterBuilder() {
			FilterBuilder = new CrashFilterBuilder(this);
		}

		private bool IsCrashLayerLoaded() {
			return IsCrashLayerLoaded("You have no Crash data to report on.", "Safety Analysis",
									  "Crash Layer must be loaded for Safety Analysis.");
		}

		/// <summary>
		/// Two checks in order: the crash layer has data at all, then the current view actually
		/// holds the crash layer; the first failure shows its message and returns false.
		/// </summary>
		private bool IsCrashLayerLoaded(string noDataMessage, string noDataCaption, string noLayerMessage) {
			if (BuiltinMapLayer.IsLayerEmpty(RoadsoftLayerType.Crash)) {
				MessageBox.Show(HostingForm, noDataMessage, noDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash.LegacyName] == null) {
				MessageBox.Show(HostingForm, noLayerMessage, noDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		public override bool IsModuleOpen() {
			return false;
		}

		public override void SetCurrentModuleInfo(ModuleInfo info) {
		}

		public override void Show() {
			Show(null);
		}

		/// <summary>
		/// Opens or re-shows the crash dock window: a missing module layer is loaded first, a crash
		/// must be selected, and a new window gets the three handlers that its FormClosed handler
		/// later removes, while an existing one takes the new info, if any, before showing.
		/// </summary>
		public override void Show(object args) {
			if (ModuleLayer == null) {
				SneakyLoadLayer();
			}

			ModuleInfo info = null;
			// GetType equality means an instance of a type derived from ModuleInfo is ignored
			// here.
			if (args != null && args.GetType() == typeof(ModuleInfo)) {
				info = (ModuleInfo)args;
			}

			// Check to see if we have a selection
			if (ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Crash].IsSelectionEmpty) {
				MessageBox.Show(HostingForm, "Please select a crash to view in the Module.", "No selection found.",
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (_CrashModuleDockParent == null) {
				_CrashModuleDockParent = new CrashModuleDockParent(this, ViewManager, _Settings, info);
				//Hook up the pointdockparent to the main winform and the event handler
				_CrashModuleDockParent.FormClosed += _CrashModuleDockParent_FormClosed;
				_CrashModuleDockParent.EditPointEvent += _CrashModuleDockParent_EditPointEvent;
				_CrashModuleDockParent.PrintCrashRequested += _CrashModuleDockParent_PrintCrashRequested;
				if (_CrashModuleDockParent.IsDisposed) {
					_CrashModuleDockParent.Dispose();
				}

				ShowForm(_CrashModuleDockParent);
			}
			else {
				if (info != null) {
					_CrashModuleDockParent.SetCurrentModuleInfo(info);
				}

				_CrashModuleDockParent.Show();
			}
		}

		public override void ShowDataInterface() {
			ShowSMSCrashInterface();
		}

		/// <summary>
		/// Same single-instance pattern as the ranking forms, with construction wrapped in a
		/// progress helper while the form populates its crash data grid.
		/// </summary>
		private void ShowSMSCrashInterface() {
			try {
				if (_DataInterfaceForm == null) {
					using (new ProgressHelper("Populating Crash Data Grid...", HostingForm)) {
						_DataInterfaceForm = new CrashDataInterfaceForm(this, _Settings);
						if (_DataInterfaceForm.NotLoaded) {
							_DataInterfaceForm = null;
							return;
						}
						_DataInterfaceForm.FormClosed += (s, fcea) => {
							_DataInterfaceForm.Dispose();
							_DataInterfaceForm = null;
						};
						_DataInterfaceForm.StartPosition = FormStartPosition.Manual;
						_DataInterfaceForm.Location = new Point(HostingForm.Location.X +
																(HostingForm.Width - _DataInterfaceForm.Width)/2,
																HostingForm.Location.Y +
																(HostingForm.Height - _DataInterfaceForm.Height)/2);
						_DataInterfaceForm.Show(HostingForm);
					}
				}
				else {
					_DataInterfaceForm.Show();
				}
			}
			catch (Exception ex) {
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}



		#endregion

	}
}
