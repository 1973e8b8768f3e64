/*
 * Scans a chosen photo folder, sorts each image into three checkbox list views (importable,
 * geo-tagging, already in the photo store), and lets the user import, geo-tag or delete the
 * checked photos. Folder crawling, importing and geo-tagging run on background threads started
 * with delegate BeginInvoke, and every control change is sent back through DoOnUIThread. Each
 * worker holds a HushHelper on the shared ThreadHelpers.ThreadInProgressSync key for its whole
 * body, and the Cancel button sets the AbortThreadOperation flag only while that key is hushed.
 * Geo-tagging runs exiftool.exe from the assembly folder against the chosen GPS logs, using the
 * signed time offset built by SetOffsetLabel. After an import or delete, finished items move
 * between the lists directly; after geo-tagging, the folder is scanned again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using System.Media;

using DALRINOR;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.BindingLists;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.Entity;
using DALRINOR.WinForms.Controls;

using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using FileStoreFile = VELVATEC.Roadsoft.Shared.FileStore.FileStoreFile;
using Microsoft.SqlServer.MessageBox;
using System.Collections;



namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// One form instance owns the three list views, their six groups and the shared preview image
    /// list, and the ThreadHelpers workers read and fill them through the parentForm argument.
    /// </summary>
    public class PhotoStoreGeoTagImporterForm : RSLDCBaseForm
    {
        #region Private Data

        /// <summary>
        /// Supplies FilePhotoStoreManager, used for the album chooser, the ContainsFile check
        /// during the crawl, AddPhoto during import and DeleteFile during deletion.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Pairs each module description (Key) with the module itself (Value) and is bound as the
        /// module combo box data source.
        /// </summary>
        private BindingList<KeyValuePair<string, RoadsoftModuleType>> _ModuleTypesList;

        /// <summary>
        /// Cooperative cancel flag, written on the UI thread and polled by the worker loops; each
        /// background start resets it to false first, so a cancel from an earlier run does not stop
        /// the next one.
        /// </summary>
        private bool _AbortThreadOperation;

        /// <summary>
        /// Each list view gets its own georeferenced and non-georeferenced group, because a
        /// ListViewGroup belongs to one ListView; the crawl picks the group by whether the photo's
        /// location is Coordinate2D.Empty.
        /// </summary>
        private ListViewGroup _Importable_GeoRefedGroup;
        private ListViewGroup _Importable_NonRefedGroup;

        /// <summary>
        /// Groups of the Geo-Tagging list; the select and deselect menu handlers pick these when
        /// that tab is active.
        /// </summary>
        private ListViewGroup _GeoTag_GeoRefedGroup;
        private ListViewGroup _GeoTag_NonRefedGroup;
        /// <summary>
        /// Groups of the Previously Imported list; ImportPhotos and DeletePhotos move items between
        /// these and the other two lists' groups by matching georeferenced to georeferenced.
        /// </summary>
        private ListViewGroup _Already_GeoRefedGroup;
        private ListViewGroup _Already_NonRefedGroup;

        /// <summary>
        /// Photo folder passed to the constructor, held back and assigned to the chooser only in
        /// the Shown handler.
        /// </summary>
        private String _TmpPhotosLocation;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Passes RoadsoftModuleType.None as the module and enables the module combo box so the
        /// user can choose one.
        /// </summary>
        public PhotoStoreGeoTagImporterForm(ViewManager viewManager)
            : this(String.Empty, String.Empty, viewManager, RoadsoftModuleType.None)
        {
            _ModulesComboBox.Enabled = true;
        }

        /// <summary>
        /// Same as the viewManager-only overload, but also fills in the GPS log folder, which
        /// disables the log chooser in the main constructor.
        /// </summary>
        public PhotoStoreGeoTagImporterForm(String gpsLogsLocation, ViewManager viewManager)
            : this(gpsLogsLocation, String.Empty, viewManager, RoadsoftModuleType.None)
        {
            _ModulesComboBox.Enabled = true;
        }

        /// <summary>
        /// Overloads that receive a module leave the combo box enabled state as the designer set
        /// it.
        /// </summary>
        public PhotoStoreGeoTagImporterForm(ViewManager viewManager, RoadsoftModuleType roadsoftModuleType)
            : this(String.Empty, String.Empty, viewManager, roadsoftModuleType)
        { }

        public PhotoStoreGeoTagImporterForm(String gpsLogsLocation, ViewManager viewManager, RoadsoftModuleType roadsoftModuleType)
            : this(gpsLogsLocation, String.Empty, viewManager, roadsoftModuleType)
        { }

        /// <summary>
        /// Empty until ExifToolLocation is first read, after which it holds the resolved exiftool
        /// path.
        /// </summary>
        private String _ExifToolLocation = String.Empty;

        /// <summary>
        /// Starts at a non-zero value so that the constructor's assignment of zero to TimeOffset
        /// differs from it and runs the setter, which writes the up-down boxes and the offset
        /// label.
        /// </summary>
        private TimeSpan _TimeOffset = TimeSpan.FromSeconds(42.0);

        /// <summary>
        /// Initializes a new instance of the PhotoStoreGeoTagImporterForm class.
        /// </summary>
        public PhotoStoreGeoTagImporterForm(String gpsLogsLocation, String photosLocation, ViewManager viewManager, RoadsoftModuleType roadsoftModuleType)
        {
            // Checked before InitializeComponent, because the album chooser and every store
            // operation depend on the view manager.
            if (viewManager == null)
                throw new CoreException("ViewManager Cannot be null.");

            // Must run first: the lines below set images, data sources and groups on controls that
            // this call creates.
            InitializeComponent();

            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _ImportButton.Image = Core.Properties.Resources.import;
            _TestOffsetButton.Image = Shared.Properties.Resources.Zoom_to_Full_Extent;
            _DeletePSFilesButton.Image = Shared.Properties.Resources.delete;
            _GeoTagButton.Image = Core.Properties.Resources.world_edit;




            #region Album Chooser Setup

            // Kept in a field rather than written to the chooser now;
            // PhotoStoreGeoTagImporterForm_Shown applies it once the form is on screen.
            _TmpPhotosLocation = photosLocation;
            _AlbumChooserCreator.PSManager = viewManager.FilePhotoStoreManager;
            _ViewManager = viewManager;

            #endregion

            #region Module Types Setup

            // Builds one entry per RoadsoftModuleType.Modules member, with its Description as key
            // and the module itself ("Self") as value.
            _ModuleTypesList = BindingListHelper.GenerateBindableList<RoadsoftModuleType, String, RoadsoftModuleType>(RoadsoftModuleType.Modules.ToList(), "Description", "Self");
            // Removes the Unspecified entry so it cannot be chosen; First throws if the generated
            // list has no such entry.
            var zeroItem = _ModuleTypesList.First(kvp => kvp.Value == (LookupValue)RoadsoftModuleType.Unspecified);
            _ModuleTypesList.Remove(zeroItem);

            // Must match the KeyValuePair property names: the combo shows Key (description) and
            // returns Value (module) through SelectedValue.
            _ModulesComboBox.DisplayMember = "Key";
            _ModulesComboBox.ValueMember = "Value";
            _ModulesComboBox.DataSource = _ModuleTypesList;
            // Preselects the caller's module; SelectedModuleType later casts SelectedValue back to
            // RoadsoftModuleType.
            _ModulesComboBox.SelectedValue = roadsoftModuleType;

            #endregion

            #region GPS Logs Location Setup

            // A log folder given by the caller is fixed: the chooser is enabled only when the
            // argument is null or empty.
            _GPSLogsLocationChooser.Path = gpsLogsLocation;

            if (gpsLogsLocation.IsNullOrEmpty())
                _GPSLogsLocationChooser.Enabled = true;
            else
                _GPSLogsLocationChooser.Enabled = false;

            #endregion

            #region Time Offset Stuff Setup

            // Because _TimeOffset starts at a different value, this runs the setter, which zeroes
            // all three up-down boxes under a hush and sets the label.
            TimeOffset = TimeSpan.FromSeconds(0);

            #endregion

            #region ListView Setup

            // Group headers appear in the order they are added, so the Importable and Previously
            // Imported tabs list georeferenced photos first.
            _Importable_GeoRefedGroup = new ListViewGroup("Georeferenced Photos");
            _Importable_GeoRefedGroup.HeaderAlignment = HorizontalAlignment.Left;
            _ImportablePhotosListView.Groups.Add(_Importable_GeoRefedGroup);

            _Importable_NonRefedGroup = new ListViewGroup("Non-Georeferenced Photos");
            _Importable_NonRefedGroup.HeaderAlignment = HorizontalAlignment.Left;
            _ImportablePhotosListView.Groups.Add(_Importable_NonRefedGroup);

            // The Geo-Tagging list adds its non-georeferenced group first, putting the photos that
            // the crawl checks by default for tagging at the top.
            _GeoTag_NonRefedGroup = new ListViewGroup("Non-Georeferenced Photos");
            _GeoTag_NonRefedGroup.HeaderAlignment = HorizontalAlignment.Left;
            _GeoTaggingPhotosListView.Groups.Add(_GeoTag_NonRefedGroup);

            _GeoTag_GeoRefedGroup = new ListViewGroup("Georeferenced Photos");
            _GeoTag_GeoRefedGroup.HeaderAlignment = HorizontalAlignment.Left;
            _GeoTaggingPhotosListView.Groups.Add(_GeoTag_GeoRefedGroup);

            _Already_GeoRefedGroup = new ListViewGroup("Georeferenced Photos");
            _Already_GeoRefedGroup.HeaderAlignment = HorizontalAlignment.Left;
            _PreviouslyImportedPhotosListView.Groups.Add(_Already_GeoRefedGroup);

            _Already_NonRefedGroup = new ListViewGroup("Non-Georeferenced Photos");
            _Already_NonRefedGroup.HeaderAlignment = HorizontalAlignment.Left;
            _PreviouslyImportedPhotosListView.Groups.Add(_Already_NonRefedGroup);

            #endregion
        }

        /// <summary>
        /// Disposes the designer component container (context menus, image list, tooltips, spinner)
        /// and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read by worker threads without locking; the setter writes only when the value changes.
        /// </summary>
        public bool AbortThreadOperation
        {
            [DebuggerStepThrough]
            get { return _AbortThreadOperation; }
            set
            {
                if (_AbortThreadOperation != value)
                    _AbortThreadOperation = value;
            }
        }

        /// <summary>
        /// Resolves exiftool.exe in the folder of CoreUtils.VELVATECRoadsoftMapAssembly on first
        /// access and caches it; whether the file exists is not checked here, so a missing tool
        /// shows up when the process fails to start.
        /// </summary>
        private String ExifToolLocation
        {
            get
            {
                if (_ExifToolLocation.IsNullOrEmpty())
                {
                    String exifToolExe = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(CoreUtils.VELVATECRoadsoftMapAssembly.Location), "exiftool.exe");
                    _ExifToolLocation = exifToolExe;
                }

                return _ExifToolLocation;
            }
        }

        /// <summary>
        /// Reads the chooser on each call, so it must be read on the UI thread; GeoTagPhotos copies
        /// it inside DoOnUIThread for that reason.
        /// </summary>
        private String GpsLogsLocation
        {
            [DebuggerStepThrough]
            get { return _GPSLogsLocationChooser.Path; }
        }

        /// <summary>
        /// True when the folder or any subfolder holds at least one .log or .gz file;
        /// FirstOrDefault stops each recursive scan at the first match. A path that does not exist
        /// makes EnumerateFiles throw, and the event handlers that read this catch and display it.
        /// </summary>
        private Boolean HasLogs
        {
            get
            {
                if (!GpsLogsLocation.IsNullOrEmpty())
                {
                    var hasLog = Directory.EnumerateFiles(GpsLogsLocation, "*.log", SearchOption.AllDirectories).FirstOrDefault();
                    var hasGZ = Directory.EnumerateFiles(GpsLogsLocation, "*.gz", SearchOption.AllDirectories).FirstOrDefault();
                    if (!hasLog.IsNullOrEmpty() || !hasGZ.IsNullOrEmpty())
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Tries each PhotoStoreManager.ImageExtensions pattern in turn and returns true at the
        /// first file found anywhere under the folder, so a folder of 1,000 photos is not fully
        /// listed.
        /// </summary>
        private Boolean HasPhotos
        {
            get
            {
                if (!PhotosLocation.IsNullOrEmpty())
                {
                    foreach (String ext in PhotoStoreManager.ImageExtensions)
                    {
                        String searchPattern = "*" + ext;

                        var hasPhoto = Directory.EnumerateFiles(PhotosLocation, searchPattern, SearchOption.AllDirectories).FirstOrDefault();
                        if (!hasPhoto.IsNullOrEmpty())
                            return true;
                    }
                }

                return false;
            }
        }

        private String PhotosLocation
        {
            [DebuggerStepThrough]
            get { return _PhotoLocationChooser.Path; }
        }

        /// <summary>
        /// Casts the bound Value of the selected combo item; ImportPhotos reads it on the UI thread
        /// before calling AddPhoto.
        /// </summary>
        private RoadsoftModuleType SelectedModuleType
        {
            get { return (RoadsoftModuleType)_ModulesComboBox.SelectedValue; }
        }

        /// <summary>
        /// Holds only the unsigned offset magnitude; the sign lives in the radio buttons and is
        /// combined with this value only in SetOffsetLabel.
        /// </summary>
        private TimeSpan TimeOffset
        {
            [DebuggerStepThrough]
            get
            {
                return _TimeOffset;
            }
            set
            {
                if (_TimeOffset != value)
                {
                    _TimeOffset = value;

                    // With this in place, none of the individual Value Changed events for the separate numeric updown boxes will fire their code handler.
                    // This is intentional, because the values are being changed "behind the scenes" as a part of the "initialization step,"
                    // and therefore the handler code should not run.
                    using (new HushHelper(_TimeOffset))
                    {
                        // Uses the TimeSpan components, so 1:05:30 writes 1, 5 and 30; whole days
                        // are not written to any box.
                        _HoursOffsetUpDown.Value = _TimeOffset.Hours;
                        _MinutesOffsetUpDown.Value = _TimeOffset.Minutes;
                        _SecondsOffsetUpDown.Value = _TimeOffset.Seconds;
                    }

                    // Runs outside the hush so the label always reflects the new value, even when
                    // the change came from the up-down boxes.
                    SetOffsetLabel();
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets the abort flag only while a worker holds the HushHelper on ThreadInProgressSync;
        /// otherwise the click does nothing here.
        /// </summary>
        private void _CancelButton_Click(Object sender, EventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed(ThreadHelpers.ThreadInProgressSync))
                    AbortThreadOperation = true;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The three context menus share these four handlers, so the target group is chosen from
        /// the active tab rather than from the sender; an unknown tab throws and the catch shows
        /// the error.
        /// </summary>
        private void selectAllGeoReferencedPhotosToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                ListViewGroup grp = null;

                if (_ImagesTabControl.SelectedTab == _ImportableTabPage)
                    grp = _Importable_GeoRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _GeoTaggingTabPage)
                    grp = _GeoTag_GeoRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _PreviouslyImportedTabPage)
                    grp = _Already_GeoRefedGroup;
                else
                    throw new NotImplementedException("Unexpected ListView encountered.");

                // Sets Checked on every item in the group; the other group's items keep their
                // state.
                ToggleListViewGroup(grp, true);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Same tab-to-group mapping as the select handler, clearing the check boxes instead.
        /// </summary>
        private void deselectAllGeoReferencedPhotosToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                ListViewGroup grp = null;

                if (_ImagesTabControl.SelectedTab == _ImportableTabPage)
                    grp = _Importable_GeoRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _GeoTaggingTabPage)
                    grp = _GeoTag_GeoRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _PreviouslyImportedTabPage)
                    grp = _Already_GeoRefedGroup;
                else
                    throw new NotImplementedException("Unexpected ListView encountered.");

                ToggleListViewGroup(grp, false);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Picks the non-georeferenced group of the active tab and checks all of its items.
        /// </summary>
        private void selectAllUnreferencedPhotosToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                ListViewGroup grp = null;

                if (_ImagesTabControl.SelectedTab == _ImportableTabPage)
                    grp = _Importable_NonRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _GeoTaggingTabPage)
                    grp = _GeoTag_NonRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _PreviouslyImportedTabPage)
                    grp = _Already_NonRefedGroup;
                else
                    throw new NotImplementedException("Unexpected ListView encountered.");

                ToggleListViewGroup(grp, true);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Picks the non-georeferenced group of the active tab and clears all of its check boxes.
        /// </summary>
        private void deselectAllUnreferencedPhotosToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                ListViewGroup grp = null;

                if (_ImagesTabControl.SelectedTab == _ImportableTabPage)
                    grp = _Importable_NonRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _GeoTaggingTabPage)
                    grp = _GeoTag_NonRefedGroup;
                else if (_ImagesTabControl.SelectedTab == _PreviouslyImportedTabPage)
                    grp = _Already_NonRefedGroup;
                else
                    throw new NotImplementedException("Unexpected ListView encountered.");

                ToggleListViewGroup(grp, false);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Returns silently when nothing is checked; otherwise asks once, with the checked count in
        /// the message, before DeletePhotos removes the files from the photo store.
        /// </summary>
        private void _DeletePSFilesButton_Click(Object sender, EventArgs e)
        {
            try
            {
                Int32 checkedCount = _PreviouslyImportedPhotosListView.Items.AsEnumerable().Where(lvi => lvi.Checked).Count();
                if (checkedCount <= 0)
                    return;

                String confMessage = String.Format("Delete the {0} selected photos?  This action can not be undone!", checkedCount);
                if (MessageBox.Show(this, confMessage, "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                DeletePhotos();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Applies the photo folder passed to the constructor; an empty one leaves the chooser
        /// blank for the user.
        /// </summary>
        private void PhotoStoreGeoTagImporterForm_Shown(Object sender, EventArgs e)
        {
            try
            {
                if (!_TmpPhotosLocation.IsNullOrEmpty())
                    _PhotoLocationChooser.Path = _TmpPhotosLocation;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Returns silently when no Geo-Tagging item is checked; only an explicit No cancels,
        /// because the tool rewrites the original files in place.
        /// </summary>
        private void _GeoTagButton_Click(Object sender, EventArgs e)
        {
            try
            {
                if (!_GeoTaggingPhotosListView.Items.AsEnumerable().Any(lvi => lvi.Checked))
                    return;

                if (MessageBox.Show(this, "This will modify the original photos. Are you certain you would like to continue now?", "Geo-Tag Now?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                GeoTagPhotos();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Refreshes button visibility first, then shows a two-second tooltip when the chosen
        /// folder holds no .log or .gz files.
        /// </summary>
        private void _GPSLogsLocationChooser_PathChanged(Object sender, EventArgs e)
        {
            try
            {
                ToggleButtonsByState();

                if (!HasLogs)
                    _ToolTips.Show("No GPS logs found here.", _GPSLogsLocationChooser, 2000);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Requires at least one checked Importable item and, when the new-album entry is selected,
        /// a valid name; the album is created before ImportPhotos captures SelectedAlbumInfo.
        /// </summary>
        private void _ImportButton_Click(Object sender, EventArgs e)
        {
            try
            {
                if (!_ImportablePhotosListView.Items.AsEnumerable().Any(lvi => lvi.Checked))
                {
                    MessageBox.Show(this, "There are no photos marked for import.", "No Photos Selected",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (_AlbumChooserCreator.SelectedAlbumInfo == PhotoStoreAlbumInfo.CreateNewInfo)
                {
                    if (!_AlbumChooserCreator.IsValidNewAlbum())
                    {
                        MessageBox.Show(this, "Please specify a valid new album name.", "Album Invalid",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    _AlbumChooserCreator.CreateAlbum();
                }

                ImportPhotos();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// A new photo folder re-evaluates the buttons and starts a full rescan, which clears all
        /// three lists first.
        /// </summary>
        private void _PhotoLocationChooser_PathChanged(Object sender, EventArgs e)
        {
            try
            {
                ToggleButtonsByState();
                PopulatePhotoPreview(PhotosLocation);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Wired only to the positive button; because the two are a radio pair, choosing either one
        /// changes the positive button's Checked state and so the label is rebuilt in both cases.
        /// </summary>
        private void _OffsetPosNegRadioButton_CheckedChanged(Object sender, EventArgs e)
        {
            try
            {
                SetOffsetLabel();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Each tab shows only its own action button, so switching tabs recomputes visibility.
        /// </summary>
        private void _ImagesTabControl_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                ToggleButtonsByState();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Opens a new PhotoStoreListView window without an owner and without passing the current
        /// offset.
        /// </summary>
        private void _TestOffsetButton_Click(Object sender, EventArgs e)
        {
            try
            {
                PhotoStoreListView psListFormTest = new PhotoStoreListView();
                psListFormTest.Show();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Shared by the hours, minutes and seconds boxes; changes made by the TimeOffset setter
        /// are ignored because it hushes _TimeOffset while writing the boxes.
        /// </summary>
        private void _TimeOffsetUpDown_ValueChanged(Object sender, EventArgs e)
        {
            try
            {
                // Do not do anything here if the object is hushed, to prevent intial instantiation behavior
                if (HushHelper.IsKeyHushed(_TimeOffset))
                    return;

                // Debounces typing: a 500 ms delayed action is scheduled only when DelayedEvent
                // reports none pending for this sender and key, and it then reads all three boxes
                // together.
                const String DELAYED_EVENT_KEY = "TimeOffsetValues";
                if (!DelayedEventHandler.DelayedEvent(sender, DELAYED_EVENT_KEY))
                {
                    DelayedEventHandler.DelayedEvent(sender, DELAYED_EVENT_KEY, SynchronizationContext.Current, 500, () =>
                    {
                        Int32 hours = (Int32)_HoursOffsetUpDown.Value;
                        Int32 minutes = (Int32)_MinutesOffsetUpDown.Value;
                        Int32 seconds = (Int32)_SecondsOffsetUpDown.Value;

                        // For example hours 1, minutes 5, seconds 30 give 01:05:30, and the setter
                        // then shows +01:05:30 or -01:05:30 by the radio choice.
                        TimeSpan ts = new TimeSpan(hours, minutes, seconds);
                        TimeOffset = ts;
                    }, true);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region ThreadHelpers

        /// <summary>
        /// Background bodies for crawling, geo-tagging and importing; each takes the form as
        /// parentForm and sends control changes through DoOnUIThread.
        /// </summary>
        private static class ThreadHelpers
        {
            /// <summary>
            /// Shared hush key: every worker hushes it for its whole run and the Cancel button
            /// tests it before setting the abort flag.
            /// </summary>
            public static Object ThreadInProgressSync = new Object();

            /// <summary>
            /// Runs on the UI thread. Each buffer entry adds its thumbnail once, keyed by the first
            /// item's ImageKey (the file path), which every item made for the same file shares, so
            /// one image serves both lists.
            /// </summary>
            private static void AddImagesToListView(List<UIDataBuffer> buffer, PhotoStoreGeoTagImporterForm parentForm)
            {
                ListViewItem lvi = null;

                foreach (var bufferItem in buffer)
                {
                    var img = bufferItem.ThumbnailImage;
                    var key = bufferItem.LVIsList[0].Value.ImageKey;

                    parentForm._PreviewImageList.Images.Add(key, img);

                    foreach (var lviKvp in bufferItem.LVIsList)
                    {
                        var listView = lviKvp.Key;
                        lvi = lviKvp.Value;

                        listView.Items.Add(lvi);
                    }
                }

                // Emptied after adding so the worker's next batch starts from zero entries.
                buffer.Clear();
            }

            /// <summary>
            /// Walks the folder tree once per image extension, builds list items for each photo and
            /// pushes them to the UI in batches of 10.
            /// </summary>
            public static void CrawlFSPopulateListView(String photosLocation, PhotoStoreGeoTagImporterForm parentForm)
            {
                // Hover until the other thread is done, then take control.
                using var hushHelper = new HushHelper(ThreadInProgressSync);

                // A blank or missing folder ends the crawl with the lists left empty, as
                // PopulatePhotoPreview cleared them.
                if (photosLocation.IsNullOrEmpty() || !Directory.Exists(photosLocation))
                    return;

                List<UIDataBuffer> buffer = new List<UIDataBuffer>();

                int count = 0;
                foreach (String ext in PhotoStoreManager.ImageExtensions)
                {
                    String searchPattern = "*" + ext;

                    foreach (String file in Directory.EnumerateFiles(photosLocation, searchPattern, SearchOption.AllDirectories))
                    {
                        // Checked per file; an abort returns at once, and entries still in the
                        // buffer are never added.
                        if (parentForm.AbortThreadOperation)
                            return;

                        // Thumb
                        Image thumbnail = PhotoStoreManager.CreateThumbnail(file, 128, System.Drawing.Imaging.ImageFormat.Jpeg);

                        // Coordinate2D.Empty means no position was read from the image; that one
                        // test decides the georeferenced or non-georeferenced group for every
                        // list.
                        var loc = PhotoStoreManager.GetImageLocation(file);

                        ListViewItem lviOne = null;
                        ListViewItem lviTwo = null;

                        // Check to see if the file is in the PS...
                        FileStoreFile psFile = null;
                        // A file already in the store gets only a Previously Imported item, tagged
                        // with the store file so DeletePhotos can delete it.
                        if (parentForm._ViewManager.FilePhotoStoreManager.ContainsFile(file, out psFile))
                        {
                            lviTwo = CreateLVIStub(file);

                            lviTwo.Checked = false;
                            lviTwo.Tag = psFile;

                            if (loc == VELVATEC.Tatuk.Coordinate2D.Empty)
                            {
                                lviTwo.Group = parentForm._Already_NonRefedGroup;
                            }
                            else
                            {
                                lviTwo.Group = parentForm._Already_GeoRefedGroup;
                            }
                        }
                        else
                        {
                            // A new file gets one item for each of the Importable and Geo-Tagging
                            // lists, with opposite default checks: a georeferenced photo is
                            // checked for import, a non-georeferenced one is checked for tagging.
                            lviOne = CreateLVIStub(file);
                            lviTwo = CreateLVIStub(file);

                            if (loc == VELVATEC.Tatuk.Coordinate2D.Empty)
                            {
                                lviOne.Checked = false;
                                lviOne.Group = parentForm._Importable_NonRefedGroup;

                                lviTwo.Checked = true;
                                lviTwo.Group = parentForm._GeoTag_NonRefedGroup;
                            }
                            else
                            {
                                lviOne.Checked = true;
                                lviOne.Group = parentForm._Importable_GeoRefedGroup;

                                lviTwo.Checked = false;
                                lviTwo.Group = parentForm._GeoTag_GeoRefedGroup;
                            }
                        }

                        var buffer2 = new UIDataBuffer()
                        {
                            ThumbnailImage = thumbnail
                        };

                        // psFile stays null when ContainsFile is false, which chooses between the
                        // two-list and one-list layouts built above.
                        if (psFile == null)
                        {
                            buffer2.LVIsList.Add(new KeyValuePair<ListView, ListViewItem>(parentForm._ImportablePhotosListView, lviOne));
                            buffer2.LVIsList.Add(new KeyValuePair<ListView, ListViewItem>(parentForm._GeoTaggingPhotosListView, lviTwo));

                        }
                        else
                            buffer2.LVIsList.Add(new KeyValuePair<ListView, ListViewItem>(parentForm._PreviouslyImportedPhotosListView, lviTwo));

                        buffer.Add(buffer2);

                        // Each time the buffer reaches a multiple of 10 entries, the UI thread
                        // updates the spinner text and adds the batch, which empties the buffer.
                        if (buffer.Count % 10 == 0)
                        {
                            parentForm.DoOnUIThread(() =>
                            {
                                parentForm.UpdateProgressSpinnerText("Scanning for photos..." + count + " found.");
                                AddImagesToListView(buffer, parentForm);
                            });
                        }

                        count++;
                    }
                }

                // Adds whatever is left after the last full batch; with 23 photos, two batches of
                // 10 go out in the loop and the last 3 here.
                parentForm.DoOnUIThread(() =>
                {
                    AddImagesToListView(buffer, parentForm);
                });
            }

            /// <summary>
            /// ImageKey is the full path, so the item finds the thumbnail stored under that key;
            /// Tag holds the path until a store file replaces it.
            /// </summary>
            private static ListViewItem CreateLVIStub(string file)
            {
                var lvi = new ListViewItem()
                {
                    Text = Path.GetFileName(file),
                    ImageKey = file,
                    Tag = file
                };

                return lvi;
            }

            /// <summary>
            /// Gathers checked files, the offset and the log folder on the UI thread, runs exiftool
            /// once over all of them on another delegate thread, and polls for completion so it can
            /// kill the process on cancel.
            /// </summary>
            public static void GeoTagPhotos(PhotoStoreGeoTagImporterForm parentForm)
            {
                // Hover until the other thread is done, then take control.
                using var hushHelper = new HushHelper(ThreadInProgressSync);

                StringBuilder sb = new StringBuilder();
                String offsetText = null;
                String logsLocation = null;
                // The sb.Length test and the format call below use values this UI-thread call
                // fills in.
                parentForm.DoOnUIThread(() =>
                {
                    offsetText = parentForm.SetOffsetLabel();
                    logsLocation = parentForm.GpsLogsLocation;
                    foreach (var lvi in parentForm._GeoTaggingPhotosListView.Items.AsEnumerable().Where(l => l.Checked))
                    {
                        String tmp = (String)lvi.Tag;
                        // Each path is quoted and followed by a space, for example "C:\a.jpg"
                        // "C:\b.jpg", so paths with spaces stay single arguments.
                        sb.Append("\"" + tmp + "\"");
                        sb.Append(" ");
                    }
                });

                // Nothing checked means no tool run.
                if (sb.Length <= 0)
                    return;

                String files = sb.ToString();

                // With offset +00:01:30 and logs D:\logs this gives -overwrite_original_in_place
                // -fast2 -geosync=+00:01:30 -geotag "D:\logs\*.log" followed by the file list;
                // -geotag takes only .log files from the folder's top level.
                var args = String.Format("-overwrite_original_in_place -fast2 -geosync={0} -geotag \"{1}\\*.log\" {2}",
                     offsetText,
                     logsLocation,
                     files
                      );

                // Signalled by the completion callback once the process work has ended and the
                // process is disposed.
                ManualResetEvent mre = new ManualResetEvent(false);
                Process proc = new Process();

                ThreadStart spawnProcess = delegate
                {
                    try
                    {
                        proc.StartInfo.FileName = parentForm.ExifToolLocation;
                        proc.StartInfo.CreateNoWindow = false;
                        proc.StartInfo.Arguments = args;
                        proc.StartInfo.UseShellExecute = false;
                        proc.StartInfo.RedirectStandardOutput = true;
                        proc.StartInfo.RedirectStandardError = true;

                        proc.Start();
                        // Standard error is read asynchronously while standard output is read to
                        // the end, so neither redirected pipe fills and blocks the tool.
                        var stderrRead = proc.StandardError.ReadToEndAsync();

                        String stdout = proc.StandardOutput.ReadToEnd();
                        System.Diagnostics.Trace.WriteLine("stdout: " + Environment.NewLine + stdout, typeof(ThreadHelpers).Name);

                        String stderr = stderrRead.Result;
                        System.Diagnostics.Trace.WriteLine("stderr: " + Environment.NewLine + stderr, typeof(ThreadHelpers).Name);
                        proc.WaitForExit();


                        // A non-zero exit code or any standard error text becomes a
                        // PhotoStoreException, which the catch below shows on the UI thread
                        // instead of letting it escape the delegate.
                        if (proc.ExitCode != 0)
                        {
                            throw new PhotoStoreException("Exiftool returned non-zero return code: " + proc.ExitCode);
                        }

                        if (!String.IsNullOrEmpty(stderr))
                        {
                            throw new PhotoStoreException("One more more errors occured while geotagging: " + Environment.NewLine + stderr);
                        }
                    }
                    catch (Exception ex)
                    {
                        parentForm.DoOnUIThread(() =>
                        {
                            CommonUtils.DisplayException(ex, parentForm);
                        });
                    }
                };

                // Runs when spawnProcess finishes: ends the call, disposes the process and
                // releases the waiting worker.
                AsyncCallback delegateCallback = delegate (IAsyncResult ar)
                {
                    spawnProcess.EndInvoke(ar);
                    proc.Dispose();
                    mre.Set();
                };

                spawnProcess.BeginInvoke(delegateCallback, null);

                // Wakes every 500 ms; while the abort flag is set it tries to kill the process,
                // and a failure such as the process having already exited is only traced.
                while (!mre.WaitOne(500))
                {
                    if (parentForm.AbortThreadOperation)
                    {
                        try
                        {
                            proc.Kill();
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") trying to force-kill the exiftool process: " + ex.ToHumanReadableString(), typeof(ThreadHelpers).Name);
                        }
                    }
                }
            }

            /// <summary>
            /// Adds each checked file to the chosen album, then moves the finished items from the
            /// Importable and Geo-Tagging lists to the Previously Imported list in one UI-thread
            /// pass.
            /// </summary>
            public static void ImportPhotos(PhotoStoreAlbumInfo album, IEnumerable<ListViewItem> lviFileList, PhotoStoreGeoTagImporterForm parentForm)
            {
                // Hover until the other thread is done, then take control.
                using var hushHelper = new HushHelper(ThreadInProgressSync);

                int count = 0;
                int total = lviFileList.Count();
                // The selection is read on the UI thread and applies to every file in this run.
                RoadsoftModuleType rsModule = RoadsoftModuleType.Unspecified;
                parentForm.DoOnUIThread(() => { rsModule = parentForm.SelectedModuleType; });
                // Clear format of flop:
                //      Key == ListViewItem to be added
                //      Value == PhotoStoreFile that should be added
                //      - Add (LVI, PSF) in one iteration
                //      - Then modify and/or remove in the next iteration
                Dictionary<ListViewItem, PhotoStoreFile> flopThese = new Dictionary<ListViewItem, PhotoStoreFile>();

                foreach (var lvi in lviFileList)
                {
                    // An abort returns before the move pass, so photos already added to the store
                    // stay there while their items remain on the Importable tab until the next
                    // rescan.
                    if (parentForm.AbortThreadOperation)
                        return;

                    var file = (String)lvi.Tag;

                    var psFile = (PhotoStoreFile)parentForm._ViewManager.FilePhotoStoreManager.AddPhoto(rsModule, 0, album.ID, file, string.Empty);
                    flopThese.Add(lvi, psFile);

                    // Progress shows on the 1st, 11th, 21st file and so on, as "0 of N", "10 of
                    // N", using the count before the increment.
                    if (count % 10 == 0)
                    {
                        parentForm.DoOnUIThread(() =>
                        {
                            parentForm.UpdateProgressSpinnerText("Importing photos..." + count + " of " + total);
                        });
                    }

                    count++;
                }

                // Items are cloned, not moved, because the original item still belongs to the
                // Importable list until it is removed at the end of this iteration.
                parentForm.DoOnUIThread(() =>
                {
                    foreach (var lvi in flopThese.Keys)
                    {
                        PhotoStoreFile psFile = flopThese[lvi];

                        ListViewItem newLvi = (ListViewItem)lvi.Clone();
                        // Keeps georeferencing: an item from the Importable georeferenced group
                        // goes to the Previously Imported georeferenced group, and any other to
                        // the non-georeferenced one.
                        newLvi.Group = (lvi.Group == parentForm._Importable_GeoRefedGroup) ? parentForm._Already_GeoRefedGroup : parentForm._Already_NonRefedGroup;
                        newLvi.Tag = psFile;
                        newLvi.Checked = false;

                        parentForm._PreviouslyImportedPhotosListView.Items.Add(newLvi);

                        // The Geo-Tagging counterpart is a separate item, so it is found by its
                        // file-name text and removed as well.
                        var geoFileItem = parentForm._GeoTaggingPhotosListView.FindItemWithText(lvi.Text);
                        parentForm._GeoTaggingPhotosListView.Items.Remove(geoFileItem);

                        parentForm._ImportablePhotosListView.Items.Remove(lvi);
                    }

                    flopThese.Clear();
                });
            }
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Runs synchronously on the UI thread: deletes each checked store file, then returns every
        /// item to the Importable and Geo-Tagging lists as a fresh, not-yet-imported photo.
        /// </summary>
        private void DeletePhotos()
        {
            Cursor.Current = Cursors.WaitCursor;
            ToggleProgressSpinner(true);
            UpdateProgressSpinnerText("Deleting photos...");
            ToggleControls(false);

            Thread.Sleep(500);


            // Materialised to a list because the loop below removes these items from the list view
            // they were enumerated from.
            var checkedItems = _PreviouslyImportedPhotosListView.Items.AsEnumerable().Where(lvi => lvi.Checked).ToList();
            foreach (var psFile in checkedItems.Select(lvi => lvi.Tag).Cast<FileStoreFile>().ToList())
            {
                _ViewManager.FilePhotoStoreManager.DeleteFile(psFile);
            }

            foreach (var checkedItem in checkedItems)
            {
                bool wasGeoRef = (checkedItem.Group == _Already_GeoRefedGroup) ? true : false;
                var importableLvi = (ListViewItem)checkedItem.Clone();
                var geoTagLvi = (ListViewItem)checkedItem.Clone();

                // ImageKey still holds the file path, which restores the path-in-Tag form that
                // importing and geo-tagging read.
                importableLvi.Tag = importableLvi.ImageKey;
                geoTagLvi.Tag = geoTagLvi.ImageKey;

                // Clones keep the checked state of the deleted item, so each returned photo is
                // checked in both lists.
                if (wasGeoRef)
                {
                    importableLvi.Group = _Importable_GeoRefedGroup;
                    geoTagLvi.Group = _GeoTag_GeoRefedGroup;
                }
                else
                {
                    importableLvi.Group = _Importable_NonRefedGroup;
                    geoTagLvi.Group = _GeoTag_NonRefedGroup;
                }

                _ImportablePhotosListView.Items.Add(importableLvi);
                _GeoTaggingPhotosListView.Items.Add(geoTagLvi);
                _PreviouslyImportedPhotosListView.Items.Remove(checkedItem);
            }

            SystemSounds.Beep.Play();

            UpdateProgressSpinnerText(" ");
            Cursor.Current = Cursors.Default;
            ToggleProgressSpinner(false);
            ToggleControls(true);
        }

        /// <summary>
        /// Locks the controls, shows the spinner and Cancel, then starts
        /// ThreadHelpers.ImportPhotos; the callback restores the controls whether or not the import
        /// failed.
        /// </summary>
        private void ImportPhotos()
        {
            Cursor.Current = Cursors.WaitCursor;
            ToggleProgressSpinner(true);
            UpdateProgressSpinnerText("Importing photos...");
            ToggleControls(false);
            _CancelButton.Visible = true;

            Thread.Sleep(500);

            Action<PhotoStoreAlbumInfo, IEnumerable<ListViewItem>, PhotoStoreGeoTagImporterForm> importPhotos = ThreadHelpers.ImportPhotos;

            // EndInvoke rethrows any worker exception; it is kept and shown on the UI thread after
            // the controls are re-enabled, and "Import Complete." appears only when there was
            // none.
            AsyncCallback cb = delegate (IAsyncResult ar)
            {
                Exception importError = null;
                try
                {
                    importPhotos.EndInvoke(ar);
                }
                catch (Exception ex)
                {
                    importError = ex;
                }

                DoOnUIThread(() =>
                {
                    SystemSounds.Beep.Play();
                    UpdateProgressSpinnerText(" ");
                    Cursor.Current = Cursors.Default;
                    ToggleProgressSpinner(false);
                    ToggleControls(true);
                    _CancelButton.Visible = false;
                    if (importError != null)
                        importError.DisplayException(this);
                    else
                        MessageBox.Show(this, "Import Complete.", "Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                });
            };

            // Album and checked items are captured here on the UI thread, before the worker
            // starts.
            var album = _AlbumChooserCreator.SelectedAlbumInfo;
            var checkedItems = _ImportablePhotosListView.Items.AsEnumerable().Where(lvi => lvi.Checked).ToList();

            // Cleared immediately before the start so an earlier cancel does not end this run.
            AbortThreadOperation = false;
            importPhotos.BeginInvoke(album, checkedItems, this, cb, null);
        }

        /// <summary>
        /// Same pattern as ImportPhotos, but the completion callback rescans the folder so photos
        /// that gained a position appear in the georeferenced groups.
        /// </summary>
        private void GeoTagPhotos()
        {
            Cursor.Current = Cursors.WaitCursor;
            ToggleProgressSpinner(true);
            ToggleControls(false);
            _CancelButton.Visible = true;
            UpdateProgressSpinnerText("Geo-tagging photos, please wait...");

            Thread.Sleep(500);

            Action<PhotoStoreGeoTagImporterForm> geoTagPhotos = ThreadHelpers.GeoTagPhotos;

            AsyncCallback cb = delegate (IAsyncResult ar)
            {
                // Tool failures are already caught and shown inside the worker's process delegate.
                geoTagPhotos.EndInvoke(ar);
                DoOnUIThread(() =>
                {
                    SystemSounds.Beep.Play();
                    Cursor.Current = Cursors.Default;
                    ToggleProgressSpinner(false);
                    ToggleControls(true);
                    _CancelButton.Visible = false;
                    PopulatePhotoPreview(_PhotoLocationChooser.Path);
                });
            };

            AbortThreadOperation = false;
            geoTagPhotos.BeginInvoke(this, cb, null);
        }

        /// <summary>
        /// Clears all three lists and the shared thumbnails, then starts the crawl in the
        /// background; the callback shows any crawl error and then restores the controls and button
        /// visibility.
        /// </summary>
        private void PopulatePhotoPreview(String photosLocation)
        {
            ToggleControls(false);

            _ImportablePhotosListView.Clear();
            _GeoTaggingPhotosListView.Clear();
            _PreviouslyImportedPhotosListView.Clear();

            // Thumbnails are disposed before the image list is emptied; the crawl adds new ones
            // under the same path keys.
            foreach (Image img in _PreviewImageList.Images)
                img.Dispose();
            _PreviewImageList.Images.Clear();

            Thread.Sleep(25);

            ToggleProgressSpinner(true);
            _CancelButton.Visible = true;

            Action<String, PhotoStoreGeoTagImporterForm> crawlFileSystem = ThreadHelpers.CrawlFSPopulateListView;

            AsyncCallback cb = delegate (IAsyncResult ar)
            {
                try
                {
                    crawlFileSystem.EndInvoke(ar);
                }
                catch (Exception ex)
                {
                    DoOnUIThread(() => ex.DisplayException(this));
                }
                DoOnUIThread(() =>
                {
                    ToggleProgressSpinner(false);
                    ToggleControls(true);
                    ToggleButtonsByState();
                    _CancelButton.Visible = false;
                });
            };

            // Reset here because this also runs after geo-tagging, where a cancel may have left
            // the flag set.
            AbortThreadOperation = false;
            crawlFileSystem.BeginInvoke(photosLocation, this, cb, null);
        }

        /// <summary>
        /// Safe to call from workers: the text change and the repaint are both marshalled to the UI
        /// thread.
        /// </summary>
        private void UpdateProgressSpinnerText(String text)
        {
            DoOnUIThread(() =>
            {
                _ProgressSpinner.Text = text;
                _ProgressSpinner.Refresh();
            });
        }

        /// <summary>
        /// Prefixes the unsigned offset with the radio sign, e.g. 00:01:30 with negative chosen
        /// gives "-00:01:30"; the returned text is also the -geosync value passed to exiftool.
        /// </summary>
        private String SetOffsetLabel()
        {
            String label = String.Format("{0}{1}", _OffsetPositiveRadioButton.Checked ? "+" : "-", _TimeOffset.ToString());
            _TimeOffsetLabel.Text = label;
            return label;
        }

        /// <summary>
        /// Leaves the Cancel, Geo-Tag and Delete buttons alone, so Cancel stays usable while a
        /// worker runs.
        /// </summary>
        private void ToggleControls(Boolean enabled)
        {
            _ImportButton.Enabled = enabled;
            _ChooserTableLayoutPanel.Enabled = enabled;
            _OffsetTableLayoutPanel.Enabled = enabled;
            _ImagesTabControl.Enabled = enabled;
            _AlbumTableLayoutPanel.Enabled = enabled;
        }

        /// <summary>
        /// Import and the album panel need the Importable tab and at least one photo; Geo-Tag needs
        /// its tab plus both logs and photos; Delete depends only on the tab. HasPhotos and HasLogs
        /// scan the disk on each call.
        /// </summary>
        private void ToggleButtonsByState()
        {
            if (_ImagesTabControl.SelectedTab == _ImportableTabPage && HasPhotos)
                _ImportButton.Visible = true;
            else
                _ImportButton.Visible = false;

            if (_ImagesTabControl.SelectedTab == _GeoTaggingTabPage && HasLogs && HasPhotos)
                _GeoTagButton.Visible = true;
            else
                _GeoTagButton.Visible = false;

            if (_ImagesTabControl.SelectedTab == _PreviouslyImportedTabPage)
                _DeletePSFilesButton.Visible = true;
            else
                _DeletePSFilesButton.Visible = false;

            if (_ImagesTabControl.SelectedTab == _ImportableTabPage & HasPhotos)
                _AlbumTableLayoutPanel.Visible = true;
            else
                _AlbumTableLayoutPanel.Visible = false;
        }

        /// <summary>
        /// Works on the group's own item collection, so items in the list's other group keep their
        /// state.
        /// </summary>
        private void ToggleListViewGroup(ListViewGroup lvGroup, Boolean check)
        {
            foreach (ListViewItem lvi in lvGroup.Items)
            {
                lvi.Checked = check;
            }
        }

        private void ToggleProgressSpinner(Boolean visible)
        {
            _ProgressSpinner.Visible = visible;
        }

        #endregion

        #region Windows Forms Designer

        /// <summary>
        /// Owns the components created with it (context menus, image list, tooltips, spinner) and
        /// is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ImportButton;
        private DALRINOR.WinForms.Controls.ProgressSpinnerControl _ProgressSpinner;
        private System.Windows.Forms.TableLayoutPanel _ChooserTableLayoutPanel;
        private DALRINOR.WinForms.Controls.FileDirectoryChooser _PhotoLocationChooser;
        private System.Windows.Forms.Label label2;
        private DALRINOR.WinForms.Controls.FileDirectoryChooser _GPSLogsLocationChooser;
        /// <summary>
        /// The hours, minutes and seconds boxes all share _TimeOffsetUpDown_ValueChanged; their
        /// minimum stays 0, so they hold only the size of the offset and the radio buttons carry
        /// its sign.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _HoursOffsetUpDown;
        private System.Windows.Forms.TableLayoutPanel _OffsetTableLayoutPanel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown _SecondsOffsetUpDown;
        private System.Windows.Forms.NumericUpDown _MinutesOffsetUpDown;
        private System.Windows.Forms.TableLayoutPanel _RootTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _ButtonsTableLayoutPanel;
        private System.Windows.Forms.ListView _ImportablePhotosListView;
        private System.Windows.Forms.Label _TimeOffsetLabel;
        private System.Windows.Forms.TableLayoutPanel _OffsetPosNegTableLayoutPanel;
        private System.Windows.Forms.RadioButton _OffsetNegativeRadioButton;
        private System.Windows.Forms.RadioButton _OffsetPositiveRadioButton;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shared by all three list views at 128 by 128 pixels; images are keyed by full file path.
        /// </summary>
        private System.Windows.Forms.ImageList _PreviewImageList;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.TableLayoutPanel _AlbumTableLayoutPanel;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Supplies SelectedAlbumInfo, including the create-new entry that the import handler
        /// validates and creates before importing.
        /// </summary>
        private VELVATEC.Roadsoft.Shared.PhotoStoreAlbumChooserCreator _AlbumChooserCreator;
        private System.Windows.Forms.TabControl _ImagesTabControl;
        private System.Windows.Forms.TabPage _ImportableTabPage;
        private System.Windows.Forms.TabPage _GeoTaggingTabPage;
        private System.Windows.Forms.TabPage _PreviouslyImportedTabPage;
        private System.Windows.Forms.TableLayoutPanel _ImportableTabTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel _GPSLogsTableLayoutPanel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TableLayoutPanel _GeoTaggignTabTableLayoutPanel;
        private System.Windows.Forms.ListView _GeoTaggingPhotosListView;
        private System.Windows.Forms.TableLayoutPanel _PreviouslyImportedTabTableLayoutPanel;
        private System.Windows.Forms.ListView _PreviouslyImportedPhotosListView;
        private System.Windows.Forms.TextBox _GeoTagProTipTextBox;
        private System.Windows.Forms.Button _GeoTagButton;
        private System.Windows.Forms.Button _TestOffsetButton;
        private System.Windows.Forms.Button _DeletePSFilesButton;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ContextMenuStrip _ImportableContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem selectAllGeoReferencedPhotosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deselectAllGeoReferencedPhotosToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem selectAllUnreferencedPhotosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deselectAllUnreferencedPhotosToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip _GeoContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ContextMenuStrip _AlreadyContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox _ModulesComboBox;

        /// <summary>
        /// Builds the control tree and wires every event handler used above, including the shared
        /// select and deselect handlers on all three context menus and the Shown handler that
        /// applies the deferred photo folder.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhotoStoreGeoTagImporterForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._ImportButton = new System.Windows.Forms.Button();
            this._ChooserTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PhotoLocationChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
            this.label2 = new System.Windows.Forms.Label();
            this._HoursOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this._OffsetTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._TestOffsetButton = new System.Windows.Forms.Button();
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
            this._ImportablePhotosListView = new System.Windows.Forms.ListView();
            this._ImportableContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllGeoReferencedPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deselectAllGeoReferencedPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllUnreferencedPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deselectAllUnreferencedPhotosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PreviewImageList = new System.Windows.Forms.ImageList(this.components);
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DeletePSFilesButton = new System.Windows.Forms.Button();
            this._GeoTagButton = new System.Windows.Forms.Button();
            this._ProgressSpinner = new DALRINOR.WinForms.Controls.ProgressSpinnerControl(this.components);
            this._ImagesTabControl = new System.Windows.Forms.TabControl();
            this._ImportableTabPage = new System.Windows.Forms.TabPage();
            this._ImportableTabTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._GeoTaggingTabPage = new System.Windows.Forms.TabPage();
            this._GeoTaggignTabTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._GeoTaggingPhotosListView = new System.Windows.Forms.ListView();
            this._GeoContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this._GPSLogsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._GPSLogsLocationChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
            this.label8 = new System.Windows.Forms.Label();
            this._GeoTagProTipTextBox = new System.Windows.Forms.TextBox();
            this._PreviouslyImportedTabPage = new System.Windows.Forms.TabPage();
            this._PreviouslyImportedTabTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this._PreviouslyImportedPhotosListView = new System.Windows.Forms.ListView();
            this._AlreadyContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this._AlbumTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._ModulesComboBox = new System.Windows.Forms.ComboBox();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._AlbumChooserCreator = new VELVATEC.Roadsoft.Shared.PhotoStoreAlbumChooserCreator();
            this._ChooserTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HoursOffsetUpDown)).BeginInit();
            this._OffsetTableLayoutPanel.SuspendLayout();
            this._OffsetPosNegTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SecondsOffsetUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._MinutesOffsetUpDown)).BeginInit();
            this._ImportableContextMenuStrip.SuspendLayout();
            this._RootTableLayoutPanel.SuspendLayout();
            this._ButtonsTableLayoutPanel.SuspendLayout();
            this._ImagesTabControl.SuspendLayout();
            this._ImportableTabPage.SuspendLayout();
            this._ImportableTabTableLayoutPanel.SuspendLayout();
            this._GeoTaggingTabPage.SuspendLayout();
            this._GeoTaggignTabTableLayoutPanel.SuspendLayout();
            this._GeoContextMenuStrip.SuspendLayout();
            this._GPSLogsTableLayoutPanel.SuspendLayout();
            this._PreviouslyImportedTabPage.SuspendLayout();
            this._PreviouslyImportedTabTableLayoutPanel.SuspendLayout();
            this._AlreadyContextMenuStrip.SuspendLayout();
            this._AlbumTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Location = new System.Drawing.Point(98, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
            this._CancelButton.Size = new System.Drawing.Size(72, 29);
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Visible = false;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _ImportButton
            // 
            this._ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ImportButton.AutoSize = true;
            this._ImportButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportButton.Enabled = false;
            this._ImportButton.Location = new System.Drawing.Point(176, 3);
            this._ImportButton.Name = "_ImportButton";
            this._ImportButton.Padding = new System.Windows.Forms.Padding(3);
            this._ImportButton.Size = new System.Drawing.Size(104, 29);
            this._ImportButton.TabIndex = 3;
            this._ImportButton.Text = "Import Photos";
            this._ImportButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ImportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ImportButton.UseVisualStyleBackColor = true;
            this._ImportButton.Click += new System.EventHandler(this._ImportButton_Click);
            // 
            // _ChooserTableLayoutPanel
            // 
            this._ChooserTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._ChooserTableLayoutPanel.AutoSize = true;
            this._ChooserTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ChooserTableLayoutPanel.ColumnCount = 1;
            this._ChooserTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ChooserTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ChooserTableLayoutPanel.Controls.Add(this._PhotoLocationChooser, 0, 1);
            this._ChooserTableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this._ChooserTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._ChooserTableLayoutPanel.Name = "_ChooserTableLayoutPanel";
            this._ChooserTableLayoutPanel.RowCount = 2;
            this._ChooserTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._ChooserTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ChooserTableLayoutPanel.Size = new System.Drawing.Size(633, 56);
            this._ChooserTableLayoutPanel.TabIndex = 2;
            // 
            // _PhotoLocationChooser
            // 
            this._PhotoLocationChooser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._PhotoLocationChooser.BrowseCaption = "Locate your top-level photo folder (sub folders will be traversed)";
            this._PhotoLocationChooser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this._PhotoLocationChooser.Label = "";
            this._PhotoLocationChooser.Location = new System.Drawing.Point(3, 23);
            this._PhotoLocationChooser.MinimumSize = new System.Drawing.Size(128, 30);
            this._PhotoLocationChooser.Name = "_PhotoLocationChooser";
            this._PhotoLocationChooser.Size = new System.Drawing.Size(627, 30);
            this._PhotoLocationChooser.TabIndex = 6;
            this._PhotoLocationChooser.PathChanged += new System.EventHandler(this._PhotoLocationChooser_PathChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Please Specify Photo Location:";
            // 
            // _HoursOffsetUpDown
            // 
            this._HoursOffsetUpDown.Location = new System.Drawing.Point(102, 42);
            this._HoursOffsetUpDown.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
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
            this._OffsetTableLayoutPanel.Controls.Add(this._TestOffsetButton, 0, 6);
            this._OffsetTableLayoutPanel.Controls.Add(this._TimeOffsetLabel, 0, 5);
            this._OffsetTableLayoutPanel.Controls.Add(this._OffsetPosNegTableLayoutPanel, 1, 1);
            this._OffsetTableLayoutPanel.Controls.Add(this._SecondsOffsetUpDown, 1, 4);
            this._OffsetTableLayoutPanel.Controls.Add(this._MinutesOffsetUpDown, 1, 3);
            this._OffsetTableLayoutPanel.Controls.Add(this.label6, 0, 4);
            this._OffsetTableLayoutPanel.Controls.Add(this._HoursOffsetUpDown, 1, 2);
            this._OffsetTableLayoutPanel.Controls.Add(this.label3, 0, 3);
            this._OffsetTableLayoutPanel.Controls.Add(this.label5, 0, 2);
            this._OffsetTableLayoutPanel.Controls.Add(this.label4, 0, 0);
            this._OffsetTableLayoutPanel.Location = new System.Drawing.Point(447, 3);
            this._OffsetTableLayoutPanel.Name = "_OffsetTableLayoutPanel";
            this._OffsetTableLayoutPanel.RowCount = 7;
            this._GPSLogsTableLayoutPanel.SetRowSpan(this._OffsetTableLayoutPanel, 3);
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._OffsetTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._OffsetTableLayoutPanel.Size = new System.Drawing.Size(163, 172);
            this._OffsetTableLayoutPanel.TabIndex = 4;
            // 
            // _TestOffsetButton
            // 
            this._TestOffsetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._TestOffsetButton.AutoSize = true;
            this._TestOffsetButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._OffsetTableLayoutPanel.SetColumnSpan(this._TestOffsetButton, 2);
            this._TestOffsetButton.Location = new System.Drawing.Point(34, 140);
            this._TestOffsetButton.Name = "_TestOffsetButton";
            this._TestOffsetButton.Padding = new System.Windows.Forms.Padding(3);
            this._TestOffsetButton.Size = new System.Drawing.Size(126, 29);
            this._TestOffsetButton.TabIndex = 12;
            this._TestOffsetButton.Text = "Test Offset Values";
            this._TestOffsetButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._TestOffsetButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._TestOffsetButton.UseVisualStyleBackColor = true;
            this._TestOffsetButton.Click += new System.EventHandler(this._TestOffsetButton_Click);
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
            this._SecondsOffsetUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this._SecondsOffsetUpDown.Name = "_SecondsOffsetUpDown";
            this._SecondsOffsetUpDown.Size = new System.Drawing.Size(56, 20);
            this._SecondsOffsetUpDown.TabIndex = 10;
            this._SecondsOffsetUpDown.ValueChanged += new System.EventHandler(this._TimeOffsetUpDown_ValueChanged);
            // 
            // _MinutesOffsetUpDown
            // 
            this._MinutesOffsetUpDown.Location = new System.Drawing.Point(102, 68);
            this._MinutesOffsetUpDown.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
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
            // _ImportablePhotosListView
            // 
            this._ImportablePhotosListView.CheckBoxes = true;
            this._ImportablePhotosListView.ContextMenuStrip = this._ImportableContextMenuStrip;
            this._ImportablePhotosListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ImportablePhotosListView.LargeImageList = this._PreviewImageList;
            this._ImportablePhotosListView.Location = new System.Drawing.Point(3, 3);
            this._ImportablePhotosListView.Name = "_ImportablePhotosListView";
            this._ImportablePhotosListView.Size = new System.Drawing.Size(613, 458);
            this._ImportablePhotosListView.TabIndex = 0;
            this._ImportablePhotosListView.TileSize = new System.Drawing.Size(128, 128);
            this._ImportablePhotosListView.UseCompatibleStateImageBehavior = false;
            // 
            // _ImportableContextMenuStrip
            // 
            this._ImportableContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.selectAllGeoReferencedPhotosToolStripMenuItem,
                this.deselectAllGeoReferencedPhotosToolStripMenuItem,
                this.toolStripMenuItem1,
                this.selectAllUnreferencedPhotosToolStripMenuItem,
                this.deselectAllUnreferencedPhotosToolStripMenuItem});
            this._ImportableContextMenuStrip.Name = "_ImportableContextMenuStrip";
            this._ImportableContextMenuStrip.Size = new System.Drawing.Size(259, 98);
            // 
            // selectAllGeoReferencedPhotosToolStripMenuItem
            // 
            this.selectAllGeoReferencedPhotosToolStripMenuItem.Name = "selectAllGeoReferencedPhotosToolStripMenuItem";
            this.selectAllGeoReferencedPhotosToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.selectAllGeoReferencedPhotosToolStripMenuItem.Text = "Select All GeoReferenced Photos";
            this.selectAllGeoReferencedPhotosToolStripMenuItem.Click += new System.EventHandler(this.selectAllGeoReferencedPhotosToolStripMenuItem_Click);
            // 
            // deselectAllGeoReferencedPhotosToolStripMenuItem
            // 
            this.deselectAllGeoReferencedPhotosToolStripMenuItem.Name = "deselectAllGeoReferencedPhotosToolStripMenuItem";
            this.deselectAllGeoReferencedPhotosToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.deselectAllGeoReferencedPhotosToolStripMenuItem.Text = "Deselect All GeoReferenced Photos";
            this.deselectAllGeoReferencedPhotosToolStripMenuItem.Click += new System.EventHandler(this.deselectAllGeoReferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(255, 6);
            // 
            // selectAllUnreferencedPhotosToolStripMenuItem
            // 
            this.selectAllUnreferencedPhotosToolStripMenuItem.Name = "selectAllUnreferencedPhotosToolStripMenuItem";
            this.selectAllUnreferencedPhotosToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.selectAllUnreferencedPhotosToolStripMenuItem.Text = "Select All Unreferenced Photos";
            this.selectAllUnreferencedPhotosToolStripMenuItem.Click += new System.EventHandler(this.selectAllUnreferencedPhotosToolStripMenuItem_Click);
            // 
            // deselectAllUnreferencedPhotosToolStripMenuItem
            // 
            this.deselectAllUnreferencedPhotosToolStripMenuItem.Name = "deselectAllUnreferencedPhotosToolStripMenuItem";
            this.deselectAllUnreferencedPhotosToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.deselectAllUnreferencedPhotosToolStripMenuItem.Text = "Deselect All Unreferenced Photos";
            this.deselectAllUnreferencedPhotosToolStripMenuItem.Click += new System.EventHandler(this.deselectAllUnreferencedPhotosToolStripMenuItem_Click);
            // 
            // _PreviewImageList
            // 
            this._PreviewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this._PreviewImageList.ImageSize = new System.Drawing.Size(128, 128);
            this._PreviewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.ColumnCount = 1;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._RootTableLayoutPanel.Controls.Add(this._ButtonsTableLayoutPanel, 0, 3);
            this._RootTableLayoutPanel.Controls.Add(this._ImagesTabControl, 0, 1);
            this._RootTableLayoutPanel.Controls.Add(this._ChooserTableLayoutPanel, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._AlbumTableLayoutPanel, 0, 2);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 4;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(639, 657);
            this._RootTableLayoutPanel.TabIndex = 6;
            // 
            // _ButtonsTableLayoutPanel
            // 
            this._ButtonsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonsTableLayoutPanel.AutoSize = true;
            this._ButtonsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ButtonsTableLayoutPanel.ColumnCount = 5;
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ButtonsTableLayoutPanel.Controls.Add(this._DeletePSFilesButton, 4, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._GeoTagButton, 3, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._ImportButton, 2, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._CancelButton, 1, 0);
            this._ButtonsTableLayoutPanel.Controls.Add(this._ProgressSpinner, 0, 0);
            this._ButtonsTableLayoutPanel.Location = new System.Drawing.Point(3, 619);
            this._ButtonsTableLayoutPanel.Name = "_ButtonsTableLayoutPanel";
            this._ButtonsTableLayoutPanel.RowCount = 1;
            this._ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ButtonsTableLayoutPanel.Size = new System.Drawing.Size(633, 35);
            this._ButtonsTableLayoutPanel.TabIndex = 7;
            // 
            // _DeletePSFilesButton
            // 
            this._DeletePSFilesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._DeletePSFilesButton.AutoSize = true;
            this._DeletePSFilesButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._DeletePSFilesButton.Location = new System.Drawing.Point(409, 3);
            this._DeletePSFilesButton.Name = "_DeletePSFilesButton";
            this._DeletePSFilesButton.Padding = new System.Windows.Forms.Padding(3);
            this._DeletePSFilesButton.Size = new System.Drawing.Size(221, 29);
            this._DeletePSFilesButton.TabIndex = 12;
            this._DeletePSFilesButton.Text = "Delete Selected Files From PhotoStore";
            this._DeletePSFilesButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DeletePSFilesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeletePSFilesButton.UseVisualStyleBackColor = true;
            this._DeletePSFilesButton.Click += new System.EventHandler(this._DeletePSFilesButton_Click);
            // 
            // _GeoTagButton
            // 
            this._GeoTagButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._GeoTagButton.AutoSize = true;
            this._GeoTagButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._GeoTagButton.Location = new System.Drawing.Point(286, 3);
            this._GeoTagButton.Name = "_GeoTagButton";
            this._GeoTagButton.Padding = new System.Windows.Forms.Padding(3);
            this._GeoTagButton.Size = new System.Drawing.Size(117, 29);
            this._GeoTagButton.TabIndex = 11;
            this._GeoTagButton.Text = "Geo-Tag Photos";
            this._GeoTagButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._GeoTagButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._GeoTagButton.UseVisualStyleBackColor = true;
            this._GeoTagButton.Click += new System.EventHandler(this._GeoTagButton_Click);
            // 
            // _ProgressSpinner
            // 
            this._ProgressSpinner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._ProgressSpinner.AnimationSpeed = ((short)(25));
            this._ProgressSpinner.BackColor = System.Drawing.SystemColors.Control;
            this._ProgressSpinner.CirclesColor = System.Drawing.Color.FromArgb(100, 149, 237);
            this._ProgressSpinner.IsTransperant = false;
            this._ProgressSpinner.Location = new System.Drawing.Point(3, 9);
            this._ProgressSpinner.Name = "_ProgressSpinner";
            this._ProgressSpinner.Size = new System.Drawing.Size(89, 23);
            this._ProgressSpinner.TabIndex = 10;
            this._ProgressSpinner.Text = "Ready";
            this._ProgressSpinner.Visible = false;
            // 
            // _ImagesTabControl
            // 
            this._ImagesTabControl.Controls.Add(this._ImportableTabPage);
            this._ImagesTabControl.Controls.Add(this._GeoTaggingTabPage);
            this._ImagesTabControl.Controls.Add(this._PreviouslyImportedTabPage);
            this._ImagesTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ImagesTabControl.Location = new System.Drawing.Point(3, 65);
            this._ImagesTabControl.Name = "_ImagesTabControl";
            this._ImagesTabControl.SelectedIndex = 0;
            this._ImagesTabControl.Size = new System.Drawing.Size(633, 456);
            this._ImagesTabControl.TabIndex = 1;
            this._ImagesTabControl.SelectedIndexChanged += new System.EventHandler(this._ImagesTabControl_SelectedIndexChanged);
            // 
            // _ImportableTabPage
            // 
            this._ImportableTabPage.Controls.Add(this._ImportableTabTableLayoutPanel);
            this._ImportableTabPage.Location = new System.Drawing.Point(4, 22);
            this._ImportableTabPage.Name = "_ImportableTabPage";
            this._ImportableTabPage.Padding = new System.Windows.Forms.Padding(3);
            this._ImportableTabPage.Size = new System.Drawing.Size(625, 430);
            this._ImportableTabPage.TabIndex = 0;
            this._ImportableTabPage.Text = "Importable";
            this._ImportableTabPage.UseVisualStyleBackColor = true;
            // 
            // _ImportableTabTableLayoutPanel
            // 
            this._ImportableTabTableLayoutPanel.AutoSize = true;
            this._ImportableTabTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ImportableTabTableLayoutPanel.ColumnCount = 1;
            this._ImportableTabTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._ImportableTabTableLayoutPanel.Controls.Add(this._ImportablePhotosListView, 0, 0);
            this._ImportableTabTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ImportableTabTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._ImportableTabTableLayoutPanel.Name = "_ImportableTabTableLayoutPanel";
            this._ImportableTabTableLayoutPanel.RowCount = 1;
            this._ImportableTabTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._ImportableTabTableLayoutPanel.Size = new System.Drawing.Size(619, 424);
            this._ImportableTabTableLayoutPanel.TabIndex = 0;
            // 
            // _GeoTaggingTabPage
            // 
            this._GeoTaggingTabPage.Controls.Add(this._GeoTaggignTabTableLayoutPanel);
            this._GeoTaggingTabPage.Location = new System.Drawing.Point(4, 22);
            this._GeoTaggingTabPage.Name = "_GeoTaggingTabPage";
            this._GeoTaggingTabPage.Padding = new System.Windows.Forms.Padding(3);
            this._GeoTaggingTabPage.Size = new System.Drawing.Size(625, 430);
            this._GeoTaggingTabPage.TabIndex = 1;
            this._GeoTaggingTabPage.Text = "Geo-Tagging";
            this._GeoTaggingTabPage.UseVisualStyleBackColor = true;
            // 
            // _GeoTaggignTabTableLayoutPanel
            // 
            this._GeoTaggignTabTableLayoutPanel.AutoSize = true;
            this._GeoTaggignTabTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._GeoTaggignTabTableLayoutPanel.ColumnCount = 1;
            this._GeoTaggignTabTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._GeoTaggignTabTableLayoutPanel.Controls.Add(this._GeoTaggingPhotosListView, 0, 1);
            this._GeoTaggignTabTableLayoutPanel.Controls.Add(this._GPSLogsTableLayoutPanel, 0, 0);
            this._GeoTaggignTabTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GeoTaggignTabTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._GeoTaggignTabTableLayoutPanel.Name = "_GeoTaggignTabTableLayoutPanel";
            this._GeoTaggignTabTableLayoutPanel.RowCount = 2;
            this._GeoTaggignTabTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._GeoTaggignTabTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._GeoTaggignTabTableLayoutPanel.Size = new System.Drawing.Size(619, 424);
            this._GeoTaggignTabTableLayoutPanel.TabIndex = 1;
            // 
            // _GeoTaggingPhotosListView
            // 
            this._GeoTaggingPhotosListView.CheckBoxes = true;
            this._GeoTaggingPhotosListView.ContextMenuStrip = this._GeoContextMenuStrip;
            this._GeoTaggingPhotosListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GeoTaggingPhotosListView.LargeImageList = this._PreviewImageList;
            this._GeoTaggingPhotosListView.Location = new System.Drawing.Point(3, 187);
            this._GeoTaggingPhotosListView.Name = "_GeoTaggingPhotosListView";
            this._GeoTaggingPhotosListView.Size = new System.Drawing.Size(613, 234);
            this._GeoTaggingPhotosListView.TabIndex = 0;
            this._GeoTaggingPhotosListView.TileSize = new System.Drawing.Size(128, 128);
            this._GeoTaggingPhotosListView.UseCompatibleStateImageBehavior = false;
            // 
            // _GeoContextMenuStrip
            // 
            this._GeoContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItem2,
                this.toolStripMenuItem3,
                this.toolStripSeparator1,
                this.toolStripMenuItem4,
                this.toolStripMenuItem5});
            this._GeoContextMenuStrip.Name = "_ImportableContextMenuStrip";
            this._GeoContextMenuStrip.Size = new System.Drawing.Size(259, 98);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem2.Text = "Select All GeoReferenced Photos";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.selectAllGeoReferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem3.Text = "Deselect All GeoReferenced Photos";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.deselectAllGeoReferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(255, 6);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem4.Text = "Select All Unreferenced Photos";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.selectAllUnreferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem5.Text = "Deselect All Unreferenced Photos";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.deselectAllUnreferencedPhotosToolStripMenuItem_Click);
            // 
            // _GPSLogsTableLayoutPanel
            // 
            this._GPSLogsTableLayoutPanel.AutoSize = true;
            this._GPSLogsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._GPSLogsTableLayoutPanel.ColumnCount = 2;
            this._GPSLogsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._GPSLogsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._GPSLogsTableLayoutPanel.Controls.Add(this._GPSLogsLocationChooser, 0, 1);
            this._GPSLogsTableLayoutPanel.Controls.Add(this.label8, 0, 0);
            this._GPSLogsTableLayoutPanel.Controls.Add(this._OffsetTableLayoutPanel, 1, 0);
            this._GPSLogsTableLayoutPanel.Controls.Add(this._GeoTagProTipTextBox, 0, 2);
            this._GPSLogsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GPSLogsTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._GPSLogsTableLayoutPanel.Name = "_GPSLogsTableLayoutPanel";
            this._GPSLogsTableLayoutPanel.RowCount = 3;
            this._GPSLogsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._GPSLogsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._GPSLogsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._GPSLogsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._GPSLogsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._GPSLogsTableLayoutPanel.Size = new System.Drawing.Size(613, 178);
            this._GPSLogsTableLayoutPanel.TabIndex = 1;
            // 
            // _GPSLogsLocationChooser
            // 
            this._GPSLogsLocationChooser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._GPSLogsLocationChooser.BrowseCaption = "Locate your GPS Logs Folder:";
            this._GPSLogsLocationChooser.BrowseType = DALRINOR.WinForms.Controls.FileDirectoryChooser.BrowsingType.Directory;
            this._GPSLogsLocationChooser.Label = "";
            this._GPSLogsLocationChooser.Location = new System.Drawing.Point(3, 16);
            this._GPSLogsLocationChooser.MinimumSize = new System.Drawing.Size(128, 30);
            this._GPSLogsLocationChooser.Name = "_GPSLogsLocationChooser";
            this._GPSLogsLocationChooser.Size = new System.Drawing.Size(438, 30);
            this._GPSLogsLocationChooser.TabIndex = 3;
            this._GPSLogsLocationChooser.PathChanged += new System.EventHandler(this._GPSLogsLocationChooser_PathChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(120, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "GPS Logs Location:";
            // 
            // _GeoTagProTipTextBox
            // 
            this._GeoTagProTipTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._GeoTagProTipTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GeoTagProTipTextBox.Location = new System.Drawing.Point(15, 64);
            this._GeoTagProTipTextBox.Margin = new System.Windows.Forms.Padding(15);
            this._GeoTagProTipTextBox.Multiline = true;
            this._GeoTagProTipTextBox.Name = "_GeoTagProTipTextBox";
            this._GeoTagProTipTextBox.ReadOnly = true;
            this._GeoTagProTipTextBox.Size = new System.Drawing.Size(414, 99);
            this._GeoTagProTipTextBox.TabIndex = 5;
            this._GeoTagProTipTextBox.Text = resources.GetString("_GeoTagProTipTextBox.Text");
            // 
            // _PreviouslyImportedTabPage
            // 
            this._PreviouslyImportedTabPage.Controls.Add(this._PreviouslyImportedTabTableLayoutPanel);
            this._PreviouslyImportedTabPage.Location = new System.Drawing.Point(4, 22);
            this._PreviouslyImportedTabPage.Name = "_PreviouslyImportedTabPage";
            this._PreviouslyImportedTabPage.Padding = new System.Windows.Forms.Padding(3);
            this._PreviouslyImportedTabPage.Size = new System.Drawing.Size(625, 430);
            this._PreviouslyImportedTabPage.TabIndex = 2;
            this._PreviouslyImportedTabPage.Text = "Previously Imported";
            this._PreviouslyImportedTabPage.UseVisualStyleBackColor = true;
            // 
            // _PreviouslyImportedTabTableLayoutPanel
            // 
            this._PreviouslyImportedTabTableLayoutPanel.AutoSize = true;
            this._PreviouslyImportedTabTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._PreviouslyImportedTabTableLayoutPanel.ColumnCount = 1;
            this._PreviouslyImportedTabTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._PreviouslyImportedTabTableLayoutPanel.Controls.Add(this.textBox1, 0, 0);
            this._PreviouslyImportedTabTableLayoutPanel.Controls.Add(this._PreviouslyImportedPhotosListView, 0, 1);
            this._PreviouslyImportedTabTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PreviouslyImportedTabTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this._PreviouslyImportedTabTableLayoutPanel.Name = "_PreviouslyImportedTabTableLayoutPanel";
            this._PreviouslyImportedTabTableLayoutPanel.RowCount = 2;
            this._PreviouslyImportedTabTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._PreviouslyImportedTabTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._PreviouslyImportedTabTableLayoutPanel.Size = new System.Drawing.Size(619, 424);
            this._PreviouslyImportedTabTableLayoutPanel.TabIndex = 2;
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(15, 15);
            this.textBox1.Margin = new System.Windows.Forms.Padding(15);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(589, 99);
            this.textBox1.TabIndex = 6;
            this.textBox1.Text = "Any photos shown here appear to already be in the PhotoStore and can not be imported again.\r\n\r\nOptionally, you may delete them from the PhotoStore.";
            // 
            // _PreviouslyImportedPhotosListView
            // 
            this._PreviouslyImportedPhotosListView.CheckBoxes = true;
            this._PreviouslyImportedPhotosListView.ContextMenuStrip = this._AlreadyContextMenuStrip;
            this._PreviouslyImportedPhotosListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PreviouslyImportedPhotosListView.LargeImageList = this._PreviewImageList;
            this._PreviouslyImportedPhotosListView.Location = new System.Drawing.Point(3, 132);
            this._PreviouslyImportedPhotosListView.Name = "_PreviouslyImportedPhotosListView";
            this._PreviouslyImportedPhotosListView.Size = new System.Drawing.Size(613, 289);
            this._PreviouslyImportedPhotosListView.TabIndex = 0;
            this._PreviouslyImportedPhotosListView.TileSize = new System.Drawing.Size(128, 128);
            this._PreviouslyImportedPhotosListView.UseCompatibleStateImageBehavior = false;
            // 
            // _AlreadyContextMenuStrip
            // 
            this._AlreadyContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripMenuItem6,
                this.toolStripMenuItem7,
                this.toolStripSeparator2,
                this.toolStripMenuItem8,
                this.toolStripMenuItem9});
            this._AlreadyContextMenuStrip.Name = "_ImportableContextMenuStrip";
            this._AlreadyContextMenuStrip.Size = new System.Drawing.Size(259, 98);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem6.Text = "Select All GeoReferenced Photos";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.selectAllGeoReferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem7.Text = "Deselect All GeoReferenced Photos";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.deselectAllGeoReferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(255, 6);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem8.Text = "Select All Unreferenced Photos";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.selectAllUnreferencedPhotosToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(258, 22);
            this.toolStripMenuItem9.Text = "Deselect All Unreferenced Photos";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.deselectAllUnreferencedPhotosToolStripMenuItem_Click);
            // 
            // _AlbumTableLayoutPanel
            // 
            this._AlbumTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._AlbumTableLayoutPanel.AutoSize = true;
            this._AlbumTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AlbumTableLayoutPanel.ColumnCount = 1;
            this._AlbumTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._AlbumTableLayoutPanel.Controls.Add(this.label7, 0, 0);
            this._AlbumTableLayoutPanel.Controls.Add(this._AlbumChooserCreator, 0, 1);
            this._AlbumTableLayoutPanel.Controls.Add(this.label9, 0, 2);
            this._AlbumTableLayoutPanel.Controls.Add(this._ModulesComboBox, 0, 3);
            this._AlbumTableLayoutPanel.Location = new System.Drawing.Point(3, 527);
            this._AlbumTableLayoutPanel.Name = "_AlbumTableLayoutPanel";
            this._AlbumTableLayoutPanel.RowCount = 4;
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._AlbumTableLayoutPanel.Size = new System.Drawing.Size(633, 86);
            this._AlbumTableLayoutPanel.TabIndex = 8;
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
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(514, 46);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Associate with Module:";
            // 
            // _ModulesComboBox
            // 
            this._ModulesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ModulesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ModulesComboBox.FormattingEnabled = true;
            this._ModulesComboBox.Location = new System.Drawing.Point(445, 62);
            this._ModulesComboBox.Name = "_ModulesComboBox";
            this._ModulesComboBox.Size = new System.Drawing.Size(185, 21);
            this._ModulesComboBox.TabIndex = 3;
            // 
            // _AlbumChooserCreator
            // 
            this._AlbumChooserCreator.AutoSize = true;
            this._AlbumChooserCreator.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AlbumChooserCreator.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AlbumChooserCreator.IncludeUndefined = true;
            this._AlbumChooserCreator.Location = new System.Drawing.Point(3, 16);
            this._AlbumChooserCreator.MinimumSize = new System.Drawing.Size(190, 0);
            this._AlbumChooserCreator.Name = "_AlbumChooserCreator";
            this._AlbumChooserCreator.Size = new System.Drawing.Size(627, 27);
            this._AlbumChooserCreator.TabIndex = 1;
            // 
            // PhotoStoreGeoTagImporterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 657);
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Icon = Core.Properties.Resources.photos_icon;
            this.Name = "PhotoStoreGeoTagImporterForm";
            this.Text = "Import & Geo-Tag Photos";
            this.Shown += new System.EventHandler(this.PhotoStoreGeoTagImporterForm_Shown);
            this._ChooserTableLayoutPanel.ResumeLayout(false);
            this._ChooserTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HoursOffsetUpDown)).EndInit();
            this._OffsetTableLayoutPanel.ResumeLayout(false);
            this._OffsetTableLayoutPanel.PerformLayout();
            this._OffsetPosNegTableLayoutPanel.ResumeLayout(false);
            this._OffsetPosNegTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SecondsOffsetUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._MinutesOffsetUpDown)).EndInit();
            this._ImportableContextMenuStrip.ResumeLayout(false);
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._ButtonsTableLayoutPanel.ResumeLayout(false);
            this._ButtonsTableLayoutPanel.PerformLayout();
            this._ImagesTabControl.ResumeLayout(false);
            this._ImportableTabPage.ResumeLayout(false);
            this._ImportableTabPage.PerformLayout();
            this._ImportableTabTableLayoutPanel.ResumeLayout(false);
            this._GeoTaggingTabPage.ResumeLayout(false);
            this._GeoTaggingTabPage.PerformLayout();
            this._GeoTaggignTabTableLayoutPanel.ResumeLayout(false);
            this._GeoTaggignTabTableLayoutPanel.PerformLayout();
            this._GeoContextMenuStrip.ResumeLayout(false);
            this._GPSLogsTableLayoutPanel.ResumeLayout(false);
            this._GPSLogsTableLayoutPanel.PerformLayout();
            this._PreviouslyImportedTabPage.ResumeLayout(false);
            this._PreviouslyImportedTabPage.PerformLayout();
            this._PreviouslyImportedTabTableLayoutPanel.ResumeLayout(false);
            this._PreviouslyImportedTabTableLayoutPanel.PerformLayout();
            this._AlreadyContextMenuStrip.ResumeLayout(false);
            this._AlbumTableLayoutPanel.ResumeLayout(false);
            this._AlbumTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One entry per scanned photo: its thumbnail plus each list view and the item to add
        /// there, two pairs for a new photo and one for a photo already in the store.
        /// </summary>
        private class UIDataBuffer
        {
            public Image ThumbnailImage { get; set; }

            /// <summary>
            /// The first pair's ImageKey serves as the image list key for the whole entry, so it
            /// must never be empty when the entry is added.
            /// </summary>
            public List<KeyValuePair<ListView, ListViewItem>> LVIsList = new List<KeyValuePair<ListView, ListViewItem>>();
        }

        #endregion
    }
}
