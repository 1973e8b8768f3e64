/*
 * Wires the traffic signal module into the map application: it loads the module's settings, data
 * access layer and report engine, builds menus gated by the user's permissions, and opens one
 * docked module window for the current map selection. Adding or moving a signal goes through a map
 * point picker and then a database transaction on the location and its signal rows. Only after
 * that transaction commits does the code update the map layer shape and the docked window. The
 * docked window is held in one field. While it exists, the manager handles its add, edit-location
 * and print requests, and its FormClosed handler unhooks them and clears the field so the next
 * Show builds a fresh window.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;

using LorlaRel.RENNORIX;

using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Messaging;
using DALRINOR.WinForms.Controls;
using DALRINOR.Entity.Storage.TSQL;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.TrafficSignal.OM;

using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.TrafficSignal
{
	/// <summary>
	/// Module manager for traffic signals: supplies the module's identity, its work-order table
	/// names, its menus and its settings to the base class, and carries out the add, move and print
	/// actions started from those menus or from the docked window.
	/// </summary>
	public class TrafficSignalModuleManager : ModuleManagerBase
	{
		#region Private Fields 

		/// <summary>
		/// Loaded by InitializeSettings and shared with the docked window, the find form, the
		/// defaults dialog and the report engine, so it must be set before any of them is created.
		/// </summary>
		private TrafficSignalModuleSettings _Settings;
		/// <summary>
		/// The one open module window, or null when none is open; Close, SetCurrentModuleInfo and
		/// the multi-edit checks all use null to mean "no window".
		/// </summary>
		private TrafficSignalModuleDockParent _TrafficSignalModuleDockParent;

		#endregion

		#region Event Handlers

		/// <summary>
		/// Adding a feature takes three checks in order: the user needs FullControl, the active
		/// layer must be Road or TrafficSignal, and the module layer must be loaded and not
		/// disposed. Each failed check shows a message and returns before any map or database work.
		/// </summary>
		private void AddFeatureMenu_Click( object sender, EventArgs e )
		{
			try
			{
				if ( CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.FullControl )
				{
					MessageBox.Show( HostingForm, "You do not have sufficient rights to add features to the Traffic Signal Layer.",
						"Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Information );

					return;
				}

				if ( ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road &&
					 ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.TrafficSignal )
				{

					MessageBox.Show(
						HostingForm,
						"To add a Traffic Signal, your Active Layer must either be the Road Layer or the Traffic Signal Layer.",
						"Unable to add Traffic Signal", MessageBoxButtons.OK, MessageBoxIcon.Information );

					return;
				}

				//fix for SR921 - ROW not showing up in ROW Dropdown field
				//need to make sure the POINT SYMBOLS are loaded (the layer)
				if ( ModuleLayer == null ) SneakyLoadLayer();

				// Reads ModuleLayer again after the load attempt, because SneakyLoadLayer may have
				// left it null or in the middle of disposal.
				var layer = ModuleLayer;
				if ( layer == null || layer.IsDisposing || layer.IsDisposed )
				{
					MessageBox.Show( HostingForm, "Cannot add Traffic Signal...unable to load Traffic Signal Layer to Map Viewer.",
						"Cannot Add Traffic Signal", MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}

				//end fix for SR921
				AddNewTrafficSignal();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
			finally
			{
				// Runs on every exit path, including the early permission returns, so a wait
				// cursor set further down never stays on the hosting form.
				HostingForm.Cursor = Cursors.Default;
			}
		}

		private void docsMenu_Click( object sender, EventArgs e )
		{
			try
			{
				// Grouping by FSID and keeping the first of each group gives the form one entry
				// per stored file: four rows with FSIDs 7, 7, 7 and 9 become two entries.
				using ( var frm = new DocAssetInfoForm(
					FileManager.GetFiles( RoadsoftModuleType.TrafficSignal ).GroupBy(
					q => q.FSID ).Select( ret => ret.First() ).ToList(),
					FileManager, ViewManager,
					RoadsoftModuleType.TrafficSignal, RoadsoftLayerType.TrafficSignal ) )
				{
					frm.ShowDialog( HostingForm );
				}
			}
			catch ( Exception err )
			{
				err.DisplayException( HostingForm );
			}
		}


		private void managementMenu_WorkOrderControl_Click( object sender, EventArgs e )
		{
			try
			{
				// Shown modelessly and not disposed here, so the work-order form lives on after
				// this handler returns.
				WorkOrderControlForm frm =
						new WorkOrderControlForm( ViewManager, RoadsoftLayerType.TrafficSignal.ToString() );

				frm.Show( HostingForm );
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		private void reportsMenu_Click( object sender, EventArgs e )
		{
			ShowReportsForm();
		}
		#region Menu Items

		private void _ResetModuleDockPanelSettingsMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				// Tells the reset whether a docked window is open right now, judged by whether the
				// field is non-null.
				ResetDockWindowState( _TrafficSignalModuleDockParent != null );
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		private void _ResetModuleSettings_Click( object sender, EventArgs e )
		{
			try
			{
				// IsModuleOpen returns false in every case, so this reset always receives false
				// for its open-module argument.
				ResetModuleSettings( IsModuleOpen(), Settings, RoadsoftModuleType.TrafficSignal );
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		private void _SignalDefaultMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				// The defaults dialog edits the same settings object the module uses, so any
				// changes it makes apply to later adds without reloading.
				using ( var frm = new DefaultsDockParent( 0, _Settings ) )
				{
					frm.ShowDialog( HostingForm );
				}
			}
			catch ( Exception ex )
			{
				ex.DisplayException( HostingForm );
			}
		}

		private void _SignalLibraryMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				using ( var frm = new DeviceCategoryListForm() )
				{
					frm.ShowDialog( HostingForm );
				}
			}
			catch ( Exception ex )
			{
				ex.DisplayException( HostingForm );
			}
		}
		#endregion
		#endregion

		#region EventHandlers

		/// <summary>
		/// The docked window's "add point" request runs the same add flow as the menu but skips the
		/// permission and active-layer checks done in AddFeatureMenu_Click.
		/// </summary>
		private void _TrafficSignalModuleDockParent_AddNewPointEvent( PointEventArgs e )
		{
			try
			{
				AddNewTrafficSignal();
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		private void _TrafficSignalModuleDockParent_EditTrafficSignalLocationRequested( object sender, TrafficSignalLocationEditEventArgs e )
		{
			try
			{
				EditTrafficSignalLocation( e.LocationID );
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		/// <summary>
		/// Unhooks every handler that Show attached and drops the reference, so the closed form is
		/// not kept alive by this manager and the next Show creates a new window.
		/// </summary>
		private void _TrafficSignalModuleDockParent_FormClosed( object sender, FormClosedEventArgs e )
		{
			_TrafficSignalModuleDockParent.FormClosed -= _TrafficSignalModuleDockParent_FormClosed;
			_TrafficSignalModuleDockParent.AddNewPointEvent -= _TrafficSignalModuleDockParent_AddNewPointEvent;
			_TrafficSignalModuleDockParent.EditTrafficSignalLocationRequested -= _TrafficSignalModuleDockParent_EditTrafficSignalLocationRequested;

			// Print
			_TrafficSignalModuleDockParent.PrintSignalRequested -= _TrafficSignalModuleDockParent_PrintSignalRequested;
			_TrafficSignalModuleDockParent.PrintWorkOrderRequested -= _TrafficSignalModuleDockParent_PrintWorkOrderRequested;

			_TrafficSignalModuleDockParent = null;
		}

		/// <summary>
		/// The report data is generated inside a LongProcessRunnerForm dialog, and the lambda
		/// writes its result into the captured hasData. The viewer opens only when generation
		/// reports data; otherwise an error message appears. ReportEngine must be the
		/// TrafficSignalReportEngine created in Initialize, or the cast throws.
		/// </summary>
		private void _TrafficSignalModuleDockParent_PrintSignalRequested( int signalID )
		{
			var hasData = false;

			using ( var runner = new LongProcessRunnerForm( () => hasData = ( ( TrafficSignalReportEngine ) ReportEngine ).GeneratePrintScreenData( signalID ), "Generating report data..." ) )
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				runner.ShowDialog( HostingForm );
				HostingForm.Cursor = Cursors.Default;
			}

			if ( hasData )
			{
				// The ReportID chooses which report the viewer renders from the data just
				// generated.
				ReportEngine.Options = new ReportEngineOptions { ReportID = "PrintScreen" };

				using ( var viewer = new ReportEngineReportViewerForm( ReportEngine ) )
				{
					viewer.ShowDialog( HostingForm );
				}
			}
			else
			{
				MessageBox.Show( HostingForm, "No data found for the selected signal.",
					"Print Traffic Signal", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Works the same way as the signal print, but it generates work-order data and asks for
		/// the work-order report with a cover sheet.
		/// </summary>
		private void _TrafficSignalModuleDockParent_PrintWorkOrderRequested( int workOrderID )
		{
			var hasData = false;

			using ( var runner = new LongProcessRunnerForm( () => hasData = ( ( TrafficSignalReportEngine ) ReportEngine ).GenerateWorkOrderData( workOrderID ), "Generating report data..." ) )
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				runner.ShowDialog( HostingForm );
				HostingForm.Cursor = Cursors.Default;
			}

			if ( hasData )
			{
				ReportEngine.Options = new ReportEngineOptions { ReportID = "SignalWorkOrder", IncludeCoverSheet = true };

				using ( var viewer = new ReportEngineReportViewerForm( ReportEngine ) )
				{
					viewer.ShowDialog( HostingForm );
				}
			}
			else
			{
				MessageBox.Show( HostingForm, "No data found for the selected traffic signal work order.",
					"Print Traffic Signal Work Order", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		#region Properties

		public override ILookupManager Lookups
		{
			// Returns the module's lookup manager from OM.Lookups.Instance() on each access.
			get { return OM.Lookups.Instance(); }
		}

		/// <summary>
		/// Builds the find form lazily and caches it. The FormClosed lambda clears the cache, so
		/// after the user closes the form, the next access builds a new one instead of returning a
		/// disposed form.
		/// </summary>
		protected override Form FindForm
		{
			get
			{
				if ( _FindForm == null )
				{
					_FindForm = new FindTrafficSignalForm( ( BuiltinMapLayer ) ModuleLayer, _Settings.FindFeatureFormSettings );
					_FindForm.FormClosed += ( sender, e ) => _FindForm = null;
				}

				return _FindForm;
			}
		}
		#endregion

		#region Methods

		#region Overrides

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.TrafficSignal;
		}

		public override string Name
		{
			[DebuggerStepThrough]
			get { return "Traffic Signal Module"; }
		}

		public override IModuleSettings Settings
		{
			[DebuggerStepThrough]
			get { return _Settings; }
		}

		public override Boolean SupportsDataInterface
		{
			get { return true; }
		}

		/// <summary>
		/// These properties name the work-order tables and columns for this module: each asset row
		/// in SIGNAL_WOSignal links a LocationID asset to a SignalID sub-asset and carries its
		/// Activity, with activities listed in zlkSignal_Activity.
		/// </summary>
		public override string WorkOrderTableName
		{
			get { return "SIGNAL_WorkOrder"; }
		}

		public override string WorkOrderActivityTableName
		{
			get { return "zlkSignal_Activity"; }
		}

		public override string WorkOrderAssetTableName
		{
			get { return "SIGNAL_WOSignal"; }
		}

		public override string WorkOrderAssetColAssetIDName
		{
			get { return "LocationID"; }
		}

		public override string WorkOrderAssetColSubAssetIDName
		{
			get { return "SignalID"; }
		}

		public override string WorkOrderAssetColActivityName
		{
			get { return "Activity"; }
		}

		#endregion

		#endregion

		#region Public Methods

		#region Overridden Methods

		/// <summary>
		/// Only closes the window when one is open; the FormClosed handler then releases it.
		/// </summary>
		public override void Close()
		{
			if ( _TrafficSignalModuleDockParent != null )
			{
				_TrafficSignalModuleDockParent.Close();
			}
		}

		/// <summary>
		/// The early return makes a second Dispose call do nothing. CompareExchange creates the
		/// lock object only when none exists yet, so threads racing into Dispose still share one
		/// lock, and OnDisposing runs while IsDisposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( IsDisposed == true || IsDisposing == true ) return;
				Interlocked.CompareExchange( ref _DisposeLock, new object(), null );

				lock ( _DisposeLock )
				{
					IsDisposing = true;
					OnDisposing();
					IsDisposing = false;
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds a fresh dictionary of menu items for each menu type. Items that appear in more
		/// than one place are added as clones, since a ToolStripItem can belong to only one owner
		/// at a time. Add, Work Order Manager and Generate Work Orders need FullControl, while
		/// Library, Defaults and Reports only need access other than NoAccess.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			bool hasModuleAccess = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.NoAccess;
			bool hasModuleFullControl = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] == ModulePermissions.FullControl;

			#region Feature Menu
			var menus = new Dictionary<MenuType, List<ToolStripItem>>();

			// Generate Feature Menu
			var featMenu = new List<ToolStripItem>();
			var addFeatureControlMenu = new ClonableToolStripMenuItem( "Add Traffic Signal...", Properties.Resources.traffic_light, AddFeatureMenu_Click );
			addFeatureControlMenu.Enabled = hasModuleFullControl;
			featMenu.Add( addFeatureControlMenu );
			menus.Add( MenuType.Feature, featMenu );
			#endregion

			#region Feature Editor Context Menu
			// The feature context menu gets a clone of the add item, so it keeps the same
			// FullControl enabled state and the same click handler.
			var featureContextMenu = new List<ToolStripItem>( new ToolStripItem[] { addFeatureControlMenu.Clone() } );

			menus.Add( MenuType.FeatureContext, featureContextMenu );
			#endregion

			#region Management Menu
			var managementMenu = new List<ToolStripItem>();
			ClonableToolStripMenuItem filterMenuItem = new ClonableToolStripMenuItem( "Open Traffic Signal Data Interface...", CoreResources.DataInterfaceImage );
			filterMenuItem.Click += ( s, e ) => ShowDataInterface();

			ClonableToolStripMenuItem workOrderManagerMenuItem = new ClonableToolStripMenuItem( "Work Order Manager...", CoreResources.WorkOrderImage );
			workOrderManagerMenuItem.Enabled = hasModuleFullControl;
			workOrderManagerMenuItem.Click += ( s, e ) => ShowWorkOrderManager();

			ClonableToolStripMenuItem generateWorkOrderMenuItem = new ClonableToolStripMenuItem( "Generate Work Orders...", CoreResources.WorkOrderImage );
			generateWorkOrderMenuItem.Enabled = hasModuleFullControl;
			generateWorkOrderMenuItem.Click += ( s, e ) => ShowDataInterfaceForWorkOrders();

			ClonableToolStripMenuItem libraryMenuItem = new ClonableToolStripMenuItem( "Signal Library...", Properties.Resources.library_16x16, _SignalLibraryMenuItem_Click );
			libraryMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.NoAccess;

			var defaultsMenuItem = new ClonableToolStripMenuItem( "Signal Defaults...", VELVATEC.Roadsoft.Shared.Properties.Resources.book_edit,
				_SignalDefaultMenuItem_Click );

			defaultsMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficSignal] != ModulePermissions.NoAccess;

			// Dock Window Reset Button
			ClonableToolStripMenuItem dockWindowResetMenu = new ClonableToolStripMenuItem( "Reset Traffic Signal Module Dock Window Layout...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh,
				_ResetModuleDockPanelSettingsMenuItem_Click );

			// Settings Reset Button
			ClonableToolStripMenuItem settingsResetMenu = new ClonableToolStripMenuItem( "Reset Traffic Signal Module Settings...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh,
				_ResetModuleSettings_Click );

			// Attached Documents Button
			var docsMenuItem = new ClonableToolStripMenuItem( "Attached Documents", CoreResources.DocumentsImage,
				docsMenu_Click );

			// Groups the management entries into one submenu, with a separator placed before
			// Attached Documents. The two reset items are not placed here; they appear only as
			// clones under Tools and Settings.
			var testMenuItem = new ClonableToolStripMenuItem( "Traffic Signal Management", Properties.Resources.traffic_light,
				new ToolStripItem[] { filterMenuItem, workOrderManagerMenuItem, generateWorkOrderMenuItem, libraryMenuItem, defaultsMenuItem, new ToolStripSeparator(), docsMenuItem } );

			managementMenu.Add( testMenuItem );

			// Add Management Menu to Menus List
			menus.Add( MenuType.Management, managementMenu );
			#endregion

			#region Tools Menu
			var toolsMenu = new List<ToolStripItem>();

			// Dock Window Reset Button
			toolsMenu.Add( dockWindowResetMenu.Clone() );

			// Add Tools Menu to Menus List
			menus.Add( MenuType.Tools, toolsMenu );
			#endregion

			#region Settings Menu

			// Generate Settings Menu
			var settingsMenuList = new List<ToolStripItem>();

			settingsMenuList.Add( settingsResetMenu.Clone() );

			// Don't forget to add this to the menu collection
			menus.Add( MenuType.Settings, settingsMenuList );
			#endregion

			#region Reports Menu
			var reportsMenuList = new List<ToolStripItem>();

			var reportsMenuitem = new ClonableToolStripMenuItem( "Traffic Signal Reporting...", Properties.Resources.trafficSignal_report, reportsMenu_Click,
				RoadsoftModuleType.TrafficSignal.ToString() );
			// Traffic Signal Reporting
			reportsMenuitem.Enabled = hasModuleAccess;
			reportsMenuList.Add( reportsMenuitem );

			menus.Add( MenuType.Reports, reportsMenuList );
			#endregion

			return menus;
		}

		/// <summary>
		/// The order of steps matters here. The data access layer is installed before the custom
		/// fields are initialized from its connection provider, and the report engine reads
		/// _Settings.ReportFormSettings, so settings must already be loaded at this point.
		/// </summary>
		public override void Initialize( ViewManager viewManager )
		{
			base.Initialize( viewManager );

			OM.DAL.OMDAL = new TrafficSignalSQLServerDataAccessLayer();
			TrafficSignalCustomFieldsApp.Initialize( OM.DAL.OMDAL.ConnectionProvider );

			#region Set up report engine
			ReportEngine = new TrafficSignalReportEngine( _Settings.ReportFormSettings );
			#endregion
		}

		/// <summary>
		/// Public method that initializes module settings.
		/// </summary>
		protected override void InitializeSettings()
		{
			// load module settings
			var settings = ModuleSettingsBase.LoadFromDatabase( RoadsoftModuleType.TrafficSignal, typeof( TrafficSignalModuleSettings ) );
			// A null result means no saved settings exist, so defaults are used. Saved settings go
			// through checkSettingsUpdate first, and both paths then run Initialize against this
			// manager.
			if ( settings == null )
			{
				// console debug
				Trace.WriteLine( "Initializing settings to their default state.", typeof( TrafficSignalModuleManager ).Name );

				// init the settings
				_Settings = new TrafficSignalModuleSettings();
			}
			else
			{
				// console debug
				Trace.WriteLine( "Initializing settings to their saved state.", typeof( TrafficSignalModuleManager ).Name );

				_Settings = ( TrafficSignalModuleSettings ) settings;
				_Settings.checkSettingsUpdate();
			}
			_Settings.Initialize( this, RoadsoftModuleType.TrafficSignal );
		}

		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new TrafficSignalFilterBuilder();
		}

		/// <summary>
		/// Returns false in every case.
		/// </summary>
		public override bool IsModuleOpen()
		{
			Boolean isOpen = false;

			return isOpen;
		}

		/// <summary>
		/// Refuses to run on an empty selection or while the docked window holds unsaved changes.
		/// When the device multi-edit dialog is cancelled, the method returns early and the docked
		/// window is not refreshed.
		/// </summary>
		public void DeviceMultiEdit( TrafficSignalDataManager _TrafficSignalDataManager )
		{
			try
			{
				if ( ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty )
				{
					MessageBox.Show( HostingForm, "You must select at least one Traffic Signal for multi-edit.",
						"No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

					return;
				}

				if ( _TrafficSignalModuleDockParent != null && _TrafficSignalModuleDockParent.NeedsSaveIndicator )
				{
					MessageBox.Show( HostingForm, "You cannot multi-edit with unsaved changes.",
						"Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

					return;
				}

				using ( var trafficSignalMultiEdit = new TrafficSignalDeviceMultiEditForm(_TrafficSignalDataManager) )
				{
					if ( trafficSignalMultiEdit.ShowDialog( HostingForm ) == DialogResult.Cancel ) return;
				}

				if ( _TrafficSignalModuleDockParent != null ) _TrafficSignalModuleDockParent.RefreshSelectionData();
			}
			catch ( Exception err )
			{
				CommonUtils.DisplayException( err, HostingForm );
			}
		}
		/// <summary>
		/// Uses the same two guards as DeviceMultiEdit, but it refreshes the docked window whatever
		/// result the intersection multi-edit dialog returns.
		/// </summary>
		public override void MultiEdit()
		{
			try
			{
				if ( ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty )
				{
					MessageBox.Show( HostingForm, "You must select at least one Traffic Signal for multi-edit.",
						"No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

					return;
				}

				if ( _TrafficSignalModuleDockParent != null && _TrafficSignalModuleDockParent.NeedsSaveIndicator )
				{
					MessageBox.Show( HostingForm, "You cannot multi-edit with unsaved changes.",
						"Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );

					return;
				}

				using ( var frm = new TrafficSignalIntersectionMultiEditForm() )
				{
					frm.ShowDialog( HostingForm );
				}

				if ( _TrafficSignalModuleDockParent != null ) _TrafficSignalModuleDockParent.RefreshSelectionData();
			}
			catch ( Exception err )
			{
				CommonUtils.DisplayException( err, HostingForm );
			}
		}

		/// <summary>
		/// Does nothing when no module window is open.
		/// </summary>
		public override void SetCurrentModuleInfo( ModuleInfo info )
		{
			if ( _TrafficSignalModuleDockParent == null ) return;

			_TrafficSignalModuleDockParent.SetCurrentModuleInfo( info );
		}

		public override void Show()
		{
			Show( null );
		}

		/// <summary>
		/// args only becomes module info when its runtime type is exactly ModuleInfo, so other
		/// objects and subclasses are treated as null. The traffic signal layer must have a
		/// selection. Without a window, one is created, wired and shown; otherwise the existing
		/// window gets the new info, if any, and is shown again.
		/// </summary>
		public override void Show( Object args )
		{
			//need to make sure the POINT SYMBOLS are loaded (the layer)
			if ( ModuleLayer == null ) SneakyLoadLayer();

			var modInfo = ( args != null && args.GetType() == typeof( ModuleInfo ) ) ? ( ModuleInfo ) args : null;

			//if the selection is empty, return.
			if ( ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficSignal].IsSelectionEmpty )
			{
				MessageBox.Show( HostingForm, "Please select a traffic signal to view in the Module.", "No selection found.", MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			if ( _TrafficSignalModuleDockParent == null )
			{
				_TrafficSignalModuleDockParent = new TrafficSignalModuleDockParent(
					this, ViewManager, _Settings, modInfo );

				// sign up for the closed event
				_TrafficSignalModuleDockParent.FormClosed += _TrafficSignalModuleDockParent_FormClosed;
				_TrafficSignalModuleDockParent.AddNewPointEvent += _TrafficSignalModuleDockParent_AddNewPointEvent;
				_TrafficSignalModuleDockParent.EditTrafficSignalLocationRequested += _TrafficSignalModuleDockParent_EditTrafficSignalLocationRequested;

				// Printing
				_TrafficSignalModuleDockParent.PrintSignalRequested += _TrafficSignalModuleDockParent_PrintSignalRequested;
				_TrafficSignalModuleDockParent.PrintWorkOrderRequested += _TrafficSignalModuleDockParent_PrintWorkOrderRequested;

				// The window may already be disposed once its constructor finishes; in that case
				// it is dropped without being shown, and the field is left null.
				if ( ( ( Control ) _TrafficSignalModuleDockParent ).IsDisposed )
				{
					_TrafficSignalModuleDockParent.Dispose();
					_TrafficSignalModuleDockParent = null;
					return;
				}

				ShowForm( _TrafficSignalModuleDockParent );
			}
			else
			{
				if ( modInfo != null ) _TrafficSignalModuleDockParent.SetCurrentModuleInfo( modInfo );
				_TrafficSignalModuleDockParent.Show();
			}
		}

		#endregion

		#endregion

		#region Helper Functions

		private List<Int32> _ComWindowHandles = new List<Int32>();

		/// <summary>
		/// Asks the user for a map point, then for a device category and a number of copies. It
		/// inserts one SIGNAL_Location row and that many signal rows in one transaction, then
		/// places the shape and opens the module on the new location. Any failure is reported
		/// through DisplayException.
		/// </summary>
		private void AddNewTrafficSignal()
		{
			try
			{
				ReferencedPoint refPoint = null;
				DRAROVEL_Shape shape = null;
				double gpsLongitude = 0.0;
				double gpsLatitude = 0.0;
				bool isGpsLocated = false;
				// Returns null when the user cancels the point pick; in that case nothing reaches
				// the database.
				MapPointEditData data = MapPointEdit.AddPoint( ViewManager, RoadsoftLayerType.TrafficSignal );

				// User Cancelled add traffic signal
				if ( data == null ) return;

				refPoint = data.LinearReferenceData;
				shape = data.NewShape.CreateCopy();

				// When the point was not GPS-located, latitude and longitude stay 0.0, and those
				// zeros are what gets stored.
				isGpsLocated = data.IsGPSLocated;
				if ( isGpsLocated )
				{
					gpsLongitude = data.GPSLongitude;
					gpsLatitude = data.GPSLatitude;
				}

				// Setup Traffic Signal Default
				Int16 signalDefaultId = 0;
				// The dialog receives this placeholder category and is expected to fill in
				// DeviceID. If the user closes it without choosing, DeviceID stays 0 and nothing
				// is saved.
				DeviceCategory defaultDeviceCategory = new DeviceCategory((short)0, "", "", "", "", false, false, false);
				Byte copies = 1;

				using ( var frm = new DeviceCategoryListForm(defaultDeviceCategory, copies) )
				{
					// Copies keeps its initial 1 unless the dialog changes it.
					frm.ShowDialog();
					copies = frm._Copies;
					signalDefaultId = defaultDeviceCategory.DeviceID;
				}

				// The picker left DeviceID at 0, so the user closed it without choosing.
				if ( signalDefaultId == 0 ) return;

				Boolean replaceShape = false;
				var locationId = 0;

				// Now actually work on amending the record (in the Database)
				using ( DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection( true ) )
				{
					conn.Open();
					using ( DbTransaction transaction = conn.BeginTransaction() )
					{
						try
						{
							List<IDbDataParameter> parameters = new List<IDbDataParameter>();
							SqlParameter idParam = new SqlParameter( "@ID", SqlDbType.Int );
							idParam.Direction = ParameterDirection.Output;
							parameters.Add( idParam );

							// The new location's ID comes back through the @ID output parameter
							// and is read right after the call.
							DALUtils.Procs.ExecuteNonQueryWithOutput( transaction, "SIGNAL_Location_Insert", parameters,
								"@PtID", refPoint.PtID, "@FWSegID", refPoint.FWSegID,
								"@PRNo", refPoint.PR.PRNo, "@MP", refPoint.Milepoint, "@RefMiles", refPoint.ReferenceMiles,
								"@Latitude", gpsLatitude, "@Longitude", gpsLongitude, "@IsGPS", isGpsLocated);

							locationId = (int)idParam.Value;

							// Each pass inserts one signal row under the same location with the
							// chosen DeviceID. With copies set to 3, one location ends up with
							// three signal rows, all inside the same transaction.
							for (int i = 0; i < copies; i++)
							{
								List<IDbDataParameter> parameters2 = new List<IDbDataParameter>();
								SqlParameter idParam2 = new SqlParameter("@ID", SqlDbType.Int);
								idParam2.Direction = ParameterDirection.Output;
								parameters2.Add(idParam2);

								DALUtils.Procs.ExecuteNonQueryWithOutput(transaction, "SIGNAL_Insert", parameters2,
									"@LocationID", locationId, "@DateIntoOpr", DateTime.Parse("1900/01/01 12:00:00 AM"), "@DeviceID", signalDefaultId, "@Mfr", 0, "@Model", string.Empty,
                                    "@SideOfStreet", 0, "@Pole1", 0, "@Pole2", 0, "@SignalMeter", string.Empty,
									"@TrafCtl", string.Empty, "@Memo", string.Empty, "@ArchiveDate", DateTime.Parse("1900/01/01 12:00:00 AM"), "@ArchiveInd", 0);

								int Id = (int)idParam2.Value;
							}

							// Set only after every insert succeeds. The finally block commits only
							// when this flag is true, so a failing insert leads to a rollback and
							// no commit.
							replaceShape = true;
						}
						catch (Exception ex)
						{
							transaction.Rollback();

							throw new TrafficSignalOMException( "Error saving new Traffic Signal. Signal not saved.", ex );
						}
						finally
						{
							if ( replaceShape ) transaction.Commit();
						}
						
						conn.Close();
					}
				}

				// Map changes happen only after the commit. The shape gets the label "Undefined",
				// the module layer becomes active, and Show opens or updates the docked window for
				// the new location.
				if ( replaceShape )
				{
					try
					{
						( ( BuiltinMapLayer ) ModuleLayer ).AddOrEditShape( shape, locationId, "Undefined" );
						ViewManager.CurrentView.ActiveLayer = ModuleLayer;
						ModuleInfo moduleInfo = new ModuleInfo( locationId, refPoint.PR.PRNo );
						Show( moduleInfo );
					}
					catch ( Exception ex )
					{
						replaceShape = false;
						throw new TrafficSignalOMException( "Error saving new Traffic Signal. Signal not saved.", ex );
					}
				}
			}
			catch ( Exception err )
			{
				CommonUtils.DisplayException( err, HostingForm );
			}
		}

		/// <summary>
		/// Moves an existing signal location. It rebuilds the stored position as a referenced
		/// point, lets the user pick a new point, updates the location row and the common cabinet
		/// data in one transaction, and then replaces the map shape and updates the docked window.
		/// </summary>
		private void EditTrafficSignalLocation( int locationID )
		{
			try
			{
				var signalLoc = new SignalLocation( locationID );

				// The stored framework segment ID fills both segment arguments, and both trailing
				// decimal arguments are zero.
				var refPointBefore = new ReferencedPoint( signalLoc.UID, signalLoc.PR, default( SideOfStreetOffset ),
					signalLoc.PtID, signalLoc.ReferenceMiles, signalLoc.Milepoint, signalLoc.FrameworkSegmentID,
					signalLoc.FrameworkSegmentID, Decimal.Zero, Decimal.Zero );

				ReferencedPoint refPointAfter = null;
				DRAROVEL_Shape shapeAfter = null;
				Double gpsLongitudeAfter = 0.0;
				Double gpsLatitudeAfter = 0.0;
				bool isGpsAfterLocated = false;

				var data = MapPointEdit.EditPoint( ViewManager, refPointBefore, signalLoc.IsGPS,
					( double ) signalLoc.Longitude, ( double ) signalLoc.Latitude, RoadsoftLayerType.PointPavementMarking );

				// User Cancelled change to traffic signal
				if ( data == null ) return;

				refPointAfter = data.LinearReferenceData;
				shapeAfter = data.NewShape.CreateCopy();

				isGpsAfterLocated = data.IsGPSLocated;
				if ( isGpsAfterLocated )
				{
					gpsLongitudeAfter = data.GPSLongitude;
					gpsLatitudeAfter = data.GPSLatitude;
				}

				Boolean replaceShape = false;

				// Now actually work on amending the record (in the Database)
				using ( DbConnection conn = OM.DAL.OMDAL.ConnectionProvider.CreateConnection( true ) )
				{
					conn.Open();
					using ( DbTransaction transaction = conn.BeginTransaction() )
					{
						try
						{
							// Overwrites the position, GPS flag and coordinates of the single row
							// with this ID. When the new point is not GPS-located, latitude and
							// longitude are stored as 0.0.
							DALUtils.Inline.ExecuteNonQuery( transaction, @"UPDATE SIGNAL_Location 
                          SET PtID=@PtID, 
                              FWSegID=@FWSegID, 
                              PRNo=@PRNO, 
                              MP=@MP, 
                              RefMiles=@RefMiles,
                              bGPS=@IsGPS, 
                              Latitude=@Latitude,
                              Longitude=@Longitude
                          WHERE ID=@ID",
								"@ID", locationID, "@PtID", refPointAfter.PtID, "@FWSegID", refPointAfter.FWSegID,
								"@PRNo", refPointAfter.PR.PRNo, "@MP", refPointAfter.Milepoint, "@RefMiles", refPointAfter.ReferenceMiles,
								"@IsGPS", isGpsAfterLocated, "@Latitude", gpsLatitudeAfter, "@Longitude", gpsLongitudeAfter );

							replaceShape = true;

							// Update Common Cabinet Information
							int newPR = refPointAfter.PR.PRNo;
							// The old PR and milepoint come from signalLoc, which was loaded
							// before the update. So the procedure gets both positions: moving from
							// PR 100 MP 1.2 to PR 100 MP 1.5 passes oldPR 100, oldMP 1.2, newPR
							// 100 and newMP 1.5.
							decimal newMP = refPointAfter.Milepoint;
							int oldPR = signalLoc.PRNo;
							decimal oldMP = signalLoc.Milepoint;

							DALUtils.Procs.ExecuteNonQuery( transaction, "dbo.SIGNAL_Location_UpdateCommCab",
								"@newPR", newPR, "@newMP", newMP, "@oldPR", oldPR, "@oldMP", oldMP );
						}
						catch ( Exception ex )
						{
							// Clears the flag so the finally block does not commit after the
							// rollback.
							replaceShape = false;
							transaction.Rollback();

							throw new TrafficSignalOMException( "Error adjusting Traffic Signal.  Traffic Signal adjustment not saved.", ex );
						}
						finally
						{
							if ( replaceShape == true ) transaction.Commit();
						}

						conn.Close();
					}
				}

				if ( replaceShape == true )
				{
					try
					{
						// Reads the label from the current shape so the replacement shape keeps it
						// under the same UID.
						var shapeBefore = ModuleLayer.GetShape( signalLoc.UID );
						( ( BuiltinMapLayer ) ModuleLayer ).AddOrEditShape( shapeAfter, locationID, signalLoc.UID, shapeBefore.GetField( "Label" ).ToSafeString() );
						var moduleInfo = new ModuleInfo( locationID, refPointAfter.PR.PRNo );

						// Update existing module with new ModuleInfo
						_TrafficSignalModuleDockParent.SetCurrentModuleInfo( moduleInfo );
					}
					catch ( Exception ex )
					{
						replaceShape = false;
						throw new TrafficSignalOMException( "Error adjusting Traffic Signal.  Traffic Signal adjustment not saved.", ex );
					}
				}
			}
			catch ( Exception err )
			{
				CommonUtils.DisplayException( err, HostingForm );
			}
		}
		#endregion
	}
}
