/*
 * Runs the MIRE export dialog. On Export it first applies local segment or intersection data
 * through MIREUtils and checks that the chosen year has rows. It then builds temporary map layers
 * in the database, writes them to a file geodatabase, zips that into the chosen folder, and
 * uploads the zip with submitter details. Each long step runs as a ThreadStart delegate inside a
 * modal status or runner form, and results come back through captured locals such as allGood and
 * success. ExportMIREInts builds up to two layers with SELECT INTO, while ExportMIRESegs rebuilds
 * one arc layer per attribute by unioning road segment arcs. The GDB layer name is the shared key
 * between the layer list, both switch dispatchers, the field lists and the procedure result
 * columns.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared;
using DALRINOR.Tatuk11;
using DALRINOR.WinForms.Controls;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using Path = System.IO.Path;
#endregion

namespace VELVATEC.Roadsoft.TalvaDor
{
    public partial class MIREExportToFileGeodatabaseForm : RSLDCBaseForm
    {
        /// <summary>
        /// Supplies the jurisdiction name and framework map version that go into file names and
        /// into the FWVer values.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Holds LastOutputPath for the folder chooser and is also handed to the cloud submitter
        /// dialog.
        /// </summary>
        private SubmissionFormSettings _Settings;

        #region Methods (22)

        #region Public Methods (1)

        /// <summary>
        /// InitializeComponent must run first because every later line touches controls it creates.
        /// </summary>
        internal MIREExportToFileGeodatabaseForm(ViewManager viewManager, TalvaDorModuleSettings settings)
        {
            this.InitializeComponent();
            _ExportButton.Image = Properties.Resources.Export;
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            // The year choices are the current year and the one before. SelectedItem is later read
            // back as an int, so the list must stay a List<int>.
            _YearComboBox.DataSource = new List<int> { DateTime.Now.Year, DateTime.Now.Year - 1 };
            _ViewManager = viewManager;
            // Only the MIRE local sub-settings are kept. They are assigned before the path is
            // restored, so the PathChanged handler wired by InitializeComponent has an object to
            // write to.
            _Settings = settings.MIRELocalFormSettings;
            // Restores the last folder used, so a returning user can click Export without
            // browsing.
            _FolderBrowser.Path = _Settings.LastOutputPath;
        }

        #endregion Public Methods

        #region Private Methods (21)

        /// <summary>
        /// Runs the pipeline in a fixed order: apply local data, confirm rows exist for the year,
        /// confirm folder access, build and zip the geodatabase, collect submitter details, then
        /// upload. Each step returns early on failure or cancel, so later steps never run after a
        /// bad result.
        /// </summary>
        private void _ExportButton_Click ( object sender, EventArgs e )
        {
            // Any exception that escapes the steps, such as one from the count query or the folder
            // check, is shown here, and the form stays open.
            try
            {
                //validate
                if ( _FolderBrowser.Path.IsNullOrEmpty() )
                {
                    // An empty path opens the folder picker once. If the path is still empty
                    // afterwards, the click ends without a message.
                    _FolderBrowser.Browse();
                    if ( _FolderBrowser.Path.IsNullOrEmpty() ) return;
                }

                string sql = string.Empty;
                // ToValueOrDefault turns the selected boxed int back into the year that feeds
                // every @year parameter below.
                int year = _YearComboBox.SelectedItem.ToValueOrDefault<int>();
                // The road/intersection choice is copied into a local, so the delegates read a
                // fixed value and never touch a control.
                bool roadData = _RoadRadioButton.Checked;
                // Declared before the delegate and assigned after it. The anonymous method
                // captures the variable rather than its value, so when it runs it sees the form
                // hosting it.
                LongProcessStatusForm statusForm = null;
                // The delegate sets this captured flag on success. ShowDialog cannot return the
                // delegate's result, so the flag carries it back.
                bool allGood = false;

                //Local to JALLETEC
                System.Threading.ThreadStart applyLocalDataDelegate = delegate ()
                {
                    // An exception is displayed from inside the delegate and leaves allGood false,
                    // which ends the click once the dialog closes.
                    try
                    {
                        if ( roadData )
                        {
                            MIREUtils.ApplyLocalSegmentDataToJALLETEC(statusForm);
                        }
                        else
                        {
                            MIREUtils.ApplyLocalIntersectionDataToJALLETEC(statusForm);
                        }
                        // Set last, so it is true only when the apply call returned without
                        // throwing.
                        allGood = true;
                    }
                    catch ( Exception ex )
                    {
                        CommonUtils.DisplayException(ex, this);
                    }
                };
                // The same status form is passed into the apply call through the captured
                // variable, so that call can report progress on this dialog.
                statusForm = new LongProcessStatusForm(applyLocalDataDelegate, "Updating JALLETEC data from local data...");
                this.Cursor = Cursors.WaitCursor;
                // ShowDialog is modal, so execution waits here until the status form closes, and
                // only then is allGood read.
                statusForm.ShowDialog(this);
                this.Cursor = Cursors.Default;
                // Stops before any export if applying local data failed; the error has already
                // been shown by the delegate.
                if ( allGood == false ) { return; }

                // The count query uses the view that matches the chosen data kind and filters on
                // the year of DateLastUpdated.
                if ( roadData )
                {
                    sql = "SELECT COUNT(*) FROM dbo.SHAPEFILE_MIRESegs_VIEW WHERE YEAR(DateLastUpdated)=@year";
                }
                else
                {
                    sql = "SELECT COUNT(*) FROM dbo.SHAPEFILE_MIREInts_VIEW WHERE YEAR(DateLastUpdated)=@year";
                }
                // A count of zero, or a result that cannot become an int, ends the click with an
                // error box before any files or layers are made.
                if ( DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@year", year).ToValueOrDefault<int>() == 0 )
                {
                    MessageBox.Show(this, "There is no data to export.", "No Records Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // This check runs before any temp files or layers are created, so a blocked folder
                // costs no export work.
                if ( HasWriteAccessToFolder(_FolderBrowser.Path) == false )
                {
                    MessageBox.Show(this, "Unable to write to selected folder. You do not have write access.", "Cannot Export to Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Receives the zip path from the chosen export. Both exports return an empty
                // string on any failure.
                string exportedZipFile = string.Empty;
                if ( roadData )
                {
                    exportedZipFile = ExportMIRESegs(year);
                }
                else
                {
                    exportedZipFile = ExportMIREInts(year);
                }

                //if exportedZipFile is null/empty, something went wrong
                if ( exportedZipFile.IsNullOrEmpty() ) { return; }

                //Submit to the cloud
                MIREUtils.SubmitterInfo submitterInfo = null;
                // The submitter dialog gets the same settings object and is disposed by the using
                // block. Any result other than OK ends the click, and the zip already written
                // stays in the output folder.
                using ( CloudSubmitterInfoForm frmSubInfo = new CloudSubmitterInfoForm(_Settings, false) )
                {
                    if ( frmSubInfo.ShowDialog(this) != DialogResult.OK ) { return; }
                    // Read inside the using block, before the dialog is disposed.
                    submitterInfo = frmSubInfo.SubmitterInfo;
                }

                // Reset so the flag now reports only the upload result, not the earlier apply
                // step.
                allGood = false;
                // Follows the same pattern as the apply step: any exception is shown, and allGood
                // stays false.
                ThreadStart applyDelegate = delegate ()
                {
                    try
                    {
                        MIREUtils.UploadToCloud(exportedZipFile, submitterInfo);
                        allGood = true;
                    }
                    catch ( Exception ex )
                    {
                        CommonUtils.DisplayException(ex, this);
                    }
                };
                // This runner form, unlike the status form above, is disposed after its dialog
                // closes.
                using ( LongProcessRunnerForm runner = new LongProcessRunnerForm(applyDelegate, "Uploading to cloud...") )
                {
                    this.Cursor = Cursors.WaitCursor;
                    runner.ShowDialog(this);
                    this.Cursor = Cursors.Default;
                }
                // There is no failure message here because the delegate has already displayed the
                // exception.
                if ( allGood )
                {
                    MessageBox.Show(this, "MIRE Data successfully submitted to the cloud.", "Submission Successful",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Keeps LastOutputPath in step with the chooser on every change, so a form built later
        /// from the same settings opens at the latest folder.
        /// </summary>
        private void _FolderBrowser_PathChanged ( object sender, EventArgs e )
        {
            _Settings.LastOutputPath = _FolderBrowser.Path;
        }
        /// <summary>
        /// Builds up to two intersection layers, Geometry and TrafficControl, for the year. It
        /// exports them to a temporary file geodatabase, zips that into the chosen folder, and
        /// returns the zip path, or an empty string on any failure.
        /// </summary>
        private string ExportMIREInts ( int year )
        {
            // Spaces are removed, "(" becomes "-" and ")" is dropped. For example, jurisdiction
            // "Alpha Beta (East)" with map version 12 gives "AlphaBeta-East-<year>-FW12-MIREInts".
            string userFriendlyName = string.Format("{0}-{1}-FW{2}-MIREInts", _ViewManager.CurrentFrameworkJurisdictionName.Replace(" ", string.Empty).Replace("(", "-").Replace(")", string.Empty), year, _ViewManager.CurrentFrameworkMapVersion);
            // GetTempFileName creates a uniquely named temp file, and the .gdb suffix gives a
            // sibling path for the geodatabase, for example tmp1A2B.tmp becoming tmp1A2B.tmp.gdb.
            string filePath = Path.GetTempFileName() + ".gdb";
            // Clears any directory already at that path. On failure the user has already been told
            // why, so the caller only gets an empty string.
            if ( TryDeleteFileGeodatabase(filePath) == false ) return string.Empty;
            // The zip goes straight into the chosen folder under the readable name. Exports for
            // the same jurisdiction, year and map version therefore target the same file name.
            string zipFileName = Path.Combine(_FolderBrowser.Path, userFriendlyName + ".zip");
            // tempRoot is a fixed folder under the user's temp path, shared by both export
            // methods, and it is wiped before each zip.
            string tempRoot = Path.Combine(Path.GetTempPath(), "RSExport", "Copy");
            // The geodatabase is copied under tempRoot with the readable name, so the archive's
            // top folder carries that name rather than the random temp name.
            string tempGdbName = Path.Combine(tempRoot, userFriendlyName + ".gdb");

            // The status text is captured by the delegate and reused when each step is marked
            // complete.
            string status = "Pulling Intersections...";
            // Stays false unless the delegate runs to its last line.
            bool success = false;
            LongProcessStatusForm statusForm = null;
            System.Threading.ThreadStart startDelegate = delegate ()
            {

                // Only layers that actually receive rows are added, so the exporter is given only
                // built layers.
                List<FileGeodatabaseBuildInfo> layerList = new List<FileGeodatabaseBuildInfo>();
                // Concatenating with an empty string turns the map version into text for the
                // @fwVer parameter, which the SQL converts to varchar(50).
                string frameworkVersion = string.Empty + _ViewManager.CurrentFrameworkMapVersion;


                #region build geometry layer
                // The layer name drives both working table names, RSUser.<name>_FEA and
                // RSUser.<name>_GEO, and the NAME registered in ttkGISLayerSQL.
                string tatukLayerName = "TTK_MIREIntsGeometry";
                string feaName = "RSUser." + tatukLayerName + "_FEA";
                string geoName = "RSUser." + tatukLayerName + "_GEO";

                // Removes any earlier layer of this name first. SELECT INTO below creates its
                // tables and fails if a table of that name already exists.
                SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerName);

                //1) Copy FEA and GEO to temp tables (select into)
                string sql = "SELECT count(*) FROM dbo.SHAPEFILE_MIREInts_VIEW WHERE YEAR(DateLastUpdated)=@year AND MDOTMIREGeometry>0";
                // The layer is built only when at least one intersection for the year has a
                // positive MDOTMIREGeometry value. Otherwise it stays out of layerList and out of
                // the export.
                if ( DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120, "@year", year).ToValueOrDefault<int>() > 0 )
                {
                    // Copies each matching intersection's feature UID, junction id, geometry code
                    // and framework version, using the same year and positive-value filter as the
                    // count.
                    sql = "SELECT fea.UID, v.PtID AS MIREJunctionID, v.MDOTMIREGeometry AS IntersectionGeometry, CONVERT(varchar(50), @fwVer) AS FWVer\r\n" +
                        "INTO " + feaName + " \r\n" +
                        "FROM RSUser.TTK_Intersection_FEA fea INNER JOIN dbo.SHAPEFILE_MIREInts_VIEW v ON fea.ID=v.ID\r\n" +
                        "WHERE YEAR(v.DateLastUpdated)=@year AND v.MDOTMIREGeometry>0";
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, "@year", year, "@fwVer", frameworkVersion);

                    // Copies only the geometry rows whose UID reached the new feature table, so
                    // both tables describe the same set of features.
                    sql = "SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, geo.SHAPETYPE, geo.GEOMETRY\r\n" +
                        "INTO " + geoName + " \r\n" +
                        "FROM RSUser.TTK_Intersection_GEO geo INNER JOIN " + feaName + " fea ON geo.UID=fea.UID";
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, null);

                    //2) Insert RSUser.ttkGISLayerSQL
                    //Which needs XMin, XMax, YMin, YMax from geo table
                    sql = "DECLARE @xmin float, @xmax float, @ymin float, @ymax float\r\n" +
                        "SELECT @xmin = MIN(XMIN) FROM " + geoName + "\r\n" +
                        "SELECT @xmax = MAX(XMAX) FROM " + geoName + "\r\n" +
                        "SELECT @ymin = MIN(YMIN) FROM " + geoName + "\r\n" +
                        "SELECT @ymax = MAX(YMAX) FROM " + geoName + "\r\n\r\n" +
                        "INSERT INTO RSUser.ttkGISLayerSQL (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME)\r\n" +
                        "SELECT @xmin, @xmax, @ymin, @ymax, 2, '" + tatukLayerName + "' newname";
                    // Registers the layer. The four extents are the minimum and maximum bounds
                    // over all copied geometry rows, with the literal shape type 2 and the layer
                    // name as NAME.
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, null);

                    #region adding the above to the layerList is all we need to do to get this layer exported
                    // GDBLayerName names the layer inside the geodatabase, and TatukSqlLayerName
                    // points the exporter at the SQL tables just built.
                    layerList.Add(new FileGeodatabaseBuildInfo()
                    {
                        GDBLayerName = "Geometry",
                        TatukSqlLayerName = tatukLayerName
                    });
                    #endregion
                }
                #endregion
                #region build traffic control layer
                // Traffic control repeats the geometry steps with the MDOTMIRETrafficControl
                // column. All three name variables are reassigned, so every table name below
                // refers to this layer.
                tatukLayerName = "TTK_MIREIntsTrafficControl";
                feaName = "RSUser." + tatukLayerName + "_FEA";
                geoName = "RSUser." + tatukLayerName + "_GEO";

                SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerName);

                //1) Copy FEA and GEO to temp tables (select into)
                sql = "SELECT count(*) FROM dbo.SHAPEFILE_MIREInts_VIEW WHERE YEAR(DateLastUpdated)=@year AND MDOTMIRETrafficControl>0";
                // The layer is skipped when no row for the year has a positive traffic control
                // value. If both counts are zero, layerList reaches the export call empty.
                if ( DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 120, "@year", year).ToValueOrDefault<int>() > 0 )
                {
                    sql = "SELECT fea.UID, v.PtID AS MIREJunctionID, v.MDOTMIRETrafficControl AS TrafficControl, CONVERT(varchar(50), @fwVer) AS FWVer\r\n" +
                        "INTO " + feaName + " \r\n" +
                        "FROM RSUser.TTK_Intersection_FEA fea INNER JOIN dbo.SHAPEFILE_MIREInts_VIEW v ON fea.ID=v.ID\r\n" +
                        "WHERE YEAR(v.DateLastUpdated)=@year AND v.MDOTMIRETrafficControl>0";
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, "@year", year, "@fwVer", frameworkVersion);

                    sql = "SELECT geo.UID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, geo.SHAPETYPE, geo.GEOMETRY\r\n" +
                        "INTO " + geoName + " \r\n" +
                        "FROM RSUser.TTK_Intersection_GEO geo INNER JOIN " + feaName + " fea ON geo.UID=fea.UID";
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, null);

                    //2) Insert RSUser.ttkGISLayerSQL
                    //Which needs XMin, XMax, YMin, YMax from geo table
                    sql = "DECLARE @xmin float, @xmax float, @ymin float, @ymax float\r\n" +
                        "SELECT @xmin = MIN(XMIN) FROM " + geoName + "\r\n" +
                        "SELECT @xmax = MAX(XMAX) FROM " + geoName + "\r\n" +
                        "SELECT @ymin = MIN(YMIN) FROM " + geoName + "\r\n" +
                        "SELECT @ymax = MAX(YMAX) FROM " + geoName + "\r\n\r\n" +
                        "INSERT INTO RSUser.ttkGISLayerSQL (XMIN, XMAX, YMIN, YMAX, SHAPETYPE, NAME)\r\n" +
                        "SELECT @xmin, @xmax, @ymin, @ymax, 2, '" + tatukLayerName + "' newname";
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, null);

                    #region adding the above to the layerList is all we need to do to get this layer exported
                    layerList.Add(new FileGeodatabaseBuildInfo()
                    {
                        GDBLayerName = "TrafficControl",
                        TatukSqlLayerName = tatukLayerName
                    });
                    #endregion
                }
                #endregion
                // Marks the pulling step complete under the same text it started with.
                statusForm.SetStatusComplete(status);


                status = "Exporting to File Geodatabase...";
                statusForm.SetStatus(status);
                //Copy all layers consecutively in a single export operation
                DALRINOR.Tatuk11.Utils.ExportSqlLayersToFileGeodatabase(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    layerList,
                    filePath
                    );

                //Clean up after ourselves
                foreach ( var layer in layerList )
                {
                    // Drops from the database only the layers that were built; the geodatabase
                    // already holds copies of them.
                    SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layer.TatukSqlLayerName);
                }

                statusForm.SetStatusComplete(status);

                //Zip File Geodatabase
                status = "Zipping File Geodatabase...";
                statusForm.SetStatus(status);
                // Wiping and recreating tempRoot keeps files from an earlier export out of the new
                // archive.
                if ( Directory.Exists(tempRoot) ) { Directory.Delete(tempRoot, true); }
                Directory.CreateDirectory(tempRoot);
                Directory.CreateDirectory(tempGdbName);
                // Copies the whole geodatabase tree into the named folder under tempRoot.
                // File.Copy throws on an existing file, and the freshly created folder rules that
                // out.
                CloneDirectory(filePath, tempGdbName);
                FastZip z = new FastZip();
                // Zips tempRoot recursively into the output path, so the archive holds the named
                // .gdb folder and its contents.
                z.CreateZip(zipFileName, tempRoot, true, string.Empty);
                // Set only after the zip is written, so an exception at any earlier step leaves it
                // false.
                success = true;
            };
            // The initial status text becomes the dialog's first message, and ShowDialog below
            // blocks until the dialog closes.
            statusForm = new LongProcessStatusForm(startDelegate, status);
            this.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(this);

            //clean up
            try { SharedUtils.EmptyFolder(filePath); } catch ( Exception ) { }
            // Both temp locations are emptied whether or not the export worked. Errors here are
            // ignored, so cleanup cannot change the result.
            try { SharedUtils.EmptyFolder(tempRoot); } catch ( Exception ) { }

            this.Cursor = Cursors.Default;

            //final output to user
            if ( success )
            {
                // On success the user sees one confirmation before the caller moves on to the
                // upload.
                MessageBox.Show(this, "Data exported to " + zipFileName + " and will now be uploaded to the cloud.",
                    "Export Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return zipFileName;
            }
            // The empty string tells the click handler to stop without uploading.
            return String.Empty;
        }

        /// <summary>
        /// Builds one arc layer per MIRE segment attribute for the year, where each shape is the
        /// union of the road segment arcs inside one MIRE record's milepost range. It then exports,
        /// zips and cleans up the same way as the intersection export.
        /// </summary>
        private string ExportMIRESegs ( int year )
        {
            //userFriendlyName is used for temp,  and output files as well as the GDO. It helps the end user samiliar data from data which is about the same time
            string userFriendlyName = string.Format("{0}-{1}-FW{2}-MIRESegs", _ViewManager.CurrentFrameworkJurisdictionName.Replace(" ", string.Empty).Replace("(", "-").Replace(")", string.Empty), year, _ViewManager.CurrentFrameworkMapVersion);
            // Uses the same temp path scheme as the intersection export: the geodatabase path sits
            // beside a fresh temp file.
            string filePath = Path.GetTempFileName() + ".gdb";;
            if ( TryDeleteFileGeodatabase(filePath) == false ) return String.Empty;
            string zipFileName = Path.Combine(_FolderBrowser.Path, userFriendlyName + ".zip");
            string tempRoot = Path.Combine(Path.GetTempPath(), "RSExport", "Copy");
            string tempGdbName = Path.Combine(tempRoot, userFriendlyName + ".gdb");

            //get main TTK layer
            SqlMapLayer roadMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, "TTK_RptSeg");
            // The map layer is cast to a vector layer so GetShape can fetch each segment's arc by
            // UID; the cast throws if the layer is of another kind.
            DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)roadMapLayer;

            //EDIT this to add more layers
            string tatukLayerNamePrefix = "TTK_MIRESegs"; //all layers need the same prefix
            // The GDB name is also the key in ExportMIRESegs_GetData and
            // ExportMIRESegs_GetFieldList and the name of the value column. A new entry therefore
            // needs a case in both switches and a matching procedure column.
            List<FileGeodatabaseBuildInfo> layers = new List<FileGeodatabaseBuildInfo>()
            {                
                //general design for adding a new layer
                #region
                new FileGeodatabaseBuildInfo()
                {
                    GDBLayerName = "TravelDirection",
                    TatukSqlLayerName = tatukLayerNamePrefix + "TravelDirection"
                },
                #endregion

                #region
                new FileGeodatabaseBuildInfo()
                {
                    GDBLayerName = "AccessControl",
                    TatukSqlLayerName = tatukLayerNamePrefix + "AccessControl"
                },
                #endregion
                #region
                new FileGeodatabaseBuildInfo()
                {
                    GDBLayerName = "MIRESurfaceType",
                    TatukSqlLayerName = tatukLayerNamePrefix + "MIRESurfaceType"
                },
                #endregion
                #region
                new FileGeodatabaseBuildInfo()
                {
                    GDBLayerName = "MIREThroughLanes",
                    TatukSqlLayerName = tatukLayerNamePrefix + "MIREThroughLanes"
                },
                #endregion
                #region
                new FileGeodatabaseBuildInfo()
                {
                    GDBLayerName = "MedianType",
                    TatukSqlLayerName = tatukLayerNamePrefix + "MedianType"
                },
                #endregion
                #region
                new FileGeodatabaseBuildInfo()
                {
                    GDBLayerName = "FacilityType",
                    TatukSqlLayerName = tatukLayerNamePrefix + "FacilityType"
                },
                #endregion                
            };

            // Empty layers are collected here and removed after the loop, because removing from
            // layers inside its own foreach would throw InvalidOperationException.
            List<FileGeodatabaseBuildInfo> layersToRemove = new List<FileGeodatabaseBuildInfo>();

            //do it!
            string status = "Pulling Segments...";
            bool success = false;
            LongProcessStatusForm statusForm = null;
            System.Threading.ThreadStart startDelegate = delegate ()
            {
                #region pull the data from the database for later use as needed
                // Loads every report segment's feature UID with its PR number and mileposts,
                // ordered by PR and Bmp. This one table serves as the lookup for all six layers.
                string sql = "SELECT shp.UID, s.PRNo, s.Bmp, s.Emp\r\n" +
                "FROM RSUser.TTK_RptSeg_FEA shp INNER JOIN dbo.ROAD_Segment s ON shp.ID=s.ID\r\n" +
                "ORDER BY s.PRNo, s.Bmp";
                System.Data.DataTable dataTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 300, null);
                #endregion

                //build each layer one by one
                foreach ( FileGeodatabaseBuildInfo layer in layers )
                {
                    // Shows which attribute layer is being built beneath the main status.
                    statusForm.SetSubStatus("...for " + layer.GDBLayerName);

                    //first delete so we build a new layer name with no other residual attributes (messy old data)
                    SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layer.TatukSqlLayerName);

                    //get proper layer
                    System.Data.DataTable mireLayer = ExportMIRESegs_GetData(year, layer.GDBLayerName);

                    //get counters for status updates
                    int oldPR = 0;
                    // count and total drive the progress bar for this layer only and start again
                    // for each layer.
                    int count = 0;
                    int total = mireLayer.Rows.Count;

                    // A layer whose procedure returns no rows is never created, only queued for
                    // removal from the export list.
                    if ( total > 0 )
                    {
                        //make new layer only if there is data in it
                        List<DRAROVEL_FieldInfo> fieldList = ExportMIRESegs_GetFieldList(layer.GDBLayerName);
                        // Creates an arc layer with the five fields from the field list, passing a
                        // zero extent at creation.
                        DRAROVEL_LayerVector targetLayer = (DRAROVEL_LayerVector)SqlMapLayer.CreateDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layer.TatukSqlLayerName, DRAROVEL_ShapeType.Arc, new Extent(0, 0, 0, 0), fieldList);

                        // Each row is one MIRE record. The procedure's result must provide PRNo,
                        // Bmp, Emp, Bmp7, Emp7 and a column named after the layer.
                        foreach ( System.Data.DataRow mireUID in mireLayer.Rows )
                        {
                            // oldPR follows the PR of the current row and is used only in the
                            // union failure message.
                            int pr = mireUID["PRNo"].ToValueOrDefault<int>();
                            if ( oldPR != pr )
                            {
                                oldPR = pr;
                            }
                            // Bmp and Emp select the matching road segments, while Bmp7 and Emp7
                            // are the values written to the output fields.
                            decimal bmpMIRE = decimal.Parse(mireUID["Bmp"].ToString());
                            decimal empMIRE = decimal.Parse(mireUID["Emp"].ToString());
                            decimal bmp = decimal.Parse(mireUID["Bmp7"].ToString());
                            decimal emp = decimal.Parse(mireUID["Emp7"].ToString());

                            //get UID's
                            List<int> uids = dataTable.Select(
                                String.Format("PRNo={0} AND Bmp>={1} AND Emp<={2}", pr, bmpMIRE, empMIRE)
                                ).AsEnumerable().Select(r => int.Parse(r["UID"].ToString())).ToList();

                            DRAROVEL_ShapeArc shape = null;
                            // The first matching segment's arc seeds the output shape. For PR 100
                            // with range 1.0 to 2.5, segments 1.0–1.6 and 1.6–2.5 pass the filter;
                            // a segment 2.4–3.0 fails because its Emp exceeds 2.5.
                            shape = (DRAROVEL_ShapeArc)roadLayer.GetShape(uids[0]).MakeEditable();

                            //override what is in shape with our item to export (we just split the shape up, now we want to make it the combination of shapes again, but only for the reportable channelization view)
                            if ( uids.Count > 1 )
                            {
                                // Each further matching arc is unioned into the running shape;
                                // with three matches the loop runs for j = 1 and j = 2.
                                try
                                {
                                    for ( int j = 1; j < uids.Count; j++ )
                                    {
                                        shape = (DRAROVEL_ShapeArc)shape.Union(roadLayer.GetShape(uids[j]).MakeEditable(), false);
                                    }
                                }
                                catch ( Exception ex )
                                {
                                    // A union failure is rethrown with the PR number in its
                                    // message. It is not caught inside the delegate, so it ends
                                    // the whole export.
                                    throw new VELVATECTatukException("Exception Unioning arcs for PR: " + oldPR.ToString(), ex);
                                }
                            }
                            //save off to the layer
                            DRAROVEL_Shape s = targetLayer.AddShape(shape.CreateCopy());
                            // Fields are set by name and must match the field list: PR, BMP, EMP,
                            // the layer's own value column and FWVer.
                            s.SetField("PR", pr);
                            s.SetField("BMP", bmp);
                            s.SetField("EMP", emp);
                            // The attribute value is parsed as an int to fit the width-9,
                            // zero-decimal number field defined for it.
                            s.SetField(layer.GDBLayerName, int.Parse(mireUID[layer.GDBLayerName].ToString()));
                            s.SetField("FWVer", _ViewManager.CurrentFrameworkMapVersion);

                            //show updated status
                            count++;
                            // Integer percent of rows done. For row 3 of 8 this gives 300 / 8 =
                            // 37, and the last row always gives 100.
                            int percent = (count * 100) / total;
                            statusForm.UpdateProgress(percent);
                        }
                        // Saves all shapes added to the target layer once per layer, after every
                        // row has been added.
                        targetLayer.SaveAll();
                    }
                    else
                    {
                        //the data is empty. Don't make the bloated data in the file geodatabase
                        layersToRemove.Add(layer);
                    }
                }
                // Marks pulling complete only after every layer has been built or queued for
                // removal.
                statusForm.SetStatusComplete(status);

                //export to gdb
                status = "Exporting to File Geodatabase...";
                statusForm.SetStatus(status);
                //Copy all layers consecutively in a single export operation
                foreach ( FileGeodatabaseBuildInfo layerToRemove in layersToRemove )
                {
                    //empty layers are not written to the file geodatabase
                    layers.Remove(layerToRemove);
                }
                // Every layer that received rows goes to the temp geodatabase path in one export
                // call.
                DALRINOR.Tatuk11.Utils.ExportSqlLayersToFileGeodatabase(
                    CoreUtils.GlobalUserInfo.ConnectionInfo,
                    layers,
                    filePath
                    );

                //Clean up after ourselves
                foreach ( var layer in layers )
                {
                    // Drops the exported layers from the database. The empty ones were deleted at
                    // the start of their loop pass and never recreated.
                    SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, layer.TatukSqlLayerName);
                }

                statusForm.SetStatusComplete(status);

                //Zip File Geodatabase
                status = "Zipping File Geodatabase...";
                statusForm.SetStatus(status);
                // As in the intersection export, tempRoot is rebuilt so no earlier files end up in
                // this archive.
                if ( Directory.Exists(tempRoot) ) { Directory.Delete(tempRoot, true); }
                Directory.CreateDirectory(tempRoot);
                Directory.CreateDirectory(tempGdbName);
                // The named copy gives the archive a top folder named after the readable file
                // name.
                CloneDirectory(filePath, tempGdbName);
                FastZip z = new FastZip();
                z.CreateZip(zipFileName, tempRoot, true, string.Empty);

                statusForm.SetStatusComplete(status);
                // Set only after zipping finishes, so any exception earlier leaves the method
                // returning an empty string.
                success = true;
            };
            // The dialog opens with "Pulling Segments..." and blocks below until it closes.
            statusForm = new LongProcessStatusForm(startDelegate, status);
            this.Cursor = Cursors.WaitCursor;
            statusForm.ShowDialog(this);

            //clean up
            try { SharedUtils.EmptyFolder(filePath); } catch ( Exception ) { }
            // Both temp locations are emptied on success and on failure alike, with errors
            // ignored.
            try { SharedUtils.EmptyFolder(tempRoot); } catch ( Exception ) { }

            this.Cursor = Cursors.Default;

            //final output to user
            if ( success )
            {
                MessageBox.Show(this, "Data exported to " + zipFileName + " and will now be uploaded to the cloud.",
                    "Export Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return zipFileName;
            }
            // The empty string makes the click handler stop before asking for submitter details.
            return String.Empty;
        }

        /// <summary>
        /// Maps a GDB layer name to the method that fetches that attribute's MIRE records for the
        /// year. An unknown name throws, and the exception surfaces through the export.
        /// </summary>
        private DataTable ExportMIRESegs_GetData ( int year, string gdbLayerName )
        {
            switch ( gdbLayerName )
            {
                case "AccessControl":           return ExportMIRESegs_AccessControl(year);
                case "FacilityType":            return ExportMIRESegs_FacilityType(year);
                case "MedianType":              return ExportMIRESegs_MedianType(year);
                case "MIRESurfaceType":         return ExportMIRESegs_MIRESurfaceType(year);
                case "MIREThroughLanes":        return ExportMIRESegs_MIREThroughLanes(year);
                case "TravelDirection":         return ExportMIRESegs_TravelDirection(year);
                default: throw new Exception("Invalid layer name: " + gdbLayerName);
            }
        }

        private DataTable ExportMIRESegs_AccessControl ( int year )
        {
            // Each of the six fetch methods calls one stored procedure with @year and the same
            // numeric argument 60; they differ only in the procedure name.
            return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_GetAccessControlSegments", 60, "@year", year);
        }
        private DataTable ExportMIRESegs_FacilityType ( int year )
        {
            return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_GetFacilityTypeSegments", 60, "@year", year);
        }
        private DataTable ExportMIRESegs_MedianType ( int year )
        {
            return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_GetMedianTypeSegments", 60, "@year", year);
        }
        private DataTable ExportMIRESegs_MIRESurfaceType ( int year )
        {
            return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_GetMIRESurfaceTypeSegments", 60, "@year", year);
        }
        private DataTable ExportMIRESegs_MIREThroughLanes ( int year )
        {
            return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_GetMIREThroughLanesSegments", 60, "@year", year);
        }
        private DataTable ExportMIRESegs_TravelDirection ( int year )
        {
            return DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.MIRE_GetTravelDirectionSegments", 60, "@year", year);
        }

        /// <summary>
        /// Picks the field schema by the same names as ExportMIRESegs_GetData, so the two switches
        /// must list the same set of names.
        /// </summary>
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_GetFieldList ( string gdbLayerName )
        {
            switch ( gdbLayerName )
            {
                case "AccessControl":       return ExportMIRESegs_AccessControlFieldList();
                case "FacilityType":        return ExportMIRESegs_FacilityTypeFieldList();
                case "MedianType":          return ExportMIRESegs_MedianTypeFieldList();
                case "MIRESurfaceType":     return ExportMIRESegs_MIRESurfaceTypeFieldList();
                case "MIREThroughLanes":    return ExportMIRESegs_MIREThroughLanesFieldList();
                case "TravelDirection":     return ExportMIRESegs_TravelDirectionFieldList();
                default: throw new Exception("Invalid layer name: " + gdbLayerName);
            }
        }
        //Each data type must have every field defined, even if we won't store those values in the layer in the export process.
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_AccessControlFieldList()
        {
            // Every field list has the same five fields in the same order and differs only in the
            // fourth field's name, which equals the layer name used with SetField.
            List<DRAROVEL_FieldInfo> output = new List<DRAROVEL_FieldInfo>();
            DRAROVEL_FieldInfo field = new DRAROVEL_FieldInfo();
            // PR is a number of width 9 with no decimals, while BMP and EMP below are width 10
            // with 7 decimals.
            field.Name = "PR"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "BMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "EMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "AccessControl"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            // FWVer is a string field of width 10 that holds the framework map version set on each
            // shape.
            field.Name = "FWVer"; field.FieldType = DRAROVEL_FieldType.String; field.Width = 10;
            output.Add(field);
            return output;
        }
        /// <summary>
        /// Same five-field schema, with FacilityType as the value field.
        /// </summary>
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_FacilityTypeFieldList()
        {
            List<DRAROVEL_FieldInfo> output = new List<DRAROVEL_FieldInfo>();
            DRAROVEL_FieldInfo field = new DRAROVEL_FieldInfo();
            field.Name = "PR"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "BMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "EMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "FacilityType"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "FWVer"; field.FieldType = DRAROVEL_FieldType.String; field.Width = 10;
            output.Add(field);
            return output;
        }
        /// <summary>
        /// Same five-field schema, with MedianType as the value field.
        /// </summary>
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_MedianTypeFieldList()
        {
            List<DRAROVEL_FieldInfo> output = new List<DRAROVEL_FieldInfo>();
            DRAROVEL_FieldInfo field = new DRAROVEL_FieldInfo();
            field.Name = "PR"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "BMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "EMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "MedianType"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "FWVer"; field.FieldType = DRAROVEL_FieldType.String; field.Width = 10;
            output.Add(field);
            return output;
        }
        /// <summary>
        /// Same five-field schema, with MIRESurfaceType as the value field.
        /// </summary>
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_MIRESurfaceTypeFieldList()
        {
            List<DRAROVEL_FieldInfo> output = new List<DRAROVEL_FieldInfo>();
            DRAROVEL_FieldInfo field = new DRAROVEL_FieldInfo();
            field.Name = "PR"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "BMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "EMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "MIRESurfaceType"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "FWVer"; field.FieldType = DRAROVEL_FieldType.String; field.Width = 10;
            output.Add(field);
            return output;
        }
        /// <summary>
        /// Same five-field schema, with MIREThroughLanes as the value field.
        /// </summary>
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_MIREThroughLanesFieldList()
        {
            List<DRAROVEL_FieldInfo> output = new List<DRAROVEL_FieldInfo>();
            DRAROVEL_FieldInfo field = new DRAROVEL_FieldInfo();
            field.Name = "PR"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "BMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "EMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "MIREThroughLanes"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "FWVer"; field.FieldType = DRAROVEL_FieldType.String; field.Width = 10;
            output.Add(field);
            return output;
        }
        /// <summary>
        /// Same five-field schema, with TravelDirection as the value field.
        /// </summary>
        private List<DRAROVEL_FieldInfo> ExportMIRESegs_TravelDirectionFieldList()
        {
            List<DRAROVEL_FieldInfo> output = new List<DRAROVEL_FieldInfo>();
            DRAROVEL_FieldInfo field = new DRAROVEL_FieldInfo();
            field.Name = "PR"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "BMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "EMP"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 10; field.Decimal = 7;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "TravelDirection"; field.FieldType = DRAROVEL_FieldType.Number; field.Width = 9; field.Decimal = 0;
            output.Add(field);
            field = new DRAROVEL_FieldInfo();
            field.Name = "FWVer"; field.FieldType = DRAROVEL_FieldType.String; field.Width = 10;
            output.Add(field);
            return output;
        }

        /// <summary>
        /// Returns true when the folder's access control list can be read and false on
        /// UnauthorizedAccessException. Other exceptions, such as one for a missing folder,
        /// propagate to the click handler's catch.
        /// </summary>
        private bool HasWriteAccessToFolder ( string folderPath )
        {
            try
            {
                // Attempt to get a list of security permissions from the folder.
                // This will raise an exception if the path is read only or do not have access to view the permissions.
                Directory.GetAccessControl(folderPath);
                return true;
            }
            catch ( UnauthorizedAccessException )
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes an existing directory at the path with all its contents, and a missing directory
        /// counts as success. An IOException is reported as the geodatabase being in use, any other
        /// error is shown in full, and both return false.
        /// </summary>
        private bool TryDeleteFileGeodatabase ( string fileGeodatabasePath )
        {
            try
            {
                if ( Directory.Exists(fileGeodatabasePath) ) { Directory.Delete(fileGeodatabasePath, true); }
                return true;
            }
            catch ( IOException )
            {
                MessageBox.Show(this, "Unable to overwrite existing File Geodatabase. It appears to be in use.", "Cannot Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch ( Exception ex )
            {
                CommonUtils.DisplayException(ex, this);
                return false;
            }
        }
        /// <summary>
        /// Recursively copies every subfolder and file under root into dest, creating subfolders as
        /// needed; dest itself must already exist.
        /// </summary>
        private static void CloneDirectory ( string root, string dest )
        {
            foreach ( var directory in Directory.GetDirectories(root) )
            {
                string dirName = Path.GetFileName(directory);
                // Existing subfolders are reused, so only a clash between files can stop the copy.
                if ( !Directory.Exists(Path.Combine(dest, dirName)) )
                {
                    Directory.CreateDirectory(Path.Combine(dest, dirName));
                }
                CloneDirectory(directory, Path.Combine(dest, dirName));
            }
            foreach ( var file in Directory.GetFiles(root) )
            {
                // File.Copy without the overwrite flag throws if a file of that name already
                // exists in dest.
                File.Copy(file, Path.Combine(dest, Path.GetFileName(file)));
            }
        }

        #endregion Private Methods

        #endregion Methods
    }
}
