/*
 * Lets the user pick, on a small map, which road segments the current URCI sample applies to, and
 * saves that choice back to the sample. When the form is first shown, or the sample manager
 * reports a new current sample, the sample's shape and its stored segments are copied into overlay
 * layers and the view zooms to them. In Select mode a rectangle drag or a click picks road shapes
 * lying fully inside it, replacing the selection unless Ctrl or Shift is held, and their segment
 * IDs gather in _SelectedSegs. Saving clears the sample's applies-to list and writes those IDs
 * back. The save, rubberband and toolbar handlers return at once while no sample is current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// This form is used to select the road segments a URCI sample applies to on a mini-map.
    /// </summary>
    internal partial class URCISegmentSelectionMapForm : RSLDCBaseDockableForm
    {
        #region Fields

        /// <summary>
        /// The ViewManager.
        /// </summary>
        private ViewManager _ViewManager;

        /// <summary>
        /// The USDM.
        /// </summary>
        private URCISampleDataManager _URCISampleDataManager;

        /// <summary>
        /// The road layer used to display the road network.
        /// </summary>
        private RSMapLayer _RoadLayer;

        /// <summary>
        /// The urcilayer.
        /// </summary>
        private RSMapLayer _URCILayer;

        /// <summary>
        /// Holds an editable copy of the current sample's shape taken from _URCILayer;
        /// UpdateCurrentSample reverts it or empties it when the sample changes.
        /// </summary>
        private DRAROVEL_LayerVector _URCISampleLayer;

        /// <summary>
        /// The selection layer.
        /// </summary>
        private DRAROVEL_LayerVector _SegmentSelectionLayer;

        /// <summary>
        /// The sel segs.
        /// </summary>
        private List<int> _SelectedSegs;

        /// <summary>
        /// The selection extent.
        /// </summary>
        private Extent _SelectionExtent = Extent.Empty;

        /// <summary>
        /// The rectangle rubberband.
        /// </summary>
        private MapRectangleRubberband _RectangleRubberband;

        /// <summary>
        /// The invoker.
        /// </summary>
        private Form _Invoker;

        /// <summary>
        /// The ctrl shift pressed.
        /// </summary>
        private bool _CtrlShiftPressed;

        /// <summary>
        /// The clear selection on miss.
        /// </summary>
        private bool _ClearSelectionOnMiss;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="URCISegmentSelectionMapForm"/> class.
        /// </summary>
        /// <param name="viewManager">
        /// The view manager.
        /// </param>
        /// <param name="urciSampleDataManager">the urci sample manager instance.</param>
        public URCISegmentSelectionMapForm(ViewManager viewManager, URCISampleDataManager urciSampleDataManager)
        {
            // Must run first: every control used below, including _NetworkViewerWnd for the
            // rubberband, is created here.
            this.InitializeComponent();

            // The button images are set here in code; the designer only sets text and sizes.
            this.saveSelectionToolStripMenuItem.Image = Resources.disk;
            this._ToolStripAddSegmentsButton.Image = Resources.cursor;
            this._ToolStripPanButton.Image = Resources.pan_big;
            this._ToolStripZoomButton.Image = Resources.zoom_fit_big;
            this._ToolStripZoomExButton.Image = Resources.zoom_in_big;
            this._ToolStripZoomSelectionButton.Image = Resources.zoom_gps_big;
            this._ToolStripSaveSegButton.Image = Resources.disk;
            this._ToolStripAddStationButton.Image = VELVATEC.Roadsoft.Road.Properties.Resources.add32;

            // 
            // Store the parameters
            // 
            this._ViewManager = viewManager;
            // The field is assigned directly, so the handler on the next line is hooked by hand;
            // Dispose later assigns null through the property, whose setter removes that handler
            // again.
            this._URCISampleDataManager = urciSampleDataManager;
            this.URCISampleDataManager.SampleSelectionChanged += this._URCISampleDataManager_SampleSelectionChanged;

            // 
            // Enable the invoker and register the keyboard events we need
            // 
            this._Invoker = this;
            // KeyPreview lets the form see key events before the focused child control, so
            // Ctrl/Shift are tracked wherever focus is.
            this._Invoker.KeyPreview = true;
            // The designer also wires these same handlers; they only set a flag from the current
            // modifiers, so running them more than once per key has no further effect.
            this._Invoker.KeyDown += this._Invoker_KeyDown;
            this._Invoker.KeyUp += this._Invoker_KeyUp;

            // The rubberband draws on the viewer and raises Finished when a drag or click ends;
            // _ToolStripButton_Click enables it only in Select mode.
            this._RectangleRubberband = new MapRectangleRubberband(this._NetworkViewerWnd);
            this._RectangleRubberband.Finished += this._Rubberband_Finished;
            // Runs last, once the viewer, rubberband and managers are in place.
            this.InitializeLayers();
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether clear selection on miss.
        /// </summary>
        public bool ClearSelectionOnMiss
        {
            get
            {
                return this._ClearSelectionOnMiss;
            }

            // Only stores the flag; assigning the value it already holds does nothing.
            set
            {
                if (this._ClearSelectionOnMiss != value)
                {
                    this._ClearSelectionOnMiss = value;
                }
            }
        }

        #endregion Public Properties

        #region Properties

        /// <summary>
        /// Gets or sets the URCI sample data manager.
        /// </summary>
        /// <value>The URCI sample data manager.</value>
        private URCISampleDataManager URCISampleDataManager
        {
            get
            {
                return this._URCISampleDataManager;
            }

            // Removes this form's SampleSelectionChanged handler from the outgoing instance before
            // replacing it; Dispose relies on this by assigning null.
            set
            {
                // ReferenceEquals makes re-assigning the same instance a no-op, so the handler is
                // never removed from an instance still in use.
                if (!ReferenceEquals(this._URCISampleDataManager, value))
                {
                    if (this.URCISampleDataManager != null)
                    {
                        this._URCISampleDataManager.SampleSelectionChanged -= this._URCISampleDataManager_SampleSelectionChanged;
                    }

                    this._URCISampleDataManager = value;

                    if (this.URCISampleDataManager != null)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ViewManager singleton instance.
        /// </summary>
        private ViewManager ViewManager
        {
            get
            {
                return this._ViewManager;
            }

            // Moves the Disposed subscription from the old instance to the new one, so the form
            // drops its reference when the ViewManager is disposed.
            set
            {
                if (!ReferenceEquals(this._ViewManager, value))
                {
                    if (this.ViewManager != null)
                    {
                        // Unhook from old instance events
                        this._ViewManager.Disposed -= this._ViewManager_Disposed;
                    }

                    this._ViewManager = value;

                    if (this.ViewManager != null)
                    {
                        // Hook events of new instance
                        this._ViewManager.Disposed += this._ViewManager_Disposed;
                    }
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The create selected fw seg shapes.
        /// </summary>
        /// <param name="selectedRoadShapes">
        /// The selected road shapes.
        /// </param>
        /// <param name="selectionLayer">
        /// The selection layer.
        /// </param>
        /// <param name="IsStationSegment">
        /// The is station segment.
        /// </param>
        private void CreateSelectedFWSegShapes(DataTable selectedRoadShapes, DRAROVEL_LayerVector selectionLayer, bool IsStationSegment)
        {
        }

        /// <summary>
        /// The set map mode toolbar buttons.
        /// </summary>
        private void SetMapModeToolbarButtons()
        {
            // Each button's Checked state mirrors the viewer mode, so at most one of the four is
            // checked; any other mode leaves all four unchecked.
            this._ToolStripAddSegmentsButton.Checked = this._NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.Select;
            this._ToolStripPanButton.Checked = this._NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.Drag;
            this._ToolStripZoomButton.Checked = this._NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.Zoom;
            this._ToolStripZoomExButton.Checked = this._NetworkViewerWnd.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }

        /// <summary>
        /// Loads the current sample's shape and segments before syncing the buttons; errors from
        /// the loading are shown to the user rather than thrown out of the Shown event.
        /// </summary>
        private void URCISegmentSelectionMapForm_Shown(object sender, EventArgs e)
        {
            try
            {
                this.UpdateCurrentSample();
                this.SetMapModeToolbarButtons();
            }
            catch (Exception exception)
            {
                exception.DisplayException(this);
            }
        }

        /// <summary>
        /// Update the segment display to reflect the currently selected sample
        /// </summary>
        private void UpdateCurrentSample()
        {
            // Clears the highlight on both source layers without discarding the overlay copies,
            // which are handled per branch below.
            this._URCILayer.ClearSelections(false);
            this._RoadLayer.ClearSelections(false);

            if (this._URCISampleDataManager.CurrentSample != null)
            {
                // The sample overlay is reverted rather than cleared before the new shape is
                // added.
                this._URCISampleLayer.RevertAll();
                // Order matters: UpdateSampleSelection resets _SelectionExtent to the sample's
                // extent, and UpdateRoadSelection then merges the segments into it, so the final
                // view covers the sample and all its segments.
                UpdateSampleSelection();            
                this.UpdateRoadSelection();            
            }
            else
            {
                // With no current sample, the selected IDs and both overlay layers are emptied so
                // no stale shapes remain on the map.
                this._SelectedSegs.Clear();
                this._SegmentSelectionLayer.Items.Clear();
                this._URCISampleLayer.Items.Clear();
            }
        }

        /// <summary>
        /// The update current sample, and its segments.
        /// </summary>
        private void UpdateRoadSelection()
        {
            // Rebuilds _SelectedSegs from the segments stored for the current sample, copies their
            // road shapes into _SegmentSelectionLayer and zooms to them; it adds to that layer
            // without clearing it, which the sample-change handler does beforehand.
            DataTable selectedsamples = new DataTable();

            var selectedExtent = Extent.Empty;

            try
            {
                // 
                // Get all segments and their respective IDs
                // 
                selectedsamples = this._URCISampleDataManager.CurrentSample.GetSegments();
            }
            catch (Exception ex)
            {
                // Failures reading segments are wrapped in RoadModuleException; the Shown and
                // sample-change handlers catch and display it.
                throw new RoadModuleException("Exception loading sample segments for the minimap.", ex);
            }

            this._SelectedSegs.Clear();

            DRAROVEL_LayerVector lyr = (DRAROVEL_LayerVector)this._RoadLayer.DRAROVELLayer;

            // 
            // Show road selection
            //  
            foreach (DataRow row in selectedsamples.Rows)
            {
                // UID locates the shape in the road layer, while ID is the value kept in
                // _SelectedSegs and later saved; both unboxing casts need the columns to hold int
                // values.
                int uid = (int)row["UID"]; // underlying uid
                int segid = (int)row["ID"]; // underlying id

                DRAROVEL_Shape shape = lyr.GetShape(uid);

                // A copy is added so the overlay shape can be drawn independently of the road
                // layer's own shape.
                this._SegmentSelectionLayer.AddShape((DRAROVEL_Shape)shape.MakeEditable().CreateCopy());

                // The first shape seeds the extent; later shapes are merged into it with
                // GisMaxExtent.
                if (selectedExtent.Equals(Extent.Empty))
                {
                    selectedExtent = (Extent)shape.Extent;
                }
                else
                {
                    selectedExtent = (Extent)DRAROVEL_Utils.GisMaxExtent(selectedExtent, shape.Extent);
                }

                // Duplicate IDs are skipped, so two rows with ID 7 leave a single 7 in the list
                // and in the saved applies-to set.
                if (!this._SelectedSegs.Contains(segid))
                {
                    this._SelectedSegs.Add(segid);
                }
            }

            // Merges the segment extent with the sample extent set just before; with no rows,
            // selectedExtent stays empty and only the sample's extent is used.
            if (!this._SelectionExtent.Equals(Extent.Empty))
            {
                this._SelectionExtent =
                    (Extent)DRAROVEL_Utils.GisMaxExtent(selectedExtent, this._SelectionExtent);
            }
            else
            {
                this._SelectionExtent = selectedExtent;
            }

            // The extent is padded by 20 through BufferExtent before it becomes the visible
            // extent, so shapes at the edge are not cut off by the viewer border.
            TatukUtils.BufferExtent(ref this._SelectionExtent, 20, null, null);
            this._NetworkViewerWnd.VisibleExtent = this._SelectionExtent;
            this._NetworkViewerWnd.Update();
        }

        /// <summary>
        /// Finds the current sample's shape in the URCI layer by its UID, copies it into the sample
        /// overlay and resets _SelectionExtent to that shape's extent, discarding any earlier
        /// value.
        /// </summary>
        private void UpdateSampleSelection()
        {
            try
            {
                DRAROVEL_Shape uciSampleSHape = ((DRAROVEL_LayerVector)this._URCILayer.DRAROVELLayer).GetShape(this._URCISampleDataManager.CurrentSample.UID);
                this._URCISampleLayer.AddShape((DRAROVEL_Shape)uciSampleSHape.MakeEditable().CreateCopy());
                this._SelectionExtent = (Extent)uciSampleSHape.Extent;
            }
            catch (Exception ex)
            {
                throw new RoadModuleException("Exception trying to update the mini-map Sample selection for the URCI Sample.", ex);

            }

        }

        /// <summary>
        /// The _ invoker_ key down.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _Invoker_KeyDown(object sender, KeyEventArgs e)
        {
            // The flag is true while either Ctrl or Shift is down; _Rubberband_Finished reads it
            // to decide between adding to and replacing the selection.
            this._CtrlShiftPressed = e.Control || e.Shift;

            if (this._CtrlShiftPressed)
            {
            }
        }

        /// <summary>
        /// The _ invoker_ key up.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _Invoker_KeyUp(object sender, KeyEventArgs e)
        {
            // Recomputed from the modifiers still held after the key is released, so letting go of
            // the last of Ctrl and Shift clears the flag.
            this._CtrlShiftPressed = e.Control || e.Shift;
        }

        /// <summary>
        /// delete an existing segments on current sample.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void saveSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Reached from both the context menu item and the toolbar save button.
            if (this.URCISampleDataManager.CurrentSample == null)
            {
                return;
            }

            // Replaces rather than merges: the old applies-to list is deleted first, so an empty
            // _SelectedSegs leaves the sample with no applies-to segments.
            this.URCISampleDataManager.CurrentSample.DeleteAllFWSegsFromAppliesTo();

            foreach (var selectedSegment in this._SelectedSegs)
            {
                this.URCISampleDataManager.CurrentSample.InsertSegmentToAppliesTo(selectedSegment);
            }
        }

        /// <summary>
        /// The _ rubberband_ finished.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _Rubberband_Finished(object sender, EventArgs e)
        {
            // Turns a finished rectangle drag or click into a segment selection; without Ctrl or
            // Shift the previous selection, overlay and extent are discarded first.
            try
            {
                if (this.URCISampleDataManager.CurrentSample == null)
                {
                    return;
                }

                if (!this._CtrlShiftPressed)
                {
                    this._SegmentSelectionLayer.Items.Clear();
                    this._SelectedSegs.Clear();
                    this._SelectionExtent = Extent.Empty;
                }


                if (sender == this._RectangleRubberband)
                {
                    // The rubberband rectangle is in screen pixels and is converted to map units
                    // before any shape test.
                    Extent selectionBounds = Extent.Create(this._NetworkViewerWnd.ScreenToMapRect(this._RectangleRubberband.MapRectangle));

                    // 
                    // If it's just a point, make a small rectangle to find sample.
                    //  
                    if (selectionBounds.XMin == selectionBounds.XMax && selectionBounds.YMin == selectionBounds.YMax)
                    {
                        double offset = TatukUtils.PixelsToMapUnits(this._NetworkViewerWnd, 3);

                        selectionBounds.XMin -= offset;
                        selectionBounds.XMax += offset;
                        selectionBounds.YMin -= offset;
                        selectionBounds.YMax += offset;
                    }



                    DRAROVEL_LayerVector bLayer = (DRAROVEL_LayerVector)this._RoadLayer.DRAROVELLayer;
                    Extent selectionBoundsInLayerCS = selectionBounds;
                    // Converts the bounds into the road layer's coordinate system only when that
                    // system is known and differs from the viewer's; otherwise the viewer bounds
                    // are used as they are.
                    if (bLayer.CS.EPSG != DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG &&
                        bLayer.CS.EPSG != bLayer.Viewer.CS.EPSG)
                    {
                        var layerCS = bLayer.CS;
                        selectionBoundsInLayerCS = (Extent)layerCS.ExtentFromCS(bLayer.Viewer.CS, selectionBounds);
                    }

                    Extent selectedExtent = Extent.Empty;

                    // Loop narrows the candidates by extent, but each shape is still tested below,
                    // and the enumerator is disposed in the finally block even if a shape fails.
                    DRAROVEL_LayerVectorEnumerator enumerator = bLayer.Loop(selectionBoundsInLayerCS).GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            DRAROVEL_Shape shape = (DRAROVEL_Shape)enumerator.Current;

                            // Only shapes lying fully inside the box are taken, so a road that
                            // merely crosses the rectangle is not selected.
                            if (!shape.IsInsideExtent(selectionBoundsInLayerCS, DRAROVEL_InsideType.Full))
                            {
                                continue;
                            }

                            this._SegmentSelectionLayer.AddShape((DRAROVEL_Shape)shape.MakeEditable().CreateCopy());

                            if (selectedExtent.Equals(Extent.Empty))
                            {
                                selectedExtent = (Extent)shape.Extent;
                            }
                            else
                            {
                                selectedExtent = (Extent)DRAROVEL_Utils.GisMaxExtent(selectedExtent, shape.Extent);
                            }

                            // The ID field is the segment identifier saved to the sample;
                            // duplicates are skipped so adding with Ctrl or Shift over an
                            // already-selected road does not repeat it.
                            int vals = (int)shape.GetField("ID");

                            if (!this._SelectedSegs.Contains(vals))
                            {
                                this._SelectedSegs.Add(vals);
                            }
                        }
                    }
                    finally
                    {
                        enumerator?.Dispose();
                    }

                    // The view is only moved when something was hit; a miss without Ctrl or Shift
                    // still leaves the selection cleared.
                    if (!selectedExtent.Equals(Extent.Empty))
                    {
                        if (!this._SelectionExtent.Equals(Extent.Empty))
                        {
                            this._SelectionExtent =
                                (Extent)DRAROVEL_Utils.GisMaxExtent(selectedExtent, this._SelectionExtent);
                        }
                        else
                        {
                            this._SelectionExtent = selectedExtent;
                        }

                        TatukUtils.BufferExtent(ref this._SelectionExtent, 20, null, null);
                        this._NetworkViewerWnd.VisibleExtent = this._SelectionExtent;
                        this._NetworkViewerWnd.Update();
                    }
                }
                else
                {
                    // Only _RectangleRubberband is subscribed to this handler, so any other sender
                    // is reported through the catch below.
                    throw new NotImplementedException("An unknown rubberband has finished it's work.");
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(this);
            }
        }

        /// <summary>
        /// The _ sample data manager_ sample selection changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _URCISampleDataManager_SampleSelectionChanged(object sender, EventArgs e)
        {
            // Resets the overlay, IDs and extent before reloading, so UpdateRoadSelection starts
            // from an empty overlay and the new sample's extent replaces the old one.
            try
            {
                this._SegmentSelectionLayer.Items.Clear();

                if (this._SelectedSegs != null)
                {
                    this._SelectedSegs.Clear();
                }

                this._SelectionExtent = Extent.Empty;

                this.UpdateCurrentSample();
            }
            catch (Exception exception)
            {
                exception.DisplayException(this);
            }
        }

        /// <summary>
        /// The _ tool strip button_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _ToolStripButton_Click(object sender, EventArgs e)
        {
            // Every button returns at once while no sample is current, so the map mode cannot
            // change until a sample is chosen.
            try
            {
                if (this.URCISampleDataManager.CurrentSample == null)
                {
                    return;
                }

                // Disabled first so that only the Select branch turns rectangle picking back on;
                // pan and zoom drags then never change the selection.
                this._RectangleRubberband.Enabled = false;

                if (sender == this._ToolStripAddSegmentsButton)
                {
                    this._NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Select;
                    this._RectangleRubberband.Enabled = true;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ToolStripPanButton)
                {
                    this._NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Drag;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ToolStripZoomButton)
                {
                    this._NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.Zoom;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ToolStripZoomExButton)
                {
                    this._NetworkViewerWnd.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    this.SetMapModeToolbarButtons();
                }
                else if (sender == this._ToolStripZoomSelectionButton)
                {
                    // Zooms back to the last selection extent without changing the map mode or the
                    // checked buttons; nothing happens while the extent is empty.
                    if (this._SelectionExtent != Extent.Empty)
                    {
                        this._NetworkViewerWnd.VisibleExtent = this._SelectionExtent;
                    }
                }
                else if (sender == this._ToolStripAddStationButton)
                {
                    throw new NotImplementedException("Add Sample not implemented");
                }
            }
            catch (Exception exception)
            {
                exception.DisplayException(this);
            }
        }

        /// <summary>
        /// The _ view manager_ disposed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            // Assigning null goes through the setter, which unhooks this handler from the disposed
            // instance and drops the reference.
            try
            {
                this.ViewManager = null;
            }
            catch (Exception exception)
            {
                exception.DisplayException(this);
            }
        }

        #endregion Methods

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Both managers are released through their setters so their event handlers are
            // removed; each is wrapped so a failure is only traced and base.Dispose still runs.
            if (disposing)
            {
                // Release managed resources
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                try
                {
                    this.ViewManager = null;
                }
                catch (Exception e)
                {
                    // Swallow and trace
                    Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") setting ViewManager = null: " + e.ToHumanReadableString(), this.GetType().Name);
                }

                try
                {
                    this.URCISampleDataManager = null;
                }
                catch (Exception e)
                {
                    // Swallow and trace
                    Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Unhooking StationDataManager.StationSelectionChanged event: " + e.ToHumanReadableString(), this.GetType().Name);
                }
            }
            base.Dispose(disposing);
        }
    }
}
