/*
 * Manages the guardrail map module: it builds its menus, opens its dock window, and adds or moves
 * guardrail features. Adding or editing a location follows a fixed sequence. The road selection or
 * existing guardrail is checked first, then the intersection layer must hold data. Next, a modal
 * shape form returns geometry, a stored procedure saves it inside a transaction, and only after
 * the commit is the map shape written. _Settings is loaded by InitializeSettings and later read by
 * Initialize, FindForm and Show, so it must be set before those run. _GuardrailModuleDockParent
 * stays null until Show finds a guardrail selection, and it is cleared again when that window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Guardrail.Properties;
using VELVATEC.Roadsoft.Guardrail.Reports;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using static VELVATEC.Roadsoft.Shared.SharedUtils;
using VELVATEC.Roadsoft.Guardrail.OM;
using System.Diagnostics;
using DALRINOR.Common.Utils;
using System.Data.Common;

namespace VELVATEC.Roadsoft.Guardrail
{
	public class GuardrailModuleManager : ModuleManagerBase
	{
        #region Instance Variables

        /// <summary>
        /// Loaded from the database, or created with defaults, in InitializeSettings; it feeds the
        /// report engine, the find form and the dock window, and is exposed through Settings.
        /// </summary>
        GuardrailModuleSettings _Settings;
        /// <summary>
        /// Created lazily by Show and set back to null by the FormClosed handler, so a non-null
        /// value marks an open dock window for Close and for both reset handlers.
        /// </summary>
        GuardrailModuleDockParent _GuardrailModuleDockParent;
        #endregion

        #region Methods

        /// <summary>
        /// Runs its checks in a fixed order: edit permission, then the Road layer being active,
        /// then a usable module layer. Only after all three pass does it hand over to AddGuardrail;
        /// any exception is shown rather than rethrown.
        /// </summary>
        void AddFeatureMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.Editable)
                {
                    MessageBox.Show(HostingForm, "You do not have sufficient rights to add features to the Guardrail Layer.", "Insufficient Permissions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                //Must have Road as current Layer
                if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
                {
                    MessageBox.Show(HostingForm, "To add a Guardrail, your Active Layer must be the Road Layer and you must have one or more selected Road Segments.", "Unable to add Guardrail",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // ModuleLayer is read again after SneakyLoadLayer; if it is still null, or is
                // being or has been disposed, the add stops with a message.
                if (ModuleLayer == null) SneakyLoadLayer();

                var layer = ModuleLayer;
                if (layer == null || layer.IsDisposing || layer.IsDisposed)
                {
                    MessageBox.Show(HostingForm, "Cannot add Guardrail...unable to load Guardrail Layer to Map Viewer.", "Cannot Add Guardrail",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                AddGuardrail();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        void _GuardrailModuleDockParent_EditGuardrailLocationRequested(object sender, GuardrailLocationEditEventArgs e)
        {
            try
            {
                EditGuardrailLocation(e.Guardrail);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Generates the data inside a modal runner form, then shows the report only if data
        /// exists. hasData is captured by the lambda and is read only after ShowDialog returns.
        /// </summary>
        void _GuardrailModuleDockParent_PrintWorkOrderRequested(int workOrderID)
        {
            var hasData = false;

            using (var form = new LongProcessRunnerForm(() => { hasData = ((GuardrailReportEngine)ReportEngine).GenerateWorkOrderData(workOrderID); }, "Generating report data..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                form.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }

            if (hasData)
            {
                // The shared ReportEngine gets fresh Options on every print, so this viewer opens
                // the GuardrailWorkOrder report with a cover sheet, whatever a previous print had
                // selected.
                ReportEngine.Options = new ReportEngineOptions { ReportID = "GuardrailWorkOrder", IncludeCoverSheet = true };
                using (var form = new ReportEngineReportViewerForm(ReportEngine))
                    form.ShowDialog(HostingForm);
            }
            else
            {
                MessageBox.Show(HostingForm, "No data found for the selected guardrail work order.", "Print Guardrail Work Order", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Follows the same pattern as the work order print, but fills data for one guardrail ID
        /// and selects the PrintScreen report.
        /// </summary>
        void _GuardrailModuleDockParent_PrintGuardrailRequested(int guardrailID)
        {
            var hasData = false;

            using (var form = new LongProcessRunnerForm(() => { hasData = ((GuardrailReportEngine)ReportEngine).GeneratePrintScreenData(guardrailID); }, "Generating report data..."))
            {
                HostingForm.Cursor = Cursors.WaitCursor;
                form.ShowDialog(HostingForm);
                HostingForm.Cursor = Cursors.Default;
            }

            if (hasData)
            {
                ReportEngine.Options = new ReportEngineOptions { ReportID = "PrintScreen", IncludeCoverSheet = true };
                using (var form = new ReportEngineReportViewerForm(ReportEngine))
                    form.ShowDialog(HostingForm);
            }
            else
            {
                MessageBox.Show(HostingForm, "No data found for the selected guardrail.", "Print Guardrail", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Detaches all four handlers attached in Show and drops the reference, so the next Show
        /// builds and wires a new dock window instead of reusing a closed one.
        /// </summary>
        void _GuardrailModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            _GuardrailModuleDockParent.FormClosed -= _GuardrailModuleDockParent_FormClosed;
            _GuardrailModuleDockParent.PrintGuardrailRequested -= _GuardrailModuleDockParent_PrintGuardrailRequested;
            _GuardrailModuleDockParent.PrintWorkOrderRequested -= _GuardrailModuleDockParent_PrintWorkOrderRequested;
            _GuardrailModuleDockParent.EditGuardrailLocationRequested -= _GuardrailModuleDockParent_EditGuardrailLocationRequested;

            _GuardrailModuleDockParent = null;
        }

        /// <summary>
        /// Rebuilds every guardrail shape on a delegate run by LongProcessStatusForm. statusForm is
        /// captured by the delegate and assigned before ShowDialog runs it, so the progress
        /// callbacks see a form. success becomes true only when CreateGuardrailShapes returns.
        /// </summary>
        void recreateShapesMenu_Click( object sender, EventArgs e )
		{
			LongProcessStatusForm statusForm = null;
			bool success = false;

			try
			{
				if ( MessageBox.Show( HostingForm, "Rebuild Guardrail Shapes?", "Rebuild Guardrail Shapes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No )
					return;

                ThreadStart run = new ThreadStart( delegate
				{
                    ShapeCreator sc = new ShapeCreator();
                    // Status text is forwarded only when it is non-empty, so an update that
                    // carries only a percentage keeps the previous sub-status on screen; progress
                    // is updated every time.
                    sc.ShapeCreatorStatusUpdated += ( s, ea ) =>
					{
						if ( !ea.Status.IsNullOrEmpty() )
							statusForm.SetSubStatus( ea.Status );

						statusForm.UpdateProgress( ea.PctDone );
					};

					// Shapes are built in the projection of the current framework version.
					sc.CreateGuardrailShapes( ViewManager.CurrentFrameworkVersionInfo.Projection, true );

					success = true;
				} );

				statusForm = new LongProcessStatusForm( run, "Rebuilding Guardrail Shapes" );

				HostingForm.Cursor = Cursors.WaitCursor;
				statusForm.ShowDialog( HostingForm );
				HostingForm.Cursor = Cursors.Default;

				// The layer is refreshed only after a finished rebuild with a loaded module layer:
				// legend fields are reapplied to the user feature table first, then the layer is
				// updated.
				if ( success && ModuleLayer != null )
				{
                    var builtInLayer = (BuiltinMapLayer)ModuleLayer;
                    builtInLayer.RSLegendManager.ReapplyLegendFieldsToLayer( builtInLayer.UserFeatureTableName );
                    ModuleLayer.Update();
                    MessageBox.Show( HostingForm, "Guardrail shape rebuild complete. It is highly recommended to restart Roadsoft.", "Rebuild Guardrail Shapes", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

		void reportsMenu_Click( object sender, EventArgs e )
		{
			ShowReportsForm();
		}

		/// <summary>
		/// The flag passed on tells ResetDockWindowState whether the dock window currently exists.
		/// </summary>
		void _ResetModuleDockPanelSettingsMenuItem_Click( object sender, EventArgs e )
		{
			try
			{
				ResetDockWindowState( _GuardrailModuleDockParent != null );
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

        /// <summary>
        /// Passes the open-window flag, the current settings object and the module type to the
        /// shared reset routine.
        /// </summary>
        void _ResetModuleSettings_Click(object sender, EventArgs e)
		{
			try
			{
                ResetModuleSettings( _GuardrailModuleDockParent != null, Settings, RoadsoftModuleType.Guardrail );
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}

        /// <summary>
        /// The file list is grouped by FSID and the first entry of each group is kept, so each file
        /// appears once. For example, three entries with FSID 7 and one with FSID 9 give two files.
        /// </summary>
        void docsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                List<IFileStoreFile> files = ((FileStoreManager)FileManager).GetFiles( RoadsoftModuleType.Guardrail ).GroupBy( q => q.FSID )
                    .Select( ret => ret.First() ).ToList();
                using ( var docsForm = new DocAssetInfoForm( files, (FileStoreManager)FileManager, ViewManager, RoadsoftModuleType.Guardrail, RoadsoftLayerType.Guardrail ) )
                {
                    docsForm.ShowDialog( HostingForm );
                }
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException( ex, HostingForm );
            }
        }
		#endregion

		#region Properties

		public override ILookupManager Lookups
		{
			get { return Guardrail.OM.Lookups.Instance(); }
		}

		/// <summary>
		/// Built on first access from the module layer and the saved find settings. Its FormClosed
		/// handler clears the cache, so the next access creates a new form instead of returning a
		/// closed one.
		/// </summary>
		protected override System.Windows.Forms.Form FindForm
        {
            get
            {
                if (_FindForm == null)
                {
                    _FindForm = new FindGuardrailForm((BuiltinMapLayer)ModuleLayer, _Settings.FindFeatureFormSettings);
                    _FindForm.FormClosed += 
                        (object sender, FormClosedEventArgs e) =>
                        {
                            _FindForm = null;
                        };
                }
                return _FindForm;
            }
        }

		/// <summary>
		/// Identifies this manager as the Guardrail module.
		/// </summary>
		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.Guardrail;
		}

		public override string Name
		{
			[DebuggerStepThrough]
			get { return "Guardrail Module"; }
		}

		public override IModuleSettings Settings
		{
			[DebuggerStepThrough]
			get { return _Settings; }
		}

		public override bool SupportsDataInterface
		{
			get { return true; }
		}

		/// <summary>
		/// These five values tie work orders to guardrail tables: orders in GRAIL_WorkOrder,
		/// activities in zlkGRAIL_Activity, and links in GRAIL_WOGrail with GrailID as the asset
		/// column and Activity as the activity column.
		/// </summary>
		public override string WorkOrderTableName
		{
			get { return "GRAIL_WorkOrder"; }
		}

		public override string WorkOrderActivityTableName
		{
			get { return "zlkGRAIL_Activity"; }
		}

		public override string WorkOrderAssetTableName
		{
			get { return "GRAIL_WOGrail"; }
		}

		public override string WorkOrderAssetColAssetIDName
		{
			get { return "GrailID"; }
		}

		public override string WorkOrderAssetColActivityName
		{
			get { return "Activity"; }
		}
		#endregion

		#region Methods

        /// <summary>
        /// Creates a guardrail from the selected road segments. The selection is validated,
        /// intersections are ensured, and the shape form runs. The record is then inserted in a
        /// transaction, and on success the new shape goes onto the map and the module opens on the
        /// new ID. Failures are thrown as CoreException to the click handler.
        /// </summary>
        private void AddGuardrail()
        {
            var validationTable = ValidateMapSelectionForAddGuardrail();
            // A null table means ValidateMapSelectionForAddGuardrail has already told the user
            // why; an empty table also ends the add quietly.
            if (validationTable == null || validationTable.Rows.Count == 0) return;

            //Intersections must be imported before continuing
            if (!CoreDBUtils.IntersectionLayerHasData())
            {
                if (MessageBox.Show(HostingForm,
                    "The Intersection Layer must be imported in order to add or edit guardrail shapes.", "Intersection Layer Not Imported",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return;

                if (!CurrentView.MapLayers.Contains(RoadsoftLayerType.Intersection)) return;
                ViewManager.ImportDistributionLayer(CurrentView.MapLayers[RoadsoftLayerType.Intersection]);

                //no data was imported - something went wrong
                if (!CoreDBUtils.IntersectionLayerHasData()) return;
            }



            // Visible layers other than Road, highest ID first, are handed to the shape form as
            // display layers.
            var displayLayers = CurrentView.MapLayers.Where(l => l.Visible && l.RSLayerType != RoadsoftLayerType.Road).OrderByDescending(l => l.ID).ToList();
            var shapeInfo = AddEditGuardrailForm.AddGuardrail(validationTable, ViewManager.Viewer.CS.FullWKT, displayLayers, HostingForm);

            // A null result from the form ends the add with nothing written.
            if (shapeInfo == null) return;

            // save new Guardrail record
            var newGuardrailSuccess = false;
            var newID = 0;

            // Both lengths come from the form's computed miles. For example, 0.25 miles is stored
            // as 1320 feet alongside 0.25 miles.
            var calcMiles = shapeInfo.CalcLenMiles;
            var calcLengthFeet = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(calcMiles);

            using (var cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
            {
                cn.Open();

                using (var tran = cn.BeginTransaction())
                {
                    try
                    {
                        // The return-value parameter starts at -1. After the procedure runs it
                        // holds the new guardrail ID, which is read back as an int below.
                        var outputParams = new List<IDbDataParameter> { new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue, Value = -1 } };

                        // Parameters are a flat list of alternating name and value entries, so
                        // every name must be followed directly by its value.
                        var inputParams = new List<object>
                        {
                            "@RefPRNo", shapeInfo.Location.PRNo,
                            "@RefPtID", shapeInfo.Location.PtID,
                            "@FWSegID", shapeInfo.Location.FrameworkSegmentID,
                            "@RefEndMp", shapeInfo.Location.Milepoint,

                            //geometry fields are optional
                            "@DepPRNo", shapeInfo.Location.DepartingPRNo,
                            "@DepEndMP", shapeInfo.Location.DepartingMP,
                            "@CalcLengthFeet", calcLengthFeet,
                            "@CalcLengthMiles", shapeInfo.CalcLenMiles,

                            "@GrailLine", shapeInfo.Location.GrailLine,
                            "@DepPtID", shapeInfo.Location.DepartingPtID
                        };

                        DALUtils.Procs.ExecuteNonQueryWithOutput(tran, "dbo.GRAIL_Insert", outputParams, inputParams.ToArray());

                        // The cast assumes the parameter is a SqlParameter, matching how it was
                        // created above.
                        newID = (int)((System.Data.SqlClient.SqlParameter)outputParams[0]).Value;
                        newGuardrailSuccess = true;
                    }
                    catch (Exception ex)
                    {
                        // On failure the transaction is rolled back and the error is wrapped; the
                        // finally block commits only when the success flag was set, so a
                        // rolled-back transaction is never committed.
                        tran.Rollback();
                        throw new CoreException("Error saving new Guardrail. Guardrail not saved.", ex);
                    }
                    finally
                    {
                        if (newGuardrailSuccess) tran.Commit();
                    }
                }
                cn.Close();
            }

            // The shape is written only after the database commit. If the shape step throws, the
            // committed record stays in place and the error reports that only the shape was not
            // saved.
            if (newGuardrailSuccess)
            {
                try
                {
                    ((BuiltinMapLayer)ModuleLayer).AddOrEditShape(shapeInfo.Shape, newID, string.Empty);

                    // The guardrail layer becomes active. Show then receives a ModuleInfo holding
                    // the new ID and the route's PRNo, which Show accepts only when the argument
                    // is exactly of type ModuleInfo.
                    ViewManager.CurrentView.ActiveLayer = ModuleLayer;

                    var info = new ModuleInfo(newID, shapeInfo.Location.PR.PRNo);
                    Show(info);
                }
                catch (Exception ex)
                {
                    throw new CoreException("Error saving new Guardrail Shape. Guardrail Shape not saved.", ex);
                }
            }
        }

		/// <summary>
		/// Closing the dock window triggers the FormClosed handler, which unhooks events and clears
		/// the field.
		/// </summary>
		public override void Close()
        {
            if ( _GuardrailModuleDockParent != null )
                _GuardrailModuleDockParent.Close();
        }

        /// <summary>
        /// A repeat call while disposed or disposing returns before base.Dispose. CompareExchange
        /// installs the lock object once even when callers race, so all callers lock on the same
        /// instance while IsDisposing is true around OnDisposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (IsDisposed.Equals(true) || IsDisposing.Equals(true)) return;

                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    IsDisposing = true;
                    OnDisposing();
                    IsDisposing = false;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves an existing guardrail using the same intersection and shape-form steps as an add.
        /// It then calls GRAIL_UpdateLocation with the guardrail ID, rewrites the map shape under
        /// the same ID and UID, and refreshes the dock window. Unlike AddGuardrail, it catches and
        /// shows its own errors.
        /// </summary>
        private void EditGuardrailLocation(Guardrail.OM.Guardrail guardrail)
        {
            try
            {
                //Intersections must be imported before continuing
                if (!CoreDBUtils.IntersectionLayerHasData())
                {
                    if (MessageBox.Show(HostingForm,
                        "The Intersection Layer must be imported in order to add or edit guardrail shapes.", "Intersection Layer Not Imported",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        return;

                    if (!CurrentView.MapLayers.Contains(RoadsoftLayerType.Intersection)) return;
                    ViewManager.ImportDistributionLayer(CurrentView.MapLayers[RoadsoftLayerType.Intersection]);

                    //no data was imported - something went wrong
                    if (!CoreDBUtils.IntersectionLayerHasData()) return;
                }

                var displayLayers = CurrentView.MapLayers.Where(l => l.Visible && l.RSLayerType != RoadsoftLayerType.Road).OrderByDescending(l => l.ID).ToList();
                var shapeInfo = AddEditGuardrailForm.EditGuardrail(guardrail, ViewManager.Viewer.CS.FullWKT, displayLayers, HostingForm);

                if (shapeInfo == null) return;

                // save edited Guardrail record
                var newGuardrailSuccess = false;

                var calcMiles = shapeInfo.CalcLenMiles;
                var calcLengthFeet = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(calcMiles);

                using (var cn = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    cn.Open();

                    using (var dbTran = cn.BeginTransaction())
                    {
                        try
                        {
                            // The same name and value pairs as the insert, preceded by @ID; the
                            // procedure returns no output here.
                            var args = new List<object> { "@ID", guardrail.ID,
                                    "@RefPRNo", shapeInfo.Location.PRNo,
                                    "@RefPtID", shapeInfo.Location.PtID,
                                    "@FWSegID", shapeInfo.Location.FrameworkSegmentID,
                                    "@RefEndMp", shapeInfo.Location.Milepoint,
                                    "@DepPRNo", shapeInfo.Location.DepartingPRNo, //geometry fields are optional
                                    "@DepEndMP", shapeInfo.Location.DepartingMP,
                                    "@CalcLengthFeet", calcLengthFeet,
                                    "@CalcLengthMiles", shapeInfo.CalcLenMiles,
                                    "@GrailLine", shapeInfo.Location.GrailLine,
                                    "@DepPtID", shapeInfo.Location.DepartingPtID
                                    };

                            DALUtils.Procs.ExecuteNonQuery(dbTran, "dbo.GRAIL_UpdateLocation", args.ToArray());

                            newGuardrailSuccess = true;
                        }
                        catch (Exception ex)
                        {
                            dbTran.Rollback();
                            throw new CoreException("Error saving edited Guardrail. Guardrail not saved.", ex);
                        }
                        finally
                        {
                            // The commit happens only on the success path; after a rollback the
                            // flag is still false.
                            if (newGuardrailSuccess) dbTran.Commit();
                        }
                    }
                    cn.Close();
                }

                if (newGuardrailSuccess)
                {
                    try
                    {

                        // The existing shape is read by UID so that its Label field survives when
                        // the geometry is replaced.
                        DRAROVEL_Shape shape = ((MapLayer)ModuleLayer).GetShape(guardrail.UID);
                        //Update shape
                        ((BuiltinMapLayer)ModuleLayer).AddOrEditShape(shapeInfo.Shape, guardrail.ID, guardrail.UID, shape.GetField("Label").ToSafeString());
                        // Edit requests come only from the dock window's event, which is unhooked
                        // when that window closes, so the field is set whenever this line runs.
                        _GuardrailModuleDockParent.UpdateGuardrailAfterEditLocation();
                    }
                    catch (Exception ex)
                    {
                        newGuardrailSuccess = false;
                        throw new CoreException("Error adjusting Guardrail. Guardrail adjust not saved.", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

		/// <summary>
		/// Builds a dictionary of menu items keyed by MenuType. Editable permission enables the
		/// items that change data, while any permission other than None enables the data interface
		/// and reports. Items placed in more than one menu are cloned.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			var menus = new Dictionary<MenuType, List<ToolStripItem>>();

            var hasPermission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] == ModulePermissions.Editable;

			// add guardrail
            var tsAddGuardrail = new ClonableToolStripMenuItem( "Add Guardrail...", Resources.guardrail, AddFeatureMenu_Click )
            {
                Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] == ModulePermissions.Editable
            };
            var clickAddGuardrailMenu = new List<ToolStripItem>();
            clickAddGuardrailMenu.Add(tsAddGuardrail);
			// add menu to menu dictionary
			menus.Add( MenuType.ModuleLayer, clickAddGuardrailMenu );

            // A ToolStripItem can belong to only one owner, so the context menu gets a clone of
            // the Add Guardrail item rather than the same instance.
            var layerContextMenus = new List<ToolStripItem>(new ToolStripItem[] { tsAddGuardrail.Clone() });
            // add menu to menu dictionary
            menus.Add(MenuType.ModuleLayerContext, layerContextMenus );

			// attached documents
            var tsDocsMenu = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage, docsMenu_Click);
            var tsmiWorkOrderControl = new ClonableToolStripMenuItem("Work Order Manager...", CoreResources.WorkOrderImage)
            {
                Enabled = hasPermission
            };
            tsmiWorkOrderControl.Click += (s, e) => ShowWorkOrderManager();
            
            var tsGenerateWorkOrders = new ClonableToolStripMenuItem("Generate Work Orders...", CoreResources.WorkOrderImage)
            {
                Enabled = hasPermission
            };
            tsGenerateWorkOrders.Click += (s, e) => ShowDataInterfaceForWorkOrders();
            
			var tsmiDashboard = new ClonableToolStripMenuItem( "Guardrail Data Dashboard Form...", CoreResources.DashboardImage );
			tsmiDashboard.Click += (s, e) => ShowDashboardForm();

            
            var tsmiResetModuleDockPanelSettings = new ClonableToolStripMenuItem( "Reset Guardrail Module Dock Window Layout...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click );
            var tsmiResetModuleSettings = new ClonableToolStripMenuItem( "Reset Guardrail Module Settings...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click );

                var tsmiGuardrailDataInterface = new ClonableToolStripMenuItem( "Open Guardrail Data Interface...",CoreResources.DataInterfaceImage )
                {
                    Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.None,
                };
                tsmiGuardrailDataInterface.Click += (s, e) => ShowDataInterface();

                var tsmiCustomFieldsMultiEdit = new ClonableToolStripMenuItem("Custom Fields Multi-edit...", CoreResources.DocumentsImage)
                {
                    Enabled = hasPermission
                };
                tsmiCustomFieldsMultiEdit.Click += (s, e) => ShowCustomFieldsMultiEdit();
                
            // guardrail menu
            var clickGuardrailMenu = new List<ToolStripItem>();
            // These items are grouped under one Guardrail Management submenu, with attached
            // documents placed after a separator.
            var guardrailMenu = new ClonableToolStripMenuItem("Guardrail Management", Resources.guardrail
                ,new ToolStripItem[]
                {
                    tsmiGuardrailDataInterface,
                    tsmiCustomFieldsMultiEdit,
                    tsmiWorkOrderControl,
                    tsGenerateWorkOrders,
                    tsmiDashboard,
                    new ToolStripSeparator(),
                    tsDocsMenu
                });

            clickGuardrailMenu.Add(guardrailMenu);

			// add menu to menu dictionary
			menus.Add( MenuType.Roadsoft, clickGuardrailMenu );

			// module settings menu
			var moduleSettingsMenu = new List<ToolStripItem>();
			// Only clones of the reset items are placed in the menus.
			moduleSettingsMenu.Add( tsmiResetModuleDockPanelSettings.Clone() );
			menus.Add( MenuType.RSModuleSettings, moduleSettingsMenu );

			// module settings context menu
			var moduleSettingsContextMenu = new List<ToolStripItem>();
            moduleSettingsContextMenu.Add(tsmiResetModuleSettings.Clone());
            menus.Add(MenuType.RSModuleSettingsContext, moduleSettingsContextMenu);

            // reports
            var layerReportsMenu = new List<ToolStripItem>();
            // Reports are enabled for anyone whose Guardrail permission is not None, including
            // read-only users.
            var tsmiReportsMenu = new ClonableToolStripMenuItem("Guardrail Reporting...", Resources.guardrail_report, reportsMenu_Click, RoadsoftModuleType.Guardrail.ToString())
            {
                Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.None
            };
            layerReportsMenu.Add(tsmiReportsMenu);
            menus.Add(MenuType.ReportsMenu, layerReportsMenu);

            var reindexMenu = new List<ToolStripItem>();
            var tsmiRebuildShapes = new ClonableToolStripMenuItem("Rebuild Guardrail Shapes...", Resources.guardrail, recreateShapesMenu_Click )
            {
                Enabled = hasPermission
            };

            // The rebuild item sits under a "Guardrail" parent in the shape file menu; it is
            // enabled only with edit permission.
            var tsmiRebuildShapesMenu = new ClonableToolStripMenuItem("Guardrail", null);
            tsmiRebuildShapesMenu.DropDownItems.Add(tsmiRebuildShapes.Clone());
            reindexMenu.Add(tsmiRebuildShapesMenu);
            menus.Add(MenuType.ShapeFileMenu, reindexMenu);

			return menus;
		}

		/// <summary>
		/// Runs base initialization first, then sets DAL.OMDAL, whose connection provider the add
		/// and edit saves use. The custom fields app is initialized before its DBContext is read.
		/// The report engine is built from _Settings, so settings must be loaded before this point.
		/// </summary>
		public override void Initialize( ViewManager viewManager )
		{
			base.Initialize( viewManager );

            // Create DatabaseAccessLayer class for Guardrail db access
            DAL.OMDAL = new GuardrailSQLServerDataAccessLayer();

            GuardrailCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);

            var dbContextManager = new DBContextManager(GuardrailCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

            ReportEngine = new GuardrailReportEngine(_Settings.ReportFormSettings);
            FilterBuilder.CustomFieldsDBSet = (CustomFieldsDBSet)GuardrailCustomFieldsApp.DBContext.GuardrailCustomFields.CustomFieldHelper.CustomFieldsDBSet;
		}

		/// <summary>
		/// Uses the settings saved in the database when present and otherwise new defaults; in both
		/// cases Initialize binds them to this manager and the Guardrail module type.
		/// </summary>
		protected override void InitializeSettings()
		{
            object dbSettings = ModuleSettingsBase.LoadFromDatabase( RoadsoftModuleType.Guardrail, typeof( GuardrailModuleSettings ) );

            if ( dbSettings == null )
            {
				Trace.WriteLine( "Initializing settings to their default state.", typeof( GuardrailModuleManager ).Name );
                _Settings = new GuardrailModuleSettings();
            }
            else
            {
                Trace.WriteLine( "Initializing settings to their saved state.", typeof( GuardrailModuleManager ).Name );
                _Settings = (GuardrailModuleSettings)dbSettings;
			}

            _Settings.Initialize( this, RoadsoftModuleType.Guardrail );
        }

		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new GuardrailFilterBuilder();
		}

		/// <summary>
		/// Always returns false, whether or not the dock window exists.
		/// </summary>
		public override bool IsModuleOpen()
		{
			return false;
		}

		public override void SetCurrentModuleInfo( ModuleInfo info )
		{

		}

		public override void Show()
		{
            Show(null);
		}

        /// <summary>
        /// Ensures the layer is loaded, takes args as ModuleInfo only when its runtime type is
        /// exactly ModuleInfo, and requires a non-empty selection on the Guardrail layer. The first
        /// call builds the dock window and attaches its four handlers. Later calls pass new info,
        /// if any, to the existing window and show it again.
        /// </summary>
        public override void Show(object args)
        {
            if (ModuleLayer == null) SneakyLoadLayer();
            
            ModuleInfo currInfo = null;
            if (args != null && args.GetType() == typeof(ModuleInfo))
                currInfo = (ModuleInfo)args;

            // verify that a guardrail is selected
            if ( !ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Guardrail].IsSelectionEmpty )
            {
                if (_GuardrailModuleDockParent == null)
                {
                    _GuardrailModuleDockParent = new GuardrailModuleDockParent(this, ViewManager, _Settings, currInfo);
                    _GuardrailModuleDockParent.FormClosed += _GuardrailModuleDockParent_FormClosed;
                    _GuardrailModuleDockParent.PrintGuardrailRequested += _GuardrailModuleDockParent_PrintGuardrailRequested;
                    _GuardrailModuleDockParent.PrintWorkOrderRequested += _GuardrailModuleDockParent_PrintWorkOrderRequested;
                    _GuardrailModuleDockParent.EditGuardrailLocationRequested +=_GuardrailModuleDockParent_EditGuardrailLocationRequested;

                    if ( _GuardrailModuleDockParent.IsDisposed ) _GuardrailModuleDockParent.Dispose();
                    ShowForm( _GuardrailModuleDockParent );
                }
                else
                {
                    // A null currInfo leaves the existing window on the record it already shows.
                    if (currInfo != null) _GuardrailModuleDockParent.SetCurrentModuleInfo(currInfo);
                    _GuardrailModuleDockParent.Show();
                }
            }
            else
            {
				MessageBox.Show( HostingForm, "Please select a guardrail to view in the Module.", "No selection found.", MessageBoxButtons.OK, MessageBoxIcon.Information );
                return;
            }
		}

        /// <summary>
        /// Returns with a message when no custom columns are defined. Otherwise it builds a
        /// property model from the add-on type, attaches the current custom field values, and opens
        /// the multi-edit form centered on the screen with no owner.
        /// </summary>
        public void ShowCustomFieldsMultiEdit()
        {
            try
            {
                var cfItem = new GuardrailCustomFieldsAddOn();
                if (!cfItem.CustomData.CustomColumns.Any())
                {
                    MessageBox.Show("No Custom Fields are defined.", "Undefined", MessageBoxButtons.OK);
                    return;
                }

                DynamicPropertyListBase modifiedProperties = typeof(GuardrailCustomFieldsAddOn).BuildModelForView(true, "", "Custom Fields");
                modifiedProperties.InstanceProperties = cfItem.CustomData.CustomFields;

                var form = new CustomFieldsMultiEditForm(this, modifiedProperties, cfItem, "Guardrail");
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// Accepts the selection only if the segments form one continuous line. Each point is
        /// counted once per segment end: a line has exactly two points used once and no point used
        /// more than twice. For A-B, B-C, C-D the counts are A1 B2 C2 D1, which passes. A fork A-B,
        /// B-C, B-D gives three single-use points and fails; a loop A-B, B-C, C-A gives none and
        /// also fails.
        /// </summary>
        private DataTable ValidateMapSelectionForAddGuardrail()
        {
            // confirm that user selected a valid road segment
            if (ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
            {
                MessageBox.Show(HostingForm, "You must select at least one Road segment to add a Guardrail to.", "Add Guardrail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            // The procedure receives only the session ID string; no segment IDs are passed from
            // the map selection.
            using (var retTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.GRAIL_GetFWSegsForRoadSelection", "@SessionID", CoreUtils.GlobalUserInfo.GetSessionIDString()))
            {
                if (retTable.Rows.Count == 0)
                {
                    MessageBox.Show(HostingForm, "Unable to retrieve a list of FWSegs for the current Road Selection", "Add Guardrail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                var dict = new Dictionary<string, int>();
                foreach (DataRow dr in retTable.Rows)
                {
                    // Point IDs are compared as strings, so the BPT and EPT values must format
                    // identically for shared points to be counted together.
                    var beg = dr["BPT"].ToString();
                    if (!dict.ContainsKey(beg)) dict.Add(beg, 0);
                    dict[beg]++;

                    var end = dr["EPT"].ToString();
                    if (!dict.ContainsKey(end)) dict.Add(end, 0);
                    dict[end]++;
                }

                var count = dict.Values.Where(v => v == 1).Count();
                if (count != 2)
                {
                    MessageBox.Show(HostingForm, "The selected Road Segments must connect to form a continuous line with only two endpoints." + Environment.NewLine + "Your selection has " + count + " endpoints.", "Add Guardrail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                // This catches branching that still leaves two ends, such as A-B, B-C, B-D, D-E:
                // the ends are A and C, but B is used three times.
                count = dict.Values.Where(v => v > 2).Count();
                if (count != 0)
                {
                    MessageBox.Show(HostingForm, "The selected Road Segments must connect to form a continuous line with only two endpoints.", "Add Guardrail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                return retTable;
            }
        }

		/// <summary>
		/// The dashboard gets the view manager and the shared report engine and is shown modally,
		/// then disposed.
		/// </summary>
		void ShowDashboardForm()
		{
			try
			{
				using ( var form = new DashboardForm( new GuardrailModuleDashboardInfo( ViewManager, ReportEngine ) ) )
				{
					form.ShowDialog( HostingForm );
				}
			}
			catch ( Exception ex )
			{
				CommonUtils.DisplayException( ex, HostingForm );
			}
		}
		#endregion
    }
}
