/*
 * Lets the user link photos to one culvert and one of its stream crossing surveys, using six
 * location slots, a list of miscellaneous photos and a checkbox list of album photos tied to the
 * current map extent. The constructor checks its inputs and builds two lookups: remove links to
 * picture boxes, and browse links to locations. Each picture box Tag holds its location ID, and
 * each remove link Tag holds the CulvertPhotoStoreFile shown in that slot, or null when the slot
 * is empty. The Shown handler checks the culvert layer, clears the album and fills the slots;
 * changing the album goes through the SelectedAlbum setter to PopulateMVLVFromAlbum. Drops and
 * checks go through the PromoteAndAssociate overloads, removals through RemoveAssociation and
 * DemoteCulvertPhoto, and preview copies written to the temp folder are deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared.FileStore;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// Shows up to six photos associated with a culvert.
    /// </summary>
    public class AssociateCulvertPhotosForm :RSLDCBaseForm
    {
        /// <summary>
        /// Key object used to hush the item-check handler. ListView_ItemCheck returns at once when
        /// IsKeyHushed reports this key, and PopulateMVLVFromAlbum opens a HushHelper on it around
        /// SetPhotos, the call that sets check states through ListViewCheckedDecider.
        /// </summary>
        private object _HushLVIChecked = new object();
        #region Class Fields
        /// <summary>
        /// The culvert whose photos are edited. The constructor requires that its ID equal the
        /// survey's CulvertID, and PromoteAndAssociate rejects photos that carry a different
        /// culvert ID.
        /// </summary>
        private VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert _Culvert;
        /// <summary>
        /// The survey that photos are filed under. Slot contents, the miscellaneous list, check
        /// states and list labels are all filtered by this survey's ID.
        /// </summary>
        private VELVATEC.Roadsoft.Culvert.OM.PCL.StreamCrossingSurvey _Survey;

        /// <summary>
        /// Taken from the module manager in the constructor. It supplies the current map view, its
        /// layers and visible extent, and the FilePhotoStoreManager used to load albums.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Source of the PhotoStoreManager behind every promote, demote, add and query call in this
        /// form.
        /// </summary>
        private CulvertModuleManager _CulvertModuleManager;

        /// <summary>
        /// Backing field for SelectedAlbum. It is assigned only through that property's setter, so
        /// every change also refills the map-view list.
        /// </summary>
        private PhotoStoreAlbum _SelectedAlbum;

        /// <summary>
        /// A list of all the CulvertPhotoStoreFiles in the database associated
        /// with the culvert.
        /// </summary>
        private List<CulvertPhotoStoreFile> _AssociatedCPSFiles;

        /// <summary>
        /// A dictionary index for the culvert location LinkLabels and their 
        /// corresponding PictureBoxes.
        /// </summary>
        private Dictionary<LinkLabel, PictureBox> _LinkLabelToPictureBoxes;

        /// <summary>
        /// A dictionary index for the 'browse' LinkLabels and their 
        /// corresponding PhotoLocationLookupValues.
        /// </summary>
        private Dictionary<LinkLabel, PhotoLocationLookupValue> _LabelLookupIndex;

        /// <summary>
        /// A list of temporary image files that were written to disk for previewing. 
        /// Will be deleted when the form is disposed.
        /// </summary>
        private List<String> _TempImagesToDelete;

        #endregion

        #region Constructor and Setup
        /// <summary>
        /// Constructor for the <c>AssociateCulvertPhotosForm</c> form.
        /// </summary>
        /// <param name="culvert"></param>
        /// <param name="survey"></param>
        /// <param name="culvertModuleManager"></param>
        public AssociateCulvertPhotosForm(VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert,
            VELVATEC.Roadsoft.Culvert.OM.PCL.StreamCrossingSurvey survey,
            CulvertModuleManager culvertModuleManager)
        {
            // All three arguments are required, because the form reads culvert, survey and manager
            // members throughout its life without null checks.
            if (culvert == null)
            {
                throw new System.ArgumentNullException("culvert",
                    "Parameter 'culvert' can not be null.");
            }
            if (survey == null)
            {
                throw new System.ArgumentNullException("survey",
                    "Parameter 'survey' can not be null.");
            }
            if (culvertModuleManager == null)
            {
                throw new System.ArgumentNullException("culvertModuleManager",
                    "Parameter 'culvertModuleManager' can not be null.");
            }
            // The survey must belong to the given culvert. Photos are saved with both IDs, and the
            // ID checks in PromoteAndAssociate assume the pair matches.
            if (culvert.ID != survey.CulvertID)
            {
                throw new ArgumentNullException(
                    "Culvert ID does not match the survey's culvert ID.");
            }

            // Must run before the lines below, which set properties on controls that
            // InitializeComponent creates.
            this.InitializeComponent();
            _CulvertModuleManager = culvertModuleManager;
            _ViewManager = _CulvertModuleManager.ViewManager;
            _Culvert = culvert;
            _Survey = survey;
            _AssociatedCPSFiles = new List<CulvertPhotoStoreFile>();

            // The album-change handler returns at once while the form is hushed, and these
            // PSManager assignments are made inside that hush.
            using (HushHelper hh = new HushHelper(this))
            {
                _MapViewListView.PSManager = _CulvertModuleManager.PhotoStoreManager;
                _PhotoStoreAlbumChooserCreator.PSManager = _CulvertModuleManager.PhotoStoreManager;
            }
             
            // Drops onto the six slots are accepted only with AllowDrop on. The drag handlers
            // themselves are wired in InitializeComponent.
            _InletPhotoPictureBox.AllowDrop = true;
            _OutletPhotoPictureBox.AllowDrop = true;
            _UpstreamPhotoPictureBox.AllowDrop = true;
            _DownstreamPhotoPictureBox.AllowDrop = true;
            _LeftPhotoPictureBox.AllowDrop = true;
            _RightPhotoPictureBox.AllowDrop = true;

            // Each slot's Tag holds its location ID as an int. PromoteAndAssociate and
            // RemoveAssociation cast it back with (int) and resolve it through
            // Lookups.PhotoLocationLookup.GetByID, so a Tag of another type would fail that cast.
            _InletPhotoPictureBox.Tag =
                PhotoLocationLookupValue.Inlet.ID;
            _OutletPhotoPictureBox.Tag =
                PhotoLocationLookupValue.Outlet.ID;
            _UpstreamPhotoPictureBox.Tag =
                PhotoLocationLookupValue.Upstream.ID;
            _DownstreamPhotoPictureBox.Tag =
                PhotoLocationLookupValue.Downstream.ID;
            _LeftPhotoPictureBox.Tag =
                PhotoLocationLookupValue.Left.ID;
            _RightPhotoPictureBox.Tag =
                PhotoLocationLookupValue.Right.ID;

            // Remove link to picture box for all six slots. Reverse lookups use First over the
            // values, so each picture box must appear exactly once, or those lookups throw or pick
            // the wrong link.
            _LinkLabelToPictureBoxes = new Dictionary<LinkLabel, PictureBox>(6);
            _LinkLabelToPictureBoxes.Add(_RemoveInletPhotoLink, _InletPhotoPictureBox);
            _LinkLabelToPictureBoxes.Add(_RemoveOutletPhotoLink, _OutletPhotoPictureBox);
            _LinkLabelToPictureBoxes.Add(_RemoveUpstreamPhotoLink, _UpstreamPhotoPictureBox);
            _LinkLabelToPictureBoxes.Add(_RemoveDownstreamPhotoLink, _DownstreamPhotoPictureBox);
            _LinkLabelToPictureBoxes.Add(_RemoveLeftPhotoLink, _LeftPhotoPictureBox);
            _LinkLabelToPictureBoxes.Add(_RemoveRightPhotoLink, _RightPhotoPictureBox);

            // Browse link to the location it imports for. _BrowsePhotoLink_LinkClicked resolves
            // its sender here.
            _LabelLookupIndex = new Dictionary<LinkLabel, PhotoLocationLookupValue>(6);
            _LabelLookupIndex.Add(_BrowseInletPhotoLink, PhotoLocationLookupValue.Inlet);
            _LabelLookupIndex.Add(_BrowseOutletPhotoLink, PhotoLocationLookupValue.Outlet);
            _LabelLookupIndex.Add(_BrowseUpstreamPhotoLink, PhotoLocationLookupValue.Upstream);
            _LabelLookupIndex.Add(_BrowseDownstreamPhotoLink, PhotoLocationLookupValue.Downstream);
            _LabelLookupIndex.Add(_BrowseLeftPhotoLink, PhotoLocationLookupValue.Left);
            _LabelLookupIndex.Add(_BrowseRightPhotoLink, PhotoLocationLookupValue.Right);

            // ItemCheck is raised before the check state changes, so the handler reads the coming
            // state from e.NewValue rather than from the item.
            _MapViewListView.ListView.ItemCheck += new ItemCheckEventHandler(ListView_ItemCheck);
            _MapViewListView.ListView.ShowItemToolTips = true;
            // Filled by the preview methods and emptied on disk in Dispose.
            _TempImagesToDelete = new List<string>();
        }
        #endregion

        #region Class Properties
        /// <summary>
        /// Gets/sets the currently displayed photo album.
        /// </summary>
        private PhotoStoreAlbum SelectedAlbum
        {
            // The attribute is on the getter only, so the debugger still steps into the setter and
            // the list refill it triggers.
            [DebuggerStepThrough]
            get { return _SelectedAlbum; }
            // Each assignment reloads the map-view list, including null, which loads an empty
            // list.
            set
            {
                _SelectedAlbum = value;
                PopulateMVLVFromAlbum(_SelectedAlbum);
            }
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Reacts to a change in the currently selected photo album.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void _PhotoStoreAlbumChooserCreator_SelectedAlbumInfoChanged(PhotoStoreAlbumChooserCreator sender, PhotoStoreAlbumInfoEventArgs args)
        {
            try
            {
                // This is true during the constructor's PSManager assignments, so album events
                // raised while the chooser is being set up are ignored.
                if (HushHelper.IsKeyHushed(this))
                {
                    return;
                }

                // Hushes the map-view list while the new album loads.
                using (HushHelper hh = new HushHelper(_MapViewListView))
                {                
                    // Resolves the chosen album info to a full album, using the global connection
                    // and the view manager's file store.
                    PhotoStoreAlbum newAlbum =
                        PhotoStoreAlbum.GetAlbum(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        _ViewManager.FilePhotoStoreManager, args.AlbumInfo);

                    // Choosing an album equal (by ==) to the current one skips the reload and
                    // leaves the controls enabled.
                    if (this.SelectedAlbum == newAlbum)
                    {
                        return;
                    }
                    // Controls stay disabled while the album's photos load. They are enabled again
                    // when loading ends, whether or not it succeeds.
                    this.ToggleControls(false);
                    // The finally block below restores the cursor and re-enables the controls even
                    // when loading throws. The outer catch then shows the error.
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        this.SelectedAlbum = newAlbum;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        this.ToggleControls(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of escaping the event handler.
                CommonUtils.DisplayException(ex, this);
            }
          
        }

        /// <summary>
        /// Displays a file browsing dialog that allows the user to browse for and select a JPG file. When a
        /// JPG file is selected, it is imported into the database, set as the corresponding photo for the
        /// culvert, and is displayed in its corresponding PictureBox.
        /// </summary>
        private void _BrowsePhotoLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Single JPG selection; CheckFileExists makes the dialog reject names that don't
                // exist.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.Multiselect = false;
                dlg.ValidateNames = false;
                dlg.Filter = "JPG Files (*.JPG)|*.JPG";
                dlg.Multiselect = false;
                dlg.Title = "Select a JPG File";
                dlg.AutoUpgradeEnabled = false;

                // Any result other than Cancel goes on to import the chosen file.
                if (dlg.ShowDialog(this) != DialogResult.Cancel)
                {
                    // The sender is one of the six browse links wired to this handler in
                    // InitializeComponent.
                    LinkLabel control = (LinkLabel)sender;
                    PhotoLocationLookupValue loc = PhotoLocationLookupValue.Unknown;
                    _LabelLookupIndex.TryGetValue(control, out loc);
                    if (loc == PhotoLocationLookupValue.Unknown)
                    {
                        throw new Exception("Label lookup index returned unknown location");
                    }

                    PictureBox pb; LinkLabel ll;
                    // The location is one of the six slots here, so both outputs are set.
                    // RemoveAssociation first empties that slot and demotes its current photo, if
                    // any.
                    GetPBandLLbyLocation(loc, out pb, out ll);
                    RemoveAssociation(ll);

                    // A returned photo whose SurveyID is not this survey's is treated as an image
                    // already stored in the database, and the user is warned.
                    CulvertPhotoStoreFile cpsFile = AddCulvertPhoto(_Culvert.ID, loc, _Survey.ID, dlg.FileName);
                    if (cpsFile.SurveyID != _Survey.ID)
                    {
                        MessageBox.Show("You have attempted to add an image that already exists in the database." + Environment.NewLine + "Please select a different image.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Rebuilds all six slots and the miscellaneous list from the database, so the
                    // new photo shows only if it was stored under this survey.
                    this.PopulateAssociatedPhotos();
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        private void AssociatePhotosFormForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // Hushes the map-view list for the whole setup. Controls stay disabled until setup
                // finishes, and they are not re-enabled if the layer check fails.
                using (HushHelper hh = new HushHelper(_MapViewListView))
                {

                    this.ToggleControls(false);

                    // The list needs the culvert layer on the map. Without it the user is warned
                    // and the form closes. A disposed form is not used as the message box owner.
                    if (!_ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Culvert))
                    {
                        string text = "The culvert layer is not loaded on the map." + Environment.NewLine + Environment.NewLine + "Please load the culvert layer.";
                        string caption = "Layer Not Loaded";
                        MessageBox.Show(this.IsDisposed ? null : this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Close();
                        return;
                    }

                    // The list is set up with the current map layers and the currently visible
                    // extent, so its photos match what the map shows.
                    Extent currentExtent = (Extent)_ViewManager.CurrentView.Viewer.VisibleExtent;
                    _MapViewListView.SetLayers(_ViewManager.CurrentView.MapLayers, currentExtent);
                    // Goes through the setter, so the list starts empty until an album is chosen.
                    this.SelectedAlbum = null;

                    // Survey details and the six slots are loaded from the database before the
                    // controls are re-enabled.
                    this.PopulateSurveyDataGridView();
                    PopulateAssociatedPhotos();

                    this.ToggleControls(true);

                    // Shows a four-second hint at the chooser's top-left corner, then gives the
                    // chooser focus.
                    SetStatusToolTip(string.Format("Choose a photo album from this{0}photo album selector control.", Environment.NewLine),
                        _PhotoStoreAlbumChooserCreator, 0, 0, 4000);
                    _PhotoStoreAlbumChooserCreator.Select();

                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }

        }

        private void ListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed(_HushLVIChecked))
                {
                    return;
                }

                // The item being checked or unchecked, found by its index in the list view.
                PhotoStoreListViewItem psLvi = (PhotoStoreListViewItem)_MapViewListView.ListView.Items[e.Index];

                CulvertPhotoStoreFile cpsFile = null;
                // The return value is ignored. cpsFile stays null for a photo that is not a
                // culvert photo, and the branches below test that.
                _CulvertModuleManager.PhotoStoreManager.IsCulvertPhotoStoreFile(psLvi.PhotoStoreFile, out cpsFile);
                // Checking a plain photo promotes it as a miscellaneous (Unknown location) photo
                // of this culvert and survey. Checking a photo that is already a culvert photo
                // changes nothing in the database.
                if (e.NewValue == CheckState.Checked)
                {
                    if (cpsFile == null)
                    {
                        this.PromoteAndAssociate(psLvi.PhotoStoreFile, PhotoLocationLookupValue.Unknown);
                    }
                }
                else //Unchecked
                {
                    if (cpsFile != null)
                    {
                        // Unchecking acts only on photos of this survey. Photos of other surveys
                        // get a tooltip and are left as they are.
                        if (cpsFile.SurveyID == _Survey.ID)
                        {
                            // A photo in one of the six slots is cleared through RemoveAssociation
                            // after the user confirms. A miscellaneous photo is demoted without
                            // asking.
                            if (cpsFile.PhotoLocation != PhotoLocationLookupValue.Unknown)
                            {
                                string text = string.Format("This photo is set as the '{0}' photo for the culvert.{1}Are you sure you want to clear this association?",
                                                    cpsFile.PhotoLocation.Description, Environment.NewLine);
                                if (MessageBox.Show(this, text, "Clear Association?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    PictureBox pb;
                                    LinkLabel ll;
                                    this.GetPBandLLbyLocation(cpsFile.PhotoLocation, out pb, out ll);
                                    this.RemoveAssociation(ll);
                                }
                            }
                            else
                            {
                                DemoteCulvertPhoto(cpsFile);
                            }
                        }
                        else
                        {
                            SetStatusToolTip("This photo is associated with a different survey.", _MapViewListView.ListView);
                        }
                    }
                }

                // Refreshes the count label and this item's text, which ListViewLabelMaker builds
                // from the photo's current database state.
                this.UpdateInfoLabel();
                psLvi.Text = ListViewLabelMaker(psLvi);
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
            
        }
        
        /// <summary>
        /// Handles responding to a photo having been dragged
        /// onto the Miscellaneous Photos list view. The photo
        /// is associated with the culvert as:
        /// 
        /// Miscellaneous Photo (not associated with a specific 
        /// location).
        /// </summary>
        /// <param name="sender">The object that wants to be
        /// to be dragged onto the control.</param>
        /// <param name="e">Event arguments.</param>
        private void _MiscPSListView_DragDrop(Object sender, DragEventArgs e)
        {
            try
            {
                // Only PhotoStoreFile drags are handled. Other data is ignored.
                if (e.Data.GetDataPresent(typeof(PhotoStoreFile)))
                {
                    // retrieve file from drag and drop and save info to db
                    PhotoStoreFile psFile =
                        (PhotoStoreFile)e.Data.GetData(typeof(PhotoStoreFile));

                    // Files the photo with Unknown location. A photo of this survey that sat in a
                    // slot loses that slot. A photo of another culvert or survey throws, and the
                    // catch shows the error before the list is changed.
                    CulvertPhotoStoreFile cpsf = PromoteAndAssociate(psFile, PhotoLocationLookupValue.Unknown);
                    // Adds the dropped photo to the miscellaneous list view.
                    _MiscPSListView.AddPhoto(psFile);

                    // The map-view list may not hold this photo, for example when it lies outside
                    // the current extent or album, so its label is refreshed only if found.
                    PhotoStoreListViewItem mvlv = _MapViewListView.GetListViewItem(cpsf);
                    if (mvlv != null)
                    {
                        mvlv.Text = ListViewLabelMaker(mvlv);
                    }

                    // Scrolls the miscellaneous list so the dropped photo is visible.
                    PhotoStoreListViewItem psLvi = _MiscPSListView.GetListViewItem(cpsf);
                    psLvi.EnsureVisible();

                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MapViewListView_PhotosInViewChanged(object sender, PhotoStoreFilesEventArgs args)
        {
            try
            {
                // Panning or zooming the map changes which photos are in view, so the counts are
                // recomputed.
                this.UpdateInfoLabel();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Handles the drag-and-drop operation where a photo
        /// is dropped onto one of the location <c>PictureBoxes</c>. The
        /// photo is then set as the culvert photo for that location.
        /// </summary>
        /// <param name="sender">The <c>PictureBox</c> that was dropped onto.</param>
        /// <param name="e">DragDrop event arguments.</param>
        private void PictureBox_DragDrop(Object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(PhotoStoreFile)))
                {
                    PhotoStoreFile psFile =
                        (PhotoStoreFile)e.Data.GetData(typeof(PhotoStoreFile)); ;
                    // The sender is the slot dropped on, and its Tag decides the location.
                    PictureBox control = (PictureBox)sender;
                    this.PromoteAndAssociate(psFile, control);
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
            
        }
        /// <summary>
        /// Creates a drag-and-drop effect for dragging over the culvert photo
        /// controls. If the dragged data is a photo, the copy effect is accepted
        /// and the drop is allowed.
        /// </summary>
        /// <param name="sender">Object being hovered over by the dragged object.</param>
        /// <param name="e">Event arguments.</param>
        private void PictureBox_DragEnter(Object sender, DragEventArgs e)
        {
            try
            {
                // Also wired to the miscellaneous list's DragEnter. Only PhotoStoreFile data gets
                // the Copy effect, and anything else is refused.
                e.Effect = e.Data.GetDataPresent(typeof(PhotoStoreFile))
                     ? DragDropEffects.Copy : DragDropEffects.None;
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Changes the border style when an object is drug over a <c>PictureBox</c>.
        /// </summary>
        /// <param name="sender">The <c>PictureBox</c>.</param>
        /// <param name="e">Event arguments.</param>
        private void PictureBox_DragOver(Object sender, DragEventArgs e)
        {
            try
            {
                PictureBox control = (PictureBox)sender;
                // A 3D border marks the slot under the cursor. Update repaints at once instead of
                // waiting for the next paint cycle.
                control.BorderStyle = BorderStyle.Fixed3D;
                control.Update();
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Changes the style of the <c>PictureBox</c> when a dragged
        /// effect leaves the control.
        /// </summary>
        /// <param name="sender">The <c>PictureBox</c>.</param>
        /// <param name="e">Event arguments.</param>
        private void PictureBox_DragLeave(Object sender, EventArgs e)
        {
            try
            {
                PictureBox control = (PictureBox)sender;
                // Restores the normal single border that the designer sets.
                control.BorderStyle = BorderStyle.FixedSingle;
                control.Update();
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Allows for the preview of photos in external 
        /// image viewers.
        /// </summary>
        /// <param name="sender">The label containing the command to preview the image.</param>
        /// <param name="e">Event arguments.</param>
        private void _PreviewPhotoLabel_DragDrop(Object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(PhotoStoreFile)))
                {
                    PhotoStoreFile photo = (PhotoStoreFile)e.Data.GetData(typeof(PhotoStoreFile));
                    // Writes a temporary copy and opens it outside the form.
                    PreviewInExternalViewer(photo);
                    Label control = (Label)sender;
                    // The border is reset here because a completed drop ends the drag without
                    // raising DragLeave.
                    control.BorderStyle = BorderStyle.FixedSingle;
                    control.Update();
                }
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Creates a drag-and-drop effect for dragging over the 
        /// external photo preview control. If the dragged data is
        /// a photo, the copy effect is accepted
        /// and the drop is allowed.
        /// </summary>
        /// <param name="sender">Label being hovered over by the dragged object.</param>
        /// <param name="e">Event arguments.</param>
        private void _PreviewPhotoLabel_DragEnter(Object sender, DragEventArgs e)
        {
            try
            {
                // Same rule as the slots: only PhotoStoreFile data can be dropped to preview.
                e.Effect = e.Data.GetDataPresent(typeof(PhotoStoreFile))
                    ? DragDropEffects.Copy : DragDropEffects.None;
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Changes the border style when an object is drug over the 
        /// external photo preview <c>Label</c>.
        /// </summary>
        /// <param name="sender">The <c>Label</c>.</param>
        /// <param name="e">Event arguments.</param>
        private void _PreviewPhotoLabel_DragOver(Object sender, DragEventArgs e)
        {
            try
            {
                Label control = (Label)sender;
                // Hover feedback, the same as for the picture boxes.
                control.BorderStyle = BorderStyle.Fixed3D;
                control.Update();
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Restores the border style when a dragged object leaves the 
        /// external photo preview <c>Label</c>.
        /// </summary>
        /// <param name="sender">The <c>Label</c>.</param>
        /// <param name="e">Event arguments.</param>
        private void _PreviewPhotoLabel_DragLeave(Object sender, EventArgs e)
        {
            try
            {
                Label control = (Label)sender;
                control.BorderStyle = BorderStyle.FixedSingle;
                control.Update();
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Handles the deletion of a culvert photo.
        /// </summary>
        /// <param name="sender">The <c>LinkLabel</c> that was clicked.</param>
        /// <param name="e">Event arguments.</param>
        private void RemoveLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The sender is one of the six remove links, which are keys in
                // _LinkLabelToPictureBoxes. An empty slot makes RemoveAssociation return at once.
                LinkLabel ll = (LinkLabel)sender;
                RemoveAssociation(ll);
            }
            catch (Exception ex)
            {
                DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Handles deleting the selected photos from the Misc PSList view.
        /// </summary>
        /// <param name="sender">The <c>LinkLabel</c> that was clicked.</param>
        /// <param name="e">Event arguments.</param>
        private void _RemoveSelectedMiscPhotosLinkLabel_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Copies the selection into a list first, because items are removed from the list
                // view inside the loop.
                foreach (PhotoStoreListViewItem psLvi in _MiscPSListView.SelectedItems.Cast<PhotoStoreListViewItem>().ToList())
                {
                    CulvertPhotoStoreFile cpsFile = null;
                    // Only culvert photos are demoted in the database. Plain photos are just taken
                    // out of the list view.
                    if (_CulvertModuleManager.PhotoStoreManager.IsCulvertPhotoStoreFile(psLvi.PhotoStoreFile, out cpsFile))
                    {
                        DemoteCulvertPhoto(cpsFile);
                    }

                    // Refreshes the matching map-view label, if that list shows the photo, so its
                    // location line disappears.
                    PhotoStoreListViewItem mvlv = _MapViewListView.GetListViewItem(cpsFile);
                    if (mvlv != null)
                    {
                        mvlv.Text = ListViewLabelMaker(mvlv);
                    }

                    _MiscPSListView.Items.Remove(psLvi);
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the addition of a new culvert photo to the database.
        /// </summary>
        /// <param name="culvertID">The database ID or new of existing culvert to associate the photo to.</param>
        /// <param name="location">
        /// The location on the culvert that the photo captures 
        /// (Upstream, Downstream, Left, etc.).
        /// </param>
        /// <param name="surveyID">The ID of the 
        /// <c>StreamCrossing</c> survey to associate the photo with.</param>
        /// <param name="fileName">
        /// The full file name for the photo to be imported in the database.
        /// </param>
        /// <returns>
        /// The culvert photo that was added.
        /// </returns>
        private CulvertPhotoStoreFile AddCulvertPhoto(int culvertID, PhotoLocationLookupValue location, int surveyID, string fileName)
        { 
            // Reads the file name, the raw bytes, a thumbnail, the capture date and the
            // coordinates from the chosen file.
            string filename = Path.GetFileName(fileName);
            byte[] photo = File.ReadAllBytes(fileName);
            byte[] thumb = PhotoStoreManager.GetThumbnail(fileName);
            DateTime dt = PhotoStoreManager.GetImageDate(fileName);
            double lat, lng;
            PhotoStoreManager.GetImageLocation(fileName, out lat, out lng);
            object[] parameters = new object[] {
                "@ModuleID", RoadsoftModuleType.Culvert.ID,
                "@FeatureID", culvertID,
                "@DateTaken", dt,
                "@AlbumID", 0,
                "@Latitude", lat,
                "@Longitude", lng,
                "@RSUser", "",
                "@WinUser", Environment.UserDomainName + "\\" + Environment.UserName,
                "@OriginalFilename", filename,
                "@LocationID", location.ID,
                "@SurveyID", surveyID,
                "@Hash", DALRINOR.Common.PCL.Security.Security.CreateHashString(photo),
                "@Photo", photo,
                "@Thumbnail", thumb,
                "@Comment", string.Empty
            };
            // The manager receives the full file name, together with the culvert, location and
            // survey to record.
            return _CulvertModuleManager.PhotoStoreManager.AddCulvertPhoto(culvertID, location, surveyID, fileName);
        }

        /// <summary>
        /// Clears the image from a control.
        /// </summary>
        /// <param name="pb">The <c>PictureBox</c> to be cleared.</param>
        private void ClearPictureBoxImage(PictureBox pb)
        {
            // Clears only the image, and leaves the slot's link Tag (its association) as it is.
            ClearPictureBoxImage(pb, false);
        }

        /// <summary>
        /// Clears the image associated with <c>PictureBox</c>.
        /// </summary>
        /// <param name="pb">The <c>PictureBox</c> to be cleared.</param>
        /// <param name="alsoClearLinkLabel">If true, the clear process will also happen
        /// to the associated <c>LinkLabel</c>. If false, the association
        /// will not be disturbed.
        /// </param>
        private void ClearPictureBoxImage(PictureBox pb, bool alsoClearLinkLabel)
        {
            // The image is detached before it is disposed, so the box is never left holding a
            // disposed image.
            if (pb.Image != null)
            {
                Image img = pb.Image;
                pb.Image = null;
                img.Dispose();

            }
            if (alsoClearLinkLabel)
            {
                // Clears the Tag of the link that maps to this box, which marks the slot empty for
                // RemoveAssociation and PromoteAndAssociate. First throws if pb is not one of the
                // six slots.
                _LinkLabelToPictureBoxes.First(kvp => kvp.Value == pb).Key.Tag = null;
            }
        }


        /// <summary>
        /// Demotes a CulvertPhotoStoreFile to a PhotoStoreFile.
        /// </summary>
        /// <param name="cpsFile">The CulvertPhotoStoreFile to demote.</param>
        /// <returns>
        /// A PhotoStoreFile, or null if the demotion failed.
        /// </returns>
        private IPhotoStoreFile DemoteCulvertPhoto(CulvertPhotoStoreFile cpsFile)
        {
            // The photo is added to the miscellaneous list view before demotion, whatever the
            // outcome of the demotion below.
            _MiscPSListView.AddPhoto(cpsFile);
            _MiscPSListView.Refresh();

            // A null result returns null without any save.
            IPhotoStoreFile psFile = _CulvertModuleManager.PhotoStoreManager.DemoteToPhotoStoreFile(cpsFile);

            if (psFile == null)
            {
                return null;
            }

            // FeatureID 0 detaches the demoted photo from the culvert before saving.
            psFile.FeatureID = 0;
            psFile.Save();

            return psFile;
        }

        /// <summary>
        /// Chooses a PictureBox depending on the given PhotoLocationLookupValue.
        /// </summary>
        /// <param name="plValue">The chosen PhotoLocationLookupValue</param>
        /// <returns>
        /// The PictureBox associated with the given PhotoLocationLookupValue.
        /// </returns>
        private PictureBox GetPictureBox(PhotoLocationLookupValue plValue)
        {
            // Returns null for Unknown or for any value that is not one of the six locations.
            if (plValue == PhotoLocationLookupValue.Downstream)
            {
                return _DownstreamPhotoPictureBox;
            }
            else if (plValue == PhotoLocationLookupValue.Inlet)
            {
                return _InletPhotoPictureBox;
            }
            else if (plValue == PhotoLocationLookupValue.Left)
            {
                return _LeftPhotoPictureBox;
            }
            else if (plValue == PhotoLocationLookupValue.Outlet)
            {
                return _OutletPhotoPictureBox;
            }
            else if (plValue == PhotoLocationLookupValue.Right)
            {
                return _RightPhotoPictureBox;
            }
            else if (plValue == PhotoLocationLookupValue.Upstream)
            {
                return _UpstreamPhotoPictureBox;
            }
            return null;
        }

        private void GetPBandLLbyLocation(PhotoLocationLookupValue photoLocation, out PictureBox pb, out LinkLabel ll)
        {
            // Both outputs start null. Unknown leaves them null without error, and any other value
            // outside the six throws CoreException.
            pb = null;
            ll = null;
            if (photoLocation == PhotoLocationLookupValue.Inlet)
            {
                pb = _InletPhotoPictureBox;
                ll = _RemoveInletPhotoLink;
            }
            else if (photoLocation == PhotoLocationLookupValue.Outlet)
            {
                pb = _OutletPhotoPictureBox;
                ll = _RemoveOutletPhotoLink;
            }
            else if (photoLocation == PhotoLocationLookupValue.Upstream)
            {
                pb = _UpstreamPhotoPictureBox;
                ll = _RemoveUpstreamPhotoLink;
            }
            else if (photoLocation == PhotoLocationLookupValue.Downstream)
            {
                pb = _DownstreamPhotoPictureBox;
                ll = _RemoveDownstreamPhotoLink;
            }
            else if (photoLocation == PhotoLocationLookupValue.Left)
            {
                pb = _LeftPhotoPictureBox;
                ll = _RemoveLeftPhotoLink;
            }
            else if (photoLocation == PhotoLocationLookupValue.Right)
            {
                pb = _RightPhotoPictureBox;
                ll = _RemoveRightPhotoLink;
            }
            else
            {
                if (photoLocation != PhotoLocationLookupValue.Unknown)
                {
                    Exception ex = new Exception("And this should never happen.");
                    throw new CoreException("Photo encountered that was not one of the six defined culvert locations nor location undefined.", ex);
                }
            }
        }

        private bool ListViewCheckedDecider(PhotoStoreListViewItem psLvi)
        {
            // Traces the photo's FSID and FeatureID for each item whose initial check state is
            // being decided.
            Trace.WriteLine(string.Format("CheckedDecider FSID {0} CulvertID {1}", psLvi.PhotoStoreFile.FSID, psLvi.PhotoStoreFile.FeatureID), typeof (AssociateCulvertPhotosForm).Name);
            CulvertPhotoStoreFile cpsFile = null;
            // A culvert photo starts checked only if it belongs to this survey. For example, with
            // this form on survey 15, a photo filed under survey 12 starts unchecked.
            if (_CulvertModuleManager.PhotoStoreManager.IsCulvertPhotoStoreFile(psLvi.PhotoStoreFile, out cpsFile))
            {
                if (cpsFile.SurveyID == _Survey.ID)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // A plain photo starts checked when its FeatureID equals this culvert's ID.
                if (psLvi.PhotoStoreFile.FeatureID == _Culvert.ID)
                {
                    return true;
                }

                return false;
            }
            
        }

        private string ListViewLabelMaker(PhotoStoreListViewItem psLvi)
        {
            if (psLvi == null)
            {
                throw new ArgumentNullException("pslvi", "Argument cannot be null.");
            }

            // The first line is the original file name without its extension, so "IMG_0042.JPG"
            // becomes "IMG_0042".
            string label = Path.GetFileNameWithoutExtension(psLvi.PhotoStoreFile.OriginalFilename);
            
            try
            {
                CulvertPhotoStoreFile cpsf;
                // Culvert photos of this survey get a second line: the location's Description, or
                // "[Non-Located Additional Photo]" for Unknown. Photos of other surveys keep only
                // the file name.
                if (_CulvertModuleManager.PhotoStoreManager.IsCulvertPhotoStoreFile(psLvi.PhotoStoreFile, out cpsf))
                {
                    if (cpsf.SurveyID == _Survey.ID)
                    {
                        label += Environment.NewLine;
                        label += cpsf.PhotoLocation == PhotoLocationLookupValue.Unknown ? "[Non-Located Additional Photo]" : cpsf.PhotoLocation.Description;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is shown to the user and gives a fixed placeholder label, so one bad
                // photo does not stop the whole list from filling.
                CommonUtils.DisplayException(ex, this);
                return "[Label Generation Failure]";
            }
            return label;
        }

        private void PopulateMVLVFromAlbum(PhotoStoreAlbum selectedAlbum)
        {
            IEnumerable<IPhotoStoreFile> psFiles = null;
            if (selectedAlbum != null)
            {

                // The tooltip count reads the album's Photos collection, while the list itself is
                // filled from GetPhotos by album ID.
                this.SetStatusToolTip(
                    string.Format("Found {0} Photos in album", _SelectedAlbum.Photos.Count.ToString()),
                    _PhotoStoreAlbumChooserCreator);
                psFiles = _CulvertModuleManager.PhotoStoreManager.GetPhotos(selectedAlbum.ID);
            }
            else
            {
                // A null album gives an empty list, which clears the map-view list.
                psFiles = new List<IPhotoStoreFile>();
            }

            using (HushHelper hh = new HushHelper(_HushLVIChecked))
            {
                // Each item is labelled by ListViewLabelMaker, checked by ListViewCheckedDecider
                // and keyed by the photo's GUID string.
                _MapViewListView.SetPhotos(psFiles, ListViewLabelMaker, ListViewCheckedDecider, psLVI =>  psLVI.PhotoStoreFile.GUID.ToString());
                // Copies the main map's visible extent into the list's own viewer and repaints it,
                // so both show the same area.
                Extent currentExtent = (Extent)_ViewManager.CurrentView.Viewer.VisibleExtent;
                _MapViewListView.Viewer.VisibleExtent = (LorlaRel.RENNORIX.DRAROVEL_Extent)currentExtent;
                _MapViewListView.Viewer.Update();
            }
        }

        private void PopulateSurveyDataGridView()
        {
            // Builds a two-column table of five property/value rows: survey date, survey time,
            // waterway, PRNo and mile point.
            DataTable dt = new DataTable();
            dt.Columns.Add("Survey Property", typeof(System.String));
            dt.Columns.Add("Value", typeof(System.String));
            DataRow dr;

            dr = dt.NewRow();
            dr["Survey Property"] = "Survey Date";
            // ToSafeString is applied to the values here, while PRNo below is formatted with
            // ToString.
            dr["Value"] = _Survey.SurveyDate.Date.ToSafeString();
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Survey Property"] = "Survey Time";
            dr["Value"] = _Survey.SurveyDate.TimeOfDay.ToSafeString();
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Survey Property"] = "Waterway";
            dr["Value"] = _Culvert.Waterway.ToSafeString();
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Survey Property"] = "PRNo";
            dr["Value"] = _Culvert.PRNo.ToString();
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["Survey Property"] = "Mile Point";
            dr["Value"] = _Culvert.Milepoint.ToSafeString();
            dt.Rows.Add(dr);

            _SurveyInfoDGV.DataSource = dt;
            // The value column (the last one) fills the remaining width, and the grid is made
            // read-only.
            _SurveyInfoDGV.Columns[_SurveyInfoDGV.Columns.Count - 1].AutoSizeMode =
                DataGridViewAutoSizeColumnMode.Fill;
            _SurveyInfoDGV.ReadOnly = true;

        }

        private void PreviewInExternalViewer(PhotoStoreFile photo)
        {
            // Preview copies go into a fixed subfolder of the user's temp path, which is created
            // if missing.
            string tempFolder = Path.Combine(Path.GetTempPath(), "RoadsoftPhotoPreview");

            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            // The second argument is passed as true. The path opened next is the folder joined
            // with the photo's original file name.
            photo.WriteFile(tempFolder, true);

            // Two photos with the same original file name map to the same temp path.
            string outputFile = Path.Combine(tempFolder, Path.GetFileName(photo.OriginalFilename));

            // The path is recorded so Dispose deletes it. The string overload checks for
            // duplicates before adding again.
            _TempImagesToDelete.Add(outputFile);

            this.PreviewInExternalViewer(outputFile);

        }

        private void PreviewInExternalViewer(string fileName)
        {
            try
            {
                // Guards against listing the same path twice when it arrives through the other
                // overload.
                if (!_TempImagesToDelete.Contains(fileName))
                {
                    _TempImagesToDelete.Add(fileName);
                }

                Process process = new Process();
                // Starts a process whose target is the file path itself, in a normal window. A
                // failure to start is shown to the user rather than thrown.
                ProcessStartInfo pi = new ProcessStartInfo(fileName);
                pi.CreateNoWindow = false;
                pi.WindowStyle = ProcessWindowStyle.Normal;

                process.StartInfo = pi;

                process.Start();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            
        }

        /// <summary>
        /// Returns the culvert photo for psFile, promoting psFile when it is not one yet. The ID
        /// check first throws CulvertPhotoStoreException when an existing photo belongs to another
        /// culvert or survey. An existing photo at a slot then has that slot cleared, and the
        /// photo takes locationValue and is saved.
        /// </summary>
        private CulvertPhotoStoreFile PromoteAndAssociate(IPhotoStoreFile psFile, PhotoLocationLookupValue locationValue)
        {
            CulvertPhotoStoreFile cpsf = null;
            if (_CulvertModuleManager.PhotoStoreManager.IsCulvertPhotoStoreFile(psFile, out cpsf))
            {
                // Example: with this form on culvert 7 and survey 4, an existing photo filed as
                // culvert 7 and survey 3 throws before anything is changed.
                if (cpsf.CulvertID != _Culvert.ID || cpsf.SurveyID != _Survey.ID)
                {
                    throw new CulvertPhotoStoreException(string.Format("{0} is already associated with a different Culvert/Survey (Culvert ID:{1} Survey ID:{2})", cpsf.OriginalFilename, cpsf.CulvertID, cpsf.SurveyID));
                }

                // An existing miscellaneous photo, whose location is Unknown, has no slot to
                // clear and only takes the new location.
                if (cpsf.PhotoLocation != PhotoLocationLookupValue.Unknown)
                {
                    PictureBox prevPB = this.GetPictureBox(cpsf.PhotoLocation);
                    this.ClearPictureBoxImage(prevPB);
                    // Also clears the Tag of the link for the slot the photo leaves, so that slot
                    // reads as empty.
                    _LinkLabelToPictureBoxes.First(kvp => kvp.Value == prevPB).Key.Tag = null;
                }
                cpsf.PhotoLocation = locationValue;
                // Re-sets SurveyID to this survey and saves the photo with its new location.
                cpsf.SurveyID = _Survey.ID;
                cpsf.Save();
            }
            else
            {
                // A plain photo is promoted in one call that records the culvert, the location and
                // the survey.
                cpsf = _CulvertModuleManager.PhotoStoreManager.PromoteToCulvertPhotoStoreFile(psFile, _Culvert.ID, locationValue, _Survey.ID);
            }

            return cpsf;

        }

        private void PromoteAndAssociate(PhotoStoreFile psFile, PictureBox pb)
        {
            // The slot's image is cleared first. Its link Tag still names the photo shown there
            // and is read next.
            this.ClearPictureBoxImage(pb);
            LinkLabel ll = _LinkLabelToPictureBoxes.First(kvp => kvp.Value == pb).Key;
            // A different photo already in this slot is kept as a miscellaneous photo: its
            // location becomes Unknown and it is saved, so it stays linked to the culvert and
            // survey instead of being demoted.
            if (ll.Tag != null)
            {
                CulvertPhotoStoreFile current = (CulvertPhotoStoreFile)ll.Tag;
                // Compares references. Dropping the slot's own photo back onto it skips the reset.
                if (current != psFile)
                {
                    current.PhotoLocation = PhotoLocationLookupValue.Unknown;
                    current.Save();

                    PhotoStoreListViewItem mvlv = _MapViewListView.GetListViewItem(current);
                    if (mvlv != null)
                    {
                        mvlv.Text = ListViewLabelMaker(mvlv);
                    }

                }
            }
            // The Tag is cleared before promotion, and set again below once the promoted photo is
            // known.
            ll.Tag = null;

            // The location comes from the ID stored in the box's Tag by the constructor.
            int plID = (int) pb.Tag;

            PhotoLocationLookupValue plValue = 
                Lookups.PhotoLocationLookup.GetByID(plID);

            // If the dropped photo is already a culvert photo in another slot, this call clears
            // that other slot.
            CulvertPhotoStoreFile cpsf = PromoteAndAssociate(psFile, plValue);

            // The thumbnail comes from the dropped file, and the link now holds the promoted
            // culvert photo.
            pb.Image = psFile.ToThumbnailImage();
            ll.Tag = cpsf;

            PhotoStoreListViewItem mvlvi = _MapViewListView.GetListViewItem(cpsf);
            if (mvlvi != null)
            {
                // Setting Checked raises ListView_ItemCheck. Because the photo is now a culvert
                // photo, that handler only refreshes the labels.
                mvlvi.Checked = true;
                mvlvi.Text = ListViewLabelMaker(mvlvi);
            }
            // Reports the saved FeatureID and location in a tooltip on the slot, and writes it to
            // the trace.
            this.SetStatusToolTip(
                string.Format("Saved FeatureID = {0}, at {1} location.", cpsf.FeatureID, 
                cpsf.PhotoLocation.ToSafeString()), 
                pb);

        }

        private void PopulateAssociatedPhotos()
        {
            // Empties all six images and link Tags first, so slots without a stored photo end up
            // blank.
            foreach (PictureBox pb in _LinkLabelToPictureBoxes.Values)
            {
                ClearPictureBoxImage(pb, true);
            }

            _InfoTextBox.Text = string.Format("Culvert:{0}Survey:{0}(Checked photos are associated with this culvert.)", Environment.NewLine);
            // {0} is a newline. The survey is formatted through its own ToString. The waterway is
            // appended only when it is not Undefined.
            string infoText = string.Format("Culvert: {1} on PR {2} @MP {3}{0}Survey:{4}",
                                    Environment.NewLine,
                                    _Culvert.Type.Description,
                                    _Culvert.PRNo,
                                    _Culvert.Milepoint,
                                    _Survey);
            if (_Culvert.Waterway != WaterwayLookupValue.Undefined)
            {
                infoText += " on " + _Culvert.Waterway.Description;
            }

            infoText += Environment.NewLine + "(Checked photos are associated with this culvert.)";

            _InfoTextBox.Text = infoText;

            // Loads every culvert photo filed under this survey ID and keeps them in
            // _AssociatedCPSFiles.
            _AssociatedCPSFiles = _CulvertModuleManager.PhotoStoreManager.GetCulvertPhotos(CulvertPhotoStoreIDQueryType.SurveyID, _Survey.ID).ToList();
            foreach (CulvertPhotoStoreFile cpsFile in _AssociatedCPSFiles)
            {
                PhotoLocationLookupValue loc = cpsFile.PhotoLocation;
                // Photos with a location fill their slot. If two photos share a location, the
                // later one in the list replaces the earlier.
                if (loc != PhotoLocationLookupValue.Unknown)
                {
                    PictureBox pb = null;
                    LinkLabel ll = null;
                    this.GetPBandLLbyLocation(loc, out pb, out ll);
                    if (pb != null)
                    {
                        pb.Image = cpsFile.ToThumbnailImage();
                        ll.Tag = cpsFile;
                    }
                }
            }

            Func<PhotoStoreListViewItem, string> mvLVLabelMaker =
                new Func<PhotoStoreListViewItem, string>(this.ListViewLabelMaker);

            // Photos with Unknown location fill the miscellaneous list, with their labels built by
            // ListViewLabelMaker.
            _MiscPSListView.SetPhotos( (from cpsf in _AssociatedCPSFiles
                where cpsf.PhotoLocation == PhotoLocationLookupValue.Unknown
                select cpsf), mvLVLabelMaker);
        }

        private void RemoveAssociation(LinkLabel ll)
        {
            // An empty slot has a null Tag, so there is nothing to remove.
            if (ll.Tag == null)
            {
                return;
            }

            CulvertPhotoStoreFile cpsFile = (CulvertPhotoStoreFile)ll.Tag;
            // The map-view item is looked up before demotion, while the link still holds the
            // culvert photo.
            PhotoStoreListViewItem mvLVi = _MapViewListView.GetListViewItem(cpsFile);
            PictureBox pb = _LinkLabelToPictureBoxes[ll];

            // Clears the image and the link Tag, then demotes the photo. Demotion also adds it to
            // the miscellaneous list view and sets its FeatureID to 0.
            ClearPictureBoxImage(pb, true);
            DemoteCulvertPhoto(cpsFile);
            if (mvLVi != null)
            {
                mvLVi.Text = ListViewLabelMaker(mvLVi);
            }
            // The tooltip names the location read back from the picture box Tag.
            SetStatusToolTip(
                string.Format("{0} Photo Removed", 
                    ((PhotoLocationLookupValue)Lookups.PhotoLocationLookup.GetByID((int)pb.Tag)).ToSafeString()),
                ll);
            ll.Tag = null;
        }

        private void SaveListViewItemsCheckedState()
        {
            // Each checked map-view item is tied to this culvert: a culvert photo gets its
            // CulvertID set, a plain photo gets its FeatureID set, and each is saved. Unchecked
            // items are not touched.
            foreach (PhotoStoreListViewItem psLvi in _MapViewListView.ListView.Items.AsEnumerable().Where(lvi=> lvi.Checked))
            {
                CulvertPhotoStoreFile cpsf = null;
                if (_CulvertModuleManager.PhotoStoreManager.IsCulvertPhotoStoreFile(psLvi.PhotoStoreFile, out cpsf))
                {
                    cpsf.CulvertID = _Culvert.ID;
                    cpsf.Save();

                }
                else
                {
                    psLvi.PhotoStoreFile.FeatureID = _Culvert.ID;
                    psLvi.PhotoStoreFile.Save();
                }
            }

        }
        #endregion

        #region Helper Methods

        private void SetStatusToolTip(string text, IWin32Window window, int x, int y, int duration)
        {
            // Shows the text for the given number of milliseconds at an offset in the window, and
            // also writes it to the trace under the form's Name.
            _ToolTip.Show(text, window, x, y, duration);
            Trace.WriteLine(text, this.Name);
        }
        private void SetStatusToolTip(string text, IWin32Window window, int x, int y)
        {
            // Same as above with a fixed 1250 ms duration.
            this._ToolTip.Show(text, window, x, y, 1250);
            Trace.WriteLine(text, this.Name);
        }
        private void SetStatusToolTip(string text, IWin32Window window)
        {
            // Shows the text at the tooltip's default position for 1250 ms.
            _ToolTip.Show(text, window, 1250);
            Trace.WriteLine(text, this.Name);
        }

        private void ToggleControls(bool enabled)
        {
            // Only the form's direct children are toggled. Disabling a container also disables the
            // controls inside it.
            foreach (var control in this.Controls)
            {
                ((Control)control).Enabled = enabled;
            }
        }

        private void UpdateInfoLabel()
        {
            // Example: 3 checked items out of 20 in view, in an album of 50, gives "3 photos of 20
            // in view linked to this culvert; id=… (of 50 photos in this album)". With no album
            // the last count is 0.
            int checkedPhotos = _MapViewListView.ListView.Items.AsEnumerable().Count(lvi => lvi.Checked);
            int availablePhotos = SelectedAlbum == null ? 0 : SelectedAlbum.Count();
            _InfoLabel.Text = string.Format("{0} photos of {1} in view linked to this culvert; id={2} (of {3} photos in this album).",
                checkedPhotos, _MapViewListView.ListView.Items.Count.ToString(), _Culvert.ID.ToString(), availablePhotos);
            // Refresh repaints the label at once.
            _InfoLabel.Refresh();
        }
        #endregion

        #region Auto-generated Code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the designer container, which owns _ToolTip.
                if (this.components != null)
                    this.components.Dispose();
                try
                {
                    if (_TempImagesToDelete != null)
                    {
                        // Each temp file is deleted separately, and its failure is ignored, so a
                        // file that is still open does not stop the others from being removed.
                        foreach (string fileName in _TempImagesToDelete)
                        {
                            try { File.Delete(fileName); }
                            catch { }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure during cleanup is written to the trace instead of being
                    // thrown out of Dispose.
                    Trace.WriteLine(
                        string.Format("Swallowed exception ({0}) (While trying to delete temp files and set map layers to null): {1}", 
                        ex.GetType().Name,
                        ex.ToHumanReadableString()), 
                        typeof(AssociateCulvertPhotosForm).Name);
                }
            }
            // Base disposal always runs last, whether or not cleanup failed.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer container that owns non-control components such as _ToolTip.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The album photo list with checkboxes, tied to the map extent. A checked item shows that
        /// the photo is linked to this culvert or survey.
        /// </summary>
        private PhotoStoreMapViewerListView _MapViewListView;
        private PhotoStoreAlbumChooserCreator _PhotoStoreAlbumChooserCreator;
        private Label _InfoLabel;
        private TableLayoutPanel _CulvertLocationsTableLayoutPanel;
        private PictureBox _UpstreamPhotoPictureBox;
        private Label _InletLabel;
        private Label _UpstreamLabel;
        private Label _LeftApproachLabel;
        private PictureBox _InletPhotoPictureBox;
        private PictureBox _LeftPhotoPictureBox;
        private Label _OutletLabel;
        private Label _DownstreamLabel;
        private Label _RightApproachLabel;
        private PictureBox _OutletPhotoPictureBox;
        private PictureBox _DownstreamPhotoPictureBox;
        private PictureBox _RightPhotoPictureBox;
        private LinkLabel _RemoveInletPhotoLink;
        private LinkLabel _RemoveOutletPhotoLink;
        private LinkLabel _RemoveUpstreamPhotoLink;
        private LinkLabel _RemoveDownstreamPhotoLink;
        private LinkLabel _RemoveLeftPhotoLink;
        private LinkLabel _RemoveRightPhotoLink;
        private Label label7;
        private ToolTip _ToolTip;
        private Label _PreviewPhotoLabel;
        private DataGridView _SurveyInfoDGV;
        private TableLayoutPanel _RootTableLayoutPanel;
        private TableLayoutPanel _MVLVTableLayoutPanel;
        private TextBox _InfoTextBox;
        private TableLayoutPanel _InfoTableLayoutPanel2;
        private Label label1;
        private Label label2;
        private LinkLabel _RemoveSelectedMiscPhotosLinkLabel;
        /// <summary>
        /// Lists this survey's culvert photos with Unknown location, and accepts PhotoStoreFile
        /// drops to add more.
        /// </summary>
        private PhotoStoreListView _MiscPSListView;
        private LinkLabel _BrowseInletPhotoLink;
        private LinkLabel _BrowseUpstreamPhotoLink;
        private LinkLabel _BrowseRightPhotoLink;
        private LinkLabel _BrowseDownstreamPhotoLink;
        private LinkLabel _BrowseOutletPhotoLink;
        private LinkLabel _BrowseLeftPhotoLink;
        /// <summary>
        /// Designer layout. It also wires every event handler used above, including the
        /// miscellaneous list's DragEnter to PictureBox_DragEnter, and the form's Shown event to
        /// the setup handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._CulvertLocationsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._BrowseRightPhotoLink = new System.Windows.Forms.LinkLabel();
            this._BrowseDownstreamPhotoLink = new System.Windows.Forms.LinkLabel();
            this._BrowseOutletPhotoLink = new System.Windows.Forms.LinkLabel();
            this._BrowseLeftPhotoLink = new System.Windows.Forms.LinkLabel();
            this._BrowseUpstreamPhotoLink = new System.Windows.Forms.LinkLabel();
            this._BrowseInletPhotoLink = new System.Windows.Forms.LinkLabel();
            this._UpstreamPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this._InletLabel = new System.Windows.Forms.Label();
            this._UpstreamLabel = new System.Windows.Forms.Label();
            this._LeftApproachLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._InletPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this._LeftPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this._DownstreamLabel = new System.Windows.Forms.Label();
            this._RightApproachLabel = new System.Windows.Forms.Label();
            this._OutletPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this._DownstreamPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this._RightPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this._RemoveInletPhotoLink = new System.Windows.Forms.LinkLabel();
            this._RemoveOutletPhotoLink = new System.Windows.Forms.LinkLabel();
            this._RemoveUpstreamPhotoLink = new System.Windows.Forms.LinkLabel();
            this._RemoveDownstreamPhotoLink = new System.Windows.Forms.LinkLabel();
            this._RemoveLeftPhotoLink = new System.Windows.Forms.LinkLabel();
            this._RemoveRightPhotoLink = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this._RemoveSelectedMiscPhotosLinkLabel = new System.Windows.Forms.LinkLabel();
            this._MiscPSListView = new VELVATEC.Roadsoft.Shared.FileStore.PhotoStoreListView();
            this._OutletLabel = new System.Windows.Forms.Label();
            this._SurveyInfoDGV = new System.Windows.Forms.DataGridView();
            this._PreviewPhotoLabel = new System.Windows.Forms.Label();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._RootTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._MVLVTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._MapViewListView = new VELVATEC.Roadsoft.Shared.FileStore.PhotoStoreMapViewerListView();
            this._InfoTableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._InfoTextBox = new System.Windows.Forms.TextBox();
            this._PhotoStoreAlbumChooserCreator = new VELVATEC.Roadsoft.Shared.PhotoStoreAlbumChooserCreator();
            this._CulvertLocationsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._UpstreamPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._InletPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._LeftPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._OutletPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DownstreamPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._RightPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SurveyInfoDGV)).BeginInit();
            this._RootTableLayoutPanel.SuspendLayout();
            this._MVLVTableLayoutPanel.SuspendLayout();
            this._InfoTableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _InfoLabel
            // 
            this._InfoLabel.AutoSize = true;
            this._InfoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._InfoLabel.Location = new System.Drawing.Point(3, 920);
            this._InfoLabel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this._InfoLabel.Name = "_InfoLabel";
            this._InfoLabel.Size = new System.Drawing.Size(518, 19);
            this._InfoLabel.TabIndex = 13;
            this._InfoLabel.Text = "[uninitialized]";
            this._InfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _CulvertLocationsTableLayoutPanel
            // 
            this._CulvertLocationsTableLayoutPanel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CulvertLocationsTableLayoutPanel.ColumnCount = 4;
            this._CulvertLocationsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._CulvertLocationsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._CulvertLocationsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._CulvertLocationsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._BrowseRightPhotoLink, 2, 9);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._BrowseDownstreamPhotoLink, 2, 6);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._BrowseOutletPhotoLink, 2, 3);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._BrowseLeftPhotoLink, 0, 9);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._BrowseUpstreamPhotoLink, 0, 6);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._BrowseInletPhotoLink, 0, 3);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._UpstreamPhotoPictureBox, 0, 5);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._InletLabel, 0, 1);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._UpstreamLabel, 0, 4);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._LeftApproachLabel, 0, 7);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this.label7, 0, 0);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._InletPhotoPictureBox, 0, 2);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._LeftPhotoPictureBox, 0, 8);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._DownstreamLabel, 2, 4);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RightApproachLabel, 2, 7);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._OutletPhotoPictureBox, 2, 2);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._DownstreamPhotoPictureBox, 2, 5);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RightPhotoPictureBox, 2, 8);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveInletPhotoLink, 1, 3);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveOutletPhotoLink, 3, 3);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveUpstreamPhotoLink, 1, 6);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveDownstreamPhotoLink, 3, 6);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveLeftPhotoLink, 1, 9);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveRightPhotoLink, 3, 9);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this.label2, 0, 11);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._RemoveSelectedMiscPhotosLinkLabel, 2, 11);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._MiscPSListView, 0, 10);
            this._CulvertLocationsTableLayoutPanel.Controls.Add(this._OutletLabel, 2, 1);
            this._CulvertLocationsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CulvertLocationsTableLayoutPanel.Location = new System.Drawing.Point(533, 4);
            this._CulvertLocationsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._CulvertLocationsTableLayoutPanel.Name = "_CulvertLocationsTableLayoutPanel";
            this._CulvertLocationsTableLayoutPanel.RowCount = 12;
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertLocationsTableLayoutPanel.Size = new System.Drawing.Size(331, 701);
            this._CulvertLocationsTableLayoutPanel.TabIndex = 5;
            // 
            // _BrowseRightPhotoLink
            // 
            this._BrowseRightPhotoLink.AutoEllipsis = true;
            this._BrowseRightPhotoLink.AutoSize = true;
            this._BrowseRightPhotoLink.Location = new System.Drawing.Point(167, 507);
            this._BrowseRightPhotoLink.Name = "_BrowseRightPhotoLink";
            this._BrowseRightPhotoLink.Size = new System.Drawing.Size(53, 19);
            this._BrowseRightPhotoLink.TabIndex = 26;
            this._BrowseRightPhotoLink.TabStop = true;
            this._BrowseRightPhotoLink.Text = "browse";
            this._BrowseRightPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BrowseRightPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._BrowsePhotoLink_LinkClicked);
            // 
            // _BrowseDownstreamPhotoLink
            // 
            this._BrowseDownstreamPhotoLink.AutoEllipsis = true;
            this._BrowseDownstreamPhotoLink.AutoSize = true;
            this._BrowseDownstreamPhotoLink.Location = new System.Drawing.Point(167, 337);
            this._BrowseDownstreamPhotoLink.Name = "_BrowseDownstreamPhotoLink";
            this._BrowseDownstreamPhotoLink.Size = new System.Drawing.Size(53, 19);
            this._BrowseDownstreamPhotoLink.TabIndex = 25;
            this._BrowseDownstreamPhotoLink.TabStop = true;
            this._BrowseDownstreamPhotoLink.Text = "browse";
            this._BrowseDownstreamPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BrowseDownstreamPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._BrowsePhotoLink_LinkClicked);
            // 
            // _BrowseOutletPhotoLink
            // 
            this._BrowseOutletPhotoLink.AutoEllipsis = true;
            this._BrowseOutletPhotoLink.AutoSize = true;
            this._BrowseOutletPhotoLink.Location = new System.Drawing.Point(167, 164);
            this._BrowseOutletPhotoLink.Name = "_BrowseOutletPhotoLink";
            this._BrowseOutletPhotoLink.Size = new System.Drawing.Size(53, 19);
            this._BrowseOutletPhotoLink.TabIndex = 24;
            this._BrowseOutletPhotoLink.TabStop = true;
            this._BrowseOutletPhotoLink.Text = "browse";
            this._BrowseOutletPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BrowseOutletPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._BrowsePhotoLink_LinkClicked);
            // 
            // _BrowseLeftPhotoLink
            // 
            this._BrowseLeftPhotoLink.AutoEllipsis = true;
            this._BrowseLeftPhotoLink.AutoSize = true;
            this._BrowseLeftPhotoLink.Location = new System.Drawing.Point(3, 507);
            this._BrowseLeftPhotoLink.Name = "_BrowseLeftPhotoLink";
            this._BrowseLeftPhotoLink.Size = new System.Drawing.Size(53, 19);
            this._BrowseLeftPhotoLink.TabIndex = 23;
            this._BrowseLeftPhotoLink.TabStop = true;
            this._BrowseLeftPhotoLink.Text = "browse";
            this._BrowseLeftPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BrowseLeftPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._BrowsePhotoLink_LinkClicked);
            // 
            // _BrowseUpstreamPhotoLink
            // 
            this._BrowseUpstreamPhotoLink.AutoEllipsis = true;
            this._BrowseUpstreamPhotoLink.AutoSize = true;
            this._BrowseUpstreamPhotoLink.Location = new System.Drawing.Point(3, 337);
            this._BrowseUpstreamPhotoLink.Name = "_BrowseUpstreamPhotoLink";
            this._BrowseUpstreamPhotoLink.Size = new System.Drawing.Size(53, 19);
            this._BrowseUpstreamPhotoLink.TabIndex = 22;
            this._BrowseUpstreamPhotoLink.TabStop = true;
            this._BrowseUpstreamPhotoLink.Text = "browse";
            this._BrowseUpstreamPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BrowseUpstreamPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._BrowsePhotoLink_LinkClicked);
            // 
            // _BrowseInletPhotoLink
            // 
            this._BrowseInletPhotoLink.AutoEllipsis = true;
            this._BrowseInletPhotoLink.AutoSize = true;
            this._BrowseInletPhotoLink.Location = new System.Drawing.Point(3, 164);
            this._BrowseInletPhotoLink.Name = "_BrowseInletPhotoLink";
            this._BrowseInletPhotoLink.Size = new System.Drawing.Size(53, 19);
            this._BrowseInletPhotoLink.TabIndex = 21;
            this._BrowseInletPhotoLink.TabStop = true;
            this._BrowseInletPhotoLink.Text = "browse";
            this._BrowseInletPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._BrowseInletPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._BrowsePhotoLink_LinkClicked);
            // 
            // _UpstreamPhotoPictureBox
            // 
            this._UpstreamPhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._UpstreamPhotoPictureBox, 2);
            this._UpstreamPhotoPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UpstreamPhotoPictureBox.Location = new System.Drawing.Point(3, 206);
            this._UpstreamPhotoPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._UpstreamPhotoPictureBox.Name = "_UpstreamPhotoPictureBox";
            this._UpstreamPhotoPictureBox.Size = new System.Drawing.Size(158, 131);
            this._UpstreamPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._UpstreamPhotoPictureBox.TabIndex = 0;
            this._UpstreamPhotoPictureBox.TabStop = false;
            this._UpstreamPhotoPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragDrop);
            this._UpstreamPhotoPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            this._UpstreamPhotoPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragOver);
            this._UpstreamPhotoPictureBox.DragLeave += new System.EventHandler(this.PictureBox_DragLeave);
            // 
            // _InletLabel
            // 
            this._InletLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._InletLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._InletLabel, 2);
            this._InletLabel.Location = new System.Drawing.Point(64, 13);
            this._InletLabel.Name = "_InletLabel";
            this._InletLabel.Size = new System.Drawing.Size(36, 19);
            this._InletLabel.TabIndex = 1;
            this._InletLabel.Text = "Inlet";
            this._InletLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _UpstreamLabel
            // 
            this._UpstreamLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._UpstreamLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._UpstreamLabel, 2);
            this._UpstreamLabel.Location = new System.Drawing.Point(47, 183);
            this._UpstreamLabel.Name = "_UpstreamLabel";
            this._UpstreamLabel.Size = new System.Drawing.Size(69, 19);
            this._UpstreamLabel.TabIndex = 3;
            this._UpstreamLabel.Text = "Upstream";
            this._UpstreamLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _LeftApproachLabel
            // 
            this._LeftApproachLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._LeftApproachLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._LeftApproachLabel, 2);
            this._LeftApproachLabel.Location = new System.Drawing.Point(34, 356);
            this._LeftApproachLabel.Name = "_LeftApproachLabel";
            this._LeftApproachLabel.Size = new System.Drawing.Size(95, 19);
            this._LeftApproachLabel.TabIndex = 5;
            this._LeftApproachLabel.Text = "Left Approach";
            this._LeftApproachLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label7.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this.label7, 4);
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(112, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Culvert Locations";
            // 
            // _InletPhotoPictureBox
            // 
            this._InletPhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._InletPhotoPictureBox, 2);
            this._InletPhotoPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._InletPhotoPictureBox.Location = new System.Drawing.Point(3, 36);
            this._InletPhotoPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._InletPhotoPictureBox.Name = "_InletPhotoPictureBox";
            this._InletPhotoPictureBox.Size = new System.Drawing.Size(158, 128);
            this._InletPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._InletPhotoPictureBox.TabIndex = 7;
            this._InletPhotoPictureBox.TabStop = false;
            this._InletPhotoPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragDrop);
            this._InletPhotoPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            this._InletPhotoPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragOver);
            this._InletPhotoPictureBox.DragLeave += new System.EventHandler(this.PictureBox_DragLeave);
            // 
            // _LeftPhotoPictureBox
            // 
            this._LeftPhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._LeftPhotoPictureBox, 2);
            this._LeftPhotoPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LeftPhotoPictureBox.Location = new System.Drawing.Point(3, 379);
            this._LeftPhotoPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._LeftPhotoPictureBox.Name = "_LeftPhotoPictureBox";
            this._LeftPhotoPictureBox.Size = new System.Drawing.Size(158, 128);
            this._LeftPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._LeftPhotoPictureBox.TabIndex = 10;
            this._LeftPhotoPictureBox.TabStop = false;
            this._LeftPhotoPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragDrop);
            this._LeftPhotoPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            this._LeftPhotoPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragOver);
            this._LeftPhotoPictureBox.DragLeave += new System.EventHandler(this.PictureBox_DragLeave);
            // 
            // _DownstreamLabel
            // 
            this._DownstreamLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._DownstreamLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._DownstreamLabel, 2);
            this._DownstreamLabel.Location = new System.Drawing.Point(204, 183);
            this._DownstreamLabel.Name = "_DownstreamLabel";
            this._DownstreamLabel.Size = new System.Drawing.Size(87, 19);
            this._DownstreamLabel.TabIndex = 4;
            this._DownstreamLabel.Text = "Downstream";
            this._DownstreamLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _RightApproachLabel
            // 
            this._RightApproachLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._RightApproachLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._RightApproachLabel, 2);
            this._RightApproachLabel.Location = new System.Drawing.Point(195, 356);
            this._RightApproachLabel.Name = "_RightApproachLabel";
            this._RightApproachLabel.Size = new System.Drawing.Size(104, 19);
            this._RightApproachLabel.TabIndex = 6;
            this._RightApproachLabel.Text = "Right Approach";
            this._RightApproachLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _OutletPhotoPictureBox
            // 
            this._OutletPhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._OutletPhotoPictureBox, 2);
            this._OutletPhotoPictureBox.Location = new System.Drawing.Point(167, 36);
            this._OutletPhotoPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._OutletPhotoPictureBox.Name = "_OutletPhotoPictureBox";
            this._OutletPhotoPictureBox.Size = new System.Drawing.Size(158, 128);
            this._OutletPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._OutletPhotoPictureBox.TabIndex = 8;
            this._OutletPhotoPictureBox.TabStop = false;
            this._OutletPhotoPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragDrop);
            this._OutletPhotoPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            this._OutletPhotoPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragOver);
            this._OutletPhotoPictureBox.DragLeave += new System.EventHandler(this.PictureBox_DragLeave);
            // 
            // _DownstreamPhotoPictureBox
            // 
            this._DownstreamPhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._DownstreamPhotoPictureBox, 2);
            this._DownstreamPhotoPictureBox.Location = new System.Drawing.Point(167, 206);
            this._DownstreamPhotoPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._DownstreamPhotoPictureBox.Name = "_DownstreamPhotoPictureBox";
            this._DownstreamPhotoPictureBox.Size = new System.Drawing.Size(158, 128);
            this._DownstreamPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._DownstreamPhotoPictureBox.TabIndex = 9;
            this._DownstreamPhotoPictureBox.TabStop = false;
            this._DownstreamPhotoPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragDrop);
            this._DownstreamPhotoPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            this._DownstreamPhotoPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragOver);
            this._DownstreamPhotoPictureBox.DragLeave += new System.EventHandler(this.PictureBox_DragLeave);
            // 
            // _RightPhotoPictureBox
            // 
            this._RightPhotoPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._RightPhotoPictureBox, 2);
            this._RightPhotoPictureBox.Location = new System.Drawing.Point(167, 379);
            this._RightPhotoPictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this._RightPhotoPictureBox.Name = "_RightPhotoPictureBox";
            this._RightPhotoPictureBox.Size = new System.Drawing.Size(158, 128);
            this._RightPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._RightPhotoPictureBox.TabIndex = 11;
            this._RightPhotoPictureBox.TabStop = false;
            this._RightPhotoPictureBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragDrop);
            this._RightPhotoPictureBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            this._RightPhotoPictureBox.DragOver += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragOver);
            this._RightPhotoPictureBox.DragLeave += new System.EventHandler(this.PictureBox_DragLeave);
            // 
            // _RemoveInletPhotoLink
            // 
            this._RemoveInletPhotoLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveInletPhotoLink.AutoSize = true;
            this._RemoveInletPhotoLink.Location = new System.Drawing.Point(106, 164);
            this._RemoveInletPhotoLink.Name = "_RemoveInletPhotoLink";
            this._RemoveInletPhotoLink.Size = new System.Drawing.Size(55, 19);
            this._RemoveInletPhotoLink.TabIndex = 12;
            this._RemoveInletPhotoLink.TabStop = true;
            this._RemoveInletPhotoLink.Text = "remove";
            this._RemoveInletPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RemoveInletPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveLink_LinkClicked);
            // 
            // _RemoveOutletPhotoLink
            // 
            this._RemoveOutletPhotoLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveOutletPhotoLink.AutoSize = true;
            this._RemoveOutletPhotoLink.Location = new System.Drawing.Point(273, 164);
            this._RemoveOutletPhotoLink.Name = "_RemoveOutletPhotoLink";
            this._RemoveOutletPhotoLink.Size = new System.Drawing.Size(55, 19);
            this._RemoveOutletPhotoLink.TabIndex = 13;
            this._RemoveOutletPhotoLink.TabStop = true;
            this._RemoveOutletPhotoLink.Text = "remove";
            this._RemoveOutletPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RemoveOutletPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveLink_LinkClicked);
            // 
            // _RemoveUpstreamPhotoLink
            // 
            this._RemoveUpstreamPhotoLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveUpstreamPhotoLink.AutoSize = true;
            this._RemoveUpstreamPhotoLink.Location = new System.Drawing.Point(106, 337);
            this._RemoveUpstreamPhotoLink.Name = "_RemoveUpstreamPhotoLink";
            this._RemoveUpstreamPhotoLink.Size = new System.Drawing.Size(55, 19);
            this._RemoveUpstreamPhotoLink.TabIndex = 14;
            this._RemoveUpstreamPhotoLink.TabStop = true;
            this._RemoveUpstreamPhotoLink.Text = "remove";
            this._RemoveUpstreamPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveLink_LinkClicked);
            // 
            // _RemoveDownstreamPhotoLink
            // 
            this._RemoveDownstreamPhotoLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveDownstreamPhotoLink.AutoSize = true;
            this._RemoveDownstreamPhotoLink.Location = new System.Drawing.Point(273, 337);
            this._RemoveDownstreamPhotoLink.Name = "_RemoveDownstreamPhotoLink";
            this._RemoveDownstreamPhotoLink.Size = new System.Drawing.Size(55, 19);
            this._RemoveDownstreamPhotoLink.TabIndex = 15;
            this._RemoveDownstreamPhotoLink.TabStop = true;
            this._RemoveDownstreamPhotoLink.Text = "remove";
            this._RemoveDownstreamPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RemoveDownstreamPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveLink_LinkClicked);
            // 
            // _RemoveLeftPhotoLink
            // 
            this._RemoveLeftPhotoLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveLeftPhotoLink.AutoSize = true;
            this._RemoveLeftPhotoLink.Location = new System.Drawing.Point(106, 507);
            this._RemoveLeftPhotoLink.Name = "_RemoveLeftPhotoLink";
            this._RemoveLeftPhotoLink.Size = new System.Drawing.Size(55, 19);
            this._RemoveLeftPhotoLink.TabIndex = 16;
            this._RemoveLeftPhotoLink.TabStop = true;
            this._RemoveLeftPhotoLink.Text = "remove";
            this._RemoveLeftPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveLink_LinkClicked);
            // 
            // _RemoveRightPhotoLink
            // 
            this._RemoveRightPhotoLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveRightPhotoLink.AutoSize = true;
            this._RemoveRightPhotoLink.Location = new System.Drawing.Point(273, 507);
            this._RemoveRightPhotoLink.Name = "_RemoveRightPhotoLink";
            this._RemoveRightPhotoLink.Size = new System.Drawing.Size(55, 19);
            this._RemoveRightPhotoLink.TabIndex = 17;
            this._RemoveRightPhotoLink.TabStop = true;
            this._RemoveRightPhotoLink.Text = "remove";
            this._RemoveRightPhotoLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._RemoveRightPhotoLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RemoveLink_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 682);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 19);
            this.label2.TabIndex = 18;
            this.label2.Text = "Misc";
            // 
            // _RemoveSelectedMiscPhotosLinkLabel
            // 
            this._RemoveSelectedMiscPhotosLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._RemoveSelectedMiscPhotosLinkLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._RemoveSelectedMiscPhotosLinkLabel, 2);
            this._RemoveSelectedMiscPhotosLinkLabel.Location = new System.Drawing.Point(220, 682);
            this._RemoveSelectedMiscPhotosLinkLabel.Name = "_RemoveSelectedMiscPhotosLinkLabel";
            this._RemoveSelectedMiscPhotosLinkLabel.Size = new System.Drawing.Size(108, 19);
            this._RemoveSelectedMiscPhotosLinkLabel.TabIndex = 19;
            this._RemoveSelectedMiscPhotosLinkLabel.TabStop = true;
            this._RemoveSelectedMiscPhotosLinkLabel.Text = "remove selected";
            this._RemoveSelectedMiscPhotosLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._RemoveSelectedMiscPhotosLinkLabel_LinkClicked);
            // 
            // _MiscPSListView
            // 
            this._MiscPSListView.AllowDrop = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._MiscPSListView, 4);
            this._MiscPSListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MiscPSListView.HideSelection = false;
            this._MiscPSListView.Location = new System.Drawing.Point(3, 530);
            this._MiscPSListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MiscPSListView.Name = "_MiscPSListView";
            this._MiscPSListView.ShowGroups = false;
            this._MiscPSListView.ShowNonTaggedGroupFirst = false;
            this._MiscPSListView.Size = new System.Drawing.Size(325, 148);
            this._MiscPSListView.TabIndex = 20;
            this._MiscPSListView.UseCompatibleStateImageBehavior = false;
            this._MiscPSListView.DragDrop += new System.Windows.Forms.DragEventHandler(this._MiscPSListView_DragDrop);
            this._MiscPSListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.PictureBox_DragEnter);
            // 
            // _OutletLabel
            // 
            this._OutletLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._OutletLabel.AutoSize = true;
            this._CulvertLocationsTableLayoutPanel.SetColumnSpan(this._OutletLabel, 2);
            this._OutletLabel.Location = new System.Drawing.Point(223, 13);
            this._OutletLabel.Name = "_OutletLabel";
            this._OutletLabel.Size = new System.Drawing.Size(48, 19);
            this._OutletLabel.TabIndex = 2;
            this._OutletLabel.Text = "Outlet";
            this._OutletLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _SurveyInfoDGV
            // 
            this._SurveyInfoDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SurveyInfoDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SurveyInfoDGV.Location = new System.Drawing.Point(533, 713);
            this._SurveyInfoDGV.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SurveyInfoDGV.Name = "_SurveyInfoDGV";
            this._SurveyInfoDGV.RowHeadersVisible = false;
            this._SurveyInfoDGV.Size = new System.Drawing.Size(331, 246);
            this._SurveyInfoDGV.TabIndex = 2;
            // 
            // _PreviewPhotoLabel
            // 
            this._PreviewPhotoLabel.AllowDrop = true;
            this._PreviewPhotoLabel.AutoSize = true;
            this._PreviewPhotoLabel.BackColor = System.Drawing.SystemColors.Control;
            this._PreviewPhotoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PreviewPhotoLabel.Location = new System.Drawing.Point(348, 58);
            this._PreviewPhotoLabel.Name = "_PreviewPhotoLabel";
            this._PreviewPhotoLabel.Size = new System.Drawing.Size(167, 105);
            this._PreviewPhotoLabel.TabIndex = 1;
            this._PreviewPhotoLabel.Text = "Drop Photo Here to Preview";
            this._PreviewPhotoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._PreviewPhotoLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this._PreviewPhotoLabel_DragDrop);
            this._PreviewPhotoLabel.DragEnter += new System.Windows.Forms.DragEventHandler(this._PreviewPhotoLabel_DragEnter);
            this._PreviewPhotoLabel.DragOver += new System.Windows.Forms.DragEventHandler(this._PreviewPhotoLabel_DragOver);
            this._PreviewPhotoLabel.DragLeave += new System.EventHandler(this._PreviewPhotoLabel_DragLeave);
            // 
            // _RootTableLayoutPanel
            // 
            this._RootTableLayoutPanel.AutoScroll = true;
            this._RootTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RootTableLayoutPanel.ColumnCount = 2;
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._RootTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._RootTableLayoutPanel.Controls.Add(this._SurveyInfoDGV, 1, 1);
            this._RootTableLayoutPanel.Controls.Add(this._MVLVTableLayoutPanel, 0, 0);
            this._RootTableLayoutPanel.Controls.Add(this._CulvertLocationsTableLayoutPanel, 1, 0);
            this._RootTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._RootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._RootTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._RootTableLayoutPanel.Name = "_RootTableLayoutPanel";
            this._RootTableLayoutPanel.RowCount = 2;
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._RootTableLayoutPanel.Size = new System.Drawing.Size(867, 955);
            this._RootTableLayoutPanel.TabIndex = 16;
            // 
            // _MVLVTableLayoutPanel
            // 
            this._MVLVTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._MVLVTableLayoutPanel.ColumnCount = 1;
            this._MVLVTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._MVLVTableLayoutPanel.Controls.Add(this._MapViewListView, 0, 1);
            this._MVLVTableLayoutPanel.Controls.Add(this._InfoTableLayoutPanel2, 0, 0);
            this._MVLVTableLayoutPanel.Controls.Add(this._InfoLabel, 0, 2);
            this._MVLVTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MVLVTableLayoutPanel.Location = new System.Drawing.Point(3, 4);
            this._MVLVTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MVLVTableLayoutPanel.Name = "_MVLVTableLayoutPanel";
            this._MVLVTableLayoutPanel.RowCount = 3;
            this._RootTableLayoutPanel.SetRowSpan(this._MVLVTableLayoutPanel, 2);
            this._MVLVTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MVLVTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MVLVTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._MVLVTableLayoutPanel.Size = new System.Drawing.Size(524, 955);
            this._MVLVTableLayoutPanel.TabIndex = 17;
            // 
            // _MapViewListView
            // 
            this._MapViewListView.AllowDrop = true;
            this._MapViewListView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._MapViewListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MapViewListView.Location = new System.Drawing.Point(3, 175);
            this._MapViewListView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._MapViewListView.Name = "_MapViewListView";
            this._MapViewListView.ShowCheckboxes = true;
            this._MapViewListView.ShowGroups = false;
            this._MapViewListView.ShowNonTaggedGroupFirst = false;
            this._MapViewListView.Size = new System.Drawing.Size(518, 734);
            this._MapViewListView.TabIndex = 6;
            this._MapViewListView.PhotosInViewChanged += new VELVATEC.Roadsoft.Shared.FileStore.PhotoStoreFilesEventHandler(this._MapViewListView_PhotosInViewChanged);
            // 
            // _InfoTableLayoutPanel2
            // 
            this._InfoTableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._InfoTableLayoutPanel2.AutoSize = true;
            this._InfoTableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._InfoTableLayoutPanel2.ColumnCount = 2;
            this._InfoTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._InfoTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._InfoTableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this._InfoTableLayoutPanel2.Controls.Add(this._PreviewPhotoLabel, 1, 2);
            this._InfoTableLayoutPanel2.Controls.Add(this._InfoTextBox, 0, 2);
            this._InfoTableLayoutPanel2.Controls.Add(this._PhotoStoreAlbumChooserCreator, 0, 1);
            this._InfoTableLayoutPanel2.Location = new System.Drawing.Point(3, 4);
            this._InfoTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._InfoTableLayoutPanel2.Name = "_InfoTableLayoutPanel2";
            this._InfoTableLayoutPanel2.RowCount = 3;
            this._InfoTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._InfoTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._InfoTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._InfoTableLayoutPanel2.Size = new System.Drawing.Size(518, 163);
            this._InfoTableLayoutPanel2.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this._InfoTableLayoutPanel2.SetColumnSpan(this.label1, 4);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "Available Photo Albums:";
            // 
            // _InfoTextBox
            // 
            this._InfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._InfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._InfoTextBox.Location = new System.Drawing.Point(12, 71);
            this._InfoTextBox.Margin = new System.Windows.Forms.Padding(12, 13, 12, 13);
            this._InfoTextBox.Multiline = true;
            this._InfoTextBox.Name = "_InfoTextBox";
            this._InfoTextBox.ReadOnly = true;
            this._InfoTextBox.Size = new System.Drawing.Size(321, 79);
            this._InfoTextBox.TabIndex = 18;
            this._InfoTextBox.Text = "Culvert:\r\nSurvey:\r\n\r\n(Checked photos are associated with this culvert.)";
            // 
            // _PhotoStoreAlbumChooserCreator
            // 
            this._PhotoStoreAlbumChooserCreator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._InfoTableLayoutPanel2.SetColumnSpan(this._PhotoStoreAlbumChooserCreator, 2);
            this._PhotoStoreAlbumChooserCreator.IncludeCreateNew = false;
            this._PhotoStoreAlbumChooserCreator.Location = new System.Drawing.Point(3, 17);
            this._PhotoStoreAlbumChooserCreator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PhotoStoreAlbumChooserCreator.MinimumSize = new System.Drawing.Size(222, 0);
            this._PhotoStoreAlbumChooserCreator.Name = "_PhotoStoreAlbumChooserCreator";
            this._PhotoStoreAlbumChooserCreator.Size = new System.Drawing.Size(512, 37);
            this._PhotoStoreAlbumChooserCreator.TabIndex = 8;
            this._PhotoStoreAlbumChooserCreator.SelectedAlbumInfoChanged += new VELVATEC.Roadsoft.Shared.PhotoStoreAlbumChooserEventHandler(this._PhotoStoreAlbumChooserCreator_SelectedAlbumInfoChanged);
            // 
            // AssociateCulvertPhotosForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(867, 955);
            this.Controls.Add(this._RootTableLayoutPanel);
            this.Icon = global::VELVATEC.Roadsoft.Culvert.Properties.Resources.photos_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "AssociateCulvertPhotosForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Associate Culvert Photos";
            this.Shown += new System.EventHandler(this.AssociatePhotosFormForm_Shown);
            this._CulvertLocationsTableLayoutPanel.ResumeLayout(false);
            this._CulvertLocationsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._UpstreamPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._InletPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._LeftPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._OutletPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DownstreamPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._RightPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SurveyInfoDGV)).EndInit();
            this._RootTableLayoutPanel.ResumeLayout(false);
            this._RootTableLayoutPanel.PerformLayout();
            this._MVLVTableLayoutPanel.ResumeLayout(false);
            this._MVLVTableLayoutPanel.PerformLayout();
            this._InfoTableLayoutPanel2.ResumeLayout(false);
            this._InfoTableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
