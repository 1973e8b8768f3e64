/*
 * Adds a map feature for reshaping a line asset and changing its linear reference inside a map
 * viewer. InitializeEditLineFeature creates one state object per module and viewer, and hooks
 * right-button handlers so that a right double-click toggles edit mode. It removes those handlers
 * again when either the state or the viewer is disposed. During an edit the state listens to
 * viewer mouse events: left-dragging moves line vertices drawn on a scratch layer, hovering and
 * then right-clicking a framework segment applies a new linear reference, and dragging the green
 * segment-end markers sets BMP or EMP. All changes go to a clone of the asset's reference, shown
 * in a comparison form; confirming that form passes the rebuilt shape and the reference to the
 * caller's callback, and each exit path ends in EndEdit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;
using System.Windows.Forms;
using System.Drawing;
using LorlaRel.RENNORIX.WinForms;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using System.Diagnostics;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Keeps a static registry of edit states, keyed first by viewer and then by module, so that
    /// one viewer can host the feature for several modules.
    /// </summary>
    public static class EditShapeLineLocationExtension
    {
        /// <summary>
        /// Builds the state, then attaches two viewer handlers and one dispose handler that capture
        /// module, viewer and state in closures. The returned state is the toggleable feature. It
        /// stays registered until its own Disposed or the viewer's Disposed runs the cleanup
        /// lambda. A second call for a module that is already present in the viewer's inner
        /// dictionary throws instead of adding a second set of handlers.
        /// </summary>
        public static IToggleableFeature InitializeEditLineFeature(this EntityMirrorRoadsoftModuleManager module, DRAROVEL_ViewerWnd viewer, ToolStrip toolStrip, SelectedShapeNotifier selectionNotifier, BuiltinMapLayer iLayer, BuiltinMapLayer fwSegLayer, Action<RoadsoftLayerType, IMirrorableShapeEntity , DRAROVEL_Shape, LinearReference> updateShapeAndReference)
        {
            // The 48x48 edit icon comes from the module's own image provider and becomes the
            // feature's Image.
            ImageTagStack editTags = new ImageTagStack(new[] { ImageTag.Tags.Actions.Edit, ImageTag.Tags.Size48x48 });
            Image editImage = module.DBSet.ShapeLayer.ImageProvider.GetImage(editTags);
            Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLineLocationState> modulesOnViewer;
            EditShapeLineLocationState state;

            // The outer lookup finds the module map for this viewer. When a map exists, the module
            // must not already be in it, so the duplicate check only runs in the else branch.
            if (!_EditShapeStates.TryGetValue(viewer, out modulesOnViewer))
            {
                modulesOnViewer = new Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLineLocationState>();
                state = new EditShapeLineLocationState(viewer, iLayer, fwSegLayer, (BuiltinMapLayer)module.MapLayer, selectionNotifier, updateShapeAndReference, editImage);
                modulesOnViewer.Add(module, state);
            }
            else
            {
                if (modulesOnViewer.TryGetValue(module, out state))
                {
                    // DuplicateKeyException comes from System.Data.Linq and carries the module as
                    // the offending key object.
                    throw new System.Data.Linq.DuplicateKeyException(module, "Edit shape location features must only be added once.");
                }
                state = new EditShapeLineLocationState(viewer, iLayer, fwSegLayer, (BuiltinMapLayer)module.MapLayer, selectionNotifier, updateShapeAndReference, editImage);
                modulesOnViewer.Add(module, state);
            }

            // Enters or leaves edit mode on a right double-click. Each guard returns early, so a
            // click that fails any test changes nothing.
            MouseEventHandler onMouseDoubleClick = (sender, e) =>
            {
                try
                {
                    if (viewer.Mode != DRAROVEL_ViewerMode.Select && viewer.Mode != DRAROVEL_ViewerMode.EditSnap)
                    {
                        return;
                    }

                    if (e.Button != MouseButtons.Right)
                    {
                        return;
                    }

                    // Compares the click against the press position that onMouseDown saved. A
                    // double-click whose location differs from that right-button press by even one
                    // pixel is ignored.
                    if (e.Location != state.MouseDown.Location)
                    {
                        return;
                    }

                    // Several modules can share one viewer. Each reacts only when the selection
                    // notifier currently points at its own module manager, so only one state
                    // toggles per double-click.
                    if (selectionNotifier.ModuleManager != module)
                    {
                        return;
                    }

                    // Select mode plus not editing starts an edit. EnterEdit switches the viewer
                    // to EditSnap, so the next matching double-click reaches the EditSnap branch
                    // and ends the edit. Any other mode and state pair does nothing.
                    if (!state.IsInEdit && viewer.Mode == DRAROVEL_ViewerMode.Select)
                    {
                        state.EnterEdit();
                    }


                    else if (state.IsInEdit && viewer.Mode == DRAROVEL_ViewerMode.EditSnap)
                    {
                        state.EndEdit();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are shown to the user and not rethrown, so a failure in the
                    // handler does not escape into the WinForms event loop.
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            };
            viewer.MouseDoubleClick += onMouseDoubleClick;

            MouseEventHandler onMouseDown = (sender, e) =>
            {
                try
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        // Only right-button presses are recorded, because the double-click check
                        // above compares against a right-button press.
                        state.MouseDown = e;
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }

            };
            viewer.MouseDown += onMouseDown;


            // Cleanup shared by two events. It ends an active edit first so that the edit-time
            // handlers and scratch layers are released, then drops the registry entry and detaches
            // both viewer handlers. If it runs a second time, nothing is left to remove:
            // Dictionary.Remove returns false and removing an absent delegate has no effect.
            EventHandler onDisposed = (sender, args) =>
            {
                if (state.IsInEdit)
                {
                    state.EndEdit();
                }

                modulesOnViewer.Remove(module);
                viewer.MouseDoubleClick -= onMouseDoubleClick;
                viewer.MouseDown -= onMouseDown;
            };

            // Hooks the same cleanup to both the feature's and the viewer's disposal, so closing
            // either one detaches everything.
            state.Disposed += onDisposed;
            viewer.Disposed += onDisposed;

            return state;
        }


        /// <summary>
        /// Per-viewer map from module manager to its edit state. Entries are removed by the dispose
        /// lambda in InitializeEditLineFeature.
        /// </summary>
        static readonly Dictionary<DRAROVEL_ViewerWnd, Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLineLocationState>> _EditShapeStates = new Dictionary<DRAROVEL_ViewerWnd, Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLineLocationState>>();


        /// <summary>
        /// One edit session holder for a module on a viewer. EnterEdit sets up scratch layers, the
        /// comparison form and mouse handlers. The mouse handlers mutate _EditShapes and
        /// UpdateLineReference. EndEdit undoes all of that and resets _EditShapes, so the object
        /// can enter edit again later.
        /// </summary>
        class EditShapeLineLocationState : EditShapePointLocationExtension.EditShapeLocationState, IToggleableFeature
        {
            public override Image Image { get; }

            private readonly DRAROVEL_ViewerWnd _Viewer;
            private readonly SelectedShapeNotifier _SelectionNotifier;
            /// <summary>
            /// Shapes is a struct held in a field, so assignments such as
            /// _EditShapes.CurrentLinePoint = x change this field in place. Assigning new Shapes()
            /// sets every member back to null.
            /// </summary>
            private Shapes _EditShapes;
            /// <summary>
            /// Caller-supplied sink that receives the layer type, the asset, the edited shape and
            /// the edited reference when the comparison form is confirmed.
            /// </summary>
            private readonly Action<RoadsoftLayerType,IMirrorableShapeEntity, DRAROVEL_Shape, LinearReference> _UpdateShapeAndReference;

            /// <summary>
            /// Set by InitializeEdit to the selection at edit start. Its ID locates the shape in
            /// ModuleLayer and stamps proposed references.
            /// </summary>
            private IMirrorableShapeEntity Asset { get; set; }
            public override string Description
            {
                get
                {
                    return ""
                         + "Feature that allows a user to interact with the map and edit a lines positions and linear reference. "
                         + "Enter Edit Mode: Double right click. "
                         + "Changing shapes location: In edit mode, left click the points on the line to drag them to a new location. "
                         + "Update linear reference: In edit mode, right click a road to specify it as the linear reference. "
                         + "Update linear reference span: In edit mode, left click the green segment ends to drag them and change BMP/EMP of the linear reference.";
                }
            }

            public override string Name
            {
                get { return "Map Point Edit"; }
            }

            /// <summary>
            /// Vertex points, the rebuilt line and the segment highlight live here. The layer is
            /// created in EnterEdit and disposed and set to null in EndEdit, so it is only usable
            /// while IsInEdit is true.
            /// </summary>
            private ScratchMapLayer ScratchMap { get; set; }
            /// <summary>
            /// Holds only the draggable green segment-end markers. Keeping them apart lets Locate
            /// on this layer hit nothing but those markers.
            /// </summary>
            private ScratchMapLayer FWSegEndsScratchMap { get; set; }
            /// <summary>
            /// Source layer of intersection shapes, looked up by asset ID to draw the segment ends
            /// and the reference point.
            /// </summary>
            private BuiltinMapLayer IntersectionLayer { get; set; }
            /// <summary>
            /// Framework segment layer. Hovering over its shapes proposes a reference, and the
            /// current LinkID shape is copied from it as the red highlight.
            /// </summary>
            private BuiltinMapLayer FWSegLayer { get; set; }
            private BuiltinMapLayer ModuleLayer { get; set; }
            private ModelComparisonForm ModelComparisonForm { get; set; }
            /// <summary>
            /// The clone of the asset's LineReference that the comparison form shows as the edited
            /// side. Every drag or apply writes here; the original is never written.
            /// </summary>
            private LineSingleLinkReference UpdateLineReference { get; set; }


            /// <summary>
            /// True from the moment the pointer last hovered a framework segment until it moves off
            /// all segments, which is the window in which a right click applies a reference.
            /// </summary>
            private bool HasProposedLinearReference
            {
                get { return _EditShapes.ProposedLinearReference != null; }
            }

            /// <summary>
            /// Created per edit in EnterEdit and discarded in EndEdit, so cached segment data never
            /// carries over between edits.
            /// </summary>
            private DBCache Cache { get; set; }

            /// <summary>
            /// Stores collaborators only. No layers or handlers are created until EnterEdit.
            /// </summary>
            public EditShapeLineLocationState(DRAROVEL_ViewerWnd viewer, BuiltinMapLayer intersectionLayer, BuiltinMapLayer fwSegLayer, BuiltinMapLayer moduleMapLayer, SelectedShapeNotifier selectionNotifier, Action<RoadsoftLayerType, IMirrorableShapeEntity, DRAROVEL_Shape, LinearReference> updateShapeAndReference, System.Drawing.Image editImage)
            {
                _Viewer = viewer;
                _SelectionNotifier = selectionNotifier;
                this.Image = editImage;
                this.IntersectionLayer = intersectionLayer;
                this.FWSegLayer = fwSegLayer;
                this.ModuleLayer = moduleMapLayer;
                this._UpdateShapeAndReference = updateShapeAndReference;
            }


            /// <summary>
            /// Starts an end-marker drag. If the pointer is over the BPT or EPT marker, that marker
            /// becomes CurrentIntersectionShape, and later mouse moves slide it. A hit on anything
            /// else leaves the drag state untouched.
            /// </summary>
            private void CheckAndHandleIntersectionClickAndDrag(MouseEventArgs e)
            {
                var drarovelFWEndsLayer = (DRAROVEL_LayerVector)(ScratchMapLayer)FWSegEndsScratchMap;
                DRAROVEL_Point currentPointerMapLocation = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                double currentZoom = _Viewer.Zoom;
                // The search tolerance is 10 divided by the zoom. Zoom 2 gives 5 map units and
                // zoom 0.5 gives 20, so the hit area scales with the zoom factor.
                var intersectionShape = drarovelFWEndsLayer.Locate(currentPointerMapLocation, 10 / currentZoom);

                if (intersectionShape == null)
                {
                    return;
                }

                // With no markers drawn, which happens when the reference has no corridor, there
                // is nothing that could be dragged.
                if (_EditShapes.FWSegBPT == null && _EditShapes.FWSegEPT == null)
                {
                    return;
                }

                // Matching is by Uid, because the located shape and the stored marker are separate
                // objects that refer to the same layer entry.
                if (_EditShapes.FWSegBPT != null && intersectionShape.Uid == _EditShapes.FWSegBPT.Uid)
                {
                    _EditShapes.CurrentIntersectionShape = _EditShapes.FWSegBPT;
                    return;
                }
                else if (_EditShapes.FWSegEPT != null && intersectionShape.Uid == _EditShapes.FWSegEPT.Uid)
                {
                    _EditShapes.CurrentIntersectionShape = _EditShapes.FWSegEPT;
                    return;
                }
            }
            /// <summary>
            /// Hit-tests the scratch layer and returns the vertex point under the pointer, or null.
            /// A hit gets a hint label. A miss hides every vertex label, so hovering also clears
            /// stale hints. Both hover and left press use this method.
            /// </summary>
            private DRAROVEL_Shape CheckForLineScratchPoints(MouseEventArgs e)
            {
                var layer = (DRAROVEL_LayerVector)ScratchMap.DRAROVELLayer;
                DRAROVEL_Point p = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                double f = _Viewer.Zoom;
                DRAROVEL_Shape scratchMapShape = layer.Locate(p, (10 / f));
                // Other scratch shapes, such as the rebuilt line or the segment highlight, can
                // also be located here. The Uid test keeps only the vertex points.
                if (scratchMapShape != null && _EditShapes.LinePoints.Any(sh => sh.Uid == scratchMapShape.Uid))
                {
                    scratchMapShape.Params.Labels.Value = "Left click to select then drag " + ModuleLayer.Name + " point.";
                    scratchMapShape.Params.Labels.Visible = true;
                    scratchMapShape.Params.Labels.Color = System.Drawing.Color.Transparent;
                    scratchMapShape.Params.Labels.Font.Name = "Arial"; scratchMapShape.Params.Labels.Font.Size = 14;
                    scratchMapShape.Params.Labels.Allocator = false;
                }
                else
                {
                    // Returns null so that LinePointSelected reports no hit even when a non-vertex
                    // scratch shape was located.
                    scratchMapShape = null;

                    //Work around: labels dont go away right away so use visible = false instead
                    foreach (var shape in _EditShapes.LinePoints)
                    {
                        shape.Params.Labels.Visible = false;
                    }
                }
                _Viewer.Update();
                return scratchMapShape;
            }
            /// <summary>
            /// On each move, proposes a reference built from the framework segment under the
            /// pointer and shows a label at the pointer. Off any segment, it removes the label
            /// shape and the proposal, which makes HasProposedLinearReference false again.
            /// </summary>
            private void CheckForProposedLinearReference(MouseEventArgs e)
            {
                var drarovelMap = (DRAROVEL_LayerVector)FWSegLayer.DRAROVELLayer;
                DRAROVEL_Point currentPointerMapLocation = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                double currentZoom = _Viewer.Zoom;
                var shape = drarovelMap.Locate(currentPointerMapLocation, (10 / currentZoom));

                // Removal only happens when a proposal exists, so repeated moves over empty map
                // space do not keep redrawing.
                if (shape == null)
                {
                    if (_EditShapes.ProposedLinearReferenceShape != null)
                    {
                        ((DRAROVEL_LayerVector)ScratchMap).Delete(_EditShapes.ProposedLinearReferenceShape.Uid);
                        _EditShapes.ProposedLinearReferenceShape = null;
                        _EditShapes.ProposedLinearReference = null;
                        Trace.WriteLine("Removed linear reference");
                        _Viewer.Update();
                    }
                    return;
                }

                // The built reference gets the edited asset's ID and keeps the current reference's
                // layer type, so applying it changes only the location fields.
                var refs = BuildLinearReferenceData(shape, currentPointerMapLocation);
                refs.AssetID = Asset.ID;
                refs.LayerTypeID = this.UpdateLineReference.LayerTypeID;

                _EditShapes.ProposedLinearReference = refs;

                // One label shape is reused across moves. Reset, AddPart and AddPoint below move
                // it to the pointer instead of adding a new shape on each move.
                if (_EditShapes.ProposedLinearReferenceShape == null)
                {
                    _EditShapes.ProposedLinearReferenceShape = (DRAROVEL_ShapePoint)((DRAROVEL_LayerVector)ScratchMap).CreateShape(DRAROVEL_ShapeType.Point);
                }

                _EditShapes.ProposedLinearReferenceShape.Reset();
                _EditShapes.ProposedLinearReferenceShape.AddPart();
                _EditShapes.ProposedLinearReferenceShape.AddPoint(currentPointerMapLocation);

                _EditShapes.ProposedLinearReferenceShape.Params.Marker.Size = 0;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Value = "Right click to apply linear reference on " + refs.SegmentAlias + " to current selection.";
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Visible = true;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Color = System.Drawing.Color.Transparent;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Font.Name = "Arial"; _EditShapes.ProposedLinearReferenceShape.Params.Labels.Font.Size = 14;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Allocator = false;

                Trace.WriteLine("Added linear reference");
                _Viewer.Update();
            }

            /// <summary>
            /// Redraws the rebuilt line and the framework-segment overlays. With a mouse event, it
            /// places a vertex at the pointer and uses it in place of the dragged vertex. Without
            /// one, the line follows the stored vertices. Each call first deletes the previous
            /// line, the pointer vertex and the overlays, so repeated calls never stack copies.
            /// </summary>
            private void DisplaySnapTempShapes(MouseEventArgs e = null)
            {
                var tempLayer = (DRAROVEL_LayerVector)ScratchMap;
                var drarovelFWEndsLayer = (DRAROVEL_LayerVector)FWSegEndsScratchMap;

                if (_EditShapes.NewLocationShape != null)
                {
                    tempLayer.Delete(_EditShapes.NewLocationShape.Uid);
                    _EditShapes.NewLocationShape = null;
                }

                if (_EditShapes.NewLocationLinePoint != null)
                {
                    tempLayer.Delete(_EditShapes.NewLocationLinePoint.Uid);
                    _EditShapes.NewLocationLinePoint = null;
                }

                // p keeps its default value when e is null. It is only read in the loop when e is
                // non-null, so that default is never drawn.
                DRAROVEL_Point p = new DRAROVEL_Point();
                if (e != null)
                {
                    p = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                    _EditShapes.NewLocationLinePoint = ViewerScratchShapeManagerExtension.AddPointAsShape(ScratchMap, _Viewer, p);
                }


                //Displays a color coded shape connecting current position to the point being edited
                DRAROVEL_ShapeArc shapeArcPoly = new DRAROVEL_ShapeArc();

                //Need to start adding a new part
                shapeArcPoly.AddPart();

                // The line is rebuilt in LinePoints order, so vertex order and line direction are
                // kept. Only the dragged vertex, matched by Uid, is replaced by the pointer
                // position.
                foreach (var pt in _EditShapes.LinePoints)
                {
                    if (_EditShapes.CurrentLinePoint != null && pt.Uid == _EditShapes.CurrentLinePoint.Uid && e != null)
                    {
                        shapeArcPoly.AddPoint(p);
                    }
                    else
                    {
                        shapeArcPoly.AddPoint(pt.GetFirstPoint());
                    }
                }

                _EditShapes.NewLocationShape = tempLayer.AddShape(shapeArcPoly);

                // The old segment highlight, both end markers and the reference-point shape are
                // deleted before the redraw below adds fresh copies from the current
                // UpdateLineReference.
                if (_EditShapes.FWSegShp != null)
                {
                    tempLayer.Delete(_EditShapes.FWSegShp.Uid);
                }

                if (_EditShapes.FWSegBPT != null)
                {
                    drarovelFWEndsLayer.Delete(_EditShapes.FWSegBPT.Uid);
                }

                if (_EditShapes.FWSegEPT != null)
                {
                    drarovelFWEndsLayer.Delete(_EditShapes.FWSegEPT.Uid);
                }

                if (_EditShapes.IntersectionShape != null)
                {
                    tempLayer.Delete(_EditShapes.IntersectionShape.Uid);
                }

                // Overlays are drawn only when the reference has a positive CorridorID. With 0 or
                // less, the segment, end markers and reference point are not added back.
                if (UpdateLineReference.CorridorID > 0)
                {
                    
                    // The one-entry cache means repeated redraws for the same LinkID, for example
                    // during a drag, reuse one FWSegment.
                    var fwSegment = Cache.GetFrameworkSegment(this.UpdateLineReference.LinkID);

                    if (!fwSegment.BPT.IsNullOrEmpty())
                    {
                        var intersection = IntersectionLayer.GetShapeByAssetID(fwSegment.BPT).CreateCopy();
                        intersection.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                        intersection.Params.Marker.Size = -20;
                        intersection.Params.Marker.Color = System.Drawing.Color.LimeGreen;
                        _EditShapes.FWSegBPT = drarovelFWEndsLayer.AddShape(intersection.CreateCopy());
                    }

                    if (!fwSegment.EPT.IsNullOrEmpty())
                    {
                        var intersection = IntersectionLayer.GetShapeByAssetID(fwSegment.EPT).CreateCopy();
                        intersection.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                        intersection.Params.Marker.Size = -20;
                        intersection.Params.Marker.Color = System.Drawing.Color.LimeGreen;
                        _EditShapes.FWSegEPT = drarovelFWEndsLayer.AddShape(intersection.CreateCopy());
                    }

                    // The reference point intersection is copied before it is added, so styling or
                    // deleting it on the scratch layer does not touch the intersection layer's own
                    // shape.
                    _EditShapes.IntersectionShape = IntersectionLayer.GetShapeByAssetID(UpdateLineReference.RefPointID).CreateCopy();
                    _EditShapes.IntersectionShape = tempLayer.AddShape(_EditShapes.IntersectionShape);


                    // The segment shape is looked up by LinkID, copied and styled red with a black
                    // outline. The shape returned by AddShape is the one kept, because its Uid is
                    // the one later deletes and distance queries need.
                    var tgisshp = FWSegLayer.GetShapeByAssetID(UpdateLineReference.LinkID.ToString());
                    _EditShapes.FWSegShp = (DRAROVEL_ShapeArc)tgisshp.CreateCopy();
                    _EditShapes.FWSegShp.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                    _EditShapes.FWSegShp.Params.Line.Width = -4;
                    _EditShapes.FWSegShp.Params.Line.Color = System.Drawing.Color.Red;
                    _EditShapes.FWSegShp.Params.Line.OutlineColor = System.Drawing.Color.Black;
                    _EditShapes.FWSegShp.Params.Line.OutlineWidth = -1;

                    _EditShapes.FWSegShp = (DRAROVEL_ShapeArc)tempLayer.AddShape(_EditShapes.FWSegShp);

                }
                _Viewer.Update();
            }

            public override void Dispose()
            {
                OnDisposed();
            }

            /// <summary>
            /// Undoes EnterEdit. IsInEdit guards the whole body, so a second call does nothing. The
            /// viewer's ModeChangeEvent is detached before the mode is set back to Select, so that
            /// change cannot reenter viewer_ModeChange.
            /// </summary>
            public override void EndEdit()
            {
                if (IsInEdit)
                {
                    _Viewer.MouseClick -= viewer_MouseClickDuringEdit;
                    _SelectionNotifier.SelectedShapeChanged -= selectionNotifier_SelectedShapeChanged;

                    _Viewer.MouseMove -= viewer_MouseMove;
                    _Viewer.MouseClick -= viewer_MouseClick;
                    _Viewer.MouseDown -= viewer_MouseDownDuringEdit;
                    _Viewer.MouseUp -= viewer_MouseUpDuringEdit;
                    _Viewer.MouseMove -= viewer_MouseMoveLineEdit;
                    _Viewer.MouseLeave -= viewer_MouseLeaveLineEdit;
                    _Viewer.ModeChangeEvent -= viewer_ModeChange;

                    // Reverting the layers before they are removed and disposed drops the pending
                    // scratch edits on each layer.
                    ScratchMap.DRAROVELLayer.RevertAll();
                    FWSegEndsScratchMap.DRAROVELLayer.RevertAll();
                    // IsInEdit is cleared before the form is closed and the mode is changed. Any
                    // path that reaches EndEdit again from those steps, such as the form's
                    // Finalized handler, then finds IsInEdit false and returns.
                    IsInEdit = false;
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    ModelComparisonForm.Close();

                    _Viewer.Update();
                    ScratchMap.RemoveLayerFromMap();
                    FWSegEndsScratchMap.RemoveLayerFromMap();
                    ScratchMap.Dispose();
                    FWSegEndsScratchMap.Dispose();
                    ScratchMap = null;
                    FWSegEndsScratchMap = null;
                    Cache = null;
                    // A fresh struct nulls every shape reference, so the next EnterEdit starts
                    // with no vertices, markers or proposal left over from this session.
                    _EditShapes = new Shapes();
                }

            }


            /// <summary>
            /// Order matters here. The cache and both scratch layers must exist before
            /// InitializeEdit draws into them. Handlers are attached before IsInEdit is set.
            /// ModeChangeEvent is subscribed only after the mode becomes EditSnap, so this switch
            /// cannot end the edit it starts.
            /// </summary>
            public override void EnterEdit()
            {
                Cache = new DBCache();

                ScratchMap = ScratchMapLayer.Create();
                ScratchMap.AddLayerToViewer(_Viewer);

                FWSegEndsScratchMap = ScratchMapLayer.Create();
                FWSegEndsScratchMap.AddLayerToViewer(_Viewer);

                var selectedAsset = _SelectionNotifier.ModuleManager.CurrentSelection;
                
                // The current selection is cast to ILinkAsset. A selection that does not implement
                // it throws here, and the double-click handler's catch displays the error.
                var original = ((ILinkAsset) selectedAsset).LineReference;
                var copy = original.Clone();

                // The form shows the original reference against the clone. Only the clone is
                // passed on to be edited.
                var comaparisonForm = EntityMirroring.ModelComparisonForm.Show(_SelectionNotifier.ModuleForm,
                    VELVATEC.Roadsoft.Core.EntityMirroring.ModelComparisonForm.RelativelyLocated.Without, ModelComparisonForm.LocatedAt.MiddleLeft,
                    typeof(LineSingleLinkReference),
                    original,
                    copy);

                comaparisonForm.Finalized += ModelComparisonFormFinalized;
                
                // InitializeEdit stores the form, the clone and the asset, then draws the
                // vertices.
                InitializeEdit(comaparisonForm, copy, selectedAsset);
                _SelectionNotifier.SelectedShapeChanged += selectionNotifier_SelectedShapeChanged;

                _Viewer.MouseClick += viewer_MouseClickDuringEdit;
                _Viewer.MouseDown += viewer_MouseDownDuringEdit;
                _Viewer.MouseUp += viewer_MouseUpDuringEdit;

                _Viewer.MouseMove += viewer_MouseMoveLineEdit;
                _Viewer.MouseLeave += viewer_MouseLeaveLineEdit;

                _Viewer.MouseMove += viewer_MouseMove;
                _Viewer.MouseClick += viewer_MouseClick;
                
                // EditSnap is the mode the double-click handler uses to recognise an active edit
                // and end it.
                IsInEdit = true;
                _Viewer.Mode = DRAROVEL_ViewerMode.EditSnap;
                _Viewer.ModeChangeEvent += viewer_ModeChange;

   
            }

            /// <summary>
            /// Copies the asset's shape from the module layer and adds one draggable scratch point
            /// per vertex. The stored list keeps vertex order, which DisplaySnapTempShapes uses to
            /// rebuild the line.
            /// </summary>
            void InitializeEdit(ModelComparisonForm comparisonForm, LineSingleLinkReference lineRef, IMirrorableShapeEntity asset)
            {
                this.ModelComparisonForm = comparisonForm;
                this.UpdateLineReference = lineRef;
                this.Asset = asset;
                //Create Temp Shape
                DRAROVEL_ShapeArc drarovelShape = (DRAROVEL_ShapeArc)ModuleLayer.GetShapeByAssetID(Asset.ID.ToString()).CreateCopy();
                //Displays the points on the shape being edited, these will be draggable.
                int count = drarovelShape.GetNumPoints();
                List<DRAROVEL_Shape> shapePoints = new List<DRAROVEL_Shape>();
                for (int i = 0; i < count; i++)
                {
                    // Every vertex is read from part 0, at index i up to the shape's point count.
                    DRAROVEL_Point pt = drarovelShape.GetPoint(0, i);
                    DRAROVEL_ShapePoint p = (DRAROVEL_ShapePoint)ViewerScratchShapeManagerExtension.AddPointAsShape(ScratchMap, _Viewer, pt);
                    shapePoints.Add(p);
                }

                _EditShapes.LinePoints = shapePoints;

                DRAROVEL_LayerVector tempLayer = ScratchMap.DRAROVELLayer as DRAROVEL_LayerVector;
                // This copy is added as NewLocationShape, and DisplaySnapTempShapes below deletes
                // it again and draws the line rebuilt from the vertex points, plus the segment
                // overlays.
                _EditShapes.NewLocationShape = tempLayer.AddShape(drarovelShape.CreateCopy());
                DisplaySnapTempShapes();
            }

            /// <summary>
            /// Wraps CheckForLineScratchPoints as a try-style call. It is true only when the
            /// located scratch shape is one of the vertex points.
            /// </summary>
            private bool LinePointSelected(MouseEventArgs e, out DRAROVEL_Shape drarovelShape)
            {
                drarovelShape = CheckForLineScratchPoints(e);
                if (drarovelShape != null)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Every way the form finalizes ends the edit. Only DialogResult.OK sends the shape and
            /// reference to the callback first.
            /// </summary>
            private void ModelComparisonFormFinalized(object sender, EventArgs e)
            {
                if (((VELVATEC.Roadsoft.Core.EntityMirroring.ModelComparisonForm) sender).DialogResult == DialogResult.OK)
                {
                    ApplyNewReference();
                }
                EndEdit();
            }


            /// <summary>
            /// Rebuilds the line from the stored vertex points without any pointer position. This
            /// is used when the pointer leaves the viewer mid-drag, so the preview snaps back to
            /// the last committed vertices. Unlike DisplaySnapTempShapes, it does not redraw the
            /// segment overlays.
            /// </summary>
            private void ResetLinePointTempShape()
            {
                var tempLayer = (DRAROVEL_LayerVector)ScratchMap;

                if (_EditShapes.NewLocationShape != null)
                {
                    tempLayer.Delete(_EditShapes.NewLocationShape.Uid);
                    _EditShapes.NewLocationShape = null;
                }

                if (_EditShapes.NewLocationLinePoint != null)
                {
                    tempLayer.Delete(_EditShapes.NewLocationLinePoint.Uid);
                    _EditShapes.NewLocationLinePoint = null;
                }

                //Displays a color coded shape connecting current position to the point being edited
                DRAROVEL_ShapeArc shapeArcPoly = new DRAROVEL_ShapeArc();

                //Need to start adding a new part
                shapeArcPoly.AddPart();

                foreach (var pt in _EditShapes.LinePoints)
                {
                    shapeArcPoly.AddPoint(pt.GetFirstPoint());
                }

                _EditShapes.NewLocationShape = shapeArcPoly;
                tempLayer.AddShape(shapeArcPoly);

                _Viewer.Update();
            }

            /// <summary>
            /// Selecting something else ends the edit, because the form and the drawn vertices
            /// belong to the previous selection.
            /// </summary>
            private void selectionNotifier_SelectedShapeChanged(object sender, EventArgs e)
            {
                EndEdit();
            }
            /// <summary>
            /// Moves the dragged end marker to the point on the red segment nearest the pointer, so
            /// the marker slides along the segment rather than following the pointer freely. BMP
            /// and EMP are not changed here; that happens on mouse up.
            /// </summary>
            private void UpdateIntersectionShapePosition(MouseEventArgs e)
            {

                var drarovelFWEndsLayer= (DRAROVEL_LayerVector)FWSegEndsScratchMap;
                
                DRAROVEL_Point currentPointerMapLocation = _Viewer.ScreenToMap(e.Location);

                //updating FW segment betmp/emeop
                var fwSegmentId = Convert.ToInt32(_EditShapes.FWSegShp.GetField("ID"));
                var prNumber = Convert.ToInt32(_EditShapes.FWSegShp.GetField("PRNo"));
                var fwSegmentBmp = Convert.ToDecimal(_EditShapes.FWSegShp.GetField("BMP"));
                var fwSegmentEmp = Convert.ToDecimal(_EditShapes.FWSegShp.GetField("EMP"));
                var fwSegmentLength = fwSegmentEmp - fwSegmentBmp;
                int aPart;
                int aIndex;
                aPart = aIndex = 0;
                double aDist;
                aDist = 0;
              
                // GetDistanceOnLine gives the along-line distance of the pointer's projection, and
                // GetPointOnLine turns that distance back into a point on the segment.
                double dist = _EditShapes.FWSegShp.GetDistanceOnLine(currentPointerMapLocation, ref aPart, ref aIndex, ref aDist);

                var linePoint = _EditShapes.FWSegShp.GetPointOnLine(dist, 0);

                // The old marker's Uid is captured before the new shape is added, so the BPT/EPT
                // match below and the delete still target the old marker.
                int id = (int)_EditShapes.CurrentIntersectionShape.Uid;
                DRAROVEL_Shape s = new DRAROVEL_ShapePoint();

                s.AddPart();
                s.AddPoint(linePoint);
                s.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
                s.Params.Marker.Size = -20;
                s.Params.Marker.Color = System.Drawing.Color.LimeGreen;
                s = drarovelFWEndsLayer.AddShape(s);

                // The field that referred to the old marker is switched to the new one. This keeps
                // later Uid matches, such as the milepoint update on mouse up, pointing at the
                // live marker.
                if (_EditShapes.FWSegBPT != null && _EditShapes.FWSegBPT.Uid == id)
                {
                    _EditShapes.FWSegBPT = s;
                }
                else if (_EditShapes.FWSegEPT != null && _EditShapes.FWSegEPT.Uid == id)
                {
                    _EditShapes.FWSegEPT = s;
                }

                _EditShapes.CurrentIntersectionShape = s;
                drarovelFWEndsLayer.Delete(id);
                _Viewer.Update();

                // Refreshes the comparison form on each drag step.
                ModelComparisonForm.UpdateAfterEdit();
            }

            /// <summary>
            /// Converts the dropped marker position into a milepoint on the segment and writes it
            /// to BMP or EMP of the edited reference, depending on which end marker was dragged.
            /// </summary>
            private void UpdateMilepointsByCurrentIntersectionShape()
            {
             
                var drarovelFWEndsLayer = (DRAROVEL_LayerVector)ScratchMap;
               
              

                //updating FW segment betmp/emeop
                var fwSegmentId = Convert.ToInt32(_EditShapes.FWSegShp.GetField("ID"));
                var prNumber = Convert.ToInt32(_EditShapes.FWSegShp.GetField("PRNo"));
                var fwSegmentBmp = Convert.ToDecimal(_EditShapes.FWSegShp.GetField("BMP"));
                var fwSegmentEmp = Convert.ToDecimal(_EditShapes.FWSegShp.GetField("EMP"));
                var fwSegmentLength = fwSegmentEmp - fwSegmentBmp;
                int aPart;
                int aIndex;
                aPart = aIndex = 0;
                double aDist;
                aDist = 0;
                // Fraction along the segment is the projected distance divided by the line length.
                // A marker at the midpoint gives 0.5, and one at the start gives 0.
                var percentAlongLine = _EditShapes.FWSegShp.GetDistanceOnLine(_EditShapes.CurrentIntersectionShape.GetFirstPoint(), ref aPart, ref aIndex, ref aDist) / _EditShapes.FWSegShp.Length();

                // Interpolates between the segment's BMP and EMP fields. With BMP 1.000, EMP 2.000
                // and a fraction of 0.25, newMile is 1.250. Decimal.Round defaults to banker's
                // rounding, so 1.2345 becomes 1.234.
                decimal newMile = fwSegmentBmp + ((decimal)percentAlongLine * fwSegmentLength);
                newMile = Decimal.Round(newMile, 3);

                // A marker that matches neither end changes no milepoint.
                if (_EditShapes.FWSegBPT != null && _EditShapes.CurrentIntersectionShape.Uid == _EditShapes.FWSegBPT.Uid)
                {
                    UpdateLineReference.BMP = (double)newMile;
           
                }
                else if (_EditShapes.FWSegEPT != null && _EditShapes.CurrentIntersectionShape.Uid == _EditShapes.FWSegEPT.Uid)
                {
                    UpdateLineReference.EMP = (double)newMile;
                }

            }
            /// <summary>
            /// Commits a vertex drag. DisplaySnapTempShapes(e) creates a point at the release
            /// position and the line through it. That new point then takes the dragged vertex's
            /// place in LinePoints, and the old scratch point is deleted.
            /// </summary>
            private void UpdateTempLineLocation(MouseEventArgs e)
            {
                DisplaySnapTempShapes(e);
                var tempLayer = (DRAROVEL_LayerVector)ScratchMap;
                List<DRAROVEL_Shape> newLocationShapes = new List<DRAROVEL_Shape>();

                //A part of the line is currently selected, modify the location of that point.
                foreach (var shape in _EditShapes.LinePoints)
                {
                    // Vertices are matched by Uid, so exactly the dragged vertex is swapped and
                    // order is kept.
                    if (shape.Uid == _EditShapes.CurrentLinePoint.Uid)
                    {
                        newLocationShapes.Add(_EditShapes.NewLocationLinePoint);
                    }
                    else
                    {
                        newLocationShapes.Add(shape);
                    }
                }
                _EditShapes.LinePoints = newLocationShapes;
                tempLayer.Delete(_EditShapes.CurrentLinePoint.Uid);
                _EditShapes.CurrentLinePoint = null;
                _EditShapes.NewLocationLinePoint = null;
            }

            /// <summary>
            /// Applies the hovered segment's reference to the edited clone. It does nothing when no
            /// proposal exists.
            /// </summary>
            void UpdateToProposedLinearReference()
            {
                if (_EditShapes.ProposedLinearReference == null)
                {
                    return;
                }

                // Network is saved before CopyTo and put back afterwards, so the edited reference
                // keeps its own network value whatever the proposal carries.
                var network = UpdateLineReference.Network;
                _EditShapes.ProposedLinearReference.CopyTo(this.UpdateLineReference);
                this.UpdateLineReference.Network = network;
                DisplaySnapTempShapes();
                ModelComparisonForm.UpdateAfterEdit();
            }

            /// <summary>
            /// Any viewer mode change during an edit ends it, including a change made outside this
            /// feature.
            /// </summary>
            private void viewer_ModeChange(object sender, EventArgs e)
            {
                try
                {
                    if (IsInEdit)
                    {
                        EndEdit();
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            /// <summary>
            /// A right click while editing applies the proposal built by the last mouse move. The
            /// proposal exists only while the pointer is over a framework segment.
            /// </summary>
            void viewer_MouseClick(object sender, MouseEventArgs e)
            {
                try
                {
                    if (!IsInEdit)
                    {
                        return;
                    }

                    if (e.Button != MouseButtons.Right)
                    {
                        return;
                    }

                    if (HasProposedLinearReference)
                    {
                        UpdateToProposedLinearReference();
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            private void viewer_MouseClickDuringEdit(object sender, MouseEventArgs e)
            {
            }

            /// <summary>
            /// A left press on a vertex starts a vertex drag. Only when no vertex is hit is an
            /// end-marker drag tried, so vertices win where they overlap the markers.
            /// </summary>
            void viewer_MouseDownDuringEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (e.Button != MouseButtons.Left)
                    {
                        return;
                    }

                    //mouse down on a part of the snap line
                    DRAROVEL_Shape drarovelShape;
                    if (LinePointSelected(e, out drarovelShape))
                    {
                        _EditShapes.CurrentLinePoint = drarovelShape;
                        return;
                    }
                    // Clearing the vertex first means a press on an end marker or on empty map
                    // never leaves an old vertex drag running.
                    _EditShapes.CurrentLinePoint = null;

                    CheckAndHandleIntersectionClickAndDrag(e);

                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }

            }

            /// <summary>
            /// Leaving the viewer mid-drag cancels the vertex drag and redraws the line from the
            /// stored vertices. Mouse up outside the viewer then cannot commit the move.
            /// </summary>
            private void viewer_MouseLeaveLineEdit(object sender, EventArgs e)
            {
                try
                {
                    if (_EditShapes.CurrentLinePoint != null)
                    {
                        ResetLinePointTempShape();
                        _EditShapes.CurrentLinePoint = null;
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }



            /// <summary>
            /// Hover feedback: it refreshes the reference proposal and the vertex hint labels on
            /// every move. It runs in addition to viewer_MouseMoveLineEdit.
            /// </summary>
            private void viewer_MouseMove(object sender, MouseEventArgs e)
            {
                try
                {
                    if (!IsInEdit)
                    {
                        return;
                    }

                    CheckForProposedLinearReference(e);
                    CheckForLineScratchPoints(e);
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            /// <summary>
            /// Drag preview. A held vertex redraws the line through the pointer, and a held end
            /// marker slides along the segment.
            /// </summary>
            private void viewer_MouseMoveLineEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (IsInEdit)
                    {
                        if (_EditShapes.CurrentLinePoint != null)
                        {
                            DisplaySnapTempShapes(e);
                        }

                        if (_EditShapes.CurrentIntersectionShape != null)
                        {
                            UpdateIntersectionShapePosition(e);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);

                }



            }
            /// <summary>
            /// Releases whichever drag is active. A vertex drag commits the new vertex position,
            /// and an end-marker drag commits BMP or EMP. Each clears its own drag field
            /// afterwards.
            /// </summary>
            void viewer_MouseUpDuringEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (_EditShapes.CurrentLinePoint != null)
                    {
                        UpdateTempLineLocation(e);
                        _EditShapes.CurrentLinePoint = null;
                    }

                    if (_EditShapes.CurrentIntersectionShape != null)
                    {
                        UpdateMilepointsByCurrentIntersectionShape();
                        _EditShapes.CurrentIntersectionShape = null;
                    }

                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            /// <summary>
            /// Builds a reference spanning the whole hovered segment from the segment shape's ID,
            /// PRNo, BMP and EMP fields, with offset 0. A segment with BMP 0.5 and EMP 1.2 gives a
            /// reference from 0.5 to 1.2. mapPoint does not affect the result.
            /// </summary>
            static LineSingleLinkReference BuildLinearReferenceData(DRAROVEL_Shape fwShape, DRAROVEL_Point mapPoint)
            {
                int linkID = Convert.ToInt32(fwShape.GetField("ID"));
                int prNo = Convert.ToInt32(fwShape.GetField("PRNo"));
                decimal bmp = Convert.ToDecimal(fwShape.GetField("BMP"));
                decimal emp = Convert.ToDecimal(fwShape.GetField("EMP"));
                decimal length = emp - bmp;

                // The reference point is the first intersection found for the route number at the
                // segment's BMP. First() throws if none is found, and the calling mouse handler's
                // catch displays the error.
                var intersection = MapPointEdit.GetIntersections((PR)prNo, (double)bmp).First();


                DRAROVEL_ShapeArc fwShpLine = (DRAROVEL_ShapeArc)fwShape;

                LineSingleLinkReference linkRef = new LineSingleLinkReference
                {
                    LinkID = linkID,
                    CorridorID = prNo,
                    EMP = (double)emp,
                    BMP = (double)bmp,
                    RefPointID = intersection.PtID,
                    OffsetPosition = 0
                };

                return linkRef;

            }

            /// <summary>
            /// Sends NewLocationShape, the line rebuilt from the vertex points, and the edited
            /// reference clone to the callback given at construction.
            /// </summary>
            void ApplyNewReference()
            {
                 _UpdateShapeAndReference(this.ModuleLayer.RSLayerType, Asset, _EditShapes.NewLocationShape, this.UpdateLineReference);
            }



            /// <summary>
            /// Drawing and drag state for one edit session. Fields are null when unused, and
            /// EndEdit replaces the whole struct to clear them.
            /// </summary>
            private struct Shapes
            {
                //Line Edit
                public Dictionary<DRAROVEL_Shape, int> NearbyShapes;
                public MouseEventArgs CurrentPosition;
                public DRAROVEL_Shape CurrentLocationShape;
                /// <summary>
                /// Vertex scratch points in shape order. Rebuilding the line relies on this order.
                /// </summary>
                public IEnumerable<DRAROVEL_Shape> LinePoints;
                public DRAROVEL_Shape NewLocationShape;
                public DRAROVEL_Shape NewLocationLinePoint;
                public DRAROVEL_Shape IntersectionShape;
                /// <summary>
                /// End markers drawn on FWSegEndsScratchMap. They are replaced with new shapes
                /// during a drag, so they must be compared by Uid.
                /// </summary>
                public DRAROVEL_Shape FWSegBPT {get;set;}
                public DRAROVEL_Shape FWSegEPT { get; set; }

                public DRAROVEL_ShapeArc FWSegShp;
                public DRAROVEL_Shape CurrentLinePoint { get; set; }

                /// <summary>
                /// Reference built from the last hovered segment, or null when the pointer is off
                /// every segment.
                /// </summary>
                public LineSingleLinkReference ProposedLinearReference { get; set; }
                public DRAROVEL_ShapePoint ProposedLinearReferenceShape { get; set; }
                /// <summary>
                /// Non-null only while an end marker is being dragged, between mouse down and mouse
                /// up.
                /// </summary>
                public DRAROVEL_Shape CurrentIntersectionShape { get; set; }
            }

            /// <summary>
            /// A one-entry cache of the last framework segment. It reloads only when the link ID
            /// changes: calls with 12, 12 and 15 build two FWSegment objects.
            /// </summary>
            private class DBCache
            {
                private FWSegment _LastFrameworkSegment;

                public FWSegment GetFrameworkSegment(int linkID)
                {
                    if (_LastFrameworkSegment == null || linkID != _LastFrameworkSegment.ID)
                    {
                        _LastFrameworkSegment = new FWSegment(linkID);
                    }
                    return _LastFrameworkSegment;
                }
            }
        }
    }
}
