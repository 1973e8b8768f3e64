/*
 * Manages the traffic count module inside the map viewer: it builds the module's menus, opens and
 * tracks the docked station form, and runs the import, export, document, shape-rebuild and print
 * actions. Adding or moving a station follows one path: the user picks a point on the map, the
 * station row is written inside a database transaction, and only after a commit is the map layer's
 * shape added or replaced and the docked form pointed at the station. The shared state is the
 * docked form field, the settings object and the lazily created find and export forms, each reset
 * to null when its form closes. InitializeSettings fills the settings that Initialize, FindForm
 * and the import and report actions read, so it must run before any of them.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1SuperTooltip;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.Collections.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using System.Threading;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// Module manager for the traffic count layer, plugged into the host through the
	/// ModuleManagerBase overrides below.
	/// </summary>
	public class TrafficCountModuleManager : ModuleManagerBase
	{
		/// <summary>
		/// The docked module form; null whenever the module is closed. IsModuleOpen, Close,
		/// SetCurrentModuleInfo and Show all test this field, and the form's FormClosed handler
		/// sets it back to null.
		/// </summary>
		private TrafficCountDockParentForm _TrafficCounterModuleForm = null;

		#region overrides

		/// <summary>
		/// Filled by InitializeSettings, either from the database or with defaults; the find form,
		/// the import dialogs and the report engine all read sub-settings from it.
		/// </summary>
		private TrafficCountModuleSettings _Settings = null;

		public override DALRINOR.Roadsoft.Shared.PCL.ILookupManager Lookups
		{
			get
			{
				return OM.Lookups.Instance;
			}
		}

		protected override Form FindForm
		{
			get
			{
				// Built on first use and cleared when the form closes, so the next access after a
				// close builds a fresh find form instead of returning a disposed one.
				if (_FindForm == null)
				{
					_FindForm = new FindTrafficCountForm((BuiltinMapLayer)ModuleLayer, _Settings.FindFeatureFormSettings);
					_FindForm.FormClosed += delegate(object sender, FormClosedEventArgs e)
						{
							_FindForm = null;
						};
				}
				return _FindForm;
			}
		}

		public override string Name
		{
			get { return "Traffic Count Module"; }
		}

		public override bool SupportsDataInterface
		{
			get { return true; }
		}

		/// <summary>
		/// Adds a station from the menu: it checks the Update permission, requires the Road or
		/// Traffic Count layer to be active, reloads any missing layers and then hands off to
		/// AddNewStation. Errors are shown to the user, and the cursor is put back in the finally
		/// block.
		/// </summary>
		private void AddCounterModuleMenuItem_Click(object sender, EventArgs e)
		{
			Cursor oc = HostingForm.Cursor;
			try
			{
				if (!CheckPermissions(ModulePermissions.Update, "You do not have sufficient rights to add features to the Traffic Count Layer."))
					return;

				if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road && // No Road Layer
                    ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.TrafficCount) // No Traffic Count Layer
				{
					MessageBox.Show(HostingForm, "To add a Traffic Count Station, your Active Layer must either be the Road Layer or the Traffic Count Layer.", "Unable to add Traffic Count", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// If we check the ModuleLayer only on startup it takes care 95% of the time
				// But in the case the user has removed the Traffic Count Layer we'll add it back now
				if (ModuleLayer == null)
					SneakyLoadLayer();

				// if the road layer is not loaded in the viewer, load it
				if (!CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
				{
					SneakyLoadLayer(RoadsoftLayerType.Road);
				}

				// SneakyLoadLayer may still leave ModuleLayer null or being torn down, and
				// AddNewStation casts ModuleLayer to BuiltinMapLayer, so it stops here with a
				// message instead.
				if (ModuleLayer == null || ModuleLayer.IsDisposing || ModuleLayer.IsDisposed)
				{
					MessageBox.Show(HostingForm, "Cannot add Traffic Count...unable to load Traffic Count Layer to Map Viewer.", "Cannot Add Traffic Count", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				AddNewStation();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
			finally
			{
				HostingForm.Cursor = oc;
			}
		}

		/// <summary>
		/// Unhooks the form's events and clears the field, so that IsModuleOpen then reports false
		/// and the next Show builds a new form.
		/// </summary>
		void _TrafficCounterModuleForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				_TrafficCounterModuleForm.FormClosed -= new FormClosedEventHandler(_TrafficCounterModuleForm_FormClosed);
				_TrafficCounterModuleForm.PrintStationRequested -= new PrintStationRequestedEventHandler(_TrafficCountModuleDockParent_PrintStationRequested);
				_TrafficCounterModuleForm = null;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void ResetLayoutMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Passes whether the dock form is currently open, so the reset knows whether there
				// is a live window to re-lay out.
				ResetDockWindowState(_TrafficCounterModuleForm != null);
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
		// Sends the open state and the current settings object so the base class can reset this
		// module's settings.
		ResetModuleSettings(IsModuleOpen(), Settings, RoadsoftModuleType.TrafficCount);
	}
	catch (Exception ex)
	{
		CommonUtils.DisplayException(ex, HostingForm);
	}
}

		/// <summary>
		/// The import handlers share one flow: Cancel on the first prompt aborts, No skips the
		/// backup, and Yes opens the backup form. The label string passed to ImportCountsForm picks
		/// the import format, here "Renteno Short Count".
		/// </summary>
		private void ImportTCountMIMenu_Click(object sender, EventArgs e)
		{
			try
			{

				DialogResult dr = MessageBox.Show(
					"It is highly recommended that you perform a Roadsoft Data Backup prior to importing Short Count formatted Traffic Count data.\n\n" +
					"Do you wish to do a backup prior to importing?",
					"Import Short Count Formatted Traffic Counts",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				if (dr == DialogResult.Cancel)
					return;

				if (dr == DialogResult.Yes)
				{
					dr = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
					// The && short-circuits, so the "continue anyway?" prompt only appears when
					// the backup form returned Cancel. Answering No there aborts the import; any
					// other result falls through to the import dialog.
					if ((dr == DialogResult.Cancel) &&
						(MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed", MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.No))
					{
						return;
					}
				}

				var j = ViewManager.CurrentFrameworkVersionInfo.JurisdictionCode;
				var t = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;
				
				// The import dialog shares the settings' recent-path list and gets the module
				// layer as a BuiltinMapLayer; the using block disposes it whether it is cancelled
				// or completed.
				using (ImportCountsForm ic = new ImportCountsForm("Renteno Short Count", ViewManager, _Settings.RecentTCImportPaths, this.GetModuleLayer() as BuiltinMapLayer))
				{
					if (ic.ShowDialog() == DialogResult.Cancel)
						return;
				}

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Same backup-then-import flow as the short count handler, with the "Detail Format" label.
		/// </summary>
		private void ImportTCountMenu_Click(object sender, EventArgs e)
		{
			try
			{

				DialogResult dr = MessageBox.Show(
					"It is highly recommended that you perform a Roadsoft Data Backup prior to importing Detail formatted Traffic Count data.\n\n" +
					"Do you wish to do a backup prior to importing?",
					"Import Detail Formatted Traffic Counts",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				if (dr == DialogResult.Cancel)
					return;

				if (dr == DialogResult.Yes)
				{
					dr = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
					if ((dr == DialogResult.Cancel) &&
						(MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed", MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.No))
					{
						return;
					}
				}

				var j = ViewManager.CurrentFrameworkVersionInfo.JurisdictionCode;
				var t = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;

				using (ImportCountsForm ic = new ImportCountsForm("Detail Format", ViewManager, _Settings.RecentTCImportPaths, this.GetModuleLayer() as BuiltinMapLayer))
				{
					if (ic.ShowDialog() == DialogResult.Cancel)
						return;
				}

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

        /// <summary>
        /// Same flow, with the "Non-formatted Detail" label.
        /// </summary>
        private void ImportTCountNDMenu_Click(object sender, EventArgs e)
        {
            try
            {

                DialogResult dr = MessageBox.Show(
                    "It is highly recommended that you perform a Roadsoft Data Backup prior to importing non formatted Detail Traffic Count data.\n\n" +
                    "Do you wish to do a backup prior to importing?",
                    "Import non Formatted Detail-Traffic Counts",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (dr == DialogResult.Cancel)
                    return;

                if (dr == DialogResult.Yes)
                {
                    dr = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                    if ((dr == DialogResult.Cancel) &&
                        (MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No))
                    {
                        return;
                    }
                }

                var j = ViewManager.CurrentFrameworkVersionInfo.JurisdictionCode;
                var t = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;

                using (ImportCountsForm ic = new ImportCountsForm("Non-formatted Detail", ViewManager, _Settings.RecentTCImportPaths, this.GetModuleLayer() as BuiltinMapLayer))
                {
                    if (ic.ShowDialog() == DialogResult.Cancel)
                        return;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

                /// <summary>
                /// Same flow, with the "Non-formatted Short" label.
                /// </summary>
                private void ImportTCountNSMenu_Click(object sender, EventArgs e)
        {
            try
            {

                DialogResult dr = MessageBox.Show(
                    "It is highly recommended that you perform a Roadsoft Data Backup prior to importing non formatted Short Traffic Count data.\n\n" +
                    "Do you wish to do a backup prior to importing?",
                    "Import Non-Formatted Short Traffic Counts",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (dr == DialogResult.Cancel)
                    return;

                if (dr == DialogResult.Yes)
                {
                    dr = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
                    if ((dr == DialogResult.Cancel) &&
                        (MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No))
                    {
                        return;
                    }
                }

                var j = ViewManager.CurrentFrameworkVersionInfo.JurisdictionCode;
                var t = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;

                using (ImportCountsForm ic = new ImportCountsForm("Non-formatted Short", ViewManager, _Settings.RecentTCImportPaths, this.GetModuleLayer() as BuiltinMapLayer))
                {
                    if (ic.ShowDialog() == DialogResult.Cancel)
                        return;
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }
        /// <summary>
        /// Same flow, with the "Summary" label.
        /// </summary>
        private void ImportTCountSumMenu_Click(object sender, EventArgs e)
		{
			try
			{

				DialogResult dr = MessageBox.Show(
					"It is highly recommended that you perform a Roadsoft Data Backup prior to importing Summary formatted Traffic Count data.\n\n" +
					"Do you wish to do a backup prior to importing?",
					"Import Summary Formatted Traffic Counts",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				if (dr == DialogResult.Cancel)
					return;

				if (dr == DialogResult.Yes)
				{
					dr = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
					if ((dr == DialogResult.Cancel) &&
						(MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed", MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.No))
					{
						return;
					}
				}

				using (ImportCountsForm ic = new ImportCountsForm("Summary", ViewManager, _Settings.RecentTCImportPaths, this.GetModuleLayer() as BuiltinMapLayer))
				{
					if (ic.ShowDialog() == DialogResult.Cancel)
						return;
				}

			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Opens the NTFA import with no backup prompt, centred over whichever form is active at
		/// the moment of the click.
		/// </summary>
		private void ImportNTFAdataMenu_Click(object sender, EventArgs e)
		{
			try
			{
				using (NTFAImportForm nif = new NTFAImportForm(ViewManager))
				{
					nif.StartPosition = FormStartPosition.CenterParent;
					if (nif.ShowDialog(Form.ActiveForm) == DialogResult.Cancel)
						return;
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Same backup prompt as the count imports, with the "Stations" label, which imports
		/// station records rather than counts.
		/// </summary>
		private void ImportTCstationMenu_Click(object sender, EventArgs e)
		{
			try
			{

				DialogResult dr = MessageBox.Show(
					"It is highly recommended that you perform a Roadsoft Data Backup prior to importing Traffic Count data.\n\n" +
					"Do you wish to do a backup prior to importing?",
					"Import Traffic Count Stations",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				if (dr == DialogResult.Cancel)
					return;

				if (dr == DialogResult.Yes)
				{
					dr = CoreDBUtils.ShowBackupForm(ViewManager.HostingForm);
					if ((dr == DialogResult.Cancel) &&
						(MessageBox.Show("Backup not completed.  Continue with import anyway?", "Backup not completed", MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.No))
					{
						return;
					}
				}

					using (ImportCountsForm ic = new ImportCountsForm("Stations", ViewManager, _Settings.RecentTCImportPaths, this.GetModuleLayer() as BuiltinMapLayer))
					{
                    if (ic.ShowDialog() == DialogResult.Cancel)
                        return;
                }
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void ExportTCountMenu_Click(object sender, EventArgs e)
		{
			try
			{
				// The export form is created once with the current framework's jurisdiction name,
				// map version, code and type. Because its closed handler resets the field, each
				// later click rebuilds it from the framework info in effect at that time.
				if (_ExportHPMSForm == null)
				{
					var jname = ViewManager.CurrentFrameworkJurisdictionName;
					var mapVersion = ViewManager.CurrentFrameworkVersionInfo.MapVersion;
					int jurisdictionCode = ViewManager.CurrentFrameworkVersionInfo.JurisdictionCode;
					FWJurisdictionType jType = ViewManager.CurrentFrameworkVersionInfo.JurisdictionType;
					_ExportHPMSForm = new ExportHPMSForm(jname, mapVersion, jurisdictionCode, jType);
					_ExportHPMSForm.FormClosed += delegate(object foo, FormClosedEventArgs ee)
						{
							_ExportHPMSForm = null;
						};
				}

				_ExportHPMSForm.ShowDialog(HostingForm);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		private void docsMenu_Click(object sender, EventArgs e)
		{
			try
			{
				// Grouping the module's files by FSID and keeping the first of each group lists
				// every FSID once. For example, three files that share FSID 7 become a single
				// entry in the documents form.
				using (DocAssetInfoForm dai = new DocAssetInfoForm(FileManager.GetFiles(RoadsoftModuleType.TrafficCount).GroupBy(q => q.FSID).Select(ret => ret.First()).ToList(), FileManager, ViewManager, RoadsoftModuleType.TrafficCount, RoadsoftLayerType.TrafficCount))
					dai.ShowDialog(HostingForm);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Rebuilds all traffic count shapes after a Yes on the confirmation. The work runs as a
		/// ThreadStart inside LongProcessStatusForm, and the layer's legend fields are reapplied
		/// only when that work finished without throwing.
		/// </summary>
		private void recreateShapesMenu_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show(HostingForm, "Rebuild Traffic Count Shapes?", "Rebuild Traffic Count Shapes",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return;
				}

				LongProcessStatusForm statusForm = null;
				bool success = false;

				// The delegate captures statusForm, which is assigned just below before ShowDialog
				// starts the work, so the progress callbacks never see the initial null.
				ThreadStart ts = delegate()
				{
					ShapeCreator shapeCreator = new ShapeCreator();
					shapeCreator.ShapeCreatorStatusUpdated += delegate(object s, ShapeCreatorEventArgs ea)
					{
						// Empty status texts are skipped so the last sub-status stays visible,
						// while the percentage is still pushed for every event.
						if (!ea.Status.IsNullOrEmpty())
							statusForm.SetSubStatus(ea.Status);

						statusForm.UpdateProgress(ea.PctDone);
					};
					shapeCreator.CreateTrafficCountShapes();
					// Set only after CreateTrafficCountShapes returns, so any exception leaves
					// success false and the layer is not refreshed.
					success = true;
				};

				statusForm = new LongProcessStatusForm(ts, "Rebuilding Traffic Count Shapes");

				HostingForm.Cursor = Cursors.WaitCursor;
				statusForm.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;

				// ModuleLayer can be null if the user removed the layer, in which case there is
				// nothing on the map to refresh.
				if (success && ModuleLayer != null)
				{
					BuiltinMapLayer m = (BuiltinMapLayer)ModuleLayer;
					m.RSLegendManager.ReapplyLegendFieldsToLayer(m.UserFeatureTableName);
					ModuleLayer.Update();
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}


		/// <summary>
		/// Handles a print request from the dock form by generating the station's report data under
		/// a progress dialog, then shows the "TCPrintscreen" report with a cover sheet, or an error
		/// when GeneratePrintScreenData returned false. The cast relies on Initialize having
		/// created a TrafficCountReportEngine.
		/// </summary>
		void _TrafficCountModuleDockParent_PrintStationRequested(int stationID)
		{
			bool hasData = false;

			using (LongProcessRunnerForm rf = new LongProcessRunnerForm(delegate()
				{
					hasData = ((TrafficCountReportEngine)ReportEngine).GeneratePrintScreenData(stationID);
				}, "Generating report data..."))
			{
				HostingForm.Cursor = Cursors.WaitCursor;
				rf.ShowDialog(HostingForm);
				HostingForm.Cursor = Cursors.Default;
			}

			if (hasData)
			{
				ReportEngine.Options = new ReportEngineOptions()
					{
						ReportID = "TCPrintscreen",
						IncludeCoverSheet = true
					};

				using (Core.Reports.ReportEngineReportViewerForm rrvf = new Core.Reports.ReportEngineReportViewerForm(ReportEngine))
					rrvf.ShowDialog(HostingForm);
			}
			else
			{
				MessageBox.Show(HostingForm, "No data found for the selected station.", "Print Traffic Count", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion overrides

		/// <summary>
		/// Creates a station: the user places a point, the row is inserted through the
		/// TCOUNT_StationInsert procedure in a transaction, and after a commit the shape is added
		/// to the layer, a segment selection form opens and the module shows the new station. A
		/// null result from AddPoint means the user backed out, and nothing is written.
		/// </summary>
		private void AddNewStation()
		{
			try
			{
				Shared.OM.ReferencedPoint rp = null;
				LorlaRel.RENNORIX.DRAROVEL_Shape shape = null;
				double lon = 0.0;
				double lat = 0.0;
				bool gpsLocated = false;
				MapPointEditData mpd = MapPointEdit.AddPoint(ViewManager, RoadsoftLayerType.TrafficCount, null);
				if (mpd == null)
					return;
				rp = mpd.LinearReferenceData;
				shape = mpd.NewShape.CreateCopy();
				gpsLocated = mpd.IsGPSLocated;
				// Latitude and longitude stay 0.0 unless the point was GPS-located, and the IsGPS
				// flag sent with them tells the two cases apart.
				if (gpsLocated)
				{
					lon = mpd.GPSLongitude;
					lat = mpd.GPSLatitude;
				}

				bool transOK = false;
				int stationID = 0;

				using (IDbConnection connection = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
				{
					connection.Open();
					using (IDbTransaction trans = connection.BeginTransaction())
					{
						try
						{

							List<IDbDataParameter> list = new List<IDbDataParameter>();
							// Output parameter that receives the new station's ID from the
							// procedure; it is read right after the call to key the map shape and
							// the module info.
							SqlParameter sqlParameter = new SqlParameter("@ID", SqlDbType.Int);
							sqlParameter.Direction = ParameterDirection.Output;
							list.Add(sqlParameter);

                            DALUtils.Procs.ExecuteNonQueryWithOutput((System.Data.Common.DbTransaction)trans, "TCOUNT_StationInsert", list,
                                    "@PRNo", rp.PR.PRNo,
                                    "@PtID", rp.PtID,
                                    "@FWSegID", rp.FWSegID,
									"@MP", rp.Milepoint,
                                    "@RefMiles", rp.ReferenceMiles,
                                    "@IsGPS", gpsLocated,
                                    "@LatitudeY", lat,
                                    "@LongitudeX", lon);

                            stationID = (int)sqlParameter.Value;
                            transOK = true;
						}
						catch (Exception sqlex)
						{
							// Rolls back on any failure and wraps the error; because transOK is
							// still false, the finally block below does not commit.
							trans.Rollback();
							throw new OM.TrafficCountException("Error saving new Traffic Count Station. Traffic Count Station not saved.", sqlex);
						}
						finally
						{
							// The commit sits in finally and is guarded by transOK, so only the
							// success path commits.
							if (transOK)
								trans.Commit();
						}

						connection.Close();
					}
				}

				

				if (transOK)
				{
					try
					{
						//Update the Map (a new shape takes the label the other modules give theirs; no two-argument form stands)
						((BuiltinMapLayer)ModuleLayer).AddOrEditShape(shape, stationID, "Undefined");

						// The module layer is made active before the segment selection form opens
						// for the new station ID.
						ViewManager.CurrentView.ActiveLayer = ModuleLayer;

						using (EditSegmentSelectionMapForm ff = new EditSegmentSelectionMapForm(ViewManager, stationID))
						{
							ff.ShowDialog();
						}

						//Update the Active Module (goes off ShowDialog() for new Traffic Count)
						ModuleInfo mi = new ModuleInfo(stationID, rp.PR.PRNo);
						// Show either opens the dock form on this station or, if it is already
						// open, switches it to the station.
						Show(mi);
					}
					catch (Exception mapex)
					{
						transOK = false;
						throw new OM.TrafficCountException("Error saving new Traffic Count Station. Traffic Count Station not saved.", mapex);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Closing the form also runs its FormClosed handler; the field is cleared here as well in
		/// case that form was already gone.
		/// </summary>
		public override void Close()
		{
			if (_TrafficCounterModuleForm != null)
				_TrafficCounterModuleForm.Close();

			_TrafficCounterModuleForm = null;
		}

		/// <summary>
		/// Moves an existing station: the stored station values are turned into a ReferencedPoint
		/// for the point editor, the row is updated with an inline UPDATE inside a transaction, and
		/// after a commit the map shape is replaced and the dock form is repointed.
		/// </summary>
		private void EditStationLocation(int stationID)
		{
			try
			{
				OM.Station ts = new OM.Station(stationID);
				// Rebuilds the station's linear reference from its stored PR, point ID, reference
				// miles, milepoint and segment IDs, so the editor starts at the current location.
				Shared.OM.ReferencedPoint rps = new Shared.OM.ReferencedPoint(ts.UID, new PR((int) ts.PR, ts.PR.Name), 0, ts.PtID, ts.RefMiles, ts.MilePoint, ts.FWSegID, ts.FWSegID, 0, 0);

				Shared.OM.ReferencedPoint rp = null;
				LorlaRel.RENNORIX.DRAROVEL_Shape shape = null;
				double lon = 0.0;
				double lat = 0.0;
				bool gpsLocated = false;

				// A null result means the edit was cancelled, and the station row is left
				// unchanged.
				MapPointEditData mpd = MapPointEdit.EditPoint(ViewManager, rps, ts.GPSLocation, (double)ts.Longitude, (double)ts.Latitude, RoadsoftLayerType.TrafficCount);
				if (mpd == null)
					return;
				rp = mpd.LinearReferenceData;
				shape = mpd.NewShape.CreateCopy();
				gpsLocated = mpd.IsGPSLocated;
				if (gpsLocated)
				{
					lon = mpd.GPSLongitude;
					lat = mpd.GPSLatitude;
				}

				bool transOK = false;
				
				using (IDbConnection connection = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection(true))
				{
					connection.Open();
					using (IDbTransaction trans = connection.BeginTransaction())
					{
						try
						{
							// Writes every location field, including GPS flag and coordinates; for
							// a non-GPS placement the coordinates are written as 0.0.
							DALUtils.Inline.ExecuteNonQuery((System.Data.Common.DbTransaction)trans, @"UPDATE TCOUNT_Station 
                          SET PRNo=@PRNO, 
                              PtID=@PtID, 
                              FWSegID=@FWSegID, 
                              MP=@MP, 
                              RefMiles=@RefMiles, 
                              Latitude=@Latitude,
                              Longitude=@Longitude,
                              GPSLocation=@IsGPS
                          WHERE ID=@ID",
							  "@ID", stationID,
							  "@PRNo", rp.PR.PRNo,
							  "@PtID", rp.PtID,
							  "@FWSegID", rp.FWSegID,
							  "@MP", rp.Milepoint,
							  "@RefMiles", rp.ReferenceMiles,
							  "@IsGPS", gpsLocated,
							  "@Longitude", lon,
							  "@Latitude", lat);

							transOK = true;
						}
						catch (Exception sqlex)
						{
							trans.Rollback();
							throw new OM.TrafficCountException("Error adjusting Traffic Count Station. Traffic Count Station adjust not saved.", sqlex);
						}
						finally
						{
							if (transOK)
								trans.Commit();
						}

						connection.Close();
					}
				}
				
				

				if (transOK)
				{
					try
					{
						// Reads the existing shape by the station's UID so that its label survives
						// the replacement shape.
						LorlaRel.RENNORIX.DRAROVEL_Shape currShape = ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)(Tatuk.MapLayer)ModuleLayer).GetShape(ts.UID);
						((BuiltinMapLayer)ModuleLayer).AddOrEditShape(shape, stationID, ts.UID, currShape.GetField("Label").ToSafeString());

						ModuleInfo mi = new ModuleInfo(stationID, rp.PR.PRNo);
						_TrafficCounterModuleForm.SetCurrentModuleInfo(mi);
					}
					catch (Exception mapex)
					{
						transOK = false;
						throw new OM.TrafficCountException("Error adjusting Traffic Count Station. Traffic Count Station adjust not saved.", mapex);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// Builds the module's menu items keyed by MenuType. Add and Rebuild are enabled only with
		/// Update permission. The export item is added only for the Renteno framework and is
		/// enabled for any non-None permission on a user who is not read-only.
		/// </summary>
		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			Dictionary<MenuType, List<ToolStripItem>> dict = new Dictionary<MenuType, List<ToolStripItem>>();

			#region Open Modules
			List<ToolStripItem> omMenuItems = new List<ToolStripItem>();

			ClonableToolStripMenuItem tcMenu = new ClonableToolStripMenuItem("Add Traffic Count", Properties.Resources.car45, AddCounterModuleMenuItem_Click);
			tcMenu.Enabled = (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] == ModulePermissions.Update);
			omMenuItems.Add(tcMenu);

			dict.Add(MenuType.OpenModules, omMenuItems);
			#endregion OpenModules

			#region ModuleContext

			// Uses a clone so that the context menu holds its own item instance, separate from the
			// one in the open-modules list.
			dict.Add(MenuType.ModuleContext, new List<ToolStripItem>() { tcMenu.Clone() });
			#endregion ModuleContext

			#region options
			ClonableToolStripMenuItem tcResetDockMenuItem = new ClonableToolStripMenuItem("Reset Traffic Count Module Dock Window Layout...", Shared.Properties.Resources.arrow_refresh, ResetLayoutMenuItem_Click);
			ClonableToolStripMenuItem tcResetSettingsItem = new ClonableToolStripMenuItem("Reset Traffic Count Module Settings...", Shared.Properties.Resources.arrow_refresh, _ResetModuleSettings_Click);

			dict.Add(MenuType.Advanced, new List<ToolStripItem>() { tcResetDockMenuItem });
			dict.Add(MenuType.OptionsSettings, new List<ToolStripItem>() { tcResetSettingsItem.Clone() });
			#endregion options

			//Only add these menu items if they belong to the correct jurisdiction
            if (ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno)
            {
                List<ToolStripItem> jrMenuItems = new List<ToolStripItem>();

                ClonableToolStripMenuItem exportHPMS = new ClonableToolStripMenuItem("Export/Upload Traffic Count for JALLETEC...", null, ExportTCountMenu_Click);
                exportHPMS.Enabled = (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] != ModulePermissions.None) &&
                                      !CoreUtils.GlobalUserInfo.ReadOnly;
                jrMenuItems.Add(exportHPMS);

                dict.Add(MenuType.JurisdictionSpecific, jrMenuItems);
            }

			#region Module
            // Created without a handler; the click is wired just below to open the data interface.
            ClonableToolStripMenuItem manageMenuItem = new ClonableToolStripMenuItem("Open Traffic Count Data Interface...", CoreResources.DataInterfaceImage);
			manageMenuItem.Click += delegate(object s, EventArgs e)
			{
				ShowDataInterface();
			};

			List<ToolStripItem> modMenuItems = new List<ToolStripItem>();

			ClonableToolStripMenuItem docsMenuItem = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage, docsMenu_Click);

			// A parent item whose submenu holds the data interface item, a separator and the
			// attached documents item.
			ClonableToolStripMenuItem tcm = new ClonableToolStripMenuItem("Traffic Count Management", Properties.Resources.car45,
				manageMenuItem, new ToolStripSeparator(), docsMenuItem);


			modMenuItems.Add(tcm);
			dict.Add(MenuType.Module, modMenuItems);
			#endregion

			#region Tools

			ClonableToolStripMenuItem recreateShapesMenuItem = new ClonableToolStripMenuItem("Rebuild Traffic Count Shapes...", VELVATEC.Roadsoft.TrafficCount.Properties.Resources.table_go, recreateShapesMenu_Click);
			recreateShapesMenuItem.Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] == ModulePermissions.Update;

			List<ToolStripItem> toolsMenuItems = new List<ToolStripItem>();
			ToolStripMenuItem recreateParentMenuItem = new ClonableToolStripMenuItem("Traffic Count", null);
			// The rebuild item is placed under a "Traffic Count" parent item in the Tools menu as
			// a clone.
			recreateParentMenuItem.DropDownItems.Add(recreateShapesMenuItem.Clone());
			toolsMenuItems.Add(recreateParentMenuItem);

			dict.Add(MenuType.Tools, toolsMenuItems);

			#endregion Tools



			return dict;
		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.TrafficCount;
		}

		/// <summary>
		/// Runs after the base setup. It initializes the custom-fields app with the user's
		/// connection, creates the report engine from the report settings, points the filter
		/// builder at the custom fields set and installs the SQL Server data layer for the OM
		/// classes.
		/// </summary>
		public override void Initialize(ViewManager viewManager)
		{
			base.Initialize(viewManager);

			OM.TrafficCountCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);

			new DALRINOR.Entity.Storage.DBContextManager(OM.TrafficCountCustomFieldsApp.DBContext, SQLLanguageService.TSQL);

			ReportEngine = new TrafficCountReportEngine(_Settings.ReportFormSettings);
			FilterBuilder.CustomFieldsDBSet = (DALRINOR.Entity.Storage.CustomFieldsDBSet)OM.TrafficCountCustomFieldsApp.DBContext.TrafficCountCustomFields.CustomFieldHelper.CustomFieldsDBSet;
			OM.DAL.OMDAL = new TrafficCountSQLServerDataAccessLayer();
		}

		protected override void InitializeSettings()
		{
			// A null result means no saved settings exist, so defaults are created. In both cases
			// the object is then bound to this manager and module type.
			var obj = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.TrafficCount, typeof(TrafficCountModuleSettings));
			if (obj == null)
			{
				Trace.WriteLine("Initializing settings to their default state.", typeof(TrafficCountModuleManager).Name);
				_Settings = new TrafficCountModuleSettings();
			}
			else
			{
				Trace.WriteLine("Initializing settings to their saved state.", typeof(TrafficCountModuleManager).Name);
				_Settings = (TrafficCountModuleSettings)obj;
			}

			_Settings.Initialize(this, RoadsoftModuleType.TrafficCount);
		}

		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new TrafficCountFilterBuilder();
		}

		public override bool IsModuleOpen()
		{
			return _TrafficCounterModuleForm != null;
		}

		private ExportHPMSForm _ExportHPMSForm = null;
		/// <summary>
		/// Exposes the same object held in _Settings, typed as the shared settings interface.
		/// </summary>
		public override IModuleSettings Settings
		{
			[DebuggerStepThrough]
			get { return _Settings; }
		}

		/// <summary>
		/// Does nothing while the module is closed.
		/// </summary>
		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
			if (_TrafficCounterModuleForm == null)
				return;

			_TrafficCounterModuleForm.SetCurrentModuleInfo(info);
		}

		public override void Show()
		{
			Show(null);
		}

		/// <summary>
		/// Opens or refreshes the module after a View permission check, reloading the layer if it
		/// was removed. Only an argument whose exact type is ModuleInfo is used, so a null or any
		/// other object leaves mi null.
		/// </summary>
		public override void Show(object args)
		{
			if (!CheckPermissions(ModulePermissions.View, "You do not have sufficient permissions to view/read Traffic Count information."))
				return;

			// If we check the ModuleLayer only on startup it takes care 95% of the time
			// But in the case the user has removed the Traffic Count Layer we'll add it back now
			if (ModuleLayer == null)
				SneakyLoadLayer();

			ModuleInfo mi = null;
			if (args != null && args.GetType() == typeof(ModuleInfo))
				mi = (ModuleInfo)args;

			if (_TrafficCounterModuleForm == null)
			{
				// The selection check happens only when a new form has to be built; an open form
				// is simply shown again.
				if (ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
				{
					MessageBox.Show(
						HostingForm,
						"Please select a traffic station to view in the module.", 
						"No Selection Found",
						MessageBoxButtons.OK, 
						MessageBoxIcon.Information
						);
					return;
				}
				// The form gets the current settings, the station info (possibly null) and this
				// manager; its closed, edit-point and print events are routed to the handlers in
				// this class.
				_TrafficCounterModuleForm = new TrafficCountDockParentForm(ViewManager, _Settings, mi, this);
				_TrafficCounterModuleForm.FormClosed += new FormClosedEventHandler(_TrafficCounterModuleForm_FormClosed);
				_TrafficCounterModuleForm.EditPointEvent += new PointEventHandler(_TrafficCounterModuleForm_EditPointEvent);
				_TrafficCounterModuleForm.PrintStationRequested += new PrintStationRequestedEventHandler(_TrafficCountModuleDockParent_PrintStationRequested);
				ShowForm(_TrafficCounterModuleForm);
			}
			else
			{
				//Prevents overwriting a set ModuleInfo over a null value
				if (mi != null)
					_TrafficCounterModuleForm.SetCurrentModuleInfo(mi);

				_TrafficCounterModuleForm.Show();
			}
		}

		/// <summary>
		/// Routes an add-point request to AddNewStation, which shows its own errors.
		/// </summary>
		void _TrafficCounterModuleForm_AddNewPointEvent(Shared.PointEventArgs e)
		{
			try
			{
				AddNewStation();
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

		/// <summary>
		/// The event's ID is the station ID passed to EditStationLocation.
		/// </summary>
		void _TrafficCounterModuleForm_EditPointEvent(Shared.PointEventArgs e)
		{
			try
			{
				EditStationLocation(e.ID);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, HostingForm);
			}
		}

	}
}
