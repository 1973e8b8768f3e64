/*
 * Shows a modal dialog that lets the user pick an LDC export, either as a local file
 * (LDCtoRS*.ldc2rs, or RALLANEX*.tamz in RALLANEX mode) or through a cloud download dialog, and
 * hands the chosen path back to a static caller. Setting SelectedLDCFile drives the rest of the
 * form: it refreshes the data and GPS-log indicators, records the folder in user settings, and
 * enables photo geo-locating only when the export holds GPS logs. On the photos tab, choosing a
 * folder starts a background crawl that counts image files and reports progress on the UI thread.
 * The AbortThreadOperation flag and a static sync key make a new crawl wait until the previous one
 * has stopped. Import Photos extracts the export's GPS logs to a temp folder and passes them to
 * the geotag importer form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core.LDC.Properties;
using VELVATEC.Roadsoft.Core.LDC.Translation;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.Forms;
using FileChooser = DALRINOR.WinForms.Controls.FileDirectoryChooser;

namespace VELVATEC.Roadsoft.Core.LDC
{
    public class ImportLDCForm : RSLDCBaseForm
    {
        /// <summary>
        /// Static interface for user-selecting an LDC Exported file
        /// </summary>
        /// <param name="rallanexZIP">Show filesystem filter showing only TAMZ files (true) or LDC files (otherwise)</param>
        /// <param name="viewManager">The current view manager.</param>
        /// <returns>A filepath String (or null if the Cancel button is pressed)</returns>
        public static string GetUserSelectedLDCImportFile(bool rallanexZIP, ViewManager viewManager)
        {
            // Always overwritten from SelectedLDCFile before it is returned. A cancel returns null
            // instead, so callers can tell a cancel (null) from a selection (a path).
            string _retVal = string.Empty;
            // The using block disposes the form once ShowDialog returns, so SelectedLDCFile has to
            // be read inside it.
            using (ImportLDCForm _importLDCForm = new ImportLDCForm(rallanexZIP, viewManager))
            {
                // The Cancel button clears SelectedLDCFile and sets Cancel. Closing the window
                // through its frame also ends ShowDialog with Cancel.
                if (_importLDCForm.ShowDialog() == DialogResult.Cancel)
                { return null; }

                // Only an OK result gets here. The import button sets OK after either a browse
                // selection or a successful cloud download.
                _retVal = _importLDCForm.SelectedLDCFile;
                if (string.IsNullOrEmpty(_retVal))
                {
                    // An OK result with no path is treated as an error, not as a cancel.
                    throw new CoreException("Import LDC Form somehow returned an empty filename");
                }

                if (!File.Exists(_retVal))
                {
                    // Fails here rather than return a path the import could not open.
                    throw new CoreException("Selected File for LDC Import does not exist:\n" + _retVal);
                }
            }

            return _retVal;
        }

        /// <summary>
        /// Lists the exports available in the cloud, downloads each one into the temp folder for
        /// cloud imports, and returns the files in list order. An empty listing gives an empty
        /// list. An exception from any download propagates out, and the files collected so far are
        /// not returned.
        /// </summary>
        public static async Task<List<FileInfo>> GetCloudLDCImportFilesAsync(bool b, ViewManager viewManager)
        {
            var cloudExportsAvailable = await CloudServices.ListAvailableExportsFromMobiletoRoadsoft();
            var fileInfos = new List<FileInfo>();
            var parentFolder = SharedUtils.CreateTempDirectoryForLDCImportsAndExports(SharedUtils.LDCImportExportStep.CloudImport, false);
            foreach (var file in cloudExportsAvailable)
            {
                // Each await finishes before the next download starts, so downloads run one at a
                // time.
                var downloadedFile = await CloudServices.DownloadFile(file, parentFolder);
                fileInfos.Add(downloadedFile);
            }

            return fileInfos;
        }

        /// <summary>
        /// Defaults to the non-RALLANEX mode by forwarding false to the public constructor.
        /// </summary>
        private ImportLDCForm(ViewManager viewManager) : this(false, viewManager) { }

        /// <summary>
        /// Loaded once in the constructor and shared by the recent-folder list, the cloud download
        /// path and SetMetadataForSelectedLDCFile, each of which saves after changing it.
        /// </summary>
        UserSettings _UserSettings;
        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="forRALLANEX">If true, this form will constrict searching to .tamz zip files</param>
        public ImportLDCForm(bool forRALLANEX, ViewManager viewManager)
        {
            // Checked before InitializeComponent, so a null view manager fails before any control
            // is created. The view manager is later passed to the photo geotag importer.
            if (viewManager == null)
            {
                throw new ArgumentNullException("viewManager", "Parameter 'viewManager' can not be null.");
            }

            InitializeComponent();

            this._BrowseButton.Image = Resources.folder_go;
            this._CancelButton.Image = Shared.Properties.Resources.cancel;
            this._ImportLDCDataButton.Image = Resources.ImportToDatabase_16x16;
            this._ImportPhotosButton.Image = Resources.photos;
            _ViewManager = viewManager;

            this._UserSettings = UserSettings.Load();

            // Set before the Load event runs. ImportLDCForm_Load and _BrowseButton_Click read it
            // to choose the title and the file filter.
            _ForRALLANEX = forRALLANEX;
        }

        /// <summary>
        /// Backing field written only through the private setter, so every change goes through the
        /// metadata refresh.
        /// </summary>
        string _SelectedLDCFile;
        /// <summary>
        /// Path of the .ldc2rs export file, or empty when [Cancel] is pressed
        /// </summary>
        public string SelectedLDCFile
        {
            private set
            {
                // Comparing first means re-selecting the same path neither re-checks the export
                // nor re-saves the settings.
                if (this._SelectedLDCFile != value)
                {
                    this._SelectedLDCFile = value;
                    this.SetMetadataForSelectedLDCFile();
                }
            }
            [DebuggerStepThrough]
            get
            {
                return this._SelectedLDCFile;
            }
        }

        bool _ForRALLANEX;
        ViewManager _ViewManager;

        /// <summary>
        /// Written on the UI thread and read by CrawlFS on a background thread. When true, the
        /// crawl returns at its next file.
        /// </summary>
        bool _AbortThreadOperation;
        /// <summary>
        /// Flip over to True in order to abort an already running file system sniffer thread
        /// </summary>
        public bool AbortThreadOperation
        {
            [DebuggerStepThrough]
            get
            {
                return _AbortThreadOperation;
            }
            set
            {
                if (_AbortThreadOperation != value)
                {
                    _AbortThreadOperation = value;
                }
            }
        }

        private void _BrowseButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    // Uses the chosen recent folder as the start directory. A blank entry leaves
                    // the dialog's own default.
                    if (!string.IsNullOrEmpty(this._ImportFolderComboBox.Text.Trim()))
                        dialog.InitialDirectory = this._ImportFolderComboBox.Text.Trim();

                    if (_ForRALLANEX)
                    {
                        dialog.Title = "Browse for RALLANEX Paser Data Export";
                        // RALLANEX mode accepts only .tamz files whose names start with RALLANEX.
                        // Otherwise only LDCtoRS*.ldc2rs files are accepted.
                        dialog.Filter = string.Format("RALLANEX Paser Data Export (RALLANEX*{0})|RALLANEX*{0}", ".tamz");
                    }
                    else
                    {
                        dialog.Title = Localization.BrowseForLDCExport;
                        // Only the label is localized; the pattern stays LDCtoRS*.ldc2rs.
                        dialog.Filter = Localization.LDCExport + string.Format(" (LDCtoRS*{0})|LDCtoRS*{0}", ".ldc2rs");
                    }

                    // Cancelling the browse dialog keeps the previous selection unchanged.
                    if (dialog.ShowDialog(this) == DialogResult.Cancel) { return; }

                    // Goes through the property setter, which refreshes the indicators, the text
                    // box and the recent folders.
                    this.SelectedLDCFile = dialog.FileName;
                }
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Makes a running photo-folder crawl return at its next file before the form
                // closes.
                this.AbortThreadOperation = true;

                // Clearing the path runs SetMetadataForSelectedLDCFile again, which resets the
                // indicators and hides the selected-file panel.
                this.SelectedLDCFile = string.Empty;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void ImportLDCForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Binding lists the recent import folders. The combo box text becomes the browse
                // dialog's start folder.
                this._ImportFolderComboBox.DataSource = _UserSettings.RecentImportPaths;
                // Subscribed here rather than in the designer. It toggles the import button only
                // while file mode is checked.
                this._SelectedFileTextBox.TextChanged += _SelectedFileTextBox_TextChanged;

                // The title depends on the mode chosen in the constructor, so this must run after
                // _ForRALLANEX is set.
                if (_ForRALLANEX)
                {
                    Text = "Import RALLANEX Data From Local Jurisdiction";
                }
                else
                {
                    Text = Localization.ImportDataFromLDC;
                }
                this._CancelButton.Text = Localization.Cancel;
                this._ImportLDCDataButton.Text = Localization.ImportLDCData;

                this._ToolTips.SetToolTip(this._BrowseButton, Localization.BrowseForLDCExport);
                this._BrowseButton.Text = Localization.BrowseForLDCExport;
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void _SelectedFileTextBox_TextChanged(object sender, EventArgs e)
        {
            // In cloud mode the button state is left alone, because the file comes from the cloud
            // dialog instead of the text box.
            if (_FileExportRadio.Checked)
            {
                if (_SelectedFileTextBox.Text.IsNullOrEmpty())
                {
                    _ImportLDCDataButton.Enabled = false;
                }
                else
                {
                    _ImportLDCDataButton.Enabled = true;
                }
            }
        }

        private void _ImportLDCDataButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Cloud mode opens the download dialog first. Only a successful download sets
                // SelectedLDCFile and goes on to close with OK.
                if (_CloudExportRadio.Checked)
                {
                    using (CloudImportForm _cloudImportForm = new CloudImportForm(false, _UserSettings.LastLDCCloudDownloadPath))
                    {
                        // Copies this form's start position (CenterParent from the designer) so
                        // the cloud dialog opens the same way.
                        _cloudImportForm.StartPosition = StartPosition;
                        if (_cloudImportForm.ShowDialog(this) == DialogResult.OK)
                        {
                            SelectedLDCFile = _cloudImportForm.DownloadedFileLocation;
                            // Remembers the download folder so the next cloud dialog starts there.
                            _UserSettings.LastLDCCloudDownloadPath = Path.GetDirectoryName(SelectedLDCFile);
                            _UserSettings.Save();
                        }
                        else
                        {
                            // Any result other than OK leaves this dialog open with its current
                            // state.
                            return;
                        }
                    }
                }
                // Stops any running photo crawl before closing with OK, which
                // GetUserSelectedLDCImportFile then checks.
                this.AbortThreadOperation = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void _ImportPhotosButton_Click(object sender, EventArgs e)
        {
            try
            {
                //Temporary location, so nobody gets ideas about using it is a scratch space...
                string _tmpFolderPath = Path.Combine(Path.GetTempPath(), "TmpLDCGPSLogs");
                // Creates the folder on first use; an existing folder is reused as it is.
                if (!Directory.Exists(_tmpFolderPath))
                {
                    Directory.CreateDirectory(_tmpFolderPath);
                }
                // Extracts the selected export's GPS logs into the temp folder. The geotag
                // importer below reads them from there together with the chosen photo folder.
                LDCUtils.ExtractLDCExportGPSLogs(this.SelectedLDCFile, _tmpFolderPath);

                using (PhotoStoreGeoTagImporterForm _geotagImporterForm = new PhotoStoreGeoTagImporterForm(_tmpFolderPath, _PhotoLocationChooser.Path, _ViewManager, RoadsoftModuleType.None))
                {
                    _geotagImporterForm.ShowDialog(this);
                }
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void _PhotoLocationChooser_PathChanged(object sender, EventArgs e)
        {
            try
            {
                // Restarts the photo count for the new path. The import button is enabled only if
                // starting the crawl did not throw.
                this.SniffPhotoLocation();

                _ImportPhotosButton.Enabled = true;
            }
            catch (Exception x)
            {
                CommonUtils.DisplayException(x, this);
            }
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Detaches the handler from both radios while this method changes their Checked state,
            // so those changes do not re-enter it.
            _CloudExportRadio.CheckedChanged -= RadioButton_CheckedChanged;
            _FileExportRadio.CheckedChanged -= RadioButton_CheckedChanged;
            // The cloud branch runs only when the cloud radio raised the event and is now checked.
            // Every other case, including the cloud radio becoming unchecked, falls through to
            // file mode.
            if (_CloudExportRadio.Equals(sender) && _CloudExportRadio.Checked)
            {
                _FileExportRadio.Checked = false;
                // Cloud mode needs no local file, so the import button is enabled at once.
                _ImportLDCDataButton.Enabled = true;
                _ImportFolderComboBox.Hide();
                _BrowseButton.Hide();
            }
            else
            {
                _CloudExportRadio.Checked = false;
                // Leaves the button enabled if a file had already been picked before switching
                // back to file mode.
                if (SelectedLDCFile.IsNullOrEmpty())
                {
                    _ImportLDCDataButton.Enabled = false;
                }
                _ImportFolderComboBox.Show();
                _BrowseButton.Show();
            }
            // Reattaches both handlers, so each radio keeps exactly one subscription.
            _CloudExportRadio.CheckedChanged += RadioButton_CheckedChanged;
            _FileExportRadio.CheckedChanged += RadioButton_CheckedChanged;
        }

        #region Helper functions - setting nice attractive ignorable informational text

        /// <summary>
        /// Runs when any path change is made - informs the user of what could be a possibly wasted time window
        /// </summary>
        private void SetMetadataForSelectedLDCFile()
        {
            //Dispose on the previous ones...
            if (_HasGpsLogsPictureBox.Image != null)
            {
                // Detaches the old image before disposing it, so the picture box never holds a
                // disposed image.
                Image tmpImg = _HasGpsLogsPictureBox.Image;
                _HasGpsLogsPictureBox.Image = null;
                tmpImg.Dispose();
            }

            if (_HasDataPictureBox.Image != null)
            {
                Image tmpImg = _HasDataPictureBox.Image;
                _HasDataPictureBox.Image = null;
                tmpImg.Dispose();
            }

            if (_ImportLogsPictureBox.Image != null)
            {
                Image tmpImg = _ImportLogsPictureBox.Image;
                _ImportLogsPictureBox.Image = null;
                tmpImg.Dispose();
            }

            // Both checks run on every change, including when the selection has just been cleared.
            bool _containsData = LDCUtils.LDCExportContainsData(SelectedLDCFile);
            bool _containsGPSLogs = LDCUtils.LDCExportContainsGPSLogs(SelectedLDCFile);

            //We clone the bitmaps because we must protect their data from desposal - since they are resources and not new images
            //BAlert:  When we dispose of these old memory-handles, the resource is still averse of it's own copy, so we're only nulling out ours...
            var _dataCheckMarkImage = (!SelectedLDCFile.IsNullOrEmpty() && _containsData) ? (Image)Shared.Properties.Resources.accept.Clone() : (Image)Shared.Properties.Resources.cancel.Clone();
            var _xchangeCheckMarkImage = (!SelectedLDCFile.IsNullOrEmpty() && _containsGPSLogs) ? (Image)Shared.Properties.Resources.accept.Clone() : (Image)Shared.Properties.Resources.cancel.Clone();

            string _isGPSExchangeTipMessage = _containsGPSLogs ? "LDC-to-RS export is usable for photo geo-location." : "This is not an error!  It simply indicates that this LDC-to-RS export is not usable for photo geo-location!";

            // Picks one of three texts: the placeholder when nothing is selected, otherwise the
            // file name followed by whether it contains photo-locating info.
            string _fileNameSystemPrefix = SelectedLDCFile.IsNullOrEmpty() ? "[No LDC-to-RS File Selected]" : _containsGPSLogs ? Path.GetFileName(SelectedLDCFile) + " contains photo-locating info " : Path.GetFileName(SelectedLDCFile) + " does not contain photo-locating info ";

            //Set Data Contains indicator
            _HasDataPictureBox.Image = _dataCheckMarkImage;

            //Set UI elements
            _HasGpsLogsPictureBox.Image = _xchangeCheckMarkImage;
            _ImportLogsPictureBox.Image = _xchangeCheckMarkImage;
            // The log indicator on the photos tab is shown only when the export has GPS logs.
            _ImportLogsPictureBox.Visible = _containsGPSLogs;
            _ToolTips.SetToolTip(this._HasGpsLogsPictureBox, _isGPSExchangeTipMessage);
            _ImportLogLabel.Text = _fileNameSystemPrefix;

            //Do not allow Photo Geo-Locating if export does not contain geo-photo-location data
            _PhotoLocationChooser.Enabled = _containsGPSLogs;

            // Only a real selection is recorded, so clearing the path on Cancel adds no recent
            // folder.
            if (!SelectedLDCFile.IsNullOrEmpty())
            {
                var _recentFolderPath = Path.GetDirectoryName(SelectedLDCFile);
                this._UserSettings.AddRecentImportPath(_recentFolderPath);
                this._UserSettings.Save();
            }
            // Writing the read-only text box raises TextChanged, which sets the import button
            // state while in file mode.
            _SelectedFileTextBox.Text = SelectedLDCFile;

            // The panel stays hidden while nothing is selected, as in its designer default.
            _SelectedFileTableLayoutPanel.Visible = !SelectedLDCFile.IsNullOrEmpty();
        }

        void SniffPhotoLocation()
        {
            //Must ensure that if you're changing the selection, that the other guy won't dip out on you.
            if (HushHelper.IsKeyHushed(ThreadHelpers.ThreadInProgressSync))
            {
                // Asks the running crawl to stop, then polls every 250 ms until it releases the
                // key. Application.DoEvents keeps the UI responsive and lets the crawl's UI-thread
                // updates run during the wait.
                this.AbortThreadOperation = true;
                while (HushHelper.IsKeyHushed(ThreadHelpers.ThreadInProgressSync))
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(250);
                }
            }
            // Runs CrawlFS on a thread-pool thread through the delegate's BeginInvoke. The
            // callback calls EndInvoke and writes any exception from the crawl to the trace, so it
            // does not go unobserved.
            Action<string, ImportLDCForm> t = ThreadHelpers.CrawlFS;
            var callback = new AsyncCallback((IAsyncResult ar) => { try { t.EndInvoke(ar); } catch (Exception x) { Trace.WriteLine(x); } });

            // Cleared just before starting, so the new crawl is not stopped by the flag that ended
            // the previous one.
            this.AbortThreadOperation = false;
            t.BeginInvoke(this._PhotoLocationChooser.Path, this, callback, null);
        }

        //Static thread-in-progress identifier object
        private static class ThreadHelpers
        {
            /// <summary>
            /// Static, so it is shared by every instance of this form. It is held for the whole
            /// crawl, and SniffPhotoLocation checks it to learn whether a crawl is still running.
            /// </summary>
            public static object ThreadInProgressSync = new Object();
            /// <summary>
            /// Counts files under photosLocation and all of its subfolders, one wildcard search per
            /// entry in PhotoStoreManager.ImageExtensions.
            /// </summary>
            public static void CrawlFS(string photosLocation, ImportLDCForm parentForm)
            {
                // The using block ends both on completion and on an early return after an abort,
                // disposing the helper created for the shared key.
                using (var threadIsRunning = new HushHelper(ThreadInProgressSync))
                {
                    parentForm.DoOnUIThread(() =>
                    {
                        parentForm._PhotoCountLabel.Text = "";
                        parentForm._PhotoCountLabel.Visible = true;
                    }, true);

                    // Captured by the lambdas below, so each UI update shows the count at the
                    // moment it runs.
                    int count = 0;
                    foreach (string extension in PhotoStoreManager.ImageExtensions)
                    {
                        string wildcardSearch = "*" + extension;
                        foreach (string file in Directory.EnumerateFiles(photosLocation, wildcardSearch, SearchOption.AllDirectories))
                        {
                            // Checked on every file, so an abort from Cancel, Import or a new path
                            // takes effect quickly.
                            if (parentForm.AbortThreadOperation == true) { return; }
                            // Reports on every tenth file, e.g. at 10, 20 and 30, to keep
                            // cross-thread calls few.
                            if (++count % 10 == 0)
                            {
                                parentForm.DoOnUIThread(() => { parentForm._PhotoCountLabel.Text = count.ToString() + " photos found"; }, true);
                            }
                        }
                    }
                    // Posts the exact total, since the loop reports only multiples of ten. For
                    // example, 23 files show 20 during the crawl and 23 here. This line is not
                    // reached after an abort.
                    parentForm.DoOnUIThread(() => { parentForm._PhotoCountLabel.Text = count.ToString() + " photos found"; }, true);
                }
            }
        }
        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the ToolTip component.
            if(disposing&&(components!=null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _RecentFoldersTableLayoutPanel;
        private System.Windows.Forms.ComboBox _ImportFolderComboBox;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _BrowseButton;
        private System.Windows.Forms.TabControl _RootTabControl;
        private System.Windows.Forms.TabPage _LDCDataTabPage;
        private System.Windows.Forms.TabPage _PhotosTabPage;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.TableLayoutPanel _ButtonsTableLayoutPanel;
        private System.Windows.Forms.Button _ImportLDCDataButton;
        private System.Windows.Forms.TableLayoutPanel _ImportTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _SelectedFileTableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _SelectedFileTextBox;
        private System.Windows.Forms.PictureBox _HasDataPictureBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox _HasGpsLogsPictureBox;
        private System.Windows.Forms.Label _HasGPSLogsLabel;
        private System.Windows.Forms.TableLayoutPanel _PhotosTableLayoutPanel;
        private System.Windows.Forms.TextBox _GeoTagProTipTextBox;
        private System.Windows.Forms.TableLayoutPanel _ChooserTableLayoutPanel;
        private FileChooser _PhotoLocationChooser;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _ImportPhotosButton;
        private System.Windows.Forms.Label _PhotoCountLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox _ImportLogsPictureBox;
        private System.Windows.Forms.Label _ImportLogLabel;
        private System.Windows.Forms.RadioButton _FileExportRadio;
        private System.Windows.Forms.RadioButton _CloudExportRadio;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._RecentFoldersTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ImportFolderComboBox = new System.Windows.Forms.ComboBox();
            this._BrowseButton = new System.Windows.Forms.Button();
            this._FileExportRadio = new System.Windows.Forms.RadioButton();
            this._CancelButton = new System.Windows.Forms.Button();
            this._RootTabControl = new System.Windows.Forms.TabControl();
            this._LDCDataTabPage = new System.Windows.Forms.TabPage();
            this._ImportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ImportLDCDataButton = new System.Windows.Forms.Button();
            this._SelectedFileTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._SelectedFileTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._HasDataPictureBox = new System.Windows.Forms.PictureBox();
            this._HasGpsLogsPictureBox = new System.Windows.Forms.PictureBox();
            this._HasGPSLogsLabel = new System.Windows.Forms.Label();
            this._CloudExportRadio = new System.Windows.Forms.RadioButton();
            this._PhotosTabPage = new System.Windows.Forms.TabPage();
            this._PhotosTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ChooserTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PhotoLocationChooser = new FileChooser();
            this.label3 = new System.Windows.Forms.Label();
            this._GeoTagProTipTextBox = new System.Windows.Forms.TextBox();
            this._ImportPhotosButton = new System.Windows.Forms.Button();
            this._PhotoCountLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._ImportLogsPictureBox = new System.Windows.Forms.PictureBox();
            this._ImportLogLabel = new System.Windows.Forms.Label();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._RecentFoldersTableLayoutPanel.SuspendLayout();
            this._RootTabControl.SuspendLayout();
            this._LDCDataTabPage.SuspendLayout();
            this._ImportTableLayoutPanel.SuspendLayout();
            this._ButtonsTableLayoutPanel.SuspendLayout();
            this._SelectedFileTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HasDataPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HasGpsLogsPictureBox)).BeginInit();
            this._PhotosTabPage.SuspendLayout();
            this._PhotosTableLayoutPanel.SuspendLayout();
            this._ChooserTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ImportLogsPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _RecentFoldersTableLayoutPanel
            // 
            this._RecentFoldersTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._RecentFoldersTableLayoutPanel.AutoSize = true;
            this._RecentFoldersTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RecentFoldersTableLayoutPanel.ColumnCount = 2;
            this._RecentFoldersTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RecentFoldersTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._RecentFoldersTableLayoutPanel.Controls.Add(this._ImportFolderComboBox, 0, 1);
            this._RecentFoldersTableLayoutPanel.Controls.Add(this._BrowseButton, 1, 1);
            this._RecentFoldersTableLayoutPanel.Controls.Add(this._FileExportRadio, 0, 0);
            this._RecentFoldersTableLayoutPanel.Location = new System.Drawing.Point(3, 33);
            this._RecentFoldersTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._RecentFoldersTableLayoutPanel.Name = "_RecentFoldersTableLayoutPanel";
            this._RecentFoldersTableLayoutPanel.RowCount = 2;
            this._RecentFoldersTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RecentFoldersTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RecentFoldersTableLayoutPanel.Size = new System.Drawing.Size(591, 74);
            this._RecentFoldersTableLayoutPanel.TabIndex = 0;
            // 
            // _ImportFolderComboBox
            // 
            this._ImportFolderComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportFolderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ImportFolderComboBox.FormattingEnabled = true;
            this._ImportFolderComboBox.Location = new System.Drawing.Point(3, 39);
            this._ImportFolderComboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportFolderComboBox.Name = "_ImportFolderComboBox";
            this._ImportFolderComboBox.Size = new System.Drawing.Size(400, 25);
            this._ImportFolderComboBox.TabIndex = 1;
            // 
            // _BrowseButton
            // 
            this._BrowseButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._BrowseButton.AutoSize = true;
            this._BrowseButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._BrowseButton.Location = new System.Drawing.Point(409, 33);
            this._BrowseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BrowseButton.Name = "_BrowseButton";
            this._BrowseButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._BrowseButton.Size = new System.Drawing.Size(179, 37);
            this._BrowseButton.TabIndex = 3;
            this._BrowseButton.Text = "Browse for LDC Export";
            this._BrowseButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._BrowseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._BrowseButton, "Browse For File to Import");
            this._BrowseButton.UseVisualStyleBackColor = true;
            this._BrowseButton.Click += new System.EventHandler(this._BrowseButton_Click);
            // 
            // _FileExportRadio
            // 
            this._FileExportRadio.AutoSize = true;
            this._FileExportRadio.Checked = true;
            this._FileExportRadio.Location = new System.Drawing.Point(3, 3);
            this._FileExportRadio.Name = "_FileExportRadio";
            this._FileExportRadio.Size = new System.Drawing.Size(132, 23);
            this._FileExportRadio.TabIndex = 4;
            this._FileExportRadio.TabStop = true;
            this._FileExportRadio.Text = "Import From File:";
            this._FileExportRadio.UseVisualStyleBackColor = true;
            this._FileExportRadio.CheckedChanged += new System.EventHandler(RadioButton_CheckedChanged);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(507, 4);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CancelButton.Size = new System.Drawing.Size(81, 37);
            this._CancelButton.TabIndex = 2;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _RootTabControl
            // 
            this._RootTabControl.Controls.Add(this._LDCDataTabPage);
            this._RootTabControl.Controls.Add(this._PhotosTabPage);
            this._RootTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTabControl.Location = new System.Drawing.Point(0, 0);
            this._RootTabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._RootTabControl.Name = "_RootTabControl";
            this._RootTabControl.SelectedIndex = 0;
            this._RootTabControl.Size = new System.Drawing.Size(611, 339);
            this._RootTabControl.TabIndex = 1;
            // 
            // _LDCDataTabPage
            // 
            this._LDCDataTabPage.Controls.Add(this._ImportTableLayoutPanel);
            this._LDCDataTabPage.Location = new System.Drawing.Point(4, 26);
            this._LDCDataTabPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LDCDataTabPage.Name = "_LDCDataTabPage";
            this._LDCDataTabPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._LDCDataTabPage.Size = new System.Drawing.Size(603, 309);
            this._LDCDataTabPage.TabIndex = 0;
            this._LDCDataTabPage.Text = "LDC Data";
            this._LDCDataTabPage.UseVisualStyleBackColor = true;
            // 
            // _ImportTableLayoutPanel
            // 
            this._ImportTableLayoutPanel.ColumnCount = 1;
            this._ImportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ImportTableLayoutPanel.Controls.Add(this._ButtonsTableLayoutPanel, 0, 3);
            this._ImportTableLayoutPanel.Controls.Add(this._SelectedFileTableLayoutPanel, 0, 2);
            this._ImportTableLayoutPanel.Controls.Add(this._RecentFoldersTableLayoutPanel, 0, 1);
            this._ImportTableLayoutPanel.Controls.Add(this._CloudExportRadio, 0, 0);
            this._ImportTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ImportTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
            this._ImportTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportTableLayoutPanel.Name = "_ImportTableLayoutPanel";
            this._ImportTableLayoutPanel.RowCount = 4;
            this._ImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ImportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ImportTableLayoutPanel.Size = new System.Drawing.Size(597, 301);
            this._ImportTableLayoutPanel.TabIndex = 0;
            // 
            // _ButtonsTableLayoutPanel
            // 
            this._ButtonsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonsTableLayoutPanel.AutoSize = true;
            this._ButtonsTableLayoutPanel.ColumnCount = 2;
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.Controls.Add(this._CancelButton, 1, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._ImportLDCDataButton, 0, 0);
            this._ButtonsTableLayoutPanel.Location = new System.Drawing.Point(3, 252);
            this._ButtonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonsTableLayoutPanel.Name = "_ButtonsTableLayoutPanel";
            this._ButtonsTableLayoutPanel.RowCount = 1;
            this._ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ButtonsTableLayoutPanel.Size = new System.Drawing.Size(591, 45);
            this._ButtonsTableLayoutPanel.TabIndex = 2;
            // 
            // _ImportLDCDataButton
            // 
            this._ImportLDCDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportLDCDataButton.AutoSize = true;
            this._ImportLDCDataButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportLDCDataButton.Enabled = false;
            this._ImportLDCDataButton.Location = new System.Drawing.Point(355, 4);
            this._ImportLDCDataButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportLDCDataButton.Name = "_ImportLDCDataButton";
            this._ImportLDCDataButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportLDCDataButton.Size = new System.Drawing.Size(146, 37);
            this._ImportLDCDataButton.TabIndex = 3;
            this._ImportLDCDataButton.Text = "&Import LDC Data";
            this._ImportLDCDataButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ImportLDCDataButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._ImportLDCDataButton, "Import Selected LDC Data");
            this._ImportLDCDataButton.UseVisualStyleBackColor = true;
            this._ImportLDCDataButton.Click += new System.EventHandler(this._ImportLDCDataButton_Click);
            // 
            // _SelectedFileTableLayoutPanel
            // 
            this._SelectedFileTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._SelectedFileTableLayoutPanel.AutoSize = true;
            this._SelectedFileTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SelectedFileTableLayoutPanel.ColumnCount = 2;
            this._SelectedFileTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SelectedFileTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SelectedFileTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this._SelectedFileTableLayoutPanel.Controls.Add(this._SelectedFileTextBox, 0, 1);
            this._SelectedFileTableLayoutPanel.Controls.Add(this.label2, 0, 2);
            this._SelectedFileTableLayoutPanel.Controls.Add(this._HasDataPictureBox, 1, 2);
            this._SelectedFileTableLayoutPanel.Controls.Add(this._HasGpsLogsPictureBox, 1, 3);
            this._SelectedFileTableLayoutPanel.Controls.Add(this._HasGPSLogsLabel, 0, 3);
            this._SelectedFileTableLayoutPanel.Location = new System.Drawing.Point(3, 115);
            this._SelectedFileTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SelectedFileTableLayoutPanel.Name = "_SelectedFileTableLayoutPanel";
            this._SelectedFileTableLayoutPanel.RowCount = 4;
            this._SelectedFileTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SelectedFileTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SelectedFileTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SelectedFileTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SelectedFileTableLayoutPanel.Size = new System.Drawing.Size(591, 115);
            this._SelectedFileTableLayoutPanel.TabIndex = 4;
            this._SelectedFileTableLayoutPanel.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(156, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Selected LDC-to-RS File:";
            // 
            // _SelectedFileTextBox
            // 
            this._SelectedFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._SelectedFileTableLayoutPanel.SetColumnSpan(this._SelectedFileTextBox, 2);
            this._SelectedFileTextBox.Location = new System.Drawing.Point(3, 28);
            this._SelectedFileTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SelectedFileTextBox.Name = "_SelectedFileTextBox";
            this._SelectedFileTextBox.ReadOnly = true;
            this._SelectedFileTextBox.Size = new System.Drawing.Size(585, 25);
            this._SelectedFileTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(464, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 19);
            this.label2.TabIndex = 3;
            this.label2.Text = "Contains Data:";
            // 
            // _HasDataPictureBox
            // 
            this._HasDataPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._HasDataPictureBox.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            this._HasDataPictureBox.InitialImage = null;
            this._HasDataPictureBox.Location = new System.Drawing.Point(569, 61);
            this._HasDataPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._HasDataPictureBox.Name = "_HasDataPictureBox";
            this._HasDataPictureBox.Size = new System.Drawing.Size(19, 21);
            this._HasDataPictureBox.TabIndex = 2;
            this._HasDataPictureBox.TabStop = false;
            // 
            // _HasGpsLogsPictureBox
            // 
            this._HasGpsLogsPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._HasGpsLogsPictureBox.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            this._HasGpsLogsPictureBox.InitialImage = null;
            this._HasGpsLogsPictureBox.Location = new System.Drawing.Point(569, 90);
            this._HasGpsLogsPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._HasGpsLogsPictureBox.Name = "_HasGpsLogsPictureBox";
            this._HasGpsLogsPictureBox.Size = new System.Drawing.Size(19, 21);
            this._HasGpsLogsPictureBox.TabIndex = 4;
            this._HasGpsLogsPictureBox.TabStop = false;
            // 
            // _HasGPSLogsLabel
            // 
            this._HasGPSLogsLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._HasGPSLogsLabel.AutoSize = true;
            this._HasGPSLogsLabel.Location = new System.Drawing.Point(293, 91);
            this._HasGPSLogsLabel.Name = "_HasGPSLogsLabel";
            this._HasGPSLogsLabel.Size = new System.Drawing.Size(270, 19);
            this._HasGPSLogsLabel.TabIndex = 5;
            this._HasGPSLogsLabel.Text = "Contains Photo Geo-Locating Information:";
            // 
            // _CloudExportRadio
            // 
            this._CloudExportRadio.AutoSize = true;
            this._CloudExportRadio.Location = new System.Drawing.Point(3, 3);
            this._CloudExportRadio.Name = "_CloudExportRadio";
            this._CloudExportRadio.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this._CloudExportRadio.Size = new System.Drawing.Size(148, 23);
            this._CloudExportRadio.TabIndex = 5;
            this._CloudExportRadio.TabStop = true;
            this._CloudExportRadio.Text = "Import From Cloud";
            this._CloudExportRadio.UseVisualStyleBackColor = true;
            this._CloudExportRadio.CheckedChanged += new System.EventHandler(RadioButton_CheckedChanged);
            // 
            // _PhotosTabPage
            // 
            this._PhotosTabPage.Controls.Add(this._PhotosTableLayoutPanel);
            this._PhotosTabPage.Location = new System.Drawing.Point(4, 26);
            this._PhotosTabPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotosTabPage.Name = "_PhotosTabPage";
            this._PhotosTabPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotosTabPage.Size = new System.Drawing.Size(603, 309);
            this._PhotosTabPage.TabIndex = 1;
            this._PhotosTabPage.Text = "Import Photos";
            this._PhotosTabPage.UseVisualStyleBackColor = true;
            // 
            // _PhotosTableLayoutPanel
            // 
            this._PhotosTableLayoutPanel.ColumnCount = 1;
            this._PhotosTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._PhotosTableLayoutPanel.Controls.Add(this._ChooserTableLayoutPanel, 0, 2);
            this._PhotosTableLayoutPanel.Controls.Add(this._GeoTagProTipTextBox, 0, 0);
            this._PhotosTableLayoutPanel.Controls.Add(this._ImportPhotosButton, 0, 4);
            this._PhotosTableLayoutPanel.Controls.Add(this._PhotoCountLabel, 0, 3);
            this._PhotosTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this._PhotosTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PhotosTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
            this._PhotosTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotosTableLayoutPanel.Name = "_PhotosTableLayoutPanel";
            this._PhotosTableLayoutPanel.RowCount = 5;
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28.57143F));
            this._PhotosTableLayoutPanel.Size = new System.Drawing.Size(597, 301);
            this._PhotosTableLayoutPanel.TabIndex = 7;
            // 
            // _ChooserTableLayoutPanel
            // 
            this._ChooserTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._ChooserTableLayoutPanel.AutoSize = true;
            this._ChooserTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ChooserTableLayoutPanel.ColumnCount = 1;
            this._ChooserTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ChooserTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this._ChooserTableLayoutPanel.Controls.Add(this._PhotoLocationChooser, 0, 1);
            this._ChooserTableLayoutPanel.Controls.Add(this.label3, 0, 0);
            this._ChooserTableLayoutPanel.Location = new System.Drawing.Point(3, 116);
            this._ChooserTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ChooserTableLayoutPanel.Name = "_ChooserTableLayoutPanel";
            this._ChooserTableLayoutPanel.RowCount = 2;
            this._ChooserTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this._ChooserTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ChooserTableLayoutPanel.Size = new System.Drawing.Size(591, 73);
            this._ChooserTableLayoutPanel.TabIndex = 8;
            // 
            // _PhotoLocationChooser
            // 
            this._PhotoLocationChooser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PhotoLocationChooser.BrowseCaption = "Locate your top-level photo folder (sub folders will be traversed)";
            this._PhotoLocationChooser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this._PhotoLocationChooser.Enabled = false;
            this._PhotoLocationChooser.Font = new System.Drawing.Font("Segoe UI", 10F);
            this._PhotoLocationChooser.Label = "";
            this._PhotoLocationChooser.Location = new System.Drawing.Point(3, 30);
            this._PhotoLocationChooser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotoLocationChooser.MinimumSize = new System.Drawing.Size(149, 39);
            this._PhotoLocationChooser.Name = "_PhotoLocationChooser";
            this._PhotoLocationChooser.Size = new System.Drawing.Size(585, 39);
            this._PhotoLocationChooser.TabIndex = 6;
            this._PhotoLocationChooser.PathChanged += new System.EventHandler(this._PhotoLocationChooser_PathChanged);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(155, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Please Specify Photo Location:";
            // 
            // _GeoTagProTipTextBox
            // 
            this._GeoTagProTipTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._GeoTagProTipTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._GeoTagProTipTextBox.Location = new System.Drawing.Point(12, 13);
            this._GeoTagProTipTextBox.Margin = new System.Windows.Forms.Padding(12, 13, 12, 13);
            this._GeoTagProTipTextBox.Multiline = true;
            this._GeoTagProTipTextBox.Name = "_GeoTagProTipTextBox";
            this._GeoTagProTipTextBox.ReadOnly = true;
            this._GeoTagProTipTextBox.Size = new System.Drawing.Size(573, 49);
            this._GeoTagProTipTextBox.TabIndex = 6;
            this._GeoTagProTipTextBox.Text = "In order to import and geo-tag photos, you must have specified an LDC-to-RS data" +
    " export which contains Photo Geo-Locating Information.";
            // 
            // _ImportPhotosButton
            // 
            this._ImportPhotosButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportPhotosButton.AutoSize = true;
            this._ImportPhotosButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportPhotosButton.Enabled = false;
            this._ImportPhotosButton.Location = new System.Drawing.Point(455, 260);
            this._ImportPhotosButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportPhotosButton.Name = "_ImportPhotosButton";
            this._ImportPhotosButton.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportPhotosButton.Size = new System.Drawing.Size(139, 37);
            this._ImportPhotosButton.TabIndex = 9;
            this._ImportPhotosButton.Text = "Import Photos...";
            this._ImportPhotosButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ImportPhotosButton.UseVisualStyleBackColor = true;
            this._ImportPhotosButton.Click += new System.EventHandler(this._ImportPhotosButton_Click);
            // 
            // _PhotoCountLabel
            // 
            this._PhotoCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._PhotoCountLabel.AutoSize = true;
            this._PhotoCountLabel.Location = new System.Drawing.Point(491, 193);
            this._PhotoCountLabel.Name = "_PhotoCountLabel";
            this._PhotoCountLabel.Size = new System.Drawing.Size(103, 19);
            this._PhotoCountLabel.TabIndex = 10;
            this._PhotoCountLabel.Text = "[Photos Found]";
            this._PhotoCountLabel.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this._ImportLogsPictureBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._ImportLogLabel, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 79);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(591, 29);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // _ImportLogsPictureBox
            // 
            this._ImportLogsPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._ImportLogsPictureBox.InitialImage = null;
            this._ImportLogsPictureBox.Location = new System.Drawing.Point(569, 4);
            this._ImportLogsPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ImportLogsPictureBox.Name = "_ImportLogsPictureBox";
            this._ImportLogsPictureBox.Size = new System.Drawing.Size(19, 21);
            this._ImportLogsPictureBox.TabIndex = 3;
            this._ImportLogsPictureBox.TabStop = false;
            this._ImportLogsPictureBox.Visible = false;
            // 
            // _ImportLogLabel
            // 
            this._ImportLogLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ImportLogLabel.AutoSize = true;
            this._ImportLogLabel.Location = new System.Drawing.Point(380, 5);
            this._ImportLogLabel.Name = "_ImportLogLabel";
            this._ImportLogLabel.Size = new System.Drawing.Size(183, 19);
            this._ImportLogLabel.TabIndex = 4;
            this._ImportLogLabel.Text = "[No LDC-to-RS File Selected]";
            // 
            // ImportLDCForm
            // 
            this.AcceptButton = this._ImportLDCDataButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new System.Drawing.Size(611, 339);
            this.Controls.Add(this._RootTabControl);
            this.Icon = global::VELVATEC.Roadsoft.Core.LDC.Properties.Resources.ImportToDatabase_32x32;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportLDCForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Data From LDC";
            this.Load += new System.EventHandler(this.ImportLDCForm_Load);
            this._RecentFoldersTableLayoutPanel.ResumeLayout(false);
            this._RecentFoldersTableLayoutPanel.PerformLayout();
            this._RootTabControl.ResumeLayout(false);
            this._LDCDataTabPage.ResumeLayout(false);
            this._ImportTableLayoutPanel.ResumeLayout(false);
            this._ImportTableLayoutPanel.PerformLayout();
            this._ButtonsTableLayoutPanel.ResumeLayout(false);
            this._ButtonsTableLayoutPanel.PerformLayout();
            this._SelectedFileTableLayoutPanel.ResumeLayout(false);
            this._SelectedFileTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HasDataPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._HasGpsLogsPictureBox)).EndInit();
            this._PhotosTabPage.ResumeLayout(false);
            this._PhotosTableLayoutPanel.ResumeLayout(false);
            this._PhotosTableLayoutPanel.PerformLayout();
            this._ChooserTableLayoutPanel.ResumeLayout(false);
            this._ChooserTableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ImportLogsPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
