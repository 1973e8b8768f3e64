using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using C1.C1Excel;
using DALRINOR.Common.DB;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.ExceptionHandling;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.WinForms.Controls;
using DALRINOR.WinForms.Controls.GridView;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.DBEntities;
using VELVATEC.DBEntities.FW_Enums;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using RoadsoftLayerType = DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType;
using RoadsoftModuleType = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType;
using View = VELVATEC.Roadsoft.Core.View;

namespace DALRINOR.Roadsoft.Bridge.Brirotra
{
    public class BrirotraBridgePlugin : ModuleManagerBase
    {
        public override DALRINOR.Roadsoft.Shared.PCL.ILookupManager Lookups
        {
            // Returning null here lets ModuleManagerCollection.Lookups behave gracefully for this plugin.
            get { return null; }
        }

        public override string Name
        {
            get { return "Brirotra Bridge Importer"; }
        }

        public override IModuleSettings Settings
        {
            get { return null; }
        }

        private void ImportBridgeMenu_Click(object sender, EventArgs e)
        {
            try
            {
                //Step 1: Get the spreadsheet file name.
                var selectedfile = string.Empty;

                using (var dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Excel xlsx Files|*.xlsx";
                    dlg.Title = "Select Bridge Inventory Data File";

                    // show Open File dialog box 
                    if (dlg.ShowDialog(HostingForm) == DialogResult.Cancel)
                        return;

                    selectedfile = dlg.FileName;
                }

                ImportBridgeData(selectedfile);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        private void ImportBridgeInspectionsMenu_Click(object sender, EventArgs e)
        {
            try
            {
                //Step 1: Get the spreadsheet file name.
                var selectedfile = string.Empty;

                using (var dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Excel xlsx Files|*.xlsx";
                    dlg.Title = "Select Bridge Inspection Data File";

                    // show Open File dialog box 
                    if (dlg.ShowDialog(HostingForm) == DialogResult.Cancel)
                        return;

                    selectedfile = dlg.FileName;
                }

                ImportBridgInspectionData(selectedfile);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        public override void Close()
        {
        }

        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {
            var dictionary = new Dictionary<MenuType, List<ToolStripItem>>();

            // The importer menus are not offered for state code 26.
            if(ViewManager.CurrentFrameworkVersionInfo.StateCode != 26)
            {
                var importBridgeMenu = new ClonableToolStripMenuItem("Import Inventory Data...", Properties.Resources.database_table, ImportBridgeMenu_Click)
                {
                    Enabled = CoreUtils.GlobalUserInfo.IsPowerUser,
                };

                var importBridgeInspectionsMenu = new ClonableToolStripMenuItem("Import Inspection Data...", Properties.Resources.page_white_magnify, ImportBridgeInspectionsMenu_Click)
                {
                    Enabled = CoreUtils.GlobalUserInfo.IsPowerUser,
                };

                //1: Create a menu and submenus for Bridge data import.
                var parentmenu = new ClonableToolStripMenuItem("Import Non-Renteno Bridge data", null, new ToolStripItem[] { importBridgeMenu, importBridgeInspectionsMenu });
                var tools = new List<ToolStripItem> { parentmenu };

                dictionary.Add(MenuType.Tool, tools);
            }

            return dictionary;
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.None;
        }

        private void ImportBridgeData(string selectedfile)
        {
            //Step 2: Setup the data reader that will contain the spreadsheet data.
            var allGood = false;
            var table = ImportBridgeData_SetupDataTable();
            LongProcessStatusForm statusForm = null;

            //Step 3: Parse inventory data spreadsheet
            ThreadStart threadDelegate = delegate
            {
                try
                {
                    ImportBridgeData_ParseSpreadsheet(selectedfile, table, statusForm);
                    // The location table is built from the IsNew and IsAdjusted flags that parsing
                    // has just set. It must therefore be built after parsing and before locating
                    // or saving.
                    var tblBridgeLocation = ImportBridgeData_SetupLocationDataTable(table);

                    //Open the bridge layer with no filter to ensure it will be populated with ALL the database records on reroute
                    HostingForm.DoOnUIThread(delegate
                    {
                        using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                        {
                            var view = ViewManager.CurrentView;

                            // The bridge layer is loaded before locating and saving. This way,
                            // when it is rerouted, it is populated with every database record
                            // rather than a filtered subset.
                            if (!ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Bridge))
                                View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Bridge);
                        }
                    }, false);

                    ImportBridgeData_LocateBridges(tblBridgeLocation, statusForm);
                    ImportBridgeData_SaveToDatabase(table, tblBridgeLocation, statusForm);

                    //As of serve 3.0.0, we save bridges to the database as linear shapes so now we need to create those
                    //Note, for now, we all shapes again to keep everything in sync
                    ImportBridgeData_CreateShapes(statusForm);

                    //Rebuilding all database indexes can take a very long time. But it's necessary to keep things running somewhat efficiently.
                    CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, HostingForm);

                    HostingForm.DoOnUIThread(delegate
                    {
                        // The layer is either freshly loaded or taken from the view. If it was
                        // already loaded, its label field and label visibility are captured first
                        // so they can be restored after the user feature table is rebuilt.
                        BuiltinMapLayer layer;
                        using (new HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync))
                        {
                            var view = ViewManager.CurrentView;

                            // Save indexes & visrule
                            var fieldIndex = String.Empty;
                            var visible = false;

                            if (!ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Bridge))
                            {
                                layer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.Bridge);
                            }
                            else
                            {
                                layer = (BuiltinMapLayer)view.MapLayers[RoadsoftLayerType.Bridge];
                                fieldIndex = layer.VectorParameters.Labels.Field;
                                visible = layer.VectorParameters.Labels.Visible;
                            }

                            layer.Visible = true;
                            
                            //Set the bridge layer as the active layer
                            view.ActiveLayer = view.MapLayers[RoadsoftLayerType.Bridge];
                            layer.PopulateUserFeatureTable();

                            //Immediately update the visibility rules for in memory shapes
                            // -> Any new bridge we import should be assumed as an ADT of zero and not restricted by 
                            //    any visibility rule
                            layer.UpdateConditionalVisibilityData();

                            //Restore indexes & visrule
                            if (!fieldIndex.IsNullOrEmpty() && visible)
                            {
                                {
                                    ((MapLayer)layer).LabelManager.ApplyLabelFieldDataToLayer(fieldIndex);
                                    layer.VectorParameters.Labels.Visible = true;
                                }
                            }

                            layer.RSLegendManager.ReapplyLegendFieldsToLayer(layer.UserFeatureTableName);
                        }

                        //Refresh this layer in the viewer
                        ((MapLayer)layer).Update();

                        // Add filterbuilder if not present
                        if (((RSMapLayer)layer).FilterBuilder == null)
                        {
                            layer.FilterBuilder = FilterBuilder;
                            SetFilterBuilderMapLayer();
                        }

                        // Reapply filter if necessary
                        // No need to rebuild userfeaturetable, it has already been done with the latest update in import process
                        if (layer.FilterID > 0)
                        {
                            HostingForm.DoOnUIThread(() => layer.FilterBuilder.ApplyFilter(SynchronizationContext.Current), false);
                        }
                    }, false);

                    //Update DB to indicate that a bridge has been imported
                    DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE dbo.FW_VersionInfo SET BridgeModuleEnabled=1");

                    // This flag is set only when every step above completes without throwing. Any
                    // exception is shown inside the worker, and the success message is then
                    // suppressed.
                    allGood = true;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, HostingForm);
                }
            };

            statusForm = new LongProcessStatusForm(threadDelegate, "Importing Bridge Data");
            statusForm.Text = @"Importing Bridge Data";

            HostingForm.Cursor = Cursors.WaitCursor;
            // ShowDialog blocks until the worker delegate passed to the status form finishes.
            // Because of that, allGood is already final when it is read below.
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;

            if (allGood)
                MessageBox.Show(HostingForm, @"Bridge Data has been successfully loaded.", @"Import Bridge Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ImportBridgeData_CreateShapes(LongProcessStatusForm statusForm)
        {
            statusForm.SetStatus("Creating shapes...");
            statusForm.UpdateProgress(-1);

            var shapeCreator = new ShapeCreator();
            shapeCreator.ShapeCreatorStatusUpdated += delegate (object sender, ShapeCreatorEventArgs e)
            {
                // A PctDone of zero or less leaves the bar in the indeterminate (-1) state that
                // was set above.
                if(e.PctDone > 0)
                    statusForm.UpdateProgress(e.PctDone);
            };

            shapeCreator.CreateBridgeShapes();

            statusForm.UpdateProgress(-1);
            statusForm.SetStatusComplete("Creating shapes...");

        }

        private void ImportBridgeData_LocateBridges(DataTable table, LongProcessStatusForm statusForm)
        {
            statusForm.SetStatus("Locating Bridges...");
            statusForm.UpdateProgress(-1);
            
            //Step 4: Try to find the PRN and MP for each shape
            var locator = new GPSShapeLocator(ViewManager.Viewer.CS);
            locator.ProgressChanged += delegate(object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                statusForm.UpdateProgress(e.ProgressPercentage);
            };
            // The locator fills in PRNo, MP and FWSegID in place for each row of the location
            // table. Rows it cannot place keep a null or zero PRNo and are dropped later, during
            // the save.
            locator.LocatePoint(table, "Facility", false);

            statusForm.SetStatusComplete("Locating Bridges...");
        }

        private void ImportBridgeData_ParseSpreadsheet(string selectedfile, DataTable table, LongProcessStatusForm statusForm)
        {
            using (var book = new C1XLBook())
            {
                var msg = string.Format("Loading spreadsheet: {0}...", Path.GetFileName(selectedfile));
                statusForm.SetStatus(msg);
                book.Load(selectedfile);

                var sheet = book.Sheets[0];
                // The row count includes the header row. Progress is therefore r*100/rows, which
                // never quite reaches 100: with 201 rows the last update is 200*100/201 = 99.
                var rows = sheet.Rows.Count;
                // Cells are mapped to DataTable columns by position, so the spreadsheet column
                // order must match Bridge_Data's column order. Sheet columns beyond the table's
                // column count are ignored.
                var cols = Math.Min(sheet.Columns.Count, table.Columns.Count);

                statusForm.SetStatusComplete(msg);
                statusForm.SetStatus("Parsing spreadsheet rows...");

                //Cycle through the inventory spreadsheet rows -- ignoring the first row since that is the header row.
                for (var r = 1; r < rows; r++)
                {
                    DataRow dataRow = table.NewRow();

                    //Loop through all the fields in the spreadsheet
                    for (var c = 0; c < cols; c++)
                    {
                        try
                        {
                            var cell = sheet.GetCell(r, c);
                            var paddedInv = cell != null ? cell.Value : null;

                            // Boolean columns only accept the value 1 as true. Anything else,
                            // including "true", text, an empty cell or 2, is stored as 0.
                            if (table.Columns[c].DataType == typeof(bool))
                            {
                                byte tmp = 0;
                                byte.TryParse(paddedInv.ToSafeString(), out tmp);
                                if (tmp != 1)
                                    tmp = 0;
                                dataRow[c] = tmp;
                            }
                            else if (table.Columns[c].DataType == typeof(byte))
                            {
                                byte tmp = 0;
                                byte.TryParse(paddedInv.ToSafeString(), out tmp);
                                dataRow[c] = tmp;
                            }
                            else if (table.Columns[c].DataType == typeof(int) || table.Columns[c].DataType == typeof(short) || table.Columns[c].DataType == typeof(byte))
                            {
                                var tmp = 0;
                                int.TryParse(paddedInv.ToSafeString(), out tmp);
                                dataRow[c] = tmp;

                                //An empty first column marks an empty row, so the rest of the row is skipped.
                                if (c == 0 && tmp == 0)
                                    break;
                            }
                            else
                            {
                                System.Diagnostics.Trace.WriteLine(string.Format("{0} DataType: {1}", table.Columns[c].ColumnName, table.Columns[c].DataType), typeof(BrirotraBridgePlugin).Name);
                                // Any other column type receives the raw cell value, or null for a
                                // missing cell. The Trace line records which column took this
                                // path.
                                dataRow[c] = cell != null ? cell.Value : null;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new CoreException(string.Format("Exception parsing row:{0}, col:{1} [{2}]", r, c, table.Columns[c].ColumnName), ex);
                        }
                    }

                    //Only add the row to the list if there's an inventory number defined
                    //Note that there may be records that DO NOT have Lat/Lon assigned so
                    // we still need to read these into memory even though we can't do anything with them.
                    var stru = 0;
                    int.TryParse(dataRow["StructureNumber"].ToSafeString(), out stru);

                    // Only rows with a positive structure number are kept. Header-like, blank or
                    // non-numeric rows are dropped silently.
                    if (stru > 0)
                        table.Rows.Add(dataRow);

                    statusForm.UpdateProgress(r * 100 / rows);
                }
            }

            //Add the row state column to the datatable (for update detection)
            var isnew = new DataColumn("IsNew", typeof(Boolean));
            // These flags default to false. The comparison loop below sets them to true only for
            // new or moved bridges.
            isnew.DefaultValue = 0;
            table.Columns.Add(isnew);

            var isadjusted = new DataColumn("IsAdjusted", typeof(Boolean));
            isadjusted.DefaultValue = 0;
            table.Columns.Add(isadjusted);

            //Fetch all the current bridges in the database joins the imported data and update rowstate
            var dtCurrentBridges = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT StructureNumber, Latitude, Longitude FROM dbo.Bridge_Data");
           
            //For each existing record, we need to determine if the lat, lon or both have been updated
            foreach (var row in table.Rows.Cast<DataRow>())
            {
                // If the Bridge_Data table is empty, every parsed row is new. The per-row lookup
                // below is then skipped entirely.
                if (dtCurrentBridges.Rows.Count == 0)
                    row["IsNew"] = 1;
                else
                {
                    // Here a row is marked IsNew only when no stored bridge has its structure
                    // number. A row whose stored latitude or longitude differs as text is marked
                    // IsAdjusted. Both tests compare the ToString forms, so any change in
                    // formatting also counts as an adjustment.
                    int fwsegid = int.Parse(row["StructureNumber"].ToString());
                    string newLat = row["Latitude"].ToString();
                    string newLon = row["Longitude"].ToString();

                    // The stored bridges are looked up by structure number. A value that appears
                    // twice in the spreadsheet is matched independently each time. The duplicate
                    // then fails later, when the primary key is added to the temp table.
                    DataRow currentBridgeRow = dtCurrentBridges.Select(string.Format("StructureNumber={0}", fwsegid)).FirstOrDefault();
                    if (currentBridgeRow == null)
                    {
                        row["IsNew"] = 1;
                        continue;
                    }

                    string currentLat = currentBridgeRow["Latitude"].ToString();
                    string currentLon = currentBridgeRow["Longitude"].ToString();

                    if (currentLat != newLat || currentLon != newLon)
                        row["IsAdjusted"] = 1;
                }
            }

            statusForm.SetStatusComplete("Parsing spreadsheet rows...");
        }

        private void ImportBridgeData_SaveToDatabase(DataTable invTable, DataTable locationTable, LongProcessStatusForm statusForm)
        {
            if (invTable == null) 
                throw new ArgumentNullException("invTable");
            
            if (locationTable == null) 
                throw new ArgumentNullException("locationTable");

            statusForm.SetStatus("Saving data to database...");
            using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    // Create initial temp table
                    DAL.Inline.ExecuteNonQuery(transaction, "SELECT bd.*, CAST(0 AS BIT) AS IsNew, CAST(0 AS BIT) AS IsAdjusted INTO #Bridge_Data FROM dbo.Bridge_Data bd WHERE StructureNumber=-1");

                    // Bulk copy bridge table
                    var bulk = new SqlBulkCopy(transaction.Connection, SqlBulkCopyOptions.Default, transaction) { BatchSize = 500, DestinationTableName = "#Bridge_Data" };
                    bulk.WriteToServer(invTable);

                    // Enforce primary key on bridge table
                    DAL.Inline.ExecuteNonQuery(transaction, "ALTER TABLE #Bridge_Data ADD PRIMARY KEY (StructureNumber)");
                    
                    // Remove is added column
                    DAL.Inline.ExecuteNonQuery(transaction, "ALTER TABLE #Bridge_Data DROP COLUMN IsNew");

                    DAL.Inline.ExecuteNonQuery(transaction, "ALTER TABLE #Bridge_Data DROP COLUMN IsAdjusted");

                    // Create and fill location table
                    DAL.Inline.ExecuteNonQuery(transaction, "CREATE TABLE #Bridge_Location (StructureNumber int NOT NULL PRIMARY KEY, Facility varchar(max), Lat float, Lon float, PRNo int, MP decimal (7,3), FWSegID int)");
                    bulk = new SqlBulkCopy(transaction.Connection, SqlBulkCopyOptions.Default, transaction) { BatchSize = 500, DestinationTableName = "#Bridge_Location" };
                    // The location table's column order must match #Bridge_Location's definition,
                    // because the bulk copy maps columns by position.
                    bulk.WriteToServer(locationTable);

                    //Remove records where locator logic could not find a PRNO
                    DAL.Inline.ExecuteNonQuery(transaction, "DELETE FROM #Bridge_Location WHERE ISNULL(PRNo,0)=0");

                    // Delete out of date dependent records
                    string sql =
@"DELETE shp FROM RSUser.TTK_Bridge_FEA shp INNER JOIN dbo.Bridge b ON shp.ID=b.ID
	INNER JOIN #Bridge_Location nb ON b.STRU=nb.StructureNumber;
DELETE geo FROM RSUser.TTK_Bridge_GEO geo LEFT JOIN RSUser.TTK_Bridge_FEA fea ON geo.UID=fea.UID WHERE fea.UID IS NULL;";
                    // Shape features for every bridge being replaced are removed first. Any
                    // geometry left without a feature is then cleared, and the Bridge rows are
                    // deleted afterwards.
                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    // Delete legacy imports (we are replacing bridges at same location)
                    sql = "DELETE b FROM dbo.Bridge b INNER JOIN #Bridge_Location bl ON b.STRU=bl.StructureNumber";
                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    sql = "DELETE b FROM dbo.Bridge_Data b INNER JOIN #Bridge_Location bl ON b.StructureNumber=bl.StructureNumber";
                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    //Insert new records into the bridge table
                    sql =
@"INSERT INTO dbo.Bridge (PRNo, PTID, GS, MP, STRU, FWSegID)
SELECT PRNo, '', 0, MP, StructureNumber, FWSegID FROM #Bridge_Location";
                    // PTID is inserted as an empty string. That placeholder is what the following
                    // UPDATE selects to fill it in.
                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    //Update the PTID column for bridges where the UI calculation has determined that the point is above or below our specified detection threshold
                    //These records will have a PtID of '' and we need to manually calculate this field so it can be used in reporting tools
                    sql =
                        @"UPDATE dbo.Bridge SET PtID=  
   (SELECT TOP 1 i.PtID  
   FROM dbo.FW_Intersection i  
   WHERE i.PRNo=b.PRNo AND i.ptType IN (1,9)  
   ORDER BY Abs(b.MP-i.MP))  
FROM dbo.Bridge b WHERE b.PtID=''";
                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    // Insert new bridge data into database
                    sql =
@"INSERT INTO dbo.Bridge_Data 
SELECT b.* FROM #Bridge_Location l INNER JOIN #Bridge_Data b ON l.StructureNumber=b.StructureNumber";
                    // Only located structures are inserted, and this works because #Bridge_Data
                    // now has the same columns, in the same order, as Bridge_Data.
                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    //Over-write the facility, lat/lon and strucutre ID information
                    //Note, we "hold off" syncing the FWSegID since it needs to be update to match the Bridge.FWSegID field.
                    sql =
@"UPDATE b SET b.StructureID=t.StructureID,
   b.Latitude=t.Latitude,
   b.Longitude=t.Longitude,
   b.Facility=t.Facility,
   b.IntersectingFeature=t.IntersectingFeature,
   b.Location=t.Location,
   b.YearBuilt=t.YearBuilt,
   b.YearReconstructed=t.YearReconstructed,
   b.YearPainted=t.YearPainted,
   b.YearOverlay=t.YearOverlay,
   b.MaterialApproach=t.MaterialApproach,
   b.MaterialMain=t.MaterialMain,
   b.Design=t.Design,
   b.DesignApproach=t.DesignApproach,
   b.Owner=t.Owner,
   b.SteelType=t.SteelType,
   b.RailType=t.RailType,
   b.PostType=t.PostType,
   b.DeckType=t.DeckType,
   b.DeckWearingSurface=t.DeckWearingSurface,
   b.DeckMembrane=t.DeckMembrane,
   b.DeckProtection=t.DeckProtection,
   b.HistoricalSignificance=t.HistoricalSignificance,
   b.Skew=t.Skew,
   b.StructureFlared=t.StructureFlared,
   b.Spans=t.Spans,
   b.ApproachSpans=t.ApproachSpans,
   b.StructureLength=t.StructureLength,
   b.WidthCurbSWLeft=t.WidthCurbSWLeft,
   b.WidthCurbSWRight=t.WidthCurbSWRight,
   b.BridgeMedian=t.BridgeMedian,
   b.DeckWidth=t.DeckWidth,
   b.DeckArea=t.DeckArea,
   b.RoadWidth=t.RoadWidth,
   b.NavigationControl=t.NavigationControl,
   b.NavClearanceVertical=t.NavClearanceVertical,
   b.NavClearanceHorizontal=t.NavClearanceHorizontal,
   b.NavClearanceVerticalLiftBridge=t.NavClearanceVerticalLiftBridge,
   b.DesignLoad=t.DesignLoad,
   b.Posting=t.Posting,
   b.OperatingRatingFed=t.OperatingRatingFed,
   b.OperatingRatingFedMethod=t.OperatingRatingFedMethod,
   b.OperatingRatingState=t.OperatingRatingState,
   b.OperatingRatingStateMethod=t.OperatingRatingStateMethod,
   b.InventoryRating=t.InventoryRating,
   b.InventoryRatingMethod=t.InventoryRatingMethod,
   b.ServiceType=t.ServiceType,
   b.ServiceTypeUnder=t.ServiceTypeUnder,
   b.ADT=t.ADT,
   b.ADTYear=t.ADTYear,
   b.ApproachWidth=t.ApproachWidth,
   b.ApproachSurfType=t.ApproachSurfType,
   b.HorizontalClearanceRight=t.HorizontalClearanceRight,
   b.HorizontalClearanceLeft=t.HorizontalClearanceLeft,
   b.TruckPct=t.TruckPct,
   b.DetourLength=t.DetourLength
FROM dbo.Bridge_Data b INNER JOIN #Bridge_Data t ON b.StructureNumber=t.StructureNumber";

                    DAL.Inline.ExecuteNonQuery(transaction, sql);

                    // Nothing before this commit is persistent. An exception at any step disposes
                    // the transaction uncommitted and rolls back all of the deletes and inserts.
                    transaction.Commit();
                }

                conn.Close();
            }

            statusForm.SetStatusComplete("Saving data to database...");
        }

        private DataTable ImportBridgeData_SetupDataTable()
        {
            // StructureNumber=-1 is used to fetch Bridge_Data's column schema with no rows. The
            // parser depends on this column order.
            string query = "SELECT * FROM dbo.Bridge_Data WHERE StructureNumber=-1";
            return DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
        }

        private DataTable ImportBridgeData_SetupLocationDataTable(DataTable bridgeTable)
        {
            //Create data table to hold new points that need locating
            var locTable = new DataTable();
            locTable.Columns.Add("StructureNumber", typeof(int));
            locTable.Columns.Add("Facility", typeof(string));
            locTable.Columns.Add("Lat", typeof(double));
            locTable.Columns.Add("Lon", typeof(double));
            locTable.Columns.Add("PRNo", typeof(int));
            locTable.Columns.Add("MP", typeof(decimal));
            locTable.Columns.Add("FWSegID", typeof(int));

            foreach (var row in bridgeTable.Rows.Cast<DataRow>())
            {
                // Find rows that are new or updated for location
                bool isNew, isAdjusted;
                // The flags are stored as Boolean, so their string form is "True" or "False",
                // which bool.TryParse accepts.
                bool.TryParse(row["IsNew"].ToSafeString(), out isNew);
                bool.TryParse(row["IsAdjusted"].ToSafeString(), out isAdjusted);

                if (isNew || isAdjusted)
                {
                    var row2 = locTable.NewRow();

                    // Mapping between data row and location row
                    row2["StructureNumber"] = row["StructureNumber"];
                    row2["Facility"] = row["Facility"];
                    row2["Lat"] = row["Latitude"];
                    row2["Lon"] = row["Longitude"];

                    // PRNo and MP will be filled in during location stage

                    locTable.Rows.Add(row2);
                }
            }

            return locTable;
        }

        private void ImportBridgInspectionData(string selectedfile)
        {
            //Step 2: Setup the data reader that will contain the spreadsheet data.
            var allGood = false;
            var table = ImportBridgeInspectionData_SetupDataTable();
            LongProcessStatusForm statusForm = null;

            //Step 3: Parse inventory data spreadsheet
            ThreadStart threadDelegate = delegate
            {
                // Unlike the inventory import, this delegate has no catch. An exception therefore
                // propagates to however the status form runs it, and allGood stays false.
                ImportBridgeInspectionData_ParseSpreadsheet(selectedfile, table, statusForm);
                ImportBridgeInspectionData_SaveToDatabase(table, statusForm);
                allGood = true;
            };

            statusForm = new LongProcessStatusForm(threadDelegate, "Importing Bridge Inspection Data");

            HostingForm.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(HostingForm);
            HostingForm.Cursor = Cursors.Default;

            if (allGood)
                MessageBox.Show(HostingForm, @"Bridge Inspection Data has been successfully loaded.", @"Import Bridge Inspection Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void ImportBridgeInspectionData_SaveToDatabase(DataTable table, LongProcessStatusForm statusForm)
        {
            if (table == null) throw new ArgumentNullException("table");

            statusForm.SetStatus("Saving data to database...");
            using (var conn = new SqlConnection(CoreUtils.GlobalUserInfo.ConnectionInfo.ADONETConnectionString))
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    // Bulk copy bridge table into temp table
                    DAL.Inline.ExecuteNonQuery(transaction, "SELECT * INTO #Bridge_Inspections FROM dbo.Bridge_Inspections WHERE StructureNumber=-1");
                    // Columns are mapped by position onto an empty copy of Bridge_Inspections, so
                    // the parsed table must keep that table's column order.
                    var bulk = new SqlBulkCopy(transaction.Connection, SqlBulkCopyOptions.Default, transaction) { BatchSize = 500, DestinationTableName = "#Bridge_Inspections" };
                    bulk.WriteToServer(table);

                    // Enforce primary key on bridge table
                    DAL.Inline.ExecuteNonQuery(transaction, "ALTER TABLE #Bridge_Inspections ADD PRIMARY KEY (StructureNumber)");

                    //Bad data points in original data set -- values should only be one or two
                    DAL.Inline.ExecuteNonQuery(transaction, "UPDATE #Bridge_Inspections SET GuardrailRailingsRating=2 WHERE GuardrailRailingsRating>2");
                    DAL.Inline.ExecuteNonQuery(transaction, "UPDATE #Bridge_Inspections SET GuardrailTransitionsRating=2 WHERE GuardrailTransitionsRating>2");
                    DAL.Inline.ExecuteNonQuery(transaction, "UPDATE #Bridge_Inspections SET GuardrailApproachRating=2 WHERE GuardrailApproachRating>2");
                    DAL.Inline.ExecuteNonQuery(transaction, "UPDATE #Bridge_Inspections SET GuardrailEndRating=2 WHERE GuardrailEndRating>2");

                    //Remove inspection records that don't correspond to known bridges
                    string strSQL = "DELETE t " +
                        "FROM #Bridge_Inspections t LEFT JOIN dbo.Bridge_data b ON t.StructureNumber=b.StructureNumber " +
                        "WHERE b.StructureNumber IS NULL;";
                    DAL.Inline.ExecuteNonQuery(transaction, strSQL);

                    //Remove any existing inspections that need to be replaced
                    strSQL = "DELETE bi " +
                       "FROM dbo.Bridge_Inspections bi INNER JOIN #Bridge_Inspections t ON bi.StructureNumber=t.StructureNumber AND bi.InspectionDate=t.InspectionDate;";
                    DAL.Inline.ExecuteNonQuery(transaction, strSQL);

                    //Insert new items from the temp table into the real inspection data table
                    strSQL = "INSERT INTO dbo.Bridge_Inspections \r\n" +
                        "SELECT * FROM #Bridge_Inspections";
                    
                    DAL.Inline.ExecuteNonQuery(transaction, strSQL);
                    transaction.Commit();
                }

                conn.Close();
            }

            statusForm.SetStatusComplete("Saving data to database...");
        }

        private void ImportBridgeInspectionData_ParseSpreadsheet(string selectedfile, DataTable table, LongProcessStatusForm statusForm)
        {
            using (var book = new C1XLBook())
            {
                var msg = string.Format("Loading spreadsheet: {0}...", Path.GetFileName(selectedfile));
                statusForm.SetStatus(msg);
                book.Load(selectedfile);

                var sheet = book.Sheets[0];
                var rows = sheet.Rows.Count;
                // Here the loop is bounded by the table's column count rather than the sheet's.
                // Extra sheet columns are ignored, and a short sheet just leaves its missing cells
                // unset.
                var cols = table.Columns.Count;

                statusForm.SetStatusComplete(msg);
                statusForm.SetStatus("Parsing spreadsheet rows...");

                //Cycle through the inventory spreadsheet rows -- ignoring the first row since that is the header row.
                for (var r = 1; r < rows; r++)
                {
                    DataRow dataRow = table.NewRow();

                    //Loop through all the fields in the spreadsheet
                    for (var c = 0; c < cols; c++)
                    {
                        try
                        {
                            var cell = sheet.GetCell(r, c);

                            // A missing cell leaves the column at its default. A missing first
                            // cell therefore skips the empty-row break, and the row is then
                            // rejected by the structure number check.
                            if (cell == null) continue;

                            var paddedInv = cell.Value;

                            if (table.Columns[c].DataType == typeof(bool))
                            {
                                byte tmp = 0;
                                byte.TryParse(paddedInv.ToSafeString(), out tmp);
                                if (tmp != 1)
                                    tmp = 0;
                                dataRow[c] = tmp;
                            }
                            else if (table.Columns[c].DataType == typeof(byte))
                            {
                                byte tmp = 0;
                                byte.TryParse(paddedInv.ToSafeString(), out tmp);
                                dataRow[c] = tmp;
                            }
                            else if (table.Columns[c].DataType == typeof(int) || table.Columns[c].DataType == typeof(short))
                            {
                                var tmp = 0;
                                int.TryParse(paddedInv.ToSafeString(), out tmp);
                                dataRow[c] = tmp;

                                //An empty first column marks an empty row, so the rest of the row is skipped.
                                if (c == 0 && tmp == 0)
                                    break;
                            }
                            else
                            {
                                dataRow[c] = cell.Value;
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new CoreException(string.Format("Exception parsing row:{0}, col:{1} [{2}]", r, c, table.Columns[c].ColumnName), ex);
                        }
                    }

                    //Only add the row to the list if there's an inventory number defined
                    //Note that there may be records that DO NOT have Lat/Lon assigned so
                    // we need to read these into memory even though we can't do anything with them.
                    var stru = 0;
                    int.TryParse(dataRow["StructureNumber"].ToSafeString(), out stru);

                    if (stru > 0)
                        table.Rows.Add(dataRow);

                    statusForm.UpdateProgress(r * 100 / rows);
                }
            }

            statusForm.SetStatusComplete("Parsing spreadsheet rows...");
        }

        private DataTable ImportBridgeInspectionData_SetupDataTable()
        {
            string query = "SELECT * FROM dbo.Bridge_Inspections WHERE StructureNumber=-1";

            return DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
        }

        protected override void InitializeSettings()
        {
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

        public override void Show(object args)
        {
        }
    }
}
