using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Entity.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using static DALRINOR.Roadsoft.Shared.PCL.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Tatuk;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.FileStore;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Road
{
    public class RoadDataManager : IModuleDataManager, IModuleMiniMapInfo, INotifyPropertyChanged, IDisposable
    {
        public const string IGNORE_SELECTION_CHANGE = "IGNORESELECTIONCHANGE";

        /// <summary>
        /// Inserts IBR Reset data for each of the given latestIBRs,
        /// based on the user-entered data via a form. Also sets the date
        /// </summary>
        /// <param name="latestIBRs"></param>
        public static void AddIBRReset(List<IBR> latestIBRs, DateTime completedDate, string editedBy)
        {
            try
            {
                using (IBRResetForm form = new IBRResetForm(completedDate, editedBy))
                {
                    if (form.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        foreach (IBR latestIBR in latestIBRs)
                        {
                            // A new rating row is saved for each segment. Any rating left at
                            // Unknown on the form keeps the segment's previous value; date, editor
                            // and memo always come from the form.
                            new IBR(latestIBR.SegmentID)
                            {
                                Date = form.Date,
                                DrainageRating = (form.DrainageRating != IBRRatings.Unknown) ? form.DrainageRating : latestIBR.DrainageRating,
                                EditedBy = form.EditedBy,
                                Memo = form.Memo,
                                StructureRating = (form.StructureRating != IBRRatings.Unknown) ? form.StructureRating : latestIBR.StructureRating,
                                WidthRating = (form.WidthRating != IBRRatings.Unknown) ? form.WidthRating : latestIBR.WidthRating
                            }.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
        }

        /// <summary>
        /// DO NOT MAKE MODIFICATIONS TO THIS CLASS WITHOUT REVIEWING THE DISPOSE PATTERN
        /// </summary>
        [NonSerialized]
        private bool _Disposed;

        /// <summary>
        /// A flag to indicate a dispose operation is being performed on this instance
        /// </summary>
        [NonSerialized]
        private bool _IsDisposing;

        /// <summary>
        /// An object used to sync.
        /// </summary>
        [NonSerialized]
        protected object _DisposeLock;

        /// <summary>
        /// Once <see cref="OnDisposing"/> has been called, it cannot be called again (needed for
        /// proper implementation of the dispose pattern).
        /// </summary>
        [NonSerialized]
        private bool _OnDisposingRaised;

        /// <summary>
        /// Event raised when the component is disposed of.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposed;

        /// <summary>
        /// Event raised when the component is about to be disposed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Disposing;

        /// <summary>
        /// Event raised when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The segment that is currently selected for editing.
        /// </summary>
        private Segment _CurrentSegment;

        /// <summary>
        /// The PR number the mini-map data was last loaded for. Used to detect when the current segment
        /// has moved to another PR.
        /// </summary>
        private int _MiniMapPRNo;

        /// <summary>
        /// The current PR which has segment on the current tatuk layer.
        /// </summary>
        private DALRINOR.Roadsoft.Shared.PCL.PR _CurrentPR;

        /// <summary>
        /// The list of PR's which are currently selected.
        /// </summary>
        private PRSortableBindingList _PRList;

        /// <summary>
        /// The list of <see cref="Segment"/>'s that are currently selected, keyed by the PR number
        /// </summary>
        private Dictionary<int, SortableBindingList<Segment>> _SegmentsOnPRs;

        /// <summary>
        /// The current <see cref="ViewManager"/> for the Road module.
        /// </summary>
        private ViewManager _ViewManager;

        /// <summary>
        /// The current <see cref="View"/>.
        /// </summary>
        private View _CurrentView;

        /// <summary>
        /// The current <see cref="RoadMapLayer"/> for this instance.
        /// </summary>
        private RoadMapLayer _RoadMapLayer;

        /// <summary>
        /// An instance of <see cref="RoadModuleManager"/>.
        /// </summary>
        private RoadModuleManager _RoadModuleManager;

        /// <summary>
        /// Event raised when the current PR has changed.
        /// </summary>
        public event EventHandler CurrentPRChanged;
        public event EventHandler CurrentFeatureIDChanged;

        /// <summary>
        /// A delegate for the event <see cref="CurrentSegmentChanged"/>.
        /// </summary>
        /// <param name="previousSegment">The segment that was previously selected, prior to the change</param>
        public delegate void CurrentSegmentChangedEventHandler(Segment previousSegment);

        /// <summary>
        /// Event raised when the current segment has changed.
        /// </summary>
        public event CurrentSegmentChangedEventHandler CurrentSegmentChanged;

        /// <summary>
        /// Event raised when the current segment has been selected or unselected.
        /// </summary>
        public event EventHandler CurrentSegmentSelectionChanged;

        /// <summary>
        /// Event raised when the <see cref="Segment"/>.<see cref="Segment.ChangesUndone"/> event is raised.
        /// </summary>
        public event EventHandler SegmentChangesUndone;

        /// <summary>
        /// Event raised when any data in the current segment is modified.
        /// </summary>
        public event EventHandler SegmentDataChanged;

        /// <summary>
        /// Event raised when the current list of selected segments changes.
        /// </summary>
        public event EventHandler SelectionChanged;

        public RoadDataManager(ViewManager viewManager, RoadModuleManager roadModuleManager)
        {
            _RoadModuleManager = roadModuleManager;
            ViewManager = viewManager;
            UpdateSelectedPRsAndSegments();
        }

        /// <summary>
        /// Gets whether or not this <see cref="IModuleDataManager"/> allows many segments to be selected at a
        /// single time.
        /// </summary>
        public bool AllowManySelections
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the type of the module
        /// </summary>
        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Road; } }

        public int CurrentFeatureID
        {
            get { return CurrentSegment.ID; }
        }

        /// <summary>
        /// Gets or sets the data value for <see cref="CurrentPR"/>.
        /// </summary>
        public DALRINOR.Roadsoft.Shared.PCL.PR CurrentPR
        {
            get { return _CurrentPR; }
            set
            {
                if (_CurrentPR != value)
                {
                    _CurrentPR = value;

                    //Refresh _prList if CurrentPR is not in it
                    if (!_PRList.Contains((int)_CurrentPR))
                    { UpdateSelectedPRsAndSegments(_CurrentPR.PRNo); }
                    OnCurrentPRChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the data value for <see cref="CurrentSegment"/>.
        /// </summary>
        public Segment CurrentSegment
        {
            [DebuggerStepThrough]
            get { return _CurrentSegment; }
            set
            {
                Segment prevSegment = _CurrentSegment;

                //unregister segment events
                if (_CurrentSegment != null)
                {
                    _CurrentSegment.PropertyChanged -= _CurrentSegment_PropertyChanged;
                    _CurrentSegment.ChangesUndone -= _CurrentSegment_ChangesUndone;
                    _CurrentSegment.SelectionChanged -= _CurrentSegment_SelectionChanged;
                }

                _CurrentSegment = value;

                if (_CurrentSegment == null)
                { return; }
                // Segments built from the selection query carry no data source, so their data is
                // loaded before listeners can read it.
                if (!_CurrentSegment.DataLoaded)
                    _CurrentSegment.Load();

                // The mini-map feature data is reloaded only when the PR changes or a rebuild has
                // been requested, because moving between segments on the same PR reuses it.
                if (_MiniMapPRNo != _CurrentSegment.PR.PRNo || MiniMapRebuildAll)
                {
                    //Get the framework ID's
                    MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentSegment.PR.PRNo);
                    MiniMapFeatures = MiniMapGetFeaturesforPRNo(_CurrentSegment.PR.PRNo);
                }
                _MiniMapPRNo = _CurrentSegment.PR.PRNo;
                MiniMapCurrentUID = _CurrentSegment.UID;

                OnPropertyChanged(nameof(CurrentSegment));
                OnCurrentSegmentChanged(prevSegment);

                //Register to the events
                _CurrentSegment.PropertyChanged += _CurrentSegment_PropertyChanged;
                _CurrentSegment.ChangesUndone += _CurrentSegment_ChangesUndone;
                _CurrentSegment.SelectionChanged += _CurrentSegment_SelectionChanged;
            }
        }

        /// <summary>
        /// Gets the data value for <see cref="CurrentSegmentInfoTuple"/>.
        /// </summary>
        public Tuple<int, int, decimal, decimal, string, string, string> CurrentSegmentInfoTuple
        {
            [DebuggerStepThrough]
            get
            {
                return Tuple.Create(_CurrentSegment.ID, _CurrentSegment.SurfaceSubtype.ID, _CurrentSegment.BMP, _CurrentSegment.EMP,
                    _CurrentSegment.PR.Name, _CurrentSegment.SurfaceSubtype.Description, _CurrentSegment.UserInventoryID);
            }
        }


        /// <summary>
        /// Gets or sets the data value for <see cref="CurrentView"/>.
        /// </summary>
        private View CurrentView
        {
            [DebuggerStepThrough]
            get { return _CurrentView; }
            set
            {
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged -= MapLayers_ListChanged;
                        RoadMapLayer = null;
                    }

                    _CurrentView = value;

                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
                        RoadMapLayer = (RoadMapLayer)_CurrentView.MapLayers[RoadsoftLayerType.Road];
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if the current jurisdiction is Renteno.
        /// </summary>
        public bool JurisdictionIsRenteno
        {
            [DebuggerStepThrough]
            get { return _ViewManager.CurrentFrameworkIsRenteno; }
        }

        /// <summary>
        /// Gets the <see cref="RoadMapLayer"/> currently belonging to the <see cref="CurrentView"/>.
        /// </summary>
        public RoadMapLayer RoadMapLayer
        {
            [DebuggerStepThrough]
            get { return _RoadMapLayer; }
            private set
            {
                if (_RoadMapLayer != value)
                {
                    if (_RoadMapLayer != null)
                    {
                        _RoadMapLayer.SelectionChanged -= RoadMapLayer_SelectionChanged;
                        _RoadMapLayer.LayerDataUpdated -= RoadMapLayer_LayerDataUpdated;
                    }

                    _RoadMapLayer = value;

                    if (_RoadMapLayer != null)
                    {
                        _RoadMapLayer.SelectionChanged += RoadMapLayer_SelectionChanged;
                        _RoadMapLayer.LayerDataUpdated += RoadMapLayer_LayerDataUpdated;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the data value for <see cref="SegmentsOnCurrentPR"/>.
        /// </summary>
        public SortableBindingList<Segment> SegmentsOnCurrentPR
        {
            get
            {
                if (_CurrentPR == null) { return null; }
                if (_SegmentsOnPRs == null) { return null; }
                // Throws KeyNotFoundException when the current PR has no entry in the dictionary.
                return _SegmentsOnPRs[_CurrentPR.PRNo];
            }
        }

        /// <summary>
        /// Gets the data value for <see cref="SelectedPRList"/>.
        /// </summary>
        public PRSortableBindingList SelectedPRList
        {
            get { return _PRList; }
        }

        /// <summary>
        /// Gets or sets the data value for <see cref="ViewManager"/>.
        /// </summary>
        public ViewManager ViewManager
        {
            get { return _ViewManager; }
            private set
            {
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged -= _ViewManager_CurrentViewChanged;
                        CurrentView = null;
                        RoadMapLayer = null;
                        CurrentSegment = null;
                    }

                    _ViewManager = value;

                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged += _ViewManager_CurrentViewChanged;
                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }

        /// <summary>
        /// Handles raising the event for <see cref="CurrentPRChanged"/>.
        /// </summary>
        private void OnCurrentPRChanged()
        {
            CurrentPRChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles raising the event for <see cref="CurrentSegmentChanged"/> and <see cref="CurrentFeatureIDChanged"/>.
        /// </summary>
        private void OnCurrentSegmentChanged(Segment previousSegment)
        {
            CurrentFeatureIDChanged?.Invoke(this, EventArgs.Empty);
            CurrentSegmentChanged?.Invoke(previousSegment);
        }

        /// <summary>
        /// Handles raising the event for <see cref="CurrentSegmentSelectionChanged"/>.
        /// </summary>
        private void OnCurrentSegmentSelectionChanged()
        {
            MiniMapCurrentFeatureSelectionFlagChanged?.Invoke(this, EventArgs.Empty);
            CurrentSegmentSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles raising the event for <see cref="SegmentChangesUndone"/>.
        /// </summary>
        private void OnSegmentChangesUndone()
        {
            SegmentChangesUndone?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles raising the event for <see cref="SegmentDataChanged"/>.
        /// </summary>
        private void OnSegmentDataChanged()
        {
            SegmentDataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles raising the event for <see cref="SelectionChanged"/>.
        /// </summary>
        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the <see cref="Segment.ChangesUndone"/> event for the <see cref="CurrentSegment"/>.
        /// </summary>
        private void _CurrentSegment_ChangesUndone(object sender, EventArgs e)
        {
            try
            {
                OnSegmentChangesUndone();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Handles the <see cref="Segment.PropertyChanged"/> event for the <see cref="CurrentSegment"/>.
        /// </summary>
        private void _CurrentSegment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Selection changes on the segment are passed on through SelectionChanged, not
                // reported as data edits.
                if(e.PropertyName == "Selected")
                {
                    return;
                }

                OnSegmentDataChanged();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Handles the <see cref="Segment.SelectionChanged"/> event for the <see cref="CurrentSegment"/>.
        /// </summary>
        private void _CurrentSegment_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed("IgnoreSelectionChanged"))
                { return; }

                // The hush stops the layer's own SelectionChanged event, raised by the toggle
                // below, from reloading everything and resetting the current segment.
                using (new HushHelper("IgnoreSelectionChanged"))
                {
                    List<int> tempShapeIndextList = new List<int>();
                    tempShapeIndextList.Add(_CurrentSegment.UID);
                    RoadMapLayer.ToggleShapeSelect(tempShapeIndextList);
                    RoadMapLayer.Update();
                    OnCurrentSegmentSelectionChanged();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Handles the ListChanged event of the current view's MapLayers property.
        /// </summary>
        private void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // After a delete only membership can be checked, because the removed item can no
                // longer be looked up by index.
                if (e.ListChangedType == ListChangedType.ItemDeleted)
                {
                    //check if the deleted map layer is ours
                    if (!CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
                    {
                        RoadMapLayer = null;
                    }
                }
                else if (e.ListChangedType == ListChangedType.ItemAdded && RoadMapLayer == null)
                {
                    //check if the added map layer is ours
                    if (CurrentView.MapLayers[e.NewIndex].RSLayerType == RoadsoftLayerType.Road)
                    {
                        RoadMapLayer = (RoadMapLayer)CurrentView.MapLayers[e.NewIndex];
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Handles the LayerDataUpdated event of the RoadMapLayer
        /// </summary>
        private void RoadMapLayer_LayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed("IgnoreSelectionChanged"))
                { return; }

                UpdateSelectedPRsAndSegments();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the RoadMapLayer
        /// </summary>
        private void RoadMapLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (HushHelper.IsKeyHushed("IgnoreSelectionChanged"))
                { return; }

                // The map layer event can arrive off the UI thread, and the reload touches bound
                // lists, so it is marshalled onto the UI thread.
                _ViewManager.HostingForm.DoOnUIThread(delegate
                {
                    UpdateSelectedPRsAndSegments();
                }, false);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Handles the CurrentViewChanged event of the ViewManager.
        /// </summary>
        private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            try
            {
                CurrentView = ((ViewManager)sender).CurrentView;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// Removes all selected segments from the map and <see cref="RoadMapLayer"/>.
        /// </summary>
        public void DeselectAllSegmentsOnCurrentPR()
        {
            using (new HushHelper("IgnoreSelectionChanged"))
            {
                List<int> tempShapeIndextList = new List<int>();

                foreach (Segment segment in SegmentsOnCurrentPR)
                {
                    if (segment.Selected)
                    {
                        segment.Selected = false;
                        tempShapeIndextList.Add(segment.UID);
                    }
                }

                // The toggle flips each listed shape, so only shapes that were actually selected
                // are listed here.
                RoadMapLayer.ToggleShapeSelect(tempShapeIndextList);
                RoadMapLayer.Update();
                OnCurrentSegmentSelectionChanged();
            }
        }

        /// <summary>
        /// Gets the data value for <see cref="HasSelection"/>.
        /// </summary>
        /// <returns></returns>
        public bool HasSelection()
        {
            if (CurrentSegment == null) { return false; }
            return true;
        }

        /// <summary>
        /// Selects all the segments on the current PR, both in the list and on the <see cref="RoadMapLayer"/>.
        /// </summary>
        public void SelectAllSegmentsOnCurrentPR()
        {
            using (new HushHelper("IgnoreSelectionChanged"))
            {
                List<int> tempShapeIndextList = new List<int>();

                foreach (Segment segment in SegmentsOnCurrentPR)
                {
                    segment.Selected = true;
                    tempShapeIndextList.Add(segment.UID);
                }

                RoadMapLayer.SelectShapes(tempShapeIndextList, false);
            }
        }

        /// <summary>
        /// This method is responsible for removing both the current segment and its shape from the tatuk layer and the database.
        /// </summary>
        public void DeleteSegment()
        {
            try
            {
                using (new HushHelper(IGNORE_SELECTION_CHANGE))
                {
                    // Neighbours are matched by the string form of their mileposts and must share
                    // the framework segment. For example, a segment running 1.250 to 2.000 has as
                    // its BMP neighbour the segment whose EMP prints as "1.250".
                    Segment tempBMPNeighbor = SegmentsOnCurrentPR
                        .Where(s => s.EMP.ToString() == _CurrentSegment.BMP.ToString() && s.FrameworkSegmentID == _CurrentSegment.FrameworkSegmentID)
                        .FirstOrDefault();

                    Segment tempEMPNeighbor = SegmentsOnCurrentPR
                        .Where(s => s.BMP.ToString() == _CurrentSegment.EMP.ToString() && s.FrameworkSegmentID == _CurrentSegment.FrameworkSegmentID)
                        .FirstOrDefault();

                    // A segment with no neighbour on either side covers its whole framework
                    // segment, and deleting it would leave a gap, so the delete stops here.
                    if (tempBMPNeighbor == null && tempEMPNeighbor == null)
                    {
                        MessageBox.Show(_ViewManager.HostingForm, "Cannot delete the only segment on a Framework Segment!",
                            "Unable to Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    DataTable tempProjTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        @"SELECT *  
                                                                                                                  FROM [dbo].[PROJ_Segment] 
                                                                                                                  WHERE [PRNo] = @PRNo 
                                                                                                                     AND [BMP] = @BMP 
                                                                                                                     AND [EMP] = @EMP",
                        "@PRNo", CurrentSegment.PRNo,
                        "@BMP", CurrentSegment.BMP,
                        "@EMP", CurrentSegment.EMP);

                    if (tempProjTable != null && tempProjTable.Rows.Count > 0)
                    {
                        List<Project> tempProjList = new List<Project>();

                        foreach (DataRow tempProjRow in tempProjTable.Rows)
                        {
                            Project tempProj = new Project((int)tempProjRow["ProjectID"]);
                            // Only projects that would be left with no segments go into the
                            // warning; those projects are deleted below.
                            if (tempProj.SegmentIDs.Count <= 1)
                            { tempProjList.Add(tempProj); }
                        }

                        string tempMessage = "";

                        if (tempProjList.Any())
                        {
                            tempMessage = "Warning: This segment is the last segment for " +
                                    (tempProjList.Count > 1 ?
                                            "multiple projects." :
                                            "a project.") +
                                    " Deleting this segment will also delete project" + (tempProjList.Count > 1 ? "s" : "");

                            // Builds the list of project numbers. One project gives " A". Two give
                            // " A and B". Three give " A, B, and C".
                            for (int i = 0; i < tempProjList.Count; i++)
                            { tempMessage += ((i < tempProjList.Count - 1 && tempProjList.Count > 1) || tempProjList.Count < 2 ? " " : " and ") + tempProjList[i].ProjectNumber + (i < tempProjList.Count - 1 && tempProjList.Count > 2 ? "," : ""); }
                            tempMessage += ".";
                        }

                        if (MessageBox.Show(_ViewManager.HostingForm, $"Segment belongs to at least one project. Delete this segment and remove from projects?\n\n{tempMessage}",
                                "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        { return; }
                        else
                        {
                            // Project links are removed by PR and milepost range, not by segment
                            // ID, so every link covering exactly this range is removed.
                            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                @"DELETE FROM [dbo].[PROJ_Segment] 
                                                                                             WHERE [PRNo] = @PRNo 
                                                                                                AND [BMP] = @BMP 
                                                                                                AND [EMP] = @EMP;",
                                "@PRNo", CurrentSegment.PRNo,
                                "@BMP", CurrentSegment.BMP,
                                "@EMP", CurrentSegment.EMP);
                            foreach (Project tempProj in tempProjList)
                            {
                                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "[dbo].[PROJ_Delete_Project]",
                                  "@ID", tempProj.ID,
                                  "@Status", (int)tempProj.Status
                                  );
                            }
                        }
                    }
                    else
                    {
                        if (MessageBox.Show(_ViewManager.HostingForm, "Delete this segment?",
                            "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        { return; }
                    }

                    int oldID = _CurrentSegment.ID;

                    int idToAdjust = 0;
                    int idToAdjustUID = 0;
                    bool selectOldID = false;

                    // Prefer the BMP-side neighbour, which then absorbs the deleted range.
                    // selectOldID tells the layer which side is being extended.
                    if (tempBMPNeighbor != null)
                    {
                        idToAdjust = tempBMPNeighbor.ID;
                        idToAdjustUID = tempBMPNeighbor.UID;
                        selectOldID = true;
                    }
                    else
                    {
                        idToAdjust = tempEMPNeighbor.ID;
                        idToAdjustUID = tempEMPNeighbor.UID;
                    }

                    // Set before the reload so the mini-map is rebuilt even though the PR number
                    // is unchanged.
                    MiniMapRebuildAll = true;
                    RoadMapLayer.DeleteSegmentAndShape(selectOldID, _CurrentSegment.UID, idToAdjustUID);
                    UpdateSelectedPRsAndSegments(_CurrentPR.PRNo);

                    // The reload creates new Segment objects, so the neighbour is found again by
                    // ID; First throws if the neighbour is gone.
                    CurrentSegment = SegmentsOnCurrentPR.Where(s => s.ID == idToAdjust).First();
                    int[] tempshape = { _CurrentSegment.UID };
                    RoadMapLayer.SelectShapes(tempshape, false);
                    // Delete any segment file and reassign it the neighbors id
                    List<IFileStoreFile> tempFiles = _RoadModuleManager.FileManager.GetFiles(RoadsoftModuleType.Road, oldID).ToList();
                    foreach (IFileStoreFile file in tempFiles)
                    {
                        _RoadModuleManager.FileManager.CopyFile(file, RoadsoftModuleType.Road, idToAdjust);
                        _RoadModuleManager.FileManager.DeleteFile(file);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        ///  This method is responsible for seeing if you can Adjust a certain way or another, followed by the Adjusting of a selected segment along with the user specified segment if 
        ///  the user selects a new EMP or BMP after the click of the "Adjust Split Points".
        /// </summary>
        public void AdjustSegment()
        {
            try
            {
                using (new HushHelper(IGNORE_SELECTION_CHANGE))
                {
                    MapLayerBindingList<MapLayer> tempLayers = new MapLayerBindingList<MapLayer>();

                    // The layers are cloned, presumably so the adjust operation works on copies
                    // and the live view's layers stay untouched.
                    foreach (MapLayer layer in ViewManager.CurrentView.MapLayers.Where(ml => ml.IsJurisdictionalLayer).ToList())
                    {
                        tempLayers.Add((MapLayer)layer.Clone());
                    }
                    Trace.WriteLine("FWSegID: " + _CurrentSegment.FrameworkSegmentID.ToString() + ", Bmp: " + _CurrentSegment.BMP.ToString() +
                        ", Emp: " + _CurrentSegment.EMP.ToString(), nameof(RoadDataManager));

                    double newPoint;
                    Segment neighborSeg, bmpNeighbor, empNeighbor;
                    // The shared split point is the current BMP when a neighbour ends there.
                    // Otherwise it is the current EMP. The pair is then ordered so that
                    // bmpNeighbor comes before empNeighbor.
                    neighborSeg = SegmentsOnCurrentPR.Where(s => s.EMP.ToString() == _CurrentSegment.BMP.ToString() && s.FrameworkSegmentID == _CurrentSegment.FrameworkSegmentID).FirstOrDefault();
                    if (neighborSeg != null)
                    {
                        bmpNeighbor = neighborSeg;
                        newPoint = (double)_CurrentSegment.BMP;
                        empNeighbor = _CurrentSegment;
                    }
                    else
                    {
                        neighborSeg = SegmentsOnCurrentPR.Where(s => s.BMP.ToString() == _CurrentSegment.EMP.ToString() && s.FrameworkSegmentID == _CurrentSegment.FrameworkSegmentID).FirstOrDefault();
                        if (neighborSeg == null)
                        {
                            Trace.WriteLine("FWSegID: " + _CurrentSegment.FrameworkSegmentID.ToString() + ", Bmp: " + _CurrentSegment.BMP.ToString() +
                                ", Emp: " + _CurrentSegment.EMP.ToString(), nameof(RoadDataManager));
                            foreach (Segment seg in SegmentsOnCurrentPR)
                            {
                                Trace.WriteLine("  FWSegID: " + seg.FrameworkSegmentID.ToString() + ", Bmp: " + seg.BMP.ToString() +
                                ", Emp: " + seg.EMP.ToString(), nameof(RoadDataManager));
                            }
                            MessageBox.Show(_ViewManager.HostingForm, "Problem finding adjustable split points...", "Unable to Adjust");
                            return;
                        }
                        empNeighbor = neighborSeg;
                        newPoint = (double)_CurrentSegment.EMP;
                        bmpNeighbor = _CurrentSegment;
                    }

                    List<LorlaRel.RENNORIX.DRAROVEL_Shape> shapesToAdjust = new List<LorlaRel.RENNORIX.DRAROVEL_Shape>();

                    // BMP neighbor shape
                    LorlaRel.RENNORIX.DRAROVEL_Shape neighborSegmentShape =
                        ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)RoadMapLayer).GetShape(bmpNeighbor.UID).MakeEditable();
                    if (neighborSegmentShape == null)
                    {
                        throw new RoadModuleException("Unable to Adjust Segment 1. Segment Not Found...");
                    }
                    shapesToAdjust.Add(neighborSegmentShape);

                    // EMP neighbor shape
                    neighborSegmentShape =
                        ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)RoadMapLayer).GetShape(empNeighbor.UID).MakeEditable();
                    if (neighborSegmentShape == null)
                    {
                        throw new RoadModuleException("Unable to Adjust Segment 2. Segment Not Found...");
                    }
                    shapesToAdjust.Add(neighborSegmentShape);

                    //Adjust the Segment on a map layer.
                    if (RoadMapLayer.AdjustSegmentAndShape(tempLayers, shapesToAdjust, (double)bmpNeighbor.BMP, (double)empNeighbor.EMP, newPoint, _ViewManager.HostingForm))
                    {
                        MiniMapRebuildAll = true;
                        UpdateSelectedPRsAndSegments();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// This method is responsible for flashing the current segment on the map for the user to visually see.
        /// </summary>
        public void FlashCurrentSegment()
        {
            try
            {
                RoadMapLayer.FlashShape(_CurrentSegment.UID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
        }

        /// <summary>
        /// This method makes sure that we know the current PR, list of segments on that PR, and the list of distinct PR's from the current state of the map view.
        /// </summary>
        public void UpdateSelectedPRsAndSegments(int prNoToInclude = -1)
        {
            //Init some things if we need to 
            if (_PRList == null)
            {
                _PRList = new PRSortableBindingList();
                _SegmentsOnPRs = new Dictionary<int, SortableBindingList<Segment>>();
            }
            else
            {
                // The same list and dictionary instances are cleared rather than replaced, so
                // anything bound to SelectedPRList keeps its binding.
                _PRList.Clear();
                _SegmentsOnPRs.Clear();
            }

            DALRINOR.Roadsoft.Shared.PCL.PR tempCurrentPR = null;
            if (_CurrentPR != null)
            {
                // A copy is taken because the setter below compares references; after the lists
                // are rebuilt the old instance is not in _PRList.
                tempCurrentPR = new DALRINOR.Roadsoft.Shared.PCL.PR(_CurrentPR.PRNo, _CurrentPR.Name);
            }

            int segmentID = 0;
            if (_CurrentSegment != null)
            {
                segmentID = _CurrentSegment.ID;
            }

            bool segmentIsSelected = false;
            bool forcedPRIncl = false;

            DataTable tempDT = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_GetSelectedSegmentInfo",
                "@SessionID", CoreUtils.GlobalUserInfo.SessionID,
                "@PRNoToInclude", prNoToInclude);

            //If Nothing was found, rerun with a prNo
            if (tempDT.Rows.Count == 0)
            {
                if (_CurrentPR != null) { prNoToInclude = _CurrentPR.PRNo; }
                forcedPRIncl = true;
                tempDT = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_GetSelectedSegmentInfo",
                    "@SessionID", CoreUtils.GlobalUserInfo.SessionID,
                    "@PRNoToInclude", prNoToInclude);
            }

            // Track PR for this row
            DALRINOR.Roadsoft.Shared.PCL.PR prForThisRow = null;

            foreach (DataRow row in tempDT.Rows)
            {
                //Build the segment --NOTE: We do NOT build a datasource, since we have the table to do that
                // Set the PKey
                Segment tempSegment = new Segment((int)row["ID"], (int)row["FWSegID"], (int)row["PRNo"], (decimal)row["Bmp"], (decimal)row["Emp"],
                                                    row["FromDesc"].ToSafeString(), row["ToDesc"].ToSafeString(), row["PRName"].ToSafeString(),
                                                    // Part of PKey
                                                    (int)row["UID"], (bool)row["Selected"], (int)row["ControlSection"], (decimal)row["CSBmp"], (decimal)row["CSEmp"],
                                                    row["UserInvID"].ToSafeString());

                tempSegment.LegalSystemAct51 = OM.Lookups.LegalSystemLookup.GetByID((byte.Parse(row["Act51"].ToString())));
                tempSegment.NFC = OM.Lookups.NFCLookup.GetByID((byte.Parse(row["NFC"].ToString())));
                tempSegment.CityTownship = OM.Lookups.CityTownshipOwnershipLookup.GetByID(int.Parse(row["CityTwp"].ToString()));

                //Add this PR if it hasnt been added yet
                if (!_PRList.Contains(tempSegment.PR.PRNo))
                {
                    //Add a new shared PR
                    prForThisRow = new DALRINOR.Roadsoft.Shared.PCL.PR(tempSegment.PR.PRNo, tempSegment.PR.Name);
                    _PRList.Add(prForThisRow);
                }

                //Update segmentIsSelected
                if (tempSegment.ID == segmentID)
                {
                    segmentIsSelected = tempSegment.Selected;
                }

                // prForThisRow is only replaced when a new PR number appears, so rows are grouped
                // under the last new PR seen. That grouping is correct only if the rows arrive
                // ordered by PR; a row whose PR was added earlier goes under the most recent PR
                // instead.
                if (prForThisRow == null) { prForThisRow = _CurrentPR; }
                // Add to segment List for this PR
                if (!_SegmentsOnPRs.ContainsKey(prForThisRow.PRNo))
                {
                    _SegmentsOnPRs.Add(prForThisRow.PRNo, new SortableBindingList<Segment>());
                }

                _SegmentsOnPRs[prForThisRow.PRNo].Add(tempSegment);
            }

            //Set the new CurrentPR
            if (tempCurrentPR == null || !_PRList.Contains(tempCurrentPR.PRNo))
            {
                // Throws when no rows came back at all, since _PRList is then empty. Resetting
                // CurrentSegment here means a segment from a different PR is never carried over.
                CurrentPR = _PRList[0];
                CurrentSegment = null;
            }
            else { CurrentPR = tempCurrentPR; }

            // If the selection change should always be ignored then don't do any work on the current segment
            if (HushHelper.IsKeyHushed("IgnoreSelectionChanged"))
            {
                return;
            }

            //Set CurrentSegment if necessary
            // Current segment becomes the old segment, else the selected segment, else the first in the list
            Segment newCurrentSegment = null;

            // The old segment is kept only if the database still reports it selected, or if the
            // query had to be rerun with the current PR forced in; in that forced case its
            // Selected flag is not consulted.
            if (segmentID > 0 && (segmentIsSelected || forcedPRIncl))
            {
                newCurrentSegment = SegmentsOnCurrentPR.Where(seg => seg.ID == segmentID).FirstOrDefault();
            }

            if (newCurrentSegment == null)
            {
                newCurrentSegment = SegmentsOnCurrentPR.Where(seg => seg.Selected).FirstOrDefault();
            }

            if (newCurrentSegment == null)
            {
                // Throws if the current PR has no segments; the query results are expected to hold
                // at least one row for the chosen PR.
                newCurrentSegment = SegmentsOnCurrentPR[0];
            }

            // Clearing first forces the setter to run even when the same segment comes back, so
            // mini-map data and CurrentSegmentChanged are refreshed after a reload.
            CurrentSegment = null;
            CurrentSegment = newCurrentSegment;

            OnSelectionChanged();
        }

        /// <summary>
        /// This method is responsible for splitting the current segment and its shape into 2 seperate shapes and segments, split at the split point which is the end point
        /// and the begin point of both.
        /// </summary>
        public void SplitSegment()
        {
            try
            {
                using (new HushHelper(IGNORE_SELECTION_CHANGE))
                {
                    MapLayerBindingList<MapLayer> tempLayers = new MapLayerBindingList<MapLayer>();

                    foreach (MapLayer layer in ViewManager.CurrentView.MapLayers.Where(ml => ml.IsJurisdictionalLayer).ToList())
                    {
                        tempLayers.Add((MapLayer)layer.Clone());
                    }

                    // The cast assumes road shapes are arcs. If the shape lookup returns null,
                    // this line throws before the null check below is reached.
                    DRAROVEL_ShapeArc currentSegmentShape =
                        (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)RoadMapLayer).GetShape(_CurrentSegment.UID).MakeEditable();
                    if (currentSegmentShape == null)
                    {
                        throw new RoadModuleException("Unable to Split Segment. Segment Not Found...");
                    }
                    int tempNewID = 0;
                    // We could get lots of noise when splitting, so hush the call to perform the split.
                    using (new HushHelper("IgnoreSelectionChanged"))
                    {
                        tempNewID = RoadMapLayer.SplitSegmentAndShape(tempLayers, currentSegmentShape, _CurrentSegment.PR.PRNo, null,
                            (double)_CurrentSegment.BMP, (double)_CurrentSegment.EMP, _ViewManager.HostingForm);
                    }
                    // A new ID of zero or less means no split took place, so no reload or file
                    // copy happens.
                    if (tempNewID > 0)
                    {
                        MiniMapRebuildAll = true;
                        UpdateSelectedPRsAndSegments();

                        // Copy any files from the selected segment to the new segment since the split copies everything
                        List<IFileStoreFile> tempFiles = _RoadModuleManager.FileManager.GetFiles(RoadsoftModuleType.Road, CurrentSegment.ID).ToList();
                        foreach (IFileStoreFile file in tempFiles)
                        {
                            _RoadModuleManager.FileManager.CopyFile(file, RoadsoftModuleType.Road, tempNewID);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ViewManager?.HostingForm);
            }
            
        }

        /// <summary>
        /// Makes the segment with the given ID the current segment, switching the current PR when needed.
        /// </summary>
        public void UpdateCurrentFeature(int featureID)
        {
            Segment newSegment = new Segment(featureID);
            // Throws if no PR is current. Switching the PR is hushed, so the setter's reload does
            // not pick its own current segment.
            if (newSegment.PR.PRNo != _CurrentPR.PRNo)
            {
                using (new HushHelper("IgnoreSelectionChanged"))
                {
                    CurrentPR = newSegment.PR;
                }
            }
            CurrentSegment = newSegment;
        }

        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            // The UIDs are joined straight into the SQL text, so they must be integers. An empty
            // sequence produces "IN ()".
            var query = @"SELECT ID AS 'ID' FROM RSUser.TTK_RptSeg_FEA fea
                        WHERE fea.UID IN (" + string.Join(",", UIDs) + ")";
            return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
        }

        /// <summary>
        /// Handles raising the event for <see cref="PropertyChanged"/>.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets a value indicating whether this instance has been disposed.
        /// </summary>
        [Browsable(false)]
        public bool IsDisposed
        {
            get { return _Disposed; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is being disposed.
        /// </summary>
        [Browsable(false)]
        public bool IsDisposing
        {
            [DebuggerStepThrough]
            get { return _IsDisposing; }
            [DebuggerStepThrough]
            protected set { _IsDisposing = value; }
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Disposed)
                { return; }

                // The lock object is created on first use, and only one thread succeeds in
                // creating it.
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);
                lock (_DisposeLock)
                {
                    _IsDisposing = true;
                    OnDisposing();

                    try
                    {
                        // Clearing ViewManager unhooks the view, layer and segment events so this
                        // instance can be collected. Errors are logged rather than thrown so that
                        // disposal always finishes.
                        ViewManager = null;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") releasing the ViewManager: " + ex.ToHumanReadableString(), nameof(RoadDataManager));
                    }

                    _Disposed = true;
                    _IsDisposing = false;
                    OnDisposed();
                }
            }
        }

        /// <summary>
        /// Handles raising the event for <see cref="Disposed"/>.
        /// </summary>
        protected virtual void OnDisposed()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles raising the event for <see cref="Disposing"/>.
        /// </summary>
        protected virtual void OnDisposing()
        {
            // Guards against a second call, so Disposing fires at most once.
            if (_OnDisposingRaised)
            { return; }

            Disposing?.Invoke(this, EventArgs.Empty);
            _OnDisposingRaised = true;
        }

        #region Mini Map Stuff

        //Event for the minimap
        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        //This controls rebuilding the minimap
        public bool MiniMapRebuildAll { get; set; }

        //MiniMap Data rows, minus the geoDB related fields
        public DataTable MiniMapFeatures { get; set; }

        // The framework segment UIDs on the current PR, so not every feature in MiniMapFeatures has to be checked
        public List<int> MiniMapFWSegUIDs { get; set; }

        /// <summary>
        /// The Road module offers no mini-map actions; an empty array is returned rather than null.
        /// </summary>
        public MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[0];

        public int MiniMapCurrentUID { get; set; }

        public DataTable MiniMapGetFeaturesforPRNo(int prno)
        {
            
            // On a query failure the error is shown and an empty table is returned, so callers
            // never get null.
            DataTable table = new DataTable();
            try
            {
                string test = @"SELECT fea.UID, s.ID, s.PRNo, s.BMP, s.EMP FROM RSUser.TTK_RptSeg_FEA fea INNER JOIN dbo.ROAD_Segment s ON fea.ID=s.ID
                           WHERE s.PRNO = @PRNo";
                table = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, test, "@PRNo", prno);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
            return table;
        }

        #endregion
    }
}
