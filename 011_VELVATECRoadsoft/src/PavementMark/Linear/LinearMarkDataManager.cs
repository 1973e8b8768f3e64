/*
 * Connects the linear pavement marking layer of the current map view to the segment data held by
 * the base manager. Through it the user can select or deselect every segment on the current PR,
 * split a segment, move the shared boundary of a split pair, or delete a segment. Split, adjust
 * and delete each follow the same pattern: edit the shape and segment through the map layer inside
 * a HushHelper scope, drop stale entries from SegmentsByUID and SegmentListDictionary, reload the
 * affected segments by ID, reset CurrentPR and CurrentSegment, then call RefreshCurrentSegment.
 * Split and adjust also write the milepoint and unit returned by the map layer back to
 * LinearMarkSettings as the starting reference for the next edit. Any exception in these three is
 * shown on the hosting form rather than passed to the caller, and TRACE is defined so the
 * Trace.WriteLine call in the adjust routine is compiled in.
 */
#define TRACE
namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;

    using DALRINOR.Common.PCL;
    using DALRINOR.Common.Utils;
    using DALRINOR.Common.WinForms.BindingLists;
    using DALRINOR.Common.WinForms.Forms;
    using DALRINOR.Roadsoft.Shared.PCL;

    using VELVATEC.Roadsoft.Core;
    using VELVATEC.PavementMark.Shared.Linear;
    using VELVATEC.Roadsoft.PavementMark.Shared;
    using VELVATEC.Roadsoft.PavementMark.OM.Linear;
    using VELVATEC.Roadsoft.LinearPavementMark.OM;
    using VELVATEC.Roadsoft.Shared;
    using VELVATEC.Roadsoft.Shared.OM;
    using VELVATEC.Tatuk;
    using VELVATEC.Common.DB;

    using LorlaRel.RENNORIX;

    /// <summary>
    /// This class is the glue between the LinearMarkDataManagerBase and the RSLinear module.
    /// </summary>
    public class LinearMarkDataManager : LinearMarkDataManagerBase, IModuleDataManager
    {
        #region Event Declarations
        public event EventHandler CurrentFeatureIDChanged;
        #endregion

        #region Private Fields
        private readonly ViewManager _ViewManager;
        private VELVATEC.Roadsoft.Core.LinearMarkMapLayer _LinearMarkMapLayer;
        private LinearMarkDataManagerBase _LinearMarkDataManagerBase;
        #endregion

        #region Public Properties
        /// <summary>
        /// Always true, in line with the SelectModeEnum.Multiple mode the constructor passes to the
        /// base class.
        /// </summary>
        public bool AllowManySelections { get { return true; } }

        public LinearMarkMapLayer LinearMarkMapLayer { get { return this._LinearMarkMapLayer; } }

        public ViewManager ViewManager { get { return this._ViewManager; } }

        public int CurrentFeatureID
        {
            get { throw new NotImplementedException(); }
        }

        public RoadsoftModuleType ModuleType
        {
            get { return RoadsoftModuleType.LinearPavementMarking; }
        }

        #endregion

        #region Public Constructor
        /// <summary>
        /// Requires a current view whose MapLayers hold both the linear pavement marking and
        /// framework segment layers. The casts to MapLayerBindingList and LinearMarkMapLayer throw
        /// InvalidCastException if the layer list or the layer is of another type.
        /// </summary>
        public LinearMarkDataManager(ViewManager viewManager)
            : base((MapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.LinearPavementMarking], SelectModeEnum.Multiple, SoftwareProductEnum.RoadsoftProfessional, false, "")
        {
            this._ViewManager = viewManager;
            FrameworkSegmentMapLayer = ((Tatuk.MapLayerBindingList<RSMapLayer>)viewManager.CurrentView.MapLayers)[SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)];
            // The same layer handed to the base constructor is fetched again by its Tatuk layer
            // name and kept with its concrete type, because the selection and edit calls below
            // need LinearMarkMapLayer members.
            this._LinearMarkMapLayer = (LinearMarkMapLayer)((Tatuk.MapLayerBindingList<RSMapLayer>)viewManager.CurrentView.MapLayers)[SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.LinearPavementMarking)];
        }

        #endregion

        #region Public Methods
        public void DeselectAllSegmentsOnCurrentPR()
        {
            // The HushHelper scope covers both the loop and the map update, and it ends when the
            // using block exits, even if an exception is thrown.
            using (new HushHelper("IgnoreSelectionChanged"))
            {
                List<int> uidsToDeselect = new List<int>();

                foreach (Segment segment in base.GetSegmentList(this.CurrentPR.PRNo))
                {
                    // Only segments that are currently checked are collected, so the toggle is
                    // applied just to shapes that were selected and leaves unchecked ones alone.
                    if (segment.Checked) { segment.Checked = false; uidsToDeselect.Add(segment.UID); }
                }

                LinearMarkMapLayer.ToggleShapeSelect(uidsToDeselect);
                LinearMarkMapLayer.Update();
            }
        }

        public void SelectAllSegmentsOnCurrentPR()
        {
            using (new HushHelper("IgnoreSelectionChanged"))
            {
                List<int> uidsToSelect = new List<int>();

                foreach (Segment segment in base.GetSegmentList(this.CurrentPR.PRNo))
                {
                    // Every segment is checked and listed whatever its prior state, because
                    // SelectShapes sets the selection instead of flipping it. Unlike the deselect
                    // path, no explicit Update call follows.
                    segment.Checked = true;
                    uidsToSelect.Add(segment.UID);
                }

                LinearMarkMapLayer.SelectShapes(uidsToSelect, false);
            }
        }

        public void FixUndefinedLengthUnitTypes(SortableBindingList<Segment> segmentsWithUndefinedLengthUnits)
        {
            throw new NotImplementedException();
        }

        public DataTable GetFWSegsOnPR(int prno)
        {
            // Parameterised on @PRNo and ordered by BMP, so rows come back in milepoint order
            // along the PR. A PR with no framework segments yields an empty table.
            string query = @"SELECT fea.UID, fea.ID as FWSegID
                        FROM RSuser.TTK_FWSeg_FEA fea
                        WHERE fea.PRNo=@PRNo
                        ORDER BY fea.BMP";

            return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@PRNo", prno);
        }

        protected int GetNextSegmentIDIfUserSplit()
        {
            // The next segment is the one on the same FWSegID whose BMP equals the current EMP.
            // The two values are compared by their string forms, so they must print identically.
            // For example, with a current segment of 0.000–1.500 on FWSeg 12, the segment
            // 1.500–3.000 on FWSeg 12 matches. Assumes CurrentSegment is not null.
            Segment nextSegment = this.CurrentSegmentList
                .Where(s => s.BMP.ToString() == CurrentSegment.EMP.ToString() && s.FWSegID == this.CurrentSegment.FWSegID)
                .FirstOrDefault();

            // 0 means no neighbour was found, and callers test for values greater than zero.
            return (nextSegment == null) ? 0 : nextSegment.ID;
        }

        protected int GetPreviousSegmentIDIfUserSplit()
        {
            // Mirror of the next-segment search: it matches a segment on the same FWSegID whose
            // EMP prints the same as the current BMP.
            Segment prevSegment = this.CurrentSegmentList
                .Where(s => s.EMP.ToString() == CurrentSegment.BMP.ToString() && s.FWSegID == this.CurrentSegment.FWSegID)
                .FirstOrDefault();

            return (prevSegment == null) ? 0 : prevSegment.ID;
        }

        public void AdjustSegmentWithoutGPS()
        {
            try
            {
                // Both guards return silently, with no message, when nothing is selected or the
                // current segment is not part of a split.
                if (CurrentSegment == null) { return; }
                if (!CurrentSegmentIsSplit()) { return; }

                // The map-layer routine receives clones of the view's jurisdictional layers rather
                // than the layers themselves.
                MapLayerBindingList<MapLayer> jurisdictionalLayers = new MapLayerBindingList<MapLayer>();
                foreach (RSMapLayer ml in _ViewManager.CurrentView.MapLayers.Where(ml => ml.IsJurisdictionalLayer).ToList())
                {
                    jurisdictionalLayers.Add((MapLayer)ml.Clone());
                }

                double bmp = (double)CurrentSegment.BMP;
                Segment oldSegment1 = null;
                Segment oldSegment2 = null;

                Trace.WriteLine("FWSegID: " + CurrentSegment.FWSegID + ", Bmp: " + CurrentSegment.BMP + ", Emp: " + CurrentSegment.EMP);

                // The preceding neighbour is preferred. If one exists, the pair is (previous,
                // current) and the boundary is the current BMP. Otherwise the pair is (current,
                // next) and the boundary is the current EMP. With segments 0–1.5 and 1.5–3.0 and
                // the second one current, the pair is (first, second), the boundary is 1.5, and
                // the limits passed on are 0 and 3.0.
                int segmentID1 = GetPreviousSegmentIDIfUserSplit();
                int segmentID2 = 0;
                if (segmentID1 > 0)
                {
                    bmp = (double)CurrentSegment.BMP;
                    // First throws if no segment in the PR's list has this ID. The outer catch
                    // then displays the exception.
                    oldSegment1 = GetSegmentList(CurrentPR.PRNo).First(seg => seg.ID == segmentID1);
                    segmentID2 = CurrentSegment.ID;
                    oldSegment2 = CurrentSegment;
                }
                else
                {
                    segmentID2 = GetNextSegmentIDIfUserSplit();
                    if (segmentID2 > 0)
                    {
                        bmp = (double)CurrentSegment.EMP;
                        segmentID1 = CurrentSegment.ID;
                        oldSegment1 = CurrentSegment;
                        oldSegment2 = GetSegmentList(CurrentPR.PRNo).First(seg => seg.ID == segmentID2);
                    }
                }

                // Reached when neither neighbour search matched, even though CurrentSegmentIsSplit
                // reported a split.
                if (segmentID1 == 0 || segmentID2 == 0)
                {
                    MessageBox.Show("Problem finding adjustable split points...", "Unable to Adjust");
                    return;
                }

                List<DRAROVEL_Shape> editableOriginalShapes = new List<DRAROVEL_Shape>();
                // Shapes are added in pair order, segment 1 then segment 2, to match the outer
                // limits passed below: oldSegment1.BMP and oldSegment2.EMP.
                DRAROVEL_Shape editableShape = ((DRAROVEL_LayerVector)LinearMarkMapLayer).GetShape(oldSegment1.UID).MakeEditable();
                if (editableShape == null) { throw new LinearMarkOMException("Unable to Adjust Segment 1. Segment Not Found..."); }
                editableOriginalShapes.Add(editableShape);
                editableShape = ((DRAROVEL_LayerVector)LinearMarkMapLayer).GetShape(oldSegment2.UID).MakeEditable();
                if (editableShape == null) { throw new LinearMarkOMException("Unable to Adjust Segment 2. Segment Not Found..."); }
                editableOriginalShapes.Add(editableShape);

                bool success = false;
                // The stored reference milepoint and unit go in as the starting measure. The
                // routine returns the new ones through targetMP and targetIsFeet.
                double measureSource = LinearMarkSettings.ReferenceMilepoint;
                double targetMP = -1;
                bool measureIsFeet = LinearMarkSettings.ReferenceIsFeet;
                bool targetIsFeet = false;

                // The framework segment layer is loaded for this call only and disposed at the end
                // of the block. Its clone, despite the variable name, is what is handed to the
                // map-layer routine.
                using (VELVATEC.Roadsoft.Core.BuiltinMapLayer frameworkSegmentLayer = VELVATEC.Roadsoft.Core.BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment))
                {
                    MapLayer clonePavementMarkingLayer = (MapLayer)frameworkSegmentLayer.Clone();
                    Dictionary<DRAROVEL_Shape, int> PMShapeToSegmentLookupDictionary = GetFWSegmentShapes(clonePavementMarkingLayer);
                    // Saved before the edit so that the matching reloaded segment can be made
                    // current again afterwards.
                    int originalCurrentSegmentID = this.CurrentSegment.ID;
                    using (new HushHelper(SegmentChangeInitiatorEnum.MapEdit))
                    {
                        success = LinearMarkMapLayer.AdjustSegmentAndShapeWithoutGPS(
                            jurisdictionalLayers,
                            editableOriginalShapes,
                            CurrentSegment.PR.PRNo,
                            measureSource,
                            clonePavementMarkingLayer,
                            PMShapeToSegmentLookupDictionary,
                            (double)oldSegment1.BMP,
                            (double)oldSegment2.EMP,
                            bmp,
                            _ViewManager.HostingForm,
                            measureIsFeet,
                            out targetIsFeet,
                            out targetMP);
                    }

                    if (success)
                    {
                        // Settings change only on success, and the milepoint is rounded to three
                        // decimals, so 12.34567 is stored as 12.346.
                        LinearMarkSettings.ReferenceMilepoint = Math.Round(targetMP, 3);
                        LinearMarkSettings.ReferenceIsFeet = targetIsFeet;
                        LinearMarkSettings.Save();

                        try
                        {
                            // Both stale entries are removed first. This matters because
                            // AddOrUpdate's update delegate returns the value already stored, so
                            // it never replaces an existing entry for the same UID.
                            base.SegmentsByUID.TryRemove(oldSegment1.UID, out Segment removedSeg1);
                            base.SegmentsByUID.TryRemove(oldSegment2.UID, out Segment removedSeg2);
                            Segment newSegment1 = Segment.RetrieveByID(segmentID1);
                            Segment newSegment2 = Segment.RetrieveByID(segmentID2);
                            base.SegmentsByUID.AddOrUpdate(newSegment1.UID, newSegment1, (i, segment) => segment);
                            base.SegmentsByUID.AddOrUpdate(newSegment2.UID, newSegment2, (i, segment) => segment);

                            // Removes this PR's cached segment list so that the cache no longer
                            // holds the pre-edit segments.
                            base.SegmentListDictionary.TryRemove(CurrentSegment.PR, out SortableBindingList<Segment> removedSegList);

                            // CurrentSegment is still the pre-edit object at this point. Only its
                            // PR is read before CurrentSegment is replaced.
                            this.CurrentPR = CurrentSegment.PR;

                            if (originalCurrentSegmentID == newSegment1.ID)
                            {
                                CurrentSegment = newSegment1;
                            }
                            else
                            {
                                CurrentSegment = newSegment2;
                            }
                        }
                        catch (Exception)
                        {
                            // The reload failure is rethrown without its inner exception. The
                            // outer catch then displays it.
                            throw new LinearMarkOMException(
                                "Segment was adjusted and saved correctly, but failed to reload data. Please close and restart the module.");
                        }
                    }
                }

                // Runs after both successful and failed adjustments, but not after the early
                // returns above.
                base.RefreshCurrentSegment();
            }
            catch (Exception ex)
            {
                // If ViewManager is null, null is passed as the owner form.
                ex.DisplayException(this.ViewManager?.HostingForm);
            }
        }

        public void DeleteSegment()
        {
            try
            {
                // Uses the same neighbour tests as the two split helpers, written inline.
                Segment previousSegment = this.CurrentSegmentList
                    .Where(s => s.EMP.ToString() == CurrentSegment.BMP.ToString() && s.FWSegID == this.CurrentSegment.FWSegID)
                    .FirstOrDefault();

                Segment nextSegment = this.CurrentSegmentList
                    .Where(s => s.BMP.ToString() == CurrentSegment.EMP.ToString() && s.FWSegID == this.CurrentSegment.FWSegID)
                    .FirstOrDefault();

                // A segment with no neighbour on its FWSegID is the only segment there, so
                // deletion is refused.
                if (previousSegment == null && nextSegment == null)
                {
                    MessageBox.Show(_ViewManager.HostingForm, "Cannot delete the only segment on a Framework Segment!",
                        "Unable to Delete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (MessageBox.Show(_ViewManager.HostingForm, "Delete this segment?", "Delete?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                int newSegmentID = 0;
                int newSegmentUID = 0;
                bool deletedHigher = false;

                // The preceding neighbour is preferred as the survivor. deletedHigher records that
                // the deleted segment lies above it: with 0–1.5 and 1.5–3.0 and the second one
                // current, 0–1.5 survives and the flag is true.
                if (previousSegment != null)
                {
                    newSegmentID = previousSegment.ID;
                    newSegmentUID = previousSegment.UID;
                    deletedHigher = true;
                }
                else
                {
                    newSegmentID = nextSegment.ID;
                    newSegmentUID = nextSegment.UID;
                }

                // The deleted segment's UID is kept for the cache removal below.
                int oldSegmentUID = CurrentSegment.UID;

                // The HushHelper is keyed on the layer's selected UIDs for the duration of the
                // delete.
                using (new HushHelper(LinearMarkMapLayer.SelectedUIDs))
                {
                    LinearMarkMapLayer.DeleteSegmentAndShape(deletedHigher, CurrentSegment.UID, newSegmentUID);
                }

                // Both the deleted segment and the survivor are dropped. The survivor is then read
                // again by ID, so the cache holds its state after the delete.
                base.SegmentsByUID.TryRemove(oldSegmentUID, out Segment removedSegment);
                base.SegmentsByUID.TryRemove(newSegmentUID, out Segment removedSegment2);
                Segment newSegment = Segment.RetrieveByID(newSegmentID);
                base.SegmentsByUID.AddOrUpdate(newSegment.UID, newSegment, (i, segment) => segment);

                // CurrentSegment is still the deleted object here. Its PR is the key of the cached
                // list being removed.
                base.SegmentListDictionary.TryRemove(CurrentSegment.PR, out SortableBindingList<Segment> removedSegList);

                using (new HushHelper(LinearMarkMapLayer.SelectedUIDs))
                {
                    // Selects the survivor's shape under the same kind of hush used for the
                    // delete.
                    LinearMarkMapLayer.SelectShapes(new[] { newSegment.UID }, false);
                }

                // CurrentPR is set before CurrentSegment is replaced with the survivor.
                this.CurrentPR = CurrentSegment.PR;
                CurrentSegment = newSegment;

                base.RefreshCurrentSegment();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.ViewManager?.HostingForm);
            }
        }

        public void SplitSegmentWithoutGPS()
        {

            try
            {
                // As in the adjust routine, cloned jurisdictional layers are passed instead of the
                // view's own.
                MapLayerBindingList<MapLayer> jurisdictionalLayers = new MapLayerBindingList<MapLayer>();
                foreach (RSMapLayer ml in _ViewManager.CurrentView.MapLayers.Where(ml => ml.IsJurisdictionalLayer).ToList())
                {
                    jurisdictionalLayers.Add((MapLayer)ml.Clone());
                }

                // The cast requires the current segment's shape to be a DRAROVEL_ShapeArc. A null
                // editable shape is reported as a LinearMarkOMException.
                DRAROVEL_ShapeArc shape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)LinearMarkMapLayer).GetShape(CurrentSegment.UID).MakeEditable();
                if (shape == null) { throw new LinearMarkOMException("Unable to Split Segment. Segment Not Found..."); }

                // The value returned by the split is tested for being greater than zero and is
                // then used as an ID by RetrieveByID below.
                int uid = 0;
                using (VELVATEC.Roadsoft.Core.BuiltinMapLayer frameworkSegmentLayer = VELVATEC.Roadsoft.Core.BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment))
                {
                    MapLayer clonePavementMarkingLayer = (MapLayer)frameworkSegmentLayer.Clone();
                    Dictionary<DRAROVEL_Shape, int> PMShapeToSegmentLookupDictionary = GetFWSegmentShapes(clonePavementMarkingLayer);
                    double measureSource = LinearMarkSettings.ReferenceMilepoint;
                    double targetMP = -1;
                    bool measureIsFeet = LinearMarkSettings.ReferenceIsFeet;
                    bool targetIsFeet = false;
                    // Both identifiers of the original segment are captured before the split,
                    // because CurrentSegment is replaced afterwards.
                    int originalSegmentUID = this.CurrentSegment.UID;
                    int originalSegmentID = this.CurrentSegment.ID;
                    using (new HushHelper(SegmentChangeInitiatorEnum.MapEdit))
                    {
                        uid = LinearMarkMapLayer.SplitSegmentAndShapeWithoutGPS(
                            jurisdictionalLayers,
                            shape,
                            CurrentSegment.PR.PRNo,
                            measureSource,
                            clonePavementMarkingLayer,
                            PMShapeToSegmentLookupDictionary,
                            (double)CurrentSegment.BMP,
                            (double)CurrentSegment.EMP,
                            _ViewManager.HostingForm,
                            measureIsFeet,
                            out targetIsFeet,
                            out targetMP);
                    }

                    // A result of zero or less skips the settings update and the reload, but
                    // RefreshCurrentSegment still runs.
                    if (uid > 0)
                    {
                        LinearMarkSettings.ReferenceMilepoint = Math.Round(targetMP, 3);
                        LinearMarkSettings.ReferenceIsFeet = targetIsFeet;
                        LinearMarkSettings.Save();

                        try
                        {
                            // Only the original UID is removed; the new segment is added alongside
                            // it. The original is then reloaded by its unchanged ID to pick up its
                            // shortened extent.
                            base.SegmentsByUID.TryRemove(originalSegmentUID, out Segment removedSeg);
                            Segment newSegment1 = Segment.RetrieveByID(originalSegmentID);
                            Segment newSegment2 = Segment.RetrieveByID(uid);
                            base.SegmentsByUID.AddOrUpdate(newSegment2.UID, newSegment2, (i, segment) => segment);
                            base.SegmentsByUID.AddOrUpdate(newSegment1.UID, newSegment1, (i, segment) => segment);

                            // The cached list is removed using the new segment's PR as the key.
                            base.SegmentListDictionary.TryRemove(newSegment2.PR, out SortableBindingList<Segment> removedSegList);

                            this.CurrentPR = newSegment2.PR;
                            // The newly created segment, not the original, becomes the current
                            // segment after a split.
                            CurrentSegment = newSegment2;
                        }
                        catch (Exception ex)
                        {
                            // Unlike the adjust routine, this one keeps the reload failure as the
                            // inner exception.
                            throw new LinearMarkOMException(
                                "Segment was split and saved correctly, but failed to reload data. Please close and restart the module.", ex);
                        }
                    }
                }

                base.RefreshCurrentSegment();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.ViewManager?.HostingForm);
            }
        }

        public bool HasSelection()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IModuleDataManager Members

        DataTable IModuleDataManager.FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
