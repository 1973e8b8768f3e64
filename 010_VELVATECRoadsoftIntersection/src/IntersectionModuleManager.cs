/*
 * Connects the intersection features to the host application. It loads the module settings, builds
 * the file, module and settings menus, and opens one docked module window for the intersection
 * selected on the current view. It answers that window's print requests through the report engine.
 * It can also export intersection shapes to a file geodatabase by copying them into temporary SQL
 * tables and registering them as a layer. InitializeSettings has to run before FindForm,
 * Initialize and Show, because each of them reads the loaded settings. The two event-argument
 * classes at the end carry data from the module window back to this manager.
 */
#define DEBUG

#region Namespaces

using DALRINOR.Common.DB.DALUtils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.Tatuk11;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Intersection.OM;
using VELVATEC.Roadsoft.Intersection.Properties;
using VELVATEC.Roadsoft.Intersection.Translation;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Core.OpenGIS13.SFS12.Geometries;
using VELVATEC.Tatuk.Core.StorageManager;
using VELVATEC.Tatuk.Utils;
using ExceptionData = DALRINOR.ExceptionHandling.WinForms.ExceptionData;
#endregion Namespaces
namespace VELVATEC.Roadsoft.Intersection
{
	public class IntersectionModuleManager : ModuleManagerBase
	{
		#region Fields
		/// <summary>
		/// Holds the single open module window. It is null whenever no window is open: Show uses
		/// that to choose between creating a window and re-showing it, and the FormClosed handler
		/// sets it back to null.
		/// </summary>
		private IntersectionModuleDockParent _IntersectionModuleDockParent;
		/// <summary>
		/// Filled by InitializeSettings from the database or with defaults; the find form, report
		/// engine and module window are all built from it.
		/// </summary>
		private IntersectionModuleSettings _Settings;
		private const bool DEBUG_USE_VB = false;
		#endregion Fields

		#region Properties

		#region FindForm
		protected override Form FindForm
		{
			get
			{
				// Creates the find form on first use and clears the cached field when that form
				// closes, so the next access builds a fresh form instead of returning a closed
				// one.
				if( _FindForm == null )
				{
					_FindForm = new FindIntersectionForm( (BuiltinMapLayer)ModuleLayer, _Settings.FindFeatureFormSettings );
					_FindForm.FormClosed += delegate { _FindForm = null; };
				}

				return _FindForm;
			}
		}
		#endregion FindForm

		#region Name
		public override string Name
		{
			[DebuggerStepThrough]
			get
			{
				return "Intersection Module";
			}
		}
		#endregion Name

		#region Lookups
		public override ILookupManager Lookups
		{
			get
			{
				return OM.Lookups.Instance();
			}
		}
		#endregion Lookups

		#region Settings
		public override IModuleSettings Settings
		{
			[DebuggerStepThrough]
			get
			{
				return _Settings;
			}
		}
		#endregion Settings

		#endregion Properties

		#region Methods

		private void docsMenu_Click( object sender, EventArgs e )
		{
			try
			{
				// Groups the module's files by FSID and keeps the first file of each group, so
				// each FSID appears once in the dialog even if GetFiles returns it several times.
				using( var frm = new DocAssetInfoForm( ( from q in ( (FileStoreManager)FileManager ).GetFiles( RoadsoftModuleType.Intersection ) group q by q.FSID into ret select ret.First() ).ToList(),
				                                       (FileStoreManager)FileManager,
				                                       ViewManager,
				                                       RoadsoftModuleType.Intersection,
				                                       RoadsoftLayerType.Intersection ) )
				{
					frm.ShowDialog( HostingForm );
				}
			}
			catch( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}
		
		private void _ExportToFileGeodbMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				bool allgood = false;
				string outputPath = string.Empty;

				using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
				{
					dlg.Description = "Select folder to output the file geodatabase to";
					if (dlg.ShowDialog(this.HostingForm) == System.Windows.Forms.DialogResult.Cancel)
						return;
					else
						outputPath = dlg.SelectedPath;
				}

				// The geodatabase name carries the current map version; for example, a map version
				// of 12 gives Intersections_FW12.gdb inside the chosen folder.
				outputPath = Path.Combine(outputPath, "Intersections_FW" + CoreDBUtils.CurrentFWVersionInfo.MapVersion + ".gdb");
				// A file geodatabase is a folder, so any existing one at this path is deleted
				// first. If that fails, the user has already been told and the export stops.
				if (!TryDeleteFileGeodatabase(outputPath))
					return;

				// All export steps run inside the long-process form. allgood is set only after the
				// last step, so if any step throws, allgood stays false and no completion message
				// appears.
				using (var lprf = new LongProcessRunnerForm(() =>
					{
						const string dblayer = "SHP_IntExport";
						// Removes any staging tables left from an earlier run, because the SELECT
						// INTO statements below need their target tables not to exist.
						SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, dblayer);
						// Builds the _FEA table with one distinct row per shape UID, its junction
						// ID, geometry code and code description, keeping only intersections whose
						// Geometry code is above zero.
						var sql = 
							"SELECT DISTINCT shp.UID, i.PtID AS JunctionID, i.Geometry, z.Description AS GeometryDescription\r\n" +
							"INTO dbo." + dblayer + "_FEA \r\n" +
							"FROM dbo.Intersection i INNER JOIN dbo.zlkIntersection_Geometry z ON i.Geometry=z.Code\r\n" +
							"	INNER JOIN RSUser.TTK_Intersection_FEA shp ON i.ID=shp.ID\r\n" +
							"WHERE Geometry>0";
						DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120);
						// Copies only the geometry rows whose UID is in the _FEA table, so both
						// staging tables describe the same set of shapes.
						sql = 
							"SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, geo.SHAPETYPE, geo.GEOMETRY\r\n" +
							"INTO dbo." + dblayer + "_GEO\r\n" +
							"FROM RSUser.TTK_Intersection_GEO geo INNER JOIN dbo." + dblayer + "_FEA fea ON geo.UID=fea.UID";
						DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120);

						// Registers the staging layer with the bounding box of all its shapes: the
						// smallest XMIN and YMIN and the largest XMAX and YMAX. Shape type 2 is
						// stored exactly as given.
						sql =
							"DECLARE @xmin float, @xmax float, @ymin float, @ymax float\r\n" +
							"SELECT @xmin = MIN(XMIN) FROM dbo." + dblayer + "_GEO\r\n" +
							"SELECT @xmax = MAX(XMAX) FROM dbo." + dblayer + "_GEO\r\n" +
							"SELECT @ymin = MIN(YMIN) FROM dbo." + dblayer + "_GEO\r\n" +
							"SELECT @ymax = MAX(YMAX) FROM dbo." + dblayer + "_GEO\r\n\r\n" +
							"INSERT INTO RSUser.ttkGISLayerSQL (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME)\r\n" +
							"SELECT @xmin, @xmax, @ymin, @ymax, 2, '" + dblayer + "' newname";
						DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120);

						// Writes the registered staging layer into the geodatabase as the
						// IntersectionGeometry feature class, tagged with the projected coordinate
						// system given in WKT.
						VELVATEC.Tatuk.Utils.Utils.ExportSqlLayerToFileGeodatabase(CoreUtils.GlobalUserInfo.ConnectionInfo, dblayer,
							"IntersectionGeometry", outputPath,
							"PROJCS[\"NAD_1983_Renteno_GeoRef_Meters\",GEOGCS[\"GCS_North_American_1983\",DATUM[\"North_American_Datum_1983\",SPHEROID[\"GRS_1980\",6378137,298.257222101],TOWGS84[0,0,0,0,0,0,0]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Hotine_Oblique_Mercator_Azimuth_Natural_Origin\",AUTHORITY[\"EPSG\",\"9812\"]],PARAMETER[\"False_Easting\",2546731.496],PARAMETER[\"False_Northing\",-4354009.816],PARAMETER[\"Scale_Factor\",0.9996],PARAMETER[\"Longitude_Of_Center\",-86],PARAMETER[\"Latitude_Of_Center\",45.3091666666667],PARAMETER[\"Azimuth\",337.25556],PARAMETER[\"XY_Plane_Rotation\",337.25556],UNIT[\"Meter\",1,AUTHORITY[\"EPSG\",\"9001\"]],AUTHORITY[\"EPSG\",\"3078\"]]");

						// Drops the staging layer after a successful export so no temporary tables
						// remain.
						SqlMapLayer.DeleteDBLayer( CoreUtils.GlobalUserInfo.ConnectionInfo, dblayer );

						allgood = true;
					}, "Exporting Intersection Shapes to File Geodatabase..."))
				{
					// Shows the wait cursor only while the modal progress dialog is open.
					HostingForm.Cursor = Cursors.WaitCursor;
					lprf.ShowDialog( HostingForm );
					HostingForm.Cursor = Cursors.Default;
				}

				if( allgood )
				{
					MessageBox.Show(
						HostingForm,
						"Exporting Intersections Shapes to File Geodatabase complete.",
						"Complete",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information );
				}
			} 
			catch( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		/// <summary>
		/// Returns true when the path is free for a new geodatabase, either because nothing was
		/// there or because the folder tree was deleted. An IOException, such as a file still open,
		/// gets its own message; any other error gets the general display; both cases return false.
		/// </summary>
		private bool TryDeleteFileGeodatabase(string fileGeodatabasePath)
		{
			try
			{
				if (Directory.Exists(fileGeodatabasePath))
					Directory.Delete(fileGeodatabasePath, true);
				return true;
			}
			catch (IOException)
			{
				MessageBox.Show(HostingForm,
					"Unable to overwrite existing File Geodatabase. It appears to be in use.",
					"Cannot Export",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
			return false;
		}

		#region ReportsMenu_Click
		private void ReportsMenu_Click( object sender, EventArgs e )
		{
			ShowReportsForm();
		}
		#endregion ReportsMenu_Click

		#region _ResetModuleSettings_Click
		private void _ResetModuleSettings_Click( object sender, EventArgs e )
		{
			try
			{
				// Tells the reset whether the module window is currently open.
				ResetModuleSettings( _IntersectionModuleDockParent != null, Settings, RoadsoftModuleType.Intersection );
			}
			catch( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}
		#endregion _ResetModuleSettings_Click

		/// <summary>
		/// Indicates which module this module manager supports.
		/// </summary>
		/// <returns>A module type.</returns>
		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.Intersection;
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Returns early when disposal is already finished or in progress, so teardown runs
				// once.
				if( Equals( IsDisposed, true ) || Equals( IsDisposing, true ) )
					return;

				// Creates the lock object only if none exists yet, so concurrent callers lock on
				// the same instance.
				Interlocked.CompareExchange( ref _DisposeLock, new object(), null );

				lock( _DisposeLock )
				{
					IsDisposing = true;
					OnDisposing();
					IsDisposing = false;
				}
			}
			// The base class is disposed on every call, including finalizer calls where disposing
			// is false.
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region GenerateMenus
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			var dict = new Dictionary<MenuType, List<ToolStripItem>>();

			#region file menuitems
			var fileMenu = new List<ToolStripItem>(); 
			var reportingMenu = new ClonableToolStripMenuItem( Localization.IntersectionReporting + "...",
			                                                   Resources.intersection_report,
			                                                   ReportsMenu_Click );
			fileMenu.Add( reportingMenu );
			// The reporting item is disabled when the user's value for the intersection module is
			// zero.
			reportingMenu.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Intersection] != 0;
			dict.Add( MenuType.File, fileMenu );


			var docsMenu = new ClonableToolStripMenuItem( "Attached Documents", CoreResources.DocumentsImage, this.docsMenu_Click );

			// The module-specific menu gets one parent item, and its dropdown holds the Attached
			// Documents entry.
			var exportMenu = new ClonableToolStripMenuItem( "Intersection Management", Resources.Intersection_icon.ToBitmap() );
			exportMenu.DropDownItems.Add( docsMenu );
			dict.Add( MenuType.ModuleSpecific, new List<ToolStripItem>() { exportMenu } );
			#endregion file menuitems

			#region tools menuitems
			var toolsMenu = new List<ToolStripItem>
				{
					new ClonableToolStripMenuItem( "Reset Intersection Module Settings...", Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click ).Clone(),
				};
			dict.Add( MenuType.Settings, toolsMenu );
			#endregion tools menuitems

			return dict;
		}
		#endregion GenerateMenus

		#region Initialize
		public override void Initialize( ViewManager viewManager )
		{
			base.Initialize( viewManager );
			// Sets the shared data-access layer used by the object model. The report engine then
			// takes the report form settings, so settings must already be loaded.
			OM.DAL.OMDAL = new IntersectionSQLServerDataAccessLayer();
			ReportEngine = new IntersectionReportEngine( _Settings.ReportFormSettings );
		}
		#endregion Initialize

		#region InitializeSettings
		protected override void InitializeSettings()
		{
			// A null result means nothing is stored, so defaults are used. In either case the
			// settings are then bound to this manager and module type.
			var obj = ModuleSettingsBase.LoadFromDatabase( RoadsoftModuleType.Intersection, typeof( IntersectionModuleSettings ) );

			if( obj == null )
			{
				Trace.WriteLine( "Initializing settings to their default state.", typeof( IntersectionModuleManager ).Name );
				_Settings = new IntersectionModuleSettings();
			}
			else
			{
				Trace.WriteLine( "Initializing settings to their saved state.", typeof( IntersectionModuleManager ).Name );
				_Settings = ( IntersectionModuleSettings )obj;
			}

			_Settings.Initialize( this, RoadsoftModuleType.Intersection );
		}
		#endregion InitializeSettings

		#region InstantiateFilterBuilder
		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new IntersectionFilterBuilder();
		}
		#endregion InstantiateFilterBuilder

		#region IsModuleOpen
		public override bool IsModuleOpen()
		{
			return false;
		}

		#endregion IsModuleOpen
		#region SetCurrentModuleInfo
		public override void SetCurrentModuleInfo( ModuleInfo info )
		{
		}
		#endregion SetCurrentModuleInfo

		#region Show
		public override void Show()
		{
			// Opens the module without any module info.
			Show( null );
		}

		private List<int> _ComWindowHandles = new List<int>();
		
		public override void Show( object args )
		{
			// Loads the module layer first when none is loaded yet.
			if( ModuleLayer == null )
			{
				SneakyLoadLayer();
			}

			ModuleInfo info = null;
			// Only an argument whose exact type is ModuleInfo is used. Any other argument,
			// including a subclass, leaves info null.
			if( args != null && args.GetType() == typeof( ModuleInfo ) )
			{
				info = (ModuleInfo)args;
			}

			// Requires a selection on the current view's intersection layer; otherwise it tells
			// the user and opens nothing.
			if( ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Intersection].IsSelectionEmpty )
			{
				MessageBox.Show(
					HostingForm,
					"Please select an intersection to view in the Module.",
					"No selection found.",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information );
				return;
			}


			// Creates the window once and subscribes to its close and print events. Later calls
			// re-show the existing window instead.
			if( _IntersectionModuleDockParent == null )
			{
				_IntersectionModuleDockParent = new IntersectionModuleDockParent( this, ViewManager, _Settings, info );
				_IntersectionModuleDockParent.FormClosed += new FormClosedEventHandler( _IntersectionModuleDockParent_FormClosed );
				_IntersectionModuleDockParent.PrintRequested += _IntersectionModuleDockParent_PrintRequested;

				if( _IntersectionModuleDockParent.IsDisposed )
				{
					_IntersectionModuleDockParent.Dispose();
				}

				ShowForm( _IntersectionModuleDockParent );
			}
			else
			{
				_IntersectionModuleDockParent.Show();
			}
		}

		/// <summary>
		/// Builds the print data inside the long-process form. Only if the engine reports data for
		/// the intersection does it show the PrintIntersection report with a cover sheet; otherwise
		/// it shows an error message.
		/// </summary>
		void _IntersectionModuleDockParent_PrintRequested( object sender, PrintIntersectionRequestedEventArgs e )
		{
			var hasData = false;

			using( var lprf = new LongProcessRunnerForm( () =>
				{
					// The cast relies on Initialize having set an IntersectionReportEngine. The
					// result decides whether a report is shown.
					hasData = ( ( IntersectionReportEngine )ReportEngine ).GeneratePrintScreenData( e.Intersection, e.MapImage );
				}, "Generating report data..." ) )
			{
				this.HostingForm.Cursor = Cursors.WaitCursor;
				lprf.ShowDialog( HostingForm );
				this.HostingForm.Cursor = Cursors.Default;
			}

			if( hasData )
			{
				ReportEngine.Options = new ReportEngineOptions
					{
						ReportID = "PrintIntersection",
						IncludeCoverSheet = true
					};

				using( var frm = new ReportEngineReportViewerForm( ReportEngine ) )
				{
					frm.ShowDialog( HostingForm );
				}
			}
			else
			{
				MessageBox.Show( HostingForm, "No data found for the selected intersection.", "Print Intersection", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			return;
		}

		/// <summary>
		/// Unsubscribes both handlers and clears the field, so the next Show builds a new window.
		/// </summary>
		void _IntersectionModuleDockParent_FormClosed( object sender, FormClosedEventArgs e )
		{
			this._IntersectionModuleDockParent.FormClosed -= _IntersectionModuleDockParent_FormClosed;
			this._IntersectionModuleDockParent.PrintRequested -= _IntersectionModuleDockParent_PrintRequested;
			_IntersectionModuleDockParent = null;
		}
		#endregion Show
		#region Close

		public override void Close()
		{ }
		#endregion Close

		#endregion Methods
	}

	#region PrintIntersectionRequestedEventArgs
	/// <summary>
	/// Carries the intersection and a map image as raw bytes to the print handler, which passes
	/// both to GeneratePrintScreenData.
	/// </summary>
	internal class PrintIntersectionRequestedEventArgs : EventArgs
	{
		public OM.Intersection Intersection { get; set; }
		public byte[] MapImage { get; set; }

		public PrintIntersectionRequestedEventArgs( OM.Intersection intersection, byte[] mapImage )
		{
			Intersection = intersection;
			MapImage = mapImage;
		}
	}
	#endregion PrintIntersectionRequestedEventArgs

	#region FlashSegmentOnMinimapRequestedEventArgs
	/// <summary>
	/// Carries one integer ID in the event data.
	/// </summary>
	internal class FlashSegmentOnMinimapRequestedEventArgs : EventArgs
	{
		public int ID { get; set; }

		public FlashSegmentOnMinimapRequestedEventArgs( int id )
		{
			ID = id;
		}
	}
	#endregion FlashSegmentOnMinimapRequestedEventArgs

}
