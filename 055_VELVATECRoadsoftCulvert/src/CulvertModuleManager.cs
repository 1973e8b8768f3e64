/*
 * Hosts the Culvert module inside the map application: it builds the module's menus, opens and
 * tracks its forms, and saves new or moved culvert locations before updating the map layer. Adding
 * or moving a culvert runs a map point picker, writes the linear reference and GPS data in a
 * database transaction, and only after the commit changes the shape on the map and shows the
 * module window. Stream crossing surveys go through a fixed order: BuildSurveysTable creates the
 * shared table, FindSurveys fills it, and the send menu turns each row into a web service survey
 * with its erosions, spans and photos, then posts it over WCF. Several child forms are kept in
 * fields that are set back to null when they close, so only one of each is open at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ServiceModel;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.FileStore;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.WinForms.Controls;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Culvert.Forms;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Culvert.Properties;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Core.Reports;
using View = VELVATEC.Roadsoft.Core.View;

#pragma warning restore 108,114

namespace VELVATEC.Roadsoft.Culvert
{
	public class CulvertModuleManager : ModuleManagerBase
	{
		#region Private fields

		/// <summary>
		/// Module settings filled by InitializeSettings, either loaded from the database or newly
		/// created. The find form, the dock window and the report engine built in Initialize all
		/// read from this object.
		/// </summary>
		private CulvertModuleSettings _Settings;
		/// <summary>
		/// The single module dock window. Null means the module is closed: IsModuleOpen tests it,
		/// and Show builds a new window only while it is null.
		/// </summary>
		private CulvertModuleDockParent _CulvertModuleDockParent;
		/// <summary>
		/// Photo store manager created in Initialize. It supplies the attached documents list and
		/// the survey photos that are copied into outgoing surveys.
		/// </summary>
		private CulvertPhotoStoreManager _PhotoManager;
		/// <summary>
		/// Survey table shared between the submit form and the send step. BuildSurveysTable defines
		/// its columns, FindSurveys fills it, and SendStreamCrossingSurvey posts one web service
		/// call per row.
		/// </summary>
		private DataTable _StreamCrossingSurveysTable;
		/// <summary>
		/// Open conversion form or null. The menu handler reuses it while it is open, and its
		/// FormClosed handler disposes it and clears the field.
		/// </summary>
		private LegacyFieldDataConvertForm _LegacyFieldDataConvertForm;
		private RatingConvertForm _RatingConvertForm;
		/// <summary>
		/// Debug forms, each kept as a single instance. Their FormClosed lambdas set the field back
		/// to null so the next click creates a new form.
		/// </summary>
		private CulvertPhotoStoreTestForm _TestForm;
		private AssociateCulvertPhotosForm _TestAssPhotosForm;

		private List<Int32> _ComWindowHandles = new List<Int32>();

		#endregion

		/// <summary>
		/// Result of a submission run. The send menu handler turns each value into the text shown
		/// to the user at the end.
		/// </summary>
		private enum SuccessFailureCancel
		{
			Success = 0,
			Failure = 1,
			Cancel = 2,
		}

		#region ModuleManagerBase Members

		/// <summary>
		/// Builds the find form on first access. Closing the form clears the field, so the next
		/// access creates a new form from the current ModuleLayer and settings.
		/// </summary>
		protected override Form FindForm
		{
			get
			{
				if (_FindForm == null)
				{
					_FindForm = new FindCulvertForm((BuiltinMapLayer)ModuleLayer, _Settings.FindFeatureFormSettings);
					_FindForm.FormClosed += (sender, e) =>
											{
												_FindForm = null;
											};
				}
				return _FindForm;
			}
		}

		/// <summary>
		/// Runs three checks in order, and each failure shows a message and returns: the user needs
		/// ReadWrite rights on Culvert, the active layer must be Road or Culvert, and the Culvert
		/// layer must be loaded and not disposing. The finally block puts the cursor back to
		/// default on every path.
		/// </summary>
		private void AddFeatureMenu_Click(Object sender, EventArgs e)
		{
			try
			{
				if(CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.ReadWrite)
				{
					MessageBox.Show(HostingForm, "You do not have sufficient rights to add features to the Culvert Layer.", "Insufficient Permissions"
					                , MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				if((LookupValue)ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road
				   && (LookupValue)ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Culvert)
				{
					MessageBox.Show(HostingForm, "To add a Culvert, your Active Layer must either be the Road Layer or the Culvert Layer.", "Unable to add Culvert"
									, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// Loads the Culvert layer when it is not on the map yet. The next check runs after
				// the load attempt because the load may still leave the layer missing or
				// disposing.
				if(ModuleLayer == null)
				{
					SneakyLoadLayer();
				}

				Debug.Assert(ModuleLayer != null, "ModuleLayer != null");
				if(ModuleLayer == null || ModuleLayer.IsDisposing || ModuleLayer.IsDisposed)
				{
					MessageBox.Show(HostingForm, "Cannot add Culvert...unable to load Culvert Layer to Map Viewer.", "Cannot Add Culvert"
					                , MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				AddNewCulvert();
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
			finally
			{
				HostingForm.Cursor = Cursors.Default;
			}
		}

		private void debugPhotoStoreMenu_Click(Object sender, EventArgs e)
		{
			try
			{
				// Creates the test form only when none is open. Select then brings the form
				// forward whether it is new or already open.
				if (_TestForm == null)
				{
					_TestForm = new CulvertPhotoStoreTestForm(this);
					_TestForm.FormClosed += (s, ea) =>
					{
						_TestForm = null;
					};
					_TestForm.Show();
				}
				_TestForm.Select();
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void CulvertAssociatePhotoMenu_Click(Object sender, EventArgs e)
		{
			try
			{
				if (_TestAssPhotosForm == null)
				{
					// Fixed sample survey and culvert objects, used only to open the association
					// form from the debug menu with data already in place.
					var s = new StreamCrossingSurvey(1, 2) { SurveyDate = DateTime.Now };
					var c = new OM.PCL.Culvert(1) { Waterway = new WaterwayLookupValue(3, "$#!!$'s Creek") };
					_TestAssPhotosForm = new AssociateCulvertPhotosForm(c, s, this);
					_TestAssPhotosForm.FormClosed += (senderp, eap) =>
					{
						_TestAssPhotosForm = null;
					};
					_TestAssPhotosForm.Show();
				}
				_TestAssPhotosForm.Select();
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		/// <summary>
		/// The dock window's add request follows the same path as the Add Culvert menu item, but it
		/// skips that item's permission and layer checks.
		/// </summary>
		private void _CulvertModuleDockParent_AddNewPointEvent(PointEventArgs e)
		{
			try
			{
				AddNewCulvert();
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		/// <summary>
		/// Moves the culvert whose ID the dock window sent in the event arguments.
		/// </summary>
		private void _CulvertModuleDockParent_EditPointEvent(PointEventArgs e)
		{
			try
			{
				EditCulvertLocation(e.ID);
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void _CulvertModuleDockParent_FormClosed(Object sender, FormClosedEventArgs e)
		{
			// Detaches the handlers attached in Show and drops the reference, so IsModuleOpen
			// returns false and the next Show builds a new dock window.
			_CulvertModuleDockParent.FormClosed -= _CulvertModuleDockParent_FormClosed;
			_CulvertModuleDockParent.AddNewPointEvent -= _CulvertModuleDockParent_AddNewPointEvent;
			_CulvertModuleDockParent.EditPointEvent -= _CulvertModuleDockParent_EditPointEvent;
			_CulvertModuleDockParent.PrintCulvertRequested -= _CulvertModuleDockParent_PrintCulvertRequested;
			_CulvertModuleDockParent = null;
		}

		/// <summary>
		/// Builds the report data inside a modal long-process form. The lambda writes the result
		/// into hasData, and the viewer opens with the PrintScreen report only when that result is
		/// true. Otherwise an error message is shown.
		/// </summary>
		private void _CulvertModuleDockParent_PrintCulvertRequested(Int32 culvertID)
		{
			Boolean hasData = false;
			using(var f = new LongProcessRunnerForm(new System.Threading.ThreadStart(() =>
																					 {
																						 hasData = ((CulvertReportEngine)ReportEngine).GeneratePrintScreenData(culvertID);
																					 }), "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				f.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}
			if(hasData)
			{
				ReportEngine.Options = new ReportEngineOptions { ReportID = "PrintScreen", IncludeCoverSheet = true };
				using (var frm = new ReportEngineReportViewerForm(ReportEngine))
				{
					frm.ShowDialog(HostingForm);
				}
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected culvert.", "Print Culvert", MessageBoxButtons.OK
								, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Same pattern as printing a culvert. GenerateWorkOrderData decides whether any data
		/// exists, and only then does the CulvertWorkOrder report open in a modal viewer.
		/// </summary>
		private void _CulvertModuleDockParent_PrintWorkOrderRequested(Int32 workOrderID)
		{
			Boolean hasData = false;
			using (LongProcessRunnerForm f = new LongProcessRunnerForm(() =>
			{
				hasData = ((CulvertReportEngine)ReportEngine).GenerateWorkOrderData(workOrderID);
			}, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				f.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}
			if (hasData)
			{
				ReportEngine.Options = new ReportEngineOptions { ReportID = "CulvertWorkOrder", IncludeCoverSheet = true };
				using (ReportEngineReportViewerForm frm = new ReportEngineReportViewerForm(ReportEngine))
				{
					frm.ShowDialog(HostingForm);
				}
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected culvert work order.", "Print Culvert Work Order"
				                , MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void managementMenu_WorkOrderControl_Click(Object sender, EventArgs e)
		{
			try
			{
				// Opens a new non-modal work order control form on each click. It is not tracked
				// in a field, so several can be open at once.
				WorkOrderControlForm f = new WorkOrderControlForm(ViewManager, RoadsoftLayerType.Culvert.ToString());
				f.Show(HostingForm);
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void recreateShapesMenu_Click(Object sender, EventArgs e)
		{
			try
			{
				// Choosing No ends the handler. Nothing is rebuilt or reloaded.
				if(MessageBox.Show(HostingForm, "Rebuild Culvert Shapes?", "Rebuild Culvert Shapes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
				   == DialogResult.No)
					return;

				// The worker lambda captures statusForm, so the variable is declared before the
				// lambda and assigned before ShowDialog runs the work. success turns true only
				// when CreateCulvertShapes returns without throwing.
				LongProcessStatusForm statusForm = null;
				Boolean success = false;
				var t = new System.Threading.ThreadStart(() =>
															{
																var sc = new ShapeCreator();
																// Forwards ShapeCreator progress events to the
																// status form. The sub-status text changes only when
																// the event carries a non-empty status, while the
																// percentage is updated on every event.
																sc.ShapeCreatorStatusUpdated += (s, ea) =>
																								{
																									if(!ea.Status.IsNullOrEmpty())
																										statusForm.SetSubStatus(ea.Status);
																									statusForm.UpdateProgress(ea.PctDone);
																								};
															 sc.CreateCulvertShapes();
															 success = true;
														 });
				statusForm = new LongProcessStatusForm(t, "Rebuilding Culvert Shapes") {Text = "Rebuilding Culvert Shapes"};
				HostingForm.Cursor = Cursors.WaitCursor;
				statusForm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;

				// The layer is reloaded only when the rebuild finished and the module layer was
				// loaded. If the layer was never loaded, the new shapes appear the next time it is
				// loaded.
				if(success && ModuleLayer != null)
				{
					BuiltinMapLayer newLayer = null;
					using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
					{
						View view = ViewManager.CurrentView;
						// Label settings are saved before the old layer is removed, so the same
						// label field and visibility can be put back on the reloaded layer.
						string labelField = string.Empty;
						bool lblVisibility = false;
						if(view.IsLayerLoaded(RoadsoftLayerType.Culvert))
						{
							labelField = view.MapLayers[RoadsoftLayerType.Culvert].VectorParameters.Labels.Field;
							lblVisibility = view.MapLayers[RoadsoftLayerType.Culvert].VectorParameters.Labels.Visible;
							// When the Road layer is present, it becomes the active layer before
							// the Culvert layer is removed. The reloaded Culvert layer is made
							// active again afterwards.
							if(view.IsLayerLoaded(RoadsoftLayerType.Road))
								view.ActiveLayer = view.MapLayers[RoadsoftLayerType.Road];
							view.RemoveMapLayer(view.MapLayers[RoadsoftLayerType.Culvert]);
						}
						newLayer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Culvert);
						newLayer.Visible = true;
						view.ActiveLayer = view.MapLayers[RoadsoftLayerType.Culvert];
						// Refreshes the feature table, conditional visibility data, labels and
						// legend fields on the new layer while updates are still suppressed.
						newLayer.PopulateUserFeatureTable();
						newLayer.UpdateConditionalVisibilityData();
						// Labels are restored only when a label field was recorded and labels were
						// visible. Example: a field name with Visible false leaves the new layer
						// without labels.
						if(labelField.IsNullOrEmpty() == false && lblVisibility == true)
						{
							newLayer.LabelManager.ApplyLabelFieldDataToLayer(labelField);
							newLayer.VectorParameters.Labels.Visible = true;
						}
						newLayer.RSLegendManager.ReapplyLegendFieldsToLayer(newLayer.UserFeatureTableName);
					}
					// The layer is updated once, after the suppressing scope has ended.
					newLayer.Update();

					// A reloaded layer that has no filter builder gets the module's builder, and
					// the builder is pointed at the new layer.
					if(newLayer.FilterBuilder == null)
					{
						newLayer.FilterBuilder = FilterBuilder;
						SetFilterBuilderMapLayer();
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void reportsMenu_Click(Object sender, EventArgs e)
		{
			ShowReportsForm();
		}

		private void managementMenu_SendStreamCrossingSurvey_Click(Object sender, EventArgs e)
		{
			try
			{
				// The submit form receives this manager and is expected to fill
				// _StreamCrossingSurveysTable before it closes. The table must therefore exist
				// before the dialog runs.
				var result = DialogResult.None;
				// Pop open the Data Interface to fill _StreamCrossingSurveysTable
				using(var f = new Forms.StreamCrossingSubmitForm(ViewManager, this))
				{
					result = f.ShowDialog(HostingForm);
				}

				// If the _StreamCrossingSurveysTable has no rows, that indicates there were no surveys
				// to submit and we should get the heck out of here
				if((_StreamCrossingSurveysTable.Rows.Count == 0) ||
				   (result == DialogResult.Cancel) ||
				   (result == DialogResult.Abort))
					return;

				// servermessage gets the most recent server reply from the send step, and that
				// reply is shown when the run ends as Failure.
				string servermessage = string.Empty;
				string resultDescription = string.Empty;
				
				// We do have rows, so let us begin the process of submitting
				if(_StreamCrossingSurveysTable.Rows.Count > 0)
				{
					// Call the webservice
					SuccessFailureCancel ret = SendStreamCrossingSurvey(out servermessage);
					if(ret == SuccessFailureCancel.Success)
					{
						resultDescription = String.Format("Stream Crossing Surveys have been submitted successfully.");
					}
					else if(ret == SuccessFailureCancel.Failure)
					{
						resultDescription = String.Format("Stream Crossing Survey submission process has ended. But it looks like it may be incomplete." +
														  Environment.NewLine + Environment.NewLine +
														  "The server most recently responded with:" + Environment.NewLine +
													"{0}", servermessage);
					}
					else if (ret == SuccessFailureCancel.Cancel)
						resultDescription = "Survey submission was cancelled by the user.";
					else
						resultDescription = "Return value of submission was none of Success, Fail or Cancel. And this should never happen.";
				}
				else
				{
					resultDescription = "No stream crossing surveys available to submit.";
				}
				MessageBox.Show(HostingForm, resultDescription, "Survey Submission", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The argument tells the reset whether the module window is currently open.
				ResetDockWindowState(_CulvertModuleDockParent != null);
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void _ResetModuleSettings_Click(object sender, EventArgs e)
		{
			try
			{
				ResetModuleSettings(_CulvertModuleDockParent != null, Settings, RoadsoftModuleType.Culvert);
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void docsMenu_Click(Object sender, EventArgs e)
		{
			try
			{
				// Groups the Culvert files by FSID and keeps the first file of each group, so
				// every stored file is listed once. Example: three entries with FSIDs 5, 5 and 7
				// show as two rows.
				using (var f = new DocAssetInfoForm(_PhotoManager.GetFiles(RoadsoftModuleType.Culvert).GroupBy(q => q.FSID).Select(ret => ret.First()).ToList<IFileStoreFile>(), _PhotoManager, ViewManager, RoadsoftModuleType.Culvert, RoadsoftLayerType.Culvert))
				{
					f.ShowDialog(HostingForm);
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		public override DALRINOR.Roadsoft.Shared.PCL.ILookupManager Lookups
		{
			// Returns the Culvert lookup manager from its Instance accessor.
			get { return OM.PCL.Lookups.Instance(); }
		}

		public override DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.Culvert;
		}

		public override string Name
		{
			[DebuggerStepThrough]
			get { return "Culvert Module"; }
		}

		public CulvertPhotoStoreManager PhotoStoreManager
		{
			[DebuggerStepThrough]
			get { return _PhotoManager; }
			// Assigns only when the new value differs from the current manager.
			private set
			{
				if(_PhotoManager != value)
					_PhotoManager = value;
			}
		}

		public override IModuleSettings Settings
		{
			[DebuggerStepThrough]
			get { return _Settings; }
		}

		public DataTable StreamCrossingSurveys
		{
			[DebuggerStepThrough]
			get { return _StreamCrossingSurveysTable; }
			private set
			{
				if (_StreamCrossingSurveysTable != value)
				{
					_StreamCrossingSurveysTable = value;
				}
			}
		}

		public override Boolean SupportsDataInterface
		{
			get { return true; }
		}

		public override Boolean SupportsMultiEdit
		{
			get { return true; }
		}

		/// <summary>
		/// Work order table and column names for the Culvert module. The base class uses them to
		/// reach culvert work orders, activities and linked culverts.
		/// </summary>
		public override string WorkOrderTableName
		{
			get { return "CULV_WorkOrder"; }
		}

		public override string WorkOrderActivityTableName
		{
			get { return "zlkCULV_Activity"; }
		}

		public override string WorkOrderAssetTableName
		{
			get { return "CULV_WOCulv"; }
		}

		public override string WorkOrderAssetColAssetIDName
		{
			get { return "CulvertID"; }
		}

		public override string WorkOrderAssetColActivityName
		{
			get { return "Activity"; }
		}

		/// <summary>
		/// Runs the map point picker, then inserts the culvert in a transaction through the
		/// Culvert_Insert procedure, reading the new ID from an output parameter. Only after a
		/// commit does it add the point shape to the map, make the Culvert layer active and open
		/// the module on the new culvert. Every exception, including the wrapped
		/// CulvertOMException, ends in the outer catch and is shown to the user.
		/// </summary>
		private void AddNewCulvert()
		{
			try
			{
				ReferencedPoint newPointLinRef = null;
				DRAROVEL_Shape newPointShape = null;
				// GPS coordinates stay 0.0 unless the picker reports a GPS-located point. The
				// insert always sends both values.
				Double gpsLongitude = 0.0;
				Double gpsLatitude = 0.0;
				Boolean isGPSLocated = false;

				var data = MapPointEdit.AddPoint(ViewManager, RoadsoftLayerType.Culvert);
				// A null result means the picker was cancelled. Nothing is written to the database
				// or the map.
				if(data == null)
					return;
				newPointLinRef = data.LinearReferenceData;
				// The picked shape is copied with CreateCopy before the picker data goes out of
				// scope.
				newPointShape = data.NewShape.CreateCopy();
				isGPSLocated = data.IsGPSLocated;
				if(isGPSLocated)
				{
					gpsLongitude = data.GPSLongitude;
					gpsLatitude = data.GPSLatitude;
				}
				Boolean saved = false;
              
				int culvertID = 0;

				using (DbConnection conn = OM.PCL.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
				{
					conn.Open();
					using (DbTransaction parentTrans = conn.BeginTransaction())
					{
						try
						{
							List<IDbDataParameter> outparams = new List<IDbDataParameter>();
							// @ID is declared as an output parameter. After the procedure runs, it
							// holds the new culvert's ID, which is read from outparams[0].
							outparams.Add(new SqlParameter("@ID", System.Data.SqlDbType.Int) {Direction = ParameterDirection.Output});
							DALUtils.Procs.ExecuteNonQueryWithOutput(
								parentTrans
								, "dbo.Culvert_Insert"
								, outparams
								, "@PRNo", newPointLinRef.PR.PRNo
								, "@PtID", newPointLinRef.PtID
								, "@FWSegID", newPointLinRef.FWSegID
								, "@MP", newPointLinRef.Milepoint
								, "@RefMiles", newPointLinRef.ReferenceMiles
								, "@IsGPS", isGPSLocated
								, "@LatitudeY", gpsLatitude
								, "@LongitudeX", gpsLongitude
								);
							
							culvertID = (int)((SqlParameter)outparams[0]).Value;
							saved = true;
						}
						catch(Exception ex)
						{
							// On any failure the transaction is rolled back and the error is
							// rethrown as a CulvertOMException. saved stays false, so the finally
							// block skips the commit.
							parentTrans.Rollback();
							throw new CulvertOMException("Error saving new Culvert. Culvert not saved."
							, ex);
						}
						finally
						{
							// Commits only when the insert and the ID read both succeeded.
							if (saved)
							{
								parentTrans.Commit();
							}
						}
						conn.Close();
					}
				}
				// The map changes happen only after the database commit. The new shape gets the
				// label "Undefined" until data is entered for it.
				if(saved)
				{
					try
					{
						((BuiltinMapLayer)ModuleLayer).AddOrEditShape(newPointShape, culvertID, "Undefined");
						ViewManager.CurrentView.ActiveLayer = ModuleLayer;
						// The module window is shown for the new culvert ID and its PR number.
						var newCulvertModule = new ModuleInfo(culvertID, newPointLinRef.PR.PRNo);
						Show(newCulvertModule);
					}
					catch(Exception ex)
					{
						saved = false;
						throw new CulvertOMException("Error saving new Culvert. Culvert not saved."
						, ex);
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		public override void Close()
		{
			// Closing the dock window raises its FormClosed event. That handler clears
			// _CulvertModuleDockParent.
			if(_CulvertModuleDockParent != null)
				_CulvertModuleDockParent.Close();
		}

		protected override void Dispose(Boolean disposing)
		{
			// Returns early when a dispose is already done or running. CompareExchange creates the
			// lock object only once, even if two callers arrive at the same time. The lock then
			// keeps IsDisposing set while OnDisposing runs.
			if(disposing)
			{
				if(IsDisposed || IsDisposing)
					return;
				Interlocked.CompareExchange(ref _DisposeLock, new Object(), null);
				lock(_DisposeLock)
				{
					IsDisposing = true;
					OnDisposing();
					IsDisposing = false;
				}
				// Each conversion form is closed in its own try block, and errors are only traced.
				// A failure on one form does not stop the other form from closing or base.Dispose
				// from running.
				try
				{
					if(_LegacyFieldDataConvertForm != null)
						_LegacyFieldDataConvertForm.Close();
				}
				catch(Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Closing LegacyFieldDataConvertForm: " + ex, "CulvertModuleManager");
				}
				try
				{
					if(_RatingConvertForm != null)
						_RatingConvertForm.Close();
				}
				catch(Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Closing RatingConvertForm: " + ex, "CulvertModuleManager");
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Loads the culvert's stored location and gives it to the map point picker. It then
		/// updates the Culvert row's reference and GPS columns in a transaction, and after the
		/// commit replaces the map shape and points the dock window at the culvert. Cancelling the
		/// picker changes nothing.
		/// </summary>
		private void EditCulvertLocation(Int32 culvertID)
		{
			try
			{
				var culv = new VELVATEC.Roadsoft.Culvert.OM.PCL.CulvertLocation(culvertID);
				// Rebuilds the current linear reference from the stored location with no
				// side-of-street offset and zero offsets. The framework segment ID fills both
				// segment arguments.
				var currentLinRef = new ReferencedPoint(
					culv.UID
					, culv.PR
					, SideOfStreetOffset.None
					, culv.PtID
					, culv.ReferenceMiles
					, culv.Milepoint
					, culv.FrameworkSegmentID
					, culv.FrameworkSegmentID
					, 0.0M
					, 0.0M);

				ReferencedPoint adjustedPointLinRef = null;
				DRAROVEL_Shape adjustedPointShape = null;
				Double gpsLongitude = 0.0;
				Double gpsLatitude = 0.0;
				Boolean isGPSLocated = false;
				var data = MapPointEdit.EditPoint(ViewManager, currentLinRef, culv.IsGPS, (Double) culv.Longitude, (Double) culv.Latitude, RoadsoftLayerType.Culvert);

				if(data == null)
					return;
				adjustedPointLinRef = data.LinearReferenceData;
				adjustedPointShape = data.NewShape.CreateCopy();
				isGPSLocated = data.IsGPSLocated;
				if(isGPSLocated)
				{
					gpsLongitude = data.GPSLongitude;
					gpsLatitude = data.GPSLatitude;
				}

				// The same pattern as the insert: roll back and rethrow on failure, commit in
				// finally only when saved is true.
				Boolean saved = false;

				using (DbConnection conn = OM.PCL.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
				{
					conn.Open();
					using (DbTransaction parentTrans = conn.BeginTransaction())
					{
						try
						{
							DALUtils.Inline.ExecuteNonQuery(parentTrans, @"UPDATE Culvert 
                          SET PRNo=@PRNO, 
                              PtID=@PtID, 
                              FWSegID=@FWSegID, 
                              MP=@MP, 
                              RefMiles=@RefMiles, 
                              Latitude=@Latitude,
                              Longitude=@Longitude,
                              bGPS=@IsGPS
                          WHERE ID=@ID"
							                                     , "@ID", culvertID
							                                     , "@PRNo", adjustedPointLinRef.PR.PRNo
							                                     , "@PtID", adjustedPointLinRef.PtID
							                                     , "@FWSegID", adjustedPointLinRef.FWSegID
							                                     , "@MP", adjustedPointLinRef.Milepoint
							                                     , "@RefMiles", adjustedPointLinRef.ReferenceMiles
							                                     , "@IsGPS", isGPSLocated
							                                     , "@Longitude", gpsLongitude
							                                     , "@Latitude", gpsLatitude
								);
							saved = true;
						}
						catch(Exception ex)
						{
							parentTrans.Rollback();
							throw new CulvertOMException("Error adjusting Culvert. Culvert adjust not saved."
							, ex);
						}
						finally
						{
							if (saved)
							{
								parentTrans.Commit();
							}
						}
						conn.Close();
					}
				}

				if (saved)
				{
					try
					{
						// The old shape's Label field is read first and passed on, so the moved
						// culvert keeps its label.
						DRAROVEL_Shape oldShape = ModuleLayer.GetShape(culv.UID);
						((BuiltinMapLayer)ModuleLayer).AddOrEditShape(adjustedPointShape, culvertID, culv.UID, oldShape.GetField("Label").ToSafeString());

						var newCulvertInfo = new ModuleInfo(culvertID, adjustedPointLinRef.PR.PRNo);
						// The dock window is updated directly. Edit requests come from that
						// window, so it is open when this runs.
						_CulvertModuleDockParent.SetCurrentModuleInfo(newCulvertInfo);
					}
					catch(Exception ex)
					{
						saved = false;
						throw new CulvertOMException("Error adjusting Culvert. Culvert adjust not saved."
						, ex);
					}
				}
			}
			catch(Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		/// <summary>
		/// Builds the module's menu items, keyed by the place they appear. ReadWrite permission
		/// enables the editing, work order, conversion and rebuild items, and Reports is enabled
		/// for ReadOnly or ReadWrite users. A ToolStripItem can belong to only one owner at a time,
		/// so items that appear in a second menu are added as clones.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			var menus = new Dictionary<MenuType, List<ToolStripItem>>();

			Boolean hasReadWritePermission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.ReadWrite;
			Boolean hasReadOnlyPermission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] == ModulePermissions.ReadOnly;

			var editMenuStrip = new List<ToolStripItem>();
			var addFeatureMenu = new ClonableToolStripMenuItem("Add Culvert...", Resources.Culvert_Icon_16x16, AddFeatureMenu_Click)
						         	{Enabled = hasReadWritePermission};

			editMenuStrip.Add(addFeatureMenu);
			menus.Add(MenuType.EditMenuMapUnder, editMenuStrip);

			// The Add Culvert item is cloned for the Data Interface menu because the original
			// already belongs to the edit menu list.
			var dataInterfaceSubMenu = new List<ToolStripItem>(new[] { addFeatureMenu.Clone() });
			menus.Add(MenuType.DataInterface, dataInterfaceSubMenu);

			var moduleMenu = new List<ToolStripItem>();

			var editCulvertMenu = new ClonableToolStripMenuItem("Open Culvert Data Interface...", CoreResources.DataInterfaceImage);
			editCulvertMenu.Click += (s, e) => ShowDataInterface();

			var multiEditMenu = new ClonableToolStripMenuItem("Custom Fields Multi-edit...", Resources.Doc_Edit) { Enabled = hasReadWritePermission };
			multiEditMenu.Click += (s, e) => ShowCustomFieldsMultiEdit();

			var wkOrderManagerMenu = new ClonableToolStripMenuItem("Work Order Manager...", CoreResources.WorkOrderImage) { Enabled = hasReadWritePermission };
			wkOrderManagerMenu.Click += (s, e) => ShowWorkOrderManager();

			var genWkOrderMenu = new ClonableToolStripMenuItem("Generate Work Orders...", CoreResources.WorkOrderImage) { Enabled = hasReadWritePermission };
			genWkOrderMenu.Click += (s, e) => ShowDataInterfaceForWorkOrders();

			// This item is shown only when the current framework is Renteno.
			ToolStripItem sendStreamCrossingSurveyMenu = new ClonableToolStripMenuItem("Send Stream Crossing Survey...", Resources.StreamCrossingSurvey,
			                                                                           managementMenu_SendStreamCrossingSurvey_Click)
			                                             	{
			                                             		Enabled = hasReadWritePermission,
			                                             		Visible = ViewManager.CurrentFrameworkIsRenteno
			                                             	};
			var attachedDocumentsMenu = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage, docsMenu_Click);
			var dashboardMenu = new ClonableToolStripMenuItem("Culvert Data Dashboard Form...", CoreResources.DashboardImage);
			dashboardMenu.Click += (s, e) => ShowDashboardForm();


			var moduleMenu_ResetDockPanelSettings = new ClonableToolStripMenuItem("Reset Culvert Module Dock Window Layout...", 
				VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click);
			var moduleMenu_ResetModuleSettings = new ClonableToolStripMenuItem("Reset Culvert Module Settings...", 
				VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click);
			var moduleMenu_LegacyFieldDataConvert = new ClonableToolStripMenuItem("Culvert Legacy Field Data Conversion...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh);
			moduleMenu_LegacyFieldDataConvert.Enabled = hasReadWritePermission;
			// Opens the conversion form once and keeps it in a field. A later click while it is
			// open shows the existing form instead of creating a second one.
			moduleMenu_LegacyFieldDataConvert.Click += (s, e) =>
			{
				try
				{
					if (_LegacyFieldDataConvertForm == null)
					{
						_LegacyFieldDataConvertForm = new LegacyFieldDataConvertForm(ModuleLayer);
						_LegacyFieldDataConvertForm.FormClosed += _LegacyFieldDataConvertForm_FormClosed;
						_LegacyFieldDataConvertForm.Show(HostingForm);
					}
					else
					{
						_LegacyFieldDataConvertForm.Show();
					}
				}
				catch (Exception ex)
				{
					ex.DisplayException(HostingForm);
				}
			};
			var moduleMenu_RatingConvert = new ClonableToolStripMenuItem("Culvert Rating to Inspection Conversion...", VELVATEC.Roadsoft.Shared.Properties.Resources.arrow_refresh);
			moduleMenu_RatingConvert.Enabled = hasReadWritePermission;
			moduleMenu_RatingConvert.Click += (s, e) =>
			{
				try
				{
					if (_RatingConvertForm == null)
					{
						_RatingConvertForm = new RatingConvertForm(ModuleLayer);
						_RatingConvertForm.FormClosed += _RatingConvertForm_FormClosed;
						_RatingConvertForm.Show(HostingForm);
					}
					else
					{
						_RatingConvertForm.Show();
					}
				}
				catch (Exception ex)
				{
					ex.DisplayException(HostingForm);
				}
			};

			// The Culvert Management submenu groups the data interface, multi-edit, work order and
			// dashboard items, then attached documents, then the two conversion items, with
			// separators between the groups.
			var culvertManagementMenu = new ClonableToolStripMenuItem("Culvert Management", Resources.Culvert_Icon_16x16, new ToolStripItem[] { editCulvertMenu, 
			                  multiEditMenu, wkOrderManagerMenu, genWkOrderMenu, dashboardMenu, new ToolStripSeparator(),
			                  attachedDocumentsMenu,  new ToolStripSeparator(), moduleMenu_LegacyFieldDataConvert, moduleMenu_RatingConvert });
			moduleMenu.Add(culvertManagementMenu);
			menus.Add(MenuType.ModuleMenu, moduleMenu);

			var reportsMenu = new List<ToolStripItem>();
			var culvertReportingMenu = new ClonableToolStripMenuItem("Culvert Reporting...", Resources.culvert_report, reportsMenu_Click, RoadsoftModuleType.Culvert.ToString()) { Enabled = hasReadOnlyPermission || hasReadWritePermission };
			reportsMenu.Add(culvertReportingMenu);
			menus.Add(MenuType.Reports, reportsMenu);

			// The debug menu holds the two test form items under one Culvert Debug entry.
			var debugMenu = new List<ToolStripItem>();
			var invokeTestFormMenu = new ClonableToolStripMenuItem("Open Culvert Photostore Test Form...", null, debugPhotoStoreMenu_Click, RoadsoftModuleType.Culvert.ToString());
			var associatePhotoMenu = new ClonableToolStripMenuItem("Open Assc Photo Form...", null, CulvertAssociatePhotoMenu_Click, RoadsoftModuleType.Culvert.ToString());
			var culvDebugMenu = new ClonableToolStripMenuItem("Culvert Debug", null, new []{ invokeTestFormMenu, associatePhotoMenu });
			debugMenu.Add(culvDebugMenu);
			menus.Add(MenuType.DebugMenu, debugMenu);

			
			var mdToolsModuleMenu = new List<ToolStripItem>();
			mdToolsModuleMenu.Add(moduleMenu_ResetDockPanelSettings.Clone());
			menus.Add(MenuType.MDToolsModules, mdToolsModuleMenu);

			menus.Add(MenuType.MDToolsSettings, new List<ToolStripItem> { moduleMenu_ResetModuleSettings.Clone() });

			// The rebuild item is nested under a Culvert entry in the MdToolsFmsToFw2 menu, and a
			// clone is added there.
			var mdToolsFwMenu = new ClonableToolStripMenuItem("Rebuild Culvert Shapes...", null, recreateShapesMenu_Click) { Enabled = hasReadWritePermission };
			var mdToolsFms2FwMenu = new List<ToolStripItem>();
			var mdToolsFmsToFw2 = new ClonableToolStripMenuItem("Culvert", null);
			mdToolsFmsToFw2.DropDownItems.Add(mdToolsFwMenu.Clone());
			mdToolsFms2FwMenu.Add(mdToolsFmsToFw2);
			menus.Add(MenuType.MdToolsFmsToFw2, mdToolsFms2FwMenu);

			return menus;
		}

		/// <summary>
		/// Detaches the handler, disposes the form and clears the field, so the next menu click
		/// creates a new form.
		/// </summary>
		private void _RatingConvertForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			_RatingConvertForm.FormClosed -= _RatingConvertForm_FormClosed;
			_RatingConvertForm.Dispose();
			_RatingConvertForm = null;
		}

		private void _LegacyFieldDataConvertForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			_LegacyFieldDataConvertForm.FormClosed -= _LegacyFieldDataConvertForm_FormClosed;
			_LegacyFieldDataConvertForm.Dispose();
			_LegacyFieldDataConvertForm = null;
		}

		/// <summary>
		/// Order matters. The base class is set up first, then the custom fields app gets the
		/// connection. The global data access layer is then set, and AddNewCulvert and
		/// EditCulvertLocation take their connections from it. The photo store manager and the
		/// report engine, built from _Settings.ReportFormSettings, come last.
		/// </summary>
		public override void Initialize(ViewManager viewManager)
		{
			base.Initialize(viewManager);

			CulvertCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
			var contextMan = new DBContextManager(CulvertCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

			OM.PCL.DAL.OMDAL = new CulvertSQLServerDataAccessLayer(CoreUtils.GlobalUserInfo.ConnectionInfo);
			PhotoStoreManager = new CulvertPhotoStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
			ReportEngine = new CulvertReportEngine(_Settings.ReportFormSettings);
		}

		/// <summary>
		/// Initialize the persisted module settings.
		/// </summary>
		protected override void InitializeSettings()
		{
			// Loads saved Culvert settings from the database. When none are saved, a new default
			// settings object is used. Either way the settings are then initialized with this
			// manager.
			var retSettings = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Culvert, typeof (CulvertModuleSettings));

			if (retSettings == null) // no settings persisted
			{
				_Settings = new CulvertModuleSettings();
			}
			else
			{
				_Settings = (CulvertModuleSettings)retSettings;
			}
			_Settings.Initialize(this, RoadsoftModuleType.Culvert);
		}

		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new CulvertFilterBuilder();
		}

		public override Boolean IsModuleOpen()
		{
			return _CulvertModuleDockParent != null;
		}

		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
		}

		public override void Show()
		{
			Show(null);
		}

		/// <summary>
		/// Loads the layer if needed and uses args only when its runtime type is exactly
		/// ModuleInfo. It then needs at least one selected culvert. The dock window is built and
		/// its events attached on the first call. Later calls pass any new culvert info to the open
		/// window and show it.
		/// </summary>
		public override void Show(Object args)
		{
			if(ModuleLayer == null)
			{
				SneakyLoadLayer();
			}
			ModuleInfo culvertInfo = null;
			// The exact type comparison ignores any subclass of ModuleInfo, and the window then
			// opens without a chosen culvert.
			if(args != null && args.GetType() == typeof(ModuleInfo))
			{
				culvertInfo = (ModuleInfo)args;
			}

			// Indexes the Culvert layer in the current view directly, so the layer has to be
			// loaded by this point.
			if (ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Culvert].IsSelectionEmpty)
			{
				MessageBox.Show(HostingForm
				                , "Please select a culvert to view in the Module."
				                , "No selection found."
				                , MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if(_CulvertModuleDockParent == null)
			{
			_CulvertModuleDockParent = new CulvertModuleDockParent(this, ViewManager, _Settings, culvertInfo);
			_CulvertModuleDockParent.FormClosed += _CulvertModuleDockParent_FormClosed;
			_CulvertModuleDockParent.AddNewPointEvent += _CulvertModuleDockParent_AddNewPointEvent;
			_CulvertModuleDockParent.EditPointEvent += _CulvertModuleDockParent_EditPointEvent;
			_CulvertModuleDockParent.PrintCulvertRequested += _CulvertModuleDockParent_PrintCulvertRequested;
			_CulvertModuleDockParent.PrintWorkOrderRequested += _CulvertModuleDockParent_PrintWorkOrderRequested;

			ShowForm(_CulvertModuleDockParent);
		}
			else
			{
				if(culvertInfo != null)
				{
				_CulvertModuleDockParent.SetCurrentModuleInfo(culvertInfo);
			}
				_CulvertModuleDockParent.Show();
			}
		}

		/// <summary>
		/// Builds a custom fields model for Culvert and, when at least one custom column is
		/// defined, opens a modal multi-edit form centred on the screen. With no custom columns the
		/// user sees a message and nothing opens.
		/// </summary>
		public void ShowCustomFieldsMultiEdit()
		{
			try
			{
				CulvertCustomFieldsAddOn customDataModel = new CulvertCustomFieldsAddOn();
				if(customDataModel.CustomData.CustomColumns.Any() == false)
				{
					MessageBox.Show("No Custom Fields are defined.", "Undefined", MessageBoxButtons.OK);
					return;
				}

				// Builds the property list for CulvertCustomFieldsAddOn and binds it to the custom
				// field values of the model created above.
				DynamicPropertyListBase propertyList = typeof (CulvertCustomFieldsAddOn).BuildModelForView(true, "", "Custom Fields");
				propertyList.InstanceProperties = customDataModel.CustomData.CustomFields;
				Form dataForm = new CustomFieldsMultiEditForm(this, propertyList, customDataModel, "Culvert");

				dataForm.StartPosition = FormStartPosition.CenterScreen;
				dataForm.ShowDialog();
			}
			catch (Exception ex)
			{
				ex.DisplayException();
			}
		}

		// Handles the call to the webservice to send Stream Crossing Surveys to the MiCulverts application.
		private SuccessFailureCancel SendStreamCrossingSurvey(out String servermessage)
		{
			Trace.WriteLine("SendStreamCrossingSurvey: Setting up WCF client");
			string url = "http://www.syterix.state.mi.us/ws_streamcrossing/WS_StreamCrossing.svc";
			string link = "http://www.syterix.state.mi.us/miculverts/";
			String message = String.Empty;
			// servermessage keeps the most recent server reply. It starts with a not-contacted
			// text, so the caller always has a message to show.
			servermessage = "The server has not been contacted yet.";
			var ret = SuccessFailureCancel.Success;
			// The confirmation shows the row count and adds "s" for any count except 1. Example: 1
			// row reads "1 survey", 3 rows read "3 surveys". Cancel returns Cancel before any
			// connection is made.
			if(MessageBox.Show(HostingForm, String.Format("Please confirm that you wish to submit {0} survey{1} to the Renteno Road Stream" + Environment.NewLine +
			                                              "Crossing Inventory System. If this is test data, or data created as part of a " + Environment.NewLine +
			                                              "learning exercise, please cancel. Otherwise continue." + Environment.NewLine +
			                                              Environment.NewLine +
			                                              "Note," + Environment.NewLine +
			                                              "The Renteno Road Crossing Inventory System is a statewide initiative to help" + Environment.NewLine +
			                                              "disseminate locally gathered stream crossing data." + Environment.NewLine +
			                                              Environment.NewLine +
			                                              "The Renteno Road Crossing Inventory website can be found at:" + Environment.NewLine +
			                                              "{2}" + Environment.NewLine + Environment.NewLine
			                                              + "{3}", _StreamCrossingSurveysTable.Rows.Count.ToSafeString(), (_StreamCrossingSurveysTable.Rows.Count == 1) ? "" : "s", link, message)
			                   , "Confirm Survey Submission", MessageBoxButtons.OKCancel) != DialogResult.OK)
			{
				servermessage = "There is no message; Survey Submission was cancelled by the user.";
				return SuccessFailureCancel.Cancel;
			}
#region WCF Service client ZENRELOR.CulvertInventory.SERVICE
			try
			{
				// Text-encoded HTTP binding with ten-minute open, close, send and receive
				// timeouts, a 64 KB buffer and message limit, and security mode None.
				var binding = new BasicHttpBinding
				              {
								  Name = "StreamCrossingSurvey",
								  CloseTimeout = TimeSpan.FromMinutes(10),
								  OpenTimeout = TimeSpan.FromMinutes(10),
								  ReceiveTimeout = TimeSpan.FromMinutes(10),
								  SendTimeout = TimeSpan.FromMinutes(10),
								  AllowCookies = false,
								  BypassProxyOnLocal = false,
								  HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
								  MaxBufferSize = 65536,
								  MaxBufferPoolSize = 524288,
								  MaxReceivedMessageSize = 65536,
								  MessageEncoding = WSMessageEncoding.Text,
								  TextEncoding = Encoding.UTF8,
								  TransferMode = TransferMode.Buffered,
								  UseDefaultWebProxy = true,
								  ReaderQuotas =
								  {
								  	MaxDepth = 32,
								  	MaxStringContentLength = 8192,
								  	MaxArrayLength = 16384,
								  	MaxBytesPerRead = 4096,
								  	MaxNameTableCharCount = 16384
								  },
								  Security =
								  {
								  	Mode = BasicHttpSecurityMode.None,
								  	Transport =
								  	{
								  		ClientCredentialType = HttpClientCredentialType.None,
								  		ProxyCredentialType = HttpProxyCredentialType.None,
								  		Realm = ""
								  	},
								  	Message =
								  	{
								  		ClientCredentialType = BasicHttpMessageCredentialType.UserName,
								  		AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default
								  	}
								  }
				              };

				var endpointAddress = new EndpointAddress(url);

				using (var client = new StreamCrossingClient(binding, endpointAddress))
				{
					try
					{
						client.Open();

						using (var progressForm = new ProgressHelper("Submitting Stream Crossing Surveys", HostingForm))
						{
							// counter is the 1-based position of the current row. It drives the
							// progress text and tells whether the row is the last one.
							var counter = 1;
							var userCancelled = false;

							// Every row in the table is sent. The Submit? column is not read here,
							// so the table must hold only the rows meant for submission.
							foreach(DataRow row in _StreamCrossingSurveysTable.Rows)
							{
								progressForm.SetMainStatus(String.Format("Submitting Stream Crossing Surveys {0} of {1}...", counter, _StreamCrossingSurveysTable.Rows.Count));

								// "row" has just one record. Thus one sss and one culvert are created.
								var sss = new StreamCrossingSurvey((int)row["CulvertID"],(int)row["SurveyID"]);
								var culvert = new VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert((int)row["CulvertID"]);

								var survey = Survey2SERVICESurvey(sss, culvert);

								// Erosions and spans are converted one by one and attached to the
								// survey before it is sent.
								var erosions = sss.ErosionList.Select(sss2 => SurveyErosion2SERVICESurveyErosion(sss2, survey)).ToArray();
								var spans = sss.SpanList.Select(sss2 => SurveySpan2SERVICESurveySpan(sss2, survey)).ToArray();

								survey.Erosions = erosions;
								survey.Spans = spans;

								servermessage = client.SendStreamCrossingSurvey(survey);

								// Repeats until the server replies "Success", ignoring case. Retry
								// sends the same survey again, Ignore goes on to the next row, and
								// Abort sets userCancelled. The loop then runs once more with the
								// same reply and breaks on that flag, and the outer loop stops
								// too.
								while(servermessage.Equals("Success", StringComparison.OrdinalIgnoreCase) == false)
								{
									if(userCancelled)
										break;
									var result = MessageBox.Show(HostingForm, String.Format("The following Stream Crossing Survey has not been submitted:" +
									                                                        Environment.NewLine + Environment.NewLine +
									                                                        "Survey Date: {0}" + Environment.NewLine +
									                                                        "PR Number: {1}" + Environment.NewLine +
									                                                        "Road Name: {2}" + Environment.NewLine +
									                                                        "Milepoint: {3}" + Environment.NewLine +
									                                                        "Waterway Name: {4}" +
									                                                        Environment.NewLine + Environment.NewLine +
									                                                        "{5}", survey.SurveyDate, survey.PRNo, survey.RoadName, survey.MP, survey.Waterway, (_StreamCrossingSurveysTable.Rows.Count != counter) ? "Press abort to quit or press ignore to continue submitting subsequent surveys." : "Retry? There are no additional surveys to submit.")
									                                                     , "Survey Submission Failed", MessageBoxButtons.AbortRetryIgnore);
									// Any non-success reply marks the whole run as Failure, even
									// if a later retry of the same survey succeeds.
									ret = SuccessFailureCancel.Failure;
									if (result == DialogResult.Abort)
										userCancelled = true;
									if (result == DialogResult.Ignore)
										break;
									if (result == DialogResult.Retry)
										servermessage = client.SendStreamCrossingSurvey(survey);
								}
								if(userCancelled)
									break;
								counter++;	// index of surveys to be submitted
							}
							// The client is closed and the progress display hidden after the loop
							// ends, whether it finished, was aborted or broke out early.
							client.Close();
							progressForm.HideMainProgress();
						}
					}
					catch(Exception ex)
					{
						ret = SuccessFailureCancel.Failure;
						ex.DisplayException(HostingForm);
					}
				}
			}
			catch(Exception ex)
			{
				ret = SuccessFailureCancel.Failure;
				ex.DisplayException(HostingForm);
			}
#endregion
			return ret;
		}

		/// <summary>
		/// Defines the survey table's eight columns: the Submit? flag first, then the display
		/// columns, then the culvert and survey IDs that the send loop reads from each row.
		/// </summary>
		public void BuildSurveysTable()
		{
			using (_StreamCrossingSurveysTable = new DataTable())
			{
				_StreamCrossingSurveysTable.Columns.Add("Submit?", typeof(bool));
				_StreamCrossingSurveysTable.Columns.Add("SurveyDate", typeof(DateTime));
				_StreamCrossingSurveysTable.Columns.Add("PRNo", typeof(int));
				_StreamCrossingSurveysTable.Columns.Add("RoadName", typeof(string));
				_StreamCrossingSurveysTable.Columns.Add("Milepoint", typeof(decimal));
				_StreamCrossingSurveysTable.Columns.Add("WaterwayName", typeof(string));
				_StreamCrossingSurveysTable.Columns.Add("CulvertID", typeof(int));
				_StreamCrossingSurveysTable.Columns.Add("SurveyID", typeof(int));
			}
		}

		/// <summary>
		/// Clears the table, loads every survey joined to its culvert, road alias and waterway,
		/// newest first, and copies the rows in. filteredIDs null keeps all rows. An empty
		/// filteredIDs table, or one that matches no culvert, leaves the table empty. Otherwise
		/// only surveys whose CulvertID equals an ID in the filter are kept.
		/// </summary>
		public void FindSurveys(DataTable filteredIDs)
		{
			_StreamCrossingSurveysTable.Clear();
			// The inner joins drop any survey whose culvert has no road alias row or no matching
			// waterway.
			String sql =
				@"SELECT s.CulvertID, s.ID AS SurveyID, s.SurveyDate, c.PRNo, c.MP as Milepoint, a.FullName as RoadName, w.Name as WaterwayName 
                        FROM dbo.CULV_StreamCrossingSurvey s 
                           INNER JOIN dbo.Culvert c ON c.ID=s.CulvertID 
                           INNER JOIN dbo.ROAD_AliasPR a ON c.PRNo=a.PRNo
						         INNER JOIN dbo.CULV_Water w ON c.Waterway=w.ID 
                        ORDER BY s.SurveyDate DESC, c.PRNo, c.MP ";

			using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
			{
				var rows = dt.AsEnumerable().ToList();

				if (filteredIDs != null)
				{
					if (filteredIDs.Rows.Count == 0) { return; } // Nothing found so show nothing. 

					// Joins survey rows to filter rows on CulvertID = ID. A culvert ID that
					// appears twice in filteredIDs brings its surveys in twice.
					var ret = (from s 
					           in dt.AsEnumerable()
					           join f in filteredIDs.AsEnumerable()
					               on ((int)s["CulvertID"])
					               equals
					           f.Field<int>("ID")
					           select s).ToList();

					// Again, there was nothing, so we can leave right now. 
					if(ret.Count == 0)
					{
						return;						
					}
					rows = ret;
				}
				
				foreach(DataRow row in rows)
				{
					DataRow calcRow = _StreamCrossingSurveysTable.NewRow();

					// Submit? is pre-checked only for surveys dated in the current calendar year.
					// A survey from any earlier year starts unchecked.
					calcRow["Submit?"] = ((DateTime)row["SurveyDate"]).Year == DateTime.Now.Year;
					
					calcRow["SurveyDate"] = (DateTime)row["SurveyDate"];
					calcRow["PRNo"] = (int)row["PRNo"];
					calcRow["RoadName"] = row["RoadName"].ToSafeString();
					calcRow["Milepoint"] = (decimal)row["Milepoint"];
					calcRow["WaterwayName"] = row["WaterwayName"].ToSafeString();
					calcRow["CulvertID"] = (int)row["CulvertID"];
					calcRow["SurveyID"] = (int)row["SurveyID"];

					_StreamCrossingSurveysTable.Rows.Add(calcRow);
				}
			}
		}

		public override void MultiEdit()
		{
			try
			{
				// Multi-edit needs at least one selected feature on the active layer and no
				// unsaved changes in the dock window. After the modal form closes, the dock window
				// reloads its selection data.
				if(ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
				{
					MessageBox.Show(HostingForm
									, "You must select at least one culvert for multi-edit."
									, "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				if (_CulvertModuleDockParent != null && _CulvertModuleDockParent.NeedsSaveIndicator)
				{
					MessageBox.Show(HostingForm
									, "You cannot multi-edit with unsaved changes."
									, "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				using(CulvertMultiEditForm f = new CulvertMultiEditForm())
					f.ShowDialog(HostingForm);

				if (_CulvertModuleDockParent != null)
				{
					_CulvertModuleDockParent.RefreshSelectionData();
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		private void ShowDashboardForm()
		{
			try
			{

				// Opens the dashboard as a modal dialog, built from the view manager and the
				// report engine.
				using (var f = new DashboardForm(new CulvertModuleDashboardInfo(ViewManager, ReportEngine)))
				{
					f.ShowDialog(HostingForm);
				}
			}
			catch (Exception ex)
			{
				ex.DisplayException(HostingForm);
			}
		}

		// Copy the values from a Roadsoft StreamCrossingSurvey to a WebService Survey
		public ZENRELOR.CulvertInventory.SERVICE.Survey Survey2SERVICESurvey(StreamCrossingSurvey sss, 
			VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert)
		{
			var survey = new ZENRELOR.CulvertInventory.SERVICE.Survey();

			// County comes from the framework's jurisdiction name. Road name, PR number,
			// milepoint, reference miles, point ID and coordinates come from the culvert.
			survey.County = ViewManager.CurrentFrameworkVersionInfo.JurisdictionName;
			survey.RoadName = culvert.PR.Name;
			survey.PRNo = culvert.PRNo;
			survey.MP = culvert.Milepoint;
			survey.RefMiles = culvert.ReferenceMiles;
			survey.PtID = culvert.PtID;
			// Convert.ToInt16 throws when MapVersion cannot be represented as a 16-bit signed
			// number, and that stops the submission run.
			survey.FWVersion = Convert.ToInt16(ViewManager.CurrentFrameworkVersionInfo.MapVersion);
			survey.Latitude = (Double)culvert.Latitude;
			survey.Longitude = (Double)culvert.Longitude;

			// Lookup values are sent as their description text, not their IDs.
			survey.Waterway = culvert.Waterway.Description;
			survey.StructureShape = culvert.Shape.Description;
			survey.InletStructure = culvert.EntranceStructure.Description;
			survey.OutletStructure = culvert.ExitStructure.Description;

			// Survey Attributes
			survey.CulvertID = sss.CulvertID;
			survey.SiteID = sss.SiteID;
			survey.Observers = sss.Observers;
			survey.SurveyDate = sss.SurveyDate;
			survey.AdjacentLandowner = sss.AdjacentLandowner;
			survey.LocationComments = sss.LocationComments;

			// Only crossing type 1 is accepted. Any other value throws ArgumentException and ends
			// the submission run in the send loop.
			if ( sss.CrossingType == 1 )
				survey.CrossingType = sss.CrossingType;
			else
				throw new ArgumentException("Survey CrossingType must equal 1 for Culvert Stream Crossing Surveys", "CrossingType");

			survey.OutletType = sss.OutletType.Description;
			survey.SubstrateInStructure = sss.SubstrateInStructure.ToSafeString();
			survey.GeneralCondition = sss.GeneralCondition.ToSafeString();

			// -1 marks an unrecorded measurement. Such fields are left unassigned, so the service
			// object keeps its default. Example: PluggedPercent -1 is not sent, while
			// PluggedPercent 40 is.
			if ( sss.PluggedPercent != -1 )
				survey.PluggedPercent = sss.PluggedPercent;

			survey.PluggedLocation = sss.PluggedLocation.ToSafeString();

			if ( sss.CrushedPercent != -1 )
				survey.CrushedPercent = sss.CrushedPercent;

			survey.CrushedLocation = sss.CrushedLocation.ToSafeString();
			survey.IsRustedThrough = sss.IsRustedThrough;
			survey.StructureInterior = sss.StructureInterior.ToSafeString();

			if ( sss.StructureWaterDepthInlet != -1 )
				survey.StructureWaterDepthInlet = sss.StructureWaterDepthInlet;

			if ( sss.StructureWaterDepthOutlet != -1 )
				survey.StructureWaterDepthOutlet = sss.StructureWaterDepthOutlet;

			if ( sss.StructureEmbeddedDepthInlet != -1 )
				survey.StructureEmbeddedDepthInlet = sss.StructureEmbeddedDepthInlet;

			if ( sss.StructureEmbeddedDepthOutlet != -1 )
				survey.StructureEmbeddedDepthOutlet = sss.StructureEmbeddedDepthOutlet;

			if ( sss.StructureWaterVelocityInlet != -1 )
				survey.StructureWaterVelocityInlet = sss.StructureWaterVelocityInlet;

			if ( sss.StructureWaterVelocityOutlet != -1 )
				survey.StructureWaterVelocityOutlet = sss.StructureWaterVelocityOutlet;

			if ( sss.StructureWaterVelocityMeasured != -1 )
				survey.StructureWaterVelocityMeasured = sss.StructureWaterVelocityMeasured;

			survey.StructureWaterVelocityMeasuredWith = sss.StructureWaterVelocityMeasuredWith.ToSafeString();

			survey.IsPerched = sss.IsPerched;

			if ( sss.PerchHeight != -1 )
				survey.PerchHeight = sss.PerchHeight;

			survey.StreamFlow = sss.StreamFlow.ToSafeString();

			survey.IsScourPoolPresent = sss.IsScourPoolPresent;

			if ( sss.ScourPoolLength != -1 )
				survey.ScourPoolLength = sss.ScourPoolLength;

			if ( sss.ScourPoolWidth != -1 )
				survey.ScourPoolWidth = sss.ScourPoolWidth;

			if ( sss.ScourPoolDepth != -1 )
				survey.ScourPoolDepth = sss.ScourPoolDepth;

			// A bug in this Service causes this field to be null.
			// But this is driven by customer requirements.
			survey.IsUpstreamPondPresent = sss.IsUpstreamPondPresent;

			if ( sss.UpstreamPondLength != -1 )
				survey.UpstreamPondLength = sss.UpstreamPondLength;

			if ( sss.UpstreamPondWidth != -1 )
				survey.UpstreamPondWidth = sss.UpstreamPondWidth;

			if ( sss.RiffleWaterDepth != -1 )
				survey.RiffleWaterDepth = sss.RiffleWaterDepth;

			if ( sss.RiffleBankFullWidth != -1 )
				survey.RiffleBankfullWidth = sss.RiffleBankFullWidth;

			if ( sss.RiffleWettedWidth != -1 )
				survey.RiffleWettedWidth = sss.RiffleWettedWidth;

			if ( sss.RiffleWaterVelocity != -1 )
				survey.RiffleWaterVelocity = sss.RiffleWaterVelocity;

			survey.RiffleMeasuredWith = sss.RiffleMeasuredWith.ToSafeString();
			survey.RiffleSubstrate = sss.RiffleSubstrate.ToSafeString();
			survey.RoadSurface = sss.RoadSurface.ToSafeString();
			survey.RoadCondition = sss.RoadCondition.ToSafeString();

			if ( sss.RoadWidth != -1 )
				survey.RoadWidth = sss.RoadWidth;

			survey.LocationOfLowPoint = sss.LocationOfLowPoint.ToSafeString();
			survey.RunOffPath = sss.RunOffPath.ToSafeString();

			if ( sss.FillDepthUpStream != -1 )
				survey.FillDepthUpStream = sss.FillDepthUpStream;

			if ( sss.FillDepthDownStream != -1 )
				survey.FillDepthDownStream = sss.FillDepthDownStream;

			survey.SlopeUpStream = sss.SlopeUpStream.ToSafeString();
			survey.SlopeDownStream = sss.SlopeDownStream.ToSafeString();

			if ( sss.ApproachLengthLeft != -1 )
				survey.ApproachLengthLeft = sss.ApproachLengthLeft;

			if ( sss.ApproachLengthRight != -1 )
				survey.ApproachLengthRight = sss.ApproachLengthRight;

			survey.ApproachSlopeLeft = sss.ApproachSlopeLeft.ToSafeString();
			survey.ApproachSlopeRight = sss.ApproachSlopeRight.ToSafeString();
			survey.VegetationDitchLeft = sss.VegetationDitchLeft.ToSafeString();
			survey.VegetationDitchRight = sss.VegetationDitchRight.ToSafeString();
			survey.IsErosionPresent = sss.IsErosionPresent;
			survey.IsErosionCorrectable = sss.IsErosionCorrectable;
			survey.ErosionExtent = sss.ErosionExtent.ToSafeString();
			survey.ErosionNotes = sss.ErosionNotes.ToSafeString();
			survey.IsPrioritySite = sss.IsPrioritySite;
			survey.PriorityReason = sss.PriorityReason.ToSafeString();
			survey.PriorityComments = sss.PriorityComments;
			survey.FutureVisit = sss.FutureVisit;
			survey.FutureComments = sss.FutureComments;
			survey.NonNativeInvasiveSpecies = sss.NonNativeInvasiveSpecies;
			survey.SpeciesObserved = sss.SpeciesObserved;
			survey.IsHeadChanged = sss.IsHeadChanged;
			survey.HeadChangeComments = sss.HeadChangeComments;
			survey.IsBackwatered = sss.IsBackwatered;
			survey.BackwaterComments = sss.BackwaterComments;
			survey.IsOvertopping = sss.IsOvertopping;
			survey.OvertoppingComments = sss.OvertoppingComments;
			survey.IsSubstrateEntireLength = sss.IsSubstrateEntireLength;

			if ( sss.CalculatedPassability != -1 )
				survey.CalculatedPassability = sss.CalculatedPassability;

			if ( sss.DefinedPassability != -1 )
				survey.DefinedPassability = sss.DefinedPassability;
			survey.PassabilityComments = sss.PassabilityComments;

			// Gets all photos linked to this survey's ID. Each of the six photo slots starts as an
			// empty array, so a location with no photo is sent as zero bytes with no file name.
			var photos = _PhotoManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.SurveyID, sss.ID).ToList();
			survey.PhotoDownstream = new byte[] { };
			survey.PhotoInlet = new byte[] { };
			survey.PhotoOutlet = new byte[] { };
			survey.PhotoRoadApproachLeft = new byte[] { };
			survey.PhotoRoadApproachRight = new byte[] { };
			survey.PhotoUpstream = new byte[] { };

			// Each photo's bytes are copied into the slot for its location, along with its file
			// name without the folder. A second photo at the same location replaces the first one.
			foreach (var q in photos)
			{
				PhotoLocationLookupValue pll = q.PhotoLocation;
				Int32 length = q.File.ToArray().Length;

				if (pll == PhotoLocationLookupValue.Downstream)
				{
					survey.PhotoDownstream = new byte[length];
					Array.Copy(q.File.ToArray(), survey.PhotoDownstream, length);
					survey.PhotoDownstreamFileName = Path.GetFileName(q.OriginalFilename);
				}
				else if (pll == PhotoLocationLookupValue.Inlet)
				{
					survey.PhotoInlet = new byte[length];
					Array.Copy(q.File.ToArray(), survey.PhotoInlet, length);
					survey.PhotoInletFileName = Path.GetFileName(q.OriginalFilename);
				}
				else if (pll == PhotoLocationLookupValue.Left)
				{
					survey.PhotoRoadApproachLeft = new byte[length];
					Array.Copy(q.File.ToArray(), survey.PhotoRoadApproachLeft, length);
					survey.PhotoRoadApproachLeftFileName = Path.GetFileName(q.OriginalFilename);
				}
				else if (pll == PhotoLocationLookupValue.Outlet)
				{
					survey.PhotoOutlet = new byte[length];
					Array.Copy(q.File.ToArray(), survey.PhotoOutlet, length);
					survey.PhotoOutletFileName = Path.GetFileName(q.OriginalFilename);
				}
				else if (pll == PhotoLocationLookupValue.Right)
				{
					survey.PhotoRoadApproachRight = new byte[length];
					Array.Copy(q.File.ToArray(), survey.PhotoRoadApproachRight, length);
					survey.PhotoRoadApproachRightFileName = Path.GetFileName(q.OriginalFilename);
				}
				else if (pll == PhotoLocationLookupValue.Upstream)
				{
					survey.PhotoUpstream = new byte[length];
					Array.Copy(q.File.ToArray(), survey.PhotoUpstream, length);
					survey.PhotoUpstreamFileName = Path.GetFileName(q.OriginalFilename);
				}
				else
				{
					// A location outside the six known ones throws, and that ends the submission
					// run.
					throw new ArgumentException("Unknown culvert photo location encountered - this should never happen");
				}
			}

			return survey;
		}

		/// <summary>
		/// Copies one erosion record for the service and skips fields whose value is -1. The survey
		/// argument is not read.
		/// </summary>
		public ZENRELOR.CulvertInventory.SERVICE.Erosion SurveyErosion2SERVICESurveyErosion(StreamCrossingErosion sse, 
			ZENRELOR.CulvertInventory.SERVICE.Survey survey)
		{
			var erosion = new ZENRELOR.CulvertInventory.SERVICE.Erosion();

			if ( sse.Depth != -1 )
				erosion.Depth = sse.Depth;

			// The erosion ID is cast to short for ErosionNumber. In an unchecked context, IDs
			// above 32767 wrap around.
			erosion.ErosionNumber = (short)sse.ID;
			erosion.IsReachingStream = sse.IsReachingStream;

			if ( sse.Length != -1 )
				erosion.Length = sse.Length;

			erosion.Location = sse.Location.ToSafeString();
			erosion.MaterialEroded = sse.MaterialEroded.ToSafeString();

			if ( sse.Width != -1 )
				erosion.Width = sse.Width;

			return erosion;
		}

		/// <summary>
		/// Copies one span record for the service. Height, Length and Width are skipped when they
		/// are -1. The material is sent as text, and the span number is copied unchanged.
		/// </summary>
		public ZENRELOR.CulvertInventory.SERVICE.Span SurveySpan2SERVICESurveySpan(StreamCrossingSpan sss, 
			ZENRELOR.CulvertInventory.SERVICE.Survey survey)
		{
			var span = new ZENRELOR.CulvertInventory.SERVICE.Span();

			if ( sss.Height != -1 )
				span.Height = sss.Height;

			if ( sss.Length != -1 )
				span.Length = sss.Length;

			span.Material = sss.Material.ToSafeString();

			span.SpanNumber = sss.SpanNumber;

			if ( sss.Width != -1 )
				span.Width = sss.Width;

			return span;
		}

		#endregion
	}
}
