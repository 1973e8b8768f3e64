/*
 * Imports crash records from the first sheet of an .xlsx workbook through a Data menu item that is
 * only offered for one state and jurisdiction pair. The import runs as a worker thread inside a
 * modal status form, and the stages run in a fixed order. Rows are parsed into a DataTable shaped
 * like dbo.CRASH, located on the map, then bulk-loaded into a temp table. There they are cleaned
 * and replace any stored crashes with the same UD10 key. The worker then builds shapes and crash
 * intersections, rebuilds indexes and refreshes the crash map layer on the UI thread. The status
 * form and the DataTable are shared by every stage, and each stage reads what the one before it
 * left behind.
 */
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.C1Excel;
using System.Data.Common;
using System.Threading;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Common.PCL;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Crash.RalvoTix
{
	#region MELSAREL BRIROTRA CRASH PLUGIN

	/// <summary>
	/// Crash Data Processing
	/// </summary>
	public class RalvoTixPlugin : ModuleManagerBase
	{
		public override string Name
		{
			get { return "RalvoTix Crash Importer"; }
		}

		public override ILookupManager Lookups
		{
			get
			{
				// No lookup manager is supplied; the shown code gives this plugin only its import
				// menu item.
				return null;
			}
		}

		public override IModuleSettings Settings
		{ get { return null; } }

		private void ImportCrashMenu_Click(object sender, EventArgs e)
		{
			try
			{
				//Prompt for Excel File
				string selectedfile = string.Empty;
				using (var fileDialog = new OpenFileDialog())
				{
					fileDialog.Filter = "Excel xlsx Files|*.xlsx";
					fileDialog.Title = "Select Crash Data File";
					// Cancel ends the import before any table setup or database work takes place.
					if (fileDialog.ShowDialog(this.HostingForm) == DialogResult.Cancel) { return; };
					selectedfile = fileDialog.FileName;
				}

				// This catch only covers work done on the UI thread, such as the schema query in
				// the table setup; errors inside the worker thread are shown by the worker's own
				// catch.
				ImportCrashData(selectedfile);
			}
			catch (Exception exc)
			{
				CommonUtils.DisplayException(exc, this.HostingForm);
			}
		}

		public override void Close()
		{
		}

		protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
		{
			var dic = new Dictionary<MenuType, List<ToolStripItem>>();

			// When the state code is not 18 or the jurisdiction code is not 39, an empty
			// dictionary is returned and no menu item appears.
			if (this.ViewManager.CurrentFrameworkVersionInfo.StateCode == 18
				&& this.ViewManager.CurrentFrameworkJurisdictionCode == 39)
			{
				// The item is visible to every user but enabled only for power users.
				var importCrashMenu = new ClonableToolStripMenuItem("Import Melsarel Crash Data...", null, ImportCrashMenu_Click) { Enabled = CoreUtils.GlobalUserInfo.IsPowerUser };
				List<ToolStripItem> list = new List<ToolStripItem>();
				list.Add(importCrashMenu);
				dic.Add(MenuType.Data, list);
			}
			return dic;
		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.None;
		}

		private void ImportCrashData(string selectedfile)
		{
			// Built before the thread starts, so a failing schema query surfaces on the UI thread
			// and no status form is shown.
			DataTable table = ImportCrashData_SetupDataTable();
			// The lambda below captures this variable, not its current null value, so it sees the
			// form assigned after the lambda is built, provided the thread runs after that
			// assignment.
			DALRINOR.Common.WinForms.LongProcessStatusForm statusForm = null;
			// Read after the modal form closes; it stays false if any stage throws.
			bool allGood = false;
			ThreadStart thread = new ThreadStart(() =>
			{
				try
				{
					// The order matters: locating works on the same in-memory table that saving
					// then bulk-copies. Shapes, intersections and index rebuilds all work on the
					// rows that saving has committed.
					ImportCrashData_ParseSpreadsheet(selectedfile, table, statusForm);
					ImportCrashData_LocateCrashes(table, statusForm);
					ImportCrashData_SaveToDatabase(table, statusForm);
					ImportCrashData_CreateShapes(statusForm);
					ImportCrashData_FinalStuff(statusForm);
					CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, this.HostingForm);
					// Map layer and control changes are marshaled to the UI thread, because
					// WinForms controls must not be touched from the worker thread.
					HostingForm.DoOnUIThread(() =>
					{
						//NOTE:Exceptions on this thread (i.e. when moving view to crash area) are not caught and handled by the DALRINORExceptionHandler used in the main app!
						BuiltinMapLayer layer = null;
						using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
						{
							VELVATEC.Roadsoft.Core.View v = this.ViewManager.CurrentView;
							string currLabelField = string.Empty;
							bool labelVisible = false;
							// When the crash layer is not loaded, it is loaded fresh through the
							// ref view. Otherwise the existing layer is reused, and its label
							// field and visibility are saved so they can be restored after the
							// feature table is repopulated.
							if (!this.ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Crash))
							{
								layer = VELVATEC.Roadsoft.Core.View.LoadBuiltInLayer(ref v, RoadsoftLayerType.Crash);
							}
							else
							{
								layer = (BuiltinMapLayer)v.MapLayers[RoadsoftLayerType.Crash];
								currLabelField = layer.VectorParameters.Labels.Field;
								labelVisible = layer.VectorParameters.Labels.Visible;
							}
							layer.Visible = true;
							v.ActiveLayer = v.MapLayers[RoadsoftLayerType.Crash];
							// Repopulating the feature table is what makes the newly inserted
							// crashes appear in the layer.
							layer.PopulateUserFeatureTable();
							layer.UpdateConditionalVisibilityData();
							if (!currLabelField.IsNullOrEmpty() && labelVisible)
							{
								layer.LabelManager.ApplyLabelFieldDataToLayer(currLabelField);
								layer.VectorParameters.Labels.Visible = true;
							}
							layer.RSLegendManager.ReapplyLegendFieldsToLayer(layer.UserFeatureTableName);

						}
						layer.Update();
						// A freshly loaded layer can lack a filter builder; it then gets the
						// plugin's builder, and that builder is pointed back at the map layer.
						if (layer.FilterBuilder == null)
						{
							layer.FilterBuilder = this.FilterBuilder;
							this.SetFilterBuilderMapLayer();
						}
						// A positive FilterID means a filter is set on the layer, so it is applied
						// again in a separate UI-thread call to cover the new rows.
						if (layer.FilterID > 0)
						{
							HostingForm.DoOnUIThread(() => { layer.FilterBuilder.ApplyFilter(SynchronizationContext.Current); }, false);
						}
					}, false);
					// Reached only when every stage above returned without throwing.
					allGood = true;
				}
				catch (Exception e)
				{
					// Failures from any stage end up here; allGood stays false, so the success
					// message is skipped.
					CommonUtils.DisplayException(e, this.HostingForm);
				}
			});
			statusForm = new DALRINOR.Common.WinForms.LongProcessStatusForm(thread, "Importing Crash Data");
			statusForm.Text = "Importing Crash Data";
			// The wait cursor covers the whole modal run and is restored once the form closes.
			this.HostingForm.Cursor = Cursors.WaitCursor;
			statusForm.ShowDialog(this.HostingForm);
			this.HostingForm.Cursor = Cursors.Default;

			if (allGood)
			{
				MessageBox.Show(this.HostingForm, "Crash Data has been successfully loaded.", "Import Crash Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void ImportCrashData_CreateShapes(DALRINOR.Common.WinForms.LongProcessStatusForm statusForm)
		{
			statusForm.SetStatus("Creating shapes...");
			statusForm.UpdateProgress(-1);
			var shCreator = new ShapeCreator();
			shCreator.ShapeCreatorStatusUpdated += (object sender, ShapeCreatorEventArgs e) =>
			{
				// A PctDone of zero or less is ignored, so the bar keeps its last value.
				if (e.PctDone > 0) { statusForm.UpdateProgress(e.PctDone); }
			};
			shCreator.CreateCrashShapes();
			statusForm.UpdateProgress(-1);

			statusForm.SetStatusComplete("Creating shapes...");
		}

		private void ImportCrashData_FinalStuff(DALRINOR.Common.WinForms.LongProcessStatusForm statusForm)
		{
			statusForm.SetStatus("Populating Crash Intersections...");

			// The connection info is cast to SqlServerConnectionInfo, so this stage needs a SQL
			// Server connection.
			using (var conn = new SqlConnection(((SqlServerConnectionInfo)VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				// This transaction is separate from the crash insert, which is already committed.
				// A failure here leaves the imported crashes saved but without rebuilt
				// intersections.
				using (var t = conn.BeginTransaction())
				{
					new ShapeCreator().PopulateCrashIntersectionTable(t);
					t.Commit();
				}
				conn.Close();
			}

			statusForm.SetStatusComplete("Saving data to database...");
		}

		private void ImportCrashData_LocateCrashes(DataTable table, DALRINOR.Common.WinForms.LongProcessStatusForm statusForm)
		{
			statusForm.SetStatus("Locating Crashes...");
			statusForm.UpdateProgress(-1);

			GPSShapeLocator locator;
			
			// The locator is built from the viewer's CS property, and its ProgressChanged
			// percentages go straight to the status bar.
			locator = new GPSShapeLocator(((DRAROVEL_Viewer)ViewManager.Viewer).CS);
			locator.ProgressChanged += (object sender, ProgressChangedEventArgs e) => { statusForm.UpdateProgress(e.ProgressPercentage); };
			locator.LocatePoint(table, "PRName", false);

			statusForm.SetStatusComplete("Locating Crashes...");
		}

		private void ImportCrashData_ParseSpreadsheet(string selectedfile, DataTable table, DALRINOR.Common.WinForms.LongProcessStatusForm statusForm)
		{
			using (C1XLBook workbook = new C1XLBook())
			{
				string s = string.Format("Loading spreadsheet: {0}...", System.IO.Path.GetFileName(selectedfile));
				statusForm.SetStatus(s);
				// The whole workbook is loaded before the row and column counts are read, and only
				// the first sheet is used.
				workbook.Load(selectedfile);
				var sheet = workbook.Sheets[0];
				int rows = sheet.Rows.Count;
				int cols = sheet.Columns.Count;
				statusForm.SetStatusComplete(s);
				statusForm.SetStatus("Parsing spreadsheet rows...");

				List<int> readKeys = new List<int>();
				// Row 0 is skipped as the header row. Sheet column c fills table column t = c - 7.
				// For example, sheet column 7 fills Region and column 8 fills PRNo, so the sheet's
				// columns from the eighth on must follow the order of the setup SELECT list
				// exactly.
				for (int r = 1; r < rows; r++)
				{
					DataRow row = table.NewRow();

					//Skip key fields - load from col 7 on
					int t = 0;
					for (int c = 7; c < cols; c++)
					{
						try
						{
							var cell = sheet.GetCell(r, c);
							object val = cell.Value;
							// Bool columns are parsed as a byte, and any value other than exactly
							// 1 becomes 0. So "1" gives 1, while "2", "Y" or an empty cell give 0.
							if (table.Columns[t].DataType == typeof(bool))
								{
								byte boolval = 0;
								byte.TryParse(val.ToSafeString(), out boolval);
								if (boolval != 1) { boolval = 0; }
								row[t] = boolval;
							}
							else if (table.Columns[t].DataType == typeof(byte))
							{
								// TryParse leaves 0 when the text is not a number or is outside 0
								// to 255, so bad cells become 0 instead of failing.
								byte tmp = 0;
								Byte.TryParse(val.ToSafeString(), out tmp);
								row[t] = tmp;
							}
							else if (table.Columns[t].DataType == typeof(Int32) || table.Columns[t].DataType == typeof(Int16))
							{
								// Int16 columns are parsed as Int32 too; text that cannot be
								// parsed stores 0.
								int intval = 0;
								Int32.TryParse(val.ToSafeString(), out intval);
								row[t] = intval;
							}
							else
							{
								// Every other column type takes the raw cell value with no
								// conversion.
								row[t] = cell.Value;
							}
							t++;
						}
						catch (Exception ex)
						{
							// The column name is guarded because t can pass the last table column
							// when the sheet is wider than the table.
							string colName = t < table.Columns.Count ? table.Columns[t].ColumnName : string.Empty;
							throw new VELVATEC.Roadsoft.Core.CoreException($"Exception parsing row:{r}, col:{c} [{colName}]", ex);
						}
					}

					// UD10 is the de-duplication key. Parsing sits outside the cell try block, so
					// an empty or non-numeric UD10 throws without the row and column details. When
					// rows repeat a UD10, only the first one is kept.
					int ud10 = int.Parse(row["UD10"].ToString());
					if (!readKeys.Contains(ud10))
					{
						table.Rows.Add(row);
						readKeys.Add(ud10);
					}

					// Integer percentage: with 201 rows, row 100 reports 100 * 100 / 201 = 49.
					statusForm.UpdateProgress(r * 100 / rows);
				}
			}
			statusForm.SetStatusComplete("Parsing spreadsheet rows...");
		}

		private void ImportCrashData_SaveToDatabase(DataTable table, DALRINOR.Common.WinForms.LongProcessStatusForm statusForm)
		{
			statusForm.SetStatus("Saving data to database...");

			using (var conn = new SqlConnection(((SqlServerConnectionInfo)VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				conn.Open();
				using (var t = conn.BeginTransaction())
				{
					// SELECT INTO creates #crash with dbo.Crash's columns and column order, and it
					// is empty as long as no crash has ID -1. The temp table exists only on this
					// connection.
					DAL.Inline.ExecuteNonQuery(t, "SELECT * INTO #crash FROM dbo.Crash WHERE ID=-1", null); //Create temp holding table

					// The bulk copy joins the transaction, so its rows roll back with every later
					// statement if anything fails before the commit.
					SqlBulkCopy bulkCopy = new SqlBulkCopy(t.Connection, SqlBulkCopyOptions.Default, t);
					bulkCopy.BatchSize = 500;
					bulkCopy.DestinationTableName = "#crash";
					// Add your column mappings here
					foreach (var col in table.Columns)
					{
						// Columns whose names contain "unused" in any case are not copied, for
						// example UnusedDate and UnusedHour from the setup query. All other
						// columns map by identical name.
						string colname = ((DataColumn)col).ColumnName;
						if (!(colname.ToLower().Contains("unused")))
						{
							bulkCopy.ColumnMappings.Add(colname, colname);
						}
					}
					// Write the data to the server
					bulkCopy.WriteToServer(table);

					// CrashDate is set as M/D/YYYY only where IsDate accepts the text; month 3,
					// day 7 and year 2021 give '3/7/2021', while 2/30 leaves CrashDate unchanged.
					// FIPS_CODE comes from the segment matching FWSegID. An NFC that is null or
					// above 7 is taken from ROAD_Segment, and any that is still null or above 7
					// becomes 0.
					string sql = "UPDATE #crash SET CrashDate = cast(CrashMonth as varchar(2)) + '/' + cast(CrashDay as varchar(2)) + '/' + cast(CrashYear as varchar(4)) WHERE IsDate(cast(CrashMonth as varchar(2)) + '/' + cast(CrashDay as varchar(2)) + '/' + cast(CrashYear as varchar(4)) ) = 1 \r\n" +
						"UPDATE c SET c.FIPS_CODE=f.CityTwpL FROM dbo.FW_FWSegMst f INNER JOIN #crash c ON c.FWSegID=f.ID;\r\n" +
						"UPDATE c SET c.NFC=r.NFC FROM #crash c INNER JOIN dbo.ROAD_Segment r ON c.FWSegID=r.FWSegID WHERE ISNULL(c.NFC,99)>7;\r\n" +
						"UPDATE #crash SET NFC=0 WHERE ISNULL(NFC,99)>7;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					//1.17.22 Check for invalid/non entered values and replace with 99 (unknown)
					sql = "UPDATE c SET c.V1HarmEvt1=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V1HarmEvt1=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V1HarmEvt2=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V1HarmEvt2=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V1HarmEvt3=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V1HarmEvt3=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V1HarmEvt4=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V1HarmEvt4=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V1MostHarm=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V1MostHarm=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V2HarmEvt1=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V2HarmEvt1=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V2HarmEvt2=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V2HarmEvt2=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V2HarmEvt3=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V2HarmEvt3=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V2HarmEvt4=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V2HarmEvt4=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V2MostHarm=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V2MostHarm=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V3HarmEvt1=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V3HarmEvt1=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V3HarmEvt2=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V3HarmEvt2=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V3HarmEvt3=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V3HarmEvt3=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V3HarmEvt4=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V3HarmEvt4=z.Code WHERE z.Code IS NULL;\r\n" +
						"UPDATE c SET c.V3MostHarm=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleHarmfulEvents z ON c.V3MostHarm=z.Code WHERE z.Code IS NULL;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					// Each MostHarm holds a harmful-event code here and is rewritten as the slot
					// number (1 to 4) that holds that code. This step must run after the 99
					// replacement above so it compares cleaned codes. Slots are checked from 1 up
					// to 4 in one statement per vehicle, so when several slots share the code, the
					// lowest slot wins. For example, if HarmEvt1 and HarmEvt3 are both 12 and
					// MostHarm is 12, it becomes 1. A value still above 4 falls back to slot 1.
					sql = "UPDATE #crash SET V1MostHarm=CASE WHEN V1MostHarm=V1HarmEvt1 THEN 1 WHEN V1MostHarm=V1HarmEvt2 THEN 2 WHEN V1MostHarm=V1HarmEvt3 THEN 3 WHEN V1MostHarm=V1HarmEvt4 THEN 4 ELSE V1MostHarm END;\r\n" +
						"UPDATE #crash SET V2MostHarm=CASE WHEN V2MostHarm=V2HarmEvt1 THEN 1 WHEN V2MostHarm=V2HarmEvt2 THEN 2 WHEN V2MostHarm=V2HarmEvt3 THEN 3 WHEN V2MostHarm=V2HarmEvt4 THEN 4 ELSE V2MostHarm END;\r\n" +
						"UPDATE #crash SET V3MostHarm=CASE WHEN V3MostHarm=V3HarmEvt1 THEN 1 WHEN V3MostHarm=V3HarmEvt2 THEN 2 WHEN V3MostHarm=V3HarmEvt3 THEN 3 WHEN V3MostHarm=V3HarmEvt4 THEN 4 ELSE V3MostHarm END;\r\n" +
						"UPDATE #crash SET V1MostHarm=1 WHERE V1MostHarm>4;\r\n" +
						"UPDATE #crash SET V2MostHarm=1 WHERE V2MostHarm>4;\r\n" +
						"UPDATE #crash SET V3MostHarm=1 WHERE V3MostHarm>4;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					// Crash types missing from the lookup become 98, not the 99 used for the
					// vehicle and driver codes.
					sql = "UPDATE c SET c.CrashType=98 FROM #crash c LEFT JOIN dbo.zlkCRASH_CrashType z ON c.CrashType=z.Code WHERE z.Code IS NULL;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					// Every imported row gets county 20, whatever the spreadsheet held.
					sql = "UPDATE #crash SET CountyNo=20;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					// Vehicle types for all three vehicles that are missing from the lookup table
					// become 99.
					sql = "UPDATE c SET c.V1Type=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleType z ON c.V1Type=z.Code WHERE z.Code IS NULL;\r\nUPDATE c SET c.V2Type=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleType z ON c.V2Type=z.Code WHERE z.Code IS NULL;\r\nUPDATE c SET c.V3Type=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_VehicleType z ON c.V3Type=z.Code WHERE z.Code IS NULL;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					// Driver hazardous-action codes for all three drivers that are missing from
					// the lookup become 99.
					sql = "UPDATE c SET c.D1HazActn=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_DriverHazAct z ON c.D1HazActn=z.Code WHERE z.Code IS NULL;\r\nUPDATE c SET c.D2HazActn=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_DriverHazAct z ON c.D2HazActn=z.Code WHERE z.Code IS NULL;\r\nUPDATE c SET c.D3HazActn=99 FROM #crash c LEFT JOIN dbo.zlkCRASH_DriverHazAct z ON c.D3HazActn=z.Code WHERE z.Code IS NULL;";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					//Remove records that were added - need to reinsert in case data has zeroed out Lon and Lat
					sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[RSUser].[TTK_Crash_FEA]') AND type in (N'U'))\r\n" +
						"BEGIN\r\n" +
						"   DELETE shp FROM RSUser.TTK_Crash_FEA shp INNER JOIN dbo.Crash c ON shp.ID=c.ID\r\n" +
						"      INNER JOIN #crash nc ON c.UD10=nc.UD10;\r\n" +
						"   DELETE geo FROM RSUser.TTK_CRASH_GEO geo LEFT JOIN RSUser.TTK_CRASH_FEA fea ON geo.UID=fea.UID WHERE fea.UID IS NULL;\r\n" +
						"END\r\n" +
						"DELETE ci FROM dbo.Crash_Intersections ci INNER JOIN dbo.Crash c ON ci.CrashID=c.ID INNER JOIN #crash nc ON c.UD10=nc.UD10;\r\n" +
						"DELETE c FROM dbo.CRASH c INNER JOIN #crash nc ON c.UD10=nc.UD10;";
					// Replacement is keyed on UD10. For every UD10 in the import, the shape
					// features are deleted first, then geometry rows left without a feature, then
					// crash-intersection rows, then the crash rows. A re-import therefore replaces
					// records instead of duplicating them. The two shape deletes run only when
					// RSUser.TTK_Crash_FEA exists.
					DAL.Inline.ExecuteNonQuery(t, sql, 120);

					// New IDs continue after the current maximum, which is taken after the deletes
					// above. If dbo.Crash holds IDs up to 1500 and three rows are imported, they
					// become 1501, 1502 and 1503. An empty table starts from 0, so the first ID is
					// 1.
					sql = "DECLARE @ID INT;\r\n" +
						"SET @ID = (SELECT MAX(ID) FROM dbo.Crash); IF @ID IS NULL SET @ID=0;\r\n " +
						"\r\n; with cte as\r\n" +
						"(SELECT ID, (ROW_NUMBER() OVER(ORDER BY ID)) +@ID as rn from #crash)\r\n" +
						"UPDATE cte SET ID = rn; ";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);
					// SELECT * works because #crash was created from dbo.Crash, so both tables
					// have the same columns in the same order.
					sql = "INSERT INTO dbo.CRASH SELECT * FROM #crash";
					DAL.Inline.ExecuteNonQuery(t, sql, 120);
					// A single commit covers the bulk copy, the cleanup, the deletes and the
					// insert. An exception before this line disposes the transaction uncommitted,
					// which rolls it back.
					t.Commit();
				}
				conn.Close();
			}

			statusForm.SetStatusComplete("Saving data to database...");
		}

		/// <summary>
		/// The query returns no rows, only the schema. The aliased constants give their columns a
		/// type, and the column order is the order the parser expects from the sheet's eighth
		/// column on.
		/// </summary>
		private DataTable ImportCrashData_SetupDataTable()
		{
			//Setup data table
			string sql = @"SELECT Region, PRNo, MP, CtrlSec, CtrlMP, Trunkline, AreaType, AreaCode, WhereOnRd, NonTraffic, RouteClass, RouteNo,
   SpeedLimit, SpdLmtPosted, CountyNo, City, CAST('' AS varchar(50)) AS UnusedDate, 0 AS UnusedHour, CrashYear, CrashMonth, CrashDay,
   CrashHour, WeekDay, NoOfVeh, NoOfNMVeh, CrashType, CrashSever, GretInjSev, NoOfFatals, NoOfFatalsRstrnt, NoOfAInjur, NoOfAInjurRstrnt,
   NoOfBInjur, NoOfBInjurRstrnt, NoOfCInjur, NoOfCInjurRstrnt, NoInjured, NoOfUninj, NoOfOccup, Weather, Lighting, SurfCond, TrfCtrlDev,
   WorkZoneTyp, WorkZoneWrkrsPrsnt, WorkZoneAct, WorkZoneLoc, Drinking, Drugs, TruckBus, Snwmobile, EmergVeh, OffRdVeh, Pedstrian,
   Bicycle, FarmEquip, Animal, SchoolBus, MotorCycl, Train, HitAndRun, FleeSit, PublicProp, CntrbCircumstance1, CntrbCircumstance2,
   V1Type, V2Type, V3Type, V1SpecCat, V2SpecCat, V3SpecCat, V1Use, V2Use, V3Use, V1Trailer, V2Trailer, V3Trailer, V1Defect, V2Defect,
   V3Defect, V1WstImpPt, V2WstImpPt, V3WstImpPt, V1Damage, V2Damage, V3Damage, D1Age, D2Age, D3Age, D1Sex, D2Sex, D3Sex, D1Drinking,
   D2Drinking, D3Drinking, D1Drug, D2Drug, D3Drug, D1Conditn, D2Conditn, D3Conditn, D1Conditn2, D2Conditn2, D3Conditn2, D1DistractedBy,
   D2DistractedBy, D3DistractedBy, D1Injuries, D2Injuries, D3Injuries, V1Directn, V2Directn, V3Directn, D1Intent, D2Intent, D3Intent,
   V1HarmEvt1, V2HarmEvt1, V3HarmEvt1, V1HarmEvt2, V2HarmEvt2, V3HarmEvt2, V1HarmEvt3, V2HarmEvt3, V3HarmEvt3, V1HarmEvt4, V2HarmEvt4,
   V3HarmEvt4, V1MostHarm, V2MostHarm, V3MostHarm, D1HazActn, D2HazActn, D3HazActn, D1Violator, D2Violator, D3Violator, PRName, Distance,
   Direction, IntName, UD10, SerNum, ORI, Lon, Lat, NFC, LaneDepart, IntRelated, YoungDriver, AgingDriver, ImageNumber, TSC,
   JALLETECRegion, ProsperityRegion, FWSegID, ID, RuralUrban, FIPS_CODE, CrashDate, 9 AS V1AutoSys, 99 AS V1AutoSysLevel, 99 AS V1AutoSysEngaged,
   9 AS V2AutoSys, 99 AS V2AutoSysLevel, 99 AS V2AutoSysEngaged, 9 AS V3AutoSys, 99 AS V3AutoSysLevel, 99 AS V3AutoSysEngaged,
   9 AS V1TrGVWR, 0 AS V1TrConfig, 0 AS V1TrBody, CAST(0 AS BIT) AS V1TrHazMat, CAST(0 AS BIT) AS V1TrSpill,
   9 AS V2TrGVWR, 0 AS V2TrConfig, 0 AS V2TrBody, CAST(0 AS BIT) AS V2TrHazMat, CAST(0 AS BIT) AS V2TrSpill,
   9 AS V3TrGVWR, 0 AS V3TrConfig, 0 AS V3TrBody, CAST(0 AS BIT) AS V3TrHazMat, CAST(0 AS BIT) AS V3TrSpill
FROM dbo.CRASH WHERE ID=-1";

			DataTable table = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
			// NewRow uses these defaults, so columns the sheet never reaches keep them. This
			// happens when the sheet has fewer columns than the table.
			table.Columns["TSC"].DefaultValue = 0;
			table.Columns["JALLETECRegion"].DefaultValue = 0;
			table.Columns["ProsperityRegion"].DefaultValue = string.Empty;
			table.Columns["ProsperityRegion"].DefaultValue = string.Empty;
			// The ID default of 0 is only a placeholder; the real IDs are numbered in SQL during
			// saving.
			table.Columns["ID"].DefaultValue = 0;
			table.Columns["RuralUrban"].DefaultValue = 0;
			table.Columns["V1AutoSys"].DefaultValue = 9;
			table.Columns["V1AutoSysLevel"].DefaultValue = 99;
			table.Columns["V1AutoSysEngaged"].DefaultValue = 99;
			table.Columns["V2AutoSys"].DefaultValue = 9;
			table.Columns["V2AutoSysLevel"].DefaultValue = 99;
			table.Columns["V2AutoSysEngaged"].DefaultValue = 99;
			table.Columns["V3AutoSys"].DefaultValue = 9;
			table.Columns["V3AutoSysLevel"].DefaultValue = 99;
			table.Columns["V3AutoSysEngaged"].DefaultValue = 99;
			table.Columns["V1TrGVWR"].DefaultValue = 9;
			table.Columns["V1TrConfig"].DefaultValue = 0;
			table.Columns["V1TrBody"].DefaultValue = 0;
			table.Columns["V1TrHazMat"].DefaultValue = false;
			table.Columns["V1TrSpill"].DefaultValue = false;
			table.Columns["V2TrGVWR"].DefaultValue = 9;
			table.Columns["V2TrConfig"].DefaultValue = 0;
			table.Columns["V2TrBody"].DefaultValue = 0;
			table.Columns["V2TrHazMat"].DefaultValue = false;
			table.Columns["V2TrSpill"].DefaultValue = false;
			table.Columns["V3TrGVWR"].DefaultValue = 9;
			table.Columns["V3TrConfig"].DefaultValue = 0;
			table.Columns["V3TrBody"].DefaultValue = 0;
			table.Columns["V3TrHazMat"].DefaultValue = false;
			table.Columns["V3TrSpill"].DefaultValue = false;

			return table;
		}

		protected override void InitializeSettings()
		{
		}

		public override bool IsModuleOpen()
		{
			// The plugin never reports itself as open, and both Show overloads do nothing.
			return false;
		}

		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
		}

		public override void Show()
		{
			Show(null);
		}

		public override void Show(object args)
		{
			return;
		}
	}

	#endregion MELSAREL BRIROTRA CRASH PLUGIN
}
