/*
 * Imports photos into the photo store after geotagging them from GPS logs. The user picks a GPS
 * log folder and a photo folder. Picking photos starts a background crawl in ThreadHelpers that
 * builds thumbnails and sorts each file into a checked "to import" group or an unchecked "already
 * imported" group, passing the list view updates to the UI thread in batches. The GPS/camera time
 * offset is edited through three up-down controls, debounced, kept in _TimeOffset, and shown as a
 * signed string that is also passed to exiftool. An import always runs in the same order: copy the
 * checked photos to a temp folder, run exiftool over it, add every temp file to the selected
 * album, then delete the temp files and re-enable the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Entities;
using DALRINOR.Entity.Storable;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Entities;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Tatuk;
using DALRINOR.Common;
using DALRINOR.Common.DB;
using DALRINOR.Common.PCL.Logging;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Core.LDC
{
    /// <summary>
    /// Provides a UI for external bulk photos.
    /// </summary>
    public class ImportPhotosForm : RSLDCBaseForm
    {
        /// <summary>
        /// Supplies the FilePhotoStoreManager that the crawl, the import and ClearPhotostore all go
        /// through; the constructor rejects null.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Cache for ExifToolLocation. It starts empty so that the first read resolves the path.
        /// </summary>
        private string _ExifToolLocation = string.Empty;
        private RoadsoftModuleType _RoadsoftModuleType;
        /// <summary>
        /// Starts non-zero on purpose. The constructor then assigns zero through the TimeOffset
        /// setter, and because the values differ the setter runs and syncs the up-downs and the
        /// label.
        /// </summary>
        private TimeSpan _TimeOffset = TimeSpan.FromSeconds(42);
        /// <summary>
        /// Root temp folder for copied photos. Every file under it, subfolders included, is
        /// imported and later deleted.
        /// </summary>
        private string _TempPhotosFolder;
        /// <summary>
        /// Holds the photos that will be imported. Only the checked items in this group are copied.
        /// </summary>
        private ListViewGroup _ImportLVGroup;
        private ListViewGroup _AlreadyImportedLVGroup;
        /// <summary>
        /// Subfolder of the temp root for photos that already carry a location. Being inside the
        /// root, it is removed whenever the root is deleted.
        /// </summary>
        private string _TempGeoTaggedPhotosFolder;
        /// <summary>
        /// Album choices for the combo box. The CreateNewInfo entry is always at index 0.
        /// </summary>
        private BindingList<PhotoStoreAlbumInfo> _AlbumInfosList;

        ///<summary>
        /// Initializes a new instance of the form.
        ///</summary>
        public ImportPhotosForm(string gpsLogsLocation, ViewManager viewManager, RoadsoftModuleType roadsoftModuleType)
        {
            // A null ViewManager is rejected before any control is built, because the crawl and
            // the import both need its FilePhotoStoreManager.
            if (viewManager == null)
            {
                throw new CoreException("ViewManager Cannot be null.");
            }
            InitializeComponent();
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _ImportButton.Image = Properties.Resources.ImportToDatabase_16x16;

            this._ViewManager = viewManager;
            _RoadsoftModuleType = roadsoftModuleType;

            // When the caller supplies a log folder the chooser is locked to it. The chooser stays
            // editable only when the given path is empty.
            _GPSLogsLocationChooser.Path = gpsLogsLocation;
            (_GPSLogsLocationChooser as Control)
                .Enabled = gpsLogsLocation.IsNullOrEmpty();
            // With the field at 42 seconds, this assignment always differs, so the up-downs and
            // the offset label start at zero.
            this.TimeOffset = TimeSpan.FromSeconds(0);

            // The two groups are created once here. The crawl assigns every list item to one of
            // them.
            _ImportLVGroup = new ListViewGroup("Photos To Import");
            _ImportLVGroup.HeaderAlignment = HorizontalAlignment.Left;
            _PhotosListView.Groups.Add(_ImportLVGroup);

            _AlreadyImportedLVGroup = new ListViewGroup("Already Imported Photos");
            _AlreadyImportedLVGroup.HeaderAlignment = HorizontalAlignment.Left;
            _PhotosListView.Groups.Add(_AlreadyImportedLVGroup);

            // Both temp folders sit under the system temp path. The geotagged folder is nested so
            // one recursive delete or enumeration covers both.
            _TempPhotosFolder = Path.Combine(Path.GetTempPath(), @"RSPhotoImport");
            _TempGeoTaggedPhotosFolder = Path.Combine(_TempPhotosFolder,@"PreGeoLocated");
        }

        private string ExifToolLocation
        {
            get
            {
                // Resolved lazily on first use to exiftool.exe in the directory of the map
                // assembly, then cached in the field.
                if (_ExifToolLocation.IsNullOrEmpty())
                {
                    var exiftoolDir = Path.GetDirectoryName(CoreUtils.VELVATECRoadsoftMapAssembly.Location);
                    var exifLoc = Path.Combine(exiftoolDir, "exiftool.exe");
                    _ExifToolLocation = exifLoc;
                }
                return _ExifToolLocation;
            }
        }

        private string GpsLogsLocation
        {
            [DebuggerStepThrough]
            get { return _GPSLogsLocationChooser.Path; }
        }

        private bool HasLogs
        {
            get
            {
                // True only when a path is set and at least one .log file exists anywhere beneath
                // it. FirstOrDefault yields null when none is found. If the folder does not exist,
                // EnumerateFiles throws; the calling handlers catch that and display it.
                if (!GpsLogsLocation.IsNullOrEmpty()
                    && !Directory.EnumerateFiles(GpsLogsLocation, @"*.log", SearchOption.AllDirectories).FirstOrDefault().IsNullOrEmpty()
                    )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private bool HasPhotos
        {
            get
            {
                // Tries each extension from PhotoStoreManager.ImageExtensions as a "*ext" pattern,
                // searching recursively. It returns true on the first match, so it stops early
                // rather than scanning the whole tree.
                if (!this.PhotosLocation.IsNullOrEmpty())
                {
                    foreach (var imageExtension in PhotoStoreManager.ImageExtensions)
                    {
                        var globString = "*" + imageExtension;
                        if (!Directory.EnumerateFiles(this.PhotosLocation,
                            globString,
                            SearchOption.AllDirectories)
                            .FirstOrDefault().IsNullOrEmpty())
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        private string PhotosLocation
        {
            [DebuggerStepThrough]
            get { return _PhotoLocationChooser.Path; }
        }

        private string TempGeoTaggedPhotosPath
        {
            [DebuggerStepThrough]
            get { return _TempGeoTaggedPhotosFolder; }
        }

        private string TempPhotosPath
        {
            [DebuggerStepThrough]
            get { return _TempPhotosFolder; }
        }

        private TimeSpan TimeOffset
        {
            [DebuggerStepThrough]
            get
            {
                return this._TimeOffset;
            }
            set
            {
                // Writes back only on a real change. Inside the hush scope keyed on the new
                // offset, the ValueChanged handler sees the key and returns, so pushing the values
                // into the up-downs does not schedule another update.
                if (_TimeOffset != value)
                {
                    _TimeOffset = value;
                    using (new HushHelper(_TimeOffset))
                    {
                        // The normalized components are written back. For example, entering 0 h 60
                        // min 0 s gives 01:00:00, and the up-downs then show 1 h 0 min 0 s.
                        _HoursOffsetUpDown.Value = _TimeOffset.Hours;
                        _MinutesOffsetUpDown.Value = _TimeOffset.Minutes;
                        _SecondsOffsetUpDown.Value = _TimeOffset.Seconds;
                    }
                    this.SetOffsetLabel();
                }
            }
        }

        private void _AlbumCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var selectedInfo = _AlbumCombobox.SelectedItem as PhotoStoreAlbumInfo;
                if (selectedInfo == null)
                {
                    //Nothing selected.
                    return;
                }
                // The name and description panel shows only while the "create new" entry is
                // selected. Showing or hiding it fires VisibleChanged, which refills the default
                // texts.
                _NewAlbumTableLayoutPanel.Visible = selectedInfo == PhotoStoreAlbumInfo.CreateNewInfo;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ImportPhotosForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Loads the existing albums and puts the "create new" entry first, then selects
                // it. That selection shows the new-album panel, so the default name and
                // description are filled on load.
                _AlbumInfosList = new BindingList<PhotoStoreAlbumInfo>(
                    PhotoStoreAlbum.GetAlbumInfos(CoreUtils.GlobalUserInfo.ConnectionInfo)
                    .ToList());
                _AlbumInfosList.Insert(0, PhotoStoreAlbumInfo.CreateNewInfo);
                _AlbumCombobox.DataSource = _AlbumInfosList;
                _AlbumCombobox.SelectedItem = PhotoStoreAlbumInfo.CreateNewInfo;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _GPSLogsLocationChooser_PathChanged(object sender, EventArgs e)
        {
            try
            {
                ToggleImportButtonEnabled();
                // The import button state is updated before the tooltip check, so an empty folder
                // disables the button and also warns the user.
                if (!HasLogs)
                {
                    _ToolTips.Show("No GPS logs found here.", _GPSLogsLocationChooser, 2000);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }											
        }

        private void _ImportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Logs are checked before photos, so only the first missing input is reported. In
                // each message the path sits between blank lines.
                if (!HasLogs)
                {
                    var message = string.Format(@"No GPS logs were found in {0}{0}{1}{0}{0}",
                        Environment.NewLine,GpsLogsLocation);
                    MessageBox.Show(this, message, @"No GPS Logs Found.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (!HasPhotos)
                {
                    var message = string.Format(@"No photos were found in {0}{0}{1}{0}{0}",
                        Environment.NewLine, PhotosLocation);
                    MessageBox.Show(this, message, @"No Photos Found.",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // Runs synchronously on the UI thread. ImportPhotos wraps any failure, and the
                    // catch below displays it.
                    this.ImportPhotos();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _NewAlbumTableLayoutPanel_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                this.PopulateNewAlbumInfo();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
                
        }

        private void _PhotoLocationChooser_PathChanged(object sender, EventArgs e)
        {
            try
            {
                ToggleImportButtonEnabled();
                // A folder with photos immediately starts the thumbnail crawl. A folder without
                // photos only shows the tooltip and leaves any earlier preview in place.
                if (!HasPhotos)
                {
                    _ToolTips.Show("No photos found here.", _PhotoLocationChooser, 2000);
                }
                else
                {
                    this.PopulatePhotoPreview(this.PhotosLocation);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

        }

        private void _OffsetPosNegRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the displayed sign changes here. The stored offset is untouched, and the
                // sign is worked out again from the radio button each time the label is built.
                this.SetOffsetLabel();

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

        }	

        private void _TimeOffsetUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns while the TimeOffset setter is writing the up-downs, so its own updates
                // are not treated as user input.
                if (HushHelper.IsKeyHushed(this._TimeOffset))
                {
                    return;
                }
                const string timeOffsetDelayedEventKey = "TimeOffsetValues";

                // All three up-downs share one key. A burst of changes therefore schedules a
                // single update after a 500 delay, and that update reads all three values when it
                // runs.
                if (!DelayedEventHandler.DelayedEvent(sender, timeOffsetDelayedEventKey))
                {
                    DelayedEventHandler.DelayedEvent(sender, timeOffsetDelayedEventKey, SynchronizationContext.Current, 500,
                        () =>
                        {
                            var hours = (int)_HoursOffsetUpDown.Value;
                            var minutes = (int)_MinutesOffsetUpDown.Value;
                            var seconds = (int)_SecondsOffsetUpDown.Value;
                            // Each component may be negative, down to -24 h, -60 min and -60 s,
                            // and TimeSpan adds them together. For example, 1 h and -30 min gives
                            // 00:30:00.
                            var newOffset = new TimeSpan(hours, minutes, seconds);
                            this.TimeOffset = newOffset;
                        }, true);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ClearPhotostore()
        {
            // Deletes every stored photo for this form's module type, one at a time through the
            // photo store manager.
            var photos = this._ViewManager.FilePhotoStoreManager.GetPhotos(_RoadsoftModuleType);
            foreach (var ent in photos)
            {
                this._ViewManager.FilePhotoStoreManager.DeletePhoto(ent);
            }
        }

        private void CopyPhotosToTemp()
        {
            // Create new temporary directory.
            if (Directory.Exists(TempPhotosPath))
            {
                //Delete in case of prior crash.
                Directory.Delete(TempPhotosPath, true);
            }
            // Any leftover folder is removed first so that a previous run cannot add stray files
            // to this import.
            Directory.CreateDirectory(TempPhotosPath);

            //Create new temporary directory for geo-located images
            if (Directory.Exists(TempGeoTaggedPhotosPath))
            {
                //Delete in case of prior crash.
                Directory.Delete(TempGeoTaggedPhotosPath, true);
            }
            Directory.CreateDirectory(TempGeoTaggedPhotosPath);

            // Copy selected images there.

            //check drive space.
            var totalFileSize = 0L;
            // Sums the sizes of the checked photos, read from each item's Tag (the full source
            // path). The copy is refused before it starts if the temp drive has less free space
            // than that total.
            foreach (var lvi in _ImportLVGroup.Items.AsEnumerable().Where(lvi => lvi.Checked))
            {
                var fi = new FileInfo((string)lvi.Tag);
                totalFileSize += fi.Length;
            }
            var tempPhotoDirectoryRoot = Path.GetPathRoot(TempPhotosPath);
            var di = new DriveInfo(tempPhotoDirectoryRoot);
            if (di.AvailableFreeSpace < totalFileSize)
            {
                throw new PhotoStoreException(
                    $"There is insufficient space on the {di.Name} drive to temporarily copy the images. {totalFileSize} bytes required but only {di.AvailableFreeSpace} availble.");
            }

            var i = 0;
            var numImages = _ImportLVGroup.Items.AsEnumerable().Where(lvi => lvi.Checked).Count();

            foreach (var lvi in _ImportLVGroup.Items.AsEnumerable().Where(lvi => lvi.Checked))
            {
                var fullFileName = (string)lvi.Tag;
                var imageLocation = PhotoStoreManager.GetImageLocation(fullFileName);
                string destFileName = string.Empty;

                // Photos that already have a location go to the PreGeoLocated subfolder and the
                // rest go to the root. The import step still enumerates both.
                if (imageLocation != Coordinate2D.Empty)
                {
                    destFileName = Path.Combine(TempGeoTaggedPhotosPath, Path.GetFileName(fullFileName));
                }
                else
                {
                    destFileName = Path.Combine(TempPhotosPath, Path.GetFileName(fullFileName));
                }

                // Only the file name is kept and overwrite is on, so a later photo with the same
                // name replaces an earlier copy in the same folder.
                File.Copy(fullFileName, destFileName, true);
                i++;
                // The progress text updates every tenth file. For example, 25 files give updates
                // at 10 and 20.
                if (i % 10 == 0)
                {
                    UpdateProgressSpinnerText(string.Format(@"Copying photos from device...{0} of {1}", i, numImages));
                }
            }
        }

        private void DeleteTempFiles()
        {
            // Only files are deleted; the folders stay and are removed at the start of the next
            // copy. A file that cannot be deleted is traced and skipped, so the rest are still
            // removed.
            foreach (var fullFilename in Directory.EnumerateFiles(TempPhotosPath, "*.*", SearchOption.AllDirectories))
            {
                try
                {
                    File.Delete(fullFilename);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
                        ") trying to delete file '" + fullFilename + "': " + ex.ToHumanReadableString(), typeof(ImportPhotosForm).Name);
                }
            }
        }

        private void ImportPhotos()
        {
            Cursor.Current = Cursors.WaitCursor;
            _ProgressSpinner.Text = @"Importing...";
            _ProgressSpinner.Visible = true;
            // Controls are disabled before the long synchronous work and re-enabled in the inner
            // finally.
            this.ToggleControls(false);
            System.Threading.Thread.Sleep(750);
            try
            {
                UpdateProgressSpinnerText("Copying photos from device...");
                // The order matters: exiftool works on the copies in the temp root, and the
                // database step reads whatever files the first two steps left there.
                this.CopyPhotosToTemp();
                UpdateProgressSpinnerText("Geo-Tagging Photos...");
                this.GeoTagTempPhotos();
                UpdateProgressSpinnerText("Loading Photos to Database...");
                this.ImportPhotosToDatabase();

            }
            catch (Exception ex)
            {
                // Any failure is rethrown as PhotoStoreException with the original as its inner
                // exception. The finally blocks still run first.
                throw new PhotoStoreException("Failed importing photos.", ex);
            }
            finally
            {
                // The nested finally restores the cursor, the spinner and the controls even if
                // cleanup itself throws.
                try
                {
                    UpdateProgressSpinnerText("Cleaning up...");
                    this.DeleteTempFiles();
                }
                finally
                {
                    this.DoOnUIThread(() =>
                    {
                        Cursor.Current = Cursors.Default;
                        _ProgressSpinner.Visible = false;
                        this.ToggleControls(true);
                        _PhotoCountLabel.Text = string.Empty;
                    });
                }
            }
        }

        private void GeoTagTempPhotos()
        {
            using (var pr = new Process())
            {
                // Passes the *.log files in the top level of the log folder to geotag, and the
                // signed offset string to geosync. HasLogs also counts logs in subfolders, but
                // this pattern does not reach them. Calling SetOffsetLabel here also refreshes the
                // label.
                var arguments =
                    string.Format(@"-fast2 -geotag ""{0}"" -geosync={1} ""{2}""",
                        Path.Combine(GpsLogsLocation, @"*.log"),
                        SetOffsetLabel(),
                        TempPhotosPath);
                pr.StartInfo.FileName = ExifToolLocation;
                pr.StartInfo.CreateNoWindow = false;
                pr.StartInfo.Arguments = arguments;
                pr.Start();
                // Blocks until exiftool ends, and any non-zero exit code becomes a
                // PhotoStoreException. This means a failed geotag stops the import before anything
                // reaches the database.
                pr.WaitForExit();
                if (pr.ExitCode != 0)
                {
                    throw new PhotoStoreException(@"Exiftool returned non-zero return code: " + pr.ExitCode);
                }
            }
        }

        private void ImportPhotosToDatabase()
        {
            // The target album is the current combo selection, and its ID goes to every AddPhoto
            // call.
            var photoStoreAlbum = (PhotoStoreAlbumInfo)_AlbumCombobox.SelectedItem;
            if (photoStoreAlbum == PhotoStoreAlbumInfo.CreateNewInfo)
            {
                throw new PhotoStoreException(@"You need to code the part where you create a new album.");
            }

            var importFailures = new List<string>();
            // Adds every file under the temp root, including the pre-located subfolder, with the
            // module type, a zero value, the album ID, the path and an empty string. Photos that
            // come back without a location are collected in importFailures and skipped.
            foreach (var fullFileName in Directory.EnumerateFiles(TempPhotosPath, @"*.*", SearchOption.AllDirectories))
            {
                var importedPhoto = (PhotoStoreFile)this._ViewManager.FilePhotoStoreManager.AddPhoto(_RoadsoftModuleType, 0, photoStoreAlbum.ID, fullFileName, string.Empty);
                if (importedPhoto.Location == Coordinate2D.Empty)
                {
                    importFailures.Add(fullFileName);
                    continue;
                }
            }
        }
        
        private void PopulateNewAlbumInfo()
        {
            // Both texts use the same moment and a yyyy-MMM-dd pattern, so the default name and
            // description always show the same day.
            var now = DateTime.Now;
            _NewAlbumNameTextbox.Text = string.Format(@"[{0}] Imported {1}",
                _RoadsoftModuleType,
                now.ToString("yyyy-MMM-dd"));
            _NewAlbumDescriptionTextBox.Text = string.Format(@"Photos import on {0} for the {1} module.",
                now.ToString(@"yyyy-MMM-dd"),
                _RoadsoftModuleType);
        }

        private void PopulatePhotoPreview(string photosLocation)
        {
            // Clears the earlier preview before a new crawl. The old thumbnails are disposed
            // before the image list is emptied, so their GDI resources are released.
            this.ToggleControls(false);
            _PhotosListView.Clear();
            foreach (var img in _PreviewImageList.Images)
            {
                (img as Image).Dispose();
            }
            _PreviewImageList.Images.Clear();
            _PhotosTableLayoutPanel.Visible = true;
            _PhotosTableLayoutPanel.Enabled = false;
            System.Threading.Thread.Sleep(25);
            // Runs the crawl through delegate BeginInvoke, so the UI thread stays free. The crawl
            // sends its list updates back to the UI thread itself.
            Action<string, ImportPhotosForm> crawlFileSystem = ThreadHelpers.CrawlFSPopulateListView;
            var callback =
            new AsyncCallback
                (
                    (ar) =>
                    {
                        try
                        {
                            // EndInvoke rethrows any error from the crawl. That error is shown on
                            // the UI thread, and the controls below are restored either way.
                            crawlFileSystem.EndInvoke(ar);
                        }
                        catch (Exception ex)
                        {
                            this.DoOnUIThread(() => ex.DisplayException(this));
                        }
                        this.DoOnUIThread(() =>
                        {
                            // The photo panel stays visible and enabled only when the crawl found
                            // at least one item. The import button is then re-evaluated against
                            // the current folders.
                            _PhotosTableLayoutPanel.Enabled = _PhotosTableLayoutPanel.Visible = (_PhotosListView.Items.Count > 0);
                            this.ToggleControls(true);
                            this.ToggleImportButtonEnabled();
                        });
                    }
                );
            crawlFileSystem.BeginInvoke(photosLocation, this, callback, null);
        }

        private void UpdateProgressSpinnerText(string fileName)
        {
            this.DoOnUIThread(() =>
            {
                // Goes through DoOnUIThread because the copy step and the final cleanup call this
                // as well. Refresh forces the new text to paint at once.
                _ProgressSpinner.Text = $"{fileName}";
                _ProgressSpinner.Refresh();
            });
        }

        private string SetOffsetLabel()
        {
            // The sign is "+" when the positive button agrees with the offset's own sign and "-"
            // otherwise; the magnitude comes from Duration. For example, -00:05:00 with "+"
            // checked gives "-00:05:00", and with "-" checked gives "+00:05:00".
            var labelText = string.Format(@"{0}{1}",
                (this._OffsetPositiveRadioButton.Checked == (_TimeOffset >= TimeSpan.Zero)) ? @"+" : @"-",
                _TimeOffset.Duration().ToString());
            _TimeOffsetLabel.Text = labelText;
            return labelText;
        }

        private void ToggleControls(bool enabled)
        {
            // Cancel is not in this set, so it keeps whatever state it already had.
            _ImportButton.Enabled = enabled;
            _ChooserTableLayoutPanel.Enabled = enabled;
            _OffsetTableLayoutPanel.Enabled = enabled;
            _PhotosTableLayoutPanel.Enabled = enabled;
            _AlbumTableLayoutPanel.Enabled = enabled;
        }

        private void ToggleImportButtonEnabled()
        {
            // Import is enabled only when both folders currently contain matching files. Each call
            // enumerates both folders again.
            _ImportButton.Enabled = this.HasLogs && this.HasPhotos;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._PhotoCountLabel = new System.Windows.Forms.Label();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ImportButton = new System.Windows.Forms.Button();
            this._ChooserTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PhotoLocationChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
            this.label2 = new System.Windows.Forms.Label();
            this._GPSLogsLocationChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
            this._GPSLogsLabel = new System.Windows.Forms.Label();
            this._HoursOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this._OffsetTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TimeOffsetLabel = new System.Windows.Forms.Label();
            this._OffsetPosNegTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._OffsetNegativeRadioButton = new System.Windows.Forms.RadioButton();
            this._OffsetPositiveRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._SecondsOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this._MinutesOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._PhotosTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PhotosListView = new System.Windows.Forms.ListView();
            this._PreviewImageList = new System.Windows.Forms.ImageList(this.components);
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ProgressSpinner = new DALRINOR.WinForms.Controls.ProgressSpinnerControl(this.components);
            this._AlbumTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._AlbumCombobox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this._NewAlbumTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._NewAlbumDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._NewAlbumNameTextbox = new System.Windows.Forms.TextBox();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._ChooserTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HoursOffsetUpDown)).BeginInit();
            this._OffsetTableLayoutPanel.SuspendLayout();
            this._OffsetPosNegTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SecondsOffsetUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._MinutesOffsetUpDown)).BeginInit();
            this._PhotosTableLayoutPanel.SuspendLayout();
            this._RootTableLayoutPanel.SuspendLayout();
            this._ButtonsTableLayoutPanel.SuspendLayout();
            this._AlbumTableLayoutPanel.SuspendLayout();
            this._NewAlbumTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _PhotoCountLabel
            // 
            this._PhotoCountLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._PhotoCountLabel.AutoSize = true;
            this._PhotoCountLabel.Location = new System.Drawing.Point(3, 0);
            this._PhotoCountLabel.Name = "_PhotoCountLabel";
            this._PhotoCountLabel.Size = new System.Drawing.Size(102, 13);
            this._PhotoCountLabel.TabIndex = 7;
            this._PhotoCountLabel.Text = "No Photos Selected";
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Enabled = false;
            this._CancelButton.Location = new System.Drawing.Point(603, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ImportButton
            // 
            this._ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportButton.AutoSize = true;
            this._ImportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportButton.Enabled = false;
            this._ImportButton.Location = new System.Drawing.Point(496, 3);
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.Padding = new System.Windows.Forms.Padding(3);
            this._ImportButton.Size = new System.Drawing.Size(101, 29);
            this._ImportButton.TabIndex = 3;
            this._ImportButton.Text = "ImportPhotos";
            this._ImportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ImportButton.UseVisualStyleBackColor = true;
            this._ImportButton.Click += new System.EventHandler(this._ImportButton_Click);
            // 
            // _ChooserTableLayoutPanel
            // 
            this._ChooserTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ChooserTableLayoutPanel.AutoSize = true;
            this._ChooserTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ChooserTableLayoutPanel.ColumnCount = 2;
            this._ChooserTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ChooserTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ChooserTableLayoutPanel.Controls.Add(this._PhotoLocationChooser, 1, 1);
            this._ChooserTableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this._ChooserTableLayoutPanel.Controls.Add(this._GPSLogsLocationChooser, 1, 0);
            this._ChooserTableLayoutPanel.Controls.Add(this._GPSLogsLabel, 0, 0);
            this._ChooserTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._ChooserTableLayoutPanel.Name = "_ChooserTableLayoutPanel";
            this._ChooserTableLayoutPanel.RowCount = 2;
            this._ChooserTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ChooserTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ChooserTableLayoutPanel.Size = new System.Drawing.Size(509, 72);
            this._ChooserTableLayoutPanel.TabIndex = 2;
            // 
            // _PhotoLocationChooser
            // 
            this._PhotoLocationChooser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PhotoLocationChooser.BrowseCaption = "Locate your top-level photo folder (sub folders will be traversed)";
            this._PhotoLocationChooser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this._PhotoLocationChooser.Label = "";
            this._PhotoLocationChooser.Location = new System.Drawing.Point(111, 39);
            this._PhotoLocationChooser.MinimumSize = new System.Drawing.Size(128, 30);
            this._PhotoLocationChooser.Name = "_PhotoLocationChooser";
            this._PhotoLocationChooser.Size = new System.Drawing.Size(395, 30);
            this._PhotoLocationChooser.TabIndex = 6;
            this._PhotoLocationChooser.PathChanged += new System.EventHandler(this._PhotoLocationChooser_PathChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Path to Photos:";
            // 
            // _GPSLogsLocationChooser
            // 
            this._GPSLogsLocationChooser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._GPSLogsLocationChooser.BrowseCaption = "Locate your GPS Logs Folder:";
            this._GPSLogsLocationChooser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this._GPSLogsLocationChooser.Label = "";
            this._GPSLogsLocationChooser.Location = new System.Drawing.Point(111, 3);
            this._GPSLogsLocationChooser.MinimumSize = new System.Drawing.Size(128, 30);
            this._GPSLogsLocationChooser.Name = "_GPSLogsLocationChooser";
            this._GPSLogsLocationChooser.Size = new System.Drawing.Size(395, 30);
            this._GPSLogsLocationChooser.TabIndex = 3;
            this._GPSLogsLocationChooser.PathChanged += new System.EventHandler(this._GPSLogsLocationChooser_PathChanged);
            // 
            // _GPSLogsLabel
            // 
            this._GPSLogsLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._GPSLogsLabel.AutoSize = true;
            this._GPSLogsLabel.Location = new System.Drawing.Point(3, 11);
            this._GPSLogsLabel.Name = "_GPSLogsLabel";
            this._GPSLogsLabel.Size = new System.Drawing.Size(102, 13);
            this._GPSLogsLabel.TabIndex = 4;
            this._GPSLogsLabel.Text = "GPS Logs Location:";
            // 
            // _HoursOffsetUpDown
            // 
            this._HoursOffsetUpDown.Location = new System.Drawing.Point(102, 42);
            this._HoursOffsetUpDown.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this._HoursOffsetUpDown.Minimum = new decimal(new int[] {
            24,
            0,
            0,
            -2147483648});
            this._HoursOffsetUpDown.Name = "_HoursOffsetUpDown";
            this._HoursOffsetUpDown.Size = new System.Drawing.Size(56, 20);
            this._HoursOffsetUpDown.TabIndex = 3;
            this._HoursOffsetUpDown.ValueChanged += new System.EventHandler(this._TimeOffsetUpDown_ValueChanged);
            // 
            // _OffsetTableLayoutPanel
            // 
            this._OffsetTableLayoutPanel.AutoSize = true;
            this._OffsetTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OffsetTableLayoutPanel.ColumnCount = 2;
            this._OffsetTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._OffsetTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._OffsetTableLayoutPanel.Controls.Add(this._TimeOffsetLabel, 0, 5);
            this._OffsetTableLayoutPanel.Controls.Add(this._OffsetPosNegTableLayoutPanel, 1, 1);
            this._OffsetTableLayoutPanel.Controls.Add(this._SecondsOffsetUpDown, 1, 4);
            this._OffsetTableLayoutPanel.Controls.Add(this._MinutesOffsetUpDown, 1, 3);
            this._OffsetTableLayoutPanel.Controls.Add(this.label6, 0, 4);
            this._OffsetTableLayoutPanel.Controls.Add(this._HoursOffsetUpDown, 1, 2);
            this._OffsetTableLayoutPanel.Controls.Add(this.label3, 0, 3);
            this._OffsetTableLayoutPanel.Controls.Add(this.label5, 0, 2);
            this._OffsetTableLayoutPanel.Controls.Add(this.label4, 0, 0);
            this._OffsetTableLayoutPanel.Location = new System.Drawing.Point(518, 3);
            this._OffsetTableLayoutPanel.Name = "_OffsetTableLayoutPanel";
            this._OffsetTableLayoutPanel.RowCount = 6;
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._OffsetTableLayoutPanel.Size = new System.Drawing.Size(163, 137);
            this._OffsetTableLayoutPanel.TabIndex = 4;
            // 
            // _TimeOffsetLabel
            // 
            this._TimeOffsetLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._TimeOffsetLabel.AutoSize = true;
            this._OffsetTableLayoutPanel.SetColumnSpan(this._TimeOffsetLabel, 2);
            this._TimeOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._TimeOffsetLabel.Location = new System.Drawing.Point(92, 120);
            this._TimeOffsetLabel.Name = "_TimeOffsetLabel";
            this._TimeOffsetLabel.Size = new System.Drawing.Size(68, 13);
            this._TimeOffsetLabel.TabIndex = 11;
            this._TimeOffsetLabel.Text = "+ 00:00:00";
            // 
            // _OffsetPosNegTableLayoutPanel
            // 
            this._OffsetPosNegTableLayoutPanel.AutoSize = true;
            this._OffsetPosNegTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OffsetPosNegTableLayoutPanel.ColumnCount = 3;
            this._OffsetPosNegTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._OffsetPosNegTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._OffsetPosNegTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._OffsetPosNegTableLayoutPanel.Controls.Add(this._OffsetNegativeRadioButton, 2, 0);
            this._OffsetPosNegTableLayoutPanel.Controls.Add(this._OffsetPositiveRadioButton, 0, 0);
            this._OffsetPosNegTableLayoutPanel.Controls.Add(this.label1, 1, 0);
            this._OffsetPosNegTableLayoutPanel.Location = new System.Drawing.Point(99, 13);
            this._OffsetPosNegTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._OffsetPosNegTableLayoutPanel.Name = "_OffsetPosNegTableLayoutPanel";
            this._OffsetPosNegTableLayoutPanel.RowCount = 1;
            this._OffsetPosNegTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetPosNegTableLayoutPanel.Size = new System.Drawing.Size(64, 26);
            this._OffsetPosNegTableLayoutPanel.TabIndex = 7;
            // 
            // _OffsetNegativeRadioButton
            // 
            this._OffsetNegativeRadioButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._OffsetNegativeRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._OffsetNegativeRadioButton.Location = new System.Drawing.Point(41, 3);
            this._OffsetNegativeRadioButton.Name = "_OffsetNegativeRadioButton";
            this._OffsetNegativeRadioButton.Size = new System.Drawing.Size(20, 20);
            this._OffsetNegativeRadioButton.TabIndex = 1;
            this._OffsetNegativeRadioButton.Text = "-";
            this._OffsetNegativeRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._OffsetNegativeRadioButton.UseVisualStyleBackColor = true;
            // 
            // _OffsetPositiveRadioButton
            // 
            this._OffsetPositiveRadioButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._OffsetPositiveRadioButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._OffsetPositiveRadioButton.Checked = true;
            this._OffsetPositiveRadioButton.Location = new System.Drawing.Point(3, 3);
            this._OffsetPositiveRadioButton.Name = "_OffsetPositiveRadioButton";
            this._OffsetPositiveRadioButton.Size = new System.Drawing.Size(20, 20);
            this._OffsetPositiveRadioButton.TabIndex = 0;
            this._OffsetPositiveRadioButton.TabStop = true;
            this._OffsetPositiveRadioButton.Text = "+";
            this._OffsetPositiveRadioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._OffsetPositiveRadioButton.UseVisualStyleBackColor = true;
            this._OffsetPositiveRadioButton.CheckedChanged += new System.EventHandler(this._OffsetPosNegRadioButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 6);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "/";
            // 
            // _SecondsOffsetUpDown
            // 
            this._SecondsOffsetUpDown.Location = new System.Drawing.Point(102, 94);
            this._SecondsOffsetUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._SecondsOffsetUpDown.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this._SecondsOffsetUpDown.Name = "_SecondsOffsetUpDown";
            this._SecondsOffsetUpDown.Size = new System.Drawing.Size(56, 20);
            this._SecondsOffsetUpDown.TabIndex = 10;
            this._SecondsOffsetUpDown.ValueChanged += new System.EventHandler(this._TimeOffsetUpDown_ValueChanged);
            // 
            // _MinutesOffsetUpDown
            // 
            this._MinutesOffsetUpDown.Location = new System.Drawing.Point(102, 68);
            this._MinutesOffsetUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._MinutesOffsetUpDown.Minimum = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            this._MinutesOffsetUpDown.Name = "_MinutesOffsetUpDown";
            this._MinutesOffsetUpDown.Size = new System.Drawing.Size(56, 20);
            this._MinutesOffsetUpDown.TabIndex = 9;
            this._MinutesOffsetUpDown.ValueChanged += new System.EventHandler(this._TimeOffsetUpDown_ValueChanged);
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 97);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Seconds:";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(49, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Minutes:";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(58, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Hours:";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this._OffsetTableLayoutPanel.SetColumnSpan(this.label4, 2);
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "GPS / Camera Time Offset";
            // 
            // _PhotosTableLayoutPanel
            // 
            this._PhotosTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.SetColumnSpan(this._PhotosTableLayoutPanel, 2);
            this._PhotosTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._PhotosTableLayoutPanel.Controls.Add(this._PhotosListView, 0, 1);
            this._PhotosTableLayoutPanel.Controls.Add(this._PhotoCountLabel, 0, 0);
            this._PhotosTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PhotosTableLayoutPanel.Location = new System.Drawing.Point(3, 146);
            this._PhotosTableLayoutPanel.Name = "_PhotosTableLayoutPanel";
            this._PhotosTableLayoutPanel.RowCount = 2;
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PhotosTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._PhotosTableLayoutPanel.Size = new System.Drawing.Size(678, 299);
            this._PhotosTableLayoutPanel.TabIndex = 5;
            this._PhotosTableLayoutPanel.Visible = false;
            // 
            // _PhotosListView
            // 
            this._PhotosListView.CheckBoxes = true;
            this._PhotosListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PhotosListView.LargeImageList = this._PreviewImageList;
            this._PhotosListView.Location = new System.Drawing.Point(3, 16);
            this._PhotosListView.Name = "_PhotosListView";
            this._PhotosListView.Size = new System.Drawing.Size(672, 280);
            this._PhotosListView.TabIndex = 0;
            this._PhotosListView.TileSize = new System.Drawing.Size(128, 128);
            this._PhotosListView.UseCompatibleStateImageBehavior = false;
            // 
            // _PreviewImageList
            // 
            this._PreviewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this._PreviewImageList.ImageSize = new System.Drawing.Size(128, 128);
            this._PreviewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.AutoSize = true;
            this._RootTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RootTableLayoutPanel.ColumnCount = 2;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._RootTableLayoutPanel.Controls.Add(this._ButtonsTableLayoutPanel, 0, 3);
            this._RootTableLayoutPanel.Controls.Add(this._OffsetTableLayoutPanel, 1, 0);
            this._RootTableLayoutPanel.Controls.Add(this._ChooserTableLayoutPanel, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._PhotosTableLayoutPanel, 0, 1);
            this._RootTableLayoutPanel.Controls.Add(this._AlbumTableLayoutPanel, 0, 2);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 4;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(684, 634);
            this._RootTableLayoutPanel.TabIndex = 6;
            // 
            // _ButtonsTableLayoutPanel
            // 
            this._ButtonsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonsTableLayoutPanel.AutoSize = true;
            this._ButtonsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButtonsTableLayoutPanel.ColumnCount = 3;
            this._RootTableLayoutPanel.SetColumnSpan(this._ButtonsTableLayoutPanel, 2);
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.Controls.Add(this._ImportButton, 1, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._CancelButton, 2, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._ProgressSpinner, 0, 0);
            this._ButtonsTableLayoutPanel.Location = new System.Drawing.Point(3, 596);
            this._ButtonsTableLayoutPanel.Name = "_ButtonsTableLayoutPanel";
            this._ButtonsTableLayoutPanel.RowCount = 1;
            this._ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ButtonsTableLayoutPanel.Size = new System.Drawing.Size(678, 35);
            this._ButtonsTableLayoutPanel.TabIndex = 7;
            // 
            // _ProgressSpinner
            // 
            this._ProgressSpinner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._ProgressSpinner.AnimationSpeed = ((short)(25));
            this._ProgressSpinner.BackColor = System.Drawing.SystemColors.Control;
            this._ProgressSpinner.CirclesColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
            this._ProgressSpinner.IsTransperant = false;
            this._ProgressSpinner.Location = new System.Drawing.Point(3, 9);
            this._ProgressSpinner.Name = "_ProgressSpinner";
            this._ProgressSpinner.Size = new System.Drawing.Size(192, 23);
            this._ProgressSpinner.TabIndex = 10;
            this._ProgressSpinner.Text = "Ready";
            this._ProgressSpinner.Visible = false;
            // 
            // _AlbumTableLayoutPanel
            // 
            this._AlbumTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._AlbumTableLayoutPanel.AutoSize = true;
            this._AlbumTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AlbumTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.SetColumnSpan(this._AlbumTableLayoutPanel, 2);
            this._AlbumTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AlbumTableLayoutPanel.Controls.Add(this._AlbumCombobox, 0, 1);
            this._AlbumTableLayoutPanel.Controls.Add(this.label7, 0, 0);
            this._AlbumTableLayoutPanel.Controls.Add(this._NewAlbumTableLayoutPanel, 0, 2);
            this._AlbumTableLayoutPanel.Location = new System.Drawing.Point(3, 451);
            this._AlbumTableLayoutPanel.Name = "_AlbumTableLayoutPanel";
            this._AlbumTableLayoutPanel.RowCount = 3;
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.Size = new System.Drawing.Size(678, 139);
            this._AlbumTableLayoutPanel.TabIndex = 8;
            // 
            // _AlbumCombobox
            // 
            this._AlbumCombobox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._AlbumCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._AlbumCombobox.FormattingEnabled = true;
            this._AlbumCombobox.Location = new System.Drawing.Point(3, 16);
            this._AlbumCombobox.Name = "_AlbumCombobox";
            this._AlbumCombobox.Size = new System.Drawing.Size(672, 21);
            this._AlbumCombobox.TabIndex = 1;
            this._AlbumCombobox.SelectedIndexChanged += new System.EventHandler(this._AlbumCombobox_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(87, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Import To Album:";
            // 
            // _NewAlbumTableLayoutPanel
            // 
            this._NewAlbumTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._NewAlbumTableLayoutPanel.AutoSize = true;
            this._NewAlbumTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._NewAlbumTableLayoutPanel.ColumnCount = 2;
            this._NewAlbumTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._NewAlbumTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._NewAlbumTableLayoutPanel.Controls.Add(this._NewAlbumDescriptionTextBox, 1, 1);
            this._NewAlbumTableLayoutPanel.Controls.Add(this.label9, 0, 1);
            this._NewAlbumTableLayoutPanel.Controls.Add(this.label8, 0, 0);
            this._NewAlbumTableLayoutPanel.Controls.Add(this._NewAlbumNameTextbox, 1, 0);
            this._NewAlbumTableLayoutPanel.Location = new System.Drawing.Point(3, 43);
            this._NewAlbumTableLayoutPanel.Name = "_NewAlbumTableLayoutPanel";
            this._NewAlbumTableLayoutPanel.RowCount = 2;
            this._NewAlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._NewAlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._NewAlbumTableLayoutPanel.Size = new System.Drawing.Size(672, 93);
            this._NewAlbumTableLayoutPanel.TabIndex = 2;
            this._NewAlbumTableLayoutPanel.Visible = false;
            this._NewAlbumTableLayoutPanel.VisibleChanged += new System.EventHandler(this._NewAlbumTableLayoutPanel_VisibleChanged);
            // 
            // _NewAlbumDescriptionTextBox
            // 
            this._NewAlbumDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NewAlbumDescriptionTextBox.Location = new System.Drawing.Point(72, 29);
            this._NewAlbumDescriptionTextBox.Multiline = true;
            this._NewAlbumDescriptionTextBox.Name = "_NewAlbumDescriptionTextBox";
            this._NewAlbumDescriptionTextBox.Size = new System.Drawing.Size(597, 61);
            this._NewAlbumDescriptionTextBox.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 29);
            this.label9.Margin = new System.Windows.Forms.Padding(3);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Description:";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 6);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(38, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "Name:";
            // 
            // _NewAlbumNameTextbox
            // 
            this._NewAlbumNameTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._NewAlbumNameTextbox.Location = new System.Drawing.Point(72, 3);
            this._NewAlbumNameTextbox.MaxLength = 255;
            this._NewAlbumNameTextbox.Name = "_NewAlbumNameTextbox";
            this._NewAlbumNameTextbox.Size = new System.Drawing.Size(597, 20);
            this._NewAlbumNameTextbox.TabIndex = 2;
            // 
            // ImportPhotosForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 634);
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Icon = Properties.Resources.ImportToDatabase_32x32;
            this.Name = "ImportPhotosForm";
            this.Text = "Import & Geo-Tag Photos";
            this.Load += new System.EventHandler(this.ImportPhotosForm_Load);
            this._ChooserTableLayoutPanel.ResumeLayout(false);
            this._ChooserTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HoursOffsetUpDown)).EndInit();
            this._OffsetTableLayoutPanel.ResumeLayout(false);
            this._OffsetTableLayoutPanel.PerformLayout();
            this._OffsetPosNegTableLayoutPanel.ResumeLayout(false);
            this._OffsetPosNegTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SecondsOffsetUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._MinutesOffsetUpDown)).EndInit();
            this._PhotosTableLayoutPanel.ResumeLayout(false);
            this._PhotosTableLayoutPanel.PerformLayout();
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._ButtonsTableLayoutPanel.ResumeLayout(false);
            this._ButtonsTableLayoutPanel.PerformLayout();
            this._AlbumTableLayoutPanel.ResumeLayout(false);
            this._AlbumTableLayoutPanel.PerformLayout();
            this._NewAlbumTableLayoutPanel.ResumeLayout(false);
            this._NewAlbumTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Container for the designer-created tooltip, image list and spinner, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ImportButton;
        private System.Windows.Forms.Label _PhotoCountLabel;
        private DALRINOR.WinForms.Controls.ProgressSpinnerControl _ProgressSpinner;
        private System.Windows.Forms.TableLayoutPanel _ChooserTableLayoutPanel;
        private DALRINOR.WinForms.Controls.FileDirectoryChooser _PhotoLocationChooser;
        private System.Windows.Forms.Label label2;
        private DALRINOR.WinForms.Controls.FileDirectoryChooser _GPSLogsLocationChooser;
        private System.Windows.Forms.Label _GPSLogsLabel;
        private System.Windows.Forms.NumericUpDown _HoursOffsetUpDown;
        private System.Windows.Forms.TableLayoutPanel _OffsetTableLayoutPanel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown _SecondsOffsetUpDown;
        private System.Windows.Forms.NumericUpDown _MinutesOffsetUpDown;
        private System.Windows.Forms.TableLayoutPanel _PhotosTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _RootTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _ButtonsTableLayoutPanel;
        private System.Windows.Forms.ListView _PhotosListView;
        private System.Windows.Forms.Label _TimeOffsetLabel;
        private System.Windows.Forms.TableLayoutPanel _OffsetPosNegTableLayoutPanel;
        private System.Windows.Forms.RadioButton _OffsetNegativeRadioButton;
        private System.Windows.Forms.RadioButton _OffsetPositiveRadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ImageList _PreviewImageList;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.TableLayoutPanel _AlbumTableLayoutPanel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox _AlbumCombobox;
        private System.Windows.Forms.TableLayoutPanel _NewAlbumTableLayoutPanel;
        private System.Windows.Forms.TextBox _NewAlbumDescriptionTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox _NewAlbumNameTextbox;

        /// <summary>
        /// Holds the crawl that runs off the UI thread and the helper that passes its batches to
        /// the form. They reach the form's private controls through the parentForm argument.
        /// </summary>
        static class ThreadHelpers
        {
            static void AddImagesToListView(List<KeyValuePair<Image, ListViewItem>> buffer, ImportPhotosForm parentForm)
            {
                Action callback =
                    () =>
                    {
                        // Runs on the UI thread. Each thumbnail is added under the item's ImageKey
                        // (the full path) so the list view can find it, and the last item is
                        // scrolled into view.
                        ListViewItem lastItem = null;
                        foreach (var kvp in buffer)
                        {
                            var image = kvp.Key;
                            lastItem = kvp.Value;
                            parentForm._PreviewImageList.Images.Add(lastItem.ImageKey, image);
                            parentForm._PhotosListView.Items.Add(lastItem);
                        }
                        if (lastItem != null)
                        {
                            lastItem.EnsureVisible();
                        }
                        // Builds the count label from the total item count, not the batch size: "1
                        // Photo Found", or "12 Photos Found" when there is more than one.
                        parentForm._PhotoCountLabel.Text = string.Format(@"{0} Photo{1} Found",
                            parentForm._PhotosListView.Items.Count,
                            (parentForm._PhotosListView.Items.Count > 1) ? @"s" : string.Empty);
                    };
                parentForm.DoOnUIThread(new MethodInvoker(callback));
                buffer.Clear();
            }

            public static void CrawlFSPopulateListView(string photosLocation, ImportPhotosForm parentForm)
            {
                var imageBuffer = new List<KeyValuePair<Image, ListViewItem>>();
                foreach (var imageExtension in PhotoStoreManager.ImageExtensions)
                {
                    var globString = "*" + imageExtension;
                    // Searches each extension recursively and makes a 128-pixel JPEG thumbnail for
                    // every match.
                    foreach (var fullFilename in Directory.EnumerateFiles(photosLocation,
                        globString,
                        SearchOption.AllDirectories))
                    {
                        var img = PhotoStoreManager.CreateThumbnail(fullFilename, 128, ImageFormat.Jpeg);
                        var lvi = new ListViewItem();
                        // Files the store already contains are left unchecked and put in the
                        // already-imported group with an explanatory tooltip. Only items in the
                        // import group are copied later.
                        if (parentForm._ViewManager.FilePhotoStoreManager.ContainsFile(fullFilename))
                        {
                            lvi.Checked = false;
                            lvi.ToolTipText = string.Format(@"{0} has already been imported into the database and will not be imported again.",
                                Path.GetFileName(fullFilename));
                            lvi.Group = parentForm._AlreadyImportedLVGroup;
                        }
                        else
                        {
                            lvi.Checked = true;
                            lvi.Group = parentForm._ImportLVGroup;
                        }

                        lvi.Text = Path.GetFileName(fullFilename);
                        // Both Tag and ImageKey hold the full path. The copy step reads Tag, and
                        // ImageKey links the item to its thumbnail.
                        lvi.Tag = fullFilename;
                        lvi.ImageKey = fullFilename;
                        imageBuffer.Add(new KeyValuePair<Image, ListViewItem>(img, lvi));
                        // Sends the buffer to the UI once it holds 10 entries, and
                        // AddImagesToListView then clears it.
                        if (imageBuffer.Count % 10 == 0)
                        {
                            AddImagesToListView(imageBuffer, parentForm);
                        }
                    }
                }
                // The last flush sends any remainder. For example, 23 files go out as 10, 10 and
                // then 3.
                AddImagesToListView(imageBuffer, parentForm);
            }
        }
    }
}
