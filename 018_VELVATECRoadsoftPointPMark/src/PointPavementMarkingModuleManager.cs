/*
 * Runs the point pavement marking module: it loads its settings, builds menus that are enabled by
 * the user's permission level, and writes new or moved markings to the database before it mirrors
 * them on the map layer. The dock window is created on demand in Show; its add, edit and print
 * events come back to the handlers here, and its FormClosed event removes those handlers again.
 * Initialize reads _Settings when it builds the report engine, so InitializeSettings must have
 * filled that field before Initialize runs. Every user-facing entry point catches its own
 * exceptions and shows them over the hosting form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.PointPMark.OM;
using VELVATEC.Roadsoft.PointPMark.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.OM;
using LorlaRel.RENNORIX;
using DALRINOR.Common.DB.PCL;
using RSSharedType = DALRINOR.Roadsoft.Shared.PCL;
using SharedPCLType = DALRINOR.Roadsoft.Shared.PCL;
using System.Linq;

namespace VELVATEC.Roadsoft.PointPMark
{
	/// <summary>
	/// Module manager for point pavement markings, plugged into the shared module framework through
	/// the ModuleManagerBase overrides below.
	/// </summary>
	public class PointPavementMarkingModuleManager : ModuleManagerBase
	{
		#region Private and protected variables

		/// <summary>
		/// Loaded by InitializeSettings, either from the database or as defaults; read by
		/// Initialize, FindForm, Show and the reset handler.
		/// </summary>
		private PointPavementMarkingModuleSettings _Settings;
		/// <summary>
		/// Null whenever no dock window is open. Show sets it and the FormClosed handler clears it,
		/// so a non-null value is how Close and the reset handlers know a window exists.
		/// </summary>
		private PointMarkModuleDockParent _PointMarkModuleDockParent = null;

		#endregion //Private variables

		#region Private methods

		/// <summary>
		/// Resets the dock window layout and passes along whether a module window is currently
		/// open.
		/// </summary>
		private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				this.ResetDockWindowState(this._PointMarkModuleDockParent != null);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this.HostingForm);
			}
		}

		/// <summary>
		/// Resets the stored module settings and, like the layout reset, tells the base whether a
		/// dock window is currently open.
		/// </summary>
		private void _ResetModuleSettings_Click(object sender, EventArgs e)
		{
			try
			{
				ResetModuleSettings(this._PointMarkModuleDockParent != null, this.Settings, RoadsoftModuleType.PointPavementMarking);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this.HostingForm);
			}
		}

		/// <summary>
		/// Checks run in a fixed order before a point is placed: full access first, then the active
		/// layer, then loading the module layer, then checking that layer is still usable.
		/// </summary>
		private void AddFeatureMenu_Click(object sender, EventArgs e)
		{
			try
			{
				// Only FullAccess passes this check; read-only access and no access both stop here
				// with a message.
				if (VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[SharedPCLType.RoadsoftModuleType.PointPavementMarking] != RSSharedType.ModulePermissions.FullAccess)
				{
					MessageBox.Show(HostingForm, "You do not have sufficient rights to add features to the Point Pavement Marking Layer.", "Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				// A new marking is placed either from the road layer or from the module's own
				// layer; any other active layer is refused.
				if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road &&
					ViewManager.CurrentView.ActiveLayer.RSLayerType != SharedUtils.GetLayerForModule(RoadsoftModuleType.PointPavementMarking))
				{
					MessageBox.Show(HostingForm, "To add a Point Pavement Marking, your Active Layer must either be the Road Layer or the Point Pavement Marking Layer.", "Unable to add Point Pavement Marking", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				// The layer may not be on the map yet, so a load is attempted here; the result is
				// checked again just below because the load can leave it null.
				if (this.ModuleLayer == null)
				{
					SneakyLoadLayer();
				}

				var pPMLayer = this.ModuleLayer;
				if (pPMLayer == null || pPMLayer.IsDisposing || pPMLayer.IsDisposed)
				{
					MessageBox.Show(HostingForm, "Cannot add Point Pavement Marking...unable to load Point Pavement Marking Layer to Map Viewer.", "Cannot Add Point Pavement Marking", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				AddNewPointMark();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
			finally
			{
				// Runs on every exit, including the early returns, so the cursor never stays in a
				// busy state.
				HostingForm.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The dock window's add request goes through the same add path as the menu item, but
		/// without that item's permission and layer checks.
		/// </summary>
		private void _PointMarkModuleDockParent_AddNewPointEvent(PointEventArgs e)
		{
			try
			{
				this.AddNewPointMark();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Handles the dock window's edit request for the marking whose ID arrives in the event
		/// args.
		/// </summary>
		private void _PointMarkModuleDockParent_EditPointEvent(PointEventArgs e)
		{
			try
			{
				//bring up the edit marking location dialog
				this.EditPointMarkLocation(e.ID);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Removes all four handlers attached in Show and clears the field, so the next Show builds
		/// and wires a fresh window instead of reusing a closed one.
		/// </summary>
		private void _PointMarkModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
		{
			this._PointMarkModuleDockParent.FormClosed -= _PointMarkModuleDockParent_FormClosed;
			this._PointMarkModuleDockParent.AddNewPointEvent -= _PointMarkModuleDockParent_AddNewPointEvent;
			this._PointMarkModuleDockParent.EditPointEvent -= _PointMarkModuleDockParent_EditPointEvent;
			this._PointMarkModuleDockParent.PrintPointMarkRequested -= _PointMarkModuleDockParent_PrintPointMarkRequested;

			this._PointMarkModuleDockParent = null;
		}

		/// <summary>
		/// Report data is generated inside a modal progress form. The lambda sets the captured
		/// hasData flag, and that flag decides whether the viewer opens or a no-data message
		/// appears.
		/// </summary>
		private void _PointMarkModuleDockParent_PrintPointMarkRequested(int PMarkID)
		{
			bool hasData = false;
			using (LongProcessRunnerForm frm = new LongProcessRunnerForm(()
				=> { hasData = ((PointPavementMarkingReportEngine)this.ReportEngine).GeneratePrintPMarkData(PMarkID); }, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				frm.ShowDialog(this.HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData)
			{
				// Selects the single-marking report by ID and adds a cover sheet before the viewer
				// renders the engine's data.
				this.ReportEngine.Options = new ReportEngineOptions() { ReportID = "PrintPMark", IncludeCoverSheet = true };

				using (ReportEngineReportViewerForm viewerForm = new ReportEngineReportViewerForm(this.ReportEngine))
				{
					viewerForm.ShowDialog(this.HostingForm);
				}
			}
			else
			{
				MessageBox.Show(this.HostingForm, "No data found for the selected support.", "Print Point Mark", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void reportsMenu_Click(object sender, EventArgs e)
		{
			this.ShowReportsForm();
		}

		/// <summary>
		/// Opens the attached-documents form for this module and shows any exception over the
		/// hosting form.
		/// </summary>
		private void docsMenu_Click(object sender, EventArgs e)
		{
			try
			{
				// Files are grouped by FSID and only the first of each group is kept, so a stored
				// file linked more than once appears once in the list.
				using (DocAssetInfoForm frm = new DocAssetInfoForm(
						((FileStoreManager)this.FileManager).GetFiles(RoadsoftModuleType.PointPavementMarking)
							.GroupBy(q => q.FSID).Select(ret => ret.First()).ToList(),
				(FileStoreManager)this.FileManager, this.ViewManager, RoadsoftModuleType.PointPavementMarking, RoadsoftLayerType.PointPavementMarking))
				{
					frm.ShowDialog(this.HostingForm);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this.HostingForm);

			}
		}

		#endregion //Private methods

		#region Overrides

		/// <summary>
		/// Lookups come from the OM singleton rather than a per-manager instance.
		/// </summary>
		public override SharedPCLType.ILookupManager Lookups
		{
			get
			{
				return OM.Lookups.Instance();
			}
		}

		/// <summary>
		/// Creates the find form lazily and caches it. Closing the form clears the cache, so the
		/// next access builds a new one instead of returning a disposed form.
		/// </summary>
		protected override Form FindForm
		{
			get
			{
				if (_FindForm == null)
				{
					_FindForm = new FindPointPMarkForm((BuiltinMapLayer)(object)ModuleLayer, _Settings.FindFeatureFormSettings);
					_FindForm.FormClosed += (sender, e) => { _FindForm = null; };
				}
				return _FindForm;
			}
		}
		/// <summary>
		/// Identifies which Roadsoft module this manager serves; the permission checks use the same
		/// enum value.
		/// </summary>
		public override SharedPCLType.RoadsoftModuleType ImplementsModule()
		{
			return SharedPCLType.RoadsoftModuleType.PointPavementMarking;
		}
		public override string Name
		{
			[DebuggerStepThrough()]
			get
			{
				return "Point Pavement Marking Module"; //do not localize
			}
		}
		public override IModuleSettings Settings
		{
			[DebuggerStepThrough()]
			get
			{
				return this._Settings;
			}
		}
		/// <summary>
		/// Both flags report true, which advertises the data interface and the multi-edit entry
		/// points to the framework.
		/// </summary>
		public override bool SupportsDataInterface
		{
			get
			{
				return true;
			}
		}
		public override bool SupportsMultiEdit
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// These table and column names tell the shared work order code where this module's work
		/// orders, activities and asset links are stored.
		/// </summary>
		public override string WorkOrderTableName
		{
			get
			{
				return "PMARK_WorkOrder"; //do not localize
			}
		}
		public override string WorkOrderActivityTableName
		{
			get
			{
				return "zlkPMARK_Activity"; //do not localize
			}
		}
		public override string WorkOrderAssetTableName
		{
			get
			{
				return "PMARK_WOPMark"; //do not localize
			}
		}
		public override string WorkOrderAssetColAssetIDName
		{
			get
			{
				return "PointMarkID"; //do not localize
			}
		}
		public override string WorkOrderAssetColActivityName
		{
			get
			{
				return "Activity"; //do not localize
			}
		}

		#endregion //Overrides

		#region Implement modules interfaces

		/// <summary>
		/// Adds a marking in three steps: the user picks a point, one transaction inserts the row,
		/// then the returned ID is added as a map shape and the module window is shown.
		/// </summary>
		private void AddNewPointMark()
		{
			try
			{
				var prRefData = MapPointEdit.AddPoint(ViewManager, RoadsoftLayerType.PointPavementMarking);

				// A null result means the point pick produced no data, so nothing is saved.
				if (prRefData == null)
					return;

				var referencedPoint = prRefData.LinearReferenceData;

				// The shape is copied so the layer gets its own instance, separate from the one
				// held by the point-edit result.
				var newShape = prRefData.NewShape.CreateCopy();
				bool isGPS = prRefData.IsGPSLocated;
				// Without a GPS location both coordinates stay 0 and are sent that way to the
				// procedure along with the IsGPS flag.
				double lng = 0, lat = 0;
				if (isGPS)
				{
					lng = prRefData.GPSLongitude;
					lat = prRefData.GPSLatitude;

				}

				bool committed = false;
				int newID = 0;
				using (var conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
				{
					conn.Open();
					using (var tran = conn.BeginTransaction())
					{
						try
						{
							// The procedure returns the new marking's ID through this output
							// parameter, which is read back once the call succeeds.
							List<IDbDataParameter> retValue = new List<IDbDataParameter>();
							SqlParameter p1 = new SqlParameter("@ID", SqlDbType.Int);
							p1.Direction = ParameterDirection.Output;
							retValue.Add(p1);

							DALUtils.Procs.ExecuteNonQueryWithOutput(tran, "PMARK_InsertPointMark", retValue,
																	 "@PRNo", referencedPoint.PR.PRNo,
																	 "@PtID", referencedPoint.PtID,
																	 "@FWSegID", referencedPoint.FWSegID,
																	 "@MP", referencedPoint.Milepoint,
																	 "@RefMiles", referencedPoint.ReferenceMiles,
																	 "@RefFeet", Math.Abs(referencedPoint.ReferencedFeet),
																	 "@IsGPS", isGPS,
																	 "@LatitudeY", lat,
																	 "@LongitudeX", lng
																	 );

							newID = (int)(p1.Value);
							committed = true;
						}
						catch (Exception ex)
						{
							// A failed insert is rolled back and rethrown wrapped; the outer catch
							// then displays it, and committed stays false so the finally block
							// skips the commit.
							tran.Rollback();
							throw new PointMarkOMException("Error saving new Point Mark. Point Mark not saved.", ex);
						}
						finally
						{
							// The commit happens only once the insert and the ID read have both
							// succeeded.
							if (committed) { tran.Commit(); }
						}
						conn.Close();
					}
				}

				// Map changes happen only after the row exists, so the shape is keyed by the ID
				// the database returned.
				if (committed)
				{
					try
					{
						((BuiltinMapLayer)(object)this.ModuleLayer).AddOrEditShape(newShape, newID, "Undefined");
						ViewManager.CurrentView.ActiveLayer = this.ModuleLayer;

						ModuleInfo ret = new ModuleInfo(newID, referencedPoint.PR.PRNo);

						Show(ret);
					}
					catch (Exception ex)
					{
						committed = false;
						throw new PointMarkOMException("Error saving new Point Mark. Point Mark not saved.", ex);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Closing the dock window raises its FormClosed event, where the handlers are detached and
		/// the field is cleared.
		/// </summary>
		public override void Close()
		{
			if (this._PointMarkModuleDockParent != null)
			{
				this._PointMarkModuleDockParent.Close();
			}
		}

		/// <summary>
		/// Disposal is guarded by the disposing flags and serialized on a shared lock object, with
		/// IsDisposing kept true while OnDisposing runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.IsDisposed.Equals(true) || this.IsDisposing.Equals(true))
					return;

				// The lock object is created only if the field is still null, so concurrent
				// callers end up locking the same instance.
				Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

				lock (_DisposeLock)
				{
					this.IsDisposing = true;
					OnDisposing();
					this.IsDisposing = false;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Moves an existing marking: it loads the stored location, lets the user edit the point on
		/// the map, updates the row in a transaction, then re-keys the map shape and refreshes the
		/// dock window.
		/// </summary>
		private void EditPointMarkLocation(int pmarkID)
		{
			try
			{
				PointMarkLocation ptloc = new PointMarkLocation(pmarkID);
				// The stored location is rebuilt as a referenced point so the map editor starts
				// from where the marking is now. The framework segment ID is passed for both
				// segment arguments and there is no side-of-street offset.
				ReferencedPoint rp = new ReferencedPoint(ptloc.UID, new SharedPCLType.PR((int)ptloc.PR, ptloc.PR.Name), SideOfStreetOffset.None, ptloc.PtID, ptloc.ReferenceMiles, ptloc.Milepoint, ptloc.FrameworkSegmentID, ptloc.FrameworkSegmentID);

				var prRefData = MapPointEdit.EditPoint(ViewManager, rp, ptloc.IsGPS, ptloc.Longitude, ptloc.Latitude, RoadsoftLayerType.PointPavementMarking);

				// A null result means the edit produced no new location, so the row is left
				// unchanged.
				if (prRefData == null)
					return;

				var referencedPoint = prRefData.LinearReferenceData;

				var newShape = prRefData.NewShape.CreateCopy();
				bool isGPS = prRefData.IsGPSLocated;
				double lng = 0, lat = 0;
				if (isGPS)
				{
					lng = prRefData.GPSLongitude;
					lat = prRefData.GPSLatitude;

				}

				bool committed = false;
				using (var conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
				{
					conn.Open();
					using (var tran = conn.BeginTransaction())
					{
						try
						{
							// Overwrites the location, milepoint and GPS columns of the one row
							// whose ID matches the edited marking.
							DALUtils.Inline.ExecuteNonQuery(tran, @"UPDATE PMARK_Point 
                          SET PRNo=@PRNO, 
                              PtID=@PtID, 
                              FWSegID=@FWSegID, 
                              MP=@MP, 
                              RefMiles=@RefMiles, 
                              Latitude=@Latitude,
                              Longitude=@Longitude,
                              GPS=@IsGPS
                          WHERE ID=@ID",
								 "@ID", pmarkID,
								 "@PRNo", referencedPoint.PR.PRNo,
								 "@PtID", referencedPoint.PtID,
								 "@FWSegID", referencedPoint.FWSegID,
								 "@MP", referencedPoint.Milepoint,
								 "@RefMiles", referencedPoint.ReferenceMiles,
								 "@IsGPS", isGPS,
								 "@Longitude", lng,
								 "@Latitude", lat);

							committed = true;
						}
						catch (Exception ex)
						{
							// On failure the update is rolled back and rethrown wrapped for the
							// outer catch to display.
							tran.Rollback();
							throw new PointMarkOMException("Error adjusting Point Mark. Point Mark adjust not saved.", ex);
						}
						finally
						{
							if (committed) { tran.Commit(); }
						}
						conn.Close();
					}
				}

				if (committed)
				{
					try
					{
						// The existing shape is read first so its Label field can be carried over;
						// otherwise the moved point would lose its label.
						DRAROVEL_Shape ptMarkShape = this.ModuleLayer.GetShape(ptloc.UID);

						((BuiltinMapLayer)(object)this.ModuleLayer).AddOrEditShape(newShape, pmarkID, ptloc.UID, ptMarkShape.GetField("Label").ToSafeString());

						ModuleInfo ret = new ModuleInfo(pmarkID, referencedPoint.PR.PRNo);

						// Uses the dock window field directly; this path is reached from the
						// window's EditPointEvent, so the window is open.
						this._PointMarkModuleDockParent.SetCurrentModuleInfo(ret);
					}
					catch (Exception ex)
					{
						committed = false;
						throw new PointMarkOMException("Error adjusting Point Mark. Point Mark adjust not saved.", ex);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Builds the add, context, reports, tools and reset menus. Add, custom-fields multi-edit
		/// and work orders need FullAccess; reports and the data interface need anything but
		/// NoAccess.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			Dictionary<MenuType, List<ToolStripItem>> ret = new Dictionary<MenuType, List<ToolStripItem>>();


			// Add New Pointmark.
			List<ToolStripItem> localList = new List<ToolStripItem>();
			Image flagIcon = Resources.point_icon.ToBitmap();
			System.ComponentModel.ComponentResourceManager pmarkWindowResources = new System.ComponentModel.ComponentResourceManager(typeof(PointMarkModuleDockParent));

			ClonableToolStripMenuItem addNewFeatureMenu = new ClonableToolStripMenuItem("Add Point Pavement Marking...", (System.Drawing.Image)((System.Drawing.Icon)(pmarkWindowResources.GetObject("$this.Icon"))).ToBitmap(), AddFeatureMenu_Click);
			addNewFeatureMenu.Enabled = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[SharedPCLType.RoadsoftModuleType.PointPavementMarking] == RSSharedType.ModulePermissions.FullAccess;
			localList.Add(addNewFeatureMenu);

			ret.Add(MenuType.AddMenu, localList);

			// Context Menus.
			List<ToolStripItem> contextMenuList = new List<ToolStripItem>(new ToolStripItem[] { addNewFeatureMenu.Clone() });
			ret.Add(MenuType.MapContextMenu, contextMenuList);

			//Report Menu

			List<ToolStripItem> reportMenuList = new List<ToolStripItem>();
			ClonableToolStripMenuItem reportsMenu =
				new ClonableToolStripMenuItem("Point Pavement Marking Reporting...",
					Resources.PointPM_report,
					reportsMenu_Click, SharedPCLType.RoadsoftModuleType.PointPavementMarking.ToString());

			reportMenuList.Add(reportsMenu);
			reportsMenu.Enabled = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[SharedPCLType.RoadsoftModuleType.PointPavementMarking] != RSSharedType.ModulePermissions.NoAccess;
			ret.Add(MenuType.ReportsMenu, reportMenuList);

			//Tools menu
			List<ToolStripItem> toolsMenuList = new List<ToolStripItem>();

			#region PointMarkManagementMenu

			ClonableToolStripMenuItem docsMenu =
				new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage, docsMenu_Click);

			ClonableToolStripMenuItem _ResetModuleDockPanelSettingsMenuItem =
				new ClonableToolStripMenuItem("Reset Point Mark Module Dock Window Layout...", Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click);

			ClonableToolStripMenuItem _ResetModuleSettings =
				new ClonableToolStripMenuItem("Reset Point Mark Module Settings...", Resources.arrow_refresh, _ResetModuleSettings_Click);

			ClonableToolStripMenuItem dataInterfaceMenu =
				new ClonableToolStripMenuItem("Open Point Mark Data Interface...", CoreResources.DataInterfaceImage);
			dataInterfaceMenu.Enabled = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[SharedPCLType.RoadsoftModuleType.PointPavementMarking] != RSSharedType.ModulePermissions.NoAccess;
			dataInterfaceMenu.Click += (s, e) => { ShowDataInterface(); };

			ClonableToolStripMenuItem customFieldsMultiEdit =
				new ClonableToolStripMenuItem("Custom Fields Multi-edit...", CoreResources.DocumentsImage);
			customFieldsMultiEdit.Enabled = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking] == RSSharedType.ModulePermissions.FullAccess;
			customFieldsMultiEdit.Click += (s, e) => { ShowCustomFieldsMultiEdit(); };

			ClonableToolStripMenuItem workOrderMenu =
				new ClonableToolStripMenuItem("Work Order Manager...", CoreResources.WorkOrderImage);
			workOrderMenu.Enabled = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[SharedPCLType.RoadsoftModuleType.PointPavementMarking] == RSSharedType.ModulePermissions.FullAccess;
			workOrderMenu.Click += (s, e) => { ShowWorkOrderManager(); };

			ClonableToolStripMenuItem workOrdersMenu =
				new ClonableToolStripMenuItem("Generate Work Orders...", CoreResources.WorkOrderImage);
			workOrdersMenu.Enabled = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[SharedPCLType.RoadsoftModuleType.PointPavementMarking] == RSSharedType.ModulePermissions.FullAccess;
			workOrdersMenu.Click += (s, e) => { ShowDataInterfaceForWorkOrders(); };

			ClonableToolStripMenuItem toolsSubMenu = new ClonableToolStripMenuItem("Point Mark Management", flagIcon,
																			   new ToolStripItem[]{
                                    dataInterfaceMenu,  
									customFieldsMultiEdit,
                                    workOrderMenu,
                                    workOrdersMenu,
									new ToolStripSeparator(),
									docsMenu
                                    });
			#endregion

			toolsMenuList.Add(toolsSubMenu);
			ret.Add(MenuType.ToolsMenu, toolsMenuList);

			// Reset Button.
			ret.Add(MenuType.ResetModuleDockPanelSettingsMenuItem, new List<ToolStripItem>() { _ResetModuleDockPanelSettingsMenuItem.Clone() });

			// Reset Settings.
			ret.Add(MenuType.ResetModuleSettingsMenuItem, new List<ToolStripItem>() { _ResetModuleSettings.Clone() });

			return ret;
		}

		/// <summary>
		/// The base initialization runs first. The module's data access layer is then installed
		/// before the custom fields context, report engine and filter builder are set up, since
		/// those depend on it.
		/// </summary>
		public override void Initialize(ViewManager viewManager)
		{
			base.Initialize(viewManager);

			//initialize/override the data access layer with our implementation
			OM.DAL.OMDAL = new PointMarkSQLServerDataAccessLayer();

			OM.PointMarkCustomFieldsApp.Initialize(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo);
			new DBContextManager(OM.PointMarkCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

			// Reads the report settings from _Settings, which InitializeSettings must already have
			// loaded.
			this.ReportEngine = new PointPavementMarkingReportEngine(this._Settings.ReportFormSettings);
			// Lets the filter builder offer point mark custom fields, using the custom fields
			// context initialized just above.
			this.FilterBuilder.CustomFieldsDBSet = (CustomFieldsDBSet)OM.PointMarkCustomFieldsApp.DBContext.PointMarkCustomFields.CustomFieldHelper.CustomFieldsDBSet;
		}

		/// <summary>
		/// Falls back to a fresh settings object when nothing is saved, then binds whichever object
		/// is used to this manager and module.
		/// </summary>
		protected override void InitializeSettings()
		{
			object settings = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.PointPavementMarking, typeof(PointPavementMarkingModuleSettings));

			if (settings == null)
			{
				Trace.WriteLine("Initializing settings to their default state.", typeof(PointPavementMarkingModuleManager).Name); //do not localize
				this._Settings = new PointPavementMarkingModuleSettings();
			}
			else
			{
				Trace.WriteLine("Initializing settings to their saved state.", typeof(PointPavementMarkingModuleManager).Name); //do not localize
				this._Settings = (PointPavementMarkingModuleSettings)settings;
			}
			this._Settings.Initialize(this, RoadsoftModuleType.PointPavementMarking);
		}

		protected override void InstantiateFilterBuilder()
		{
			this.FilterBuilder = new PointPavementMarkingFilterBuilder();
		}

		public override bool IsModuleOpen()
		{
			return false;
		}

		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
		}

		public override void Show()
		{
			Show(null);
		}

		/// <summary>
		/// Opens or refreshes the dock window. It needs the module layer loaded and at least one
		/// point marking selected on that layer.
		/// </summary>
		public override void Show(object args)
		{

			if (this.ModuleLayer == null)
			{
				SneakyLoadLayer();

				if (this.ModuleLayer == null)
				{
					return;
				}
			}

			ModuleInfo pminfo = null;

			// Only an argument whose exact type is ModuleInfo is used; any other argument is
			// treated as null.
			if (args != null && args.GetType() == typeof(ModuleInfo))
			{
				pminfo = (ModuleInfo)args;
			}

			if (ViewManager.CurrentView.MapLayers[RoadsoftLayerType.PointPavementMarking].IsSelectionEmpty == true)
			{
				MessageBox.Show(this.HostingForm, "Please select a point marking to view in the Module.", "No selection found.", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// The first call creates the window and attaches the four handlers. Later calls only
			// pass on the new ModuleInfo, when one is given, and show the existing window.
			if (this._PointMarkModuleDockParent == null)
			{
				this._PointMarkModuleDockParent = PointMarkModuleDockParent.DisplayForm(this, this.ViewManager, _Settings, pminfo);
				this._PointMarkModuleDockParent.FormClosed += _PointMarkModuleDockParent_FormClosed;
				this._PointMarkModuleDockParent.AddNewPointEvent += _PointMarkModuleDockParent_AddNewPointEvent;
				this._PointMarkModuleDockParent.EditPointEvent += _PointMarkModuleDockParent_EditPointEvent;
				this._PointMarkModuleDockParent.PrintPointMarkRequested += _PointMarkModuleDockParent_PrintPointMarkRequested;

				if (this._PointMarkModuleDockParent.IsDisposed)
					this._PointMarkModuleDockParent.Dispose();

				ShowForm(this._PointMarkModuleDockParent);
			}
			else
			{
				if (pminfo != null)
				{
					this._PointMarkModuleDockParent.SetCurrentModuleInfo(pminfo);
				}
				this._PointMarkModuleDockParent.Show();
			}
		}

		#endregion //Implement modules interfaces

		/// <summary>
		/// Opens the custom-fields multi-edit form, or reports that no custom columns are defined
		/// and stops.
		/// </summary>
		public void ShowCustomFieldsMultiEdit()
		{
			try
			{
				var customFieldModule = new PointMarkCustomFieldsAddOn();

				if (!customFieldModule.CustomData.CustomColumns.Any())
				{
					MessageBox.Show("No Custom Fields are defined.",
						"Undefined", MessageBoxButtons.OK);
					return;
				}

				// Builds the view model from the add-on type, then points it at the current custom
				// field definitions before the form is shown modally.
				var model = (typeof(PointMarkCustomFieldsAddOn)).BuildModelForView(true, "", "Custom Fields");

				model.InstanceProperties = customFieldModule.CustomData.CustomFields;
				var frm = new CustomFieldsMultiEditForm(this, model, customFieldModule, "Point Marking")
				{
					StartPosition = FormStartPosition.CenterScreen
				};
				frm.ShowDialog();
			}
			catch (Exception e)
			{
				CommonUtils.DisplayException(e);
			}
		}

		/// <summary>
		/// Multi-edit needs a selection on the active layer and is refused while the dock window
		/// has unsaved changes, so the bulk edit cannot overwrite pending edits.
		/// </summary>
		public override void MultiEdit()
		{
			try
			{
				if (ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
				{
					MessageBox.Show(HostingForm, "You must select at least one point mark for multi-edit.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (this._PointMarkModuleDockParent != null)
				{
					if (this._PointMarkModuleDockParent.NeedsSaveIndicator == true)
					{
						MessageBox.Show(HostingForm, "You cannot multi-edit with unsaved changes.", "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				using (PointMarkMultiEditForm multiEdit = new PointMarkMultiEditForm())
				{
					multiEdit.ShowDialog(HostingForm);
				}

				// After the dialog closes, an open dock window reloads its selection so it shows
				// the values the multi-edit just wrote.
				if (this._PointMarkModuleDockParent != null)
				{
					this._PointMarkModuleDockParent.RefreshSelectionData();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}

		}

		#region Constructor

		/// <summary>
		/// The constructor does no work; settings and services are set up later by
		/// InitializeSettings, InstantiateFilterBuilder and Initialize.
		/// </summary>
		public PointPavementMarkingModuleManager()
		{ }

		#endregion //Constructor
	}
}
